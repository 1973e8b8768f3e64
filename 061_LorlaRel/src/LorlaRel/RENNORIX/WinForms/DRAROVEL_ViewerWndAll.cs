/*
 * Renders a window-hosted map viewer and turns touch gestures into map movement.
 * OnBackgroundPainter renders the whole view into a supplied bitmap. It clears every layer's
 * Basemap flag and incremental paint for the duration, draws with its own renderer context,
 * overlays selection, chart and label bitmaps, runs the paint hooks, and restores everything in
 * finally. prepare_paint picks a Direct2D target, a Skia surface or the event's Graphics and may
 * begin a Direct2D draw that finish_paint ends; stageWmPaint draws the top layers in between. The
 * gesture handlers share gestureLastPoint, gesturePreviousPoint and gestureLastArgument across
 * Begin, Pan, End and PointerUp.
 */
namespace LorlaRel.RENNORIX.WinForms {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	///   Window based map control.
	/// </summary>
	public partial class DRAROVEL_ViewerWnd : Panel, IGIS_Viewer, IGIS_ViewerParent, IGIS_ViewerWnd {

			/// <summary>
			///   On background painter stage
			/// </summary>
			/// <param name="_e">
			///   event arguments
			/// </param>
			internal static void OnBackgroundPainter(ref BackgroundPaintState _e) {
				BasemapBackup bck ;

				// A default backup has a null basemap_store, so restoreBackup does nothing if an
				// exception occurs before prepareBackup runs.
				bck = default(BasemapBackup) ;

				// An empty view returns before any lock or flag is touched, so the finally below
				// never runs for it.
				if (_e.uk.fGIS_IView.IsEmpty)
					return ;

				// Background work is awaited before the basemap bitmap is locked; the matching
				// UnlockBitmap is the last step of the outer finally.
				_e.uk.WaitForBackgroundProcesses();

				_e.uk.FBasemaphelper.LockBitmap();

				// Incremental paint is off for the whole render, and the saved value is put back
				// in finally even if drawing throws.
				bool tmp_ip = _e.uk.fGIS_IView.IncrementalPaint;
				_e.uk.fGIS_IView.IncrementalPaint = false;

				// rdxbck targets _e.bmp as its base map; selection, charts and labels are assigned
				// null with true, and whatever bitmaps they hold after Draw are blended onto
				// _e.bmp below.
				DRAROVEL_RendererContext rdxbck = new DRAROVEL_RendererContext();
				try {
					rdxbck.AssignBaseMap(_e.bmp, false);
					rdxbck.AssignSelection(null, true);
					rdxbck.AssignCharts(null, true);
					rdxbck.AssignLabels(null, true);

					// Every layer's Basemap flag is recorded and cleared for this render;
					// restoreBackup in the outer finally sets the recorded ones back.
					prepareBackup(ref _e, ref bck);

					// Any context still held by the renderer is released before a new one is
					// created on rdxbck.
					_e.uk.fRenderer.ReleaseContext();

					// On full paints the before-paint renderer hook gets its own context, created
					// and released around PaintExtra, so it draws onto the bitmap before any
					// layer.
					if (_e._full && _e.uk.FOnBeforePaintRenderer != null) {
						_e.uk.fRenderer.CreateContext(
						  _e.uk as IGIS_ViewerParent, _e.uk.fGIS_IView as IGIS_Viewer, rdxbck, LorlaRel.RTL.__Global.Point(0, 0), (int)LorlaRel.RTL.__Global.RoundS(_e.bmp.Width), (int)LorlaRel.RTL.__Global.RoundS(_e.bmp.Height),
						  _e.uk.PPI, _e.uk.FontScale
						);
						try {
							_e.uk.fRenderer.PrepareDraw();
							_e.uk.fGIS_IView.BeginPaintInternal();
							_e.uk.fRenderer.PaintExtra(_e.uk, null, _e.uk.FOnBeforePaintRenderer);
						}
						finally {
							_e.uk.fGIS_IView.EndPaintInternal();
							_e.uk.fRenderer.AfterDraw() ;
						}
						_e.uk.fRenderer.ReleaseContext();
					}

					// The Graphics hook draws straight onto _e.bmp through a Graphics that is
					// disposed at once, still before the layers are drawn.
					if (_e._full && _e.uk.FOnBeforePaint != null) {
						_e.grph = Graphics.FromImage(_e.bmp);
						try {
							_e.uk.FOnBeforePaint(_e.uk, new DRAROVEL_PaintEventArgs(_e.grph));
						}
						finally {
							_e.grph.Dispose();
						}
					}
					// The main context spans the whole bitmap from origin 0,0, with width and
					// height rounded to whole pixels.
					_e.uk.fRenderer.CreateContext(
					  _e.uk as IGIS_ViewerParent, _e.uk.fGIS_IView as IGIS_Viewer, rdxbck, LorlaRel.RTL.__Global.Point(0, 0), (int)LorlaRel.RTL.__Global.RoundS(_e.bmp.Width), (int)LorlaRel.RTL.__Global.RoundS(_e.bmp.Height),
					  _e.uk.PPI, _e.uk.FontScale
					);
					try{
						// The label registry is reset before every full Draw; stageWmPaint does
						// the same before its own drawing.
						_e.uk.fGIS_IView.LabelsReg.Reset();
						_e.uk.fRenderer.PrepareDraw() ;
						_e.uk.fGIS_IView.BeginPaintInternal();

						_e.uk.Draw(_e.uk.fRenderer, DRAROVEL_DrawMode.All);
					}
					finally{
						_e.uk.fGIS_IView.EndPaintInternal();
						_e.uk.fRenderer.AfterDraw() ;
						// Blending and the later hooks all sit in this finally, so they run even
						// when Draw throws.
						_e.uk.fRenderer.ReleaseContext() ;

						_e.grph = Graphics.FromImage(_e.bmp) ;
						try{
							// Selection is blended first with SelectionTransparency, then charts
							// and labels at 100, so labels end up on top; each may be a
							// DRAROVEL_Bitmap wrapping a native Bitmap or a plain Bitmap.
							if (rdxbck.Selection != null) {
								if (rdxbck.Selection is DRAROVEL_Bitmap)
									LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(_e.grph, (rdxbck.Selection as DRAROVEL_Bitmap).NativeBitmap as Bitmap, _e.uk.fGIS_IView.SelectionTransparency);
								else
									LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(_e.grph, rdxbck.Selection as Bitmap, _e.uk.fGIS_IView.SelectionTransparency);
							}
							if (rdxbck.Charts != null) {
								if (rdxbck.Charts is DRAROVEL_Bitmap)
									LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(_e.grph, (rdxbck.Charts as DRAROVEL_Bitmap).NativeBitmap as Bitmap, 100);
								else
									LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(_e.grph, rdxbck.Charts as Bitmap, 100);
							}
							if (rdxbck.Labels != null) {
								if (rdxbck.Labels is DRAROVEL_Bitmap)
									LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(_e.grph, (rdxbck.Labels as DRAROVEL_Bitmap).NativeBitmap as Bitmap, 100);
								else
									LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(_e.grph, rdxbck.Labels as Bitmap, 100);
							}
						}
						finally{
							_e.grph.Dispose() ;
						}

						// The remaining full-paint hooks run in a fixed order: FOnPaintExtra on a
						// renderer context, then FOnAfterPaint on a Graphics, then
						// FOnAfterPaintRenderer on another renderer context.
						if (_e._full && _e.uk.FOnPaintExtra != null) {
							_e.uk.fRenderer.CreateContext(
							  _e.uk as IGIS_ViewerParent, _e.uk.fGIS_IView as IGIS_Viewer, rdxbck, LorlaRel.RTL.__Global.Point(0, 0), (int)LorlaRel.RTL.__Global.RoundS(_e.bmp.Width), (int)LorlaRel.RTL.__Global.RoundS(_e.bmp.Height),
							  _e.uk.PPI, _e.uk.FontScale
							);
							try {
								_e.uk.fRenderer.PrepareDraw();
								_e.uk.fGIS_IView.BeginPaintInternal();
								_e.uk.fRenderer.PaintExtra(_e.uk, null, _e.uk.FOnPaintExtra);
							}
							finally {
								_e.uk.fGIS_IView.EndPaintInternal();
								_e.uk.fRenderer.AfterDraw() ;
							}
							_e.uk.fRenderer.ReleaseContext();
						}

						if (_e._full && _e.uk.FOnAfterPaint != null) {
							_e.grph = Graphics.FromImage(_e.bmp);
							try {
								_e.uk.FOnAfterPaint(_e.uk, new DRAROVEL_PaintEventArgs(_e.grph));
							}
							finally {
								_e.grph.Dispose();
							}
						}

						if (_e._full && _e.uk.FOnAfterPaintRenderer != null) {
							_e.uk.fRenderer.CreateContext(
							  _e.uk as IGIS_ViewerParent, _e.uk.fGIS_IView as IGIS_Viewer, rdxbck, LorlaRel.RTL.__Global.Point(0, 0), (int)LorlaRel.RTL.__Global.RoundS(_e.bmp.Width), (int)LorlaRel.RTL.__Global.RoundS(_e.bmp.Height),
							  _e.uk.PPI, _e.uk.FontScale
							);
							try {
								_e.uk.fRenderer.PrepareDraw();
								_e.uk.fGIS_IView.BeginPaintInternal();
								_e.uk.fRenderer.PaintExtra(_e.uk, null, _e.uk.FOnAfterPaintRenderer);
							}
							finally {
								_e.uk.fGIS_IView.EndPaintInternal();
								_e.uk.fRenderer.AfterDraw();
							}
							_e.uk.fRenderer.ReleaseContext();
						}
					}
				}
				finally {
					// FreeObject takes an object by ref, so the context is first copied into an
					// object local.
					object rdxobj = rdxbck;
					LorlaRel.RTL.__Global.FreeObject(ref rdxobj);

					// Cleanup undoes setup in reverse: layer flags, then incremental paint, then
					// the bitmap lock.
					restoreBackup(ref _e, ref bck);

					_e.uk.fGIS_IView.IncrementalPaint = tmp_ip;

					_e.uk.FBasemaphelper.UnlockBitmap();
				}
			}

