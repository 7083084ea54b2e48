using System;
using System.Collections;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Policy;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using V2iConsole;
using V2iConsoleControls;
using Xunit;

namespace V2iConsole.Tests
{
	/// <summary>
	/// Starts the real MainForm from the test assembly's config, with the stand-in view
	/// extension, and drives it as a user does. Dialogs are answered from timers; a dialog that
	/// no step answers is closed after a few seconds and fails the test.
	/// </summary>
	internal class ConsoleDriver : IDisposable
	{
		public const string ProductName = "V2iConsoleTests";
		public static readonly string RtcPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "V2iConsole.rtc");

		private MainForm m_Form;
		private Timer m_timerWatch = new Timer();
		private Form m_Stuck = null;
		private int m_nStuckTicks = 0;
		private ArrayList m_aUnanswered = new ArrayList();

		public ConsoleDriver(string sRtc, params string[] aArgs)
		{
			if (null == sRtc)
				File.Delete(RtcPath);
			else
				File.WriteAllText(RtcPath, sRtc);
			MainForm.commandLineArgs = aArgs;

			m_timerWatch.Interval = 250;
			m_timerWatch.Tick += new EventHandler(OnWatch);
			m_timerWatch.Start();

			m_Form = new MainForm();
			m_Form.Show();
			Pump();
		}

		/// <summary>
		/// AllowRemote and AllowRemoteMultiple on, no splash.
		/// </summary>
		public static ConsoleDriver Remote()
		{
			return Remote("-NoSplash");
		}

		public static ConsoleDriver Remote(params string[] aArgs)
		{
			return new ConsoleDriver("AllowRemote=enabled\nAllowRemoteMultiple=enabled\n", aArgs);
		}

		#region What the user sees

		public MainForm Form { get { return m_Form; } }
		public TreeView Tree { get { return Get<TreeView>("m_treeViewMain"); } }
		public Panel ViewPanel { get { return Get<Panel>("m_panelView"); } }
		public Panel TaskPanel { get { return Get<Panel>("m_panelTasks"); } }
		public string StatusText { get { return Get<StatusBarPanel>("m_statusBarPanelMain").Text; } }
		public string ProgressText { get { return Get<StatusBarPanel>("m_statusBarPanelProgress").Text; } }
		public MenuItem ConsoleMenu { get { return Get<MenuItem>("m_menuItemConsole"); } }
		public MenuItem ViewMenu { get { return Get<MenuItem>("m_menuItemView"); } }
		public MenuItem ToolsMenu { get { return Get<MenuItem>("m_menuItemTools"); } }
		public MenuItem HelpMenu { get { return Get<MenuItem>("m_menuItemHelp"); } }
		public ContextMenu TreeMenu { get { return Tree.ContextMenu; } }

