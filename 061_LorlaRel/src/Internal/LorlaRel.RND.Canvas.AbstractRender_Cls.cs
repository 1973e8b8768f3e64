/*
 * Turns colors, brush styles, bitmaps and pen or font attributes into Direct2D resources. D2DBrush
 * builds one of three brushes: a tiling bitmap brush, which is rescaled by ppi/96 through GDI+
 * first when ppi is not 96; a solid or fully transparent brush; or a tiling hatch brush taken from
 * HatchBitmaps. D2DPen and D2DFont each create and own a D2DBrush and add stroke or text
 * attributes. D2DPenSettings and D2DBrushSettings store the current attributes, set a changed flag
 * when a setter gets a new value, and rebuild the cached object in GetPen or GetBrush, freeing the
 * old one. DRAROVEL_PaintSkia only groups Skia objects and contains no logic.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.SharpDX;

using DX = SharpDX;
using D2D = SharpDX.Direct2D1;
using DW = SharpDX.DirectWrite;

//Disable warning default values changing by Runtime 1701, 1702

#pragma warning disable 1701, 1702

namespace Internal {

  /// <summary>
  /// Holds one Direct2D brush in Brush, which every constructor path assigns and doDestroy
  /// disposes.
  /// </summary>
  internal class D2DBrush : DRAROVEL_ObjectDisposable {
    public D2D.Brush Brush;

    /// <summary>
    /// Copies the arguments into a PrepareContext. A non-empty bitmap takes precedence, so style
    /// and color are ignored when a bitmap is given.
    /// </summary>
    internal void Prepare(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Color _color, DRAROVEL_BrushStyle _style, DRAROVEL_Bitmap _bitmap, int _ppi) {
      PrepareContext ctx = default(PrepareContext);
      ctx._bmp = _bitmap;
      ctx._ppi = _ppi;
      ctx._tgt = _target;
      ctx.owner = this;
      ctx._bst = _style;
      ctx._clr = _color;
      ctx._bhc = _hatches;
      if (!DRAROVEL_Bitmap.IsNilOrEmpty(ctx._bmp)) {
        prepareBitmapBrush(ref ctx);
      } else {
        prepareStyleBrush(ref ctx);
      }
    }

    protected internal override void doDestroy() {
      Brush.Dispose();
    }

    /// <summary>
    /// Passes no bitmap and 96 ppi, so a hatch style is used at its native size.
    /// </summary>
    public D2DBrush(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Brush _brush) {
      Prepare(_target, _hatches, _brush.Color, _brush.Style, null, 96);
    }

    public D2DBrush(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Color _color, DRAROVEL_BrushStyle _style, DRAROVEL_Bitmap _bitmap, int _ppi) {
      Prepare(_target, _hatches, _color, _style, _bitmap, _ppi);
    }

    /// <summary>
    /// Wraps an existing Direct2D bitmap in a brush that tiles on both axes. This constructor does
    /// not dispose the bitmap.
    /// </summary>
    public D2DBrush(D2D.RenderTarget _target, D2D.Bitmap _bitmap) {
      Brush = new D2D.BitmapBrush(_target, _bitmap);
      ((D2D.BitmapBrush)Brush).ExtendModeX = D2D.ExtendMode.Wrap;
      ((D2D.BitmapBrush)Brush).ExtendModeY = D2D.ExtendMode.Wrap;
    }

    /// <summary>
    /// At 96 ppi the GDI+ bitmap is converted directly. Otherwise a copy scaled by ppi/96 is drawn
    /// first. For example, a 16x16 source at 144 ppi gives RoundS(16*144/96) = 24, so the copy is
    /// 24x24.
    /// </summary>
    internal static void prepareBitmapBrush(ref PrepareContext _ctx) {
      DRAROVEL_Bitmap scaled;
      System.Drawing.Graphics gfx;
      D2D.Bitmap dxBitmap;
      System.Drawing.Bitmap source = _ctx._bmp.NativeBitmap as System.Drawing.Bitmap;
      if (_ctx._ppi != 96) {
        scaled = new DRAROVEL_Bitmap();
        scaled.NativeBitmap = new System.Drawing.Bitmap(
          (int)LorlaRel.RTL.__Global.RoundS(source.Width * _ctx._ppi / 96d),
          (int)LorlaRel.RTL.__Global.RoundS(source.Height * _ctx._ppi / 96d)
        );
        System.Drawing.Bitmap target = scaled.NativeBitmap as System.Drawing.Bitmap;
        gfx = System.Drawing.Graphics.FromImage(target);
        // A half-pixel offset with nearest-neighbor interpolation makes each source pixel a solid
        // block in the copy, so the pattern edges are not blended.
        gfx.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
        gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
        gfx.DrawImage(source, 0, 0, target.Width, target.Height);
        gfx.Dispose();
        dxBitmap = D2DBitmapUtils.FromGdiBitmap(_ctx._tgt, target);
        // The Direct2D bitmap is disposed as soon as the brush is created from it, which relies on
        // the brush holding its own reference to the bitmap.
        try {
          _ctx.owner.Brush = new D2D.BitmapBrush(_ctx._tgt, dxBitmap);
        } finally {
          dxBitmap?.Dispose();
        }
        // The scaled GDI+ copy is only needed for the conversion, so it is disposed here. The
        // `scaled` wrapper is not kept.
        target.Dispose();
      } else {
        dxBitmap = D2DBitmapUtils.FromGdiBitmap(_ctx._tgt, source);
        try {
          _ctx.owner.Brush = new D2D.BitmapBrush(_ctx._tgt, dxBitmap);
        } finally {
          dxBitmap?.Dispose();
        }
      }
      ((D2D.BitmapBrush)_ctx.owner.Brush).ExtendModeX = D2D.ExtendMode.Wrap;
      ((D2D.BitmapBrush)_ctx.owner.Brush).ExtendModeY = D2D.ExtendMode.Wrap;
    }

    /// <summary>
    /// A Solid style gives a solid brush in the color. Clear gives a solid brush with all four
    /// channels at zero, so fills still run but leave nothing visible. Every other style is treated
    /// as a hatch pattern in the given color.
    /// </summary>
    internal static void prepareStyleBrush(ref PrepareContext _ctx) {
      if (_ctx._bst == DRAROVEL_BrushStyle.Solid) {
        _ctx.dxColor = new D2DColor(_ctx._clr);
        _ctx.owner.Brush = new D2D.SolidColorBrush(_ctx._tgt, (DX.Mathematics.Interop.RawColor4)_ctx.dxColor.Value);
      } else if (_ctx._bst == DRAROVEL_BrushStyle.Clear) {
        _ctx.owner.Brush = new D2D.SolidColorBrush(_ctx._tgt, (DX.Mathematics.Interop.RawColor4)new DX.Color4(0f, 0f, 0f, 0f));
      } else {
        _ctx.dxColor = new D2DColor(_ctx._clr);
        // The hatch bitmap belongs to the shared HatchBitmaps and is not disposed here. Only the
        // resized copy below is disposed.
        D2D.Bitmap hatch = _ctx._bhc.GetBitmap(_ctx._tgt, _ctx.dxColor, _ctx._bst);
        if (_ctx._ppi != 96) {
          // For example, an 8x8 hatch at 120 ppi gives RoundS(8*120/96) = 10, so the hatch is
          // resized to 10x10.
          D2D.Bitmap resized = D2DBitmapUtils.Resize(_ctx._tgt, hatch, LorlaRel.RTL.__Global.Point(
            LorlaRel.RTL.__Global.RoundS(hatch.Size.Width * _ctx._ppi / 96f),
            LorlaRel.RTL.__Global.RoundS(hatch.Size.Height * _ctx._ppi / 96f)
          ));
          try {
            _ctx.owner.Brush = new D2D.BitmapBrush(_ctx._tgt, resized);
          } finally {
            resized?.Dispose();
          }
        } else {
          _ctx.owner.Brush = new D2D.BitmapBrush(_ctx._tgt, hatch);
        }
        ((D2D.BitmapBrush)_ctx.owner.Brush).ExtendModeX = D2D.ExtendMode.Wrap;
        ((D2D.BitmapBrush)_ctx.owner.Brush).ExtendModeY = D2D.ExtendMode.Wrap;
      }
    }

    /// <summary>
    /// Carries Prepare's arguments to the helper methods by ref. `owner` is the D2DBrush whose
    /// Brush field is set, and dxColor is filled only on the style path.
    /// </summary>
    internal struct PrepareContext {
      public DRAROVEL_Bitmap _bmp;
      public int _ppi;
      public D2D.RenderTarget _tgt;
      public D2DBrush owner;
      public DRAROVEL_BrushStyle _bst;
      public D2DColor dxColor;
      public DRAROVEL_Color _clr;
      public HatchBitmaps _bhc;
    }
  }

  /// <summary>
  /// Holds the stroke brush, width and stroke style. Brush refers to brushHolder's brush, which
  /// this pen owns.
  /// </summary>
  internal class D2DPen : DRAROVEL_ObjectDisposable {
    private D2DBrush brushHolder;
    public D2D.Brush Brush;
    public float Width;
    public D2D.StrokeStyle StrokeStyle;

    /// <summary>
    /// Builds the stroke brush, then the cap and join settings. It then picks a dash pattern: a
    /// custom line dash comes first, then a solid style, then a preset pattern.
    /// </summary>
    internal void Prepare(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Color _color, DRAROVEL_BrushStyle _brushStyle, DRAROVEL_Bitmap _bitmap, DRAROVEL_LineCap _lineCap, DRAROVEL_LineJoin _lineJoin, float[] _lineDash, float _width, DRAROVEL_PenStyle _style, int _ppi) {
      D2D.StrokeStyleProperties props = default(D2D.StrokeStyleProperties);
      float[] dashes = null;
      brushHolder = new D2DBrush(_target, _hatches, _color, _brushStyle, _bitmap, _ppi);
      Brush = brushHolder.Brush;
      Width = _width;
      int i, pos;
      switch (_lineCap) {
        case DRAROVEL_LineCap.Flat:
          props.StartCap = D2D.CapStyle.Flat;
          props.EndCap = D2D.CapStyle.Flat;
          break;
        case DRAROVEL_LineCap.Round:
          props.StartCap = D2D.CapStyle.Round;
          props.EndCap = D2D.CapStyle.Round;
          break;
        case DRAROVEL_LineCap.Square:
          props.StartCap = D2D.CapStyle.Square;
          props.EndCap = D2D.CapStyle.Square;
          break;
        default:
          props.StartCap = D2D.CapStyle.Round;
          props.EndCap = D2D.CapStyle.Round;
          break;
      }
      // Dash ends are always flat, whatever line cap is chosen.
      props.DashCap = D2D.CapStyle.Flat;
      switch (_lineJoin) {
        case DRAROVEL_LineJoin.Bevel:
          props.LineJoin = D2D.LineJoin.Bevel;
          break;
        case DRAROVEL_LineJoin.Miter:
          props.LineJoin = D2D.LineJoin.Miter;
          break;
        case DRAROVEL_LineJoin.Round:
          props.LineJoin = D2D.LineJoin.Round;
          break;
        default:
          props.LineJoin = D2D.LineJoin.Round;
          break;
      }
      // A non-empty line dash overrides the pen style. Entries are divided by the width because
      // Direct2D measures custom dash lengths in stroke widths. For example, width 2 and dash {-4,
      // 2} give {0, 2, 1, 0}. The array has room for 2*dashCount entries, and any slot left
      // unfilled stays 0.
      int dashCount = (_lineDash != null) ? _lineDash.Length : 0;
      if (dashCount > 0) {
        pos = 0;
        Array.Resize<float>(ref dashes, 2 * dashCount);
        for (i = 0; i < _lineDash.Length; i++) {
          // A negative first entry adds a zero-length dash in front of it, so the pattern starts
          // with a gap of that length.
          if ((i == 0) && (_lineDash[i] < 0f)) {
            dashes[pos] = 0f;
            pos++;
            dashes[pos] = (float)LorlaRel.RTL.__Global.Abs((double)(_lineDash[i] / _width));
            pos++;
          } else {
            dashes[pos] = (float)LorlaRel.RTL.__Global.Abs((double)(_lineDash[i] / _width));
            pos++;
          }
        }
        props.DashStyle = D2D.DashStyle.Custom;
        // The factory obtained from the target is disposed once the stroke style has been created.
        using (D2D.Factory factory = _target.Factory) {
          StrokeStyle = new D2D.StrokeStyle(factory, props, dashes);
        }
      } else if (_style == DRAROVEL_PenStyle.Solid) {
        props.DashStyle = D2D.DashStyle.Solid;
        using (D2D.Factory factory = _target.Factory) {
          StrokeStyle = new D2D.StrokeStyle(factory, props);
        }
      } else {
        // Preset patterns are given in stroke widths. For example, Dash draws 3 widths and leaves
        // a gap of 1. Clear uses a dash of zero length.
        switch (_style) {
          case DRAROVEL_PenStyle.Dash:
            Array.Resize<float>(ref dashes, 2);
            dashes[0] = 3f;
            dashes[1] = 1f;
            break;
          case DRAROVEL_PenStyle.Dot:
            Array.Resize<float>(ref dashes, 2);
            dashes[0] = 1f;
            dashes[1] = 1f;
            break;
          case DRAROVEL_PenStyle.DashDot:
            Array.Resize<float>(ref dashes, 4);
            dashes[0] = 3f;
            dashes[1] = 1f;
            dashes[2] = 1f;
            dashes[3] = 1f;
            break;
          case DRAROVEL_PenStyle.DashDotDot:
            Array.Resize<float>(ref dashes, 6);
            dashes[0] = 3f;
            dashes[1] = 1f;
            dashes[2] = 1f;
            dashes[3] = 1f;
            dashes[4] = 1f;
            dashes[5] = 1f;
            break;
          case DRAROVEL_PenStyle.Clear:
            Array.Resize<float>(ref dashes, 2);
            dashes[0] = 0f;
            dashes[1] = 1f;
            break;
        }
        props.DashStyle = D2D.DashStyle.Custom;
        using (D2D.Factory factory = _target.Factory) {
          StrokeStyle = new D2D.StrokeStyle(factory, props, dashes);
        }
      }
    }

    /// <summary>
    /// Frees the owned brush holder and writes the result back. It clears the Brush alias because
    /// that brush belonged to the holder, then disposes the stroke style.
    /// </summary>
    protected internal override void doDestroy() {
      object obj = brushHolder;
      __Global.FreeObject(ref obj);
      brushHolder = (D2DBrush)obj;
      Brush = null;
      StrokeStyle.Dispose();
    }

    /// <summary>
    /// A pen built from DRAROVEL_Pen always gets a solid brush, round caps and joins, and 96 ppi.
    /// </summary>
    public D2DPen(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Pen _pen) {
      Prepare(_target, _hatches, _pen.Color, DRAROVEL_BrushStyle.Solid, null, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, _pen.LineDash, _pen.Width, _pen.Style, 96);
    }

    public D2DPen(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Color _color, DRAROVEL_BrushStyle _brushStyle, DRAROVEL_Bitmap _bitmap, DRAROVEL_LineCap _lineCap, DRAROVEL_LineJoin _lineJoin, float[] _lineDash, float _width, DRAROVEL_PenStyle _style, int _ppi) {
      Prepare(_target, _hatches, _color, _brushStyle, _bitmap, _lineCap, _lineJoin, _lineDash, _width, _style, _ppi);
    }
  }

  /// <summary>
  /// Holds the text brush and the DirectWrite name, size, weight and style. The brush comes from an
  /// owned D2DBrush.
  /// </summary>
  internal class D2DFont : DRAROVEL_ObjectDisposable {
    private D2DBrush brushHolder;
    public D2D.Brush Brush;
    public string Name;
    public float Size;
    public DW.FontWeight Weight;
    public DW.FontStyle Style;

    internal void Prepare(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Color _color, DRAROVEL_BrushStyle _brushStyle, DRAROVEL_Bitmap _bitmap, string _name, float _size, DRAROVEL_FontStyle _style, int _ppi) {
      brushHolder = new D2DBrush(_target, _hatches, _color, _brushStyle, _bitmap, _ppi);
      Brush = brushHolder.Brush;
      Name = _name;
      Size = _size;
      Weight = DW.FontWeight.Normal;
      Style = DW.FontStyle.Normal;
      // Bold and Italic are tested as separate flags, so a font can have both.
      if ((DRAROVEL_FontStyle.Bold & _style) != 0) {
        Weight = DW.FontWeight.Bold;
      }
      if ((DRAROVEL_FontStyle.Italic & _style) != 0) {
        Style = DW.FontStyle.Italic;
      }
    }

    /// <summary>
    /// Frees the owned brush holder and clears the Brush alias. There is no DirectWrite object to
    /// release here.
    /// </summary>
    protected internal override void doDestroy() {
      object obj = brushHolder;
      __Global.FreeObject(ref obj);
      brushHolder = (D2DBrush)obj;
      Brush = null;
    }

    public D2DFont(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Font _font) {
      Prepare(_target, _hatches, _font.Color, DRAROVEL_BrushStyle.Solid, null, _font.Name, _font.Size, _font.Style, 96);
    }

    public D2DFont(D2D.RenderTarget _target, HatchBitmaps _hatches, DRAROVEL_Color _color, DRAROVEL_BrushStyle _brushStyle, DRAROVEL_Bitmap _bitmap, string _name, float _size, DRAROVEL_FontStyle _style, int _ppi) {
      Prepare(_target, _hatches, _color, _brushStyle, _bitmap, _name, _size, _style, _ppi);
    }
  }

  /// <summary>
  /// Stores the current pen attributes and caches the D2DPen built from them until a setter marks
  /// them as changed.
  /// </summary>
  internal class D2DPenSettings : DRAROVEL_ObjectDisposable {
    private D2DPen pen;
    private DRAROVEL_Color color;
    private int width;
    private DRAROVEL_PenStyle style;
    private DRAROVEL_LineCap lineCap;
    private DRAROVEL_LineJoin lineJoin;
    private float[] lineDash;
    private DRAROVEL_Bitmap bitmap;
    private DRAROVEL_BrushStyle brushStyle;
    private System.Drawing.Point origin;
    private int ppi;
    private bool changed;

    /// <summary>
    /// Colors are compared by ARGB only. Setting an equal color keeps the cached pen.
    /// </summary>
    protected internal void SetColor(DRAROVEL_Color _value) {
      if (color.ARGB != _value.ARGB) {
        color = _value;
        changed = true;
      }
    }

    protected internal void SetWidth(int _value) {
      if (width != _value) {
        width = _value;
        changed = true;
      }
    }

    protected internal void SetStyle(DRAROVEL_PenStyle _value) {
      if (style != _value) {
        style = _value;
        changed = true;
      }
    }

    protected internal void SetLineCap(DRAROVEL_LineCap _value) {
      if (lineCap != _value) {
        lineCap = _value;
        changed = true;
      }
    }

    protected internal void SetLineJoin(DRAROVEL_LineJoin _value) {
      if (lineJoin != _value) {
        lineJoin = _value;
        changed = true;
      }
    }

    /// <summary>
    /// The arrays are compared by reference. Changing the contents of the same array does not set
    /// changed, but a new array with the same values does.
    /// </summary>
    protected internal void SetLineDash(float[] _value) {
      if (lineDash != _value) {
        lineDash = _value;
        changed = true;
      }
    }

    /// <summary>
    /// Any different reference, including going between null and non-null, sets changed, even when
    /// Equals would treat the two bitmaps as equal.
    /// </summary>
    protected internal void SetBitmap(DRAROVEL_Bitmap _value) {
      if (!ReferenceEquals(bitmap, _value) || ((bitmap != null) && !bitmap.Equals((object)_value))) {
        bitmap = _value;
        changed = true;
      }
    }

    protected internal void SetBrushStyle(DRAROVEL_BrushStyle _value) {
      if (brushStyle != _value) {
        brushStyle = _value;
        changed = true;
      }
    }

    /// <summary>
    /// Frees the cached pen before the base class cleanup runs.
    /// </summary>
    protected internal override void doDestroy() {
      object obj = pen;
      __Global.FreeObject(ref obj);
      pen = (D2DPen)obj;
      base.doDestroy();
    }

    /// <summary>
    /// The defaults are black, width 1, solid, round caps and joins, an empty dash, and 96 ppi. The
    /// pen starts as null, so the first GetPen builds one.
    /// </summary>
    public D2DPenSettings() {
      pen = null;
      color = DRAROVEL_Color.Black;
      width = 1;
      style = DRAROVEL_PenStyle.Solid;
      brushStyle = DRAROVEL_BrushStyle.Solid;
      lineCap = DRAROVEL_LineCap.Round;
      lineJoin = DRAROVEL_LineJoin.Round;
      lineDash = new float[0];
      bitmap = null;
      origin = new System.Drawing.Point(0, 0);
      ppi = 96;
      changed = false;
    }

    /// <summary>
    /// Rebuilds when there is no pen or a setting has changed. Clear style or width 0 gives a null
    /// pen, so the caller must treat null as nothing to stroke, and the next call checks again. The
    /// old pen is freed only after its replacement exists. For bitmap or hatch brushes, the origin
    /// translation is applied again on every call, and changed is cleared at the end.
    /// </summary>
    public D2DPen GetPen(T_CanvasEncapsulation _canvas, HatchBitmaps _hatches) {
      D2DPen old;
      object obj;
      if ((pen == null) || changed) {
        old = pen;
        if ((style == DRAROVEL_PenStyle.Clear) || (width == 0)) {
          pen = null;
        } else {
          // The integer width is passed as a float, and Prepare divides custom dash entries by it.
          pen = new D2DPen(_canvas.Target, _hatches, color, brushStyle, bitmap, lineCap, lineJoin, lineDash, (float)width, style, ppi);
        }
        obj = old;
        __Global.FreeObject(ref obj);
      }
      if ((pen != null) &&
          ((bitmap != null) || ((brushStyle != DRAROVEL_BrushStyle.Solid) && (brushStyle != DRAROVEL_BrushStyle.Clear)))) {
        // This moves the start of the tiled pattern to the origin. For example, origin (5,3)
        // shifts the tiles by 5 across and 3 down.
        pen.Brush.Transform = (DX.Mathematics.Interop.RawMatrix3x2)DX.Matrix3x2.Translation(new DX.Vector2((float)origin.X, (float)origin.Y));
      }
      D2DPen result = pen;
      changed = false;
      return result;
    }

    public DRAROVEL_Color Color {
      get {
        return color;
      }
      set {
        SetColor(value);
      }
    }

    public int Width {
      get {
        return width;
      }
      set {
        SetWidth(value);
      }
    }

    public DRAROVEL_PenStyle Style {
      get {
        return style;
      }
      set {
        SetStyle(value);
      }
    }

    public DRAROVEL_LineCap LineCap {
      get {
        return lineCap;
      }
      set {
        SetLineCap(value);
      }
    }

    public DRAROVEL_LineJoin LineJoin {
      get {
        return lineJoin;
      }
      set {
        SetLineJoin(value);
      }
    }

    public float[] LineDash {
      get {
        return lineDash;
      }
      set {
        SetLineDash(value);
      }
    }

    public DRAROVEL_BrushStyle BrushStyle {
      get {
        return brushStyle;
      }
      set {
        SetBrushStyle(value);
      }
    }

    public DRAROVEL_Bitmap Bitmap {
      get {
        return bitmap;
      }
      set {
        SetBitmap(value);
      }
    }

    /// <summary>
    /// The Origin setter does not set changed. The origin is read again on each GetPen call.
    /// </summary>
    public System.Drawing.Point Origin {
      get {
        return origin;
      }
      set {
        origin = value;
      }
    }

    /// <summary>
    /// The PPI setter stores the value without setting changed.
    /// </summary>
    public int PPI {
      get {
        return ppi;
      }
      set {
        ppi = value;
      }
    }
  }

  /// <summary>
  /// Stores the current fill attributes and caches the D2DBrush built from them until a setter sets
  /// changed. The defaults are white, solid and 96 ppi.
  /// </summary>
  internal class D2DBrushSettings : DRAROVEL_ObjectDisposable {
    private D2DBrush brush;
    private DRAROVEL_Color color;
    private DRAROVEL_BrushStyle style;
    private DRAROVEL_Bitmap bitmap;
    private System.Drawing.Point origin;
    private int ppi;
    private bool changed;

    protected internal void SetColor(DRAROVEL_Color _value) {
      if (color.ARGB != _value.ARGB) {
        color = _value;
        changed = true;
      }
    }

    protected internal void SetStyle(DRAROVEL_BrushStyle _value) {
      if (style != _value) {
        style = _value;
        changed = true;
      }
    }

    protected internal void SetBitmap(DRAROVEL_Bitmap _value) {
      if (!ReferenceEquals(bitmap, _value) || ((bitmap != null) && !bitmap.Equals((object)_value))) {
        bitmap = _value;
        changed = true;
      }
    }

    protected internal override void doDestroy() {
      object obj = brush;
      __Global.FreeObject(ref obj);
      brush = (D2DBrush)obj;
      base.doDestroy();
    }

    public D2DBrushSettings() {
      brush = null;
      color = DRAROVEL_Color.White;
      style = DRAROVEL_BrushStyle.Solid;
      bitmap = null;
      origin = new System.Drawing.Point(0, 0);
      ppi = 96;
      changed = false;
    }

    /// <summary>
    /// Unlike GetPen this always returns a brush, even for the Clear style, because D2DBrush makes
    /// a transparent brush for Clear. The old brush is freed after its replacement is built, and
    /// the origin is applied to bitmap and hatch brushes.
    /// </summary>
    public D2DBrush GetBrush(T_CanvasEncapsulation _canvas, HatchBitmaps _hatches) {
      D2DBrush old;
      object obj;
      if ((brush == null) || changed) {
        old = brush;
        brush = new D2DBrush(_canvas.Target, _hatches, color, style, bitmap, ppi);
        obj = old;
        __Global.FreeObject(ref obj);
      }
      if ((bitmap != null) || ((style != DRAROVEL_BrushStyle.Solid) && (style != DRAROVEL_BrushStyle.Clear))) {
        brush.Brush.Transform = (DX.Mathematics.Interop.RawMatrix3x2)DX.Matrix3x2.Translation(new DX.Vector2((float)origin.X, (float)origin.Y));
      }
      D2DBrush result = brush;
      changed = false;
      return result;
    }

    public DRAROVEL_Color Color {
      get {
        return color;
      }
      set {
        SetColor(value);
      }
    }

    public DRAROVEL_BrushStyle Style {
      get {
        return style;
      }
      set {
        SetStyle(value);
      }
    }

    public DRAROVEL_Bitmap Bitmap {
      get {
        return bitmap;
      }
      set {
        SetBitmap(value);
      }
    }

    /// <summary>
    /// Like PPI below, Origin is stored without setting changed. It is applied on the next GetBrush
    /// call.
    /// </summary>
    public System.Drawing.Point Origin {
      get {
        return origin;
      }
      set {
        origin = value;
      }
    }

    public int PPI {
      get {
        return ppi;
      }
      set {
        ppi = value;
      }
    }
  }
}

namespace LorlaRel.RENNORIX.SkiaSharp {
using global::SkiaSharp;

/// <summary>
/// Groups a bitmap, canvas, surface and ownership flag for Skia drawing. Surface starts as null,
/// ownsBitmap starts as false, and no logic uses them here.
/// </summary>
public class DRAROVEL_PaintSkia  {
  public DRAROVEL_Bitmap Bitmap;

  public SKCanvas Canvas ;

  public SKSurface Surface  = null;

  public bool ownsBitmap = false ;
}
}
