/*
 * Turns the configuration section into a ViewExtensionConfig through XmlSerializer and attaches a
 * new COMCONFIGLib instance when an Identification element exists. On any failure it shows the
 * error text and returns null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using COMCONFIGLib;
using System.Windows.Forms;

namespace V2iConsole
{
	public class ViewExtensionConfigHandler : IConfigurationSectionHandler
	{
		public object Create(
			object parent,
			object configContext,
			XmlNode section )
		{
			try
			{
				ViewExtensionConfig config;
				XmlSerializer serializer =
					new XmlSerializer( typeof(ViewExtensionConfig) );

				// The class has no XmlRoot, so the section element must be named
				// ViewExtensionConfig, or Deserialize throws and the catch path runs.
				config = (ViewExtensionConfig)serializer.Deserialize(
					new XmlNodeReader( section ) );

				config.RuntimeConfiguration =
					config.Identification != null ?
					GetCustomConfig() :
					null;

				return config;
			}
			catch(Exception e)
			{
				MessageBox.Show( StringTable.Format(Str.ERR_CONFIG,
					e.Message), "", MessageBoxButtons.OK,
					MessageBoxIcon.Information );

				return null;
			}
		}

		private Instance GetCustomConfig()
		{
			return new InstanceClass();
		}
	}
}
