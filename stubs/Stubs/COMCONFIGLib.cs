// Stand-in for COMCONFIGLib, the runtime-configuration COM library, which is not to be had here.
// Only the members that the console calls: items are defined with a default, then read from a
// plain "key=value" file named <name>.rtc.
using System;
using System.Collections;
using System.IO;

namespace COMCONFIGLib
{
	/// <summary>
	/// The kinds of value that an item accepts.
	/// </summary>
	public enum ComValidatorType
	{
		CONFIG_BOOLEAN
	}

	/// <summary>
	/// One runtime configuration: its items and their values.
	/// </summary>
	public interface Instance
	{
		void DefineItem(string key, string description, string defaultValue, ComValidatorType validator, int flags);
		void LoadRtc(string path, string name);
		bool GetValueBoolean(string key);
	}

	public class InstanceClass : Instance
	{
		#region Member variables

		private Hashtable m_aValues = new Hashtable();
		private Hashtable m_aValidators = new Hashtable();

		#endregion

		#region Instance members

		/// <summary>
		/// A defined item starts at its default; defining it again resets it.
		/// </summary>
		public void DefineItem(string key, string description, string defaultValue, ComValidatorType validator, int flags)
		{
			m_aValues[key] = defaultValue;
			m_aValidators[key] = validator;
		}

		/// <summary>
		/// Reads path\name.rtc, the program's folder when path is empty. A missing file, an unknown
		/// key or a value that the item's validator refuses keeps what the item had.
		/// </summary>
		public void LoadRtc(string path, string name)
		{
			if (null == path || path.Length == 0)
			{
				path = AppDomain.CurrentDomain.BaseDirectory;
			}
			string sFile = Path.Combine(path, name + ".rtc");
			if (!File.Exists(sFile))
			{
				return;
			}
			foreach (string sLine in File.ReadAllLines(sFile))
			{
				int nEquals = sLine.IndexOf('=');
				if (nEquals < 0)
				{
					continue;
				}
				string sKey = sLine.Substring(0, nEquals).Trim();
				string sValue = sLine.Substring(nEquals + 1).Trim();
				if (m_aValidators.ContainsKey(sKey) && IsValid((ComValidatorType)m_aValidators[sKey], sValue))
				{
					m_aValues[sKey] = sValue;
				}
			}
		}

		/// <summary>
		/// True for "enabled". An item that was never defined throws.
		/// </summary>
		public bool GetValueBoolean(string key)
		{
			if (!m_aValues.ContainsKey(key))
			{
				throw new ArgumentException("Undefined configuration item: " + key);
			}
			return String.Compare((string)m_aValues[key], "enabled", true) == 0;
		}

		#endregion

		#region Implementation

		private static bool IsValid(ComValidatorType validator, string sValue)
		{
			return validator != ComValidatorType.CONFIG_BOOLEAN
				|| String.Compare(sValue, "enabled", true) == 0
				|| String.Compare(sValue, "disabled", true) == 0;
		}

		#endregion
	}
}
