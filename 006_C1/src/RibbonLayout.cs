/*
 * Builds and maintains the element tree that arranges a ribbon. The tree has a header (icon panel,
 * title bar, tab area), a full and a simplified content panel that each wrap a pages panel, a
 * bottom bar, and a hidden drop-down used while minimized. Layout runs the base column layout,
 * then adjusts the leading tab spacer, contextual group header widths and tab padding. When space
 * runs short it moves trailing quick access toolbar items into an overflow drop-down and sets a
 * flag that makes Layout run once more. The toolbar sits in the top title-bar area or the bottom
 * bar, and RestoreQatOverflow must run before its placement flips. Tab lookups number main tabs
 * first, then each contextual group's tabs, as one flat index sequence.
 */
using C1.Framework;
using C1.Util.Win;
using C1.Win.Ribbon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Root column panel. The constructor adds its children in this order: header panel, full content
/// panel, simplified content panel, bottom bar and minimized drop-down.
/// </summary>
internal class RibbonLayout : ColumnPanel
{
	/// <summary>
	/// Row panel that paints Icon as an image grid behind its children. The drawn height comes from
	/// another element, not from the panel's own bounds.
	/// </summary>
	internal class RibbonIconPanel : RowPanel
	{
		/// <summary>
		/// Element whose Height sets the drawn icon height. The layout passes the tab strip here.
		/// </summary>
		private Element heightSource;

		private Image icon;

		internal Image Icon
		{
			get
			{
				return icon;
			}
			set
			{
				icon = value;
			}
		}

		internal RibbonIconPanel(Element heightSource)
			: base()
		{
			this.heightSource = heightSource;
		}

		/// <summary>
		/// Draws the icon first and the children afterwards, so the children paint over it. A null
		/// Icon draws nothing but the children.
		/// </summary>
		public override void Render(Graphics g, Rectangle bounds)
		{
			Image image = Icon;
			if (image != null)
			{
				if (base.RightToLeft)
				{
					// Right-to-left mode flips a new Bitmap copy, so the shared Icon image is
					// never mirrored in place. The copy is disposed right after drawing.
					image = new Bitmap(image);
					image.RotateFlip(RotateFlipType.RotateNoneFlipX);
				}
				UiHelpers.DrawImageGrid(g, image, bounds.Left, bounds.Top, bounds.Width, heightSource.Height);
				if (base.RightToLeft)
				{
					image.Dispose();
				}
			}
			base.Render(g, bounds);
		}
	}

	/// <summary>
	/// Column panel that holds one page per tab, followed by the tab arrow panel as its last child.
	/// Its layout resizes only the first visible page.
	/// </summary>
	internal class RibbonTabPagesPanel : ColumnPanel
	{
		private readonly C1.Win.Ribbon.MellaRa ribbon;

		public RibbonTabPagesPanel(C1.Win.Ribbon.MellaRa ribbon)
			: base()
		{
			this.ribbon = ribbon;
		}

		/// <summary>
		/// Returns at once when the panel is not dirty. Otherwise it lays out the children, then
		/// pins a trailing arrow panel to the bottom corner inside the pages-area margins (left
		/// edge in right-to-left mode, right edge otherwise). It then finds the first visible page
		/// and sums its groups' sizes. Only groups with SizeCounts entries count, and each adds its
		/// smallest and largest value. Example: groups {40,80} and {30,60} give a minimum of 70 and
		/// a maximum of 140.
		/// </summary>
		public override void Layout(Graphics g)
		{
			if (!base.IsDirty)
			{
				return;
			}
			LayoutChildren(g);
			Thickness margins = ribbon.LayoutRoot.RibbonStyleSet[XRibbonStyles.TabPagesArea].Margins;
			int num = 0;
			// RebuildPages appends the arrow panel after the pages, so it is expected to be
			// Children.Last. If the last child is something else, num stays 0 and no space is
			// reserved.
			TabArrowPanel2 arrowPanel = Children.Last as TabArrowPanel2;
			if (arrowPanel != null)
			{
				num = arrowPanel.Width;
				Rectangle bounds = arrowPanel.Bounds;
				bounds.Location = new Point(base.RightToLeft ? 0 : (base.Width - arrowPanel.Width - margins.Right), base.Height - arrowPanel.Height - margins.Bottom);
				arrowPanel.SetBounds(g, bounds);
			}
			int num2 = 0;
			int num3 = 0;
			int num4 = -1;
			// Stops before the last child, which is the arrow panel slot.
			for (int i = 0; i < Children.Count - 1; i++)
			{
				Element element = Children[i];
				if (element.Visible && Children[i] is IsBackstageOpen page)
				{
					IEnumerable<XRibbonGroup> source = from sizedGroup in page.Tab.Groups
						where sizedGroup.SizeCounts.Count > 0
						select sizedGroup;
					num2 = source.Sum((XRibbonGroup sizedGroup) => sizedGroup.SizeCounts.Min((KeyValuePair<GroupSizing, int> info) => info.Value));
					num3 = source.Sum((XRibbonGroup sizedGroup) => sizedGroup.SizeCounts.Max((KeyValuePair<GroupSizing, int> info) => info.Value));
					num4 = i;
					break;
				}
			}
			// With no visible page, or while the owner is updating but not sizing, the pass is
			// marked clean without resizing any page.
			if (num4 == -1 || (ribbon.IsUpdating && !ribbon.IsSizing))
			{
				SetDirty(false);
				return;
			}
			Element element2 = Children[num4];
			Rectangle bounds2 = element2.Bounds;
			// If the width left beside the arrow is below the summed minimum, the page is clipped
			// to that width. Otherwise the page takes the summed maximum. Example: Width 300,
			// arrow 20 and minimum 70 give a width of 140 from the maximum. Width 80 with the same
			// arrow gives 60.
			if (base.Width - num < num2)
			{
				bounds2.Width = base.Width - num;
			}
			else if (bounds2.Width != num3)
			{
				bounds2.Width = num3;
			}
			if (base.RightToLeft)
			{
				// In right-to-left mode the page is pushed against the right edge.
				bounds2.X = base.Width - bounds2.Width;
			}
			element2.SetBounds(g, bounds2);
			SetDirty(false);
		}

		/// <summary>
		/// After the base content, draws a rounded shadow inside the right-to-left-aware style
		/// margins, but only when the ribbon style sets ContentAreaShadow.
		/// </summary>
		public override void RenderContent(Graphics g, Rectangle bounds)
		{
			base.RenderContent(g, bounds);
			if (ribbon.RibbonStyle.FlagSet[StyleFlag.ContentAreaShadow])
			{
				bounds = base.Style.MarginsRtl.Deflate(bounds);
				RibbonUtil.DrawRoundedShadow(base.Style, g, bounds, ribbon.RibbonStyle.ColorSet[StyleColor.TabBorder]);
			}
		}
	}

	/// <summary>
	/// Dock panel for the bottom strip. It holds the bottom toolbar area on the left, the bottom
	/// toolbar, and a fill spacer. Its border thickness is kept in a field that the style update
	/// reads.
	/// </summary>
	internal class RibbonBottomBarPanel : DockPanel
	{
		private C1.Win.Ribbon.MellaRa ribbon;

		/// <summary>
		/// Set by ApplyStyles to zero, to a uniform scaled one-pixel border, or to sides and bottom
		/// only. UpdateStyle copies it into the RibbonBottomArea style.
		/// </summary>
		private Thickness border;

		internal Thickness Border
		{
			get
			{
				return border;
			}
			set
			{
				border = value;
			}
		}

		internal RibbonBottomBarPanel(C1.Win.Ribbon.MellaRa ribbon)
			: base()
		{
			this.ribbon = ribbon;
		}

		/// <summary>
		/// Draws the same optional rounded shadow as the pages panel, inside the style margins.
		/// </summary>
		public override void RenderContent(Graphics g, Rectangle bounds)
		{
			base.RenderContent(g, bounds);
			if (ribbon.RibbonStyle.FlagSet[StyleFlag.ContentAreaShadow])
			{
				bounds = base.Style.MarginsRtl.Deflate(bounds);
				RibbonUtil.DrawRoundedShadow(base.Style, g, bounds, ribbon.RibbonStyle.ColorSet[StyleColor.TabBorder]);
			}
		}

		/// <summary>
		/// style.Owner must be an XStyleSet, or the cast throws. Only the style named
		/// RibbonBottomArea is filled here, with the border, the tab border brush and the bottom
		/// toolbar background, and true is returned. Any other style goes to the base class.
		/// </summary>
		protected override bool UpdateStyle(DynamicStyle style, Element element)
		{
			RibbonStyle ribbonStyle = ((XStyleSet)style.Owner).RibbonStyle;
			StyleBrushSet brushSet = ribbonStyle.BrushSet;
			StyleColorSet colorSet = ribbonStyle.ColorSet;
			if (style.Name == "RibbonBottomArea")
			{
				style.Border = Border;
				style.BorderBrush = colorSet.GetBrush(StyleColor.TabBorder);
				style.BackBrushProvider = brushSet.CreateProvider(StyleBrush.BottomToolBarBackground);
				return true;
			}
			return base.UpdateStyle(style, element);
		}
	}

