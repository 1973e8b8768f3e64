/*
 * Paints the window based map control from cached bitmaps or tiler tiles, and refreshes the map on
 * request. paintToCanvas draws the background and runs the before-paint events. It then either
 * builds the frame from the layer bitmap, the basemap and the overlays, or stretches the last
 * drawn bitmap while the view is scaled or the sizes differ; its finally block runs the
 * after-paint events, the graticule and the subscriber notification. paintTiledToCanvas does the
 * same from tiler tiles and moves FTilerState on to request missing tiles or labels. doUpdate
 * clears the tiler cache, turns tiled painting on or off according to the layers, and starts an
 * immediate or 3D update. State kept across paints lives on the viewer: lastDrawnBitmap,
 * basemapCopy and its hash, windowBitmap, temporaryPaint, previousTiledExtent, FTilerState and
 * redrawLayerBitmap.
 */
namespace LorlaRel.RENNORIX.WinForms
{
    using System ;
    using System.Drawing ;
    using System.Windows.Forms ;

    using LorlaRel.RTL ;

    using LorlaRel.RENNORIX ;

    /// <summary>
    ///   Viewer map panel manager.
    /// </summary>
    public partial class DRAROVEL_ViewerWnd : Panel, IGIS_Viewer, IGIS_ViewerParent, IGIS_ViewerWnd
    {
        #region Construction

            #region CreateRenderer

                /// <summary>
                /// Builds a new SkiaSharp renderer on each call and returns it as
                /// DRAROVEL_RendererAbstract, so later paint code talks only to the abstract
                /// renderer. Nothing is cached here, so two calls give two separate renderers.
                /// </summary>
                internal static DRAROVEL_RendererAbstract createRendererSkiaSharp()
                {
                    return
                        new LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp();
                }

                /// <summary>
                /// Builds a new SharpDX renderer on each call and returns it as
                /// DRAROVEL_RendererAbstract, in the same way as the SkiaSharp factory above. No
                /// instance is kept or shared.
                /// </summary>
                internal static DRAROVEL_RendererAbstract createRendererSharpDX()
                {
                    return
                        new LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX();
                }

            #endregion CreateRenderer

        #endregion Construction

        #region Internal methods

            #region Tiled

                /// <summary>
                /// Only marks the whole control invalid. WinForms then queues a paint message, and
                /// the tiled drawing happens in that later paint, not in this call.
                /// </summary>
                internal void invalidateTiled()
                {
                    var wnd = this ;

                    wnd.Invalidate() ;
                }

            #endregion Tiled

            #region PaintToCanvas

