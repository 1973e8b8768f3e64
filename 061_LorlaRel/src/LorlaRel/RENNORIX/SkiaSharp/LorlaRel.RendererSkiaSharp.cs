/*
 * Renders map shapes, labels, charts, bitmaps and editor overlays with SkiaSharp behind the
 * DRAROVEL_RendererAbstract interface. Drawing primitives go to CanvasBitmap, one of several
 * T_CanvasEncapsulation targets (base map, selection, labels, charts, transparent, editor).
 * Callers switch CanvasBitmap and restore it in finally blocks, and the pen, brush and font
 * properties follow it. RenderShape dispatches by shape type to static helpers that turn map
 * coordinates into screen pixels with (x + FExtentX) * FZoom and (-y + FExtentY) * FZoom, thin the
 * vertices, fill and stroke the resulting SKPath, and redraw selected shapes onto the selection
 * canvas. CreateContext or RestoreContext must build CanvasDefault before anything is drawn. The
 * selection, label and chart canvases are made lazily on first use and AfterDraw flushes and drops
 * them, while ReleaseContext frees the default one; per-call state travels to the static helpers
 * in small structs passed by ref.
 */
namespace LorlaRel.RENNORIX.SkiaSharp
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using LorlaRel.RENNORIX;
	using LorlaRel.RENNORIX.SkiaSharp;

	using _DRAROVEL_RendererSkiaSharp=LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp;

	/// <summary>
	///   SkiaSharp Renderer class.
	/// </summary>
	public partial class DRAROVEL_RendererSkiaSharp : DRAROVEL_RendererAbstract
	{

		#region Private
		/// <summary>
		/// SkiaSharp extensions for pen pattern creation.
		/// </summary>
		internal object   oPenExtensions      ;

		/// <summary>
		/// SkiaSharp extensions for brush pattern creation.
		/// </summary>
		internal object   oBrushExtensions    ;

		/// <summary>
		/// The target for the base map or a native Skia canvas. RestoreContext or
		/// CreatePrinterContext builds it, ReleaseContext frees it, and Flush replaces it with a
		/// fresh wrapper. prepareSelection, prepareLabel and prepareChart fall back to it when the
		/// context has no separate layer, so several fields can reference this same object.
		/// </summary>
		internal T_CanvasEncapsulation CanvasDefault      ;
		/// <summary>
		/// Made on first use by prepareSelection within a pass. AfterDraw flushes and frees it when
		/// Context.Selection is set and otherwise only drops the reference. Dropping covers the
		/// case where it aliases CanvasDefault because no selection layer exists.
		/// </summary>
		internal T_CanvasEncapsulation CanvasSelection    ;
		/// <summary>
		/// Made on first use by prepareChart. AfterDraw frees it when it wraps Context.Charts and
		/// only drops it when it aliases CanvasDefault.
		/// </summary>
		internal T_CanvasEncapsulation CanvasCharts       ;
		/// <summary>
		/// Made on first use by prepareLabel; RenderLabel switches CanvasBitmap to it, and
		/// AfterDraw frees or drops it as it does the chart canvas.
		/// </summary>
		internal T_CanvasEncapsulation CanvasLabels       ;
		/// <summary>
		/// Exists only between createEditorCanvas and releaseEditorCanvas inside drawEditor, and
		/// RestoreContext sets it to null. While isEditing is true, RenderShape draws onto it and
		/// the measurement helpers make it current for a moment.
		/// </summary>
		internal T_CanvasEncapsulation CanvasEditor       ;
		/// <summary>
		/// Off-screen target between LockTransparent and UnlockTransparent. While it is set,
		/// RenderShape, RenderBitmap and RenderBitmapCache draw into it instead of CanvasDefault.
		/// UnlockTransparent blends it back using its stored transparency.
		/// </summary>
		internal T_CanvasEncapsulation CanvasTransparent  ;
		/// <summary>
		/// Colour for selection fills and strokes. Each prepareSelection call recomputes it from
		/// the layer colour, with the alpha scaled by a transparency percentage.
		/// </summary>
		internal DRAROVEL_Color            SelectionGisColor  ;
		/// <summary>
		/// The current drawing target, used by the Canvas* drawing methods, CanvasNative and the
		/// CanvasPen, CanvasBrush and CanvasFont properties. Code that switches it saves the old
		/// value and restores it in a finally block, so a nested call leaves it as found.
		/// </summary>
		internal T_CanvasEncapsulation CanvasBitmap       ;
		/// <summary>
		/// The matrix that CanvasSetTransformation saves and CanvasClearTransformation puts back.
		/// Only one level is kept, so a second CanvasSetTransformation before the clear overwrites
		/// the first saved matrix. Rotated labels and edge-length texts both use it, and each pairs
		/// set with clear.
		/// </summary>
		internal global::SkiaSharp.SKMatrix lastTransformation ;
		/// <summary>
		/// True only while drawEditor runs its drawing. RenderShape then picks CanvasEditor, and
		/// renderShapeLine and renderShapeArea draw a focus outline through renderFocus instead of
		/// the styled shape.
		/// </summary>
		internal bool                  isEditing          ;
		/// <summary>
		/// Vertex thinning threshold in pixels (Manhattan distance) for shape paths. RestoreContext
		/// sets it to 1, so an interior vertex is kept only when it lies more than one pixel from
		/// the previous kept one.
		/// </summary>
		internal int                   pathTolerance      ;
		/// <summary>
		/// Lower bound for the thinning tolerance of a selected line's highlight path;
		/// RestoreContext sets it to 2.
		/// </summary>
		internal int                   selectionTolerance ;
		/// <summary>
		/// The shape that anchors pattern and bitmap fills. getShapeOrigin reads the top-left of
		/// its projected extent, and alignPatternBitmap offsets tiles against it. It holds a shape
		/// only for the length of one render or label call and is reset to null in finally; null
		/// gives origin 0,0.
		/// </summary>
		internal object                LayerShapePosition ;
		/// <summary>
		/// When false and PPI is not 96, alignPatternBitmap resamples pattern bitmaps in proportion
		/// to PPI.
		/// </summary>
		internal bool                  skipPatternScaling ;
		/// <summary>
		/// Set only during RenderShapeFlashed. It makes the selection helpers pass paintExtra
		/// instead of true as prepareSelection's select flag; at its normal false value that gives
		/// the selection full, unscaled alpha.
		/// </summary>
		internal bool                  appearance         ;
		/// <summary>
		/// True only while PaintExtra's renderer event runs. It is passed to prepareSelection as
		/// the on-demand flag, so selection is painted into the current paint canvas with scaled
		/// alpha instead of into a separate selection bitmap.
		/// </summary>
		internal bool                  paintExtra         ;
		/// <summary>
		/// RestoreContext sets it to whether Context.SourceDrawContext exists. It is passed to
		/// every Flush call on the default, layer and transparent canvases.
		/// </summary>
		internal bool                  BitmapInPlace      ;

		/// <summary>
		/// Sentinel size. A marker whose Size equals it is drawn at the layer's SelectionWidth. A
		/// line or area whose Width or OutlineWidth equals it does not add those widths to the
		/// selection stroke.
		/// </summary>
		private const int RENDER_SIZE = -268435455 ;
		#endregion

#region MetaClass
			/// <summary>
			/// Meta class.
			/// </summary>
			public new class MetaClass : DRAROVEL_RendererAbstract.MetaClass
			{
				/// <summary>
				/// Static instance.
				/// </summary>
				public static readonly _DRAROVEL_RendererSkiaSharp.MetaClass Instance ; // NOSONAR - avoid unused and obvious warning
				#pragma warning disable 1591
				/// <summary>
				/// Each meta instance calls T_SkiaLibrary.Preload after the base constructor; the
				/// static constructor below has already called it once before Instance is created.
				/// </summary>
				protected internal MetaClass() : base()
				{
					Internal.T_SkiaLibrary.Preload();
				}
				/// <summary>
				/// Runs once, before the class is first used, so Preload precedes the creation of
				/// the shared Instance that GetMetaClass returns.
				/// </summary>
				static MetaClass()
				{
					Internal.T_SkiaLibrary.Preload();
					Instance = new _DRAROVEL_RendererSkiaSharp.MetaClass();
				}

				/// <summary>
				/// Reports the concrete renderer type that this meta class creates.
				/// </summary>
				public override Type ActualType()
				{
					return typeof( _DRAROVEL_RendererSkiaSharp ); // NOSONAR - avoid unused and obvious warning
				}

				/// <summary>
				/// Creates a renderer through the public constructor. That constructor preloads the
				/// native library, checks that SKImageInfo can be built and calls
				/// SelfRegisterRenderers.
				/// </summary>
				public override Object @new()
				{
					return new _DRAROVEL_RendererSkiaSharp();
				}
				#pragma warning restore 1591
			}

	#endregion MetaClass

		#region Private

		/// <summary>
		/// Chooses CanvasSelection and SelectionGisColor for a selected shape. The colour's alpha
		/// is scaled by a percentage: 50% selection transparency turns alpha 255 into 255 * 50 /
		/// 100 = 127. The first call in a pass picks the canvas, either a wrapper over
		/// Context.Selection or CanvasDefault itself; later calls only recompute the colour. With a
		/// viewer present, _shape and its Layer must not be null.
		/// </summary>
		internal void prepareSelection(
			bool _select,
			bool _useSelectionOnDemand,
			DRAROVEL_Shape _shape
		) { // NOSONAR
			int transparencyOffset ;

			if( Viewer != null ) {
				// Reset on every call, from the layer or to red below, so the alpha scaling starts
				// from the base colour each time and does not compound across shapes.
				SelectionGisColor = _shape.Layer.SelectionGisColor;

				if( _select ) {
					transparencyOffset = Viewer.SelectionTransparency;
				} else {
					transparencyOffset = 100;
				}
			} else {
				// Without a viewer the colour is fixed red at 60%, giving alpha 255 * 60 / 100 =
				// 153.
				SelectionGisColor = DRAROVEL_Color.Red;
				transparencyOffset = 60;
			}

			// The canvas is already chosen in this pass, so only the colour needs updating. It is
			// faded only when selection goes to the shared canvas (on demand, or no
			// Context.Selection bitmap); a separate selection bitmap keeps the unfaded layer
			// colour.
			if( CanvasSelection != null ) {
				if( _useSelectionOnDemand || ( Context.Selection == null ) ) {
					SelectionGisColor = DRAROVEL_Color.FromARGB(
						(Byte)(SelectionGisColor.A * transparencyOffset / 100),
						SelectionGisColor.R,
						SelectionGisColor.G,
						SelectionGisColor.B
					);
				}
				return;
			}

			// When the context wants its selection layer created on demand, a bitmap of the
			// renderer's Width and Height is assigned to it and cleared to transparent before it
			// is wrapped below.
			if( ( !_useSelectionOnDemand ) &&
			    ( Context.SelectionOnDemand )
			) {
				Context.AssignSelection(
					new DRAROVEL_Bitmap(
						Width,
						Height,
						BitmapFactory
					),
					true
				);
				( Context.Selection as DRAROVEL_Bitmap ).Clear(
					DRAROVEL_Color.None
				);
			}

			// A dedicated selection bitmap is wrapped together with SourceDrawContext. Otherwise
			// selection draws straight into CanvasDefault, and the colour is faded because it
			// lands on the base map itself.
			if( ( !_useSelectionOnDemand ) &&
			    ( Context.Selection != null )
			) {
				CanvasSelection = new T_CanvasEncapsulation(
					Context.Selection as DRAROVEL_Bitmap,
					Context.SourceDrawContext
				);
			} else {
				CanvasSelection = CanvasDefault;
				SelectionGisColor = DRAROVEL_Color.FromARGB(
					(Byte)(SelectionGisColor.A * transparencyOffset / 100),
					SelectionGisColor.R,
					SelectionGisColor.G,
					SelectionGisColor.B
				);
			}
		}

		/// <summary>
		/// Makes CanvasCharts once per pass. On demand, a transparent bitmap of renderer size is
		/// assigned to Context.Charts and wrapped; with no chart layer the default canvas is
		/// reused. AfterDraw clears the field, so the next pass rebuilds it.
		/// </summary>
		internal void prepareChart()
		{
			if( CanvasCharts != null )
				return;

			if( Context.ChartsOnDemand ) {
				Context.AssignCharts(
					new DRAROVEL_Bitmap(
						Width,
						Height,
						BitmapFactory
					),
					true
				);
				( Context.Charts as DRAROVEL_Bitmap ).Clear(
					DRAROVEL_Color.None
				);
			}

			if( Context.Charts != null ) {
				CanvasCharts = new T_CanvasEncapsulation(
					Context.Charts as DRAROVEL_Bitmap,
					Context.SourceDrawContext
				);
			} else {
				CanvasCharts = CanvasDefault;
			}
		}

		/// <summary>
		/// Makes CanvasLabels once per pass in the same way as prepareChart, using the context's
		/// label layer and falling back to CanvasDefault.
		/// </summary>
		internal void prepareLabel()
		{
			if( CanvasLabels != null )
				return;

			if( Context.LabelsOnDemand ) {
				Context.AssignLabels(
					new DRAROVEL_Bitmap(
						Width,
						Height,
						BitmapFactory
					),
					true
				);
				( Context.Labels as DRAROVEL_Bitmap ).Clear(
					DRAROVEL_Color.None
				);
			}

			if( Context.Labels != null ) {
				CanvasLabels = new T_CanvasEncapsulation(
					Context.Labels as DRAROVEL_Bitmap,
					Context.SourceDrawContext
				);
			} else {
				CanvasLabels = CanvasDefault;
			}
		}
		#endregion

		#region Property RenderFactory getters and setters

		/// <summary>
		/// The Skia bitmap factory. The DRAROVEL_Bitmap objects this renderer creates use it, and
		/// the GetData calls here cast their result to SKImage on that basis.
		/// </summary>
		protected internal override DRAROVEL_BitmapFactory fget_BitmapFactory(
		) {
			return __Global.BitmapFactorySkia();
		}

		/// <summary>
		/// Pen, brush and font properties read and write the current CanvasBitmap, so a value set
		/// before CanvasBitmap is switched stays on the previous canvas.
		/// </summary>
		protected internal override DRAROVEL_Pen fget_CanvasPen(
		) {
			return CanvasBitmap.Pen;
		}
		protected internal override void fset_CanvasPen(
			DRAROVEL_Pen _value
		) {
			CanvasBitmap.Pen = _value;
		}

		protected internal override DRAROVEL_Brush fget_CanvasBrush(
		) {
			return CanvasBitmap.Brush;
		}
		protected internal override void fset_CanvasBrush(
			DRAROVEL_Brush _value
		) {
			CanvasBitmap.Brush = _value;
		}
		protected internal override DRAROVEL_Font fget_CanvasFont(
		) {
			return CanvasBitmap.Font;
		}
		protected internal override void fset_CanvasFont(
			DRAROVEL_Font _value
		) {
			CanvasBitmap.Font = _value;
		}

		protected internal override string fget_Info(
		) {
			return "[DRAROVEL_RendererSkiaSharp:SkiaSharp.SKCanvas]";
		}
		#endregion

		#region Drawing helpers

		/// <summary>
		/// Screen position of the top-left corner (XMin, YMax) of LayerShapePosition's projected
		/// extent, used as the origin for patterns and bitmap fills; 0,0 when no shape is set. With
		/// XMin 10, FExtentX -5 and FZoom 2, x is (10 - 5) * 2 = 10. y uses -YMax because screen y
		/// grows downwards.
		/// </summary>
		internal Point getShapeOrigin()
		{
			DRAROVEL_Extent ext;
			int x, y;
			double dx, dy;
			Point result;

			if( LayerShapePosition == null ) {
				result = new Point( 0, 0 );
			} else {
				ext = ( LayerShapePosition as DRAROVEL_Shape ).ProjectedExtent;
				dx = ( ext.XMin + FExtentX ) * FZoom;
				dy = ( -ext.YMax + FExtentY ) * FZoom;
				// A coordinate far to the left or top is clamped up to the lower bound before
				// rounding, which keeps the int conversion in range at extreme zoom levels.
				if( ( dx > -1.073741824e+09 ) && ( dy > -1.073741824e+09 ) ) {
					x = (int)LorlaRel.RTL.__Global.RoundS( dx );
					y = (int)LorlaRel.RTL.__Global.RoundS( dy );
				} else {
					x = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Max( dx, -1.073741824e+09 ) );
					y = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Max( dy, -1.073741824e+09 ) );
				}
				result = new Point( x, y );
			}
			return result;
		}

		/// <summary>
		/// Releases the old path through FreeObject and leaves a new empty SKPath. The argument is
		/// by ref, so struct fields passed in (such as b.mypath) get the new path. The path
		/// builders call it before each rebuild.
		/// </summary>
		internal void resetPath(
			ref global::SkiaSharp.SKPath _path
		) {
			object tmp = _path;
			LorlaRel.RTL.__Global.FreeObject( ref tmp );
			_path = (global::SkiaSharp.SKPath)tmp;
			_path = new global::SkiaSharp.SKPath();
		}

		/// <summary>
		/// Returns a new bitmap, owned by the caller, holding the pattern tile resampled for PPI
		/// and shifted cyclically so tiles line up with LayerShapePosition's extent rather than the
		/// shape's own. At 144 PPI a 16-pixel tile becomes round(16 * 144 / 96) = 24 pixels. When
		/// _shape is not null, LayerShapePosition must also hold a shape.
		/// </summary>
		internal global::SkiaSharp.SKBitmap alignPatternBitmap(
			DRAROVEL_Shape                 _shape,
			global::SkiaSharp.SKBitmap _bitmap
		) {
			DRAROVEL_Extent shape_ext, src_ext;
			int w = _bitmap.Width;
			int h = _bitmap.Height;
			double dx, dy, ox, oy;
			global::SkiaSharp.SKBitmap scaled, aligned;
			global::SkiaSharp.SKCanvas canvas;
			object tmp;

			// Resamples to the device resolution; at 96 PPI, or with scaling switched off, the
			// caller's bitmap is used directly.
			if( !skipPatternScaling && ( PPI != 96 ) ) {
				scaled = new global::SkiaSharp.SKBitmap(
					(int)LorlaRel.RTL.__Global.RoundS( w * PPI / 96d ),
					(int)LorlaRel.RTL.__Global.RoundS( h * PPI / 96d ),
					false
				);
				canvas = new global::SkiaSharp.SKCanvas( scaled );
				try {
					canvas.Clear( global::SkiaSharp.SKColors.Empty );
					canvas.DrawBitmap(
						_bitmap,
						new global::SkiaSharp.SKRect( 0, 0, _bitmap.Width, _bitmap.Height ),
						new global::SkiaSharp.SKRect( 0, 0, scaled.Width, scaled.Height ),
						null
					);
				} finally {
					tmp = canvas;
					LorlaRel.RTL.__Global.FreeObject( ref tmp );
					canvas = (global::SkiaSharp.SKCanvas)tmp;
				}
				w = scaled.Width;
				h = scaled.Height;
			} else {
				scaled = _bitmap;
			}

			aligned = new global::SkiaSharp.SKBitmap( w, h, false );
			canvas = new global::SkiaSharp.SKCanvas( aligned );
			try {
				canvas.Clear( global::SkiaSharp.SKColors.Empty );
				if( _shape != null ) {
					src_ext   = ( LayerShapePosition as DRAROVEL_Shape ).ProjectedExtent;
					shape_ext = _shape.ProjectedExtent;
					// Offset in pixels between the anchor extent and this shape's extent; the x
					// and y differences are taken in opposite order because the y axis is flipped
					// on screen.
					dx = ( src_ext.XMin - shape_ext.XMin ) * FZoom;
					dy = ( shape_ext.YMin - src_ext.YMin ) * FZoom;
				} else {
					dx = 0;
					dy = 0;
				}
				// Reduces the offset to within one tile: with w 24 and dx 50, Int(50 / 24) = 2 and
				// ox = 50 - 48 = 2. A negative remainder is moved into range by adding w below.
				ox = dx - LorlaRel.RTL.__Global.Int( dx / w ) * w;
				oy = dy - LorlaRel.RTL.__Global.Int( dy / h ) * h;
				ox = LorlaRel.RTL.__Global.RoundS( ox );
				oy = LorlaRel.RTL.__Global.RoundS( oy );
				if( dx < 0 )
					ox += w;
				if( dy < 0 )
					oy += h;

				// The four draws split the tile at (w - ox, h - oy) and swap the quadrants, so the
				// result is the tile shifted ox right and oy down with wrap-around. A zero offset
				// makes some of the rectangles empty.
				canvas.DrawBitmap( scaled,
					new global::SkiaSharp.SKRect( (float)( w - ox ), (float)( h - oy ), w, h ),
					new global::SkiaSharp.SKRect( 0, 0, (float)ox, (float)oy ), null );
				canvas.DrawBitmap( scaled,
					new global::SkiaSharp.SKRect( 0, (float)( h - oy ), (float)( w - ox ), h ),
					new global::SkiaSharp.SKRect( (float)ox, 0, w, (float)oy ), null );
				canvas.DrawBitmap( scaled,
					new global::SkiaSharp.SKRect( (float)( w - ox ), 0, w, (float)( h - oy ) ),
					new global::SkiaSharp.SKRect( 0, (float)oy, (float)ox, h ), null );
				canvas.DrawBitmap( scaled,
					new global::SkiaSharp.SKRect( 0, 0, (float)( w - ox ), (float)( h - oy ) ),
					new global::SkiaSharp.SKRect( (float)ox, (float)oy, w, h ), null );
				return aligned;
			} finally {
				tmp = canvas;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				canvas = (global::SkiaSharp.SKCanvas)tmp;
				// The resampled copy is freed here, but the caller's bitmap is never freed when no
				// resampling took place.
				if( (object)scaled != (object)_bitmap ) {
					tmp = scaled;
					LorlaRel.RTL.__Global.FreeObject( ref tmp );
					scaled = (global::SkiaSharp.SKBitmap)tmp;
				}
			}
		}

		/// <summary>
		/// Delegates to the pen extension object created in the constructor and freed by doDestroy.
		/// </summary>
		internal global::SkiaSharp.SKPathEffect getPenPathEffect(
			DRAROVEL_PenStyle _style,
			int           _width
		) {
			return ( oPenExtensions as Internal.T_PenExtensions ).createPathEffect( _style, _width );
		}

		internal global::SkiaSharp.SKPathEffect getDashPathEffect(
			float[] _dash,
			int     _width
		) {
			return ( oPenExtensions as Internal.T_PenExtensions ).createDashEffect( _dash, _width );
		}

		/// <summary>
		/// Pattern image for a hatch brush style in the given colour, produced by the brush
		/// extension object.
		/// </summary>
		internal global::SkiaSharp.SKImage getBrushPattern(
			DRAROVEL_BrushStyle _style,
			DRAROVEL_Color      _color
		) {
			return ( oBrushExtensions as Internal.T_BrushExtensions ).createPattern( _style, _color );
		}

		/// <summary>
		/// Same as the overload below with no dash array.
		/// </summary>
		internal void usePen(
			T_CanvasEncapsulation _canvas,
			DRAROVEL_Color            _color,
			DRAROVEL_PenStyle         _style,
			DRAROVEL_Bitmap           _bitmap,
			DRAROVEL_BrushStyle       _pattern,
			Point                 _origin,
			DRAROVEL_LineCap          _cap,
			DRAROVEL_LineJoin         _join,
			int                   _width
		) {
			usePen( _canvas, _color, _style, _bitmap, _pattern, _origin, _cap, _join, null, _width );
		}

		/// <summary>
		/// Loads every pen setting of the given canvas in one call: style, bitmap or pattern,
		/// width, colour, cap, join, dash and origin, so nothing from a previous shape carries
		/// over. A width of 0 forces the Clear style, so nothing is stroked. A bitmap outline sets
		/// the pattern to Solid because the bitmap supplies the paint.
		/// </summary>
		internal void usePen(
			T_CanvasEncapsulation _canvas,
			DRAROVEL_Color            _color,
			DRAROVEL_PenStyle         _style,
			DRAROVEL_Bitmap           _bitmap,
			DRAROVEL_BrushStyle       _pattern,
			Point                 _origin,
			DRAROVEL_LineCap          _cap,
			DRAROVEL_LineJoin         _join,
			float[]               _dash,
			int                   _width
		) {
			var pen = _canvas.SkiaPen as Internal.T_SkiaPen;

			if( _width == 0 ) {
				pen.Style = DRAROVEL_PenStyle.Clear;
			} else {
				pen.Style = _style;
			}

			if( _bitmap != null ) {
				pen.Bitmap = _bitmap;
				pen.setPattern( DRAROVEL_BrushStyle.Solid );
			} else {
				pen.Bitmap = null;
				pen.setPattern( _pattern );
			}

			pen.Width = _width;
			pen.Color = _color;
			pen.setLineCap( _cap );
			pen.setLineJoin( _join );
			pen.setLineDash( _dash );
			pen.setOrigin( _origin );
		}

		/// <summary>
		/// Loads the brush state of the given canvas. A non-empty bitmap wins over the pattern and
		/// forces a Solid style, the special RenderColor becomes None, and the origin anchors
		/// bitmap and pattern tiles.
		/// </summary>
		internal void useBrush(
			T_CanvasEncapsulation _canvas,
			DRAROVEL_Color            _color,
			DRAROVEL_Bitmap           _bitmap,
			DRAROVEL_BrushStyle       _pattern,
			Point                 _origin
		) {
			var brush = _canvas.SkiaBrush as Internal.T_SkiaBrush;

			if( !DRAROVEL_Bitmap.IsNilOrEmpty( _bitmap ) ) {
				brush.Bitmap = _bitmap;
				brush.Style  = DRAROVEL_BrushStyle.Solid;
			} else {
				brush.Bitmap = null;
				brush.Style  = _pattern;
			}

			if( _color.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
				brush.Color = DRAROVEL_Color.None;
			} else {
				brush.Color = _color;
			}
			brush.setOrigin( _origin );
		}

		/// <summary>
		/// Applies a font to the canvas, converting points to pixels and applying the font scale.
		/// 10 points at 96 PPI and 100% gives round(10 * 96 / 72) = 13 pixels, and the result is
		/// never below 1.
		/// </summary>
		internal void useFont(
			T_CanvasEncapsulation _canvas,
			string                _name,
			int                   _size,
			DRAROVEL_FontStyle        _style,
			DRAROVEL_Color            _color
		) {
			var font = _canvas.SkiaFont as Internal.T_SkiaFont;

			font.setName( _name );
			font.Size  = (int)LorlaRel.RTL.__Global.RoundS(
				LorlaRel.RTL.__Global.Max( 1d, _size * ( PPI / 72d ) * ( FontScale / 100d ) )
			);
			font.Style = _style;
			font.Color = _color;
		}

		/// <summary>
		/// Fills before stroking so the outline lies over the fill edge; pen and brush must already
		/// be loaded.
		/// </summary>
		internal void drawEllipse(
			int _left, int _top, int _right, int _bottom,
			T_CanvasEncapsulation _canvas
		) {
			var rect = new global::SkiaSharp.SKRect( _left, _top, _right, _bottom );
			_canvas.FillOval( rect );
			_canvas.DrawOval( rect );
		}

		/// <summary>
		/// Strokes only when the canvas allows the pen; the shape helpers set usePen. A path of
		/// exactly two points is drawn with DrawLine between them.
		/// </summary>
		internal void strokePath(
			global::SkiaSharp.SKPath _path,
			DRAROVEL_Shape               _shape
		) {
			if( CanvasBitmap.usePen ) {
				( CanvasBitmap.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( this, CanvasBitmap, _shape );
				if( _path.PointCount == 2 ) {
					CanvasBitmap.DrawLine( _path[0], _path[1] );
				} else {
					CanvasBitmap.DrawPath( _path );
				}
			}
		}

		/// <summary>
		/// Fills, then strokes the same path, each step gated by the canvas's useBrush and usePen
		/// flags. drawAreaShape switches one flag off to get a fill-only or outline-only pass.
		/// </summary>
		internal void drawPath(
			global::SkiaSharp.SKPath _path,
			DRAROVEL_Shape               _shape
		) {
			if( CanvasBitmap.useBrush ) {
				( CanvasBitmap.SkiaBrush as Internal.T_SkiaBrush ).prepareFillExtra( this, CanvasBitmap, _shape );
				CanvasBitmap.FillPath( _path );
			}

			if( CanvasBitmap.usePen ) {
				( CanvasBitmap.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( this, CanvasBitmap, _shape );
				CanvasBitmap.DrawPath( _path );
			}
		}

		/// <summary>
		/// Builds a marker outline around _pt in pixels, then fills and strokes it on CanvasBitmap;
		/// a size of 0 draws nothing. With _simple set, the styled shape is skipped and a plain
		/// square is used instead: size 9 gives a square from pt - 4 to pt + 4. The selection code
		/// uses that square. The path is freed in finally.
		/// </summary>
		internal void renderMarker(
			Point            _pt ,
			DRAROVEL_MarkerStyle _style ,
			int              _size ,
			DRAROVEL_Shape       _shape ,
			bool             _simple
		) {  // NOSONAR - avoid complex code warning
			MarkerData m = default;

			m._pt    = _pt;
			m._style = _style;

			if( _size == 0 )
				return;

			m.isize = _size;
			m.path  = new global::SkiaSharp.SKPath();

			try {

				if( !_simple )
					prepareMarkerPath( ref m );

				if( _simple ) {
					m.path.AddRect(
						new global::SkiaSharp.SKRect(
							m._pt.X - m.isize / 2,
							m._pt.Y - m.isize / 2,
							m._pt.X + m.isize / 2,
							m._pt.Y + m.isize / 2
						),
						global::SkiaSharp.SKPathDirection.Clockwise
					);
				}

				if( CanvasBitmap.useBrush ) {
					( CanvasBitmap.SkiaBrush as Internal.T_SkiaBrush ).prepareFillExtra( this, CanvasBitmap, _shape );
					CanvasBitmap.FillPath( m.path );
				}

				if( CanvasBitmap.usePen ) {
					( CanvasBitmap.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( this, CanvasBitmap, _shape );
					CanvasBitmap.DrawPath( m.path );
				}

			} finally {
				object tmp = m.path;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				m.path = (global::SkiaSharp.SKPath)tmp;
			}
		}

		/// <summary>
		/// Draws a point shape; a zero or negative FZoom calls Abort, and a marker size of 0 draws
		/// nothing. _source is null when RenderShape was called without one, and it becomes
		/// LayerShapePosition while drawing. Any exception thrown while drawing is caught here and
		/// does not reach the caller.
		/// </summary>
		internal void renderShapeMarker(
			DRAROVEL_ShapePoint _shp,
			DRAROVEL_ShapePoint _source,
			bool            _selectionOnly
		) { // NOSONAR complex method by design
			PointMarkerData m = default;
			m._shp = _shp;
			m.renderer = this;
			m._selectionOnly = _selectionOnly ;

			if( FZoom <= 0 )
				LorlaRel.RTL.__Global.Abort();

			m.params_marker = m._shp.Params.Marker ;
			if( m.params_marker.Size == 0 )
				return;

			LayerShapePosition = _source ;
			try {
				try {
					drawPointMarker( ref m );
				}
				catch( Exception ) { } // NOSONAR - empty by design
			} finally {
				LayerShapePosition = null ;
			}
		}

		/// <summary>
		/// Multipoint version of the routine above, with the same zoom check, size guard, anchor
		/// setting and exception handling.
		/// </summary>
		internal void renderShapeMarker(
			DRAROVEL_ShapeMultiPoint _shp,
			DRAROVEL_ShapeMultiPoint _source,
			bool                 _selectionOnly
		) { // NOSONAR complex method by design
			MultiPointMarkerData m = default;
			m._shp = _shp;
			m.renderer = this;
			m._selectionOnly = _selectionOnly ;

			if( FZoom <= 0 )
				LorlaRel.RTL.__Global.Abort();

			m.params_marker = m._shp.Params.Marker ;
			if( m.params_marker.Size == 0 )
				return;

			LayerShapePosition = _source ;
			try {
				try {
					drawMultiPointMarker( ref m );
				}
				catch( Exception ) { } // NOSONAR - empty by design
			} finally {
				LayerShapePosition = null ;
			}
		}

		/// <summary>
		/// Draws a polyline. In edit mode only the focus outline is drawn, through renderFocus.
		/// Otherwise the multipass mode decides whether drawLineShape runs the outline pass, the
		/// line pass or both.
		/// </summary>
		internal void renderShapeLine(
			DRAROVEL_ShapeArc              _shp,
			DRAROVEL_ShapeArc              _source,
			bool                       _selectionOnly,
			DRAROVEL_RendererMultipassMode _outlineMode
		) { // NOSONAR complex method by design
			LineData m = default;

			m._shp = _shp;
			m.renderer = this;
			m._selectionOnly = _selectionOnly ;
			m._outlineMode   = _outlineMode ;

			if( FZoom <= 0 )
				LorlaRel.RTL.__Global.Abort();

			if( isEditing ) {
				renderFocus( m._shp );
				return;
			}

			m.params_line = m._shp.Params.Line;

			LayerShapePosition = _source ;
			try {
				try {
					drawLineShape( ref m );
				}
				catch( Exception ) { } // NOSONAR - empty by design
			} finally {
				LayerShapePosition = null ;
			}
		}

		/// <summary>
		/// Draws a polygon: all parts when _part is -1, otherwise just the given part. In edit mode
		/// only the focus outline is drawn.
		/// </summary>
		internal void renderShapeArea(
			DRAROVEL_ShapePolygon _shp,
			DRAROVEL_ShapePolygon _source,
			bool              _selectionOnly,
			int               _part
		) { // NOSONAR complex method by design
			AreaData m = default;
			m._part = _part;
			m._shp = _shp;
			m.renderer = this;
			m._selectionOnly = _selectionOnly ;

			if( FZoom <= 0 )
				LorlaRel.RTL.__Global.Abort();

			if( isEditing ) {
				renderFocus( m._shp );
				return;
			}

			m.params_area = m._shp.Params.Area;

			LayerShapePosition = _source ;
			try {
				try {
					drawAreaShape( ref m );
				}
				catch( Exception ) {} // NOSONAR - empty by design
			} finally {
				LayerShapePosition = null ;
			}
		}

		/// <summary>
		///   Render 3D area (internal).
		/// </summary>
		/// <param name="_shp">
		///   shape to be drawn
		/// </param>
		/// <param name="_source">
		///   source shape to be drawn
		/// </param>
		/// <param name="_selectionOnly">
		///   if true then only selection is drawn
		/// </param>
		internal void renderShapeArea(
			DRAROVEL_ShapeMultiPatch _shp,
			DRAROVEL_ShapeMultiPatch _source,
			bool                 _selectionOnly
		) {
			// Each part goes through the polygon routine separately, so prepareAreaPath builds one
			// part at a time.
			int part;
			for( part = 0 ; part <= _shp.GetNumParts() - 1 ; part++ )
			{
				renderShapeArea(
					(DRAROVEL_ShapePolygon)_shp,
					(DRAROVEL_ShapePolygon)_source,
					_selectionOnly, part
				) ;
			}
		}

		/// <summary>
		///   Render complex shape (internal).
		/// </summary>
		/// <param name="_shp">
		///   shape to be drawn
		/// </param>
		/// <param name="_source">
		///   source shape to be drawn
		/// </param>
		/// <param name="_selectionOnly">
		///   if true then only selection is drawn
		/// </param>
		/// <param name="_outlineMode">
		///   mode for polyline
		/// </param>
		internal void renderShapeComplex(
			DRAROVEL_ShapeComplex          _shp,
			DRAROVEL_ShapeComplex          _source,
			bool                       _selectionOnly ,
			DRAROVEL_RendererMultipassMode _outlineMode
		) {
			// Each member goes back through RenderShape with the complex's _source, so pattern
			// origins of all members anchor to the same source shape. RenderShape also chooses and
			// restores the target canvas for every member.
			int k;
			for( k = 0 ; k <= _shp.ShapesCount - 1 ; k ++ )
			{
				RenderShape(
					_shp.GetShape(k),
					_source,
					_selectionOnly,
					_outlineMode
				) ;
			}
		}

		/// <summary>
		///   Render shape label (internal).
		/// </summary>
		/// <param name="_shp">
		///   shape to be drawn
		/// </param>
		/// <param name="_savePoints">
		///   if true then hold points to draw polyline
		/// </param>
		/// <param name="_points">
		///   if not nil then points to draw polyline
		/// </param>
		internal void renderShapeLabel(
			DRAROVEL_Shape  _shp,
			bool        _savePoints,
			ref Point[] _points
		) { // NOSONAR complex method by design
			// Places the label beside PointOnShape. It returns early for a hidden label, empty
			// text, text already drawn when duplicates are not allowed (outside tiled drawing), a
			// zero-sized box, or a font below 1 pixel. Otherwise it measures the text, works out
			// the gap around the marker or chart, and tries the positions enabled in the label's
			// Position flags until tryDrawLabel places one.
			LabelData m = default;

			m.renderer    = this;
			m._shp        = _shp;
			m._savePoints = _savePoints;
			m._points     = _points;

			try {
				Point pt = default;
				int i;
				DRAROVEL_Point pnt;
				Point offset;
				DRAROVEL_ParamsMarker params_marker;
				DRAROVEL_LabelPosition label_position;

				m.params_label = m._shp.Params.Labels;
				if( !m.params_label.Visible )
					return;

				m.txt = m._shp.GetLabel();
				if( LorlaRel.RTL.__Global.IsStringEmpty( m.txt ) )
					return;

				if( !FTiled && !m.params_label.Duplicates &&
				    Viewer.LabelsReg.IsDuplicated( m.txt ) )
					return;

				params_marker     = m._shp.Params.Marker;
				m.label_color     = m.params_label.Color;
				m.label_alignment = m.params_label.Alignment ;
				label_position    = m.params_label.Position;

				// The configured label box in pixels; it bounds the HTML layout below and is then
				// replaced by the measured box.
				m.rct = LorlaRel.RTL.__Global.Rect(0, 0,
					TwipsToPixels(m.params_label.Width, 0),
					TwipsToPixels(m.params_label.Height, 0));

				// invalid label
				if( ( m.rct.Right - m.rct.Left <= 0 ) || ( m.rct.Bottom - m.rct.Top <= 0 ) )
					return;

				pnt = m._shp.PointOnShape() ;
				offset = getOffsetPoint( m.params_label );

				// Anchor in screen pixels: the rounded map-to-screen conversion plus the label
				// offset.
				m.pt_origin_x = (int)( LorlaRel.RTL.__Global.RoundS((pnt.X + FExtentX) * FZoom) + offset.X);
				m.pt_origin_y = (int)( LorlaRel.RTL.__Global.RoundS((-pnt.Y + FExtentY) * FZoom) + offset.Y);
				CanvasFont.Name  = m.params_label.FontName;
				CanvasFont.Size  = TwipsToPoints(m.params_label.FontSize);
				CanvasFont.Style = m.params_label.FontStyle;
				// RenderColor as the font colour becomes None, as in useBrush.
				if( m.params_label.FontColor.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
					CanvasFont.Color = DRAROVEL_Color.None;
				} else {
					CanvasFont.Color = m.params_label.FontColor;
				}
				if( CanvasFont.Size < 1 )
					return;

				// Rotation by labeling mode: mode 1 adds the viewer rotation only for an indirect
				// rotation, mode 2 also when the label has its own non-zero angle, and mode 3
				// always. Other modes keep the label's own angle. In mode 2, with angle 0 and no
				// indirect flag, the label stays unrotated when the viewer rotates.
				m.angle = m.params_label.Rotate;
				switch (m._shp.Layer.LabelingMode) {
					case 1: // rotated by field
						if (m.params_label.RotateIndirect)
							m.angle = m.params_label.Rotate + Viewer.RotationAngle;
						break;
					case 2: // rotated with an own angle
						if ( m.params_label.RotateIndirect || (m.angle != 0) )
							m.angle = m.params_label.Rotate + Viewer.RotationAngle;
						break;
					case 3: // always rotated
						m.angle = m.params_label.Rotate + Viewer.RotationAngle;
						break;
				}

				// A rotated label moves and rotates the canvas to the anchor, so tryDrawLabel
				// works around 0,0. The sine and cosine are kept for labelCorner to map the
				// rotated corners back.
				if (m.angle != 0) {
					CanvasSetTransformation(m.angle, m.pt_origin_x, m.pt_origin_y);
					m.ssin = Math.Sin(m.angle);
					m.scos = Math.Cos(m.angle);
				}

				try {
					pt.X = m.rct.Right;
					pt.Y = m.rct.Bottom;
					// The HTML layout is measured within the configured box, and the inclusive
					// rectangle replaces rct: a 50 by 12 layout gives Right 49 and Bottom 11. A
					// layout only one pixel wide or high is rejected.
					pt = getHtmlLabelSize( ref m, m.txt, pt, m.label_alignment );

					// invalid label
					m.rct = new Rectangle( 0, 0, pt.X - 1, pt.Y - 1 ) ;
					if( ( m.rct.Right - m.rct.Left <= 0 ) ||
					    ( m.rct.Bottom - m.rct.Top <= 0 )
					)
						return;

					// The returned extent is not kept; the call loads the current font into the
					// canvas before drawing.
					CanvasTextExtent( m.txt );

					if (m.rct.Right > TwipsToPixels(m.params_label.Width, 0))
						pt.X = TwipsToPixels(m.params_label.Width, 0);
					if (m.rct.Bottom > TwipsToPixels(m.params_label.Height, 0))
						pt.Y = TwipsToPixels(m.params_label.Height, 0);

					// Point labels keep clear of the marker by half its size plus its outline
					// width. A chart, when larger, widens the gap to half its size, and the
					// label's own outline width is added last; all values are in pixels.
					switch ( m._shp.ShapeType ) {
						case DRAROVEL_ShapeType.Point:
						case DRAROVEL_ShapeType.MultiPoint:
							m.gap = TwipsToPixels(params_marker.Size) / 2;
							m.gap = m.gap + TwipsToPixels(params_marker.OutlineWidth);
							break;
						default: m.gap = 0 ; break ;
					}
					if( ( m._shp.Params.Chart.Size != 0 ) &&
					    ( !LorlaRel.RTL.__Global.IsStringEmpty( m._shp.Params.Chart.Values ) ) ) {
						i = TwipsToPixels(m._shp.Params.Chart.Size) / 2;
						if (i > m.gap)
							m.gap = i;
					}

					m.gap = m.gap + TwipsToPixels(m.params_label.OutlineWidth);

					// Positions are tried in a fixed order: middle centre, middle right, middle
					// left, up centre, down centre, up right, up left, down right, down left. Each
					// is tried only when its bit is set in the Position flags, and the first one
					// tryDrawLabel places ends the search.
					if ((((int)label_position &   32) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.MiddleCenter))
						return ;

					if ((((int)label_position &   64) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.MiddleRight))
						return ;

					if ((((int)label_position &   16) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.MiddleLeft))
						return ;

					if ((((int)label_position &    4) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.UpCenter))
						return ;

					if ((((int)label_position &  256) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.DownCenter))
						return ;

					if ((((int)label_position &    8) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.UpRight))
						return ;

					if ((((int)label_position &    2) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.UpLeft))
						return ;

					if ((((int)label_position &  512) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.DownRight))
						return ;

					if ((((int)label_position &  128) != 0) &&
					    tryDrawLabel(ref m, DRAROVEL_LabelPosition.DownLeft))
						return ;
				} finally {
					// Runs on every exit from the drawing block, including the early returns, so
					// the matrix saved by CanvasSetTransformation is put back after a rotated
					// label.
					if (m.angle != 0)
						CanvasClearTransformation();
				}
			} finally {
				// Hands the point array held in the struct back to the caller's reference.
				_points = m._points;
			}
		}

		/// <summary>
		///    Render shape label (internal).
		/// </summary>
		/// <param name="_shp">
		///   shape to be drawn
		/// </param>
		/// <param name="_savePoints">
		///   if true then hold points to draw polyline
		/// </param>
		/// <param name="_points">
		///   if not nil then points to draw polyline
		/// </param>
		internal void renderShapeLabel(
			DRAROVEL_ShapeArc _shp,
			bool          _savePoints,
			ref Point[]   _points
		) {
			DRAROVEL_ParamsLabel params_label;
			string label;
			int part;
			int partcount;

			params_label = _shp.Params.Labels;

			// Follow alignment writes the label along each part of the line through
			// GisDrawArcLabel; any other alignment uses the general point-based placement.
			if( params_label.Alignment != DRAROVEL_LabelAlignment.Follow ) {
				renderShapeLabel((DRAROVEL_Shape)_shp, _savePoints, ref _points);
				return;
			}

			// The text is fetched once and reused for every part.
			label = _shp.GetLabel();

			partcount = _shp.GetNumParts() - 1;
			for (part = 0; part <= partcount; part++) {
				LorlaRel.RENNORIX.__Global.GisDrawArcLabel(
						_shp, _shp, part, label, FTiled, _savePoints, ref _points
				);
			}
		}

		/// <summary>
		/// Draws the edit outline of each part onto CanvasEditor with the editor line style. Each
		/// part gets a new path thinned with pathTolerance, and a part with no retained point is
		/// skipped. The path is freed in finally whether or not it was drawn.
		/// </summary>
		internal void renderFocus(
			DRAROVEL_Shape _shp
		) { // NOSONAR complex method by design
			FocusData m = default;
			DRAROVEL_Shape shp;
			int part;
			int partcount;

			m._shp = _shp;
			m.renderer = this;
			shp = m._shp;
			if( shp == null )
				return;

			partcount = shp.GetNumParts() - 1;
			for (part = 0; part <= partcount; part++) {
				m.mypath = new global::SkiaSharp.SKPath();
				try {
					if( prepareFocusPath(ref m, pathTolerance, part) < 1 )
						continue;

					drawFocusPath(ref m);
				} finally {
					object tmp = m.mypath;
					LorlaRel.RTL.__Global.FreeObject( ref tmp );
					m.mypath = (global::SkiaSharp.SKPath)tmp;
				}
			}
		}

		/// <summary>
		/// Draws the vertex handles of the edited shape on the current canvas. Each vertex inside
		/// the visible extent gets a circle, in the active style for the part being edited and the
		/// inactive style otherwise, with optional point numbers and Z values; the selected point
		/// is drawn last. A handle closer than 2 * size (Manhattan) to the last drawn one is
		/// skipped, so dense vertices do not pile up.
		/// </summary>
		internal void renderShapeExtra(
			DRAROVEL_Shape   _shp
		) {
			DRAROVEL_Extent ext;
			int size;
			int partcount;
			int ptCount;
			int i;
			int midx, midy, prev_midx, prev_midy, prev_textx, prev_texty;
			Double xpos = 0;
			Double ypos = 0;
			DRAROVEL_Point3D point;
			string val;

			ext = Viewer.VisibleExtent;
			size = TwipsToPixels(45);

			prepareExtra();

			// The spacing state starts far off-screen so the first visible vertex normally passes
			// the distance checks.
			prev_midx  = -1000;
			prev_midy  = -1000;
			prev_textx = -1000;
			prev_texty = -1000;

			partcount = _shp.GetNumParts() - 1;
			for (i = 0; i <= partcount; i++) {
				if(_shp.GetPartSize(i) <= 0 )
					continue;

				// For polygons the last vertex of each part is left out (ptCount is size - 2); for
				// other shapes every vertex is visited.
				if (_shp is DRAROVEL_ShapePolygon)
					ptCount = _shp.GetPartSize(i) - 2;
				else
					ptCount = _shp.GetPartSize(i) - 1;

				for( int j2 = 0; j2 <= ptCount; j2++) {
					_shp.GetPointEx(i, j2, ref xpos, ref ypos);
					point = _shp.GetPoint3D(i, j2);

					// Vertices outside the visible extent get no handle and do not update the
					// spacing state.
					if ((xpos < ext.XMin) || (xpos > ext.XMax) || (ypos < ext.YMin) || (ypos > ext.YMax))
						continue;

					midx = (int)(LorlaRel.RTL.__Global.RoundS((xpos + FExtentX) * FZoom));
					midy = (int)(LorlaRel.RTL.__Global.RoundS((-ypos + FExtentY) * FZoom));

					if (i == Viewer.Editor.Part)
						prepareActivePoint();
					else
						prepareInactivePoint();

					// Spacing is measured from the last handle drawn, not from the previous
					// vertex. With size 3, a vertex 5 pixels from the last handle is skipped
					// because 5 < 6.
					if ((LorlaRel.RTL.__Global.Abs(prev_midx - midx) + LorlaRel.RTL.__Global.Abs(midy - prev_midy)) < (2 * size))
						continue;

					prev_midx = midx;
					prev_midy = midy;
					drawPointEllipse(midx - size + 1, midy - size + 1,
						midx + size - 1, midy + size - 1);

					// Numbers are thinned more loosely still: a new number needs 1.5 times the
					// font size of distance from the last numbered handle.
					if ((LorlaRel.RTL.__Global.Abs(prev_textx - midx) + LorlaRel.RTL.__Global.Abs(midy - prev_texty)) < (3d * LorlaRel.RTL.__Global.Abs(CanvasFont.Size / 2d)))
						continue;
					prev_textx = midx;
					prev_texty = midy;

					if (Viewer.Editor.ShowPointsNumbers) {
						drawTextBkRect(midx + size, midy + size, LorlaRel.RTL.__Global.IntToStr(j2));

						if (Viewer.Editor.ShowPoints3D) {
							// Olive marks a vertex with a real Z value, red one whose Z is zero
							// within 1e-15.
							prepareZColor(LorlaRel.RTL.__Global.Abs(point.Z) > 1e-15);

							val = LorlaRel.RTL.__Global.Format("%.2f", new object[] { point.Z });

							// The Z value is written to the upper left of the handle, shifted left
							// by its width less the two padding gaps that drawTextBkRect adds.
							int w = getTextWidth(val) - 2 * TwipsToPixels(15) - 1;

							drawTextBkRect(midx - (size * 2) - w, midy - (size * 2), val);
						}
					}
				}
			}

			// The selected vertex is drawn last and without the spacing checks, but only when
			// PointPos lies within the edited part and the point is inside the visible extent.
			if ((Viewer.Editor.PointPos >= 0) && (Viewer.Editor.PointPos < _shp.GetPartSize(Viewer.Editor.Part))) {
				prepareSelectedPoint();
				_shp.GetPointEx(Viewer.Editor.Part, Viewer.Editor.PointPos, ref xpos, ref ypos);
				if ((xpos >= ext.XMin) && (xpos <= ext.XMax) && (ypos >= ext.YMin) && (ypos <= ext.YMax)) {
					midx = (int)(LorlaRel.RTL.__Global.RoundS((xpos + FExtentX) * FZoom));
					midy = (int)(LorlaRel.RTL.__Global.RoundS((-ypos + FExtentY) * FZoom));
					drawPointEllipse(midx - size + 1, midy - size + 1,
						midx + size - 1, midy + size - 1);
				}
			}
		}

		/// <summary>
		/// Draws the edited shape and its handles onto the given context. Only an SKCanvas,
		/// Graphics, DRAROVEL_Bitmap or DRAROVEL_SkiaObject context is accepted, and an empty shape
		/// draws nothing. createEditorCanvas makes CanvasEditor current and isEditing is set, so
		/// arc or polygon drawing that reaches RenderShape draws the focus outline there. The
		/// finally block resets the flag and canvas, and releaseEditorCanvas copies the result out
		/// and frees the editor canvas.
		/// </summary>
		internal void drawEditor(
			object     _context,
			DRAROVEL_Shape _shp
		) {
			EditorContext m = default;
			T_CanvasEncapsulation old_canvas;

			m._context = _context;
			m.renderer = this;

			if( !( m._context is global::SkiaSharp.SKCanvas ) &&
			    !( m._context is System.Drawing.Graphics ) &&
			    !( m._context is DRAROVEL_Bitmap ) &&
			    !( m._context is DRAROVEL_SkiaObject )
			)
				return;

			if( _shp.IsEmpty )
				return;

			old_canvas = CanvasBitmap;
			createEditorCanvas( ref m );
			isEditing = true;
			try {
				if( ( _shp.ShapeType == DRAROVEL_ShapeType.Arc ) ||
				    ( _shp.ShapeType == DRAROVEL_ShapeType.Polygon )
				)
					_shp.Draw();

				renderShapeExtra( _shp );
				renderEdgeLengths( _shp );
			} finally {
				isEditing = false;
				CanvasBitmap = old_canvas;
				releaseEditorCanvas( ref m );
			}
		}

		/// <summary>
		/// Writes the length of each retained edge at its midpoint on CanvasEditor, in the editor's
		/// chosen units. Vertices follow the same spacing rule as the handles, and a length also
		/// needs twice the font size of distance from the last one. Lengths are measured between
		/// consecutive retained vertices, so a skipped vertex makes one label span two edges.
		/// Nothing is drawn when the layer has no coordinate system object.
		/// </summary>
		internal void renderEdgeLengths(
			DRAROVEL_Shape _shp
		) {
			MeasurementData m = default;
			int size;
			int part, pt, last, cnt;
			double xpos = 0;
			double ypos = 0;
			int midx, midy, prev_midx, prev_midy, prev_lenx, prev_leny;
			int cx, cy, half_width;
			DRAROVEL_Point3D point;
			DRAROVEL_Point3D prev_point = default;
			double dist, angle;
			string txt;
			bool follow_angle;

			m.renderer = this;
			m._shp = _shp;

			if( !Viewer.Editor.ShowEdgesLengths )
				return;

			size = TwipsToPixels( 45 );
			follow_angle = Viewer.Editor.EditingEdgeLengthsStyle.FollowEdgeAngle;
			prepareMeasurementUnits( ref m );

			prev_midx = -1000;
			prev_midy = -1000;
			prev_lenx = -1000;
			prev_leny = -1000;

			int partcount = m._shp.GetNumParts() - 1;
			for( part = 0; part <= partcount; part++ ) {
				if( m._shp.GetPartSize( part ) <= 0 )
					continue;

				last = m._shp.GetPartSize( part ) - 1;
				// cnt counts retained vertices in the part; the first one has no preceding edge
				// and only sets prev_point.
				cnt = 0;
				for( pt = 0; pt <= last; pt++ ) {
					m._shp.GetPointEx( part, pt, ref xpos, ref ypos );
					midx = (int)LorlaRel.RTL.__Global.RoundS( ( xpos + FExtentX ) * FZoom );
					midy = (int)LorlaRel.RTL.__Global.RoundS( ( -ypos + FExtentY ) * FZoom );

					if( ( LorlaRel.RTL.__Global.Abs( prev_midx - midx ) + LorlaRel.RTL.__Global.Abs( midy - prev_midy ) ) < 2 * size )
						continue;
					prev_midx = midx;
					prev_midy = midy;

					if( ( LorlaRel.RTL.__Global.Abs( prev_lenx - midx ) + LorlaRel.RTL.__Global.Abs( midy - prev_leny ) ) < 2 * LorlaRel.RTL.__Global.Abs( CanvasEditor.Font.Size ) )
						continue;

					// Midpoint between the last labelled vertex and this one.
					cx = ( prev_lenx + midx ) / 2;
					cy = ( prev_leny + midy ) / 2;
					prev_lenx = midx;
					prev_leny = midy;
					point = m._shp.GetPoint3D( part, pt );

					if( ( m.lcs != null ) && ( cnt > 0 ) ) {
						dist = measureDistance(
							ref m,
							LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D( prev_point ),
							LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D( point )
						);
						txt = m.lcs_units.AsLinear( dist, true );
						prepareMeasurementStyle( ref m );
						half_width = getMeasurementTextWidth( ref m, txt ) / 2;
						// The angle comes from a vector with a non-negative x component, with the
						// direction flipped when the midpoint lies left of the vertex. This keeps
						// the angle within ±90 degrees, so the text reads left to right.
						if( follow_angle ) {
							if( cx > midx )
								angle = LorlaRel.RTL.__Global.ArcTan2( (double)( cy - midy ), (double)( cx - midx ) );
							else
								angle = LorlaRel.RTL.__Global.ArcTan2( (double)( midy - cy ), (double)( midx - cx ) );
							setMeasurementTransformation( ref m, angle, cx, cy );
							// After rotating about the midpoint, the text is centred by starting
							// half its width to the left.
							drawMeasurementText( ref m, -half_width, 0, txt );
							clearMeasurementTransformation( ref m );
						} else {
							drawMeasurementText( ref m, cx - half_width, cy, txt );
						}
					}
					prev_point = point;
					cnt++;
				}
			}
		}

		/// <summary>
		/// Loads the editor's point-label font into the current canvas; renderShapeExtra relies on
		/// its size for number spacing.
		/// </summary>
		internal void prepareExtra()
		{
			CanvasFont.Name  = Viewer.Editor.EditingPointsStyle.PointsFont.Name;
			CanvasFont.Size  = Viewer.Editor.EditingPointsStyle.PointsFont.Size;
			CanvasFont.Style = Viewer.Editor.EditingPointsStyle.PointsFont.Style;
			CanvasFont.Color = Viewer.Editor.EditingPointsStyle.PointsFont.Color;
		}

		/// <summary>
		/// Editor style for handles in the part being edited.
		/// </summary>
		internal void prepareActivePoint()
		{
			CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.ActivePoints.BrushColor;
			CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.ActivePoints.BrushStyle;
			CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenColor;
			CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenStyle;
			CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenWidth;
		}

		/// <summary>
		/// Editor style for handles in the other parts.
		/// </summary>
		internal void prepareInactivePoint()
		{
			CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.InactivePoints.BrushColor;
			CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.InactivePoints.BrushStyle;
			CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenColor;
			CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenStyle;
			CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenWidth;
		}

		internal void prepareZColor(
			bool _hasZ
		) {
			if( _hasZ ) {
				CanvasBrush.Color = DRAROVEL_Color.Olive;
			} else {
				CanvasBrush.Color = DRAROVEL_Color.Red;
			}
		}

		/// <summary>
		/// Editor style for the selected vertex.
		/// </summary>
		internal void prepareSelectedPoint()
		{
			CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushColor;
			CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushStyle;
			CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenColor;
			CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenStyle;
			CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenWidth;
		}

		/// <summary>
		/// Converts an inclusive right and bottom to a width and height: left 10 and right 14 give
		/// a width of 5.
		/// </summary>
		internal void drawPointEllipse(
			int _left, int _top, int _right, int _bottom
		) {
			CanvasDrawEllipse( _left, _top, _right - _left + 1, _bottom - _top + 1 );
		}

		internal int getTextWidth(
			string _text
		) {
			return CanvasTextExtent( _text ).X;
		}

		/// <summary>
		/// Writes text at _x,_y on the current canvas with an optional background box. Unless the
		/// brush is Clear, the box is drawn with no pen, in the background colour, and padded by
		/// TwipsToPixels(15) on each side. The text is then drawn with a solid brush in the font
		/// colour, and the brush and pen changes are undone in finally.
		/// </summary>
		internal void drawTextBkRect(
			int    _x,
			int    _y,
			string _text
		) {
			// When the point font colour equals the background colour, the brush is set to Clear
			// and no box is drawn.
			if( Viewer.Editor.EditingPointsStyle.PointsFont.Color == Viewer.Editor.EditingPointsStyle.PointsBackground ) {
				CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;
			}

			DRAROVEL_BrushStyle old_style = CanvasBrush.Style;
			try {
				Point ext = CanvasTextExtent( _text );
				DRAROVEL_PenStyle old_pen;
				DRAROVEL_Color old_color;

				if( old_style != DRAROVEL_BrushStyle.Clear ) {
					old_pen = CanvasPen.Style;
					try {
						int gap = TwipsToPixels( 15 );
						CanvasPen.Style = DRAROVEL_PenStyle.Clear;
						CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.PointsBackground;
						CanvasDrawRectangle( new Rectangle( _x - gap, _y, ext.X + 2 * gap, ext.Y ) );
					} finally {
						CanvasPen.Style = old_pen;
					}
				}

				old_color = CanvasBrush.Color;
				try {
					CanvasBrush.Color = CanvasFont.Color;
					CanvasBrush.Style = DRAROVEL_BrushStyle.Solid;
					CanvasDrawText( new Rectangle( _x, _y, ext.X, ext.Y ), _text );
				} finally {
					CanvasBrush.Color = old_color;
				}
			} finally {
				CanvasBrush.Style = old_style;
			}
		}

		/// <summary>
		/// These three call base.CreateContext directly, so the RestoreContext call made in this
		/// class's CreateContext override does not happen here.
		/// </summary>
		internal void restoreBaseContext(
			IGIS_ViewerParent    _parent,
			IGIS_Viewer          _viewer,
			DRAROVEL_RendererContext _context,
			Point                _shift,
			int                  _width,
			int                  _height,
			int                  _ppi,
			int                  _fontscale
		) {
			base.CreateContext( _parent, _viewer, _context, _shift, _width, _height, _ppi, _fontscale );
		}

		internal void createCanvasContext(
			IGIS_ViewerParent    _parent,
			IGIS_Viewer          _viewer,
			DRAROVEL_RendererContext _context,
			Point                _shift,
			int                  _width,
			int                  _height,
			int                  _ppi,
			int                  _fontscale
		) {
			base.CreateContext( _parent, _viewer, _context, _shift, _width, _height, _ppi, _fontscale );
		}

		internal void createSkiaObjectContext(
			IGIS_ViewerParent    _parent,
			IGIS_Viewer          _viewer,
			DRAROVEL_RendererContext _context,
			Point                _shift,
			int                  _width,
			int                  _height,
			int                  _ppi,
			int                  _fontscale
		) {
			base.CreateContext( _parent, _viewer, _context, _shift, _width, _height, _ppi, _fontscale );
		}
		#endregion

		/// <inheritdoc/>
		protected internal override void doDestroy() { // NOSONAR - avoid overeload warning
			// Frees the pen and brush extension objects before the base class tears down.
			object tmp = oPenExtensions;
			LorlaRel.RTL.__Global.FreeObject( ref tmp );
			oPenExtensions = tmp;
			tmp = oBrushExtensions;
			LorlaRel.RTL.__Global.FreeObject( ref tmp );
			oBrushExtensions = tmp;
			base.doDestroy();
		}

		#region public

		/// <inheritdoc/>
		public DRAROVEL_RendererSkiaSharp() { // NOSONAR
			// The native library is prepared before any Skia type below is touched.
			Internal.T_SkiaLibrary.Preload(); // Preload CanvasLib
			oPenExtensions   = new Internal.T_PenExtensions();
			oBrushExtensions = new Internal.T_BrushExtensions();

			appearance    = false;
			paintExtra    = false;
			BitmapInPlace = false;

			// Builds an SKImageInfo as a check of the native Skia binding. If that throws, the
			// renderer is removed from the renderer manager and the exception is passed on, so
			// construction fails.
			try {
				var info =
				new global::SkiaSharp.SKImageInfo(1, 1, global::SkiaSharp.SKColorType.Bgra8888, global::SkiaSharp.SKAlphaType.Premul);
			} catch(Exception) { //non compatible native build
				LorlaRel.RENNORIX.__Global.RendererManager().Remove("DRAROVEL_RendererSkiaSharp");
				throw;
			}

			// Reached only when the check above succeeded.
			LorlaRel.RENNORIX.__Global.SelfRegisterRenderers();
		}

		/// <inheritdoc/>
		public override DRAROVEL_RendererAbstract CreateInstance(
		) { // NOSONAR - avoid statement parser warning
			// Each call builds a new renderer with its own extension objects and no canvases.
			return new DRAROVEL_RendererSkiaSharp();
		}

		/// <inheritdoc/>
		public override void CreateContext(
			IGIS_ViewerParent _parent,
			IGIS_Viewer       _viewer,
			DRAROVEL_RendererContext _context,
			Point             _shift,
			int               _width,
			int               _height,
			int               _ppi,
			int               _fontscale
		) { // NOSONAR - avoid statement parser warning
			// After the base call, RestoreContext builds CanvasDefault. RestoreContext returns at
			// once while a default canvas exists, so the canvases are only rebuilt after
			// ReleaseContext has cleared it.
			base.CreateContext(
				_parent,
				_viewer,
				_context,
				_shift,
				_width,
				_height,
				_ppi,
				_fontscale
			);
			RestoreContext();
		}

		/// <inheritdoc/>
		public override void CreateContext(
			IGIS_ViewerParent _parent,
			IGIS_Viewer       _viewer,
			DRAROVEL_RendererContext _context,
			Point             _shift,
			int               _width,
			int               _height,
			int               _ppi,
			int               _fontscale,
			Rectangle         _tilerect
		) { // NOSONAR - avoid statement parser warning
			// Tiled variant: the base call gets the tile rectangle, then RestoreContext runs as
			// above.
			base.CreateContext(
				_parent,
				_viewer,
				_context,
				_shift,
				_width,
				_height,
				_ppi,
				_fontscale,
				_tilerect
			);
			RestoreContext();
		}

		/// <inheritdoc/>
		public override void CreatePrinterContext(
			Object            _canvas,
			int               _width,
			int               _height,
			int               _ppi,
			int               _fontscale
		) { // NOSONAR - avoid statement parser warning
			base.CreatePrinterContext(
				_canvas,
				_width,
				_height,
				_ppi,
				_fontscale
			);

			// The printer canvas is expected to be an SKCanvas; it becomes both the default and
			// the current canvas, and no on-demand layers are created here.
			CanvasDefault = new T_CanvasEncapsulation(
				_canvas as global::SkiaSharp.SKCanvas
			);
			CanvasBitmap  = CanvasDefault;
		}

		/// <inheritdoc/>
		public override void RestoreContext(
		) { // NOSONAR - avoid statement parser warning
			// Builds CanvasDefault and resets per-context state, but only when no default canvas
			// exists yet. A native DRAROVEL_SkiaObject context supplies its canvas directly. Any
			// other native type leaves CanvasDefault null, which makes RenderShape skip drawing
			// outside edit mode. Without a native context the base map bitmap is used, created and
			// cleared first when requested on demand; a base map that is not a DRAROVEL_Bitmap
			// makes it call Abort.
			if( CanvasDefault != null )
				return;

			if( Context.NativeDrawContext != null ) {
				if( Context.NativeDrawContext is DRAROVEL_SkiaObject ) {
					CanvasDefault = new T_CanvasEncapsulation(
						( Context.NativeDrawContext as DRAROVEL_SkiaObject ).Canvas
					);
				}
			} else if( Context != null ) {
				if( Context.BaseMapOnDemand ) {
					Context.AssignBaseMap(
						new DRAROVEL_Bitmap(
							Width,
							Height,
							BitmapFactory
						),
						true
					);
					( Context.BaseMap as DRAROVEL_Bitmap ).Clear(
						DRAROVEL_Color.None
					);
				}

				BitmapInPlace = Context.SourceDrawContext != null;
				if( Context.BaseMap is DRAROVEL_Bitmap ) {
					CanvasDefault = new T_CanvasEncapsulation(
						Context.BaseMap as DRAROVEL_Bitmap,
						Context.SourceDrawContext
					);
				} else
					LorlaRel.RTL.__Global.Abort();
			}

			// Reset whenever a default canvas is created: the current target, no editor or
			// transparent canvas, no anchor shape, and tolerances of 1 and 2 pixels.
			CanvasBitmap       = CanvasDefault;
			CanvasEditor       = null;
			CanvasTransparent  = null;
			LayerShapePosition = null;
			pathTolerance      = 1;
			selectionTolerance = 2;
		}

		/// <inheritdoc/>
		public override void ReleaseContext(
		) { // NOSONAR - avoid statement parser warning
			// Frees only the default canvas, since AfterDraw handles the layer canvases.
			// CanvasBitmap is dropped because it may point at the freed object.
			object tmp = CanvasDefault;
			LorlaRel.RTL.__Global.FreeObject( ref tmp );
			CanvasDefault = (T_CanvasEncapsulation)tmp;
			CanvasBitmap  = null;

			base.ReleaseContext();
		}

		/// <inheritdoc/>
		public override void PrepareHourglassContext(
		) { // NOSONAR - avoid statement parser warning
		}

		/// <inheritdoc/>
		public override void AfterDraw(
		) { // NOSONAR - avoid statement parser warning
			// Ends a pass. Each layer canvas is flushed and freed when its context layer is set,
			// and otherwise only dropped; the next prepare call rebuilds it. The default canvas is
			// flushed last when there is no native context, and it stays alive.
			object tmp;

			if( ( Context.Charts != null ) &&
			    ( CanvasCharts   != null )
			) {
				CanvasCharts.Flush( BitmapInPlace );
				tmp = CanvasCharts;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				CanvasCharts = (T_CanvasEncapsulation)tmp;
			} else
				CanvasCharts = null;

			if( ( Context.Labels != null ) &&
			    ( CanvasLabels   != null )
			) {
				CanvasLabels.Flush( BitmapInPlace );
				tmp = CanvasLabels;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				CanvasLabels = (T_CanvasEncapsulation)tmp;
			} else
				CanvasLabels = null;

			if( ( Context.Selection != null ) &&
			    ( CanvasSelection   != null )
			) {
				CanvasSelection.Flush( BitmapInPlace );
				tmp = CanvasSelection;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				CanvasSelection = (T_CanvasEncapsulation)tmp;
			} else
				CanvasSelection = null;

			if( ( Context.NativeDrawContext == null ) &&
			    ( CanvasDefault != null )
			)
				CanvasDefault.Flush( BitmapInPlace );
		}

		/// <inheritdoc/>
		public override void LockTransparent(
			int             _transparency
		) { // NOSONAR - avoid statement parser warning
			// One transparency level at a time: a second lock while one is active is ignored. A
			// value of 100 draws directly without an off-screen canvas.
			if( CanvasTransparent != null )
				return ;

			if( _transparency == 100 )
				return ;

			// A transparent off-screen canvas the size of the renderer, which stays the current
			// target until UnlockTransparent.
			CanvasTransparent = new T_CanvasEncapsulation(
				Width,
				Height,
				Context.SourceDrawContext
			);
			CanvasTransparent.Canvas.Clear(global::SkiaSharp.SKColors.Empty);
			CanvasTransparent.transparency = _transparency;

			CanvasBitmap = CanvasTransparent;
		}

		/// <inheritdoc/>
		public override void UnlockTransparent(
		) { // NOSONAR - avoid statement parser warning
			// Composites the off-screen canvas onto CanvasDefault with a DstIn colour filter. The
			// image keeps its colours and its alpha is multiplied by transparency * 255 / 100: 20
			// gives 51, so 20% opacity. The off-screen canvas is then freed and CanvasBitmap
			// returns to the default.
			if( CanvasTransparent == null )
				return;

			CanvasTransparent.Flush( BitmapInPlace );

			using (var paint = new global::SkiaSharp.SKPaint { ColorFilter = global::SkiaSharp.SKColorFilter.CreateBlendMode(global::SkiaSharp.SKColors.White.WithAlpha((byte)LorlaRel.RTL.__Global.RoundS(CanvasTransparent.transparency*255/(double)100)), global::SkiaSharp.SKBlendMode.DstIn) })
			{
				CanvasDefault.Canvas.DrawImage(
				  CanvasTransparent.Image,
				  new global::SkiaSharp.SKRect(
				      0,
				      0,
					  CanvasTransparent.Image.Width,
					  CanvasTransparent.Image.Height
					),
					new global::SkiaSharp.SKRect(
					  0,
					  0,
					  CanvasTransparent.Image.Width,
					  CanvasTransparent.Image.Height
					),
					paint
				);
			}

			object tmp = CanvasTransparent;
			LorlaRel.RTL.__Global.FreeObject( ref tmp );
			CanvasTransparent = (T_CanvasEncapsulation)tmp;

			CanvasBitmap = CanvasDefault;
		}

		/// <inheritdoc/>
		public override void RenderShape(
			Object                 _shp,
			bool                   _selectionOnly = false,
			DRAROVEL_RendererMultipassMode _outlineMode = DRAROVEL_RendererMultipassMode.Single
		) { // NOSONAR - avoid statement parser warning
			// Same as the overload below with no source shape, so LayerShapePosition is null and
			// fills anchor at 0,0.
			RenderShape(
			  _shp, null, _selectionOnly, _outlineMode
			);
		}

		/// <inheritdoc/>
		public override void RenderShape(
			Object                   _shp,
			Object                   _source,
			bool                     _selectionOnly = false,
			DRAROVEL_RendererMultipassMode _outlineMode = DRAROVEL_RendererMultipassMode.Single
		) { // NOSONAR - avoid statement parser warning
			// A null shape, or no default canvas outside edit mode, draws nothing.
			if( _shp == null )
				return;

			if( ( !isEditing ) &&
			    ( CanvasDefault == null )
			)
				return;

			T_CanvasEncapsulation oldCanvas = CanvasBitmap;

			// Target priority is the editor canvas in edit mode, then an active transparent
			// canvas, then the default; the previous target is restored in finally.
			if( isEditing ) {
				CanvasBitmap = CanvasEditor;
			} else if( CanvasTransparent != null ) {
				CanvasBitmap = CanvasTransparent;
			} else {
				CanvasBitmap = CanvasDefault;
			}

			try {
				var typ = ( _shp as DRAROVEL_Shape ).ShapeType ;
				switch (typ)
				{
					case DRAROVEL_ShapeType.Point :
						renderShapeMarker(
							_shp as DRAROVEL_ShapePoint,
							_source as DRAROVEL_ShapePoint,
							_selectionOnly
						);

						break ;
					case DRAROVEL_ShapeType.MultiPoint :
						renderShapeMarker(
							_shp as DRAROVEL_ShapeMultiPoint,
							_source as DRAROVEL_ShapeMultiPoint,
							_selectionOnly
						);

						break ;
					case DRAROVEL_ShapeType.Arc :
						renderShapeLine(
							_shp as DRAROVEL_ShapeArc,
							_source as DRAROVEL_ShapeArc,
							_selectionOnly,
							_outlineMode
						);

						break ;
					case DRAROVEL_ShapeType.Polygon :
						// Polygons pass part -1, meaning all parts in one path.
						renderShapeArea(
						  _shp as DRAROVEL_ShapePolygon,
							_source as DRAROVEL_ShapePolygon,
							_selectionOnly,
							-1
						);

						break ;
					case DRAROVEL_ShapeType.MultiPatch :
						renderShapeArea(
							_shp as DRAROVEL_ShapeMultiPatch,
							_source as DRAROVEL_ShapeMultiPatch,
							_selectionOnly
						);

						break ;
					// Complex shapes are handled in the default branch; any other type draws
					// nothing.
					default:
						if( typ == DRAROVEL_ShapeType.Complex ) {
							renderShapeComplex(
							  _shp as DRAROVEL_ShapeComplex,
								_source as DRAROVEL_ShapeComplex,
								_selectionOnly,
								_outlineMode
							);
						}
						break ;
				}

			} finally {
				CanvasBitmap = oldCanvas;
			}
		}

		/// <inheritdoc/>
		public override void RenderLabel(
			Object _shp
		) { // NOSONAR - avoid statement parser warning
			// Draws one shape label onto CanvasLabels, with the shape itself as the fill anchor.
			// Every type uses the general label routine except Arc, whose overload can follow the
			// line. The point array is discarded, and the anchor and previous canvas are reset in
			// finally.
			Point[] points = null;

			prepareLabel() ;
			T_CanvasEncapsulation oldCanvas = CanvasBitmap;

			LayerShapePosition = _shp;
			try {
				CanvasBitmap = CanvasLabels;
				var typ = ( _shp as DRAROVEL_Shape ).ShapeType ;
				switch (typ)
				{
					case DRAROVEL_ShapeType.Point :
						renderShapeLabel(
							_shp as DRAROVEL_Shape,
							false,
							ref points
						) ;
						break;
					case DRAROVEL_ShapeType.MultiPoint :
						renderShapeLabel(
							_shp as DRAROVEL_Shape,
							false,
							ref points
						) ;
						break;
					case DRAROVEL_ShapeType.Arc :
						renderShapeLabel(
							_shp as DRAROVEL_ShapeArc,
							false,
							ref points
						) ;
						break;
					case DRAROVEL_ShapeType.Polygon :
						renderShapeLabel(
							_shp as DRAROVEL_Shape,
							false,
							ref points
						) ;
						break;
					case DRAROVEL_ShapeType.MultiPatch :
						renderShapeLabel(
							_shp as DRAROVEL_Shape,
							false,
							ref points
						) ;
						break;
					default:
						if( typ == DRAROVEL_ShapeType.Complex ) {
							renderShapeLabel(
								_shp as DRAROVEL_Shape,
								false,
								ref points
							) ;
						}
						break;
				}
			} finally {
				LayerShapePosition = null;
				CanvasBitmap = oldCanvas;
			}
		}

		/// <inheritdoc/>
		public override void RenderLabel(
			Object         _shp,
			ref Point[] _points
		) { // NOSONAR - avoid statement parser warning
			// Variant that asks the label routines to keep their points: the array is emptied
			// first and handed to them with _savePoints set. LayerShapePosition is not set here.
			prepareLabel();

			T_CanvasEncapsulation oldCanvas = CanvasBitmap;

			try {
				CanvasBitmap = CanvasLabels;
				System.Array.Resize<Point>(
					ref _points,
					0
				);
				var typ = ( _shp as DRAROVEL_Shape ).ShapeType;
				switch (typ)
				{
					case DRAROVEL_ShapeType.Point :
						renderShapeLabel(
							_shp as DRAROVEL_Shape,
							true,
							ref _points
						) ;
						break;
					case DRAROVEL_ShapeType.MultiPoint :
						renderShapeLabel(
							_shp as DRAROVEL_Shape,
							true,
							ref _points
						) ;
						break;
					case DRAROVEL_ShapeType.Arc :
						renderShapeLabel(
							_shp as DRAROVEL_ShapeArc,
							true,
							ref _points
						) ;
						break;
					case DRAROVEL_ShapeType.Polygon :
						renderShapeLabel(
							_shp as DRAROVEL_Shape,
							true,
							ref _points
						) ;
						break;
					case DRAROVEL_ShapeType.MultiPatch :
						renderShapeLabel(
							_shp as DRAROVEL_Shape,
							true,
							ref _points
						) ;
						break;
					default:
						if( typ == DRAROVEL_ShapeType.Complex ) {
							renderShapeLabel(
								_shp as DRAROVEL_Shape,
								true,
								ref _points
							) ;
						}
						break;
				}
			} finally {
				CanvasBitmap = oldCanvas;
			}
		}

		/// <summary>
		/// Draws the shape's chart through GisDrawChart, centred on the shape's point on surface.
		/// A chart with no size or no values draws nothing.
		/// </summary>
		internal void renderShapeChart(
			DRAROVEL_Shape _shp
		) {
			if( _shp == null )
				return;
			DRAROVEL_ParamsChart prm = _shp.Params.Chart;
			if( ( prm.Size == 0 ) || LorlaRel.RTL.__Global.IsStringEmpty( prm.Values ) )
				return;

			DRAROVEL_Point pt = _shp.PointOnShape();
			Point center = new Point(
				(int)LorlaRel.RTL.__Global.RoundS( ( pt.X + FExtentX ) * FZoom ),
				(int)LorlaRel.RTL.__Global.RoundS( ( -pt.Y + FExtentY ) * FZoom ) );
			// The chart size is converted from twips to pixels; the centre above is PointOnShape
			// in screen pixels.
			LorlaRel.RENNORIX.__Global.GisDrawChart( this, center, TwipsToPixels( prm.Size ),
			                                        prm.Style, prm.ValuesInternal, prm.ColorsInternal );
		}

		/// <inheritdoc/>
		public override void RenderChart(
			Object _shp
		) { // NOSONAR - avoid statement parser warning
			// Draws the chart onto CanvasCharts, made on first use, and restores the previous
			// target afterwards.
			prepareChart() ;

			T_CanvasEncapsulation oldCanvas = CanvasBitmap;

			try {
				CanvasBitmap = CanvasCharts;
				renderShapeChart(
					_shp as DRAROVEL_Shape
				);

			} finally {
				CanvasBitmap = oldCanvas;
			}
		}

		/// <inheritdoc/>
		public override void RenderShapeFlashed(
			Object                 _shp
		) { // NOSONAR - avoid statement parser warning
			// Redraws the shape in selection-only mode with appearance set, so only the selection
			// pass runs. prepareSelection then receives paintExtra as its select flag, which
			// outside PaintExtra is false and gives full opacity.
			appearance = true;
			try {
				RenderShape(
				  _shp, true,
				  DRAROVEL_RendererMultipassMode.Single
				);
			}	finally {
				appearance = false;
			}
		}

		/// <inheritdoc/>
		public override Object RenderBitmapBegin(
		) { // NOSONAR - avoid statement parser warning
			// No handle is needed; RenderBitmap does not read it.
			return null;
		}

		/// <inheritdoc/>
		public override void RenderBitmapEnd(
			Object            _handle
		) { // NOSONAR - avoid statement parser warning
		}

		/// <inheritdoc/>
		public override void RenderBitmap(
			Object            _handle,
			Int32[]        _bmp,
			Point          _size,
			Rectangle         _dst,
			DRAROVEL_BitmapFormat   _format,
			DRAROVEL_BitmapLinesOrder _order
		) { // NOSONAR - avoid statement parser warning
			// Copies _size.X * _size.Y pixels from the array into a new bitmap using the given
			// format and line order, draws it stretched to _dst, and frees the bitmap in finally.
			// The array must hold at least that many values.
			DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap( _size.X, _size.Y, BitmapFactory );
			try {
				Int32[] data = null;
				bmp.LockPixels( ref data, true, _format, _order );
				try {
					Array.Copy( _bmp, data, _size.X * _size.Y );
				}
				finally {
					bmp.UnlockPixels();
				}

				RenderBitmap( _handle, bmp, _dst, false );
			}
			finally {
				object tmp = bmp;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				bmp = (DRAROVEL_Bitmap)tmp;
			}
		}

		/// <inheritdoc/>
		public override void RenderBitmap(
			Object            _handle,
			DRAROVEL_Bitmap       _bmp,
			Rectangle         _dst,
			bool              _antialias
		) { // NOSONAR - avoid statement parser warning
			T_CanvasEncapsulation drawOn;

			// Draws into the transparent canvas while one is locked, otherwise into the current
			// one, stretching the whole bitmap onto _dst.
			if( CanvasTransparent != null )
				drawOn = CanvasTransparent;
			else
				drawOn = CanvasBitmap;

			drawOn.DrawImage(
			  _bmp.GetData(BitmapFactory, null) as global::SkiaSharp.SKImage,
			  new global::SkiaSharp.SKRect( 0, 0, _bmp.Width, _bmp.Height ),
			  new global::SkiaSharp.SKRect( _dst.Left, _dst.Top, _dst.Right, _dst.Bottom )
			);
		}

		/// <inheritdoc/>
		public override DRAROVEL_RendererAbstractCache PrepareBitmapCache(
			Int32[]        _bmp,
			DRAROVEL_Extent       _extent,
			Point          _size,
			Int32             _serial,
			DRAROVEL_BitmapFormat   _format,
			DRAROVEL_BitmapLinesOrder _order
		) { // NOSONAR - avoid statement parser warning
			DRAROVEL_Bitmap bmp;
			Int32[] data = null;

			// Builds a cache holding its own bitmap filled from the pixel array, along with the
			// extent, size and serial.
			DRAROVEL_RendererAbstractCache rnd = new DRAROVEL_RendererSkiaSharpCache(
				_extent,
				_size,
				_serial
			);

			bmp = new DRAROVEL_Bitmap(
				_size.X,
				_size.Y,
				true
			);
			bmp.LockPixels( ref data, true, _format, _order );
			try {
				Array.Copy( _bmp, data, _size.X * _size.Y );
			}
			finally {
				bmp.UnlockPixels();
			}
			( rnd as DRAROVEL_RendererSkiaSharpCache ).bmp = bmp;
			return rnd;
		}

		/// <inheritdoc/>
		public override void RenderBitmapCache(
			Object _handle,
			DRAROVEL_RendererAbstractCache _cache,
			Rectangle             _dst
		) { // NOSONAR - avoid statement parser warning
			// Draws the cached bitmap stretched onto _dst, into the transparent canvas when one is
			// locked.
			T_CanvasEncapsulation drawOn;

			if( CanvasTransparent != null )
				drawOn = CanvasTransparent;
			else
				drawOn = CanvasBitmap;

			drawOn.DrawImage(
			  ( _cache as DRAROVEL_RendererSkiaSharpCache ).bmp.GetData(BitmapFactory, null) as global::SkiaSharp.SKImage,
			  new global::SkiaSharp.SKRect( 0, 0, ( _cache as DRAROVEL_RendererSkiaSharpCache ).bmp.Width, ( _cache as DRAROVEL_RendererSkiaSharpCache ).bmp.Height ),
			  new global::SkiaSharp.SKRect( _dst.Left, _dst.Top, _dst.Right, _dst.Bottom )
			);
		}

		/// <inheritdoc/>
		public override void RenderEditor(
			Object _context
		) { // NOSONAR - avoid statement parser warning
			// Draws the editor overlay only when a viewer is editing a current shape; the shape's
			// layer is pointed at this renderer before drawEditor runs.
			if( ( Viewer != null ) &&
			    ( Viewer.Editor.InEdit ) &&
			    ( Viewer.Editor.CurrentShape != null )
			) {
				( Viewer.Editor.CurrentShape as DRAROVEL_Shape ).Layer.Renderer = this;
				drawEditor(
					_context,
					Viewer.Editor.CurrentShape as DRAROVEL_Shape
				);
			}
		}

		/// <inheritdoc/>
		public override void PaintExtra(
			Object       _sender,
			Object    _context,
			DRAROVEL_RendererEvent _event
		) { // NOSONAR - avoid statement parser warning
			// Runs a renderer paint handler on the given context. The default, current and
			// selection canvases are saved, and a canvas for the context becomes both default and
			// current. Selection is cleared so prepareSelection, with paintExtra set, paints
			// selections straight into that canvas. The handler runs only if a canvas was made,
			// and finally resets paintExtra, releases the context canvas and restores the three
			// fields.
			PaintExtraData m = default;

			T_CanvasEncapsulation  default_context;
			T_CanvasEncapsulation  bitmap_context;
			T_CanvasEncapsulation  selection_context;

			m.renderer = this;
			m._context = _context;
			m._sender  = _sender;

			if( _event != null ) {
				default_context   = CanvasDefault;
				bitmap_context    = CanvasBitmap;
				selection_context = CanvasSelection;
				createPaintExtraContext( ref m );
				try {
					if( CanvasBitmap != null ) {
						paintExtra = true;
						CanvasDefault   = CanvasBitmap;
						CanvasSelection = null;
						_event(
							m._sender,
							new DRAROVEL_RendererEventArgs( this, DRAROVEL_DrawMode.All )
						) ;
					}
				} finally {
					paintExtra = false;
					releasePaintExtraContext( ref m );
					CanvasDefault   = default_context;
					CanvasBitmap    = bitmap_context;
					CanvasSelection = selection_context;
				}
			}
		}

		/// <inheritdoc/>
		public override void PaintExtra(
			Object     _sender,
			Object     _context,
			DRAROVEL_PaintEvent _event
		) { // NOSONAR - avoid statement parser warning
			// Runs a GDI+ paint handler. createPaintGraphics supplies a Graphics for the context,
			// and the handler runs only if one was made. releasePaintGraphics then copies the
			// result back and disposes what was created.
			PaintGraphicsData m = default;

			m._context = _context;
			m._sender  = _sender;
			m.renderer = this;

			if( _event != null ) {
				createPaintGraphics( ref m );
				try {
					if( m.gr != null )
						_event(
							m._sender,
							new DRAROVEL_PaintEventArgs( m.gr )
						) ;
				} finally {
					releasePaintGraphics( ref m );
				}
			}
		}

		/// <inheritdoc/>
		public override void Update(
		) { // NOSONAR - avoid statement parser warning
		}

		/// <inheritdoc/>
		public override void Flush(
		) { // NOSONAR - avoid statement parser warning
			// Flushes and frees the default canvas, then wraps Context.BaseMap again and makes it
			// current.
			CanvasDefault.Flush( BitmapInPlace );
			object tmp = CanvasDefault;
			LorlaRel.RTL.__Global.FreeObject( ref tmp );
			CanvasDefault = (T_CanvasEncapsulation)tmp;
			CanvasDefault = new T_CanvasEncapsulation(
					Context.BaseMap as DRAROVEL_Bitmap,
					Context.SourceDrawContext
				);
			CanvasBitmap   = CanvasDefault;
		}

		/// <inheritdoc/>
		public override void ViewerDrawBackground(
			Object _canvas,
			Int32      _width,
			Int32      _height ,
			DRAROVEL_Color _color
		) { // NOSONAR - avoid statement parser warning
			// Clears an SKCanvas to the colour; any other canvas type is left untouched.
			var c = _canvas as global::SkiaSharp.SKCanvas;
			if (c != null) {
				c.Clear(new global::SkiaSharp.SKColor(_color.R, _color.G, _color.B, _color.A));
			}
		}

		/// <inheritdoc/>
		public override Object ViewerCreateTemporaryPaint(
		 Int32                  _width ,
		 Int32                  _height ,
		 object                 _context
		) { // NOSONAR - avoid statement parser warning
			global::SkiaSharp.SKPixmap pm;

			Object result = new DRAROVEL_SkiaObject();
			// Without a context, the buffer owns a new bitmap. With a DRAROVEL_Bitmap it borrows that
			// bitmap and never frees it.
			if( _context == null ) {
				(result as DRAROVEL_SkiaObject).Bitmap = new DRAROVEL_Bitmap(
					_width, _height, BitmapFactory );
				(result as DRAROVEL_SkiaObject).ownsBitmap = true;
				// If the image exposes no pixel map, the object is returned without Surface or
				// Canvas, and the other temporary-paint methods then return early on their null
				// checks.
				pm = ( ( result as DRAROVEL_SkiaObject ).Bitmap.GetData(BitmapFactory, null) as global::SkiaSharp.SKImage ).PeekPixels();
				if (pm == null) return result;
				(result as DRAROVEL_SkiaObject).Surface = global::SkiaSharp.SKSurface.Create(pm);
				(result as DRAROVEL_SkiaObject).Canvas = (result as DRAROVEL_SkiaObject).Surface.Canvas;
			} else if( _context is DRAROVEL_Bitmap ) {
				(result as DRAROVEL_SkiaObject).Bitmap = (_context as DRAROVEL_Bitmap );
				(result as DRAROVEL_SkiaObject).ownsBitmap = false;
				if (DRAROVEL_Bitmap.IsNilOrEmpty((result as DRAROVEL_SkiaObject).Bitmap)) return result;
				pm = ( ( result as DRAROVEL_SkiaObject ).Bitmap.GetData(BitmapFactory, null) as global::SkiaSharp.SKImage ).PeekPixels();
				if (pm == null) return result;
				(result as DRAROVEL_SkiaObject).Surface = global::SkiaSharp.SKSurface.Create(pm);
				(result as DRAROVEL_SkiaObject).Canvas = (result as DRAROVEL_SkiaObject).Surface.Canvas;
			}
			return result;
		}

		/// <inheritdoc/>
		public override object ViewerCreateTemporaryPaint(
		 DRAROVEL_Bitmap            _context
		) { // NOSONAR - avoid statement parser warning
			global::SkiaSharp.SKPixmap pm;

			Object result;

			// A null bitmap gives no paint object. Otherwise the bitmap is borrowed, and a surface
			// is made over its pixels only when they can be peeked.
			if( _context == null ) {
				result = null ;
				return result;
			}

			result = new DRAROVEL_SkiaObject();
			(result as DRAROVEL_SkiaObject).Bitmap = _context;
			(result as DRAROVEL_SkiaObject).ownsBitmap = false;
			pm = ( ( result as DRAROVEL_SkiaObject ).Bitmap.GetData(BitmapFactory, null) as global::SkiaSharp.SKImage ).PeekPixels();
			if (pm != null)
			{
				(result as DRAROVEL_SkiaObject).Surface = global::SkiaSharp.SKSurface.Create(pm);
				(result as DRAROVEL_SkiaObject).Canvas = (result as DRAROVEL_SkiaObject).Surface.Canvas;
			}
			return result;
		}

		/// <inheritdoc/>
		public override void ViewerFreeTemporaryPaint(
			ref object             _paint
		) { // NOSONAR - avoid statement parser warning
			// Releases a paint made by ViewerCreateTemporaryPaint: the canvas reference is dropped
			// and the surface freed. The bitmap is freed only when owned and otherwise just
			// detached, and the wrapper itself is freed last. A value that is not a
			// DRAROVEL_SkiaObject is ignored.
			if (_paint is DRAROVEL_SkiaObject) {
			  (_paint as DRAROVEL_SkiaObject).Canvas = null;
			  object tmp = (_paint as DRAROVEL_SkiaObject).Surface;
			  LorlaRel.RTL.__Global.FreeObject(ref tmp);
			  (_paint as DRAROVEL_SkiaObject).Surface = (global::SkiaSharp.SKSurface)tmp;
				if ((_paint as DRAROVEL_SkiaObject).ownsBitmap) {
				  tmp = (_paint as DRAROVEL_SkiaObject).Bitmap;
				  LorlaRel.RTL.__Global.FreeObject(ref tmp);
				  (_paint as DRAROVEL_SkiaObject).Bitmap = (DRAROVEL_Bitmap)tmp;
				} else {
					(_paint as DRAROVEL_SkiaObject).Bitmap = null;
				}
			  tmp = _paint;
			  LorlaRel.RTL.__Global.FreeObject(ref tmp);
			  _paint = (object)tmp;
			}
		}

		/// <inheritdoc/>
		public override void ViewerFreeTemporaryPaint(
			ref object             _paint,
			DRAROVEL_Bitmap            _bitmap
		) { // NOSONAR - avoid statement parser warning
			// Copies the surface into _bitmap as a raster snapshot, then releases the paint like
			// the overload above. When the value is not a Skia paint, has no surface, or _bitmap
			// is null, it returns without releasing anything.
			if (!(_paint is DRAROVEL_SkiaObject)) return;
			if ((_paint as DRAROVEL_SkiaObject).Surface == null) return;
			if (_bitmap == null) return;

			_bitmap.SetData(BitmapFactory, (_paint as DRAROVEL_SkiaObject).Surface.Snapshot().ToRasterImage());

			object tmp = (_paint as DRAROVEL_SkiaObject).Surface;
			LorlaRel.RTL.__Global.FreeObject(ref tmp);
			(_paint as DRAROVEL_SkiaObject).Surface = (global::SkiaSharp.SKSurface)tmp;
			if ((_paint as DRAROVEL_SkiaObject).ownsBitmap) {
			  tmp = (_paint as DRAROVEL_SkiaObject).Bitmap;
			  LorlaRel.RTL.__Global.FreeObject(ref tmp);
			  (_paint as DRAROVEL_SkiaObject).Bitmap = (DRAROVEL_Bitmap)tmp;
			} else {
				(_paint as DRAROVEL_SkiaObject).Bitmap = null;
			}

			tmp = _paint;
			LorlaRel.RTL.__Global.FreeObject(ref tmp);
			_paint = (object)tmp;
		}

		/// <inheritdoc/>
		public override void ViewerFlushTemporaryPaint(
		    Object           _canvas,
		    Int32            _width ,
		    Int32            _height ,
		    object           _paint  ,
		    Rectangle        _rect
		) { // NOSONAR - avoid statement parser warning
			// Draws a raster snapshot of the paint's surface onto an SKCanvas, stretched into
			// _rect; other canvas or paint types do nothing.
			var c = _canvas as global::SkiaSharp.SKCanvas;
			if (c == null) return;
			if (!(_paint is DRAROVEL_SkiaObject)) return;
			if ((_paint as DRAROVEL_SkiaObject).Surface == null) return;
			var img = (_paint as DRAROVEL_SkiaObject).Surface.Snapshot().ToRasterImage();
			c.DrawImage(img, new global::SkiaSharp.SKRect(0, 0, img.Width, img.Height),
				new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), null);
		}

		/// <inheritdoc/>
		public override void ViewerFlushTemporaryPaint(
		    Object           _canvas,
		    Int32            _width ,
		    Int32            _height ,
		    object           _paint  ,
		    object           _fullcache  ,
		    Rectangle        _rect
		) { // NOSONAR - avoid statement parser warning
			// Draws the full-cache bitmap instead of the paint, stretched into _rect, when both an
			// SKCanvas and a non-empty cache bitmap are present.
			var c = _canvas as global::SkiaSharp.SKCanvas;
			if (c == null) return;
			if (!(_fullcache is DRAROVEL_Bitmap)) return;
			if (DRAROVEL_Bitmap.IsNilOrEmpty((_fullcache as DRAROVEL_Bitmap))) return;
			var img = (_fullcache as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
			c.DrawImage(img, new global::SkiaSharp.SKRect(0, 0, (_fullcache as DRAROVEL_Bitmap).Width, (_fullcache as DRAROVEL_Bitmap).Height),
				new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), null);
		}

		/// <inheritdoc/>
		public override void ViewerBeginDrawOnTemporaryPaint(
		    Object           _paint,
		    DRAROVEL_Color _color
		) { // NOSONAR - avoid statement parser warning
			// Clears the paint's canvas to transparent before drawing on it.
			if (!(_paint is DRAROVEL_SkiaObject)) return;
			if (((DRAROVEL_SkiaObject)_paint).Canvas == null) return;
			((DRAROVEL_SkiaObject)_paint).Canvas.Clear(global::SkiaSharp.SKColor.Empty);
		}

		/// <inheritdoc/>
		public override void ViewerStretchBitmapFast(
		    Object           _bitmap,
		    Object           _paint  ,
		    Rectangle        _rect
		) { // NOSONAR - avoid statement parser warning
			// Draws the whole bitmap stretched into _rect onto either a Skia paint's canvas or a
			// bare SKCanvas. An empty bitmap, or a paint without a canvas, draws nothing.
			if (!(_bitmap is DRAROVEL_Bitmap)) return;
			if (DRAROVEL_Bitmap.IsNilOrEmpty((_bitmap as DRAROVEL_Bitmap))) return;

			if (_paint is DRAROVEL_SkiaObject)
			{
				if (((DRAROVEL_SkiaObject)_paint).Canvas == null) return;
				var img = (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
				((DRAROVEL_SkiaObject)_paint).Canvas.DrawImage(img, new global::SkiaSharp.SKRect(0, 0, (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
					new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), null);
			} else if (_paint is global::SkiaSharp.SKCanvas)
			{
				var img = (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
				((global::SkiaSharp.SKCanvas)_paint).DrawImage(img, new global::SkiaSharp.SKRect(0, 0, (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
					new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), null);
			}
		}

		/// <inheritdoc/>
		public override void ViewerStretchBitmapFast(
		    Object           _bitmap,
		    Object           _paint  ,
		    Rectangle        _rect   ,
		    Int32            _transparency
		) { // NOSONAR - avoid statement parser warning
			// As above, with a DstIn filter that scales the bitmap's alpha by _transparency
			// percent: 100 leaves it unchanged (alpha 255) and 20 gives 51.
			if (!(_bitmap is DRAROVEL_Bitmap)) return;
			if (DRAROVEL_Bitmap.IsNilOrEmpty((_bitmap as DRAROVEL_Bitmap))) return;

			if (_paint is DRAROVEL_SkiaObject)
			{
				if (((DRAROVEL_SkiaObject)_paint).Canvas == null) return;
				using (var paint = new global::SkiaSharp.SKPaint { ColorFilter = global::SkiaSharp.SKColorFilter.CreateBlendMode(global::SkiaSharp.SKColors.White.WithAlpha((byte)LorlaRel.RTL.__Global.RoundS(_transparency*255/(double)100)), global::SkiaSharp.SKBlendMode.DstIn) })
				{
					var img = (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
					((DRAROVEL_SkiaObject)_paint).Canvas.DrawImage(img, new global::SkiaSharp.SKRect(0, 0, (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
						new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), paint);
				}
			} else if (_paint is global::SkiaSharp.SKCanvas)
			{
				using (var paint = new global::SkiaSharp.SKPaint { ColorFilter = global::SkiaSharp.SKColorFilter.CreateBlendMode(global::SkiaSharp.SKColors.White.WithAlpha((byte)LorlaRel.RTL.__Global.RoundS(_transparency*255/(double)100)), global::SkiaSharp.SKBlendMode.DstIn) })
				{
					var img = (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
					((global::SkiaSharp.SKCanvas)_paint).DrawImage(img, new global::SkiaSharp.SKRect(0, 0, (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
						new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), paint);
				}
			}
		}

		/// <inheritdoc/>
		public override void ViewerBlendBitmaps(
		    Object           _bitmap,
		    Object           _paint  ,
		    Int32            _transparency,
				Boolean          _merge_alpha
		) { // NOSONAR - avoid statement parser warning
			// Blends the whole bitmap onto the paint's canvas at its own size from 0,0, with its
			// alpha scaled by _transparency percent through the same DstIn filter.
			if (!(_bitmap is DRAROVEL_Bitmap)) return;
			if (DRAROVEL_Bitmap.IsNilOrEmpty((_bitmap as DRAROVEL_Bitmap))) return;
			if (!(_paint is DRAROVEL_SkiaObject)) return;
			if (((DRAROVEL_SkiaObject)_paint).Canvas == null) return;

			using (var paint = new global::SkiaSharp.SKPaint { ColorFilter = global::SkiaSharp.SKColorFilter.CreateBlendMode(global::SkiaSharp.SKColors.White.WithAlpha((byte)LorlaRel.RTL.__Global.RoundS(_transparency*255/(double)100)), global::SkiaSharp.SKBlendMode.DstIn) })
			{
				var img = (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
				((DRAROVEL_SkiaObject)_paint).Canvas.DrawImage(img, new global::SkiaSharp.SKRect(0, 0, (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
					new global::SkiaSharp.SKRect(0, 0, (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height), paint);
			}
		}

		/// <inheritdoc/>
		public override void ViewerBlendLabelBitmaps(
		    Object           _bitmap       ,
		    Object           _paint        ,
				Boolean          _merge_alpha
		) { // NOSONAR - avoid statement parser warning
			// Labels are blended at 100%, so the filter leaves them unchanged.
			ViewerBlendBitmaps(_bitmap, _paint, 100, _merge_alpha);
		}

		/// <inheritdoc/>
		public override Object ViewerCreateFullCache(
		    int         _width  ,
		    int         _height ,
		    Object      _paint  ,
		    Object      _addObj
		) { // NOSONAR - avoid statement parser warning
			// The paint's own bitmap is returned as the full cache, the same object rather than a
			// copy. Returns null when the paint has no non-empty bitmap.
			object result = null;
			if (!(_paint is DRAROVEL_SkiaObject)) return result;
			if ((_paint as DRAROVEL_SkiaObject).Bitmap == null) return result;
			if (DRAROVEL_Bitmap.IsNilOrEmpty((_paint as DRAROVEL_SkiaObject).Bitmap)) return result;
			result = (_paint as DRAROVEL_SkiaObject).Bitmap;
			return result;
		}

		/// <inheritdoc/>
		public override void ViewerFlushToFullCache(
		    ref object       _paint   ,
		    DRAROVEL_Bitmap      _fullcache
		) { // NOSONAR - avoid statement parser warning
			// Replaces the cache bitmap's data with a raster snapshot of the paint's surface; a
			// missing surface or empty cache does nothing.
			if (!(_paint is DRAROVEL_SkiaObject)) return;
			if ((_paint as DRAROVEL_SkiaObject).Surface == null) return;
			if (DRAROVEL_Bitmap.IsNilOrEmpty(_fullcache)) return;
			_fullcache.SetData(BitmapFactory, (_paint as DRAROVEL_SkiaObject).Surface.Snapshot().ToRasterImage());
		}

		/// <inheritdoc/>
		public override void ViewerStretchBitmapFastEx(
		    Object           _bitmap  ,
		    Object           _paint   ,
		    Rectangle        _rect
		) { // NOSONAR - avoid statement parser warning
			// Behaves exactly like ViewerStretchBitmapFast.
			ViewerStretchBitmapFast(_bitmap, _paint, _rect);
		}

		/// <inheritdoc/>
		public override void ViewerDrawCacheEx(
		    Object           _cache   ,
		    Object           _paint   ,
				Rectangle        _rect
		) { // NOSONAR - avoid statement parser warning
			// Draws a cache bitmap stretched into _rect, but only on an SKCanvas; other paint
			// types are ignored.
			if( !(_cache is DRAROVEL_Bitmap) ) return;
			if (DRAROVEL_Bitmap.IsNilOrEmpty(_cache as DRAROVEL_Bitmap)) return;
			if (!(_paint is global::SkiaSharp.SKCanvas)) return;
			var img = (_cache as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
			((global::SkiaSharp.SKCanvas)_paint).DrawImage(img,
				new global::SkiaSharp.SKRect(0, 0, (_cache as DRAROVEL_Bitmap).Width, (_cache as DRAROVEL_Bitmap).Height),
				new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), null);
		}

		/// <inheritdoc/>
		public override void ViewerDrawCacheEx(
		    Object           _cache   ,
		    Object           _paint   ,
				Rectangle        _rect    ,
				Int32            _transparency
		) { // NOSONAR - avoid statement parser warning
			// As above, with the bitmap's alpha scaled by _transparency percent.
			if( !(_cache is DRAROVEL_Bitmap) ) return;
			if (DRAROVEL_Bitmap.IsNilOrEmpty(_cache as DRAROVEL_Bitmap)) return;
			if (!(_paint is global::SkiaSharp.SKCanvas)) return;
			using (var paint = new global::SkiaSharp.SKPaint { ColorFilter = global::SkiaSharp.SKColorFilter.CreateBlendMode(global::SkiaSharp.SKColors.White.WithAlpha((byte)LorlaRel.RTL.__Global.RoundS(_transparency*255/(double)100)), global::SkiaSharp.SKBlendMode.DstIn) })
			{
				var img = (_cache as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
				((global::SkiaSharp.SKCanvas)_paint).DrawImage(img, new global::SkiaSharp.SKRect(0, 0, (_cache as DRAROVEL_Bitmap).Width, (_cache as DRAROVEL_Bitmap).Height),
					new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), paint);
			}
		}

		/// <inheritdoc/>
		public override void ViewerDrawProgressBitmapEx(
		    Object           _bitmap  ,
		    Object           _paint   ,
		    Rectangle        _rect
		) { // NOSONAR - avoid statement parser warning
			// Draws a progress bitmap stretched into _rect on an SKCanvas.
			if( !(_bitmap is DRAROVEL_Bitmap) ) return;
			if (DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap as DRAROVEL_Bitmap)) return;
			if (!(_paint is global::SkiaSharp.SKCanvas)) return;
			var img = (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as global::SkiaSharp.SKImage;
			((global::SkiaSharp.SKCanvas)_paint).DrawImage(img, new global::SkiaSharp.SKRect(0, 0, (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
				new global::SkiaSharp.SKRect(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom), null);
		}

		/// <inheritdoc/>
		public override Boolean OnPaintIsActive(
		) { // NOSONAR - avoid statement parser warning
			return true;
		}

		/// <inheritdoc/>
		public override void OnPaintDrawTransparentControl(
		    object    _context  ,
		    object    _bitmap   ,
		    int       _x        ,
		    int       _y
		) { // NOSONAR - avoid statement parser warning
			// Copies a GDI+ bitmap into a new SKBitmap, draws it at _x,_y on the canvas, flushes
			// the canvas and disposes the copy. Other context or bitmap types are ignored.
			if (!(_context is global::SkiaSharp.SKCanvas)) return;
			if (!(_bitmap is System.Drawing.Bitmap)) return;

			var bitmap = bitmapToSKBitmap((System.Drawing.Bitmap)_bitmap);
			if (bitmap == null) return;

			try
			{
				((global::SkiaSharp.SKCanvas)_context).DrawBitmap(bitmap, _x, _y, null);
				((global::SkiaSharp.SKCanvas)_context).Flush();
			} finally {
				bitmap.Dispose();
			}
		}

		/// <inheritdoc/>
		public override String FriendlyName(
		) { // NOSONAR - avoid statement parser warning
			return "Skia";
		}

		/// <inheritdoc/>
		public override Object CanvasNative(
		) { // NOSONAR - avoid statement parser warning
			// The SKCanvas of the current target.
			return CanvasBitmap.Canvas;
		}

		/// <inheritdoc/>
		public override void CanvasFontMetrics(
			ref Char      _break_char,
		  ref int       _height,
		  ref int       _ascent,
		  ref Boolean   _true_type
		) { // NOSONAR - avoid statement parser warning
		}

		/// <inheritdoc/>
		public override float CanvasTextBaseline(String _text) { // NOSONAR - avoid statement parser warning
			return -1;
		}

		/// <inheritdoc/>
		public override Point CanvasTextExtent(
			String _text
		) { // NOSONAR - avoid statement parser warning
			// Text size in pixels on the current canvas. The width is the measured advance; the
			// height is |ascent| + descent of the font, whatever the text. With ascent -9.6 and
			// descent 2.4 the height is 12. Empty text or a zero font size gives 0,0.
			global::SkiaSharp.SKRect ModifiedText;
			global::SkiaSharp.SKFontMetrics Metrics;
			Point result = default;

			if( LorlaRel.RTL.__Global.IsStringEmpty(_text) ) {
				result = new Point(0, 0);
				return result;
			}

			// A lone space is measured as the width difference between "I I" and "II", leaving the
			// width the space adds. Its height comes from the "I I" measurement.
			if ( _text == new string(' ', 1) ) {
				result = CanvasTextExtent("I I");
				result.X = result.X - CanvasTextExtent("II").X;
				return result;
			}

			if( CanvasBitmap.Font.Size == 0 ) {
				result = LorlaRel.RTL.__Global.Point(0, 0);
				return result;
			}

			// The canvas's own font fields are re-applied through useFont, and only the first
			// character is passed to prepareCharInFont before the whole string is measured.
			useFont(CanvasBitmap, CanvasBitmap.Font.Name, CanvasBitmap.Font.Size, CanvasBitmap.Font.Style, CanvasBitmap.Font.Color);
			(CanvasBitmap.SkiaFont as Internal.T_SkiaFont).prepareCharInFont(this, CanvasBitmap, _text[0]);
			ModifiedText = global::SkiaSharp.SKRect.Empty;
			result.X = (int)LorlaRel.RTL.__Global.RoundS(CanvasBitmap.MeasureText(_text, ref ModifiedText));
			Metrics = (CanvasBitmap.SkiaFont as Internal.T_SkiaFont).NativeFont.Metrics;
			result.Y = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs((double)Metrics.Ascent) + Metrics.Descent);
			return result;
		}

		/// <inheritdoc/>
		public override void CanvasDrawText(
			Rectangle _rect,
			String    _text
		) { // NOSONAR - avoid statement parser warning
			// Draws text in _rect on the current canvas; a zero font size or empty text draws
			// nothing.
			if( CanvasBitmap.Font.Size == 0 )
				return;

			if( LorlaRel.RTL.__Global.IsStringEmpty(_text) )
				return;

			useFont(CanvasBitmap, CanvasBitmap.Font.Name, CanvasBitmap.Font.Size, CanvasBitmap.Font.Style, CanvasBitmap.Font.Color);
			(CanvasBitmap.SkiaFont as Internal.T_SkiaFont).prepareCharInFont(this, CanvasBitmap, _text[0]);
			global::SkiaSharp.SKFontMetrics fontMetrics = (CanvasBitmap.SkiaFont as Internal.T_SkiaFont).NativeFont.Metrics;
			int newY = 0;
			// Chooses the baseline from whichever metric has the larger fractional part. When
			// |ascent| does, the baseline is measured from the top, at top - round(ascent);
			// otherwise from the bottom, at bottom - round(descent). With ascent -9.7 and descent
			// 2.3 the baseline is top + 10.
			if (LorlaRel.RTL.__Global.Frac(LorlaRel.RTL.__Global.Abs((double)fontMetrics.Ascent)) > LorlaRel.RTL.__Global.Frac(fontMetrics.Descent)) {
				newY = (int)(_rect.Top - LorlaRel.RTL.__Global.RoundS(fontMetrics.Ascent));
			} else {
				newY = (int)(_rect.Bottom - LorlaRel.RTL.__Global.RoundS(fontMetrics.Descent));
			}
			CanvasBitmap.DrawText(_text, _rect.Left, newY);
		}

		/// <inheritdoc/>
		public override void CanvasDrawLine(
			int _x1, int _y1, int _x2, int _y2
		) { // NOSONAR - avoid statement parser warning
			// The pen is loaded from the current canvas pen with a solid, bitmap-free paint; a
			// negative width counts by its absolute value.
			usePen(
				CanvasBitmap,
				CanvasBitmap.Pen.Color,
				CanvasBitmap.Pen.Style,
				null,
				DRAROVEL_BrushStyle.Solid,
				new Point(0, 0),
				CanvasBitmap.Pen.LineCap,
				CanvasBitmap.Pen.LineJoin,
				CanvasBitmap.Pen.LineDash,
				LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
			);
			(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);
			double offsetHelper;
			// An odd pen width shifts the coordinates by half a pixel so the stroke covers whole
			// pixels; an even width stays on integer coordinates.
			if (CanvasBitmap.Pen.Width % 2 == 0) {
				offsetHelper = 0;
			} else {
				offsetHelper = 0.5;
			}
			CanvasBitmap.DrawLine((float)(_x1 + offsetHelper), (float)(_y1 + offsetHelper), (float)(_x2 + offsetHelper), (float)(_y2 + offsetHelper));
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolyLine(
			Point[]    _points
		) { // NOSONAR - avoid statement parser warning
			// Single-part wrapper: the whole array forms one part.
			int[] parts = null;

			System.Array.Resize<int>( ref parts, 1 );
			parts[0] = ( _points != null ? _points.Length : 0 );

			CanvasDrawPolyLine(
				_points, parts
			);

		}

		/// <inheritdoc/>
		public override void CanvasDrawPolyLine(
			PointF[]    _points
		) { // NOSONAR - avoid statement parser warning
			int[] parts = null;

			System.Array.Resize<int>( ref parts, 1 );
			parts[0] = ( _points != null ? _points.Length : 0 );

			CanvasDrawPolyLine(
				_points, parts
			);

		}

		/// <inheritdoc/>
		public override void CanvasDrawPolyLine(
			Point[]    _points    ,
			int        _count
		) { // NOSONAR - avoid statement parser warning
			// A single part made of the first _count points.
			int[] parts = null;

			System.Array.Resize<int>( ref parts, 1 );
			parts[0] = _count;

			CanvasDrawPolyLine(
				_points, parts
			);
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolyLine(
			PointF[]    _points    ,
		  int        _count
		) { // NOSONAR - avoid statement parser warning
			int[] parts = null;

			System.Array.Resize<int>( ref parts, 1 );
			parts[0] = _count;

			CanvasDrawPolyLine(
				_points, parts
			);
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolyLine(
			Point[]    _points,
			int[]      _parts
		) { // NOSONAR - avoid statement parser warning
			// Draws each part as an open polyline in one path. Part i starts at the running offset
			// with MoveTo and continues with LineTo, so parts {3, 2} use points 0-2 and 3-4. The
			// pen comes from the current canvas, with the half-pixel shift for odd widths.
			usePen(
				CanvasBitmap,
				CanvasBitmap.Pen.Color,
				CanvasBitmap.Pen.Style,
				null,
				DRAROVEL_BrushStyle.Solid,
				new Point(0, 0),
				CanvasBitmap.Pen.LineCap,
				CanvasBitmap.Pen.LineJoin,
				LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
			);
			(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);

			double offsetHelper;
			if (CanvasBitmap.Pen.Width % 2 == 0) {
				offsetHelper = 0;
			} else {
				offsetHelper = 0.5;
			}

			global::SkiaSharp.SKPath myPath = new global::SkiaSharp.SKPath();
			try {
				int partOffset = 0;
				if( _parts != null ) {
					for( int i = 0; i < _parts.Length; i++ ) {
						myPath.MoveTo((float)(_points[partOffset].X + offsetHelper), (float)(_points[partOffset].Y + offsetHelper));

						for( int p = 1; partOffset + p < partOffset + _parts[i]; p++ ) {
							myPath.LineTo((float)(_points[partOffset+p].X + offsetHelper), (float)(_points[partOffset+p].Y + offsetHelper));
						}

						partOffset += _parts[i];
					}
				}

				CanvasBitmap.DrawPath(myPath);
			} finally {
				object tmp = myPath;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				myPath = (global::SkiaSharp.SKPath)tmp;
			}

		}

		/// <inheritdoc/>
		public override void CanvasDrawPolyLine(
			PointF[]    _points,
			int[]     _parts
		) { // NOSONAR - avoid statement parser warning
			// Float version of the above, without the half-pixel shift.
			usePen(
				CanvasBitmap,
				CanvasBitmap.Pen.Color,
				CanvasBitmap.Pen.Style,
				null,
				DRAROVEL_BrushStyle.Solid,
				new Point(0, 0),
				CanvasBitmap.Pen.LineCap,
				CanvasBitmap.Pen.LineJoin,
				LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
			);
			(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);

			global::SkiaSharp.SKPath myPath = new global::SkiaSharp.SKPath();
			try {
				int partOffset = 0;
				if( _parts != null ) {
					for( int i = 0; i < _parts.Length; i++ ) {
						myPath.MoveTo(_points[partOffset].X, _points[partOffset].Y);

						for( int p = 1; partOffset + p < partOffset + _parts[i]; p++ ) {
							myPath.LineTo(_points[partOffset+p].X, _points[partOffset+p].Y);
						}

						partOffset += _parts[i];
					}
				}

				CanvasBitmap.DrawPath(myPath);
			} finally {
				object tmp = myPath;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				myPath = (global::SkiaSharp.SKPath)tmp;
			}

		}

		/// <inheritdoc/>
		public override void CanvasDrawRectangle(
		  System.Drawing.Rectangle _rect
		) { // NOSONAR - avoid statement parser warning
			// Strokes the rectangle as a closed five-point polygon. CanvasDrawPolygon also fills
			// it with the current brush and reloads the pen with round caps and the canvas line
			// join before stroking.
			usePen(
				CanvasBitmap,
				CanvasBitmap.Pen.Color,
				CanvasBitmap.Pen.Style,
				null,
				DRAROVEL_BrushStyle.Solid,
				new Point(0, 0),
				DRAROVEL_LineCap.Square,
				DRAROVEL_LineJoin.Miter,
				LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
			);
			(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);

			CanvasDrawPolygon(new Point[] {
				LorlaRel.RTL.__Global.Point(_rect.Left, _rect.Top),
				LorlaRel.RTL.__Global.Point(_rect.Right, _rect.Top),
				LorlaRel.RTL.__Global.Point(_rect.Right, _rect.Bottom),
				LorlaRel.RTL.__Global.Point(_rect.Left, _rect.Bottom),
				LorlaRel.RTL.__Global.Point(_rect.Left, _rect.Top)
			} ) ;
		}

		/// <inheritdoc/>
		public override void CanvasDrawEllipse(
			int _x, int _y, int _width, int _height
		) { // NOSONAR - avoid statement parser warning
			// Fills the ellipse with the current brush, then strokes it with the current pen using
			// round caps and joins; the box runs from _x,_y to _x + _width, _y + _height.
			useBrush(
				CanvasBitmap,
				CanvasBitmap.Brush.Color,
				null,
				CanvasBitmap.Brush.Style,
				new Point(0, 0)
			);
			(CanvasBitmap.SkiaBrush as Internal.T_SkiaBrush).prepareFillExtra(this, CanvasBitmap, null);
			usePen(
				CanvasBitmap,
				CanvasBitmap.Pen.Color,
				CanvasBitmap.Pen.Style,
				null,
				DRAROVEL_BrushStyle.Solid,
				new Point(0, 0),
				DRAROVEL_LineCap.Round,
				DRAROVEL_LineJoin.Round,
				LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
			);
			(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);

			drawEllipse( _x, _y, _x + _width, _y + _height , CanvasBitmap );
		}

		/// <inheritdoc/>
		public override void CanvasDrawPie(
		  double     _angle_0  ,
		  double     _angle_1  ,
		  int        _radius   ,
		  int        _origin_x ,
		  int        _origin_y
		) { // NOSONAR - avoid statement parser warning
			// Draws a pie slice as a polygon: arc points of radius _radius / 2 between the two
			// angles, followed by the centre, at 30 segments per full turn. Round caps and joins
			// are used, and the previous ones are restored.
			EllipsePoints m = default;
			DRAROVEL_LineCap  line_cap  = default;
			DRAROVEL_LineJoin line_join = default;

			try {
				calculateEllipsePoints( ref m,
						_origin_x, _origin_y, _radius/2, _radius/2, _angle_0, _angle_1, Math.PI / 2, 30
				);

				try {
					line_cap  = CanvasPen.LineCap;
					line_join = CanvasPen.LineJoin;
					CanvasPen.LineCap  = DRAROVEL_LineCap.Round;
					CanvasPen.LineJoin = DRAROVEL_LineJoin.Round;

					CanvasDrawPolygon( m.points );

				} finally {
					CanvasPen.LineCap  = line_cap;
					CanvasPen.LineJoin = line_join;
				}
			} finally {
				if( m.points != null )
					m.points = null;
			}
		}

		/// <inheritdoc/>
		public override void CanvasDrawArc(
			int _x, int _y, int _width, int _height, int _startX, int _startY, int _endX, int _endY
		) { // NOSONAR - avoid statement parser warning
			// Draws an elliptic arc in the box, from the angle of the start point to the angle of
			// the end point, both measured from the box centre with ArcTan2. A start at 3 o'clock
			// (0) and an end at 6 o'clock (+90 degrees, because screen y grows down) sweeps 90
			// degrees clockwise on screen.
			usePen(
				CanvasBitmap,
				CanvasBitmap.Pen.Color,
				CanvasBitmap.Pen.Style,
				null,
				DRAROVEL_BrushStyle.Solid,
				new Point(0, 0),
				DRAROVEL_LineCap.Round,
				DRAROVEL_LineJoin.Round,
				LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
			);
			(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);

			float startArc;
			float sweepArc;

			PointF center = LorlaRel.RTL.__Global.PointF((float)(_x + _width / 2d), (float)(_y + _height / 2d));
			PointF radious = LorlaRel.RTL.__Global.PointF((float)(_width / 2d), (float)(_height / 2d));

			float startRad = (float)LorlaRel.RTL.__Global.ArcTan2(_startY - center.Y, _startX - center.X);
			float endRad = (float)LorlaRel.RTL.__Global.ArcTan2(_endY - center.Y, _endX - center.X);
			float sweepRad = endRad - startRad;

			startArc = (float)(LorlaRel.RTL.__Global.RadToDeg(startRad));
			sweepArc = (float)(LorlaRel.RTL.__Global.RadToDeg(sweepRad));

			CanvasBitmap.DrawArc(new global::SkiaSharp.SKRect(center.X - radious.X, center.Y - radious.Y, center.X + radious.X, center.Y + radious.Y), startArc, sweepArc, false);
		}

		/// <inheritdoc/>
		public override void CanvasDrawArc(int _x, int _y, int _radius, float _startAngle, float _sweepAngle) {
			// Circular arc around _x,_y. Both angles are negated, so positive angles turn
			// counter-clockwise on screen.
			usePen(
				CanvasBitmap,
				CanvasBitmap.Pen.Color,
				CanvasBitmap.Pen.Style,
				null,
				DRAROVEL_BrushStyle.Solid,
				new Point(0, 0),
				DRAROVEL_LineCap.Round,
				DRAROVEL_LineJoin.Round,
				LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
			);
			(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);

			CanvasBitmap.DrawArc(new global::SkiaSharp.SKRect(_x - _radius, _y - _radius, _x + _radius, _y + _radius), -_startAngle, -_sweepAngle, false);
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon(
			Point[]    _points
		) { // NOSONAR - avoid statement parser warning
			// Single-part wrapper, as for CanvasDrawPolyLine.
			int[] parts = null;

			System.Array.Resize<int>( ref parts, 1 );
			parts[0] = ( _points != null ? _points.Length : 0 );

			CanvasDrawPolygon(
				_points, parts
			);

		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon(
			PointF[]    _points
		) { // NOSONAR - avoid statement parser warning
			int[] parts = null;

			System.Array.Resize<int>( ref parts, 1 );
			parts[0] = ( _points != null ? _points.Length : 0 );

			CanvasDrawPolygon(
				_points, parts
			);

		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon(
			Point[]    _points    ,
			int        _count
		) { // NOSONAR - avoid statement parser warning
			int[] parts = null;

			System.Array.Resize<int>( ref parts, 1 );
			parts[0] = _count;

			CanvasDrawPolygon(
				_points, parts
			);
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon(
			PointF[]   _points    ,
			int        _count
		) { // NOSONAR - avoid statement parser warning
			int[] parts = null;

			System.Array.Resize<int>( ref parts, 1 );
			parts[0] = _count;

			CanvasDrawPolygon(
				_points, parts
			);
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon(
			Point[]    _points,
			int[]      _parts
		) { // NOSONAR - avoid statement parser warning
			// Fills all parts as one path with the current brush, then strokes the same path when
			// the pen width is non-zero. The half-pixel shift for odd pen widths moves the fill as
			// well.
			useBrush(
				CanvasBitmap,
				CanvasBitmap.Brush.Color,
				null,
				CanvasBitmap.Brush.Style,
				new Point(0, 0)
			);
			(CanvasBitmap.SkiaBrush as Internal.T_SkiaBrush).prepareFillExtra(this, CanvasBitmap, null);

			double offsetHelper;
			if (CanvasBitmap.Pen.Width % 2 == 0) {
				offsetHelper = 0;
			} else {
				offsetHelper = 0.5;
			}

			global::SkiaSharp.SKPath myPath = new global::SkiaSharp.SKPath();
			try {
				int partOffset = 0;
				if( _parts != null ) {
					for( int i = 0; i < _parts.Length; i++ ) {
						myPath.MoveTo((float)(_points[partOffset].X + offsetHelper), (float)(_points[partOffset].Y + offsetHelper));

						for( int p = 1; partOffset + p < partOffset + _parts[i]; p++ ) {
							myPath.LineTo((float)(_points[partOffset+p].X + offsetHelper), (float)(_points[partOffset+p].Y + offsetHelper));
						}

						partOffset += _parts[i];
					}
				}

				// Close acts on the last contour; the fill treats every contour as closed either
				// way.
				myPath.Close();
				CanvasBitmap.FillPath(myPath);

				// The stroke uses round caps and the canvas's own line join.
				if (CanvasBitmap.Pen.Width != 0) {
					usePen(
						CanvasBitmap,
						CanvasBitmap.Pen.Color,
						CanvasBitmap.Pen.Style,
						null,
						DRAROVEL_BrushStyle.Solid,
						new Point(0, 0),
						DRAROVEL_LineCap.Round,
						CanvasBitmap.Pen.LineJoin,
						LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
					);
					(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);
					CanvasBitmap.DrawPath(myPath);
				}
			} finally {
				object tmp = myPath;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				myPath = (global::SkiaSharp.SKPath)tmp;
			}
		}

		/// <inheritdoc/>
		public override void CanvasDrawPolygon(
			PointF[]    _points,
			int[]     _parts
		) { // NOSONAR - avoid statement parser warning
			// Float version of the above, without the half-pixel shift.
			useBrush(
				CanvasBitmap,
				CanvasBitmap.Brush.Color,
				null,
				CanvasBitmap.Brush.Style,
				new Point(0, 0)
			);
			(CanvasBitmap.SkiaBrush as Internal.T_SkiaBrush).prepareFillExtra(this, CanvasBitmap, null);

			global::SkiaSharp.SKPath myPath = new global::SkiaSharp.SKPath();
			try {
				int partOffset = 0;
				if( _parts != null ) {
					for( int i = 0; i < _parts.Length; i++ ) {
						myPath.MoveTo(_points[partOffset].X, _points[partOffset].Y);

						for( int p = 1; partOffset + p < partOffset + _parts[i]; p++ ) {
							myPath.LineTo(_points[partOffset+p].X, _points[partOffset+p].Y);
						}

						partOffset += _parts[i];
					}
				}

				myPath.Close();
				CanvasBitmap.FillPath(myPath);

				if (CanvasBitmap.Pen.Width != 0) {
					usePen(
						CanvasBitmap,
						CanvasBitmap.Pen.Color,
						CanvasBitmap.Pen.Style,
						null,
						DRAROVEL_BrushStyle.Solid,
						new Point(0, 0),
						DRAROVEL_LineCap.Round,
						CanvasBitmap.Pen.LineJoin,
						LorlaRel.RTL.__Global.Abs(CanvasBitmap.Pen.Width)
					);
					(CanvasBitmap.SkiaPen as Internal.T_SkiaPen).prepareStrokeExtra(this, CanvasBitmap, null);
					CanvasBitmap.DrawPath(myPath);
				}
			} finally {
				object tmp = myPath;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				myPath = (global::SkiaSharp.SKPath)tmp;
			}

		}

		/// <inheritdoc/>
		public override void CanvasDrawBitmap(
			Int32[]           _bmp ,
			Point           _size,
			Rectangle         _dst ,
			DRAROVEL_BitmapFormat   _format,
			DRAROVEL_BitmapLinesOrder _order
		) { // NOSONAR - avoid statement parser warning
			// Forwards with no handle.
			RenderBitmap( null, _bmp, _size, _dst, _format, _order );
		}

		/// <inheritdoc/>
		public override void CanvasDrawBitmap(
			DRAROVEL_Bitmap       _bmp,
			Rectangle         _dst
		) { // NOSONAR - avoid statement parser warning
			RenderBitmap( null, _bmp, _dst, true );
		}

		/// <inheritdoc/>
		public override void CanvasSetTransformation(
		  double     _angle    ,
		  int        _origin_x ,
		  int        _origin_y
		) { // NOSONAR - avoid statement parser warning

			// Saves the current matrix, then translates to the origin and rotates by _angle
			// radians about it; CanvasClearTransformation restores the saved matrix.
			lastTransformation = CanvasBitmap.Canvas.TotalMatrix;
			CanvasBitmap.Canvas.Translate(_origin_x, _origin_y);
			if (_angle != 0) {
				CanvasBitmap.Canvas.RotateRadians((float)_angle);
			}
		}

		/// <inheritdoc/>
		public override void CanvasClearTransformation() { // NOSONAR - avoid statement parser warning
			CanvasBitmap.Canvas.SetMatrix(lastTransformation);
		}

		/// <inheritdoc/>
		public override DRAROVEL_RendererAbstract.MetaClass GetMetaClass() {
			// The shared meta class instance.
			return _DRAROVEL_RendererSkiaSharp.MetaClass.Instance;
		}
		#endregion

		#region Local Routines

		/// <summary>
		/// Marker geometry uses a 128-unit design grid, where an offset of 64 is half the marker
		/// size. For size 16 and _x 64 the result is pt.X + 8.
		/// </summary>
		internal static float prepareX(
			ref MarkerData a,
			int            _x
		) { // NOSONAR - avoid nesting warning
			float result;
			if (_x != 0)
				result = (float)(a._pt.X + a.isize * _x / 128d);
			else
				result = a._pt.X;
			return result;
		}

		/// <summary>
		/// Same as prepareX for y; the offset is added, so positive values go down the screen.
		/// </summary>
		internal static float prepareY(
			ref MarkerData a,
			int            _y
		) { // NOSONAR - avoid nesting warning
			float result;
			if (_y != 0)
				result = (float)(a._pt.Y + a.isize * _y / 128d);
			else
				result = a._pt.Y;
			return result;
		}

		/// <summary>
		/// Like prepareX and prepareY, except y is subtracted, so positive design y points up on
		/// screen. The outlines in prepareMarkerPath rely on this.
		/// </summary>
		internal static global::SkiaSharp.SKPoint preparePoint(
			ref MarkerData a,
			int            _x ,
			int            _y
		) { // NOSONAR - avoid nesting warning
			float x;
			float y;

			if (_x != 0)
				x = (float)(a._pt.X + a.isize * _x / 128d);
			else
				x = a._pt.X;

			if (_y != 0)
				y = (float)(a._pt.Y - a.isize * _y / 128d);
			else
				y = a._pt.Y;

			return new global::SkiaSharp.SKPoint (x, y);
		}

		/// <summary>
		/// Adds the outline of the marker style to the path, within ±64 design units around the
		/// marker point. Box and circle fill the whole square, Cross is a plus with arms 32 units
		/// wide, and DiagCross is an X-shaped outline. The triangles point the way their names say
		/// once y is flipped, and any other style leaves the path empty.
		/// </summary>
		internal static void prepareMarkerPath(
			ref MarkerData a
		) { // NOSONAR - avoid nesting warning
			switch (a._style) {
				case DRAROVEL_MarkerStyle.Box:
					a.path.AddRect(new global::SkiaSharp.SKRect(prepareX(ref a, -64), prepareY(ref a, -64), prepareX(ref a, 64), prepareY(ref a, 64)), global::SkiaSharp.SKPathDirection.Clockwise);
					break;
				case DRAROVEL_MarkerStyle.Circle:
					a.path.AddOval(new global::SkiaSharp.SKRect(prepareX(ref a, -64), prepareY(ref a, -64), prepareX(ref a, 64), prepareY(ref a, 64)), global::SkiaSharp.SKPathDirection.Clockwise);
					break;
				case DRAROVEL_MarkerStyle.Cross:
					a.path.MoveTo(preparePoint(ref a, -16,  64));
					a.path.LineTo(preparePoint(ref a,  16,  64));
					a.path.LineTo(preparePoint(ref a,  16,  16));
					a.path.LineTo(preparePoint(ref a,  64,  16));
					a.path.LineTo(preparePoint(ref a,  64, -16));
					a.path.LineTo(preparePoint(ref a,  16, -16));
					a.path.LineTo(preparePoint(ref a,  16, -64));
					a.path.LineTo(preparePoint(ref a, -16, -64));
					a.path.LineTo(preparePoint(ref a, -16, -16));
					a.path.LineTo(preparePoint(ref a, -64, -16));
					a.path.LineTo(preparePoint(ref a, -64,  16));
					a.path.LineTo(preparePoint(ref a, -16,  16));
					a.path.Close();
					break;
				case DRAROVEL_MarkerStyle.DiagCross:
					a.path.MoveTo(preparePoint(ref a, -56,  34));
					a.path.LineTo(preparePoint(ref a, -34,  56));
					a.path.LineTo(preparePoint(ref a,   0,  22));
					a.path.LineTo(preparePoint(ref a,  34,  56));
					a.path.LineTo(preparePoint(ref a,  56,  34));
					a.path.LineTo(preparePoint(ref a,  22,   0));
					a.path.LineTo(preparePoint(ref a,  56, -34));
					a.path.LineTo(preparePoint(ref a,  34, -56));
					a.path.LineTo(preparePoint(ref a,   0, -22));
					a.path.LineTo(preparePoint(ref a, -34, -56));
					a.path.LineTo(preparePoint(ref a, -56, -34));
					a.path.LineTo(preparePoint(ref a, -22,   0));
					a.path.Close();
					break;
				case DRAROVEL_MarkerStyle.TriangleUp:
					a.path.MoveTo(preparePoint(ref a, -64, -64));
					a.path.LineTo(preparePoint(ref a,   0,  64));
					a.path.LineTo(preparePoint(ref a,  64, -64));
					a.path.Close();
					break;
				case DRAROVEL_MarkerStyle.TriangleDown:
					a.path.MoveTo(preparePoint(ref a, 0, -64));
					a.path.LineTo(preparePoint(ref a, -64, 64));
					a.path.LineTo(preparePoint(ref a, 64, 64));
					a.path.Close();
					break;
				case DRAROVEL_MarkerStyle.TriangleLeft:
					a.path.MoveTo(preparePoint(ref a, -64, 0));
					a.path.LineTo(preparePoint(ref a, 64, 64));
					a.path.LineTo(preparePoint(ref a, 64, -64));
					a.path.Close();
					break;
				case DRAROVEL_MarkerStyle.TriangleRight:
					a.path.MoveTo(preparePoint(ref a, -64, 64));
					a.path.LineTo(preparePoint(ref a, 64, 0));
					a.path.LineTo(preparePoint(ref a, -64, -64));
					a.path.Close();
					break;
			}
		}

		/// <summary>
		/// Draws a point marker, then its selection if the shape is selected or only selection is
		/// requested. With a symbol, the symbol is prepared, drawn at the point and unprepared;
		/// otherwise the marker is filled and stroked with the marker brush and outline pen. The
		/// selection is a plain square on CanvasSelection in the selection colour, with a Clear
		/// brush when the layer wants outline only.
		/// </summary>
		internal static void drawPointMarker(
			ref PointMarkerData a
		) {
			PointPosition pos = default;
			int size;
			Point origin;
			T_CanvasEncapsulation old_canvas;

			// Shape drawing relies on both fill and stroke being enabled on the target canvas.
			a.renderer.CanvasBitmap.usePen   = true;
			a.renderer.CanvasBitmap.useBrush = true;
			origin = a.renderer.getShapeOrigin();
			pos.offset = a.renderer.getOffsetPoint( a.params_marker );

			preparePointPosition( ref a, ref pos );
			// Size in pixels; the sentinel size takes the layer's selection width instead.
			if( a.params_marker.Size != RENDER_SIZE ) {
				size = a.renderer.TwipsToPixels( a.params_marker.Size );
			} else {
				size = a.renderer.TwipsToPixels( a._shp.Layer.SelectionWidth );
			}

			if( !a._selectionOnly ) {
				if( a.params_marker.Symbol != null ) {
					// Same rotation rules as labels, driven by the layer's SymbolingMode.
					a.angle = a.params_marker.SymbolRotate;
					switch( a._shp.Layer.SymbolingMode ) {
						case 1: // rotated by field
							if( a.params_marker.SymbolRotateIndirect )
								a.angle = a.angle + a.renderer.Viewer.RotationAngle;
							break;
						case 2: // rotated with an own angle
							if( a.params_marker.SymbolRotateIndirect || ( a.angle != 0 ) )
								a.angle = a.angle + a.renderer.Viewer.RotationAngle;
							break;
						case 3: // always rotated
							a.angle = a.angle + a.renderer.Viewer.RotationAngle;
							break;
					}
					// The symbol receives the marker size in twips, not pixels, together with the
					// marker colours and the computed angle.
					a.params_marker.Symbol.Prepare(
						a.renderer.Viewer,
						a.params_marker.Size,
						a.params_marker.Color,
						a.params_marker.OutlineColor,
						a.angle,
						0,
						DRAROVEL_LabelPosition.MiddleCenter,
						true,
						a.renderer
					);
					a.params_marker.Symbol.Draw( pos.pt.X, pos.pt.Y );
					a.params_marker.Symbol.Unprepare();
				} else {
					a.renderer.useBrush(
						a.renderer.CanvasBitmap,
						a.params_marker.Color,
						a.params_marker.Bitmap,
						a.params_marker.Pattern,
						origin
					);
					a.renderer.usePen(
						a.renderer.CanvasBitmap,
						a.params_marker.OutlineColor,
						a.params_marker.OutlineStyle,
						a.params_marker.OutlineBitmap,
						a.params_marker.OutlinePattern,
						origin,
						DRAROVEL_LineCap.Flat,
						DRAROVEL_LineJoin.Miter,
						a.renderer.TwipsToPixels( a.params_marker.OutlineWidth )
					);
					a.renderer.renderMarker( pos.pt, a.params_marker.Style, size, a._shp, false );
				}
			}

			if( a._shp.IsSelected || a._selectionOnly ) {
				// The select flag is true except for cached-paint layers or flashed drawing, where
				// it follows paintExtra; the second argument gives the on-demand behaviour inside
				// PaintExtra.
				a.renderer.prepareSelection(
					( a._shp.Layer.CachedPaint || a.renderer.appearance ) ? a.renderer.paintExtra : true,
					a.renderer.paintExtra,
					a._shp
				);
				if( a._shp.Layer.SelectionOutlineOnly ) {
					a.renderer.useBrush( a.renderer.CanvasSelection, a.renderer.SelectionGisColor, null, DRAROVEL_BrushStyle.Clear, new Point( 0, 0 ) );
				} else {
					a.renderer.useBrush( a.renderer.CanvasSelection, a.renderer.SelectionGisColor, null, DRAROVEL_BrushStyle.Solid, new Point( 0, 0 ) );
				}
				a.renderer.usePen(
					a.renderer.CanvasSelection,
					a.renderer.SelectionGisColor,
					DRAROVEL_PenStyle.Solid,
					null,
					DRAROVEL_BrushStyle.Solid,
					new Point( 0, 0 ),
					DRAROVEL_LineCap.Round,
					DRAROVEL_LineJoin.Miter,
					a.renderer.TwipsToPixels( a._shp.Layer.SelectionWidth )
				);
				// renderMarker draws on CanvasBitmap, so CanvasBitmap is pointed at the selection
				// canvas for the square and switched back in finally.
				old_canvas = a.renderer.CanvasBitmap;
				try {
					a.renderer.CanvasBitmap = a.renderer.CanvasSelection;
					a.renderer.renderMarker( pos.pt, a.params_marker.Style, size, a._shp, true );
				} finally {
					a.renderer.CanvasBitmap = old_canvas;
				}
			}
		}

		/// <summary>
		/// Screen position of the shape's first vertex plus the marker offset.
		/// </summary>
		internal static void preparePointPosition(
			ref PointMarkerData a,
			ref PointPosition   b
		) {
			double x = 0;
			double y = 0;
			a._shp.GetPointEx( 0, 0, ref x, ref y );
			b.pt.X = (int)( LorlaRel.RTL.__Global.RoundS( ( x + a.renderer.FExtentX ) * a.renderer.FZoom ) + b.offset.X );
			b.pt.Y = (int)( LorlaRel.RTL.__Global.RoundS( ( -y + a.renderer.FExtentY ) * a.renderer.FZoom ) + b.offset.Y );
		}

		/// <summary>
		/// Multipoint version of drawPointMarker: the same steps for every point, with the
		/// selection squares drawn after all markers.
		/// </summary>
		internal static void drawMultiPointMarker(
			ref MultiPointMarkerData a
		) {
			MultiPointPosition pos = default;
			int size, i, last;
			Point origin;
			T_CanvasEncapsulation old_canvas;

			a.renderer.CanvasBitmap.usePen   = true;
			a.renderer.CanvasBitmap.useBrush = true;
			origin = a.renderer.getShapeOrigin();
			pos.offset = a.renderer.getOffsetPoint( a.params_marker );

			if( a.params_marker.Size != RENDER_SIZE ) {
				size = a.renderer.TwipsToPixels( a.params_marker.Size );
			} else {
				size = a.renderer.TwipsToPixels( a._shp.Layer.SelectionWidth );
			}

			if( !a._selectionOnly ) {
				if( a.params_marker.Symbol != null ) {
					a.angle = a.params_marker.SymbolRotate;
					switch( a._shp.Layer.SymbolingMode ) {
						case 1: // rotated by field
							if( a.params_marker.SymbolRotateIndirect )
								a.angle = a.angle + a.renderer.Viewer.RotationAngle;
							break;
						case 2: // rotated with an own angle
							if( a.params_marker.SymbolRotateIndirect || ( a.angle != 0 ) )
								a.angle = a.angle + a.renderer.Viewer.RotationAngle;
							break;
						case 3: // always rotated
							a.angle = a.angle + a.renderer.Viewer.RotationAngle;
							break;
					}
					a.params_marker.Symbol.Prepare(
						a.renderer.Viewer,
						a.params_marker.Size,
						a.params_marker.Color,
						a.params_marker.OutlineColor,
						a.angle,
						0,
						DRAROVEL_LabelPosition.MiddleCenter,
						true,
						a.renderer
					);
					// The symbol is prepared once, drawn at every point, and then unprepared.
					last = a._shp.GetNumPoints() - 1;
					for( i = 0; i <= last; i++ ) {
						prepareMultiPointPosition( ref a, ref pos, i );
						a.params_marker.Symbol.Draw( pos.pt.X, pos.pt.Y );
					}
					a.params_marker.Symbol.Unprepare();
				} else {
					a.renderer.useBrush(
						a.renderer.CanvasBitmap,
						a.params_marker.Color,
						a.params_marker.Bitmap,
						a.params_marker.Pattern,
						origin
					);
					a.renderer.usePen(
						a.renderer.CanvasBitmap,
						a.params_marker.OutlineColor,
						a.params_marker.OutlineStyle,
						a.params_marker.OutlineBitmap,
						a.params_marker.OutlinePattern,
						origin,
						DRAROVEL_LineCap.Flat,
						DRAROVEL_LineJoin.Round,
						a.renderer.TwipsToPixels( a.params_marker.OutlineWidth )
					);
					// Brush and pen are loaded once; each point then gets its own marker path.
					last = a._shp.GetNumPoints() - 1;
					for( i = 0; i <= last; i++ ) {
						prepareMultiPointPosition( ref a, ref pos, i );
						a.renderer.renderMarker( pos.pt, a.params_marker.Style, size, a._shp, false );
					}
				}
			}

			if( a._shp.IsSelected || a._selectionOnly ) {
				a.renderer.prepareSelection(
					( a._shp.Layer.CachedPaint || a.renderer.appearance ) ? a.renderer.paintExtra : true,
					a.renderer.paintExtra,
					a._shp
				);
				if( a._shp.Layer.SelectionOutlineOnly ) {
					a.renderer.useBrush( a.renderer.CanvasSelection, a.renderer.SelectionGisColor, null, DRAROVEL_BrushStyle.Clear, new Point( 0, 0 ) );
				} else {
					a.renderer.useBrush( a.renderer.CanvasSelection, a.renderer.SelectionGisColor, null, DRAROVEL_BrushStyle.Solid, new Point( 0, 0 ) );
				}
				a.renderer.usePen(
					a.renderer.CanvasSelection,
					a.renderer.SelectionGisColor,
					DRAROVEL_PenStyle.Solid,
					null,
					DRAROVEL_BrushStyle.Solid,
					new Point( 0, 0 ),
					DRAROVEL_LineCap.Round,
					DRAROVEL_LineJoin.Round,
					a.renderer.TwipsToPixels( a._shp.Layer.SelectionWidth )
				);
				old_canvas = a.renderer.CanvasBitmap;
				try {
					a.renderer.CanvasBitmap = a.renderer.CanvasSelection;
					// All selection squares are drawn with CanvasSelection as the current target.
					last = a._shp.GetNumPoints() - 1;
					for( i = 0; i <= last; i++ ) {
						prepareMultiPointPosition( ref a, ref pos, i );
						a.renderer.renderMarker( pos.pt, a.params_marker.Style, size, a._shp, true );
					}
				} finally {
					a.renderer.CanvasBitmap = old_canvas;
				}
			}
		}

		/// <summary>
		/// Screen position of point _index in part 0 plus the marker offset.
		/// </summary>
		internal static void prepareMultiPointPosition(
			ref MultiPointMarkerData a,
			ref MultiPointPosition   b,
			int                      _index
		) {
			double x = 0;
			double y = 0;
			a._shp.GetPointEx( 0, _index, ref x, ref y );
			b.pt.X = (int)( LorlaRel.RTL.__Global.RoundS( ( x + a.renderer.FExtentX ) * a.renderer.FZoom ) + b.offset.X );
			b.pt.Y = (int)( LorlaRel.RTL.__Global.RoundS( ( -y + a.renderer.FExtentY ) * a.renderer.FZoom ) + b.offset.Y );
		}

		/// <summary>
		/// Draws each part of a line. Unless only selection is wanted, a line symbol follows the
		/// thinned path, or the outline and line strokes are drawn as the multipass mode asks. For
		/// a selected shape the path is rebuilt with a selection tolerance and stroked on
		/// CanvasSelection, wide enough to cover the line and its outlines. Each part's path is
		/// freed in finally.
		/// </summary>
		internal static void drawLineShape(
			ref LineData a
		) {
			LinePathData b = default;
			int part, sel_width, tolerance;
			Point origin;

			a.renderer.CanvasBitmap.usePen   = true;
			a.renderer.CanvasBitmap.useBrush = true;
			origin = a.renderer.getShapeOrigin();
			b.offset = a.renderer.getOffsetPoint( a.params_line );

			int partcount = a._shp.GetNumParts() - 1;
			for( part = 0; part <= partcount; part++ ) {
				b.mypath = new global::SkiaSharp.SKPath();
				try {
					if( prepareLinePath( ref a, ref b, a.renderer.pathTolerance, part ) < 1 )
						break;

					if( !a._selectionOnly ) {
						if( a.params_line.Symbol != null ) {
							drawLineSymbol( ref a, ref b );
						} else {
							// The outline pass strokes at the line width plus twice the outline
							// width, so the outline shows on both sides: a 4 px line with a 1 px
							// outline gives 6 px. It uses round caps when the line pass is not
							// part of this call and flat caps when both passes run together.
							if( ( a._outlineMode & DRAROVEL_RendererMultipassMode.Outline ) != 0 ) {
								if( ( a.params_line.OutlineStyle != DRAROVEL_PenStyle.Clear ) &&
								    ( a.params_line.OutlineWidth != 0 )
								) {
									if( ( a._outlineMode & DRAROVEL_RendererMultipassMode.Line ) == 0 ) {
										a.renderer.usePen(
											a.renderer.CanvasBitmap,
											a.params_line.OutlineColor,
											a.params_line.OutlineStyle,
											a.params_line.OutlineBitmap,
											a.params_line.OutlinePattern,
											origin,
											DRAROVEL_LineCap.Round,
											DRAROVEL_LineJoin.Round,
											a.renderer.TwipsToPixels( a.params_line.Width ) + 2 * a.renderer.TwipsToPixels( a.params_line.OutlineWidth )
										);
									} else {
										a.renderer.usePen(
											a.renderer.CanvasBitmap,
											a.params_line.OutlineColor,
											a.params_line.OutlineStyle,
											a.params_line.OutlineBitmap,
											a.params_line.OutlinePattern,
											origin,
											DRAROVEL_LineCap.Flat,
											DRAROVEL_LineJoin.Round,
											a.renderer.TwipsToPixels( a.params_line.Width ) + 2 * a.renderer.TwipsToPixels( a.params_line.OutlineWidth )
										);
									}
									a.renderer.strokePath( b.mypath, a._shp );
								}
							}
							// The line pass draws the styled centre stroke over any outline drawn
							// above.
							if( ( a._outlineMode & DRAROVEL_RendererMultipassMode.Line ) != 0 ) {
								a.renderer.usePen(
									a.renderer.CanvasBitmap,
									a.params_line.Color,
									a.params_line.Style,
									a.params_line.Bitmap,
									a.params_line.Pattern,
									origin,
									DRAROVEL_LineCap.Round,
									DRAROVEL_LineJoin.Round,
									a.renderer.TwipsToPixels( a.params_line.Width )
								);
								a.renderer.strokePath( b.mypath, a._shp );
							}
						}
					}

					if( a._shp.IsSelected || a._selectionOnly ) {
						a.renderer.prepareSelection(
							( a._shp.Layer.CachedPaint || a.renderer.appearance ) ? a.renderer.paintExtra : true,
							a.renderer.paintExtra,
							a._shp
						);
						sel_width = a.renderer.TwipsToPixels( a._shp.Layer.SelectionWidth );
						if( !a._shp.Layer.SelectionOutlineOnly ) {
							// The highlight is thinned more coarsely, at max(selectionTolerance,
							// min(sel_width / 4, visible shape span in pixels / 10)). With
							// selectionTolerance 2, sel_width 12 and a 50-pixel span this is
							// max(2, min(3, 5)) = 3. An outline-only selection keeps
							// pathTolerance.
							DRAROVEL_Extent ext = LorlaRel.RENNORIX.__Global.GisCommonExtent( a.renderer.Viewer.VisibleExtent, a._shp.Extent );
							tolerance = (int)LorlaRel.RTL.__Global.TruncS(
								LorlaRel.RTL.__Global.Max(
									(double)a.renderer.selectionTolerance,
									LorlaRel.RTL.__Global.Min(
										(double)( sel_width / 4 ),
										LorlaRel.RTL.__Global.Max( ext.XMax - ext.XMin, ext.YMax - ext.YMin ) * a.renderer.FZoom / 10d
									)
								)
							);
						} else {
							tolerance = a.renderer.pathTolerance;
						}

						// The highlight is widened by the line width and both outlines, unless
						// either value is the RENDER_SIZE sentinel.
						if( ( a.params_line.Width != RENDER_SIZE ) &&
						    ( a.params_line.OutlineWidth != RENDER_SIZE )
						) {
							sel_width = sel_width + a.renderer.TwipsToPixels( a.params_line.Width ) + 2 * a.renderer.TwipsToPixels( a.params_line.OutlineWidth );
						}

						// The path is rebuilt with the selection tolerance, using the same offset.
						a.renderer.resetPath( ref b.mypath );
						if( prepareLinePath( ref a, ref b, tolerance, part ) < 1 )
							break;

						// The selection pen's paint is set directly: no dash effect, selection
						// colour, round join and cap. skipStroke is cleared so the stroke is
						// actually drawn.
						var pen = a.renderer.CanvasSelection.SkiaPen as Internal.T_SkiaPen;
						pen.Paint.PathEffect  = null;
						pen.Paint.Color       = __Global.SkiaColor( a.renderer.SelectionGisColor );
						pen.Paint.StrokeWidth = sel_width;
						pen.Paint.StrokeJoin  = global::SkiaSharp.SKStrokeJoin.Round;
						pen.Paint.StrokeCap   = global::SkiaSharp.SKStrokeCap.Round;
						a.renderer.CanvasSelection.skipStroke = false;
						// A two-point path is drawn as a single line on the selection canvas.
						if( b.mypath.PointCount == 2 ) {
							a.renderer.CanvasSelection.DrawLine( b.mypath[0], b.mypath[1] );
						} else {
							a.renderer.CanvasSelection.DrawPath( b.mypath );
						}
					}
				} finally {
					object tmp = b.mypath;
					LorlaRel.RTL.__Global.FreeObject( ref tmp );
					b.mypath = (global::SkiaSharp.SKPath)tmp;
				}
			}
		}

		/// <summary>
		/// Builds the path for one part in screen pixels, including the offset, and returns the
		/// number of points added (0 for an empty part). The first and last vertices are always
		/// kept. An interior vertex is kept only when its rounded Manhattan distance from the last
		/// kept one exceeds the tolerance: with tolerance 1 and x values 0, 0.8, 2.2, 3 the path
		/// keeps 0, 2.2 and 3, because round(0.8) = 1 is not above 1.
		/// </summary>
		internal static int prepareLinePath(
			ref LineData     a,
			ref LinePathData b,
			int              _tolerance,
			int              _part
		) {
			int size, tolerance, i;
			double x = 0;
			double y = 0;
			float px, py;
			float last_x = 0;
			float last_y = 0;
			int dist, count;
			int result = 0;

			size = a._shp.GetPartSize( _part );
			if( size <= 0 )
				return result;

			tolerance = _tolerance;
			// The build repeats, with the tolerance raised by one each time, while the path has at
			// least 20000000 points.
			do {
				count = 0;
				a.renderer.resetPath( ref b.mypath );
				for( i = 0; i <= size - 1; i++ ) {
					a._shp.GetPointEx( _part, i, ref x, ref y );
					px = (float)( ( x + a.renderer.FExtentX ) * a.renderer.FZoom + b.offset.X );
					py = (float)( ( -y + a.renderer.FExtentY ) * a.renderer.FZoom + b.offset.Y );
					if( i == 0 ) {
						b.mypath.MoveTo( px, py );
						last_x = px;
						last_y = py;
						count++;
					} else if( i < size - 1 ) {
						dist = (int)LorlaRel.RTL.__Global.RoundS(
							LorlaRel.RTL.__Global.Abs( (double)( px - last_x ) ) +
							LorlaRel.RTL.__Global.Abs( (double)( py - last_y ) )
						);
						if( dist > tolerance ) {
							b.mypath.LineTo( px, py );
							last_x = px;
							last_y = py;
							count++;
						}
					} else {
						b.mypath.LineTo( px, py );
						count++;
					}
				}
				tolerance++;
			} while( count >= 20000000 );

			result = count;
			return result;
		}

		/// <summary>
		/// Draws the line symbol along the thinned path. The symbol is prepared with the line's
		/// width in twips, colours, rotation and gap. The path points are copied into the float
		/// array, and DRAROVEL_SymbolLineHelper places the symbol along them.
		/// </summary>
		internal static void drawLineSymbol(
			ref LineData     a,
			ref LinePathData b
		) {
			a.params_line.Symbol.Prepare(
				a.renderer.Viewer,
				a.params_line.Width,
				a.params_line.Color,
				a.params_line.OutlineColor,
				a.params_line.SymbolRotate,
				a.params_line.SymbolGap,
				DRAROVEL_LabelPosition.MiddleCenter,
				false,
				a.renderer
			);
			int cnt = b.mypath.PointCount;
			System.Array.Resize<PointF>( ref b.ar, cnt );
			for( b.i = 0; b.i <= cnt - 1; b.i++ ) {
				b.pt = b.mypath[b.i];
				b.ar[b.i] = LorlaRel.RTL.__Global.PointF( b.pt.X, b.pt.Y );
			}
			DRAROVEL_SymbolLineHelper.DrawLine( a.renderer.Viewer, b.ar, a.params_line.Symbol, b.mypath.PointCount );
			a.params_line.Symbol.Unprepare();
		}

		/// <summary>
		/// Draws a polygon in stages on the current canvas: the fill (symbol, hatch, bitmap or
		/// brush), an optional solid backing under a styled outline symbol, the outline itself,
		/// then the selection highlight on CanvasSelection. The path is built once with
		/// pathTolerance, rebuilt for the selection, and freed in finally; an empty path ends the
		/// call.
		/// </summary>
		internal static void drawAreaShape(
			ref AreaData a
		) {
			AreaPathData b = default;
			int sel_width;
			DRAROVEL_Color color;
			bool draw_backcolor;

			a.renderer.CanvasBitmap.usePen   = true;
			a.renderer.CanvasBitmap.useBrush = true;
			b.origin = a.renderer.getShapeOrigin();
			b.offset = a.renderer.getOffsetPoint( a.params_area );
			b.mypath = new global::SkiaSharp.SKPath();
			try {
				if( prepareAreaPath( ref a, ref b, a.renderer.pathTolerance ) < 1 )
					return;

				if( !a._selectionOnly ) {
					if( a.params_area.Symbol != null ) {
						if( a.params_area.Symbol is DRAROVEL_SymbolHatch ) {
							drawAreaHatch( ref a, ref b );
						} else {
							drawAreaSymbol( ref a, ref b );
						}
					} else {
						// The pen is disabled so drawPath only fills; it is turned back on in
						// finally.
						a.renderer.CanvasBitmap.usePen = false;
						try {
							// A fill bitmap is used only when the shape has a layer that is not
							// shown as a DEM in 3D; otherwise the plain pattern and colour apply.
							if( !DRAROVEL_Bitmap.IsNilOrEmpty( a.params_area.Bitmap ) &&
							    ( a._shp.Layer != null ) &&
							    ( a._shp.Layer.View3D.Mode != DRAROVEL_3DLayerType.Dem )
							) {
								a.renderer.useBrush( a.renderer.CanvasBitmap, a.params_area.Color, a.params_area.Bitmap, a.params_area.Pattern, b.origin );
							} else {
								a.renderer.useBrush( a.renderer.CanvasBitmap, a.params_area.Color, null, a.params_area.Pattern, b.origin );
							}
							a.renderer.drawPath( b.mypath, a._shp );
						} finally {
							a.renderer.CanvasBitmap.usePen = true;
						}
					}

					// A backing line is considered only under an outline symbol whose style is not
					// solid.
					if( ( a.params_area.OutlineSymbol != null ) &&
					    ( a.params_area.OutlineStyle != DRAROVEL_PenStyle.Solid )
					) {
						color = a.params_area.OutlineBackcolor;
						// Crazy is the back colour value that means no backing line.
						draw_backcolor = color.ARGB != DRAROVEL_Color.Crazy.ARGB;
					} else {
						draw_backcolor = false;
					}

					if( draw_backcolor ) {
						a.renderer.usePen(
							a.renderer.CanvasBitmap,
							a.params_area.OutlineBackcolor,
							DRAROVEL_PenStyle.Solid,
							null,
							DRAROVEL_BrushStyle.Solid,
							new Point( 0, 0 ),
							DRAROVEL_LineCap.Round,
							DRAROVEL_LineJoin.Round,
							a.renderer.TwipsToPixels( a.params_area.OutlineWidth )
						);
						( a.renderer.CanvasBitmap.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( a.renderer, a.renderer.CanvasBitmap, a._shp );
						// The backing is a solid stroke in the back colour at the outline width,
						// drawn before the outline symbol.
						a.renderer.CanvasBitmap.DrawPath( b.mypath );
					}

					// Outline choice: a symbol along each part, a patterned pen for any pattern
					// other than Clear and Solid, or otherwise a plain stroke with the brush
					// disabled.
					if( a.params_area.OutlineSymbol != null ) {
						drawAreaOutlineSymbol( ref a, ref b );
					} else if( ( a.params_area.OutlinePattern != DRAROVEL_BrushStyle.Clear ) &&
					           ( a.params_area.OutlinePattern != DRAROVEL_BrushStyle.Solid )
					) {
						a.renderer.usePen(
							a.renderer.CanvasBitmap,
							a.params_area.OutlineColor,
							a.params_area.OutlineStyle,
							a.params_area.OutlineBitmap,
							a.params_area.OutlinePattern,
							b.origin,
							DRAROVEL_LineCap.Round,
							DRAROVEL_LineJoin.Round,
							a.renderer.TwipsToPixels( a.params_area.OutlineWidth )
						);
						( a.renderer.CanvasBitmap.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( a.renderer, a.renderer.CanvasBitmap, a._shp );
						a.renderer.CanvasBitmap.DrawPath( b.mypath );
					} else {
						a.renderer.CanvasBitmap.useBrush = false;
						try {
							// With no visible outline and a plain solid fill, an opaque fill
							// colour is also stroked along the edge with a pen of TwipsToPixels(1)
							// in the same colour. A translucent fill gets no such stroke.
							if( ( ( a.params_area.OutlineWidth == 0 ) || ( a.params_area.OutlineStyle == DRAROVEL_PenStyle.Clear ) ) &&
							    ( a.params_area.Symbol == null ) &&
							    ( a.params_area.Bitmap == null ) &&
							    ( a.params_area.Pattern == DRAROVEL_BrushStyle.Solid )
							) {
								color = a.params_area.Color;
								if( color.A == 255 ) {
									a.renderer.usePen(
										a.renderer.CanvasBitmap,
										a.params_area.Color,
										DRAROVEL_PenStyle.Solid,
										null,
										DRAROVEL_BrushStyle.Solid,
										b.origin,
										DRAROVEL_LineCap.Flat,
										DRAROVEL_LineJoin.Round,
										a.renderer.TwipsToPixels( 1 )
									);
									a.renderer.drawPath( b.mypath, a._shp );
								}
							} else if( ( a.params_area.OutlineWidth != 0 ) &&
							           ( a.params_area.OutlineStyle != DRAROVEL_PenStyle.Clear )
							) {
								// The ordinary outline stroke with the area's outline pen.
								a.renderer.usePen(
									a.renderer.CanvasBitmap,
									a.params_area.OutlineColor,
									a.params_area.OutlineStyle,
									a.params_area.OutlineBitmap,
									a.params_area.OutlinePattern,
									b.origin,
									DRAROVEL_LineCap.Flat,
									DRAROVEL_LineJoin.Round,
									a.renderer.TwipsToPixels( a.params_area.OutlineWidth )
								);
								a.renderer.drawPath( b.mypath, a._shp );
							}
						} finally {
							a.renderer.CanvasBitmap.useBrush = true;
						}
					}
				}

				if( a._shp.IsSelected || a._selectionOnly ) {
					a.renderer.prepareSelection(
						( a._shp.Layer.CachedPaint || a.renderer.appearance ) ? a.renderer.paintExtra : true,
						a.renderer.paintExtra,
						a._shp
					);
					// The highlight width is the layer's selection width plus the area outline
					// width, unless that outline width is the sentinel.
					sel_width = a.renderer.TwipsToPixels( a._shp.Layer.SelectionWidth );

					a.renderer.resetPath( ref b.mypath );
					if( prepareAreaPath( ref a, ref b, a.renderer.pathTolerance ) < 1 )
						return;

					if( a.params_area.OutlineWidth != RENDER_SIZE )
						sel_width += a.renderer.TwipsToPixels( a.params_area.OutlineWidth );

					// The selection brush and pen paints are set directly, and skipFill and
					// skipStroke are cleared so both the fill and the stroke are drawn.
					var brush = a.renderer.CanvasSelection.SkiaBrush as Internal.T_SkiaBrush;
					brush.Paint.PathEffect = null;
					brush.Paint.Color      = __Global.SkiaColor( a.renderer.SelectionGisColor );
					a.renderer.CanvasSelection.skipFill = false;
					a.renderer.CanvasSelection.FillPath( b.mypath );

					var pen = a.renderer.CanvasSelection.SkiaPen as Internal.T_SkiaPen;
					pen.Paint.PathEffect  = null;
					pen.Paint.Color       = __Global.SkiaColor( a.renderer.SelectionGisColor );
					pen.Paint.StrokeWidth = sel_width;
					pen.Paint.StrokeJoin  = global::SkiaSharp.SKStrokeJoin.Round;
					pen.Paint.StrokeCap   = global::SkiaSharp.SKStrokeCap.Round;
					a.renderer.CanvasSelection.skipStroke = false;
					a.renderer.CanvasSelection.DrawPath( b.mypath );
				}
			} finally {
				object tmp = b.mypath;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				b.mypath = (global::SkiaSharp.SKPath)tmp;
			}
		}

		/// <summary>
		/// Builds the polygon path for all parts (_part -1) or for one part, in screen pixels plus
		/// the offset, with the same thinning as lines. part_buf records how many path points each
		/// drawn part got. A part begins with MoveTo at its first vertex only once a later vertex
		/// is kept, and its last vertex is always added before the contour is closed. Returns the
		/// total number of points.
		/// </summary>
		internal static int prepareAreaPath(
			ref AreaData     a,
			ref AreaPathData b,
			int              _tolerance
		) {
			int size, tolerance, part, i;
			double x = 0;
			double y = 0;
			float px, py;
			float last_x  = 0;
			float last_y  = 0;
			float first_x = 0;
			float first_y = 0;
			int dist, part_idx, count, part_count, first_part, last_part;
			int result = 0;

			if( a._part == -1 ) {
				// One counter per part, or a single one when one part is built.
				System.Array.Resize<int>( ref b.part_buf, a._shp.GetNumParts() );
			} else {
				System.Array.Resize<int>( ref b.part_buf, 1 );
			}

			tolerance = _tolerance;
			do {
				part_idx = 0;
				count    = 0;
				if( a._part == -1 ) {
					first_part = 0;
					last_part  = a._shp.GetNumParts() - 1;
				} else {
					first_part = a._part;
					last_part  = a._part;
				}
				a.renderer.resetPath( ref b.mypath );

				for( part = first_part; part <= last_part; part++ ) {
					size = a._shp.GetPartSize( part );
					part_count = 0;
					for( i = 0; i <= size - 1; i++ ) {
						a._shp.GetPointEx( part, i, ref x, ref y );
						px = (float)( ( x + a.renderer.FExtentX ) * a.renderer.FZoom + b.offset.X );
						py = (float)( ( -y + a.renderer.FExtentY ) * a.renderer.FZoom + b.offset.Y );
						if( i == 0 ) {
							first_x = px;
							first_y = py;
							last_x  = px;
							last_y  = py;
						} else if( i < size - 1 ) {
							dist = (int)LorlaRel.RTL.__Global.RoundS(
								LorlaRel.RTL.__Global.Abs( (double)( px - last_x ) ) +
								LorlaRel.RTL.__Global.Abs( (double)( py - last_y ) )
							);
							// The first kept interior vertex opens the contour at the part's first
							// vertex, so the first point is written lazily.
							if( dist > tolerance ) {
								if( part_count == 0 ) {
									b.mypath.MoveTo( first_x, first_y );
									count++;
									part_count++;
								}
								b.mypath.LineTo( px, py );
								last_x = px;
								last_y = py;
								count++;
								part_count++;
							}
						} else {
							// Nothing was kept before the last vertex. If the last vertex is far
							// from the first, the part starts at the first; otherwise it collapses
							// to a one-pixel square at the last vertex so a tiny polygon still
							// shows. The square adds a MoveTo and three LineTo calls, and the
							// closing LineTo brings it to five points.
							if( part_count == 0 ) {
								dist = (int)LorlaRel.RTL.__Global.RoundS(
									LorlaRel.RTL.__Global.Abs( (double)( px - last_x ) ) +
									LorlaRel.RTL.__Global.Abs( (double)( py - last_y ) )
								);
								if( dist > tolerance ) {
									b.mypath.MoveTo( first_x, first_y );
									count++;
									part_count++;
								} else {
									b.mypath.MoveTo( px, py );
									count++;
									part_count++;
									b.mypath.LineTo( px, py + 1 );
									count++;
									part_count++;
									b.mypath.LineTo( px + 1, py + 1 );
									count++;
									part_count++;
									b.mypath.LineTo( px + 1, py );
									count++;
									part_count++;
								}
							}
							// part_idx only advances for parts that got points.
							if( part_count > 0 ) {
								b.mypath.LineTo( px, py );
								count++;
								part_count++;
								b.mypath.Close();
								// The stored count includes the closing point.
								b.part_buf[part_idx] = part_count;
								part_idx++;
							}
						}
					}
				}
				tolerance++;
			} while( count >= 20000000 );

			result = count;
			return result;
		}

		/// <summary>
		/// Copies the points of one part out of the combined path into b.arr, using the counts in
		/// part_buf. part_off is the running start index and is reset at part 0, so parts must be
		/// read in order from 0: counts {5, 4} give points 0-4, then 5-8.
		/// </summary>
		internal static void preparePartPoints(
			ref AreaData     a,
			ref AreaPathData b,
			int              _part
		) {
			int cnt = b.part_buf[_part];
			global::SkiaSharp.SKPoint pt;

			if( _part == 0 )
				b.part_off = 0;

			System.Array.Resize<PointF>( ref b.arr, cnt );
			for( int i = 0; i <= cnt - 1; i++ ) {
				pt = b.mypath.Points[b.part_off + i];
				b.arr[i] = LorlaRel.RTL.__Global.PointF( pt.X, pt.Y );
			}
			b.part_off = b.part_off + cnt;
		}

		/// <summary>
		/// Tiles the area with a symbol. The symbol is drawn once into a bitmap of its size plus
		/// the gap on each axis, and that bitmap becomes an image fill anchored at the shape
		/// origin. The current canvas's SKCanvas is swapped for the tile canvas while the symbol
		/// draws and restored in finally. The symbol is unprepared in the outer finally.
		/// </summary>
		internal static void drawAreaSymbol(
			ref AreaData     a,
			ref AreaPathData b
		) {
			a.params_area.Symbol.Prepare(
				a.renderer.Viewer,
				a.params_area.SymbolSize,
				a.params_area.Color,
				a.params_area.Color,
				a.params_area.SymbolRotate,
				0,
				DRAROVEL_LabelPosition.MiddleCenter,
				false,
				a.renderer
			);
			try {
				int gap_x = a.renderer.TwipsToPixels( a.params_area.SymbolGap );
				int gap_y = a.renderer.TwipsToPixels( a.params_area.SymbolGap );
				// Tile size is the symbol size plus the gap on each axis, all in pixels.
				int w = a.params_area.Symbol.Width + gap_x;
				int h = a.params_area.Symbol.Height + gap_y;
				global::SkiaSharp.SKBitmap bmp = new global::SkiaSharp.SKBitmap( w, h, false );
				global::SkiaSharp.SKCanvas old_canvas, canvas;
				object tmp;
				try {
					canvas = new global::SkiaSharp.SKCanvas( bmp );
					try {
						canvas.Clear( global::SkiaSharp.SKColors.Empty );
						old_canvas = a.renderer.CanvasBitmap.Canvas;
						a.renderer.CanvasBitmap.Canvas = canvas;
						try {
							// The symbol is drawn at half its width and height within the tile.
							a.params_area.Symbol.Draw( a.params_area.Symbol.Width / 2, a.params_area.Symbol.Height / 2 );
						} finally {
							a.renderer.CanvasBitmap.Canvas = old_canvas;
						}
					} finally {
						tmp = canvas;
						LorlaRel.RTL.__Global.FreeObject( ref tmp );
						canvas = (global::SkiaSharp.SKCanvas)tmp;
					}
					( a.renderer.CanvasBitmap.SkiaBrush as Internal.T_SkiaBrush ).prepareImageFill(
						a.renderer.CanvasBitmap,
						global::SkiaSharp.SKImage.FromBitmap( bmp ),
						b.origin
					);
					a.renderer.CanvasBitmap.FillPath( b.mypath );
				} finally {
					tmp = bmp;
					LorlaRel.RTL.__Global.FreeObject( ref tmp );
					bmp = (global::SkiaSharp.SKBitmap)tmp;
				}
			} finally {
				a.params_area.Symbol.Unprepare();
			}
		}

		/// <summary>
		/// Fills the area with a hatch symbol drawn once over a bitmap covering the shape's screen
		/// rectangle, with the right and bottom clipped to the current bitmap's size. That bitmap
		/// is then used as an image fill anchored at the shape origin. A rectangle without positive
		/// width and height skips the fill, but the symbol is prepared and unprepared either way.
		/// </summary>
		internal static void drawAreaHatch(
			ref AreaData     a,
			ref AreaPathData b
		) {
			DRAROVEL_Extent ext;
			double dx, dy;
			Point origin = default;
			double left, top, right, bottom;
			RectangleF canvas_rect;
			Rectangle rect;
			int l, t, r, bm;
			global::SkiaSharp.SKBitmap bmp;
			global::SkiaSharp.SKCanvas old_canvas, canvas;

			ext = a._shp.ProjectedExtent;
			dx = ( ext.XMin + a.renderer.FExtentX ) * a.renderer.FZoom;
			dy = ( -ext.YMax + a.renderer.FExtentY ) * a.renderer.FZoom;
			origin.X = (int)LorlaRel.RTL.__Global.TruncS( dx );
			origin.Y = (int)LorlaRel.RTL.__Global.TruncS( dy );
			left   = ( ext.XMin + a.renderer.FExtentX ) * a.renderer.FZoom;
			top    = ( -ext.YMax + a.renderer.FExtentY ) * a.renderer.FZoom;
			right  = ( ext.XMax + a.renderer.FExtentX ) * a.renderer.FZoom;
			bottom = ( -ext.YMin + a.renderer.FExtentY ) * a.renderer.FZoom;
			// Bounds of the current target bitmap, used to clip the right and bottom edges of the
			// hatch area.
			canvas_rect = LorlaRel.RTL.__Global.Rect( 0, 0, a.renderer.CanvasBitmap.GISBitmap.Width, a.renderer.CanvasBitmap.GISBitmap.Height );

			// A left or top edge off the canvas is taken from origin, the truncated value of the
			// same edge.
			if( left < 0 )
				l = origin.X;
			else
				l = (int)LorlaRel.RTL.__Global.RoundS( left );

			if( right > canvas_rect.Right )
				r = (int)LorlaRel.RTL.__Global.RoundS( canvas_rect.Right );
			else
				r = (int)LorlaRel.RTL.__Global.RoundS( right );

			if( top < 0 )
				t = origin.Y;
			else
				t = (int)LorlaRel.RTL.__Global.RoundS( top );

			if( bottom > canvas_rect.Bottom )
				bm = (int)LorlaRel.RTL.__Global.RoundS( canvas_rect.Bottom );
			else
				bm = (int)LorlaRel.RTL.__Global.RoundS( bottom );

			rect = LorlaRel.RTL.__Global.Rect( l, t, r, bm );

			a.params_area.Symbol.Prepare(
				a.renderer.Viewer,
				a.params_area.SymbolSize,
				a.params_area.Color,
				a.params_area.Color,
				a.params_area.SymbolRotate,
				a.params_area.SymbolGap,
				DRAROVEL_LabelPosition.MiddleCenter,
				false,
				a.renderer
			);

			if( ( rect.Width > 0 ) && ( rect.Height > 0 ) ) {
				bmp = new global::SkiaSharp.SKBitmap( rect.Width, rect.Height, false );
				object tmp;
				try {
					canvas = new global::SkiaSharp.SKCanvas( bmp );
					try {
						canvas.Clear( global::SkiaSharp.SKColors.Empty );
						old_canvas = a.renderer.CanvasBitmap.Canvas;
						a.renderer.CanvasBitmap.Canvas = canvas;
						try {
							// The hatch is drawn once over the whole rectangle rather than as a
							// repeating tile.
							a.params_area.Symbol.Draw( rect.Width, rect.Height );
						} finally {
							a.renderer.CanvasBitmap.Canvas = old_canvas;
						}
					} finally {
						tmp = canvas;
						LorlaRel.RTL.__Global.FreeObject( ref tmp );
						canvas = (global::SkiaSharp.SKCanvas)tmp;
					}
					( a.renderer.CanvasBitmap.SkiaBrush as Internal.T_SkiaBrush ).prepareImageFill(
						a.renderer.CanvasBitmap,
						global::SkiaSharp.SKImage.FromBitmap( bmp ),
						b.origin
					);
					a.renderer.CanvasBitmap.FillPath( b.mypath );
				} finally {
					tmp = bmp;
					LorlaRel.RTL.__Global.FreeObject( ref tmp );
					bmp = (global::SkiaSharp.SKBitmap)tmp;
				}
			}
			a.params_area.Symbol.Unprepare();
		}

		internal static void drawAreaOutlineSymbol(
			ref AreaData     a,
			ref AreaPathData b
		) {
			// Prepares the outline symbol once, then draws it along each part's points, taken from
			// the combined path with preparePartPoints.
			a.params_area.OutlineSymbol.Prepare(
				a.renderer.Viewer,
				a.params_area.OutlineWidth,
				a.params_area.OutlineColor,
				a.params_area.OutlineColor,
				a.params_area.OutlineSymbolRotate,
				a.params_area.OutlineSymbolGap,
				DRAROVEL_LabelPosition.MiddleCenter,
				false,
				a.renderer
			);
			// One DrawLine per entry in part_buf, each with that part's point count.
			int parts = ( b.part_buf != null ? b.part_buf.Length : 0 );
			for( int i = 0; i <= parts - 1; i++ ) {
				preparePartPoints( ref a, ref b, i );
				DRAROVEL_SymbolLineHelper.DrawLine( a.renderer.Viewer, b.arr, a.params_area.OutlineSymbol, b.part_buf[i] );
			}
			a.params_area.OutlineSymbol.Unprepare();
		}

		/// <summary>
		/// Lays out the HTML label within _size and returns the inclusive size of its bounding box:
		/// a box spanning 0 to 49 gives 50. The layout object is freed in finally.
		/// </summary>
		internal static Point getHtmlLabelSize(
			ref LabelData       a,
			string              _text,
			Point               _size,
			DRAROVEL_LabelAlignment _alignment
		) {
			DRAROVEL_HtmlLabel lbl = new DRAROVEL_HtmlLabel( a.renderer, _text, _alignment, _size.X, _size.Y );
			Rectangle rct;
			object tmp;
			try {
				rct = lbl.BoundingBox;
			} finally {
				tmp = lbl;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				lbl = (DRAROVEL_HtmlLabel)tmp;
			}
			Point result = default;
			result.X = rct.Right - rct.Left + 1;
			result.Y = rct.Bottom - rct.Top + 1;
			return result;
		}

		/// <summary>
		/// Draws the HTML label in _rect. With _outline the halo width is PPI / 96 pixels but at
		/// least 1, so 2 at 192 PPI; label_color is passed with it.
		/// </summary>
		internal static Rectangle drawHtmlLabel(
			ref LabelData       a,
			string              _text,
			Rectangle           _rect,
			bool                _outline,
			DRAROVEL_LabelAlignment _alignment,
			double              _angle,
			Point               _origin
		) {
			int outline_width;
			DRAROVEL_HtmlLabel lbl = new DRAROVEL_HtmlLabel(
				a.renderer, _text, _alignment,
				_rect.Right - _rect.Left + 1,
				_rect.Bottom - _rect.Top + 1
			);
			object tmp;
			try {
				outline_width = 0;
				if( _outline )
					outline_width = LorlaRel.RTL.__Global.Max( 1, a.renderer.PPI / 96 );
				lbl.Draw( _rect, 0d, _origin, outline_width, a.label_color );
			} finally {
				tmp = lbl;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				lbl = (DRAROVEL_HtmlLabel)tmp;
			}
			Rectangle result = default;
			return result;
		}

		/// <summary>
		/// Tries one label position: the measured box a.rct is placed beside the origin (a.gap
		/// apart) at _pos, a layer label-position handler may move or resize it, and with the
		/// allocator on its footprint (rotated when the label is) is reserved in the viewer's label
		/// register in map units. Only a reserved, or not allocated, label is drawn: background,
		/// outline and text. Returns false when the position is taken.
		/// </summary>
		internal static bool tryDrawLabel(
			ref LabelData          a,
			DRAROVEL_LabelPosition _pos
		) {
			int origin_x, origin_y;
			// A rotated canvas is already moved to the anchor, so the shifts are computed from
			// 0,0; otherwise from the anchor itself.
			if( a.angle == 0 ) {
				origin_x = a.pt_origin_x;
				origin_y = a.pt_origin_y;
			} else {
				origin_x = 0;
				origin_y = 0;
			}
			Rectangle rct = a.rct;
			int shift_x = 0;
			int shift_y = 0;
			// The shifts place the box beside the origin with the gap in between. For UpLeft with
			// origin 100, Right 49 and gap 5, shift_x = 100 - 49 - 5 = 46 and the box spans 46 to
			// 95. The centre positions use half the box size.
			switch( _pos ) {
				case DRAROVEL_LabelPosition.UpLeft:
					shift_x = origin_x - rct.Right - a.gap;
					shift_y = origin_y - rct.Bottom - a.gap;
					break;
				case DRAROVEL_LabelPosition.UpCenter:
					shift_x = origin_x - rct.Right / 2;
					shift_y = origin_y - rct.Bottom - a.gap;
					break;
				case DRAROVEL_LabelPosition.UpRight:
					shift_x = origin_x + a.gap;
					shift_y = origin_y - rct.Bottom - a.gap;
					break;
				case DRAROVEL_LabelPosition.MiddleLeft:
					shift_x = origin_x - rct.Right - a.gap;
					shift_y = origin_y - rct.Bottom / 2;
					break;
				case DRAROVEL_LabelPosition.MiddleCenter:
					shift_x = origin_x - rct.Right / 2;
					shift_y = origin_y - rct.Bottom / 2;
					break;
				case DRAROVEL_LabelPosition.MiddleRight:
					shift_x = origin_x + a.gap;
					shift_y = origin_y - rct.Bottom / 2;
					break;
				case DRAROVEL_LabelPosition.DownLeft:
					shift_x = origin_x - rct.Right - a.gap;
					shift_y = origin_y + a.gap;
					break;
				case DRAROVEL_LabelPosition.DownCenter:
					shift_x = origin_x - rct.Right / 2;
					shift_y = origin_y + a.gap;
					break;
				case DRAROVEL_LabelPosition.DownRight:
					shift_x = origin_x + a.gap;
					shift_y = origin_y + a.gap;
					break;
			}

			// A layer handler may move the label or resize its box; the values are read back in
			// finally, so they apply even if the handler throws.
			if( a._shp.Layer.FOnLabelPos != null ) {
				a.spargs = new DRAROVEL_ShapePosEventArgs( a._shp, _pos,
				             new Point( shift_x, shift_y ),
				             new Rectangle( rct.Left, rct.Top, rct.Right - rct.Left, rct.Bottom - rct.Top ) );
				try {
					a._shp.Layer.FOnLabelPos( a.renderer, a.spargs );
				} finally {
					shift_x = a.spargs.Point.X;
					shift_y = a.spargs.Point.Y;
					rct = a.spargs.Rect;
					object obj = a.spargs;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					a.spargs = null;
				}
			}

			// Box edges on the canvas after shifting.
			int left   = rct.Left + shift_x;
			int top    = rct.Top + shift_y;
			int right  = rct.Right + shift_x;
			int bottom = rct.Bottom + shift_y;

			// The footprint in map units: a rotated label has its four corners rotated about the
			// anchor first, so the register checks the real rotated area.
			DRAROVEL_Point pt_a, pt_b, pt_c, pt_d;
			double zoom = a.renderer.FZoom;
			if( a.angle != 0 ) {
				pt_a = labelCorner( ref a, left  - origin_x, top    - origin_y );
				pt_b = labelCorner( ref a, left  - origin_x, bottom - origin_y );
				pt_c = labelCorner( ref a, right - origin_x, top    - origin_y );
				pt_d = labelCorner( ref a, right - origin_x, bottom - origin_y );
			} else {
				// The screen bottom becomes the map minimum y because the axis is flipped.
				double min_x = left / zoom - a.renderer.FExtentX;
				double max_x = right / zoom - a.renderer.FExtentX;
				double min_y = -bottom / zoom + a.renderer.FExtentY;
				double max_y = -top / zoom + a.renderer.FExtentY;
				pt_a = LorlaRel.RENNORIX.__Global.GisPoint( min_x, min_y );
				pt_b = LorlaRel.RENNORIX.__Global.GisPoint( min_x, max_y );
				pt_c = LorlaRel.RENNORIX.__Global.GisPoint( max_x, min_y );
				pt_d = LorlaRel.RENNORIX.__Global.GisPoint( max_x, max_y );
			}

			if( a.params_label.Allocator ) {
				if( a.renderer.FTiled &&
				    !a.renderer.Viewer.LabelsReg.IsAny( getLayerHash( ref a ), a._shp.Uid ) ) {
					if( !a.params_label.Duplicates && a.renderer.Viewer.LabelsReg.IsDuplicated( a.txt ) )
						return false;
				}
				// The 1.5 / zoom margin is about 1.5 pixels in map units.
				if( !a.renderer.Viewer.LabelsReg.AllocateEx( pt_a, pt_b, pt_c, pt_d,
				                                             getLayerHash( ref a ), a._shp.Uid, 1.5 / zoom ) )
					return false;
			}

			// Records the text so later labels with the same text are found as duplicates.
			if( !a._shp.Params.Labels.Duplicates )
				a.renderer.Viewer.LabelsReg.AddDuplicated( a.txt );

			// The background box is padded by half the outline width plus an em-based margin
			// around the text box, two units across and one down.
			int padding = a.renderer.TwipsToPixels( a.params_label.OutlineWidth ) / 2;
			int em_x = a.renderer.CanvasTextEm( 2 );
			int em_y = a.renderer.CanvasTextEm( 1 );
			bool fill = a.params_label.Pattern != DRAROVEL_BrushStyle.Clear;
			bool frame = ( a.params_label.OutlineStyle != DRAROVEL_PenStyle.Clear ) &&
			             ( a.params_label.OutlineWidth != 0 );
			// The pen and brush of the current canvas are overwritten for the box and restored in
			// finally.
			if( fill || frame ) {
				var pen   = a.renderer.CanvasPen;
				var brush = a.renderer.CanvasBrush;
				DRAROVEL_Color    old_brush_color = brush.Color;
				DRAROVEL_BrushStyle old_brush_style = brush.Style;
				DRAROVEL_Color    old_pen_color = pen.Color;
				DRAROVEL_PenStyle old_pen_style = pen.Style;
				int               old_pen_width = pen.Width;
				try {
					brush.Color = a.params_label.Color;
					brush.Style = fill ? a.params_label.Pattern : DRAROVEL_BrushStyle.Clear;
					pen.Color   = a.params_label.OutlineColor;
					pen.Style   = frame ? a.params_label.OutlineStyle : DRAROVEL_PenStyle.Clear;
					pen.Width   = a.renderer.TwipsToPixels( a.params_label.OutlineWidth );
					a.renderer.CanvasDrawRectangle( Rectangle.FromLTRB(
						left - padding - em_x, top - padding - em_y,
						right + padding + em_x, bottom + padding + em_y ) );
				} finally {
					brush.Color = old_brush_color;
					brush.Style = old_brush_style;
					pen.Color   = old_pen_color;
					pen.Style   = old_pen_style;
					pen.Width   = old_pen_width;
				}
			}

			// An outlined (haloed) text is used only when there is no background and the label
			// colour differs from the font colour.
			bool outline = ( a.params_label.Pattern == DRAROVEL_BrushStyle.Clear ) &&
			               DRAROVEL_Bitmap.IsNilOrEmpty( a.params_label.Bitmap ) &&
			               ( a.params_label.Color.ARGB != a.params_label.FontColor.ARGB );
			// The label is drawn in the shifted box with no further rotation; a rotated label
			// relies on the canvas transform set by renderShapeLabel.
			drawHtmlLabel( ref a, a.txt, LorlaRel.RTL.__Global.Rect( left, top, right, bottom ),
			               outline, a.label_alignment, 0, LorlaRel.RTL.__Global.Point( 0, 0 ) );
			return true;
		}

		/// <summary>
		/// Map point of a label corner given relative to the anchor: rotated by the label angle
		/// (a.ssin, a.scos), moved back by the anchor and converted from screen to map units.
		/// </summary>
		internal static DRAROVEL_Point labelCorner(
			ref LabelData a,
			double        _rx,
			double        _ry
		) {
			double x = _rx * a.scos - _ry * a.ssin + a.pt_origin_x;
			double y = _rx * a.ssin + _ry * a.scos + a.pt_origin_y;
			return LorlaRel.RENNORIX.__Global.GisPoint( x / a.renderer.FZoom - a.renderer.FExtentX,
			                                            -y / a.renderer.FZoom + a.renderer.FExtentY );
		}

		/// <summary>
		/// Key under which labels are registered: the parent layer's hash code when there is a
		/// parent, so sublayers share a key, otherwise the layer's own.
		/// </summary>
		internal static int getLayerHash(
			ref LabelData a
		) {
			int result;
			if( a._shp.Layer.ParentLayer != null ) {
				result = a._shp.Layer.ParentLayer.GetHashCode();
			} else {
				result = a._shp.Layer.GetHashCode();
			}
			return result;
		}

		/// <summary>
		/// Builds the focus path of one part for the editor, without offset and in double
		/// precision. A vertex is kept when its rounded Manhattan distance from the last kept one
		/// exceeds the tolerance. The first vertex is written only once a later one is kept, and
		/// the last is added only when something precedes it. A part whose vertices all lie within
		/// the tolerance returns 0, and renderFocus skips it.
		/// </summary>
		internal static int prepareFocusPath(
			ref FocusData a,
			int           _tolerance,
			int           _part
		) {
			int size, i;
			double x = 0;
			double y = 0;
			double px, py;
			double last_x  = 0;
			double last_y  = 0;
			double first_x = 0;
			double first_y = 0;
			int dist, count;
			int result = 0;

			size = a._shp.GetPartSize( _part );
			if( size <= 0 )
				return result;

			count = 0;
			a.renderer.resetPath( ref a.mypath );
			for( i = 0; i <= size - 1; i++ ) {
				a._shp.GetPointEx( _part, i, ref x, ref y );
				px = ( x + a.renderer.FExtentX ) * a.renderer.FZoom;
				py = ( -y + a.renderer.FExtentY ) * a.renderer.FZoom;
				if( i == 0 ) {
					last_x  = px;
					last_y  = py;
					first_x = px;
					first_y = py;
				} else if( i < size - 1 ) {
					dist = (int)LorlaRel.RTL.__Global.RoundS(
						LorlaRel.RTL.__Global.Abs( px - last_x ) + LorlaRel.RTL.__Global.Abs( py - last_y )
					);
					if( dist > _tolerance ) {
						if( count == 0 ) {
							a.mypath.MoveTo( (float)first_x, (float)first_y );
							count++;
						}
						a.mypath.LineTo( (float)px, (float)py );
						last_x = px;
						last_y = py;
						count++;
					}
				} else {
					if( count == 0 ) {
						dist = (int)LorlaRel.RTL.__Global.RoundS(
							LorlaRel.RTL.__Global.Abs( px - last_x ) + LorlaRel.RTL.__Global.Abs( py - last_y )
						);
						if( dist > _tolerance ) {
							a.mypath.MoveTo( (float)first_x, (float)first_y );
							count++;
						}
					}
					if( count > 0 ) {
						a.mypath.LineTo( (float)px, (float)py );
						count++;
					}
				}
			}

			result = count;
			return result;
		}

		/// <summary>
		/// Strokes the focus path on CanvasEditor with the editor's line style. With a pen wider
		/// than 1, a solid stroke in the brush colour is drawn first and the styled pen stroke on
		/// top at the same width, so gaps in a dashed pen show the brush colour. A two-point path
		/// is drawn as one line.
		/// </summary>
		internal static void drawFocusPath(
			ref FocusData a
		) {
			var style  = a.renderer.Viewer.Editor.EditingLinesStyle;
			var canvas = a.renderer.CanvasEditor;

			a.renderer.useBrush( canvas, style.BrushColor, null, style.BrushStyle, new Point( 0, 0 ) );
			( canvas.SkiaBrush as Internal.T_SkiaBrush ).prepareFillExtra( a.renderer, canvas, null );

			if( style.PenWidth > 1 ) {
				a.renderer.usePen( canvas, style.BrushColor, DRAROVEL_PenStyle.Solid, null, DRAROVEL_BrushStyle.Solid, new Point( 0, 0 ), DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, style.PenWidth );
				( canvas.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( a.renderer, canvas, null );
				if( a.mypath.PointCount == 2 ) {
					canvas.DrawLine( a.mypath[0], a.mypath[1] );
				} else {
					canvas.DrawPath( a.mypath );
				}
				a.renderer.usePen( canvas, style.PenColor, style.PenStyle, null, DRAROVEL_BrushStyle.Solid, new Point( 0, 0 ), DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, style.PenWidth );
				( canvas.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( a.renderer, canvas, null );
				if( a.mypath.PointCount == 2 ) {
					canvas.DrawLine( a.mypath[0], a.mypath[1] );
				} else {
					canvas.DrawPath( a.mypath );
				}
			} else {
				a.renderer.usePen( canvas, style.PenColor, style.PenStyle, null, DRAROVEL_BrushStyle.Solid, new Point( 0, 0 ), DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, style.PenWidth );
				( canvas.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( a.renderer, canvas, null );
				if( a.mypath.PointCount == 2 ) {
					canvas.DrawLine( a.mypath[0], a.mypath[1] );
				} else {
					canvas.DrawPath( a.mypath );
				}
			}
		}

		/// <summary>
		/// Makes CanvasEditor for the context and makes it current. An SKCanvas or a Skia paint's
		/// canvas is wrapped directly, a Graphics gets an off-screen canvas of the renderer's size,
		/// and a bitmap is wrapped without a source context.
		/// </summary>
		internal static void createEditorCanvas(ref EditorContext a) {
			if (a._context is global::SkiaSharp.SKCanvas) {
				a.renderer.CanvasEditor = new T_CanvasEncapsulation(a._context as global::SkiaSharp.SKCanvas);
			}
			if (a._context is DRAROVEL_SkiaObject) {
				a.renderer.CanvasEditor = new T_CanvasEncapsulation( (a._context as DRAROVEL_SkiaObject).Canvas);
			}
			if (a._context is System.Drawing.Graphics) {
				a.renderer.CanvasEditor = new T_CanvasEncapsulation(a.renderer.Width, a.renderer.Height, null);
			}
			if (a._context is DRAROVEL_Bitmap) {
				a.renderer.CanvasEditor = new T_CanvasEncapsulation(a._context as DRAROVEL_Bitmap, null);
			}
			a.renderer.CanvasBitmap = a.renderer.CanvasEditor;
		}

		/// <summary>
		/// Finishes the editor canvas. For a Graphics, the off-screen image is flushed, converted
		/// to a GDI+ bitmap, drawn 1:1 at 0,0 and disposed; a bitmap is flushed. In every case the
		/// editor canvas is then freed.
		/// </summary>
		internal static void releaseEditorCanvas(ref EditorContext a) {
			Bitmap bmp;

			if (a._context is Graphics) {
				a.renderer.CanvasEditor.Flush(false);
				bmp = __Global.SKImageToBitmap(a.renderer.CanvasEditor.Image);
				try {
					(a._context as Graphics).DrawImage(bmp, LorlaRel.RTL.__Global.RectF(0, 0, bmp.Width, bmp.Height),
					LorlaRel.RTL.__Global.RectF(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
				} finally {
					(bmp as IDisposable)?.Dispose();
				}
			}
			if (a._context is DRAROVEL_Bitmap) {
				a.renderer.CanvasEditor.Flush(false);
			}

			object tmp = a.renderer.CanvasEditor;
			LorlaRel.RTL.__Global.FreeObject(ref tmp);
			a.renderer.CanvasEditor = (T_CanvasEncapsulation)tmp;
		}

		/// <summary>
		/// Loads the edge-length font, background brush and background pen into CanvasEditor for
		/// measurement texts.
		/// </summary>
		internal static void prepareMeasurementStyle(
			ref MeasurementData a
		) {
			var style  = a.renderer.Viewer.Editor.EditingEdgeLengthsStyle;
			var canvas = a.renderer.CanvasEditor;

			a.renderer.useFont( canvas, style.Font.Name, style.Font.Size, style.Font.Style, style.Font.Color );
			( canvas.SkiaFont as Internal.T_SkiaFont ).updateFontSmooth( a.renderer, canvas );

			a.renderer.useBrush(
				canvas,
				style.Background.BrushColor,
				null,
				style.Background.BrushStyle,
				new Point( 0, 0 )
			);
			( canvas.SkiaBrush as Internal.T_SkiaBrush ).prepareFillExtra( a.renderer, canvas, null );
			a.renderer.usePen(
				canvas,
				style.Background.PenColor,
				style.Background.PenStyle,
				null,
				DRAROVEL_BrushStyle.Solid,
				new Point( 0, 0 ),
				DRAROVEL_LineCap.Round,
				DRAROVEL_LineJoin.Round,
				style.Background.PenWidth
			);
			( canvas.SkiaPen as Internal.T_SkiaPen ).prepareStrokeExtra( a.renderer, canvas, null );
		}

		/// <summary>
		/// CanvasTextExtent measures on CanvasBitmap, so the editor canvas is made current for the
		/// measurement and the previous one is restored.
		/// </summary>
		internal static int getMeasurementTextWidth(
			ref MeasurementData a,
			string              _text
		) {
			T_CanvasEncapsulation old_canvas = a.renderer.CanvasBitmap;
			a.renderer.CanvasBitmap = a.renderer.CanvasEditor;
			try {
				Point ext = a.renderer.CanvasTextExtent( _text );
				return ext.X;
			} finally {
				a.renderer.CanvasBitmap = old_canvas;
			}
		}

		/// <summary>
		/// Draws a measurement text at _x,_y on CanvasEditor. A background box, padded by
		/// TwipsToPixels(15) on each side, is filled with the prepared brush only when the font
		/// colour differs from the background colour.
		/// </summary>
		internal static void drawMeasurementText(
			ref MeasurementData a,
			int                 _x,
			int                 _y,
			string              _text
		) {
			var canvas = a.renderer.CanvasEditor;

			if( a.renderer.Viewer.Editor.EditingEdgeLengthsStyle.Font.Color != a.renderer.Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushColor ) {
				Point ext;
				T_CanvasEncapsulation old_canvas = a.renderer.CanvasBitmap;
				try {
					a.renderer.CanvasBitmap = canvas;
					ext = a.renderer.CanvasTextExtent( _text );
				} finally {
					a.renderer.CanvasBitmap = old_canvas;
				}
				int gap = a.renderer.TwipsToPixels( 15 );
				canvas.FillRect( new global::SkiaSharp.SKRect( _x - gap, _y, _x + ext.X + gap, _y + ext.Y ) );
			}
			// The font is re-applied from the canvas's own settings before the text is drawn.
			a.renderer.useFont( canvas, canvas.Font.Name, canvas.Font.Size, canvas.Font.Style, canvas.Font.Color );
			( canvas.SkiaFont as Internal.T_SkiaFont ).updateFontSmooth( a.renderer, canvas );
			canvas.DrawText( _text, _x, _y );
		}

		internal static void prepareMeasurementUnits(
			ref MeasurementData a
		) {
			// A units code of 0 picks one of two built-in codes according to GisIsMetricSystem;
			// any other value is looked up as given. Distances go through the layer's coordinate
			// system only when it exists and has a non-zero EPSG.
			int unt = a.renderer.Viewer.Editor.EditingEdgeLengthsStyle.UnitsEPSG;
			if (unt == 0) {
				if (LorlaRel.RENNORIX.__Global.GisIsMetricSystem()) {
					a.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904201);
				} else {
					a.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904202);
				}
			} else {
				a.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(unt);
			}
			a.lcs = a._shp.Layer.CS;
			a.valid_cs = (a.lcs != null) && (a.lcs.EPSG != 0);
		}

		/// <summary>
		/// Distance through the layer coordinate system when valid, otherwise the planar distance
		/// between the points.
		/// </summary>
		internal static Double measureDistance(
			ref MeasurementData a,
			DRAROVEL_Point p1,
			DRAROVEL_Point p2
		) { // NOSONAR - avoid nesting warning
			double dist;

			if (a.valid_cs)
				dist = a.lcs.Distance(p1, p2);
			else
				dist = LorlaRel.RENNORIX.__Global.GisPoint2Point(p1, p2);
			return dist;
		}

		/// <summary>
		/// Makes CanvasEditor current for CanvasSetTransformation. The matrix saved goes into the
		/// shared lastTransformation, so clearMeasurementTransformation must follow before any
		/// other transform.
		/// </summary>
		internal static void setMeasurementTransformation(
			ref MeasurementData a,
			double headingAngle,
			int px ,
			int py
		) {
			var can = a.renderer.CanvasBitmap;
			try {
				a.renderer.CanvasBitmap = a.renderer.CanvasEditor;
				a.renderer.CanvasSetTransformation(headingAngle, px, py);
			} finally {
				a.renderer.CanvasBitmap = can;
			}
		}

		/// <summary>
		/// Restores the editor canvas matrix saved by setMeasurementTransformation.
		/// </summary>
		internal static void clearMeasurementTransformation(
			ref MeasurementData a
		) {
			var can = a.renderer.CanvasBitmap;
			try {
				a.renderer.CanvasBitmap = a.renderer.CanvasEditor;
				a.renderer.CanvasClearTransformation();
			} finally {
				a.renderer.CanvasBitmap = can;
			}
		}

		/// <summary>
		/// Saves the base context values that createPaintExtraContext replaces, so
		/// releasePaintExtraContext can put them back.
		/// </summary>
		internal static void storeContext(
			ref PaintExtraData a
		) {
			a.rd_parent = a.renderer.Parent;
			a.rd_viewer = a.renderer.Viewer;
			a.rd_contxt = a.renderer.Context;
			a.rd_shift  = a.renderer.Shift;
			a.rd_width  = a.renderer.Width;
			a.rd_height = a.renderer.Height;
			a.rd_ppi    = a.renderer.PPI;
			a.rd_fscale = a.renderer.FontScale;
		}

		internal static void restoreStoredContext(
			ref PaintExtraData a
		) {
			// restoreBaseContext calls the base CreateContext, not this class's override with its
			// RestoreContext call.
			a.renderer.restoreBaseContext(
				a.rd_parent, a.rd_viewer, a.rd_contxt, a.rd_shift,
				a.rd_width, a.rd_height, a.rd_ppi, a.rd_fscale
			);
		}

		/// <summary>
		/// Prepares a canvas for PaintExtra. An SKCanvas or Skia paint context gets a temporary
		/// base context sized to the control, with no viewer or renderer context. Width, height and
		/// PPI are divided by the control's canvas scale unless the canvas matrix is unscaled: an
		/// 800 by 600 control at 192 PPI and scale 2 becomes 400 by 300 at 96 PPI. A bitmap is
		/// wrapped as is, a Graphics gets an off-screen canvas of control size, and an SKImage
		/// calls Abort. For other types CanvasBitmap stays null and the handler is skipped.
		/// </summary>
		internal static void createPaintExtraContext(
			ref PaintExtraData a
		) {
			float scale;

			a.renderer.CanvasBitmap = null;
			if( a._context is global::SkiaSharp.SKCanvas ) {
				a.renderer.Parent = (IGIS_ViewerParent)a._sender;
				storeContext( ref a );
				scale = a.renderer.Parent.ControlCanvasScale();
				if( ( ( a._context as global::SkiaSharp.SKCanvas ).TotalMatrix.ScaleX == 1 ) &&
				    ( ( a._context as global::SkiaSharp.SKCanvas ).TotalMatrix.ScaleY == 1 )
				)
					scale = 1;
				a.renderer.createCanvasContext(
					a.renderer.Parent, null, null,
					LorlaRel.RTL.__Global.Point( 0, 0 ),
					(int)LorlaRel.RTL.__Global.RoundS( (double)a.renderer.Parent.ControlCanvasWidth() / (double)scale ),
					(int)LorlaRel.RTL.__Global.RoundS( (double)a.renderer.Parent.ControlCanvasHeight() / (double)scale ),
					(int)LorlaRel.RTL.__Global.RoundS( (double)a.renderer.Parent.ControlPPI() / (double)scale ),
					100
				);
				a.renderer.CanvasBitmap = new T_CanvasEncapsulation( a._context as global::SkiaSharp.SKCanvas );
			} else if( a._context is DRAROVEL_SkiaObject ) {
				a.renderer.Parent = (IGIS_ViewerParent)a._sender;
				storeContext( ref a );
				scale = a.renderer.Parent.ControlCanvasScale();
				if( ( ( a._context as DRAROVEL_SkiaObject ).Canvas.TotalMatrix.ScaleX == 1 ) &&
				    ( ( a._context as DRAROVEL_SkiaObject ).Canvas.TotalMatrix.ScaleY == 1 )
				)
					scale = 1;
				a.renderer.createSkiaObjectContext(
					a.renderer.Parent, null, null,
					LorlaRel.RTL.__Global.Point( 0, 0 ),
					(int)LorlaRel.RTL.__Global.RoundS( (double)a.renderer.Parent.ControlCanvasWidth() / (double)scale ),
					(int)LorlaRel.RTL.__Global.RoundS( (double)a.renderer.Parent.ControlCanvasHeight() / (double)scale ),
					(int)LorlaRel.RTL.__Global.RoundS( (double)a.renderer.Parent.ControlPPI() / (double)scale ),
					100
				);
				a.renderer.CanvasBitmap = new T_CanvasEncapsulation( ( a._context as DRAROVEL_SkiaObject ).Canvas );
			} else if( a._context is global::SkiaSharp.SKImage ) {
				LorlaRel.RTL.__Global.Abort();
			} else if( a._context is DRAROVEL_Bitmap ) {
				a.renderer.CanvasBitmap = new T_CanvasEncapsulation( a._context as DRAROVEL_Bitmap, null );
			} else if( a._context is System.Drawing.Graphics ) {
				a.renderer.CanvasBitmap = new T_CanvasEncapsulation(
					( a._sender as IGIS_ViewerParent ).ControlCanvasWidth(),
					( a._sender as IGIS_ViewerParent ).ControlCanvasHeight(),
					null
				);
			}
		}

		/// <summary>
		/// Undoes createPaintExtraContext by context type. Wrapper canvases are freed and the
		/// stored base context is restored, and a bitmap canvas is flushed and freed. For a
		/// Graphics, the off-screen image is flushed, converted and drawn 1:1 into it.
		/// </summary>
		internal static void releasePaintExtraContext(
			ref PaintExtraData a
		) {
			object tmp;

			if( a._context is global::SkiaSharp.SKCanvas ) {
				tmp = a.renderer.CanvasBitmap;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				a.renderer.CanvasBitmap = (T_CanvasEncapsulation)tmp;
				restoreStoredContext( ref a );
			} else if( a._context is DRAROVEL_SkiaObject ) {
				tmp = a.renderer.CanvasBitmap;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				a.renderer.CanvasBitmap = (T_CanvasEncapsulation)tmp;
				restoreStoredContext( ref a );
			} else if( a._context is global::SkiaSharp.SKBitmap ) {
				tmp = a.renderer.CanvasBitmap;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				a.renderer.CanvasBitmap = (T_CanvasEncapsulation)tmp;
			} else if( a._context is DRAROVEL_Bitmap ) {
				a.renderer.CanvasBitmap.Flush( false );
				tmp = a.renderer.CanvasBitmap;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				a.renderer.CanvasBitmap = (T_CanvasEncapsulation)tmp;
			} else if( a._context is System.Drawing.Graphics ) {
				a.renderer.CanvasBitmap.Flush( false );
				Bitmap bmp = __Global.SKImageToBitmap( a.renderer.CanvasBitmap.Image );
				try {
					( a._context as Graphics ).DrawImage( bmp,
						LorlaRel.RTL.__Global.RectF( 0, 0, bmp.Width, bmp.Height ),
						LorlaRel.RTL.__Global.RectF( 0, 0, bmp.Width, bmp.Height ),
						GraphicsUnit.Pixel );
				} finally {
					( bmp as IDisposable )?.Dispose();
				}
			}
		}

		/// <summary>
		/// Supplies a Graphics for a GDI+ paint handler. For an SKCanvas it draws into a
		/// transparent GDI+ bitmap of control size. For a DRAROVEL_Bitmap it uses a GDI+ bitmap
		/// taken from it, through a PNG round trip when the renderer's factory is the native one. A
		/// Graphics context is used directly. Any exception during setup leaves gr null, so the
		/// handler is not called.
		/// </summary>
		internal static void createPaintGraphics(
			ref PaintGraphicsData a
		) {
			a.gr = null;
			if( a._context is global::SkiaSharp.SKCanvas ) {
				try {
					a.bmp = LorlaRel.RTL.__Global.CreateRendererTransparentBitmap(
						( a._sender as IGIS_ViewerParent ).ControlCanvasWidth(),
						( a._sender as IGIS_ViewerParent ).ControlCanvasHeight()
					);
					a.gr = Graphics.FromImage( a.bmp );
					a.gr.CompositingQuality = CompositingQuality.HighSpeed;
					a.gr.InterpolationMode  = InterpolationMode.NearestNeighbor;
					a.gr.SmoothingMode      = SmoothingMode.AntiAlias;
					a.gr.TextRenderingHint  = System.Drawing.Text.TextRenderingHint.AntiAlias;
				} catch( Exception ) {
					a.gr = null;
				}
			}
			if( a._context is DRAROVEL_Bitmap ) {
				try {
					// With the native factory the bitmap is saved as PNG at quality 90 into a
					// stream and decoded into a new GDI+ bitmap; otherwise GetData with the native
					// factory supplies one.
					if( (object)a.renderer.BitmapFactory == (object)LorlaRel.RENNORIX.__Global.NativeBitmapFactory ) {
						System.IO.MemoryStream stm = new System.IO.MemoryStream();
						( a._context as DRAROVEL_Bitmap ).SaveToStream( stm, DRAROVEL_PixelFormat.ARGB, DRAROVEL_PixelSubFormat.PNG, 90 );
						a.bmp = new Bitmap( stm );
						stm.Dispose();
					} else {
						a.bmp = ( a._context as DRAROVEL_Bitmap ).GetData( LorlaRel.RENNORIX.__Global.NativeBitmapFactory, null ) as Bitmap;
					}
					a.gr = Graphics.FromImage( a.bmp );
					a.gr.CompositingQuality = CompositingQuality.HighSpeed;
					a.gr.InterpolationMode  = InterpolationMode.NearestNeighbor;
					a.gr.SmoothingMode      = SmoothingMode.AntiAlias;
					a.gr.TextRenderingHint  = System.Drawing.Text.TextRenderingHint.AntiAlias;
				} catch( Exception ) {
					a.gr = null;
				}
			}
			if( a._context is Graphics ) {
				a.gr = a._context as Graphics;
			}
		}

		/// <summary>
		/// Copies the handler's drawing back. For an SKCanvas the Graphics is disposed and the GDI+
		/// bitmap converted and drawn at 0,0. For a DRAROVEL_Bitmap with the native factory, the
		/// converted image is written into the bitmap. A Graphics the caller supplied is not
		/// disposed.
		/// </summary>
		internal static void releasePaintGraphics(
			ref PaintGraphicsData a
		) {
			if( a.gr == null )
				return;

			if( a._context is global::SkiaSharp.SKCanvas ) {
				a.gr.Dispose();
				a.imgsk = __Global.BitmapToSKImage( a.bmp );
				try {
					( a._context as global::SkiaSharp.SKCanvas ).DrawImage( a.imgsk, 0, 0, null );
				} finally {
					a.imgsk.Dispose();
					a.bmp.Dispose();
				}
			}
			if( a._context is DRAROVEL_Bitmap ) {
				a.gr.Dispose();
				if( (object)a.renderer.BitmapFactory == (object)LorlaRel.RENNORIX.__Global.NativeBitmapFactory ) {
					a.imgsk = __Global.BitmapToSKImage( a.bmp );
					( a._context as DRAROVEL_Bitmap ).SetData( a.renderer.BitmapFactory, a.imgsk );
					a.imgsk.Dispose();
					a.bmp.Dispose();
				} else {
					( a._context as DRAROVEL_Bitmap ).GetData( a.renderer.BitmapFactory, null );
				}
			}
		}

		/// <summary>
		/// Copies a GDI+ bitmap into a new unpremultiplied BGRA SKBitmap that the caller must
		/// dispose. The pixels pass through a managed buffer of ByteCount bytes.
		/// </summary>
		internal static global::SkiaSharp.SKBitmap bitmapToSKBitmap(
			Bitmap _bitmap
		) {
			global::SkiaSharp.SKBitmap result;
			System.Drawing.Imaging.BitmapData data;
			IntPtr pixels, length;
			byte[] buf = null;

			result = new global::SkiaSharp.SKBitmap(
				_bitmap.Width, _bitmap.Height,
				global::SkiaSharp.SKColorType.Bgra8888,
				global::SkiaSharp.SKAlphaType.Unpremul
			);
			// The copy takes ByteCount bytes of the 32-bit destination straight from Scan0. The
			// source is locked as 32-bit ARGB, so its stride is width*4 and matches.
			data = _bitmap.LockBits(
				new Rectangle( 0, 0, _bitmap.Width, _bitmap.Height ),
				System.Drawing.Imaging.ImageLockMode.ReadOnly,
				System.Drawing.Imaging.PixelFormat.Format32bppArgb
			);
			try {
				// Pointer to the SKBitmap's own pixel memory, which receives the buffer.
				pixels = result.GetPixels( out length );
				System.Array.Resize<byte>( ref buf, result.ByteCount );
				System.Runtime.InteropServices.Marshal.Copy( data.Scan0, buf, 0, result.ByteCount );
				System.Runtime.InteropServices.Marshal.Copy( buf, 0, pixels, result.ByteCount );
			} finally {
				_bitmap.UnlockBits( data );
			}
			return result;
		}

		/// <summary>
		/// Fills a.points with cnt + 1 points along an elliptic arc from _start over the normalised
		/// sweep, rotated by _rotation, followed by the centre. The sweep is (_end - _start + 4π)
		/// mod 2π, and a zero result with different angles means a full turn. cnt is the sweep's
		/// share of _segments, at least 4: from 0 to π with 30 segments it is 15, giving 17
		/// entries.
		/// </summary>
		internal static void calculateEllipsePoints(
			ref EllipsePoints a,
			int    _x,
			int    _y,
			int    _radius_x,
			int    _radius_y,
			double _start,
			double _end,
			double _rotation,
			int    _segments
		) {
			int i, cnt;
			double angle, sweep, step;
			double rsin, rcos;
			PointF pt = default;

			// With the π/2 rotation used by CanvasDrawPie, sin is -1 and cos is 0. Angle 0 then
			// lands at (x, y - radius), the top, and increasing angles move clockwise on screen.
			rsin = Math.Sin( -_rotation );
			rcos = Math.Cos( -_rotation );
			sweep = floatMod( ref a, _end - _start + 4 * Math.PI, 2 * Math.PI );
			if( ( sweep == 0 ) && ( _end != _start ) )
				sweep = 2 * Math.PI;

			cnt = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Abs( sweep ) / ( 2 * Math.PI ) * _segments );
			cnt = LorlaRel.RTL.__Global.Max( 4, cnt );
			step = LorlaRel.RTL.__Global.Abs( sweep ) / cnt;

			// Room for cnt + 1 arc points and the centre.
			System.Array.Resize<PointF>( ref a.points, cnt + 2 );
			angle = _start;
			for( i = 0; i <= cnt; i++ ) {
				pt.Y = (float)( -_radius_y * Math.Sin( angle ) * rcos + _radius_x * Math.Cos( angle ) * rsin + _y );
				pt.X = (float)( -_radius_x * Math.Cos( angle ) * rcos - _radius_y * Math.Sin( angle ) * rsin + _x );
				a.points[i] = pt;
				angle += step;
			}
			// The centre as last point closes the pie slice when drawn as a polygon.
			a.points[cnt + 1] = LorlaRel.RTL.__Global.PointF( _x, _y );
		}

		/// <summary>
		/// Remainder with the quotient truncated toward zero, so it keeps the sign of _value; the
		/// caller adds 4π first so angle differences above -4π come out non-negative.
		/// </summary>
		internal static double floatMod(
			ref EllipsePoints a,
			double _value,
			double _divisor
		) {
			int d = (int)LorlaRel.RTL.__Global.TruncS( _value / _divisor );
			return _value - _divisor * d;
		}
		#endregion //Local Routines

		#region Internal Structs
		/// <summary>
		/// State of one GDI+ paint: createPaintGraphics sets gr and bmp, imgsk holds the converted
		/// image, and releasePaintGraphics releases them.
		/// </summary>
		internal struct PaintGraphicsData
		{
			public Graphics gr;
			public Object   _context;
			public Bitmap   bmp;
			public Object   _sender;
			public DRAROVEL_RendererSkiaSharp renderer;
			public global::SkiaSharp.SKImage imgsk;
		}

		/// <summary>
		/// Pixel position of one multipoint marker and the marker offset added to each point.
		/// </summary>
		internal struct MultiPointPosition {
			public Point  pt ;
			public Point  offset;
		}

		/// <summary>
		/// Output of calculateEllipsePoints: the arc points followed by the centre.
		/// </summary>
		internal struct EllipsePoints {
			public PointF[] points ;
		}

		/// <summary>
		/// Base context values saved by storeContext (the rd_ fields), plus the paint context and
		/// sender used to build the temporary canvas.
		/// </summary>
		internal struct PaintExtraData
		{
			public IGIS_ViewerParent     rd_parent;
			public DRAROVEL_RendererSkiaSharp renderer;
			public IGIS_Viewer           rd_viewer;
			public DRAROVEL_RendererContext  rd_contxt;
			public Point                 rd_shift;
			public int                   rd_width;
			public int                   rd_height;
			public int                   rd_ppi;
			public int                   rd_fscale;
			public Object                _context;
			public Object                _sender;
		}

		/// <summary>
		/// Arguments and computed symbol angle for drawPointMarker.
		/// </summary>
		internal struct PointMarkerData {
			public DRAROVEL_ShapePoint _shp;
			public DRAROVEL_RendererSkiaSharp renderer;
			public DRAROVEL_ParamsMarker params_marker;
			public bool              _selectionOnly ;
			public double angle;
		}

		/// <summary>
		/// Units and coordinate system for edge lengths; valid_cs says whether the layer system is
		/// used for distances.
		/// </summary>
		internal struct MeasurementData {
			public DRAROVEL_RendererSkiaSharp renderer;
			public DRAROVEL_CSUnits lcs_units;
			public DRAROVEL_CSCoordinateSystem lcs;
			public DRAROVEL_Shape _shp;
			public bool valid_cs;
		}

		/// <summary>
		/// Working state for one line part: the path, the offset, and the point array and scratch
		/// fields drawLineSymbol fills.
		/// </summary>
		internal struct LinePathData {
			public global::SkiaSharp.SKPath mypath;
			public Point offset;
			public PointF[] ar;
			public int i;
			public global::SkiaSharp.SKPoint pt;
		}

		/// <summary>
		/// Pixel position of a point marker and the marker offset added to it.
		/// </summary>
		internal struct PointPosition {
			public Point  pt ;
			public Point  offset;
		}

		/// <summary>
		/// Marker centre and size in pixels, the style, and the path renderMarker builds.
		/// </summary>
		internal struct MarkerData
		{
			public Point _pt;
			public int isize;
			public DRAROVEL_MarkerStyle _style;
			public global::SkiaSharp.SKPath path;
		}

		/// <summary>
		/// Working state of one polygon: the path, the offset and fill origin, per-part point
		/// counts, and the running index and point array that preparePartPoints fills.
		/// </summary>
		internal struct AreaPathData  {
			public Int32[] part_buf;
			public global::SkiaSharp.SKPath mypath;
			public Point offset;
			public Int32 part_off;
			public PointF[] arr ;
			public Point origin;
		}

		/// <summary>
		/// Per-label state shared by renderShapeLabel and tryDrawLabel: the anchor in pixels, the
		/// measured box rct, the gap, and the rotation with its sine and cosine (set only for a
		/// non-zero angle). It also holds the text and the handler arguments while a position
		/// handler runs.
		/// </summary>
		internal struct LabelData  {
			public DRAROVEL_RendererSkiaSharp renderer;
			public DRAROVEL_Color label_color;
			public DRAROVEL_Shape _shp;
			public double angle;
			public int pt_origin_x;
			public int pt_origin_y;
			public DRAROVEL_ParamsLabel  params_label ;
			public Rectangle rct ;
			public int gap;
			public DRAROVEL_ShapePosEventArgs spargs ;
			public double ssin ;
			public double scos ;
			public string txt;
			public bool   _savePoints ;
			public Point[] _points ;
			public DRAROVEL_LabelAlignment label_alignment ;
		}

		/// <summary>
		/// Context and renderer for drawEditor's canvas helpers.
		/// </summary>
		internal struct EditorContext {
			public Object   _context;
			public DRAROVEL_RendererSkiaSharp renderer;
		}

		/// <summary>
		/// Arguments for drawAreaShape; _part -1 means all parts.
		/// </summary>
		internal struct AreaData  {
			public int   _part ;
			public DRAROVEL_ShapePolygon _shp;
			public DRAROVEL_RendererSkiaSharp renderer;
			public DRAROVEL_ParamsArea  params_area ;
			public bool              _selectionOnly;
		}

		/// <summary>
		/// Shape, renderer and per-part path used by renderFocus.
		/// </summary>
		internal struct FocusData {
			public DRAROVEL_Shape _shp;
			public DRAROVEL_RendererSkiaSharp renderer;
			public global::SkiaSharp.SKPath mypath;
		}

		/// <summary>
		/// Arguments for drawLineShape, including the multipass flags.
		/// </summary>
		internal struct LineData {
			public DRAROVEL_ShapeArc _shp;
			public DRAROVEL_RendererSkiaSharp renderer;
			public DRAROVEL_ParamsLine params_line ;
			public bool              _selectionOnly ;
			public DRAROVEL_RendererMultipassMode _outlineMode;
		}

		/// <summary>
		/// Arguments and computed symbol angle for drawMultiPointMarker.
		/// </summary>
		internal struct MultiPointMarkerData {
			public DRAROVEL_ShapeMultiPoint _shp;
			public DRAROVEL_RendererSkiaSharp renderer;
			public DRAROVEL_ParamsMarker params_marker;
			public bool              _selectionOnly ;
			public double angle;
		}
		#endregion //Internal Structs
	}
}
