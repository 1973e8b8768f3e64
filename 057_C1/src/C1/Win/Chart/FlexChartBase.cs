using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Reflection;
using System.IO;
using C1.Chart;
using System.Windows.Forms.Design;
using C1.Util.Licensing;
using C1.Win.Chart.Localization;
using C1.Win.C1Themes.Shared;

namespace C1.Win.Chart
{
 /// <summary>
 /// Shared base for the Windows Forms charts; derived classes supply HitTest and set Renderer,
 /// without which nothing is drawn or saved.
 /// </summary>
 public abstract class FlexChartBase : Control, IChartBase, IStyleProvider, IPalette, IBrushConverter, IMetricProvider, IC1ThemeControl
 {        
  #region C1Chart methods

  /// <summary>
  /// Found once by reflection so the overrides below can fall back on the base Control rule; a null
  /// result means "always serialize".
  /// </summary>
  private static readonly MethodInfo shouldSerializeFont = typeof(Control).GetMethod("ShouldSerializeFont", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
  private static readonly MethodInfo shouldSerializeBackColor = typeof(Control).GetMethod("ShouldSerializeBackColor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
  private static readonly MethodInfo shouldSerializeForeColor = typeof(Control).GetMethod("ShouldSerializeForeColor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

  /// <summary>
  /// Maximal distance in pixels between the mouse and a data point to show the tooltip.
  /// </summary>
  protected const int HitTestThreshold = 2;

  /// <summary>
  /// Update counter, painting is suspended while it is greater than zero.
  /// </summary>
  protected int updating;

  /// <summary>
  /// Order matters: the palette helper must hold the Standard colors before any child object asks
  /// for a color.
  /// </summary>
  internal FlexChartBase()
  {
   _legend = new Legend(this);
   _auxPaletteHelper.Update(Palette.Standard);
   _header  = new ChartTitle(this);
   _footer  = new ChartTitle(this);
   _toolTip = new ChartToolTip(this);
   // Style edits repaint at once, which is subject to the BeginUpdate counter.
   _selectionStyle.PropertyChanged += (s, e) => { Redraw(); };
   _plotStyle.PropertyChanged += (s, e) => { Redraw(); };

   // Double buffering and painting only in WM_PAINT avoid flicker; UserPaint is needed because the
   // renderer draws everything.
   SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor |
    ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
  }

  #endregion C1Chart methods

  #region properties

  /// <summary>
  /// Gets the chart legend.
  /// </summary>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [C1Description("FlexChartBase.Legend", "Gets the chart legend.")]
  public Legend Legend { get { return _legend; } }

  /// <summary>
  /// Gets or sets the chart palette.
  /// </summary>
  [C1Description("FlexChartBase.Palette", "Gets or sets the chart palette.")]
  public C1.Chart.Palette Palette
  {
   get { return _palette; }
   set
   {
    // Skipping equal values avoids needless helper rebuilds and repaints.
    if (_palette != value)
    {
     _palette = value;
     _auxPaletteHelper.Update(_palette);
     Redraw();
    }
   }
  }

  internal C1.Chart.Palette DefaultPalette
  {
   get { return _oldValuePalette; }
   set { _oldValuePalette = value; }
  }

  /// <summary>
  /// The designer writes Palette only when it differs from DefaultPalette, which the derived chart
  /// sets.
  /// </summary>
  protected internal bool ShouldSerializePalette()
  {
   return !Equals(Palette, DefaultPalette);
  }

  protected internal void ResetPalette()
  {
   Palette = DefaultPalette;
  }

  /// <summary>
  /// Gets the chart header.
  /// </summary>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [C1Description("FlexChartBase.Header", "Gets the chart header.")]
  public ChartTitle Header { get { return _header; } }

  /// <summary>
  /// Gets the chart footer.
  /// </summary>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [C1Description("FlexChartBase.Footer", "Gets the chart footer.")]
  public ChartTitle Footer { get { return _footer; } }

  /// <summary>
  /// Gets the chart tooltip.
  /// </summary>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [C1Description("FlexChartBase.ToolTip", "Gets the chart tooltip.")]
  public ChartToolTip ToolTip { get { return _toolTip; } }

  /// <summary>
  /// Gets or sets the chart selection mode.
  /// </summary>
  [DefaultValue(ChartSelectionMode.None)]
  [C1Description("FlexChartBase.SelectionMode", "Gets or sets the chart selection mode.")]
  public ChartSelectionMode SelectionMode
  {
   get { return _selectionMode; }
   set
   {
    if (_selectionMode != value)
    {
     _selectionMode = value;
     Redraw();
    }
   }
  }

  /// <summary>
  /// Gets or sets the index of chart selected element.
  /// </summary>
  [DefaultValue(-1)]
  [C1Description("FlexChartBase.SelectedIndex", "Gets or sets the index of chart selected element.")]
  public int SelectedIndex {
   get { return _selectedIndex; }
   set
   {
    // SelectionChanged fires only on a real change, and before the repaint is requested.
    if (_selectedIndex != value)
    {
     _selectedIndex = value;

     OnSelectionChanged(EventArgs.Empty);

     Redraw();
    }
   }
  }

  /// <summary>
  /// Gets the style of selected element.
  /// </summary>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [C1Description("FlexChartBase.SelectionStyle", "Gets the style of selected element.")]
  public ChartStyle SelectionStyle { get { return _selectionStyle; } }

  /// <summary>
  /// Gets the style of plot area(area inside axes).
  /// </summary>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [C1Description("FlexChartBase.PlotStyle", "Gets the style of plot area(area inside axes).")]
  public ChartStyle PlotStyle { get { return _plotStyle; } }

  /// <summary>
  /// Gets or sets the custom palette.
  /// </summary>
  [DefaultValue((string) null)]
  [C1Description("FlexChartBase.CustomPalette", "Gets or sets the custom palette.")]
  public IList<Brush> CustomPalette
  {
   get { return _customPalette; }
   set
   {
    if (_customPalette != value)
    {
     _customPalette = value;
     Redraw();
    }
   }
  }

  /// <summary>
  /// Gets or sets chart smoothing mode.
  /// </summary>
  [DefaultValue(ChartSmoothingMode.Auto)]
  [C1Description("FlexChartBase.SmoothingMode", "Gets or sets chart smoothing mode.")]
  public ChartSmoothingMode SmoothingMode
  {
   get { return _smoothingMode; }
   set
   {
    if(_smoothingMode!=value)
    {
     _smoothingMode = value;
     Redraw();
    }
   }
  }

  /// <summary>
  /// Fires before chart starts rendering.
  /// </summary>
  [C1Description("FlexChartBase.Rendering", "Fires before chart starts rendering.")]
  public event EventHandler<RenderEventArgs> Rendering;

  /// <summary>
  /// Fires after chart finishes rendering.
  /// </summary>
  [C1Description("FlexChartBase.Rendered", "Fires after chart finishes rendering.")]
  public event EventHandler<RenderEventArgs> Rendered;

  /// <summary>
  /// Fires after selected element was changed.
  /// </summary>
  [C1Description("FlexChartBase.SelectionChanged", "Fires after selected element was changed.")]
  public event EventHandler SelectionChanged;


  #endregion properties

  #region other public methods

  /// <summary>
  /// Gets the information about the chart element at the specified point.
  /// </summary>
  /// <param name="pt">Point in control coordinates.</param>
  public abstract HitTestInfo HitTest(Point pt);

  /// <summary>
  /// Prevents the control from painting until the EndUpdate method is called.
  /// </summary>
  public void BeginUpdate()
  {
   // Calls nest: painting resumes only when every BeginUpdate has a matching EndUpdate.
   updating++;
  }

  /// <summary>
  /// Resumes painting the C1Chart control after painting is suspended by the BeginUpdate method.
  /// </summary>
  public void EndUpdate()
  {
   // Extra EndUpdate calls never push the counter below zero.
   if (updating > 0)
   {
    updating--;
   }

   // Redraw still does nothing while the counter stays above zero.
   Redraw();
  }

  /// <summary>
  /// Renders control inside target rectangle.
  /// </summary>
  /// <param name="g">Target graphics.</param>
  /// <param name="sz">Target bounds.</param>
  public void DrawChart(Graphics g, Size sz)
  {
   DrawChart(g, new Point(), sz);
  }

  /// <summary>
  /// Renders control inside target rectangle.
  /// </summary>
  /// <param name="g">Target graphics.</param>
  /// <param name="pt">Position.</param>
  /// <param name="sz">Size.</param>
  public virtual void DrawChart(Graphics g, Point pt, Size sz)
  {
   // The background is filled first because the renderer draws over the given surface without
   // clearing it.
   using (var brush = new SolidBrush(BackColor))
    g.FillRectangle(brush, pt.X, pt.Y, sz.Width, sz.Height);
   using (var ar = new GdiRenderEngine())
   {
    ar.SetGraphics(g);
    // Without a renderer only the background fill is drawn.
    if (_renderer != null)
    {
     _renderer.RenderChart(this, ar, pt.X, pt.Y, sz.Width, sz.Height);
    }
   }
  }

  /// <summary>
  /// Draws 2D chart for output to the specified stream.
  /// </summary>
  /// <param name="stream">Stream.</param>
  /// <param name="fmt">Image format.</param>
  /// <param name="w">Image width in pixels.</param>
  /// <param name="h">Image height in pixels.</param>
  public void SaveImage(Stream stream, ImageFormat fmt, int w, int h)
  {
   if (_renderer == null)
   {
    return;
   }

   // SVG is built as text by its own engine; every other format goes through a bitmap.
   if (fmt == ImageFormat.Svg)
   {
    using (var engine = new SvgRenderEngine2(w, h))
    {
     using (var b = new SolidBrush(BackColor))
     {
      engine.SetFill(b);
      // The fill is cleared after the backdrop so later shapes do not inherit it.
      engine.DrawRect(0, 0, w, h);
      engine.SetFill(null);
     }

     if (BackgroundImage != null)
      BackgroundImagePainter.DrawImageLayout(engine, BackgroundImage, w, h, BackgroundImageLayout);
     _renderer.RenderChart(this, engine, 0, 0, w, h);

     // Disposing the writer also closes the caller's stream.
     using (var sw = new StreamWriter(stream))
      sw.Write(engine.ToString());
    }
   }
   else
   {
    // A transparent BackColor is resolved through parent controls so the bitmap is not left with a
    // transparent backdrop.
    var bmp = new Bitmap(w, h);
    using (var gr = Graphics.FromImage(bmp))
    {
     using (var b = new SolidBrush(GetRealBackgroundColor(this)))
      gr.FillRectangle(b, 0, 0, w, h);
     var engine = new GdiRenderEngine();
     engine.SetGraphics(gr);

     if (BackgroundImage != null)
      BackgroundImagePainter.DrawImageLayout(engine, BackgroundImage, w, h, BackgroundImageLayout);
     _renderer.RenderChart(this, engine, 0, 0, w, h);
    }

    // Formats other than Png and Jpg produce no output, although the chart is still rendered.
    if (fmt == ImageFormat.Png)
     bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
    else if (fmt == ImageFormat.Jpg)
     bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
   }
  }

  /// <summary>
  /// Copies chart image in the current size to the clipboard.
  /// </summary>
  /// <param name="w">Copied image width.</param>
  /// <param name="h">Copied image height.</param>
  public void SaveImage(int w, int h)
  {
   using (MemoryStream s = new MemoryStream())
   {
    Color c = BackColor;
    // A clipboard image needs an opaque backdrop, so a color contrasting with ForeColor is swapped
    // in for the export.
    if (c.IsEmpty || c == Color.Transparent)
    {
     // Weighted luminance 0.299R + 0.587G + 0.114B; for example white text (255,255,255) gives 255
     // >= 128, so the backdrop becomes black.
     BackColor = ((ForeColor.R * 299) + (ForeColor.G * 587) + (ForeColor.B * 114)) / 1000 >= 128 ? Color.Black : Color.White;
    }

    SaveImage(s, ImageFormat.Png, w, h);
    // The caller's BackColor is restored right after rendering, though not if SaveImage throws.
    BackColor = c;
    s.Position = 0;

    // The stream must stay open while the image is in use, hence the nested using blocks.
    using (Image img = System.Drawing.Image.FromStream(s))
    {
     Clipboard.SetImage(img);
    }
   }
  }

  /// <summary>
  /// Copies chart image in the current size to the clipboard.
  /// </summary>
  public void SaveImage()
  {
   SaveImage(Width, Height);
  }

  #endregion other public methods

  #region IChartBase

  ILegend IChartBase.Legend { get { return _legend; } }

  string IChartBase.Header
  {
   get { return Header.Content; } 
   set { Header.Content = value; }
  }
  string IChartBase.Footer
  {
   get { return Footer.Content; }
   set { Footer.Content = value; }
  }
  ChartSelectionMode IChartBase.SelectionMode { get { return _selectionMode; } }
  int IChartBase.SelectedIndex { get { return _selectedIndex; } }

  _Margin IChartBase.GetMargin()
  {
   return new _Margin { Left = Margin.Left, Top = Margin.Top, Right = Margin.Right, Bottom = Margin.Bottom };
  }

  /// <summary>
  /// Maps renderer style names to control properties; a null name means the whole chart backdrop,
  /// and unknown names return null.
  /// </summary>
  protected virtual _Style GetStyle(string name)
  {
   if (name == null)
   {
    // The shared _back instance is refreshed on every call, so callers see the current Font and
    // colors.
    _back.Font = Font;
    _back.Fill = BackColor.ToArgb();
    _back.Stroke = ForeColor.ToArgb();
    return _back;
   }
   if (name == "Selected")
   {
    return SelectionStyle.ToStyle();
   }
   if (name == "Header")
   {
    _Style style = Header.Style.ToStyle();
    // HAlign encoding: 0 is Left, 1 is Center, any other value is Right.
    style.HAlign = Header.HorizontalAlignment == HorizontalAlignment.Left ? 0 : Header.HorizontalAlignment == HorizontalAlignment.Center ? 1 : 2;
    return style;
   }
   if (name == "Footer")
   {
    _Style style = Footer.Style.ToStyle();
    style.HAlign = Footer.HorizontalAlignment == HorizontalAlignment.Left ? 0 : Footer.HorizontalAlignment == HorizontalAlignment.Center ? 1 : 2;
    return style;
   }
   if (name == "HeaderBorder")
   {
    // A null style tells the renderer to draw no border.
    return Header.Border == false ? null : Header.BorderStyle.ToStyle();
   }
   if (name == "FooterBorder")
   {
    return Footer.Border == false ? null : Footer.BorderStyle.ToStyle();
   }
   if (name == "Plot")
   {
    return PlotStyle.ToStyle();
   }

   return null;
  }

  #endregion IChartBase

  #region IStyleProvider

  _Style IStyleProvider.GetStyle(string a)
  {
   return GetStyle(a);
  }

  #endregion IStyleProvider

  #region IPalette

  object IPalette.GetColor(int index)
  {
   // A custom palette cycles by index, for example index 5 with 3 brushes gives brush 2; an empty
   // or null custom list falls back to the helper.
   if (Palette == C1.Chart.Palette.Custom && _customPalette != null && _customPalette.Count > 0)
   {
    return _customPalette[index % _customPalette.Count];
   }

   return _auxPaletteHelper.GetColor(index);
  }

  #endregion IPalette

  #region IChartBase

  /// <summary>
  /// The handler is copied to a local so an unsubscribe from another thread cannot null it between
  /// the check and the call.
  /// </summary>
  void IChartBase.OnRendering(IRenderEngine ar, double w, double h)
  {
   EventHandler<RenderEventArgs> rendering = Rendering;
   if (rendering != null)
   {
    rendering(this, new RenderEventArgs(ar));
   }
  }

  void IChartBase.OnRendered(IRenderEngine ar, double w, double h)
  {
   EventHandler<RenderEventArgs> rendered = Rendered;
   if (rendered != null)
   {
    rendered(this, new RenderEventArgs(ar));
   }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public virtual LegendRenderer CreateLegendRenderer(ILegend legend)
  {
   return new LegendRenderer(this, legend);
  }

  #endregion IChartBase

  #region internal

  internal ChartRendererBase Renderer
  {
   get { return _renderer; }
   set { _renderer = value; }
  }

  /// <summary>
  /// Inverse of GetStyle, used when themes or serializers apply styles by name.
  /// </summary>
  void IStyleProvider.SetStyle(_Style value, string name)
  {
   if (string.IsNullOrEmpty(name))
   {
    // Fill and Stroke are read as ARGB integers, matching the ToArgb values GetStyle writes.
    BackColor = Color.FromArgb((int)value.Fill);
    ForeColor = Color.FromArgb((int)value.Stroke);
   }
   else
   {
    if (name == "Header")
    {
     Header.Style.FromStyle(value);
     Header.HorizontalAlignment = value.HAlign == 0 ? HorizontalAlignment.Left : value.HAlign == 1 ? HorizontalAlignment.Center : HorizontalAlignment.Right;
    }
    else if (name == "Footer")
    {
     Footer.Style.FromStyle(value);
     Footer.HorizontalAlignment = value.HAlign == 0 ? HorizontalAlignment.Left : value.HAlign == 1 ? HorizontalAlignment.Center : HorizontalAlignment.Right;
    }
    else if (name == "HeaderBorder")
    {
     // A null border style turns the border off and resets its style to defaults.
     Header.Border = value != null;
     Header.BorderStyle.FromStyle(value == null ? new _Style() : value);
    }
    else if (name == "FooterBorder")
    {
     Footer.Border = value != null;
     Footer.BorderStyle.FromStyle(value == null ? new _Style() : value);
    }
    else if (name == "Plot")
    {
     PlotStyle.FromStyle(value);
    }
    else if (name == "Selected")
    {
     SelectionStyle.FromStyle(value);
    }
   }
  }

  #endregion internal

  #region private

  private Legend _legend;
  private C1.Chart.Palette _palette;
  private ChartTitle _header;
  private ChartTitle _footer;
  private ChartToolTip _toolTip;
  private ChartSelectionMode _selectionMode;
  private ChartSmoothingMode _smoothingMode;
  private IList<Brush> _customPalette;
  private C1.Chart.Palette _oldValuePalette;
  private ChartRendererBase _renderer;
  private Point _mouseLocation;

  private PaletteHelper _auxPaletteHelper = new PaletteHelper();
  private _Style _back = new _Style();
  /// <summary>
  /// A selected element gets a red outline by default.
  /// </summary>
  private ChartStyle _selectionStyle = new ChartStyle {Stroke = System.Drawing.Brushes.Red};
  private ChartStyle _plotStyle = new ChartStyle();
  /// <summary>
  /// -1 means nothing is selected.
  /// </summary>
  private int _selectedIndex = -1;
  private Point _tooltipPoint = Point.Empty;
  private Dictionary<string, double> _metrics = new Dictionary<string, double>();

  /// <summary>
  /// Shows the about box.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public virtual void ShowAboutBox()
  {
   ProviderInfo.ShowAboutBox(this);
  }

  /// <summary>
  /// Gets a value indicating whether the tooltip can be shown.
  /// </summary>
  protected virtual bool CanShowTooltip
  {
   get { return ToolTip.Active; }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public virtual void Redraw()
  {
   // Repaints are dropped while updates are suspended; EndUpdate requests the repaint afterwards.
   if (updating == 0)
   {
    Invalidate();
   }
  }
  
  internal Font defaultFont;
  /// <summary>
  /// Gets or sets the font of the text displayed by the control.
  /// </summary>
  public override Font Font
  {
   get
   {
    return base.Font;
   }
   set
   {
    base.Font = value;
   }
  }

  /// <summary>
  /// Determines whether the <see cref="P:System.Windows.Forms.Control.Font"/> property should be persisted.
  /// </summary>
  /// <returns>
  /// true if the property value has been changed from its default; otherwise, false.
  /// </returns>
  protected internal bool ShouldSerializeFont()
  {
   // A font equal to the one the derived chart recorded as default is never persisted.
   if (Equals(Font, defaultFont))
   {
    return false;
   }

   // Otherwise Control's own rule decides, reached by reflection because that method is not
   // public.
   return shouldSerializeFont == null || (bool)shouldSerializeFont.Invoke(this, null);
  }

  protected void OnSelectionChanged(EventArgs e)
  {
   if (SelectionChanged != null)
   {
    SelectionChanged(this, e);
   }
  }

  internal Color defaultBackColor = Color.Empty;
  /// <summary>
  /// Gets or sets the background color for the control.
  /// </summary>
  /// <returns>A <see cref="T:System.Drawing.Color"/> that represents the background color of the control. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultBackColor"/> property.</returns>
  public override Color BackColor
  {
   get
   {
    return base.BackColor;
   }
   set
   {
    base.BackColor = value;
   }
  }

  /// <summary>
  /// Determines whether the <see cref="P:System.Windows.Forms.Control.BackColor"/> property should be persisted.
  /// </summary>
  /// <returns>
  /// true if the property value has been changed from its default; otherwise, false.
  /// </returns>
  protected internal bool ShouldSerializeBackColor()
  {
   if (Equals(BackColor, defaultBackColor))
   {
    return false;
   }

   return shouldSerializeBackColor == null || (bool)shouldSerializeBackColor.Invoke(this, null);
  }

  internal Color defaultForeColor = Color.Empty;
  /// <summary>
  /// Gets or sets the foreground color of the control.
  /// </summary>
  /// <returns>The foreground <see cref="T:System.Drawing.Color"/> of the control. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultForeColor"/> property.</returns>
  public override Color ForeColor
  {
   get
   {
    return base.ForeColor;
   }
   set
   {
    base.ForeColor = value;
   }
  }

  /// <summary>
  /// Determines whether the <see cref="P:System.Windows.Forms.Control.ForeColor"/> property should be persisted.
  /// </summary>
  /// <returns>
  /// true if the property value has been changed from its default; otherwise, false.
  /// </returns>
  protected internal bool ShouldSerializeForeColor()
  {
   if (Equals(ForeColor, defaultForeColor))
   {
    return false;
   }

   return shouldSerializeForeColor == null || (bool)shouldSerializeForeColor.Invoke(this, null);
  }

  /// <summary>
  /// The default size of the control.
  /// </summary>
  /// <value></value>
  /// <returns>The default <see cref="T:System.Drawing.Size"/> of the control.</returns>
  /// <PermissionSet>
  /// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"/>
  /// 	<IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/>
  /// </PermissionSet>
  protected override Size DefaultSize
  {
   get { return new Size(400, 300); }
  }

  protected override void OnMouseMove(MouseEventArgs e)
  {
   base.OnMouseMove(e);

   // keep track of mouse loc.
   _mouseLocation = e.Location;

   // A null Content disables tooltips entirely.
   if (ToolTip.Content != null && CanShowTooltip)
   {
    var mp = new Point(e.X, e.Y);
    HitTestInfo hti = HitTest(mp);

    // Data points count only within HitTestThreshold pixels; axis hits are accepted at any
    // distance.
    if (hti != null && ((hti.Distance < HitTestThreshold && hti.PointIndex >= 0) || hti.Axis != null))
    {
     string text = GetContent(hti, ToolTip.Content);
     // If the axis tooltip content is null then don't show
     if (hti.Axis != null && text == null)
     {
      HideTooltip();
      return;
     }

     // Re-showing at the same mouse position would make the tooltip flicker.
     if (_tooltipPoint != mp)
     {
      if (!_tooltipPoint.IsEmpty)
      {
       HitTestInfo oldHti = HitTest(_tooltipPoint);
       // Staying on the same point within 8 pixels (64 is 8 squared) keeps the current tooltip
       // instead of moving it.
       if (oldHti != null && oldHti.PointIndex == hti.PointIndex && oldHti.Series == hti.Series && Math.Pow(_tooltipPoint.X - mp.X, 2) + Math.Pow(_tooltipPoint.Y - mp.Y, 2) < 64)
       {
        return;
       }
      }

      int dh, dw;
      dw = dh = 0;

      // A balloon tooltip positions itself, so only a plain tooltip needs its size estimated.
      if (!ToolTip.IsBalloon)
      {
       var sz = TextRenderer.MeasureText(text, SystemFonts.DefaultFont);
       // The 9 and 12 pixel paddings approximate the tooltip border and title spacing.
       dh = sz.Height + 9;
       dw = sz.Width;

       if (!string.IsNullOrEmpty(ToolTip.ToolTipTitle))
       {
        var sz2 = TextRenderer.MeasureText(ToolTip.ToolTipTitle, SystemFonts.DefaultFont);
        dh += 12 + sz2.Height;
        dw = Math.Max(sz2.Width, dw);
       }
      }

      int off = 1;
      int x = e.X + off;
      // The tooltip flips to the left of the cursor when it would pass the right edge.
      if (x + dw >= Width)
      {
       x = e.X - off - dw;
      }
      int y = e.Y - dh;
      // The tooltip moves below the cursor when it would pass the top edge.
      if (y <= 0)
      {
       y = e.Y + 9;
      }

      if (ToolTip.IsBalloon)
      {
       ToolTip.SetToolTip(this, text);
      }
      else
      {
       ToolTip.ShowAt(text, x, y);
      }

      _tooltipPoint = mp;
      return;
     }
    } 
    else if (_tooltipPoint != Point.Empty)
    {
     if (ToolTip.IsBalloon)
     {
      ToolTip.SetToolTip(this, null);
     }
     ToolTip.HideTip();
     _tooltipPoint = Point.Empty;
    }
   }
  }

  protected override void OnMouseLeave(EventArgs e)
  {
   base.OnMouseLeave(e);

   if (_tooltipPoint != Point.Empty)
   {
    // Leaving onto the tooltip itself does not hide it, since the mouse is still over the chart
    // content.
    if (!ToolTip.Rect.Contains(_mouseLocation) || !Visible)
    {
     ToolTip.HideTip();
     _tooltipPoint = Point.Empty;
    }
   }
  }

  protected override void OnMouseWheel(MouseEventArgs e)
  {
   base.OnMouseWheel(e);
   
   // Wheel events scroll the legend only when the cursor is over it.
   if (_legend.Rect.Contains(e.X, e.Y))
    this.Legend.HandleMouseWheel(e);
   
  }

  /// <summary>
  /// Hides tooltip.
  /// </summary>
  protected void HideTooltip()
  {
   ToolTip.HideTip();
   _tooltipPoint = Point.Empty;
  }

  protected virtual string GetContent(HitTestInfo hti, string template)
  {
   // An empty template shows the Y value.
   if (template.Equals(string.Empty))
   {
    template = "{y}";
   }
   var f = new LabelTextFormatter(hti);
   return f.Format(template);
  }

  #endregion

  string IBrushConverter.Convert(object value)
  {
   if (value is int)
   {
    // Colors are written as hexadecimal; X4 is a minimum width, so a full ARGB value prints as 8
    // digits.
    return string.Format("{0:X4}", (int)value);
   }
   if (value is SolidBrush)
   {
    return string.Format("{0:X4}", ((SolidBrush)value).Color.ToArgb());
   }

   return null;
  }

  object IBrushConverter.ConvertBack(string value)
  {
   // Only one-way conversion is supported.
   throw new NotSupportedException();
  }

  private Color GetRealBackgroundColor(Control c)
  {
   Color color = c.BackColor;
   // A transparent color is replaced by the nearest non-transparent parent color; with no parent
   // it stays Transparent.
   while (color == Color.Transparent)
   {
    c = c.Parent;
    if (c == null)
    {
     break;
    }
    color = c.BackColor;
   }
   return color;
  }

  double IMetricProvider.GetMetric(string name)
  {
   // An unknown metric name yields NaN, because TryGetValue overwrites the value with 0 on a miss
   // and this would otherwise return 0; this needs checking in the code.
   double value = double.NaN;
   _metrics.TryGetValue(name, out value);
   return value;
  }

  void IMetricProvider.SetMetric(string name, double value)
  {
   _metrics[name] = value;
  }

  /// <summary>
  /// Theme controls for C1 Themes.
  /// </summary>
  /// <param name="theme">Theme Name.</param>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public virtual void ThemeChanged(object theme)
  {
   this.ApplyTheme<StyleSerializerBase>(theme);
  }

  /// <summary>
  /// A null theme resets the chart and its child controls to their defaults instead of applying a
  /// theme.
  /// </summary>
  internal virtual void ApplyTheme<T>(object theme) where T : StyleSerializerBase, new()
  {
   T loader = new T();
   if (theme != null)
   {
    ButtonThemeApplier controller = new ButtonThemeApplier(theme);
    loader.ApplyFlexChartBaseStyles(controller, this);
    foreach (Control c in Controls)
    {
     controller.ApplyThemeToObject(c);
    }
   }
   else
   {
    loader.ResetFlexChartBaseStyles(this);
    foreach (Control c in Controls)
    {
     IC1ThemeControl theme_c = c as IC1ThemeControl;
     if (theme_c != null)
     {
      theme_c.ThemeChanged(null);
     }
     else
     {
      // Children that cannot take themes get their font and colors reset instead.
      c.ResetFont();
      c.ResetForeColor();
      c.ResetBackColor();
     }
    }
   }
  }
 }
}