                /// <summary>
                /// Non-tiled paint of one frame. dbl carries the per-paint state: the window canvas
                /// wndCanvas, the viewer uq, the drawing target cnv and the notification id nsid.
                /// The steps run in a fixed order: background, nsid cleared, before-paint events,
                /// then the try body, and finally the after-paint events, graticule and
                /// notification. Because everything after the events sits in try/finally, an early
                /// return on an empty viewer still runs the after-paint handlers.
                /// </summary>
                internal static void paintToCanvas(
                    ref WindowPaintState dbl
                ) {
                    // The background is filled on the window canvas before anything else, with the
                    // view Color. Parts not covered by a bitmap therefore show that color, and an
                    // empty viewer still gets a cleared canvas.
                    dbl.uq.fRenderer.ViewerDrawBackground(
                        dbl.wndCanvas,
                        dbl.uq.ControlCanvasWidth (),
                        dbl.uq.ControlCanvasHeight(),
                        dbl.uq.fGIS_IView.Color
                    ) ;

                    // nsid 0 means that no subscriber is notified. Only the end of the composed
                    // path (7) or the fallback path (6) sets it, so an early return or an
                    // exception in the try body leaves subscribers unnotified.
                    dbl.nsid = 0 ;

                    // The renderer-level handler FOnBeforePaintRenderer runs first, then
                    // FOnBeforePaint, both on the window canvas. Here they run even when the
                    // viewer is empty, because the IsEmpty check comes later. In
                    // paintTiledToCanvas the IsEmpty check comes before these events.
                    dbl.uq.fRenderer.PaintExtra(
                        dbl.uq as IGIS_ViewerWnd,
                        dbl.wndCanvas,
                        dbl.uq.FOnBeforePaintRenderer
                    ) ;
                    dbl.uq.fRenderer.PaintExtra(
                        dbl.uq as IGIS_ViewerWnd,
                        dbl.wndCanvas,
                        dbl.uq.FOnBeforePaint
                    ) ;

                    try {
                        // The return sits inside the try, so the finally block still resets
                        // redrawLayerBitmap and runs the after-paint handlers and the graticule.
                        // nsid is still 0, so no notification is sent.
                        if( dbl.uq.IsEmpty ) return ;

                        // The composed path needs four things: an unscaled view, a valid layer
                        // bitmap exactly the canvas size, and no tiler progress bitmap. Example:
                        // if the control grows from 800 to 1000 pixels wide while iptrTmpBitmap is
                        // still 800 wide, the width test fails. The else branch then stretches the
                        // last drawn bitmap until a matching layer bitmap exists.
                        if(    !dbl.uq.fWndHelper. IsScaled()
                            &&  __bmpValid( ref dbl, dbl.uq.iptrTmpBitmap )
                            &&  dbl.uq.iptrTmpBitmap.Width  == dbl.uq.ControlCanvasWidth ()
                            &&  dbl.uq.iptrTmpBitmap.Height == dbl.uq.ControlCanvasHeight()
                            &&  dbl.uq. iptrTilerBitmap  == null
                        ) {
                         {
                                // When navigateFeedbackFullCache is set, drawing goes to a temporary paint that is
                                // later flushed into windowBitmap and the window. Otherwise it draws
                                // straight onto the window canvas.
                                if( dbl.uq.navigateFeedbackFullCache ) {

                                    // windowBitmap is kept across paints and reused only while it
                                    // matches the canvas size. On a mismatch it is freed here, and
                                    // the null check below then creates one of the new size.
                                    if( dbl.uq.windowBitmap != null) {
                                        if(    dbl.uq.windowBitmap.Width  != dbl.uq.ControlCanvasWidth()
                                            || dbl.uq.windowBitmap.Height != dbl.uq.ControlCanvasHeight()
                                        ) {
                                            // FreeObject takes a ref of type object, so the field
                                            // is copied into a local and the result is cast back
                                            // into the field. The same three-line pattern is used
                                            // for basemapCopy below.
                                            object obj = dbl.uq.windowBitmap ;
                                            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                                            dbl.uq.windowBitmap = ( DRAROVEL_Bitmap )obj ;
                                        }
                                    }

                                    if( dbl.uq.windowBitmap == null ) {
                                        // The full-cache bitmap is created at canvas size through
                                        // the renderer's BitmapFactory, so it is made by the
                                        // active backend.
                                        dbl.uq.windowBitmap = new DRAROVEL_Bitmap(
                                            dbl.uq.ControlCanvasWidth (),
                                            dbl.uq.ControlCanvasHeight(),
                                            dbl.uq.fRenderer.BitmapFactory
                                        ) ;
                                    }

                                    // The temporary paint is stored in dbl.cnv, and every later
                                    // drawing step of this path uses dbl.cnv. It is created
                                    // against the canvas from get_paintCanvas and is released at
                                    // the end through ref dbl.cnv.
                                    dbl.cnv = dbl.uq.fRenderer.ViewerCreateTemporaryPaint(
                                        dbl.uq.ControlCanvasWidth (),
                                        dbl.uq.ControlCanvasHeight(),
                                        get_paintCanvas( ref dbl )
                                    ) ;

                                    // The temporary paint is started with DRAROVEL_Color.None. The
                                    // tiled path starts its temporary paint with the view Color
                                    // instead.
                                    dbl.uq.fRenderer.ViewerBeginDrawOnTemporaryPaint(
                                        dbl.cnv,
                                        DRAROVEL_Color.None
                                    ) ;
                                } else {
                                    // Without the full cache, the basemap, layer bitmap and
                                    // overlays all draw directly on the window canvas, and the
                                    // flush block at the end is skipped.
                                    dbl.cnv = dbl.wndCanvas ;
                                }

                                // The basemap helper's bitmap stays locked while it is checked,
                                // copied, stretched and while Request runs. The finally unlocks it
                                // even if drawing throws. In the uncached branch the helper's own
                                // bitmap is drawn, so it is only touched while this lock is held.
                                dbl.uq.FBasemaphelper.LockBitmap() ;
                                try {


                                    // The basemap is drawn only when the helper is active, its
                                    // bitmap passes __bmpValid and the visible extent is not
                                    // empty. In any other case the else branch drops the cached
                                    // copy and its hash.
                                    if(    dbl.uq.FBasemaphelper.Active()
                                        && __bmpValid( ref dbl, dbl.uq.FBasemaphelper.Bitmap )
                                        && !LorlaRel.RENNORIX.__Global.GisIsEmptyExtent( dbl.uq.VisibleExtent )
                                    ) {
                                        // With basemapCache set, the viewer keeps its own copy of
                                        // the helper bitmap and replaces it only when the helper
                                        // Hash changes or no copy exists. Example: if the hash is
                                        // unchanged and basemapCopy is present, the existing copy
                                        // is drawn with no pixel copy.
                                        if( dbl.basemapCache ) {

                                            if(    ( dbl.uq.FBasemaphelper.Hash != dbl.uq.basemapCopyHash )
                                                || ( dbl.uq.basemapCopy == null )
                                            ) {
                                                // The old copy is freed before a new one is built
                                                // from the helper bitmap. The hash is then recorded,
                                                // so the next paint with the same helper Hash reuses
                                                // this copy.
                                                object obj = dbl.uq.basemapCopy ;
                                                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                                                dbl.uq.basemapCopy = ( DRAROVEL_Bitmap )obj ;
                                                dbl.uq.basemapCopy = new DRAROVEL_Bitmap( dbl.uq.FBasemaphelper.Bitmap ) ;
                                                dbl.uq.basemapCopyHash = dbl.uq.FBasemaphelper.Hash ;
                                            }

                                            dbl.basemapBmp = dbl.uq.basemapCopy ;
                                        } else {
                                            // Without caching, any leftover copy is freed and the
                                            // helper's bitmap is drawn directly. basemapCopyHash
                                            // is left unchanged, but the null copy alone makes the
                                            // cached branch build a fresh copy if caching is
                                            // turned on later.
                                            object obj = dbl.uq.basemapCopy ;
                                            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                                            dbl.uq.basemapCopy = ( DRAROVEL_Bitmap )obj ;
                                            dbl.basemapBmp = dbl.uq.FBasemaphelper.Bitmap ;
                                        }

                                        // The basemap is stretched into the rectangle that
                                        // ScaledRect computes from the helper extent, the helper
                                        // bitmap size and dbl.rct_scale, converted to an integer
                                        // rectangle. It is drawn before the layer bitmap, so the
                                        // layers cover it.
                                        dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                            dbl.basemapBmp,
                                            dbl.cnv,
                                            __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect(
                                                dbl.uq.FBasemaphelper.Extent,
                                                dbl.uq.FBasemaphelper.Bitmap.Width,
                                                dbl.uq.FBasemaphelper.Bitmap.Height,
                                                dbl.rct_scale
                                            ) )
                                        );
                                    } else {
                                        // The copy is freed and the hash reset to Guid.Empty
                                        // together, so a later activation of the basemap cannot
                                        // match a stale hash and reuse freed data.
                                        object obj = dbl.uq.basemapCopy ;
                                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                                        dbl.uq.basemapCopy = ( DRAROVEL_Bitmap )obj ;
                                        dbl.uq.basemapCopyHash = System.Guid.Empty ;
                                    }

                                    // The request is made on every pass of this path, whether or
                                    // not a basemap was drawn. It uses the current canvas size,
                                    // VisibleExtent, rotation point and rotation angle, and runs
                                    // while the bitmap lock is still held.
                                    dbl.uq.FBasemaphelper.Request(
                                        dbl.uq.ControlCanvasWidth (),
                                        dbl.uq.ControlCanvasHeight(),
                                        dbl.uq.VisibleExtent,
                                        dbl.uq.RotationPoint,
                                        dbl.uq.RotationAngle
                                    ) ;
                                } finally {
                                    dbl.uq.FBasemaphelper.UnlockBitmap() ;
                                }

                                // The layer bitmap is blended at opacity 100 over the basemap, on
                                // cnv. With the full cache, cnv is the temporary paint rather than
                                // the window.
                                dbl.uq.fRenderer.ViewerBlendBitmaps(
                                    dbl.uq.iptrTmpBitmap,
                                    dbl.cnv,
                                    100,
                                    true
                                ) ;

                                // Recorded as lastDrawnBitmap so that a later fallback paint can
                                // stretch it while the view is scaled or resized. The full-cache
                                // block below replaces it with windowBitmap.
                                dbl.uq.lastDrawnBitmap = dbl.uq.iptrTmpBitmap ;
                            }

                            // While InPaint is set, all overlays are skipped, including the editor
                            // and FOnPaintExtra. The basemap and the layer bitmap are still drawn.
                            if(    !dbl.uq.InPaint
                            ) {
                                // Overlays are blended in a fixed order: selection, charts,
                                // labels, topmost basemap, topmost labels, the flashContext basemap,
                                // editor, then extra paint. Changing the order changes what covers
                                // what.
                                if(    dbl.uq.FRenderContextThread.Selection != null
                                ) {
                                    // The selection comes from the render-thread context and is
                                    // blended with the view's SelectionTransparency. Charts below
                                    // are blended at a fixed 100.
                                    dbl.uq.fRenderer.ViewerBlendBitmaps(
                                        dbl.uq.FRenderContextThread.Selection,
                                        dbl.cnv,
                                        dbl.uq.fGIS_IView.SelectionTransparency,
                                        true
                                    ) ;
                                }

                                if(    dbl.uq.FRenderContextThread.Charts    != null
                                ) {
                                    dbl.uq.fRenderer.ViewerBlendBitmaps(
                                        dbl.uq.FRenderContextThread.Charts,
                                        dbl.cnv,
                                        100,
                                        true
                                    ) ;
                                }

                                // When labelsOnTop is set, labels are drawn later, after the editor and
                                // extra paint, so they sit on top of them.
                                if(    !dbl.uq.labelsOnTop
                                    && dbl.uq.FRenderContextThread.Labels  != null
                                ) {
                                    // Labels go through ViewerBlendLabelBitmaps, not
                                    // ViewerBlendBitmaps, both here and in the topmost and
                                    // labels-on-top blocks.
                                    dbl.uq.fRenderer.ViewerBlendLabelBitmaps(
                                        dbl.uq.FRenderContextThread.Labels,
                                        dbl.cnv,
                                        true
                                    ) ;
                                }

                                // Because of the && short-circuit, stageWmPaint is called only
                                // when the view is topmost. When both are true, the BaseMap of
                                // FRenderContext is blended at 100. Unlike the flash block, this
                                // block does not check BaseMap for null.
                                if(    dbl.uq.fGIS_IView.IsTopmost
                                    && stageWmPaint( ref dbl )
                                ) {
                                    dbl.uq.fRenderer.ViewerBlendBitmaps(
                                        dbl.uq.FRenderContext.BaseMap,
                                        dbl.cnv,
                                        100,
                                        true
                                    ) ;
                                }

                                // Topmost labels come from FRenderContext, not from the thread
                                // context used for ordinary labels. They are also skipped here
                                // when labelsOnTop is set.
                                if(    dbl.uq.fGIS_IView.IsTopmost
                                    && !dbl.uq.labelsOnTop
                                    && dbl.uq.FRenderContext.Labels  != null
                                ) {
                                    dbl.uq.fRenderer.ViewerBlendLabelBitmaps(
                                        dbl.uq.FRenderContext.Labels,
                                        dbl.cnv,
                                        true
                                    ) ;
                                }

                                // The flash basemap is blended only while flashContext holds one,
                                // with its own flashSelectionTransparency instead of the view's
                                // selection transparency.
                                if(    dbl.uq.flashContext . BaseMap != null
                                ) {
                                    dbl.uq.fRenderer.ViewerBlendBitmaps(
                                        dbl.uq.flashContext . BaseMap,
                                        dbl.cnv,
                                        dbl.uq.flashSelectionTransparency ,
                                        true
                                    ) ;
                                }

                                // The editor is rendered on cnv after the overlays above, so edit
                                // graphics cover the selection, charts and labels, except labels
                                // drawn later when labelsOnTop is set.
                                dbl.uq.fRenderer.RenderEditor( dbl.cnv ) ;

                                // FOnPaintExtra handlers receive cnv. With the full cache, their
                                // output therefore lands in windowBitmap and is reused by fallback
                                // paints. The before-paint and after-paint handlers draw only on
                                // the window canvas.
                                dbl.uq.fRenderer.PaintExtra(
                                    dbl.uq as IGIS_ViewerWnd,
                                    dbl.cnv,
                                    dbl.uq.FOnPaintExtra
                                ) ;

                                // Places the labels last when labelsOnTop is set. This matches the labels
                                // skipped above.
                                if( dbl.uq.labelsOnTop ) {
                                    // The thread labels skipped earlier are blended here, after
                                    // the editor and extra paint.
                                    if( dbl.uq.FRenderContextThread.Labels != null) {
                                        dbl.uq.fRenderer.ViewerBlendLabelBitmaps(
                                            dbl.uq.FRenderContextThread.Labels,
                                            dbl.cnv,
                                            true
                                        ) ;
                                    }

                                    // Topmost labels are also moved here when labelsOnTop is set,
                                    // after the thread labels, so the topmost ones end up
                                    // uppermost.
                                    if(    dbl.uq.fGIS_IView.IsTopmost
                                        && dbl.uq.FRenderContext.Labels  != null
                                    ) {
                                        dbl.uq.fRenderer.ViewerBlendLabelBitmaps(
                                            dbl.uq.FRenderContext.Labels,
                                            dbl.cnv,
                                            true
                                        ) ;
                                    }
                                }
                            }

                            // The temporary paint must be ended before it is flushed into windowBitmap and
                            // onto the window. It is then freed, and windowBitmap becomes the bitmap the
                            // fallback path redraws.
                            if( dbl.uq.navigateFeedbackFullCache ) {
                                dbl.uq.fRenderer.ViewerEndDrawOnTemporaryPaint( dbl.cnv ) ;
                                dbl.uq.fRenderer.ViewerFlushToFullCache(
                                    ref dbl.cnv,
                                    dbl.uq.windowBitmap
                                );
                                // The window receives the content of windowBitmap together with
                                // the temporary paint, over the full canvas rectangle (0, 0,
                                // width, height), with no scaling.
                                dbl.uq.fRenderer.ViewerFlushTemporaryPaint(
                                    dbl.wndCanvas,
                                    dbl.uq.ControlCanvasWidth(),
                                    dbl.uq.ControlCanvasHeight(),
                                    dbl.cnv,
                                    dbl.uq.windowBitmap,
                                    LorlaRel.RTL.__Global.Rect(
                                        0,
                                        0,
                                        dbl.uq.ControlCanvasWidth(),
                                        dbl.uq.ControlCanvasHeight()
                                    )
                                );
                                // The temporary paint is released through ref dbl.cnv.
                                // lastDrawnBitmap then moves from iptrTmpBitmap to windowBitmap,
                                // which also holds the overlays and the extra paint.
                                dbl.uq.fRenderer.ViewerFreeTemporaryPaint( ref dbl.cnv ) ;
                                dbl.uq.lastDrawnBitmap = dbl.uq.windowBitmap ;
                            }

                            // 7 marks a completed composed paint. The finally block passes this
                            // value, or 6 from the fallback, to NotifySubscribers together with
                            // the window canvas.
                            dbl.nsid = 7 ;
                        } else {

                            // When redrawLayerBitmap is set, the fallback redraws iptrTmpBitmap instead of the previous
                            // cached bitmap. redrawLayerBitmap is cleared in the finally block, so this applies
                            // to one paint only.
                            if( dbl.uq.redrawLayerBitmap ) {
                                dbl.uq.lastDrawnBitmap = dbl.uq.iptrTmpBitmap ;
                            }

                            // The basemap is handled as in the composed path, with two
                            // differences: it is stretched with ViewerStretchBitmapFastEx directly
                            // onto the window canvas, and Request uses fWndHelper.ActualExtent()
                            // instead of VisibleExtent.
                            dbl.uq.FBasemaphelper.LockBitmap() ;
                            try {
                                if(    dbl.uq.FBasemaphelper.Active()
                                    && __bmpValid( ref dbl, dbl.uq.FBasemaphelper.Bitmap )
                                    && !LorlaRel.RENNORIX.__Global.GisIsEmptyExtent( dbl.uq.VisibleExtent )
                                ) {
                                    // This uses the same cache rule as the composed path. The
                                    // helper's bitmap is copied only when its Hash changes or no
                                    // copy exists.
                                    if( dbl.basemapCache ) {

                                        if(    ( dbl.uq.FBasemaphelper.Hash != dbl.uq.basemapCopyHash)
                                            || ( dbl.uq.basemapCopy == null )
                                        ) {
                                            object obj = dbl.uq.basemapCopy ;
                                            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                                            dbl.uq.basemapCopy = ( DRAROVEL_Bitmap )obj ;
                                            dbl.uq.basemapCopy = new DRAROVEL_Bitmap( dbl.uq.FBasemaphelper.Bitmap ) ;
                                            dbl.uq.basemapCopyHash = dbl.uq.FBasemaphelper.Hash ;
                                        }

                                        dbl.basemapBmp = dbl.uq.basemapCopy ;
                                    } else {
                                        object obj = dbl.uq.basemapCopy ;
                                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                                        dbl.uq.basemapCopy = ( DRAROVEL_Bitmap )obj ;
                                        dbl.basemapBmp = dbl.uq.FBasemaphelper.Bitmap ;
                                    }

                                    // The target is wndCanvas, because this path has no temporary
                                    // paint. The rectangle comes from ScaledRect with
                                    // dbl.rct_scale, as above.
                                    dbl.uq.fRenderer.ViewerStretchBitmapFastEx(
                                        dbl.basemapBmp,
                                        dbl.wndCanvas,
                                        __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect(
                                            dbl.uq.FBasemaphelper.Extent,
                                            dbl.uq.FBasemaphelper.Bitmap.Width,
                                            dbl.uq.FBasemaphelper.Bitmap.Height,
                                            dbl.rct_scale
                                        ) )
                                    );
                                } else {
                                    // The copy is freed and the hash cleared, as in the composed
                                    // path, whenever no basemap can be drawn.
                                    object obj = dbl.uq.basemapCopy ;
                                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                                    dbl.uq.basemapCopy = ( DRAROVEL_Bitmap )obj ;
                                    dbl.uq.basemapCopyHash = System.Guid.Empty ;
                                }

                                // The request uses ActualExtent from the window helper, while the
                                // composed path uses VisibleExtent.
                                dbl.uq.FBasemaphelper.Request(
                                    dbl.uq.ControlCanvasWidth (),
                                    dbl.uq.ControlCanvasHeight(),
                                    dbl.uq.fWndHelper.ActualExtent (),
                                    dbl.uq.RotationPoint,
                                    dbl.uq.RotationAngle
                                ) ;
                            } finally {
                                dbl.uq.FBasemaphelper.UnlockBitmap() ;
                            }

