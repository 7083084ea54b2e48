// Stand-in for the XtraNavBar task pane, a commercial library that no registry here serves. Only
// what the console calls, built on Windows Forms: each visible group shows its caption and, while
// expanded, its visible items as flat link buttons; a change to a group or an item redraws at once.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	[Flags]
	public enum StyleOptions
	{
		StyleEnabled = 1,
		UseBackColor = 2,
		UseFont = 4,
		UseForeColor = 8
	}

	public enum HorzAlignment
	{
		Default,
		Near
	}

	public enum VertAlignment
	{
		Center
	}

	/// <summary>
	/// A named style. This stand-in uses its font and colours only; the other values are kept
	/// as given.
	/// </summary>
	public class ViewStyleEx
	{
		#region Member variables

		private Font m_Font;
		private Color m_BackColor;
		private Color m_ForeColor;

		#endregion

		#region Constructors

		/// <summary>
		/// This stub keeps only the font and the two colours; the name, owner, parent, options, the
		/// three flags, both alignments, the image, the second back colour and the gradient mode
		/// are dropped, whereas the library's styles use the second colour and the gradient mode to
		/// paint a gradient.
		/// </summary>
		public ViewStyleEx(string name, string owner, Font font, string parentName, StyleOptions options,
			bool bFlag1, bool bFlag2, bool bFlag3, HorzAlignment hAlignment, VertAlignment vAlignment,
			Image image, Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode)
		{
			m_Font = font;
			m_BackColor = backColor;
			m_ForeColor = foreColor;
		}

		public ViewStyleEx(string name, string owner, string parentName, StyleOptions options,
			bool bFlag1, bool bFlag2, bool bFlag3, HorzAlignment hAlignment, VertAlignment vAlignment,
			Image image, Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode)
			: this(name, owner, null, parentName, options, bFlag1, bFlag2, bFlag3, hAlignment, vAlignment, image, backColor, foreColor, backColor2, gradientMode)
		{
		}

		public ViewStyleEx(string name, string owner, Font font, string parentName,
			bool bFlag1, bool bFlag2, bool bFlag3, HorzAlignment hAlignment, VertAlignment vAlignment,
			Image image, Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode)
			: this(name, owner, font, parentName, StyleOptions.StyleEnabled, bFlag1, bFlag2, bFlag3, hAlignment, vAlignment, image, backColor, foreColor, backColor2, gradientMode)
		{
		}

		public ViewStyleEx(string name, string owner, string parentName,
			bool bFlag1, bool bFlag2, bool bFlag3, HorzAlignment hAlignment, VertAlignment vAlignment,
			Image image, Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode)
			: this(name, owner, null, parentName, StyleOptions.StyleEnabled, bFlag1, bFlag2, bFlag3, hAlignment, vAlignment, image, backColor, foreColor, backColor2, gradientMode)
		{
		}

		#endregion

		#region Public properties

		public Font Font { get { return m_Font; } }
		public Color BackColor { get { return m_BackColor; } }
		public Color ForeColor { get { return m_ForeColor; } }

		#endregion
	}
}

namespace DevExpress.XtraNavBar.ViewInfo
{
	/// <summary>
	/// The look that the console asks for; this stand-in has only one.
	/// </summary>
	public class UltraFlatExplorerBarViewInfoRegistrator
	{
	}
}

namespace DevExpress.XtraNavBar
{
	using DevExpress.Utils;
	using DevExpress.XtraNavBar.ViewInfo;

	public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

	public class NavBarLinkEventArgs : EventArgs
	{
		private NavBarItemLink m_Link;

		public NavBarLinkEventArgs(NavBarItemLink link)
		{
			m_Link = link;
		}

		public NavBarItemLink Link { get { return m_Link; } }
	}

	/// <summary>
	/// The task pane. Every change of its groups, items or styles redraws it.
	/// </summary>
	public class NavBarControl : Control, ISupportInitialize
	{
		#region Member variables

		private NavBarStyleCollection m_aStyles;
		private NavBarGroupCollection m_aGroups;
		private NavBarItemCollection m_aItems;
		private ImageList m_SmallImages = null;
		private UltraFlatExplorerBarViewInfoRegistrator m_View = null;
		private ToolTip m_ToolTip = new ToolTip();
		private int m_nInit = 0;

		#endregion

		#region Constructors

