/*
 * Runs the main console window: menus, a computer tree, a task pane and a panel that hosts the
 * selected node's view. LoadViews reads the view extension config and the runtime settings that
 * decide whether the computer tree is allowed. OnLoad then restores window layout and the tree
 * from an XML preferences file in per-user roaming isolated storage, or builds one default group
 * holding the local machine. Selecting a node creates its view on demand, restores that view's
 * saved settings, and rebuilds the menus and task pane from what the view exposes, keeping two
 * tables that map view tasks to nav bar controls for property-change updates. On closing, the
 * tree, layout and each displayed view's settings are written back under a folder named after the
 * product.
 */
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Collections;
using System.Threading;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Win32;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using COMCONFIGLib;
using mscoree;
using V2iConsoleControls;


namespace V2iConsole
{
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by Main before the form is built, because the constructor scans it for -Hide,
		/// -ConsoleHide and -NoSplash, and every computer view later receives it in CreateView.
		/// </summary>
		public static string[] commandLineArgs;
		public const int IMAGE_INDEX_ERROR = 0;
		public const int IMAGE_INDEX_COMPUTER_GROUP = 1;
		public const int IMAGE_INDEX_COMPUTER = 2;
		/// <summary>
		/// Lets ShowViewActions re-invoke itself on the UI thread when a view raises events from
		/// another thread.
		/// </summary>
		public delegate void ShowViewActionsInvoker(ConsoleView view);
		bool m_bHideConsole = false;
		bool m_bHideSplashScreen = false;
		ConsoleView m_CurrentView = null;
		ViewExtensionConfig m_ViewConfig = null;
		/// <summary>
		/// Filled from the runtime configuration in LoadViews. While false, the tree, its splitter
		/// and its menu item are hidden, no add or remove menus are built, and the saved tree is
		/// not loaded.
		/// </summary>
		bool m_bAllowRemote = false;
		bool m_bAllowRemoteMultiple = false;
		/// <summary>
		/// The node that menu commands act on. It is set on selection and on right-click (the node
		/// under the pointer, else the selection), and it is read by the add, remove and
		/// context-menu code.
		/// </summary>
		TreeNode m_FocusedNode = null;
		/// <summary>
		/// Maps each TaskGroup of the current view to the NavBarGroup built for it, so a group's
		/// property-change event can update the matching control. ShowViewActions clears and
		/// refills it on every view switch.
		/// </summary>
		Hashtable m_TaskGroupTable = new Hashtable();
		/// <summary>
		/// Maps each TaskItem of the current view to its NavBarItem, kept in step with
		/// m_TaskGroupTable under the same rebuild.
		/// </summary>
		Hashtable m_TaskItemTable = new Hashtable();
		private DevExpress.XtraNavBar.NavBarControl m_navBarTasks;
		private System.Windows.Forms.MainMenu m_menuMain;
		private System.Windows.Forms.StatusBar m_statusBarMain;
		private System.Windows.Forms.StatusBarPanel m_statusBarPanelMain;
		private System.Windows.Forms.StatusBarPanel m_statusBarPanelProgress;
		private System.Windows.Forms.ImageList m_imageListMain;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel m_panelMain;
		private System.Windows.Forms.TreeView m_treeViewMain;
		private ContextMenu m_contextMenuTree;
		private MenuItem m_menuItemConsole;
		private MenuItem m_menuItemView;
		private MenuItem m_menuItemHelp;
		private MenuItem m_menuItemOptions;
		private MenuItem m_menuItemViewComputerTree;
		private MenuItem m_menuItemViewTaskPane;
		private MenuItem m_menuItemViewSeparator;
		private MenuItem m_menuItemConsoleSeparator;
		private MenuItem m_menuItemConsoleExit;
		private MenuItem m_menuItemTools;
		private System.Windows.Forms.Panel m_panelTasks;
		private System.Windows.Forms.Splitter m_splitterTasks;
		private System.Windows.Forms.Panel m_panelView;
		private System.Windows.Forms.Splitter m_splitterTree;

