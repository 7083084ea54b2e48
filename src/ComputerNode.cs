/*
 * Represents one machine in the console tree. Each node owns a Host built from its text and shows
 * that host's connection state as its tree icon, and it removes itself from the tree when the host
 * reports removal. Its view is created lazily from the configured assembly and class, then given
 * the runtime configuration, this single host and the command-line arguments. Preference load and
 * save calls reach that view only once it exists. A second class supplies two console-level
 * boolean runtime items, both defaulting to disabled.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using V2iConsoleControls;

namespace V2iConsole
{
	/// <summary>
	/// Specialized Node giving the node the behavior of a Computer.
	/// </summary>
	public class ComputerNode : ConsoleNode
	{
		/// <summary>
		/// Assigned only in the constructor, so the ConnectionChanged handler subscribed there
		/// stays attached for the node's whole lifetime.
		/// </summary>
		private Host m_Host;

		public ComputerNode(string sText, ViewExtensionConfig config) : base(sText, config)
		{
			m_Host = new Host(sText);			
			m_Host.ConnectionChanged += new Host.HostConnectionChangedHandler(OnHostConnectionChanged);

			ImageIndex = SelectedImageIndex = MainForm.IMAGE_INDEX_COMPUTER;	// disconnected
		}

		public override void CreateView()
		{
			// A second call finds m_View already set and does nothing, so a node builds its view
			// at most once; with no config, m_View stays null.
			if(m_View == null && m_Config != null)
			{
				m_View = (ConsoleView)Activator.CreateInstance(m_Config.ComputerView.Assembly, m_Config.ComputerView.Class).Unwrap();

				//--------------------------------------------
				// configuration settings
				//--------------------------------------------
				m_View.Configuration = m_Config.RuntimeConfiguration;

				//--------------------------------------------
				m_View.Hosts = new Host[] { m_Host };
				m_View.CommandLineArgs = MainForm.commandLineArgs;
			}
		}

		public Host Host { get { return m_Host; } }
		
		private void OnHostConnectionChanged(object source)
		{
			try
			{
				Host host = source as Host;
				
				// A null or non-Host source throws here, and the empty catch then leaves the icon
				// as it was.
				switch(host.ConnectionStatus)
				{
					case Host.eConnectionStatus.disconnected:
					{
						ImageIndex = SelectedImageIndex = MainForm.IMAGE_INDEX_COMPUTER;	// disconnected
						break;
					}
					case Host.eConnectionStatus.connected:
					{
						ImageIndex = SelectedImageIndex = 0;	// connected
						break;
					}
					case Host.eConnectionStatus.connectionFailed:
					{
						ImageIndex = SelectedImageIndex = MainForm.IMAGE_INDEX_COMPUTER;	// disconnected
						break;
					}
					case Host.eConnectionStatus.connecting:
					{
						ImageIndex = SelectedImageIndex = 0;	// connected
						break;
					}	
					case Host.eConnectionStatus.removed:
					{
						Remove();
						break;
					}
					default:
					{
						ImageIndex = SelectedImageIndex = 0;	// connected
						break;
					}
				}
			}
			catch
			{}
		}

		public override void LoadPreferences(System.IO.Stream stream)
		{
			// Before CreateView has run there is no view to receive the stream, so the call does
			// nothing; MainForm loads preferences right after creating the view.
			if(m_View != null)
			{
				m_View.LoadPreferences(stream);
			}
		}

		public override void SavePreferences(System.IO.Stream stream)
		{
			if(m_View != null)
			{
				m_View.SavePreferences(stream);
			}
		}
	}

	/// <summary>
	/// Specific console configuration items.
	/// </summary>
	public class ConsoleRuntimeConfiguration : RuntimeConfigDefiner
	{
		public static string keyAllowRemote = "AllowRemote";
		public static string keyAllowRemoteMultiple = "AllowRemoteMultiple";

		/// <summary>
		/// MainForm defines both keys on the runtime configuration before loading it, then reads
		/// them as booleans to decide whether the computer tree and multi-select are offered.
		/// </summary>
		private RuntimeConfigItem[] m_aItems = 
			new RuntimeConfigItem[] 
			{ 
				new RuntimeConfigItem(keyAllowRemote, "disabled", COMCONFIGLib.ComValidatorType.CONFIG_BOOLEAN),
				new RuntimeConfigItem(keyAllowRemoteMultiple, "disabled", COMCONFIGLib.ComValidatorType.CONFIG_BOOLEAN)
			};

		public override RuntimeConfigItem[] Items
		{
			get { return m_aItems;}
		}
	}
}
