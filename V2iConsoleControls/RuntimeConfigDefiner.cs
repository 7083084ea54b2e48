/*
 * Declares, for the console or a view extension, a set of runtime configuration items: a definer's
 * Items returns them, and each item holds a key, a default value and a validator kind, fixed at
 * construction and only read afterwards.
 */
using COMCONFIGLib;

namespace V2iConsoleControls
{
	/// <summary>
	/// Names the runtime configuration items of the console or of a view extension.
	/// </summary>
	public abstract class RuntimeConfigDefiner
	{
		public abstract RuntimeConfigItem[] Items { get; }
	}

	public class RuntimeConfigItem
	{
		#region Member variables

		private string m_sKey;
		private string m_sDefaultValue;
		private ComValidatorType m_Validator;

		#endregion

		#region Constructors

		/// <summary>
		/// No argument is checked: a null key or default is stored as given.
		/// </summary>
		public RuntimeConfigItem(string key, string defaultValue, ComValidatorType validator)
		{
			m_sKey = key;
			m_sDefaultValue = defaultValue;
			m_Validator = validator;
		}

		#endregion

		#region Public properties

		public string Key { get { return m_sKey; } }
		public string DefaultValue { get { return m_sDefaultValue; } }
		public ComValidatorType Validator { get { return m_Validator; } }

		#endregion
	}
}
