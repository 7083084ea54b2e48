// The stand-in view extension, standing in for the products whose views the console hosts. One
// view serves as both the computer view and the group view: it lists its hosts and their
// connection states, and its tasks connect them by resolving their names through DNS.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;
using COMCONFIGLib;
using V2iConsoleControls;

namespace StandInView
{
	/// <summary>
	/// The view's own runtime configuration item: whether the list shows connection states.
	/// </summary>
	public class HostListRuntimeConfiguration : RuntimeConfigDefiner
	{
		public static string keyShowConnectionState = "ShowConnectionState";

		private RuntimeConfigItem[] m_aItems =
			new RuntimeConfigItem[]
			{
				new RuntimeConfigItem(keyShowConnectionState, "enabled", ComValidatorType.CONFIG_BOOLEAN)
			};

		public override RuntimeConfigItem[] Items
		{
			get { return m_aItems; }
		}
	}

	public class HostListView : ConsoleView
	{
		private delegate void HostResolvedHandler(Host host, bool bResolved);

		#region Member variables

		private ListBox m_listHosts;
		private TextBox m_textNote;
		private TaskItem m_taskConnect;
		private TaskItem m_taskDisconnect;
		private TaskItem m_taskRemoveUnreachable;
		private TaskGroup[] m_aTaskGroups;
		private MenuItem m_menuShowState;
		private MenuItem m_menuClearNote;
		private MenuItem m_menuAbout;
		private int m_nResolving = 0;
		private int m_nResolved = 0;

		#endregion

		#region Constructors

		public HostListView()
		{
			m_listHosts = new ListBox();
			m_listHosts.Dock = DockStyle.Fill;
			m_textNote = new TextBox();
			m_textNote.Dock = DockStyle.Bottom;
			Label labelNote = new Label();
			labelNote.Text = "Note:";
			labelNote.Dock = DockStyle.Bottom;
			Controls.AddRange(new Control[] { m_listHosts, labelNote, m_textNote });

			m_taskConnect = new TaskItem("Connect", "Resolve each computer's name", new EventHandler(OnConnect));
			m_taskDisconnect = new TaskItem("Disconnect", "Disconnect every computer", new EventHandler(OnDisconnect));
			m_taskRemoveUnreachable = new TaskItem("Remove Unreachable", "Remove every computer that could not be connected", new EventHandler(OnRemoveUnreachable));
			m_aTaskGroups = new TaskGroup[] { new TaskGroup("Connection", "Connect the computers of this view", new TaskItem[] { m_taskConnect, m_taskDisconnect, m_taskRemoveUnreachable }) };

			m_menuShowState = new MenuItem("Show Connection &State", new EventHandler(OnShowState));
			m_menuShowState.Checked = true;
			m_menuClearNote = new MenuItem("Clear &Note", new EventHandler(OnClearNote));
			m_menuAbout = new MenuItem("&About the Stand-in View", new EventHandler(OnAbout));

			DisplayName = "Computers";
			Load += new EventHandler(OnViewLoad);
		}

		#endregion

		#region ConsoleView members

		/// <summary>
		/// The list follows the hosts and each change of their connection state.
		/// </summary>
		public override Host[] Hosts
		{
			get { return base.Hosts; }
			set
			{
				foreach (Host host in base.Hosts)
				{
					host.ConnectionChanged -= new Host.HostConnectionChangedHandler(OnHostConnectionChanged);
				}
				base.Hosts = value;
				foreach (Host host in value)
				{
					host.ConnectionChanged += new Host.HostConnectionChangedHandler(OnHostConnectionChanged);
				}
				Status = new ViewStatus(String.Format("{0} computer(s)", value.Length), 0);
				Redraw();
			}
		}

		public override TaskGroup[] TaskGroups { get { return m_aTaskGroups; } }
		public override MenuItem[] ViewMenuItems { get { return new MenuItem[] { m_menuShowState }; } }
		public override MenuItem[] ToolMenuItems { get { return new MenuItem[] { m_menuClearNote }; } }
		public override MenuItem[] HelpMenuItems { get { return new MenuItem[] { m_menuAbout }; } }

		/// <summary>
		/// The note that the user types is the view's own setting.
		/// </summary>
		public override void LoadPreferences(Stream stream)
		{
			m_textNote.Text = (string)new XmlSerializer(typeof(string)).Deserialize(stream);
		}