	/// <summary>
	/// Column panel that wraps one pages panel and stores the owning layout.
	/// </summary>
	internal class RibbonTabContentPanel : ColumnPanel
	{
		private RibbonLayout layout;

		internal RibbonTabContentPanel(RibbonLayout layout)
			: base()
		{
			this.layout = layout;
		}
	}

	private C1.Win.Ribbon.MellaRa ribbon;

	/// <summary>
	/// The same object as ribbon, typed as the control interface for DPI scaling and DesignMode.
	/// </summary>
	private C1.Win.Ribbon.IRibbonControl ribbonControl;

	private DockPanel headerPanel;

	private RibbonIconPanel iconPanel;

	private AppButtonDropDown applicationMenu;

	private AppButtonDropDown backstageDropDown;

	private DockPanel titleBar;

	private DockPanel topQatArea;

	private ActiveTab activeTab;

	private DockPanel tabArea;

	/// <summary>
	/// Scrolling wrapper around tabHeaders that is docked as the fill of the tab area.
	/// </summary>
	private BorderStyle2 tabScrollArea;

	/// <summary>
	/// Every loop here skips child 0 and casts children from index 1 on to RibbonTabGroupPanel.
	/// Main tabs are reached through MainTabPanel instead.
	/// </summary>
	private IsMaximized tabHeaders;

	private ConfigToolBarElement configToolBar;

	private RowPanel topToolBarRow;

	private QuickAccessBar topToolBar;

	private RibbonBottomToolBar2 bottomToolBar;

	private WindowButtonsElement captionButtons;

	private LeftQatSpacer formArea;

	private ColumnPanel contentPanel;

	private ColumnPanel simplifiedContentPanel;

	private ColumnPanel tabPagesPanel;

	private ColumnPanel simplifiedPagesPanel;

	/// <summary>
	/// Not placed by the constructor. RebuildPages appends it last to whichever pages panel belongs
	/// to the current view.
	/// </summary>
	private TabArrowPanel2 tabArrowPanel;

	private RibbonBottomBarPanel bottomBarPanel;

	/// <summary>
	/// Added to the root hidden.
	/// </summary>
	private GalleryDropDown minimizedDropDown;

	private DockPanel bottomQatArea;

	private C1.Win.Ribbon.XRibbonQat qat;

	/// <summary>
	/// In top placement it holds the qat menu, or the overflow drop-down while items are
	/// overflowed.
	/// </summary>
	private RowPanel qatMenuRow;

	private RowPanel qatRow;

	private RowPanel leftQatSpacer;

	private RowPanel rightQatSpacer;

	/// <summary>
	/// Sits beside the toolbar normally, and moves into the overflow drop-down's right pane while
	/// items are overflowed.
	/// </summary>
	private MenuDropDown qatMenu;

	/// <summary>
	/// Receives the trailing toolbar items that MoveQatItemsToOverflow removes from the toolbar.
	/// </summary>
	private RibbonQatDropDown qatDropDown;

	private RowPanel formIconArea;

	private ImageElement formIcon;

	private RowPanel appMenuArea;

	private RowPanel titleAppMenuArea;

	private C1.Win.Ribbon.XStyleSet styleSet;

	private FormWindowState windowState;

	private FormBorderStyle borderStyle;

	/// <summary>
	/// True from MoveQatItemsToOverflow until RestoreQatOverflow. While it is set, Layout makes no
	/// new overflow attempt.
	/// </summary>
	private bool qatOverflow;

	/// <summary>
	/// Set when items are moved to overflow. Layout clears it and runs one more full pass.
	/// </summary>
	private bool relayoutPending;

	/// <summary>
	/// Set by RelocateApplicationMenu when the menu moves into the title bar. It hides the form
	/// icon and halves the left toolbar spacer.
	/// </summary>
	private bool appMenuInTitleBar;

	/// <summary>
	/// Flipped only by ToggleMinimized. While it is set both content panels are hidden and no tab
	/// stays checked.
	/// </summary>
	private bool isMinimized;

	/// <summary>
	/// When false, the quick access toolbar is detached from both areas.
	/// </summary>
	private bool isExpanded = true;

	private bool isContentVisible = true;

	internal TabArrowPanel2.TabArrowButton2 MinimizeButtonInfo => tabArrowPanel?.ArrowButton;

	internal C1.Win.Ribbon.MellaRa Ribbon => ribbon;

	internal bool IsTitleBarVisible => ribbon.HasTitleBar;

	internal bool IsDesignMode => ((IRibbonControl)ribbon).DesignMode;

	/// <summary>
	/// Created on first access. Whenever the owner's StylesDirty flag is set, the style set is
	/// reset and the flag is cleared, so each change causes a single reset.
	/// </summary>
	internal C1.Win.Ribbon.XStyleSet RibbonStyleSet
	{
		get
		{
			if (styleSet == null)
			{
				styleSet = new C1.Win.Ribbon.XStyleSet(ribbon);
			}
			if (ribbon.StylesDirty)
			{
				styleSet.Reset();
				ribbon.StylesDirty = false;
			}
			return styleSet;
		}
	}

	internal int MinimizeButtonWidth => tabArrowPanel.Width;

	internal C1.Win.Ribbon.XRibbonDropDownBase ApplicationMenuButton => applicationMenu;

	internal AppButtonDropDown BackstageDropDown => backstageDropDown;

	internal bool IsBackstageDroppedDown
	{
		get
		{
			if (backstageDropDown == null)
			{
				return false;
			}
			return backstageDropDown.IsDroppedDown;
		}
	}

	internal GalleryDropDown MinimizedDropDown => minimizedDropDown;

	internal C1.Win.Ribbon.XRibbonQat QuickAccessToolbar => qat;

	internal RowPanel QatRowPanel => qatRow;

	/// <summary>
	/// Overflowed items are put back into the toolbar before the flag changes. Then a full
	/// placement update attaches or detaches the toolbar on its current side.
	/// </summary>
	internal bool IsExpanded
	{
		get
		{
			return isExpanded;
		}
		set
		{
			if (isExpanded != value)
			{
				RestoreQatOverflow();
				isExpanded = value;
				UpdateQatPlacement(full: true, keepBottom: false);
			}
		}
	}

	/// <summary>
	/// The getter reads only the top area, while the setter changes both the top and bottom areas.
	/// </summary>
	internal bool IsTabsEnabled
	{
		get
		{
			return topQatArea.Enabled;
		}
		set
		{
			topQatArea.Enabled = value;
			bottomQatArea.Enabled = value;
		}
	}

	internal bool HasQatOverflow => qatOverflow;

	internal MenuDropDown CollapsedTabs => qatMenu;

	/// <summary>
	/// The owner state is refreshed only when visibility actually changes.
	/// </summary>
	internal bool IsQatMenuVisible
	{
		get
		{
			return qatMenu.Visible;
		}
		set
		{
			if (qatMenu.Visible != value)
			{
				qatMenu.Visible = value;
				ribbon.UpdateState(false, true);
			}
		}
	}

	internal RibbonQatDropDown QatDropDown => qatDropDown;

	/// <summary>
	/// True only when the toolbar is shown, which needs the ribbon expanded and the toolbar placed
	/// above.
	/// </summary>
	internal bool IsQatEmbedded
	{
		get
		{
			if (IsExpanded)
			{
				return !qat.IsBelow;
			}
			return false;
		}
	}

	internal RowPanel QatLeftSpacer => leftQatSpacer;

	internal RowPanel RightQatSpacer => rightQatSpacer;

	internal ActiveTab TabStrip => activeTab;

	internal WindowButtonsElement CaptionButtons => captionButtons;

	internal LeftQatSpacer FormArea => formArea;

	internal ConfigToolBarElement ConfigToolBar => configToolBar;

	internal QuickAccessBar TopToolBar => topToolBar;

	internal RibbonBottomToolBar2 BottomToolBar => bottomToolBar;

	internal IsMaximized TabHeaderPanel => tabHeaders;

	internal DockPanel TabArea => tabArea;

	internal ElementList TabElements => tabHeaders.MainTabPanel.Children;

	internal ColumnPanel TabPagesPanel => tabPagesPanel;

	internal ColumnPanel SimplifiedPagesPanel => simplifiedPagesPanel;