			/// <summary>
			///   Make a copy of Layer Basemaps and clear them.
			/// </summary>
			/// <param name="_e">
			///   event arguments
			/// </param>
			/// <param name="_bck">
			///   temporary variable to keep the copy current state
			/// </param>
			internal static void prepareBackup(ref BackgroundPaintState _e, ref BasemapBackup _bck) {
				// The store is resized to the current layer count and holds each layer's Basemap
				// flag; only layers that were true are changed. Example: flags true, false, true
				// give a store of true, false, true, and all three layers end up false.
				int i ;

				Array.Resize(ref _bck.basemap_store, _e.uk.fGIS_IView.Items.Count);

				for (i = 0; i < _e.uk.fGIS_IView.Items.Count; i++)
				{
					_bck.basemap_store[i] = (_e.uk.fGIS_IView.Items[i] as DRAROVEL_Layer).Basemap;
					if (_bck.basemap_store[i])
						(_e.uk.fGIS_IView.Items[i] as DRAROVEL_Layer).Basemap = false;
				}
			}

			/// <summary>
			///   Restore original Layer Basemaps being modified.
			/// </summary>
			/// <param name="_e">
			///   event arguments
			/// </param>
			/// <param name="_bck">
			///   origial variable from which copy will be taken
			/// </param>
			internal static void restoreBackup(ref BackgroundPaintState _e, ref BasemapBackup _bck) {
				// Only entries recorded as true are written back, which are exactly the layers
				// prepareBackup cleared. The loop uses the current Items.Count, so the layer list
				// must not grow between prepare and restore. A null store means nothing was
				// recorded and returns at once.
				int i ;

				if (_bck.basemap_store == null)
					return ;

				for (i = 0; i < _e.uk.fGIS_IView.Items.Count; i++)
				{
					if (_bck.basemap_store[i])
						(_e.uk.fGIS_IView.Items[i] as DRAROVEL_Layer).Basemap = _bck.basemap_store[i];
				}
			}

