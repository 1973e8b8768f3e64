/*
 * QtPaint fills the background and then either outlines an empty frame and stops, or draws cached
 * tile bitmaps from FTEb into a fresh DrawingVisual. It takes an exact path when ATWK is unscaled
 * and matches the canvas size, and a scaled path otherwise. On the exact path, overlays go into
 * the temporary paint BTEc, which is then flushed back onto the visual. The HTEp state decides
 * which tile and label requests go to FTEb. Every path ends by drawing the collected DrawingGroup
 * and running the after-paint hooks, and each property forwards to a matching fget_ or fset_
 * method.
 */
namespace LorlaRel.RENNORIX.WPF
{
    using System;
    using System.Data.SqlTypes;
    using System.Device.Location;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using Font = System.Drawing.Font;
    using Graphics = System.Drawing.Graphics;
    using Math = System.Math;
    using Color = System.Windows.Media.Color;
    using Image = System.Windows.Controls.Image;
    using Point = System.Windows.Point;
    using Rectangle = System.Windows.Shapes.Rectangle;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    public partial class DRAROVEL_ViewerWnd : System.Windows.Controls.Panel, IGIS_Viewer,
                                                IGIS_ViewerParent, IGIS_ViewerWnd
    {
        #region QtPaint

        #region Methods

        /// <summary>
        /// The state is passed by ref so that fields set here (rct, dg, dv, dc, bh, pn) are seen by
        /// the helpers GTWF, qTWv, YTWj, iTW9, sTW4, OTWD, NTWn and dTW2, which all receive the
        /// same ref. The caller must fill a.vo and a._dc beforehand. The outer finally still draws
        /// a.dg and runs the after-paint hooks when an early return leaves the group empty.
        /// </summary>
        internal static void     QtPaint(
                                      ref WpfPaintState a
                                  )
        {
            // vo is the same object as a.vo, so every assignment through it changes the viewer
            // itself, not a copy.
            var vo          = a.vo                                           ;

            // enables UI animations for this control
            vo.DelayedUpdate = 5                                          ;
            vo.UseAnimations = true;

            // When FTEb.TideUp() returns true, the tiler state goes back to UpdateAll, so the
            // switch further down restarts its request cycle on this paint.
            if( vo.FTEb.TideUp() )
                vo.HTEp = DRAROVEL_TilerState.UpdateAll                        ;

            // One rectangle covers the whole canvas at ControlCanvasWidth by ControlCanvasHeight.
            // It serves as the clip and as the outline drawn by both early-return branches.
            a.rct = new Rect(0,0,vo.ControlCanvasWidth(), vo.ControlCanvasHeight()) ;

            // start really drawing

            // ensures clear area
            a._dc.PushClip( new RectangleGeometry( a.rct ) )               ;

            // The background goes onto the outer context before any tiles. The clip pushed just
            // above is not popped in this method, so it also bounds everything drawn on a._dc in
            // the finally block.
            vo.YTWQ.ViewerDrawBackground(
                a._dc                                                      ,
                vo.ControlCanvasWidth()                                    ,
                vo.ControlCanvasHeight()                                   ,
                vo.VTWi.Color
            );

            // The group is created before the try so the finally can always draw it. After an
            // early return it has no children, so drawing it adds nothing.
            a.dg = new DrawingGroup()                                      ;

            try
            {
                #region Emty painting
                // For an empty viewer the cached visual host is cleared and only a 1-unit black
                // frame is drawn. The return still passes through the finally, so the overlay and
                // after-paint hooks still run.
                if( vo.IsEmpty )
                {
                    // yTET is cast with as, so it has to be a CachedVisualHost. If it is another
                    // type the cast gives null and the GTIR call throws. GTIR removes and frees
                    // every child visual, from the last one to the first.
                    if ( vo.yTET != null )
                        ( vo.yTET as global::Internal.CachedVisualHost ).GTIR() ;

                    // A new brush and pen are built on every empty or no-host paint. They are
                    // stored in the state rather than kept as locals.
                    a.bh = new SolidColorBrush( Colors.Black ) ;
                    a.pn = new Pen( a.bh, 1 ) ;

                    a._dc.DrawRectangle(
                        null,
                        a.pn,
                        a.rct
                    );

                    return ;
                }
                #endregion

                #region No canvas painting
                // Without a visual host only the frame is drawn. The two tile branches below call
                // GTIR on yTET without a null check, so they must not run when yTET is null.
                if ( vo.yTET == null )
                {
                    a.bh = new SolidColorBrush( Colors.Black ) ;
                    a.pn = new Pen( a.bh, 1 ) ;

                    a._dc.DrawRectangle(
                        null,
                        a.pn,
                        a.rct
                    );

                    return ;
                }
                #endregion

                // xTWe is set up on every paint with the current canvas size, PPI and FontScale,
                // taking the viewer as parent and VTWi as viewer at origin 0,0. PrepareDraw then
                // runs before any hook or temporary paint uses it.
                vo.xTWe.Setup(
                    vo as IGIS_ViewerParent                                ,
                    vo.VTWi as IGIS_Viewer                                 ,
                    LorlaRel.RTL.__Global.Point( 0, 0 )                    ,
                    vo.ControlCanvasWidth()                                ,
                    vo.ControlCanvasHeight()                               ,
                    vo.PPI                                                 ,
                    vo.FontScale
                );
                vo.xTWe.PrepareDraw();

                // trigger actions
                GTWF( ref a, a._dc, vo.KTYi != null, new DRAROVEL_RendererEvent( vo.doBeforePaintRenderer ) ) ;
                // qTWv gets DTYa here, before the canvas is built, and DTYD in the finally, after
                // the DrawingGroup is drawn. The two calls surround the tile output on a._dc.
                qTWv( ref a, a._dc, DTYa                                     ) ;

                #region viewer canvas

                // The exact path needs all four conditions. For example, an OriginalRect 800 wide
                // on a canvas that is now 820 wide sends the paint to the scaled branch, as does a
                // non-null tTEO or a scaled ATWK.
                if( !vo.ATWK.IsScaled() &&
                    vo.tTEO == null &&
                    vo.ATWK.OriginalRect.Width  == vo.ControlCanvasWidth() &&
                    vo.ATWK.OriginalRect.Height == vo.ControlCanvasHeight()
                )
                {
                    // quick draw, no scale and translation offset
                    ( vo.yTET as global::Internal.CachedVisualHost ).GTIR() ;
                    // Old child visuals are removed by GTIR just above and a new DrawingVisual is
                    // opened. Its DrawingContext must be closed (done in the finally) before
                    // dv.Drawing can be read.
                    a.dv = new DrawingVisual() ;
                    a.dc = a.dv.RenderOpen() ;

                    try
                    {
                        #region canvas, simple draw
                        // GetContext is paired with ReleaseContext in the finally, so the context
                        // is released even if drawing throws. RTEP mirrors context.Context, or
                        // null when no context is returned.
                        var context = vo.FTEb.GetContext();
                        try
                        {
                           if (context==null)
                              vo.RTEP=null;
                           else
                              vo.RTEP = context.Context;

                            // The previous temporary paint is freed through ref and then created
                            // again at the current canvas size, so a resize always gets a buffer
                            // of matching dimensions. Begin and End bracket all overlay drawing
                            // into BTEc.
                            vo.xTWe.ViewerFreeTemporaryPaint( ref vo.BTEc ) ;
                            vo.BTEc = vo.xTWe.ViewerCreateTemporaryPaint(
                                vo.ControlCanvasWidth(),
                                vo.ControlCanvasHeight(),
                                a.paintCanvas
                            );
                            vo.xTWe.ViewerBeginDrawOnTemporaryPaint(
                                vo.BTEc,
                                vo.VTWi.Color
                            ) ;

                            try
                            {
                                #region Baseline: Base, Extra

                                // If QTE5 holds no world extent it is seeded from VisibleExtent.
                                // That makes _scale exactly 1, so the baseline pass below is
                                // skipped on that paint.
                                if( LorlaRel.RENNORIX.__Global.GisIsNoWorld( vo.QTE5 ) )
                                    vo.QTE5 = vo.VisibleExtent;

                                // _scale is the width of QTE5 divided by the width of
                                // VisibleExtent. For example, a QTE5 width of 2000 against a
                                // visible width of 1000 gives 2.0. A zero-width VisibleExtent
                                // would make the division non-finite.
                                double _scale =  ( vo.QTE5.XMax - vo.QTE5.XMin ) /
                                                 ( vo.VisibleExtent.XMax - vo.VisibleExtent.XMin );

                                double _vis =   ( vo.QTE5.YMax - vo.QTE5.YMin ) /
                                                 ( vo.ATWK.ActualExtent().YMax - vo.ATWK.ActualExtent().YMin);

                                // The scope spans tile indices for QTE5, measured against
                                // ATWK.ActualExtent and the canvas size. Left..Right and
                                // Top..Bottom are inclusive, which is why the loops below use <=.
                                var scope = vo.FTEb.GetScope(
                                                            vo.QTE5,
                                                            vo.ATWK.ActualExtent(),
                                                            vo.ControlCanvasWidth(),
                                                            vo.ControlCanvasHeight()
                                                        ) ;

                                // The baseline pass draws tiles cached for QTE5 only when _scale
                                // differs from 1 by more than 0.001. The current layers are drawn
                                // afterwards on the same context, so they cover these where
                                // present and the older tiles show through any gaps.
                                if( LorlaRel.RTL.__Global.Abs( _scale - 1 ) > 0.001 )
                                    for( long l = scope.Left; l <= scope.Right; l++ )
                                        for( long t = scope.Top; t <= scope.Bottom; t++ )
                                        {
                                            // The tile is locked with false as the last argument.
                                            // A null result means nothing is cached at that index,
                                            // and the baseline pass simply skips it.
                                            var tile = vo.FTEb.LockTile(
                                                                scope.Scale,
                                                                l,
                                                                t,
                                                                false
                                                            );

                                            if ( tile == null)
                                                continue;

                                            // Each locked tile is unlocked in this finally, and
                                            // each subtile in the inner finally. The continue for
                                            // a null bitmap still passes through the inner
                                            // finally, so no lock is left held.
                                            try{
                                            for ( var n=0; n<tile.Count; n++)
                                            {
                                                tile.Subtiles[n].Lock();
                                                try
                                                {
                                                if (tile.Subtiles[n].Bitmap == null)
                                                   continue;

                                                // The destination is ATWK.ScaledRect of the tile
                                                // extent at TileSize by TileSize with factor 1,
                                                // passed through YTWj before ViewerStretchBitmapFast
                                                // draws into the inner context.
                                                vo.YTWQ.ViewerStretchBitmapFast(
                                                    tile.Subtiles[n].Bitmap,
                                                    a.dc,
                                                    YTWj( ref a,
                                                        vo.ATWK.ScaledRect(
                                                            tile.Extent,
                                                            vo.FTEb.TileSize,
                                                            vo.FTEb.TileSize,
                                                                           1
                                                        )
                                                    )
                                                ) ;
                                                }
                                                finally
                                                {
                                                   tile.Subtiles[n].Unlock();
                                                }
                                            }
                                            }
                                            finally
                                            {
                                               tile.Unlock();
                                            }
                                        }
                                #endregion

                                #region Actual layers

                                // The scope is recomputed for the current VisibleExtent.
                                // full_cache stays true only if every tile in it exists and every
                                // subtile has a bitmap that is not Obsolate.
                                scope = vo.FTEb.GetScope(
                                                            vo.VisibleExtent,
                                                            vo.ATWK.ActualExtent(),
                                                            vo.ControlCanvasWidth(),
                                                            vo.ControlCanvasHeight()
                                                        ) ;

                                var full_cache = true ;
                                for( long l = scope.Left; l <= scope.Right; l++ )
                                    for( long t = scope.Top; t <= scope.Bottom; t++ )
                                    {
                                        var tile = vo.FTEb.LockTile(
                                                        scope.Scale,
                                                        l,
                                                        t,
                                                        false
                                                    );
                                        // A tile that is missing anywhere in the scope is enough
                                        // to mark the cache incomplete for the whole view.
                                        if ( tile == null)
                                        {
                                            full_cache = false ;
                                            continue;
                                        }

                                        try
                                        {
                                        for ( var n = 0; n<tile.Count; n++)
                                        {
                                            tile.Subtiles[n].Lock();
                                            try
                                            {
                                            // A subtile without a bitmap counts as missing and is
                                            // skipped. The finally below still unlocks it.
                                            if (tile.Subtiles[n].Bitmap == null)
                                            {
                                                full_cache = false ;
                                                continue;
                                            }
                                            // An obsolete subtile is still drawn, so the user sees
                                            // the old image, but it marks the cache incomplete so
                                            // the request logic below runs.
                                            if ( tile.Subtiles[n].Obsolate )
                                                full_cache = false ;

                                            vo.YTWQ.ViewerStretchBitmapFast(
                                                tile.Subtiles[n].Bitmap,
                                                a.dc,
                                                YTWj( ref a,
                                                    vo.ATWK.ScaledRect(
                                                        tile.Extent,
                                                        vo.FTEb.TileSize,
                                                        vo.FTEb.TileSize,
                                                                       1
                                                    )
                                                )
                                            ) ;
                                            }
                                            finally
                                            {
                                            tile.Subtiles[n].Unlock();
                                            }
                                        }
                                        }
                                        finally
                                        {
                                        tile.Unlock();
                                        }
                                }
                                // HTEp advances in steps. In UpdateAll with gaps, the full view is
                                // requested and the state moves to UpdateLabels. In UpdateAll or
                                // UpdateLabels with a complete cache, labels are requested and the
                                // state moves to Repaint. Repaint and any other state request
                                // nothing.
                                switch( vo.HTEp )
                                {
                                    case DRAROVEL_TilerState.UpdateAll :
                                        // For example, right after TideUp resets the state with
                                        // tiles missing, this requests the full view and waits in
                                        // UpdateLabels. A later paint that finds every tile cached
                                        // then requests labels once.
                                        if( !full_cache )
                                        {
                                            vo.FTEb.Request(
                                                        vo.VisibleExtent,
                                                        vo.ControlCanvasWidth(),
                                                        vo.ControlCanvasHeight()
                                                    ) ;
                                            vo.HTEp = DRAROVEL_TilerState.UpdateLabels ;
                                        }
                                        else
                                        {
                                            vo.FTEb.RequestLabels(
                                                        vo.VisibleExtent,
                                                        vo.ControlCanvasWidth(),
                                                        vo.ControlCanvasHeight()
                                                    ) ;
                                            vo.HTEp = DRAROVEL_TilerState.Repaint ;
                                        }
                                        break ;
                                    case DRAROVEL_TilerState.UpdateLabels :
                                        // While in UpdateLabels nothing new is requested until a
                                        // paint finds the cache complete, so labels are asked for
                                        // only after the tiles have arrived.
                                        if( full_cache )
                                        {
                                            vo.FTEb.RequestLabels(
                                                        vo.VisibleExtent,
                                                        vo.ControlCanvasWidth(),
                                                        vo.ControlCanvasHeight()
                                                    ) ;
                                            vo.HTEp = DRAROVEL_TilerState.Repaint ;
                                        }
                                        break ;
                                }

                                // draw tiles - modified view
                                if(
                                    full_cache                                &&
                                    LorlaRel.RTL.__Global.Abs( _scale - 1 ) > 0.001
                                )
                                {
                                    // Once the current tiles are complete and QTE5 still differs
                                    // from the visible extent, QTE5 catches up. The next paint's
                                    // _scale is then 1 and the baseline pass is skipped;
                                    // RequestRepaint asks for that paint.
                                    vo.QTE5 = vo.VisibleExtent ;
                                    vo.FTEb.RequestRepaint()   ;
                                }
                                else
                                    if ( vo.ATWK.PendingUpdate                )
                                       vo.ATWK.UpdateDelayed()                ;

                                #endregion

                                #region Paint overlays on canvas

                                // Every overlay in this block is drawn into BTEc through xTWe,
                                // except the rTEr blend, which goes straight to the inner context.
                                // Later draws cover earlier ones, so the order of these blocks
                                // sets the stacking order.
                                if( !vo.VTWi.IsEmpty )
                                {
                                    if( vo.RTEP != null && vo.RTEP.Selection != null )
                                    {
                                        // Only the selection bitmap uses
                                        // VTWi.SelectionTransparency. Every overlay here takes its
                                        // destination from iTW9 with the same context.
                                        vo.xTWe.ViewerStretchBitmapFast(
                                            vo.RTEP.Selection         ,
                                            vo.BTEc                   ,
                                            iTW9( ref a, context     ),
                                            vo.VTWi.SelectionTransparency
                                        ) ;
                                    }

                                    if( vo.RTEP != null && vo.RTEP.Charts != null )
                                    {
                                        vo.xTWe.ViewerStretchBitmapFast(
                                            vo.RTEP.Charts               ,
                                            vo.BTEc                      ,
                                            iTW9( ref a, context )
                                        ) ;
                                    }

                                    // With NTEF false, labels are drawn here, under the editor
                                    // output, and only while sTW4 returns less than 4. With NTEF
                                    // true they are drawn later, after the editor, without the
                                    // sTW4 check.
                                    if( !vo.NTEF )
                                    {
                                        if( vo.RTEP != null           &&
                                            vo.RTEP.Labels != null    &&
                                            sTW4 ( ref a, context ) < 4
                                        )
                                        {
                                            vo.xTWe.ViewerStretchBitmapFast(
                                                vo.RTEP.Labels,
                                                vo.BTEc,
                                                iTW9( ref a, context )
                                            ) ;
                                        }
                                    }
                                    // XTEo.BaseMap is drawn for a topmost viewer only when OTWD
                                    // approves and a tile context exists. XTEo.BaseMap itself is
                                    // not checked for null before the call.
                                    if( vo.VTWi.IsTopmost         &&
                                        OTWD ( ref a )            &&
                                        context != null
                                    )
                                    {
                                        vo.xTWe.ViewerStretchBitmapFast(
                                            vo.XTEo.BaseMap,
                                            vo.BTEc,
                                            iTW9( ref a, context )
                                        ) ;
                                    }
                                    // XTEo.Labels is drawn here only when NTEF is false. The block
                                    // at the end of this region draws it for any topmost viewer
                                    // regardless of NTEF.
                                    if( vo.VTWi.IsTopmost         &&
                                        vo.XTEo.Labels != null    &&
                                        !vo.NTEF
                                    )
                                    {
                                        vo.xTWe.ViewerStretchBitmapFast(
                                            vo.XTEo.Labels,
                                            vo.BTEc,
                                            iTW9( ref a, context )
                                        ) ;
                                    }
                                    // The rTEr base map is blended onto the inner context, not
                                    // into BTEc. Because BTEc is flushed onto that context
                                    // afterwards, the temporary paint lands on top of this blend.
                                    if( vo.rTEr.BaseMap != null   &&
                                        NTWn ( ref a, context )
                                    )
                                    {

                                        vo.YTWQ.ViewerBlendBitmaps( vo.rTEr.BaseMap, a.dc, vo.CTEH, true ) ;
                                    }

                                    // The editor and PaintExtra run only with a complete cache and
                                    // when FTEb.Suspend(false) returns true. Continue is called in
                                    // the finally only when Suspend succeeded.
                                    if( full_cache && vo.FTEb.Suspend( false ) )
                                    {
                                        try
                                        {
                                            vo.xTWe.RenderEditor( vo.BTEc ) ;
                                            vo.xTWe.PaintExtra( vo, vo.BTEc, new DRAROVEL_RendererEvent( vo.doPaintExtra ) ) ;
                                        }
                                        finally
                                        {
                                            vo.FTEb.Continue() ;
                                        }
                                    }

                                    // This is the NTEF-true counterpart of the earlier label
                                    // block: the labels go on top of the editor and PaintExtra
                                    // output.
                                    if( !vo.VTWi.IsEmpty         &&
                                        vo.NTEF                  &&
                                        vo.RTEP != null          &&
                                        vo.RTEP.Labels != null
                                    )
                                    {
                                        vo.xTWe.ViewerStretchBitmapFast(
                                            vo.RTEP.Labels,
                                            vo.BTEc,
                                            iTW9( ref a, context )
                                        ) ;
                                    }
                                    // This check does not look at NTEF, so a topmost viewer's
                                    // XTEo.Labels always ends up above everything else drawn into
                                    // BTEc.
                                    if( vo.VTWi.IsTopmost && vo.XTEo.Labels != null )
                                    {
                                        vo.xTWe.ViewerStretchBitmapFast(
                                            vo.XTEo.Labels,
                                            vo.BTEc,
                                            iTW9( ref a, context )
                                        ) ;
                                    }
                                }
                                #endregion
                            }
                            finally
                            {
                                // Ending the temporary paint in a finally keeps the begin/end pair
                                // balanced even when an overlay throws.
                                vo.xTWe.ViewerEndDrawOnTemporaryPaint(
                                                                  vo.BTEc
                                                                );
                            }

                            #region Paint canvas on display
                            // A full cache is built from BTEc at canvas size and drawn into the
                            // inner context over the full rectangle at 0,0 with no scaling,
                            // because this path already matches ATWK's original size.
                            vo.YTWQ.ViewerFlushTemporaryPaint(
                                        a.dc,
                                        vo.ControlCanvasWidth(),
                                        vo.ControlCanvasHeight(),
                                        null,
                                        vo.xTWe.ViewerCreateFullCache(
                                                                       vo.ControlCanvasWidth()
                                                                     , vo.ControlCanvasHeight()
                                                                     , vo.BTEc
                                                                     , null
                                                                 ),
                                        LorlaRel.RTL.__Global.Rect( 0, 0, vo.ControlCanvasWidth(), vo.ControlCanvasHeight() )
                                    ) ;
                            #endregion
                        }
                        finally
                        {
                            // This pairs with GetContext above and runs even if the temporary
                            // paint or the flush throws.
                            vo.FTEb.ReleaseContext() ;
                        }
                        #endregion
                    }
                    finally
                    {
                        // The context is closed before dv.Drawing is read. Drawing is added only
                        // when non-null, so the group holds zero or one child when dTW2 receives
                        // it.
                        a.dc.Close() ;
                        if( a.dv.Drawing != null )
                            a.dg.Children.Add( a.dv.Drawing ) ;
                    }

                    // here dg is either empty or one element only
                    dTW2( ref a ) ;

                    // The exact path notifies subscribers with 7 and the outer context. The scaled
                    // path passes 6.
                    vo.NotifySubscribers( 7, a._dc ) ;
                }
                else
                {
                    // medium quick draw, with some scale and/or offset
                    ( vo.yTET as global::Internal.CachedVisualHost ).GTIR() ;
                    // A new visual replaces the cleared children, as on the exact path.
                    a.dv = new DrawingVisual() ;
                    a.dc = a.dv.RenderOpen() ;
                    // This path clips to ActualWidth by ActualHeight rather than to the canvas
                    // size. The clip is popped in the finally before Close.
                    a.dc.PushClip( new RectangleGeometry( new Rect( 0,0,
                                                                 vo.ActualWidth,
                                                                 vo.ActualHeight ) ) );

                    try
                    {
                        // The scaled path always resets HTEp to UpdateAll, so the next exact-path
                        // paint starts the request cycle again.
                        vo.HTEp = DRAROVEL_TilerState.UpdateAll ;
                        // The scope size defaults to the canvas size. Each dimension is replaced
                        // by ATWK's original one, rounded with RoundS, when they differ; for
                        // example, an original width of 800 on an 820-wide canvas makes szX 800.
                        int szX = vo.ControlCanvasWidth() ;
                        int szY = vo.ControlCanvasHeight() ;

                        // changedSize records whether either dimension was replaced. It chooses
                        // between waiting and requesting new tiles further down.
                        var changedSize = false;
                        if( vo.ATWK.OriginalRect.Width != vo.ControlCanvasWidth() )
                        {
                            szX = ( int )LorlaRel.RTL.__Global.RoundS( vo.ATWK.OriginalRect.Width ) ;
                            changedSize = true ;
                        }
                        if( vo.ATWK.OriginalRect.Height != vo.ControlCanvasHeight() )
                        {
                            szY = ( int )LorlaRel.RTL.__Global.RoundS( vo.ATWK.OriginalRect.Height ) ;
                            changedSize = true ;
                        }

                        // Old tiles are located with QTE5 against the actual extent at the
                        // possibly replaced size. _scale and _rot are the width and height ratios
                        // of QTE5 to ActualExtent.
                        var scope = vo.FTEb.GetScope(
                                                    vo.QTE5,
                                                    vo.ATWK.ActualExtent(),
                                                    szX,
                                                    szY
                                                );
                        var _scale = (vo.QTE5.XMax - vo.QTE5.XMin) /
                                     (vo.ATWK.ActualExtent().XMax - vo.ATWK.ActualExtent().XMin);

                        var _rot = (vo.QTE5.YMax - vo.QTE5.YMin) /
                                     (vo.ATWK.ActualExtent().YMax - vo.ATWK.ActualExtent().YMin);

                        #region Draw tiles scaled
                        // The old tiles are drawn stretched when the size changed or when the
                        // width ratio is off by more than 0.001. With an unchanged size and ratio
                        // 1, only the current-extent pass below fills the visual.
                        if( changedSize ||
                             ( LorlaRel.RTL.__Global.Abs( _scale - 1 ) > 0.001 &&
                               LorlaRel.RTL.__Global.Abs( _scale - 1 ) > 0.001 ) )
                            for( long l = scope.Left; l <= scope.Right; l++ )
                                for( long t = scope.Top; t <= scope.Bottom; t++ )
                                {
                                    // The locking pattern matches the exact path: a null tile is
                                    // skipped, and each subtile and tile is unlocked in its own
                                    // finally.
                                    var tile = vo.FTEb.LockTile(
                                                        scope.Scale,
                                                        l,
                                                        t,
                                                        false
                                                    );

                                    if ( tile == null)
                                        continue;
                                    try
                                    {
                                    for ( var n=0; n < tile.Count; n++)
                                    {
                                        tile.Subtiles[n].Lock();
                                        try
                                        {
                                        if (tile.Subtiles[n].Bitmap == null)
                                           continue;

                                    // Here ScaledRect also takes ATWK.ActualExtent as its first
                                    // argument, so tile extents are mapped relative to the actual
                                    // view rather than the original rectangle.
                                    vo.YTWQ.ViewerStretchBitmapFast(
                                        tile.Subtiles[n].Bitmap,
                                        a.dc,
                                        YTWj( ref a,
                                            vo.ATWK.ScaledRect(
                                                vo.ATWK.ActualExtent(),
                                                tile.Extent,
                                                vo.FTEb.TileSize,
                                                vo.FTEb.TileSize,
                                                               1
                                            )
                                        )
                                    ) ;
                                        }
                                        finally
                                        {
                                        tile.Subtiles[n].Unlock();
                                        }
                                    }
                                    }
                                    finally
                                    {
                                    tile.Unlock();
                                    }
                                }
                        #endregion

                        // On a size change no tiles are requested in this paint. Only a pending
                        // ATWK update is released through UpdateDelayed.
                        if( changedSize )
                        {
                            // when size changes, we need time to recalculate content
                            // so let's wait with new contents only after some time
                            if( vo.ATWK.PendingUpdate )
                                vo.ATWK.UpdateDelayed() ;
                        }
                        else
                        {
                            #region actual count shifted
                            // find what should be needed
                            if (vo.ATWK.DesiredExtent.XMin != 0)
                                vo.FTEb.Request( vo.ATWK.DesiredExtent,
                                                  vo.ControlCanvasWidth(),
                                                  vo.ControlCanvasHeight()
                                              );

                            // After DesiredExtent is requested (skipped whenever its XMin is
                            // exactly 0), the scope is taken from ActualExtent measured against
                            // itself at canvas size.
                            scope = vo.FTEb.GetScope(
                                                        vo.ATWK.ActualExtent(),
                                                        vo.ATWK.ActualExtent(),
                                                        vo.ControlCanvasWidth(),
                                                        vo.ControlCanvasHeight()
                                                    );

                            // As on the exact path, full_cache falls to false for any missing
                            // tile, missing bitmap or obsolete subtile in this scope.
                            var full_cache = true ;

                            for( long l = scope.Left ; l <= scope.Right ; l++ )
                                for( long t = scope.Top ; t <= scope.Bottom ; t++ )
                                {
                                    var tile = vo.FTEb.LockTile(
                                                        scope.Scale,
                                                        l,
                                                        t,
                                                        false
                                                    );
                                    if ( tile == null)
                                    {
                                        full_cache = false ;
                                        continue;
                                    }

                                    try
                                    {
                                    for ( var n = 0; n<tile.Count; n++)
                                    {
                                        tile.Subtiles[n].Lock();
                                        try
                                        {
                                        if (tile.Subtiles[n].Bitmap == null)
                                        {
                                            full_cache = false ;
                                            continue;
                                        }
                                        if ( tile.Subtiles[n].Obsolate )
                                            full_cache = false ;

                                        // Current tiles are drawn after the stretched old ones, so
                                        // they cover them wherever both exist.
                                        vo.YTWQ.ViewerStretchBitmapFast(
                                            tile.Subtiles[n].Bitmap,
                                            a.dc,
                                            YTWj( ref a,
                                                vo.ATWK.ScaledRect(
                                                    vo.ATWK.ActualExtent(),
                                                    tile.Extent,
                                                    vo.FTEb.TileSize,
                                                    vo.FTEb.TileSize,
                                                                   1
                                                )
                                            )
                                        ) ;
                                        }
                                        finally
                                        {
                                            tile.Subtiles[n].Unlock();
                                        }
                                    }
                                    }
                                    finally
                                    {
                                        tile.Unlock();
                                    }
                            }

                            // A complete cache moves QTE5 to ActualExtent, so the next paint
                            // treats that extent as already cached. Otherwise a pending ATWK
                            // update is released.
                            if( full_cache )
                                vo.QTE5 = vo.ATWK.ActualExtent() ;
                            else
                                if( vo.ATWK.PendingUpdate )
                                    vo.ATWK.UpdateDelayed() ;

                                // This check runs after the if/else above, not inside it. When
                                // tiles are missing and both ratios are within 0.001 of 1, the
                                // scope's extent is requested as well.
                                if( !full_cache &&
                                    LorlaRel.RTL.__Global.Abs( _scale - 1 ) < 0.001 &&
                                    LorlaRel.RTL.__Global.Abs( _rot - 1 ) < 0.001
                                    )
                            {
                                vo.FTEb.Request( scope.Extent,
                                                  vo.ControlCanvasWidth(),
                                                  vo.ControlCanvasHeight()
                                              );
                            }
                            #endregion
                        }

                        // The flush here uses YTWj of ScaledRect(1.0f) as the destination rather
                        // than the full canvas. This path does not recreate BTEc, so the cache is
                        // built from whatever temporary paint BTEc currently holds.
                        vo.YTWQ.ViewerFlushTemporaryPaint(
                                    a.dc,
                                    vo.ControlCanvasWidth(),
                                    vo.ControlCanvasHeight(),
                                    null,
                                    vo.xTWe.ViewerCreateFullCache(
                                                                   vo.ControlCanvasWidth()
                                                                 , vo.ControlCanvasHeight()
                                                                 , vo.BTEc
                                                                 , null
                                                             ),
                                    YTWj( ref a, vo.ATWK.ScaledRect( 1.0f ) )
                                ) ;
                    }
                    finally
                    {
                        // Pop undoes the ActualWidth/ActualHeight clip and has to come before
                        // Close. Drawing is then added without the null check used on the exact
                        // path.
                        a.dc.Pop();
                        a.dc.Close() ;
                        a.dg.Children.Add( a.dv.Drawing ) ;
                    }

                    // dTW2 receives the state after the group has been filled, the same as on the
                    // exact path.
                    dTW2( ref a ) ;

                    vo.NotifySubscribers( 6, a._dc ) ;
                }
                #endregion
            }
            finally
            {
                // pTER is cleared on every exit, including the early returns for an empty viewer
                // or a missing visual host.
                vo.pTER = false ;
                // The collected group goes onto the outer context first. The DTYD overlay call,
                // the after-paint renderer and the custom-layer draw then add their output on top,
                // in that order.
                a._dc.DrawDrawing( a.dg ) ;

                // overlay draw
                qTWv(
                    ref a                ,
                    a._dc                ,
                    DTYD
                ) ;

                // Mirrors the before-paint call. The flag passed here is whether kTYQ is set, and
                // the event wraps doAfterPaintRenderer.
                GTWF(
                    ref a                           ,
                    a._dc                           ,
                    vo.kTYQ != null                 ,
                    new DRAROVEL_RendererEvent( vo.doAfterPaintRenderer )
                ) ;

                // The custom-layer draw is tied to vo.Graticule.Enabled as its flag and runs last,
                // so its output is the topmost content on a._dc.
                GTWF( ref a                          ,
                      a._dc                          ,
                      vo.Graticule.Enabled           ,
                      new DRAROVEL_RendererEvent( vo.DisplayCustomLayers_Draw )
                    ) ;
            }
        }

        /// <summary>
        /// A linear search by exact, case-sensitive name returns the first match. It returns null
        /// when events is null or nothing matches, so an events array containing "Click" and a
        /// lookup of "click" gives null.
        /// </summary>
        internal static RoutedEvent FindEvent(
                                          ref ViewerInitContext _this,
                                          string _name
                                      )
        {
            var result = default( RoutedEvent ) ;

            if( _this.events != null )
                for( var i = 0; i < _this.events.Length; i++ )
                    if( _this.events[ i ].Name == _name )
                    {
                        result = _this.events[ i ] ;
                        break ;
                    }

            return result ;
        }
        /// <summary>
        /// _this is not read. Each call returns a new SkiaSharp renderer instance, so callers own
        /// what they get.
        /// </summary>
        internal static DRAROVEL_RendererAbstract    CreateRendererSkiaSharp(
                                                  ref ViewerInitContext _this
                                              )
        {
            DRAROVEL_RendererAbstract result = new LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp();

            return result;
        }

        /// <summary>
        /// As with the SkiaSharp factory, _this is ignored and a new SharpDX renderer is built on
        /// every call.
        /// </summary>
        internal static DRAROVEL_RendererAbstract CreateRendererSharpDX(
                                                  ref ViewerInitContext _this
                                              )
        {
            DRAROVEL_RendererAbstract result = new LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX();

            return result;
        }


        #endregion

        #region Dispatcher helpers

        /// <summary>
        /// InvalidateVisual is wrapped in Internal.DQX and invoked through it, rather than being
        /// called directly.
        /// </summary>
        internal void RefreshBuffer()
        {
            new Internal.DQX ( InvalidateVisual ).Invoke();
        }

        #endregion

        #endregion

        internal struct HQT
        {
            public DRAROVEL_ViewerWnd vk;
            public System.Windows.Point pt;
        }

        /// <summary>
        /// Bundles the viewer, event args, pointer position and pointer mode so that a mouse-down
        /// handler can pass them as one value.
        /// </summary>
        internal struct MouseDownContext
        {
            public DRAROVEL_ViewerWnd vi;
            public System.Windows.Input.MouseButtonEventArgs _e;
            public System.Windows.Point pt;
            public DRAROVEL_PointerMode pointer;
        }

        internal struct UQW
        {
            public System.Boolean[] basemap_store;
        }

        /// <summary>
        /// Carries the viewer and pointer for mouse-move handling, along with integer x, y, w, h
        /// and a rectangle.
        /// </summary>
        internal struct MouseMoveContext
        {
            public DRAROVEL_ViewerWnd vj;
            public System.Windows.Point pt;
            public int y;
            public int x;
            public int w;
            public int h;
            public System.Windows.Rect rct;
        }

        /// <summary>
        /// Holds the routed events that FindEvent searches. A null array makes every lookup return
        /// null.
        /// </summary>
        internal struct ViewerInitContext
        {
            public System.Windows.RoutedEvent[] events;
        }

        /// <summary>
        /// Carries the viewer, point, pointer mode and manipulation delta args for touch
        /// manipulation handling.
        /// </summary>
        internal struct ManipulationDeltaContext
        {
            public DRAROVEL_ViewerWnd vm;
            public System.Windows.Point pt;
            public DRAROVEL_PointerMode pointer;
            public System.Windows.Input.ManipulationDeltaEventArgs _e;
        }

        internal struct pQC
        {
            public System.Windows.Media.Imaging.WriteableBitmap drawBitmap;
        }

        internal struct sQI
        {
            public DRAROVEL_ViewerWnd vh;
            public System.Drawing.Bitmap bmp;
            public System.Drawing.Graphics grph;
            public DRAROVEL_Extent _extent;
            public double _scale;
        }

        /// <summary>
        /// Per-call state for QtPaint, passed by ref to every helper.
        /// </summary>
        internal struct WpfPaintState
        {
            /// <summary>
            /// The viewer being painted. Every field and method QtPaint uses is reached through it.
            /// </summary>
            public DRAROVEL_ViewerWnd vo;
            public object wndCanvas;
            /// <summary>
            /// Handed to ViewerCreateTemporaryPaint when BTEc is rebuilt on the exact path.
            /// </summary>
            public object paintCanvas;
            /// <summary>
            /// Rebuilt on every non-empty paint. Its Drawing becomes the only child of dg.
            /// </summary>
            public System.Windows.Media.DrawingVisual dv;
            /// <summary>
            /// The inner context opened from dv. It must be closed before dv.Drawing is read.
            /// </summary>
            public System.Windows.Media.DrawingContext dc;
            /// <summary>
            /// Collects the finished visual content. It is drawn onto _dc in QtPaint's finally.
            /// </summary>
            public System.Windows.Media.DrawingGroup dg;
            /// <summary>
            /// The full-canvas rectangle used for the clip and for the frame drawn by the early
            /// returns.
            /// </summary>
            public System.Windows.Rect rct;
            /// <summary>
            /// The caller's outer context. The background, the group and the after-paint hooks all
            /// draw here.
            /// </summary>
            public System.Windows.Media.DrawingContext _dc;
            /// <summary>
            /// Only the empty and no-host branches assign the brush and pen.
            /// </summary>
            public System.Windows.Media.Brush bh;
            public System.Windows.Media.Pen pn;
            public System.Drawing.RectangleF rct_dst;
        }

        internal struct wQ3
        {
            public DRAROVEL_ViewerWnd vn;
            public System.Windows.Point pt;
            public DRAROVEL_PointerMode pointer;
        }
            #region IGIS_Viewer properties

        /// <summary>
        ///   Automatic style.
        /// </summary>
        public bool AutoStyle {
            // The getter and setter forward unchanged; any checks or side effects live in
            // fget_AutoStyle and fset_AutoStyle.
            get { return fget_AutoStyle() ; }
            set { fset_AutoStyle( value ) ; }
        }

        /// <summary>
        ///   Big extent.
        /// </summary>
        public DRAROVEL_Extent BigExtent {
            // Only a getter is forwarded, so BigExtent cannot be set through this property.
            get { return fget_BigExtent() ; }
        }

        /// <summary>
        ///   Big extent margin.
        /// </summary>
        public int BigExtentMargin {
            get { return fget_BigExtentMargin() ; }
            set { fset_BigExtentMargin( value ) ; }
        }

        /// <summary>
        ///   Busy level.
        /// </summary>
        public int BusyLevel {
            // Read-only here; the value comes entirely from fget_BusyLevel.
            get { return fget_BusyLevel() ; }
        }

        /// <summary>
        ///   Busy text.
        /// </summary>
        public String BusyText {
            get { return fget_BusyText() ; }
        }

        /// <summary>
        ///   Coordinate system.
        /// </summary>
        public DRAROVEL_CSCoordinateSystem CS {
            get { return fget_CS() ; }
            set { fset_CS( value ) ; }
        }

        /// <summary>
        ///   Center of the view.
        /// </summary>
        public DRAROVEL_Point Center {
            get { return fget_Center() ; }
            set { fset_Center( value ) ; }
        }

        /// <summary>
        ///   Center of the view.
        /// </summary>
        public DRAROVEL_Point CenterPtg {
            get { return fget_CenterPtg() ; }
            set { fset_CenterPtg( value ) ; }
        }

        /// <summary>
        ///   Copyright.
        /// </summary>
        public String Copyright {
            get { return fget_Copyright() ; }
        }

        /// <summary>
        ///   Custom data.
        /// </summary>
        public TStringList CustomData {
            get { return fget_CustomData() ; }
        }

        /// <summary>
        ///   Custom PPI.
        /// </summary>
        public int CustomPPI {
            get { return fget_CustomPPI() ; }
            set { fset_CustomPPI( value ) ; }
        }

        /// <summary>
        ///   Editor.
        /// </summary>
        public IGIS_Editor Editor {
            get { return fget_Editor() ; }
            set { fset_Editor( value ) ; }
        }

        /// <summary>
        ///   Extent.
        /// </summary>
        public DRAROVEL_Extent Extent {
            // Read-only through this wrapper; it is separate from VisibleExtent, which has a
            // setter.
            get { return fget_Extent() ; }
        }

        /// <summary>
        ///   File copyrights.
        /// </summary>
        public String FileCopyrights {
            get { return fget_FileCopyrights() ; }
        }

        /// <summary>
        ///   Font scale.
        /// </summary>
        public int FontScale {
            // QtPaint reads vo.FontScale through this getter and hands it to xTWe.Setup on every
            // paint.
            get { return fget_FontScale() ; }
            set { fset_FontScale( value ) ; }
        }

        /// <summary>
        ///   Full draw extent.
        /// </summary>
        public DRAROVEL_Extent FullDrawExtent {
            get { return fget_FullDrawExtent() ; }
        }

        /// <summary>
        ///   Hierarchy manager.
        /// </summary>
        public IGIS_HierarchyManager Hierarchy {
            get { return fget_Hierarchy() ; }
        }

        /// <summary>
        ///   True if painting is in progress.
        /// </summary>
        public bool InPaint {
            // Read-only; its value comes from fget_InPaint.
            get { return fget_InPaint() ; }
        }

        /// <summary>
        ///   Incremental paint.
        /// </summary>
        public bool IncrementalPaint {
            get { return fget_IncrementalPaint() ; }
            set { fset_IncrementalPaint( value ) ; }
        }

        /// <summary>
        ///   True if viewer is busy.
        /// </summary>
        public bool IsBusy {
            get { return fget_IsBusy() ; }
        }

        /// <summary>
        ///   True if viewer is empty.
        /// </summary>
        public bool IsEmpty {
            // QtPaint reads vo.IsEmpty through this getter to choose the empty-frame branch.
            get { return fget_IsEmpty() ; }
        }

        /// <summary>
        ///   True if viewer is locked.
        /// </summary>
        public bool IsLocked {
            get { return fget_IsLocked() ; }
        }

        /// <summary>
        ///   True if topmost.
        /// </summary>
        public bool IsTopmost {
            get { return fget_IsTopmost() ; }
        }

        /// <summary>
        ///   Layers list.
        /// </summary>
        public TObjectList<DRAROVEL_LayerAbstract> Items {
            get { return fget_Items() ; }
        }

        /// <summary>
        ///   Labels region.
        /// </summary>
        public DRAROVEL_LabelsAreaAbstract LabelsReg {
            get { return fget_LabelsReg() ; }
        }

        /// <summary>
        ///   Level.
        /// </summary>
        public double Level {
            get { return fget_Level() ; }
            set { fset_Level( value ) ; }
        }

        /// <summary>
        ///   Master viewer.
        /// </summary>
        public IGIS_Viewer MasterViewer {
            get { return fget_MasterViewer() ; }
            set { fset_MasterViewer( value ) ; }
        }

        /// <summary>
        ///   Multi user mode.
        /// </summary>
        public DRAROVEL_MultiUser MultiUserMode {
            get { return fget_MultiUserMode() ; }
            set { fset_MultiUserMode( value ) ; }
        }

        /// <summary>
        ///   Overlapped extent margin.
        /// </summary>
        public int OverlappedExtentMargin {
            get { return fget_OverlappedExtentMargin() ; }
            set { fset_OverlappedExtentMargin( value ) ; }
        }

        /// <summary>
        ///   PPI.
        /// </summary>
        public int PPI {
            // Read-only; QtPaint passes vo.PPI to xTWe.Setup, so its value sets the paint setup's
            // PPI.
            get { return fget_PPI() ; }
        }

        /// <summary>
        ///   Project file.
        /// </summary>
        public DRAROVEL_ConfigAbstract ProjectFile {
            get { return fget_ProjectFile() ; }
            set { fset_ProjectFile( value ) ; }
        }

        /// <summary>
        ///   Project name.
        /// </summary>
        public String ProjectName {
            get { return fget_ProjectName() ; }
        }

        /// <summary>
        ///   Restricted drag.
        /// </summary>
        public bool RestrictedDrag {
            get { return fget_RestrictedDrag() ; }
            set { fset_RestrictedDrag( value ) ; }
        }

        /// <summary>
        ///   Restricted extent.
        /// </summary>
        public DRAROVEL_Extent RestrictedExtent {
            get { return fget_RestrictedExtent() ; }
            set { fset_RestrictedExtent( value ) ; }
        }

        /// <summary>
        ///   Rotation angle.
        /// </summary>
        public double RotationAngle {
            get { return fget_RotationAngle() ; }
            set { fset_RotationAngle( value ) ; }
        }

        /// <summary>
        ///   Rotation point.
        /// </summary>
        public DRAROVEL_Point RotationPoint {
            get { return fget_RotationPoint() ; }
            set { fset_RotationPoint( value ) ; }
        }

        /// <summary>
        ///   Scale as a number.
        /// </summary>
        public double ScaleAsFloat {
            get { return fget_ScaleAsFloat() ; }
            set { fset_ScaleAsFloat( value ) ; }
        }

        /// <summary>
        ///   Scale as a text.
        /// </summary>
        public String ScaleAsText {
            get { return fget_ScaleAsText() ; }
            set { fset_ScaleAsText( value ) ; }
        }

        /// <summary>
        ///   Selection color.
        /// </summary>
        public DRAROVEL_Color SelectionGisColor {
            get { return fget_SelectionGisColor() ; }
            set { fset_SelectionGisColor( value ) ; }
        }

        /// <summary>
        ///   Selection outline only.
        /// </summary>
        public bool SelectionOutlineOnly {
            get { return fget_SelectionOutlineOnly() ; }
            set { fset_SelectionOutlineOnly( value ) ; }
        }

        /// <summary>
        ///   Selection transparency.
        /// </summary>
        public int SelectionTransparency {
            get { return fget_SelectionTransparency() ; }
            set { fset_SelectionTransparency( value ) ; }
        }

        /// <summary>
        ///   Selection width.
        /// </summary>
        public int SelectionWidth {
            get { return fget_SelectionWidth() ; }
            set { fset_SelectionWidth( value ) ; }
        }

        /// <summary>
        ///   System PPI.
        /// </summary>
        public int SystemPPI {
            get { return fget_SystemPPI() ; }
        }

        /// <summary>
        ///   Temporary scale.
        /// </summary>
        public double TemporaryScaleInternal {
            // Both accessors forward directly to the internal temporary-scale accessors.
            get { return fget_TemporaryScaleInternal() ; }
            set { fset_TemporaryScaleInternal( value ) ; }
        }

        /// <summary>
        ///   Temporary visible extent.
        /// </summary>
        public DRAROVEL_Extent TemporaryVisibleExtent {
            // The getter and setter forward to fget_ and fset_TemporaryVisibleExtent without
            // change.
            get { return fget_TemporaryVisibleExtent() ; }
            set { fset_TemporaryVisibleExtent( value ) ; }
        }

        /// <summary>
        ///   Tiled paint.
        /// </summary>
        public bool TiledPaint {
            get { return fget_TiledPaint() ; }
            set { fset_TiledPaint( value ) ; }
        }

        /// <summary>
        ///   True if viewer is being destroyed.
        /// </summary>
        public bool UponDestroy {
            // Read-only; the value comes from fget_UponDestroy.
            get { return fget_UponDestroy() ; }
        }

        /// <summary>
        ///   Use RTree.
        /// </summary>
        public bool UseRTree {
            get { return fget_UseRTree() ; }
            set { fset_UseRTree( value ) ; }
        }

        /// <summary>
        ///   Viewer parent.
        /// </summary>
        public IGIS_ViewerParent ViewerParent {
            get { return fget_ViewerParent() ; }
        }

        /// <summary>
        ///   Root viewer parent.
        /// </summary>
        public IGIS_ViewerParent ViewerParentRoot {
            get { return fget_ViewerParentRoot() ; }
        }

        /// <summary>
        ///   Viewport.
        /// </summary>
        public DRAROVEL_Point Viewport {
            get { return fget_Viewport() ; }
            set { fset_Viewport( value ) ; }
        }

        /// <summary>
        ///   Visible extent.
        /// </summary>
        public DRAROVEL_Extent VisibleExtent {
            // QtPaint reads vo.VisibleExtent many times in one paint, and each read calls
            // fget_VisibleExtent again.
            get { return fget_VisibleExtent() ; }
            set { fset_VisibleExtent( value ) ; }
        }

        /// <summary>
        ///   Zoom.
        /// </summary>
        public double Zoom {
            get { return fget_Zoom() ; }
            set { fset_Zoom( value ) ; }
        }

        /// <summary>
        ///   Zoom.
        /// </summary>
        public double ZoomEx {
            get { return fget_ZoomEx() ; }
            set { fset_ZoomEx( value ) ; }
        }

        /// <summary>
        ///   3D viewer; may be null.
        /// </summary>
        public IGIS_Viewer3D Viewer3D {
            // Per its summary the value may be null, so callers should check it before use.
            get { return fget_Viewer3D() ; }
            set { fset_Viewer3D( value ) ; }
        }

        /// <summary>
        ///   True if the viewer shows the 3D view.
        /// </summary>
        public bool View3D {
            // Both accessors forward to fget_View3D and fset_View3D.
            get { return fget_View3D() ; }
            set { fset_View3D( value ) ; }
        }

        #endregion IGIS_Viewer properties
    }
}
