using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Members of the window based map control that its other parts call and none declares,
    /// written from those calls: the reset of paint buffers and renderer state on a renderer
    /// change, the mode-state reset, the 3D mode hand-over, the resize, surface and cursor
    /// rebuilds, the zoom gesture step, the WIC shut-down and the native-canvas flags.
    /// </summary>
    public partial class DRAROVEL_ViewerWnd
    {
        /// <summary>
        /// Id of the thread that initialized the control; 0 until known.
        /// </summary>
        internal int InitializationThreadID;

        /// <summary>
        /// True when the Direct2D window target is the renderer's own canvas, so the SharpDX
        /// renderer draws straight onto it.
        /// </summary>
        internal bool wTXD
        {
            get { return fRenderer is LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX; }
        }

        /// <summary>
        /// True when the SkiaSharp surface is the renderer's own canvas, so the SkiaSharp
        /// renderer draws straight onto it.
        /// </summary>
        internal bool zTXF
        {
            get { return fRenderer is LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp; }
        }

        /// <summary>
        /// Ends any drag, window zoom or edit drag begun in the previous mode.
        /// </summary>
        internal void ClearModeState()
        {
            zoomDragging = false;
            zoomWindowDragging = false;
            FEditingDragging = false;
            FFirstZoomPoint.X = int.MinValue;
            FFirstZoomPoint.Y = int.MinValue;
        }

        /// <summary>
        /// Frees the paint buffers so that the next paint builds them again.
        /// </summary>
        /// <param name="_full">
        /// if True, the full-scale bitmap is freed as well
        /// </param>
        internal void ResetPaintBuffers( bool _full )
        {
            LorlaRel.RTL.__Global.FreeObjectNotNil( paintBuffer );
            paintBuffer = null;
            LorlaRel.RTL.__Global.FreeObjectNotNil( paintBufferCached );
            paintBufferCached = null;
            LorlaRel.RTL.__Global.FreeObjectNotNil( paintBufferTemp );
            paintBufferTemp = null;
            LorlaRel.RTL.__Global.FreeObjectNotNil( dx_bmpCached );
            dx_bmpCached = null;
            if ( _full )
            {
                LorlaRel.RTL.__Global.FreeObjectNotNil( FFullScale );
                FFullScale = null;
            }
            paintBufferRebuilded = false;
            bufferInvalid = true;
            fullRepaintNeeded = true;
        }

        /// <summary>
        /// Sets the paint path flags for the renderer now in use and creates its render context,
        /// as the constructor does for the renderer it chooses.
        /// </summary>
        internal void PrepareRenderer()
        {
            isSrendering = fRenderer is LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp;
            isDXrendering = !isSrendering &&
                            ( fRenderer is LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX ) &&
                            useSharpDXBitmapCache;
            if ( FRenderContext == null )
                FRenderContext = new DRAROVEL_RendererContext();
        }

        /// <summary>
        /// Passes the 3D mode to the 3D viewer, if one is open.
        /// </summary>
        internal void Apply3DMode()
        {
            if ( FViewer3D != null )
                FViewer3D.Mode = FViewer3DMode;
        }

        /// <summary>
        /// Shows the cursor of the 3D mode and repaints, if the 3D view is open.
        /// </summary>
        internal void Update3DView()
        {
            if ( FViewer3D == null )
                return;

            SetCurrent3DCursor();
            Invalidate();
        }

        /// <summary>
        /// Keeps the cursor of the current mode during a drag.
        /// </summary>
        internal void ChangeCursor3Helper( int _x, int _y )
        {
            CheckCursor();
        }

        /// <summary>
        /// Notes the time of the current pointer event.
        /// </summary>
        internal void PreparePointerTime()
        {
            FMouseMoveLastTick = System.Environment.TickCount;
        }

        /// <summary>
        /// Fits the Direct2D window target to the new size and marks the paint buffers stale.
        /// </summary>
        internal void PrepareResize()
        {
            OnResizeDX2D();
            bufferInvalid = true;
            fullRepaintNeeded = true;
            if ( forcedGestureDrag )
                forcedGestureDragResizePending = true;
        }

        /// <summary>
        /// Connects the SkiaSharp OpenGL surface to the current window handle again.
        /// </summary>
        internal void RecreateSurface()
        {
            if ( !FOpenGL )
                return;

            SkiaGlContext ctx = new SkiaGlContext();
            ctx.w = ControlCanvasWidth();
            ctx.h = ControlCanvasHeight();
            ctx.uo = this;
            initSkiaOpenGL( ref ctx );
        }

        /// <summary>
        /// Loads the mode cursors again in the size of the current system cursor.
        /// </summary>
        internal void RecreateCursors()
        {
            QYB ctx = new QYB();
            ctx.uj = this;
            loadCursors( ref ctx );
        }

        /// <summary>
        /// Zoom step of a two-finger gesture: the pan step applies the change of the finger
        /// distance as the zoom factor.
        /// </summary>
        internal void GestureZoom( ref LorlaRel.RTL.GESTUREINFO _gi )
        {
            GestureContext g = new GestureContext();
            g.ul = this;
            g.gi = _gi;
            GesturesPan( ref g );
        }

        /// <summary>
        /// Frees the WIC objects used with the Direct2D bitmap cache.
        /// </summary>
        /// <param name="_full">
        /// if True, the WIC factory and its lock are freed as well
        /// </param>
        internal void dx_WicShutDown( bool _full )
        {
            LorlaRel.RTL.__Global.FreeObjectNotNil( dx_converterWic );
            dx_converterWic = null;
            LorlaRel.RTL.__Global.FreeObjectNotNil( dx_frameWic );
            dx_frameWic = null;
            LorlaRel.RTL.__Global.FreeObjectNotNil( dx_decoderWic );
            dx_decoderWic = null;
            if ( _full )
            {
                LorlaRel.RTL.__Global.FreeObjectNotNil( dx_factoryWic );
                dx_factoryWic = null;
                dx_WicLock = null;
            }
        }

        /// <summary>
        /// State of the selection flash (pTPR): the viewer it flashes, the number of flashes and
        /// the pause between them in milliseconds.
        /// </summary>
        internal sealed partial class SelectionFlash
        {
            internal DRAROVEL_ViewerWnd ur;
            internal int _times;
            internal int _delay;
        }
    }
}
