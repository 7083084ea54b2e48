/*
 * Describes the view extension configuration section as serializable classes: a
 * ViewExtensionConfig root with optional child elements for the computer view, the computer group
 * view, identification, options and the runtime config definer, each storing its values as XML
 * attributes. One more property, RuntimeConfiguration, is left out of the XML and is filled in by
 * code after the section is read.
 */
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using COMCONFIGLib;
using V2iConsole;

namespace V2iConsole
{
	public class ViewExtensionConfig
	{
		/// <summary>
		/// Each child section stays null when its element is absent from the XML, so readers must
		/// check for null before use.
		/// </summary>
		private ComputerViewConfig m_configComputerView = null;
		private ComputerGroupViewConfig m_configComputerGroupView = null;
		private ViewIdentificationConfig m_configIdentification = null;
		private ViewOptionsConfig m_configOptions = null;
		private RuntimeConfigDefinerConfig m_RTConfigDefiner = null;
		private Instance m_RTConfig = null;

		public ComputerViewConfig ComputerView
		{
			get { return m_configComputerView; }
			set { m_configComputerView = value; }
		}

		public ComputerGroupViewConfig ComputerGroupView
		{
			get { return m_configComputerGroupView; }
			set { m_configComputerGroupView = value; }
		}

		public ViewIdentificationConfig Identification
		{
			get { return m_configIdentification; }
			set { m_configIdentification = value; }
		}

		public ViewOptionsConfig Options
		{
			get { return m_configOptions; }
			set { m_configOptions = value; }
		}

		public RuntimeConfigDefinerConfig RuntimeConfigDefiner
		{
			get { return m_RTConfigDefiner; }
			set { m_RTConfigDefiner = value; }
		}

		/// <summary>
		/// XmlIgnore keeps this COMCONFIGLib object out of serialization, so it is assigned
		/// separately once the rest of the section has been read.
		/// </summary>
		[XmlIgnore()]
		public Instance RuntimeConfiguration
		{
			get { return m_RTConfig; }
			set { m_RTConfig = value; }
		}
	}

	public class RuntimeConfigDefinerConfig
	{
		private string m_sAssembly = null;
		private string m_sClass = null;

		[XmlAttribute]
		public string Assembly
		{
			get { return m_sAssembly; }
			set { m_sAssembly = value; }
		}

		[XmlAttribute]
		public string Class
		{
			get { return m_sClass; }
			set { m_sClass = value; }
		}
	}

	public class ComputerViewConfig
	{
		private string m_sAssembly = null;
		private string m_sClass = null;

		[XmlAttribute]
		public string Assembly
		{
			get { return m_sAssembly; }
			set { m_sAssembly = value; }
		}

		[XmlAttribute]
		public string Class
		{
			get { return m_sClass; }
			set { m_sClass = value; }
		}
	}

	public class ComputerGroupViewConfig
	{
		private string m_sAssembly = null;
		private string m_sClass = null;

		[XmlAttribute]
		public string Assembly
		{
			get { return m_sAssembly; }
			set { m_sAssembly = value; }
		}

		[XmlAttribute]
		public string Class
		{
			get { return m_sClass; }
			set { m_sClass = value; }
		}
	}

	public class ViewIdentificationConfig
	{
		private string m_sProductName = null;

		[XmlAttribute]
		public string ProductName
		{
			get { return m_sProductName; }
			set { m_sProductName = value; }
		}
	}

	public class ViewOptionsConfig
	{
		/// <summary>
		/// 25 is kept whenever the ThreadPoolSize attribute is missing, since the serializer only
		/// overwrites values it finds.
		/// </summary>
		private int m_nThreadPoolSize = 25;

		[XmlAttribute]
		public int ThreadPoolSize
		{
			get { return m_nThreadPoolSize; }
			set { m_nThreadPoolSize = value; }
		}
	}
}
