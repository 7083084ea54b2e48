/*
 * Holds the console's saved user settings as plain objects: a Preferences root ties together an
 * array of computer groups, each with its computers, plus view options and window layout. Every
 * class has a public parameterless constructor and read/write properties, which XmlSerializer
 * needs in order to rebuild them. Members marked XmlAttribute become attributes and the rest
 * become child elements. The other constructors only copy their arguments into fields.
 */
using System.Xml.Serialization;

namespace V2iConsole
{
	#region Preferences class

	public class Preferences
	{
		#region Member variables

		/// <summary>
		/// All three stay null until they are set through the constructor or the properties, so
		/// code reading a Preferences object has to allow for any of them being missing.
		/// </summary>
		private ComputerGroup[] m_aComputerGroups = null;
		private Options m_Options = null;
		private Window	m_Window = null;

		#endregion

		#region Constructors

		public Preferences() {}

		public Preferences
		(
			ComputerGroup[] groups,
			Options options,
			Window window
		)
		{
			m_aComputerGroups = groups;
			m_Options = options;
			m_Window = window;
		}

		#endregion

		#region Public properties

		public ComputerGroup[] ComputerGroups
		{
			get { return m_aComputerGroups; }
			set { m_aComputerGroups = value; }
		}

		public Options Options
		{
			get { return m_Options; }
			set { m_Options = value; }
		}

		public Window Window
		{
			get { return m_Window; }
			set { m_Window = value; }
		}

		#endregion
	}
	#endregion


	#region Options class

	public class Options
	{
		#region Member variables

		/// <summary>
		/// Both start true, so an Options built by the parameterless constructor, or read from XML
		/// that lacks either attribute, shows that pane.
		/// </summary>
		private bool m_bShowTaskPane = true;
		private bool m_bShowComputerTree = true;

		#endregion

		#region Constructors

		public Options() {}

		public Options(bool taskpane, bool treepane)
		{
			m_bShowTaskPane = taskpane;
			m_bShowComputerTree = treepane;
		}

		#endregion

		#region Public properties

		[XmlAttribute]
		public bool ShowTaskPane
		{
			get { return m_bShowTaskPane; }
			set { m_bShowTaskPane = value; }
		}

		[XmlAttribute]
		public bool ShowComputerTree
		{
			get { return m_bShowComputerTree; }
			set { m_bShowComputerTree = value; }
		}

		#endregion
	}
	#endregion


	#region Window class

	public class Window
	{
		#region Member variables

		/// <summary>
		/// These stay at their type defaults until assigned: an empty size, zero widths,
		/// FormWindowState.Normal and the origin point.
		/// </summary>
		private System.Drawing.Size		m_pSize;
		private int						m_nTaskPaneWidth;
		private int						m_nTreePaneWidth;
		private System.Windows.Forms.FormWindowState m_State;
		private System.Drawing.Point	m_Point;

		#endregion

		#region Constructors

		public Window() {}

		public Window(
			System.Drawing.Size size,
			System.Windows.Forms.FormWindowState state,
			int taskPaneWidth,
			int treePaneWidth,
			System.Drawing.Point location
			)
		{
			m_pSize = size;
			m_State = state;
			m_nTaskPaneWidth = taskPaneWidth;
			m_nTreePaneWidth = treePaneWidth;
			m_Point = location;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Size and DeskTopLocation carry no XmlAttribute because they are structs, so
		/// XmlSerializer writes them as child elements holding their Width/Height and X/Y values.
		/// </summary>
		public System.Drawing.Size Size
		{
			get { return m_pSize; }
			set { m_pSize = value; }
		}

		[XmlAttribute]
		public int TaskPaneWidth
		{
			get { return m_nTaskPaneWidth; }
			set { m_nTaskPaneWidth = value; }
		}

		[XmlAttribute]
		public int TreePaneWidth
		{
			get { return m_nTreePaneWidth; }
			set { m_nTreePaneWidth = value; }
		}

		/// <summary>
		/// Written as the enum member name, such as Maximized, so the text must match a
		/// FormWindowState name when it is read back.
		/// </summary>
		[XmlAttribute]
		public System.Windows.Forms.FormWindowState WindowState
		{
			get { return m_State; }
			set { m_State = value; }
		}

		public System.Drawing.Point DeskTopLocation
		{
			get { return m_Point; }
			set { m_Point = value; }
		}

		#endregion
	}
	#endregion


	#region ComputerGroup class

	public class ComputerGroup
	{
		#region Member variables

		/// <summary>
		/// Name and Computers default to null, and Expanded and Selected default to false, so a
		/// group read without those parts comes back collapsed and unselected.
		/// </summary>
		private string m_sName = null;
		private Computer[] m_aComputers = null;
		private bool m_bExpanded = false;
		private bool m_bSelected = false;

		#endregion

		#region Constructors

		public ComputerGroup() {}

		public ComputerGroup(
			string name,
			Computer[] computers,
			bool expanded,
			bool selected
			)
		{
			m_sName = name;
			m_aComputers = computers;
			m_bExpanded = expanded;
			m_bSelected = selected;
		}

		#endregion

		#region Public properties

		[XmlAttribute]
		public string Name
		{
			get { return m_sName; }
			set { m_sName = value; }
		}

		/// <summary>
		/// The array is written as a nested Computers element with one child per entry, and the
		/// setter stores the caller's array reference as given.
		/// </summary>
		public Computer[] Computers
		{
			get { return m_aComputers; }
			set { m_aComputers = value; }
		}

		[XmlAttribute]
		public bool Expanded
		{
			get { return m_bExpanded; }
			set { m_bExpanded = value; }
		}

		[XmlAttribute]
		public bool Selected
		{
			get { return m_bSelected; }
			set { m_bSelected = value; }
		}

		#endregion
	}
	#endregion


	#region Computer class

	public class Computer
	{
		#region Member variables

		/// <summary>
		/// A Computer carries only a name and a selection flag, and both are written as attributes
		/// of its element.
		/// </summary>
		private string m_sName = null;
		private bool m_bSelected = false;

		#endregion

		#region Constructors

		public Computer() {}

		public Computer(
			string name,
			bool selected
			)
		{
			m_sName = name;
			m_bSelected = selected;
		}

		#endregion

		#region Public properties

		[XmlAttribute]
		public string Name
		{
			get { return m_sName; }
			set { m_sName = value; }
		}

		[XmlAttribute]
		public bool Selected
		{
			get { return m_bSelected; }
			set { m_bSelected = value; }
		}

		#endregion
	}
	#endregion
}