	internal bool IsContentVisible
	{
		get
		{
			return isContentVisible;
		}
		set
		{
			isContentVisible = value;
		}
	}

	internal DockPanel TitleBar => titleBar;

	internal RowPanel FormIconArea => formIconArea;

	/// <summary>
	/// Compares by reference. A new image updates the form icon visibility and refreshes the owner.
	/// </summary>
	internal Image FormIcon
	{
		get
		{
			return formIcon.Image;
		}
		set
		{
			if (FormIcon != value)
			{
				formIcon.Image = value;
				UpdateFormIconVisibility();
				ribbon.UpdateState(true);
			}
		}
	}

	internal FormWindowState WindowState
	{
		get
		{
			return windowState;
		}
		set
		{
			windowState = value;
		}
	}

	internal bool IsWindowMaximized => windowState == FormWindowState.Maximized;

	internal FormBorderStyle WindowBorderStyle
	{
		get
		{
			return borderStyle;
		}
		set
		{
			borderStyle = value;
		}
	}

	/// <summary>
	/// True only for the Sizable and SizableToolWindow border styles.
	/// </summary>
	internal bool IsSizable
	{
		get
		{
			if (borderStyle != FormBorderStyle.Sizable)
			{
				return borderStyle == FormBorderStyle.SizableToolWindow;
			}
			return true;
		}
	}

	/// <summary>
	/// Starts from the owner width. If that width is zero, it uses the parent width less the
	/// parent's left and right padding, or stays 0 with no parent. A positive width then loses the
	/// widths of the visible icon panel, app menu area, form area and config toolbar. Example: 800
	/// with a 50-wide icon panel and a 100-wide config toolbar gives 650.
	/// </summary>
	internal int AvailableTabWidth
	{
		get
		{
			int num = ribbon.Width;
			if (num == 0)
			{
				Control parent = ribbon.Parent;
				if (parent != null)
				{
					num = parent.Width - parent.Padding.Left - parent.Padding.Right;
				}
			}
			if (num > 0)
			{
				if (iconPanel.Visible)
				{
					num -= iconPanel.Width;
				}
				if (appMenuArea.Visible)
				{
					num -= appMenuArea.Width;
				}
				if (formArea.Visible)
				{
					num -= formArea.Width;
				}
				if (configToolBar.Visible)
				{
					num -= configToolBar.Width;
				}
			}
			return num;
		}
	}

	internal DockPanel HeaderPanel => headerPanel;

	/// <summary>
	/// Searches the main tabs first, then each contextual group in order, and returns the first
	/// checked tab, or null. Every child is cast to XRibbonTab.
	/// </summary>
	internal C1.Win.Ribbon.XRibbonTab SelectedTab
	{
		get
		{
			ElementList children = tabHeaders.MainTabPanel.Children;
			for (int i = 0; i < children.Count; i++)
			{
				C1.Win.Ribbon.XRibbonTab xRibbonTab = (C1.Win.Ribbon.XRibbonTab)children[i];
				if (xRibbonTab.Checked)
				{
					return xRibbonTab;
				}
			}
			for (int j = 1; j < tabHeaders.Children.Count; j++)
			{
				children = ((RibbonTabGroupPanel)tabHeaders.Children[j]).Children;
				for (int k = 0; k < children.Count; k++)
				{
					C1.Win.Ribbon.XRibbonTab xRibbonTab2 = (C1.Win.Ribbon.XRibbonTab)children[k];
					if (xRibbonTab2.Checked)
					{
						return xRibbonTab2;
					}
				}
			}
			return null;
		}
		set
		{
			// Routes through SelectTab with the current tab, so setting the same tab does nothing.
			SelectTab(value, SelectedTab);
		}
	}

	/// <summary>
	/// Gives the flat index: main tabs come first, then each group continues the count. Example:
	/// three main tabs, group A with two tabs, and the second tab of group B checked gives 3 + 2 +
	/// 1 = 6. Returns -1 when nothing is checked.
	/// </summary>
	internal int ActiveTabIndex
	{
		get
		{
			ElementList children = tabHeaders.MainTabPanel.Children;
			for (int i = 0; i < children.Count; i++)
			{
				if (((C1.Win.Ribbon.XRibbonTab)children[i]).Checked)
				{
					return i;
				}
			}
			int num = children.Count;
			for (int j = 1; j < tabHeaders.Children.Count; j++)
			{
				children = ((RibbonTabGroupPanel)tabHeaders.Children[j]).Children;
				for (int k = 0; k < children.Count; k++)
				{
					if (((C1.Win.Ribbon.XRibbonTab)children[k]).Checked)
					{
						return k + num;
					}
				}
				num += children.Count;
			}
			return -1;
		}
		// Walks the same flat numbering by subtracting each list's count. A negative or too large
		// value leaves the tab null, which SelectTab treats as deselecting the current tab.
		// Example: with three main tabs, value 4 becomes 1, which is the second tab of the first
		// group if that group has at least two tabs.
		set
		{
			C1.Win.Ribbon.XRibbonTab xRibbonTab = null;
			if (value >= 0)
			{
				ElementList children = tabHeaders.MainTabPanel.Children;
				if (value < children.Count)
				{
					xRibbonTab = (C1.Win.Ribbon.XRibbonTab)children[value];
				}
				else
				{
					value -= children.Count;
					for (int i = 1; i < tabHeaders.Children.Count; i++)
					{
						children = ((RibbonTabGroupPanel)tabHeaders.Children[i]).Children;
						if (value < children.Count)
						{
							xRibbonTab = (C1.Win.Ribbon.XRibbonTab)children[value];
							break;
						}
						value -= children.Count;
					}
				}
			}
			SelectTab(xRibbonTab, SelectedTab);
		}
	}

	internal bool IsHidden => isMinimized;

	internal bool IsSimplifiedView => ribbon.ViewMode == C1.Win.Ribbon.ViewMode.Simplified;

	internal bool IsTabHeaderHidden => ribbon.TabHeaderHidden;

	/// <summary>
	/// Overflowed items go back to the toolbar before the overflow drop-down is disposed. Then the
	/// three drop-downs created in the constructor are disposed.
	/// </summary>
	internal void Release()
	{
		RestoreQatOverflow();
		qatMenu.Dispose();
		qatDropDown.Dispose();
		minimizedDropDown.Dispose();
	}