		#region WINDOWS_FULL

			/// <summary>
			/// Turns a rectangle that may have a negative width or height into one with a positive
			/// size before passing it on; an empty viewer returns at once.
			/// </summary>
			internal void invalidate(int x, int y, int w, int h) {
				DRAROVEL_ViewerWnd _this = this;

				if (_this.IsEmpty)
					return;

				// With a negative width, x is the right edge and is clamped to the client's right
				// side; with a non-negative width an x of 0 becomes 1. The same rules apply to y
				// and h.
				if (w < 0) { // shift caused
					if (x > _this.ClientRectangle.Right)
						x = _this.ClientRectangle.Right;
				} else {
					if (x == 0)
						x = 1;
				}

				if (h < 0) {
					if (y > _this.ClientRectangle.Bottom)
						y = _this.ClientRectangle.Bottom;
				}
				else {
					if (y == 0)
						y = 1;
				}

				// Example: x 500, w -100 and client right 400 give x 400, then x 300 and w 100.
				if (w < 0) {
					x = x + w;
					w = LorlaRel.RTL.__Global.Abs(w);
				}

				if (h < 0) {
					y = y + h;
					h = LorlaRel.RTL.__Global.Abs(h);
				}

				// The normalized rectangle and FRectangleColor go to YTPu.
				global::Internal.IYT.YTPu(this, x, y, w, h, FRectangleColor);
			}

			/// <summary>
			/// Unlike invalidate, the values go to NTPJ unchanged, with no empty-view check and no
			/// sign handling.
			/// </summary>
			internal void invalidate_ex(int x, int y, int w, int h) {
				global::Internal.IYT.NTPJ(this, x, y, w, h, FRectangleColor);
			}

