using System;
using System.IO;
using System.Windows.Forms;
using COMCONFIGLib;

namespace V2iConsoleControls
{
	/// <summary>
	/// Base of every view extension. The console docks the view into its view panel, shows its
	/// status, menus and tasks, and follows its ViewChanged and StatusChanged events.
	/// </summary>
	public class ConsoleView : UserControl
	{
		public event ViewChangeHandler ViewChanged;
		public event StatusChangeHandler StatusChanged;

		#region Member variables

		private Instance m_Configuration = null;
		private string[] m_aCommandLineArgs = null;
		private Host[] m_aHosts = new Host[0];
		private string m_sDisplayName = null;
		private ViewStatus m_Status = null;

		#endregion

		#region Public properties

		public Instance Configuration
		{
			get { return m_Configuration; }
			set { m_Configuration = value; }
		}

		public string[] CommandLineArgs
		{
			get { return m_aCommandLineArgs; }
			set { m_aCommandLineArgs = value; }
		}

		/// <summary>
		/// The console sets this whenever the node's computers change, so a view redraws here.
		/// </summary>
		public virtual Host[] Hosts
		{
			get { return m_aHosts; }
			set { m_aHosts = value; }
		}

		public string DisplayName
		{
			get { return m_sDisplayName; }
			set { m_sDisplayName = value; }
		}

		/// <summary>
		/// Setting the status raises StatusChanged.
		/// </summary>
		public ViewStatus Status
		{
			get { return m_Status; }
			set
			{
				m_Status = value;
				if (null != StatusChanged)
				{
					StatusChanged(this, new StatusChangeEventArgs(value));
				}
			}
		}

		/// <summary>
		/// Null when the view has no items of its own for that menu.
		/// </summary>
		public virtual MenuItem[] ViewMenuItems { get { return null; } }
		public virtual MenuItem[] ToolMenuItems { get { return null; } }
		public virtual MenuItem[] HelpMenuItems { get { return null; } }

		/// <summary>
		/// Never null: the console loops over it.
		/// </summary>
		public virtual TaskGroup[] TaskGroups { get { return new TaskGroup[0]; } }

		/// <summary>
		/// The small images of the task pane.
		/// </summary>
		public virtual ImageList ImageList { get { return null; } }

		#endregion

		#region Public methods

		/// <summary>
		/// The view's own settings, kept by the console per node.
		/// </summary>
		public virtual void LoadPreferences(Stream stream) { }
		public virtual void SavePreferences(Stream stream) { }

		#endregion

		/// <summary>
		/// Tells the console that the view's menus or tasks changed.
		/// </summary>
		protected void OnViewChanged()
		{
			if (null != ViewChanged)
			{
				ViewChanged(this, EventArgs.Empty);
			}
		}
	}
}