	/// <summary>
	/// Builds the tree and takes the application menu, toolbars and quick access toolbar from the
	/// owner, casting each to its layout type, so a different type throws.
	/// </summary>
	internal RibbonLayout(C1.Win.Ribbon.MellaRa owner)
		: base()
	{
		ribbon = owner;
		ribbonControl = owner;
		headerPanel = new DockPanel();
		activeTab = new ActiveTab(owner);
		// The icon is drawn at the height of the tab strip.
		iconPanel = new RibbonIconPanel(activeTab);
		applicationMenu = (AppButtonDropDown)owner.ApplicationMenu.XRibbonElement;
		iconPanel.Children.Add(applicationMenu);
		headerPanel.AddChild(iconPanel, DockStyle.Left);
		titleBar = new DockPanel();
		captionButtons = new WindowButtonsElement(owner);
		titleBar.AddChild(captionButtons, DockStyle.Right);
		formIconArea = new RowPanel();
		titleBar.AddChild(formIconArea, DockStyle.Left);
		formIconArea.Visible = false;
		formIcon = new ImageElement();
		formIconArea.Children.Add(formIcon);
		titleAppMenuArea = new RowPanel();
		titleBar.AddChild(titleAppMenuArea, DockStyle.Left);
		titleAppMenuArea.Visible = false;
		topToolBarRow = new RowPanel();
		titleBar.AddChild(topToolBarRow, DockStyle.Right);
		topToolBar = (QuickAccessBar)owner.TopToolBar.XRibbonElement;
		topToolBarRow.Children.Add(topToolBar);
		topQatArea = new DockPanel();
		titleBar.AddChild(topQatArea, DockStyle.Left);
		titleBar.AddChild(activeTab, DockStyle.Fill);
		headerPanel.AddChild(titleBar, DockStyle.Top);
		tabArea = new DockPanel();
		formArea = new LeftQatSpacer(owner);
		tabArea.AddChild(formArea, DockStyle.Right);
		configToolBar = (ConfigToolBarElement)owner.ConfigToolBar.XRibbonElement;
		tabArea.AddChild(configToolBar, DockStyle.Right);
		appMenuArea = new RowPanel();
		tabArea.AddChild(appMenuArea, DockStyle.Left);
		appMenuArea.Visible = false;
		// The owner's tab header panel is wrapped by the scroll area instead of being added
		// directly.
		tabHeaders = owner.TabHeaderPanel;
		tabScrollArea = new BorderStyle2(tabHeaders, owner);
		tabArea.AddChild(tabScrollArea, DockStyle.Fill);
		headerPanel.AddChild(tabArea, DockStyle.Fill);
		base.Children.Add(headerPanel);
		// The full and simplified views each get a content panel around a pages panel. The
		// simplified one starts hidden.
		contentPanel = new RibbonTabContentPanel(this);
		tabPagesPanel = new RibbonTabPagesPanel(Ribbon);
		contentPanel.Children.Add(tabPagesPanel);
		base.Children.Add(contentPanel);
		simplifiedContentPanel = new RibbonTabContentPanel(this);
		simplifiedPagesPanel = new RibbonTabPagesPanel(Ribbon);
		simplifiedContentPanel.Children.Add(simplifiedPagesPanel);
		simplifiedContentPanel.Visible = false;
		base.Children.Add(simplifiedContentPanel);
		bottomBarPanel = new RibbonBottomBarPanel(ribbon);
		bottomQatArea = new DockPanel();
		bottomBarPanel.AddChild(bottomQatArea, DockStyle.Left);
		bottomToolBar = (RibbonBottomToolBar2)owner.BottomToolBar.XRibbonElement;
		bottomBarPanel.AddChild(bottomToolBar, DockStyle.Right);
		// SetToolBarDock only works once the element's parent is a DockPanel, which is why it runs
		// after AddChild.
		SetToolBarDock(bottomToolBar, owner.BottomToolBar.HorizontalAlignment);
		bottomBarPanel.AddChild(new RowPanel(), DockStyle.Fill);
		base.Children.Add(bottomBarPanel);
		minimizedDropDown = new GalleryDropDown(ribbon);
		base.Children.Add(minimizedDropDown);
		minimizedDropDown.Visible = false;
		qat = (C1.Win.Ribbon.XRibbonQat)owner.Qat.XRibbonElement;
		qatMenuRow = new RowPanel();
		qatRow = new RowPanel();
		qatRow.Children.Add(qat);
		leftQatSpacer = new RowPanel();
		rightQatSpacer = new RowPanel();
		qatMenu = new MenuDropDown(ribbon);
		qatDropDown = new RibbonQatDropDown(ribbon);
		// With the toolbar on top, the bottom bar appears only if the bottom toolbar has items.
		// With the toolbar below, the top area is hidden and the bottom attach shows the bar.
		if (!qat.IsBelow)
		{
			bottomBarPanel.Visible = bottomToolBar.HasItems;
			AttachTopQat();
		}
		else
		{
			topQatArea.Visible = false;
			AttachBottomQat();
		}
		tabArrowPanel = new TabArrowPanel2(this);
		C1.Win.Ribbon.C1BackstageView backstageView = owner.BackstageView;
		if (backstageView != null)
		{
			AttachBackstageView(backstageView);
		}
		// The arrow panel shows when minimizing or simplified view is allowed.
		UpdateArrowVisibility();
	}

	/// <summary>
	/// Adds the backstage drop-down to the icon panel and hides the application menu in its place.
	/// A null view is ignored.
	/// </summary>
	internal void AttachBackstageView(C1.Win.Ribbon.C1BackstageView backstageView)
	{
		if (backstageView != null)
		{
			backstageDropDown = backstageView.DropDownElement;
			iconPanel.Children.Add(backstageDropDown);
			applicationMenu.Visible = false;
		}
	}

	/// <summary>
	/// Does nothing unless a backstage drop-down is attached. Otherwise it removes the drop-down
	/// and shows the application menu again.
	/// </summary>
	internal void DetachBackstageView()
	{
		if (backstageDropDown != null)
		{
			iconPanel.Children.Remove(backstageDropDown);
			backstageDropDown = null;
			applicationMenu.Visible = true;
		}
	}

	internal void ResetTabScroll()
	{
		tabScrollArea.ScrollToStart();
	}

	/// <summary>
	/// While the owner is updating, only the base layout runs. Otherwise it prepares the owner,
	/// lays out and scrolls the selected tab into view. Then it measures the horizontal gap between
	/// the tabs element and the first visible contextual group. The gap is measured from the left
	/// edges, or from the right edges when the tab header is hidden. This offset drives the toolbar
	/// overflow, the leading spacer and the group widths below.
	/// </summary>
	public override void Layout(Graphics g)
	{
		if (ribbon.IsUpdating)
		{
			base.Layout(g);
			return;
		}
		ribbon.PrepareLayout();
		base.Layout(g);
		tabScrollArea.EnsureTabVisible(SelectedTab);
		int offset = 0;
		bool hasContextualGroup = false;
		Rectangle tabsBounds = ribbon.GetBounds(TabStrip.TabsElement);
		bool fromRight = IsTabHeaderHidden;
		if (!ribbon.HideTabHeaderRow)
		{
			for (int i = 1; i < tabHeaders.Children.Count; i++)
			{
				RibbonTabGroupPanel groupPanel = (RibbonTabGroupPanel)tabHeaders.Children[i];
				if (groupPanel.Visible)
				{
					Rectangle groupBounds = ribbon.GetBounds(groupPanel);
					if (!fromRight)
					{
						offset = tabsBounds.X - groupBounds.X;
					}
					else
					{
						offset = groupBounds.Right - tabsBounds.Right;
					}
					hasContextualGroup = true;
					break;
				}
			}
		}
		bool changed = false;
		int tabStripWidth = activeTab.Width;
		// Without a contextual group, the offset is 2, or a scaled 60 when an owner form exists,
		// minus the tab strip width. Example at 96 DPI with a form and a 500-wide strip: 60 - 500
		// = -440.
		if (!hasContextualGroup)
		{
			offset = 2;
			if (ribbon.OwnerForm != null)
			{
				offset = ribbonControl.LogicalToDeviceUnits(60);
			}
			offset -= tabStripWidth;
		}
		// qatExcess is how far the toolbar overruns its row. Below the tabs, the toolbar overflows
		// by exactly that amount. On top, a negative offset is first raised to 0 when there is an
		// excess, and then the excess is added. Example: toolbar 300 in a 250 row gives an excess
		// of 50. An offset of -440 becomes 0 and then 50. Freeing 60 then sets offset to -10 and
		// widens tabStripWidth by 10.
		if (isExpanded && !qatOverflow)
		{
			int qatExcess = qat.Width - qatRow.Width;
			if (qat.IsBelow)
			{
				changed = OverflowQatItems(qatExcess) > 0;
			}
			else
			{
				if (qatExcess > 0 && offset < 0)
				{
					offset = 0;
				}
				offset += qatExcess;
				int freed = OverflowQatItems(offset);
				if (freed > 0)
				{
					offset -= freed;
					tabStripWidth += freed - qatExcess;
					changed = true;
				}
			}
		}
		// A negative offset becomes the width of the leading spacer. remaining tracks the
		// scrollable width not yet used by the main tabs and the groups already processed.
		if (hasContextualGroup)
		{
			if (offset < 0)
			{
				activeTab.LeadingSpacer.Width = -offset;
				changed = true;
				offset = 0;
			}
			int headerRight = activeTab.LeadingSpacer.Width;
			int remaining = tabScrollArea.ScrollablePanel.Width - tabHeaders.MainTabPanel.Width;
			bool first = true;
			for (int i = 1; i < tabHeaders.Children.Count; i++)
			{
				RibbonTabGroupPanel groupPanel = (RibbonTabGroupPanel)tabHeaders.Children[i];
				if (!groupPanel.Visible)
				{
					continue;
				}
				C1.Win.Ribbon.XRibbonContextualTabGroup contextualGroup = groupPanel.ContextualGroup;
				int panelWidth = groupPanel.Width;
				int groupWidth = contextualGroup.Width;
				// Only the first group's header width absorbs the measured offset.
				if (first)
				{
					groupWidth += offset;
					first = false;
				}
				// If the tab panel is wider than the group header, the header grows to match.
				// Otherwise the panel grows by the shortfall, unless that would exceed the
				// remaining scroll width.
				offset = panelWidth - groupWidth;
				if (offset > 0)
				{
					contextualGroup.Width += offset;
					offset = 0;
					changed = true;
				}
				offset = -offset;
				if (panelWidth + offset > remaining)
				{
					offset = 0;
				}
				if (offset != 0)
				{
					panelWidth += offset;
					groupPanel.Width = panelWidth;
					changed = true;
					int visibleCount = 0;
					ElementList tabs = groupPanel.Children;
					for (int j = 0; j < tabs.Count; j++)
					{
						if (tabs[j].Visible)
						{
							visibleCount++;
						}
					}
					// The extra width is spread over the visible tabs by integer division, so
					// later tabs take the remainder. Example: 10 over three tabs gives 3, 3 and 4.
					// Each padding is a scaled 20 plus that share.
					int index = 0;
					while (visibleCount > 0)
					{
						C1.Win.Ribbon.XRibbonTab tab = (C1.Win.Ribbon.XRibbonTab)tabs[index];
						if (tab.Visible)
						{
							int extra = offset / visibleCount;
							offset -= extra;
							visibleCount--;
							tab.ApplyPadding(ribbonControl.LogicalToDeviceUnits(20) + extra);
						}
						index++;
					}
				}
				remaining -= panelWidth;
				int contextualWidth = contextualGroup.Width;
				// headerRight adds up the spacer and header widths. Once it passes the tab strip
				// width, the header shrinks by the overshoot, or to 0 when the overshoot is at
				// least its width.
				headerRight += contextualWidth;
				offset = headerRight - tabStripWidth;
				if (offset > 0)
				{
					if (offset < contextualWidth)
					{
						contextualGroup.Width = contextualWidth - offset;
					}
					else
					{
						contextualGroup.Width = 0;
					}
					headerRight = tabStripWidth;
					changed = true;
				}
			}
		}
		// Changed widths need another pass. If overflow just happened, the flag is cleared and
		// Layout recurses once. In that inner pass qatOverflow is already set, so no new overflow
		// starts. Otherwise the base layout reruns.
		if (changed)
		{
			if (relayoutPending)
			{
				relayoutPending = false;
				Layout(g);
				return;
			}
			base.Layout(g);
		}
	}

