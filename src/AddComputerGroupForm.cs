#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace V2iConsole
{
	/// <summary>
	/// Asks for the name of a new computer group, or of a group being renamed. OK refuses an
	/// empty name and a name that another group already has.
	/// </summary>
	public class AddComputerGroupForm : Form
	{
		#region Member variables

		private TreeNodeCollection m_aGroups;
		private string m_sOriginalName = null;
		private Label m_labelName;
		private TextBox m_textName;
		private Button m_buttonOK;
		private Button m_buttonCancel;

		#endregion

		#region Constructors

		public AddComputerGroupForm(TreeNodeCollection groups)
		{
			m_aGroups = groups;

			m_labelName = new Label();
			m_labelName.SetBounds(12, 12, 276, 16);
			m_labelName.Text = StringTable.GetString(Str.LABEL_ADDCOMPUTERGROUPFORM_NAME);

			m_textName = new TextBox();
			m_textName.SetBounds(12, 30, 276, 20);

			m_buttonOK = new Button();
			m_buttonOK.SetBounds(132, 62, 75, 23);
			m_buttonOK.Text = StringTable.GetString(Str.BTN_ADDCOMPUTERGROUPFORM_OK);
			m_buttonOK.Click += new EventHandler(OnOK);

			m_buttonCancel = new Button();
			m_buttonCancel.SetBounds(213, 62, 75, 23);
			m_buttonCancel.Text = StringTable.GetString(Str.BTN_ADDCOMPUTERGROUPFORM_CANCEL);
			m_buttonCancel.DialogResult = DialogResult.Cancel;

			ClientSize = new Size(300, 97);
			Controls.AddRange(new Control[] { m_labelName, m_textName, m_buttonOK, m_buttonCancel });
			AcceptButton = m_buttonOK;
			CancelButton = m_buttonCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = StringTable.GetString(Str.LABEL_ADDCOMPUTERGROUPFORM_TITLE);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The name as typed, trimmed. Setting it presets the box, as a rename does; that name
		/// then does not count as another group's.
		/// </summary>
		public string GroupName
		{
			get { return m_textName.Text.Trim(); }
			set
			{
				m_sOriginalName = value;
				m_textName.Text = value;
			}
		}

		#endregion

		#region Implementation

		private void OnOK(object sender, EventArgs e)
		{
			string sName = GroupName;
			if (sName.Length == 0)
			{
				Refuse(StringTable.GetString(Str.ERR_GROUP_NAME_INVALID));
				return;
			}
			foreach (TreeNode node in m_aGroups)
			{
				if (node.Text != m_sOriginalName && String.Compare(node.Text, sName, true) == 0)
				{
					Refuse(StringTable.Format(Str.ERR_GROUP_NAME_EXISTS, sName));
					return;
				}
			}
			DialogResult = DialogResult.OK;
		}

		private void Refuse(string sMessage)
		{
			MessageBox.Show(this, sMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			m_textName.Focus();
		}

		#endregion
	}
}
