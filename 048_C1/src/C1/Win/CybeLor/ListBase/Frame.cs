/*
 * An abstract WinForms control base for a bound list that holds the built-in style tree, the
 * column collection and the split views, which a SplitLayoutManager drives, and binds them to a
 * data source through the control's BindingContext and a CurrencyManager. The constructor creates
 * the styles before the layout, and BeginInit/EndInit hold back binding and relayout until
 * initialization ends. SetDataSource resolves the currency manager and reloads the property
 * descriptors of every hierarchy level, and then RebuildColumns and GetSchema create one column
 * for each property that is not a list. Mouse, paint and key-up input goes on to Layout, but
 * dragging the boundaries between splits is drawn and applied here, and a timer shows cell tips
 * once the pointer rests. Cell values are read and written through a path of row indexes that
 * follows list-valued properties or DataRelations down to a column's level, while
 * BeginUpdate/EndUpdate gate every Invalidate and relayout through one counter.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using C1.Win.CybeLor.Localization;
using C1.Win.CybeLor.Design;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;
using C1.Win.CybeLor.Util;
#endregion

namespace C1.Win.CybeLor.ListBase
{
	/// <summary>
	/// List base class.
	/// </summary>
	public abstract class Frame : System.Windows.Forms.Control, ISupportInitialize
	{
		/// <summary>
		/// Win32 values: WndProc intercepts the wheel message, and CreateParams ORs the style and
		/// extended-style bits into the window it creates.
		/// </summary>
		private const int WM_MOUSEWHEEL = 0x020A;
		private const int WS_BORDER = 0x00800000;
		private const int WS_EX_CLIENTEDGE = 0x00000200;
		private const int WS_EX_RIGHT = 0x00001000;
		private const int WS_EX_RTLREADING = 0x00002000;

		/// <summary>
		/// Set at the end of the first Dispose(true), so event unhooking and view disposal run only
		/// once even if Dispose is called again.
		/// </summary>
		internal bool DisposeRequested;
		internal bool IsPreviewing;
		internal int CaptionRowHeight;
		internal int RowHeight;
		internal bool IsInitialized;
		/// <summary>
		/// While true, saveImages returns at once and leaves ImageItems as it is.
		/// </summary>
		protected internal bool m_serializing;
		internal bool RightButtonPressed;
		internal bool IsReadOnlyMode;
		internal bool IsDataSourceHidden;
		internal bool IsPropBagLocked;
		internal bool IsAutoSizing;
		internal bool IsAutoWidth;
		internal bool IsSelectionStored;
		internal bool IsCellEditing;
		internal Style NormalStyle;
		internal Style CaptionStyle;
		internal Style RecordSelectorStyle;
		internal Style FooterStyle;
		internal Style HeadingStyle;
		internal Style InactiveStyle;
		internal Style SelectedStyle;
		internal Style HighlightRowStyle;
		internal Style EvenRowStyle;
		internal Style OddRowStyle;
		internal Style GroupStyle;
		internal GridStyleCollection GridStyles;
		/// <summary>
		/// This field hides the inherited Control.Layout event. Mouse, key-up, paint and split
		/// operations all go through this manager, and it is built in the constructor from
		/// GetActiveView().
		/// </summary>
		internal new SplitLayoutManager Layout;
		internal bool AllowHorizontalSplitting;
		internal bool AllowVerticalSplitting;
		/// <summary>
		/// Holds the split views. It is read both by a flat index and by a [row, column] index, and
		/// the splitter code relies on the second form.
		/// </summary>
		internal SplitCollection Splits;
		internal SplitCollection SavedSplits;
		/// <summary>
		/// True while PushCursor or PopCursor set Cursor themselves, so that OnCursorChanged does
		/// not treat the change as one made from outside.
		/// </summary>
		private bool isSettingCursor;
		/// <summary>
		/// Which splitter drag is running. While it is not None, mouse moves only redraw the drag
		/// line, and mouse up applies the drag.
		/// </summary>
		internal DragMode Drag;
		/// <summary>
		/// Position of the last reversible drag line that was drawn. Drawing the same line again
		/// erases it, so this must match what is on screen.
		/// </summary>
		private Point dragPoint;
		/// <summary>
		/// The cursor clip in force before a drag began. The drag restores it when it ends.
		/// </summary>
		private Rectangle savedCursorClip;
		/// <summary>
		/// True when the drag started in the area that creates a new split (LastRowBounds or
		/// LastColumnBounds) rather than on the gap between two splits.
		/// </summary>
		private bool isFirstSplitDrag;
		/// <summary>
		/// Index of the split row or column to the left of, or above, the splitter under the mouse.
		/// The IsOn...Splitter hit tests set it.
		/// </summary>
		private int splitterIndex;
		internal C1DataColumnCollection SavedColumns;
		internal C1DataColumnCollection Columns;
		internal object DataSourceObject;
		internal CurrencyManagerWrapper ListBinding;
		internal IBindingList BindingList;
		internal System.Windows.Forms.BindingMemberInfo DataMemberInfo;
		internal StringPair CachedLayout;
		internal int SavedSplitCount;
		/// <summary>
		/// None means the columns follow the data source schema and are regenerated. Modified keeps
		/// the existing columns, and only their descriptors and relation flags are reattached.
		/// </summary>
		internal LayoutEnum LayoutState;
		internal bool IsLayoutLoaded;
		internal bool IsGridLoaded;
		internal C1.Data.IC1DataSource DataSourceAdapter;
		/// <summary>
		/// Collection of columns selected by user.
		/// </summary>
		internal SelectedColumnCollection SelectedColumns;
		internal SelectedRowCollection SelectedRows;
		internal SelectionRangeTracker Navigator;
		internal bool IsCellEditable;
		/// <summary>
		/// When IsUnbound is false, CurrentRowIndex returns this value instead of the binding
		/// position, and TrySetCurrentRow moves it through UnboundGetRelativeBookmak.
		/// </summary>
		internal int CurrentRowBookmark;
		internal bool AllowDelete;
		internal bool AllowAddNew;
		internal bool IsNewRowPending;
		internal bool AllowRemove;
		internal bool AllowEdit;
		internal bool AllowNew;
		internal bool IsEditEnabled;
		internal ToolTipWindow CellTip;
		internal CellTipEnum CellTipMode;
		internal View CellTipView;
		internal int ScrollRowCount;
		internal ExposeCellModeEnum ExposeCellMode;
		internal bool IsExposeCellEnabled;
		internal TabActionEnum TabAction;
		internal bool IsTabAdvancing;
		internal bool IsFilterEnabled;
		internal Blob PropBlob;
		internal bool IsInitializingBindings;
		internal bool HasLayoutChanges;
		internal bool IsScrollWheelSuppressed;
		internal bool HasColumnsCache;
		/// <summary>
		/// Set around ClearSort in RebuildFromSource, so that notifications raised by RemoveSort do
		/// not run OnListChanged again.
		/// </summary>
		internal bool IgnoreListChanges;
		internal VisualStyleHelper Theme;
		internal PlainScreenImageOverlay Measurer;
		private bool showHeaderCheckBox;
		/// <summary>
		/// Nesting depth of BeginUpdate calls. Any value above zero suppresses Invalidate,
		/// caption-area updates and layout refreshes.
		/// </summary>
		private int updateCount;
		private VisualStyleTracker visualStyleTracker;
		private GridRenderer renderer;
		/// <summary>
		/// True only while a FetchCellStyle or FetchRowStyle hook runs.
		/// </summary>
		private bool fetchingStyle;

		/// <summary>
		/// Abstract, and the base constructor calls it before a derived constructor body runs, so
		/// an override must not depend on fields that the derived constructor sets.
		/// </summary>
		internal abstract View GetActiveView();
		internal abstract View GetActiveView(View view);
		internal virtual void ApplyPendingSelection() { }
		public abstract void SuspendBinding();
		public abstract void ResumeBinding();

		/// <summary>
		/// CreateParams reads this when the window handle is created, which is why the BorderStyle
		/// setter recreates the handle.
		/// </summary>
		System.Windows.Forms.BorderStyle borderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		internal string CaptionText = string.Empty;
		/// <summary>
		/// A value of -1 means the caption height follows the caption font (font height + 4). A
		/// value of 0 or more is a fixed height that is serialized.
		/// </summary>
		int captionHeight = -1;
		/// <summary>
		/// The client rectangle minus the caption strip, which is the area the splits share.
		/// UpdateCaptionArea recomputes it.
		/// </summary>
		internal Rectangle ClientArea = Rectangle.Empty;
		/// <summary>
		/// The area last handed to Layout.ResizeLayout, so that splits can be scaled from the old
		/// size to the new one. It is empty until the first sizing.
		/// </summary>
		internal Rectangle PreviousClientArea = Rectangle.Empty;
		internal Rectangle AuxiliaryArea = Rectangle.Empty;
		/// <summary>
		/// Starts true, so RebindIfChanged does nothing until SetDataSource has resolved a currency
		/// manager and cleared it.
		/// </summary>
		internal bool IsBindingPending = true;
		internal bool IsAutoUpdate = true;
		internal string SortExpression = string.Empty;
		internal string FilterExpression = string.Empty;
		internal SelectionModeEnum SelectionMode = SelectionModeEnum.One;
		internal bool ScrollWheelEnabled = true;
		internal StyleContext StyleTable = new StyleContext();
		internal Color FlatColor = Color.Empty;
		internal GridLines GridLineOptions = new GridLines();
		/// <summary>
		/// Holds at most one cursor, the one to restore: PushCursor saves a cursor only when the
		/// stack is empty.
		/// </summary>
		private Stack cursorStack = new Stack();
		internal ArrayList RelationDescriptors = new ArrayList();
		/// <summary>
		/// Keys are columns edited in the current row, and values are the cell text stored at the
		/// first edit. OnPositionChanged and AddNewRow clear it.
		/// </summary>
		internal Hashtable EditedCellValues = new Hashtable();
		internal bool IsSortAllowed = true;
		private bool isFilterAllowed = true;
		/// <summary>
		/// One PropertyDescriptorCollection per hierarchy level in depth-first order, with index 0
		/// for the top-level items. BuildRelationColumns and FindPropertyDescriptor read it.
		/// </summary>
		internal ArrayList DescriptorLists = new ArrayList();
		/// <summary>
		/// Used only during one BuildSchema walk to detect child collections that were already
		/// visited.
		/// </summary>
		internal ArrayList SchemaLists = new ArrayList();
		internal bool IsUnbound = true;
		internal Hashtable ImageTable = new Hashtable();
		/// <summary>
		/// Used as a set of keys, with every value null.
		/// </summary>
		internal Hashtable LoadedImageKeys = new Hashtable();
		private bool scrollTrack = true;
		internal ScrollAnchor ScrollMode = ScrollAnchor.Top;
		internal int SavedRowIndex = -1;
		internal bool AllowSelectionChange = true;
		internal bool AllowNavigationKeys = true;
		/// <summary>
		/// Despite its name this timer paces cell tips. Each tick checks whether the pointer has
		/// rested, and ShowCellTip restarts it.
		/// </summary>
		internal System.Windows.Forms.Timer ScrollTimer = new System.Windows.Forms.Timer();
		internal Point LastMousePosition = Point.Empty;
		/// <summary>
		/// Cell-tip delay in milliseconds. It is copied into the timer interval only once, in the
		/// constructor.
		/// </summary>
		internal int ToolTipDelay = 500;
		internal bool ShowCellTips = true;
		internal FlatModeEnum FlatMode = FlatModeEnum.System;
		internal CellLocation Formatter = new CellLocation();
		internal C1PropImagesCollection ImageItems = new C1PropImagesCollection();
		internal int ScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
		// State behind CybeLorBase's display properties (ColumnHeaders, ColumnFooters, CellTipsWidth,
		// ScrollTips, HotTracking, EmptyRows); the views read it while they lay out and paint.
		internal bool _columnHeaders = true;
		internal bool _columnFooters;
		internal int _cellTipsWidth;
		internal bool _showScrollTip;
		internal bool _hotTracking;
		internal bool _blank_rows_flag;
		// Where the Enter key moves the current cell (MoveNone: it does not move).
		internal C1.Win.GaldaTia.DirectionAfterEnterEnum directionAfterEnter;
		/// <summary>
		/// Gap between split rows. ResizeRow takes half of its height (rounded down) from the upper
		/// split and the rest from the lower one.
		/// </summary>
		internal Size SplitterSize = new Size(5, 5);

		/// <summary>
		/// Initializes a new instance of a ListBase control.
		/// </summary>
		public Frame()
		{
			// Painting goes to an off-screen buffer, so the caption and split views do not flicker
			// as they draw in turn.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// Create default style collections
			this.GridStyles = new GridStyleCollection(this);
			this.Columns = new C1DataColumnCollection(this);

			// The styles must exist before the next lines read the Caption and Normal fonts and
			// before the layout is built.
			InitializeStyles();

			// For example, a 13-pixel font gives a caption row of 17 and a data row of 15.
			this.CaptionRowHeight = this.CaptionStyle.Font.Height + 4;
			this.RowHeight = this.NormalStyle.Font.Height + 2;

			// ImageTable is a fresh instance field at this point, so the resources are loaded on
			// every construction.
			if (this.ImageTable.Count == 0) LoadResources();

			this.SelectedColumns = new SelectedColumnCollection(this);
			this.SelectedRows = new SelectedRowCollection(this);
			this.Navigator = new SelectionRangeTracker(this);

			this.Splits = new SplitCollection(this);

			// The splits must exist first, because the layout manager works on this frame's
			// Splits. InitializeLayout is a hook that derived controls can override.
			this.Layout = new SplitLayoutManager(this.GetActiveView(), this);
			this.InitializeLayout();

			this.CellTip = new ToolTipWindow();
			this.CellTip.Visible = false;

			// post hint tip timer
			this.ScrollTimer.Tick += new EventHandler(this.OnScrollTimerTick);
			this.ScrollTimer.Interval = this.ToolTipDelay;
			// Clicking the tip window hides it, so the tip does not stay over the cell.
			this.CellTip.MouseDown += new MouseEventHandler(this.OnCellTipMouseDown);

			this.PropBlob = new Blob(this);

			// Creates the theme helper only if the field is still null.
			VisualStyleHelper.CreateIfNull(this, ref this.Theme);
			this.visualStyleTracker = new VisualStyleTracker(this, "VisualStyle");
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="Frame" /> and
		/// optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		///     <b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// DisposeRequested makes the cleanup run once. It detaches every handler this control
			// added to the data source and currency manager and stops the tip timer.
			if (!this.DisposeRequested && disposing)
			{
				if (this.DataSourceObject is IComponent)
					((IComponent)this.DataSourceObject).Disposed -= new EventHandler(this.OnDataSourceDisposed);
				if (this.BindingList != null && this.BindingList.SupportsChangeNotification)
					this.BindingList.ListChanged -= new ListChangedEventHandler(this.OnListChanged);
				if (this.ListBinding != null)
				{
					this.ListBinding.RemovePositionChangedHandler(new EventHandler(this.OnPositionChanged));
					this.ListBinding.RemoveItemChangedHandler(new ItemChangedEventHandler(this.OnItemChanged));
				}
				this.ScrollTimer.Stop();
				if (this.CellTipMode != CellTipEnum.NoCellTips)
					this.CellTip.Visible = false;
				this.ScrollTimer.Tick -= new EventHandler(this.OnScrollTimerTick);
				if (this.Theme != null)
					this.Theme.ReleaseResources();
				// Each split view is disposed here, because the views belong to this control.
				foreach (View view in this.Splits)
				{
					view.Dispose();
				}
				this.DisposeRequested = true;
			}
			// The base class always runs, even when the cleanup above was skipped.
			base.Dispose(disposing);
		}

		internal virtual void RefreshBindings()
		{
		}

		#region Image Loading methods
		internal void LoadOpenImage()
		{
			Assembly thisAssembly = Assembly.GetExecutingAssembly();

			// The bitmap comes from an embedded resource that is located relative to the CybeLor
			// type's namespace.
			Bitmap bmp = new Bitmap(thisAssembly.GetManifestResourceStream(typeof(CybeLor), "Resources.open.bmp"));
			// An existing entry is replaced rather than added, because Hashtable.Add throws on a
			// duplicate key. This lets LoadResources and later callers reload the image.
			if (this.ImageTable.Contains(global::ImageKeys.Open))
				this.ImageTable[global::ImageKeys.Open] = bmp;
			else
				this.ImageTable.Add(global::ImageKeys.Open, bmp);
			// This runs after the bitmap is stored, and it changes the same object the table
			// holds.
			bmp.MakeTransparent(Color.White);
		}

		internal void LoadCloseImage()
		{
			Assembly thisAssembly = Assembly.GetExecutingAssembly();

			Bitmap bmp = new Bitmap(thisAssembly.GetManifestResourceStream(typeof(CybeLor), "Resources.close.bmp"));
			if (this.ImageTable.Contains(global::ImageKeys.Close))
				this.ImageTable[global::ImageKeys.Close] = bmp;
			else
				this.ImageTable.Add(global::ImageKeys.Close, bmp);
			bmp.MakeTransparent(Color.White);
		}
		#endregion

		/// <summary>
		/// Load images which will apear on headings
		/// </summary>
		protected virtual void LoadResources()
		{
			// CursorCache is static and shared by every instance, so the lock keeps two controls
			// from filling it at the same time.
			lock (Frame.CursorCache)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				System.Type type = typeof(CybeLor);

				// Plain Add calls, so this method must run only once per instance, or a duplicate
				// key throws.
				this.ImageTable.Add(global::ImageKeys.RowModified, new Bitmap(assembly.GetManifestResourceStream(type, "Resources.STROWMOD.BMP")));
				this.ImageTable.Add(global::ImageKeys.RowNew, new Bitmap(assembly.GetManifestResourceStream(type, "Resources.STROWNEW.BMP")));
				this.ImageTable.Add(global::ImageKeys.RowSelected, new Bitmap(assembly.GetManifestResourceStream(type, "Resources.STROWSEL.BMP")));

				// Load common cursors only once
				if (Frame.CursorCache.Count == 0)
				{
					Frame.CursorCache.Add(global::ImageKeys.ColumnMove, new Cursor(assembly.GetManifestResourceStream(type, "Resources.colmove.cur")));
					Frame.CursorCache.Add(global::ImageKeys.ColSelect, new Cursor(assembly.GetManifestResourceStream(type, "Resources.colsel.cur")));
					Frame.CursorCache.Add(global::ImageKeys.RowSelect, new Cursor(assembly.GetManifestResourceStream(type, "Resources.rowsel.cur")));
					Frame.CursorCache.Add(global::ImageKeys.ColSizeHorz, new Cursor(assembly.GetManifestResourceStream(type, "Resources.colsize.cur")));
					Frame.CursorCache.Add(global::ImageKeys.ColSizeHorzDown, new Cursor(assembly.GetManifestResourceStream(type, "Resources.colsizedown.cur")));
				}
				this.ImageTable.Add(global::ImageKeys.InsertRight, new Bitmap(assembly.GetManifestResourceStream(type, "Resources.insertleft.bmp")));
				this.ImageTable.Add(global::ImageKeys.InsertBottom, new Bitmap(assembly.GetManifestResourceStream(type, "Resources.insertup.bmp")));
				this.ImageTable.Add(global::ImageKeys.SortDesc, new Bitmap(assembly.GetManifestResourceStream(type, "Resources.SortDn.bmp")));
				this.ImageTable.Add(global::ImageKeys.SortAsc, new Bitmap(assembly.GetManifestResourceStream(type, "Resources.SortUp.bmp")));

				((Bitmap)this.ImageTable[global::ImageKeys.RowModified]).MakeTransparent(Color.White);
				((Bitmap)this.ImageTable[global::ImageKeys.RowNew]).MakeTransparent(Color.White);
				((Bitmap)this.ImageTable[global::ImageKeys.RowSelected]).MakeTransparent(Color.White);
				((Bitmap)this.ImageTable[global::ImageKeys.InsertRight]).MakeTransparent(Color.White);
				((Bitmap)this.ImageTable[global::ImageKeys.InsertBottom]).MakeTransparent(Color.White);
				((Bitmap)this.ImageTable[global::ImageKeys.SortDesc]).MakeTransparent(Color.Red);
				((Bitmap)this.ImageTable[global::ImageKeys.SortAsc]).MakeTransparent(Color.Red);

				this.LoadCloseImage();
				this.LoadOpenImage();

				// Records which keys have images. Three of these keys get no bitmap in this
				// method.
				this.LoadedImageKeys.Add(global::ImageKeys.RowModified, null);
				this.LoadedImageKeys.Add(global::ImageKeys.RowNew, null);
				this.LoadedImageKeys.Add(global::ImageKeys.RowSelected, null);
				this.LoadedImageKeys.Add(global::ImageKeys.RowCurrent, null);
				this.LoadedImageKeys.Add(global::ImageKeys.RowCurrentModified, null);
				this.LoadedImageKeys.Add(global::ImageKeys.RowCurrentNew, null);
			}
		}

		/// <summary>
		/// The base returns null. Derived controls return the control that hosts this list.
		/// </summary>
		internal virtual System.Windows.Forms.Control OwnerControl
		{
			get
			{
				return null;
			}
		}

		internal virtual void InitializeLayout()
		{
		}

		/// <summary>
		/// Signals the object that initialization is starting.
		/// </summary>
		[C1Description("Frame.BeginInit", "Signals the object that initialization is starting.")]
		public void BeginInit()
		{
			// IsInitialized stays false until EndInit finishes, and several paths read it to skip
			// work during initialization.
			this.IsInitialized = false;
			this.bInit = true;
		}

		// Set from BeginInit to EndInit (C1Combo sets it on its drop-down list too).
		internal bool bInit;

		/// <summary>
		/// True between BeginInit and EndInit.
		/// </summary>
		internal bool IsInitializing()
		{
			return this.bInit;
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			// A new BindingContext can yield a different currency manager, so the binding is
			// resolved again.
			this.RebindIfChanged();
		}

		/// <summary>
		/// Does the needed actions for when the bindingcontext is changed.
		/// </summary>
		internal void RebindIfChanged()
		{
			// Nothing to rebind while previewing, or while IsBindingPending is set.
			if (this.IsPreviewing)
				return;
			if (this.IsBindingPending)
				return;
			// Rebinds after initialization, or whenever no IBindingList has been obtained yet.
			if (this.IsInitialized || this.BindingList == null)
			{
				// Reads the layout state before SetDataSource, which can rebuild columns, so that
				// relation flags can be put back on a kept layout afterwards.
				bool res = this.LayoutState != LayoutEnum.None;
				SetDataSource(this.DataSourceObject, this.DataMemberInfo, false);
				if (res)
					this.BuildRelationColumns(0, null, null);
			}
		}

		/// <summary>
		/// Determines whether a check box which can select/deselect all rows on header section is displayed in CheckBox selection mode.
		/// </summary>
		[C1Description("Frame.ShowHeaderCheckBox", "Determines whether a check box which can select/deselect all rows on header section is displayed in CheckBox selection mode.")]
		[DefaultValue(false)]
		public bool ShowHeaderCheckBox
		{
			get
			{
				return this.showHeaderCheckBox;
			}
			set
			{
				this.showHeaderCheckBox = value;
				// Only repaints, passing false so that child controls are not invalidated.
				base.Invalidate(false);
			}
		}

		/// <summary>
		/// Creates new splits collection and return them as result.
		/// </summary>
		internal SplitCollection CloneSplits()
		{
			// The new collection is created without an owner and gets the view that GetActiveView
			// returns for each split, in the same order.
			SplitCollection splits = new SplitCollection();
			for (int i = this.Splits.Count, j = 0; j < i; j++)
			{
				Split split = (Split)this.GetActiveView(this.Splits[j]);
				splits.AddView(split);
			}
			return splits;
		}

		/// <summary>
		/// Signals the object that initialization is completed.
		/// </summary>
		public virtual void EndInit()
		{
			// Cleared first, so anything called below no longer sees initialization as running.
			this.bInit = false;
			// A layout loaded during initialization replaced the splits; they are attached now.
			if (this.Layout.splits != this.Splits)
				this.DetachLayout();
			// Initialize rects
			this.UpdateCaptionArea();

			// Set sizes for splits
			this.Layout.ResizeLayout(this.PreviousClientArea, this.ClientArea);
			this.Layout.UpdateBorders();
			this.Layout.UpdateSplitNames();

			// mark that rect changed updated
			this.PreviousClientArea = this.ClientArea;

			// Set size again
			this.RefreshLayout();

			// A layout with changes or a suppressed scroll wheel is treated as user-defined, so
			// its columns are kept instead of being regenerated.
			if (this.HasLayoutChanges || this.IsScrollWheelSuppressed)
				this.LayoutState = LayoutEnum.Modified;

			// Reads the state before the binding is forced, so relation flags can be reapplied at
			// the end.
			bool n = this.LayoutState != LayoutEnum.None;
			SetDataSource(this.DataSourceObject, this.DataMemberInfo, true);
			// Only a layout with no user definition gets its columns regenerated from the schema.
			if (this.LayoutState == LayoutEnum.None)
				this.RebuildColumns();

			this.IsInitialized = true;
			OnInit(EventArgs.Empty);

			// Start my timer
			if (this.CellTipMode != CellTipEnum.NoCellTips)
				this.ScrollTimer.Start();

			// Form?
			System.Windows.Forms.Control c;
			// Walks up to the nearest ancestor that is a container control. Moving, resizing,
			// clicking, deactivating or leaving it resets the layout (for example, to close
			// drop-downs).
			for (c = this.Parent; c != null; c = c.Parent)
				if (c is System.Windows.Forms.IContainerControl)
					break;
			if (c != null)
			{
				c.LocationChanged += new EventHandler(this.OnContainerLocationChanged);
				c.MouseDown += new MouseEventHandler(this.OnContainerMouseDown);
				c.SizeChanged += new EventHandler(this.OnContainerChanged);
				System.Windows.Forms.Form form = c as System.Windows.Forms.Form;
				if (form != null)
				{
					form.Deactivate += new EventHandler(this.OnContainerChanged);
				}
				else
				{
					c.Leave += new EventHandler(this.OnContainerChanged);
				}
			}
			// let columns know that they are attached to List
			foreach (C1DataColumn column in this.Columns)
			{
				// Each column may depend on the parent control, so each one is updated now that it
				// is attached.
				column.UpdateFromControl(this.Parent);
			}

			if (n)
				this.BuildRelationColumns(0, null, null);
			Invalidate();
		}

		protected override void InitLayout()
		{
			base.InitLayout();
			// At design time the list shows two placeholder rows.
			if (this.IsDesignMode())
				this.Layout.SetTopRow(2);
		}

		internal PropertyDescriptor FindPropertyDescriptor(C1DataColumn dataCol)
		{
			// Searches only the top-level collection and matches DataField to the property name
			// without regard to case. It returns null when nothing is loaded or nothing matches.
			if (this.DescriptorLists.Count > 0)
			{
				foreach (PropertyDescriptor pr in (PropertyDescriptorCollection)this.DescriptorLists[0])
				{
					if (string.Equals(dataCol.dataField, pr.Name, StringComparison.OrdinalIgnoreCase))
					{
						return pr;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Reattaches descriptors and relation flags to existing columns one hierarchy level at a
		/// time, starting from DescriptorLists[index]. A list-valued property is a relation. For
		/// each relation it looks up the DataRelation of the same name, flags this level's columns,
		/// and recurses to the next level. Every other property is bound to the column at this
		/// level with the same DataField. Entries are appended to RelationDescriptors, which
		/// ClearFields and RebuildColumns empty, not this method.
		/// </summary>
		internal void BuildRelationColumns(int index, System.Data.DataRelation rel, PropertyDescriptor[] parent = null)
		{
			// no data or over number of generated columns
			if (this.DescriptorLists.Count == 0 || index >= this.DescriptorLists.Count)
				return;

			// get properties
			PropertyDescriptorCollection props = (PropertyDescriptorCollection)this.DescriptorLists[index];
			if (props == null)
				return;

			foreach (PropertyDescriptor prop in props)
			{
				if (typeof(IList).IsAssignableFrom(prop.PropertyType))
				{
					// The relation property is recorded so that cell access can follow it with
					// GetChildRows or GetValue.
					this.RelationDescriptors.Add(prop);

					// with relation DataSet
					if (this.ListBinding.List is ITypedList)
					{
						// Builds the path of relation properties from the root to this one, for
						// the next level's descriptors.
						PropertyDescriptor[] nextparent = this.AppendParent(prop, parent);

						//obtain relation name
						if (this.DataSourceObject != null)
						{
							// For Dataset
							if (typeof(System.Data.DataSet).IsInstanceOfType(this.DataSourceObject))
							{
								System.Data.DataSet ds = this.DataSourceObject as System.Data.DataSet;
								if (ds != null)
								{
									rel = ds.Relations[prop.Name];
								}
							}
							// For DataTable
							else if (typeof(System.Data.DataTable).IsInstanceOfType(this.DataSourceObject))
							{
								System.Data.DataTable dt = this.DataSourceObject as System.Data.DataTable;
								if (dt != null)
								{
									rel = dt.DataSet.Relations[prop.Name];
								}
							}
						}

						for (int i = 0; i < this.Columns.Count; i++)
						{
							C1DataColumn columnInfoR = this.Columns[i];
							if (columnInfoR.Level == index)
							{
								// With no DataRelation found, only the first column of this level
								// is flagged as a relation, and the loop stops there.
								if (rel == null)
								{
									columnInfoR.Relation = true;
									break;
								}

								// A column whose field is one of the relation's parent key columns
								// (compared without regard to case) is marked Parent.
								for (int j = 0; j < rel.ParentColumns.Length; j++)
								{
									if (string.Equals(columnInfoR.DataField, rel.ParentColumns[j].ColumnName, StringComparison.OrdinalIgnoreCase))
									{
										columnInfoR.RelationState = RelationState.Parent;
									}
								}
							}
						}
						// Recurses with the relation just found, so the next level can mark its
						// Child columns.
						this.BuildRelationColumns(index + 1, rel, nextparent);
					}
				}
				else
				{
					for (int i = 0; i < this.Columns.Count; i++)
					{
						C1DataColumn columnInfo = this.Columns[i];
						if (string.Equals(columnInfo.dataField, prop.Name, StringComparison.OrdinalIgnoreCase) && index == columnInfo.Level)
						{
							// The column gets the live descriptor, and cell reads and writes go
							// through it.
							columnInfo.propertyDescriptor = prop;

							if (rel != null)
							{
								for (int j = 0; j < rel.ChildColumns.Length; j++)
								{
									// A column at a child level whose field is one of the
									// relation's child key columns is marked Child.
									if (string.Equals(columnInfo.DataField, rel.ChildColumns[j].ColumnName, StringComparison.OrdinalIgnoreCase))
									{
										columnInfo.RelationState = RelationState.Child;
									}
								}
							}
						}
					}
				}
			}
		}

		internal void OnContainerChanged(System.Object sender, EventArgs e)
		{
			// Called when the hosting container changes size, is deactivated or loses focus.
			this.Layout.ResetLayout();
		}

		private void OnContainerLocationChanged(System.Object sender, EventArgs e)
		{
			this.Layout.ResetLayout();
		}

		private void OnContainerMouseDown(System.Object sender, MouseEventArgs e)
		{
			this.Layout.ResetLayout();
		}

		/// <summary>
		/// Decides on each tick whether to show or hide the cell tip. The tip appears only when the
		/// pointer is still at the point ShowCellTip recorded, which means it has rested for one
		/// timer interval. The tip hides when the pointer has moved outside the view it belongs to.
		/// </summary>
		private void OnScrollTimerTick(System.Object sender, EventArgs e)
		{
			Point mp = System.Windows.Forms.Control.MousePosition;
			mp = PointToClient(mp);

			// check if cursor is on caption
			if (this.CaptionText.Length > 0)
			{
				Rectangle captionRect = ClientRectangle;
				captionRect.Height = this.CaptionRowHeight;
				if (captionRect.Contains(mp) && this.CellTipView == null)
				{
					this.CellTipView = this.Layout.FocusedView;
				}
			}

			if (this.CellTipView == null)
				return;

			// The tip is up and the pointer has moved: it stays only while the pointer is inside
			// the same view.
			if (this.CellTip.Visible && !mp.Equals(this.LastMousePosition))
			{
				if (!this.CellTipView.ClientRect.Contains(mp))
				{
					this.HideCellTip();
					return;
				}
			}
			else if (!this.CellTip.Visible && mp.Equals(this.LastMousePosition))
			{
				// The pointer has rested. The timer is stopped so the tip is shown once, and the
				// next ShowCellTip restarts it.
				this.ScrollTimer.Stop();
				this.CellTipView.ShowCellTip(mp);
			}
		}

		private void OnCellTipMouseDown(System.Object sender, MouseEventArgs e)
		{
			this.HideCellTip();
		}

		/// <summary>
		/// Called on every mouse move. It hides the tip, records the point and the view under it,
		/// and restarts the timer, so the timer counts from the latest move. Repeated calls at the
		/// same point while the tip shows are ignored, so the tip does not flicker.
		/// </summary>
		internal void ShowCellTip(Point loc)
		{
			if (this.CellTipMode != CellTipEnum.NoCellTips)
			{
				if (this.CellTip.Visible && loc.Equals(this.LastMousePosition))
				{
					return;
				}
				// Stop followed by Start restarts the interval from now.
				this.ScrollTimer.Stop();
				this.CellTip.Visible = false;

				this.LastMousePosition = loc;
				this.CellTipView = this.Layout.ViewAtPoint(loc);
				this.ScrollTimer.Start();
			}
		}

		internal void HideCellTip()
		{
			// Does nothing when cell tips are turned off.
			if (this.CellTipMode != CellTipEnum.NoCellTips)
			{
				this.ScrollTimer.Stop();
				this.CellTip.Visible = false;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Before initialization EndInit does the layout, so it is skipped here.
			if (this.IsInitialized)
				this.RefreshLayout();
		}

		internal StyleEntry FindStyleAttributes(string styleName)
		{
			// Returns the entry that StyleTable holds under that name.
			return this.StyleTable.GetStyle(styleName);
		}

		internal void BeginSplitDrag(View curView)
		{
			// Locks the view and captures the mouse, so that moves outside the control still reach
			// it. EndSplitDrag must follow, or the view stays locked and capture stays on.
			this.Layout.LockView(curView);
			Capture = true;
		}

		internal void EndSplitDrag()
		{
			this.Layout.UnlockView();
			Capture = false;
		}

		#region Styles

		/// <summary>
		/// The built-in flag is set again after DetachLayout, because the style objects it loads
		/// replace these.
		/// </summary>
		void MarkBuiltInStyles()
		{
			this.NormalStyle.isBuiltIn = true;
			this.HeadingStyle.isBuiltIn = true;
			this.FooterStyle.isBuiltIn = true;
			this.CaptionStyle.isBuiltIn = true;
			this.InactiveStyle.isBuiltIn = true;
			this.SelectedStyle.isBuiltIn = true;
			this.HighlightRowStyle.isBuiltIn = true;
			this.EvenRowStyle.isBuiltIn = true;
			this.OddRowStyle.isBuiltIn = true;
			this.RecordSelectorStyle.isBuiltIn = true;
			this.GroupStyle.isBuiltIn = true;
		}

		/// <summary>
		/// Builds the default style tree. Normal is the root. Heading, Selected, HighlightRow,
		/// EvenRow and OddRow inherit from Normal. Footer, Caption, Inactive and RecordSelector
		/// inherit from Heading, and Group inherits from Caption. Each parent is created before its
		/// children. Derived controls can override this, and the constructor calls it before the
		/// layout exists.
		/// </summary>
		protected virtual void InitializeStyles()
		{
			// BaseStyle
			this.NormalStyle = new Style(this.FindStyleAttributes("Normal"), this);
			this.HeadingStyle = Style.CreateChild("Heading", this.NormalStyle);
			this.FooterStyle = Style.CreateChild("Footer", this.HeadingStyle);
			this.CaptionStyle = Style.CreateChild("Caption", this.HeadingStyle);
			this.InactiveStyle = Style.CreateChild("Inactive", this.HeadingStyle);
			this.SelectedStyle = Style.CreateChild("Selected", this.NormalStyle);
			this.HighlightRowStyle = Style.CreateChild("HighlightRow", this.NormalStyle);
			this.EvenRowStyle = Style.CreateChild("EvenRow", this.NormalStyle);
			this.OddRowStyle = Style.CreateChild("OddRow", this.NormalStyle);
			this.RecordSelectorStyle = Style.CreateChild("RecordSelector", this.HeadingStyle);
			this.GroupStyle = Style.CreateChild("Group", this.CaptionStyle);
			// Registered in GridStyles so that DetachLayout can later look them up by name.
			this.GridStyles.Add(this.NormalStyle);
			this.GridStyles.Add(this.HeadingStyle);
			this.GridStyles.Add(this.FooterStyle);
			this.GridStyles.Add(this.CaptionStyle);
			this.GridStyles.Add(this.InactiveStyle);
			this.GridStyles.Add(this.SelectedStyle);
			this.GridStyles.Add(this.HighlightRowStyle);
			this.GridStyles.Add(this.EvenRowStyle);
			this.GridStyles.Add(this.OddRowStyle);
			this.GridStyles.Add(this.RecordSelectorStyle);
			this.GridStyles.Add(this.GroupStyle);

			MarkBuiltInStyles();

			this.CaptionStyle.HorizontalAlignment = AlignHorzEnum.Center;

			this.InactiveStyle.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaption);
			this.InactiveStyle.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText);

			this.HeadingStyle.Borders.BorderType = BorderTypeEnum.Raised;
			this.HeadingStyle.BackColor = System.Drawing.SystemColors.Control;
			this.HeadingStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.HeadingStyle.VerticalAlignment = AlignVertEnum.Center;
			this.HeadingStyle.WrapText = true;

			this.SelectedStyle.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Highlight);
			this.SelectedStyle.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.HighlightText);

			this.HighlightRowStyle.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Highlight);
			this.HighlightRowStyle.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.HighlightText);

			this.RecordSelectorStyle.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center;

			this.EvenRowStyle.BackColor = System.Drawing.Color.Aqua;

			this.GroupStyle.VerticalAlignment = AlignVertEnum.Center;
			this.GroupStyle.BackColor = System.Drawing.SystemColors.ControlDark;
			this.GroupStyle.Borders.BorderType = BorderTypeEnum.None;

			// The Caption font decides the caption height, and the Heading and Footer fonts are
			// passed to the views. The other handlers only repaint. Inactive, Selected,
			// HighlightRow and Group get no handler here.
			this.NormalStyle.Modified += new StyleChangedHandler(OnStyleChanged);
			this.HeadingStyle.Modified += new StyleChangedHandler(OnHeadingStyleChanged);
			this.FooterStyle.Modified += new StyleChangedHandler(OnFooterStyleChanged);
			this.CaptionStyle.Modified += new StyleChangedHandler(OnCaptionStyleChanged);
			this.EvenRowStyle.Modified += new StyleChangedHandler(OnStyleChanged);
			this.OddRowStyle.Modified += new StyleChangedHandler(OnStyleChanged);
			this.RecordSelectorStyle.Modified += new StyleChangedHandler(OnStyleChanged);
		}

		/// <summary>
		/// Recreates any built-in style whose name is missing from StyleTable, with the same
		/// defaults InitializeStyles uses. This covers a loaded layout that lacks some styles.
		/// Styles that already exist are left as they are.
		/// </summary>
		void EnsureStyles()
		{
			try
			{
				bool change = false;
				if (!this.StyleTable.Contains("Normal"))
				{
					this.NormalStyle = new Style(this.FindStyleAttributes("Normal"), this);
					this.NormalStyle.styleName = "Normal";
					change = true;
				}

				if (!this.StyleTable.Contains("Heading"))
				{
					this.HeadingStyle = Style.CreateChild("Heading", this.NormalStyle);
					this.HeadingStyle.Borders.BorderType = BorderTypeEnum.Raised;
					this.HeadingStyle.BackColor = System.Drawing.SystemColors.Control;
					this.HeadingStyle.ForeColor = System.Drawing.SystemColors.ControlText;
					this.HeadingStyle.VerticalAlignment = AlignVertEnum.Center;
					this.HeadingStyle.WrapText = true;
					this.HeadingStyle.styleName = "Heading";
					change = true;
				}

				if (!this.StyleTable.Contains("Footer"))
				{
					this.FooterStyle = Style.CreateChild("Footer", this.HeadingStyle);
					this.FooterStyle.styleName = "Footer";
					change = true;
				}

				if (!this.StyleTable.Contains("Caption"))
				{
					this.CaptionStyle = Style.CreateChild("Caption", this.HeadingStyle);
					this.CaptionStyle.HorizontalAlignment = AlignHorzEnum.Center;
					this.CaptionStyle.styleName = "Caption";
					change = true;
				}

				if (!this.StyleTable.Contains("Inactive"))
				{
					this.InactiveStyle = Style.CreateChild("Inactive", this.HeadingStyle);
					this.InactiveStyle.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.InactiveCaption);
					this.InactiveStyle.ForeColor = System.Drawing.Color.FromKnownColor(KnownColor.InactiveCaptionText);
					this.InactiveStyle.styleName = "Inactive";
					change = true;
				}

				if (!this.StyleTable.Contains("Selected"))
				{
					this.SelectedStyle = Style.CreateChild("Selected", this.NormalStyle);
					this.SelectedStyle.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Highlight);
					this.SelectedStyle.ForeColor = System.Drawing.Color.FromKnownColor(KnownColor.HighlightText);
					this.SelectedStyle.styleName = "Selected";
					change = true;
				}

				if (!this.StyleTable.Contains("HighlightRow"))
				{
					this.HighlightRowStyle = Style.CreateChild("HighlightRow", this.NormalStyle);
					this.HighlightRowStyle.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Highlight);
					this.HighlightRowStyle.ForeColor = System.Drawing.Color.FromKnownColor(KnownColor.HighlightText);
					this.HighlightRowStyle.styleName = "HighlightRow";
					change = true;
				}

				if (!this.StyleTable.Contains("EvenRow"))
				{
					this.EvenRowStyle = Style.CreateChild("EvenRow", this.NormalStyle);
					this.EvenRowStyle.BackColor = System.Drawing.Color.Aqua;
					this.EvenRowStyle.styleName = "EvenRow";
					change = true;
				}

				if (!this.StyleTable.Contains("OddRow"))
				{
					this.OddRowStyle = Style.CreateChild("OddRow", this.NormalStyle);
					this.OddRowStyle.styleName = "OddRow";
					change = true;
				}

				if (!this.StyleTable.Contains("RecordSelector"))
				{
					this.RecordSelectorStyle = Style.CreateChild("RecordSelector", this.HeadingStyle);
					this.RecordSelectorStyle.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center;
					this.RecordSelectorStyle.styleName = "RecordSelector";
					change = true;
				}

				if (!this.StyleTable.Contains("Group"))
				{
					this.GroupStyle = Style.CreateChild("Group", this.CaptionStyle);
					this.GroupStyle.VerticalAlignment = AlignVertEnum.Center;
					this.GroupStyle.BackColor = System.Drawing.SystemColors.ControlDark;
					this.GroupStyle.Borders.BorderType = BorderTypeEnum.None;
					this.GroupStyle.styleName = "Group";
					change = true;
				}

				// If any style was recreated, the parent and style names of all ten child styles
				// are rewritten, so the tree is consistent no matter which styles came from the
				// loaded layout.
				if (change)
				{
					this.HeadingStyle.parentName = "Normal";
					this.FooterStyle.parentName = "Heading";
					this.CaptionStyle.parentName = "Heading";
					this.InactiveStyle.parentName = "Heading";
					this.SelectedStyle.parentName = "Normal";
					this.HighlightRowStyle.parentName = "Normal";
					this.EvenRowStyle.parentName = "Normal";
					this.OddRowStyle.parentName = "Normal";
					this.RecordSelectorStyle.parentName = "Heading";
					this.GroupStyle.parentName = "Caption";

					this.HeadingStyle.styleName = "Heading";
					this.FooterStyle.styleName = "Footer";
					this.CaptionStyle.styleName = "Caption";
					this.InactiveStyle.styleName = "Inactive";
					this.SelectedStyle.styleName = "Selected";
					this.HighlightRowStyle.styleName = "HighlightRow";
					this.EvenRowStyle.styleName = "EvenRow";
					this.OddRowStyle.styleName = "OddRow";
					this.RecordSelectorStyle.styleName = "RecordSelector";
					this.GroupStyle.styleName = "Group";
				}
			}
			catch
			{
				// Any exception is caught here and only written to the console, so it does not
				// reach DetachLayout.
				Console.WriteLine("Blank");
			}
		}

		/// <summary>
		/// Attach all Grid objects to actual DLL objects.
		/// </summary>
		internal virtual void DetachLayout()
		{
			this.NormalStyle.Modified -= new StyleChangedHandler(OnStyleChanged);
			this.HeadingStyle.Modified -= new StyleChangedHandler(OnHeadingStyleChanged);
			this.FooterStyle.Modified -= new StyleChangedHandler(OnFooterStyleChanged);
			this.CaptionStyle.Modified -= new StyleChangedHandler(OnCaptionStyleChanged);
			this.EvenRowStyle.Modified -= new StyleChangedHandler(OnStyleChanged);
			this.OddRowStyle.Modified -= new StyleChangedHandler(OnStyleChanged);
			this.RecordSelectorStyle.Modified -= new StyleChangedHandler(OnStyleChanged);

			this.Splits.owner = this;
			this.Layout.splits = this.Splits;
			this.Layout.SetActiveView(this.Splits[0]);

			// load styles from list
			EnsureStyles();

			// hookup all splits
			foreach (View view in this.Splits)
			{
				// Each split is bound again to this frame as its host.
				view.RebindHost(this);
			}

			this.GridStyles.AttachFrame(this);

			// hookup layout that could be saved
			this.NormalStyle = this.GridStyles["Normal"];
			this.HeadingStyle = this.GridStyles["Heading"];
			this.FooterStyle = this.GridStyles["Footer"];
			this.CaptionStyle = this.GridStyles["Caption"];
			this.InactiveStyle = this.GridStyles["Inactive"];
			this.SelectedStyle = this.GridStyles["Selected"];
			this.HighlightRowStyle = this.GridStyles["HighlightRow"];
			this.EvenRowStyle = this.GridStyles["EvenRow"];
			this.OddRowStyle = this.GridStyles["OddRow"];
			this.RecordSelectorStyle = this.GridStyles["RecordSelector"];
			this.GroupStyle = this.GridStyles["Group"];

			MarkBuiltInStyles();

			this.Columns.frame = this;

			// Load internal frame columns
			foreach (C1DataColumn column in this.Columns)
			{
				// Columns from the loaded layout need the frame reference and the change handler.
				AttachColumn(column);
			}

			this.NormalStyle.Modified += new StyleChangedHandler(OnStyleChanged);
			this.HeadingStyle.Modified += new StyleChangedHandler(OnHeadingStyleChanged);
			this.FooterStyle.Modified += new StyleChangedHandler(OnFooterStyleChanged);
			this.CaptionStyle.Modified += new StyleChangedHandler(OnCaptionStyleChanged);
			this.EvenRowStyle.Modified += new StyleChangedHandler(OnStyleChanged);
			this.OddRowStyle.Modified += new StyleChangedHandler(OnStyleChanged);
			this.RecordSelectorStyle.Modified += new StyleChangedHandler(OnStyleChanged);

			// Set direction
			if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
			{
				this.StyleTable.GetNormal().SetAttribute(AttributeFlags.RTL, true);
			}
			else
			{
				this.StyleTable.GetNormal().SetAttribute(AttributeFlags.RTL, false);
			}

			this.Layout.RefreshSplits();
			Invalidate();
		}

		/// <summary>
		/// Setup column subcription handler to handle column style notifications
		/// </summary>
		/// <param name="column"></param>
		internal void AttachColumn(C1DataColumn column)
		{
			// Each call adds another ColumnChanged handler, so a column must be attached only
			// once.
			column.frame = this;
			column.ColumnChanged += new C1DataColumn.ColumnChangedHandler(OnDataColumnChanged);
		}
		#endregion

		/// <summary>
		/// Initialize rect orientation.
		/// </summary>
		internal void UpdateCaptionArea()
		{
			// While updating, ClientArea keeps its old value until a later call.
			if (IsUpdating)
				return;
			// setup rect
			this.ClientArea = ClientRectangle;
			// For example, a 200×100 client with a 17-pixel caption gives ClientArea Y = 17,
			// height 83. Without a caption the whole client is used.
			if (this.CaptionText.Length > 0)
			{
				this.ClientArea.Y += this.CaptionRowHeight;
				this.ClientArea.Height -= this.CaptionRowHeight;
			}
		}

		internal void RefreshLayout()
		{
			if (IsUpdating)
				return;
			// A zero-size control, such as a minimized one, would give splits empty rectangles, so
			// there is nothing to lay out.
			if (ClientRectangle.Height <= 0 || ClientRectangle.Width <= 0)
				return;

			this.UpdateCaptionArea();
			this.Layout.RefreshSplits();
		}

		/// <summary>
		/// Reading and writing relative needed rects, update splits.
		/// </summary>
		internal void RefreshLayoutSize()
		{
			// Recomputes the split area after a size change, scales the splits from the previous
			// area to the new one, and repaints.
			if (IsUpdating)
				return;
			Rectangle rc = ClientRectangle;
			// At design time a zero-size control is still laid out.
			if (!this.DesignMode)
			{
				if (rc.Width <= 0 || rc.Height <= 0)
					return;
			}

			// setup rect
			this.UpdateCaptionArea();
			// The first sizing has no old area to scale from, so the focused view gets the whole
			// area.
			if (this.PreviousClientArea.IsEmpty)
				this.Layout.FocusedView.ClientRect = this.ClientArea;
			// give rect to split
			this.Layout.ResizeLayout(this.PreviousClientArea, this.ClientArea);
			// mark that rect changed updated
			this.PreviousClientArea = this.ClientArea;
			this.RefreshLayout();
			Invalidate();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			this.RefreshLayoutSize();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Resizing changes which rows are visible, so the data-source adapter is told as it is
			// after a scroll.
			if (this.DataSourceAdapter != null)
				this.DataSourceAdapter.BoundControlScrolled();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The control font goes into the Normal style, and styles that inherit from it follow.
			this.NormalStyle.Font = Font;
			Invalidate();
		}

		/// <summary>
		/// Decides whether Tab is kept by the list (true) or left to the form to move focus
		/// (false). ControlNavigation always gives Tab away. ColumnNavigation gives it away only
		/// with Shift held, when the current column is the first or last visible column. Any other
		/// TabAction keeps Tab.
		/// </summary>
		internal bool CanTabToNext(bool shift)
		{
			bool res = true;
			switch (this.TabAction)
			{
				case TabActionEnum.ControlNavigation:
					res = false;
					break;
				case TabActionEnum.ColumnNavigation:
					if (shift)
					{
						View view = this.Layout.FocusedView;
						if (view.CurrentColumn == view.GetNextVisibleColumn(0))
							res = false;
						else if (view.CurrentColumn == view.GetPrevVisibleColumn(view.ColumnCount - 1))
							res = false;
					}
					break;
			}
			return res;
		}

		protected override bool IsInputChar(char charCode)
		{
			// Every character counts as input, so the form never takes key presses meant for the
			// list as mnemonics.
			return true;
		}

		/// <summary>
		/// Chooses which keys the list handles instead of the form. The modifiers are stripped
		/// first, so Shift+Down is judged like Down. Arrow keys follow AllowNavigationKeys, Page
		/// Up/Down and F2 are always input, and Tab follows CanTabToNext.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			// Any key press hides a showing cell tip.
			this.HideCellTip();
			bool res = false;
			// Shift is read before the modifiers are masked out, because CanTabToNext needs it.
			bool shift = (keyData & Keys.Shift) != 0;
			keyData &= ~(Keys.Shift | Keys.Control | Keys.Alt);
			switch (keyData)
			{
				case Keys.Down:
					res = this.AllowNavigationKeys;
					break;
				case Keys.Next:
					res = true;
					break;
				case Keys.Up:
					res = this.AllowNavigationKeys;
					break;
				case Keys.Prior:
					res = true;
					break;
				case Keys.Right:
					res = this.AllowNavigationKeys;
					break;
				case Keys.Left:
					res = this.AllowNavigationKeys;
					break;
				case Keys.F2:
					return true;
				case Keys.Tab:
					res = this.CanTabToNext(shift);
					break;
				default:
					res = base.IsInputKey(keyData);
					break;
			}
			return res;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			// Key-up goes to the layout only if a KeyUp handler did not mark it handled.
			if (!e.Handled)
				this.Layout.ForwardKeyUp(e);
		}

		/// <summary>
		/// Save all images for transfering.
		/// </summary>
		protected internal void saveImages()
		{
			if (m_serializing)
				return;

			this.ImageItems.Clear();
			this.ImageItems.Add((System.Drawing.Image)this.ImageTable[global::ImageKeys.RowNew]);

			IDictionaryEnumerator entries = this.StyleTable.StyleTable.GetEnumerator();
			while (entries.MoveNext())
			{
				StyleEntry styleProp = entries.Value as StyleEntry;
				if (styleProp != null)
				{
					System.Drawing.Image image = null;
					if (styleProp.HasAttribute(AttributeFlags.ForegroundImage))
					{
						image = (System.Drawing.Image)styleProp.GetAttribute(AttributeFlags.ForegroundImage);
						this.ImageItems.Add(image);
					}
					if (styleProp.HasAttribute(AttributeFlags.BackgroundImage))
					{
						image = (System.Drawing.Image)styleProp.GetAttribute(AttributeFlags.BackgroundImage);
						this.ImageItems.Add(image);
					}
				}
			}
			{
				int i = this.Columns.Count;
				for (int j = 0; j < i; j++)
				{
					C1DataColumn columnInfo = this.Columns[j];
					// Only value items whose display value is an Image are collected, and text
					// display values are skipped.
					if (columnInfo.ValueItems.Values.Count > 0)
					{
						foreach (ValueItem item in columnInfo.ValueItems.Values)
						{
							System.Drawing.Image image = item.DisplayValue as System.Drawing.Image;
							if (image != null)
								this.ImageItems.Add(image);
						}
					}
				}
			}
		}

		#region Assistance functions

		/// <summary>
		/// Draws a screen-coordinate line across the full client height at the point's X. The line
		/// inverts what lies beneath it, so drawing it a second time at the same place erases it.
		/// The position is stored in dragPoint for that purpose.
		/// </summary>
		void DrawVerticalDragLine(Point currentPoint)
		{
			Point val = currentPoint;

			val.Y = this.ClientRectangle.Top;
			this.dragPoint = val;

			Point val2 = currentPoint;
			val2.Y = this.ClientRectangle.Bottom;

			val = PointToScreen(val);
			val2 = PointToScreen(val2);

			ControlPaint.DrawReversibleLine(val, val2, Color.Black);
		}

		/// <summary>
		/// Starts a vertical splitter drag. The cursor is clipped so the line can only move where
		/// the drop makes sense: within the first split when a new one is being created, or across
		/// the pair of splits on both sides of the splitter.
		/// </summary>
		void BeginVerticalSplitDrag(Point a, bool b)
		{
			this.isFirstSplitDrag = b;
			// The current clip is saved, and EndVerticalDragLine restores it.
			this.savedCursorClip = Cursor.Clip;
			this.Drag = DragMode.VerticalSplitter;
			this.dragPoint = a;
			Rectangle val = this.ClientRectangle;
			if (b)
			{
				val.Width = this.Splits[0, 0].ClientRect.Width;
			}
			else
			{
				val.X = this.Splits[0, this.splitterIndex].ClientRect.Left;
				val.Width = this.Splits[0, this.splitterIndex + 1].ClientRect.Right - val.X;
			}
			val = RectangleToScreen(val);

			Cursor.Clip = val;

			this.DrawVerticalDragLine(this.dragPoint);
		}

		void MoveVerticalSplitDrag(Point a)
		{
			// Erases the old line and then draws the new one.
			this.DrawVerticalDragLine(this.dragPoint);
			this.DrawVerticalDragLine(a);
		}

		void EndVerticalDragLine()
		{
			this.DrawVerticalDragLine(this.dragPoint);
			Cursor.Clip = this.savedCursorClip;
			this.Drag = DragMode.None;
		}

		/// <summary>
		/// Applies the drop. Here a is the drop X measured from the left split's edge and cy is the
		/// smallest allowed width, twice the scroll-bar width (34 when that is 17). Creating a
		/// split is cancelled if either side would be under cy. Moving a splitter snaps to a full
		/// collapse within 2 pixels of an edge, and is cancelled if either side would be between 2
		/// and cy pixels.
		/// </summary>
		void FinishVerticalSplitDrag()
		{
			this.EndVerticalDragLine();

			bool n = true;

			View view = this.Splits[0, this.splitterIndex];
			int a = this.dragPoint.X - view.ClientRect.Left;
			int cw = 0;

			int cy = SystemInformation.VerticalScrollBarWidth * 2;
			if (this.isFirstSplitDrag)
			{
				cw = view.ClientRect.Width;
				// Creating a split: too near either edge and nothing happens. Otherwise the split
				// column is inserted and then sized below.
				if (a < cy || cw - a < cy)
					return;
				this.Layout.InsertSplitColumn(this.splitterIndex);
			}
			else
			{
				// A right split that reaches past the client area cannot be given an exact width,
				// so the widths are spread out with DistributeWidths instead.
				int bb = this.Splits[0, this.splitterIndex + 1].ClientRect.Right;
				if (bb > this.ClientArea.Right)
					n = false;

				cw = bb - view.ClientRect.Left;
				// A drop within 2 pixels of the left edge collapses the left split.
				if (a < 2)
					a = 0;
				else
				{
					if (a < cy)
						return;
					if (cw - a < 2)
						a = cw;
					else if (cw - a < cy)
						return;
				}
			}

			// For example, a pair 400 wide with a drop at a = 150 gives the left split 148 (a - 2)
			// and the right 247 (400 - 150 - 3). A collapse to a = 0 uses no gap.
			int cbw = 3;
			if (a == 0)
				cbw = 0;

			if (a == cw)
				this.Layout.SetColumnWidth(this.splitterIndex, a);
			else
				this.Layout.SetColumnWidth(this.splitterIndex, a - 2);

			if (n)
				this.Layout.SetColumnWidth(this.splitterIndex + 1, cw - a - cbw);
			else
				this.Layout.DistributeWidths();

			// A split collapsed to zero or to the full width is removed, and its neighbour keeps
			// the space.
			if (a == 0)
				this.Layout.RemoveSplitColumn(this.splitterIndex);
			else if (a == cw)
				this.Layout.RemoveSplitColumn(this.splitterIndex + 1);

			this.Layout.AllowHorizontalSplit = this.AllowVerticalSplitting;
			// The splits are laid out again in the area below the caption, repainted, and their
			// row links updated.
			this.Layout.LayoutSplits(this.ClientArea);
			this.Layout.RefreshSplits();
			this.Layout.PropagateRowLinks();

			Invalidate();
		}

		/// <summary>
		/// The horizontal form of DrawVerticalDragLine: it draws across the full client width at
		/// the point's Y and stores that position.
		/// </summary>
		void DrawHorizontalDragLine(Point a)
		{
			Point val = a;

			val.X = this.ClientRectangle.Left;
			this.dragPoint = val;

			Point val2 = a;
			val2.X = this.ClientRectangle.Right;

			val = PointToScreen(val);
			val2 = PointToScreen(val2);

			ControlPaint.DrawReversibleLine(val, val2, Color.Black);
		}

		/// <summary>
		/// Starts a horizontal drag. Unlike the vertical drag, the clip is taken from ClientArea,
		/// so the line cannot enter the caption.
		/// </summary>
		void BeginHorizontalSplitDrag(Point a, bool b)
		{
			this.isFirstSplitDrag = b;
			this.savedCursorClip = Cursor.Clip;
			this.Drag = DragMode.HorizontalSplitter;
			this.dragPoint = a;
			Rectangle val = this.ClientArea;
			if (b)
			{
				val.Height = this.Splits[0, 0].ClientRect.Height;
			}
			else
			{
				val.Y = this.Splits[this.splitterIndex, 0].ClientRect.Top;
				val.Height = this.Splits[this.splitterIndex + 1, 0].ClientRect.Bottom - val.Y;
			}
			val = RectangleToScreen(val);

			Cursor.Clip = val;

			this.DrawHorizontalDragLine(this.dragPoint);
		}

		void MoveHorizontalSplitDrag(Point a)
		{
			this.DrawHorizontalDragLine(this.dragPoint);
			this.DrawHorizontalDragLine(a);
		}

		/// <summary>
		/// Resizes split row a so that its lower edge lands b pixels below its top. Rows shorter
		/// than RowHeight are not allowed. The row is paired with the one below, or with the one
		/// above when it is the last row and no new row is being created. A drop within 2 pixels of
		/// an edge collapses one of the pair, and the collapsed row is removed.
		/// </summary>
		internal void ResizeRow(int a, int b)
		{
			View view = this.Splits[a, 0];
			int i = 1;

			// The last row has no row below, so the row above (i = -1) shares the space.
			if (a + 1 == this.Splits.RowCount && !this.isFirstSplitDrag)
				i = -1;

			int y = b;

			int cw = 0;
			int minHeight = this.RowHeight;

			if (this.isFirstSplitDrag)
			{
				cw = view.ClientRect.Height;
				if (y < minHeight || cw - y < minHeight)
					return;
				this.Layout.InsertSplitRow(a);
			}
			else
			{
				cw = this.Splits[a + i, 0].ClientRect.Bottom - view.ClientRect.Top;
				if (i < 0)
				{
					// When paired upward, the span is measured from the upper row's top to this
					// row's bottom.
					cw = view.ClientRect.Bottom - this.Splits[a + i, 0].ClientRect.Top;
				}

				if (y < 2)
					y = 0;
				else
				{
					if (y < minHeight)
						return;
					if (cw - y < 2)
						y = cw;
					else if (cw - y < minHeight)
						return;
				}
			}

			// With the default 5-pixel splitter the upper row loses 2 and the lower row 3. For
			// example, a pair 300 high with y = 120 gives 118 and 177.
			int cby = this.SplitterSize.Height - this.SplitterSize.Height / 2;
			if (y == 0)
				cby = 0;

			this.Layout.SetRowHeight(a, y - this.SplitterSize.Height / 2);
			this.Layout.SetRowHeight(a + i, cw - y - cby);
			if (y == 0)
				this.Layout.RemoveSplitRow(a);
			else if (y == cw)
			{
				// Collapsing onto the other row gives this row the whole span before the other row
				// is removed.
				this.Layout.SetRowHeight(a, y);
				this.Layout.RemoveSplitRow(a + i);
			}

			// The split flags are cleared on every view after a resize.
			foreach (View qa in this.Splits)
			{
				qa.AllowHorizontalSplit = false;
				qa.AllowVerticalSplit = false;
			}

			this.Layout.AllowVerticalSplit = this.AllowHorizontalSplitting;
			this.Layout.AllowHorizontalSplit = this.AllowVerticalSplitting;
			this.Layout.LayoutSplits(this.ClientArea);
			this.Layout.RefreshSplits();

			Invalidate();
		}

		void FinishHorizontalSplitDrag()
		{
			this.DrawHorizontalDragLine(this.dragPoint);
			Cursor.Clip = this.savedCursorClip;
			this.Drag = DragMode.None;

			// The drop Y is turned into an offset from the top of the row above the splitter.
			View view = this.Splits[this.splitterIndex, 0];

			this.ResizeRow(this.splitterIndex, this.dragPoint.Y - view.ClientRect.Top);
		}

		/// <summary>
		/// Only the first push saves the current cursor, so nested pushes share that one saved
		/// cursor, and a single PopCursor brings the original back.
		/// </summary>
		internal void PushCursor(Cursor a)
		{
			if (this.cursorStack.Count == 0)
				this.cursorStack.Push(this.Cursor);

			// The flag keeps OnCursorChanged from taking this change for one made from outside.
			this.isSettingCursor = true;
			this.Cursor = a;
			this.isSettingCursor = false;
		}

		/// <summary>
		/// Restores the saved cursor, if there is one, and empties the stack.
		/// </summary>
		internal void PopCursor()
		{
			if (this.cursorStack.Count != 0)
			{
				this.isSettingCursor = true;
				this.Cursor = (Cursor)this.cursorStack.Pop();
				this.isSettingCursor = false;
			}
		}

		/// <summary>
		/// If code outside the push/pop pair sets Cursor while a saved cursor waits, that cursor
		/// replaces the saved one, so PopCursor restores the cursor set from outside instead of an
		/// older one.
		/// </summary>
		protected override void OnCursorChanged(EventArgs e)
		{
			base.OnCursorChanged(e);
			if (!this.isSettingCursor && this.cursorStack.Count != 0)
			{
				this.cursorStack.Pop();
				this.cursorStack.Push(this.Cursor);
			}
		}

		/// <summary>
		/// Hit test for a vertical splitter. Inside LastRowBounds it reports the area that creates
		/// a new split, with index 0. Otherwise it checks the gap between each pair of adjacent
		/// splits in the first row, over the whole height of ClientArea. A gap counts only when
		/// every split in the column to its left allows header clicks, and that column's index is
		/// stored in splitterIndex.
		/// </summary>
		internal bool IsOnVerticalSplitter(int x, int y)
		{
			this.splitterIndex = 0;
			if (this.Layout.LastRowBounds.Contains(x, y))
			{
				return true;
			}

			for (int i = 0; i < this.Splits.colCount - 1; i++)
			{
				Rectangle r = this.ClientArea;
				Rectangle a = this.Splits[0, i].ClientRect;
				Rectangle b = this.Splits[0, i + 1].ClientRect;

				r.X = a.Right;
				r.Width = b.Left - a.Right;

				if (r.Contains(x, y))
				{
					for (int j = 0; j < this.Splits.rowCount; j++)
					{
						if (!this.Splits[j, i].AllowHeaderClick)
							return false;
					}
					this.splitterIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Horizontal form of IsOnVerticalSplitter: it tests LastColumnBounds, then the gaps
		/// between adjacent split rows, and requires every split in the row above the gap to allow
		/// row focus.
		/// </summary>
		internal bool IsOnHorizontalSplitter(int x, int y)
		{
			this.splitterIndex = 0;
			if (this.Layout.LastColumnBounds.Contains(x, y))
			{
				return true;
			}

			for (int i = 0; i < this.Splits.rowCount - 1; i++)
			{
				Rectangle c = this.ClientArea;
				Rectangle a = this.Splits[i, 0].ClientRect;
				Rectangle b = this.Splits[i + 1, 0].ClientRect;
				c.Y = a.Bottom;
				c.Height = b.Top - a.Bottom;

				if (c.Contains(x, y))
				{
					for (int j = 0; j < this.Splits.colCount; j++)
					{
						if (!this.Splits[i, j].AllowRowFocus)
							return false;
					}
					this.splitterIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Determine if mouse wheel is now allowed to run.
		/// </summary>
		protected internal bool allowMouseWheel
		{
			// The wheel is handled when IsScrollWheelSuppressed is set, or when neither Shift nor
			// Ctrl is held. For example, Ctrl+wheel is ignored while the flag is clear.
			get
			{
				return this.IsScrollWheelSuppressed || ((System.Windows.Forms.Control.ModifierKeys & (Keys.Shift | Keys.Control)) == 0);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (!this.allowMouseWheel)
				return;

			// The wheel event is passed to the layout through ForwardMouseMove.
			base.OnMouseWheel(e);
			this.Layout.ForwardMouseMove(e);

			// Clear out the mouse position
			this.LastMousePosition = Point.Empty;

			ShowCellTip(new Point(e.X, e.Y));
		}

		/// <summary>
		/// Handle how mouse moves over the views.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Every move restarts the cell-tip timer. During a splitter drag the only other work
			// is redrawing the drag line. Otherwise, unless a view is locked, the splitter hit
			// tests set the VSplit or HSplit cursor, which OnMouseDown later reads to start a
			// drag. Vertical splitters are tested first.
			Point a = new Point(e.X, e.Y);

			ShowCellTip(a);

			base.OnMouseMove(e);

			if (this.Drag == DragMode.VerticalSplitter)
			{
				MoveVerticalSplitDrag(a);
				return;
			}
			else if (this.Drag == DragMode.HorizontalSplitter)
			{
				MoveHorizontalSplitDrag(a);
				return;
			}

			if (!this.Layout.HasLockedView && IsOnVerticalSplitter(e.X, e.Y))
			{
				PushCursor(Cursors.VSplit);
			}
			else if (!this.Layout.HasLockedView && IsOnHorizontalSplitter(e.X, e.Y))
			{
				PushCursor(Cursors.HSplit);
			}
			else
			{
				// Off the splitters the event goes to Layout.ForwardMouseDown. When that returns
				// false, a pushed splitter cursor is restored.
				if (!this.Layout.ForwardMouseDown(e))
					PopCursor();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The flag is cleared on every press and set again below for non-left buttons. OnClick
			// reads it.
			this.RightButtonPressed = false;

			// Clear out the hint tip
			HideCellTip();

			// Taking focus on any press lets the list receive keys afterwards.
			if (!Focused)
				Focus();

			base.OnMouseDown(e);

			// A press without the left button is marked for OnClick to skip. While
			// IsScrollWheelSuppressed is set it goes no further, and otherwise it is passed to
			// Layout.ForwardMouseUp.
			if ((e.Button & MouseButtons.Left) == 0)
			{
				this.RightButtonPressed = true;
				if (this.IsScrollWheelSuppressed)
					return;

				this.Layout.ForwardMouseUp(e);
				return;
			}

			// A drag starts only when the cursor set in OnMouseMove is a splitter cursor, so a
			// press without a move over the splitter just before it does not start one.
			if (this.Cursor == Cursors.VSplit)
			{
				// A press inside LastRowBounds starts a drag that creates a new split column.
				// Elsewhere the drag moves an existing splitter.
				if (this.Layout.LastRowBounds.Contains(e.X, e.Y))
				{
					BeginVerticalSplitDrag(new Point(e.X, e.Y), true);
				}
				else
				{
					BeginVerticalSplitDrag(new Point(e.X, e.Y), false);
				}
			}
			else if (this.Cursor == Cursors.HSplit)
			{
				if (this.Layout.LastColumnBounds.Contains(e.X, e.Y))
				{
					BeginHorizontalSplitDrag(new Point(e.X, e.Y), true);
				}
				else
				{
					BeginHorizontalSplitDrag(new Point(e.X, e.Y), false);
				}
			}
			else
			{
				this.Layout.ForwardMouseUp(e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.RightButtonPressed = false;

			base.OnMouseUp(e);

			// A splitter drag ends at mouse up and is applied. Other releases go to
			// Layout.ForwardMouseWheel.
			if (this.Drag == DragMode.VerticalSplitter)
			{
				FinishVerticalSplitDrag();
				return;
			}
			else if (this.Drag == DragMode.HorizontalSplitter)
			{
				FinishHorizontalSplitDrag();
				return;
			}

			this.Layout.ForwardMouseWheel(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.Layout.ForwardMouseLeave();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Clicks after a press with no left button are dropped. Other clicks pass the current
		/// pointer, in client coordinates, to Layout.ForwardContextMenu.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			// Clear out the hint tip
			HideCellTip();
			if (this.RightButtonPressed)
			{
				return;
			}

			base.OnClick(e);
			this.RightButtonPressed = false;

			this.Layout.ForwardContextMenu(PointToClient(System.Windows.Forms.Control.MousePosition));
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			// Clear out the hint tip
			HideCellTip();

			base.OnDoubleClick(e);

			// Exceptions thrown while the layout handles the double click are caught and dropped
			// here.
			try
			{
				this.Layout.ForwardDoubleClick(PointToClient(System.Windows.Forms.Control.MousePosition));
			}
			catch
			{
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.Layout.ResetLayout();
		}

		/// <summary>
		/// Draws the caption strip only when there is caption text, clipping drawing to that strip
		/// and restoring the previous clip afterwards. With a renderer, the renderer draws first
		/// and returns flags for what it drew. If it drew a border, the rectangle shrinks by one
		/// pixel at the bottom (and at the right when the caption style has a right border). The
		/// style then draws only those of the low three flag bits that the renderer left clear.
		/// </summary>
		void DrawCaption(PaintEventArgs a)
		{
			if (this.CaptionText.Length > 0)
			{
				Rectangle val = this.ClientRectangle;
				val.Height = this.CaptionRowHeight;

				Region val2 = a.Graphics.Clip;
				a.Graphics.IntersectClip(val);

				if (this.Renderer != null)
				{
					DrawCellFlags k = DrawOwnerCell(a.Graphics, val, -1, -1, -1,
						this.CaptionText, this.CaptionStyle, GridRenderer.CellType.Caption);

					if ((k & DrawCellFlags.Border) != 0)
					{
						if (this.CaptionStyle.Borders.Right > 0)
							val.Width -= 1;
						val.Height -= 1;
					}

					this.CaptionStyle.DrawCellWithFlagsOnly(a.Graphics, val, this.CaptionText, (DrawCellFlags)(7 & ~(int)k));
				}
				else
					this.CaptionStyle.DrawCellDefault(a.Graphics, val, this.CaptionText);
				a.Graphics.Clip = val2;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The caption is drawn before the split views, and the views draw below it in
			// ClientArea.
			base.OnPaint(e);

			DrawCaption(e);

			this.Layout.ForwardPaint(e);
		}

		void InvalidateCaption()
		{
			// Invalidates only the caption strip instead of the whole control.
			if (this.CaptionText.Length > 0)
			{
				Rectangle rc = this.ClientRectangle;
				rc.Height = this.CaptionRowHeight;
				Invalidate(rc);
			}
		}
		#endregion

		#region Desktop overriden Windows methods

		protected override void WndProc(ref Message m)
		{
			// The wheel message is turned into a MouseEventArgs whose X and Y are the lParam words
			// and whose delta is the wheel delta times the lines-per-notch setting (for example,
			// 120 × 3 = 360). OnMouseWheel is called directly, and the message is marked handled,
			// so the base window procedure does not handle it again.
			if (m.Msg == WM_MOUSEWHEEL && this.allowMouseWheel)
			{
				int x = (short)C1.Util.Win.Win32.GET_X_LPARAM(m.LParam);
				int y = (short)C1.Util.Win.Win32.GET_Y_LPARAM(m.LParam);
				int d = (short)C1.Util.Win.Win32.GET_WHEEL_DELTA_WPARAM(m.WParam) * SystemInformation.MouseWheelScrollLines;
				MouseEventArgs e = new MouseEventArgs(MouseButtons.None, 0, x, y, d);
				this.OnMouseWheel(e);
				m.Result = new IntPtr(1);
			}
			else
				base.WndProc(ref m);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				// Windows reads these styles only when the window is created, so a change needs
				// RecreateHandle. FixedSingle adds a plain border, Fixed3D a sunken client edge,
				// and None adds neither.
				CreateParams cp = base.CreateParams;
				switch (this.borderStyle)
				{
					case System.Windows.Forms.BorderStyle.FixedSingle:
						cp.Style |= WS_BORDER;
						break;
					case System.Windows.Forms.BorderStyle.Fixed3D:
						cp.ExStyle |= WS_EX_CLIENTEDGE;
						break;
				}
				// Right-to-left adds right alignment and right-to-left reading order to the
				// window.
				if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
				{
					cp.ExStyle |= WS_EX_RIGHT | WS_EX_RTLREADING;
				}
				return cp;
			}
		}

		#endregion

		internal virtual void NotifyDesignerChanged()
		{
			// Only while sited in a designer, where a changing/changed pair marks the component as
			// modified. Any exception from the change service is dropped.
			if (this.DesignMode)
			{
				IComponentChangeService mss = (IComponentChangeService)this.Site.GetService(typeof(IComponentChangeService));
				if (mss != null)
				{
					try
					{
						mss.OnComponentChanging(this, null);
						mss.OnComponentChanged(this, null, null, null);
					}
					catch
					{
					}
				}
			}
		}

		#region Events
		void OnDataColumnChanged(System.Object sender, ColumnEventArgs e)
		{
			// A column change is reported to the designer and repainted.
			this.NotifyDesignerChanged();
			Invalidate();
		}

		void OnCaptionStyleChanged(System.Object sender, AttributeFlagsEventArgs e)
		{
			// While updating, caption style changes are dropped.
			if (IsUpdating)
				return;

			// The caption is resized only when its height follows the font (no fixed
			// CaptionHeight), the change involves the font, and the new height differs. Then
			// ClientArea and the splits are recomputed from the previous area. For example, a
			// 16-pixel font gives 20. Any other change just repaints the caption.
			int height = this.CaptionStyle.Font.Height + 4;
			if (!ShouldSerializeCaptionHeight() && (e.Flag & AttributeFlags.Font) != 0 && height != this.CaptionRowHeight)
			{
				this.CaptionRowHeight = height;
				this.UpdateCaptionArea();
				this.Layout.ResizeLayout(this.PreviousClientArea, this.ClientArea);
				this.PreviousClientArea = this.ClientArea;
				this.RefreshLayout();
				Invalidate();
			}
			else
			{
				this.InvalidateCaption();
			}
			// The views always hear about the change, whichever branch ran.
			this.Layout.ForwardDataChanged(sender, e);
		}

		void OnHeadingStyleChanged(System.Object sender, AttributeFlagsEventArgs e)
		{
			// Only a change whose flag is exactly Font tells the views, and other changes just
			// repaint.
			if (e.Flag == AttributeFlags.Font)
			{
				this.NotifySplitsFontChanged();
			}
			Invalidate();
		}

		void OnFooterStyleChanged(System.Object sender, AttributeFlagsEventArgs e)
		{
			if (e.Flag == AttributeFlags.Font)
			{
				this.NotifySplitsFontReset();
			}
			Invalidate();
		}

		void OnStyleChanged(System.Object sender, AttributeFlagsEventArgs e)
		{
			Invalidate();
		}
		#endregion

		/// <summary>
		/// Derived controls override this to create their own column type for each property.
		/// </summary>
		protected virtual C1DataColumn createDataColumn(PropertyDescriptor p)
		{
			return new C1DataColumn(p, this);
		}

		/// <summary>
		/// Clears all the fields from the control.
		/// </summary>
		[C1Description("Frame.ClearFields", "Restores the default list layout.")]
		public void ClearFields()
		{
			// reset layoutflag
			this.LayoutState = LayoutEnum.None;

			// clear columns from grid
			this.Columns.Clear();

			this.RelationDescriptors.Clear();

			// make default number of splits
			this.Layout.ForwardColumnsChanged(null);
			this.Layout.SetTopRow(0);
			if (this.IsDesignMode())
				this.Layout.SetTopRow(2);

			// The loaded-layout and cached-columns flags are cleared too, so the next binding
			// regenerates columns.
			this.IsLayoutLoaded = false;
			this.HasColumnsCache = false;

			this.RefreshLayout();
			Invalidate();
		}

		/// <summary>
		/// Fills DescriptorLists again from scratch, starting with the top-level collection.
		/// </summary>
		internal void LoadDescriptors(PropertyDescriptorCollection ne)
		{
			this.DescriptorLists.Clear();
			this.CollectDescriptors(ne, null);
		}

		/// <summary>
		/// Should be called on adv. data control to obtain hierarchy list.
		/// </summary>
		void CollectDescriptors(PropertyDescriptorCollection ne, PropertyDescriptor[] parent = null)
		{
			if (ne == null)
				return;

			// circular ref?
			if (this.DescriptorLists.Count > 10)
				return;
			this.DescriptorLists.Add(ne);

			// obtain relations
			int cnt = ne.Count;
			PropertyDescriptor[] nextparent = null;
			for (int i = 0; i < cnt; i++)
			{
				if (typeof(IList).IsAssignableFrom(ne[i].PropertyType))
				{
					// ListBinding must already be set, because the child schema is asked of the
					// bound list.
					ITypedList typedList = this.ListBinding.List as ITypedList;
					if (typedList != null)
					{
						// with relation DataSet
						nextparent = this.AppendParent(ne[i], parent);
						PropertyDescriptorCollection rne = typedList.GetItemProperties(nextparent);
						if (!this.IsSameCollection(rne, ne))
							CollectDescriptors(rne, nextparent);
					}
				}
			}
		}

		bool IsSameProperty(PropertyDescriptor a, PropertyDescriptor b)
		{
			// Two descriptors match when their name and property type are equal, and nothing else
			// is compared.
			return a.Name == b.Name && a.PropertyType == b.PropertyType;
		}

		/// <summary>
		/// Order matters: the collections must have the same count, and each position must match.
		/// </summary>
		bool IsSameCollection(PropertyDescriptorCollection a, PropertyDescriptorCollection b)
		{
			if (a.Count != b.Count)
				return false;
			for (int i = 0; i < a.Count; i++)
			{
				if (!IsSameProperty(a[i], b[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds the column set from the bound schema, keeping the columns of a loaded layout. A
		/// binding is resolved first if none exists. Afterwards the row count, layout state,
		/// selection and split display are brought up to date. IsLayoutLoaded is cleared at the
		/// end, so a loaded layout is kept only through one rebuild.
		/// </summary>
		internal void RebuildColumns()
		{
			if (this.ListBinding == null)
				SetDataSource(this.DataSourceObject, this.DataMemberInfo, true);

			if (!this.IsLayoutLoaded)
			{
				this.Columns.ClearColumns(false);
				this.RelationDescriptors.Clear();
				this.Layout.ForwardColumnsChanged(null);
				this.Layout.SetTopRow(0);
			}
			PropertyDescriptorCollection pcol = null;
			if (this.ListBinding != null)
			{
				// An array of items has no properties to turn into columns, so it gets one column
				// captioned with the element's type name after its last dot. For example,
				// System.Int32 becomes "Int32". An empty array gets no column.
				if (this.ListBinding.List is Array && this.ListBinding.List.Count > 0)
				{
					if (!this.IsLayoutLoaded)
					{
						// create grid columns
						C1DataColumn columnInfoR = new C1DataColumn();
						string typeName = this.ListBinding.List[0].GetType().ToString();
						int dot = typeName.LastIndexOf(".");
						if (dot >= 0)
							typeName = typeName.Substring(dot + 1);
						columnInfoR.Caption = typeName;
						columnInfoR.Level = 0;
						columnInfoR.DisplayIndex = 0;
						AttachColumn(columnInfoR);
						this.Columns.Add(columnInfoR);
					}
				}
				else
				{
					// Any other list gets one column for each property that is not a list, and the
					// descriptor levels are loaded for later lookups.
					pcol = this.ListBinding.GetItemProperties();
					this.BuildSchema(pcol);
					// Extract their DisplayMember's
					this.LoadDescriptors(pcol);
				}
				if (!this.IsLayoutLoaded)
					this.Layout.ForwardColumnsChanged(this.Columns);

				// Design time shows two placeholder rows. At run time there is one row for each
				// list item.
				if (this.IsDesignMode())
					this.Layout.SetTopRow(2);
				else
					this.Layout.SetTopRow(this.ListBinding.List.Count);

				// Only design time with columns marks the layout as user-defined, and everywhere
				// else it stays schema-driven.
				if (this.Columns.Count > 0 && this.IsDesignTimeLayout())
					this.LayoutState = LayoutEnum.Modified;
				else
					this.LayoutState = LayoutEnum.None;
			}
			else if (this.IsDesignMode())
			{
				this.Layout.SetTopRow(2);
			}

			// The selection is reset and the splits relaid after the rebuild. Passing false lets
			// ResetSelection run its column-selection step too.
			this.ResetSelection(false);
			this.RefreshLayout();
			this.Layout.RefreshSplits();
			this.IsLayoutLoaded = false;
		}

		/// <summary>
		/// Returns true if lists already holds a collection with the same count whose descriptors
		/// are equal (Equals) at every position.
		/// </summary>
		bool ContainsCollection(ArrayList lists, PropertyDescriptorCollection props)
		{
			bool res = false;
			foreach (PropertyDescriptorCollection pdc in lists)
			{
				if (pdc.Count == props.Count)
				{
					res = true;
					for (int count = pdc.Count, i = 0; i < count; i++)
					{
						if (!pdc[i].Equals(props[i]))
						{
							res = false;
							break;
						}
					}
					if (res)
						return true;
				}
			}
			return res;
		}

		/// <summary>
		/// SchemaLists lives only for one GetSchema walk, where it detects child collections
		/// already visited. It is cleared before and after.
		/// </summary>
		void BuildSchema(PropertyDescriptorCollection pc)
		{
			this.SchemaLists.Clear();
			this.GetSchema(pc, 0, null, null);
			this.SchemaLists.Clear();
		}

		/// <summary>
		/// Returns a new array: the parent path with curProp added at the end. The parent array is
		/// left as it is. For example, [A] with B gives [A, B], and null with A gives [A].
		/// </summary>
		PropertyDescriptor[] AppendParent(PropertyDescriptor curProp, PropertyDescriptor[] parent)
		{
			int len = parent == null ? 0 : parent.Length;
			len++;
			PropertyDescriptor[] result = new PropertyDescriptor[len];
			if (parent != null)
				parent.CopyTo(result, 0);
			result[len - 1] = curProp;
			return result;
		}

		/// <summary>
		/// Creates the columns for one hierarchy level and then recurses one level down. Every
		/// property that is not a list becomes a column at this level with DisplayIndex equal to
		/// its position in props, which also counts list properties. Only the last list property
		/// whose child schema is new is followed. When IsLayoutLoaded is set, existing columns at
		/// matching positions get their level, index and descriptor updated instead of new columns
		/// being created.
		/// </summary>
		protected virtual void GetSchema(PropertyDescriptorCollection props, int level, System.Data.DataRelation r, PropertyDescriptor[] parent = null)
		{
			if (props == null)
				return;
			this.SchemaLists.Add(props);

			PropertyDescriptorCollection childProps = null;
			PropertyDescriptor[] nextparent = null;
			PropertyDescriptor relationProp = null;

			for (int colCount = props.Count, i = 0; i < colCount; i++)
			{
				if (typeof(IList).IsAssignableFrom(props[i].PropertyType))
				{
					ITypedList typedList = this.ListBinding.List as ITypedList;
					if (typedList != null)
					{
						// with relation DataSet
						nextparent = this.AppendParent(props[i], parent);

						PropertyDescriptorCollection rne = typedList.GetItemProperties(nextparent);
						// The child schema is followed only if it is not this collection and was
						// not seen earlier in this walk, which stops loops through relations that
						// lead back.
						if (!rne.Equals(props) && !this.ContainsCollection(this.SchemaLists, rne))
						{
							relationProp = props[i];
							childProps = rne;

							//obtain relation name
							if (this.DataSourceObject != null)
							{
								// For Dataset
								if (typeof(System.Data.DataSet).IsInstanceOfType(this.DataSourceObject))
								{
									System.Data.DataSet ds = this.DataSourceObject as System.Data.DataSet;
									if (ds != null)
									{
										r = ds.Relations[relationProp.Name];
									}
								}
								// For DataTable
								else if (typeof(System.Data.DataTable).IsInstanceOfType(this.DataSourceObject))
								{
									System.Data.DataTable dt = this.DataSourceObject as System.Data.DataTable;
									if (dt != null && dt.DataSet != null)
									{
										r = dt.DataSet.Relations[relationProp.Name];
									}
								}
							}

							for (int j = 0; j < this.Columns.Count; j++)
							{
								C1DataColumn columnInfoR = this.Columns[j];
								if (columnInfoR.Level == level)
								{
									// With no DataRelation, only the first column at this level is
									// flagged as a relation.
									if (r == null)
									{
										columnInfoR.Relation = true;
										break;
									}

									for (int k = 0; k < r.ParentColumns.Length; k++)
									{
										// Unlike BuildRelationColumns, field names are compared
										// here with case counted.
										if (columnInfoR.DataField == r.ParentColumns[k].ColumnName)
										{
											columnInfoR.RelationState = RelationState.Parent;
										}
									}
								}
							}
						}
					}
				}
				else if (!this.IsLayoutLoaded)
				{
					// create grid columns
					C1DataColumn columnInfoR = this.createDataColumn(props[i]);
					columnInfoR.Level = level;
					columnInfoR.DisplayIndex = i;
					if (r != null)
					{
						// A new column whose field is a child key of the current relation is
						// marked Child.
						for (int j = 0; j < r.ChildColumns.Length; j++)
						{
							if (columnInfoR.DataField == r.ChildColumns[j].ColumnName)
							{
								columnInfoR.RelationState = RelationState.Child;
							}
						}
					}
					AttachColumn(columnInfoR);
					this.Columns.Add(columnInfoR);
				}
				else if (i < this.Columns.Count)
				{
					this.Columns[i].Level = level;
					this.Columns[i].DisplayIndex = i;
					this.Columns[i].propertyDescriptor = props[i];
				}
			}

			if (childProps != null)
			{
				// The relation property is stored at the index of its level, where cell access
				// reads it as RelationDescriptors[level].
				this.RelationDescriptors.Insert(level, relationProp);
				GetSchema(childProps, level + 1, null, nextparent);
			}
		}

		/// <summary>
		/// Clean up position tables for current Bookmark.
		/// </summary>
		internal void ResetSelection(bool keepColumns)
		{
			// keepColumns false also runs the step on SelectedColumns. SelectedRows is cleared in
			// both cases.
			if (this.SelectedColumns != null && !keepColumns)
				this.SelectedColumns.Clone();
			if (this.SelectedRows != null)
				this.SelectedRows.ClearSilently(false);
		}

		/// <summary>
		/// Binds to datasource/newDisplayMember. It rebinds only when the source or member changed,
		/// no IBindingList is held yet, or force is set. Handlers move from the old source and
		/// manager to the new ones. The edit permissions come from the IBindingList, and columns
		/// are rebuilt or kept according to LayoutState. At the end, when the source or member
		/// changed or no list was held, RefreshBindings runs if the data has rows, or always when
		/// IsUnbound is false.
		/// </summary>
		protected virtual void SetDataSource(object datasource, System.Windows.Forms.BindingMemberInfo newDisplayMember, bool force)
		{
			bool noList = this.BindingList == null;
			bool sourceChanged = datasource != this.DataSourceObject;
			bool memberChanged = !this.DataMemberInfo.Equals(newDisplayMember);
			if (sourceChanged || memberChanged || noList || force)
			{
				this.ResetSelection(true);
				// The Disposed subscription moves from the old source to the new one, so disposing
				// the source unbinds this list.
				if (this.DataSourceObject is IComponent)
					((IComponent)this.DataSourceObject).Disposed -= new EventHandler(this.OnDataSourceDisposed);
				this.DataSourceObject = datasource;
				this.DataMemberInfo = newDisplayMember;
				if (this.DataSourceObject is IComponent)
					((IComponent)this.DataSourceObject).Disposed += new EventHandler(this.OnDataSourceDisposed);

				// DataSourceChanged is raised before the new manager is resolved.
				if ((sourceChanged || noList) && this.IsUnbound)
					this.RaiseDataSourceChanged(EventArgs.Empty);

				CurrencyManager manager = null;
				IBindingList list = null;
				this.IsBindingPending = true;
				// DBNull is treated like null: the list ends up with no binding.
				if (datasource != null && BindingContext != null && datasource != Convert.DBNull)
				{
					try
					{
						// The indexer returns a BindingManagerBase. For a source that is not a
						// list it is not a CurrencyManager, so the cast throws, and the catch ends
						// the call with the old binding objects in place.
						manager = (CurrencyManager)BindingContext[datasource, newDisplayMember.BindingMember];
					}
					catch
					{
						this.IsBindingPending = false;
						return;
					}
					list = manager.List as IBindingList;
				}
				this.IsBindingPending = false;

				// Binding objects are replaced only when the resolved manager differs from the
				// current one. The same manager keeps its handlers and is not reloaded here.
				if (this.ListBinding == null || !this.ListBinding.IsSameManager(manager))
				{
					if (this.BindingList != null && this.BindingList.SupportsChangeNotification)
						this.BindingList.ListChanged -= new ListChangedEventHandler(this.OnListChanged);
					if (this.ListBinding != null)
					{
						this.ListBinding.RemovePositionChangedHandler(new EventHandler(this.OnPositionChanged));
						this.ListBinding.RemoveItemChangedHandler(new ItemChangedEventHandler(this.OnItemChanged));
					}

					this.ListBinding = manager == null ? null : new CurrencyManagerWrapper(manager);
					this.BindingList = list;
					if (this.BindingList != null)
					{
						if (this.BindingList.SupportsChangeNotification)
						{
							this.IgnoreListChanges = false;
							this.BindingList.ListChanged += new ListChangedEventHandler(this.OnListChanged);
						}
						// The edit permissions copy the list's own. Without an IBindingList
						// nothing can be added, edited or removed.
						this.AllowNew = this.BindingList.AllowNew;
						this.AllowEdit = this.BindingList.AllowEdit;
						this.AllowRemove = this.BindingList.AllowRemove;
						// A C1 data source behind the list gets this control registered under its
						// Name.
						this.DataSourceAdapter = C1.Data.LateBindingIC1DataSource.GetDataSource(this.BindingList);
						if (this.DataSourceAdapter != null)
							this.DataSourceAdapter.SetBoundControl(this, Name);
					}
					else
					{
						this.AllowNew = false;
						this.AllowEdit = false;
						this.AllowRemove = false;
					}

					if (this.ListBinding != null)
					{
						this.ListBinding.AddItemChangedHandler(new ItemChangedEventHandler(this.OnItemChanged));
						this.ListBinding.AddPositionChangedHandler(new EventHandler(this.OnPositionChanged));
					}

					if (this.ListBinding != null && (memberChanged || sourceChanged || noList || force))
					{
						this.LoadDescriptors(this.ListBinding.GetItemProperties());
						// At design time, when a user-defined layout exists and the source or
						// member changed, the user is asked whether to replace the columns, and a
						// Yes answer rebuilds them from the new schema.
						if (this.IsDesignTimeLayout() && (memberChanged || sourceChanged) && this.LayoutState == LayoutEnum.Modified && !this.IsLayoutLoaded &&
							MessageBox.Show(Strings.ReplaceExistingColumnLayout, "CybeLor", MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							this.RebuildColumns();
						}

						// A schema-driven layout that was not loaded, or an empty column set, is
						// rebuilt. The split size ratios are then stored again if the focused view
						// has already been sized.
						if ((this.LayoutState == LayoutEnum.None && !this.IsLayoutLoaded) || (this.Columns == null || this.Columns.Count <= 0))
						{
							this.RebuildColumns();
							if (this.Layout.FocusedView.IsSized)
							{
								foreach (Split split in this.Splits)
								{
									split.UpdateSizeRatios();
								}
							}
						}
						else
						{
							// A kept layout only needs its row count updated (two placeholder rows
							// at design time).
							int rowCount = this.ListBinding.List.Count;
							if (this.IsDesignMode())
								rowCount = 2;
							this.Layout.SetTopRow(rowCount);
							if (this.IsDesignMode())
							{
								this.Layout.RefreshSplits();
								Invalidate();
							}
						}
					}

					if (this.ListBinding == null)
					{
						// With no binding there are no rows, or two placeholder rows at design
						// time, and no descriptor levels.
						int rowCount = this.IsDesignMode() ? 2 : 0;
						this.Layout.SetTopRow(rowCount);
						this.DescriptorLists.Clear();
					}

					// After initialization the pending flag is set again once a new manager is in
					// place.
					if (this.IsInitialized)
						this.IsBindingPending = true;
				}
			}

			if (sourceChanged || memberChanged || noList)
			{
				if (this.IsUnbound)
				{
					if (this.BindingList != null && this.BindingList.Count > 0)
					{
						this.Layout.SetDefaultRowHeight(0);
						this.RefreshBindings();
					}
				}
				else
				{
					this.RefreshBindings();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public int GetFirstVisibleRow()
		{
			return this.Layout.FocusedView.GetTopRow();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public int GetVisibleRowCount()
		{
			// The number of rows from the focused view's top row up to its bottom row.
			return this.Layout.FocusedView.GetBottomRow() - this.Layout.FocusedView.GetTopRow();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ScrollToRow(int firstVisibleRow, int rowCount)
		{
			View view = this.Layout.FocusedView;
			// When the caller counts rows differently, the position is scaled by the ratio of the
			// counts: 100 view rows and a count of 50 double it. A count of 0 leaves it unscaled.
			if (rowCount != view.Rows.Count && rowCount > 0)
				firstVisibleRow = (int)((long)firstVisibleRow * view.Rows.Count / rowCount);
			// The target is capped at the row count, and the binding position then follows the new
			// top row, so the current record moves with the scroll.
			if (firstVisibleRow >= view.Rows.Count)
				firstVisibleRow = view.Rows.Count;
			view.ScrollToRowIndex(firstVisibleRow);
			this.ListBinding.Position = GetFirstVisibleRow();
		}

		void OnDataSourceDisposed(System.Object sender, EventArgs e)
		{
			// The disposed source is dropped by forcing a bind to nothing with an empty member.
			SetDataSource(null, new System.Windows.Forms.BindingMemberInfo(""), true);
		}

		internal void ClearSort()
		{
			// Every sort indicator is cleared before the list's own sort is removed. BindingList
			// must not be null.
			for (int count = this.Columns.Count, i = 0; i < count; i++)
			{
				this.Columns[i].sortIndicator = SortDirEnum.None;
			}
			this.BindingList.RemoveSort();
		}

		/// <summary>
		/// Refreshes everything after the list was replaced or reset, keeping the column layout. It
		/// resets row selection and the row count, clears sort indicators when the list reports no
		/// sort, then rebinds and repaints.
		/// </summary>
		internal virtual void RebuildFromSource()
		{
			this.ResetSelection(true);
			if (this.ListBinding != null)
			{
				int rowCount = this.ListBinding.List.Count;
				if (this.IsDesignMode())
					rowCount = 2;
				this.Layout.SetTopRow(rowCount);
			}
			else if (this.IsPreviewing || this.IsDesignMode())
			{
				this.Layout.SetTopRow(2);
			}

			if (this.IsSortSupported() && !this.BindingList.IsSorted)
			{
				// RemoveSort may raise ListChanged, so notifications are ignored while the sort is
				// cleared.
				this.IgnoreListChanges = true;
				this.ClearSort();
				this.IgnoreListChanges = false;
			}
			this.RefreshBindings();
			this.Layout.RefreshSplits();
			Invalidate();
		}

		void OnItemChanged(System.Object sender, ItemChangedEventArgs e)
		{
			if (this.ListBinding != null)
			{
				// An index of -1 means the whole list changed. If the manager now exposes a
				// different list object, the ListChanged subscription moves to it and the view is
				// rebuilt. The same list object is left alone.
				if (e.Index == -1)
				{
					if (this.BindingList != this.ListBinding.List)
					{
						if (this.BindingList != null && this.BindingList.SupportsChangeNotification)
							this.BindingList.ListChanged -= new ListChangedEventHandler(this.OnListChanged);
						this.BindingList = this.ListBinding.List as IBindingList;
						if (this.BindingList != null && this.BindingList.SupportsChangeNotification)
						{
							this.IgnoreListChanges = false;
							this.BindingList.ListChanged += new ListChangedEventHandler(this.OnListChanged);
						}
						this.RebuildFromSource();
					}
				}
				else
				{
					// A single item index is passed to Layout.NotifyItemRemoved, and the change
					// event is raised.
					this.Layout.NotifyItemRemoved(e.Index);
					this.RaiseChange(EventArgs.Empty);
				}
			}
		}

		internal virtual void OnCurrentRowChanged(int row)
		{
			this.Layout.SetDefaultColumnWidth(row);
		}

		void OnPositionChanged(System.Object sender, EventArgs e)
		{
			if (this.ListBinding != null)
			{
				// Edited values are tracked per row, so they are dropped when the current row
				// changes.
				this.EditedCellValues.Clear();
				this.OnCurrentRowChanged(this.CurrentRowIndex);
			}
		}

		void OnListChanged(System.Object sender, ListChangedEventArgs e)
		{
			if (this.IgnoreListChanges)
				return;

			// Item notifications are passed to the layout with the item's index: ItemAdded to
			// NotifyItemInserted, ItemChanged to NotifyItemRemoved, ItemDeleted to
			// NotifyItemChanged. Schema changes reload descriptors for a user-defined layout, or
			// rebuild a schema-driven one. Reset rebuilds from the source, and other change types,
			// such as ItemMoved, are ignored.
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					this.Layout.NotifyItemInserted(e.NewIndex);
					break;
				case ListChangedType.ItemChanged:
					this.Layout.NotifyItemRemoved(e.NewIndex);
					break;
				case ListChangedType.ItemDeleted:
					this.Layout.NotifyItemChanged(e.NewIndex);
					break;
				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorDeleted:
				case ListChangedType.PropertyDescriptorChanged:
					// RebuildColumns can change LayoutState, so it is saved first and restored
					// after the schema is refreshed.
					LayoutEnum saved = this.LayoutState;
					if (this.LayoutState == LayoutEnum.Modified && this.ListBinding != null)
						this.LoadDescriptors(this.ListBinding.GetItemProperties());
					else
						this.RebuildColumns();
					this.LayoutState = saved;
					break;
				case ListChangedType.Reset:
					this.RebuildFromSource();
					break;
			}
		}

		#region Edit Cycle

		/// <summary>
		/// First of the edit cycle.
		/// </summary>
		internal bool AddNewRow()
		{
			if (this.ListBinding != null)
			{
				CancelEventArgs e = new CancelEventArgs();
				OnBeforeInsert(e);
				if (e.Cancel)
				{
					return false;
				}

				this.ListBinding.EndEdit();
				this.Layout.NotifyItemRemoved(this.ListBinding.Position);
				OnAfterInsert(EventArgs.Empty);
				this.EditedCellValues.Clear();
			}
			return true;
		}

		/// <summary>
		/// In bound mode it moves to id only when id is below GetRowCount. When IsUnbound is false,
		/// the bookmark moves by the offset from the current one: from 5 to id 8 it asks
		/// UnboundGetRelativeBookmak(5, 3). Otherwise it returns false.
		/// </summary>
		internal bool TrySetCurrentRow(int id)
		{
			bool res = false;
			if (this.ListBinding != null)
			{
				if (id < this.GetRowCount())
				{
					this.CurrentRowBookmark = id;
					this.ListBinding.Position = id;
					res = true;
				}
			}
			else if (!this.IsUnbound)
			{
				res = true;
				this.CurrentRowBookmark = UnboundGetRelativeBookmak(this.CurrentRowBookmark, id - this.CurrentRowBookmark);
			}
			return res;
		}

		System.Data.DataView GetDataView()
		{
			// Returns null when the bound list is not a DataView, and SortBy and FilterBy then
			// pass the expression to the OnSort and OnFilter hooks instead.
			return this.ListBinding.List as System.Data.DataView;
		}

		internal bool IsSortSupported()
		{
			return this.BindingList != null && this.BindingList.SupportsSorting;
		}

		/// <summary>
		/// Sorts the bound list by the column's sort indicator, only for top-level columns with a
		/// descriptor and a list that supports sorting. AfterSort gets the field name, with " Desc"
		/// appended for a descending sort, for example "Name Desc".
		/// </summary>
		internal void ApplyColumnSort(C1DataColumn colId)
		{
			if (this.IsSortSupported() && colId.propertyDescriptor != null && colId.Level == 0)
			{
				if (colId.sortIndicator == SortDirEnum.None)
					return;
				this.BindingList.ApplySort(colId.propertyDescriptor, colId.sortIndicator == SortDirEnum.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
				string sort = colId.DataField;
				if (colId.sortIndicator != SortDirEnum.Ascending)
					sort += " Desc";
				OnAfterSort(new FilterEventArgs(sort));
			}
		}

		internal void SortBy(string sort)
		{
			System.Data.DataView view = this.GetDataView();
			if (view != null && this.IsSortAllowed)
			{
				// An invalid sort expression is reported through RaiseError instead of being
				// thrown.
				try
				{
					view.Sort = sort;
					OnAfterSort(new FilterEventArgs(sort));
				}
				catch (Exception ex)
				{
					ErrorEventArgs e = new ErrorEventArgs(ex);
					this.RaiseError(e);
				}
			}
			else
			{
				// With no DataView, or sorting turned off, the expression goes to OnSort for a
				// derived control to apply.
				OnSort(new FilterEventArgs(sort));
			}
		}

		internal void FilterBy(string filter)
		{
			System.Data.DataView view = this.GetDataView();
			if (view != null && this.isFilterAllowed)
			{
				try
				{
					// An invalid filter expression is reported through RaiseError instead of being
					// thrown.
					view.RowFilter = filter;
				}
				catch (Exception ex)
				{
					ErrorEventArgs e = new ErrorEventArgs(ex);
					this.RaiseError(e);
				}
			}
			else
			{
				OnFilter(new FilterEventArgs(filter));
			}
		}

		#endregion

		internal C1DataColumn GetColumn(int index)
		{
			return this.Columns[index];
		}

		/// <summary>
		/// Preview and design time report two placeholder rows. At run time the list's item count
		/// is used, or 0 with no binding.
		/// </summary>
		internal int GetRowCount()
		{
			int count = 0;
			if (this.IsPreviewing || this.IsDesignMode())
				count = 2;
			else if (!this.DesignMode && this.ListBinding != null)
				count = this.ListBinding.List.Count;
			return count;
		}

		#region Unbound mode

		/// <summary>
		/// Hooks for a derived control that supplies its own rows. The defaults return empty text
		/// and zero bookmarks and do nothing on add or delete.
		/// </summary>
		protected virtual object UnboundGetData(int row, C1DataColumn dc)
		{
			return "";
		}

		protected virtual void UnboundColUpdate(C1DataColumn dc, string value)
		{
			this.MarkCellEdited(dc);
		}

		protected virtual int UnboundGetRelativeBookmak(int start, int offset)
		{
			return 0;
		}

		protected virtual void UnboundAddRow()
		{
		}

		protected virtual void UnboundDeleteRow()
		{
		}

		protected virtual int UnboundGetMaxRow()
		{
			return 0;
		}

		/// <summary>
		/// first = true sets IsUnbound to false and sizes the views from GetRowCount. Every call
		/// relays the splits and repaints.
		/// </summary>
		protected void UnboundReset(bool first)
		{
			if (first)
			{
				this.IsUnbound = false;
				this.Layout.SetTopRow(this.GetRowCount());
			}
			this.Layout.RefreshSplits();
			Invalidate();
		}

		#endregion

		/// <summary>
		/// With IsUnbound false it is the stored bookmark. Otherwise it is the currency manager's
		/// position, or 0 with no binding. Any exception reading it gives -1.
		/// </summary>
		internal int CurrentRowIndex
		{
			get
			{
				try
				{
					if (!this.IsUnbound)
						return this.CurrentRowBookmark;
					return this.ListBinding != null ? this.ListBinding.Position : 0;
				}
				catch
				{
					return -1;
				}
			}
		}

		#region Cell values

		/// <summary>
		/// The preview shows each column's caption in row 0 and its DataField in the other rows. An
		/// array element is returned whole, and any other row is read through the path overload
		/// with a one-level path.
		/// </summary>
		internal virtual object GetCellValue(int a, C1DataColumn b)
		{
			if (this.IsPreviewing)
			{
				if (a != 0)
					return b.DataField;
				return b.Caption;
			}
			if (this.ListBinding != null)
			{
				if (this.ListBinding.List is Array)
					return this.ListBinding.List[a];
				int[] s = new int[1];
				s[0] = a;
				return this.GetCellValue(s, b);
			}
			return UnboundGetData(a, b);
		}

		/// <summary>
		/// Reads descriptor b from top-level row a. It returns an empty string when there is no
		/// binding, the index is out of range, or the item is null, and an array element is
		/// returned whole.
		/// </summary>
		internal object GetPropertyValue(int a, PropertyDescriptor b)
		{
			if (this.ListBinding == null || this.DataSourceObject == null)
				return "";

			// check if the value of the datafield is outside of valid range
			if (a < 0 || a > this.ListBinding.List.Count - 1)
				return "";

			// if datasource is array, simply return the index'th element
			if (this.ListBinding.List is Array)
				return this.ListBinding.List[a];

			// else, return the property field of that element
			object o = this.ListBinding.List[a];
			if (o != null)
				return b.GetValue(o);
			return "";
		}

		/// <summary>
		/// aa is a path of row indexes: aa[0] is the top-level row, and aa[k] picks a child row at
		/// level k. Level 0 reads the descriptor from the item. Deeper levels follow
		/// RelationDescriptors one level at a time, using DataRow.GetChildRows for DataRowView
		/// items and the list-valued property (or its IListSource list) for other items. For
		/// example, level 2 with {3, 1, 4} reads child 4 of child 1 of row 3.
		/// </summary>
		internal virtual object GetCellValue(int[] aa, C1DataColumn t)
		{
			if (this.IsPreviewing)
			{
				if (aa[0] != 0)
					return t.DataField;
				return t.Caption;
			}

			if (this.ListBinding == null || this.DataSourceObject == null)
				return "";

			// check if the value of the datafield is outside of valid range
			if (aa[0] < 0 || aa[0] > this.ListBinding.List.Count - 1)
				return "";

			// A column with no DataField is unbound: its value comes from the UnboundColumnFetch
			// hook, which gets the row and the column's index in Columns.
			if (t.DataField.Length == 0)
			{
				UnboundColumnFetchEventArgs e = new UnboundColumnFetchEventArgs(aa[0], this.Columns.IndexOf(t));
				this.RaiseUnboundColumnFetch(e);
				return e.Value;
			}

			if (t.propertyDescriptor == null)
				return "";

			object o = this.ListBinding.List[aa[0]];
			if (o != null)
			{
				if (t.Level == 0)
				{
					return t.propertyDescriptor.GetValue(o);
				}

				System.Data.DataRowView dr = o as System.Data.DataRowView;
				if (dr != null)
				{
					System.Data.DataRow[] rows = dr.Row.GetChildRows(((PropertyDescriptor)this.RelationDescriptors[0]).Name);
					for (int i = 1; i < t.Level; i++)
					{
						rows = rows[aa[i]].GetChildRows(((PropertyDescriptor)this.RelationDescriptors[i]).Name);
					}
					// When the last level has no child rows, the method ends with an empty string.
					if (rows.Length != 0)
					{
						// return the property field of that element
						return rows[aa[t.Level]][t.DataField];
					}
				}
				else
				{
					object oeach = ((PropertyDescriptor)this.RelationDescriptors[0]).GetValue(o);
					IListSource oeachList = oeach as IListSource;
					IList returnable = null;
					if (oeachList != null)
						returnable = oeachList.GetList();
					else
						returnable = oeach as IList;
					for (int i = 1; i < t.Level; i++)
					{
						oeach = ((PropertyDescriptor)this.RelationDescriptors[i]).GetValue(returnable[aa[i]]);
						oeachList = oeach as IListSource;
						if (oeachList != null)
							returnable = oeachList.GetList();
						else
							returnable = oeach as IList;
					}
					o = returnable[aa[t.Level]];
					return t.propertyDescriptor.GetValue(o);
				}
			}
			return "";
		}

		/// <summary>
		/// A null value gives an empty string. Any other value gives its ToString() text.
		/// </summary>
		internal virtual string GetCellString(int a, C1DataColumn b)
		{
			object c = GetCellValue(a, b);
			if (c != null)
				return c.ToString();
			return "";
		}

		internal virtual string GetCellString(int[] aa, C1DataColumn t)
		{
			object c = GetCellValue(aa, t);
			if (c != null)
				return c.ToString();
			return "";
		}

		internal string GetCellText(C1DataColumn t)
		{
			return GetCellString(this.CurrentRowIndex, t);
		}

		internal virtual object GetCurrentCellValue(C1DataColumn t)
		{
			return GetCellValue(this.CurrentRowIndex, t);
		}

		/// <summary>
		/// Records an edit of column t in the current row, and only when bound.
		/// </summary>
		internal void MarkCellEdited(C1DataColumn t)
		{
			if (this.ListBinding != null)
			{
				int[] aa = new int[1];
				aa[0] = this.CurrentRowIndex;

				this.MarkCellEditedAt(aa, t);
			}
		}

		/// <summary>
		/// The first edit of a column in the row stores the cell's value as a string at that moment
		/// and repaints the cell through NotifyColumnMoved. Later edits of the same column only
		/// raise the change hook, which runs on every call.
		/// </summary>
		internal void MarkCellEditedAt(int[] aa, C1DataColumn t)
		{
			// event with cache opportunity in order to not repaint split in view
			if (!this.EditedCellValues.Contains(t))
			{
				int row = this.CurrentRowIndex;
				object o = GetCellValue(aa, t);
				this.EditedCellValues.Add(t, o != null ? o.ToString() : string.Empty);
				this.Layout.NotifyColumnMoved(row, t);
			}
			OnChange(EventArgs.Empty);
		}

		internal bool HasEditedCells()
		{
			return this.EditedCellValues.Count > 0;
		}

		internal bool IsCellEdited(C1DataColumn t)
		{
			return this.EditedCellValues.Count > 0 && this.EditedCellValues.Contains(t);
		}

		/// <summary>
		/// Undoes the tracked edit of column t. When it was the only edited column, the whole row
		/// edit is cancelled through the currency manager. Otherwise the stored string is written
		/// back without being tracked again. The row and the cell are repainted either way.
		/// </summary>
		internal void CancelCellEdit(C1DataColumn t)
		{
			if (this.EditedCellValues.Count > 0 && this.EditedCellValues.Contains(t))
			{
				string initialValue = this.EditedCellValues[t].ToString();

				this.EditedCellValues.Remove(t);
				if (this.EditedCellValues.Count == 0)
				{
					this.ListBinding.CancelEdit();
					this.EditedCellValues.Clear();
				}
				else
				{
					SetCellValue(t, initialValue, false);
				}
				this.Layout.NotifyItemRemoved(this.CurrentRowIndex);
				this.Layout.NotifyColumnMoved(this.CurrentRowIndex, t);
			}
		}

		internal virtual bool SetCellValue(C1DataColumn t, string val)
		{
			return SetCellValue(t, val, true);
		}

		/// <summary>
		/// Cell editing endproc. Update data in a datasource row.
		/// </summary>
		internal virtual bool SetCellValue(C1DataColumn t, string val, bool fChangeDataBindManger)
		{
			if (this.ListBinding != null)
			{
				try
				{
					int bi = this.ListBinding.Position;
					IEditableObject cie = this.ListBinding.List[bi] as IEditableObject;
					if (cie != null)
						cie.BeginEdit();

					if (t.propertyDescriptor != null)
						t.propertyDescriptor.SetValue(this.ListBinding.List[bi], val);

					// Callers that restore a value, such as CancelCellEdit, pass false, so the
					// restore is not recorded as a new edit.
					if (fChangeDataBindManger)
						this.MarkCellEdited(t);
				}
				catch (Exception ex)
				{
					ErrorEventArgs e = new ErrorEventArgs(ex);
					this.RaiseError(e);
					if (!e.Handled)
						return false;
				}
			}
			else if (!this.IsUnbound)
			{
				UnboundColUpdate(t, val);
			}

			return true;
		}

		/// <summary>
		/// Path form of SetCellValue, walking the levels the same way GetCellValue(int[], ...)
		/// does. Only level 0 opens an IEditableObject edit and records the edit. A DataRow path
		/// with no child rows at the last level returns false. Errors go to RaiseError: handled
		/// gives true and unhandled gives false.
		/// </summary>
		internal virtual bool SetCellValueAt(int[] aa, C1DataColumn t, string val)
		{
			object o = this.ListBinding.List[aa[0]];
			if (o != null)
			{
				if (t.Level == 0)
				{
					try
					{
						IEditableObject cie = o as IEditableObject;
						if (cie != null)
							cie.BeginEdit();
						if (t.propertyDescriptor != null)
							t.propertyDescriptor.SetValue(o, val);
						this.MarkCellEdited(t);
					}
					catch (Exception ex)
					{
						ErrorEventArgs e = new ErrorEventArgs(ex);
						this.RaiseError(e);
						if (!e.Handled)
							return false;
					}
					return true;
				}

				System.Data.DataRowView dr = o as System.Data.DataRowView;
				if (dr != null)
				{
					try
					{
						System.Data.DataRow[] rows = dr.Row.GetChildRows(((PropertyDescriptor)this.RelationDescriptors[0]).Name);
						for (int i = 1; i < t.Level; i++)
						{
							rows = rows[aa[i]].GetChildRows(((PropertyDescriptor)this.RelationDescriptors[i]).Name);
						}
						if (rows.Length != 0)
						{
							rows[aa[t.Level]][t.DataField] = val;
							return true;
						}
					}
					catch (Exception ex)
					{
						ErrorEventArgs e = new ErrorEventArgs(ex);
						this.RaiseError(e);
						if (!e.Handled)
							return false;
						return true;
					}
				}
				else
				{
					try
					{
						object oeach = ((PropertyDescriptor)this.RelationDescriptors[0]).GetValue(o);
						IListSource oeachList = oeach as IListSource;
						IList returnable = null;
						if (oeachList != null)
							returnable = oeachList.GetList();
						else
							returnable = oeach as IList;
						for (int i = 1; i < t.Level; i++)
						{
							oeach = ((PropertyDescriptor)this.RelationDescriptors[i]).GetValue(returnable[aa[i]]);
							oeachList = oeach as IListSource;
							if (oeachList != null)
								returnable = oeachList.GetList();
							else
								returnable = oeach as IList;
						}
						o = returnable[aa[t.Level]];
						t.propertyDescriptor.SetValue(o, val);
						return true;
					}
					catch (Exception ex)
					{
						ErrorEventArgs e = new ErrorEventArgs(ex);
						this.RaiseError(e);
						if (!e.Handled)
							return false;
						return true;
					}
				}
			}
			else if (!this.IsUnbound && t.Level == 0)
			{
				UnboundColUpdate(t, val);
				return true;
			}

			return false;
		}
		#endregion

		#region Editing, Move, Delete, Add and Cancel

		/// <summary>
		/// Deletes row regarding selections.
		/// </summary>
		internal bool DeleteRowAt(int rowIndex)
		{
			int[] aa = new int[1];
			aa[0] = rowIndex;

			// Deletes the top-level row given by a one-level path.
			return this.DeleteRowAtPath(aa);
		}

		internal bool DeleteSelectedRow()
		{
			// Deletes only when exactly one row is selected, and otherwise returns false.
			if (this.SelectedRows.Count != 1)
				return false;

			int[] aa = new int[1];
			aa[0] = this.SelectedRows[0];

			return DeleteRowAtPath(aa);
		}

		/// <summary>
		/// Removes the top-level row aa[0], and deeper path entries are not used. It returns false
		/// with no binding, when deleting is not allowed, when the list is empty, or when a
		/// BeforeDelete handler cancels. An exception from the removal is caught, and the method
		/// then returns false instead of raising AfterDelete.
		/// </summary>
		internal bool DeleteRowAtPath(int[] aa)
		{
			if (this.ListBinding == null)
				return false;

			if (!this.AllowDelete)
				return false;

			if (this.ListBinding.List.Count == 0)
				return false;

			CancelEventArgs e = new CancelEventArgs();
			OnBeforeDelete(e);
			if (e.Cancel)
			{
				return false;
			}

			try
			{
				this.ListBinding.RemoveRow(aa[0]);
				OnAfterDelete(EventArgs.Empty);
				return true;
			}
			catch { }
			return false;
		}

		/// <summary>
		/// add new row move current row to the new created one for editing
		/// </summary>
		internal bool AddNewRecord()
		{
			// In bound mode, when AllowAddNew is false nothing is added, yet true is still
			// returned. A cancelled BeforeInsert returns false. A new row sets IsNewRowPending.
			// When IsUnbound is false, the row comes from UnboundAddRow.
			if (this.ListBinding != null)
			{
				if (this.AllowAddNew)
				{
					CancelEventArgs e = new CancelEventArgs();
					OnBeforeInsert(e);
					if (e.Cancel)
					{
						return false;
					}

					this.ListBinding.AddNewRow();
					OnAddNew(EventArgs.Empty);

					this.IsNewRowPending = true;
				}
			}
			else if (!this.IsUnbound)
			{
				CancelEventArgs e = new CancelEventArgs();
				OnBeforeInsert(e);
				if (e.Cancel)
				{
					return false;
				}

				UnboundAddRow();
				OnAddNew(EventArgs.Empty);
			}

			return true;
		}

		internal void CancelNewRecord()
		{
			if (this.AllowAddNew)
				this.ListBinding.CancelEdit();
		}
		#endregion

		internal GridLines GetGridLines()
		{
			return this.GridLineOptions;
		}

		/// <summary>
		/// Counts the child items at the given level under the path aa, following the same relation
		/// walk as GetCellValue(int[], ...).
		/// </summary>
		internal int GetChildRowCount(int[] aa, int level)
		{
			object o = this.ListBinding.List[aa[0]];
			if (o == null)
				return 0;

			System.Data.DataRowView dr = o as System.Data.DataRowView;
			if (dr != null)
			{
				System.Data.DataRow[] rows = dr.Row.GetChildRows(((PropertyDescriptor)this.RelationDescriptors[0]).Name);
				for (int i = 1; i < level; i++)
				{
					rows = rows[aa[i]].GetChildRows(((PropertyDescriptor)this.RelationDescriptors[i]).Name);
				}
				return rows.Length;
			}
			else
			{
				object oeach = ((PropertyDescriptor)this.RelationDescriptors[0]).GetValue(o);
				IListSource oeachList = oeach as IListSource;
				IList returnable = null;
				if (oeachList != null)
					returnable = oeachList.GetList();
				else
					returnable = oeach as IList;
				for (int i = 1; i < level; i++)
				{
					oeach = ((PropertyDescriptor)this.RelationDescriptors[i]).GetValue(returnable[aa[i]]);
					oeachList = oeach as IListSource;
					if (oeachList != null)
						returnable = oeachList.GetList();
					else
						returnable = oeach as IList;
				}
				return returnable.Count;
			}
		}

		/// <summary>
		/// Returns true if list is running in design mode.
		/// </summary>
		internal bool IsDesignMode()
		{
			return this.DesignMode;
		}

		/// <summary>
		/// Scroll to certain relative position.
		/// </summary>
		internal void ScrollColumns(int numCols, int numRows)
		{
			View view = this.Layout.FocusedView;
			if (numRows != 0)
			{
				int topRow = view.GetTopRow();
				topRow = Math.Max(0, topRow + numRows);
				if (topRow >= this.GetRowCount())
					topRow = this.GetRowCount() - 1;
				view.ScrollToRowIndex(topRow);
			}
			if (numCols != 0)
			{
				int iC;
				if (numCols > 0)
				{
					int lastCol = view.GetLastVisibleColumn();
					int lastAvailable = view.GetPrevVisibleColumn(view.ColumnCount - 1);
					if (lastCol == lastAvailable && !view.IsColumnPartiallyVisible(lastCol))
						return;
					if (numCols + view.GetFirstVisibleColumn() > view.GetPrevVisibleColumn(view.ColumnCount - 1))
						iC = -1;
					else
						iC = view.FirstVisibleColumn(view.GetFirstVisibleColumn() + numCols);
				}
				else if (view.GetFirstVisibleColumn() == view.FirstVisibleColumn(0))
					iC = -1;
				else
					iC = view.GetPrevVisibleColumn(view.GetFirstVisibleColumn() + numCols);

				if (iC >= 0)
				{
					view.ScrollToColumn(iC);
					return;
				}
				throw new Exception(Strings.InvalidColumnOffset);
			}
		}

		#region Resetting/Clearing/Unloading methods

		/// <summary>
		/// Clears all selections; columns are rebuilt while datasource would not be changed.
		/// </summary>
		internal void RefreshColumns(bool keepLayout)
		{
			this.SelectedColumns.Clear();
			this.SelectedRows.Clear();

			int reqRow = 0;
			if (this.ListBinding != null)
				reqRow = this.ListBinding.List.Count;
			if (this.IsDesignMode())
				reqRow = 2;

			if (keepLayout)
			{
				this.BuildRelationColumns(0, null, null);
				this.Layout.SetTopRow(reqRow);
			}
			else
			{
				this.Columns.Clear();
				PropertyDescriptorCollection pcol = this.ListBinding.GetItemProperties();
				this.BuildSchema(pcol);
				this.Layout.ForwardColumnsChanged(this.Columns);
				this.Layout.SetTopRow(reqRow);
			}

			this.Layout.ReapplyFixedRows();
			this.Layout.RefreshSplits();
			Invalidate();
		}

		/// <summary>
		/// A user-defined or loaded layout keeps its columns and only rebinds them. A schema-driven
		/// layout is regenerated from the bound schema, which needs a binding. The selections are
		/// cleared first.
		/// </summary>
		internal void RefreshColumns()
		{
			this.SelectedColumns.Clear();
			this.SelectedRows.Clear();

			int reqRow = 0;
			if (this.ListBinding != null)
				reqRow = this.ListBinding.List.Count;
			if (this.IsDesignMode())
				reqRow = 2;

			if (this.LayoutState == LayoutEnum.Modified || this.IsLayoutLoaded)
			{
				this.BuildRelationColumns(0, null, null);
				this.Layout.ForwardColumnsChanged(this.Columns);
				this.Layout.SetTopRow(reqRow);
				this.Layout.RefreshSplits();
				Invalidate();
				return;
			}

			if (this.LayoutState == LayoutEnum.None)
			{
				this.Columns.Clear();
				PropertyDescriptorCollection pcol = this.ListBinding.GetItemProperties();
				this.BuildSchema(pcol);
				this.Layout.ForwardColumnsChanged(this.Columns);
				this.Layout.RefreshSplits();
				Invalidate();
			}
		}

		/// <summary>
		/// Takes a snapshot of the columns and splits the first time only. Later calls keep that
		/// first snapshot and only set HasColumnsCache.
		/// </summary>
		internal void ImageKeys()
		{
			this.HasColumnsCache = true;
			if (this.SavedColumns == null)
			{
				this.SavedColumns = this.Columns.Clone();
				this.SavedSplits = this.CloneSplits();
			}
		}

		/// <summary>
		/// Restores split settings from the snapshot only when the column count and split count
		/// both still match, and does nothing otherwise. Columns are not copied back.
		/// </summary>
		internal void RestoreColumnLayout()
		{
			if (this.SavedColumns == null)
				return;

			if (this.SavedColumns.Count != this.Columns.Count)
				return;

			int splitCount = this.Splits.Count;
			if (splitCount != this.SavedSplits.Count)
				return;

			for (int i = 0; i < splitCount; i++)
			{
				this.Splits[i].CopyFrom(this.SavedSplits[i]);
			}
		}

		internal void NotifySplitsFontChanged()
		{
			foreach (View view in this.Splits)
			{
				view.OnHeaderFontChanged();
			}
		}

		internal void NotifySplitsFontReset()
		{
			foreach (View view in this.Splits)
			{
				view.OnFooterFontChanged();
			}
		}

		#endregion

		#region Public properties
		/// <summary>
		/// Determines the appearance of the control.
		/// </summary>
		[DefaultValue(System.Windows.Forms.BorderStyle.Fixed3D)]
		[C1Category("Appearance")]
		[C1Description("Frame.BorderStyle", "Returns or sets the border style for the control.")]
		[C1.Win.CybeLor.Design.Layout]
		public System.Windows.Forms.BorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				// An unchanged value does nothing. A change recreates the window handle, because
				// CreateParams applies the border only when the window is created.
				if (value != this.borderStyle)
				{
					this.borderStyle = value;

					// recreate window
					RecreateHandle();

					this.RefreshLayout();
				}
			}
		}

		[C1Category("Behavior", "Behavior")]
		[C1Description("Frame.AllowSort", "Returns or sets whether or not column sort is allowed.")]
		[DefaultValue(true)]
		[C1.Win.CybeLor.Design.Layout]
		public bool AllowSort
		{
			get
			{
				return this.IsSortAllowed;
			}
			set
			{
				// Affects only SortBy's DataView path, and a false value sends the sort expression
				// to OnSort instead.
				this.IsSortAllowed = value;
			}
		}

		internal virtual bool IsDesignTimeLayout()
		{
			return this.DesignMode;
		}

		/// <summary>
		/// Determines the caption for list.
		/// </summary>
		[C1Category("Appearance")]
		[DefaultValue("CybeLor .Net")]
		[C1Description("Frame.Caption", "Returns or sets the caption for list.")]
		[C1.Win.CybeLor.Design.Layout]
		[Localizable(true)]
		public string Caption
		{
			get
			{
				return this.CaptionText;
			}
			// The splits are scaled from the area before the change to the area after it, because
			// adding or removing the caption text moves ClientArea.
			set
			{
				if (this.CaptionText != value)
				{
					this.CaptionText = value;
					Rectangle z = this.ClientArea;
					UpdateCaptionArea();
					this.Layout.ResizeLayout(z, this.ClientArea);
					RefreshLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Determines the height of the Caption area of the list.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("Frame.CaptionHeight", "Returns or sets the height of the list caption area.")]
		[C1.Win.CybeLor.Design.Layout]
		public int CaptionHeight
		{
			// An unset height (-1) reports the font-derived caption row height.
			get
			{
				if (this.captionHeight < 0)
				{
					return this.CaptionRowHeight;
				}
				return this.captionHeight;
			}
			set
			{
				// -1 returns to the font-derived height. Anything smaller throws. 0 or more fixes
				// the height, and such a value is serialized.
				if (value < -1)
					throw new ArgumentOutOfRangeException("CaptionHeight");

				this.captionHeight = value;
				// When the new value equals the current row height, nothing is laid out again.
				if (this.CaptionRowHeight != value)
				{
					if (value == -1)
						ResetCaptionHeight();
					else
						this.CaptionRowHeight = value;
					UpdateCaptionArea();
					// Notify splits of the changes
					this.Layout.ResizeLayout(this.PreviousClientArea, this.ClientArea);
					this.PreviousClientArea = this.ClientArea;
					RefreshLayout();
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeCaptionHeight()
		{
			return this.captionHeight >= 0;
		}

		protected virtual void ResetCaptionHeight()
		{
			// Takes effect only while the height follows the font: font height + 4, for example 17
			// for a 13-pixel font.
			if (!ShouldSerializeCaptionHeight() && this.CaptionStyle != null && this.CaptionStyle.Font != null)
				this.CaptionRowHeight = this.CaptionStyle.Font.Height + 4;
		}

		/// <summary>
		/// Determines the object field, property and object from which data is listed.
		/// </summary>
		[C1Category("Data")]
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[C1Description("Frame.DataMember", "Returns or sets the name of the data member used to populate the control.")]
		public string DataMember
		{
			get
			{
				return this.DataMemberInfo.BindingMember;
			}
			set
			{
				// Ignored when IsUnbound is false. If binding throws, the previous member is put
				// back.
				if (!this.IsUnbound)
					return;
				System.Windows.Forms.BindingMemberInfo save = this.DataMemberInfo;
				try
				{
					SetDataSource(this.DataSourceObject, new System.Windows.Forms.BindingMemberInfo(value), false);
				}
				catch (Exception)
				{
					this.DataMemberInfo = save;
				}
			}
		}

		/// <summary>
		/// Specifies the data source object used to bind the control to.
		/// </summary>
		[C1Category("Data")]
		[DefaultValue((string)null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[C1Description("Frame.DataSource", "Specifies the data source object used to bind the control to.")]
		[AttributeProvider(typeof(IListSource))]
		public object DataSource
		{
			get
			{
				// While IsDataSourceHidden is set, the getter reports null, and the binding itself
				// is unchanged.
				if (this.IsDataSourceHidden)
				{
					return null;
				}
				return this.DataSourceObject;
			}
			set
			{
				// A new source clears the fields at run time unless a layout was loaded, and then
				// binds with the current member. A null source also clears DataMember. A loaded
				// layout gets its relation flags reapplied.
				if (value != this.DataSourceObject)
				{
					if (!this.IsUnbound)
						return;
					bool layout = this.IsLayoutLoaded;
					if (!this.DesignMode && !this.IsLayoutLoaded)
						this.ClearFields();

					SetDataSource(value, this.DataMemberInfo, false);
					if (value == null)
						this.DataMember = "";
					else if (layout)
						this.BuildRelationColumns(0, null, null);

					this.Layout.RefreshSplits();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Determines whether the list constantly displays information as it scrolls.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(true)]
		[C1Description("Frame.ScrollTrack", "Determines whether the list constantly displays information as it scrolls.")]
		[C1.Win.CybeLor.Design.Layout]
		public bool ScrollTrack
		{
			get
			{
				return this.scrollTrack;
			}
			set
			{
				this.scrollTrack = value;
			}
		}

		/// <summary>
		/// Determines the serialized state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[C1.Win.CybeLor.Design.PropBag]
		[C1.Win.CybeLor.Design.Layout]
		public string PropBag
		{
			get
			{
				return this.PropBlob.Props;
			}
			set
			{
				// The blob is loaded only when the property bag is locked, before initialization
				// ends, or in a design-time layout. Any other set is ignored.
				if (!this.IsPropBagLocked && this.IsInitialized && !this.IsDesignTimeLayout())
					return;
				this.PropBlob.Load(value);

				foreach (View view in this.Splits)
				{
					view.ShowColumnHeaders = this.ScrollWheelEnabled;
				}

				this.Layout.RefreshSplits();
				this.Layout.UpdateBorders();
				Invalidate();

				// A fresh blob replaces the one just loaded, so the next read serializes the
				// current state.
				this.PropBlob = new Blob(this);
			}
		}

		/// <summary>
		/// Image collection property needed for serialization.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[C1.Win.GaldaTia.Util.Xml.Serialization.CollectionElementType(typeof(System.Drawing.Image))]
		[C1.Win.CybeLor.Design.Layout]
		public C1PropImagesCollection Images
		{
			get
			{
				return this.ImageItems;
			}
			// The setter does nothing. Content serialization fills the collection returned by the
			// getter instead.
			set
			{
			}
		}
		#endregion

		#region Invalidate methods
		/// <summary>
		/// Forces real repainting in a control if not locked.
		/// </summary>
		public void Invalidate()
		{
			if (!IsUpdating)
				base.Invalidate();
		}

		/// <summary>
		/// Forces real repainting in a certain region if not locked.
		/// </summary>
		/// <param name="region"></param>
		public void Invalidate(System.Drawing.Region region)
		{
			if (!IsUpdating)
				base.Invalidate(region);
		}

		/// <summary>
		/// Forces real repainting in a certain rectangle if not locked.
		/// </summary>
		/// <param name="rc"></param>
		public void Invalidate(Rectangle rc)
		{
			if (!IsUpdating)
				base.Invalidate(rc);
		}

		#endregion

		/// <summary>
		/// Temporary blocks all Invalidate calls.
		/// </summary>
		public virtual void BeginUpdate()
		{
			// Before the handle exists the call is not counted. The first counted call suspends
			// binding.
			if (!IsHandleCreated)
				return;

			if (this.UpdateCount == 0)
				SuspendBinding();

			this.UpdateCount++;
		}

		/// <summary>
		/// Reset Invalidate locking and repaint control immediatly.
		/// </summary>
		public virtual void EndUpdate()
		{
			// Unbalanced calls are tolerated: a count that falls to zero or below is reset to
			// zero, and the control repaints. Binding resumes only when the count reaches exactly
			// zero. For example, Begin, Begin, End leaves 1, and the next End resumes and
			// repaints.
			this.UpdateCount--;
			if (!IsUpdating)
			{
				// resume at the last EndUpdate
				if (this.UpdateCount == 0)
					ResumeBinding();
				this.UpdateCount = 0;
				Invalidate();
			}
		}

		internal bool IsUpdating
		{
			get
			{
				return this.UpdateCount > 0;
			}
		}

		/// <summary>
		/// Counts down when control repainting should be locked.
		/// </summary>
		private int UpdateCount
		{
			get
			{
				return this.updateCount;
			}
			set
			{
				this.updateCount = value;
			}
		}

		#region Visual style

		/// <summary>
		/// An inherited visual style is left alone. Otherwise the control goes back to Custom, and
		/// the tracker forgets the value it held.
		/// </summary>
		protected virtual void ResetVisualStyle()
		{
			if (this.visualStyleTracker.IsInherited)
				return;
			this.VisualStyle = C1.Win.CybeLor.VisualStyle.Custom;
			this.visualStyleTracker.Reset();
		}

		protected virtual bool ShouldSerializeVisualStyle()
		{
			// Not serialized when inherited, or when it is Custom.
			if (this.visualStyleTracker.IsInherited)
				return false;
			return this.VisualStyle != C1.Win.CybeLor.VisualStyle.Custom;
		}

		[C1Description("Frame.VisualStyle", "Gets or sets a value that determines the overall appearance of the control.")]
		[Browsable(true)]
		[Category("Appearance")]
		public VisualStyle VisualStyle
		{
			// The style is derived from the renderer's type. A null renderer, or any other
			// renderer, reports Custom.
			get
			{
				if (this.renderer is NoOpGridRenderer)
					return C1.Win.CybeLor.VisualStyle.System;
				if (this.renderer is BlueGridRenderer)
					return C1.Win.CybeLor.VisualStyle.Office2007Blue;
				if (this.renderer is SilverGridRenderer)
					return C1.Win.CybeLor.VisualStyle.Office2007Silver;
				if (this.renderer is GrayGridRenderer)
					return C1.Win.CybeLor.VisualStyle.Office2007Black;
				if (this.renderer is OfficeBlueRenderer)
					return C1.Win.CybeLor.VisualStyle.Office2010Blue;
				if (this.renderer is OfficeSilverRenderer)
					return C1.Win.CybeLor.VisualStyle.Office2010Silver;
				if (this.renderer is OfficeBlackRenderer)
					return C1.Win.CybeLor.VisualStyle.Office2010Black;
				return C1.Win.CybeLor.VisualStyle.Custom;
			}
			set
			{
				// Office styles also overwrite the Selected style's colours. Switching later to
				// System or Custom keeps the colours already set.
				if (value != this.VisualStyle)
				{
					switch (value)
					{
						case C1.Win.CybeLor.VisualStyle.Custom:
							this.renderer = null;
							break;
						case C1.Win.CybeLor.VisualStyle.System:
							this.renderer = new NoOpGridRenderer();
							break;
						case C1.Win.CybeLor.VisualStyle.Office2007Blue:
							this.SelectedStyle.ForeColor = this.NormalStyle.ForeColor;
							this.SelectedStyle.BackColor = Color.FromArgb(239, 239, 247);
							this.renderer = new BlueGridRenderer();
							break;
						case C1.Win.CybeLor.VisualStyle.Office2007Silver:
							this.SelectedStyle.ForeColor = this.NormalStyle.ForeColor;
							this.SelectedStyle.BackColor = Color.FromArgb(239, 239, 247);
							this.renderer = new SilverGridRenderer();
							break;
						case C1.Win.CybeLor.VisualStyle.Office2007Black:
							this.SelectedStyle.ForeColor = this.NormalStyle.ForeColor;
							this.SelectedStyle.BackColor = Color.FromArgb(239, 239, 247);
							this.renderer = new GrayGridRenderer();
							break;
						case C1.Win.CybeLor.VisualStyle.Office2010Blue:
							this.SelectedStyle.ForeColor = this.NormalStyle.ForeColor;
							this.SelectedStyle.BackColor = Color.FromArgb(183, 219, 255);
							this.renderer = new OfficeBlueRenderer();
							break;
						case C1.Win.CybeLor.VisualStyle.Office2010Silver:
							this.SelectedStyle.ForeColor = this.NormalStyle.ForeColor;
							this.SelectedStyle.BackColor = Color.FromArgb(183, 219, 255);
							this.renderer = new OfficeSilverRenderer();
							break;
						case C1.Win.CybeLor.VisualStyle.Office2010Black:
							this.SelectedStyle.ForeColor = this.NormalStyle.ForeColor;
							this.SelectedStyle.BackColor = Color.FromArgb(183, 219, 255);
							this.renderer = new OfficeBlackRenderer();
							break;
					}
					OnVisualStyleChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		[C1Description("Frame.VisualStyleChanged", "Occurs when the VisualStyle property changes.")]
		public event EventHandler VisualStyleChanged;

		protected void OnVisualStyleChanged(EventArgs e)
		{
			if (this.VisualStyleChanged != null)
				this.VisualStyleChanged(this, e);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue((string)null)]
		public GridRenderer Renderer
		{
			get
			{
				return this.renderer;
			}
			set
			{
				// Setting a renderer directly also changes what VisualStyle reports, because that
				// property is derived from the renderer's type.
				this.renderer = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Returns None when there is no renderer. Otherwise it passes the cell to the renderer and
		/// returns the flags the renderer set, which tell the caller which parts it still has to
		/// draw.
		/// </summary>
		internal DrawCellFlags DrawOwnerCell(Graphics graphics, Rectangle rect, int row, int split, int col, string text, Style style, GridRenderer.CellType cellType)
		{
			if (this.Renderer == null)
				return DrawCellFlags.None;
			OwnerDrawCellEventArgs e = new OwnerDrawCellEventArgs(graphics, rect, row, split, col, text, style);
			this.Renderer.OnDrawCell(this, e, cellType);
			return e.DrawCellFlags;
		}

		#endregion

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);
			// The right-to-left setting goes into the Normal style, and the splits are laid out
			// again.
			this.StyleTable.GetNormal().SetAttribute(AttributeFlags.RTL, RightToLeft == System.Windows.Forms.RightToLeft.Yes);
			this.RefreshLayoutSize();
		}

		protected internal virtual bool canCreateSplits()
		{
			// The base does not allow split creation, and derived controls override this to allow
			// it.
			return false;
		}

		#region Specific event method Overries for ListBase

		/// <summary>
		/// Fires after the column data has been changed.
		/// </summary>
		protected virtual void OnAfterColUpdate(ColEventArgs e)
		{
		}

		/// <summary>
		/// Fires after a record has been deleted.
		/// </summary>
		protected virtual void OnAfterDelete(EventArgs e)
		{
		}

		/// <summary>
		/// Fires when a record has been added to the data source.
		/// </summary>
		protected virtual void OnAfterInsert(EventArgs e)
		{
		}

		/// <summary>
		/// Fires after an existing record has been written to the database.
		/// </summary>
		protected virtual void OnAfterUpdate(EventArgs e)
		{
		}

		/// <summary>
		/// Fires after the data has been sorted.
		/// </summary>
		protected virtual void OnAfterSort(FilterEventArgs e)
		{
		}

		protected virtual void OnBeforeColUpdate(BeforeColUpdateEventArgs e)
		{
		}

		/// <summary>
		/// Fires before a record is deleted from the data source.
		/// </summary>
		protected virtual void OnBeforeDelete(CancelEventArgs e)
		{
		}

		/// <summary>
		/// Fires before a record is added to the data source.
		/// </summary>
		protected virtual void OnBeforeInsert(CancelEventArgs e)
		{
		}

		/// <summary>
		/// Fires before an existing record is written to the database.
		/// </summary>
		protected virtual void OnBeforeUpdate(CancelEventArgs e)
		{
		}

		/// <summary>
		/// Fires when a column is resized by the user.
		/// </summary>
		protected virtual void OnColResize(ColResizeEventArgs e)
		{
		}

		/// <summary>
		/// Fires when a column heading is clicked on.
		/// </summary>
		protected virtual void OnHeadClick(ColEventArgs e)
		{
		}

		/// <summary>
		/// Fires when a column footing is clicked on.
		/// </summary>
		protected virtual void OnFootClick(ColEventArgs e)
		{
		}

		/// <summary>
		/// Owner draws a cell.
		/// </summary>
		protected virtual void OnOwnerDrawCell(OwnerDrawCellEventArgs e)
		{
		}

		/// <summary>
		/// Owner draws a cell for printing.
		/// </summary>
		protected virtual void OnOwnerDrawCellPrint(OwnerDrawCellEventArgs e)
		{
		}

		/// <summary>
		/// Occurs when the page header is printed.
		/// </summary>
		protected virtual void OnOwnerDrawPageHeader(OwnerDrawPageEventArgs e)
		{
		}

		/// <summary>
		/// Occurs when the page footer is printed.
		/// </summary>
		protected virtual void OnOwnerDrawPageFooter(OwnerDrawPageEventArgs e)
		{
		}

		protected virtual void OnBeforeRowColChange(CancelEventArgs e)
		{
		}

		protected virtual void OnRowColChange(RowColChangeEventArgs e)
		{
		}

		/// <summary>
		/// Fires when a row is resized.
		/// </summary>
		protected virtual void OnRowResize(CancelEventArgs e)
		{
		}

		protected virtual void OnScroll1(CancelEventArgs e)
		{
		}

		/// <summary>
		/// Occurs before <b>SelectedItems</b> changes.
		/// </summary>
		[C1Description("Frame.SelectionChanging", "Occurs when the selection is about to change.")]
		public event CancelEventHandler SelectionChanging;

		/// <summary>
		/// Raises SelectionChanging and returns false when a handler cancelled the change.
		/// </summary>
		internal bool OnSelectionChanging()
		{
			CancelEventArgs e = new CancelEventArgs();
			OnSelectionChanging(e);
			return !e.Cancel;
		}

		/// <summary>
		/// Occurs before <b>SelectedItems</b> changes.
		/// </summary>
		protected internal virtual void OnSelectionChanging(CancelEventArgs e)
		{
			if (this.SelectionChanging != null)
				this.SelectionChanging(this, e);
		}

		/// <summary>
		/// Occurs when <b>SelectedItems</b> has been changed.
		/// </summary>
		[C1Description("Frame.SelectionChanged", "Fires when the user selects a different range of rows or columns.")]
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Occurs when <b>SelectedItems</b> has been changed.
		/// </summary>
		protected internal virtual void OnSelectionChanged(EventArgs e)
		{
			if (this.SelectionChanged != null)
				this.SelectionChanged(this, e);
		}

		/// <summary>
		/// Fires just prior to a change in the cell selection(s).
		/// </summary>
		[Obsolete("Use 'OnSelectionChanging' or 'OnSelectionChanged'.")]
		protected virtual void OnSelChange(CancelEventArgs e)
		{
		}

		// Whether SelChange has handlers; a view copies the selection for them to cancel.
		internal virtual bool HasSelChangeHandlers()
		{
			// The base reports no handlers, so views skip copying the selection.
			return false;
		}

		internal bool IsSplitting()
		{
			// Always false in this class.
			return false;
		}

		protected virtual void OnSplitChange(EventArgs e)
		{
		}

		protected virtual void OnSplitRemoved(EventArgs e)
		{
		}

		protected virtual void OnChange(EventArgs e)
		{
		}

		protected virtual void OnUnboundColumnFetch(UnboundColumnFetchEventArgs e)
		{
		}

		protected virtual void OnAfterColEdit(ColEventArgs e)
		{
		}

		/// <summary>
		/// Fires when a user actually selects a column.
		/// </summary>
		protected virtual void OnColSelected(ColEventArgs e)
		{
		}

		/// <summary>
		/// Fires before a column enters edit mode.
		/// </summary>
		protected virtual void OnBeforeColEdit(BeforeColEditEventArgs e)
		{
		}

		/// <summary>
		/// Fires when a column enters edit mode.
		/// </summary>
		protected virtual void OnColEdit(ColEventArgs e)
		{
		}

		protected virtual void OnTopIndexChange(SplitEventArgs e)
		{
		}

		protected virtual void OnLeftColChange(SplitEventArgs e)
		{
		}

		/// <summary>
		/// Occurs when columns are formatted.
		/// </summary>
		protected virtual void OnFormatText(FormatTextEventArgs e)
		{
		}

		protected virtual void OnValueItemError(ColEventArgs e)
		{
		}

		protected virtual void OnFetchCellStyle(FetchCellStyleEventArgs e)
		{
		}

		protected virtual void OnFetchRowStyle(FetchRowStyleEventArgs e)
		{
		}

		/// <summary>
		/// Fires when a new row is added to the List.
		/// </summary>
		protected virtual void OnAddNew(EventArgs e)
		{
		}

		protected virtual void OnColMove(ColMoveEventArgs e)
		{
		}

		/// <summary>
		/// Fires when the mouse hovers over a cell with truncated data.
		/// </summary>
		protected virtual void OnFetchCellTips(FetchCellTipsEventArgs e)
		{
		}

		protected virtual void OnInit(EventArgs e)
		{
		}

		protected virtual void OnDataSourceChanged(EventArgs e)
		{
		}

		protected virtual void OnLayoutReady(EventArgs e)
		{
		}

		protected virtual void OnFetchScrollTips(FetchScrollTipsEventArgs e)
		{
		}

		protected virtual void OnFilterChange(EventArgs e)
		{
		}

		protected virtual void OnFilterButtonClick(ColEventArgs e)
		{
		}

		protected virtual void OnBeforeOpen(CancelEventArgs e)
		{
		}

		protected virtual void OnSort(FilterEventArgs e)
		{
		}

		protected virtual void OnFilter(FilterEventArgs e)
		{
		}

		/// <summary>
		/// Fires when an error is generated within List.
		/// </summary>
		protected virtual void OnError(ErrorEventArgs e)
		{
		}

		/// <summary>
		/// Each Raise method forwards to the matching protected virtual On hook, so the views can
		/// raise events that derived controls handle or publish.
		/// </summary>
		internal void RaiseAfterColUpdate(ColEventArgs e)
		{
			OnAfterColUpdate(e);
		}

		internal void RaiseAfterUpdate(EventArgs e)
		{
			OnAfterUpdate(e);
		}

		internal void RaiseBeforeColUpdate(BeforeColUpdateEventArgs e)
		{
			OnBeforeColUpdate(e);
		}

		internal void RaiseBeforeUpdate(CancelEventArgs e)
		{
			OnBeforeUpdate(e);
		}

		internal void RaiseColResize(ColResizeEventArgs e)
		{
			OnColResize(e);
		}

		internal void RaiseHeadClick(ColEventArgs e)
		{
			OnHeadClick(e);
		}

		internal void RaiseFootClick(ColEventArgs e)
		{
			OnFootClick(e);
		}

		internal void RaiseOwnerDrawCell(OwnerDrawCellEventArgs e)
		{
			OnOwnerDrawCell(e);
		}

		internal void RaiseOwnerDrawCellPrint(OwnerDrawCellEventArgs e)
		{
			OnOwnerDrawCellPrint(e);
		}

		internal void RaiseOwnerDrawPageHeader(OwnerDrawPageEventArgs e)
		{
			OnOwnerDrawPageHeader(e);
		}

		internal void RaiseOwnerDrawPageFooter(OwnerDrawPageEventArgs e)
		{
			OnOwnerDrawPageFooter(e);
		}

		internal void RaiseBeforeRowColChange(CancelEventArgs e)
		{
			OnBeforeRowColChange(e);
		}

		internal void RaiseRowColChange(RowColChangeEventArgs e)
		{
			OnRowColChange(e);
		}

		internal void RaiseRowResize(CancelEventArgs e)
		{
			// A row resize also changes which rows are visible, so the data-source adapter is
			// told, as it is after a scroll.
			OnRowResize(e);
			if (this.DataSourceAdapter != null)
				this.DataSourceAdapter.BoundControlScrolled();
		}

		internal void RaiseScroll(CancelEventArgs e)
		{
			OnScroll1(e);
		}

		[Obsolete("Use 'NotifySelectionChanging' or 'NotifySelectionChanged'")]
		internal void RaiseSelChange(CancelEventArgs e)
		{
			OnSelChange(e);
		}

		internal void RaiseSelectionChanging(CancelEventArgs e)
		{
			OnSelectionChanging(e);
		}

		internal void RaiseSelectionChanged(EventArgs e)
		{
			OnSelectionChanged(e);
		}

		internal void RaiseSplitChange(EventArgs e)
		{
			OnSplitChange(e);
		}

		internal void RaiseSplitRemoved(EventArgs e)
		{
			OnSplitRemoved(e);
		}

		internal void RaiseChange(EventArgs e)
		{
			OnChange(e);
		}

		internal void RaiseUnboundColumnFetch(UnboundColumnFetchEventArgs e)
		{
			OnUnboundColumnFetch(e);
		}

		internal void RaiseAfterColEdit(ColEventArgs e)
		{
			OnAfterColEdit(e);
		}

		internal void RaiseBeforeColEdit(BeforeColEditEventArgs e)
		{
			OnBeforeColEdit(e);
		}

		internal void RaiseColEdit(ColEventArgs e)
		{
			OnColEdit(e);
		}

		internal void RaiseColSelected(ColEventArgs e)
		{
			OnColSelected(e);
		}

		internal void RaiseTopIndexChange(SplitEventArgs e)
		{
			OnTopIndexChange(e);
		}

		internal void RaiseLeftColChange(SplitEventArgs e)
		{
			OnLeftColChange(e);
		}

		internal void RaiseFormatText(FormatTextEventArgs e)
		{
			OnFormatText(e);
		}

		internal void RaiseValueItemError(ColEventArgs e)
		{
			OnValueItemError(e);
		}

		internal bool IsFetchingStyle
		{
			get
			{
				return this.fetchingStyle;
			}
			set
			{
				this.fetchingStyle = value;
			}
		}

		internal void RaiseFetchCellStyle(FetchCellStyleEventArgs e)
		{
			// IsFetchingStyle is true only for the length of the hook call.
			IsFetchingStyle = true;
			OnFetchCellStyle(e);
			IsFetchingStyle = false;
		}

		// For handling fetching of row styles
		internal void RaiseFetchRowStyle(FetchRowStyleEventArgs e)
		{
			IsFetchingStyle = true;
			OnFetchRowStyle(e);
			IsFetchingStyle = false;
		}

		internal void RaiseAddNew(EventArgs e)
		{
			OnAddNew(e);
		}

		internal void RaiseColMove(ColMoveEventArgs e)
		{
			OnColMove(e);
		}

		internal void RaiseFetchCellTips(FetchCellTipsEventArgs e)
		{
			OnFetchCellTips(e);
		}

		internal void RaiseInit(EventArgs e)
		{
			OnInit(e);
		}

		internal void RaiseDataSourceChanged(EventArgs e)
		{
			OnDataSourceChanged(e);
		}

		internal void RaiseLayoutReady(EventArgs e)
		{
			OnLayoutReady(e);
		}

		internal void RaiseFetchScrollTips(FetchScrollTipsEventArgs e)
		{
			OnFetchScrollTips(e);
		}

		internal void RaiseFilterChange(EventArgs e)
		{
			OnFilterChange(e);
		}

		/// <summary>
		/// Fires when user clicks on the filter button.
		/// </summary>
		internal void RaiseFilterButtonClick(ColEventArgs e)
		{
			OnFilterButtonClick(e);
		}

		internal void RaiseBeforeOpen(CancelEventArgs e)
		{
			OnBeforeOpen(e);
		}

		internal void RaiseError(ErrorEventArgs e)
		{
			OnError(e);
		}

		#endregion

		/// <summary>
		/// Static, so it is shared by every list in the process.
		/// </summary>
		internal static Dictionary<string, Dictionary<int, int>> WidthCache = new Dictionary<string, Dictionary<int, int>>();

		/// <summary>
		/// Static, so the cursors it holds are loaded once by the first instance's LoadResources
		/// and then shared by every instance.
		/// </summary>
		internal static Hashtable CursorCache = new Hashtable();

		/// <summary>
		/// Row heights measured from fonts, keyed by font name and then by point size times 100;
		/// shared by every view of every list.
		/// </summary>
		internal static Dictionary<string, Dictionary<int, int>> FontHeightCache = new Dictionary<string, Dictionary<int, int>>();
	}
}