	/// <summary>
	/// Walks the toolbar items from the last one backwards. Every item is counted, but only visible
	/// widths are added, until the total reaches required. When the qat menu is hidden, the total
	/// starts at minus the scaled menu button width. Example: required 50, button 20 and items of
	/// 40 and 40 give -20 + 80 = 60, so count is 2. Nothing moves when required is 0 or less, or
	/// when the total stays at 0 or below. The total is returned either way.
	/// </summary>
	private int OverflowQatItems(int required)
	{
		int freed = qatMenu.Visible ? 0 : (-ribbonControl.LogicalToDeviceUnits(RibbonConst.QatMenuButtonSize.Width));
		if (required > 0)
		{
			int count = 0;
			ElementList items = qat.Children;
			for (int i = items.Count - 1; i >= 0; i--)
			{
				count++;
				Element item = items[i];
				if (item.Visible)
				{
					freed += item.Width;
					if (freed >= required)
					{
						break;
					}
				}
			}
			if (freed > 0)
			{
				MoveQatItemsToOverflow(count);
			}
		}
		return freed;
	}

	/// <summary>
	/// Left alignment docks to the left and every other value docks to the right. Nothing happens
	/// when the parent is not a DockPanel.
	/// </summary>
	internal void SetToolBarDock(Element element, ToolBarHorizontalAlignment alignment)
	{
		if (element.Parent is DockPanel dockPanel)
		{
			dockPanel.SetDock(element, (alignment == ToolBarHorizontalAlignment.Left) ? DockStyle.Left : DockStyle.Right);
		}
	}

	/// <summary>
	/// Builds the navigation order. The quick access toolbar comes first when placed on top, and
	/// near the end when placed below, and only while expanded. The overflow drop-down takes the
	/// menu's slot while overflowed, because the menu then sits inside it. Next come the tab strip,
	/// top toolbar, visible caption buttons, backstage, app menu, tab headers, config toolbar and
	/// form area children. The content panel of the current view follows unless the ribbon is
	/// minimized, and the bottom toolbar comes last.
	/// </summary>
	internal ArrayList GetNavigableElements()
	{
		ArrayList arrayList = new ArrayList();
		if (!qat.IsBelow && IsExpanded)
		{
			arrayList.Add(qat);
			if (HasQatOverflow)
			{
				arrayList.Add(qatDropDown);
			}
			else if (IsQatMenuVisible)
			{
				arrayList.Add(qatMenu);
			}
		}
		arrayList.Add(activeTab);
		if (topToolBar.IsVisible)
		{
			arrayList.Add(topToolBar);
		}
		if (captionButtons.Visible)
		{
			Element element = captionButtons.HelpButton;
			if (element.Visible)
			{
				arrayList.Add(element);
			}
			element = captionButtons.MinimizeButton;
			if (element.Visible)
			{
				arrayList.Add(element);
			}
			element = captionButtons.MaximizeButton;
			if (element.Visible)
			{
				arrayList.Add(element);
			}
			element = captionButtons.CloseButton;
			if (element.Visible)
			{
				arrayList.Add(element);
			}
		}
		if (backstageDropDown != null && backstageDropDown.IsVisible)
		{
			arrayList.Add(backstageDropDown);
		}
		if (applicationMenu.IsVisible)
		{
			arrayList.Add(applicationMenu);
		}
		if (tabHeaders.IsVisible)
		{
			arrayList.Add(tabHeaders);
		}
		if (configToolBar.IsVisible)
		{
			arrayList.Add(configToolBar);
		}
		if (formArea.IsVisible)
		{
			foreach (Element child in formArea.Children)
			{
				arrayList.Add(child);
			}
		}
		if (!isMinimized)
		{
			if (IsSimplifiedView)
			{
				arrayList.Add(simplifiedContentPanel);
			}
			else
			{
				arrayList.Add(contentPanel);
			}
		}
		if (qat.IsBelow && IsExpanded)
		{
			arrayList.Add(qat);
			if (HasQatOverflow)
			{
				arrayList.Add(qatDropDown);
			}
			else if (IsQatMenuVisible)
			{
				arrayList.Add(qatMenu);
			}
		}
		if (bottomToolBar.IsVisible)
		{
			arrayList.Add(bottomToolBar);
		}
		return arrayList;
	}

	/// <summary>
	/// Uses the same flat numbering as ActiveTabIndex and returns null past the last tab.
	/// </summary>
	internal C1.Win.Ribbon.XRibbonTab GetTabAt(int index)
	{
		ElementList children = tabHeaders.MainTabPanel.Children;
		if (children.Count > index)
		{
			return (C1.Win.Ribbon.XRibbonTab)children[index];
		}
		int num = children.Count;
		for (int i = 1; i < tabHeaders.Children.Count; i++)
		{
			children = ((RibbonTabGroupPanel)tabHeaders.Children[i]).Children;
			if (num + children.Count > index)
			{
				return (C1.Win.Ribbon.XRibbonTab)children[index - num];
			}
			num += children.Count;
		}
		return null;
	}

	/// <summary>
	/// Selecting the current tab does nothing. A new tab is selected by performing its click,
	/// unless the ribbon is minimized and the host keeps it minimized. A null tab unchecks the
	/// previous one and closes its overflow drop-down. The owner then shrinks by the content
	/// height, which is read before unchecking and skipped while minimized or initializing.
	/// </summary>
	internal void SelectTab(C1.Win.Ribbon.XRibbonTab tab, C1.Win.Ribbon.XRibbonTab previous)
	{
		if (tab == previous)
		{
			return;
		}
		if (tab != null)
		{
			if (IsHidden && ((IRibbonWindowHost)ribbon).KeepMinimized)
			{
				return;
			}
			tab.PerformClick();
			return;
		}
		if (previous != null)
		{
			int num = (isMinimized || ribbon.Initializing) ? 0 : GetContentHeight();
			previous.Checked = false;
			if (previous.OverflowDropDown != null)
			{
				previous.OverflowDropDown.IsDroppedDown = false;
			}
			if (num != 0)
			{
				ribbon.Height -= num;
			}
		}
	}

	/// <summary>
	/// While minimized, no tab may stay checked. Otherwise the first tab is selected when none is
	/// checked.
	/// </summary>
	internal void EnsureTabSelection()
	{
		if (isMinimized)
		{
			UncheckTab(SelectedTab);
		}
		else if (ActiveTabIndex < 0)
		{
			ribbon.SelectFirstTab();
		}
	}

	internal void UncheckTab(C1.Win.Ribbon.XRibbonTab tab)
	{
		if (tab != null && tab.Checked)
		{
			tab.Checked = false;
			ribbon.Invalidate();
		}
	}

	internal void UpdateArrowVisibility()
	{
		tabArrowPanel.Visible = Ribbon.AllowMinimize || Ribbon.AllowSimplifiedView;
	}