			/// <summary>
			/// Reads the paint settings from metadata on every call, then picks the canvas. It
			/// returns false when no canvas can be prepared: a missing Direct2D target or a failed
			/// SkBeforeDrawing.
			/// </summary>
			internal static bool prepare_paint(ref WindowPaintState _e){
				bool result = true ;

				_e.uq.navigateFeedbackFullCache = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Paint.NavigateFeedback.FullCache", true);
				_e.uq.progressiveTransparency = LorlaRel.RENNORIX.__Global.GisMetadataAsInteger("DRAROVEL_ViewerWnd.Paint.Progressive.Transparency", 60);
				// Progressive transparency is clamped to 0..100, so 150 becomes 100 and -5 becomes
				// 0.
				_e.uq.progressiveTransparency = LorlaRel.RTL.__Global.Min(100, LorlaRel.RTL.__Global.Max(0, _e.uq.progressiveTransparency));
				_e.uq.progressiveFullCache = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Paint.Progressive.FullCache", true);
				_e.uq.labelsOnTop = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Paint.LabelsOnTop", false);
				_e.uq.topmostLabelsOnTop = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Paint.Topmost.LabelsOnTop", false);

				if (_e.uq.FDoubleBuffered) {
					if (_e.uq.windowRenderTarget == null) {
						result = false;
						return result;
					}

					// BeginDraw here is paired with EndDraw in finish_paint.
					_e.uq.windowRenderTarget.BeginDraw();
					_e.wndCanvas = _e.uq.windowRenderTarget;
					_e.paintCanvas = _e.uq.windowRenderTarget;
					_e.nativeCanvas = _e.uq.wTXD;
					_e.basemapCache = true;
					// Ratio of the target's DIP width to its pixel width; for example 800 over
					// 1600 gives 0.5.
					_e.rct_scale = _e.uq.windowRenderTarget.Size.Width / _e.uq.windowRenderTarget.PixelSize.Width;
				} else if (_e.uq.isSrendering) {
					_e.uq.SkPrepareCanvas();
					if (!_e.uq.SkBeforeDrawing()) {
						result = false;
						return result;
					}
					_e.wndCanvas = _e.uq.cnvsSurface;
					_e.paintCanvas = null;
					_e.nativeCanvas = _e.uq.zTXF;
					_e.basemapCache = true;
					_e.rct_scale = 1;
				} else {
					// The GDI path draws on the paint event's Graphics, without a native canvas or
					// a base map cache.
					_e.wndCanvas = _e._e.Graphics;
					_e.paintCanvas = null;
					_e.nativeCanvas = false;
					_e.basemapCache = false;
					_e.rct_scale = 1;
				}
				return result;
			}

			/// <summary>
			/// Returns the Direct2D target when double buffered, otherwise windowBitmap;
			/// prepare_paint instead sets paintCanvas to null outside the double-buffered path.
			/// </summary>
			internal static object get_paintCanvas(ref WindowPaintState _e)
			{
				object canvas ;

				if (_e.uq.FDoubleBuffered){
					canvas = _e.uq.windowRenderTarget;
				}
				else{
					canvas = _e.uq.windowBitmap;
				}

				return canvas;
			}

			/// <summary>
			/// Ends the Direct2D draw begun in prepare_paint; on the Skia path the surface is
			/// handed to the event's Graphics and the bitmap is then freed.
			/// </summary>
			internal static void finish_paint(ref WindowPaintState _e){
				if (_e.uq.FDoubleBuffered)
					_e.uq.windowRenderTarget.EndDraw();
				if (_e.uq.isSrendering){
					_e.uq.SkAfterDrawing(_e._e.Graphics);
					_e.uq.FreeBitmap(false);
				}
			}
			internal static bool __sameExtent(ref WindowPaintState _e, DRAROVEL_TilerContext _tile) {
				bool result = (
					 LorlaRel.RENNORIX.__Global.GisIsSameExtent(_e.uq.VisibleExtent, _tile.Extent)
				);
				return result;
			}

			/// <summary>
			/// Ratio of the tile's X map units per pixel to the visible extent's; the canvas width
			/// cancels. Example: tile width 2000 and visible width 1000 on a 500-pixel canvas give
			/// 4 divided by 2, which is 2.
			/// </summary>
			internal static double __scaleFactor(ref WindowPaintState _e, DRAROVEL_TilerContext _tile) {
				double width, height;
				DRAROVEL_Extent _ve = _e.uq.VisibleExtent;
				width = _e.uq.ControlCanvasWidth();
				height = _e.uq.ControlCanvasHeight();

				double _sx = ( _tile.Extent.XMax - _tile.Extent.XMin ) / ( _e.uq.ControlCanvasWidth() ) ;
				double _sy = ( _ve.XMax - _ve.XMin ) / ( width ) ;

				double result =  (_sx / _sy ) ;
				return result;
			}

