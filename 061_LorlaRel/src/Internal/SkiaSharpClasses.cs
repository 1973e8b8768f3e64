/*
 * Wraps SkiaSharp paints behind pen, brush and font objects whose settings are stored by setters
 * and turned into native paint state only when needed. Each setter stores a value and raises a
 * changed flag only when the value differs. The prepare methods rebuild the SKPaint or SKFont
 * state only while that flag is set, then clear it. The pen and brush also write skip and bitmap
 * flags onto the canvas wrapper they are given, and ask the renderer for pattern images and path
 * effects. Font shapers are cached in a shared dictionary keyed by typeface handle.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.SkiaSharp;

namespace LorlaRel.RENNORIX.Internal {

	using global::SkiaSharp;
	using T_CanvasEncapsulation = global::LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation;

	/// <summary>
	/// Holds stroke settings. Paint carries colour, width, caps, joins and dash effects, while
	/// BitmapPaint carries a repeating shader when the stroke is drawn from a bitmap or a hatch
	/// pattern.
	/// </summary>
	internal class T_SkiaPen : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
		/// <summary>
		/// Bundles the canvas wrapper, the pen and the renderer so the static UpdatePaint can reach
		/// all three through a single by-ref argument.
		/// </summary>
		internal struct PenContext {
			public LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas;

			public T_SkiaPen pen;

			public LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _rnd;
		}

		public SKPaint Paint;
		public SKPaint BitmapPaint;
		/// <summary>
		/// A copy of the pen bitmap owned by this pen. UpdatePaint disposes it before installing a
		/// new copy or a pattern.
		/// </summary>
		public SKImage BitmapImage;
		private LorlaRel.RENNORIX.DRAROVEL_Color fColor;
		private int fWidth;
		private LorlaRel.RENNORIX.DRAROVEL_PenStyle fStyle;
		private LorlaRel.RENNORIX.DRAROVEL_LineCap fLineCap;
		private LorlaRel.RENNORIX.DRAROVEL_LineJoin fLineJoin;
		private float[] fLineDash;
		private LorlaRel.RENNORIX.DRAROVEL_BrushStyle fPattern;
		private LorlaRel.RENNORIX.DRAROVEL_Bitmap fBitmap;
		private Point fBitmapOrigin;
		/// <summary>
		/// Set by any setter that changes a value and cleared at the end of prepareStrokeExtra. The
		/// bitmap origin is not tracked by this flag.
		/// </summary>
		private bool fChanged;
		protected internal void fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color _value) {
			if (fColor != _value) {
				fColor = _value;
				fChanged = true;
			}
		}

		protected internal void fset_Width(int _value) {
			if (fWidth != _value) {
				fWidth = _value;
				fChanged = true;
			}
		}

		protected internal void fset_Style(LorlaRel.RENNORIX.DRAROVEL_PenStyle _value) {
			if (fStyle != _value) {
				fStyle = _value;
				fChanged = true;
			}
		}

		protected internal void fset_LineCap(LorlaRel.RENNORIX.DRAROVEL_LineCap _value) {
			if (fLineCap != _value) {
				fLineCap = _value;
				fChanged = true;
			}
		}

		protected internal void fset_LineJoin(LorlaRel.RENNORIX.DRAROVEL_LineJoin _value) {
			if (fLineJoin != _value) {
				fLineJoin = _value;
				fChanged = true;
			}
		}

		/// <summary>
		/// The arrays are compared by reference, so editing the current dash array in place does
		/// not mark the pen changed; a new array must be passed.
		/// </summary>
		protected internal void fset_LineDash(float[] _value) {
			if (fLineDash != _value) {
				fLineDash = _value;
				fChanged = true;
			}
		}

		protected internal void fset_Pattern(LorlaRel.RENNORIX.DRAROVEL_BrushStyle _value) {
			if (fPattern != _value) {
				fPattern = _value;
				fChanged = true;
			}
		}

		protected internal void fset_Bitmap(LorlaRel.RENNORIX.DRAROVEL_Bitmap _value) {
			// A different reference always counts as a change, even when the two bitmaps would
			// compare equal. Passing the same reference counts only if that bitmap is non-null and
			// Equals on itself returns false.
			if (((object)fBitmap == (object)_value) ? (fBitmap != null && !fBitmap.Equals(_value)) : true) {
				fBitmap = _value;
				fChanged = true;
			}
		}

		/// <summary>
		/// Each paint is handed to FreeObject through a by-ref slot, and the field is written back
		/// from that slot so it holds whatever FreeObject leaves there.
		/// </summary>
		protected internal override void doDestroy() {
			object obj = BitmapPaint;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			BitmapPaint = (SKPaint)obj;
			obj = Paint;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			Paint = (SKPaint)obj;
			base.doDestroy();
		}

		/// <summary>
		/// The starting SKPaint already matches the default fields (black, width 1, round cap and
		/// join, solid), so fChanged starts false and the first prepareStrokeExtra does not
		/// rebuild.
		/// </summary>
		public T_SkiaPen() {
			Paint = new SKPaint();
			Paint.IsAntialias = true;
			Paint.Style = SKPaintStyle.Stroke;
			Paint.Color = new SKColor(0, 0, 0);
			Paint.StrokeWidth = 1f;
			Paint.StrokeCap = SKStrokeCap.Round;
			Paint.StrokeJoin = SKStrokeJoin.Round;
			BitmapPaint = new SKPaint();
			BitmapPaint.Style = SKPaintStyle.Fill;
			fColor = DRAROVEL_Color.Black;
			fWidth = 1;
			fStyle = DRAROVEL_PenStyle.Solid;
			fLineCap = DRAROVEL_LineCap.Round;
			fLineJoin = DRAROVEL_LineJoin.Round;
			fPattern = DRAROVEL_BrushStyle.Solid;
			fLineDash = new float[0];
			fBitmap = null;
			fBitmapOrigin = new System.Drawing.Point(0, 0);
			fChanged = false;
		}

		public void prepareStrokeExtra(DRAROVEL_RendererSkiaSharp _renderer, T_CanvasEncapsulation _canvas, LorlaRel.RENNORIX.DRAROVEL_Shape _shape) {
			T_SkiaPen self = this;
			PenContext ctx;
			PenContext empty = default(PenContext);
			ctx = empty;
			ctx._canvas = _canvas;
			ctx.pen = this;
			ctx._rnd = _renderer;
			// The paints are rebuilt only after a setter has changed a value, so repeated prepareStrokeExtra
			// calls with an unchanged pen cost little.
			if (fChanged) {
				UpdatePaint(ref ctx);
			}

			// The offset filter is rebuilt on every call, even when nothing changed, so moving the
			// bitmap origin takes effect without marking the pen changed; setOrigin never
			// sets fChanged.
			if (ctx._canvas.isBitmapStroke) {
				BitmapPaint.ImageFilter = SKImageFilter.CreateOffset(self.get_BitmapOrigin().X, (float)self.get_BitmapOrigin().Y, null, null);
			}

			// Clearing here means later calls skip UpdatePaint until a setter reports a new value.
			fChanged = false;
		}

		public DRAROVEL_Color Color {
			get {
				return fColor;
			}
			set {
				T_SkiaPen self = this;
				self.fset_Color(value);
			}
		}

		public int Width {
			get {
				return fWidth;
			}
			set {
				T_SkiaPen self = this;
				self.fset_Width(value);
			}
		}

		public DRAROVEL_PenStyle Style {
			get {
				return fStyle;
			}
			set {
				T_SkiaPen self = this;
				self.fset_Style(value);
			}
		}

		[SpecialName]
		public DRAROVEL_LineCap get_LineCap() { return fLineCap; }

		[SpecialName]
		public void setLineCap(DRAROVEL_LineCap _value) {
			T_SkiaPen self = this;
			self.fset_LineCap(_value);
		}

		[SpecialName]
		public DRAROVEL_LineJoin get_LineJoin() { return fLineJoin; }

		[SpecialName]
		public void setLineJoin(DRAROVEL_LineJoin _value) {
			T_SkiaPen self = this;
			self.fset_LineJoin(_value);
		}

		[SpecialName]
		public float[] get_LineDash() { return fLineDash; }

		[SpecialName]
		public void setLineDash(float[] _value) {
			T_SkiaPen self = this;
			self.fset_LineDash(_value);
		}

		[SpecialName]
		public DRAROVEL_BrushStyle get_Pattern() { return fPattern; }

		[SpecialName]
		public void setPattern(DRAROVEL_BrushStyle _value) {
			T_SkiaPen self = this;
			self.fset_Pattern(_value);
		}

		public DRAROVEL_Bitmap Bitmap {
			get {
				return fBitmap;
			}
			set {
				T_SkiaPen self = this;
				self.fset_Bitmap(value);
			}
		}

		[SpecialName]
		public System.Drawing.Point get_BitmapOrigin() { return fBitmapOrigin; }

		/// <summary>
		/// Changing the origin leaves fChanged untouched; prepareStrokeExtra reads the origin
		/// afresh on each call instead.
		/// </summary>
		[SpecialName]
		public void setOrigin(System.Drawing.Point _value) { fBitmapOrigin = _value; }

		/// <summary>
		/// Rebuilds both paints from the stored fields and records on the canvas whether the stroke
		/// should be skipped or drawn through BitmapPaint. The bitmap has priority over the
		/// pattern, and the pen style decides between no stroke, a dash array and a style-based
		/// path effect.
		/// </summary>
		internal static void UpdatePaint(ref PenContext _ctx) {
			SKCanvas canvas = _ctx._canvas.Canvas;
			// Both canvas flags are reset first so that values from an earlier pen state cannot
			// leak into this one.
			_ctx._canvas.skipStroke = false;
			_ctx._canvas.isBitmapStroke = false;
			_ctx.pen.BitmapPaint.Shader = null;
			_ctx.pen.BitmapPaint.ImageFilter = null;
			if (_ctx.pen.BitmapImage != null) {
				_ctx.pen.BitmapImage.Dispose();
				_ctx.pen.BitmapImage = null;
			}
			_ctx.pen.Paint.Color = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor(_ctx.pen.fColor);
			// A non-empty bitmap wins over any pattern. It is copied into BitmapImage and tiled in
			// both directions, and the stroke paint turns white while the colours come from the
			// shader.
			if (!DRAROVEL_Bitmap.IsNilOrEmpty(_ctx.pen.fBitmap)) {
				_ctx.pen.BitmapImage = LorlaRel.RENNORIX.SkiaSharp.__Global.CopySKImage((_ctx.pen.fBitmap.GetData(LorlaRel.RENNORIX.SkiaSharp.__Global.BitmapFactorySkia(), null) as SKImage));
				_ctx.pen.BitmapPaint.Shader = _ctx.pen.BitmapImage.ToShader(SKShaderTileMode.Repeat, SKShaderTileMode.Repeat);
				_ctx.pen.Paint.Color = SKColors.White;
				_ctx._canvas.isBitmapStroke = true;
			}
			else if ((((_ctx.pen.fPattern != DRAROVEL_BrushStyle.Solid) && (_ctx.pen.fPattern != DRAROVEL_BrushStyle.Clear)))) {
				SKImage patternImage = _ctx._rnd.getBrushPattern(_ctx.pen.fPattern, _ctx.pen.fColor);
				_ctx.pen.BitmapPaint.Shader = patternImage.ToShader(SKShaderTileMode.Repeat, SKShaderTileMode.Repeat);
				_ctx.pen.Paint.Color = SKColors.White;
				_ctx._canvas.isBitmapStroke = true;
			}

			// A Clear pen drops its path effect and tells the canvas to skip the stroke. The
			// width, cap and join below are still written.
			if (_ctx.pen.fStyle == DRAROVEL_PenStyle.Clear) {
				_ctx.pen.Paint.PathEffect = null;
				_ctx._canvas.skipStroke = true;
			}
			else {
				// A null dash array and an empty one are both treated as no dashes. For example,
				// dashes of {4, 2} with width 3 go to getDashPathEffect, while an empty array with
				// a dashed style goes to getPenPathEffect.
				float[] dash = _ctx.pen.fLineDash;
				int dashCount;
				if (dash != null) {
					dashCount = dash.Length;
				} else {
					dashCount = 0;
				}

				if (dashCount > 0) {
					_ctx.pen.Paint.PathEffect = _ctx._rnd.getDashPathEffect(_ctx.pen.fLineDash, _ctx.pen.fWidth);
				}
				else {
					_ctx.pen.Paint.PathEffect = _ctx._rnd.getPenPathEffect(_ctx.pen.fStyle, _ctx.pen.fWidth);
				}
			}

			_ctx.pen.Paint.StrokeWidth = _ctx.pen.fWidth;
			// Only a Solid pen honours its line cap, and unknown caps fall back to Round. Every
			// other style, including Clear, uses Butt; for instance, a dashed pen with LineCap
			// Round is drawn with butt ends.
			if (_ctx.pen.fStyle == DRAROVEL_PenStyle.Solid) {
				switch (_ctx.pen.fLineCap) {
					case DRAROVEL_LineCap.Flat:
						_ctx.pen.Paint.StrokeCap = SKStrokeCap.Butt;
						break;

					case DRAROVEL_LineCap.Square:
						_ctx.pen.Paint.StrokeCap = SKStrokeCap.Square;
						break;

					case DRAROVEL_LineCap.Round:
						_ctx.pen.Paint.StrokeCap = SKStrokeCap.Round;
						break;

					default:
						_ctx.pen.Paint.StrokeCap = SKStrokeCap.Round;
						break;
				}
			}
			else {
				_ctx.pen.Paint.StrokeCap = SKStrokeCap.Butt;
			}

			// The join applies to every style; any value outside Bevel, Miter and Round falls back
			// to Round.
			switch (_ctx.pen.fLineJoin) {
				case DRAROVEL_LineJoin.Bevel:
					_ctx.pen.Paint.StrokeJoin = SKStrokeJoin.Bevel;
					break;

				case DRAROVEL_LineJoin.Miter:
					_ctx.pen.Paint.StrokeJoin = SKStrokeJoin.Miter;
					break;

				case DRAROVEL_LineJoin.Round:
					_ctx.pen.Paint.StrokeJoin = SKStrokeJoin.Round;
					break;

				default:
					_ctx.pen.Paint.StrokeJoin = SKStrokeJoin.Round;
					break;
			}
		}
	}

	/// <summary>
	/// Holds fill settings. A single Paint carries either a plain colour or a repeating shader for
	/// bitmap and hatch fills.
	/// </summary>
	internal class T_SkiaBrush : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
		/// <summary>
		/// Carries the canvas wrapper, the brush and the renderer into the static UpdatePaint by
		/// ref, in the same way as the pen context.
		/// </summary>
		internal struct BrushContext {
			public LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas;

			public T_SkiaBrush brush;

			public LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _rnd;
		}

		public SKPaint Paint;
		public SKImage BitmapImage;
		private LorlaRel.RENNORIX.DRAROVEL_Color fColor;
		private LorlaRel.RENNORIX.DRAROVEL_BrushStyle fStyle;
		private LorlaRel.RENNORIX.DRAROVEL_Bitmap fBitmap;
		private Point fBitmapOrigin;
		private bool fChanged;
		protected internal void fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color _value) {
			if (fColor != _value) {
				fColor = _value;
				fChanged = true;
			}
		}

		protected internal void fset_Style(LorlaRel.RENNORIX.DRAROVEL_BrushStyle _value) {
			if (fStyle != _value) {
				fStyle = _value;
				fChanged = true;
			}
		}

		/// <summary>
		/// Uses the same rule as the pen: a different reference always marks the brush changed.
		/// </summary>
		protected internal void fset_Bitmap(LorlaRel.RENNORIX.DRAROVEL_Bitmap _value) {
			if (((object)fBitmap == (object)_value) ? (fBitmap != null && !fBitmap.Equals(_value)) : true) {
				fBitmap = _value;
				fChanged = true;
			}
		}

		/// <summary>
		/// Unlike the pen, the brush also releases its BitmapImage copy here.
		/// </summary>
		protected internal override void doDestroy() {
			object obj = Paint;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			Paint = (SKPaint)obj;
			obj = BitmapImage;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			BitmapImage = (SKImage)obj;
			base.doDestroy();
		}

		/// <summary>
		/// The fields match the white solid paint created here, so no rebuild is pending at the
		/// start.
		/// </summary>
		public T_SkiaBrush() {
			Paint = new SKPaint();
			Paint.IsAntialias = true;
			Paint.Style = SKPaintStyle.Fill;
			Paint.Color = new SKColor(255, 255, 255);
			fColor = DRAROVEL_Color.White;
			fStyle = DRAROVEL_BrushStyle.Solid;
			fBitmap = null;
			fBitmapOrigin = new System.Drawing.Point(0, 0);
			fChanged = false;
		}

		public void prepareFillExtra(DRAROVEL_RendererSkiaSharp _renderer, T_CanvasEncapsulation _canvas, LorlaRel.RENNORIX.DRAROVEL_Shape _shape) {
			T_SkiaBrush self = this;
			BrushContext ctx;
			BrushContext empty = default(BrushContext);
			ctx = empty;
			ctx._canvas = _canvas;
			ctx.brush = this;
			ctx._rnd = _renderer;
			// The paint is rebuilt only when a setter changed something or after prepareImageFill
			// set the flag.
			if (fChanged) {
				UpdatePaint(ref ctx);
			}

			// As with the pen, the origin offset is reapplied on every call because
			// setOrigin does not mark the brush changed.
			if (ctx._canvas.isBitmapFill) {
				Paint.ImageFilter = SKImageFilter.CreateOffset(self.get_BitmapOrigin().X, (float)self.get_BitmapOrigin().Y, null, null);
			}

			fChanged = false;
		}

		/// <summary>
		/// Fills with a caller-supplied image instead of the brush settings. fChanged is set so the
		/// next prepareFillExtra rebuilds the paint and drops this shader.
		/// </summary>
		public void prepareImageFill(T_CanvasEncapsulation _canvas, SKImage _image, System.Drawing.Point _origin) {
			_canvas.skipFill = false;
			Paint.Shader = _image.ToShader(SKShaderTileMode.Repeat, SKShaderTileMode.Repeat);
			// The origin comes from the argument rather than the stored brush origin.
			Paint.ImageFilter = SKImageFilter.CreateOffset(_origin.X, _origin.Y, null, null);
			Paint.Color = SKColors.White;
			_canvas.isBitmapFill = true;
			fChanged = true;
		}

		public DRAROVEL_Color Color {
			get {
				return fColor;
			}
			set {
				T_SkiaBrush self = this;
				self.fset_Color(value);
			}
		}

		public DRAROVEL_BrushStyle Style {
			get {
				return fStyle;
			}
			set {
				T_SkiaBrush self = this;
				self.fset_Style(value);
			}
		}

		public DRAROVEL_Bitmap Bitmap {
			get {
				return fBitmap;
			}
			set {
				T_SkiaBrush self = this;
				self.fset_Bitmap(value);
			}
		}

		[SpecialName]
		public System.Drawing.Point get_BitmapOrigin() { return fBitmapOrigin; }

		[SpecialName]
		public void setOrigin(System.Drawing.Point _value) { fBitmapOrigin = _value; }

		/// <summary>
		/// Resets the shader, image filter, path effect and canvas flags, then applies the brush
		/// colour. The first matching case wins: a bitmap, then Clear, then any non-Solid hatch
		/// pattern.
		/// </summary>
		internal static void UpdatePaint(ref BrushContext _ctx) {
			SKCanvas canvas = _ctx._canvas.Canvas;
			_ctx._canvas.skipFill = false;
			_ctx._canvas.isBitmapFill = false;
			_ctx.brush.Paint.PathEffect = null;
			_ctx.brush.Paint.Shader = null;
			_ctx.brush.Paint.ImageFilter = null;
			_ctx.brush.Paint.Color = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor(_ctx.brush.fColor);
			// The old BitmapImage is disposed only on this path. When the bitmap is removed, the
			// earlier copy stays in the field until the brush is destroyed or a new bitmap
			// replaces it.
			if (!DRAROVEL_Bitmap.IsNilOrEmpty(_ctx.brush.fBitmap)) {
				if (_ctx.brush.BitmapImage != null) {
					_ctx.brush.BitmapImage.Dispose();
					_ctx.brush.BitmapImage = null;
				}

				_ctx.brush.BitmapImage = LorlaRel.RENNORIX.SkiaSharp.__Global.CopySKImage((_ctx.brush.fBitmap.GetData(LorlaRel.RENNORIX.SkiaSharp.__Global.BitmapFactorySkia(), null) as SKImage));
				_ctx.brush.Paint.Shader = _ctx.brush.BitmapImage.ToShader(SKShaderTileMode.Repeat, SKShaderTileMode.Repeat);
				_ctx.brush.Paint.Color = SKColors.White;
				_ctx._canvas.isBitmapFill = true;
			}
			else if (_ctx.brush.fStyle == DRAROVEL_BrushStyle.Clear) {
				_ctx._canvas.skipFill = true;
			}
			else if (_ctx.brush.fStyle != DRAROVEL_BrushStyle.Solid) {
				SKImage patternImage = _ctx._rnd.getBrushPattern(_ctx.brush.fStyle, _ctx.brush.fColor);
				_ctx.brush.Paint.Shader = patternImage.ToShader(SKShaderTileMode.Repeat, SKShaderTileMode.Repeat);
				_ctx.brush.Paint.Color = SKColors.White;
				_ctx._canvas.isBitmapFill = true;
			}

		}
	}

	/// <summary>
	/// Holds text settings and builds an SKFont and a text SKPaint from them. It also supplies
	/// per-character fallback typefaces and HarfBuzz shapers.
	/// </summary>
	internal class T_SkiaFont : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

		public SKFont NativeFont;
		public SKPaint Paint;
		private string fName;
		private int fSize;
		private LorlaRel.RENNORIX.DRAROVEL_FontStyle fStyle;
		private LorlaRel.RENNORIX.DRAROVEL_Color fColor;
		/// <summary>
		/// Raised by the name, size, style and colour setters and cleared after either rebuild
		/// method runs.
		/// </summary>
		private bool fChanged;
		protected internal void fset_Name(string _value) {
			if (fName != _value) {
				fName = _value;
				fChanged = true;
			}
		}

		protected internal void fset_Size(int _value) {
			if (fSize != _value) {
				fSize = _value;
				fChanged = true;
			}
		}

		protected internal void fset_Style(LorlaRel.RENNORIX.DRAROVEL_FontStyle _value) {
			if (fStyle != _value) {
				fStyle = _value;
				fChanged = true;
			}
		}

		protected internal void fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color _value) {
			if (fColor != _value) {
				fColor = _value;
				fChanged = true;
			}
		}

		protected internal override void doDestroy() {
			object obj = NativeFont;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			NativeFont = (SKFont)obj;
			base.doDestroy();
		}

		public T_SkiaFont() {
			// The font starts at size 13 while fSize says 9; the two agree only after updateFontSmooth runs
			// following a change.
			NativeFont = new SKFont();
			NativeFont.Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Normal);
			NativeFont.Size = 13f;
			Paint = new SKPaint(NativeFont);
			Paint.IsAntialias = true;
			Paint.Style = SKPaintStyle.Fill;
			Paint.Color = new SKColor(255, 255, 255);
			fName = "Arial";
			fSize = 9;
			DRAROVEL_FontStyle style;
			style = default(DRAROVEL_FontStyle);
			fStyle = style;
			fChanged = false;
		}

		/// <summary>
		/// Creates the shared dictionary on first use. A shaper is then built once for each
		/// typeface handle and reused by every font object whose paint has the same typeface.
		/// </summary>
		public global::SkiaSharp.HarfBuzz.SKShaper GetShaper() {
			if (LorlaRel.RENNORIX.SkiaSharp.__Global.oDictionary == null) {
				LorlaRel.RENNORIX.SkiaSharp.__Global.oDictionary = new LorlaRel.RTL.TDictionary<System.IntPtr, global::SkiaSharp.HarfBuzz.SKShaper>();
			}

			global::SkiaSharp.HarfBuzz.SKShaper shaper;
			if (!LorlaRel.RENNORIX.SkiaSharp.__Global.oDictionary.TryGetValue(Paint.Typeface.Handle, out shaper)) {
				shaper = new global::SkiaSharp.HarfBuzz.SKShaper(Paint.Typeface);
				LorlaRel.RENNORIX.SkiaSharp.__Global.oDictionary.Add(Paint.Typeface.Handle, shaper);
			}

			return shaper;
		}

		/// <summary>
		/// Does nothing unless a setting changed. It then resolves the typeface from the name and
		/// the bold and italic flags, applies the size, and replaces the paint with a new one built
		/// from the font.
		/// </summary>
		public void updateFontSmooth(DRAROVEL_RendererSkiaSharp _renderer, T_CanvasEncapsulation _canvas) {
			T_SkiaFont self = this;
			if (!fChanged) {
				return;
			}

			// A Normal face is loaded first and replaced only when bold or italic is set. For
			// example, Bold plus Italic loads BoldItalic, and Bold alone loads Bold.
			NativeFont.Typeface = SKTypeface.FromFamilyName(self.get_Name(), SKFontStyle.Normal);
			if (((DRAROVEL_FontStyle.Bold & self.Style) != 0) && ((DRAROVEL_FontStyle.Italic & self.Style) != 0)) {
				NativeFont.Typeface = SKTypeface.FromFamilyName(self.get_Name(), SKFontStyle.BoldItalic);
			}
			else if (((DRAROVEL_FontStyle.Bold & self.Style) != 0)) {
				NativeFont.Typeface = SKTypeface.FromFamilyName(self.get_Name(), SKFontStyle.Bold);
			}
			else if (((DRAROVEL_FontStyle.Italic & self.Style) != 0)) {
				NativeFont.Typeface = SKTypeface.FromFamilyName(self.get_Name(), SKFontStyle.Italic);
			}

			// The integer Size becomes both the font size and the text size of the new paint.
			NativeFont.Size = self.Size;
			// The old paint is released before the new one is created from NativeFont, so no code
			// should keep a reference to Paint across this call.
			object obj = Paint;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			Paint = (SKPaint)obj;
			Paint = new SKPaint(NativeFont);
			Paint.IsAntialias = true;
			Paint.Style = SKPaintStyle.Fill;
			Paint.Color = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor(fColor);
			Paint.TextSize = self.Size;
			Paint.TextEncoding = SKTextEncoding.Utf16;
			fChanged = false;
		}

		/// <summary>
		/// Picks a typeface from the default font manager that can render the given character in
		/// the current family and style. The paint is rebuilt when that typeface differs or when
		/// settings changed.
		/// </summary>
		public void prepareCharInFont(DRAROVEL_RendererSkiaSharp _renderer, T_CanvasEncapsulation _canvas, char _char) {
			T_SkiaFont self = this;
			SKTypeface typeface;
			SKFontStyle fontStyle = SKFontStyle.Normal;
			if (((DRAROVEL_FontStyle.Bold & self.Style) != 0) && ((DRAROVEL_FontStyle.Italic & self.Style) != 0)) {
				fontStyle = SKFontStyle.BoldItalic;
			}
			else if (((DRAROVEL_FontStyle.Bold & self.Style) != 0)) {
				fontStyle = SKFontStyle.Bold;
			}
			else if (((DRAROVEL_FontStyle.Italic & self.Style) != 0)) {
				fontStyle = SKFontStyle.Italic;
			}

			// The character is passed as its UTF-16 code unit.
			typeface = SKFontManager.Default.MatchCharacter(self.get_Name(), fontStyle, null, (int)_char);
			// The comparison is by reference, so a distinct typeface object for the same face
			// still counts as different and triggers a rebuild. An identical object with no
			// pending change returns early.
			if ((object)typeface != (object)NativeFont.Typeface) {
				NativeFont.Typeface = typeface;
			}
			else if (!fChanged) {
				return;
			}

			NativeFont.Size = self.Size;
			object obj = Paint;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			Paint = (SKPaint)obj;
			Paint = new SKPaint(NativeFont);
			Paint.IsAntialias = true;
			Paint.Style = SKPaintStyle.Fill;
			Paint.Color = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor(fColor);
			Paint.TextSize = self.Size;
			Paint.TextEncoding = SKTextEncoding.Utf16;
			fChanged = false;
		}

		[SpecialName]
		public string get_Name() { return fName; }

		[SpecialName]
		public void setName(string _value) {
			T_SkiaFont self = this;
			self.fset_Name(_value);
		}

		public int Size {
			get {
				return fSize;
			}
			set {
				T_SkiaFont self = this;
				self.fset_Size(value);
			}
		}

		public DRAROVEL_FontStyle Style {
			get {
				return fStyle;
			}
			set {
				T_SkiaFont self = this;
				self.fset_Style(value);
			}
		}

		public DRAROVEL_Color Color {
			get {
				return fColor;
			}
			set {
				T_SkiaFont self = this;
				self.fset_Color(value);
			}
		}
	}
}
