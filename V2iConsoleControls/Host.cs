namespace V2iConsoleControls
{
	/// <summary>
	/// A computer that the views work on. Each change of its connection status raises
	/// ConnectionChanged with the host as source.
	/// </summary>
	public class Host
	{
		public enum eConnectionStatus
		{
			disconnected,
			connected,
			connectionFailed,
			connecting,
			removed
		}

		public delegate void HostConnectionChangedHandler(object source);

		public event HostConnectionChangedHandler ConnectionChanged;

		#region Member variables

		private string m_sName;
		private eConnectionStatus m_eConnectionStatus = eConnectionStatus.disconnected;

		#endregion

		#region Constructors

		public Host(string name)
		{
			m_sName = name;
		}

		#endregion

		#region Public properties

		public string Name { get { return m_sName; } }

		public eConnectionStatus ConnectionStatus
		{
			get { return m_eConnectionStatus; }
			set
			{
				m_eConnectionStatus = value;
				if (null != ConnectionChanged)
				{
					ConnectionChanged(this);
				}
			}
		}

		#endregion
	}
}