			/// <summary>
			/// Places a tile's image relative to the canvas. v_tl holds the tile's map units per
			/// pixel and v_br the visible extent's. r holds the distance from each visible edge to
			/// the tile edge in tile pixels, using the X scale for all four. Multiplying by v_tl.X
			/// / v_br.X converts these to screen pixels.
			/// </summary>
			internal static System.Drawing.Rectangle __scaledRect(ref WindowPaintState _e, DRAROVEL_TilerContext _tile) {
				double width, height;
				PointF v_tl, v_br;
				RectangleF r;
				System.Drawing.Rectangle result;

				v_tl = default(PointF);
				v_br = default(PointF);

				// Tile scale and Visible Extent scale, this helps to calculate the size of the tiles to fit visible extent
				DRAROVEL_Extent __ve = _e.uq.VisibleExtent;
				width = _e.uq.ControlCanvasWidth();
				height = _e.uq.ControlCanvasHeight();

				v_tl.X = (float)(( _tile.Extent.XMax - _tile.Extent.XMin ) / width);
				v_tl.Y = (float)(( _tile.Extent.YMax - _tile.Extent.YMin ) / height);

				v_br.X = (float)(( __ve.XMax - __ve.XMin) / width);
				v_br.Y = (float)(( __ve.YMax - __ve.YMin) / height);

				// Example: a 100x100 canvas, tile 0..200 on both axes and visible 50..150 give
				// scales 2 and 1, so r is 25 on each side. The rectangle values are -50, -50, 150,
				// 150: 200 pixels for a tile twice the visible size.
				r = LorlaRel.RTL.__Global.RectF(
					(float)((__ve.XMin - _tile.Extent.XMin) / v_tl.X),
					(float)(-(__ve.YMax - _tile.Extent.YMax) / v_tl.X),
					(float)(-(__ve.XMax - _tile.Extent.XMax) / v_tl.X),
					(float)((__ve.YMin - _tile.Extent.YMin) / v_tl.X)
				);

				// Tiles more than 1000 times coarser than the view yield an empty rectangle.
				if( LorlaRel.RTL.__Global.Abs((double)(v_tl.X / v_br.X)) > 1000) {
					result = LorlaRel.RTL.__Global.Rect( 0, 0, 0, 0 );
					return result;
				}

				result = LorlaRel.RTL.__Global.Rect(
					(int)LorlaRel.RTL.__Global.RoundS(-r.Left * v_tl.X / v_br.X),
					(int)LorlaRel.RTL.__Global.RoundS(-r.Top * v_tl.X / v_br.X),
					(int)LorlaRel.RTL.__Global.RoundS(r.Right * v_tl.X / v_br.X + width),
					(int)LorlaRel.RTL.__Global.RoundS(r.Bottom * v_tl.X / v_br.X + height)
				) ;
				return result;
			}

			/// <summary>
			///   Bitmap valid?
			/// </summary>
			/// <param name="_e"></param>
			/// <param name="_bmp">Bitmap</param>
			/// <returns></returns>
			internal static bool checkBitmapValid(ref WindowPaintState _e, Bitmap _bmp) {
				bool result ;
				// Short-circuit order means a null bitmap is never asked for its size; a zero
				// width or height counts as invalid.
				result = ( _bmp != null ) && ( _bmp.Width > 0 ) && ( _bmp.Height > 0 ) ;
				return result;
			}

			/// <summary>
			///   DRAROVEL_Bitmap valid?
			/// </summary>
			/// <param name="_e"></param>
			/// <param name="_bmp">DRAROVEL_Bitmap</param>
			/// <returns></returns>
			internal static bool __bmpValid(ref WindowPaintState _e, DRAROVEL_Bitmap _bmp) {
				bool result;
				// Adds the IsNilOrEmpty test to the null and size checks used for plain bitmaps.
				result = ((_bmp != null) && !DRAROVEL_Bitmap.IsNilOrEmpty(_bmp) &&
					 (_bmp.Width > 0) && (_bmp.Height > 0));
				return result;
			}

			internal static bool pRT_valid(ref WindowPaintState _e, global::SharpDX.Direct2D1.Bitmap _pRt) {
				bool result;
				// The disposed check comes before Size is read.
				result = (_pRt != null) && (!_pRt.IsDisposed)
						 && (_pRt.Size.Width > 0) && (_pRt.Size.Height > 0);
				return result;
			}

			internal static System.Drawing.Rectangle __RectangleFromRectF(ref WindowPaintState _e, RectangleF rectangleF) {
				// Each edge is rounded separately; for example left 10.4 and right 20.6 become 10
				// and 21.
				System.Drawing.Rectangle result = LorlaRel.RTL.__Global.Rect(
					(int)LorlaRel.RTL.__Global.RoundS(rectangleF.Left),
					(int)LorlaRel.RTL.__Global.RoundS(rectangleF.Top),
					(int)LorlaRel.RTL.__Global.RoundS(rectangleF.Right),
					(int)LorlaRel.RTL.__Global.RoundS(rectangleF.Bottom)
				);
				return result;
			}