		public T Get<T>(string sField)
		{
			return (T)typeof(MainForm).GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Form);
		}

		/// <summary>
		/// The view shown in the view panel.
		/// </summary>
		public ConsoleView ShownView
		{
			get
			{
				ConsoleView shown = null;
				foreach (Control c in ViewPanel.Controls)
					if (c.Visible)
						shown = (ConsoleView)c;
				return shown;
			}
		}

		public TreeNode Node(string sPath)
		{
			TreeNodeCollection nodes = Tree.Nodes;
			TreeNode found = null;
			foreach (string sPart in sPath.Split('/'))
			{
				found = null;
				foreach (TreeNode n in nodes)
					if (n.Text == sPart)
						found = n;
				if (null == found)
					return null;
				nodes = found.Nodes;
			}
			return found;
		}

		public static string[] Texts(IEnumerable items)
		{
			ArrayList a = new ArrayList();
			foreach (object o in items)
				a.Add(o is MenuItem ? ((MenuItem)o).Text : o is TreeNode ? ((TreeNode)o).Text : o.ToString());
			return (string[])a.ToArray(typeof(string));
		}

		/// <summary>
		/// What the task pane shows under that caption, a group's header or a task's link.
		/// </summary>
		public Control Task(string sCaption)
		{
			return Find<Control>(TaskPanel.Controls[0], sCaption);
		}

		#endregion

		#region What the user does

		public void Select(string sPath)
		{
			Tree.SelectedNode = Node(sPath);
			Pump();
		}

		public void Click(Menu menu, string sText)
		{
			foreach (MenuItem item in menu.MenuItems)
				if (item.Text == sText)
				{
					item.PerformClick();
					Pump();
					return;
				}
			Assert.Fail("no menu item " + sText + " in " + String.Join("|", Texts(menu.MenuItems)));
		}

		/// <summary>
		/// A right click on the node, then the tree's context menu pops up.
		/// </summary>
		public void RightClick(string sPath)
		{
			System.Drawing.Rectangle r = Node(sPath).Bounds;
			Invoke(Tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, r.X + 2, r.Y + r.Height / 2, 0));
			Invoke(TreeMenu, "OnPopup", EventArgs.Empty);
		}

		private static void Invoke(object target, string sMethod, EventArgs args)
		{
			target.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { args });
		}

		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
				Application.DoEvents();
		}

		/// <summary>
		/// Pumps until the condition holds, five seconds at most.
		/// </summary>
		public static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(5);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Each step answers the next dialog that opens, in order.
		/// </summary>
		public static void Answer(params Action<Form>[] aSteps)
		{
			Next(aSteps, 0, null);
		}

		private static void Next(Action<Form>[] aSteps, int nStep, Form last)
		{
			if (nStep == aSteps.Length)
				return;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form top = TopDialog();
				if (null == top || top == last)
					return;
				timer.Dispose();
				Next(aSteps, nStep + 1, top);
				aSteps[nStep](top);
			};
			timer.Start();
		}

		private static Form TopDialog()
		{
			Form top = null;
			foreach (Form f in Application.OpenForms)
				if (f.Modal && f.Visible)
					top = f;
			return top;
		}

		public static T Find<T>(Control parent, string sText) where T : Control
		{
			foreach (Control c in parent.Controls)
				if (c is T && (null == sText || c.Text == sText))
					return (T)c;
			return null;
		}

		/// <summary>
		/// Types into a dialog's first text box, then presses its button.
		/// </summary>
		public static Action<Form> Type(string sText, string sButton)
		{
			return delegate(Form f)
			{
				Find<TextBox>(f, null).Text = sText;
				Find<Button>(f, sButton).PerformClick();
			};
		}

		/// <summary>
		/// Records a message box's text and closes it with the given result.
		/// </summary>
		public static Action<Form> Message(ArrayList aSeen, DialogResult result)
		{
			return delegate(Form f)
			{
				aSeen.Add(MessageText(f));
				f.DialogResult = result;
			};
		}

		public static string MessageText(Form f)
		{
			FieldInfo field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return null != field ? (string)field.GetValue(f) : f.Text;
		}

		private void OnWatch(object sender, EventArgs e)
		{
			Form top = TopDialog();
			m_nStuckTicks = (top == m_Stuck) ? m_nStuckTicks + 1 : 0;
			m_Stuck = top;
			if (null != top && m_nStuckTicks > 20)
			{
				m_aUnanswered.Add(MessageText(top));
				top.DialogResult = DialogResult.Cancel;
			}
		}

		#endregion

		/// <summary>
		/// Closes the console as the user does; it saves its preferences then. No dialog may be
		/// left unanswered.
		/// </summary>
		public void Close()
		{
			if (!m_Form.IsDisposed)
			{
				m_Form.Close();
				m_Form.Dispose();
				Pump();
			}
			m_timerWatch.Dispose();
			Assert.Empty(m_aUnanswered);
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Removes what the console wrote under the tests' product name.
		/// </summary>
		public static void RemovePreferences()
		{
			IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly | IsolatedStorageScope.Roaming,
				AppDomain.CurrentDomain.Evidence, typeof(Url), typeof(MainForm).Assembly.Evidence, typeof(Url));
			foreach (string sPattern in new string[] { ProductName + "*", ProductName + "\\*" })
				foreach (string sFile in store.GetFileNames(sPattern))
					store.DeleteFile(sFile.StartsWith(ProductName) ? sFile : ProductName + "\\" + sFile);
			foreach (string sDirectory in store.GetDirectoryNames(ProductName + "*"))
				store.DeleteDirectory(sDirectory);
			store.Close();
		}
	}
}