	/// <summary>
	/// Does nothing while the owner is hidden. Restoring clears the flag and shows the panel for
	/// the current view. Minimizing first moves focus away from a focused TextBox tagged with an
	/// Element, if the earlier focus cannot be restored. Focus goes to the ribbon when it is
	/// selectable, otherwise to the next control of the form or parent. Both content panels are
	/// then hidden and the owner shrinks by the content height.
	/// </summary>
	internal void ToggleMinimized()
	{
		if (!ribbon.Visible)
		{
			return;
		}
		if (isMinimized)
		{
			isMinimized = false;
			UpdateContentPanels();
		}
		else
		{
			nint focus = Win32.GetFocus();
			if (focus != IntPtr.Zero)
			{
				TextBox textBox = Control.FromHandle(focus) as TextBox;
				if (textBox != null && textBox.Tag is Element && !UiHelpers.RestorePreviousFocus(ribbon))
				{
					if (ribbon.Selectable)
					{
						ribbon.Focus();
					}
					else
					{
						Control control = ribbon.FindForm() ?? ribbon.Parent;
						control?.SelectNextControl(null, true, true, true, true);
					}
				}
			}
			isMinimized = true;
			contentPanel.Visible = false;
			simplifiedContentPanel.Visible = false;
			ribbon.Height -= GetContentHeight();
		}
		// In design mode the selected tab only refreshes its state, instead of the selection being
		// enforced.
		if (!IsDesignMode)
		{
			EnsureTabSelection();
		}
		else
		{
			SelectedTab?.UpdateRibbonState();
		}
		ribbon.UpdateState(qat.IsBelow || bottomToolBar.HasItems, true);
		ribbon.OnMinimizedChanged();
	}

	/// <summary>
	/// A minimized ribbon is restored first. Switching to simplified view also shrinks the owner by
	/// the simplified content height. Both paths rebuild the pages for the new mode and refresh the
	/// toolbar items.
	/// </summary>
	internal void OnViewModeChanged()
	{
		if (isMinimized)
		{
			ToggleMinimized();
		}
		if (IsSimplifiedView)
		{
			UpdateContentPanels();
			ribbon.Height -= GetContentHeight();
		}
		else
		{
			UpdateContentPanels();
		}
		RebuildPages();
		qat?.RefreshItems();
	}

	/// <summary>
	/// Clears the inactive pages panel, including its arrow panel, then syncs the active one. The
	/// arrow panel is appended last, where RibbonTabPagesPanel.Layout expects it.
	/// </summary>
	internal void RebuildPages()
	{
		if (IsSimplifiedView)
		{
			tabPagesPanel.Children.Clear();
			RebuildSimplifiedPages();
			simplifiedPagesPanel.Children.Add(tabArrowPanel);
		}
		else
		{
			simplifiedPagesPanel.Children.Clear();
			RebuildFullPages();
			tabPagesPanel.Children.Add(tabArrowPanel);
		}
	}

	/// <summary>
	/// Marks every tab's content host as full view and adds any host not already present, main tabs
	/// first and then groups. It then drops pages with no owning tab. Finally only the selected
	/// tab's page is activated, or all pages are hidden when nothing is selected.
	/// </summary>
	private void RebuildFullPages()
	{
		ElementList children = tabPagesPanel.Children;
		ElementList children2 = tabHeaders.MainTabPanel.Children;
		foreach (C1.Win.Ribbon.XRibbonTab item in (IEnumerable)children2)
		{
			item.ContentHost.IsFullView = true;
			if (!children.Contains(item.ContentHost))
			{
				tabPagesPanel.Children.Add(item.ContentHost);
			}
		}
		for (int i = 1; i < tabHeaders.Children.Count; i++)
		{
			children2 = ((RibbonTabGroupPanel)tabHeaders.Children[i]).Children;
			foreach (C1.Win.Ribbon.XRibbonTab item2 in (IEnumerable)children2)
			{
				item2.ContentHost.IsFullView = true;
				if (!children.Contains(item2.ContentHost))
				{
					tabPagesPanel.Children.Add(item2.ContentHost);
				}
			}
		}
		// At this point children2 holds the tab list that was iterated last.
		if (children.Count > children2.Count)
		{
			// The loop runs backwards, so RemoveAt never shifts the indices still to be visited.
			for (int num = children.Count - 1; num >= 0; num--)
			{
				Element element = children[num];
				bool flag = false;
				children2 = tabHeaders.MainTabPanel.Children;
				foreach (object current in (IEnumerable)children2)
				{
					if (((C1.Win.Ribbon.XRibbonTab)current).ContentHost == element)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					for (int j = 1; j < tabHeaders.Children.Count; j++)
					{
						children2 = ((RibbonTabGroupPanel)tabHeaders.Children[j]).Children;
						foreach (object current2 in (IEnumerable)children2)
						{
							if (((C1.Win.Ribbon.XRibbonTab)current2).ContentHost == element)
							{
								flag = true;
								break;
							}
						}
						if (flag)
						{
							break;
						}
					}
				}
				if (!flag)
				{
					children.RemoveAt(num);
				}
			}
		}
		// Pages that implement IsBackstageOpen get SetActive(true) only for the selected tab's
		// content host.
		C1.Win.Ribbon.XRibbonTab selected = SelectedTab;
		if (selected != null)
		{
			foreach (Element item3 in (IEnumerable)children)
			{
				(item3 as IsBackstageOpen)?.SetActive(item3 == selected.ContentHost);
			}
		}
		else
		{
			foreach (object item4 in (IEnumerable)children)
			{
				((Element)item4).Visible = false;
			}
		}
	}

	/// <summary>
	/// Mirrors RebuildFullPages using each host's SimplifiedPanel. Visibility is set directly, so
	/// only the selected tab's simplified panel shows.
	/// </summary>
	internal void RebuildSimplifiedPages()
	{
		ElementList children = simplifiedPagesPanel.Children;
		ElementList children2 = tabHeaders.MainTabPanel.Children;
		foreach (C1.Win.Ribbon.XRibbonTab item in (IEnumerable)children2)
		{
			item.ContentHost.IsFullView = false;
			if (!children.Contains(item.ContentHost.SimplifiedPanel))
			{
				simplifiedPagesPanel.Children.Add(item.ContentHost.SimplifiedPanel);
			}
		}
		for (int i = 1; i < tabHeaders.Children.Count; i++)
		{
			children2 = ((RibbonTabGroupPanel)tabHeaders.Children[i]).Children;
			foreach (C1.Win.Ribbon.XRibbonTab item2 in (IEnumerable)children2)
			{
				item2.ContentHost.IsFullView = false;
				if (!children.Contains(item2.ContentHost.SimplifiedPanel))
				{
					simplifiedPagesPanel.Children.Add(item2.ContentHost.SimplifiedPanel);
				}
			}
		}
		if (children.Count > children2.Count)
		{
			for (int num = children.Count - 1; num >= 0; num--)
			{
				Element element = children[num];
				bool flag = false;
				children2 = tabHeaders.MainTabPanel.Children;
				foreach (object current in (IEnumerable)children2)
				{
					if (((C1.Win.Ribbon.XRibbonTab)current).ContentHost.SimplifiedPanel == element)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					for (int j = 1; j < tabHeaders.Children.Count; j++)
					{
						children2 = ((RibbonTabGroupPanel)tabHeaders.Children[j]).Children;
						foreach (object current2 in (IEnumerable)children2)
						{
							if (((C1.Win.Ribbon.XRibbonTab)current2).ContentHost.SimplifiedPanel == element)
							{
								flag = true;
								break;
							}
						}
						if (flag)
						{
							break;
						}
					}
				}
				if (!flag)
				{
					children.RemoveAt(num);
				}
			}
		}
		C1.Win.Ribbon.XRibbonTab selected = SelectedTab;
		if (selected != null)
		{
			foreach (Element item3 in (IEnumerable)children)
			{
				item3.Visible = item3 == selected.ContentHost.SimplifiedPanel;
			}
		}
		else
		{
			foreach (object item4 in (IEnumerable)children)
			{
				((Element)item4).Visible = false;
			}
		}
	}

	internal void Relayout()
	{
		ribbon.UpdateState(true, true);
	}

	/// <summary>
	/// With keepBottom, nothing is moved, and the refresh below runs only when expanded. Without
	/// full, the toolbar moves to the side that IsBelow names, and only while expanded. With full,
	/// it is attached to its side when expanded and detached from that side when collapsed. Every
	/// path that does not return clears the icon, refreshes the owner and raises the layout-changed
	/// event.
	/// </summary>
	internal void UpdateQatPlacement(bool full, bool keepBottom)
	{
		if (keepBottom)
		{
			if (!IsExpanded)
			{
				return;
			}
		}
		else if (!full)
		{
			if (!IsExpanded)
			{
				return;
			}
			if (qat.IsBelow)
			{
				DetachTopQat();
				AttachBottomQat();
			}
			else
			{
				DetachBottomQat();
				AttachTopQat();
			}
		}
		else if (IsExpanded)
		{
			if (qat.IsBelow)
			{
				AttachBottomQat();
			}
			else
			{
				AttachTopQat();
			}
		}
		else if (qat.IsBelow)
		{
			DetachBottomQat();
		}
		else
		{
			DetachTopQat();
		}
		iconPanel.Icon = null;
		ribbon.UpdateState(true, true);
		ribbon.OnQatLayoutChanged();
	}

