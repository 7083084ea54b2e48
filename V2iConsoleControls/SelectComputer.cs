using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace V2iConsoleControls
{
	/// <summary>
	/// Asks for the names of computers: a box to type them in, OK and Cancel. The space between
	/// the box and the buttons is left for what a derived form adds.
	/// </summary>
	public class SelectComputer : Form
	{
		#region Member variables

		private Label m_labelComputers;
		private TextBox m_textComputers;
		private Button m_buttonOK;
		private Button m_buttonCancel;
		private bool m_bAllowMultiSelect = false;

		#endregion

		#region Constructors

		public SelectComputer()
		{
			m_labelComputers = new Label();
			m_labelComputers.SetBounds(12, 12, 336, 16);
			m_labelComputers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			m_textComputers = new TextBox();
			m_textComputers.SetBounds(12, 30, 336, 20);
			m_textComputers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			m_buttonOK = new Button();
			m_buttonOK.Text = "OK";
			m_buttonOK.DialogResult = DialogResult.OK;
			m_buttonOK.SetBounds(192, 115, 75, 23);
			m_buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			m_buttonCancel = new Button();
			m_buttonCancel.Text = "Cancel";
			m_buttonCancel.DialogResult = DialogResult.Cancel;
			m_buttonCancel.SetBounds(273, 115, 75, 23);
			m_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			ClientSize = new Size(360, 150);
			Controls.AddRange(new Control[] { m_labelComputers, m_textComputers, m_buttonOK, m_buttonCancel });
			AcceptButton = m_buttonOK;
			CancelButton = m_buttonCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			Text = "Select Computer";
			AllowMultiSelect = false;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// When true, several names may be entered, separated by ';', ',' or white space.
		/// </summary>
		public bool AllowMultiSelect
		{
			get { return m_bAllowMultiSelect; }
			set
			{
				m_bAllowMultiSelect = value;
				m_labelComputers.Text = value ? "Computer names:" : "Computer name:";
			}
		}

		/// <summary>
		/// The names entered, trimmed, none empty; only the first when several are not allowed.
		/// </summary>
		public string[] MachineList
		{
			get
			{
				ArrayList aNames = new ArrayList();
				foreach (string sName in m_textComputers.Text.Split(new char[] { ';', ',', ' ', '\t', '\r', '\n' }))
				{
					if (sName.Trim().Length > 0 && (m_bAllowMultiSelect || aNames.Count == 0))
					{
						aNames.Add(sName.Trim());
					}
				}
				return (string[])aNames.ToArray(typeof(string));
			}
		}

		#endregion
	}
}
