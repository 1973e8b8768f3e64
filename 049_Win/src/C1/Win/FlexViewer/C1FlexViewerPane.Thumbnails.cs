/*
 * Adds the designer-visible appearance settings for the outline buttons, the parameters panel and
 * the page thumbnails, and runs the thumbnail view with its background preview rendering. Most
 * setters follow one pattern: act only on a real change, store the field, push the value into
 * whatever draws it (the paneService color table, the header group, thumbArea, or every
 * ThumbnailPanel2 in thumbGrid.Items), then raise PropertyChanged, with ShouldSerialize/Reset
 * pairs comparing against default values. ThumbViewActive swaps between the page view and the
 * thumbnail scroller, building the thumbnails from pageList on first use. Preview bitmaps are
 * rendered off the UI thread: EnqueueRender queues thumbnails under syncLock, OnDoWork renders
 * visible ones first, and a timer tick redraws the grid once per batch.
 */
namespace C1.Win.FlexViewer
{
    public partial class C1FlexViewerPane : C1.Win.DxToolkit.DxControl, System.ComponentModel.ISupportInitialize, System.ComponentModel.INotifyPropertyChanged, C1.Win.BeldaTor.IC1HighlightingManager, C1.Win.C1Themes.Shared.IC1ThemeControl
    {
        /// <summary>
        /// Assigning the color that is already set does nothing: the color table is not touched and
        /// no PropertyChanged is raised.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.OutlineButtonForeColorPressed", "The foreground color of the expand/collapse outline button in pressed state.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color OutlineButtonForeColorPressed
        {
            get => this.outlineForePressed;
            set
            {
                if (this.outlineForePressed != value)
                {
                    this.outlineForePressed = value;
                    // Drawing code reads outline button colors from the paneService color table
                    // keyed by StyleColor, so the Color is converted to ColorF and stored there as
                    // well as in the field.
                    this.paneService[StyleColor.OutlineButtonForePressed] = new C1.Util.DX.ColorF(value);
                    OnPropertyChanged("OutlineButtonForeColorPressed");
                }
            }
        }

        /// <summary>
        /// The designer writes the property out only when it differs from
        /// DefaultOutlineButtonForeColorPressed.
        /// </summary>
        protected internal bool ShouldSerializeOutlineButtonForeColorPressed()
        {
            return this.outlineForePressed != DefaultOutlineButtonForeColorPressed;
        }

