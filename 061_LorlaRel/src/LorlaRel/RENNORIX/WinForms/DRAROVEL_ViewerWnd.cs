/*
 * Hosts a map viewer inside a WinForms panel. Map properties are forwarded to an inner viewer, and
 * the panel picks cursors, touch-gesture settings and a drawing surface from the current 2D or 3D
 * mode. A background update renders the map into a thread render context with the window helper's
 * run object. SynchronizeHandler then passes the result back to the UI thread through Invoke,
 * where DoSynchronizeHandler repaints either progressively or fully. When double buffering is on,
 * a Direct2D window target is created with the window handle and freed when the handle is
 * destroyed. SkiaSharp drawing goes to an OpenGL canvas or to a locked GDI+ bitmap between
 * SkBeforeDrawing and SkAfterDrawing, and DefWndProc routes gesture messages to the gesture steps.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using SharpDX.Direct2D1;

#pragma warning disable 1591
#pragma warning disable 1573

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword

namespace LorlaRel.RENNORIX.WinForms
{
    #region Part I : DRAROVEL_ViewerWnd

    /// <summary>
    /// Window based map control.
    /// </summary>
    [Description("Window based map control.")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(DRAROVEL_ViewerWnd))]
    public partial class DRAROVEL_ViewerWnd :
      System.Windows.Forms.Panel,
      IGIS_Viewer,
      IGIS_ViewerParent,
      IGIS_ViewerWnd
    {

        #region SDKUnmerged

        internal int FGestureState_Min_X;
        internal int FGestureState_Min_Y;
        internal int FSaveDefaultDblclkInterval;
        /// <summary>
        /// Inner viewer behind every fget_/fset_ accessor shown. UpdateHandler also stops early
        /// unless this viewer's Parent is this control.
        /// </summary>
        internal DRAROVEL_Viewer fGIS_IView;
        /// <summary>
        /// Renderer whose context UpdateHandler releases and rebuilds for each background update.
        /// DoSynchronizeHandler flushes it on progressive steps.
        /// </summary>
        internal DRAROVEL_RendererAbstract fRenderer;
        /// <summary>
        /// Holds the visible-extent bookkeeping, the gesture state and the update run.
        /// UpdateHandler, DoSynchronizeHandler, DoTap, GraticuleDraw and fset_Center all work
        /// through it.
        /// </summary>
        internal DRAROVEL_ViewerWndHelper fWndHelper;
        internal DRAROVEL_BasemapHelper FBasemaphelper;
        internal DRAROVEL_TilerHelper fTilerHelper;
        internal DRAROVEL_Extent FCached_Visible_Extent;
        internal DRAROVEL_TilerState fCached_Tiler_State;
        internal bool FCached_Hillshading_State;
        /// <summary>
        /// Draws the grid when GraticuleDraw is called as a renderer event handler.
        /// </summary>
        internal DRAROVEL_GraticuleHelper fGraticuleHelper;
        internal DRAROVEL_Graticule fGraticule;
        internal bool FHandleNeeded;
        /// <summary>
        /// Picks the Direct2D path. When true, HandleCreatedEvent and RebuildEvent build
        /// windowRenderTarget, OnResizeDX2D resizes it and UpdateHandler draws into it. When false,
        /// the thread render context gets no draw targets.
        /// </summary>
        internal bool FDoubleBuffered;
        internal bool FForceDoubleBuffered;
        internal bool FIsBuilding;
        internal bool FIsRestored;
        /// <summary>
        /// Direct2D factory handed to CreateDX2DControl and to the thread render context. It must
        /// exist before CreateDX2DControl runs.
        /// </summary>
        internal Factory factoryWindows;
        internal HwndRenderTargetProperties hwndRenderTargetProperties;
        internal RenderTargetProperties renderTargetProperties;
        /// <summary>
        /// Stays null until CreateDX2DControl runs. A double-buffered UpdateHandler gives up while
        /// it is null.
        /// </summary>
        internal WindowRenderTarget windowRenderTarget;
        /// <summary>
        /// GDI+ canvas used when there is no OpenGL connection. It is 32bpp premultiplied ARGB,
        /// which matches the Bgra8888 premultiplied layout SkBeforeDrawing declares, so Skia writes
        /// its pixels directly.
        /// </summary>
        internal System.Drawing.Bitmap bmp;
        /// <summary>
        /// Lock on bmp that is held from SkBeforeDrawing until SkAfterDrawing.
        /// </summary>
        internal System.Drawing.Imaging.BitmapData bitmapData;
        /// <summary>
        /// SkiaSharp surface over the locked bitmap memory; SkAfterDrawing frees it.
        /// </summary>
        internal object surface;
        /// <summary>
        /// Canvas that drawing goes to, taken from the OpenGL connection or from surface. On the
        /// bitmap path, a non-null value tells SkAfterDrawing that a lock is open.
        /// </summary>
        internal object cnvsSurface;
        /// <summary>
        /// OpenGL connection. While it is null, SkPrepareCanvas, SkBeforeDrawing and SkAfterDrawing
        /// use bmp instead.
        /// </summary>
        internal object glControl;
        internal object ibmp;
        internal DRAROVEL_Bitmap iptrBitmap;
        internal DRAROVEL_Bitmap optrScaledToolbar;
        /// <summary>
        /// UpdateHandler clears this at the start and end of each update. During progressive steps,
        /// DoSynchronizeHandler points it at the thread context's base map.
        /// </summary>
        internal DRAROVEL_Bitmap iptrTilerBitmap;
        /// <summary>
        /// Bitmap built by DoSynchronizeHandler from the finished run's bitmap. The previous one is
        /// freed before each new one is made.
        /// </summary>
        internal DRAROVEL_Bitmap iptrTmpBitmap;
        /// <summary>
        /// DoSynchronizeHandler sets this before a full repaint.
        /// </summary>
        internal bool FForceFullRepaint;
        internal DRAROVEL_RendererContext FRenderContext;
        /// <summary>
        /// Render context filled on the update thread. It is cleared at the start of each update,
        /// its draw context is released at the end, and DoSynchronizeHandler reads its base map.
        /// </summary>
        internal DRAROVEL_RendererContext FRenderContextThread;
        internal DRAROVEL_RendererContext FFullRepaintRenderContext;
        internal DRAROVEL_RendererContext fFullRepaintRenderContextThread;
        internal int FPaintCounter;
        internal DRAROVEL_Bitmap FFullScale;
        internal Guid FOle2Clipboard;
        /// <summary>
        /// Cursor size class, 32 or 64, that the cursors were last built for. CheckCursor rebuilds
        /// them when the class changes.
        /// </summary>
        internal int FCursorSize;
        /// <summary>
        /// Reentry guard for UpdateHandler. It is set for the length of one render, so a nested
        /// call returns at once.
        /// </summary>
        internal bool doMoveVSN;
        internal bool FMouseCheck;
        internal int FMouseDm;
        /// <summary>
        /// Current 2D mode. CheckCursor uses it to pick the cursor, and together with the
        /// fAllGestures* switches it decides which touch gestures are enabled.
        /// </summary>
        internal DRAROVEL_ViewerMode fMode;
        /// <summary>
        /// Current 3D mode. SetCurrent3DCursor uses it for the cursor, and with the bgAllGestures*
        /// switches it gates 3D gestures.
        /// </summary>
        internal DRAROVEL_Viewer3DMode FViewer3DMode;
        internal IGIS_Viewer3D FViewer3D;
        internal System.Windows.Forms.Cursor FWaitCursor;
        internal System.Windows.Forms.Cursor UTP1;
        internal int FMinZoomSize;
        internal System.Windows.Forms.Cursor FPanningCursor;
        internal System.Windows.Forms.Cursor FZoomingCursor;
        internal System.Windows.Forms.Cursor FZoomingInCursor;
        internal System.Windows.Forms.Cursor FZoomingOutCursor;
        internal System.Windows.Forms.Cursor FZoomingCenterCursor;
        internal System.Windows.Forms.Cursor FEditingCursor;
        internal System.Windows.Forms.Cursor FCutPolygonCursor;
        internal System.Windows.Forms.Cursor FInfoCursor;
        internal System.Windows.Forms.Cursor FHelpCursor;
        internal System.Windows.Forms.Cursor FQuestionCursor;
        internal System.Windows.Forms.Cursor FMeasuringCursor;
        internal System.Windows.Forms.Cursor FExportingCursor;
        internal bool FDirectPaint;
        internal bool FHardwarePaint;
        internal bool FRendererPaint;
        internal bool FMouseDown;
        internal bool FMouseDragging;
        internal bool FMouseZooming;
        internal bool FEditingDragging;
        internal System.Drawing.Point FStartPosition;
        internal System.Drawing.Point FFirstZoomPoint;
        internal System.Drawing.Color FRectangleColor;
        internal System.Drawing.Color FLastBackColor;
        internal Guid FRendererGuid;
        internal DRAROVEL_Extent FTilerExtent;
        internal DRAROVEL_TilerState FTilerState;
        internal DRAROVEL_ViewerMode FModeBefore3D;
        internal object FAfterPaintLayer;
        internal System.Windows.Forms.BorderStyle borderStyle;
        internal System.Windows.Forms.MouseButtons button;
        internal bool bufferInvalid;
        internal bool controlDisposed;
        internal bool forcedGestureDragResizePending;
        internal bool fullRepaintNeeded;
        internal bool isDXrendering;
        internal bool isSrendering;
        internal bool onDblClk;
        internal bool paintBufferRebuilded;
        internal bool useSharpDXApproxText;
        internal bool useSharpDXBitmapCache;
        internal bool useSharpDXSWRenderTarget;
        internal bool zoomDragging;
        internal bool zoomWindowDragging;
        internal int paintOperationStackLevel;
        internal int wheelZoomRatio;
        internal double renderResolution;
        internal DRAROVEL_Bitmap paintBuffer;
        internal DRAROVEL_Bitmap paintBufferCached;
        internal DRAROVEL_Bitmap paintBufferTemp;
        internal DRAROVEL_RendererContext rtcDrawControls;
        internal DRAROVEL_RendererContext rtcProjMarker;
        internal global::SharpDX.Direct2D1.Factory dx_factory;
        internal global::SharpDX.Direct2D1.RenderTargetProperties dx_renderProps;
        internal object dx_bmpCached;
        internal object dx_factoryWic;
        internal object dx_decoderWic;
        internal object dx_frameWic;
        internal object dx_converterWic;
        internal object dx_WicLock;
        internal DRAROVEL_Bitmap FBackBitmap;
        internal DRAROVEL_Bitmap FOverlayBitmap;
        internal object FRendererTarget;
        internal bool tilerHlpLocked;
        internal bool forcedGestureDrag;
        internal MouseButtons FMouseDragMouseDown;
        internal bool FClear;
        internal bool FForceDirect2D;
        internal bool FOpenGL;
        internal Cursor userCursor;
        internal Cursor dragCursor;
        internal Cursor editCursor;
        internal Cursor zoomCursor;
        internal Cursor customCursor;
        internal Cursor zoomExCursor;
        internal Cursor camerarotatecursor;
        internal Cursor cameraxyzcursor;
        internal Cursor camerazoomcursor;
        internal Cursor camerapostioncursor;
        internal Cursor sunpositioncursor;
        internal Cursor rotatecursor;
        internal Cursor xyzcursor;
        internal Cursor cameraxycursor;
        internal Cursor selectcursor;
        internal Cursor select3dcursor;
        // The cursors loaded from the library's cursor resources, which replace any CursorFor* still null or default.
        internal Cursor defaultDragCursor;
        internal Cursor defaultSelectCursor;
        internal Cursor defaultZoomCursor;
        internal Cursor defaultZoomExCursor;
        internal Cursor defaultEditCursor;
        internal Cursor defaultUserCursor;
        internal Cursor defaultCameraPositionCursor;
        internal Cursor defaultCameraRotationCursor;
        internal Cursor defaultCameraXYZCursor;
        internal Cursor defaultCameraXYCursor;
        internal Cursor defaultCameraZoomCursor;
        internal Cursor defaultSunPositionCursor;
        internal Cursor default3DSelectCursor;
        internal bool fLocateUserDebug;
        internal System.Drawing.Color FWallpaper;
        internal IGIS_Viewer3D IView3D;
        internal bool doMouseMoveVSN;
        internal bool doMcLessMoveVSN;
        internal bool brEditEnd;
        internal int FMouseMoveLastTick;
        internal bool doDisposeVSN;
        internal bool FGestureCheck;
        internal bool FCanRepaint;
        /// <summary>
        /// Per-mode gesture switches that GestureConfigureDrag reads from metadata. Drag and Zoom
        /// default to false; Select and Edit default to true.
        /// </summary>
        internal bool fAllGesturesDrag;
        internal bool fAllGesturesZoom;
        internal bool fAllGesturesSelect;
        internal bool fAllGesturesEdit;
        /// <summary>
        /// 3D counterparts that GestureConfigure3D reads from metadata. Only the Select switch
        /// defaults to true.
        /// </summary>
        internal bool bgAllGesturesCamPos;
        internal bool bgAllGesturesCamXYZ;
        internal bool bgAllGesturesCamXY;
        internal bool bgAllGesturesCamRot;
        internal bool bgAllGesturesSunPosition;
        internal bool bgAllGesturesZoom;
        internal bool bgAllGesturesSelect;
        internal DRAROVEL_ViewerMode FPreviousMode;

        #endregion SDKUnmerged
        #region Events

        protected internal EventHandler FOnModeChange;
        protected internal EventHandler FOnEditorChange;
        protected internal DRAROVEL_PaintEvent FOnBeforePaint;
        protected internal DRAROVEL_RendererEvent FOnBeforePaintRenderer;
        protected internal DRAROVEL_PaintEvent FOnAfterPaint;
        protected internal DRAROVEL_RendererEvent FOnAfterPaintRenderer;
        protected internal DRAROVEL_RendererEvent FOnPaintExtra;
        /// <summary>
        /// UpdateHandler raises these around background drawing. A handler on FOnUpdate replaces
        /// the default Draw call. FOnAfterUpdate is raised from a finally block, so it fires even
        /// when drawing throws.
        /// </summary>
        protected internal DRAROVEL_RendererEvent FOnBeforeUpdate;
        protected internal DRAROVEL_RendererEvent FOnUpdate;
        protected internal DRAROVEL_RendererEvent FOnAfterUpdate;
        protected internal KeyEventHandler FOnKeyDown;
        protected internal KeyPressEventHandler FOnKeyPress;
        protected internal KeyEventHandler FOnKeyUp;
        /// <summary>
        /// DoTap raises one of these through OnTapSingle, OnTapDouble or OnTapLong, based on the
        /// gesture down count.
        /// </summary>
        protected internal LorlaRel.RTL.DRAROVEL_TapEvent FOnTapSimple;
        protected internal LorlaRel.RTL.DRAROVEL_TapEvent FOnTapLong;
        protected internal LorlaRel.RTL.DRAROVEL_TapEvent FOnTapDouble;

        #endregion Events
        #region rest of SDK

        /// <summary>
        /// Start and end points of a double click, kept in client coordinates as set by
        /// SetDoubleClickPoint.
        /// </summary>
        internal System.Drawing.Point dblClick_Point = new System.Drawing.Point();
        internal System.Drawing.Point dblClick_End = new System.Drawing.Point();
        internal int dblClick_Interval;
        internal double Double_Click_Tolerance;
        internal Cursor theCursorBusy;
        internal Cursor theCursorHand;
        internal Cursor theCursorCross;
        internal Cursor theCursorMove;
        internal Cursor theCursorDrag;
        internal Cursor theCursorInfo;
        internal Cursor theCursorMeasure;
        internal Cursor theCursorClosest;
        internal Cursor theCursorPrint;
        internal Cursor theCursorInfoGesture;
        internal Cursor theCursorMeasureGesture;
        internal Cursor theCursorClosestGesture;
        internal Cursor theCursorPrintGesture;
        internal Cursor theCursorWait;
        internal System.Drawing.Color FWallpaperGestureVisualization;
        internal bool isBusyStart;
        private BorderStyle FBorderStyle;

        #endregion rest of SDK

        #region DoubleClick
        /// <summary>
        /// Records where a double click starts. Both end coordinates are reset to int.MinValue, so
        /// no end point from an earlier click carries over.
        /// </summary>
        internal void SetDoubleClickPoint(int _x, int _y)
        {
            dblClick_Point.X = _x;
            dblClick_Point.Y = _y;
            dblClick_End.X = int.MinValue;
            dblClick_End.Y = int.MinValue;
        }
        #endregion DoubleClick

        #region CheckCursor
        /// <summary>
        /// Makes the window cursor match the current mode. It does nothing in design mode, while
        /// busy or while painting, so a cursor set for those states is left alone.
        /// </summary>
        internal void CheckCursor()
        {
            DRAROVEL_ViewerWnd lParent = this;

            if (DesignMode)
            {
                return;
            }

            if (
               (IsBusy) || (InPaint)
            )
            {
                return;
            }

            // Cursor heights up to 32 fall in the 32 class, and anything taller falls in the 64
            // class. For example, a 48-pixel cursor gives 64; if FCursorSize was 32, the cursors
            // are rebuilt first and then FCursorSize becomes 64.
            int oldsize;
            if (Cursor.Size.Height <= 32)
                oldsize = 32;
            else
                oldsize = 64;
            if (FCursorSize != oldsize)
            {
                RecreateCursors();
                FCursorSize = oldsize;
            }

            // In 3D view the 3D mode decides the cursor, and the 2D switch is skipped.
            if (View3D)
            {
                SetCurrent3DCursor();
                return;
            }

            switch (fMode)
            {
                case DRAROVEL_ViewerMode.Drag:
                    Cursor = lParent.CursorForDrag;
                    break;
                case DRAROVEL_ViewerMode.Select:
                    Cursor = lParent.CursorForSelect;
                    break;
                case DRAROVEL_ViewerMode.Zoom:
                    Cursor = lParent.CursorForZoom;
                    break;
                case DRAROVEL_ViewerMode.ZoomEx:
                    Cursor = lParent.CursorForZoomEx;
                    break;
                case DRAROVEL_ViewerMode.Edit:
                    Cursor = lParent.CursorForEdit;
                    break;
                case DRAROVEL_ViewerMode.UserDefined:
                    Cursor = lParent.CursorForUserDefined;
                    break;
                // Modes without a case keep whatever cursor is already set.
                default:
                    break;
            }

            // Reading Handle creates the window handle if it does not exist yet.
            IntPtr theLock = Handle;
        }

        #endregion CheckCursor

        #region SetCurrent3DCursor
            /// <summary>
            /// Set Current 3D Cursor.
            /// </summary>
        internal void SetCurrent3DCursor()
        {
            DRAROVEL_ViewerWnd lParent = this; ;

            // Maps each 3D mode to its cursor property. The 3D Select mode reuses the 2D
            // CursorForSelect, and modes without a case leave the cursor unchanged.
            switch (FViewer3DMode)
            {
                case DRAROVEL_Viewer3DMode.CameraPosition:
                    Cursor = lParent.CursorForCameraPosition;
                    break;
                case DRAROVEL_Viewer3DMode.CameraRotation:
                    Cursor = lParent.CursorForCameraRotation;
                    break;
                case DRAROVEL_Viewer3DMode.CameraXYZ:
                    Cursor = lParent.CursorForCameraXYZ;
                    break;
                case DRAROVEL_Viewer3DMode.CameraXY:
                    Cursor = lParent.CursorForCameraXY;
                    break;
                case DRAROVEL_Viewer3DMode.Zoom:
                    Cursor = lParent.CursorForCameraZoom;
                    break;
                case DRAROVEL_Viewer3DMode.SunPosition:
                    Cursor = lParent.CursorForSunPosition;
                    break;
                case DRAROVEL_Viewer3DMode.Select:
                    Cursor = lParent.CursorForSelect;
                    break;
                default:
                    break;
            }
            // Reading Handle creates the window handle if it does not exist yet.
            IntPtr theLock = lParent.Handle;
        }
        #endregion SetCurrent3DCursor
        #region TwoFingerTapDrag
        /// <summary>
        /// Tells whether the current 2D mode allows the pan gesture: Select, Drag or Zoom, each
        /// only with its metadata switch set. Edit and any other mode give false here.
        /// </summary>
        internal bool TwoFingerTapDrag()
        {
            if (((fMode == DRAROVEL_ViewerMode.Select) && fAllGesturesSelect) ||
                ((fMode == DRAROVEL_ViewerMode.Drag) && fAllGesturesDrag) ||
                ((fMode == DRAROVEL_ViewerMode.Zoom) && fAllGesturesZoom))
                return true;
            else
                return false;
        }
        #endregion TwoFingerTapDrag
        #region TwoFingerTapZoom
        /// <summary>
        /// Same test for the zoom gesture, but Edit is also admitted. With the default metadata,
        /// Select and Edit give true, while Drag and Zoom give false.
        /// </summary>
        internal bool TwoFingerTapZoom()
        {
            if (((fMode == DRAROVEL_ViewerMode.Select) && fAllGesturesSelect) ||
                ((fMode == DRAROVEL_ViewerMode.Edit) && fAllGesturesEdit) ||
                ((fMode == DRAROVEL_ViewerMode.Drag) && fAllGesturesDrag) ||
                ((fMode == DRAROVEL_ViewerMode.Zoom) && fAllGesturesZoom))
                return true;
            else
                return false;
        }
        #endregion TwoFingerTapZoom
        #region TwoFingerTap3DZoom
        /// <summary>
        /// 3D test that gates the pan gesture: only the 3D Select and Zoom modes qualify, each with
        /// its own switch set.
        /// </summary>
        internal bool TwoFingerTap3DZoom()
        {
            if (((FViewer3DMode == DRAROVEL_Viewer3DMode.Select) && bgAllGesturesSelect) ||
                ((FViewer3DMode == DRAROVEL_Viewer3DMode.Zoom) && bgAllGesturesZoom))
                return true;
            else
                return false;
        }
        #endregion TwoFingerTap3DZoom
        #region TwoFingerTap3DCamera   
        /// <summary>
        /// 3D test that gates the zoom gesture: each listed 3D mode qualifies when its own switch
        /// is set.
        /// </summary>
        internal bool TwoFingerTap3DCamera()
        {
            if (((FViewer3DMode == DRAROVEL_Viewer3DMode.Select) && bgAllGesturesSelect) ||
                ((FViewer3DMode == DRAROVEL_Viewer3DMode.Zoom) && bgAllGesturesZoom) ||
                ((FViewer3DMode == DRAROVEL_Viewer3DMode.CameraXY) && bgAllGesturesCamXY) ||
                ((FViewer3DMode == DRAROVEL_Viewer3DMode.CameraXYZ) && bgAllGesturesCamXYZ) ||
                ((FViewer3DMode == DRAROVEL_Viewer3DMode.CameraPosition) && bgAllGesturesCamPos) ||
                ((FViewer3DMode == DRAROVEL_Viewer3DMode.CameraRotation) && bgAllGesturesCamRot) ||
                ((FViewer3DMode == DRAROVEL_Viewer3DMode.SunPosition) && bgAllGesturesSunPosition))
                return true;
            else
                return false;
        }
        #endregion TwoFingerTap3DCamera
        #region VSN
        /// <summary>
        /// Runs one background update for the window helper. The whole map is rendered into
        /// FRenderContextThread with _helperRun attached as the progressive helper. The resulting
        /// base map is then handed back to the run, which is asked to synchronize with a repaint.
        /// Tiled painting and 3D view take shortcuts that redraw without this render.
        /// </summary>
        internal void UpdateHandler(object _sender, DRAROVEL_ViewerWndHelperRun _helperRun)
        {
            DRAROVEL_ViewerWnd lParent = this;

            // Updates apply only while the inner viewer is hosted by this control. Controls
            // narrower or lower than 5 pixels are skipped.
            if ((object)fGIS_IView.Parent != (object)this)
                return;
            if ((lParent.Width < 5) || (lParent.Height < 5))
                return;

            // In 3D view, the 3D viewer redraws the whole map itself.
            if (lParent.View3D)
            {
                lParent.Viewer3D.UpdateWholeMap();
                return;
            }

            if ((lParent.Width < 1) || (lParent.Height < 1))
                return;

            // Tiled painting resets the helper to the current extent and canvas size and repaints
            // directly, with no background render.
            if (lParent.TiledPaint)
            {
                fWndHelper.SetVisibleExtent();
                fWndHelper.Reset(lParent.VisibleExtent,
                                 lParent.ControlCanvasWidth(),
                                 lParent.ControlCanvasHeight()
                                );
                lParent.ControlRepaint();
                lParent.NotifySubscribers(1, this);
                return;
            }


            // A nested call returns here. The flag is cleared in the outer finally block.
            if (doMoveVSN)
            {
                return;
            }

            doMoveVSN = true;
            try
            {
                fWndHelper.SetVisibleExtent();
                lParent.HourglassPrepare();

                // The thread context starts empty for each update. When double-buffered it draws
                // through the Direct2D factory and window target; otherwise it gets no draw
                // targets.
                FRenderContextThread.Clear();
                if (FDoubleBuffered)
                {
                    if (windowRenderTarget == null)
                    {
                        // Returning here still runs the outer finally block, so the guard, the
                        // hourglass and the subscriber notice are all released.
                        return;
                    }

                    FRenderContextThread.AssignDrawContext(factoryWindows, null, windowRenderTarget);
                }
                else
                {
                    FRenderContextThread.AssignDrawContext(null, null, null);
                }

                iptrTilerBitmap = null;
                try
                {
                    // The run is prepared with the current size and extent before it is attached
                    // to the context as the progressive helper.
                    _helperRun.Prepare(lParent.Width, lParent.Height, lParent.VisibleExtent);
                    FRenderContextThread.ProgressiveHelper = _helperRun;

                    // An empty viewer returns here, but the inner finally block still runs. Unless
                    // the run must break, the run still gets the context's base map and
                    // synchronizes.
                    if (fGIS_IView.IsEmpty) return;

                    // The base map, selection, charts and labels slots are each assigned null
                    // before drawing starts.
                    FRenderContextThread.AssignBaseMap(null, true);
                    FRenderContextThread.AssignSelection(null, true);
                    FRenderContextThread.AssignCharts(null, true);
                    FRenderContextThread.AssignLabels(null, true);

                    // The renderer context is rebuilt at origin (0, 0) with the control's current
                    // width, height, PPI and font scale, so a change between updates is picked up.
                    fRenderer.ReleaseContext();
                    fRenderer.CreateContext(this as IGIS_ViewerParent,
                                            fGIS_IView as IGIS_Viewer,
                                            FRenderContextThread,
                                            LorlaRel.RTL.__Global.Point(0, 0),
                                            lParent.Width,
                                            lParent.Height,
                                            lParent.PPI,
                                            lParent.FontScale
                                           );
                    try
                    {
                        // The label registry is reset before drawing. PrepareDraw and
                        // BeginPaintInternal open the paint that EndPaintInternal and AfterDraw
                        // close in the finally block.
                        fGIS_IView.LabelsReg.Reset();
                        fRenderer.PrepareDraw();
                        fGIS_IView.BeginPaintInternal();
                        if (FOnBeforeUpdate != null)
                            FOnBeforeUpdate(this, new DRAROVEL_RendererEventArgs(fRenderer, DRAROVEL_DrawMode.AllExceptTop));
                        // A handler on FOnUpdate takes over the drawing. Without one, the control
                        // draws with mode AllExceptTop.
                        if (FOnUpdate != null)
                            FOnUpdate(this, new DRAROVEL_RendererEventArgs(fRenderer, DRAROVEL_DrawMode.AllExceptTop));
                        else
                            lParent.Draw(fRenderer, DRAROVEL_DrawMode.AllExceptTop);
                    }
                    finally
                    {
                        if (FOnAfterUpdate != null)
                            FOnAfterUpdate(this, new DRAROVEL_RendererEventArgs(fRenderer, DRAROVEL_DrawMode.AllExceptTop));
                        fGIS_IView.EndPaintInternal();
                        fRenderer.AfterDraw();
                    }

                }
                finally
                {
                    // The helper is detached and the tiler bitmap is cleared whether drawing
                    // finished or threw.
                    FRenderContextThread.ProgressiveHelper = null;

                    iptrTilerBitmap = null;

                    // A run that must break gets no bitmap and does not synchronize, so the screen
                    // keeps the image it already had.
                    if (!_helperRun.MustBreak())
                    {
                        // assign and sync new tiler bitmap
                        _helperRun.Bitmap = FRenderContextThread.BaseMap;
                        _helperRun.DoSynchronize(true);
                    }

                    // Draw targets are released on every path out of the render.
                    FRenderContextThread.ClearDrawContext();

                }
            }
            finally
            {
                doMoveVSN = false;
                lParent.HourglassRelease();
                lParent.NotifySubscribers(1, this);
            }
        } // UpdateHandler

        /// <summary>
        /// Runs on the UI thread, reached through SynchronizeHandler. The _repaint flag picks a
        /// final full repaint or a progressive step.
        /// </summary>
        internal void DoSynchronizeHandler(object _sender, DRAROVEL_ViewerWndHelperRun _helperRun, bool _repaint)
        {
            if (_repaint)
            {

                // Final step: the previous temporary bitmap is freed, and a new one is assigned
                // from the run's bitmap when that bitmap is a DRAROVEL_Bitmap, otherwise left
                // null. The helper is then reset from the run and a full repaint is forced.
                object opTilBmp = iptrTmpBitmap;
                LorlaRel.RTL.__Global.FreeObject(ref opTilBmp);
                iptrTmpBitmap = (DRAROVEL_Bitmap)opTilBmp;
                if (_helperRun.Bitmap is DRAROVEL_Bitmap)
                {
                    DRAROVEL_Bitmap lBmp = (DRAROVEL_Bitmap)_helperRun.Bitmap;
                    iptrTmpBitmap = new DRAROVEL_Bitmap();
                    iptrTmpBitmap.Assign(lBmp);
                }
                else
                    iptrTmpBitmap = null;

                fWndHelper.Reset(_helperRun);
                FForceFullRepaint = true;
                ControlRepaint();
            }
            else
            {
                // Progressive step: pending renderer output is flushed and the thread base map is
                // shown as the tiler bitmap. Messages are then pumped after the repaint, so the
                // partial image appears while the update is still running.
                fRenderer.Flush();
                if (FRenderContextThread.BaseMap is DRAROVEL_Bitmap)
                    iptrTilerBitmap = FRenderContextThread.BaseMap as DRAROVEL_Bitmap;
                ControlRepaint();
                ControlProcessMessages();
            }
        } // DoSynchronizeHandler

        /// <summary>
        /// Called from the update thread. Invoke blocks that thread until DoSynchronizeHandler
        /// finishes on the UI thread. Nothing happens in design mode or before the handle exists,
        /// because Invoke needs a window handle.
        /// </summary>
        internal void SynchronizeHandler(object _sender,
                                         DRAROVEL_ViewerWndHelperRun _helperRun,
                                         bool repaint
                                        )
        {
            DRAROVEL_ViewerWnd lParent;
            lParent = this;

            if ((!lParent.DesignMode) && lParent.IsHandleCreated)
                lParent.Invoke(new Action<object, DRAROVEL_ViewerWndHelperRun, bool>(DoSynchronizeHandler),
                               new object[] { _sender, _helperRun, repaint });
        } // SynchronizeHandler
        #endregion VSN
        #region Touch
        /// <summary>
        /// Classifies the current input message from its extra info. If the top 24 bits match a
        /// fixed signature, bit 0x80 set means Touch and clear means Pen; any other value means
        /// Mouse. For example, 0xFF515780 gives Touch, 0xFF515700 gives Pen, and 0 gives Mouse.
        /// </summary>
        internal DRAROVEL_PointerMode GetPointerMode()
        {
            long extra;
            DRAROVEL_PointerMode Result;
            bool value;

            Result = DRAROVEL_PointerMode.Mouse;

            extra = (long)LorlaRel.RTL.__Global.GetMessageExtraInfo();

            value = (extra & 0xFFFFFF00L) == 0xFF515700L ? true : false;
            if (value)
            {
                if ((extra & 0x80) == 0x80)
                    Result = DRAROVEL_PointerMode.Touch;
                else
                    Result = DRAROVEL_PointerMode.Pen;
            }
            return Result;
        } // GetPointerMode


        /// <summary>
        /// Builds a tap event from the helper's gesture state. If several button flags are set,
        /// Middle wins over Right and Right over Left. Shift, Alt and Control are combined into the
        /// key state, and the down position is rounded to whole pixels.
        /// </summary>
        internal void DoTap(object gestureSender)
        {
            MouseButtons buttons;
            Keys keys;

            buttons = new MouseButtons();
            if (fWndHelper.GestureState.Left)
                buttons = MouseButtons.Left;
            if (fWndHelper.GestureState.Right)
                buttons = MouseButtons.Right;
            if (fWndHelper.GestureState.Middle)
                buttons = MouseButtons.Middle;

            keys = Keys.None;
            if (fWndHelper.GestureState.Shift)
                keys |= Keys.Shift;
            if (fWndHelper.GestureState.Alt)
                keys += ((int)Keys.Alt);
            if (fWndHelper.GestureState.Ctrl)
                keys += ((int)Keys.Control);

            LorlaRel.RTL.DRAROVEL_TapEventArgs tapArgs = new LorlaRel.RTL.DRAROVEL_TapEventArgs(buttons,
                keys,
                LorlaRel.RTL.__Global.RoundS(fWndHelper.GestureState.DownX),
                LorlaRel.RTL.__Global.RoundS(fWndHelper.GestureState.DownY)
                   );

            // A down count of 1 raises a single tap, 2 a double tap and 3 a long tap. Any other
            // count raises nothing.
            switch (fWndHelper.GestureState.DownCount)
            {
                case 1:
                    OnTapSingle(tapArgs );
                    break;
                case 2:
                    OnTapDouble(tapArgs);
                    break;
                case 3:
                    OnTapLong(tapArgs);
                    break;
            }
        } // DoTap
        #endregion Touch

        /// <summary>
        /// Renderer event handler that draws the graticule across the whole control. It passes the
        /// helper's original rectangle, its rectangle scaled by 1 and its actual extent.
        /// </summary>
        internal void GraticuleDraw(object _sender,
                             DRAROVEL_RendererEventArgs _e)
        {
            DRAROVEL_ViewerWnd lParent = this;
            fGraticuleHelper.Draw(_e.Renderer,
                                  lParent.Width,
                                  lParent.Height,
                                  fWndHelper.OriginalRect,
                                  fWndHelper.ScaledRect(1f),
                                  fWndHelper.ActualExtent());
        }

        #region FullRepaint
        /// <summary>
        /// Renders the map for a given extent into a caller's bitmap and returns the scale used. A
        /// null canvas returns at once. The visible extent is swapped in for the render and
        /// restored in the finally block, even if painting throws.
        /// </summary>
        internal void FullRepaint(System.Drawing.Bitmap _canvas, DRAROVEL_Extent _extent, ref double _scale, bool _full)
        {
            DRAROVEL_ViewerWnd lParent;
            DRAROVEL_Extent tmpextent;
            System.Drawing.Bitmap lbmp;
            System.Drawing.Graphics wgraph;

            lParent = (DRAROVEL_ViewerWnd)this;
            if (_canvas == null)
                return;

            lbmp = _canvas;
            wgraph = System.Drawing.Graphics.FromImage((System.Drawing.Image)lbmp);
            try
            {
                // The canvas is first filled with the inner viewer's colour.
                wgraph.Clear(System.Drawing.Color.FromArgb((int)(fGIS_IView.Color.ARGB)));
            }
            finally
            {
                wgraph.Dispose();
            }

            tmpextent = this.VisibleExtent;
            try
            {

                // A requested scale at or below 1e-10, such as 0, leaves the scale as it is after
                // the extent is set; any larger value is applied. Either way, the scale in effect
                // is written back to _scale.
                this.VisibleExtent = _extent;
                if (_scale > 1e-10)
                {
                    this.ScaleAsFloat = _scale;
                }
                // The off-screen render runs through the background painter stage.
                BackgroundPaintState paint = new BackgroundPaintState();
                paint.uk = lParent;
                paint.bmp = lbmp;
                paint.grph = wgraph;
                paint._full = _full;
                OnBackgroundPainter(ref paint);
                // The painter state may carry a different graphics object, so it is read back. The
                // scale in effect is then returned to the caller.
                wgraph = paint.grph;
                _scale = this.ScaleAsFloat;
            }
            finally
            {
                this.VisibleExtent = tmpextent;
            }
        }
        #endregion FullRepaint
        #region GestureConfigureDrag
        /// <summary>
        /// Reads the 2D gesture switches from metadata and registers five gesture settings for the
        /// window. Pan and zoom follow TwoFingerTapDrag and TwoFingerTapZoom for the current mode;
        /// rotate, two-finger tap and press-and-tap are blocked. It returns the SetGestureConfig
        /// result and reads Handle, which creates the handle if needed.
        /// </summary>
        internal bool GestureConfigureDrag()
        {
            DRAROVEL_ViewerWnd lParent = this;
            LorlaRel.RTL.GESTURECONFIG[] gcs = null;

            fAllGesturesDrag = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Mode.Drag.AllGestures", false);
            fAllGesturesZoom = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Mode.Zoom.AllGestures", false);
            fAllGesturesSelect = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Mode.Select.AllGestures", true);
            fAllGesturesEdit = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Mode.Edit.AllGestures", true);

            // Resizing the null array creates five entries, one per gesture ID set below.
            Array.Resize<LorlaRel.RTL.GESTURECONFIG>(ref gcs, 5);

            // GID_PAN
            gcs[0].dwID = 4;
            if (lParent.TwoFingerTapDrag())
            {
                // pan, single finger vertically and horizontally, inertia
                gcs[0].dwWant = 23;
                // pan with gutter
                gcs[0].dwBlock = 8;
              }
            else
            {
                // Disabled pan wants nothing and blocks 31, which covers the 23 wanted and the 8
                // blocked in the enabled case (23 + 8 = 31, with no shared bits).
                gcs[0].dwWant = 0;
                gcs[0].dwBlock = 31;
            }

            // GID_ZOOM
            gcs[1].dwID = 3;
            if (lParent.TwoFingerTapZoom())
            {
                gcs[1].dwWant = 1;
                gcs[1].dwBlock = 0;
            }
            else
            {
                // Zoom is a single on/off choice: either want 1 or block 1.
                gcs[1].dwWant = 0;
                gcs[1].dwBlock = 1;
            }

            // GID_ROTATE
            gcs[2].dwID = 5;

            gcs[2].dwWant = 0;
            gcs[2].dwBlock = 1;

            // GID_TWOFINGERTAP
            gcs[3].dwID = 6;

            gcs[3].dwWant = 0;
            gcs[3].dwBlock = 1;

            // GID_PRESSANDTAP
            gcs[4].dwID = 7;

            gcs[4].dwWant = 0;
            gcs[4].dwBlock = 1;

            // The marshalled struct size is passed so the native call can step through the five
            // entries.
            bool retval = LorlaRel.RTL.__Global.SetGestureConfig(lParent.Handle, 0,
                        5,
                        gcs,
                        (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(LorlaRel.RTL.GESTURECONFIG))
                        );

            return retval;
        }

        //GestureConfigureDrag
        #endregion GestureConfigureDrag

        #region GestureConfigure3D
        internal bool GestureConfigure3D()
        {
            DRAROVEL_ViewerWnd lParent = this;
            LorlaRel.RTL.GESTURECONFIG[] gcs = null;

            // 3D variant of the gesture setup. Pan follows TwoFingerTap3DZoom and zoom follows
            // TwoFingerTap3DCamera, the same tests DefWndProc uses to route those two gestures.
            bgAllGesturesCamPos = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Viewer3D.Mode.CameraPosition.AllGestures", false);
            bgAllGesturesCamXYZ = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Viewer3D.Mode.CameraXYZ.AllGestures", false);
            bgAllGesturesCamXY = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Viewer3D.Mode.CameraXY.AllGestures", false);
            bgAllGesturesCamRot = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Viewer3D.Mode.CameraRotation.AllGestures", false);
            bgAllGesturesSunPosition = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Viewer3D.Mode.SunPosition.AllGestures", false);
            bgAllGesturesZoom = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Viewer3D.Mode.Zoom.AllGestures", false);
            bgAllGesturesSelect = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_ViewerWnd.Viewer3D.Mode.Select.AllGestures", true);

            Array.Resize<LorlaRel.RTL.GESTURECONFIG>(ref gcs, 5);

            // GID_PAN
            gcs[0].dwID = 4;
            if (lParent.TwoFingerTap3DZoom())
            {
                // pan, single finger vertically and horizontally, inertia
                gcs[0].dwWant = 23;
                // pan with gutter
                gcs[0].dwBlock = 8;
            }
            else
            {
                gcs[0].dwWant = 0;
                gcs[0].dwBlock = 31;
            }

            // GID_ZOOM
            gcs[1].dwID = 3;
            if (lParent.TwoFingerTap3DCamera())
            {
                gcs[1].dwWant = 1;
                gcs[1].dwBlock = 0;
            }
            else
            {
                gcs[1].dwWant = 0;
                gcs[1].dwBlock = 1;
            }

            // GID_ROTATE
            gcs[2].dwID = 5;

            gcs[2].dwWant = 0;
            gcs[2].dwBlock = 1;

            // GID_TWOFINGERTAP
            gcs[3].dwID = 6;

            gcs[3].dwWant = 0;
            gcs[3].dwBlock = 1;

            // GID_PRESSANDTAP
            gcs[4].dwID = 7;

            gcs[4].dwWant = 0;
            gcs[4].dwBlock = 1;

            bool retval = LorlaRel.RTL.__Global.SetGestureConfig(lParent.Handle, 0,
                        5,
                        gcs,
                        (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(LorlaRel.RTL.GESTURECONFIG))
                        );

            return retval;
        }
        #endregion GestureConfigure3D
        #region Gesture steps
        // A WM_GESTURE message's information is handed to the gesture steps together with this
        // control.
        internal void GestureBegin(ref LorlaRel.RTL.GESTUREINFO _gi)
        {
            // Each gesture step wraps the message data and this control in a GestureContext and
            // passes it to the matching Gestures* routine.
            GestureContext g = new GestureContext();
            g.ul = this;
            g.gi = _gi;
            GesturesBegin(ref g);
        }

        internal void GestureEnd(ref LorlaRel.RTL.GESTUREINFO _gi)
        {
            GestureContext g = new GestureContext();
            g.ul = this;
            g.gi = _gi;
            GesturesEnd(ref g);
        }

        internal void GesturePan(ref LorlaRel.RTL.GESTUREINFO _gi)
        {
            GestureContext g = new GestureContext();
            g.ul = this;
            g.gi = _gi;
            GesturesPan(ref g);
        }
        #endregion Gesture steps

        #region DefWndProc
        /// <summary>
        /// Handles a gesture message and returns true when it was consumed. While painting, or
        /// while the viewer is empty, it returns false without reading the gesture info.
        /// </summary>
        internal bool DefWndProc(ref System.Windows.Forms.Message m)
        {
            DRAROVEL_ViewerWnd lParent = this;
            LorlaRel.RTL.GESTUREINFO gi;
            bool Result = false;

            if (lParent.InPaint)
                return Result;

            if (lParent.IsEmpty)
                return Result;

            // When no gesture is enabled for the mode, any running gesture is ended and the
            // message is left unhandled. In 3D view that means neither 3D test passes; in 2D view
            // both the zoom and drag tests must fail, because && binds tighter than ||.
            if ((lParent.View3D && !lParent.TwoFingerTap3DZoom() && !lParent.TwoFingerTap3DCamera()) ||
                (!lParent.View3D && (!TwoFingerTapZoom())) &&
                (!TwoFingerTapDrag()))
            {
                fWndHelper.GestureEnd(true);
                return Result;
            }

            // cbSize must hold the struct size before GetGestureInfo fills the struct. If the call
            // fails, the message is left unhandled.
            gi = new LorlaRel.RTL.GESTUREINFO();
            gi.cbSize = System.Runtime.InteropServices.Marshal.SizeOf<LorlaRel.RTL.GESTUREINFO>(gi);
            if (
                !LorlaRel.RTL.__Global.GetGestureInfo(m.LParam, ref gi)
            )
                return Result;

            switch (gi.dwID)
            {
                // ID 3 is the one registered as GID_ZOOM. Flag 0x1 begins the gesture, 0x4 ends
                // it, and any other flag is a zoom step. The message counts as handled even when
                // zoom is off for the mode.
                case 0x3:
                    if ((lParent.View3D && lParent.TwoFingerTap3DCamera()) ||
                        (!lParent.View3D && (TwoFingerTapZoom())))
                    {
                        switch (gi.dwFlags)
                        {
                            case 0x1:
                                GestureBegin(ref gi);
                                break;
                            case 0x4:
                                GestureEnd(ref gi);
                                break;
                            default:
                                GestureZoom(ref gi);
                                break;
                        }
                    }
                    Result = true;
                    break;
                // ID 4 is the one registered as GID_PAN. Flags 0x4 and 0x6 both end the gesture,
                // so only other flags other than 0x1 pan, for example 0x2.
                case 0x4:
                    if ((lParent.View3D && lParent.TwoFingerTap3DZoom()) ||
                        (!lParent.View3D && (TwoFingerTapDrag())))
                    {
                        switch (gi.dwFlags)
                        {
                            case 0x1:
                                GestureBegin(ref gi);
                                break;
                            case 0x4:
                            case 0x6:
                                GestureEnd(ref gi);
                                break;
                            default:
                                GesturePan(ref gi);
                                break;
                        }
                    }
                    Result = true;
                    break;
                // Rotate, two-finger tap and press-and-tap are consumed with no action, matching
                // their blocked settings.
                case 0x5:
                    Result = true;
                    break;
                case 0x6:
                    Result = true;
                    break;
                case 0x7:
                    Result = true;
                    break;
            }

            // Gesture IDs without a case return false.
            return Result;
        } // DefWndProc
        #endregion DefWndProc
        #region RebuildEvent
        /// <summary>
        /// Only creates a new Direct2D target. Freeing the existing one is left to FreeDX2DControl
        /// or RecreateDX2D.
        /// </summary>
        internal void RebuildEvent()
        {
            DRAROVEL_ViewerWnd lParent = this;

            if ((FDoubleBuffered))
            {
                lParent.CreateDX2DControl();
            }

        } // RebuildEvent
        #endregion RebuildEvent
        #region OnResizeDX2D
        /// <summary>
        /// Keeps the Direct2D target's pixel size equal to the control size. Nothing happens
        /// without double buffering or without a target.
        /// </summary>
        internal void OnResizeDX2D()
        {
            DRAROVEL_ViewerWnd lParent = this;

            if (FDoubleBuffered)
                if (windowRenderTarget != null)
                    windowRenderTarget.Resize(new global::SharpDX.Size2(lParent.Width, lParent.Height));
        } // OnResizeDX2D
        #endregion OnResizeDX2D
        #region RecreateDX2D
        /// <summary>
        /// Frees the window target and the drawing bitmap. With _recreate, the OpenGL connection is
        /// released too, so the next SkPrepareCanvas runs without it.
        /// </summary>
        internal void RecreateDX2D(bool _recreate)
        {
            DRAROVEL_ViewerWnd lParent = this;

            lParent.FreeDX2DControl();
            lParent.FreeBitmap(_recreate);
        }
        #endregion RecreateDX2D
        #region CreateDX2DControl
        /// <summary>
        /// Builds the Direct2D window target on this control's handle at its current size,
        /// presenting immediately. factoryWindows and renderTargetProperties must already be set.
        /// DPI is fixed at 96, so one Direct2D unit equals one pixel.
        /// </summary>
        internal void CreateDX2DControl()
        {
            DRAROVEL_ViewerWnd lParent = this;

            hwndRenderTargetProperties = new HwndRenderTargetProperties();
            hwndRenderTargetProperties.Hwnd = lParent.Handle;
            hwndRenderTargetProperties.PixelSize =
                    new global::SharpDX.Size2(lParent.Width, lParent.Height);
            hwndRenderTargetProperties.PresentOptions =
                global::SharpDX.Direct2D1.PresentOptions.Immediately;

            windowRenderTarget =
                new global::SharpDX.Direct2D1.WindowRenderTarget(factoryWindows,
                                                                 renderTargetProperties,
                                                                 hwndRenderTargetProperties);

            windowRenderTarget.DotsPerInch =
                new global::SharpDX.Size2F(96F, 96F);

        } // CreateDX2DControl
        #endregion CreateDX2DControl
        #region FreeDX2DControl
        internal void FreeDX2DControl()
        {
            // The field takes back whatever FreeObject leaves in the reference.
            if (windowRenderTarget != null)
            {
                object theLock = windowRenderTarget;
                LorlaRel.RTL.__Global.FreeObject(ref theLock);
                windowRenderTarget = (global::SharpDX.Direct2D1.WindowRenderTarget)theLock;
            }
        } // FreeDX2DControl
        #endregion FreeDX2DControl

        #region SkPrepareCanvas
        /// <summary>
        /// Sets up the SkiaSharp drawing target for the current canvas size before drawing.
        /// __Global.oldHandle is shared rather than kept per control. When the handle differs from
        /// it, the bitmap and OpenGL connection are freed and the surface is recreated first.
        /// </summary>
        internal void SkPrepareCanvas()
        {
            DRAROVEL_ViewerWnd lParent;

            lParent = this;
            if ((IntPtr)lParent.Handle != __Global.oldHandle)
            {
                FreeBitmap(true);
                RecreateSurface();
                __Global.oldHandle = lParent.Handle;
            }

            int lw = ControlCanvasWidth();
            int lh = ControlCanvasHeight();

            // With OpenGL, a canvas is requested from the connection. If none comes back, the
            // connection is released and the code falls through to the bitmap path below.
            if (glControl != null)
            {
                cnvsSurface = (glControl as LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_OpenGLConnection).CreateCanvas(lw, lh);
                if (cnvsSurface == null)
                {
                    object theLock = glControl;
                    LorlaRel.RTL.__Global.FreeObject(ref theLock);
                    glControl = (object)theLock;
                }
            }
            if (glControl == null)
            {
                // With a zero width or height, no new bitmap is made.
                if ((lw != 0) && (lh != 0))
                    bmp = new System.Drawing.Bitmap(lw,
                        lh,
                        System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            }
        } // SkPrepareCanvas
        #endregion SkPrepareCanvas
        #region SkFreeCanvas
        /// <summary>
        /// Releases the GDI+ bitmap and any OpenGL canvas. The connection itself is released only
        /// when _recreate is true.
        /// </summary>
        internal void FreeBitmap(bool _recreate)
        {
            object theLock = bmp;
            LorlaRel.RTL.__Global.FreeObject(ref theLock);
            bmp = (System.Drawing.Bitmap)theLock;

            if (glControl != null)
                (glControl as LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_OpenGLConnection).FreeCanvas(ref cnvsSurface);
            if (_recreate)
            {
                theLock = glControl;
                LorlaRel.RTL.__Global.FreeObject(ref theLock);
                glControl = (object)theLock;
            }
        }
        #endregion SkFreeCanvas
        #region SkBeforeBinding

        /// <summary>
        /// Opens the drawing target. With OpenGL it just returns true. Otherwise it returns false
        /// when there is no bitmap, or locks the bitmap for writing and wraps its memory in a
        /// SkiaSharp surface. A true result on the bitmap path must be followed by SkAfterDrawing,
        /// which unlocks.
        /// </summary>
        internal bool SkBeforeDrawing()
        {
            if ((glControl == null))
            {
                if ((bmp == null))
                {
                    return false;
                }

                // The lock uses the current canvas size; LockBits fails if that is larger than the
                // bitmap made in SkPrepareCanvas.
                bitmapData =
                    bmp.LockBits(LorlaRel.RTL.__Global.Rect(0, 0, ControlCanvasWidth(), ControlCanvasHeight()),
                                       System.Drawing.Imaging.ImageLockMode.WriteOnly,
                                       bmp.PixelFormat);
                global::SkiaSharp.SKImageInfo info =
                    new global::SkiaSharp.SKImageInfo(ControlCanvasWidth(), ControlCanvasHeight(), global::SkiaSharp.SKColorType.Bgra8888, global::SkiaSharp.SKAlphaType.Premul);
                // Scan0 and Stride let Skia draw straight into the locked GDI+ memory.
                surface =
                    global::SkiaSharp.SKSurface.Create(info,
                                                       bitmapData.Scan0,
                                                       bitmapData.Stride);
                cnvsSurface = (surface as global::SkiaSharp.SKSurface).Canvas;
            }
            return true;
        }
        #endregion SkBeforeBinding

        #region SkAfterBinding

        /// <summary>
        /// Closes the drawing target. With OpenGL it flushes the connection; on the bitmap path it
        /// shows the result on _g.
        /// </summary>
        internal void SkAfterDrawing(System.Drawing.Graphics _g)
        {
            if (glControl != null)
                (glControl as LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_OpenGLConnection).Flush();
            else
            {
                // A null canvas means no bitmap lock is open, so nothing is unlocked or drawn.
                if ((cnvsSurface != null))
                {
                    (cnvsSurface as global::SkiaSharp.SKCanvas).Flush();

                    // The lock must be released before GDI+ can draw the bitmap.
                    bmp.UnlockBits(bitmapData);

                    // SourceCopy with nearest-neighbour at a 1:1 size copies the pixels without
                    // blending or resampling.
                    _g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    _g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    _g.DrawImage((System.Drawing.Image)bmp,
                       LorlaRel.RTL.__Global.RectF(0f, 0f, ControlCanvasWidth(), ControlCanvasHeight()),
                       LorlaRel.RTL.__Global.RectF(0f, 0f, ControlCanvasWidth(), ControlCanvasHeight()),
                       System.Drawing.GraphicsUnit.Pixel);
                    // The canvas reference is dropped before the surface that owns it is freed.
                    cnvsSurface = null;
                    object theLock = surface;
                    LorlaRel.RTL.__Global.FreeObject(ref theLock);
                    surface = (object)theLock;
                }
            }
        }
        #endregion SkAfterBinding
        #region HandleEvents
        /// <summary>
        /// The Direct2D target is created when the handle is created and freed when it is
        /// destroyed, so the target always belongs to a live window.
        /// </summary>
        internal void HandleCreatedEvent(object _sender, EventArgs _e)
        {
            DRAROVEL_ViewerWnd lParent = this;

            if (FDoubleBuffered)
            {
                lParent.CreateDX2DControl();
            }
        } // HandleCreatedEvent

        internal void HandleDestroyedEvent(object _sender, EventArgs _e)
        {
            DRAROVEL_ViewerWnd lParent = this;

            lParent.FreeDX2DControl();
        } // HandleDestroyedEvent
        #endregion HandleEvents
        #region PropertyController
        /// <summary>
        /// The property accessors forward to the inner viewer. Each explicit IGIS_Viewer member
        /// calls the internal method of the same name.
        /// </summary>
        internal bool fget_AutoStyle()
        {
            bool Result = fGIS_IView.AutoStyle;
            return Result;
        }
        bool IGIS_Viewer.fget_AutoStyle()
        {
            return this.fget_AutoStyle();
        }

        internal void fset_AutoStyle(bool _value)
        {
            fGIS_IView.AutoStyle = _value;
        }
        void IGIS_Viewer.fset_AutoStyle(bool _value)
        {
            this.fset_AutoStyle(_value);
        }

        internal DRAROVEL_Extent fget_BigExtent()
        {
            DRAROVEL_Extent Result = fGIS_IView.BigExtent;
            return Result;
        }
        DRAROVEL_Extent IGIS_Viewer.fget_BigExtent()
        {
            return this.fget_BigExtent();
        }

        internal int fget_BigExtentMargin()
        {
            int Result = fGIS_IView.BigExtentMargin;
            return Result;
        }
        int IGIS_Viewer.fget_BigExtentMargin()
        {
            return this.fget_BigExtentMargin();
        }

        internal void fset_BigExtentMargin(int _value)
        {
            fGIS_IView.BigExtentMargin = _value;
        }
        void IGIS_Viewer.fset_BigExtentMargin(int _value)
        {
            this.fset_BigExtentMargin(_value);
        }

        internal bool fget_KeepScale()
        {
            bool Result = fGIS_IView.KeepScale;
            return Result;
        }
        bool IGIS_Viewer.fget_KeepScale()
        {
            return this.fget_KeepScale();
        }

        internal void fset_KeepScale(bool _value)
        {
            fGIS_IView.KeepScale = _value;
        }
        void IGIS_Viewer.fset_KeepScale(bool _value)
        {
            this.fset_KeepScale(_value);
        }

        internal int fget_BusyLevel()
        {
            int Result = fGIS_IView.BusyLevel;
            return Result;
        }
        int IGIS_Viewer.fget_BusyLevel()
        {
            return this.fget_BusyLevel();
        }

        internal string fget_BusyText()
        {
            string Result = fGIS_IView.BusyText;
            return Result;
        }
        string IGIS_Viewer.fget_BusyText()
        {
            return this.fget_BusyText();
        }

        internal DRAROVEL_Point fget_Center()
        {
            DRAROVEL_Point Result = fGIS_IView.Center;
            return Result;
        }
        DRAROVEL_Point IGIS_Viewer.fget_Center()
        {
            return this.fget_Center();
        }

        internal void fset_Center(DRAROVEL_Point _value)
        {
            // This is the only setter shown here that first cancels the helper's pending update
            // before changing the viewer.
            fWndHelper.UpdateCancel();
            fGIS_IView.Center = _value;
        }
        void IGIS_Viewer.fset_Center(DRAROVEL_Point _value)
        {
            this.fset_Center(_value);
        }

        internal DRAROVEL_Point fget_CenterPtg()
        {
            DRAROVEL_Point Result = fGIS_IView.CenterPtg;
            return Result;
        }
        DRAROVEL_Point IGIS_Viewer.fget_CenterPtg()
        {
            return this.fget_CenterPtg();
        }

        internal void fset_CenterPtg(DRAROVEL_Point _value)
        {
            fGIS_IView.CenterPtg = _value;
        }

        void IGIS_Viewer.fset_CenterPtg(DRAROVEL_Point _value)
        {
            this.fset_CenterPtg(_value);
        }

        #endregion PropertyController
    }
    #endregion Part I : DRAROVEL_ViewerWnd
}
#pragma warning restore 108
#pragma warning restore 1591
#pragma warning restore 1573