		public NavBarControl()
		{
			m_aStyles = new NavBarStyleCollection(this);
			m_aGroups = new NavBarGroupCollection(this);
			m_aItems = new NavBarItemCollection(this);
		}

		#endregion

		#region Public properties

		public NavBarStyleCollection Styles { get { return m_aStyles; } }
		public NavBarGroupCollection Groups { get { return m_aGroups; } }
		public NavBarItemCollection Items { get { return m_aItems; } }

		/// <summary>
		/// This stub stores the image list but never draws from it, so no group or item shows an
		/// image, unlike the library, which shows the small image named by an element's
		/// SmallImageIndex.
		/// </summary>
		public ImageList SmallImages
		{
			get { return m_SmallImages; }
			set { m_SmallImages = value; }
		}

		/// <summary>
		/// The view is stored and never read here, so the pane looks the same whichever view is
		/// set, unlike the library, where the view decides how the pane is painted.
		/// </summary>
		public UltraFlatExplorerBarViewInfoRegistrator View
		{
			get { return m_View; }
			set { m_View = value; }
		}

		#endregion

		#region Public methods

		public void BeginInit()
		{
			m_nInit++;
		}

		public void EndInit()
		{
			m_nInit--;
			Changed();
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Lays the pane out anew from its groups and items.
		/// </summary>
		internal void Changed()
		{
			if (m_nInit > 0 || IsDisposed || Disposing)
			{
				return;
			}
			SuspendLayout();
			// The old controls go once the current event is over: a click may have led here.
			Control[] aOld = new Control[Controls.Count];
			Controls.CopyTo(aOld, 0);
			Controls.Clear();
			if (IsHandleCreated)
			{
				BeginInvoke(new DisposeInvoker(DisposeAll), new object[] { aOld });
			}
			else
			{
				DisposeAll(aOld);
			}
			m_ToolTip.RemoveAll();
			ApplyStyle(this, "Background");

			int nTop = 0;
			foreach (NavBarGroup group in m_aGroups)
			{
				if (!group.Visible)
				{
					continue;
				}
				Label header = new Label();
				header.Text = group.Caption;
				ApplyStyle(header, "GroupHeader");
				nTop = Place(header, nTop, group.Hint);
				if (!group.Expanded)
				{
					continue;
				}
				foreach (NavBarItemLink link in group.ItemLinks)
				{
					if (!link.Item.Visible)
					{
						continue;
					}
					Button button = new Button();
					button.FlatStyle = FlatStyle.Flat;
					button.FlatAppearance.BorderSize = 0;
					button.TextAlign = ContentAlignment.MiddleLeft;
					button.Cursor = Cursors.Hand;
					button.Text = link.Item.Caption;
					button.Enabled = link.Item.Enabled;
					button.Tag = link;
					button.Click += new EventHandler(OnLinkButtonClick);
					ApplyStyle(button, link.Item.Enabled ? "Item" : "ItemDisabled");
					nTop = Place(button, nTop, link.Item.Hint);
				}
			}
			ResumeLayout(true);
		}

		private delegate void DisposeInvoker(Control[] aControls);

		private static void DisposeAll(Control[] aControls)
		{
			foreach (Control control in aControls)
			{
				control.Dispose();
			}
		}

		private int Place(Control control, int nTop, string sHint)
		{
			control.SetBounds(0, nTop, ClientSize.Width, control.Font.Height + 10);
			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(control);
			if (null != sHint && sHint.Length > 0)
			{
				m_ToolTip.SetToolTip(control, sHint);
			}
			return nTop + control.Height;
		}

		private void ApplyStyle(Control control, string sStyle)
		{
			ViewStyleEx style = m_aStyles[sStyle];
			if (null == style)
			{
				return;
			}
			if (null != style.Font)
			{
				control.Font = style.Font;
			}
			if (!style.BackColor.IsEmpty)
			{
				control.BackColor = style.BackColor;
			}
			if (!style.ForeColor.IsEmpty)
			{
				control.ForeColor = style.ForeColor;
			}
		}

		private void OnLinkButtonClick(object sender, EventArgs e)
		{
			NavBarItemLink link = (NavBarItemLink)((Control)sender).Tag;
			link.Item.RaiseLinkClicked(link);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_ToolTip.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}

	public class NavBarStyleCollection
	{
		private NavBarControl m_Owner;
		private Hashtable m_aStyles = new Hashtable();

		internal NavBarStyleCollection(NavBarControl owner)
		{
			m_Owner = owner;
		}

		internal ViewStyleEx this[string name]
		{
			get { return (ViewStyleEx)m_aStyles[name]; }
		}

		public void AddReplace(string name, ViewStyleEx style)
		{
			m_aStyles[name] = style;
			m_Owner.Changed();
		}
	}

	public class NavBarGroupCollection : CollectionBase
	{
		private NavBarControl m_Owner;

		internal NavBarGroupCollection(NavBarControl owner)
		{
			m_Owner = owner;
		}

		public NavBarGroup Add()
		{
			NavBarGroup group = new NavBarGroup(m_Owner);
			List.Add(group);
			m_Owner.Changed();
			return group;
		}

		protected override void OnClearComplete()
		{
			m_Owner.Changed();
		}
	}

	public class NavBarItemCollection : CollectionBase
	{
		private NavBarControl m_Owner;

		internal NavBarItemCollection(NavBarControl owner)
		{
			m_Owner = owner;
		}

		public NavBarItem Add()
		{
			NavBarItem item = new NavBarItem(m_Owner);
			List.Add(item);
			return item;
		}
	}

	/// <summary>
	/// The places where items show in a group.
	/// </summary>
	public class NavBarItemLinkCollection : CollectionBase
	{
		private NavBarControl m_Owner;

		internal NavBarItemLinkCollection(NavBarControl owner)
		{
			m_Owner = owner;
		}

		public NavBarItemLink Add(NavBarItem item)
		{
			NavBarItemLink link = new NavBarItemLink(item);
			List.Add(link);
			m_Owner.Changed();
			return link;
		}
	}

	public class NavBarItemLink
	{
		private NavBarItem m_Item;

		internal NavBarItemLink(NavBarItem item)
		{
			m_Item = item;
		}

		public NavBarItem Item { get { return m_Item; } }
	}

	/// <summary>
	/// What a group and an item share: a change to what the pane shows redraws it.
	/// </summary>
	public abstract class NavBarElement
	{
		#region Member variables

		protected NavBarControl m_Owner;
		private string m_sCaption = null;
		private string m_sHint = null;
		private int m_nSmallImageIndex = -1;
		private bool m_bVisible = true;

		#endregion

		internal NavBarElement(NavBarControl owner)
		{
			m_Owner = owner;
		}

		#region Public properties

		public string Caption
		{
			get { return m_sCaption; }
			set { m_sCaption = value; m_Owner.Changed(); }
		}

		public string Hint
		{
			get { return m_sHint; }
			set { m_sHint = value; m_Owner.Changed(); }
		}

		/// <summary>
		/// Unlike Caption and Hint, a new index redraws nothing in this stub, since images are
		/// never shown.
		/// </summary>
		public int SmallImageIndex
		{
			get { return m_nSmallImageIndex; }
			set { m_nSmallImageIndex = value; }
		}

		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; m_Owner.Changed(); }
		}

