//=============================================================================
//
// Descripiton:
//   Abstract class for printing.
//
//=============================================================================

#region Using directives

using System;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;
#endregion

#region class DRAROVEL_PrintManagerAbstract

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Abstract printing class. Used internally and for Pdf driver.
    /// </summary>
    public abstract class DRAROVEL_PrintManagerAbstract
        : DRAROVEL_UncountedInterfacedObject, IDisposable
    {
        /// <summary>
        /// Set once doDestroy has run, so that a second Dispose does nothing.
        /// </summary>
        internal bool FDisposed;

        /// <summary>
        /// Frees the fonts, the config and the template (doDestroy), once.
        /// </summary>
        public virtual void Dispose()
        {
            if (!FDisposed)
            {
                doDestroy();
                FDisposed = true;
            }
        }

        /// <summary>
        /// These metadata-driven options are read once, in the constructor.
        /// </summary>
        protected internal bool metPrintDisableGlow;
        protected internal bool metPrintOverlappedExtentMargin;

        internal bool preview;
        internal System.Drawing.Point pageSize;
        internal DRAROVEL_Config config;

        #region fields
        /// <summary>
        /// Drafting print
        /// </summary>
        protected internal bool FPrinterModeDraft;
        /// <summary>
        /// Force bitmap
        /// </summary>
        protected internal bool FModeForceBitmap;
        /// <summary>
        /// Tile size
        /// </summary>
        protected internal int FTileSize;
        /// <summary>
        /// Title
        /// </summary>
        protected internal String FTitle;
        /// <summary>
        /// Title font
        /// </summary>
        protected internal DRAROVEL_Font FTitleFont;
        /// <summary>
        /// Subitle
        /// </summary>
        protected internal String FSubtitle;
        /// <summary>
        /// Subtitle font
        /// </summary>
        protected internal DRAROVEL_Font FSubtitleFont;
        /// <summary>
        /// Fotter
        /// </summary>
        protected internal String FFooter;
        /// <summary>
        /// Footer font
        /// </summary>
        protected internal DRAROVEL_Font FFooterFont;
        /// <summary>
        /// Print template
        /// </summary>
        protected internal DRAROVEL_TemplatePrint FTemplate;
        /// <summary>
        /// Overlapped extent margin
        /// </summary>
        protected internal int FOverlappedExtentMargin;
        /// <summary>
        /// Set printed/draw extent.
        /// </summary>
        protected internal global::LorlaRel.RENNORIX.DRAROVEL_Extent FTemporaryVisibleExtent;
        #endregion

        #region abstract protected routines
        /// <summary>
        /// Concrete print managers implement these primitives. The template callbacks below only
        /// dispatch to them, so every element type that can be drawn needs one.
        /// </summary>
        protected internal abstract void draw_box(System.Drawing.Rectangle _rect, DRAROVEL_Color _color, DRAROVEL_Color _framecolor, int _framewidth);
        protected internal abstract void draw_map(System.Drawing.Rectangle _rect, IGIS_Viewer _viewer, DRAROVEL_Extent _extent, bool _background, ref double _scale, ref DRAROVEL_Extent _rextent, bool _print);
        protected internal abstract void draw_control(System.Drawing.Rectangle _rect, IGIS_PrintableControl _control, double _scale);
        protected internal abstract void draw_legend(System.Drawing.Rectangle _rect, IGIS_PrintableControl _control, double _scale, string _compactView, string _iconStyle, string _reverseOrder, string _font, string _fontSize, string _fontColor);
        protected internal abstract void draw_scale(System.Drawing.Rectangle _rect, IGIS_PrintableControl _control, double _scale, string _dividers, string _dividerColor1, string _dividerColor2, string _font, string _fontSize, string _fontColor);
        protected internal abstract void draw_northArrow(System.Drawing.Rectangle _rect, IGIS_PrintableControl _control, double _scale, string _style, string _color1, string _color2, string _path);
        protected internal abstract void draw_graphic(System.Drawing.Rectangle _rect, DRAROVEL_TemplateGraphic _graphics, string _path);
        protected internal abstract void draw_text(System.Drawing.Rectangle _rect, String _text, String _name, DRAROVEL_FontStyle _style, int _size, DRAROVEL_Color _color, DRAROVEL_LabelAlignment _align, DRAROVEL_Color _bgColor, int _bgWidth);
        protected internal abstract void draw_frame(System.Drawing.Rectangle _rect, DRAROVEL_Color _color, int _width);

        #endregion

        #region abstract public routines

        /// <summary>
        /// Print the viewer.
        /// </summary>
        /// <param name="_viewer">
        /// a viewer to print
        /// </param>
        public abstract void Print(IGIS_Viewer _viewer);
        /// <summary>
        /// Print the viewer.
        /// </summary>
        /// <param name="_viewer">
        /// a viewer to print
        /// </param>
        /// <param name="_printer">
        /// reference to underlying printer object
        /// </param>
        public abstract void Print(IGIS_Viewer _viewer, Object _printer);
        /// <summary>
        /// Print the viewer.
        /// </summary>
        /// <param name="_viewer">
        /// a viewer to print
        /// </param>
        /// <param name="_printer">
        /// reference to underlying printer object
        /// </param>
        /// <param name="_scale">
        /// calculated scale from viewer
        /// </param>
        public abstract void Print(IGIS_Viewer _viewer, Object _printer, ref double _scale);
        /// <summary>
        /// Retrieve drawing parameters related to specific dimensions.
        /// </summary>
        /// <param name="_viewer">
        /// a viewer to print
        /// </param>
        /// <param name="_extent">
        /// an extent for reprojection
        /// </param>
        /// <param name="_rect">
        /// a rectangle area to calculate new parameters in pixels. Origin must be at 0,0
        /// </param>
        /// <param name="_scale">
        /// returned scale
        /// </param>
        public abstract void GetDrawingParams(IGIS_Viewer _viewer, DRAROVEL_Extent _extent, System.Drawing.Rectangle _rect, ref double _scale);
        /// <summary>
        /// Draw the viewer.
        /// </summary>
        /// <param name="_viewer">
        /// a viewer to print
        /// </param>
        /// <param name="_extent">
        /// an extent to print
        /// </param>
        /// <param name="_rect">
        /// a rectangle area to print
        /// </param>
        /// <param name="_scale">
        /// calculated scale from viewer
        /// </param>
        public abstract void DrawMap(IGIS_Viewer _viewer, DRAROVEL_Extent _extent, System.Drawing.Rectangle _rect, ref double _scale);
        /// <summary>
        /// Draw the viewer.
        /// </summary>
        /// <param name="_viewer">
        /// a viewer to print
        /// </param>
        /// <param name="_extent">
        /// an extent to print
        /// </param>
        /// <param name="_rect">
        /// a rectangle area to print
        /// </param>
        /// <param name="_scale">
        /// calculated scale from viewer
        /// </param>
        /// <param name="_rextent">
        /// real rendered extent
        /// </param>
        public abstract void DrawMap(IGIS_Viewer _viewer, DRAROVEL_Extent _extent, System.Drawing.Rectangle _rect, ref double _scale, ref DRAROVEL_Extent _rextent);
        /// <summary>
        /// Print a control.
        /// </summary>
        /// <param name="_control">
        /// a control to print
        /// </param>
        /// <param name="_rect">
        /// a print area
        /// </param>
        public abstract void DrawControl(IGIS_PrintableControl _control, System.Drawing.Rectangle _rect);
        /// <summary>
        /// Print a control with provided scale.
        /// </summary>
        /// <param name="_control">
        /// a control to print
        /// </param>
        /// <param name="_rect">
        /// a print area
        /// </param>
        /// <param name="_scale">
        /// a scale in the print area
        /// </param>
        public abstract void DrawControl(IGIS_PrintableControl _control, System.Drawing.Rectangle _rect, double _scale);
        /// <summary>
        /// Print a graphic from file.
        /// </summary>
        /// <param name="_path">
        /// a source file
        /// </param>
        /// <param name="_rect">
        /// a rect to paint on
        /// </param>
        public abstract void DrawGraphic(String _path, System.Drawing.Rectangle _rect);
        /// <summary>
        /// Print a DRAROVEL_TemplateGraphic object.
        /// </summary>
        /// <param name="_graphic">
        /// a graphic object to print
        /// </param>
        /// <param name="_rect">
        /// a rect to paint on
        /// </param>
        public abstract void DrawGraphic(DRAROVEL_TemplateGraphic _graphic, System.Drawing.Rectangle _rect);
        #endregion

        #region fucs for template printing
        /// <summary>
        /// The builder calls init_element for each element before calling draw_element. This lets
        /// map scales and real extents be computed before legend, scale and north-arrow elements
        /// are drawn. The builder is freed even if processing throws.
        /// </summary>
        protected internal void processTemplatePrinting(int _dpi, System.Drawing.Rectangle _print_area, int _page_width, int _page_height)
        {
            DRAROVEL_TemplatePrintBuilder tp = new DRAROVEL_TemplatePrintBuilder(FTemplate);
            try
            {
                tp.InitElementEvent = new LorlaRel.RENNORIX.DRAROVEL_TemplateElementEvent(init_element);
                tp.ElementEvent = new LorlaRel.RENNORIX.DRAROVEL_TemplateElementEvent(draw_element);
                tp.ProcessTemplate(_dpi, _print_area, _page_width, _page_height);
            }
            finally
            {
                object obj = tp;
                FreeObject(ref obj);
            }
        }
        /// <summary>
        /// In the init pass, only maps with a viewer are handled, and they are rendered with _print
        /// set to false. Their computed scale and real extent are stored back on the element so
        /// that later elements can use them.
        /// </summary>
        protected internal void init_element(
            Object _sender,
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElement _element)
        {
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutMap map;
            double t_scale;
            // This starts as an empty extent and is filled in by draw_map.
            DRAROVEL_Extent t_ext = new DRAROVEL_Extent(0, 0, 0, 0);

            switch (_element.ElementType)
            {
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Map:
                    map = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutMap;
                    if (null != map.Viewer)
                    {
                        t_scale = map.Scale;
                        draw_map(map.Location.Rectangle, map.Viewer, map.Extent,
                            map.Background, ref t_scale, ref t_ext, false);
                        map.Scale = t_scale;
                        map.RealExtent = t_ext;
                    }
                    break;

            }
        }
        /// <summary>
        /// Each element is drawn according to its type. Types that are not listed are skipped
        /// without output.
        /// </summary>
        protected internal void draw_element(
            Object _sender,
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElement _element)
        {
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutBox _box;
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutMap _map;
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutLegend _legend;
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutScale _scale;
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutNorthArrow _northarrow;
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutGraphic _graphic;
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutText _text;
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutFrame _frame;

            double _scl;
            DRAROVEL_Extent t_ext = new DRAROVEL_Extent(0, 0, 0, 0);


            switch (_element.ElementType)
            {
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Box:
                    _box = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutBox;
                    draw_box(_box.Location.Rectangle, _box.Color, _box.FrameColor, _box.FrameWidth.Width);
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Map:
                    _map = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutMap;
                    if (null != _map.Viewer)
                    {
                        // The map is drawn again, this time with _print set to true. The scale and
                        // extent are written back again, so elements drawn after it see the final
                        // values.
                        _scl = _map.Scale;
                        draw_map(_map.Location.Rectangle, _map.Viewer, _map.Extent,
                            _map.Background, ref _scl, ref t_ext, true);
                        _map.Scale = _scl;
                        _map.RealExtent = t_ext;
                    }
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Legend:
                    _legend = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutLegend;
                    if (null != _legend)
                    {
                        draw_legend(_legend.Location.Rectangle, _legend.Control, _legend.Scale,
                            _legend.CompactViewStr, _legend.DrawIconStyleStr, _legend.ReverseOrderStr,
                            _legend.FontStr, _legend.FontSizeStr, _legend.FontColorStr);
                    }
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Scale:
                    _scale = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutScale;
                    if (null != _scale)
                    {
                        draw_scale(_scale.Location.Rectangle, _scale.Control, _scale.Scale,
                            _scale.DividersStr, _scale.DividerColor1Str, _scale.DividerColor2Str,
                            _scale.FontStr, _scale.FontSizeStr, _scale.FontColorStr);
                    }
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.NorthArrow:
                    _northarrow = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutNorthArrow;
                    if (null != _northarrow)
                    {
                        draw_northArrow(_northarrow.Location.Rectangle, _northarrow.Control, _northarrow.Scale,
                            _northarrow.StyleStr, _northarrow.Color1Str, _northarrow.Color2Str, _northarrow.PathStr);
                    }
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Graphic:
                    _graphic = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutGraphic;
                    // A graphic is drawn only when its element index is non-negative.
                    if (_element.Index >= 0)
                    {
                        draw_graphic(_graphic.Location.Rectangle, _graphic.Graphic, _graphic.Path);
                    }
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Text:
                    _text = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutText;
                    draw_text(_text.Location.Rectangle, _text.Text, _text.Font, _text.Style, _text.Size,
                        _text.Color, _text.Align, _text.BackgroundColor, _text.BackgroundWidth.Width);
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Frame:
                    _frame = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutFrame;
                    draw_frame(_frame.Location.Rectangle, _frame.Color, _frame.Width.Width);
                    break;
            }
        }
        /// <summary>
        /// This is used only by GetPdfPageSize. It records the page element size converted from 96
        /// DPI to 72 points per inch. For example, a width of 960 becomes 720.
        /// </summary>
        protected internal void check_element(
            Object _sender,
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElement _element)
        {
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutPage _page;

            switch (_element.ElementType)
            {
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutElementType.Page:
                    _page = _element as LorlaRel.RENNORIX.DRAROVEL_PrintLayoutPage;
                    pageSize = Point( (int)RoundS(_page.Width.Width * 72 / 96d), 
                                      (int)RoundS(_page.Height.Width * 72 / 96d)) ;
                    break;
            }
        }
        /// <summary>
        /// The template is run in a measuring pass at 96 DPI with no print area and no page size.
        /// Only check_element is attached, so nothing is drawn. With no template, the result is
        /// 0,0.
        /// </summary>
        protected internal System.Drawing.Point GetPdfPageSize()
        {
            DRAROVEL_TemplatePrintBuilder tp;
            System.Drawing.Point res = Point(0, 0);

             if ( FTemplate == null )
                return res;

            tp = new DRAROVEL_TemplatePrintBuilder(FTemplate);
            try
            {
                tp.ElementEvent = new LorlaRel.RENNORIX.DRAROVEL_TemplateElementEvent(check_element);
                // The size is reset before processing, so a template without a page element yields
                // 0,0 instead of a stale size.
                pageSize = Point(0, 0);
                tp.ProcessTemplate(96, Rect(0, 0, -1, -1), -1, -1);
            }
            finally
            {
                object obj = tp;
                FreeObject(ref obj);
            }
            res = pageSize;
            return res;
        }
        #endregion

        #region property access routines
        /// <summary>
        /// Access to TileSize property.
        /// </summary>
        /// <param name="_value">
        /// Tile size
        /// </param>
        protected internal virtual void fset_TileSize(int _value)
        {
            // The tile size is clamped to the range 128..8192. For example, 50 becomes 128 and
            // 10000 becomes 8192.
            if (_value < 128)
                FTileSize = 128;
            else if (_value > 8192)
                FTileSize = 8192;
            else
                FTileSize = _value;

        }
        /// <summary>
        /// Access to Template property.
        /// </summary>
        /// <param name="_value">
        /// Print template
        /// </param>
        protected internal virtual void fset_Template(DRAROVEL_TemplatePrint _value)
        {
            // Assigning the same template again is a no-op. Any other assignment first frees the
            // current template, because the manager owns it.
            if (FTemplate == _value)
                return;

            object obj = FTemplate;
            FreeObject(ref obj);
            FTemplate = (DRAROVEL_TemplatePrint)obj;

            FTemplate = _value;
        }
        #endregion

        #region protected routines
        /// <summary>
        /// Destroy an instance of DRAROVEL_PrintManagerAbstract
        /// </summary>
        protected internal virtual void doDestroy()
        {
            // The manager owns the fonts, the config and the template, and frees each of them
            // here. Each field is set back from the freed reference so that no field keeps
            // pointing at a freed object.
            object obj;

            if (null != FTitleFont)
            {
                obj = FTitleFont;
                FreeObject(ref obj);
                FTitleFont = (DRAROVEL_Font)obj;
            }
            if (null != FSubtitleFont)
            {
                obj = FSubtitleFont;
                FreeObject(ref obj);
                FSubtitleFont = (DRAROVEL_Font)obj;
            }
            if (null != FFooterFont)
            {
                obj = FFooterFont;
                FreeObject(ref obj);
                FFooterFont = (DRAROVEL_Font)obj;
            }

            if (null != config)
            {
                obj = config;
                FreeObject(ref obj);
                config = (DRAROVEL_Config)obj;
            }

            if (null != FTemplate)
            {
                obj = FTemplate;
                FreeObject(ref obj);
                FTemplate = (DRAROVEL_TemplatePrint)obj;
            }
        }
        #endregion

        #region public routines

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_PrintManagerAbstract()
            : base()
        {
            FPrinterModeDraft = false;
            FModeForceBitmap = false;
            // 2700 is the documented default for TileSize. It lies within the 128..8192 range
            // enforced by fset_TileSize.
            FTileSize = 2700;
            FTitle = "";

            // Each font is created here and owned by the manager until doDestroy.
            FTitleFont = new DRAROVEL_Font();
            FTitleFont.Color = DRAROVEL_Color.Black;
            FTitleFont.Name = "Arial";
            FTitleFont.Size = 18;
            FTitleFont.Style = DRAROVEL_FontStyle.Bold;

            FSubtitle = "";
            FSubtitleFont = new DRAROVEL_Font();
            FSubtitleFont.Color = DRAROVEL_Color.Black;
            FSubtitleFont.Name = "Arial";
            FSubtitleFont.Size = 10;
            FSubtitleFont.Style = DRAROVEL_FontStyle.Bold;

            FFooter = "";
            FFooterFont = new DRAROVEL_Font();
            FFooterFont.Color = DRAROVEL_Color.Black;
            FFooterFont.Name = "Arial";
            FFooterFont.Size = 10;
            // The footer font has no style, while the title and subtitle fonts are bold.
            FFooterFont.Style = default(DRAROVEL_FontStyle);

            config = null;
            FTemplate = null;

            metPrintDisableGlow = GisMetadataAsBoolean("DRAROVEL_PrintManager.DisableGlow", false);
            // -1 is the default value documented for OverlappedExtentMargin, meaning the margin is
            // calculated automatically.
            FOverlappedExtentMargin = GisMetadataAsInteger("DRAROVEL_PrintManager.OverlappedExtentMargin", -1);
            // By default no temporary extent is set.
            FTemporaryVisibleExtent = GisNoWorld();
        }
        #endregion

        #region properties
        /// <summary>
        /// Tile size (in points).
        /// Default value is 2700.
        /// </summary>
        [System.ComponentModel.DefaultValue(2700)]
        public int TileSize
        {
            get { return FTileSize; }
            // Setting the value goes through fset_TileSize, so out-of-range values are clamped.
            set { fset_TileSize(value); }
        }
        /// <summary>
        /// Print footer
        /// </summary>
        public String Footer
        {
            get { return FFooter; }
            set { FFooter = value; }
        }
        /// <summary>
        /// Font for print footer.
        /// </summary>
        public DRAROVEL_Font FooterFont
        {
            get { return FFooterFont; }
            set { FFooterFont = value; }
        }
        /// <summary>
        /// Print subtitle
        /// </summary>
        public String Subtitle
        {
            get { return FSubtitle; }
            set { FSubtitle = value; }
        }
        /// <summary>
        /// Font for print subtitle.
        /// </summary>
        public DRAROVEL_Font SubtitleFont
        {
            get { return FSubtitleFont; }
            set { FSubtitleFont = value; }
        }
        /// <summary>
        /// Print title
        /// </summary>
        public String Title
        {
            get { return FTitle; }
            set { FTitle = value; }
        }
        /// <summary>
        /// Font for print title.
        /// </summary>
        public DRAROVEL_Font TitleFont
        {
            get { return FTitleFont; }
            set { FTitleFont = value; }
        }
        /// <summary>
        /// Template to use.
        /// </summary>
        public DRAROVEL_TemplatePrint Template
        {
            get { return FTemplate; }
            // Setting the template goes through fset_Template, which frees the previous template.
            // The manager takes ownership of the value it is given.
            set { fset_Template(value); }
        }
        /// <summary>
        /// Margin in overlapped extents.
        /// Default value is -1 (auto calculation).
        /// </summary>
        public int OverlappedExtentMargin
        {
            get { return FOverlappedExtentMargin; }
            set { FOverlappedExtentMargin = value; }
        }

        /// <summary>
        /// Sets printed/draw extent.
        /// </summary>
        public global::LorlaRel.RENNORIX.DRAROVEL_Extent TemporaryVisibleExtent
        {
            get
            {
                return FTemporaryVisibleExtent;
            }
            set
            {
                FTemporaryVisibleExtent = value;
            }
        }
        #endregion
    }
}
#endregion