			/// <summary>
			///   On WM_PAINT WndProc message
			/// </summary>
			/// <param name="_e">
			///  event arguments
			/// </param>
			internal static bool stageWmPaint(ref WindowPaintState _e)
			{
				bool result = false;

				// Reentrancy guard: a paint already in progress blocks this one unless flashInProgress is
				// set. The flag is cleared in the outer finally.
				if (_e.uq.paintInProgress && !_e.uq.flashInProgress)
					return result;

				// The flag stays set for the whole draw, and the outer finally resets it even on
				// failure.
				_e.uq.paintInProgress = true;

				// On a native canvas the draw context comes from factoryWindows and targets
				// temporaryPaint for tiled painting, or cnv otherwise.
				if (_e.nativeCanvas)
				{
					if (_e.uq.TiledPaint)
						_e.uq.FRenderContext.AssignDrawContext(_e.uq.factoryWindows, _e.uq.temporaryPaint, null);
					else
						_e.uq.FRenderContext.AssignDrawContext(_e.uq.factoryWindows, _e.cnv, null);
				}
				else
				{
					if (_e.uq.FRenderContext.BaseMap != null)
					{
						// A base map that is not a DRAROVEL_Bitmap, or whose size differs from the
						// control's, is discarded and recreated at the current size.
						if (
							!(_e.uq.FRenderContext.BaseMap is DRAROVEL_Bitmap) ||
							(_e.uq.FRenderContext.BaseMap as DRAROVEL_Bitmap).Width != _e.uq.Width ||
							(_e.uq.FRenderContext.BaseMap as DRAROVEL_Bitmap).Height != _e.uq.Height
						)
							_e.uq.FRenderContext.Clear();
					}

					// A missing base map is created; an existing one of the right size is cleared
					// with ViewerClearBitmap and reused.
					if (_e.uq.FRenderContext.BaseMap == null)
						_e.uq.FRenderContext.AssignBaseMap(null, true);
					else
						_e.uq.fRenderer.ViewerClearBitmap(_e.uq.FRenderContext.BaseMap as DRAROVEL_Bitmap);
				}

				// topmostLabelsOnTop decides the second argument given to AssignLabels.
				if (_e.uq.topmostLabelsOnTop)
					_e.uq.FRenderContext.AssignLabels(null, true);
				else
					_e.uq.FRenderContext.AssignLabels(null, false);

				try
				{
					_e.uq.fRenderer.ReleaseContext();
					_e.uq.fRenderer.CreateContext(
					  _e.uq as IGIS_ViewerParent, _e.uq.fGIS_IView as IGIS_Viewer, _e.uq.FRenderContext, LorlaRel.RTL.__Global.Point(0, 0), _e.uq.Width, _e.uq.Height,
					  _e.uq.PPI, _e.uq.FontScale
					);

					try
					{
						// Only the Top draw mode is used here, while OnBackgroundPainter draws
						// with All.
						_e.uq.fGIS_IView.LabelsReg.Reset();
						_e.uq.fRenderer.PrepareDraw();
						_e.uq.fGIS_IView.BeginPaintInternal();
						if (_e.uq.FOnBeforeUpdate != null)
							_e.uq.FOnBeforeUpdate(_e.uq, new DRAROVEL_RendererEventArgs(_e.uq.fRenderer, DRAROVEL_DrawMode.Top));

						// When FOnUpdate is set it replaces Draw entirely; FOnBeforeUpdate runs
						// either way.
						if (_e.uq.FOnUpdate != null)
							_e.uq.FOnUpdate(_e.uq, new DRAROVEL_RendererEventArgs(_e.uq.fRenderer, DRAROVEL_DrawMode.Top));
						else
							_e.uq.Draw(_e.uq.fRenderer, DRAROVEL_DrawMode.Top);
					}
					finally
					{
						// FOnAfterUpdate runs in finally, so it is called even if drawing throws.
						if (_e.uq.FOnAfterUpdate != null)
							_e.uq.FOnAfterUpdate(_e.uq, new DRAROVEL_RendererEventArgs(_e.uq.fRenderer, DRAROVEL_DrawMode.Top));
						_e.uq.fGIS_IView.EndPaintInternal();
						_e.uq.fRenderer.AfterDraw();
						// The result is true only when drawing went to the base map bitmap rather
						// than a native canvas.
						result = !_e.nativeCanvas;
					}
				}
				finally
				{
					// The draw context is cleared and the reentrancy flag reset whatever happened
					// above.
					_e.uq.FRenderContext.ClearDrawContext();

					_e.uq.paintInProgress = false;
				}

				return result;
			}

