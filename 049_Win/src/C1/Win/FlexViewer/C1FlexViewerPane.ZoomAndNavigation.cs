/*
 * Holds the layout, zoom, page arrangement and navigation history parts of the viewer pane. The
 * page-arrangement properties (Continuous, FacingPages, PageColumns, PageRows, WideLayout) take a
 * snapshot of PageSetCount and PageSetIndex before they change. They then call RestorePageSet,
 * which clears history, scrolls to the origin and rebuilds the panels through UpdatePageLayout, or
 * through UpdateWideLayout for wide pages. The current page set is tracked by currentPage and
 * lastPageIndex, the first and last page indexes now shown as child panels of documentView;
 * GetCurrentLocation relies on that range to find the panel of currentPage2. Backward and forward
 * navigation keep two lists of PageDestination entries, and a new entry always clears the forward
 * list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using C1.Win.BeldaTor;
using C1.Util.DX;
using C1.Win.C1Themes.Shared;

namespace C1.Win.FlexViewer
{
    /// <summary>
    /// Represents a control showing the preview of the associated document. 
    /// </summary>
    public partial class C1FlexViewerPane : C1.Win.DxToolkit.DxControl, ISupportInitialize, INotifyPropertyChanged, IC1HighlightingManager, IC1ThemeControl
    {
        #region Constructor and common utilities

        /// <summary>
        /// Converts a document rectangle into a RectF in points. Right and Bottom are computed as x
        /// + w and y + h after conversion, so an input already in points with X 10 and Width 20
        /// gives Left 10 and Right 30.
        /// </summary>
        internal static RectF ConvertRect(C1.Win.BeldaTor.BeldaTor doc, C1.Win.Interop.Rect r)
        {
            double x = r.X, y = r.Y, w = r.Width, h = r.Height;

            // Convert the location and size to points.
            UnitTypeEnum unit = doc.MeasurementUnits;
            // When the document already measures in points, the values pass through unchanged and
            // no conversion call is made.
            if (unit != UnitTypeEnum.Point)
            {
                x = Unit.Convert(x, unit, UnitTypeEnum.Point);
                y = Unit.Convert(y, unit, UnitTypeEnum.Point);
                w = Unit.Convert(w, unit, UnitTypeEnum.Point);
                h = Unit.Convert(h, unit, UnitTypeEnum.Point);
            }

            return new RectF() { Left = (float)x, Top = (float)y, Right = (float)(x + w), Bottom = (float)(y + h) };
        }

        /// <summary>
        /// Internal access to the scroll viewer that hosts documentView, created in
        /// CreatePageViewer.
        /// </summary>
        internal DxScrollViewer PageViewer
        {
            get
            {
                return pageView;
            }
        }

        /// <summary>
        /// Internal access to the page grid. It is null until CreatePageViewer has run.
        /// </summary>
        internal SelectionController PageGridAccess
        {
            get
            {
                return documentView;
            }
        }

        #endregion

        #region Layout

		/// <summary>
		/// Indicates if the viewed pages are rotated by the specified angle.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.RotateView", "Indicates if the viewed pages are rotated by the specified angle.")]
		[C1.Win.FlexViewer.Localization.C1Category("Layout")]
        [DefaultValue(FlexViewerRotateView.NoRotation)]
        public FlexViewerRotateView RotateView
        {
            get
            {
                return rotateView;
            }
            set
            {
                if (rotateView != value)
                {
					// The render queue is cleared before the new angle is stored, so work queued
					// for the old orientation is dropped first.
					ClearRenderQueue();
                    rotateView = value;
					// Pages and thumbnails are re-laid out only when paginated pages exist.
					// Otherwise only the field changes, and EffectiveRotateView keeps reporting
					// NoRotation for non-paginated output.
					if (this.HasPages && this.Paginated)
					{
						int i, n;
						ElementCollection panels;

						n = pageList.Count;
						for (i = 0; i < n; i++)
							pageList[i].ApplyRotatedLayout();
						// Each thumbnail panel is given the current preview size again, so it
						// resizes under the new rotation.
						int w = thumbPreviewSize.Width;
						int h = thumbPreviewSize.Height;
						panels = thumbGrid.Items;
						for (int index = 0; index < panels.Count; index++)
							((ThumbnailPanel2)panels[index]).SetPreviewSize(w, h);

						// History entries hold page coordinates taken under the old rotation, so
						// they are dropped and the view returns to the top-left corner.
						ClearHistory();
						pageView.SetScrollPositions(0f, 0f);
					}
                    OnPropertyChanged("RotateView");
                }
            }
        }

        // Internal rotateView that always returns NoRotation for non-paginated output document
        internal FlexViewerRotateView EffectiveRotateView
        {
            get
            {
                // GetCurrentLocation reads this value rather than the field, so no rotation
                // mapping is applied to non-paginated output.
                if (this.Paginated == false)
                    return FlexViewerRotateView.NoRotation;

                return rotateView;
            }
        }

		/// <summary>
		/// The alignment of the non-paginated content.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.NonPaginatedContentAlignment", "The alignment of the non-paginated content.")]
		[C1.Win.FlexViewer.Localization.C1Category("Layout")]
        [DefaultValue(FlexViewerContentAlignment.Near)]
		public FlexViewerContentAlignment NonPaginatedContentAlignment
		{
			get
			{
				return contentAlignment;
			}
			set
			{
				if (contentAlignment != value)
				{
					contentAlignment = value;
					// The alignment takes effect at once only for non-paginated content. Paginated
					// content keeps the Wide alignment set in CreatePageViewer.
					if (this.Paginated == false)
						ApplyContentAlignment();
					OnPropertyChanged("NonPaginatedContentAlignment");
				}
			}
		}

		/// <summary>
		/// Gets or sets which scroll bars should appear in a C1FlexViewerPane.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ScrollBars", "Gets or sets which scroll bars should appear in a C1FlexViewerPane.")]
		[C1.Win.FlexViewer.Localization.C1Category("Appearance")]
        [DefaultValue(ScrollBars.Both)]
        public System.Windows.Forms.ScrollBars ScrollBars
        {
            get
            {
                return scrollBarVisibility;
            }
            set
            {
                if (scrollBarVisibility != value)
                {
                    scrollBarVisibility = value;
                    // The root grid's scroll-bar column and row are resized, or reset, to match
                    // the new setting.
                    ApplyScrollBars((CommandElement)RootLayer.Child);
                    OnPropertyChanged("ScrollBars");
                }
            }
        }

        /// <summary>
        /// The amount of outer padding within the control (pixels).
        /// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.Padding", "The amount of outer padding within the control.")]
		[C1.Win.FlexViewer.Localization.C1Category("Layout")]
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Padding Padding
        {
            get
            {
                return outerPadding;
            }
            set
            {
                if (outerPadding != value)
                {
                    outerPadding = value;
                    // The value is pushed straight into the root layer's padding. The stored copy
                    // serves the getter and ShouldSerializePadding.
                    RootLayer.Padding.SetEach(value.Left, value.Top, value.Right, value.Bottom);
                    OnPropertyChanged("Padding");
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="Padding" /> should be serialized.
        /// </summary>
        /// <returns>True, if the value is not default.</returns>
        protected internal bool ShouldSerializePadding()
        {
            // Lets the designer serialize Padding only when it differs from DefaultPadding.
            return outerPadding != DefaultPadding;
        }
        /// <summary>
        /// Resets the <see cref="Padding" /> value to default.
        /// </summary>
        public void ResetPadding()
        {
            // Goes through the setter, so the root layer is updated and a change is raised only if
            // the value differed.
            Padding = DefaultPadding;
        }

		/// <summary>
		/// The amount of padding between the outer elements of a C1FlexViewerPane.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.OuterSpacing", "The amount of padding between the outer elements of a C1FlexViewerPane.")]
		[C1.Win.FlexViewer.Localization.C1Category("Layout")]
        [DefaultValue(0)]
        public int OuterSpacing
        {
            get
            {
                return outerGap;
            }
            set
            {
                // Negative values are clamped to 0 before the comparison, so setting -5 while the
                // value is already 0 raises no change notification.
                if (value < 0)
                    value = 0;
                if (outerGap != value)
                {
                    outerGap = value;
                    // The same gap is applied in both directions between the cells of the root
                    // grid.
                    CommandElement m = (CommandElement)RootLayer.Child;
                    m.VerticalSpacing = value;
                    m.HorizontalSpacing = value;
                    OnPropertyChanged("OuterSpacing");
                }
            }
        }

		/// <summary>
		/// Specifies the width of the splitters for the Outlines and Parameters panels.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.SplitterWidth", "Specifies the width of the splitters for the Outlines and Parameters panels.")]
		[C1.Win.FlexViewer.Localization.C1Category("Layout")]
        [DefaultValue(6)]
        public int SplitterWidth
        {
            get
            {
                return splitterSize;
            }
            set
            {
                // Only the splitter columns of panels that are visible now are resized. Hidden
                // panels keep their column widths, although the stored width changes.
                if (splitterSize != value)
                {
                    splitterSize = value;
                    CommandElement p = (CommandElement)RootLayer.Child;
                    if (OutlinePanelVisible)
                    {
                        // The outline splitter lives in column 4 when the panel is on the near
                        // side and in column 8 when it is on the far side.
                        if (OutlinePanelAlignment == FlexViewerPanelAlignment.Near)
                            p.SetColumnWidth(4, value);
                        else
                            p.SetColumnWidth(8, value);
                    }
                    if (ParamPanelVisible)
                    {
                        // The parameters splitter uses column 1 for the near side. For the far
                        // side it uses the column given by ActionSave.
                        if (ParamPanelAlignment == FlexViewerPanelAlignment.Near)
                            p.SetColumnWidth(1, value);
                        else
                            p.SetColumnWidth(ActionSave, value);
                    }
                    OnPropertyChanged("SplitterWidth");
                }
            }
        }

        #endregion

        #region View setup

		/// <summary>
		/// Indicates whether to show document pages continuously.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.Continuous", "Indicates whether to show document pages continuously.")]
		[C1.Win.FlexViewer.Localization.C1Category("Pages")]
		[RefreshProperties(RefreshProperties.All)]
        [DefaultValue(true)]
        public bool Continuous {
            get { return continuousMode; }
            set
            {
                if (continuousMode != value)
                {
			        // Without paginated pages only the flag changes. Otherwise the old set count
			        // and index are captured before the field changes, because both getters depend
			        // on it, and RestorePageSet compares them after relayout.
			        if (!hasPages || !Paginated)
				        continuousMode = value;
			        else
			        {
				        int count = this.PageSetCount, index = this.PageSetIndex;
				        continuousMode = value;
				        RestorePageSet(count, index);
			        }
                    OnPropertyChanged("Continuous");
                }
            }
        }

		/// <summary>
		/// Indicates whether a multi-column layout is applied to wide reports by default.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.WideLayout", "Indicates whether a multi-column layout is applied to wide reports by default.")]
        [C1.Win.FlexViewer.Localization.C1Category("Pages")]
        [DefaultValue(true)]
        public bool WideLayout
        {
            // This property is backed by isCoverPage, which UpdatePageLayout and PageSetCount test
            // together with hasWidePages to choose the wide layout.
            get { return isCoverPage; }
            set
            {
                if (isCoverPage != value)
                {
			        // Relayout is needed only when the wide layout could be in effect, meaning
			        // wide pages exist, facing mode is off and there is a single column, as
			        // UpdatePageLayout checks.
			        if (!hasWidePages || facingMode || columnCount > 1)
				        isCoverPage = value;
			        else
			        {
				        int count = this.PageSetCount, index = this.PageSetIndex;
				        isCoverPage = value;
				        RestorePageSet(count, index);
			        }
                    OnPropertyChanged("WideLayout");
                }
            }
        }

		/// <summary>
		/// Display facing pages side by side, the first page on the right.
		/// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.FacingPages", "Display facing pages side by side, the first page on the right.")]
        [C1.Win.FlexViewer.Localization.C1Category("Pages")]
        [DefaultValue(false)]
        public bool FacingPages
        {
            get { return facingMode; }
            set
            {
                if (facingMode != value)
                {
			        // Same capture-then-restore pattern as Continuous. The facing layout puts the
			        // first page alone in the right column of set 0.
			        if (!hasPages || !Paginated)
				        facingMode = value;
			        else
			        {
				        int count = this.PageSetCount, index = this.PageSetIndex;
				        facingMode = value;
				        RestorePageSet(count, index);
			        }
                    OnPropertyChanged("FacingPages");
                }
            }
        }

		/// <summary>
		/// The number of page rows shown in non-continuous mode.
		/// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.PageRows", "The number of page rows shown in non-continuous mode.")]
        [C1.Win.FlexViewer.Localization.C1Category("Pages")]
        [DefaultValue(1)]
        public int PageRows
        {
            // Backed by pageColumns, which UpdatePageLayout and PageSetCount use as the number of
            // rows per page set.
            get { return pageColumns; }
            set {
                // Zero or negative row counts throw before any state changes.
                if (value < 1)
                    throw new ArgumentOutOfRangeException();
                if (pageColumns != value)
                {
			        // Continuous mode shows every page regardless of rows, so the layout is
			        // rebuilt only for non-continuous paginated pages.
			        if (!hasPages || continuousMode || !Paginated)
				        pageColumns = value;
			        else
			        {
				        int count = this.PageSetCount, index = this.PageSetIndex;
				        pageColumns = value;
				        RestorePageSet(count, index);
			        }
                    OnPropertyChanged("PageRows");
                }
            }
        }

		/// <summary>
		/// The number of page columns shown.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.PageColumns", "The number of page columns shown.")]
		[C1.Win.FlexViewer.Localization.C1Category("Pages")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(1)]
        public int PageColumns
        {
            get { return columnCount; }
            set
            {
                // Values below 1 throw, which keeps the divisions in PageSetCount and
                // UpdatePageLayout from using zero.
                if (value < 1)
                    throw new ArgumentOutOfRangeException();
                if (columnCount != value)
                {
                    // UpdatePageLayout uses this value unless facing mode forces two columns.
                    if (!hasPages || !Paginated)
                        columnCount = value;
                    else
                    {
                        int count = this.PageSetCount, index = this.PageSetIndex;
                        columnCount = value;
                        RestorePageSet(count, index);
                    }
                    OnPropertyChanged("PageColumns");
                }
            }
        }

        #endregion

        #region Zooming

		/// <summary>
		/// The preview zoom mode.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ZoomMode", "The preview zoom mode.")]
		[C1.Win.FlexViewer.Localization.C1Category("Zoom")]
		[RefreshProperties(RefreshProperties.All)]
        [DefaultValue(FlexViewerZoomMode.ActualSize)]
        public FlexViewerZoomMode ZoomMode
        {
            get
            {
                return zoomMode;
            }
            set
            {
                if (zoomMode != value)
                {
                    // Invalidating the arrangement makes documentView lay out again under the new
                    // mode.
                    zoomMode = value;
                    documentView.InvalidateArrange();
                    OnPropertyChanged("ZoomMode");
                }
            }
        }

		/// <summary>
		/// The current zoom factor (1 is actual size).
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ZoomFactor", "The current zoom factor (1 is actual size).")]
		[C1.Win.FlexViewer.Localization.C1Category("Zoom")]
		[RefreshProperties(RefreshProperties.All)]
		public float ZoomFactor
        {
            get
            {
                // The zoom factor is stored only in pageView. Its ZoomChanged event is routed to
                // OnZoomFactorChanged in CreatePageViewer.
                return pageView.ZoomFactor;
            }
            set
            {
                pageView.ZoomFactor = value;
            }
        }

        /// <summary>
        /// Determines whether the <see cref="ZoomFactor" /> should be serialized.
        /// </summary>
        /// <returns>True, if the value is not default.</returns>
        protected internal bool ShouldSerializeZoomFactor()
        {
            // ZoomFactor is serialized only in Custom mode.
            return ZoomMode == FlexViewerZoomMode.Custom;
        }

        /// <summary>
        /// Resets the <see cref="ZoomFactor" /> value to default.
        /// </summary>
        protected internal void ResetZoomFactor()
        {
            // Only resets in Custom mode, matching the serialization rule.
            if (ShouldSerializeZoomFactor())
                ZoomFactor = 1;
        }

		/// <summary>
		/// The minimum allowed zoom factor.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.MinZoomFactor", "The minimum allowed zoom factor.")]
		[C1.Win.FlexViewer.Localization.C1Category("Zoom")]
		[DefaultValue(0.05f)]
        public float MinZoomFactor
        {
            get
            {
                // The limit is delegated to pageView. Its ZoomLimitsChanged event is handled by
                // OnMinMaxZoomChanged.
                return pageView.MinZoomFactor;
            }
            set
            {
                pageView.MinZoomFactor = value;
            }
        }

		/// <summary>
		/// The maximum allowed zoom factor.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.MaxZoomFactor", "The maximum allowed zoom factor.")]
		[C1.Win.FlexViewer.Localization.C1Category("Zoom")]
		[DefaultValue(10f)]
        public float MaxZoomFactor
        {
            get
            {
                return pageView.MaxZoomFactor;
            }
            set
            {
                // Same delegation as MinZoomFactor.
                pageView.MaxZoomFactor = value;
            }
        }

        #endregion

        #region Padding and Overpan

		/// <summary>
		/// The size of margin when scrolling to a link or bookmark.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.LinkOverpan", "The size of margin when scrolling to a link or bookmark.")]
		[C1.Win.FlexViewer.Localization.C1Category("Pages")]
		public Size LinkOverpan
        {
            get
            {
                return linkOverpanSize;
            }
            set
            {
                // Only the stored size changes here. GetCurrentLocation adds it to the page
                // coordinates it records.
                if (linkOverpanSize != value)
                {
                    linkOverpanSize = value;
                    OnPropertyChanged("LinkOverpan");
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="LinkOverpan" /> should be serialized.
        /// </summary>
        /// <returns>True, if the value is not default.</returns>
        protected internal bool ShouldSerializeLinkOverpan()
        {
            // Serialized only when it differs from DefaultLinkOverpan.
            return linkOverpanSize != DefaultLinkOverpan;
        }

        /// <summary>
        /// Resets the <see cref="LinkOverpan" /> value to default.
        /// </summary>
        public void ResetLinkOverpan()
        {
            LinkOverpan = DefaultLinkOverpan;
        }

		/// <summary>
		/// The size of the previous page that remains visible when the user navigates to the next page.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.PageOverpan", "The size of the previous page that remains visible when the user navigates to the next page.")]
		[C1.Win.FlexViewer.Localization.C1Category("Pages")]
		public Size PageOverpan
        {
            get
            {
                return pageOverpanSize;
            }
            set
            {
                // Stored only. No layout is updated when this value changes.
                if (pageOverpanSize != value)
                {
                    pageOverpanSize = value;
                    OnPropertyChanged("PageOverpan");
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="PageOverpan" /> should be serialized.
        /// </summary>
        /// <returns>True, if the value is not default.</returns>
        protected internal bool ShouldSerializePageOverpan()
        {
            // Serialized only when it differs from DefaultPageOverpan.
            return pageOverpanSize != DefaultPageOverpan;
        }

        /// <summary>
        /// Resets the <see cref="PageOverpan" /> value to default.
        /// </summary>
        public void ResetPageOverpan()
        {
            PageOverpan = DefaultPageOverpan;
        }

		/// <summary>
		/// The amount of padding between pages in the preview.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.PageSpacing", "The amount of padding between pages in the preview.")]
		[C1.Win.FlexViewer.Localization.C1Category("Pages")]
		public Size PageSpacing
        {
            get
            {
                return pageGap;
            }
            set
            {
                if (pageGap != value)
                {
                    // The height becomes the vertical gap and the width the horizontal gap between
                    // cells of the page grid.
                    pageGap = value;
                    documentView.VerticalSpacing = value.Height;
                    documentView.HorizontalSpacing = value.Width;
                    OnPropertyChanged("PageSpacing");
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="PageSpacing" /> should be serialized.
        /// </summary>
        /// <returns>True, if the value is not default.</returns>
        protected internal bool ShouldSerializePageSpacing()
        {
            // Serialized only when it differs from DefaultPageSpacing.
            return pageGap != DefaultPageSpacing;
        }

        /// <summary>
        /// Resets the <see cref="PageSpacing" /> value to default.
        /// </summary>
        public void ResetPageSpacing()
        {
            PageSpacing = DefaultPageSpacing;
        }

		/// <summary>
		/// The amount of padding between pages and the preview window edges.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.PageAreaPadding", "The amount of padding between pages and the preview window edges.")]
		[C1.Win.FlexViewer.Localization.C1Category("Pages")]
		public Padding PageAreaPadding
        {
            get
            {
                return areaPadding;
            }
            set
            {
                if (areaPadding != value)
                {
                    areaPadding = value;
                    // Applied as the padding of the scroll viewer around the page grid.
                    pageView.Padding.SetEach(value.Left, value.Top, value.Right, value.Bottom);
                    OnPropertyChanged("PageAreaPadding");
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="PageAreaPadding" /> should be serialized.
        /// </summary>
        /// <returns>True, if the value is not default.</returns>
        protected internal bool ShouldSerializePageAreaPadding()
        {
            // Serialized only when it differs from DefaultPageAreaPadding.
            return areaPadding != DefaultPageAreaPadding;
        }

        /// <summary>
        /// Resets the <see cref="PageAreaPadding" /> value to default.
        /// </summary>
        public void ResetPageAreaPadding()
        {
            PageAreaPadding = DefaultPageAreaPadding;
        }

		/// <summary>
		/// The size of a page which is not loaded yet.
		/// </summary>
		[C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.LoadingPageSize", "The size of a page which is not loaded yet.")]
		[C1.Win.FlexViewer.Localization.C1Category("Pages")]
		public Size LoadingPageSize
		{
			get
			{
				return loadingSize;
			}
			set
			{
				if (loadingSize != value)
				{
					// Stored only. A change raises the notification without any relayout here.
					loadingSize = value;
					OnPropertyChanged("LoadingPageSize");
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="LoadingPageSize" /> should be serialized.
		/// </summary>
		/// <returns>True, if the value is not default.</returns>
		protected internal bool ShouldSerializeLoadingPageSize()
		{
			// Serialized only when it differs from DefaultLoadingPageSize.
			return loadingSize != DefaultLoadingPageSize;
		}

		/// <summary>
		/// Resets the <see cref="LoadingPageSize" /> value to default.
		/// </summary>
		public void ResetLoadingPageSize()
		{
			LoadingPageSize = DefaultLoadingPageSize;
		}

        #endregion

        #region Other public methods

        /// <summary>
        /// Invokes a zoom-in with the ZoomStep value of the viewer.
        /// </summary>
        public bool DoZoomIn()
        {
            // While the pane is busy or being set up, no zoom happens and true is returned.
            if (!IsBusyOrSetting)
            {
                // Going through the ZoomMode setter invalidates the arrangement when the mode was
                // not Custom before StepZoom changes the factor. The result of StepZoom is
                // returned.
                ZoomMode = FlexViewerZoomMode.Custom;
                return pageView.StepZoom(true);
            }
            return true;
        }

        /// <summary>
        /// Invokes a zoom-out with the ZoomStep value of the viewer.
        /// </summary>
        public bool DoZoomOut()
        {
            // Mirrors DoZoomIn with StepZoom(false).
            if (!IsBusyOrSetting)
            {
                ZoomMode = FlexViewerZoomMode.Custom;
                return pageView.StepZoom(false);
            }
            return true;
        }

        /// <summary>
        /// Builds the root grid. Both scroll-controller elements must exist before ApplyScrollBars
        /// reads them, and before CreatePageViewer sets their ScrollTarget.
        /// </summary>
        private void CreateLayout()
        {
            primaryHost = new ThumbnailPanel();
            primaryHost.Focusable = false;
            // primaryHost sits in column 7 and is shown or hidden with the vertical scroll-bar
            // setting. Its ValueChanged event is routed to OnScrollXChanged.
            primaryHost.ValueChanged += new EventHandler<SizeChangeEventArgs>(OnScrollXChanged);
            horizontalScroller = new HorizontalScrollController();
            horizontalScroller.Focusable = false;
            // horizontalScroller sits in row 2 under the page area and follows the horizontal
            // setting. Its ValueChanged event is routed to OnScrollYChanged.
            horizontalScroller.ValueChanged += new EventHandler<SizeChangeEventArgs>(OnScrollYChanged);

            LayoutContainer client = RootLayer;
            client.Padding.SetEach(outerPadding.Left, outerPadding.Top, outerPadding.Right, outerPadding.Bottom);
            CommandElement m = new CommandElement();
            client.Child = m;
            m.HorizontalSpacing = outerGap;
            m.VerticalSpacing = outerGap;

            // Construct the tree
            BuildOutlinePanel(m);
            // Column 6 and row 1 form the central cell where CreatePageViewer places the page
            // viewer. Both are given size -1.
            m.SetColumnWidth(6, -1f);
            m.SetRowHeight(1, -1f);
            m.AddAt(primaryHost, 1, 7);
            m.AddAt(horizontalScroller, 2, 6);
            // The scroll bars are applied before the page viewer is created, so the grid's column
            // 7 and row 2 are already sized.
            ApplyScrollBars(m);
            CreatePageViewer(m);
            InitializeThumbArea(m);
            BuildParameterPanel(m);
        }

		private void CreatePageViewer(CommandElement m)
		{
			pageView = new DxScrollViewer();
			// The viewer starts marked dirty, so its first render is forced.
			pageView.IsDirty = true;

			// Transparent tiles are turned on only when TouchProcessor does not report Windows 8.
			if (!C1.Win.Touch.TouchProcessor.IsWindows8)
				pageView.UseTransparentTiles = true;

			// Paginated output gets the page-area background and centered Wide alignment.
			// Non-paginated output uses the page fill color and the NonPaginatedContentAlignment
			// mapping.
			if (Paginated == true)
			{
				pageView.BackgroundColor = new ColorF(PageAreaBackColor);
				pageView.HorizontalAlignment = DisplayMode.Wide;
			}
			else
			{
				pageView.BackgroundColor = new ColorF(PageFillColor);
				ApplyContentAlignment();
			}
			pageView.UseTileCache = true;

			// Scroll offset changes resync the selection, and extent changes resync the view
			// settings.
			pageView.OffsetChanged += new EventHandler(SyncSelectionSettings);
			pageView.ExtentChanged += new EventHandler(SyncViewSettings);
			pageView.ZoomChanged += new EventHandler(OnZoomFactorChanged);
			pageView.ZoomLimitsChanged += new EventHandler(OnMinMaxZoomChanged);
			pageView.Padding.SetEach(areaPadding.Left, areaPadding.Top, areaPadding.Right, areaPadding.Bottom);
			m.AddAt(pageView, 1, 6);
			// documentView becomes both the viewer's content and the scroll target of the two
			// scroll controllers, so all three act on the same grid.
			documentView = new SelectionController(this);
			documentView.VerticalSpacing = pageGap.Height;
			documentView.HorizontalSpacing = pageGap.Width;
			pageView.Child = documentView;
			primaryHost.ScrollTarget = documentView;
			horizontalScroller.ScrollTarget = documentView;
		}

		private void ApplyContentAlignment()
		{
			// Near maps to Normal, Far to Compact and Center to Wide. Any other value leaves the
			// alignment unchanged.
			switch (contentAlignment)
			{
				case FlexViewerContentAlignment.Near:
					pageView.HorizontalAlignment = DisplayMode.Normal;
					break;
				case FlexViewerContentAlignment.Far:
					pageView.HorizontalAlignment = DisplayMode.Compact;
					break;
				case FlexViewerContentAlignment.Center:
					pageView.HorizontalAlignment = DisplayMode.Wide;
					break;
			}
		}

		private void ApplyScrollBars(CommandElement m)
		{
			// Without DX support, both scroll elements are hidden and the grid sizes are left as
			// they are.
			if (!IsDxSupported)
			{
				primaryHost.IsVisible = false;
				horizontalScroller.IsVisible = false;
				return;
			}
			if (ScrollBars == System.Windows.Forms.ScrollBars.Both ||
				ScrollBars == System.Windows.Forms.ScrollBars.Vertical)
			{
				primaryHost.IsVisible = true;
				// The system scroll-bar width is divided by the display scale factor. For example,
				// 17 at factor 1.5 gives a column of about 11.33.
				m.SetColumnWidth(7, SystemInformation.VerticalScrollBarWidth / DisplayScale.Factor);
			}
			else
			{
				primaryHost.IsVisible = false;
				// Without a vertical bar, column 7 returns to its default width.
				m.ResetColumnWidth(7);
			}
			if (ScrollBars == System.Windows.Forms.ScrollBars.Both ||
				ScrollBars == System.Windows.Forms.ScrollBars.Horizontal)
			{
				horizontalScroller.IsVisible = true;
				m.SetRowHeight(2, SystemInformation.HorizontalScrollBarHeight / DisplayScale.Factor);
			}
			else
			{
				horizontalScroller.IsVisible = false;
				// Row 2 likewise returns to its default height without a horizontal bar.
				m.ResetRowHeight(2);
			}
		}

        #endregion

        #region Location management

        /// <summary>
        /// Rebuilds the page grid after a layout setting changed. count and index are the values
        /// from before the change, so PageSetCount and PageSetIndex notifications fire only when
        /// these values actually moved.
        /// </summary>
        private void RestorePageSet(int count, int index)
        {
            if (hasPages)
            {
                // History and scroll position are reset before the rebuild, so old positions are
                // not reapplied to a new arrangement.
                ClearHistory();
                pageView.SetScrollPositions(0f, 0f);

                int pageSetIndex = UpdatePageLayout(true);

                if (PageSetCount != count)
                    OnPropertyChanged("PageSetCount");
                if (pageSetIndex != index)
                    OnPropertyChanged("PageSetIndex");
            }
        }

        /// <summary>
        /// Recomputes which pages form the current page set and returns that set's index. With all
        /// true, every panel is recreated; otherwise pages are appended only when the set simply
        /// grew at its end.
        /// </summary>
        private int UpdatePageLayout(bool all)
        {
            // A pending navigation target takes precedence over the current page. The result is
            // clamped into 0..pageCount-1, and with no pages it ends at 0.
            int pageSetIdx = pendingLocation != null ? pendingLocation.pageNumber : currentPage2;
            if (pageSetIdx >= pageCount)
                pageSetIdx = pageCount - 1;
            if (pageSetIdx < 0)
                pageSetIdx = 0;

            int columns = 1;
            bool paginated = false;
            if (Paginated == true)
            {
                // Facing mode always uses two columns. A wide document with WideLayout on and one
                // column is handed to UpdateWideLayout instead.
                columns = facingMode ? 2 : columnCount;
                if (hasWidePages && isCoverPage && columns == 1)
                    return UpdateWideLayout(all, pageSetIdx);

                paginated = true;
            }

            int pageIndex = 0;
            int firstOld = currentPage;
            int lastOld = lastPageIndex;
            ElementCollection panels;
            // indexSpan is the number of pages in one set. For example, 2 rows by 3 columns gives
            // 6.
            int indexSpan = pageColumns * columns;

            if (paginated == false)
            {
                // Non-paginated output shows exactly one page, so the set index equals the page
                // index.
                pageIndex = pageSetIdx;
                currentPage = pageSetIdx;
                lastPageIndex = pageSetIdx;
            }
            else if (continuousMode == true)
            {
                // Continuous mode puts every page in set 0.
                currentPage = 0;
                lastPageIndex = pageCount - 1;
            }
            else
            {
                pageIndex = GetPageSetIndex(pageSetIdx);
                if (facingMode == false)
                {
                    // Plain sets start at indexSpan times the set index. For example, set 2 with a
                    // span of 6 covers pages 12 to 17 before clamping.
                    currentPage = indexSpan * pageIndex;
                    lastPageIndex = currentPage + indexSpan - 1;
                }
                else if (pageIndex > 0)
                {
                    // In facing mode set 0 holds one page fewer, so later sets shift back by one.
                    // For example, with 1 row (span 2), set 1 covers pages 1 and 2 and set 2
                    // covers pages 3 and 4.
                    currentPage = pageIndex * indexSpan - 1;
                    lastPageIndex = currentPage + indexSpan - 1;
                }
                else
                {
                    // Facing set 0 ends at indexSpan - 2. With 1 row that is page 0 alone; with 2
                    // rows it is pages 0 to 2.
                    currentPage = 0;
                    lastPageIndex = indexSpan - 2;
                }
                // The last set may be partial, so its end is clamped to the final page.
                if (lastPageIndex >= pageCount)
                    lastPageIndex = pageCount - 1;
            }
            panels = documentView.Children;
            // A full rebuild happens when forced, when the grid is empty, when the first page
            // changed or when the range shrank.
            if (all || panels.Count == 0 || currentPage != firstOld || lastPageIndex < lastOld)
            {
                // The panels are recreated from currentPage through lastPageIndex, so panel n
                // always shows page currentPage + n.
                panels.Reset(true);
                for (int i = currentPage; i <= lastPageIndex; i++)
                    panels.Add(new OutlinePaneInitializer(pageList[i]));

                documentView.ResetLayout();

                // Facing set 0 numbers panels from 1, so the first page lands at row 0, column 1
                // (right). With 2 rows, pages 1 and 2 then fill row 1, columns 0 and 1.
                if (paginated && facingMode && pageIndex == 0)
                {
                    documentView.SetColumnWidth(0, -1f);
                    documentView.SetColumnWidth(1, -1f);
                    for (int i = 1; i <= panels.Count; i++)
                        documentView.AssignPanelTo(panels[i - 1], i / 2, i & 1);
                }
                else if (columns == 1)
                {
                    documentView.SetColumnWidth(0, -1f);
                    for (int i = 0; i < panels.Count; i++)
                        documentView.AssignPanelTo(panels[i], i, 0);
                }
                else
                {
                    // On the first set, the column count shrinks to the number of panels. For
                    // example, 2 pages with 3 columns give 2 columns.
                    if (columns > panels.Count && pageIndex == 0)
                        columns = panels.Count;
                    for (int i = 0; i < columns; i++)
                        documentView.SetColumnWidth(i, -1f);
                    // Panels fill row by row. With 3 columns, panel 4 goes to row 1, column 1.
                    for (int i = 0; i < panels.Count; i++)
                        documentView.AssignPanelTo(panels[i], i / columns, i % columns);
                }
            }
            else if (lastOld < lastPageIndex)
            {
                // After the increment, lastOld is the first new page. For example, old range 0 to
                // 3 makes it 4.
                lastOld++;
                for (int i = lastOld; i <= lastPageIndex; i++)
                    panels.Add(new OutlinePaneInitializer(pageList[i]));

                // Init the child panels
                if (paginated && facingMode && pageIndex == 0)
                {
                    // The 1-based numbering resumes at lastOld + 1, so panel index lastOld, the
                    // first new one, gets its facing cell.
                    for (int i = lastOld + 1; i <= panels.Count; i++)
                        documentView.AssignPanelTo(panels[i - 1], i / 2, i & 1);
                }
                else if (columns == 1)
                {
                    // Because currentPage equals firstOld here, lastOld - firstOld is the panel
                    // index of the first new page.
                    for (int i = lastOld - firstOld; i < panels.Count; i++)
                        documentView.AssignPanelTo(panels[i], i, 0);
                }
                else
                {
                    if (columns > panels.Count && pageIndex == 0)
                        columns = panels.Count;
                    for (int i = lastOld - firstOld; i < columns; i++)
                        documentView.SetColumnWidth(i, -1f);
                    for (int i = lastOld - firstOld; i < panels.Count; i++)
                        documentView.AssignPanelTo(panels[i], i / columns, i % columns);
                }
            }
            return pageIndex;
        }

        /// <summary>
        /// Lays out wide pages by the grid position (X, Y) stored on each loaded page. A page set
        /// is a band of pageColumns grid rows. Returns that band index, and pages that are not
        /// loaded take no cell.
        /// </summary>
        private int UpdateWideLayout(bool all, int pageIdx)
        {
            int rowIndex = 0;
            int maxColumn = 0;
            int oldCount = visibleItemCount;
            // The number of placed pages is counted from zero on each call. A change in the count
            // against the previous call forces a rebuild further down.
            visibleItemCount = 0;
            ElementCollection panels;
            C1Page page;

            if (continuousMode)
            {
                currentPage = 0;
                lastPageIndex = pageCount - 1;
                // In continuous mode every loaded page is placed, and only the widest X is needed
                // to size the columns.
                for (int i = 0; i < pageCount; i++)
                {
                    page = pageList[i].LoadedPage;
                    if (page != null)
                    {
                        visibleItemCount++;
                        if (maxColumn < page.X)
                            maxColumn = page.X;
                    }
                }
            }
            else
            {
                // The requested page is kept so the forward scan can start just after it.
                int start = pageIdx;

                // Find the row of the nearest loaded page.
                while (pageIdx > 0)
                {
                    // The scan walks back from the requested page, starting with that page itself,
                    // to the first loaded page. Its row band becomes the set. For example, Y 5
                    // with 2 rows per set gives band 2.
                    page = pageList[pageIdx].LoadedPage;
                    pageIdx--;
                    if (page != null)
                    {
                        rowIndex = page.Y / pageColumns;
                        visibleItemCount++;
                        if (maxColumn < page.X)
                            maxColumn = page.X;
                        break;
                    }
                }
                // The scan keeps walking back while loaded pages stay in the same band, and skips
                // unloaded pages. The set starts after the stopping point.
                for (; pageIdx >= 0; pageIdx--)
                {
                    page = pageList[pageIdx].LoadedPage;
                    if (page != null)
                    {
                        if (page.Y / pageColumns != rowIndex)
                            break;
                        visibleItemCount++;
                        if (maxColumn < page.X)
                            maxColumn = page.X;
                    }
                }
                currentPage = pageIdx + 1;

                // A forward scan from the page after the request extends the set to the last page
                // still in the band.
                for (pageIdx = start + 1; pageIdx < pageCount; pageIdx++)
                {
                    page = pageList[pageIdx].LoadedPage;
                    if (page != null)
                    {
                        if (page.Y / pageColumns != rowIndex)
                            break;
                        visibleItemCount++;
                        if (maxColumn < page.X)
                            maxColumn = page.X;
                    }
                }
                lastPageIndex = pageIdx - 1;
            }

            panels = documentView.Children;
            // Besides the usual triggers, a rebuild happens when the number of placed pages
            // changed.
            if (all || panels.Count == 0 || visibleItemCount != oldCount)
            {
                panels.Reset(true);
                documentView.ResetLayout();
                // One column is sized for each grid X from 0 to the largest X found, with width
                // -1.
                for (int i = 0; i <= maxColumn; i++)
                    documentView.SetColumnWidth(i, -1f);
                // Rows are made relative to the band. For example, band 2 with 2 rows per set
                // starts at Y 4, so a page at Y 5 goes to grid row 1.
                int firstRow = rowIndex * pageColumns;
                for (int i = currentPage; i <= lastPageIndex; i++)
                {
                    PageView pageRec = pageList[i];
                    if (pageRec.LoadedPage != null)
                        documentView.AddAt(new OutlinePaneInitializer(pageRec), pageRec.LoadedPage.Y - firstRow, pageRec.LoadedPage.X);
                }
            }
            return rowIndex;
        }
        #endregion

        #region Location history

		/// <summary>
		/// Indicates whether this C1FlexViewerPane has any navigation history to go back to.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasBackwardHistory
        {
			get
			{
				// True when NavigateBackward has an entry to use.
				return backwardHistory.Count > 0;
			}
		}

		/// <summary>
		/// Indicates whether this C1FlexViewerPane has any navigation history to go forward to.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasForwardHistory
        {
            get
            {
                // Entries arrive here only from NavigateBackward. Any new AddHistoryEntry clears
                // them.
                return forwardHistory.Count > 0;
            }
        }

        /// <summary>
        /// The number of pages in the underlying document.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageCount
        {
            get
            {
                return pageCount;
            }
        }

        /// <summary>
        /// The page index of the current page view.
        /// Get: the index of the actual page in a single- or dual-page layout;
        /// Set: activates the given page;
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageIndex
        {
            get
            {
                // Reports currentPage2, which can differ from the first page of the set,
                // currentPage, when a set shows several pages.
                return currentPage2;
            }
            set
            {
                // Setting it scrolls to the top of the page without recording history.
                ScrollToPosition(new PageDestination(value), false, null);
            }
        }

        /// <summary>
        /// The number of page rows/columns visible at the same time,
        /// according to the current view settings.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageSetCount
        {
            get
            {
                // Counts sets by mode. With no pages the count is 0, non-paginated output has one
                // set per page, and continuous mode has a single set.
                if (pageCount == 0)
                    return 0;
                if (Paginated == false)
                    return pageCount;
                if (continuousMode == true)
                    return 1;
                if (facingMode == true)
                    return pageCount / (pageColumns * 2) + 1;
                if (!hasWidePages || !isCoverPage || columnCount > 1)
                    return (pageCount - 1) / (columnCount * pageColumns) + 1;
                // For the wide layout, the last loaded page's band decides the count. The loop
                // stops before index 0, so a document where only page 0 is loaded reports 1.
                for (int i = pageList.Count - 1; i > 0; i--)
                {
                    C1Page page = pageList[i].LoadedPage;
                    if (page != null)
                        return page.Y / pageColumns + 1;
                }
                return 1;
            }
        }

        /// <summary>
        /// The index of the first visible page, zero-based.
        /// Continuous flow: always zero.
        /// Non-paginated: the index of the first visible page.
        /// Paginated:
        ///   Single row: same as in continuous flow.
        ///   Multiple rows: the zero-based index of the visible/topmost page row.
        /// A page set is a group of one or more pages seen at the same time.
        /// Use when setting GoToNextPageSet, GoToPreviousPageSet,
        /// FirstPageSetIndex, LastPageSetIndex.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageSetIndex
        {
            get
            {
                // A pending target counts first, so reading this right after SetPageSetIndex gives
                // the new set even before scrolling completes.
                return GetPageSetIndex(pendingLocation != null ? pendingLocation.pageNumber : currentPage2);
            }
            set
            {
                // Go to next/previous page set, first/last page set
                SetPageSetIndex(value, false);
            }
        }

        #region Navigation target

        // Provides an opaque public interface for temporary storage of the navigation location.
        public INavigationTarget GetNavigationTarget()
        {
            // In the thumbnail view the location is just the selected thumbnail's page. Otherwise
            // it is the exact scroll point without document context, or null if that cannot be
            // computed.
            if (ThumbViewActive)
                return new PageDestination(thumbGrid.SelectedThumbnailIndex);
            return GetCurrentLocation(false);
        }

        // Navigates to the page and goes to the position specified by the INavigationTarget.
        public void NavigateTo(INavigationTarget navigationTarget)
        {
            if (navigationTarget != null)
            {
                // The cast means only PageDestination targets, such as those from
                // GetNavigationTarget, are accepted. Any other INavigationTarget throws
                // InvalidCastException.
                PageDestination location = (PageDestination)navigationTarget;
                // Before pages exist, the target is stored as pendingLocation, which
                // UpdatePageLayout and PageSetIndex read.
                if (hasPages == false)
                    pendingLocation = location;
                else if (!ThumbViewActive)
                    ScrollToPosition(location, false, null);
                else
                {
                    // In the thumbnail view, only the page number is used. The thumbnail is
                    // selected and the view scrolls to that page.
                    int pageIndex = location.pageNumber;
                    thumbGrid.SelectedThumbnailIndex = pageIndex;
                    ScrollToPage(pageIndex);
                }
            }
        }
        #endregion

        /// <summary>
        /// Navigates to the specified outline node (bookmark).
        /// </summary>
        /// <param name="outlineNode">Outline node to use as a bookmark.</param>
        public void NavigateToOutlineNode(OutlineNode outlineNode)
        {
            // Delegates to FollowLinkTarget with the node's link target.
            FollowLinkTarget(outlineNode.LinkTarget);
        }

        #region Navigation methods

        /// <summary>
        /// Navigates to the page that was previously being shown.
        /// </summary>
        public void NavigateBackward()
        {
            if (hasPages)
            {
                // The last entry in the list is the most recent, so the lists work as stacks.
                int count = backwardHistory.Count - 1;
                if (count >= 0)
                {
                    PageDestination loc = backwardHistory[count];
                    // The current spot is saved for NavigateForward first. Document context is
                    // captured only when the entry being restored carries one.
                    forwardHistory.Add(GetCurrentLocation(loc.HasDocumentContext));

                    // Back one step.
                    backwardHistory.RemoveAt(count);
                    OnPropertyChanged("HasHistory");
                    // updateHistory is false, so returning to the entry does not push a new one
                    // and clear the forward list.
                    ScrollToPosition(loc, false, null);
                }
            }
        }

        /// <summary>	
        /// Navigates to the page that was last being shown when one of the 	
        /// navigation methods such as PreviousPage was used.
        /// </summary>
        public void NavigateForward()
        {
            if (hasPages)
            {
                int count = forwardHistory.Count - 1;
                if (count >= 0)
                {
                    PageDestination loc = forwardHistory[count];
                    // Mirrors NavigateBackward with the two lists swapped.
                    backwardHistory.Add(GetCurrentLocation(loc.HasDocumentContext));

                    // Forward one step.
                    forwardHistory.RemoveAt(count);
                    OnPropertyChanged("HasHistory");
                    ScrollToPosition(loc, false, null);
                }
            }
        }

        /// <summary>
        /// Clears forward and back history in the viewer.
        /// </summary>
        public void ClearHistory()
        {
            // The notification is raised only when something was actually removed.
            if (backwardHistory.Count > 0 || forwardHistory.Count > 0)
            {
                backwardHistory.Clear();
                forwardHistory.Clear();
                OnPropertyChanged("HasHistory");
            }
        }

        /// <summary>
        /// Displays a specific page by page index. Allows you to navigate the history.
        /// </summary>
        /// <param name="pageIndex">The page index (zero-based integer).</param>
        /// <param name="updateHistory">Indicates if the navigation history should be updated.</param>
        public void SetPageIndex(int pageIndex, bool updateHistory)
        {
            // Does nothing when the page is already current, so no history entry is pushed for a
            // no-op.
            if (currentPage2 != pageIndex)
                ScrollToPosition(new PageDestination(pageIndex), updateHistory, null);
        }

        /// <summary>
        /// Displays a specific page set by index. Allows you to navigate the history.
        /// </summary>
        /// <param name="pageSetIndex">The page set index (zero-based integer).</param>
        /// <param name="updateHistory">Indicates if the navigation history should be updated.</param>
        public void SetPageSetIndex(int pageSetIndex, bool updateHistory)
        {
            // The index is clamped into range. With no pages the count is 0, so -1 is clamped on
            // to 0.
            int pageSetCount = this.PageSetCount;
            if (pageSetIndex >= pageSetCount)
                pageSetIndex = pageSetCount - 1;
            if (pageSetIndex < 0)
                pageSetIndex = 0;

            // The comparison uses the set shown or pending now, so asking for the current set
            // changes nothing.
            if (PageSetIndex != pageSetIndex)
            {
                // The position is recorded before pendingLocation is replaced, so the entry
                // reflects where the view was.
                if (updateHistory)
                    PushHistory(false);
                
                // The first page of the target set is computed with the same rules as
                // UpdatePageLayout. For example, facing set 2 with 1 row gives page 2 * 1 * 2 - 1
                // = 3.
                pendingLocation = new PageDestination();
                if (Paginated == false)
                    pendingLocation.pageNumber = pageSetIndex;
                else if (facingMode == true)
                    pendingLocation.pageNumber = pageSetIndex == 0 ? 0 : pageSetIndex * pageColumns * 2 - 1;
                else if (!hasWidePages || !isCoverPage || columnCount > 1)
                    pendingLocation.pageNumber = columnCount * pageColumns * pageSetIndex;
                else
                {
                    // For the wide layout, the first loaded page whose band matches the index
                    // starts the set.
                    for (int n = pageList.Count, i = 0; i < n; i++)
                    {
                        C1Page page = pageList[i].LoadedPage;
                        if (page != null && page.Y / pageColumns == pageSetIndex)
                        {
                            pendingLocation.pageNumber = i;
                            break;
                        }
                    }
                }
                
                // The forced relayout builds panels from the new pendingLocation.
                UpdatePageLayout(true);
                OnPropertyChanged("PageSetIndex");
            }
        }

        /// <summary>
        /// Turns the current scroll position into a point on the current page in page space.
        /// Returns null when no pages exist, when the current page lies before the set or when the
        /// page bounds cannot be found.
        /// </summary>
        private PageDestination GetCurrentLocation(bool withContext)
        {
            PageDestination loc = null;
            if (hasPages)
            {
                DxScrollViewer viewer = pageView;

                // Panels start at currentPage, so this difference is the child index of the
                // current page's panel.
                int locIdx = currentPage2 - currentPage;
                if (locIdx < 0)
                    return null;
                RectF rc;
                PageRenderer border = (PageRenderer)((ElementBase)documentView.Children[locIdx]).Child;

                if (documentView.GetBoundsIn(border, false, out rc))
                {
                    // In right-to-left layout the page's right edge is mirrored against the grid
                    // width and LayoutHelper is added. Otherwise the page's left edge is offset by
                    // the content origin.
                    float x = documentView.IsRightToLeft ? documentView.ActualWidth - rc.Right + viewer.LayoutHelper : rc.Left + viewer.ContentOriginX;
                    float y = rc.Top + viewer.ContentOriginY;

                    // Convert screen space to page space
                    x = viewer.HorizontalScrollPosition + linkOverpanSize.Width - x / viewer.ZoomFactor;
                    y = viewer.InputSource + linkOverpanSize.Height - y / viewer.ZoomFactor;

                    // Adapt to rotation
                    float xAbs, yAbs;
                    PageView page = border.Page;
                    // The point is mapped back to the unrotated page. For example, at 90 degrees
                    // clockwise on a page 792 high, (100, 50) becomes (50, 692).
                    switch (EffectiveRotateView)
                    {
                        case FlexViewerRotateView.Rotation90Clockwise:
                            xAbs = y;
                            yAbs = page.PageHeight - x;
                            break;
                        case FlexViewerRotateView.Rotation90CounterClockwise:
                            xAbs = page.PageWidth - y;
                            yAbs = x;
                            break;
                        case FlexViewerRotateView.Rotation180:
                            xAbs = page.PageWidth - x;
                            yAbs = page.PageHeight - y;
                            break;
                        default: // FlexViewerRotateView.NoRotation:
                            xAbs = x;
                            yAbs = y;
                            break;
                    } // end switch
                    loc = new PageDestination(currentPage2, xAbs, yAbs);
                    // The document context is attached only when it was asked for and the pane is
                    // in SsrsMode.
                    if (withContext && this.SsrsMode)
                        loc.documentContext = documentSource.GetContext();
                }
            }
            return loc;
        }

        /// <summary>
        /// Records the current location as a new history entry. AddHistoryEntry skips it when null.
        /// </summary>
        private void PushHistory(bool withContext)
        {
            AddHistoryEntry(GetCurrentLocation(withContext), null);
        }

        /// <summary>
        /// Push current page position, store it in the history data.
        /// </summary>
        private void AddHistoryEntry(PageDestination a, PageDestination b)
        {
            if (a != null)
            {
                // b is an optional comparison target. An entry equal to it under IsSameTarget is
                // not recorded, so repeats are not stacked.
                if (b == null || !a.IsSameTarget(b))
                {
                    backwardHistory.Add(a);
                    // A new entry makes the forward branch unreachable, so it is discarded.
                    forwardHistory.Clear();
                    OnPropertyChanged("HasHistory");
                }
            }
        }

        #endregion

        #endregion
    } // end C1FlexViewerPane
} // end C1.Win.FlexViewer namespace