		#endregion
	}

	public class NavBarGroup : NavBarElement
	{
		#region Member variables

		private NavBarItemLinkCollection m_aItemLinks;
		private bool m_bLinksUseSmallImage = false;
		private bool m_bExpanded = true;

		#endregion

		internal NavBarGroup(NavBarControl owner) : base(owner)
		{
			m_aItemLinks = new NavBarItemLinkCollection(owner);
		}

		#region Public properties

		public NavBarItemLinkCollection ItemLinks { get { return m_aItemLinks; } }

		/// <summary>
		/// Kept and never read in this stub, so links look the same either way.
		/// </summary>
		public bool LinksUseSmallImage
		{
			get { return m_bLinksUseSmallImage; }
			set { m_bLinksUseSmallImage = value; }
		}

		public bool Expanded
		{
			get { return m_bExpanded; }
			set { m_bExpanded = value; m_Owner.Changed(); }
		}

		#endregion
	}

	public class NavBarItem : NavBarElement
	{
		#region Member variables

		private bool m_bEnabled = true;
		private object m_Tag = null;

		#endregion

		public event NavBarLinkEventHandler LinkClicked;

		internal NavBarItem(NavBarControl owner) : base(owner)
		{
		}

		#region Public properties

		public bool Enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; m_Owner.Changed(); }
		}

		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		#endregion

		internal void RaiseLinkClicked(NavBarItemLink link)
		{
			if (null != LinkClicked)
			{
				LinkClicked(m_Owner, new NavBarLinkEventArgs(link));
			}
		}
	}
}