	/// <summary>
	/// Swaps the menu button for the overflow drop-down in the current placement. The last count
	/// toolbar items move, in their order, into the drop-down content. Example: five items with
	/// count 2 move items 3 and 4. Removal runs backwards so the indices stay valid. A relayout is
	/// flagged.
	/// </summary>
	internal void MoveQatItemsToOverflow(int count)
	{
		qatOverflow = true;
		if (qat.IsBelow)
		{
			UseBottomOverflowMenu();
		}
		else
		{
			UseTopOverflowMenu();
		}
		ShevronDropDownPane pane = (ShevronDropDownPane)qatDropDown.DropDownPane;
		ElementList children = qat.Children;
		int total = children.Count;
		ArrayList arrayList = new ArrayList(count);
		int num = total - count;
		for (int i = num; i < total; i++)
		{
			arrayList.Add(children[i]);
		}
		for (int num2 = total - 1; num2 >= num; num2--)
		{
			children.RemoveAt(num2);
		}
		pane.ContentItems.AddRange(arrayList);
		qatDropDown.ApplyStyle2(RibbonStyleSet);
		relayoutPending = true;
	}

	/// <summary>
	/// Picks the restore path from the current IsBelow. It must therefore run while the placement
	/// still matches the one used when the items overflowed. Otherwise the wrong area is rebuilt.
	/// </summary>
	internal void RestoreQatOverflow()
	{
		if (qatOverflow)
		{
			qatOverflow = false;
			qatDropDown.IsDroppedDown = false;
			if (qat.IsBelow)
			{
				RestoreBottomOverflow();
			}
			else
			{
				RestoreTopOverflow();
			}
		}
	}

	/// <summary>
	/// The menu row and right spacer dock to the right, the left spacer docks to the left, and the
	/// toolbar row fills the rest.
	/// </summary>
	internal void AttachTopQat()
	{
		qatMenuRow.Children.Add(qatMenu);
		topQatArea.AddChild(qatMenuRow, DockStyle.Right);
		topQatArea.AddChild(leftQatSpacer, DockStyle.Left);
		topQatArea.AddChild(rightQatSpacer, DockStyle.Right);
		topQatArea.AddChild(qatRow, DockStyle.Fill);
		topQatArea.Visible = true;
	}

	internal void DetachTopQat()
	{
		topQatArea.Children.Clear();
		qatMenuRow.Children.Clear();
		topQatArea.Visible = false;
	}

	/// <summary>
	/// The overflow drop-down takes the menu's place in the title-bar row, and the menu moves into
	/// the drop-down's right pane.
	/// </summary>
	internal void UseTopOverflowMenu()
	{
		qatMenuRow.Children.Clear();
		qatMenuRow.Children.Add(qatDropDown);
		ShevronDropDownPane pane = (ShevronDropDownPane)qatDropDown.DropDownPane;
		pane.RightPane.Children.Clear();
		pane.RightPane.Children.Add(qatMenu);
	}

	/// <summary>
	/// The overflowed items are copied out before the pane is cleared. They are then appended after
	/// the remaining toolbar items, which restores the order they had before.
	/// </summary>
	internal void RestoreTopOverflow()
	{
		qatMenuRow.Children.Clear();
		ShevronDropDownPane pane = (ShevronDropDownPane)qatDropDown.DropDownPane;
		pane.RightPane.Children.Clear();
		qatMenuRow.Children.Add(qatMenu);
		ElementList children = pane.ContentItems;
		ArrayList arrayList = new ArrayList(children.Count);
		for (int i = 0; i < children.Count; i++)
		{
			arrayList.Add(children[i]);
		}
		children.Clear();
		qat.Children.AddRange(arrayList);
	}

	/// <summary>
	/// Applies only with the toolbar on top, where the bottom bar depends only on the bottom
	/// toolbar having items. The owner is refreshed only when the visibility flips.
	/// </summary>
	internal void UpdateBottomBarVisibility()
	{
		if (!qat.IsBelow)
		{
			bool visible = bottomBarPanel.Visible;
			bottomBarPanel.Visible = bottomToolBar.HasItems;
			if (visible != bottomBarPanel.Visible)
			{
				ribbon.UpdateState(true, true);
			}
		}
	}

	/// <summary>
	/// The bottom bar always shows while it hosts the toolbar.
	/// </summary>
	internal void AttachBottomQat()
	{
		bottomQatArea.AddChild(qatMenu, DockStyle.Right);
		bottomQatArea.AddChild(qatRow, DockStyle.Fill);
		bottomBarPanel.Visible = true;
	}

	/// <summary>
	/// After the toolbar leaves, the bar stays visible only if the bottom toolbar has items.
	/// </summary>
	internal void DetachBottomQat()
	{
		bottomQatArea.Children.Clear();
		bottomBarPanel.Visible = bottomToolBar.HasItems;
	}

	internal void UseBottomOverflowMenu()
	{
		bottomQatArea.Children.Clear();
		bottomQatArea.AddChild(qatDropDown, DockStyle.Right);
		bottomQatArea.AddChild(qatRow, DockStyle.Fill);
		ShevronDropDownPane pane = (ShevronDropDownPane)qatDropDown.DropDownPane;
		pane.RightPane.Children.Clear();
		pane.RightPane.Children.Add(qatMenu);
	}

	/// <summary>
	/// Same restore as the top placement, rebuilding the menu and toolbar row in the bottom area.
	/// </summary>
	internal void RestoreBottomOverflow()
	{
		bottomQatArea.Children.Clear();
		ShevronDropDownPane pane = (ShevronDropDownPane)qatDropDown.DropDownPane;
		pane.RightPane.Children.Clear();
		bottomQatArea.AddChild(qatMenu, DockStyle.Right);
		bottomQatArea.AddChild(qatRow, DockStyle.Fill);
		ElementList children = pane.ContentItems;
		ArrayList arrayList = new ArrayList(children.Count);
		for (int i = 0; i < children.Count; i++)
		{
			arrayList.Add(children[i]);
		}
		children.Clear();
		qat.Children.AddRange(arrayList);
	}

	internal bool IsAppMenuInTitleBar => appMenuInTitleBar;

	/// <summary>
	/// Empties and hides the icon panel. With full, the application menu and any backstage
	/// drop-down go into the title bar. Otherwise they go to the left of the tab area. Content
	/// visibility and the form icon are then updated.
	/// </summary>
	internal void RelocateApplicationMenu(bool full)
	{
		iconPanel.Children.Clear();
		iconPanel.Visible = false;
		appMenuInTitleBar = false;
		if (full)
		{
			appMenuArea.Children.Clear();
			appMenuArea.Visible = false;
			titleAppMenuArea.Children.Clear();
			titleAppMenuArea.Children.Add(applicationMenu);
			if (backstageDropDown != null)
			{
				titleAppMenuArea.Children.Add(backstageDropDown);
			}
			titleAppMenuArea.Visible = true;
			appMenuInTitleBar = true;
		}
		else
		{
			titleAppMenuArea.Children.Clear();
			titleAppMenuArea.Visible = false;
			appMenuArea.Children.Clear();
			appMenuArea.Children.Add(applicationMenu);
			if (backstageDropDown != null)
			{
				appMenuArea.Children.Add(backstageDropDown);
			}
			appMenuArea.Visible = true;
		}
		applicationMenu.UpdateContentVisibility();
		backstageDropDown?.UpdateContentVisibility();
		UpdateFormIconVisibility();
	}

	/// <summary>
	/// The form icon shows only when the menu is not in the title bar, an image is set, and the
	/// caller does not pass false.
	/// </summary>
	internal void UpdateFormIconVisibility(bool visible = true)
	{
		formIconArea.Visible = !appMenuInTitleBar && formIcon.Image != null && visible;
	}

	internal void RefreshStyles()
	{
		ApplyStyles(RibbonStyleSet);
	}

	/// <summary>
	/// Applies only to a visible toolbar on top. The right spacer takes the scaled indent. The left
	/// spacer takes half the indent when the menu is in the title bar, the full indent when the
	/// form icon shows, and otherwise stays unchanged. Example: an indent of 8 at 150% scaling
	/// gives 12 on the right and 6 on the left.
	/// </summary>
	internal void UpdateQatSpacers()
	{
		if (!qat.Visible || qat.IsBelow)
		{
			return;
		}
		int num = ribbonControl.LogicalToDeviceUnits(RibbonStyleSet.RibbonStyle.ConstSet[StyleConst.QatIndent]);
		if (IsAppMenuInTitleBar)
		{
			leftQatSpacer.Width = num / 2;
		}
		else if (FormIconArea.Visible)
		{
			leftQatSpacer.Width = num;
		}
		rightQatSpacer.Width = num;
	}

