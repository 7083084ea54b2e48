using System;

namespace V2iConsoleControls
{
	public delegate void TaskGroupPropertyChangeHandler(TaskGroup group);
	public delegate void TaskItemPropertyChangeHandler(TaskItem item);

	/// <summary>
	/// What a task group and a task share: the properties the console's task pane shows. A change
	/// to one of them calls Changed, so the pane follows.
	/// </summary>
	public abstract class TaskElement
	{
		#region Member variables

		private string m_sCaption;
		private string m_sHint;
		private int m_nSmallImageIndex = -1;
		private bool m_bVisible = true;

		#endregion

		#region Constructors

		protected TaskElement(string caption, string hint)
		{
			m_sCaption = caption;
			m_sHint = hint;
		}

		#endregion

		#region Public properties

		public string Caption
		{
			get { return m_sCaption; }
			set { m_sCaption = value; Changed(); }
		}

		public string Hint
		{
			get { return m_sHint; }
			set { m_sHint = value; Changed(); }
		}

		public int SmallImageIndex
		{
			get { return m_nSmallImageIndex; }
			set { m_nSmallImageIndex = value; Changed(); }
		}

		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; Changed(); }
		}

		#endregion

		protected abstract void Changed();
	}

	/// <summary>
	/// A group of a view's tasks in the console's task pane. A change to one of its properties
	/// raises PropertyChanged.
	/// </summary>
	public class TaskGroup : TaskElement
	{
		public event TaskGroupPropertyChangeHandler PropertyChanged;

		#region Member variables

		private bool m_bExpanded = true;
		private TaskItem[] m_aItems;

		#endregion

		#region Constructors

		public TaskGroup(string caption, string hint, TaskItem[] items) : base(caption, hint)
		{
			m_aItems = items;
		}

		#endregion

		#region Public properties

		public TaskItem[] Items { get { return m_aItems; } }

		public bool Expanded
		{
			get { return m_bExpanded; }
			set { m_bExpanded = value; Changed(); }
		}

		#endregion

		protected override void Changed()
		{
			if (null != PropertyChanged)
			{
				PropertyChanged(this);
			}
		}
	}

	/// <summary>
	/// One task of a view. The console calls ClickHandler when the task is clicked.
	/// </summary>
	public class TaskItem : TaskElement
	{
		public event TaskItemPropertyChangeHandler PropertyChanged;

		#region Member variables

		private bool m_bEnabled = true;
		private EventHandler m_ClickHandler;

		#endregion

		#region Constructors

		public TaskItem(string caption, string hint, EventHandler clickHandler) : base(caption, hint)
		{
			m_ClickHandler = clickHandler;
		}

		#endregion

		#region Public properties

		public EventHandler ClickHandler { get { return m_ClickHandler; } }

		public bool Enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; Changed(); }
		}

		#endregion

		protected override void Changed()
		{
			if (null != PropertyChanged)
			{
				PropertyChanged(this);
			}
		}
	}
}