		public MainForm()
		{
			// use the first directory found as the language for resources if required
			DirectoryInfo diLanguage = new DirectoryInfo(Environment.CurrentDirectory);
			// When the working directory has exactly one subdirectory, its name is taken as the UI
			// culture. With zero or several subdirectories the default culture stays.
			DirectoryInfo[] diSubDirs = diLanguage.GetDirectories();
			if (diSubDirs.Length == 1)
			{
				try
				{
					string szDir = diSubDirs[0].Name;
					if (String.Compare(szDir, "zh", true) == 0)
						szDir = "zh-TW";

					// This must happen before InitializeComponent, whose ResourceManager lookups
					// use the thread's current UI culture to pick localized values.
					Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(szDir, false);

				}
				catch (Exception)
				{
					// unable to set the culture -- warn the user but keep going..
					MessageBox.Show(String.Format("Cannot set the language to {0}, using English instead.", diSubDirs[0].Name), "Warning", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning );
				}
			}

			// The argument scan below matches exactly and case-sensitively; any other argument is
			// ignored.
			InitializeComponent();
			//
			// support hide the console by command line argument -Hide and -NoSplash
			//
			if (commandLineArgs != null && commandLineArgs.Length > 0)
			{
				foreach (string arg in commandLineArgs)
				{
					if (arg == "-ConsoleHide" || arg == "-Hide")
						m_bHideConsole = true;
					if (arg == "-NoSplash")
						m_bHideSplashScreen = true;					
				}
			}
			//
            //  Hook up the Mouse Event Handler for TreeView and ContextMenu popup
            //
            m_treeViewMain.MouseDown += new MouseEventHandler(OnTreeViewMouseDown);
            // The Apps key opens the context menu from the keyboard, since MouseDown only covers
            // the right button.
            m_treeViewMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // Popup fires just before the menu shows, so its items are rebuilt for m_FocusedNode
            // at that moment.
            m_treeViewMain.ContextMenu.Popup += new EventHandler(OnTreeContextMenuPopup);
            // These captions replace the resource text that InitializeComponent assigned with
            // strings from StringTable.
            m_menuItemConsole.Text = StringTable.GetString(Str.MENU_MAINFORM_CONSOLE);
            m_menuItemView.Text = StringTable.GetString(Str.MENU_MAINFORM_VIEW);
            m_menuItemTools.Text = StringTable.GetString(Str.MENU_MAINFORM_TOOLS);
            m_menuItemHelp.Text = StringTable.GetString(Str.MENU_MAINFORM_HELP);
            m_menuItemConsoleExit.Text = StringTable.GetString(Str.MENU_MAINFORM_CONSOLEEXIT);
            m_menuItemViewComputerTree.Text = StringTable.GetString(Str.MENU_MAINFORM_VIEWCOMPUTERTREE);
            m_menuItemViewTaskPane.Text = StringTable.GetString(Str.MENU_MAINFORM_VIEWTASKPANE);

			// set up system events
			SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(this.OnSysColorsChanged);
			// set up the fonts
			OnSysColorsChanged(this, null);
			// initialize the taskbar NavBar
			InitNavbar();

			try 
			{
				m_panelMain.SuspendLayout();
				// Layout is suspended while views load; the finally block resumes it even when
				// loading fails.
				this.SuspendLayout();

				// LoadViews shows its own error box and rethrows. The empty catch lets the form
				// still open, possibly with m_ViewConfig null, which SavePreferences and
				// SetTitleBar check for.
				LoadViews();
				SetTitleBar();
			}
			catch (Exception)
			{
			}
			finally
			{
				m_panelMain.ResumeLayout(true);
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Creates the task pane's NavBarControl in code and docks it to fill m_panelTasks. Its
		/// styles are built from the form's font and the system colors current at creation time.
		/// </summary>
		private void InitNavbar()
		{
			// 
			// m_navBarTasks
			// 
			this.m_navBarTasks = new DevExpress.XtraNavBar.NavBarControl();
			this.m_panelTasks.Controls.Add(this.m_navBarTasks);
			((System.ComponentModel.ISupportInitialize)(this.m_navBarTasks)).BeginInit();
			this.m_navBarTasks.AllowDrop = false;
			this.m_navBarTasks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_navBarTasks.TabStop = false;
			System.Drawing.Font f = Font;
			// Plain items use the form font. The pressed and hot-tracked styles that follow add an
			// underline, and disabled items override only the fore color, with GrayText.
			this.m_navBarTasks.Styles.AddReplace("Item", new DevExpress.Utils.ViewStyleEx("Item", "NavBarControl", new Font(f.FontFamily.Name, f.Size), "Item", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseFont))), true, true, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, Color.Empty, SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.m_navBarTasks.Styles.AddReplace("ItemPressed", new DevExpress.Utils.ViewStyleEx("ItemPressed", "NavBarControl", new Font(f.FontFamily.Name, f.Size, FontStyle.Underline), "Item", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseFont))), true, true, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, Color.Empty, SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.m_navBarTasks.Styles.AddReplace("ItemHotTracked", new DevExpress.Utils.ViewStyleEx("ItemHotTracked", "NavBarControl", new Font(f.FontFamily.Name, f.Size, FontStyle.Underline), "Item", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseFont))), true, true, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, Color.Empty, SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.m_navBarTasks.Styles.AddReplace("ItemDisabled", new DevExpress.Utils.ViewStyleEx("ItemDisabled", "NavBarControl", "Item", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseForeColor))), true, true, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, SystemColors.Window, SystemColors.GrayText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.m_navBarTasks.Styles.AddReplace("GroupBackground", new DevExpress.Utils.ViewStyleEx("GroupBackground", "NavBarControl", new Font(f.FontFamily.Name, f.Size), "GroupBackground", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseFont))), true, true, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, SystemColors.Window, SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			// Group header styles all use a bold version of the form font and align text to the
			// near side.
			this.m_navBarTasks.Styles.AddReplace("GroupHeaderActive", new DevExpress.Utils.ViewStyleEx("GroupHeaderActive", "NavBarControl", new Font(f.FontFamily.Name, f.Size, FontStyle.Bold), "GroupHeader", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, SystemColors.Control, SystemColors.ControlText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.m_navBarTasks.Styles.AddReplace("GroupHeaderPressed", new DevExpress.Utils.ViewStyleEx("GroupHeaderPressed", "NavBarControl", new Font(f.FontFamily.Name, f.Size, FontStyle.Bold), "GroupHeader", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, Color.Empty, SystemColors.ControlText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.m_navBarTasks.Styles.AddReplace("GroupHeader", new DevExpress.Utils.ViewStyleEx("GroupHeader", "NavBarControl", new Font(f.FontFamily.Name, f.Size, FontStyle.Bold), "", true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, SystemColors.ActiveCaption, SystemColors.ActiveCaptionText, SystemColors.InactiveCaption, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.m_navBarTasks.Styles.AddReplace("GroupHeaderHotTracked", new DevExpress.Utils.ViewStyleEx("GroupHeaderHotTracked", "NavBarControl", new Font(f.FontFamily.Name, f.Size, FontStyle.Bold), "GroupHeader", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, SystemColors.InactiveCaption, SystemColors.InactiveCaptionText, SystemColors.ActiveCaption, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.m_navBarTasks.Styles.AddReplace("Background", new DevExpress.Utils.ViewStyleEx("Background", "NavBarControl", "", true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, SystemColors.InactiveCaption, SystemColors.Control, SystemColors.ActiveCaption, System.Drawing.Drawing2D.LinearGradientMode.Vertical));
			this.m_navBarTasks.View = new DevExpress.XtraNavBar.ViewInfo.UltraFlatExplorerBarViewInfoRegistrator();
			((System.ComponentModel.ISupportInitialize)(this.m_navBarTasks)).EndInit();
		}

		#region Windows Form Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.m_menuMain = new System.Windows.Forms.MainMenu();
			this.m_menuItemConsole = new System.Windows.Forms.MenuItem();
			this.m_menuItemConsoleSeparator = new System.Windows.Forms.MenuItem();
			this.m_menuItemConsoleExit = new System.Windows.Forms.MenuItem();
			this.m_menuItemView = new System.Windows.Forms.MenuItem();
			this.m_menuItemViewComputerTree = new System.Windows.Forms.MenuItem();
			this.m_menuItemViewTaskPane = new System.Windows.Forms.MenuItem();
			this.m_menuItemViewSeparator = new System.Windows.Forms.MenuItem();
			this.m_menuItemOptions = new System.Windows.Forms.MenuItem();
			this.m_menuItemTools = new System.Windows.Forms.MenuItem();
			this.m_menuItemHelp = new System.Windows.Forms.MenuItem();
			this.m_imageListMain = new System.Windows.Forms.ImageList(this.components);
			this.m_statusBarMain = new System.Windows.Forms.StatusBar();
			this.m_statusBarPanelMain = new System.Windows.Forms.StatusBarPanel();
			this.m_statusBarPanelProgress = new System.Windows.Forms.StatusBarPanel();
			this.m_panelMain = new System.Windows.Forms.Panel();
			this.m_panelView = new System.Windows.Forms.Panel();
			this.m_splitterTasks = new System.Windows.Forms.Splitter();
			this.m_panelTasks = new System.Windows.Forms.Panel();
			this.m_splitterTree = new System.Windows.Forms.Splitter();
			this.m_treeViewMain = new System.Windows.Forms.TreeView();
			this.m_contextMenuTree = new System.Windows.Forms.ContextMenu();
			((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanelMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanelProgress)).BeginInit();
			this.m_panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_menuMain
			// 
			this.m_menuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.m_menuItemConsole,
																					   this.m_menuItemView,
																					   this.m_menuItemTools,
																					   this.m_menuItemHelp});
			this.m_menuMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_menuMain.RightToLeft")));
			// 
			// m_menuItemConsole
			// 
			this.m_menuItemConsole.Enabled = ((bool)(resources.GetObject("m_menuItemConsole.Enabled")));
			this.m_menuItemConsole.Index = 0;
			this.m_menuItemConsole.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.m_menuItemConsoleSeparator,
																							  this.m_menuItemConsoleExit});
			this.m_menuItemConsole.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemConsole.Shortcut")));
			this.m_menuItemConsole.ShowShortcut = ((bool)(resources.GetObject("m_menuItemConsole.ShowShortcut")));
			this.m_menuItemConsole.Text = resources.GetString("m_menuItemConsole.Text");
			this.m_menuItemConsole.Visible = ((bool)(resources.GetObject("m_menuItemConsole.Visible")));
			// 
			// m_menuItemConsoleSeparator
			// 
			this.m_menuItemConsoleSeparator.Enabled = ((bool)(resources.GetObject("m_menuItemConsoleSeparator.Enabled")));
			this.m_menuItemConsoleSeparator.Index = 0;
			this.m_menuItemConsoleSeparator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemConsoleSeparator.Shortcut")));
			this.m_menuItemConsoleSeparator.ShowShortcut = ((bool)(resources.GetObject("m_menuItemConsoleSeparator.ShowShortcut")));
			this.m_menuItemConsoleSeparator.Text = resources.GetString("m_menuItemConsoleSeparator.Text");
			this.m_menuItemConsoleSeparator.Visible = ((bool)(resources.GetObject("m_menuItemConsoleSeparator.Visible")));
			// 
			// m_menuItemConsoleExit
			// 
			this.m_menuItemConsoleExit.Enabled = ((bool)(resources.GetObject("m_menuItemConsoleExit.Enabled")));
			this.m_menuItemConsoleExit.Index = 1;
			this.m_menuItemConsoleExit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemConsoleExit.Shortcut")));
			this.m_menuItemConsoleExit.ShowShortcut = ((bool)(resources.GetObject("m_menuItemConsoleExit.ShowShortcut")));
			this.m_menuItemConsoleExit.Text = resources.GetString("m_menuItemConsoleExit.Text");
			this.m_menuItemConsoleExit.Visible = ((bool)(resources.GetObject("m_menuItemConsoleExit.Visible")));
			this.m_menuItemConsoleExit.Click += new System.EventHandler(this.OnExit);
			// 
			// m_menuItemView
			// 
			this.m_menuItemView.Enabled = ((bool)(resources.GetObject("m_menuItemView.Enabled")));
			this.m_menuItemView.Index = 1;
			this.m_menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.m_menuItemViewComputerTree,
																							this.m_menuItemViewTaskPane,
																							this.m_menuItemViewSeparator,
																							this.m_menuItemOptions});
			this.m_menuItemView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemView.Shortcut")));
			this.m_menuItemView.ShowShortcut = ((bool)(resources.GetObject("m_menuItemView.ShowShortcut")));
			this.m_menuItemView.Text = resources.GetString("m_menuItemView.Text");
			this.m_menuItemView.Visible = ((bool)(resources.GetObject("m_menuItemView.Visible")));
			// 
			// m_menuItemViewComputerTree
			// 
			this.m_menuItemViewComputerTree.Checked = true;
			this.m_menuItemViewComputerTree.Enabled = ((bool)(resources.GetObject("m_menuItemViewComputerTree.Enabled")));
			this.m_menuItemViewComputerTree.Index = 0;
			this.m_menuItemViewComputerTree.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemViewComputerTree.Shortcut")));
			this.m_menuItemViewComputerTree.ShowShortcut = ((bool)(resources.GetObject("m_menuItemViewComputerTree.ShowShortcut")));
			this.m_menuItemViewComputerTree.Text = resources.GetString("m_menuItemViewComputerTree.Text");
			this.m_menuItemViewComputerTree.Visible = ((bool)(resources.GetObject("m_menuItemViewComputerTree.Visible")));
			this.m_menuItemViewComputerTree.Click += new System.EventHandler(this.OnViewComputerTree);
			// 
			// m_menuItemViewTaskPane
			// 
			this.m_menuItemViewTaskPane.Checked = true;
			this.m_menuItemViewTaskPane.Enabled = ((bool)(resources.GetObject("m_menuItemViewTaskPane.Enabled")));
			this.m_menuItemViewTaskPane.Index = 1;
			this.m_menuItemViewTaskPane.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemViewTaskPane.Shortcut")));
			this.m_menuItemViewTaskPane.ShowShortcut = ((bool)(resources.GetObject("m_menuItemViewTaskPane.ShowShortcut")));
			this.m_menuItemViewTaskPane.Text = resources.GetString("m_menuItemViewTaskPane.Text");
			this.m_menuItemViewTaskPane.Visible = ((bool)(resources.GetObject("m_menuItemViewTaskPane.Visible")));
			this.m_menuItemViewTaskPane.Click += new System.EventHandler(this.OnViewTaskPane);
			// 
			// m_menuItemViewSeparator
			// 
			this.m_menuItemViewSeparator.Enabled = ((bool)(resources.GetObject("m_menuItemViewSeparator.Enabled")));
			this.m_menuItemViewSeparator.Index = 2;
			this.m_menuItemViewSeparator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemViewSeparator.Shortcut")));
			this.m_menuItemViewSeparator.ShowShortcut = ((bool)(resources.GetObject("m_menuItemViewSeparator.ShowShortcut")));
			this.m_menuItemViewSeparator.Text = resources.GetString("m_menuItemViewSeparator.Text");
			this.m_menuItemViewSeparator.Visible = ((bool)(resources.GetObject("m_menuItemViewSeparator.Visible")));
			// 
			// m_menuItemOptions
			// 
			this.m_menuItemOptions.Enabled = ((bool)(resources.GetObject("m_menuItemOptions.Enabled")));
			this.m_menuItemOptions.Index = 3;
			this.m_menuItemOptions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemOptions.Shortcut")));
			this.m_menuItemOptions.ShowShortcut = ((bool)(resources.GetObject("m_menuItemOptions.ShowShortcut")));
			this.m_menuItemOptions.Text = resources.GetString("m_menuItemOptions.Text");
			this.m_menuItemOptions.Visible = ((bool)(resources.GetObject("m_menuItemOptions.Visible")));
			// 
			// m_menuItemTools
			// 
			this.m_menuItemTools.Enabled = ((bool)(resources.GetObject("m_menuItemTools.Enabled")));
			this.m_menuItemTools.Index = 2;
			this.m_menuItemTools.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemTools.Shortcut")));
			this.m_menuItemTools.ShowShortcut = ((bool)(resources.GetObject("m_menuItemTools.ShowShortcut")));
			this.m_menuItemTools.Text = resources.GetString("m_menuItemTools.Text");
			this.m_menuItemTools.Visible = ((bool)(resources.GetObject("m_menuItemTools.Visible")));
			// 
			// m_menuItemHelp
			// 
			this.m_menuItemHelp.Enabled = ((bool)(resources.GetObject("m_menuItemHelp.Enabled")));
			this.m_menuItemHelp.Index = 3;
			this.m_menuItemHelp.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItemHelp.Shortcut")));
			this.m_menuItemHelp.ShowShortcut = ((bool)(resources.GetObject("m_menuItemHelp.ShowShortcut")));
			this.m_menuItemHelp.Text = resources.GetString("m_menuItemHelp.Text");
			this.m_menuItemHelp.Visible = ((bool)(resources.GetObject("m_menuItemHelp.Visible")));
			// 
			// m_imageListMain
			// 
			this.m_imageListMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.m_imageListMain.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_imageListMain.ImageSize")));
			this.m_imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListMain.ImageStream")));
			this.m_imageListMain.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_statusBarMain
			// 
			this.m_statusBarMain.AccessibleDescription = ((string)(resources.GetObject("m_statusBarMain.AccessibleDescription")));
			this.m_statusBarMain.AccessibleName = ((string)(resources.GetObject("m_statusBarMain.AccessibleName")));
			this.m_statusBarMain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_statusBarMain.Anchor")));
			this.m_statusBarMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_statusBarMain.BackgroundImage")));
			this.m_statusBarMain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_statusBarMain.Dock")));
			this.m_statusBarMain.Enabled = ((bool)(resources.GetObject("m_statusBarMain.Enabled")));
			this.m_statusBarMain.Font = ((System.Drawing.Font)(resources.GetObject("m_statusBarMain.Font")));
			this.m_statusBarMain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_statusBarMain.ImeMode")));
			this.m_statusBarMain.Location = ((System.Drawing.Point)(resources.GetObject("m_statusBarMain.Location")));
			this.m_statusBarMain.Name = "m_statusBarMain";
			this.m_statusBarMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																								this.m_statusBarPanelMain,
																								this.m_statusBarPanelProgress});
			this.m_statusBarMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_statusBarMain.RightToLeft")));
			this.m_statusBarMain.ShowPanels = true;
			this.m_statusBarMain.Size = ((System.Drawing.Size)(resources.GetObject("m_statusBarMain.Size")));
			this.m_statusBarMain.TabIndex = ((int)(resources.GetObject("m_statusBarMain.TabIndex")));
			this.m_statusBarMain.Text = resources.GetString("m_statusBarMain.Text");
			this.m_statusBarMain.Visible = ((bool)(resources.GetObject("m_statusBarMain.Visible")));
			// 
			// m_statusBarPanelMain
			// 
			this.m_statusBarPanelMain.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_statusBarPanelMain.Alignment")));
			this.m_statusBarPanelMain.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_statusBarPanelMain.Icon = ((System.Drawing.Icon)(resources.GetObject("m_statusBarPanelMain.Icon")));
			this.m_statusBarPanelMain.MinWidth = ((int)(resources.GetObject("m_statusBarPanelMain.MinWidth")));
			this.m_statusBarPanelMain.Text = resources.GetString("m_statusBarPanelMain.Text");
			this.m_statusBarPanelMain.ToolTipText = resources.GetString("m_statusBarPanelMain.ToolTipText");
			this.m_statusBarPanelMain.Width = ((int)(resources.GetObject("m_statusBarPanelMain.Width")));
			// 
			// m_statusBarPanelProgress
			// 
			this.m_statusBarPanelProgress.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_statusBarPanelProgress.Alignment")));
			this.m_statusBarPanelProgress.Icon = ((System.Drawing.Icon)(resources.GetObject("m_statusBarPanelProgress.Icon")));
			this.m_statusBarPanelProgress.MinWidth = ((int)(resources.GetObject("m_statusBarPanelProgress.MinWidth")));
			this.m_statusBarPanelProgress.Text = resources.GetString("m_statusBarPanelProgress.Text");
			this.m_statusBarPanelProgress.ToolTipText = resources.GetString("m_statusBarPanelProgress.ToolTipText");
			this.m_statusBarPanelProgress.Width = ((int)(resources.GetObject("m_statusBarPanelProgress.Width")));
			// 
			// m_panelMain
			// 
			this.m_panelMain.AccessibleDescription = ((string)(resources.GetObject("m_panelMain.AccessibleDescription")));
			this.m_panelMain.AccessibleName = ((string)(resources.GetObject("m_panelMain.AccessibleName")));
			this.m_panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_panelMain.Anchor")));
			this.m_panelMain.AutoScroll = ((bool)(resources.GetObject("m_panelMain.AutoScroll")));
			this.m_panelMain.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_panelMain.AutoScrollMargin")));
			this.m_panelMain.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_panelMain.AutoScrollMinSize")));
			this.m_panelMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panelMain.BackgroundImage")));
			this.m_panelMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.m_panelView,
																					  this.m_splitterTasks,
																					  this.m_panelTasks,
																					  this.m_splitterTree,
																					  this.m_treeViewMain});
			this.m_panelMain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_panelMain.Dock")));
			this.m_panelMain.Enabled = ((bool)(resources.GetObject("m_panelMain.Enabled")));
			this.m_panelMain.Font = ((System.Drawing.Font)(resources.GetObject("m_panelMain.Font")));
			this.m_panelMain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_panelMain.ImeMode")));
			this.m_panelMain.Location = ((System.Drawing.Point)(resources.GetObject("m_panelMain.Location")));
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_panelMain.RightToLeft")));
			this.m_panelMain.Size = ((System.Drawing.Size)(resources.GetObject("m_panelMain.Size")));
			this.m_panelMain.TabIndex = ((int)(resources.GetObject("m_panelMain.TabIndex")));
			this.m_panelMain.Text = resources.GetString("m_panelMain.Text");
			this.m_panelMain.Visible = ((bool)(resources.GetObject("m_panelMain.Visible")));
			// 
			// m_panelView
			// 
			this.m_panelView.AccessibleDescription = ((string)(resources.GetObject("m_panelView.AccessibleDescription")));
			this.m_panelView.AccessibleName = ((string)(resources.GetObject("m_panelView.AccessibleName")));
			this.m_panelView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_panelView.Anchor")));
			this.m_panelView.AutoScroll = ((bool)(resources.GetObject("m_panelView.AutoScroll")));
			this.m_panelView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_panelView.AutoScrollMargin")));
			this.m_panelView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_panelView.AutoScrollMinSize")));
			this.m_panelView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panelView.BackgroundImage")));
			this.m_panelView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_panelView.Dock")));
			this.m_panelView.Enabled = ((bool)(resources.GetObject("m_panelView.Enabled")));
			this.m_panelView.Font = ((System.Drawing.Font)(resources.GetObject("m_panelView.Font")));
			this.m_panelView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_panelView.ImeMode")));
			this.m_panelView.Location = ((System.Drawing.Point)(resources.GetObject("m_panelView.Location")));
			this.m_panelView.Name = "m_panelView";
			this.m_panelView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_panelView.RightToLeft")));
			this.m_panelView.Size = ((System.Drawing.Size)(resources.GetObject("m_panelView.Size")));
			this.m_panelView.TabIndex = ((int)(resources.GetObject("m_panelView.TabIndex")));
			this.m_panelView.Text = resources.GetString("m_panelView.Text");
			this.m_panelView.Visible = ((bool)(resources.GetObject("m_panelView.Visible")));
			// 
			// m_splitterTasks
			// 
			this.m_splitterTasks.AccessibleDescription = ((string)(resources.GetObject("m_splitterTasks.AccessibleDescription")));
			this.m_splitterTasks.AccessibleName = ((string)(resources.GetObject("m_splitterTasks.AccessibleName")));
			this.m_splitterTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitterTasks.Anchor")));
			this.m_splitterTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitterTasks.BackgroundImage")));
			this.m_splitterTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitterTasks.Dock")));
			this.m_splitterTasks.Enabled = ((bool)(resources.GetObject("m_splitterTasks.Enabled")));
			this.m_splitterTasks.Font = ((System.Drawing.Font)(resources.GetObject("m_splitterTasks.Font")));
			this.m_splitterTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitterTasks.ImeMode")));
			this.m_splitterTasks.Location = ((System.Drawing.Point)(resources.GetObject("m_splitterTasks.Location")));
			this.m_splitterTasks.MinExtra = ((int)(resources.GetObject("m_splitterTasks.MinExtra")));
			this.m_splitterTasks.MinSize = ((int)(resources.GetObject("m_splitterTasks.MinSize")));
			this.m_splitterTasks.Name = "m_splitterTasks";
			this.m_splitterTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitterTasks.RightToLeft")));
			this.m_splitterTasks.Size = ((System.Drawing.Size)(resources.GetObject("m_splitterTasks.Size")));
			this.m_splitterTasks.TabIndex = ((int)(resources.GetObject("m_splitterTasks.TabIndex")));
			this.m_splitterTasks.TabStop = false;
			this.m_splitterTasks.Visible = ((bool)(resources.GetObject("m_splitterTasks.Visible")));
			// 
			// m_panelTasks
			// 
			this.m_panelTasks.AccessibleDescription = ((string)(resources.GetObject("m_panelTasks.AccessibleDescription")));
			this.m_panelTasks.AccessibleName = ((string)(resources.GetObject("m_panelTasks.AccessibleName")));
			this.m_panelTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_panelTasks.Anchor")));
			this.m_panelTasks.AutoScroll = ((bool)(resources.GetObject("m_panelTasks.AutoScroll")));
			this.m_panelTasks.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_panelTasks.AutoScrollMargin")));
			this.m_panelTasks.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_panelTasks.AutoScrollMinSize")));
			this.m_panelTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panelTasks.BackgroundImage")));
			this.m_panelTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_panelTasks.Dock")));
			this.m_panelTasks.Enabled = ((bool)(resources.GetObject("m_panelTasks.Enabled")));
			this.m_panelTasks.Font = ((System.Drawing.Font)(resources.GetObject("m_panelTasks.Font")));
			this.m_panelTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_panelTasks.ImeMode")));
			this.m_panelTasks.Location = ((System.Drawing.Point)(resources.GetObject("m_panelTasks.Location")));
			this.m_panelTasks.Name = "m_panelTasks";
			this.m_panelTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_panelTasks.RightToLeft")));
			this.m_panelTasks.Size = ((System.Drawing.Size)(resources.GetObject("m_panelTasks.Size")));
			this.m_panelTasks.TabIndex = ((int)(resources.GetObject("m_panelTasks.TabIndex")));
			this.m_panelTasks.Text = resources.GetString("m_panelTasks.Text");
			this.m_panelTasks.Visible = ((bool)(resources.GetObject("m_panelTasks.Visible")));
			// 
			// m_splitterTree
			// 
			this.m_splitterTree.AccessibleDescription = ((string)(resources.GetObject("m_splitterTree.AccessibleDescription")));
			this.m_splitterTree.AccessibleName = ((string)(resources.GetObject("m_splitterTree.AccessibleName")));
			this.m_splitterTree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitterTree.Anchor")));
			this.m_splitterTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitterTree.BackgroundImage")));
			this.m_splitterTree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitterTree.Dock")));
			this.m_splitterTree.Enabled = ((bool)(resources.GetObject("m_splitterTree.Enabled")));
			this.m_splitterTree.Font = ((System.Drawing.Font)(resources.GetObject("m_splitterTree.Font")));
			this.m_splitterTree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitterTree.ImeMode")));
			this.m_splitterTree.Location = ((System.Drawing.Point)(resources.GetObject("m_splitterTree.Location")));
			this.m_splitterTree.MinExtra = ((int)(resources.GetObject("m_splitterTree.MinExtra")));
			this.m_splitterTree.MinSize = ((int)(resources.GetObject("m_splitterTree.MinSize")));
			this.m_splitterTree.Name = "m_splitterTree";
			this.m_splitterTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitterTree.RightToLeft")));
			this.m_splitterTree.Size = ((System.Drawing.Size)(resources.GetObject("m_splitterTree.Size")));
			this.m_splitterTree.TabIndex = ((int)(resources.GetObject("m_splitterTree.TabIndex")));
			this.m_splitterTree.TabStop = false;
			this.m_splitterTree.Visible = ((bool)(resources.GetObject("m_splitterTree.Visible")));
			// 
			// m_treeViewMain
			// 
			this.m_treeViewMain.AccessibleDescription = ((string)(resources.GetObject("m_treeViewMain.AccessibleDescription")));
			this.m_treeViewMain.AccessibleName = ((string)(resources.GetObject("m_treeViewMain.AccessibleName")));
			this.m_treeViewMain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_treeViewMain.Anchor")));
			this.m_treeViewMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_treeViewMain.BackgroundImage")));
			this.m_treeViewMain.ContextMenu = this.m_contextMenuTree;
			this.m_treeViewMain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_treeViewMain.Dock")));
			this.m_treeViewMain.Enabled = ((bool)(resources.GetObject("m_treeViewMain.Enabled")));
			this.m_treeViewMain.Font = ((System.Drawing.Font)(resources.GetObject("m_treeViewMain.Font")));
			this.m_treeViewMain.HideSelection = false;
			this.m_treeViewMain.ImageIndex = ((int)(resources.GetObject("m_treeViewMain.ImageIndex")));
			this.m_treeViewMain.ImageList = this.m_imageListMain;
			this.m_treeViewMain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_treeViewMain.ImeMode")));
			this.m_treeViewMain.Indent = ((int)(resources.GetObject("m_treeViewMain.Indent")));
			this.m_treeViewMain.ItemHeight = ((int)(resources.GetObject("m_treeViewMain.ItemHeight")));
			this.m_treeViewMain.Location = ((System.Drawing.Point)(resources.GetObject("m_treeViewMain.Location")));
			this.m_treeViewMain.Name = "m_treeViewMain";
			this.m_treeViewMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_treeViewMain.RightToLeft")));
			this.m_treeViewMain.SelectedImageIndex = ((int)(resources.GetObject("m_treeViewMain.SelectedImageIndex")));
			this.m_treeViewMain.Size = ((System.Drawing.Size)(resources.GetObject("m_treeViewMain.Size")));
			this.m_treeViewMain.TabIndex = ((int)(resources.GetObject("m_treeViewMain.TabIndex")));
			this.m_treeViewMain.Text = resources.GetString("m_treeViewMain.Text");
			this.m_treeViewMain.Visible = ((bool)(resources.GetObject("m_treeViewMain.Visible")));
			this.m_treeViewMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeNodeAfterSelect);
			// 
			// m_contextMenuTree
			// 
			this.m_contextMenuTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_contextMenuTree.RightToLeft")));
			// 
			// MainForm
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
																		  this.m_panelMain,
																		  this.m_statusBarMain});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.Menu = this.m_menuMain;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "MainForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanelMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanelProgress)).EndInit();
			this.m_panelMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs after the constructor, so LoadViews has already set m_ViewConfig and
		/// m_bAllowRemote, which LoadPreferences depends on for file paths and tree loading.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e) 
		{
			LoadPreferences();
			// The splash appears only when the console is neither hidden nor started with
			// -NoSplash.
			if( !m_bHideConsole && !m_bHideSplashScreen)
				new SplashForm();	// set up the "Splash"

			// With the tree shown, the task pane docks right and leaves the left side to the tree;
			// with the tree hidden, the pane docks left.
			m_panelTasks.Dock = m_treeViewMain.Visible ? DockStyle.Right : DockStyle.Left;
			m_splitterTasks.Dock = m_treeViewMain.Visible ? DockStyle.Right : DockStyle.Left;
			// With the tree hidden, the view for the node that LoadPreferences selected is shown
			// by calling the select handler directly.
			if( !m_treeViewMain.Visible)
				OnTreeNodeAfterSelect( this, new TreeViewEventArgs( m_treeViewMain.SelectedNode ) );
		}
		private void OnExit(object sender, System.EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Every close, including the Exit menu item, saves preferences; SavePreferences itself
		/// returns early for a hidden console or when no view config was loaded.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// cleanup
			SavePreferences();
		}
		/// <summary>
		/// When the node in the tree is selected...
		/// </summary>
		/// <param name="e"></param>
		private void OnTreeNodeAfterSelect(object sender, TreeViewEventArgs e)
		{
			// Records the node for menu commands, then shows its view before building the node
			// menus, so those menus see the new current state.
			m_FocusedNode = e.Node;
			ShowNodeView( e.Node );
			ShowNodeActions( e.Node );
		}

		/// <summary>
		///  This allows the context menu popup to appear when it shoud
		/// </summary>
		/// <param name="source"></param>
		/// <param name="args"></param>
		private void OnTreeViewMouseDown(object source, MouseEventArgs args)
		{
			if (MouseButtons.Right == args.Button)
			{
				// A right-click on empty space falls back to the current selection, which may be
				// null.
				m_FocusedNode = m_treeViewMain.GetNodeAt(args.X, args.Y);
				if (m_FocusedNode == null)
					m_FocusedNode = m_treeViewMain.SelectedNode;
			}
		}

		/// <summary>
		///  This enables the context menu popup using a keyboard.  It is also duplicating 
		///  the code in OnTreeViewMouseDown, but we are stuck with this for now.  .net SDK
		///  doesn't give us any other ways to do this..
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnKeyDown(object source, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == System.Windows.Forms.Keys.Apps)
			{
				// The menu is rebuilt here as well as in the Popup handler, so its content matches
				// m_FocusedNode.
				ShowNodeContextMenu(m_FocusedNode);
				// With no selection, the menu opens at the tree's top-left corner. Otherwise it
				// opens at the node's left edge, vertically centred; for example, bounds with top
				// 40 and bottom 56 give y 48.
				Point pt = new Point(0, 0);
				if (m_treeViewMain.SelectedNode != null)
				{
					Rectangle rect = m_treeViewMain.SelectedNode.Bounds;
					pt = new Point(rect.Left, rect.Top + (rect.Bottom - rect.Top) / 2);
				}
				System.Windows.Forms.ContextMenu contextMenu = m_treeViewMain.ContextMenu.GetContextMenu();
				contextMenu.Show(m_treeViewMain, pt);
			}
		}

		/// <summary>
		///  Before Context menu is about to come to the screen, or about to
		///  be displayed, update it to the right content...
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnTreeContextMenuPopup(object source, EventArgs e)
		{
			ShowNodeContextMenu(m_FocusedNode);
		}
		/// <summary>
		/// When the status info of the view is changed...
		/// </summary>
		/// <param name="args"></param>
		private void OnViewStatusChanged( object source, StatusChangeEventArgs args )
		{
			ShowViewStatus( args.Status );
		}
		/// <summary>
		/// When the view requires updating its menus and actions....
		/// </summary>
		/// <param name="source"></param>
		/// <param name="args"></param>
		private void OnViewChanged(object source, EventArgs args)
		{
			// The sender is cast to ConsoleView, so only views may raise this event; any other
			// sender throws.
			ShowViewActions( (ConsoleView) source );
		}

		/// <summary>
		/// When the properties of a view's Task Group has been changed...
		/// </summary>
		/// <param name="group"></param>
		private void OnViewTaskGroupChanged( TaskGroup group )
		{
			// Views may raise this event from other threads, so the call is repeated on the UI
			// thread through Invoke, which blocks until it finishes.
			if( InvokeRequired )
			{
				TaskGroupPropertyChangeHandler func = new TaskGroupPropertyChangeHandler(OnViewTaskGroupChanged);
				Invoke( func, new object[]{ group } );
				return;
			}

			if( null == group )
				return;

			lock( m_TaskGroupTable.SyncRoot )
			{
				// The lookup relies on the group having been registered by ShowViewActions for the
				// current view; the table holds no other groups.
				NavBarGroup n = (NavBarGroup) m_TaskGroupTable[group];
				n.Visible = group.Visible;
				n.Expanded = group.Expanded;
			}
		}
		/// <summary>
		/// When the properties of a view's Task Item has been changed...
		/// </summary>
		/// <param name="item"></param>
		private void OnViewTaskItemChanged( TaskItem item )
		{
			// Same UI-thread hop as for groups: the handler re-enters itself through Invoke and
			// returns.
			if( InvokeRequired )
			{
				TaskItemPropertyChangeHandler func = new TaskItemPropertyChangeHandler(OnViewTaskItemChanged);
				Invoke( func, new object[]{ item } );
				return;
			}
			if( null == item )
				return;

			lock( m_TaskItemTable.SyncRoot )
			{
				// Only items registered by the last ShowViewActions run are in the table, and
				// visibility, enablement, caption and hint are all copied on every change.
				NavBarItem n = ( NavBarItem) m_TaskItemTable[item];
				n.Visible = item.Visible;
				n.Enabled = item.Enabled;
				n.Caption = item.Caption;
				n.Hint = item.Hint;
			}
		}
		/// <summary>
		/// When a view's item was clicked..
		/// </summary>
		/// <param name="source"></param>
		/// <param name="args"></param>
		private void OnTaskItemClicked(object source, NavBarLinkEventArgs args)
		{
			// ShowViewActions stores the view's ClickHandler in the item's Tag. An item whose Tag
			// holds no EventHandler does nothing when clicked.
			EventHandler func = args.Link.Item.Tag as EventHandler;
			if( null != func )
				func( source, args );
		}
		private void OnAddComputer(object sender, System.EventArgs e)
		{
			// An empty tree has no group to add into, so the user is asked for a group instead; no
			// computer is added on this click.
			if( m_treeViewMain.Nodes.Count == 0 )
			{
				OnAddComputerGroup( sender, e );
				return;
			}

			AddComputersForm form = new AddComputersForm( m_treeViewMain.Nodes );
			// Multi-select is allowed only when the AllowRemoteMultiple runtime setting is on.
			form.AllowMultiSelect = m_bAllowRemoteMultiple;
			// The dialog preselects a group only when the focused node is itself a group; a
			// focused computer leaves the dialog's own default.
			if( m_FocusedNode is ComputerGroupNode )
				form.SelectedGroup = (ComputerGroupNode) m_FocusedNode;
			if( DialogResult.OK == form.ShowDialog() )
			{
				// Duplicates are skipped by a case-insensitive name match within the chosen group
				// only. Adding "pc1" to a group that holds "PC1" does nothing, but the same name
				// can still go into another group.
				ComputerGroupNode group = form.SelectedGroup;
				
				bool bFound;
				foreach( string machine in form.MachineList )
				{
					bFound = false;
					foreach( TreeNode node in group.Nodes )
					{
						if( String.Compare( node.Text, machine, true ) == 0 )
							bFound = true;
					}

					if( !bFound )
						group.Nodes.Add( new ComputerNode( machine, m_ViewConfig ) );
				}
				// Expands the group so the new computers show, then refreshes the group's view to
				// take in the changed children.
				group.Expand();

				// refresh the view nodes
				group.RefreshView();
			}
			form.Dispose();
		}
		private void OnAddComputerGroup(object sender, System.EventArgs e)
		{
			// The dialog gets the top-level nodes, and the new group is added at the root, so this
			// code never nests groups.
			AddComputerGroupForm form = new AddComputerGroupForm( m_treeViewMain.Nodes );
			if( DialogResult.OK == form.ShowDialog() )
				m_treeViewMain.Nodes.Add( new ComputerGroupNode( form.GroupName, m_ViewConfig ) );
			form.Dispose();
		}

		private void OnRemoveNode(object sender, System.EventArgs e)
		{
			// Acts on m_FocusedNode rather than the selection, so a right-clicked node is the one
			// removed.
			ConsoleNode node = m_FocusedNode as ConsoleNode;
			if( node != null )
			{
				// if there are children nodes, confirm with the user..
				if( node.Nodes.Count != 0 )
				{
					// Confirmation is asked only when the node has children; a single computer is
					// removed without a prompt.
					if ( DialogResult.No == MessageBox.Show( StringTable.Format(Str.QUERY_REMOVE_GROUP,node.Text),
                                                            StringTable.GetString(Str.TITLE_REMOVE_GROUP), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
						return;
				}
				// The parent must be read before Remove detaches the node; it is null for a group
				// at the root.
				ComputerGroupNode parentNode = node.Parent as ComputerGroupNode;
				node.Nodes.Clear();
				node.Remove();
				if( parentNode != null )
					parentNode.RefreshView();
				// After removal, the parent and the node refresh their views. An empty tree then
				// gets a null selection event, which clears status, menus and tasks and resets the
				// title.
				node.RefreshView();

				// if there isn't anything in the tree left, show the help view..
				if( m_treeViewMain.Nodes.Count == 0 )
					OnTreeNodeAfterSelect( this, new TreeViewEventArgs(null,TreeViewAction.Unknown));
			}
		}

		/// <summary>
		/// Does nothing unless remote access is allowed, so a tree hidden by LoadViews cannot be
		/// shown from the menu.
		/// </summary>
		private void OnViewComputerTree(object sender, System.EventArgs e)
		{
			if( !m_bAllowRemote )
				return;
			m_treeViewMain.Visible = m_splitterTree.Visible = !m_treeViewMain.Visible;
			m_menuItemViewComputerTree.Checked = m_treeViewMain.Visible;
			// Docking follows the same rule as OnLoad: the task pane sits right of a visible tree
			// and left otherwise.
			m_panelTasks.Dock = m_treeViewMain.Visible ? DockStyle.Right : DockStyle.Left;
			m_splitterTasks.Dock = m_treeViewMain.Visible ? DockStyle.Right : DockStyle.Left;
		}


		private void OnViewTaskPane(object sender, System.EventArgs e)
		{
			// The chained assignment toggles the pane and its splitter together, and the menu
			// check mark follows.
			m_panelTasks.Visible = m_splitterTasks.Visible = !m_panelTasks.Visible;
			m_menuItemViewTaskPane.Checked = m_panelTasks.Visible;
		}
		/// <summary>
		/// Under high contrast, the tree and status bar take the system menu font and height.
		/// Otherwise the form's resource values are restored, so turning high contrast off undoes
		/// the override.
		/// </summary>
		private void OnSysColorsChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			// There are certain system color settings that will cause the displayed
			// fonts not to be legigle, so we will use them to override our defaults
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            if (SystemInformation.HighContrast)
            {
				m_treeViewMain.ItemHeight = SystemInformation.MenuHeight;
                m_treeViewMain.Font = SystemInformation.MenuFont;
                m_statusBarMain.Font = SystemInformation.MenuFont;
            }
            else
            {
                m_treeViewMain.Font = ((System.Drawing.Font)(resources.GetObject("m_treeViewMain.Font")));
                m_treeViewMain.ItemHeight = ((int)(resources.GetObject("m_treeViewMain.ItemHeight")));
                m_statusBarMain.Font = ((System.Drawing.Font)(resources.GetObject("m_statusBarMain.Font")));
            }
			// The status bar height follows the system menu height in both modes.
			m_statusBarMain.Height = SystemInformation.MenuHeight;
			m_treeViewMain.BackColor = SystemColors.Window;
		}


		/// <summary>
		/// Each early exit here is a thrown exception that lands in the catch, which builds the
		/// default tree: a missing or unreadable file, a hidden console, remote access off, or zero
		/// saved groups. Settings applied before the throw are kept.
		/// </summary>
		private void LoadPreferences()
		{
			// get all the isolated preferences....
			IsolatedStorageFile preferencesStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly | IsolatedStorageScope.Roaming, null, null );

			try
			{
				XmlSerializer xmlDeserializer = new XmlSerializer( typeof( Preferences ) );
				Preferences p;
				// The path is built from m_ViewConfig. If LoadViews left it null, that exception
				// also ends in the default tree.
				using (Stream preferencesStream = new IsolatedStorageFileStream(CreatePreferencesFileName( "Preferences" ),
                                                                        FileMode.Open,preferencesStore ))
					p = (Preferences) xmlDeserializer.Deserialize( preferencesStream );

				// set up the options
				m_panelTasks.Visible = m_splitterTasks.Visible = m_menuItemViewTaskPane.Checked = p.Options.ShowTaskPane;	// task view

				// set up the window size
				Width = p.Window.Size.Width;
				// Size is applied before the hidden check, so a hidden console keeps the saved
				// size but not the saved state, position or pane widths.
				Height = p.Window.Size.Height;

				// if we are hidden, making the window invisible
				if (m_bHideConsole)
				{
					WindowState = FormWindowState.Minimized;
					// After minimizing, the throw skips the rest of the restore, and the catch
					// builds the default tree.
					throw new SystemException();	// to avoid duplicated codes
				}
				
				// A saved Minimized state is turned into Normal, so the window never opens
				// minimized from the file.
				if( p.Window.WindowState == FormWindowState.Minimized )
					p.Window.WindowState = FormWindowState.Normal;	// in case someone hack the data..

				WindowState = p.Window.WindowState;
				DesktopLocation = p.Window.DeskTopLocation;

				m_panelTasks.Width = p.Window.TaskPaneWidth;
				m_treeViewMain.Width = p.Window.TreePaneWidth;

				// load the computer tree
				if( !m_bAllowRemote )
					throw new NotSupportedException();	// allows the nodes be construct correctly

				// The tree needs both the saved option and remote access; remote access is already
				// known to be on at this point.
				m_menuItemViewComputerTree.Checked = m_treeViewMain.Visible = m_splitterTree.Visible = ( (p.Options.ShowComputerTree) && m_bAllowRemote );
				// An empty saved group list ends in the default tree rather than leaving the tree
				// empty.
				if (p.ComputerGroups.Length == 0)
					throw new SystemException();	// use default root node

				// set up the tree with data from preferences....
				ConsoleNode selectedNode = null;
				// Groups and computers are rebuilt in saved order. The last node marked selected
				// wins, and a selected group overrides its own selected computer because its flag
				// is checked after its children.
				foreach (ComputerGroup g in p.ComputerGroups)
				{
					ComputerGroupNode cgn = new ComputerGroupNode(g.Name, m_ViewConfig);
					foreach (Computer c in g.Computers)
					{
						ComputerNode node = new ComputerNode( c.Name, m_ViewConfig );
						cgn.Nodes.Add( node );
						if (c.Selected)
							selectedNode = node;
					}
					if (g.Selected)
						selectedNode = cgn;

					m_treeViewMain.Nodes.Add( cgn );
					// Expand is called after the group has joined the tree.
					if( g.Expanded )
						cgn.Expand();

				}
				// If no saved node was marked selected, the selection becomes null.
				m_treeViewMain.SelectedNode = selectedNode;
			}
			catch (Exception)	// set up default root node
			{
				// The default tree is one group named from StringTable that holds this machine's
				// name and is selected. It is visible only when remote access is allowed.
				ComputerGroupNode root = new ComputerGroupNode( StringTable.GetString(Str.DEFAULT_COMPUTER_GROUP), m_ViewConfig );
				ComputerNode local = new ComputerNode( SystemInformation.ComputerName, m_ViewConfig );
				m_treeViewMain.Nodes.Add( root );
				root.Nodes.Add( local );
				m_treeViewMain.SelectedNode = local;
				m_treeViewMain.Visible = m_splitterTree.Visible = m_bAllowRemote;
			}
			finally
			{
				// The store is closed on every path, including the fallback.
				preferencesStore.Close();
			}
		}

		private void SavePreferences()
		{
			// A hidden session saves nothing, so its minimized state and default tree never
			// overwrite the user's saved file.
			if (m_bHideConsole)
				return;

			// Without view config there is no product name to build paths from.
			if (m_ViewConfig == null)	// the view is not loaded 
				return;
            
            // get all the isolated preferences....
			IsolatedStorageFile preferencesStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly | IsolatedStorageScope.Roaming, null, null );

			try
			{
                // The product-name folder must exist before any file is created inside it.
                preferencesStore.CreateDirectory(m_ViewConfig.Identification.ProductName);

				// There is one ComputerGroup entry per top-level node. The foreach loops cast each
				// top-level node to ComputerGroupNode and each child to ComputerNode.
				ComputerGroup[] groups = new ComputerGroup[m_treeViewMain.Nodes.Count];
				uint i =0;

				foreach( ComputerGroupNode groupNode in m_treeViewMain.Nodes )
				{
					// view config file for the root node; a node whose view was never shown keeps
					// the file it has
					if (null != groupNode.View)
					{
						// FileMode.Create replaces any earlier file for this group.
						Stream rootConfigStream = new IsolatedStorageFileStream( CreatePreferencesFileName(NodeFileName(groupNode)), FileMode.Create, preferencesStore );
						groupNode.SavePreferences( rootConfigStream );
						rootConfigStream.Close();
					}
					// A computer's file is kept in its group's folder, apart from other groups and
					// from the group files.
					preferencesStore.CreateDirectory(m_ViewConfig.Identification.ProductName + @"\" + NodeFileName(groupNode));

					// Computer files go into the group's folder created above, because a
					// computer's NodeFileName starts with its group's.
					Computer[] computers = new Computer[groupNode.Nodes.Count];
					uint j = 0;

					foreach( ComputerNode computerNode in groupNode.Nodes )
					{
						// view config file for child node
						if (null != computerNode.View)
						{
							Stream childConfigStream = new IsolatedStorageFileStream( CreatePreferencesFileName(NodeFileName(computerNode)), FileMode.Create, preferencesStore );
							computerNode.SavePreferences( childConfigStream );
							childConfigStream.Close();
						}

						// Each entry records whether it is the selected node, which
						// LoadPreferences uses to restore the selection.
						computers[j++] = new Computer( computerNode.Text, computerNode==this.m_treeViewMain.SelectedNode );
					}
					// update the parent peferences
					groups[i++] = new ComputerGroup( groupNode.Text, computers, groupNode.IsExpanded,groupNode==this.m_treeViewMain.SelectedNode );
				}

				// update the Options
				Options options = new Options( m_menuItemViewTaskPane.Checked, m_menuItemViewComputerTree.Checked );

				// update the Window
				if (WindowState == FormWindowState.Minimized)
					WindowState = FormWindowState.Normal;
				// Any minimized window was restored to Normal just before this, so the saved size
				// and location come from the normal window and the saved state is never Minimized.
				Window window = new Window( this.Size, WindowState, m_panelTasks.Width, m_treeViewMain.Width, this.DesktopLocation );

				// update the Preferences
				Preferences preferences = new Preferences( groups, options, window );

				XmlSerializer  xmlSerializer = new XmlSerializer( typeof( Preferences ) );
				// FileMode.Create replaces the previous preferences file only once all entries
				// have been built.
				using (Stream preferencesStream = new IsolatedStorageFileStream(	CreatePreferencesFileName("Preferences"), FileMode.Create, preferencesStore ))
					xmlSerializer.Serialize( preferencesStream, preferences	);
			}
			catch (Exception e)
			{
				// Any failure shows one error box. View files already written stay, and the main
				// preferences file may be left unwritten.
				MessageBox.Show(String.Format(StringTable.GetString(Str.ERR_SAVING_PREFS),e.Message),
                                StringTable.Format(Str.MSG_TITLE,m_ViewConfig.Identification.ProductName), 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error );
			}
			finally
			{
				preferencesStore.Close();
			}
		}
		/// <summary>
		/// load views and preferences...
		/// </summary>
		private void LoadViews()
		{
			// Reads the ViewExtensionConfig section from the application configuration file
			// through its registered section handler.
			try
			{
				// creating the Extension Config to load view detail information...
				m_ViewConfig = (ViewExtensionConfig) System.Configuration.ConfigurationSettings.GetConfig( "ViewExtensionConfig" );

				if (m_ViewConfig == null)
					throw new Exception( StringTable.GetString(Str.ERR_NO_VIEW) );

				// Without its identification the config is of no use, and it is dropped so that
				// the code that reads it sees it is not loaded.
				if (m_ViewConfig.Identification == null)
				{
					m_ViewConfig = null;
					throw new Exception( StringTable.GetString(Str.ERR_NO_VIEW) );
				}

				// set up the RTC configurations
				if (m_ViewConfig.RuntimeConfiguration != null)
				{
					// Console items are defined first, then the view's own definer items, all
					// before LoadRtc reads stored values for them.
					RuntimeConfigDefiner definer =  new ConsoleRuntimeConfiguration();

					foreach (RuntimeConfigItem item in definer.Items)
						m_ViewConfig.RuntimeConfiguration.DefineItem(item.Key, "", item.DefaultValue, item.Validator, 0);
			 
					// view RTC configuration
					if (m_ViewConfig.RuntimeConfigDefiner != null)
					{
                        // The view supplies its own definer type by assembly and class name,
                        // created by reflection like the views in CreateView.
                        RuntimeConfigDefiner localdefiner = (RuntimeConfigDefiner) Activator.CreateInstance(m_ViewConfig.RuntimeConfigDefiner.Assembly, m_ViewConfig.RuntimeConfigDefiner.Class).Unwrap();
						foreach (RuntimeConfigItem item in localdefiner.Items)
							m_ViewConfig.RuntimeConfiguration.DefineItem(item.Key, "", item.DefaultValue, item.Validator, 0);
					}
					
					m_ViewConfig.RuntimeConfiguration.LoadRtc("", "V2iConsole");	// sets up the RTC

					// gets the default settings from RTC
					m_bAllowRemote = m_ViewConfig.RuntimeConfiguration.GetValueBoolean( ConsoleRuntimeConfiguration.keyAllowRemote );
					// Both flags keep their false defaults when the config has no runtime
					// configuration, which hides the tree.
					m_bAllowRemoteMultiple = m_ViewConfig.RuntimeConfiguration.GetValueBoolean( ConsoleRuntimeConfiguration.keyAllowRemoteMultiple );
				}
 
				// setting up the system settings..
				if (m_ViewConfig.Options != null)
				{
					// ThreadPoolSize sets both the maximum worker thread count and the maximum
					// completion-port thread count through the runtime host's thread pool
					// interface.
					ICorThreadPool crt = (ICorThreadPool) new CorRuntimeHost();
					crt.SetMaxThreads((uint)m_ViewConfig.Options.ThreadPoolSize,(uint) m_ViewConfig.Options.ThreadPoolSize);
				}
			}
			catch (Exception e)
			{
				// The error is shown here and rethrown to the constructor, which swallows it. The
				// finally block then sets the tree, splitter and tree menu item by m_bAllowRemote
				// on every path.
				MessageBox.Show(String.Format(StringTable.GetString(Str.ERR_CREATING_VIEW),e.Message), "", MessageBoxButtons.OK, MessageBoxIcon.Error );
				throw e;
			}
			finally
			{
				// set up menus and view according to the permissions of remote machine
				m_treeViewMain.Visible = m_splitterTree.Visible = m_menuItemViewComputerTree.Visible = m_bAllowRemote;
			}
		}

		/// <summary>
		/// Show the child view.
		/// </summary>
		/// <param name="node"></param>
		private void ShowNodeView(TreeNode node)
		{
			// Status and menus are cleared first, so a node without a view, or one whose view
			// fails, leaves no stale status, menus or tasks.
			SuspendLayout();

   		    ShowViewStatus( null );
			ShowViewActions( null );

			ConsoleNode consoleNode = node as ConsoleNode;
            if (consoleNode != null)
			{
				try
				{
                    // Views are built once per node and reused on later selections, so saved view
                    // settings are read only on first display.
                    if (consoleNode.View == null)
					{
						consoleNode.CreateView();
						// restore the view preferences from previous session..
						IsolatedStorageFile preferencesStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly | IsolatedStorageScope.Roaming, null, null );
						Stream rootConfigStream = null;
						try
						{
							// The file is opened read-only. For computer PC1 in group Lab it is
							// Lab\PC1.xml inside the product folder; a missing file throws and the
							// view keeps its defaults.
							rootConfigStream = new IsolatedStorageFileStream( CreatePreferencesFileName( NodeFileName(consoleNode) ), FileMode.Open, FileAccess.Read, preferencesStore );
							consoleNode.LoadPreferences( rootConfigStream );
						}
						catch {} //nothing to do...
						finally
						{            
							if(rootConfigStream != null)
								rootConfigStream.Close();
							preferencesStore.Close();
						}

					}

					ConsoleView form = consoleNode.View;

					// The old view's events are detached before the new one is wired, so only the
					// displayed view drives status and menus.
					IgnoreView( m_CurrentView );	// ignore the events of the old view
					ListenToView( form );
					ShowViewActions( form );

					if (form != null)
					{
						ShowViewStatus( form.Status );
						// The view is docked to fill and brought to front while hidden, then
						// enabled and shown.
						form.Visible = false;
						form.Dock = DockStyle.Fill;
						form.BringToFront();
						form.Enabled = form.Visible = true;
						m_panelView.Controls.Add( form );
					}
					else
						throw new Exception( StringTable.GetString(Str.ERR_NO_VIEW) );

                    // Set only on success; on failure m_CurrentView still refers to the previous
                    // view.
                    m_CurrentView = form;
				}
				catch (Exception e)
				{
					// Failures are reported only in the status bar, with no dialog.
					m_statusBarPanelMain.Text = e.Message;
				}
			}
			SetTitleBar();
			ResumeLayout(true);
		}
		/// <summary>
		/// after ShowNodeView, listen to the view....
		/// </summary>
		void ListenToView( V2iConsoleControls.ConsoleView view )
		{
			// A null view is accepted so callers can pass a missing view straight through.
			if (view == null)
				return;

			view.ViewChanged += new ViewChangeHandler( OnViewChanged );
			view.StatusChanged += new StatusChangeHandler( OnViewStatusChanged );
		}
		
		/// <summary>
		/// shutting down the events of a view...
		/// </summary>
		/// <param name="view"></param>
		void IgnoreView( V2iConsoleControls.ConsoleView view )
		{
			if( view == null )
				return;
			m_CurrentView.Visible = m_CurrentView.Enabled = false; // stop the old view from updating

			view.ViewChanged -= new ViewChangeHandler( OnViewChanged );
			view.StatusChanged -= new StatusChangeHandler( OnViewStatusChanged );
		}

		private void ShowViewActions( ConsoleView view )
		{
			// View events can arrive on other threads, so the method re-invokes itself on the UI
			// thread and returns.
			if (this.InvokeRequired)
			{
				ShowViewActionsInvoker func = new ShowViewActionsInvoker(ShowViewActions);
				Invoke(func, new object[]{view});
				return;
			}

			SuspendLayout();
			
			try
			{
				// The title is refreshed first, because the view's display name may have changed
				// with its menus.
				SetTitleBar();	// set title according to view display name

				// remove items...
				m_menuItemTools.MenuItems.Clear();

				m_menuItemView.MenuItems.Clear();
				// The View menu is rebuilt from the task pane and computer tree items only, ahead
				// of any items the view adds.
				m_menuItemView.MenuItems.AddRange( new System.Windows.Forms.MenuItem[]{ m_menuItemViewTaskPane, m_menuItemViewComputerTree } );
				
				m_menuItemHelp.MenuItems.Clear();

				if (view != null)	// to clear off menus if there is no selected view..
				{
					// insert view menus
					MenuItem[] menus = view.ViewMenuItems;
					if (menus != null)
					{
						// not all view has ViewMneuItems, so only adds the separater when
						// view has view menu..
						m_menuItemView.MenuItems.Add("-");
						// The separator goes in only when the view supplies View menu items, so a
						// view without them adds nothing.
						m_menuItemView.MenuItems.AddRange( menus );
					}
					menus =	view.ToolMenuItems;
					if (menus != null)
						m_menuItemTools.MenuItems.AddRange( menus );
					menus =	view.HelpMenuItems;
					if (menus != null)
						m_menuItemHelp.MenuItems.AddRange( menus );
				}
				// Lock the Task List to prevent updates from the view
				if (!(m_navBarTasks.Disposing || m_navBarTasks.IsDisposed))
				{
					// Locks are taken in order, group table then item table. Each change handler
					// takes just one of them and runs on the UI thread.
					lock( m_TaskGroupTable.SyncRoot )
					{
						// clear out all old tasks
						foreach (DictionaryEntry entry in m_TaskGroupTable)
							((TaskGroup) entry.Key).PropertyChanged -= new TaskGroupPropertyChangeHandler( OnViewTaskGroupChanged );
						// Old groups are unsubscribed before the table is cleared, so a previous
						// view's property changes no longer reach this form.
						m_TaskGroupTable.Clear();

						
						lock( m_TaskItemTable.SyncRoot )
						{
							// clear out all old items..
							foreach (DictionaryEntry entry in m_TaskItemTable)
								 ((TaskItem) entry.Key).PropertyChanged -= new TaskItemPropertyChangeHandler( OnViewTaskItemChanged );
							m_TaskItemTable.Clear();
							
							
							m_navBarTasks.Groups.Clear();

							if( view != null)	// update the task lists....
							{
								TaskGroup[] groups = view.TaskGroups;
								// The view's image list supplies the SmallImageIndex values used
								// by both groups and items.
								m_navBarTasks.SmallImages = view.ImageList;

								foreach (TaskGroup group in groups)
								{
									NavBarGroup ngroup = m_navBarTasks.Groups.Add();
									ngroup.SmallImageIndex = group.SmallImageIndex;
									ngroup.LinksUseSmallImage = true;
									ngroup.Caption = group.Caption;
									ngroup.Hint = group.Hint;
									ngroup.Visible = group.Visible;
									ngroup.Expanded = group.Expanded;

									group.PropertyChanged += new TaskGroupPropertyChangeHandler( OnViewTaskGroupChanged );

									foreach (TaskItem item in group.Items )
									{
										NavBarItem nitem = m_navBarTasks.Items.Add();
										nitem.SmallImageIndex = item.SmallImageIndex;
										nitem.Caption = item.Caption;
										nitem.Hint = item.Hint;
										nitem.Visible = item.Visible;
										nitem.Enabled = item.Enabled;
										// The view's click handler rides in Tag and is called by
										// OnTaskItemClicked.
										nitem.Tag = item.ClickHandler;
										nitem.LinkClicked += new NavBarLinkEventHandler( OnTaskItemClicked );

										item.PropertyChanged += new TaskItemPropertyChangeHandler( OnViewTaskItemChanged );
									
										ngroup.ItemLinks.Add( nitem);
										// Hashtable.Add throws on a duplicate key, so a TaskItem
										// that appears twice ends in the catch below.
										m_TaskItemTable.Add( item, nitem );
									}

									m_TaskGroupTable.Add( group, ngroup );

								} // foreach (TaskGroup group in groups)
							} // if( view != null)

						} // lock( m_TaskItemTable.SyncRoot )
					} // lock( m_TaskGroupTable.SyncRoot )
				} // if (!(m_navBarTasks.Disposing || m_navBarTasks.IsDisposed))
			} // try
			catch (Exception e)
			{
				MessageBox.Show( String.Format(StringTable.GetString(Str.ERR_CREATING_MENU),e.Message),
                                StringTable.Format(Str.MSG_TITLE,m_ViewConfig.Identification.ProductName), 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error );
			}
			finally
			{
				// Layout resumes without an immediate pass, whether the rebuild succeeded or not.
				ResumeLayout(false);
			}
		}

		/// <summary>
		/// show status info
		/// </summary>
		private void ShowViewStatus( V2iConsoleControls.ViewStatus status )
		{
			try
			{
				// A null status, as ShowNodeView passes to clear the bar, throws here, and the
				// catch blanks both panels.
				if (status.Progress == -1)
				{
					// Progress -1 clears the percentage. When remote access is off, the
					// description also appears in a dialog titled with the not-connected text.
					m_statusBarPanelMain.Text = status.Description;
					m_statusBarPanelProgress.Text = "";
					if( !m_bAllowRemote )
						MessageBox.Show( this, status.Description,StringTable.GetString(Str.STATUS_NOT_CONNECTED), MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					m_statusBarPanelMain.Text = status.Description;
					// Zero shows no percentage; a progress of 45 shows "45%".
					m_statusBarPanelProgress.Text = (status.Progress != 0) ? String.Format("{0}%", status.Progress ) : "";
				}
			}
			catch (Exception)
			{
				m_statusBarPanelMain.Text = "";
				m_statusBarPanelProgress.Text = "";
			}
		}

		private void ShowNodeActions(TreeNode node)
		{
			try
			{
				// The main menu and the context menu are rebuilt together for the node, and any
				// error is reported in one box.
				SuspendLayout();
				ShowNodeMenu( node );
				ShowNodeContextMenu( node );
			}
			catch (Exception e)
			{
				MessageBox.Show(String.Format(StringTable.GetString(Str.ERR_CREATING_MENU),e.Message), 
                                StringTable.Format(Str.MSG_TITLE,m_ViewConfig.Identification.ProductName), 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error );
			}
			finally
			{
				ResumeLayout(false);
			}
		}
		
		private void ShowNodeMenu(System.Windows.Forms.TreeNode node)
		{
			m_menuItemConsole.MenuItems.Clear();

			// Computer management items appear only when remote access is allowed and the tree
			// item is checked at the moment of selection; otherwise only Exit remains.
			if (m_bAllowRemote && m_menuItemViewComputerTree.Checked)
			{
				// special menu for computer managements....
				m_menuItemConsole.MenuItems.AddRange( new System.Windows.Forms.MenuItem[]{ new System.Windows.Forms.MenuItem( StringTable.GetString(Str.MENU_ADD_COMPUTER),new System.EventHandler(OnAddComputer) ),
                                                                                            new System.Windows.Forms.MenuItem( StringTable.GetString(Str.MENU_ADD_GROUP),new System.EventHandler(OnAddComputerGroup)) } );

				// for remove action
				ConsoleNode consoleNode = node as ConsoleNode;
				// Remove and the node's own items are added only for nodes that supply a Menu.
				if(null != consoleNode && null != consoleNode.Menu)
				{
                    m_menuItemConsole.MenuItems.Add( new System.Windows.Forms.MenuItem( StringTable.GetString(Str.MENU_REMOVE),new System.EventHandler(OnRemoveNode)) );
					m_menuItemConsole.MenuItems.AddRange( consoleNode.Menu );
				}

				m_menuItemConsole.MenuItems.Add("-");
			}
			// The design-time Exit item is re-added last every time, after the clear above removed
			// it.
			m_menuItemConsole.MenuItems.Add( m_menuItemConsoleExit );
		}
		private void ShowNodeContextMenu(System.Windows.Forms.TreeNode node)
		{
			m_contextMenuTree.MenuItems.Clear();

			// Unlike the main menu, this ignores whether the tree is shown. Without remote access
			// the context menu is left empty.
			if (m_bAllowRemote)
			{
				// special menu for computer managements....
				m_contextMenuTree.MenuItems.AddRange( new System.Windows.Forms.MenuItem[]{ new System.Windows.Forms.MenuItem( StringTable.GetString(Str.MENU_ADD_COMPUTER),new System.EventHandler(OnAddComputer)),
                                                                                            new System.Windows.Forms.MenuItem( StringTable.GetString(Str.MENU_ADD_GROUP),new System.EventHandler(OnAddComputerGroup))} );

				// for remove action
				ConsoleNode consoleNode = node as ConsoleNode;
				if(null != consoleNode && null != consoleNode.Menu)
				{
					m_contextMenuTree.MenuItems.Add( new System.Windows.Forms.MenuItem( StringTable.GetString(Str.MENU_REMOVE),new System.EventHandler( OnRemoveNode )) );
					m_contextMenuTree.MenuItems.AddRange( consoleNode.Menu );
				}
			}
		}

		private void SetTitleBar()
		{
			// The title falls back to the product name when there is no current view or display
			// name, and to the program's own when no view config is loaded. The machine part
			// falls back to the "not connected" text when nothing is selected.
			string viewName = (m_CurrentView != null && m_CurrentView.DisplayName != null)? m_CurrentView.DisplayName : (null != m_ViewConfig ? m_ViewConfig.Identification.ProductName : Application.ProductName);
			// With no selection, the not-connected text takes the machine slot of the title.
			string machine = (m_treeViewMain.SelectedNode != null) ? m_treeViewMain.SelectedNode.Text : StringTable.GetString(Str.STATUS_NOT_CONNECTED);

			Text = String.Format( StringTable.GetString(Str.TITLE_CONSOLE), viewName, machine );
		}
		/// <summary>
		/// To avoid user from changing the file, we use the name constructed from Product Name and
		/// root Name, both values are provided by developer and cannot be changed by users, so
		/// the isolated file is "locked"
		/// </summary>
		/// <param name="sRoot">"Root Name" of a node: a group's name, or "Group\Computer" for a computer</param>
		/// <returns></returns>
		private string CreatePreferencesFileName(string sRoot)
		{
			// Root "Lab\PC1" gives the product name, then "\Lab\PC1.xml"; the main file uses root
			// "Preferences". Requires m_ViewConfig to be set.
			return m_ViewConfig.Identification.ProductName+  @"\" + sRoot + ".xml";
		}
		/// <summary>
		/// The "Root Name" of a node, for saving and loading alike: its name after its parent's,
		/// as "Group\Computer", with each character that a file name cannot hold replaced by '_',
		/// so that a name such as "Web/Prod" stays one file or folder name.
		/// </summary>
		private static string NodeFileName(TreeNode node)
		{
			string sName = node.Text;
			// With the usual invalid-character set, group "Web/Prod" holding computer "a:b" yields
			// "Web_Prod\a_b".
			foreach (char c in Path.GetInvalidFileNameChars())
				sName = sName.Replace(c, '_');
			// Recurses up through the parents, so a group at the root yields just its own cleaned
			// name.
			return (null != node.Parent ? NodeFileName(node.Parent) + @"\" : "") + sName;
		}
		[STAThread]
		private static void Main(string[] args) 
		{
			// Application.Run shows the form and returns once it has closed.
			commandLineArgs = args;
			Application.Run(new MainForm());
		}

	}
}
