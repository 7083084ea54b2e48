/*
 * Tests that drive the real console through ConsoleDriver: each test starts one or more consoles,
 * each from a written settings text and command-line arguments, then checks the tree, menus,
 * status bar, panes and dialogs. A click that opens a modal dialog blocks until the dialog closes,
 * so answers are queued with ConsoleDriver.Answer before the click and run from timers inside the
 * dialog's message loop. A dialog that nothing answers is cancelled by the driver's watch timer
 * and makes Close fail. Stored preferences are cleared around every test, so a test that checks
 * what is saved starts several consoles in a row.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using V2iConsoleControls;
using Xunit;

namespace V2iConsole.Tests
{
	/// <summary>
	/// One test a job of the console, driven through its window, menus and dialogs.
	/// </summary>
	public class ConsoleTests : IDisposable
	{
		/// <summary>
		/// The local machine's name, which the console puts in the default group, and its path for
		/// ConsoleDriver.Node, which splits paths on '/'.
		/// </summary>
		private static readonly string s_sLocal = SystemInformation.ComputerName;
		private static readonly string s_sLocalPath = "My Computers/" + SystemInformation.ComputerName;

		/// <summary>
		/// xUnit makes a new instance for each test, so this runs before every test and Dispose
		/// runs after it; no test sees what another one saved.
		/// </summary>
		public ConsoleTests()
		{
			ConsoleDriver.RemovePreferences();
		}

		public void Dispose()
		{
			ConsoleDriver.RemovePreferences();
		}

		[Fact]
		public void StartShowsTheLocalComputerWithoutTreeWhenRemoteIsOff()
		{
			// A null settings text deletes the rtc file, so remote features are off. Without
			// -NoSplash the splash form opens.
			using (ConsoleDriver console = new ConsoleDriver(null))
			{
				Assert.Equal(new string[] { "My Computers" }, ConsoleDriver.Texts(console.Tree.Nodes));
				Assert.Same(console.Node(s_sLocalPath), console.Tree.SelectedNode);
				Assert.Same(((ConsoleNode)console.Node(s_sLocalPath)).View, console.ShownView);
				Assert.Equal("Computers - " + s_sLocal, console.Form.Text);
				Assert.False(console.Tree.Visible);
				Assert.Equal(new string[] { "E&xit" }, ConsoleDriver.Texts(console.ConsoleMenu.MenuItems));

				Assert.NotEmpty(SplashForms());
				// WaitFor gives up after five seconds without failing, so the following
				// Assert.Empty is what fails if the splash stays open longer.
				ConsoleDriver.WaitFor(delegate { return SplashForms().Length == 0; });
				Assert.Empty(SplashForms());
			}
		}

		[Fact]
		public void SelectingANodeShowsItsViewStatusAndMenus()
		{
			// Remote writes both AllowRemote flags and passes -NoSplash.
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				console.Select("My Computers");
				ConsoleNode group = (ConsoleNode)console.Node("My Computers");
				Assert.Same(group.View, console.ShownView);
				Assert.Equal(new string[] { s_sLocal }, HostNames(group.View));
				Assert.Equal("1 computer(s)", console.StatusText);
				Assert.Equal("Computers - My Computers", console.Form.Text);

				group.View.Status = new ViewStatus("Working", 45);
				Assert.Equal("Working", console.StatusText);
				Assert.Equal("45%", console.ProgressText);

				Assert.Equal(new string[] { "&Task Pane", "&Computer Tree", "-", "Show Connection &State" }, ConsoleDriver.Texts(console.ViewMenu.MenuItems));
				Assert.Equal(new string[] { "Clear &Note" }, ConsoleDriver.Texts(console.ToolsMenu.MenuItems));
				Assert.Equal(new string[] { "&About the Stand-in View" }, ConsoleDriver.Texts(console.HelpMenu.MenuItems));

				console.Select(s_sLocalPath);
				Assert.Same(((ConsoleNode)console.Node(s_sLocalPath)).View, console.ShownView);
				Assert.NotSame(group.View, console.ShownView);
				// A status set on a view that is no longer shown must leave the bar showing the
				// current view's text.
				group.View.Status = new ViewStatus("Old view", 0);
				Assert.Equal("1 computer(s)", console.StatusText);
			}
		}

		[Fact]
		public void TaskPaneShowsTheViewsTasksAndFollowsThem()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				Host host = ((ComputerNode)console.Node(s_sLocalPath)).Host;
				Assert.NotNull(console.Task("Connection"));
				Assert.False(console.Task("Disconnect").Enabled);

				((Button)console.Task("Connect")).PerformClick();
				// The connection completes later, so WaitFor pumps messages until the host reports
				// connected or five seconds pass.
				ConsoleDriver.WaitFor(delegate { return host.ConnectionStatus == Host.eConnectionStatus.connected; });
				Assert.Equal(Host.eConnectionStatus.connected, host.ConnectionStatus);
				Assert.Equal("Connected to " + s_sLocal, console.StatusText);
				Assert.Equal("100%", console.ProgressText);
				Assert.False(console.Task("Connect").Enabled);
				Assert.True(console.Task("Disconnect").Enabled);

				// Changing a task's caption or collapsing its group at run time must show in the
				// pane at once. Task only searches the direct children of the pane's first
				// control, so the collapsed group is expected to expose no link under that
				// caption.
				TaskGroup tasks = console.ShownView.TaskGroups[0];
				tasks.Items[1].Caption = "Hang up";
				Assert.NotNull(console.Task("Hang up"));
				tasks.Expanded = false;
				Assert.Null(console.Task("Hang up"));
			}
		}

		[Fact]
		public void AddGroupRefusesEmptyAndExistingNames()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				ArrayList aSeen = new ArrayList();
				// Five steps in order: a blank name, the refusal box, a name differing only in
				// case, the refusal box, then a valid name. Next only needs a dialog other than
				// the one it last answered, so the name dialog is answered again after each box
				// whether the console reopens it or keeps it open.
				ConsoleDriver.Answer(
					ConsoleDriver.Type("  ", "OK"),
					ConsoleDriver.Message(aSeen, DialogResult.OK),
					ConsoleDriver.Type("my computers", "OK"),
					ConsoleDriver.Message(aSeen, DialogResult.OK),
					ConsoleDriver.Type("Lab", "OK"));
				console.Click(console.ConsoleMenu, "Add &Group...");

				Assert.Equal(new string[] { "Please type a name for the group.", "A group named \"my computers\" already exists." }, aSeen.ToArray());
				Assert.Equal(new string[] { "My Computers", "Lab" }, ConsoleDriver.Texts(console.Tree.Nodes));
			}
		}

		[Fact]
		public void AddComputersLandInTheChosenGroupOnce()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				AddGroup(console, "Lab");
				console.Select("My Computers");
				// Names split on ';', ',' and spaces; "Alpha" repeats "alpha" in a different case
				// and is kept once.
				AddComputers(console, "Lab", "alpha; beta,Alpha");
				// The uppercased local name repeats a computer already in the group and must not
				// be added again.
				AddComputers(console, "My Computers", "gamma " + s_sLocal.ToUpper());

				Assert.Equal(new string[] { "alpha", "beta" }, ConsoleDriver.Texts(console.Node("Lab").Nodes));
				Assert.Equal(new string[] { s_sLocal, "gamma" }, ConsoleDriver.Texts(console.Node("My Computers").Nodes));
				Assert.Equal(new string[] { s_sLocal, "gamma" }, HostNames(((ConsoleNode)console.Node("My Computers")).View));
			}
		}

		[Fact]
		public void AddComputerTakesOneNameWhenSeveralAreNotAllowed()
		{
			// Only AllowRemote is on, so several names in one entry are not allowed.
			using (ConsoleDriver console = new ConsoleDriver("AllowRemote=enabled\n", "-NoSplash"))
			{
				AddComputers(console, "My Computers", "alpha beta");
				Assert.Equal(new string[] { s_sLocal, "alpha" }, ConsoleDriver.Texts(console.Node("My Computers").Nodes));
			}
		}

		[Fact]
		public void AddComputerAsksForAGroupWhenTheTreeIsEmpty()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				console.Select("My Computers");
				// Removing the group asks first; Yes confirms, and the text is not checked.
				ConsoleDriver.Answer(ConsoleDriver.Message(new ArrayList(), DialogResult.Yes));
				console.Click(console.ConsoleMenu, "&Remove");
				Assert.Empty(console.Tree.Nodes);

				Form asked = null;
				// The answer keeps the dialog it receives so its type can be checked after the
				// click returns, then cancels it.
				ConsoleDriver.Answer(delegate(Form f) { asked = f; f.DialogResult = DialogResult.Cancel; });
				console.Click(console.ConsoleMenu, "Add &Computer...");
				Assert.IsType<AddComputerGroupForm>(asked);
			}
		}

		[Fact]
		public void RenameChangesTheGroupOnOkOnly()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				console.Select("My Computers");
				string sPreset = null;
				// Reads the text box before typing, to check it opens with the current name, then
				// presses Cancel.
				ConsoleDriver.Answer(delegate(Form f) { sPreset = ConsoleDriver.Find<TextBox>(f, null).Text; ConsoleDriver.Type("Servers", "Cancel")(f); });
				console.Click(console.ConsoleMenu, "Re&name Group...");
				Assert.Equal("My Computers", sPreset);
				Assert.NotNull(console.Node("My Computers"));

				// OK with the unchanged name must leave the group as it is.
				ConsoleDriver.Answer(ConsoleDriver.Type("My Computers", "OK"));
				console.Click(console.ConsoleMenu, "Re&name Group...");
				Assert.NotNull(console.Node("My Computers"));

				ConsoleDriver.Answer(ConsoleDriver.Type("Servers", "OK"));
				console.Click(console.ConsoleMenu, "Re&name Group...");
				Assert.Equal(new string[] { "Servers" }, ConsoleDriver.Texts(console.Tree.Nodes));
			}
		}

		[Fact]
		public void RemoveTakesAComputerOutAndAsksBeforeAGroup()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				ArrayList aSeen = new ArrayList();
				console.Select("My Computers");
				// No is the answer to the group's question, so the group and its computer must
				// stay.
				ConsoleDriver.Answer(ConsoleDriver.Message(aSeen, DialogResult.No));
				console.Click(console.ConsoleMenu, "&Remove");
				Assert.Equal(new object[] { "Remove \"My Computers\" and the computers in it?" }, aSeen.ToArray());
				Assert.NotNull(console.Node(s_sLocalPath));

				console.Select(s_sLocalPath);
				// Nothing is queued here: a question when removing a computer would go unanswered,
				// and the driver's Close would then fail.
				console.Click(console.ConsoleMenu, "&Remove");
				Assert.Empty(console.Node("My Computers").Nodes);
				Assert.Empty(((ConsoleNode)console.Node("My Computers")).View.Hosts);

				console.Select("My Computers");
				// The group is empty now, and Assert.Single below expects no second question for
				// it.
				console.Click(console.ConsoleMenu, "&Remove");
				Assert.Empty(console.Tree.Nodes);
				Assert.Single(aSeen);
			}
		}

		[Fact]
		public void ViewMenuShowsAndHidesThePanes()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				// The check marks are read from MainForm's private fields through reflection.
				MenuItem tree = console.Get<MenuItem>("m_menuItemViewComputerTree");
				MenuItem tasks = console.Get<MenuItem>("m_menuItemViewTaskPane");

				console.Click(console.ViewMenu, "&Task Pane");
				Assert.False(console.TaskPanel.Visible);
				Assert.False(tasks.Checked);
				console.Click(console.ViewMenu, "&Task Pane");
				Assert.True(console.TaskPanel.Visible);
				Assert.True(tasks.Checked);

				console.Click(console.ViewMenu, "&Computer Tree");
				Assert.False(console.Tree.Visible);
				Assert.False(tree.Checked);
				// With the tree hidden, the task panel docks left; with the tree shown it docks
				// right.
				Assert.Equal(DockStyle.Left, console.TaskPanel.Dock);
				console.Click(console.ViewMenu, "&Computer Tree");
				Assert.True(console.Tree.Visible);
				Assert.True(tree.Checked);
				Assert.Equal(DockStyle.Right, console.TaskPanel.Dock);
			}
		}

		[Fact]
		public void ContextMenuActsOnTheRightClickedNode()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				AddGroup(console, "Lab");
				console.Select(s_sLocalPath);

				// RightClick sends a right mouse-down inside the node's bounds and then raises the
				// menu's popup, so the menu is built for that node. Rename is offered for a group
				// and not for a computer.
				console.RightClick("Lab");
				Assert.Equal(new string[] { "Add &Computer...", "Add &Group...", "&Remove", "Re&name Group..." }, ConsoleDriver.Texts(console.TreeMenu.MenuItems));
				console.RightClick(s_sLocalPath);
				Assert.Equal(new string[] { "Add &Computer...", "Add &Group...", "&Remove" }, ConsoleDriver.Texts(console.TreeMenu.MenuItems));

				console.RightClick("Lab");
				// Removes Lab, the right-clicked node, while the local computer stays selected;
				// Lab is empty and no answer is queued.
				console.Click(console.TreeMenu, "&Remove");
				Assert.Equal(new string[] { "My Computers" }, ConsoleDriver.Texts(console.Tree.Nodes));
				Assert.NotNull(console.Node(s_sLocalPath));
			}
		}

		[Fact]
		public void NodeIconFollowsTheConnectionState()
		{
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				ComputerNode node = (ComputerNode)console.Node(s_sLocalPath);
				Assert.Equal(2, node.ImageIndex);
				foreach (Host.eConnectionStatus status in new Host.eConnectionStatus[] { Host.eConnectionStatus.connected, Host.eConnectionStatus.disconnected, Host.eConnectionStatus.connecting, Host.eConnectionStatus.connectionFailed })
				{
					node.Host.ConnectionStatus = status;
					// Icon 0 goes with connected and connecting, icon 2 with disconnected and
					// failed; the selected icon always matches.
					Assert.Equal(status == Host.eConnectionStatus.connected || status == Host.eConnectionStatus.connecting ? 0 : 2, node.ImageIndex);
					Assert.Equal(node.ImageIndex, node.SelectedImageIndex);
				}
				// The removed status is expected to take the computer's node out of the tree.
				node.Host.ConnectionStatus = Host.eConnectionStatus.removed;
				Assert.Null(console.Node(s_sLocalPath));
			}
		}

		[Fact]
		public void ClosingSavesWhatANewConsoleRestoresButAHiddenOneDoesNot()
		{
			using (ConsoleDriver first = ConsoleDriver.Remote())
			{
				AddGroup(first, "Lab");
				// A name with a slash stays one top-level group. Node splits paths on '/', so this
				// group is only checked through Texts.
				AddGroup(first, "Web/Prod");
				AddComputers(first, "Lab", "alpha");
				first.Select("Lab/alpha");
				// The note typed into alpha's view is part of what the console saves.
				ConsoleDriver.Find<TextBox>(first.ShownView, null).Text = "rack 4";
				first.Node("My Computers").Collapse();
				first.Click(first.ViewMenu, "&Task Pane");
				first.Form.Size = new Size(700, 500);
			}
			// A console started with -Hide must not restore the saved tree, and the next console
			// shows its close saved nothing over it.
			using (ConsoleDriver hidden = ConsoleDriver.Remote("-NoSplash", "-Hide"))
			{
				Assert.Equal(new string[] { "My Computers" }, ConsoleDriver.Texts(hidden.Tree.Nodes));
			}

			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				Assert.Equal(new string[] { "My Computers", "Lab", "Web/Prod" }, ConsoleDriver.Texts(console.Tree.Nodes));
				Assert.Equal(new string[] { "alpha" }, ConsoleDriver.Texts(console.Node("Lab").Nodes));
				// The console starts with the last selected node, Lab/alpha, and shows its view.
				Assert.Same(console.Node("Lab/alpha"), console.Tree.SelectedNode);
				Assert.False(console.Node("My Computers").IsExpanded);
				Assert.True(console.Node("Lab").IsExpanded);
				Assert.False(console.TaskPanel.Visible);
				Assert.False(console.Get<MenuItem>("m_menuItemViewTaskPane").Checked);
				Assert.Equal(new Size(700, 500), console.Form.Size);
				Assert.Equal("rack 4", ConsoleDriver.Find<TextBox>(console.ShownView, null).Text);
				// My Computers becomes the saved selection, so the next console never shows
				// alpha's view before it closes.
				console.Select("My Computers");
			}
			// A view that is never shown keeps what it saved before.
			using (ConsoleDriver unshown = ConsoleDriver.Remote())
			{
			}
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				console.Select("Lab/alpha");
				Assert.Equal("rack 4", ConsoleDriver.Find<TextBox>(console.ShownView, null).Text);
			}
		}

		[Fact]
		public void AHiddenTreeComesBackHiddenWithItsCheckAndWithoutAddOrRemove()
		{
			using (ConsoleDriver first = ConsoleDriver.Remote())
			{
				first.Click(first.ViewMenu, "&Computer Tree");
			}

			// Two starts in a row check that the console which restored the hidden tree saves it
			// hidden again.
			for (int nStart = 0; nStart < 2; nStart++)
			{
				using (ConsoleDriver console = ConsoleDriver.Remote())
				{
					Assert.False(console.Tree.Visible);
					Assert.False(console.Get<MenuItem>("m_menuItemViewComputerTree").Checked);
					// With the tree hidden, the Console menu offers no add or remove.
					Assert.Equal(new string[] { "E&xit" }, ConsoleDriver.Texts(console.ConsoleMenu.MenuItems));
				}
			}
		}

		[Fact]
		public void AnErrorStatusShowsInTheBarAndInABoxOnlyWithoutRemote()
		{
			ArrayList aSeen = new ArrayList();
			using (ConsoleDriver console = new ConsoleDriver(null, "-NoSplash"))
			{
				ConsoleDriver.Answer(ConsoleDriver.Message(aSeen, DialogResult.OK));
				// A progress of -1 marks an error. With remote off the text also appears in a
				// message box and the progress panel is cleared.
				console.ShownView.Status = new ViewStatus("Cannot connect to x", -1);
				Assert.Equal(new object[] { "Cannot connect to x" }, aSeen.ToArray());
				Assert.Equal("Cannot connect to x", console.StatusText);
				Assert.Equal("", console.ProgressText);
			}
			using (ConsoleDriver console = ConsoleDriver.Remote())
			{
				// With remote on no box is expected; one would go unanswered and fail Close, and
				// aSeen would hold two texts.
				console.ShownView.Status = new ViewStatus("Cannot connect to y", -1);
				Assert.Equal("Cannot connect to y", console.StatusText);
			}
			Assert.Single(aSeen);
		}

		[Fact]
		public void ConfigHandlerReadsTheSectionAndReportsABadOne()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<ViewExtensionConfig><ComputerView Assembly='A' Class='B' /><Identification ProductName='P' /><Options ThreadPoolSize='7' /></ViewExtensionConfig>");
			// Create is called directly with no parent or context; it reads the attributes of the
			// three child elements.
			ViewExtensionConfig config = (ViewExtensionConfig)new ViewExtensionConfigHandler().Create(null, null, doc.DocumentElement);
			Assert.Equal("B", config.ComputerView.Class);
			Assert.Equal("P", config.Identification.ProductName);
			Assert.Equal(7, config.Options.ThreadPoolSize);
			Assert.NotNull(config.RuntimeConfiguration);

			doc.LoadXml("<ViewExtensionConfig><ComputerView Assembly='A' Class='B' /></ViewExtensionConfig>");
			// Without the Identification and Options elements, RuntimeConfiguration is left null.
			Assert.Null(((ViewExtensionConfig)new ViewExtensionConfigHandler().Create(null, null, doc.DocumentElement)).RuntimeConfiguration);

			ArrayList aSeen = new ArrayList();
			// A wrong root element makes Create show a modal message box, so its answer is queued
			// first; Create then returns null.
			ConsoleDriver.Answer(ConsoleDriver.Message(aSeen, DialogResult.OK));
			doc.LoadXml("<Views />");
			Assert.Null(new ViewExtensionConfigHandler().Create(null, null, doc.DocumentElement));
			Assert.StartsWith("The view extension configuration could not be read: ", (string)Assert.Single(aSeen));
		}

		private static void AddGroup(ConsoleDriver console, string sName)
		{
			ConsoleDriver.Answer(ConsoleDriver.Type(sName, "OK"));
			console.Click(console.ConsoleMenu, "Add &Group...");
		}

		private static void AddComputers(ConsoleDriver console, string sGroup, string sNames)
		{
			ConsoleDriver.Answer(delegate(Form f)
			{
				// The group combo box holds the tree nodes themselves, so the group is chosen by
				// giving it the node.
				ConsoleDriver.Find<ComboBox>(f, null).SelectedItem = console.Node(sGroup);
				ConsoleDriver.Type(sNames, "OK")(f);
			});
			console.Click(console.ConsoleMenu, "Add &Computer...");
		}

		/// <summary>
		/// Collects open splash forms from Application.OpenForms.
		/// </summary>
		private static Form[] SplashForms()
		{
			ArrayList a = new ArrayList();
			foreach (Form f in Application.OpenForms)
				if (f is SplashForm)
					a.Add(f);
			return (Form[])a.ToArray(typeof(Form));
		}

		/// <summary>
		/// Host names in the view's order, for comparing with the tree's order.
		/// </summary>
		private static string[] HostNames(ConsoleView view)
		{
			string[] aNames = new string[view.Hosts.Length];
			for (int i = 0; i < aNames.Length; i++)
				aNames[i] = view.Hosts[i].Name;
			return aNames;
		}
	}
}