		public override void SavePreferences(Stream stream)
		{
			new XmlSerializer(typeof(string)).Serialize(stream, m_textNote.Text);
		}

		#endregion

		#region Implementation

		private void OnViewLoad(object sender, EventArgs e)
		{
			if (null != Configuration)
			{
				m_menuShowState.Checked = Configuration.GetValueBoolean(HostListRuntimeConfiguration.keyShowConnectionState);
			}
			Redraw();
		}

		private void Redraw()
		{
			m_listHosts.Items.Clear();
			bool bCanConnect = false;
			bool bCanDisconnect = false;
			bool bCanRemove = false;
			foreach (Host host in Hosts)
			{
				m_listHosts.Items.Add(m_menuShowState.Checked ? host.Name + " (" + host.ConnectionStatus + ")" : host.Name);
				bCanConnect |= host.ConnectionStatus != Host.eConnectionStatus.connected && host.ConnectionStatus != Host.eConnectionStatus.connecting;
				bCanDisconnect |= host.ConnectionStatus == Host.eConnectionStatus.connected;
				bCanRemove |= host.ConnectionStatus == Host.eConnectionStatus.connectionFailed;
			}
			if (m_taskConnect.Enabled != bCanConnect)
			{
				m_taskConnect.Enabled = bCanConnect;
			}
			if (m_taskDisconnect.Enabled != bCanDisconnect)
			{
				m_taskDisconnect.Enabled = bCanDisconnect;
			}
			if (m_taskRemoveUnreachable.Enabled != bCanRemove)
			{
				m_taskRemoveUnreachable.Enabled = bCanRemove;
			}
		}

		private void OnHostConnectionChanged(object source)
		{
			Redraw();
		}

		/// <summary>
		/// Each host is connecting until its name resolves; the results come back on the UI thread.
		/// </summary>
		private void OnConnect(object sender, EventArgs e)
		{
			m_nResolving = Hosts.Length;
			m_nResolved = 0;
			foreach (Host host in Hosts)
			{
				host.ConnectionStatus = Host.eConnectionStatus.connecting;
				Dns.BeginGetHostEntry(host.Name, new AsyncCallback(OnResolve), host);
			}
		}

		private void OnResolve(IAsyncResult result)
		{
			bool bResolved = true;
			try
			{
				Dns.EndGetHostEntry(result);
			}
			catch (Exception)
			{
				bResolved = false;
			}
			try
			{
				BeginInvoke(new HostResolvedHandler(OnHostResolved), new object[] { result.AsyncState, bResolved });
			}
			catch (InvalidOperationException)
			{
				// the view is gone and needs no answer
			}
		}

		private void OnHostResolved(Host host, bool bResolved)
		{
			m_nResolved++;
			if (bResolved)
			{
				host.ConnectionStatus = Host.eConnectionStatus.connected;
				Status = new ViewStatus(String.Format("Connected to {0}", host.Name), m_nResolved * 100 / m_nResolving);
			}
			else
			{
				host.ConnectionStatus = Host.eConnectionStatus.connectionFailed;
				Status = new ViewStatus(String.Format("Cannot connect to {0}", host.Name), -1);
			}
		}

		private void OnDisconnect(object sender, EventArgs e)
		{
			foreach (Host host in Hosts)
			{
				host.ConnectionStatus = Host.eConnectionStatus.disconnected;
			}
			Status = new ViewStatus("Disconnected", 0);
		}

		/// <summary>
		/// A removed host leaves the console's tree; the view keeps only the others.
		/// </summary>
		private void OnRemoveUnreachable(object sender, EventArgs e)
		{
			ArrayList aKept = new ArrayList();
			foreach (Host host in Hosts)
			{
				if (host.ConnectionStatus == Host.eConnectionStatus.connectionFailed)
				{
					host.ConnectionStatus = Host.eConnectionStatus.removed;
				}
				else
				{
					aKept.Add(host);
				}
			}
			Hosts = (Host[])aKept.ToArray(typeof(Host));
		}

		private void OnShowState(object sender, EventArgs e)
		{
			m_menuShowState.Checked = !m_menuShowState.Checked;
			Redraw();
			OnViewChanged();
		}

		private void OnClearNote(object sender, EventArgs e)
		{
			m_textNote.Text = "";
		}

		private void OnAbout(object sender, EventArgs e)
		{
			MessageBox.Show(this, "A stand-in view extension: it lists its computers and resolves their names.", DisplayName);
		}

		#endregion
	}
}
