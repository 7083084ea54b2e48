/*
 * Shows the computer-selection dialog from SelectComputer with an added drop-down of computer
 * groups. The caller passes the tree's group nodes, the combo box binds to them, and SelectedGroup
 * reads or sets the chosen group.
 */
#region Using directives

using System.Windows.Forms;

using V2iConsoleControls;

#endregion
 
namespace V2iConsole
{
	/// <summary>
	/// Summary description for AddComputersForm.
	/// </summary>
	public class AddComputersForm : SelectComputer
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox m_cbComputerGroups;
        private System.Windows.Forms.Label m_labelGroup;

        public AddComputersForm(TreeNodeCollection aComputerGroups)
        {
            InitializeComponent();

            // These run after InitializeComponent, so the StringTable texts replace the title and
            // label text loaded from the form's resources.
            this.Text = StringTable.GetString(Str.TITLE_ADDCOMPUTERSFORM);
            m_labelGroup.Text = StringTable.GetString(Str.LABEL_ADDCOMPUTERSFORM_GROUP);

            // The combo box lists the passed collection directly; each entry shows its node's
            // ToString, which ConsoleNode makes the node's Text.
            m_cbComputerGroups.DataSource = aComputerGroups;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddComputersForm));
            this.m_cbComputerGroups = new System.Windows.Forms.ComboBox();
            this.m_labelGroup = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_cbComputerGroups
            // 
            this.m_cbComputerGroups.AccessibleDescription = ((string)(resources.GetObject("m_cbComputerGroups.AccessibleDescription")));
            this.m_cbComputerGroups.AccessibleName = ((string)(resources.GetObject("m_cbComputerGroups.AccessibleName")));
            this.m_cbComputerGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cbComputerGroups.Anchor")));
            this.m_cbComputerGroups.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cbComputerGroups.BackgroundImage")));
            this.m_cbComputerGroups.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cbComputerGroups.Dock")));
            this.m_cbComputerGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbComputerGroups.Enabled = ((bool)(resources.GetObject("m_cbComputerGroups.Enabled")));
            this.m_cbComputerGroups.Font = ((System.Drawing.Font)(resources.GetObject("m_cbComputerGroups.Font")));
            this.m_cbComputerGroups.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cbComputerGroups.ImeMode")));
            this.m_cbComputerGroups.IntegralHeight = ((bool)(resources.GetObject("m_cbComputerGroups.IntegralHeight")));
            this.m_cbComputerGroups.ItemHeight = ((int)(resources.GetObject("m_cbComputerGroups.ItemHeight")));
            this.m_cbComputerGroups.Location = ((System.Drawing.Point)(resources.GetObject("m_cbComputerGroups.Location")));
            this.m_cbComputerGroups.MaxDropDownItems = ((int)(resources.GetObject("m_cbComputerGroups.MaxDropDownItems")));
            this.m_cbComputerGroups.MaxLength = ((int)(resources.GetObject("m_cbComputerGroups.MaxLength")));
            this.m_cbComputerGroups.Name = "m_cbComputerGroups";
            this.m_cbComputerGroups.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cbComputerGroups.RightToLeft")));
            this.m_cbComputerGroups.Size = ((System.Drawing.Size)(resources.GetObject("m_cbComputerGroups.Size")));
            this.m_cbComputerGroups.TabIndex = ((int)(resources.GetObject("m_cbComputerGroups.TabIndex")));
            this.m_cbComputerGroups.Text = resources.GetString("m_cbComputerGroups.Text");
            this.m_cbComputerGroups.Visible = ((bool)(resources.GetObject("m_cbComputerGroups.Visible")));
            // 
            // m_labelGroup
            // 
            this.m_labelGroup.AccessibleDescription = ((string)(resources.GetObject("m_labelGroup.AccessibleDescription")));
            this.m_labelGroup.AccessibleName = ((string)(resources.GetObject("m_labelGroup.AccessibleName")));
            this.m_labelGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_labelGroup.Anchor")));
            this.m_labelGroup.AutoSize = ((bool)(resources.GetObject("m_labelGroup.AutoSize")));
            this.m_labelGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_labelGroup.Dock")));
            this.m_labelGroup.Enabled = ((bool)(resources.GetObject("m_labelGroup.Enabled")));
            this.m_labelGroup.Font = ((System.Drawing.Font)(resources.GetObject("m_labelGroup.Font")));
            this.m_labelGroup.Image = ((System.Drawing.Image)(resources.GetObject("m_labelGroup.Image")));
            this.m_labelGroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_labelGroup.ImageAlign")));
            this.m_labelGroup.ImageIndex = ((int)(resources.GetObject("m_labelGroup.ImageIndex")));
            this.m_labelGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_labelGroup.ImeMode")));
            this.m_labelGroup.Location = ((System.Drawing.Point)(resources.GetObject("m_labelGroup.Location")));
            this.m_labelGroup.Name = "m_labelGroup";
            this.m_labelGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_labelGroup.RightToLeft")));
            this.m_labelGroup.Size = ((System.Drawing.Size)(resources.GetObject("m_labelGroup.Size")));
            this.m_labelGroup.TabIndex = ((int)(resources.GetObject("m_labelGroup.TabIndex")));
            this.m_labelGroup.Text = resources.GetString("m_labelGroup.Text");
            this.m_labelGroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_labelGroup.TextAlign")));
            this.m_labelGroup.Visible = ((bool)(resources.GetObject("m_labelGroup.Visible")));
            // 
            // AddComputersForm
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.m_labelGroup,
                                                                           this.m_cbComputerGroups});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "AddComputersForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        /// <summary>
        /// Hides the base SelectedGroup with a group-typed version. The getter casts the combo
        /// box's selected item and yields null when nothing is selected.
        /// </summary>
        public new ComputerGroupNode SelectedGroup
        {
            get
            {
                return (ComputerGroupNode)m_cbComputerGroups.SelectedItem;
            }
            set
            {
                m_cbComputerGroups.SelectedItem = value;
            }
        }

        #endregion
    }
}
