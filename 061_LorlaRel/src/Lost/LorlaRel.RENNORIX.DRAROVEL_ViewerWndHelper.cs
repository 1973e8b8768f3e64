using System;
using System.Drawing;
using System.Threading;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Gesture and update helper of a viewer window (its gestures as DRAROVEL_GestureHelper). While
    /// the user drags or zooms, the helper
    /// moves the displayed extent (ActualExtent) over the last drawn map (OriginalRect, shown in
    /// ScaledRect) and transforms between screen and map by it; UpdateDelayed then starts a run
    /// that draws the new extent (the window's run event), and the window's synchronize event
    /// Resets the helper to the finished run; a tap goes to the window's simple event.
    /// </summary>
    public class DRAROVEL_ViewerWndHelper : DRAROVEL_GestureHelper
    {

        private readonly IGIS_Viewer FViewer;
        private readonly DRAROVEL_ViewerWndHelperRunEvent FOnRun;
        private readonly DRAROVEL_ViewerWndHelperSynchronizeEvent FOnSynchronize;
        private readonly object FLock = new object();

        private DRAROVEL_Extent FOriginalExtent;
        private DRAROVEL_Extent FActualExtent;
        private DRAROVEL_Extent FDownExtent;
        private int FWidth;
        private int FHeight;
        private bool FChanged;
        private Timer FTimer;
        private DRAROVEL_ViewerWndHelperRun FRun;
        private DRAROVEL_Extent FDesiredExtent;

        /// <summary>
        /// Scale is kept on resize by the window (it copies its KeepScale here).
        /// </summary>
        public bool KeepScale;

        /// <summary>
        /// Milliseconds from the last update request to the update run (the viewer's DelayedUpdate).
        /// </summary>
        public uint DelayedTime = 250;

        public DRAROVEL_ViewerWndHelper(IGIS_Viewer _viewer,
                                        DRAROVEL_ViewerWndHelperRunEvent _run,
                                        DRAROVEL_ViewerWndHelperSynchronizeEvent _synchronize,
                                        DRAROVEL_ViewerWndHelperSimpleEvent _simple)
            : base(_viewer, _simple == null ? null : new DRAROVEL_GestureHelperSimpleEvent(_simple))
        {
            FViewer = _viewer;
            FOnRun = _run;
            FOnSynchronize = _synchronize;
        }

        protected internal override void doDestroy()
        {
            UpdateCancel();
            base.doDestroy();
        }

        public Rectangle OriginalRect { get { return new Rectangle(0, 0, FWidth, FHeight); } }

        public DRAROVEL_Extent ActualExtent()
        {
            return FActualExtent;
        }

        /// <summary>
        /// True while the displayed extent differs from the drawn one (the map is shown moved or
        /// scaled).
        /// </summary>
        public bool IsScaled()
        {
            return !__Global.GisIsSameExtent(FOriginalExtent, FActualExtent);
        }

        /// <summary>
        /// True while the displayed extent moved and is not drawn yet.
        /// </summary>
        public bool PendingUpdate
        {
            get { return FChanged; }
        }

        /// <summary>
        /// Extent that the requested update will draw; all zero when no update is requested.
        /// </summary>
        public DRAROVEL_Extent DesiredExtent
        {
            get { lock (FLock) { return FDesiredExtent; } }
        }

        #region state

        /// <summary>
        /// Starts again from a drawn map: its extent and size.
        /// </summary>
        public void Reset(DRAROVEL_Extent _extent, int _width, int _height)
        {
            FOriginalExtent = _extent;
            FActualExtent = _extent;
            FWidth = _width;
            FHeight = _height;
            FChanged = false;
        }

        public void Reset(DRAROVEL_ViewerWndHelperRun _run)
        {
            Reset(_run.Extent, _run.Width, _run.Height);
        }

        /// <summary>
        /// Hands the extent that the gestures reached to the viewer.
        /// </summary>
        public void SetVisibleExtent()
        {
            if (!FChanged)
                return;
            FChanged = false;
            FViewer.VisibleExtent = FActualExtent;
        }

        public void DoFullExtent()
        {
            FActualExtent = FViewer.Extent;
            FChanged = false;
        }

        #endregion

        #region transformations by the displayed extent

        private double resolution()
        {
            return FWidth > 0 ? (FActualExtent.XMax - FActualExtent.XMin) / FWidth : 1;
        }

        public DRAROVEL_Point ScreenToMapEx(DRAROVEL_Point _pt)
        {
            double res = resolution();
            return new DRAROVEL_Point(FActualExtent.XMin + _pt.X * res, FActualExtent.YMax - _pt.Y * res);
        }

        public DRAROVEL_Point MapToScreenEx(DRAROVEL_Point _ptg)
        {
            double res = resolution();
            return new DRAROVEL_Point((_ptg.X - FActualExtent.XMin) / res, (FActualExtent.YMax - _ptg.Y) / res);
        }

        public DRAROVEL_Point ScreenToMap(Point _pt)
        {
            return ScreenToMapEx(new DRAROVEL_Point(_pt.X, _pt.Y));
        }

        public Point MapToScreen(DRAROVEL_Point _ptg)
        {
            DRAROVEL_Point pt = MapToScreenEx(_ptg);
            return new Point((int)Math.Round(pt.X), (int)Math.Round(pt.Y));
        }

        public DRAROVEL_Point3D ScreenToMap3D(Point _pt)
        {
            DRAROVEL_Point ptg = ScreenToMap(_pt);
            DRAROVEL_Point3D res = new DRAROVEL_Point3D();
            res.X = ptg.X;
            res.Y = ptg.Y;
            return res;
        }

        public Point MapToScreen3D(DRAROVEL_Point3D _ptg)
        {
            return MapToScreen(new DRAROVEL_Point(_ptg.X, _ptg.Y));
        }

        public DRAROVEL_Extent ScreenToMapRect(Rectangle _rct)
        {
            DRAROVEL_Point a = ScreenToMap(new Point(_rct.Left, _rct.Bottom));
            DRAROVEL_Point b = ScreenToMap(new Point(_rct.Right, _rct.Top));
            return new DRAROVEL_Extent(a.X, a.Y, b.X, b.Y);
        }

        public Rectangle MapToScreenRect(DRAROVEL_Extent _rct)
        {
            Point a = MapToScreen(new DRAROVEL_Point(_rct.XMin, _rct.YMax));
            Point b = MapToScreen(new DRAROVEL_Point(_rct.XMax, _rct.YMin));
            return Rectangle.FromLTRB(a.X, a.Y, b.X, b.Y);
        }

        /// <summary>
        /// Where the last drawn map lies on the screen for the displayed extent; _scale scales the
        /// rectangle (1 for screen pixels).
        /// </summary>
        public Rectangle ScaledRect(float _scale)
        {
            Rectangle r = MapToScreenRect(FOriginalExtent);
            return Rectangle.FromLTRB((int)Math.Round(r.Left * _scale), (int)Math.Round(r.Top * _scale),
                                      (int)Math.Round(r.Right * _scale), (int)Math.Round(r.Bottom * _scale));
        }

        /// <summary>
        /// Where a bitmap of _width x _height pixels that shows _extent lies on the screen for the
        /// displayed extent; _scale scales the rectangle (1 for screen pixels).
        /// </summary>
        public Rectangle ScaledRect(DRAROVEL_Extent _extent, int _width, int _height, float _scale)
        {
            return ScaledRect(FActualExtent, _extent, _width, _height, _scale);
        }

        /// <summary>
        /// As ScaledRect, for the displayed extent _actual.
        /// </summary>
        public Rectangle ScaledRect(DRAROVEL_Extent _actual, DRAROVEL_Extent _extent, int _width, int _height,
                                    float _scale)
        {
            double res = FWidth > 0 ? (_actual.XMax - _actual.XMin) / FWidth : 1;
            if (res == 0)
                res = 1;
            double l = (_extent.XMin - _actual.XMin) / res;
            double t = (_actual.YMax - _extent.YMax) / res;
            double r = (_extent.XMax - _actual.XMin) / res;
            double b = (_actual.YMax - _extent.YMin) / res;
            return Rectangle.FromLTRB((int)Math.Round(l * _scale), (int)Math.Round(t * _scale),
                                      (int)Math.Round(r * _scale), (int)Math.Round(b * _scale));
        }

        #endregion

        #region gestures

        /// <summary>
        /// A touch gesture starts: as a press, from the extent shown now.
        /// </summary>
        public void GestureBegin()
        {
            FGestureState.GestureCnt = 0;
            FGestureActive = true;
            doGestureStart();
        }

        /// <summary>
        /// The running press moved on: it no longer ends as a long tap.
        /// </summary>
        public void GestureCancelLongTap()
        {
            FGestureState.DownTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// A drag starts from the extent shown at the press.
        /// </summary>
        protected override void doGestureStart()
        {
            FDownExtent = FActualExtent;
        }

        /// <summary>
        /// Moves the displayed extent by the pixels the pointer travelled since the press (start
        /// minus current).
        /// </summary>
        public void DoDrag(int _dx, int _dy)
        {
            UpdateCancel();
            FGestureState.GestureCnt++;
            double res = FWidth > 0 ? (FDownExtent.XMax - FDownExtent.XMin) / FWidth : 1;
            FActualExtent = new DRAROVEL_Extent(FDownExtent.XMin + _dx * res, FDownExtent.YMin - _dy * res,
                                                FDownExtent.XMax + _dx * res, FDownExtent.YMax - _dy * res);
            FChanged = true;
        }

        /// <summary>
        /// Zooms the displayed extent by _zoom (above 1 zooms in) around the screen point, which
        /// keeps its map position.
        /// </summary>
        public void DoZoom(double _x, double _y, double _zoom, bool _animate, bool _final)
        {
            if (_zoom <= 0)
                return;
            UpdateCancel();
            FGestureState.GestureCnt++;
            DRAROVEL_Point p = ScreenToMapEx(new DRAROVEL_Point(_x, _y));
            FActualExtent = new DRAROVEL_Extent(p.X - (p.X - FActualExtent.XMin) / _zoom,
                                                p.Y - (p.Y - FActualExtent.YMin) / _zoom,
                                                p.X + (FActualExtent.XMax - p.X) / _zoom,
                                                p.Y + (FActualExtent.YMax - p.Y) / _zoom);
            FChanged = true;
        }

        /// <summary>
        /// Zooms to the screen window between the two corners.
        /// </summary>
        public void DoZoom(int _x1, int _y1, int _x2, int _y2)
        {
            if ((_x1 == _x2) || (_y1 == _y2))
                return;
            UpdateCancel();
            FGestureState.GestureCnt++;
            FActualExtent = ScreenToMapRect(Rectangle.FromLTRB(Math.Min(_x1, _x2), Math.Min(_y1, _y2),
                                                               Math.Max(_x1, _x2), Math.Max(_y1, _y2)));
            FChanged = true;
        }

        /// <summary>
        /// Ends a drag or zoom; the displayed extent already stands where the gesture left it, so
        /// no animation is run.
        /// </summary>
        public void FitScreenAnimation()
        {
        }

        #endregion

        #region updates

        /// <summary>
        /// Starts an update run after a short delay; a further request within the delay restarts it.
        /// </summary>
        public void UpdateDelayed()
        {
            lock (FLock)
            {
                FDesiredExtent = FActualExtent;
                if (FTimer == null)
                    FTimer = new Timer(_ => run(), null, (int)DelayedTime, Timeout.Infinite);
                else
                    FTimer.Change((int)DelayedTime, Timeout.Infinite);
            }
        }

        private void run()
        {
            DRAROVEL_ViewerWndHelperRun r;
            lock (FLock)
            {
                // The pending request is now running.
                if (FTimer != null)
                {
                    FTimer.Dispose();
                    FTimer = null;
                }
                if (FRun != null)
                    FRun.Break();
                FDesiredExtent = default(DRAROVEL_Extent);
                r = new DRAROVEL_ViewerWndHelperRun(synchronize);
                FRun = r;
            }
            try
            {
                if (FOnRun != null)
                    FOnRun(this, r);
            }
            finally
            {
                lock (FLock)
                {
                    if (FRun == r)
                        FRun = null;
                }
            }
        }

        /// <summary>
        /// Runs the update now, in place of a pending one.
        /// </summary>
        public void UpdateImmediate()
        {
            lock (FLock)
            {
                FDesiredExtent = FActualExtent;
            }
            run();
        }

        /// <summary>
        /// True while an update waits for its delay or runs.
        /// </summary>
        public bool UpdatePending()
        {
            lock (FLock)
            {
                return (FTimer != null) || (FRun != null);
            }
        }

        /// <summary>
        /// Drops a pending update and breaks the running one.
        /// </summary>
        public void UpdateCancel()
        {
            UpdateCancelOptional();
        }

        /// <summary>
        /// As UpdateCancel; true when there was an update to cancel.
        /// </summary>
        public bool UpdateCancelOptional()
        {
            bool res = false;
            lock (FLock)
            {
                FDesiredExtent = default(DRAROVEL_Extent);
                if (FTimer != null)
                {
                    FTimer.Dispose();
                    FTimer = null;
                    res = true;
                }
                if (FRun != null)
                {
                    FRun.Break();
                    FRun = null;
                    res = true;
                }
            }
            return res;
        }

        private void synchronize(DRAROVEL_ViewerWndHelperRun _run, bool _final)
        {
            if (FOnSynchronize != null)
                FOnSynchronize(this, _run, _final);
        }

        #endregion
    }
}
