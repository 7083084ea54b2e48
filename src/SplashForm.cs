#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace V2iConsole
{
	/// <summary>
	/// A borderless splash with the image that BMP_SPLASHSCREEN names. It shows itself when
	/// built, without blocking the main window, and closes after a couple of seconds.
	/// </summary>
	public class SplashForm : Form
	{
		private Timer m_timerClose;

		public SplashForm()
		{
			BackgroundImage = new Bitmap(typeof(SplashForm), StringTable.GetString(Str.BMP_SPLASHSCREEN));
			ClientSize = BackgroundImage.Size;
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;

			m_timerClose = new Timer();
			m_timerClose.Interval = 2000;
			m_timerClose.Tick += new EventHandler(OnCloseTimer);
			m_timerClose.Start();
			Show();
		}

		private void OnCloseTimer(object sender, EventArgs e)
		{
			m_timerClose.Stop();
			m_timerClose.Dispose();
			Close();
		}
	}
}
