using System;

namespace V2iConsoleControls
{
	/// <summary>
	/// What a view reports in the console's status bar. Progress is -1 for an error such as not
	/// connected, 0 for no progress, and 1 to 100 for a percentage.
	/// </summary>
	public class ViewStatus
	{
		#region Member variables

		private string m_sDescription;
		private int m_nProgress;

		#endregion

		#region Constructors

		public ViewStatus(string description, int progress)
		{
			m_sDescription = description;
			m_nProgress = progress;
		}

		#endregion

		#region Public properties

		public string Description { get { return m_sDescription; } }
		public int Progress { get { return m_nProgress; } }

		#endregion
	}

	public class StatusChangeEventArgs : EventArgs
	{
		private ViewStatus m_Status;

		public StatusChangeEventArgs(ViewStatus status)
		{
			m_Status = status;
		}

		public ViewStatus Status { get { return m_Status; } }
	}

	public delegate void ViewChangeHandler(object source, EventArgs args);
	public delegate void StatusChangeHandler(object source, StatusChangeEventArgs args);
}
