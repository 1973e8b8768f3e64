/*
 * Implements a multicolumn list box control on top of CybeLorBase, adding theme application,
 * layout save and load, spreadsheet export, click and hot-row handling, and incremental keyboard
 * search. ThemeChanged reads theme values through ThemeReader paths into the control's colors, row
 * dividers and seven Style objects, passing each style to ApplyStyleTheme. Mouse clicks go through
 * isClickAllowed, which filters the point by hit-tests before handing it to the ListBoxView under
 * it. In drop-down mode a row is chosen on mouse-up instead of on click. Key presses build a
 * search string in DoIncSearch; SearchEntry picks the column, and the Find overloads pass the name
 * to GetMatchIndex, which compares the rows one by one.
 */
#pragma warning disable CS1574,CS1584,CS1581,CS1580

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.CybeLor.ListBase;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor {

    /// <summary>
    /// Extends the <see cref="C1.Win.CybeLor.ListBase.CybeLorBase"/> class to provide a list box control. 
    /// </summary>
    [ToolboxItem(true), ToolboxBitmap(typeof(CybeLor), "CybeLor.png")]
    [LicenseProvider(typeof(LicenseProvider))]
    [DefaultProperty("DataSource"), C1Description("CybeLor", "Represents a multicolumn list box control.")]
    [ComplexBindingProperties("DataSource","DataMember")]
    [DesignerSerializer(typeof(C1.Win.CybeLor.Design.CybeLorCodeDomSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
    [Designer(typeof(CybeLorDesigner))]
    public class CybeLor : CybeLorBase, C1.Win.C1Themes.Shared.IC1ThemeControl
    {
        /// <summary>
        /// Represents data for the <see cref="CybeLor.HotRowChanged" /> event.
        /// </summary>
        public class RowChangedEventArgs : System.EventArgs
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="RowChangedEventArgs"/> class.
            /// </summary>
            public RowChangedEventArgs(int fromRow, int toRow)
            {
                // Both indices are stored exactly as given, so FromRow can equal ToRow when the
                // pointer moves within the same row.
                FromRow = fromRow;
                ToRow = toRow;
            }
            /// <summary>
            /// Index of row from which an event originated
            /// </summary>
            public int FromRow { get; private set; }
            /// <summary>
            /// Index of destination row
            /// </summary>
            public int ToRow { get; private set; }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ThemeChanged(object theme)
        {
            // A null theme means no theme is applied, so the control falls back to the built-in
            // Office2010Blue look through the same path as a named visual style.
            if (theme == null)
            {
                InternalSetVisualStyle(VisualStyle.Office2010Blue);
                return;
            }

            ThemeReader helper = new ThemeReader(theme);
            // VisualStyle.Custom is the default, so a theme without a visual style entry, or with
            // one set to Custom, goes on to the detailed color, font and style reading below.
            VisualStyle visualstyle = helper.GetEnum<VisualStyle>("GaldaTia\\VisualStyle", VisualStyle.Custom);
            if (visualstyle != VisualStyle.Custom)
            {
                InternalSetVisualStyle(visualstyle);
                return;
            }

            // The property ends as Custom; assigning Office2010Blue first means the Custom
            // assignment never starts from Custom.
            this.VisualStyle = VisualStyle.Office2010Blue;
            this.VisualStyle = VisualStyle.Custom;

            Color backc = helper.GetColor("GaldaTia\\BaseControlProperties\\BackColor", SystemColors.Control);
            // WinForms throws ArgumentException when a control that does not support a transparent
            // background is given a color with alpha below 255.
            try
            {
                BackColor = backc;
            }
            catch(ArgumentException)
            {
                // The retry keeps the theme's red, green and blue but forces alpha to 255; for
                // example, a color with alpha 128 becomes the same color fully opaque.
                BackColor = Color.FromArgb(255, backc);
            }
            // The dead area takes the background just set, which is the opaque color when the
            // retry ran, rather than the raw theme value.
            DeadAreaBackColor = BackColor;
            ForeColor = helper.GetColor("GaldaTia\\BaseControlProperties\\ForeColor", SystemColors.ControlText);

            // Font and _defaultFont get the same theme font, so ResetDefaultFont can later tell
            // whether the control's font is still the one the theme supplied.
            if (helper.HasValue("GaldaTia\\Styles\\Normal\\Font"))
                Font = _defaultFont = helper.GetFont("GaldaTia\\Styles\\Normal\\Font");
            else
                ResetDefaultFont();

            // Each divider value falls back to a fixed default when the theme lacks it, matching
            // the values InternalSetVisualStyle assigns.
            RowDivider.Style = helper.GetEnum<LineStyleEnum>("GaldaTia\\BaseControlProperties\\RowDividerProperties\\Style", LineStyleEnum.Single);
            RowDivider.Color = helper.GetColor("GaldaTia\\BaseControlProperties\\RowDividerProperties\\Color", Color.DarkGray);
            RowSubDividerColor = helper.GetColor("GaldaTia\\BaseControlProperties\\RowDividerProperties\\SubDividerColor", Color.DarkGray);
            // ApplyStyleTheme begins with Reset on each style, so a style entry missing from the
            // theme leaves that style at its reset values and keeps nothing from an earlier theme.
            ApplyStyleTheme(helper, this.Style, "GaldaTia\\Styles\\Normal\\");
            ApplyStyleTheme(helper, EvenRowStyle, "GaldaTia\\Styles\\EvenRow\\");
            ApplyStyleTheme(helper, FooterStyle, "GaldaTia\\Styles\\Footer\\");
            ApplyStyleTheme(helper, HeadingStyle, "GaldaTia\\Styles\\Heading\\");
            ApplyStyleTheme(helper, HighLightRowStyle, "GaldaTia\\Styles\\HighLightRow\\");
            ApplyStyleTheme(helper, OddRowStyle, "GaldaTia\\Styles\\OddRow\\");
            ApplyStyleTheme(helper, SelectedStyle, "GaldaTia\\Styles\\Selected\\");            
            // The VisualStyleChanged notification and repaint come only after all colors, fonts
            // and styles are in place, so handlers see the final state.
            OnVisualStyleChanged(EventArgs.Empty);
            Invalidate();
        }

        /// <summary>
        /// Resets the control font only while it still equals the last theme font, so a font set on
        /// the control after a theme was applied survives a theme change; the stored theme font is
        /// always forgotten.
        /// </summary>
        void ResetDefaultFont()
        {
            if (object.Equals(Font, _defaultFont))
                ResetFont();
            _defaultFont = null;
        }

        void InternalSetVisualStyle(VisualStyle vs)
        {
            // All seven styles are reset before the control properties, so no per-style value from
            // an earlier custom theme carries into the built-in visual style.
            Style.Reset();
            EvenRowStyle.Reset();
            FooterStyle.Reset();
            HeadingStyle.Reset();
            HighLightRowStyle.Reset();
            OddRowStyle.Reset();
            SelectedStyle.Reset();

            // Called before the colors so the font goes back to its default only if the previous
            // theme had set it.
            ResetDefaultFont();
            BackColor = Color.FromArgb(240, 240, 240);
            ForeColor = SystemColors.ControlText;

            RowDivider.Style = LineStyleEnum.Single;
            RowDivider.Color = Color.DarkGray;
            RowSubDividerColor = Color.DarkGray;
            DeadAreaBackColor = SystemColors.ControlDark;

            // VisualStyle is assigned last, after every style and color has been returned to its
            // base value.
            this.VisualStyle = vs;
        }

        /// <summary>
        /// Converts the theme's numeric gradient value through GradientConverter into the control's
        /// enum; DiagonalDown maps to ForwardDiagonal, DiagonalUp to BackwardDiagonal, and any mode
        /// outside the four cases gives None.
        /// </summary>
        static GradientModeEnum ToGradientModeEnum(float value)
        {
            switch (GradientConverter.ToGradientMode(value))
            {
                case Win.C1Themes.Shared.GradientMode.DiagonalDown: return GradientModeEnum.ForwardDiagonal;
                case Win.C1Themes.Shared.GradientMode.DiagonalUp: return GradientModeEnum.BackwardDiagonal;
                case Win.C1Themes.Shared.GradientMode.Horizontal: return GradientModeEnum.Horizontal;
                case Win.C1Themes.Shared.GradientMode.Vertical: return GradientModeEnum.Vertical;
                default: return GradientModeEnum.None;
            }
        }

        /// <summary>
        /// Fills one Style from the theme entries found under path, which must end in a backslash
        /// because every key is built by appending to it. Background is always set, BorderType
        /// always gets a value, and font is reset when absent; every other property changes only
        /// when its key exists, otherwise keeping the value Reset gave it.
        /// </summary>
        internal static void ApplyStyleTheme(ThemeReader scheme, Style self, string path)
        {
            // Reset first so that properties the theme leaves out do not keep values from a
            // previous call.
            self.Reset();

            // <Background>
            object backgnd = StyleValueLoader.GetValue(scheme, path + "Background", null);
            // Each background type sets the gradient mode, so a solid fill never keeps a gradient
            // left by an earlier setting.
            if (backgnd is SolidBackground)
            {
                // solid
                self.BackColor = ((SolidBackground)backgnd).Color;
                self.GradientMode = GradientModeEnum.None;
            }
            else if (backgnd is LinearGradientBackground)
            {
                // gradient
                LinearGradientBackground grad = (LinearGradientBackground)backgnd;
                self.GammaCorrection = grad.GammaCorrection;
                self.GradientMode = ToGradientModeEnum(grad.Type);
                self.BackColor = grad.StartColor;
                self.BackColor2 = grad.EndColor;
            }
            else if (backgnd is MultiColorGradientBackground)
            {
                // gradient2
                MultiColorGradientBackground grad = (MultiColorGradientBackground)backgnd;
                self.GammaCorrection = grad.GammaCorrection;
                self.GradientMode = ToGradientModeEnum(grad.Type);
                // A multi-stop gradient collapses to two colors: the first stop becomes BackColor
                // and the last becomes BackColor2, and the stops in between are dropped.
                self.BackColor = grad.GradientStops.Colors[0];
                self.BackColor2 = grad.GradientStops.Colors[grad.GradientStops.Colors.Length-1];
            }
            else if (backgnd is ColorBackground)
            {
                // progress
                ColorBackground pbar = (ColorBackground)backgnd;
                self.GradientMode = GradientModeEnum.None;
                self.BackColor = pbar.Color;
            }
            else if (backgnd is PatternBackground)
            {
                // progress2
                PatternBackground pchunk = (PatternBackground)backgnd;
                // Only the first gradient stop of a pattern background is used, as a plain fill.
                self.GradientMode = GradientModeEnum.None;
                self.BackColor = pchunk.GradientStops.Colors[0];
            }
            else
            {
                // A missing or unrecognised background gives a plain white fill.
                self.GradientMode = GradientModeEnum.None;
                self.BackColor = Color.White;
            }

            // Theme formats older than BackImageFormatVersion keep the image under the Background
            // node with a text scaling value; newer formats keep it beside Background as BackImage
            // with an enum draw mode.
            if (scheme.FormatVersion < DefaultThemeInfo.BackImageFormatVersion)
            {
                if (scheme.HasValue(path + "Background\\" + "BackgroundImage"))
                {
                    self.BackgroundImage = scheme.GetImage(path + "Background\\" + "BackgroundImage");
                }
                if (scheme.HasValue(path + "Background\\" + "BackImageScaling"))
                {
                    switch (scheme.GetString(path + "Background\\" + "BackImageScaling", null))
                    {
                        // "Scale" and any unknown text both give Center, so only "Stretch" and
                        // "Tile" choose a different draw mode.
                        case "Scale":
                            self.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center;
                            break;
                        case "Stretch":
                            self.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Stretch;
                            break;
                        case "Tile":
                            self.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Tile;
                            break;
                        default:
                            self.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center;
                            break;
                    }
                }
            }
            else
            {
                // Note that the image key is path plus BackImage, while its draw mode stays under
                // the Background node.
                if (scheme.HasValue(path + "BackImage"))
                {
                    self.BackgroundImage = scheme.GetImage(path + "BackImage");
                }
                if (scheme.HasValue(path + "Background\\" + "BackImageDrawMode"))
                {
                    self.BackgroundPictureDrawMode = scheme.GetEnum<BackgroundPictureDrawModeEnum>(path + "Background\\BackImageDrawMode", BackgroundPictureDrawModeEnum.Center);
                }
            }
            // </Background>

            // <Borders>
            self.Borders.BorderType = scheme.GetEnum<BorderTypeEnum>(path + "Borders\\BorderType", BorderTypeEnum.None);
            // BorderType, assigned just above, falls back to None when the key is absent; the
            // border color and each side width change only when the theme supplies them.
            if (scheme.HasValue(path + "Borders\\Color"))
            {
                self.Borders.Color = scheme.GetColor(path + "Borders\\Color");
            }
            if (scheme.HasValue(path + "Borders\\Left"))
            {
                self.Borders.Left = scheme.GetInt(path + "Borders\\Left");
            }
            if (scheme.HasValue(path + "Borders\\Top"))
            {
                self.Borders.Top = scheme.GetInt(path + "Borders\\Top");
            }
            if (scheme.HasValue(path + "Borders\\Right"))
            {
                self.Borders.Right = scheme.GetInt(path + "Borders\\Right");
            }
            if (scheme.HasValue(path + "Borders\\Bottom"))
            {
                self.Borders.Bottom = scheme.GetInt(path + "Borders\\Bottom");
            }
            // </Borders>

            // <Font>
            if (scheme.HasValue(path + "Font"))
            {
                self.Font = scheme.GetFont(path + "Font");
            }
            else
            {
                // Without a font entry the style's own font is reset so it no longer overrides the
                // control font.
                self.ResetFont();
            }
            // </Font>

            // <ForeColor>
            if (scheme.HasValue(path + "ForeColor"))
            {
                self.ForeColor = scheme.GetColor(path + "ForeColor");
            }
            // </ForeColor>

            // <ForegroundImage>
            if (scheme.HasValue(path + "ForegroundImage"))
            {
                self.ForegroundImage = scheme.GetImage(path + "ForegroundImage");
            }
            if (scheme.HasValue(path + "ForegroundPicturePosition"))
            {
                self.ForeGroundPicturePosition = scheme.GetEnum<ForeGroundPicturePositionEnum>(path + "ForegroundPicturePosition", ForeGroundPicturePositionEnum.LeftOfText);
            }
            // </ForegroundImage>

            // <HorizontalAlignment>
            if (scheme.HasValue(path + "HorizontalAlignment"))
            {
                self.HorizontalAlignment = scheme.GetEnum<AlignHorzEnum>(path + "HorizontalAlignment", AlignHorzEnum.General);
            }
            // </HorizontalAlignment>

            // <VerticalAlignment>
            if (scheme.HasValue(path + "VerticalAlignment"))
            {
                self.VerticalAlignment = scheme.GetEnum<AlignVertEnum>(path + "VerticalAlignment", AlignVertEnum.Top);
            }
            // </VerticalAlignment>

            // <Padding>
            if (scheme.HasValue(path + "Padding\\Left"))
            {
                self.Padding.Left = scheme.GetInt(path + "Padding\\Left");
            }
            if (scheme.HasValue(path + "Padding\\Top"))
            {
                self.Padding.Top = scheme.GetInt(path + "Padding\\Top");
            }
            if (scheme.HasValue(path + "Padding\\Right"))
            {
                self.Padding.Right = scheme.GetInt(path + "Padding\\Right");
            }
            if (scheme.HasValue(path + "Padding\\Bottom"))
            {
                self.Padding.Bottom = scheme.GetInt(path + "Padding\\Bottom");
            }
            // </Padding>

            // <Trimming>
            if (scheme.HasValue(path + "Trimming"))
            {
                self.Trimming = scheme.GetEnum<System.Drawing.StringTrimming>(path + "Trimming", StringTrimming.None);
            }
            // </Trimming>

            // <WrapText>
            if (scheme.HasValue(path + "WrapText"))
            {
                self.WrapText = scheme.GetBool(path + "WrapText");
            }
            // </WrapText>
        }


        /// <summary>
        /// Initializes a new instance of the <c>CybeLor</c> class.
        /// </summary>
        public CybeLor()
        {
            // License validation happens before any fields are set, so a failed validation stops
            // construction before the print objects exist.
            C1.Util.Licensing.ProviderInfo.Validate(typeof(CybeLor), this);

            // PrintInfo is handed this control, and both the PrintInfo and PreviewInfo properties
            // only return these instances; they have no setter.
            printSettings = new PrintInfo(this);
            previewSettings = new PrintPreviewWinSettings();
            InitCybeLorControl();
        }

        /// <summary>
        /// Initializes a new instance of the <c>CybeLor</c> class.
        /// </summary>
        /// <param name="owner">The owner C1Combo object.</param>
        protected CybeLor(C1Combo owner):base()
        {
            // This constructor runs only the base constructor and InitCybeLorControl; the license
            // check and the print and preview settings of the public constructor are not part of
            // it.
            InitCybeLorControl();
        }

        /// <summary>
        /// Holds the font last taken from a theme; ResetDefaultFont compares it with Font to decide
        /// whether a reset is due.
        /// </summary>
        private System.Drawing.Font _defaultFont;
        
        /// <summary>
        /// Time of the last Extended-mode keystroke; the gap to the next one, compared with
        /// matchTimeoutMs, decides whether the search text restarts.
        /// </summary>
        internal DateTime lastSearchTime;
        /// <summary>
        /// When true, the search skips the selected row and begins at the next one.
        /// </summary>
        internal bool repeatSearch = false;
        internal ColumnSelectionHandler styleSet;
        internal RowSelectionHandler layoutRenderer;

        /// <summary>
        /// True only while isClickAllowed is handing the click to the view; OnClick and OnMouseUp
        /// set it back to false.
        /// </summary>
        internal bool clickHandled = false;
        /// <summary>
        /// The text being matched; Standard mode keeps one character and Extended mode builds a
        /// string across keystrokes.
        /// </summary>
        internal string searchText = String.Empty;
        /// <summary>
        /// Maximum pause, in milliseconds, between Extended-mode keystrokes that still extends the
        /// current search text.
        /// </summary>
        internal long matchTimeoutMs = 2000;

        internal PrintInfo printSettings;
        internal PrintPreviewWinSettings previewSettings;
        /// <summary>
        /// Default None turns incremental search off; OnKeyPress returns before any searching in
        /// that mode.
        /// </summary>
        internal MatchEntryEnum matchEntryMode = MatchEntryEnum.None;
        internal MatchColEnum matchColMode = MatchColEnum.DisplayMember;
        internal MatchCompareEnum matchCompareMode = MatchCompareEnum.PartiallyEqual;
        /// <summary>
        /// True only while the focused view processes OnListKeyDown.
        /// </summary>
        internal bool keyHandling = false;

        /// <summary>
        /// Occurs when hot row is changed.
        /// </summary>
        [C1Description("CybeLor.HotRowChanged", "Occurs when hot row is changed.")]
        public event EventHandler<RowChangedEventArgs> HotRowChanged;

        /// <summary>
        /// Raises HotRowChanged only when HotTracking is on; it is called on every mouse move, so
        /// handlers can receive the same row index as both FromRow and ToRow.
        /// </summary>
        private void HotTrackingChanged(int fromRow, int toRow)
        {
            if (HotTracking)
            {
                if (HotRowChanged != null)
                    HotRowChanged(this, new RowChangedEventArgs(fromRow, toRow));
            }
        }


        /// <summary>
        /// Sets / returns information related to printing the CybeLor grid.
        /// </summary>
        [C1Category("Printing"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), C1Description("CybeLor.PrintInfo", "Sets/returns information related to printing the grid"), C1.Win.CybeLor.Design.Layout, Localizable(true)]
        public PrintInfo PrintInfo
        {
            get
            {
                return printSettings;
            }
        }

        /// <summary>
        /// Sets/returns information related to print preview window of the CybeLor grid
        /// </summary>
        [C1Category("Printing"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), C1Description("CybeLor.PreviewInfo", "Sets/returns information related to print preview window of the grid"), Localizable(true)]
        public PrintPreviewWinSettings PreviewInfo
        {
            get
            {
                return previewSettings;
            }
        }

        /// <summary>
        /// Export the grid to a xls file
        /// </summary>
        /// <param name="filename">string</param>
        [C1Description("CybeLor.ExportToExcel", "Exports the grid to a XLS file")]
        public void ExportToExcel(string filename)
        {
            // The progress form and options dialog flags are switched off for the export and put
            // back to their previous values afterwards, so the export runs without either window.
            bool showProgrFlag = this.PrintInfo.ShowProgressForm;
            this.PrintInfo.ShowProgressForm = false;
            bool showOptions = this.PrintInfo.ShowOptionsDialog;
            this.PrintInfo.ShowOptionsDialog = false;
            this.PrintInfo.ExportXls(filename);
            this.PrintInfo.ShowProgressForm = showProgrFlag;
            this.PrintInfo.ShowOptionsDialog = showOptions;
        }

        /// <summary>
        /// Export the grid to a xls file
        /// </summary>
        /// <param name="filename">string</param>
        /// <param name="onePagePerSheet">bool</param>
        [C1Description("CybeLor.ExportToExcel", "Exports the grid to a XLS file")]
        public void ExportToExcel(string filename, bool onePagePerSheet)
        {
            // Same flag handling as the single-argument overload, but ExportXlsPagePerSheet
            // receives onePagePerSheet to choose between one sheet per page and a single sheet.
            bool showProgrFlag = this.PrintInfo.ShowProgressForm;
            this.PrintInfo.ShowProgressForm = false;
            bool showOptions = this.PrintInfo.ShowOptionsDialog;
            this.PrintInfo.ShowOptionsDialog = false;
            this.PrintInfo.ExportXlsPagePerSheet(filename, onePagePerSheet);
            this.PrintInfo.ShowProgressForm = showProgrFlag;
            this.PrintInfo.ShowOptionsDialog = showOptions;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Only the Normal data view recalculates split layouts once the window handle exists;
            // every split is cast to ListBoxView here.
            if (this.DataView == DataViewEnum.Normal)
            {
                foreach (var split in Splits)
                {
                    ((ListBoxView)split).RecalculateLayout();
                }
            }
        }

        private void InitCybeLorControl()
        {
            Caption = "CybeLor .Net";
        }

        /// <summary>
        /// After the base setup, the focused split scrolls back to the left edge and offset zero
        /// before dimensions are recalculated, so a new layout never shows a stale scroll position.
        /// </summary>
        internal override void InitializeLayout()
        {
            base.InitializeLayout();
            FocusedSplit.SetScrollLeft(0);
            FocusedSplit.ScrollToOffset(0);
            Layout.RecalcLayoutDimensions();
            Invalidate();
        }

        /// <summary>
        /// Every fresh view is a ListBoxView over this control acting as its frame, with Host set
        /// to this control.
        /// </summary>
        internal override ListBase.View GetActiveView()
        {
            return new ListBoxView((ListBase.Frame)this) { Host = this };
        }

        internal override ListBase.View GetActiveView(ListBase.View newViewOwner)
        {
            C1.Win.CybeLor.ListBase.View newView = null;

            // The MultiLineColumnSplit test comes first, so an owner of that type gets a view of
            // the same type; an owner that is neither type gives null.
            if (newViewOwner is MultiLineColumnSplit)
            {
                newView = new MultiLineColumnSplit(newViewOwner);
            }
            else if (newViewOwner is ListBoxView)
            {
                newView = new ListBoxView(newViewOwner);
            }

            if (newView != null)
                newView.Host = this;

            return newView;
        }

        protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
        {
            return new ListAccessibility(this);
        }
        /// <summary>
        /// Loads a saved layout from the given file
        /// </summary>
        /// <param name="filename">string</param>
        [C1Description("CybeLor.LoadLayout", "Loads a saved layout from the given file")]
        public void LoadLayout(string filename)
        {

            // An empty name throws before any file access, with the localized invalid-name
            // message.
            if (filename.Length <= 0)
            {
                throw new Exception(Strings.InvalidFileName);
            }

            // FileMode.Open requires the file to exist; the stream is closed after LoadLayout
            // returns.
            System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open);
            LoadLayout(fs);
            fs.Close();
        }

        /// <summary>
        ///  loads a saved layout from the given stream
        /// </summary>
        /// <param name="stream"></param>
        [C1Description("CybeLor.LoadLayout2", "Loads a saved layout from the given stream")]
        public void LoadLayout(System.IO.Stream stream)
        {
            // IsPropBagLocked stays true during Deserialize, so the PropBag setter takes the loaded
            // value; it is not cleared if Deserialize throws.
            IsPropBagLocked = true;
            // List changes are turned back on, the image list is emptied and footers and headers
            // are given fixed values before Deserialize, so any value the layout carries is
            // applied after these.
            IgnoreListChanges = false;

            this.ImageItems.Clear();

            ColumnFooters = false;
            ColumnHeaders = true;

            C1.Win.GaldaTia.Util.Xml.Serialization.Serializer serializer = new C1.Win.GaldaTia.Util.Xml.Serialization.Serializer();
            //deserialize	
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
            // With no resolver, the reader resolves no external DTDs or entities referenced by the
            // stream.
            reader.XmlResolver = null;
            // Whitespace nodes are skipped and MoveToContent positions the reader on the root
            // element before the serializer reads it.
            reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
            reader.MoveToContent();
            serializer.Deserialize(reader, this, typeof(CybeLor), null);

            IsPropBagLocked = false;

            // The loaded properties are turned into a layout only after the property bag is
            // unlocked: layout, IsLayoutLoaded, relation columns and a refresh, in that order.
            InitializeLayout();
            IsLayoutLoaded = true;

            BuildRelationColumns(0, null, null);
            RefreshLayout();
            // For any non-Custom loaded style, ThemeChanged(null) resets the seven styles and
            // colors and sets VisualStyle to Office2010Blue; a Custom style keeps the style values
            // read from the layout.
            if (VisualStyle != VisualStyle.Custom)
            {
                ThemeChanged(null);
                Invalidate();
            }
        }

        /// <summary>
        /// Saves the grids layout to the given stream
        /// </summary>
        /// <param name="stream"></param>
        [C1Description("CybeLor.SaveLayout", "Saves the grids layout to the given stream")]
        public void SaveLayout(System.IO.Stream stream)
        {
            // Passes false, so properties still at their default values are not written.
            SaveLayout(stream, false);
        }

        ///<summary>
        /// Saves the grids layout to the given file
        ///</summary>
        /// <param name="filename"></param>
        [C1Description("CybeLor.SaveLayout2", "Saves the grids layout to the given file")]
        public void SaveLayout(string filename, bool defaultValues)
        {
            if (filename.Length <= 0)
            {
                throw new Exception(Strings.InvalidFileName);
            }
            // FileMode.Create creates the file or truncates an existing one before writing.
            System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create);
            SaveLayout(fs, defaultValues);
            fs.Close();
        }

        ///<summary>
        /// Saves the grids layout to the given stream
        ///</summary>
        ///<param name="stream">Stream</param>
        [C1Description("CybeLor.SaveLayout", "Saves the grids layout to the given stream")]
        public void SaveLayout(System.IO.Stream stream, bool defaultValues)
        {
            // IsDataSourceHidden is true only while the layout is written and is set back to false
            // afterwards.
            IsDataSourceHidden = true;

            C1.Win.GaldaTia.Util.Xml.Serialization.Serializer serializer = new C1.Win.GaldaTia.Util.Xml.Serialization.Serializer();
            serializer.Formatting = System.Xml.Formatting.Indented;
            serializer.SerializeDefaultValues = defaultValues;
            System.Xml.XmlTextWriter xr = null;

            // Images are gathered before serialization; the attribute array passed to Serialize
            // carries LayoutAttribute, the attribute also placed on PrintInfo and
            // MatchEntryTimeout.
            saveImages();
            serializer.Serialize(stream, this, null, null, out xr,
                new System.Attribute[] { new C1.Win.CybeLor.Design.LayoutAttribute() });

            // Flushing the writer returned by Serialize pushes buffered XML into the stream; the
            // stream is left open for the caller, and only the file overload closes its own.
            xr.Flush();

            IsDataSourceHidden = false;
        }

        /// <summary>
        /// Enable/disable interactive column selection.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(true), C1Description("CybeLor.AllowColSelect", "Enables/disables interactive column selection.")]
        public bool AllowColSelect
        {
            get
            {
                // The getter reads the active view's header-click switch, the value the setter
                // gives to each split as AllowColSelect.
                return this.Layout.FocusedView.AllowHeaderClick;
            }
            set
            {
                // Every split gets the same value; the getter reports the focused view only.
                foreach (Split split in Splits)
                {
                    split.AllowColSelect = value;
                }

                // Turning selection off also clears any columns already selected and repaints, so
                // no selection stays visible that the user can no longer change.
                if (!value)
                {
                    ClearSelCols();
                    Invalidate();
                }
            }
        }

        internal bool RowSelectAllowed
        {
            get
            {
                return this.Layout.FocusedView.AllowRowResize;
            }
            set
            {
                // Sets AllowRowSelect on each split; isClickAllowed reads this property first and
                // rejects every click when it is false.
                foreach (Split split in Splits)
                {
                    split.AllowRowSelect = value;
                }
            }
        }

        // properties&methods for incremental search
        /// <summary>
        /// Returns or sets a value indicating how the control performs searches based on user's input.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(MatchEntryEnum.None), C1Description("CybeLor.MatchEntry", "Returns or sets a value indicating how the control performs searches based on user's input.")]
        public MatchEntryEnum MatchEntry
        {
            get
            {
                return this.matchEntryMode;
            }
            set
            {
                this.matchEntryMode = value;
            }
        }

        /// <summary>
        /// Sets the search column when the MatchEntry property is not set to None.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(MatchColEnum.DisplayMember), C1Description("CybeLor.MatchCol", "Sets the search column when the MatchEntry property is not None.")]
        public MatchColEnum MatchCol
        {
            get
            {
                return this.matchColMode;
            }
            set
            {
                this.matchColMode = value;
            }
        }

        /// <summary>
        /// Returns or sets the comparing mode for a search.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(MatchCompareEnum.PartiallyEqual), C1Description("CybeLor.MatchCompare", "Returns or sets the comparing mode for a search.")]
        public MatchCompareEnum MatchCompare
        {
            get
            {
                return this.matchCompareMode;
            }
            set
            {
                this.matchCompareMode = value;
            }
        }

        /// <summary>
        /// Returns or sets a value indicating the timeout, in milliseconds, for incremental searching.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(2000), C1Description("CybeLor.MatchEntryTimeout", "Returns or sets a value indicating the timeout, in milliseconds, for incremental searching."), C1.Win.CybeLor.Design.Layout]
        public long MatchEntryTimeout
        {
            get
            {
                return matchTimeoutMs;
            }
            set
            {
                // Negative timeouts throw; zero is accepted, and since a restart needs a gap above
                // the timeout, any measurable pause then starts a new Extended search.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                matchTimeoutMs = value;
            }
        }

        // Set by the drop-down list of a C1Combo.
        internal bool isDropDown;

        // Whether a click on a row chooses it (the list's only option so far).
        internal DropDownOptionEnum DropDownOption = DropDownOptionEnum.SetByClick;

        /// <summary>
        /// Returns null when the focused view is not a ListBoxView, and each caller checks for
        /// that.
        /// </summary>
        internal ListBoxView GetListBoxView()
        {
            return Layout.FocusedView as ListBoxView;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            this.Cursor = this.Cursor;
            ListBoxView view = this.GetListBoxView();
            if (view != null)
            {
                // The highlighted row is read before HandleMouseMove updates it, so the event gets
                // both the old and the new row index.
                int lastRowIndex = view.HighlightRow;
                int currIndex = view.HandleMouseMove(new Point(e.X, e.Y), this._hotTracking);
                HotTrackingChanged(lastRowIndex, currIndex);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Replaces every split in the grid with a fresh view of the same kind from GetActiveView,
        /// disposing each old view; if the replaced view had focus, the new one becomes active.
        /// Dimensions are recalculated once after the whole grid.
        /// </summary>
        private void UpdateSplits()
        {
            for (int i = 0; i < Splits.rowCount; i++)
            {
                for (int j = 0; j < Splits.colCount; j++)
                {
                    ListBase.View _oldView = this.Splits[i, j];
                    ListBase.View _newView = this.GetActiveView(_oldView);

                    _oldView.Dispose(true);
                    this.Splits[i, j] = (Split)_newView;

                    if (this.Layout.FocusedView == _oldView)
                    {
                        this.Layout.SetActiveView(_newView);
                    }
                }
            }
            this.Layout.RecalcLayoutDimensions();
        }

        /// <summary>
        /// Returns true and passes the point with its row and column to the view's OnListClick only
        /// when the click lands on a valid cell or row selector; every rejection returns false
        /// without calling the view.
        /// </summary>
        private bool isClickAllowed(Point p)
        {
            if (!RowSelectAllowed)
                return false;

            if (this.SelectionMode == SelectionModeEnum.None)
                return false;

            // Cleared here so a rejected click leaves it false; it becomes true only just before
            // OnListClick.
            this.clickHandled = false;

            ListBoxView view = this.Layout.ViewAtPoint(p) as ListBoxView;

            if (view == null)
                return false;

            // A click that ends a column, row or split resize drag is not treated as a row choice.
            if (view.DragState == DragMode.ColumnResize ||
                view.DragState == DragMode.RowResize ||
                view.DragState == DragMode.SplitResize)
                return false;

            if (view.OverScrollBars(p))
                return false;

            if (!view.GetClientRect().Contains(p))
                return false;

            // Example: with 10 rows, a hit on row 10 or beyond is rejected by the check below,
            // while rows 0 through 9 pass.
            int rowCount = this.GetRowCount();
            int cols = this.Columns.Count;

            PointAtEnum pointAt = view.GetPointArea(p.X, p.Y);

            int row = -1;
            int col = -1;
            view.HitTestRow(p, out row);
            view.HitTestColumn(p, out col);

            if (row > rowCount - 1)
            {
                return false;
            }

            // A negative row means the header area; it is accepted only when a header check box is
            // shown and the point is on the row selector.
            if (row < 0)
            {
                if (this.ShowHeaderCheckBox)
                {
                    if (pointAt != PointAtEnum.AtRowSelect)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // A negative column is accepted only on the row selector, while a column at or past
            // Columns.Count is always rejected.
            if (col < 0 || col > cols - 1)
            {
                if (col < 0)
                {
                    if (pointAt != PointAtEnum.AtRowSelect)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            this.clickHandled = true;

            if (view != null)
                view.OnListClick(p, row, col);

            return true;
        }

        protected override void OnClick(EventArgs e)
        {
            // A click from a press without the left button skips all list click handling.
            if (RightButtonPressed)
            {
                base.OnClick(e);
                return;
            }
            System.Drawing.Point p = Control.MousePosition;
            p = PointToClient(p);

            // In drop-down mode the row was chosen on mouse-up; the click handles only headers
            // and footers.
            if (isDropDown)
            {
                ProcessHeaderClick(p);
                return;
            }
            // Any option other than SetByClick leaves the click to the base class without list
            // handling.
            if (DropDownOption != DropDownOptionEnum.SetByClick)
            {
                base.OnClick(e);
                return;
            }

            // The result is not used; isClickAllowed has already passed any valid click to the
            // view.
            isClickAllowed(p);

            // Cleared before the base Click, so Click handlers always see clickHandled as false.
            this.clickHandled = false;
            base.OnClick(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // Drop-down selection happens here, on a left-button release inside the client area;
            // OnClick then handles only headers and footers.
            if (this.ClientRectangle.Contains(new Point(e.X, e.Y)) &&
            this.isDropDown == true &&
            e.Button == MouseButtons.Left)
            {
                bool allowClick = false;
                // The index is saved so that choosing the row that is already selected still
                // raises SelectionChanged below.
                int initSelIndex = this.SelectedIndex;

                if (DropDownOption == DropDownOptionEnum.SetByClick)
                {
                    allowClick = isClickAllowed(new Point(e.X, e.Y));

                    if (allowClick)
                    {
                        base.OnClick(EventArgs.Empty);
                        // Example: with row 3 selected, clicking row 3 again leaves SelectedIndex
                        // at 3, so SelectionChanged is raised here by hand.
                        if (initSelIndex == this.SelectedIndex)
                        {
                            this.OnSelectionChanged(EventArgs.Empty);
                        }
                    }
                }
            }
            this.clickHandled = false;
            base.OnMouseUp(e);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            ListBoxView view = this.GetListBoxView();
            // The flag is true only while the view processes the key, so code reached from
            // OnListKeyDown can tell the change came from the keyboard.
            this.keyHandling = true;

            if (view != null)
                view.OnListKeyDown(e);

            this.keyHandling = false;
        }

        /// <summary>
        /// Updates searchText from one typed character and returns it; the mode decides whether the
        /// character replaces, extends or shortens the text, and sets repeatSearch for the search
        /// that follows.
        /// </summary>
        private string DoIncSearch(char ch)
        {
            string inp = ch.ToString(System.Globalization.CultureInfo.InvariantCulture);
            switch (this.matchEntryMode)
            {
                case MatchEntryEnum.Standard:
                    // In Standard mode the same key typed again marks a repeat, which moves to the
                    // next match instead of staying on the current one.
                    if (this.searchText == inp)
                    {
                        repeatSearch = true;
                    }
                    else
                    {
                        this.searchText = inp;
                        repeatSearch = false;
                    }
                    break;
                case MatchEntryEnum.Extended:
                    // The gap since the last Extended keystroke is measured in whole milliseconds;
                    // lastSearchTime is updated after the text changes.
                    DateTime lastTime = DateTime.Now;
                    TimeSpan span = lastTime - this.lastSearchTime;
                    long diff = (long)span.TotalMilliseconds;

                    // Whitespace other than a plain space, such as tab or newline, adds nothing to
                    // the text.
                    if (Char.IsWhiteSpace(ch) && ch != ' ')
                    {
                        inp = "";
                    }

                    // Example with the 2000 ms default: typing "a" then "b" after 500 ms gives
                    // "ab"; typing "c" 3000 ms later restarts the text as "c".
                    if (this.searchText.Length == 0 || diff > this.matchTimeoutMs)
                    {
                        this.searchText = inp;
                    }
                    else if (ch == 8)
                    {
                        // Character 8 is backspace, which drops the last character; the first
                        // branch has already handled empty text.
                        this.searchText = this.searchText.Substring(0, this.searchText.Length - 1);
                    }
                    else
                    {
                        this.searchText += inp;
                    }

                    // Extended mode never repeats; the growing text itself narrows the match.
                    repeatSearch = false;
                    lastSearchTime = lastTime;
                    break;
            }

            return this.searchText;
        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // With matching off, the base class handles the key and no search runs.
            if (this.matchEntryMode == MatchEntryEnum.None)
                return;

            char ch = e.KeyChar;

            string searchStr = this.DoIncSearch(ch);

            int currentIndex = this.SelectedIndex;
            // In Standard mode with a row selected, the search always starts after the selected
            // row. Example: rows Apple, Avocado, Banana with Apple selected; typing "a" finds
            // Avocado, and typing "a" again finds nothing after it and wraps back to Apple.
            if (currentIndex >= 0 && this.matchEntryMode == MatchEntryEnum.Standard)
                repeatSearch = true;

            // Passing true for searchAll lets a failed search from the current position retry from
            // the first row.
            int matchIndex = this.SearchEntry(searchStr, this.matchColMode, this.matchCompareMode, repeatSearch, true);
            if (matchIndex >= 0)
            {
                this.ChangeSelectedRow(currentIndex, matchIndex);
            }
        }

        // A column name may be given in double quotes.
        private string RemoveQuotes(string name)
        {
            // Example: a name of ' "Name" ' becomes Name; a single quote character alone is kept
            // because it is shorter than two.
            name = name.Trim();
            if (name.Length >= 2 && name[0] == '"' && name[name.Length - 1] == '"')
                name = name.Substring(1, name.Length - 2);
            return name;
        }

        /// <summary>
        /// Returns the first row at or after startIndex whose value in the named column satisfies
        /// searchMode, or -1. For a data source that is an Array, the column name is not checked
        /// and no property descriptor is looked up.
        /// </summary>
        private int GetMatchIndex(string searchStr, string colName, int startIndex, MatchCompareEnum searchMode, bool ignoreCase)
        {
            bool bIsCollection = this.DataSourceObject is System.Array;

            if (searchStr == null)
                return -1;

            if (!bIsCollection)
            {
                if (colName == null || colName == "")
                    return -1;
            }
            // A negative start returns -1 at once instead of being clamped to zero.
            if (startIndex < 0)
                return -1;
            PropertyDescriptor _Prop = null;

            if (!bIsCollection)
            {
                colName = this.RemoveQuotes(colName);

                if (colName == "")
                    return -1;

                // The column is found by name, ignoring case, in the first descriptor list; with
                // no descriptor lists or no such property the search returns -1.
                if (this.DescriptorLists.Count > 0)
                    _Prop = ((PropertyDescriptorCollection)this.DescriptorLists[0]).Find(colName, true);
                if (_Prop == null)
                    return -1;
            }

            // Case-insensitive search upper-cases both sides with the invariant culture. Example:
            // "ab" against rows Apple and Abc becomes "AB" against APPLE and ABC, so
            // PartiallyEqual matches row 1.
            if (ignoreCase)
                searchStr = searchStr.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            int indexToSelect = -1;
            int rcount = this.GetRowCount();
            for (int i = startIndex; i < rcount; i++)
            {
                // Each row value is compared through its ToString text, so numbers and dates are
                // matched as text.
                string currStr = this.GetPropertyValue(i, _Prop).ToString();
                if (ignoreCase)
                    currStr = currStr.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

                switch (searchMode)
                {
                    case MatchCompareEnum.Equal:
                        if (searchStr == currStr)
                            indexToSelect = i;
                        break;
                    case MatchCompareEnum.GreaterThan:
                        // Ordered comparisons use the invariant culture and are case-sensitive,
                        // after any upper-casing above.
                        if (String.Compare(currStr, searchStr, false, System.Globalization.CultureInfo.InvariantCulture) > 0)
                            indexToSelect = i;
                        break;
                    case MatchCompareEnum.GreaterThanOrEqual:
                        if ((searchStr == currStr) ||
                            (String.Compare(currStr, searchStr, false, System.Globalization.CultureInfo.InvariantCulture) > 0))
                            indexToSelect = i;
                        break;
                    case MatchCompareEnum.LessThan:
                        if (String.Compare(currStr, searchStr, false, System.Globalization.CultureInfo.InvariantCulture) < 0)
                            indexToSelect = i;
                        break;
                    case MatchCompareEnum.LessThanOrEqual:
                        if ((String.Compare(currStr, searchStr, false, System.Globalization.CultureInfo.InvariantCulture) < 0 ||
                            (searchStr == currStr)))
                            indexToSelect = i;
                        break;
                    case MatchCompareEnum.PartiallyEqual:
                        // PartiallyEqual is a prefix test and IncludeEqual a substring test, both
                        // using the current culture's rules.
                        if (currStr.StartsWith(searchStr))
                            indexToSelect = i;
                        break;
                    case MatchCompareEnum.IncludeEqual:
                        if (currStr.IndexOf(searchStr) >= 0)
                            indexToSelect = i;
                        break;
                }

                // The loop stops at the first match, so the lowest qualifying row index at or
                // after startIndex is returned.
                if (indexToSelect != -1)
                    break;
            }
            return indexToSelect;
        }

        /// <summary>
        /// Chooses the column named by whichCols and runs Find on it, returning the matched row
        /// index or -1 when the column cannot be found or nothing matches.
        /// </summary>
        internal int SearchEntry(string searchTerm, MatchColEnum whichCols, MatchCompareEnum compareMode, bool skipCurrent, bool searchAll)
        {
            int found = -1;

            switch (whichCols)
            {
                case MatchColEnum.DisplayMember:
                    found = this.Find(searchTerm, this.GetColNameOrDefault(), compareMode, skipCurrent, searchAll, true);
                    break;
                case MatchColEnum.CurrentMousePos:
                    // The mouse position is taken at the moment of the search, so the column under
                    // the pointer decides where a keystroke searches.
                    System.Drawing.Point p = Control.MousePosition;
                    p = PointToClient(p);
                    int col = this.ColContaining(p.X);
                    int cln = this.Columns.Count;
                    if (col < 0 || col > cln - 1)
                    {
                        return -1;
                    }
                    string colName = string.Empty;
                    C1DisplayColumn dispCol = this.Layout.FocusedView.DisplayColumns2[col];
                    if (dispCol != null)
                    {
                        colName = dispCol.DataColumn.DataField;
                    }
                    found = this.Find(searchTerm, colName, compareMode, skipCurrent, searchAll, true);
                    break;
                case MatchColEnum.CurrentSelectedCol:
                    // Searching the selected column needs exactly one selected column; none or
                    // several gives -1.
                    if (this.SelectedCols.Count != 1)
                    {
                        return -1;
                    }
                    found = this.Find(searchTerm, this.SelectedCols[0].DataField, compareMode, skipCurrent, searchAll, true);
                    break;
                case MatchColEnum.LeftVisibleCol:
                    if (this.VisibleCols < 1)
                    {
                        return -1;
                    }
                    found = this.Find(searchTerm, this.LeftCol, compareMode, skipCurrent, searchAll, true);
                    break;
                case MatchColEnum.RightVisibleCol:
                    // The last visible column of the focused view is searched, and an index
                    // outside the column range gives -1.
                    int rightCol = this.Layout.FocusedView.GetLastVisibleColumn();
                    int cols = this.Columns.Count;
                    if (rightCol < 0 || rightCol > cols - 1)
                    {
                        return -1;
                    }
                    found = this.Find(searchTerm, rightCol, compareMode, skipCurrent, searchAll, true);
                    break;
                case MatchColEnum.AllCols:
                    int firstCol = this.LeftCol;
                    // Example: LeftCol 2 with 3 visible columns searches columns 2, 3 and 4 in
                    // turn and stops at the first column with a match.
                    for (int i = firstCol, end = firstCol + this.VisibleCols - 1; i <= end; i++)
                    {
                        found = this.Find(searchTerm, i, compareMode, skipCurrent, searchAll, true);
                        if (found >= 0)
                            break;
                    }
                    break;
            }
            return found;
        }

        private int Find(string searchTerm, int colIndex, MatchCompareEnum compareMode, bool skipCurrent, bool startWithFirstCol, bool ignoreCase)
        {
            // Converts a column index to its DataField name; an index outside 0 to Columns.Count -
            // 1 gives -1.
            int colNum = this.Columns.Count;
            if (colIndex < 0 || colIndex >= colNum)
            {
                return -1;
            }
            string colName = this.Columns[colIndex].DataField;
            return this.Find(searchTerm, colName, compareMode, skipCurrent, startWithFirstCol, ignoreCase);
        }

        private int Find(string searchTerm, string colName, MatchCompareEnum compareMode, bool skipCurrent, bool startWithFirstCol, bool ignoreCase)
        {
            // A blank column name is only allowed for Array data sources, which GetMatchIndex
            // searches without a column.
            if (!(this.DataSourceObject is System.Array))
            {
                if (colName == null || colName.Trim().Length == 0)
                    return -1;
            }
            int indexToSelect = -1;

            // Example: with row 5 selected and skipCurrent true, rows from 6 are searched first;
            // with no selection the search starts at row 0.
            int curIndex = this.SelectedIndex;
            int startIndex = curIndex;
            if (skipCurrent)
                startIndex++;
            if (curIndex < 0)
                startIndex = 0;

            indexToSelect = this.GetMatchIndex(searchTerm, colName, startIndex, compareMode, ignoreCase);
            // When nothing matches from a later start and wrapping is allowed, the search runs
            // again from row 0, so rows before the start are also covered.
            if ((indexToSelect < 0) && (startWithFirstCol == true) && (startIndex > 0))
            {
                startIndex = 0;
                indexToSelect = this.GetMatchIndex(searchTerm, colName, startIndex, compareMode, ignoreCase);
            }

            return indexToSelect;
        }

        private string GetColNameOrDefault()
        {
            // Falls back to the first column's DataField when DisplayMember is blank; with no
            // columns the blank name is returned and Find gives -1 unless the data source is an
            // Array.
            string colName = this.DisplayMember;
            if ((colName == null) || (colName.Trim().Length == 0))
            {
                if (this.Columns.Count > 0)
                {
                    colName = this.Columns[0].DataField;
                }
            }
            return colName;
        }

        /// <summary>
        /// Searches for the first occurrence of the specified string in the given column.
        /// </summary>
        /// <param name="target">string</param>
        /// <param name="searchMode">MatchCompareEnum</param>
        /// <param name="includeStart">bool</param>
        /// <param name="startBmk">int</param>
        /// <param name="colIndex">int</param>
        /// <returns>The index of the first occurrence of the specified string.</returns>
        [C1Description("CybeLor.Find", "Searches a string in a specific column.")]
        public int Find(string target, MatchCompareEnum searchMode, bool includeStart, int startBmk, int colIndex)
        {
            // An out-of-range column index returns -1 before any search.
            int colNum = this.Columns.Count;
            if (colIndex < 0 || colIndex >= colNum)
            {
                return -1;
            }
            string colName = this.Columns[colIndex].DataField;
            return this.Find(target, searchMode, includeStart, startBmk, colName);
        }

        /// <summary>
        /// Search an item.
        /// </summary>
        /// <param name="target">string</param>
        /// <param name="searchMode">MatchCompareEnum</param>
        /// <param name="includeStart">bool</param>
        /// <param name="startBmk">int</param>
        /// <param name="fieldName">string</param>
        /// <returns>The index of the first occurrence of the specified string.</returns>
        [C1Description("CybeLor.Find", "Searches a string in a specific column.")]
        public int Find(string target, MatchCompareEnum searchMode, bool includeStart, int startBmk, string fieldName)
        {
            // With includeStart false the row at startBmk is skipped; the search always ignores
            // case and does not wrap back to row 0.
            if (!includeStart)
                startBmk++;
            return GetMatchIndex(target, fieldName, startBmk, searchMode, true);
        }

        /// <summary>
        /// Finds the first row index such that the cell text starts with string s
        /// in the column specified by the <see cref="DisplayMember"/> property.
        /// </summary>
        /// <param name="s">The text to match.</param>
        /// <returns>The row index.</returns>
        [C1Description("CybeLor.FindString", "Finds the first row index such that the cell text starts with string s in the column specified by the DisplayMember property.")]
        public int FindString(string s)
        {
            // Searches from row 0, including it, for the first value beginning with s, ignoring
            // case.
            return Find(s, MatchCompareEnum.PartiallyEqual, true, 0, GetColNameOrDefault());
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text
        /// starts with string s in the column specified by the <see cref="DisplayMember"/> property.
        /// </summary>
        /// <param name="s">The text to match.</param>
        /// <param name="startIndex">The item index to start searching at.</param>
        /// <returns>The row index.</returns>
        [C1Description("CybeLor.FindString2", "Finds the first row index after startIndex such that the cell text starts with string s in the column specified by the DisplayMember property.")]
        public int FindString(string s, int startIndex)
        {
            // includeStart is true, so the row at startIndex itself can be the result.
            return Find(s, MatchCompareEnum.PartiallyEqual, true,
                        startIndex, GetColNameOrDefault());
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text
        /// starts with string s in the given column.
        /// </summary>
        /// <param name="s">The text to match.</param>
        /// <param name="startIndex">The item index to start searching at.</param>
        /// <param name="col">Index of the column to search.</param>
        /// <returns>The row index.</returns>
        [C1Description("CybeLor.FindString3", "Finds the first row index after startIndex such that the cell text starts with string s in the given column.")]
        public int FindString(string s, int startIndex, int col)
        {
            // Same prefix search as above, but on the column at index col; an invalid index gives
            // -1.
            return Find(s, MatchCompareEnum.PartiallyEqual, true, startIndex, col);
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text
        /// starts with string s in the given column.
        /// </summary>
        /// <param name="s">The text to match.</param>
        /// <param name="startIndex">The item index to start searching at.</param>
        /// <param name="field">Name of the column to search.</param>
        /// <returns>The row index.</returns>
        [C1Description("CybeLor.FindString3", "Finds the first row index after startIndex such that the cell text starts with string s in the given column.")]
        public int FindString(string s, int startIndex, string field)
        {
            return Find(s, MatchCompareEnum.PartiallyEqual, true, startIndex, field);
        }

        /// <summary>
        /// Finds the first row index such that the cell text is exactly same with string s
        /// in the column specified by the <see cref="DisplayMember"/> property.
        /// </summary>
        /// <param name="s">The text to match.</param>
        /// <returns>The row index.</returns>
        [C1Description("CybeLor.FindStringExact", "Finds the first row index such that the cell text is exactly same with string s in the column specified by the DisplayMember property.")]
        public int FindStringExact(string s)
        {
            // Equal mode with case ignored: "abc" matches a value "ABC" but not "abcd".
            return Find(s, MatchCompareEnum.Equal, true, 0,
                        GetColNameOrDefault());
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text is exactly same 
        /// with string s in the given column.
        /// </summary>
        /// <param name="s">The text to match.</param>
        /// <param name="startIndex">The item index to start searching at.</param>
        /// <param name="col">Index of the column to search.</param>
        /// <returns>The row index.</returns>
        [C1Description("CybeLor.FindStringExact2", "Finds the first row index after startIndex such that the cell text is exactly same with string s in the given column.")]
        public int FindStringExact(string s, int startIndex, int col)
        {
            return Find(s, MatchCompareEnum.Equal, true, startIndex, col);
        }

        /// <summary>
        /// Finds the first row index after startIndex such that the cell text is exactly same 
        /// with string s in the given column.
        /// </summary>
        /// <param name="s">The text to match.</param>
        /// <param name="startIndex">The item index to start searching at.</param>
        /// <param name="field">Name of the column to search.</param>
        /// <returns>The row index.</returns>
        [C1Description("CybeLor.FindStringExact2", "Finds the first row index after startIndex such that the cell text is exactly same with string s in the given column.")]
        public int FindStringExact(string s, int startIndex, string field)
        {
            return Find(s, MatchCompareEnum.Equal, true, startIndex, field);
        }

        /// <summary>
        /// Finds the first item after the given index which is equal to the
        /// given string. The search is case insensitive.
        /// </summary>
        /// <param name="s">The text to match.</param>
        /// <param name="startIndex">The item index to start searching at.</param>
        /// <returns>The row index.</returns>
        [C1Description("CybeLor.FindStringExact3", "Finds the first row index after startIndex such that the cell text is exactly same with string s in the column specified by the DisplayMember property.")]
        public int FindStringExact(string s, int startIndex)
        {
            // Searches the DisplayMember column, or the first column when that is blank, from
            // startIndex inclusive.
            return this.FindStringExact(s, startIndex, GetColNameOrDefault());
        }

        /// <summary>
        /// This member overrides <see cref="Control.Padding"/>.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Padding { get { return base.Padding; } set { base.Padding = value; } }

        /// <summary>
        /// This member overrides <see cref="Control.PaddingChanged"/>.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new event EventHandler PaddingChanged { add { base.PaddingChanged += value; } remove { base.PaddingChanged -= value; }}
    }
}