	/// <summary>
	/// Handles only the header style. The active background is used only when the owner form is an
	/// active MellaRaForm, so a missing form gets the inactive one. It adds a scaled one-pixel
	/// bottom border and an optional watermark. Every other name returns false without calling the
	/// base class.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle style, Element element)
	{
		RibbonStyle ribbonStyle = ((XStyleSet)style.Owner).RibbonStyle;
		if (style.Name == "RibbonHeaderArea")
		{
			if (ribbon.OwnerForm is C1.Win.Ribbon.MellaRaForm { IsFormActive: true })
			{
				style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.FormBackground2);
			}
			else
			{
				style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.FormInactiveBackground2);
			}
			style.Border = ribbonControl.LogicalToDeviceUnits(0, 0, 0, 1);
			style.BorderBrush = ribbonStyle.ColorSet.GetBrush(StyleColor.TabBorder);
			if (ribbon.HeaderWatermark != null)
			{
				style.BackImage = ribbon.GetHeaderWatermark(ribbonStyle.ConstSet[StyleConst.WatermarkOpacity]);
			}
			return true;
		}
		return false;
	}

	internal void ApplyStyles(C1.Win.Ribbon.XStyleSet styles)
	{
		RibbonStyle rs = ribbon.RibbonStyle;
		base.Style = styles[XRibbonStyles.Ribbon];
		int num = ScaleToDeviceDPI(rs.ConstSet[StyleConst.ContentAreaMarginsLeftRight]);
		int num2 = ScaleToDeviceDPI(rs.ConstSet[StyleConst.ContentAreaMarginsTopBottom]);
		int num3 = rs.ConstSet[StyleConst.ContentAreaCorners];
		bool hasBorder = rs.FlagSet[StyleFlag.ContentAreaBorder];
		topQatArea.Height = ribbon.LogicalToDeviceUnits(rs.ConstSet[StyleConst.FormTitleHeight]);
		topQatArea.Style = styles[XQatStyles.TopQatArea];
		qatRow.Style = styles[XQatStyles.QatRowPanel];
		qatMenuRow.Style = styles[XQatStyles.QatDropDownRowPanel];
		headerPanel.Style = styles[XRibbonStyles.RibbonHeaderArea];
		tabScrollArea.Style = styles[XRibbonStyles.TabScrollableArea];
		// The tab area gets a clone, so its padding does not change the style shared with the
		// scroll area.
		tabArea.Style = styles[XRibbonStyles.TabScrollableArea].Clone();
		tabArea.Style.Padding = new Thickness(num, 0);
		captionButtons.Visible = IsTitleBarVisible;
		topToolBarRow.Style = styles[XQatStyles.TopQatArea];
		contentPanel.Style = styles[XRibbonStyles.TabContentBackgroundArea];
		simplifiedContentPanel.Style = styles[XRibbonStyles.TabContentBackgroundArea];
		tabPagesPanel.Style = styles[XRibbonStyles.TabPagesArea];
		simplifiedPagesPanel.Style = styles[XRibbonStyles.TabPagesArea];
		bottomBarPanel.Style = styles[XRibbonStyles.RibbonBottomArea].Clone();
		// The bottom bar shows when a visible toolbar sits below or the bottom toolbar has items.
		// With both content panels hidden, the pages panel and the bar each get full corners and
		// margins. Otherwise the two join: the pages panel keeps its top corners and has no bottom
		// margin, while the bar keeps its bottom corners and has no top border.
		if ((qat.Visible && qat.IsBelow) || bottomToolBar.HasItems)
		{
			bottomBarPanel.Visible = true;
			if (!contentPanel.Visible && !simplifiedContentPanel.Visible)
			{
				tabPagesPanel.Style.Corners = (Corners)num3;
				tabPagesPanel.Style.Margins = new Thickness(num, num2);
				bottomBarPanel.Style.Corners = (Corners)num3;
				bottomBarPanel.Style.Margins = new Thickness(num, num2);
				bottomBarPanel.Border = (Thickness)(hasBorder ? ScaleToDeviceDPI(1) : 0);
			}
			else
			{
				tabPagesPanel.Style.Corners = new Corners(num3, num3, 0, 0);
				tabPagesPanel.Style.Margins = new Thickness(num, num2, num, 0);
				bottomBarPanel.Style.Corners = new Corners(0, 0, num3, num3);
				bottomBarPanel.Style.Margins = new Thickness(num, 0, num, num2);
				bottomBarPanel.Border = ((!hasBorder) ? ((Thickness)0) : ScaleToDeviceDPI(new Thickness(1, 0, 1, 1)));
			}
			bottomBarPanel.Style.Padding = new Thickness(num2);
		}
		else
		{
			bottomBarPanel.Visible = false;
			tabPagesPanel.Style.Corners = (Corners)num3;
			tabPagesPanel.Style.Margins = new Thickness(num, num2);
		}
		int height = styles[XRibbonStyles.TabPagesArea].Margins.Height;
		// Each pages panel height is the scaled content-area height plus the vertical margins, or
		// 0 when the content area is not shown.
		tabPagesPanel.Height = (ribbon.ShowContentArea ? (ribbon.LogicalToDeviceUnits(rs.ConstSet[StyleConst.ContentAreaHeight]) + height) : 0);
		simplifiedPagesPanel.Height = (ribbon.ShowContentArea ? (ribbon.LogicalToDeviceUnits(rs.ConstSet[StyleConst.SimplifiedContentAreaHeight]) + height) : 0);
		iconPanel.Icon = null;
		appMenuArea.Style = styles[XAppMenuStyles.AppMenuArea];
		titleAppMenuArea.Style = appMenuArea.Style;
		formIcon.Style = styles[XFormAreaStyles.FormIcon];
		// Example: a title height of 30 and an icon offset of 5 give a 20 by 20 icon before
		// scaling.
		int val = ribbon.LogicalToDeviceUnits(rs.ConstSet[StyleConst.FormTitleHeight] - rs.ConstSet[StyleConst.FormIconOffsetY] * 2);
		formIcon.Size = new Size(val, val);
		formIconArea.Style = styles[XFormAreaStyles.FormIconArea];
		tabArrowPanel.ApplyStyle(styles);
		if (configToolBar.Visible)
		{
			configToolBar.ApplyStyle2(styles);
		}
		if (topToolBar.Visible)
		{
			topToolBar.ApplyStyle2(styles);
		}
		if (bottomToolBar.Visible)
		{
			bottomToolBar.ApplyStyle2(styles);
		}
		if (backstageDropDown != null && backstageDropDown.Visible)
		{
			backstageDropDown.ApplyStyle2(styles);
		}
		if (applicationMenu.Visible)
		{
			applicationMenu.ApplyStyle2(styles);
		}
		if (activeTab.Visible)
		{
			activeTab.ApplyStyle2(styles);
		}
		if (captionButtons.Visible)
		{
			captionButtons.ApplyStyle2(styles);
		}
		if (formArea.Visible)
		{
			formArea.ApplyStyle2(styles);
		}
		tabHeaders.ApplyStyle(styles);
		tabScrollArea.ApplyStyle(styles);
		if (qat.Visible)
		{
			qat.ApplyStyle2(styles);
		}
		// Only the element currently shown beside the toolbar is restyled: the overflow drop-down
		// while overflowed, otherwise the menu.
		if (IsExpanded)
		{
			if (HasQatOverflow)
			{
				qatDropDown.ApplyStyle2(styles);
			}
			else
			{
				qatMenu.ApplyStyle2(styles);
			}
		}
	}

	/// <summary>
	/// Returns the height of the panel for the current view, whether or not that panel is visible.
	/// </summary>
	private int GetContentHeight()
	{
		if (!IsSimplifiedView)
		{
			return contentPanel.Height;
		}
		return simplifiedContentPanel.Height;
	}

	/// <summary>
	/// Exactly one of the two content panels ends up visible.
	/// </summary>
	internal void UpdateContentPanels()
	{
		contentPanel.Visible = !IsSimplifiedView;
		simplifiedContentPanel.Visible = IsSimplifiedView;
	}

	/// <summary>
	/// Flips between full and simplified view when simplified view is allowed. Otherwise it toggles
	/// the minimized state.
	/// </summary>
	internal void ToggleViewMode()
	{
		if (ribbon.AllowSimplifiedView)
		{
			if (IsSimplifiedView)
			{
				ribbon.ViewMode = C1.Win.Ribbon.ViewMode.Full;
			}
			else
			{
				ribbon.ViewMode = C1.Win.Ribbon.ViewMode.Simplified;
			}
		}
		else
		{
			ToggleMinimized();
		}
	}
}