        /// <summary>
        /// Reset assigns through the property rather than the field, so the color table and the
        /// change notification are updated too; the other Reset methods below work the same way.
        /// </summary>
        public void ResetOutlineButtonForeColorPressed()
        {
            this.OutlineButtonForeColorPressed = DefaultOutlineButtonForeColorPressed;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.OutlineButtonBackColorPressed", "The background color of the expand/collapse outline button in pressed state.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color OutlineButtonBackColorPressed
        {
            // Same change-only pattern as the pressed foreground color, stored under
            // StyleColor.OutlineButtonBackPressed.
            get => this.outlineBackPressed;
            set
            {
                if (this.outlineBackPressed != value)
                {
                    this.outlineBackPressed = value;
                    this.paneService[StyleColor.OutlineButtonBackPressed] = new C1.Util.DX.ColorF(value);
                    OnPropertyChanged("OutlineButtonBackColorPressed");
                }
            }
        }

        protected internal bool ShouldSerializeOutlineButtonBackColorPressed()
        {
            return this.outlineBackPressed != DefaultOutlineButtonBackColorPressed;
        }

        public void ResetOutlineButtonBackColorPressed()
        {
            this.OutlineButtonBackColorPressed = DefaultOutlineButtonBackColorPressed;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.OutlineButtonBorderColorPressed", "The border color of the expand/collapse outline button in pressed state.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color OutlineButtonBorderColorPressed
        {
            // Same change-only pattern, stored under StyleColor.OutlineButtonBorderPressed.
            get => this.outlineBorderPressed;
            set
            {
                if (this.outlineBorderPressed != value)
                {
                    this.outlineBorderPressed = value;
                    this.paneService[StyleColor.OutlineButtonBorderPressed] = new C1.Util.DX.ColorF(value);
                    OnPropertyChanged("OutlineButtonBorderColorPressed");
                }
            }
        }

        protected internal bool ShouldSerializeOutlineButtonBorderColorPressed()
        {
            return this.outlineBorderPressed != DefaultOutlineButtonBorderColorPressed;
        }

        public void ResetOutlineButtonBorderColorPressed()
        {
            this.OutlineButtonBorderColorPressed = DefaultOutlineButtonBorderColorPressed;
        }

        /// <summary>
        /// Null is the declared designer default; it is not replaced here but resolved when drawing
        /// through GetOutlineFont.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.OutlineFont", "Specifies the font used for drawing outlines.")]
        [C1.Win.FlexViewer.Localization.C1Category("Appearance")]
        [System.ComponentModel.DefaultValue((string)null)]
        [System.ComponentModel.Localizable(true)]
        public System.Drawing.Font OutlineFont
        {
            get => this.captionFont;
            set
            {
                if (this.captionFont != value)
                {
                    this.captionFont = value;
                    // Instead of redrawing, a font change releases the outline presenter's items.
                    this.outlinePresenter.ReleaseItems();
                    OnPropertyChanged("OutlineFont");
                }
            }
        }

        /// <summary>
        /// Callers that draw should use this rather than the OutlineFont getter, which may return
        /// null; a null font falls back to the shared static ButtonFont.
        /// </summary>
        internal System.Drawing.Font GetOutlineFont()
        {
            return this.captionFont ?? C1FlexViewerPane.ButtonFont;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ParamHeaderBackColor", "The background color of the Parameters panel header.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ParamHeaderBackColor
        {
            get => this.paramHeaderBack;
            set
            {
                if (this.paramHeaderBack != value)
                {
                    this.paramHeaderBack = value;
                    // The color is always kept in the field, but pushed to the header group only
                    // when that group exists at the time of the change.
                    if (this.headerGroup != null)
                    {
                        this.headerGroup.BackColor = value;
                    }

                    OnPropertyChanged("ParamHeaderBackColor");
                }
            }
        }

        protected internal bool ShouldSerializeParamHeaderBackColor()
        {
            return this.paramHeaderBack != DefaultParamHeaderBackColor;
        }

        public void ResetParamHeaderBackColor()
        {
            this.ParamHeaderBackColor = DefaultParamHeaderBackColor;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ParamHeaderForeColor", "The foreground color of the Parameters panel header.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ParamHeaderForeColor
        {
            get => this.paramHeaderFore;
            set
            {
                if (this.paramHeaderFore != value)
                {
                    this.paramHeaderFore = value;
                    // The header group is cast to InputComponent before its ForeColor is set; as
                    // with the back color, nothing is applied while headerGroup is null.
                    if (this.headerGroup != null)
                    {
                        ((C1.Win.BrataRel.InputComponent)this.headerGroup).ForeColor = value;
                    }

                    OnPropertyChanged("ParamHeaderForeColor");
                }
            }
        }

        protected internal bool ShouldSerializeParamHeaderForeColor()
        {
            return this.paramHeaderFore != DefaultParamHeaderForeColor;
        }

        public void ResetParamHeaderForeColor()
        {
            this.ParamHeaderForeColor = DefaultParamHeaderForeColor;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ParamErrorForeColor", "The color of the validation error message displayed for the report parameters.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ParamErrorForeColor
        {
            get => this.paramErrorFore;
            set
            {
                if (this.paramErrorFore != value)
                {
                    this.paramErrorFore = value;
                    // The field is assigned before the loop, so any editor that reads
                    // ParamErrorForeColor inside ShowErrorColor sees the new value; each editor in
                    // customControls is asked to re-apply its error color.
                    foreach (var editor in this.customControls)
                    {
                        editor.ShowErrorColor();
                    }

                    OnPropertyChanged("ParamErrorForeColor");
                }
            }
        }

        protected internal bool ShouldSerializeParamErrorForeColor()
        {
            return this.paramErrorFore != DefaultParamErrorForeColor;
        }

        public void ResetParamErrorForeColor()
        {
            this.ParamErrorForeColor = DefaultParamErrorForeColor;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbAreaBackColor", "The color used to fill the area behind the page thumbnails.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ThumbAreaBackColor
        {
            get => this.thumbAreaBackColor;
            set
            {
                if (this.thumbAreaBackColor != value)
                {
                    this.thumbAreaBackColor = value;
                    // This setter writes straight into thumbArea, so it expects
                    // InitializeThumbArea to have created the scroll viewer already.
                    this.thumbArea.BackgroundColor = new C1.Util.DX.ColorF(value);
                    OnPropertyChanged("ThumbAreaBackColor");
                }
            }
        }

        protected internal bool ShouldSerializeThumbAreaBackColor()
        {
            return this.thumbAreaBackColor != DefaultThumbAreaBackColor;
        }

        public void ResetThumbAreaBackColor()
        {
            this.ThumbAreaBackColor = DefaultThumbAreaBackColor;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbBackColorHot", "The background color of a 'hot' thumbnail.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ThumbBackColorHot
        {
            get => this.thumbBackColorHot;
            set
            {
                // Hot, selected and pressed thumbnail colors are not pushed anywhere; the grid is
                // redrawn after the notification so the thumbnails repaint with the stored values.
                if (this.thumbBackColorHot != value)
                {
                    this.thumbBackColorHot = value;
                    OnPropertyChanged("ThumbBackColorHot");
                    this.thumbGrid.Redraw();
                }
            }
        }

        protected internal bool ShouldSerializeThumbBackColorHot()
        {
            return this.thumbBackColorHot != DefaultThumbBackColorHot;
        }

        public void ResetThumbBackColorHot()
        {
            this.ThumbBackColorHot = DefaultThumbBackColorHot;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbBackColorSelected", "The background color of a selected thumbnail.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ThumbBackColorSelected
        {
            get => this.thumbBackColorSelected;
            set
            {
                if (this.thumbBackColorSelected != value)
                {
                    this.thumbBackColorSelected = value;
                    OnPropertyChanged("ThumbBackColorSelected");
                    this.thumbGrid.Redraw();
                }
            }
        }

        protected internal bool ShouldSerializeThumbBackColorSelected()
        {
            return this.thumbBackColorSelected != DefaultThumbBackColorSelected;
        }

        public void ResetThumbBackColorSelected()
        {
            this.ThumbBackColorSelected = DefaultThumbBackColorSelected;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbBackColorPressed", "The background color of a pressed thumbnail.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ThumbBackColorPressed
        {
            get => this.thumbBackColorPressed;
            set
            {
                if (this.thumbBackColorPressed != value)
                {
                    this.thumbBackColorPressed = value;
                    OnPropertyChanged("ThumbBackColorPressed");
                    this.thumbGrid.Redraw();
                }
            }
        }

        protected internal bool ShouldSerializeThumbBackColorPressed()
        {
            return this.thumbBackColorPressed != DefaultThumbBackColorPressed;
        }

        public void ResetThumbBackColorPressed()
        {
            this.ThumbBackColorPressed = DefaultThumbBackColorPressed;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbPageNumBackColor", "The color used to fill the page number background on thumbnails.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ThumbPageNumBackColor
        {
            get => this.thumbPageNumBackColor;
            set
            {
                if (this.thumbPageNumBackColor != value)
                {
                    this.thumbPageNumBackColor = value;
                    OnPropertyChanged("ThumbPageNumBackColor");
                    this.thumbGrid.Redraw();
                }
            }
        }

        /// <summary>
        /// Serialization here compares with DeepBlue, and Reset uses the same DeepBlue, so the pair
        /// agrees on what the default is.
        /// </summary>
        protected internal bool ShouldSerializeThumbPageNumBackColor()
        {
            return this.thumbPageNumBackColor != DeepBlue;
        }

        public void ResetThumbPageNumBackColor()
        {
            this.ThumbPageNumBackColor = DeepBlue;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbPageNumForeColor", "The color used to draw the page number on thumbnails.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ThumbPageNumForeColor
        {
            get => this.thumbPageNumForeColor;
            set
            {
                if (this.thumbPageNumForeColor != value)
                {
                    this.thumbPageNumForeColor = value;
                    OnPropertyChanged("ThumbPageNumForeColor");
                    this.thumbGrid.Redraw();
                }
            }
        }

        protected internal bool ShouldSerializeThumbPageNumForeColor()
        {
            return this.thumbPageNumForeColor != DefaultThumbPageNumForeColor;
        }

        public void ResetThumbPageNumForeColor()
        {
            this.ThumbPageNumForeColor = DefaultThumbPageNumForeColor;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbPageNumFont", "Specifies the font used for drawing numbers on page thumbnails.")]
        [C1.Win.FlexViewer.Localization.C1Category("Appearance")]
        [System.ComponentModel.DefaultValue((string)null)]
        [System.ComponentModel.Localizable(true)]
        public System.Drawing.Font ThumbPageNumFont
        {
            // Changing the font resets every thumbnail's page number before one grid redraw; the
            // casts expect the grid to hold only ThumbnailPanel2 items, which is what
            // PopulatePages adds.
            get => this.smallFont;
            set
            {
                if (this.smallFont != value)
                {
                    this.smallFont = value;
                    var items = this.thumbGrid.Items;
                    for (var i = 0; i < items.Count; i++)
                    {
                        ((ThumbnailPanel2)items[i]).ResetPageNumber();
                    }

                    this.thumbGrid.Redraw();
                    OnPropertyChanged("ThumbPageNumFont");
                }
            }
        }

        /// <summary>
        /// A null ThumbPageNumFont falls back to the shared static BoldTitleFont.
        /// </summary>
        internal System.Drawing.Font GetThumbPageNumFont()
        {
            return this.smallFont ?? C1FlexViewerPane.BoldTitleFont;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbPageAreaBackColor", "The color used to fill the area of a thumbnail where the page is drawn.")]
        [C1.Win.FlexViewer.Localization.C1Category("Colors")]
        public System.Drawing.Color ThumbPageAreaBackColor
        {
            get => this.thumbPageAreaBackColor;
            set
            {
                // Same redraw-only pattern as the other thumbnail colors.
                if (this.thumbPageAreaBackColor != value)
                {
                    this.thumbPageAreaBackColor = value;
                    OnPropertyChanged("ThumbPageAreaBackColor");
                    this.thumbGrid.Redraw();
                }
            }
        }

        protected internal bool ShouldSerializeThumbPageAreaBackColor()
        {
            return this.thumbPageAreaBackColor != DefaultThumbPageAreaBackColor;
        }

        public void ResetThumbPageAreaBackColor()
        {
            this.ThumbPageAreaBackColor = DefaultThumbPageAreaBackColor;
        }

        /// <summary>
        /// Internal accessors let other viewer classes reach the scroll viewer and the thumbnail
        /// grid.
        /// </summary>
        internal DxScrollViewer ThumbArea => this.thumbArea;

        internal ThumbnailSelector ThumbGrid => this.thumbGrid;

        /// <summary>
        /// The thumbnail view is active only when CanShowThumbnails and ShowThumbnails are both
        /// true and the document has pages and is paginated.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.CanShowThumbnails", "Indicates if the Thumbnails view can be activated.")]
        [C1.Win.FlexViewer.Localization.C1Category("Thumbnails")]
        [System.ComponentModel.DefaultValue(true)]
        public bool CanShowThumbnails
        {
            get => this.canShowThumbs;
            set
            {
                if (this.canShowThumbs != value)
                {
                    this.canShowThumbs = value;
                    // The view is switched only while the other conditions hold. Example: with
                    // pages, pagination and ShowThumbnails all true, setting this to false sets
                    // ThumbViewActive to false and returns to the page view; if ShowThumbnails is
                    // false, only the flag is stored.
                    if (this.HasPages && this.Paginated && this.ShowThumbnails)
                    {
                        this.ThumbViewActive = value;
                    }

                    OnPropertyChanged("CanShowThumbnails");
                }
            }
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ShowThumbnails", "Indicates if the Thumbnails view should be activated whenever possible.")]
        [C1.Win.FlexViewer.Localization.C1Category("Thumbnails")]
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowThumbnails
        {
            get => this.isThumbVisible;
            set
            {
                if (this.isThumbVisible != value)
                {
                    this.isThumbVisible = value;
                    // Mirror of CanShowThumbnails: the request is recorded in any case, but the
                    // view is switched only when pages exist, the document is paginated and
                    // thumbnails are allowed.
                    if (this.HasPages && this.Paginated && this.CanShowThumbnails)
                    {
                        this.ThumbViewActive = value;
                    }

                    OnPropertyChanged("ShowThumbnails");
                }
            }
        }

        /// <summary>
        /// The getter reads the isThumbDragging field; the setter is internal and is driven by
        /// CanShowThumbnails and ShowThumbnails.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ThumbViewActive
        {
            get => this.isThumbDragging;
            internal set
            {
                if (this.isThumbDragging != value)
                {
                    this.isThumbDragging = value;
                    if (!value)
                    {
                        // Leaving the thumbnail view first empties the render queue and waits for
                        // the background render, then clears the selection, swaps visibility and
                        // points both scrollers back at the document view.
                        this.ClearRenderQueue();
                        this.thumbGrid.SelectedThumbnailIndex = -1;
                        this.thumbArea.IsVisible = false;
                        this.pageView.IsVisible = true;
                        this.primaryHost.ScrollTarget = documentView;
                        this.horizontalScroller.ScrollTarget = documentView;
                        // The location saved when thumbnails were opened becomes the pending
                        // location, so the document view returns to where it was.
                        this.pendingLocation = this.lastRequestedLocation;
                        this.documentView.Focus();
                    }
                    else
                    {
                        // The current document location is captured before the page view is
                        // hidden, for use when the thumbnail view closes.
                        this.lastRequestedLocation = this.GetCurrentLocation(false);
                        this.pageView.IsVisible = false;
                        this.thumbArea.IsVisible = true;
                        // Both the main scroller and the horizontal scroller follow the thumbnail
                        // grid while this view is active.
                        this.primaryHost.ScrollTarget = thumbGrid;
                        this.horizontalScroller.ScrollTarget = thumbGrid;
                        // The grid is built and attached only when thumbArea has no child yet;
                        // later activations reuse the existing thumbnails and keep scrollOffset.
                        if (this.thumbArea.Child == null)
                        {
                            this.PopulatePages();
                            this.thumbArea.Child = thumbGrid;
                            this.scrollOffset = 0f;
                        }

                        // The thumbnail of the current page is selected, and lastPageIndex2 is set
                        // to the same page index.
                        this.thumbGrid.SelectedThumbnailIndex = currentPage2;
                        this.lastPageIndex2 = this.currentPage2;
                        this.thumbGrid.Focus();
                    }

                    OnPropertyChanged("ThumbViewActive");
                }
            }
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbScrollDirection", "The direction of scrolling for the Thumbnails view.")]
        [C1.Win.FlexViewer.Localization.C1Category("Thumbnails")]
        [System.ComponentModel.DefaultValue(FlexViewerThumbScrollDirection.Vertical)]
        public FlexViewerThumbScrollDirection ThumbScrollDirection
        {
            get => this.scrollDirection;
            set
            {
                if (this.scrollDirection != value)
                {
                    this.scrollDirection = value;
                    // Vertical mode stretches the area fully in the vertical direction with
                    // ascending grid order; any other direction swaps the two alignments and uses
                    // descending order. Both alignments are set here because an earlier switch may
                    // have changed either one.
                    if (value == FlexViewerThumbScrollDirection.Vertical)
                    {
                        this.thumbArea.HorizontalAlignment = DisplayMode.Normal;
                        this.thumbArea.VerticalAlignment = DisplayMode.Full;
                        this.thumbGrid.Order = SortOrder.Ascending;
                    }
                    else
                    {
                        this.thumbArea.HorizontalAlignment = DisplayMode.Full;
                        this.thumbArea.VerticalAlignment = DisplayMode.Normal;
                        this.thumbGrid.Order = SortOrder.Descending;
                    }

                    OnPropertyChanged("ThumbScrollDirection");
                }
            }
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbPagePreviewSize", "The size of a page preview in thumbnail.")]
        [C1.Win.FlexViewer.Localization.C1Category("Thumbnails")]
        public System.Drawing.Size ThumbPagePreviewSize
        {
            get => this.thumbPreviewSize;
            set
            {
                if (this.thumbPreviewSize != value)
                {
                    // The queue is cleared, which also waits for the render task, before the size
                    // changes and before bitmaps are released, so no preview is being rendered at
                    // the old size while its bitmap is dropped.
                    this.ClearRenderQueue();
                    this.thumbPreviewSize = value;
                    var items = this.thumbGrid.Items;
                    // Every existing preview bitmap is released, then each thumbnail receives the
                    // new width and height.
                    ResetPageStates(items);
                    var width = value.Width;
                    var height = value.Height;
                    for (var i = 0; i < items.Count; i++)
                    {
                        ((ThumbnailPanel2)items[i]).SetPreviewSize(width, height);
                    }

                    OnPropertyChanged("ThumbPagePreviewSize");
                }
            }
        }
        /// <summary>
        /// Serialized only when different from DefaultThumbPagePreviewSize.
        /// </summary>
        protected internal bool ShouldSerializeThumbPagePreviewSize()
        {
            return this.thumbPreviewSize != DefaultThumbPagePreviewSize;
        }

        public void ResetThumbPagePreviewSize()
        {
            this.ThumbPagePreviewSize = DefaultThumbPagePreviewSize;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbAreaPadding", "The amount of padding between the thumbnails and the preview window edges.")]
        [C1.Win.FlexViewer.Localization.C1Category("Thumbnails")]
        public System.Windows.Forms.Padding ThumbAreaPadding
        {
            get => this.thumbAreaPadding;
            set
            {
                if (this.thumbAreaPadding != value)
                {
                    this.thumbAreaPadding = value;
                    // The four sides are copied into the existing thumbArea.Padding with SetEach
                    // rather than assigning a new padding object.
                    this.thumbArea.Padding.SetEach(value.Left, value.Top, value.Right, value.Bottom);
                    OnPropertyChanged("ThumbAreaPadding");
                }
            }
        }

        protected internal bool ShouldSerializeThumbAreaPadding()
        {
            return this.thumbAreaPadding != DefaultThumbAreaPadding;
        }

        public void ResetThumbAreaPadding()
        {
            this.ThumbAreaPadding = DefaultThumbAreaPadding;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbPadding", "The amount of padding within a page thumbnail.")]
        [C1.Win.FlexViewer.Localization.C1Category("Thumbnails")]
        public System.Windows.Forms.Padding ThumbPadding
        {
            get => this.thumbPadding;
            set
            {
                if (this.thumbPadding != value)
                {
                    this.thumbPadding = value;
                    // The new padding is copied onto every thumbnail already in the grid.
                    var items = this.thumbGrid.Items;
                    for (var i = 0; i < items.Count; i++)
                    {
                        ((ThumbnailPanel2)items[i]).Padding.SetEach(value.Left, value.Top, value.Right, value.Bottom);
                    }

                    OnPropertyChanged("ThumbPadding");
                }
            }
        }
        protected internal bool ShouldSerializeThumbPadding()
        {
            return this.thumbPadding != DefaultThumbPadding;
        }

        public void ResetThumbPadding()
        {
            this.ThumbPadding = DefaultThumbPadding;
        }

        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbPageNumSize", "The size of the page number area within a thumbnail.")]
        [C1.Win.FlexViewer.Localization.C1Category("Thumbnails")]
        public System.Drawing.Size ThumbPageNumSize
        {
            get => this.thumbPageNumSize;
            set
            {
                if (this.thumbPageNumSize != value)
                {
                    // Each existing thumbnail gets the new page-number width and height.
                    this.thumbPageNumSize = value;
                    var width = value.Width;
                    var height = value.Height;
                    var items = this.thumbGrid.Items;
                    for (var i = 0; i < items.Count; i++)
                    {
                        ((ThumbnailPanel2)items[i]).SetPageNumberSize(width, height);
                    }

                    OnPropertyChanged("ThumbPageNumSize");
                }
            }
        }
        protected internal bool ShouldSerializeThumbPageNumSize()
        {
            return this.thumbPageNumSize != DefaultThumbPageNumSize;
        }

        public void ResetThumbPageNumSize()
        {
            this.ThumbPageNumSize = DefaultThumbPageNumSize;
        }

        /// <summary>
        /// No ShouldSerialize method exists here; the DefaultValue attribute of 10 decides
        /// serialization instead.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("C1FlexViewerPane.ThumbPageNumSpacing", "The amount of spacing between the page number and page content in thumbnails.")]
        [C1.Win.FlexViewer.Localization.C1Category("Thumbnails")]
        [System.ComponentModel.DefaultValue(10)]
        public int ThumbPageNumSpacing
        {
            get => this.thumbPageNumSpacing;
            set
            {
                if (this.thumbPageNumSpacing != value)
                {
                    this.thumbPageNumSpacing = value;
                    // The spacing is copied onto every existing thumbnail.
                    var items = this.thumbGrid.Items;
                    for (var i = 0; i < items.Count; i++)
                    {
                        ((ThumbnailPanel2)items[i]).Spacing = value;
                    }

                    OnPropertyChanged("ThumbPageNumSpacing");
                }
            }
        }

        /// <summary>
        /// Creates the thumbnail scroll viewer hidden, with tile caching on and zoom off, and hooks
        /// its offset and extent events. The ThumbnailSelector is created here but attached as the
        /// viewer's child only on first activation. InitializeRenderQueue runs last and must run
        /// before ClearRenderQueue or EnqueueRender, which use the queue and the id set it creates.
        /// </summary>
        private void InitializeThumbArea(CommandElement host)
        {
            this.thumbArea = new DxScrollViewer();
            this.thumbArea.BackgroundColor = new C1.Util.DX.ColorF(this.ThumbAreaBackColor);
            this.thumbArea.UseTileCache = true;
            this.thumbArea.IsVisible = false;
            this.thumbArea.ZoomEnabled = false;
            this.thumbArea.OffsetChanged += SyncSelectionSettings;
            this.thumbArea.ExtentChanged += SyncViewSettings;
            this.thumbArea.Padding.SetEach(this.thumbAreaPadding.Left, this.thumbAreaPadding.Top, this.thumbAreaPadding.Right, this.thumbAreaPadding.Bottom);
            host.AddAt(this.thumbArea, 1, 6);
            this.thumbGrid = new ThumbnailSelector(this);
            // Only one alignment is set per branch here, against the viewer's initial state; the
            // ThumbScrollDirection setter sets both.
            if (this.scrollDirection == FlexViewerThumbScrollDirection.Vertical)
            {
                this.thumbArea.VerticalAlignment = DisplayMode.Full;
                this.thumbGrid.Order = SortOrder.Ascending;
            }
            else
            {
                this.thumbArea.HorizontalAlignment = DisplayMode.Full;
                this.thumbGrid.Order = SortOrder.Descending;
            }

            InitializeRenderQueue();
        }

        /// <summary>
        /// The queue is cleared before the items are reset, so no queued ThumbnailPanel2 belongs to
        /// the thumbnails being discarded; one thumbnail is then added per pageList entry, in page
        /// order.
        /// </summary>
        private void PopulatePages()
        {
            ClearRenderQueue();
            var items = this.thumbGrid.Items;
            items.Reset(true);
            var count = this.pageList.Count;
            for (var i = 0; i < count; i++)
            {
                items.Add(new ThumbnailPanel2(this, this.pageList[i]));
            }
        }

        /// <summary>
        /// Clamps the index into the grid's range before scrolling. Example: with 10 thumbnails, 12
        /// becomes 9 and -3 becomes 0; with no thumbnails nothing happens.
        /// </summary>
        private void ScrollToPage(int pageIndex)
        {
            var count = this.thumbGrid.Items.Count;
            if (count > 0)
            {
                if (pageIndex >= count)
                {
                    pageIndex = count - 1;
                }

                if (pageIndex < 0)
                {
                    pageIndex = 0;
                }

                var item = this.thumbGrid.Items[pageIndex];
                // linkOverpanSize and scrollOffset are passed to ScrollIntoView along with the
                // item.
                this.thumbArea.ScrollIntoView(item, this.linkOverpanSize.Width, this.linkOverpanSize.Height, this.scrollOffset, -1);
            }
        }

        /// <summary>
        /// Set only while background rendering has created a graphics object; OnRunWorkerCompleted
        /// disposes it and sets it back to null.
        /// </summary>
        internal C1.Win.BeldaTor.Util.C1DXGraphics Graphics => this.graphics;

        /// <summary>
        /// The queue holds thumbnails waiting for a preview, and queuedPageIds holds their page
        /// indexes so a page is not queued twice; the timer tick performs the delayed redraw.
        /// </summary>
        private void InitializeRenderQueue()
        {
            this.renderQueue = new System.Collections.Generic.Queue<ThumbnailPanel2>();
            this.queuedPageIds = new System.Collections.Generic.HashSet<int>();
            this.refreshTimer.Tick += OnRedrawTick;
        }

        /// <summary>
        /// OnDoWork sets isRenderCancelled after each rendered preview, and this tick turns it into
        /// a single grid redraw, so several previews finished within one tick cause only one
        /// Redraw. The flag is cleared before redrawing.
        /// </summary>
        private void OnRedrawTick(object sender, System.EventArgs e)
        {
            if (this.isRenderCancelled)
            {
                this.isRenderCancelled = false;
                this.thumbGrid.Redraw();
            }
        }

        /// <summary>
        /// The queue and the id set are cleared together under syncLock so they stay consistent.
        /// WaitRenderTask is called after the lock is released, letting a worker that needs
        /// syncLock in OnDoWork finish; the flag is then cleared so the timer does not redraw for
        /// discarded work.
        /// </summary>
        internal void ClearRenderQueue()
        {
            lock (syncLock)
            {
                this.renderQueue.Clear();
                this.queuedPageIds.Clear();
            }

            base.WaitRenderTask();
            this.isRenderCancelled = false;
        }

        /// <summary>
        /// Releases the preview bitmap of each thumbnail in the collection; the caller decides when
        /// they are rendered again.
        /// </summary>
        internal static void ResetPageStates(ElementCollection items)
        {
            for (int count = items.Count, i = 0; i < count; i++)
            {
                ((ThumbnailPanel2)items[i]).ViewData.ReleaseBitmap();
            }
        }

        /// <summary>
        /// Duplicates are detected by page index: a thumbnail whose page is already queued or being
        /// rendered is not added again.
        /// </summary>
        internal void EnqueueRender(ThumbnailPanel2 thumbnail)
        {
            int count = 0;
            lock (syncLock)
            {
                int pageIndex = thumbnail.ViewData.PageIndex;
                if (!this.queuedPageIds.Contains(pageIndex))
                {
                    this.renderQueue.Enqueue(thumbnail);
                    this.queuedPageIds.Add(pageIndex);
                }

                // The count is read inside the lock; StartRenderTask is called whenever the queue
                // is not empty, even if this call added nothing.
                count = this.renderQueue.Count;
            }

            if (count > 0)
            {
                base.StartRenderTask();
            }
        }

        /// <summary>
        /// Picks one thumbnail, renders its preview and returns true, or returns false when the
        /// queue is empty.
        /// </summary>
        protected override bool OnDoWork()
        {
            ThumbnailPanel2 thumbnail = null;
            System.Threading.Monitor.Enter(syncLock);
            try
            {
                var viewWidth = this.thumbArea.ViewportWidth;
                var viewHeight = this.thumbArea.ViewportHeight;
                // A single full rotation of the queue looks for a thumbnail whose bounds overlap
                // the viewport (0 to width, 0 to height). Example: [A, B, C] with only B visible:
                // A is moved to the back, B is taken, leaving [C, A]. If none is visible, after
                // three moves the queue is [A, B, C] again and A, the oldest, is taken.
                for (int last = this.renderQueue.Count - 1, i = 0; i <= last; i++)
                {
                    thumbnail = this.renderQueue.Dequeue();
                    global::C1.Util.DX.RectF bounds;
                    if (this.thumbArea.GetBoundsIn(thumbnail.PagePreviewItem, false, out bounds) && bounds.Bottom > 0 && bounds.Y < viewHeight && bounds.Right > 0 && bounds.X < viewWidth)
                    {
                        break;
                    }
                    else
                    {
                        this.renderQueue.Enqueue(thumbnail);
                        if (i == last)
                        {
                            thumbnail = this.renderQueue.Dequeue();
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(syncLock);
            }

            if (thumbnail == null)
            {
                return false;
            }

            // The graphics object is created on first use in the worker from the control's
            // fallback device and factories, with no device context.
            if (this.graphics == null)
            {
                IGraphicsContext context = this;
                this.graphics = new C1.Win.BeldaTor.Util.C1DXGraphics((C1.Util.DX.Direct2D.DeviceContext)null, context.FallbackDevice, context.OverlayFactory, context.ImagingFactory, (C1.Util.DX.DirectWrite.Factory)context.TextFactory);
            }

            // Rendering happens outside the lock, so EnqueueRender and ClearRenderQueue are not
            // blocked while a preview is drawn.
            thumbnail.PagePreviewItem.RenderPreviewBitmap();
            System.Threading.Monitor.Enter(syncLock);
            try
            {
                // The page id is removed only after rendering, so while a page is being drawn,
                // requests to queue it again are ignored.
                this.queuedPageIds.Remove(thumbnail.ViewData.PageIndex);
            }
            finally
            {
                System.Threading.Monitor.Exit(syncLock);
            }

            // Marks that a preview finished, so the next timer tick redraws the grid.
            this.isRenderCancelled = true;
            return true;
        }

        /// <summary>
        /// Disposes the worker's graphics object; the next OnDoWork creates a new one.
        /// </summary>
        protected override void OnRunWorkerCompleted()
        {
            if (this.graphics != null)
            {
                this.graphics.Dispose();
                this.graphics = null;
            }
        }
        /// <summary>
        /// Meant for a using block: construction sets the pane's Busy to true and Dispose sets it
        /// to false. Busy is a plain flag, not a count, so disposing an inner nested section clears
        /// it even while an outer section is still open.
        /// </summary>
        public class BusySection : System.IDisposable
        {
            private C1FlexViewerPane owner;
            public BusySection(C1FlexViewerPane pane)
            {
                pane.Busy = true;
                this.owner = pane;
            }

            public void Dispose()
            {
                this.owner.Busy = false;
            }
        }

        internal partial class PaneService : ContextItem
        {
            /// <summary>
            /// Table sizes equal the number of names in each style enum; the indexers cast enum
            /// values to int, so the values must lie between zero and that count minus one.
            /// </summary>
            private static int bitmapCount;
            private static int colorCount;
            private static int effectCount;

            static PaneService()
            {
                PaneService.bitmapCount = System.Enum.GetNames(typeof(C1FlexViewerPane.StyleBitmap)).Length;
                PaneService.colorCount = System.Enum.GetNames(typeof(C1FlexViewerPane.StyleColor)).Length;
                PaneService.effectCount = System.Enum.GetNames(typeof(C1FlexViewerPane.StyleEffect)).Length;
            }

            /// <summary>
            /// Holds the bitmap table that the StyleBitmap indexer and GetBitmapTable return.
            /// </summary>
            private BitmapTable ScrollDirections;
            private ColorTable colors;
            private EffectTable effects;

            public PaneService()
            {
                this.ScrollDirections = new BitmapTable(this, bitmapCount);
                this.colors = new ColorTable(this, colorCount);
                this.effects = new EffectTable(this, effectCount);
            }

            /// <summary>
            /// The three indexers share the name "a" and are told apart by the enum type of the
            /// key; only the color indexer has a setter, which is how the pane's color properties
            /// push their values.
            /// </summary>
            [System.Runtime.CompilerServices.IndexerName("a")]
            public C1.Util.DX.Direct2D.Bitmap this[C1FlexViewerPane.StyleBitmap styleBitmap]
            {
                get => this.ScrollDirections[(int)styleBitmap];
            }

            [System.Runtime.CompilerServices.IndexerName("a")]
            public C1.Util.DX.ColorF this[C1FlexViewerPane.StyleColor styleColor]
            {
                get => this.colors[(int)styleColor];
                set => this.colors[(int)styleColor] = value;
            }

            [System.Runtime.CompilerServices.IndexerName("a")]
            public IImageEffect this[C1FlexViewerPane.StyleEffect styleEffect]
            {
                get => this.effects[(int)styleEffect];
            }

            /// <summary>
            /// These overrides give the ContextItem base access to the bitmap, color and effect
            /// tables created in the constructor.
            /// </summary>
            internal override BitmapTable GetBitmapTable()
            {
                return this.ScrollDirections;
            }

            internal override ColorTable GetColorTable()
            {
                return this.colors;
            }

            internal override EffectTable GetEffectTable()
            {
                return this.effects;
            }
        }
        /// <summary>
        /// Lets the designer pick a BeldaTorSource component by its site name, showing None for
        /// null. The dropdown lists null plus every valid component in the container and accepts
        /// nothing else.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public class DocumentTypeConverter : System.ComponentModel.TypeConverter
        {
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override bool IsValid(System.ComponentModel.ITypeDescriptorContext context, object o)
            {
                // Only BeldaTorSource instances count as valid, which filters the list built by
                // GetStandardValues.
                return o is C1.Win.BeldaTor.BeldaTorSource;
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type type)
            {
                if (type == typeof(string))
                {
                    return true;
                }

                return base.CanConvertFrom(context, type);
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type type)
            {
                if (type == typeof(string))
                {
                    return true;
                }

                return base.CanConvertTo(context, type);
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object o)
            {
                // Only strings are handled here; any other input goes to the base converter.
                if (o.GetType() != typeof(string))
                {
                    return base.ConvertFrom(context, culture, o);
                }

                string s = (string)o;
                // The localized None text converts to null, as does any name when there is no
                // context or container.
                if (s == C1.Win.FlexViewer.Localization.DesignStrings.None)
                {
                    return null;
                }

                if (context == null || context.Container == null)
                {
                    return null;
                }

                // Returns the first component whose site name matches the text, without checking
                // its type; an unmatched name gives null.
                foreach (System.ComponentModel.IComponent component in context.Container.Components)
                {
                    if (component.Site != null && component.Site.Name == s)
                    {
                        return component;
                    }
                }

                return null;
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object o, System.Type type)
            {
                if (type != typeof(string))
                {
                    return base.ConvertTo(context, culture, o, type);
                }

                // Null and non-Component values show as None, a sited component shows its site
                // name, and an unsited component shows the localized Unknown text.
                if (o == null)
                {
                    return C1.Win.FlexViewer.Localization.DesignStrings.None;
                }

                System.ComponentModel.Component c = o as System.ComponentModel.Component;
                if (c == null)
                {
                    return C1.Win.FlexViewer.Localization.DesignStrings.None;
                }

                if (c.Site != null)
                {
                    return c.Site.Name;
                }

                return C1.Win.FlexViewer.Localization.DesignStrings.Unknown;
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Null is added first so the list always offers a None entry, even without a
                // context or container.
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                al.Add(null);
                if (context == null)
                {
                    return new StandardValuesCollection(al);
                }

                System.ComponentModel.IContainer container = context.Container;
                if (container == null)
                {
                    return new StandardValuesCollection(al);
                }

                foreach (object o in container.Components)
                {
                    if (this.IsValid(context, o))
                    {
                        al.Add(o);
                    }
                }

                return new StandardValuesCollection(al);
            }

            /// <summary>
            /// Returning true limits the property grid to the listed values.
            /// </summary>
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
        }
    }

}