                            // A valid tiler bitmap means a progressive draw. The chosen cached
                            // bitmap is drawn first with progressiveTransparency into
                            // ScaledRect(1.0f), then the progress bitmap is drawn over the whole
                            // canvas.
                            if( __bmpValid( ref dbl, dbl.uq.iptrTilerBitmap ) ) {
                                // progressiveFullCache chooses which cached bitmap sits under the progress bitmap.
                                if( dbl.uq.progressiveFullCache ) {
                                    // With progressiveFullCache set, the base is lastDrawnBitmap.
                                    // After a full-cache paint that is windowBitmap, overlays
                                    // included.
                                    dbl.uq.fRenderer.ViewerDrawCacheEx(
                                        dbl.uq.lastDrawnBitmap,
                                        dbl. wndCanvas,
                                        __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect( 1.0f ) ),
                                        dbl.uq.progressiveTransparency
                                    ) ;
                                }  else {
                                    // Without progressiveFullCache, the base is the raw layer
                                    // bitmap iptrTmpBitmap, without the overlays.
                                    dbl.uq.fRenderer.ViewerDrawCacheEx(
                                        dbl.uq.iptrTmpBitmap,
                                        dbl. wndCanvas,
                                        __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect( 1.0f ) ),
                                        dbl.uq.progressiveTransparency
                                    ) ;
                                }