		#endregion

		#region NETFX_FULL

			internal static void initSkiaOpenGL(ref SkiaGlContext _ctx) {
				try {
					// Building the image info is the only step here; any exception from it is
					// rethrown as EGIS_Exception with the GIS_RS_ERR_SKIASHARP_LOAD message.
					global::SkiaSharp.SKImageInfo _inf = new global::SkiaSharp.SKImageInfo(_ctx.w, _ctx.h, global::SkiaSharp.SKColorType.Bgra8888, global::SkiaSharp.SKAlphaType.Premul);
				} catch (Exception) {
					throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_SKIASHARP_LOAD), "", 0);
				}
				try
				{
					// The OpenGL connection is created once from the control's handle; any failure
					// leaves glControl null and is not rethrown.
					if (_ctx.uo.glControl == null)
						_ctx.uo.glControl = new LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_OpenGLConnection(_ctx.uo.Handle) ;
				}
				catch (System.Exception)
				{
					_ctx.uo.glControl = null ;
				}
			}

			/// <summary>
			/// Moves the map by the finger's offset from gestureLastPoint and zooms by the change
			/// in the gesture argument, or forwards both to the 3D viewer.
			/// </summary>
			internal static void GesturesPan(ref GestureContext _gesture) {
				Point pt;
				int dx = 0, dy = 0;
				double d_v;

				pt = default(Point);

				if (!_gesture.ul.fWndHelper.GestureActive())
					return;

				dx = 0;
				dy = 0;

				pt.X = (int)_gesture.gi.ptsLocation.x;
				pt.Y = (int)_gesture.gi.ptsLocation.y;
				// Screen coordinates are converted to client coordinates before comparing with the
				// last point.
				pt = _gesture.ul.PointToClient(pt);

				if (_gesture.ul.gestureLastPoint.X != pt.X || _gesture.ul.gestureLastPoint.Y != pt.Y) {
					// Movement counts only when the point changed and lies within the canvas size
					// divided by ControlCanvasScale. Example: last 100,100 and now 90,95 give dx
					// 10 and dy 5.
					if (pt.X >= 0 && !(pt.Y < 0) && pt.X <= (double)_gesture.ul.ControlCanvasWidth() / _gesture.ul.ControlCanvasScale() && pt.Y <= (double)_gesture.ul.ControlCanvasHeight() / _gesture.ul.ControlCanvasScale()) {
						dx = _gesture.ul.gestureLastPoint.X - pt.X;
						dy = _gesture.ul.gestureLastPoint.Y - pt.Y;
					}
				}

				_gesture.ul.fWndHelper.GestureCancelLongTap();

				// An Int32.MinValue in gesturePreviousPoint marks that no earlier pan was seen, so
				// nothing is applied and only the points are updated.
				if (!(_gesture.ul.gesturePreviousPoint.X == Int32.MinValue || _gesture.ul.gesturePreviousPoint.Y == Int32.MinValue)) {
					if (_gesture.ul.View3D) {
						// The 3D viewer gets the raw argument ratio; the 2D zoom below uses its
						// square.
						d_v = (double)(uint)_gesture.gi.ullArguments / _gesture.ul.gestureLastArgument;
						_gesture.ul.FViewer3D.DoGesture(
							(short)dx, (short)dy, (short)pt.X, (short)pt.Y,
							d_v,
							0, 0, 0
						);
					} else {
						if (dx != 0 || dy != 0) {
							// Deltas and the zoom centre are in control units and are multiplied
							// by ControlCanvasScale into canvas pixels.
							_gesture.ul.fWndHelper.DoDrag(
								LorlaRel.RTL.__Global.RoundS(dx * _gesture.ul.ControlCanvasScale()),
								LorlaRel.RTL.__Global.RoundS(dy * _gesture.ul.ControlCanvasScale())
							);
						}

						// Example: the argument rising from 100 to 150 gives 1.5 squared, a zoom
						// factor of 2.25; a factor of exactly 1 skips the zoom.
						d_v = LorlaRel.RTL.__Global.Power((double)(uint)_gesture.gi.ullArguments / _gesture.ul.gestureLastArgument, 2);
						if (d_v != 1) {
							_gesture.ul.fWndHelper.DoZoom(
								LorlaRel.RTL.__Global.RoundS(pt.X * _gesture.ul.ControlCanvasScale()),
								LorlaRel.RTL.__Global.RoundS(pt.Y * _gesture.ul.ControlCanvasScale()),
								d_v,
								false, true
							);
						}
					}

					_gesture.ul.gestureLastArgument = (int)_gesture.gi.ullArguments;
				}

				_gesture.ul.gesturePreviousPoint.X = _gesture.ul.gestureLastPoint.X;
				_gesture.ul.gesturePreviousPoint.Y = _gesture.ul.gestureLastPoint.Y;

				// Subtracting dx and dy moves the last point to pt when movement was accepted and
				// leaves it unchanged otherwise.
				_gesture.ul.gestureLastPoint.X = _gesture.ul.gestureLastPoint.X - dx;
				_gesture.ul.gestureLastPoint.Y = _gesture.ul.gestureLastPoint.Y - dy;
			}

			internal static void GesturesEnd(ref GestureContext _gesture) {
				Point pt;

				pt = default(Point);

				if (!_gesture.ul.fWndHelper.GestureActive())
					return;

				pt.X = (int)_gesture.gi.ptsLocation.x;
				pt.Y = (int)_gesture.gi.ptsLocation.y;
				pt = _gesture.ul.PointToClient(pt);

				// A release outside the canvas returns without updating the stored points.
				if (!(pt.X >= 0 && !(pt.Y < 0) && pt.X <= (double)_gesture.ul.ControlCanvasWidth() / _gesture.ul.ControlCanvasScale() && pt.Y <= (double)_gesture.ul.ControlCanvasHeight() / _gesture.ul.ControlCanvasScale()))
					return;

				if (!(_gesture.ul.gesturePreviousPoint.X == Int32.MinValue || _gesture.ul.gesturePreviousPoint.Y == Int32.MinValue)) {
					if (_gesture.ul.View3D) {
						// With a zero argument the 3D viewer gets last minus current as the first
						// pair; otherwise current minus last goes in the later parameters.
						if (_gesture.gi.ullArguments == 0) {
							_gesture.ul.FViewer3D.DoGesture(
								(short)(_gesture.ul.gestureLastPoint.X - pt.X), (short)(_gesture.ul.gestureLastPoint.Y - pt.Y),
								0, 0,
								1,
								0, 0, 0);
						} else {
							_gesture.ul.FViewer3D.DoGesture(
								0, 0, 0, 0,
								1,
								(short)(pt.X - _gesture.ul.gestureLastPoint.X), (short)(pt.Y - _gesture.ul.gestureLastPoint.Y), 1
							);
						}
					}
					else {
						// In 2D the remaining offset from the last point is applied as a final
						// drag, scaled to canvas pixels.
						_gesture.ul.fWndHelper.DoDrag(
							LorlaRel.RTL.__Global.RoundS((_gesture.ul.gestureLastPoint.X - pt.X) * _gesture.ul.ControlCanvasScale()),
							LorlaRel.RTL.__Global.RoundS((_gesture.ul.gestureLastPoint.Y - pt.Y) * _gesture.ul.ControlCanvasScale())
						);
					}
				}

				_gesture.ul.gesturePreviousPoint.X = _gesture.ul.gestureLastPoint.X;
				_gesture.ul.gesturePreviousPoint.Y = _gesture.ul.gestureLastPoint.Y;

				_gesture.ul.gestureLastPoint.X = pt.X;
				_gesture.ul.gestureLastPoint.Y = pt.Y;
			}

			internal static void GesturesBegin(ref GestureContext _gesture) {
				Point pt;

				pt = default(Point);

				// Pending updates are cancelled; the client start point becomes the double-click
				// point, and the starting argument is saved for the ratios in GesturesPan.
				_gesture.ul.fWndHelper.UpdateCancel();

				pt.X = (int)_gesture.gi.ptsLocation.x;
				pt.Y = (int)_gesture.gi.ptsLocation.y;
				pt = _gesture.ul.PointToClient(pt);
				_gesture.ul.SetDoubleClickPoint(pt.X, pt.Y);
				_gesture.ul.gestureLastArgument = (int)_gesture.gi.ullArguments;

				_gesture.ul.fWndHelper.GestureBegin();
				if (_gesture.ul.View3D)
					_gesture.ul.FViewer3D.GestureBegin();
			}

			/// <summary>
			/// Ends an active gesture on the helper and, in 3D, on the 3D viewer; only the 2D view
			/// then runs FitScreenAnimation and a delayed update.
			/// </summary>
			internal static void PointerUp(ref GestureContext _gesture) {
				if (_gesture.ul.fWndHelper.GestureActive()){
					if (_gesture.ul.View3D) {
						_gesture.ul.FViewer3D.GestureEnd();
					}

					_gesture.ul.fWndHelper.GestureEnd( true ) ;
					if (!_gesture.ul.View3D) {
						_gesture.ul.fWndHelper.FitScreenAnimation();
						_gesture.ul.fWndHelper.UpdateDelayed();
					}
				}
			}

		#endregion
	}
}