                                // The progress bitmap is drawn over the full canvas rectangle, not
                                // the scaled rectangle, so it is not moved or stretched with the
                                // view.
                                dbl.uq.fRenderer.ViewerDrawProgressBitmapEx(
                                    dbl.uq.iptrTilerBitmap,
                                    dbl.wndCanvas,
                                    LorlaRel.RTL.__Global.Rect( 0, 0,
                                    dbl.uq.ControlCanvasWidth(),
                                    dbl.uq.ControlCanvasHeight() )
                                );
                            } else {
                                // Without a progress bitmap, only lastDrawnBitmap is stretched
                                // into ScaledRect(1.0f), using the overload with no transparency
                                // argument. Example: while a zoom gesture scales the view, the
                                // last frame is stretched to follow it.
                                dbl.uq.fRenderer.ViewerDrawCacheEx(
                                    dbl.uq.lastDrawnBitmap,
                                    dbl. wndCanvas,
                                    __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect( 1.0f ) )
                                );
                            }

                            // 6 marks the fallback path for subscribers, in contrast to 7 for a
                            // composed frame.
                            dbl.nsid = 6 ;
                        }
                    } finally {
                        // Reset on every exit path, so a forced iptrTmpBitmap redraw never carries over to
                        // the next paint.
                        dbl.uq.redrawLayerBitmap = false ;
                        // FOnAfterPaint runs before FOnAfterPaintRenderer. This mirrors the
                        // before-paint order, so the renderer-level handlers run first and last,
                        // around everything else.
                        dbl.uq.fRenderer.PaintExtra(
                            dbl.uq as IGIS_ViewerWnd,
                            dbl.wndCanvas,
                            dbl.uq.FOnAfterPaint
                        ) ;

                        dbl.uq.fRenderer.PaintExtra(
                            dbl.uq as IGIS_ViewerWnd,
                            dbl.wndCanvas,
                            dbl.uq.FOnAfterPaintRenderer
                        ) ;

                        // The graticule is drawn after the after-paint handlers, through a new
                        // DRAROVEL_RendererEvent that wraps GraticuleDraw, on the window canvas.
                        // It therefore covers everything drawn before it.
                        if( dbl.uq.Graticule.Enabled) {
                            dbl.uq.fRenderer.PaintExtra(
                                dbl.uq as IGIS_ViewerWnd,
                                dbl.wndCanvas,
                                new DRAROVEL_RendererEvent( dbl.uq.GraticuleDraw )
                            ) ;
                        }

                        // nsid is still 0 after an early return or when the try body failed before
                        // its last step, so subscribers hear only about finished paints.
                        if( dbl.nsid != 0 ) {
                            dbl.uq.NotifySubscribers( dbl.nsid, dbl.wndCanvas ) ;
                        }
                    }
                } // paintToCanvas

            #endregion PaintToCanvas

            #region Paint

                /// <summary>
                /// Paints one frame from the tiler. When the view is unscaled and matches the
                /// canvas size, it draws tiles from the previous extent (previousTiledExtent), then the current
                /// ones, then overlays on a temporary paint. Otherwise it stretches cached tiles to
                /// fit the scaled view.
                /// </summary>
                internal static void paintTiledToCanvas(
                    ref WindowPaintState dbl
                ) {
                    // forced_width and forced_height are used only in the fallback branch. They
                    // take the OriginalRect size when it differs from the canvas.
                    int           forced_width    ;
                    int           forced_height   ;
                    // scaled has two uses. In the fallback branch it first marks a size change;
                    // afterwards, in both branches, it is true only when every current tile and
                    // subtile was present and not obsolete.
                    bool          scaled          ;
                    // l and t are the column and row indices for GetScope's ranges; both loops
                    // include Right and Bottom.
                    long          t, l            ;

                    // Set at the start of every tiled paint, before the empty check, so they also
                    // apply when nothing is drawn.
                    dbl.uq.DelayedUpdate = 5 ;
                    dbl.uq.UseAnimations = true ;

                    // When TideUp returns true, the state is reset to UpdateAll, so the switch
                    // below requests the tiles or labels again.
                    if( dbl.uq.fTilerHelper.TideUp() ) {
                        dbl.uq.FTilerState = DRAROVEL_TilerState.UpdateAll ;
                    }

                    dbl.uq.fRenderer.ViewerDrawBackground(
                        dbl.wndCanvas,
                        dbl.uq.ControlCanvasWidth (),
                        dbl.uq.ControlCanvasHeight(),
                        dbl.uq.fGIS_IView.Color
                    ) ;

                    // There is no try/finally here. An empty viewer returns before the
                    // before-paint events and without resetting redrawLayerBitmap, running the
                    // after-paint handlers or the graticule.
                    if( dbl.uq.IsEmpty ) return ;

                    // nsid starts at 0 and is set to 7 or 6 only at the end of a branch. As in
                    // paintToCanvas, 0 suppresses the notification.
                    dbl.nsid = 0 ;

                    // The renderer is set up for each paint with origin (0, 0), the canvas size,
                    // PPI and FontScale, then PrepareDraw runs. Both happen before the
                    // before-paint events, so the handlers get a configured renderer.
                    dbl.uq.fRenderer.Setup(
                        dbl.uq as IGIS_ViewerParent,
                        dbl.uq.fGIS_IView as IGIS_Viewer,
                        LorlaRel.RTL.__Global.Point( 0, 0 ),
                        dbl.uq.ControlCanvasWidth (),
                        dbl.uq.ControlCanvasHeight(),
                        dbl.uq.PPI,
                        dbl.uq.FontScale
                    ) ;

                    dbl.uq.fRenderer.PrepareDraw() ;

                    dbl.uq.fRenderer.PaintExtra(
                        dbl.uq as IGIS_ViewerWnd,
                        dbl.wndCanvas,
                        dbl.uq.FOnBeforePaintRenderer
                    ) ;
                    dbl.uq.fRenderer.PaintExtra(
                        dbl.uq as IGIS_ViewerWnd,
                        dbl.wndCanvas,
                        dbl.uq.FOnBeforePaint
                    ) ;

                    // The direct tiled branch needs an unscaled view, no progress bitmap, and an
                    // OriginalRect the same size as the canvas. Example: during a resize
                    // OriginalRect may still be 800 wide while the canvas is 1000, and the else
                    // branch then stretches the old tiles.
                    if(    !dbl.uq.fWndHelper. IsScaled()
                        && dbl.uq. iptrTilerBitmap    == null
                        && dbl.uq.fWndHelper.OriginalRect.Width  == dbl.uq.ControlCanvasWidth ()
                        && dbl.uq.fWndHelper.OriginalRect.Height == dbl.uq.ControlCanvasHeight()
                    ) {
                        // GetContext is paired with ReleaseContext in the outer finally, so the
                        // context is released even if drawing throws.
                        DRAROVEL_TilerContext ctx = dbl.uq.fTilerHelper.GetContext() ;
                        try {

                            // A null context leaves tiledContext null, and every overlay below checks for
                            // that.
                            if( ctx == null ) {
                                dbl.uq.tiledContext = null ;
                            } else {
                                // ctx.Context is stored on the viewer as tiledContext. The
                                // overlays below read their selection, charts and labels from it.
                                dbl.uq.tiledContext = ctx.Context ;
                            }

                            // The previous temporary paint is released and a new canvas-size one
                            // is created on every direct tiled paint. It is kept on the viewer
                            // because the fallback branch flushes it without creating one.
                            dbl.uq.fRenderer.ViewerFreeTemporaryPaint( ref dbl.uq.temporaryPaint ) ;

                            dbl.uq.temporaryPaint = dbl.uq.fRenderer . ViewerCreateTemporaryPaint(
                                dbl.uq.ControlCanvasWidth(),
                                dbl.uq.ControlCanvasHeight(),
                                dbl.paintCanvas
                            ) ;

                            // The temporary paint is started with the view Color. The non-tiled
                            // path starts with DRAROVEL_Color.None.
                            dbl.uq.fRenderer . ViewerBeginDrawOnTemporaryPaint(
                                dbl.uq.temporaryPaint,
                                dbl.uq.fGIS_IView.Color
                            ) ;

                            // The try ensures that ViewerEndDrawOnTemporaryPaint runs even if tile
                            // or overlay drawing throws. The flush happens only after that.
                            try {
                                // On the first tiled paint, previousTiledExtent holds no world
                                // extent. It is set to the visible extent, so zoom_x comes out as
                                // 1 and no backdrop is drawn.
                                if(    LorlaRel.RENNORIX.__Global.GisIsNoWorld( dbl.uq.previousTiledExtent )
                                ) {
                                    dbl.uq.previousTiledExtent = dbl.uq.VisibleExtent ;
                                }

                                // zoom_x is the previous extent width divided by the visible
                                // width. Example: a previous width of 2000 and a visible width of
                                // 1000 give 2.0. That differs from 1 by more than 0.001, so the
                                // old tiles are drawn as a backdrop.
                                double zoom_x = ( dbl.uq.previousTiledExtent.XMax - dbl.uq.previousTiledExtent.XMin )
                                                /
                                                ( dbl.uq.VisibleExtent.XMax - dbl.uq.VisibleExtent.XMin ) ;
                                double zoom_y = ( dbl.uq.previousTiledExtent.YMax - dbl.uq.previousTiledExtent.YMin )
                                                /
                                                ( dbl.uq.fWndHelper.ActualExtent().YMax - dbl.uq.fWndHelper.ActualExtent().YMin ) ;

                                // GetScope gives the scale and the inclusive column range
                                // Left..Right and row range Top..Bottom of the tiles that cover
                                // the previous extent at the current window extent and canvas
                                // size.
                                var tile = dbl.uq.fTilerHelper . GetScope(
                                    dbl.uq.previousTiledExtent,
                                    dbl.uq.fWndHelper.ActualExtent (),
                                    dbl.uq.ControlCanvasWidth (),
                                    dbl.uq.ControlCanvasHeight()
                                ) ;


                                // The previous tiles are drawn only when the zoom changed. When
                                // zoom_x is within 0.001 of 1, the current tiles below cover the
                                // same area.
                                if( LorlaRel.RTL.__Global.Abs( zoom_x - 1.0 ) > 0.001 ) {
                                    for( l=tile.Left; l<=tile.Right; l++ ) {
                                        for( t=tile.Top; t<=tile.Bottom; t++ ) {
                                            // LockTile with false returns null for a tile it
                                            // cannot provide, and that tile is skipped. Every tile
                                            // that is returned is unlocked in the finally.
                                            DRAROVEL_TilerTile tile_info = dbl.uq.fTilerHelper . LockTile(
                                                tile.Scale,
                                                l,
                                                t,
                                                false
                                            ) ;
                                            if( tile_info == null ) continue ;

                                            try {
                                                for ( int i=0; i < tile_info.Count; i++ ) {
                                                    // Each subtile stays locked while its bitmap is read
                                                    // and drawn. A continue inside the try still runs
                                                    // the finally, so a subtile with no bitmap is
                                                    // unlocked too.
                                                    tile_info.Subtiles[i].Lock() ;
                                                    try {
                                                        if( tile_info.Subtiles[i].Bitmap == null ) continue ;

                                                        // Old tiles go onto the window canvas, not the
                                                        // temporary paint, each stretched to ScaledRect of
                                                        // its extent with a square TileSize and scale 1.0.
                                                        dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                                            tile_info.Subtiles[i].Bitmap,
                                                            dbl.wndCanvas,
                                                            __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect(
                                                                tile_info.Extent,
                                                                dbl.uq.fTilerHelper.TileSize,
                                                                dbl.uq.fTilerHelper.TileSize,
                                                                1.0f
                                                            ) )
                                                        );
                                                    } finally {
                                                        tile_info.Subtiles[i].Unlock() ;
                                                    }
                                                }
                                            } finally {
                                                tile_info.Unlock( ) ;
                                            }
                                        }
                                    }
                                }

                                // The scope is computed again for the current visible extent.
                                // These tiles are drawn over the backdrop and decide whether the
                                // frame is complete.
                                tile = dbl.uq.fTilerHelper . GetScope(
                                    dbl.uq.VisibleExtent,
                                    dbl.uq.fWndHelper.ActualExtent (),
                                    dbl.uq.ControlCanvasWidth (),
                                    dbl.uq.ControlCanvasHeight()
                                ) ;

                                // scaled starts true and turns false when any tile is missing, any
                                // subtile has no bitmap, or any subtile is obsolete. Example: in a
                                // 3x2 scope with one null tile, five tiles are drawn and scaled
                                // ends false.
                                scaled = true ;

                                for( l=tile.Left; l<=tile.Right; l++ ) {
                                    for( t=tile.Top; t<=tile.Bottom; t++ ) {
                                        DRAROVEL_TilerTile tile_info = dbl.uq.fTilerHelper . LockTile(
                                            tile.Scale,
                                            l,
                                            t,
                                            false
                                        ) ;
                                        if( tile_info == null ) {
                                            scaled = false ;
                                            continue ;
                                        }
                                        try {
                                            for ( int i=0; i < tile_info.Count; i++ ) {
                                                tile_info.Subtiles[i].Lock() ;
                                                try {
                                                    if( tile_info.Subtiles[i].Bitmap == null ) {
                                                        scaled = false ;
                                                        continue ;
                                                    }

                                                    // An obsolete subtile is still drawn, so the frame
                                                    // shows old content, but the frame counts as
                                                    // incomplete.
                                                    if( tile_info.Subtiles[i].Obsolate ) {
                                                        scaled = false ;
                                                    }

                                                    dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                                        tile_info.Subtiles[i].Bitmap,
                                                        dbl.wndCanvas,
                                                        __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect(
                                                            tile_info.Extent,
                                                            dbl.uq.fTilerHelper.TileSize,
                                                            dbl.uq.fTilerHelper.TileSize,
                                                            1.0f
                                                        ) )
                                                    );
                                                } finally {
                                                    tile_info.Subtiles[i].Unlock() ;
                                                }
                                            }
                                        } finally {
                                            tile_info.Unlock( ) ;
                                        }
                                    }
                                }

                                // A step of the tiler state machine. NotDone and any state without
                                // a case, such as Repaint, do nothing. UpdateAll issues a request,
                                // and UpdateLabels waits for complete tiles.
                                switch( dbl.uq.FTilerState ) {
                                    case DRAROVEL_TilerState.NotDone     :
                                                                    break ;
                                    case DRAROVEL_TilerState.UpdateAll   :
                                                                    // With incomplete tiles, a full Request is made and
                                                                    // the state moves to UpdateLabels. With complete
                                                                    // tiles, only the labels are requested and the state
                                                                    // moves to Repaint.
                                                                    if( !scaled ) {
                                                                        dbl.uq.fTilerHelper.Request(
                                                                            dbl.uq.VisibleExtent,
                                                                            dbl.uq.ControlCanvasWidth (),
                                                                            dbl.uq.ControlCanvasHeight()
                                                                        ) ;

                                                                        dbl.uq.FTilerState = DRAROVEL_TilerState.UpdateLabels ;
                                                                    } else {
                                                                        dbl.uq.fTilerHelper.RequestLabels(
                                                                            dbl.uq.VisibleExtent,
                                                                            dbl.uq.ControlCanvasWidth (),
                                                                            dbl.uq.ControlCanvasHeight()
                                                                        ) ;

                                                                        dbl.uq.FTilerState = DRAROVEL_TilerState.Repaint ;
                                                                    }
                                                                    break ;
                                    case DRAROVEL_TilerState.UpdateLabels:
                                                                    // From UpdateLabels, labels are requested once all
                                                                    // tiles are complete. Until then the state stays the
                                                                    // same and later paints check again.
                                                                    if( scaled ) {
                                                                        dbl.uq.fTilerHelper.RequestLabels(
                                                                            dbl.uq.VisibleExtent,
                                                                            dbl.uq.ControlCanvasWidth (),
                                                                            dbl.uq.ControlCanvasHeight()
                                                                        ) ;

                                                                        dbl.uq.FTilerState = DRAROVEL_TilerState.Repaint ;
                                                                    }
                                                                    break ;
                                }


                                // Example: with zoom_x 2 and all tiles complete,
                                // previousTiledExtent becomes VisibleExtent. On the next paint
                                // zoom_x is 1, so the backdrop is skipped, and RequestRepaint asks
                                // for that paint. Otherwise a pending delayed update is carried
                                // out.
                                if(
                                    scaled
                                    && LorlaRel.RTL.__Global.Abs( zoom_x - 1.0 ) > 0.001
                                ) {
                                    dbl.uq.previousTiledExtent = dbl.uq.VisibleExtent ;
                                    dbl.uq.fTilerHelper. RequestRepaint() ;
                                } else if( dbl.uq.fWndHelper.PendingUpdate ) {
                                    dbl.uq.fWndHelper.UpdateDelayed() ;
                                }


                                // Overlays are drawn only for a view that is not empty. They go
                                // onto the temporary paint at __scaledRect for this context.
                                if( !dbl.uq.fGIS_IView.IsEmpty ) {

                                    if(    dbl.uq.tiledContext                 != null
                                        && dbl.uq.tiledContext.Selection       != null
                                    ) {
                                        // The selection is stretched with the view's
                                        // SelectionTransparency. Charts below use the overload
                                        // with no transparency argument.
                                        dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                            dbl.uq.tiledContext.Selection,
                                            dbl.uq. temporaryPaint,
                                            __scaledRect(ref dbl, ctx),
                                            dbl.uq.fGIS_IView.SelectionTransparency
                                        ) ;
                                    }

                                    if(    dbl.uq.tiledContext                 != null
                                        && dbl.uq.tiledContext .Charts         != null
                                    ) {
                                        dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                            dbl.uq.tiledContext.Charts,
                                            dbl.uq.temporaryPaint,
                                            __scaledRect(ref dbl, ctx)
                                        ) ;
                                    }

                                    // Labels are drawn here only while __scaleFactor returns less than 4.
                                    if(    !dbl.uq.labelsOnTop
                                        && dbl.uq.tiledContext                 != null
                                        && dbl.uq.tiledContext .Labels         != null
                                        && __scaleFactor(ref dbl, ctx) < 4L
                                    ) {
                                        dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                            dbl.uq.tiledContext.Labels,
                                            dbl.uq.temporaryPaint,
                                            __scaledRect(ref dbl, ctx)
                                        ) ;
                                    }

                                    // This is the only topmost block that also requires ctx !=
                                    // null. stageWmPaint is called only when the view is topmost,
                                    // because && stops at the first false operand.
                                    if(    dbl.uq.fGIS_IView.IsTopmost
                                        && stageWmPaint( ref dbl )
                                        && ctx != null
                                    ) {
                                        dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                            dbl.uq.FRenderContext.BaseMap,
                                            dbl.uq.temporaryPaint,
                                            __scaledRect(ref dbl, ctx)
                                        ) ;
                                }

                                    // Topmost labels from FRenderContext are stretched here when
                                    // labelsOnTop is clear, with the same rectangle as the other
                                    // overlays.
                                    if(    dbl.uq.fGIS_IView.IsTopmost
                                        && dbl.uq.FRenderContext.Labels  != null
                                        && !dbl.uq.labelsOnTop
                                    ) {
                                        dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                            dbl.uq.FRenderContext.Labels,
                                            dbl.uq.temporaryPaint,
                                            __scaledRect(ref dbl, ctx)
                                        ) ;
                                    }

                                    // The flashContext basemap goes onto the window canvas, not the
                                    // temporary paint, so the flush of the temporary paint can
                                    // cover it.
                                    if(    dbl.uq.flashContext . BaseMap != null
                                        && __sameExtent(ref dbl, ctx)
                                    ) {
                                        // The flash basemap is drawn only when __sameExtent holds
                                        // for this context, blended with
                                        // flashSelectionTransparency.
                                        dbl.uq.fRenderer.ViewerBlendBitmaps(
                                            dbl.uq.flashContext . BaseMap,
                                            dbl.wndCanvas,
                                            dbl.uq.flashSelectionTransparency,
                                            true
                                        ) ;
                                    }

                                    // The editor and extra paint are drawn only when every current
                                    // tile is complete and Suspend(false) returns true. Continue
                                    // runs in the finally only in that case, so each successful
                                    // Suspend is followed by one Continue.
                                    if( scaled ) {
                                        if( dbl.uq.fTilerHelper.Suspend( false ) ) {
                                            try{
                                                dbl.uq.fRenderer.RenderEditor( dbl.uq.temporaryPaint ) ;

                                                dbl.uq.fRenderer.PaintExtra(
                                                    dbl.uq as IGIS_ViewerWnd,
                                                    dbl.uq.temporaryPaint,
                                                    dbl.uq.FOnPaintExtra
                                                ) ;
                                            } finally {
                                                dbl.uq.fTilerHelper.Continue() ;
                                            }
                                        }
                                    }

                                    // With labelsOnTop set, labels go after the editor and extra paint,
                                    // so they end up on top.
                                    if(    !dbl.uq.fGIS_IView.IsEmpty
                                        && dbl.uq.labelsOnTop
                                    ) {
                                        if(    dbl.uq.tiledContext           != null
                                            && dbl.uq.tiledContext .Labels   != null
                                        ) {
                                            // With labelsOnTop set, the tiled-context labels are
                                            // stretched here, after the editor and extra paint.
                                            dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                                dbl.uq.tiledContext.Labels,
                                                dbl.uq. temporaryPaint,
                                                __scaledRect(ref dbl, ctx)
                                            ) ;
                                        }
                                    }

                                    // Topmost labels from FRenderContext are drawn here whenever
                                    // the view is topmost and the labels exist, as the last
                                    // overlay.
                                    if(    dbl.uq.fGIS_IView.IsTopmost
                                        && dbl.uq.FRenderContext.Labels  != null
                                    ) {
                                        dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                            dbl.uq.FRenderContext.Labels,
                                            dbl.uq.temporaryPaint,
                                            __scaledRect(ref dbl, ctx)
                                        ) ;
                                    }
                                }
                            } finally {
                                // The temporary paint is ended before it is flushed, and it stays
                                // on the viewer for the fallback branch to flush again later.
                                dbl.uq.fRenderer.ViewerEndDrawOnTemporaryPaint( dbl.uq.temporaryPaint ) ;
                            }

                            // The flush copies the temporary paint over the full canvas rectangle,
                            // on top of the tiles already drawn on the window canvas.
                            dbl.uq.fRenderer.ViewerFlushTemporaryPaint(
                                dbl.wndCanvas,
                                dbl.uq.ControlCanvasWidth (),
                                dbl.uq.ControlCanvasHeight(),
                                dbl.uq.temporaryPaint,
                                LorlaRel.RTL.__Global.Rect(
                                    0,
                                    0,
                                    dbl.uq.ControlCanvasWidth (),
                                    dbl.uq.ControlCanvasHeight()
                                )
                            ) ;

                        } finally {
                            // Releases the context obtained by GetContext on every exit from the
                            // direct branch. tiledContext still refers to ctx.Context after this.
                            dbl.uq.fTilerHelper.ReleaseContext() ;
                        }

                        // 7 marks a direct tiled frame for subscribers. The fallback branch uses
                        // 6.
                        dbl.nsid = 7 ;
                    } else {
                        // The fallback resets the state to UpdateAll, so when the direct branch
                        // runs again it first issues a new request.
                        dbl.uq.FTilerState = DRAROVEL_TilerState.UpdateAll ;

                        forced_width  = dbl.uq.ControlCanvasWidth () ;
                        forced_height = dbl.uq.ControlCanvasHeight() ;

                        scaled        = false ;

                        // Example: OriginalRect 800 wide on a 1000-wide canvas gives forced_width
                        // 800, rounded with RoundS, and scaled true. The old tiles are then laid
                        // out for the original size.
                        if( dbl.uq.fWndHelper.OriginalRect.Width != dbl.uq.ControlCanvasWidth() ) {
                            forced_width = ( int )LorlaRel.RTL.__Global.RoundS( dbl.uq.fWndHelper.OriginalRect.Width );
                            scaled = true ;
                        }

                        if( dbl.uq.fWndHelper.OriginalRect.Height != dbl.uq.ControlCanvasHeight() ) {
                            forced_height = ( int )LorlaRel.RTL.__Global.RoundS( dbl.uq.fWndHelper.OriginalRect.Height );
                            scaled = true ;
                        }

                        // The scope of the previous extent is computed with the forced size, so
                        // the tile range follows the size before the resize.
                        var tile = dbl.uq.fTilerHelper . GetScope(
                            dbl.uq.previousTiledExtent,
                            dbl.uq.fWndHelper.ActualExtent(),
                            forced_width,
                            forced_height
                        );

                        // Here zoom_x and zoom_y compare the previous extent with ActualExtent,
                        // not VisibleExtent. Example: a previous height of 500 and an actual
                        // height of 500 give zoom_y 1.
                        double zoom_x = ( dbl.uq.previousTiledExtent.XMax - dbl.uq.previousTiledExtent.XMin )
                                    /
                                 ( dbl.uq.fWndHelper.ActualExtent().XMax - dbl.uq.fWndHelper.ActualExtent().XMin ) ;
                        double zoom_y = ( dbl.uq.previousTiledExtent.YMax - dbl.uq.previousTiledExtent.YMin )
                                    /
                                 ( dbl.uq.fWndHelper.ActualExtent().YMax - dbl.uq.fWndHelper.ActualExtent().YMin ) ;

                        // The previous tiles are redrawn when the size changed or the zoom
                        // differs, using the ScaledRect overload that also takes ActualExtent.
                        if(     scaled
                            || (     LorlaRel.RTL.__Global.Abs( zoom_x - 1.0 ) > 0.001
                                && LorlaRel.RTL.__Global.Abs( zoom_x - 1.0 ) > 0.001
                            )
                        ) {
                            for( l=tile.Left; l<=tile.Right; l++ ) {
                                for( t=tile.Top; t<=tile.Bottom; t++ ) {
                                    DRAROVEL_TilerTile tile_info = dbl.uq.fTilerHelper . LockTile(
                                        tile.Scale,
                                        l,
                                        t,
                                        false
                                    ) ;
                                    if( tile_info == null ) continue ;

                                    try {
                                        for ( int i=0; i < tile_info.Count; i++ ) {
                                            tile_info.Subtiles[i].Lock() ;
                                            try {
                                                if( tile_info.Subtiles[i].Bitmap == null) continue ;

                                                dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                                    tile_info.Subtiles[i].Bitmap,
                                                    dbl.wndCanvas,
                                                    __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect(
                                                        dbl.uq.fWndHelper.ActualExtent (),
                                                        tile_info.Extent,
                                                        dbl.uq.fTilerHelper.TileSize,
                                                        dbl.uq.fTilerHelper.TileSize,
                                                        1.0f
                                                    ) )
                                                );
                                            } finally {
                                                tile_info.Subtiles[i].Unlock() ;
                                            }
                                        }
                                    } finally {
                                        tile_info.Unlock() ;
                                    }
                                }
                            }
                        }

                        // After a resize, only a pending delayed update is carried out. No tiles
                        // are requested and the current-extent tiles are not drawn in this paint.
                        if( scaled ) { // handle resize
                            if( dbl.uq.fWndHelper.PendingUpdate ) {
                                dbl.uq.fWndHelper.UpdateDelayed() ;
                            }
                        } else {
                            // Tiles are requested for DesiredExtent only when its XMin is nonzero,
                            // at the canvas size.
                            if(    dbl.uq.fWndHelper.DesiredExtent.XMin != 0 ) {
                                dbl.uq.fTilerHelper.Request(
                                    dbl.uq.fWndHelper.DesiredExtent,
                                    dbl.uq.ControlCanvasWidth (),
                                    dbl.uq.ControlCanvasHeight()
                                ) ;
                            }
                            // The scope is computed from ActualExtent for both extent arguments,
                            // so it covers exactly the window's actual extent.
                            tile = dbl.uq.fTilerHelper . GetScope(
                                dbl.uq.fWndHelper.ActualExtent () ,
                                dbl.uq.fWndHelper.ActualExtent (),
                                dbl.uq.ControlCanvasWidth (),
                                dbl.uq.ControlCanvasHeight()
                            ) ;

                            // scaled is reused here as the completeness flag, with the same rules
                            // as in the direct branch.
                            scaled = true ;

                            for( l=tile.Left; l<=tile.Right; l++ ) {
                                for( t=tile.Top; t<=tile.Bottom; t++ ) {
                                    DRAROVEL_TilerTile tile_info = dbl.uq.fTilerHelper . LockTile(
                                        tile.Scale,
                                        l,
                                        t,
                                        false
                                    ) ;
                                    if( tile_info == null ) {
                                        scaled = false ;
                                        continue ;
                                    }
                                    try {
                                        for ( int i=0; i < tile_info.Count; i++ ) {
                                            tile_info.Subtiles[i].Lock() ;
                                            try {
                                                if( tile_info.Subtiles[i].Bitmap == null ) {
                                                    scaled = false ;
                                                    continue ;
                                                }

                                                if( tile_info.Subtiles[i].Obsolate ) {
                                                    scaled = false ;
                                                }

                                                dbl.uq.fRenderer.ViewerStretchBitmapFast(
                                                    tile_info.Subtiles[i].Bitmap,
                                                    dbl.wndCanvas,
                                                    __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect(
                                                        dbl.uq.fWndHelper.ActualExtent (),
                                                        tile_info.Extent,
                                                        dbl.uq.fTilerHelper.TileSize,
                                                        dbl.uq.fTilerHelper.TileSize,
                                                        1.0f
                                                    ) )
                                                );
                                            } finally {
                                                tile_info.Subtiles[i].Unlock() ;
                                            }
                                        }
                                    } finally {
                                        tile_info.Unlock() ;
                                    }
                                }
                            }

                            // When all tiles are complete, the actual extent becomes
                            // previousTiledExtent, so later backdrops start from it. Otherwise a
                            // pending delayed update is carried out.
                            if( scaled ) {
                                dbl.uq.previousTiledExtent = dbl.uq.fWndHelper.ActualExtent () ;
                            } else if( dbl.uq.fWndHelper.PendingUpdate ) {
                                dbl.uq.fWndHelper.UpdateDelayed() ;
                            }

                            // When tiles are incomplete and both zoom factors are within 0.001 of
                            // 1, tiles for the scope's Extent are requested again.
                            if(    !scaled
                                && LorlaRel.RTL.__Global.Abs( zoom_x - 1.0 ) < 0.001
                                && LorlaRel.RTL.__Global.Abs( zoom_y - 1.0 ) < 0.001
                            ) {
                                dbl.uq.fTilerHelper. Request(
                                    tile.Extent,
                                    dbl.uq.ControlCanvasWidth (),
                                    dbl.uq.ControlCanvasHeight()
                                ) ;
                            }
                        }

                        // This flushes the viewer's temporaryPaint, created and ended by an
                        // earlier direct paint, into ScaledRect(1.0f). This branch neither creates
                        // nor begins it.
                        dbl.uq.fRenderer.ViewerFlushTemporaryPaint(
                            dbl.wndCanvas,
                            dbl.uq.ControlCanvasWidth (),
                            dbl.uq.ControlCanvasHeight(),
                            dbl.uq.temporaryPaint,
                            __RectangleFromRectF( ref dbl, dbl.uq.fWndHelper.ScaledRect( 1.0f ) )
                        );

                        // 6 marks a fallback tiled frame for subscribers.
                        dbl.nsid = 6 ;
                    }

                    // There is no finally in this method, so the reset and the handlers below run
                    // only when no exception was thrown earlier.
                    dbl.uq.redrawLayerBitmap = false ;
                    // As in paintToCanvas, FOnAfterPaint runs before FOnAfterPaintRenderer, and
                    // both draw on the window canvas.
                    dbl.uq.fRenderer.PaintExtra(
                        dbl.uq as IGIS_ViewerWnd,
                        dbl.wndCanvas,
                        dbl.uq.FOnAfterPaint
                    ) ;

                    dbl.uq.fRenderer.PaintExtra(
                        dbl.uq as IGIS_ViewerWnd,
                        dbl.wndCanvas,
                        dbl.uq.FOnAfterPaintRenderer
                    ) ;

                    // The graticule is drawn after the after-paint handlers, on the window canvas,
                    // through a DRAROVEL_RendererEvent wrapping GraticuleDraw.
                    if( dbl.uq.Graticule.Enabled) {
                        dbl.uq.fRenderer.PaintExtra(
                            dbl.uq as IGIS_ViewerWnd,
                            dbl.wndCanvas,
                            new DRAROVEL_RendererEvent( dbl.uq.GraticuleDraw )
                        );
                    }

                    // The notification is sent only when a branch finished and set nsid to 7 or 6.
                    if( dbl.nsid != 0 ) {
                        dbl.uq.NotifySubscribers( dbl.nsid, dbl.wndCanvas ) ;
                    }
                } // paintTiledToCanvas

            #endregion Paint

            #region Update

                /// <summary>
                /// Refreshes the map, unless zoomDragging, zoomWindowDragging or FEditingDragging is set or a gesture is active.
                /// </summary>
                internal void doUpdate()
                {
                    // During a zoom drag, a window-zoom drag, an edit drag or an active gesture,
                    // the method returns before clearing the tiler cache or updating anything.
                    if(    zoomDragging
                        || zoomWindowDragging
                        || FEditingDragging
                        || fWndHelper.GestureActive()
                    ) {
                        return ;
                    }

                    // The tiler cache is cleared before the layer check, so it is also cleared
                    // when a tiled-mode switch below returns early.
                    if( fTilerHelper != null ) {
                        fTilerHelper.ClearCache() ;
                    }

                    // If any layer cannot paint in tiles, tiled drawing is turned off and tiledPaintSuspended
                    // remembers it. Once every layer supports tiles again, it is turned back on.
                    // Each switch returns at once, before the map is updated.
                    if( TiledPaint || tiledPaintSuspended ) // layers detection
                    {
                        // st stays true only if every layer reports SupportsTiledPaint. The loop
                        // stops at the first layer that does not, and a null Items leaves st true.
                        bool st = true ;
                        var lyrs = Items;
                        if( lyrs != null ) {
                            foreach( DRAROVEL_LayerAbstract lyr in lyrs ) {
                                if( !( lyr as DRAROVEL_Layer ). SupportsTiledPaint ) {
                                    st = false ;
                                    break ;
                                }
                            }
                        }

                        // There are four cases. If all layers support tiles and tiling was
                        // suspended, it is re-enabled and the method returns. If all support tiles
                        // and tiling was not suspended, the update goes on. If one layer does not
                        // support tiles while TiledPaint is on, tiling is suspended and the method
                        // returns. If tiling was already suspended, the update goes on without
                        // tiles.
                        if( st ) {
                            if( tiledPaintSuspended ) {
                                tiledPaintSuspended = false ;
                                TiledPaint = true ;
                                return ;
                            }
                        } else if( TiledPaint ) {
                            tiledPaintSuspended = true ;
                            TiledPaint = false ;
                            return ;
                        }
                    }

                    // In 3D mode the whole 3D map is updated and subscribers are notified with 1
                    // and the viewer itself rather than a canvas. Otherwise the window helper
                    // updates immediately.
                    if( View3D ) {
                        Viewer3D.UpdateWholeMap();
                        NotifySubscribers( 1, this ) ;
                    } else {
                        fWndHelper.UpdateImmediate();
                    }
                }
            #endregion Update

            internal sealed partial class TDelayedUpdateState
            {
                public DRAROVEL_ViewerWnd viewer ;
                public int _times ;
                public int _delay ;
            } // TDelayedUpdateState


        #endregion Internal methods
    }
}
