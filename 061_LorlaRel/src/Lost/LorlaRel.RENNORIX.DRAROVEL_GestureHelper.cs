using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Pointer gestures of a control (the legend; the viewer window through DRAROVEL_ViewerWndHelper):
    /// it keeps GestureState from the presses, moves and releases it is fed. A press released
    /// without movement and without a drag or zoom in between is a tap; the tap event then reads
    /// GestureState.DownCount (1 single, 2 double, 3 long).
    /// </summary>
    public class DRAROVEL_GestureHelper : DRAROVEL_ObjectDisposable
    {
        protected const int DOUBLE_TAP_TIME = 500;   // ms between two presses of a double tap
        protected const int LONG_TAP_TIME = 800;     // ms a press is held for a long tap
        protected const double TAP_DISTANCE = 4;     // pixels a tap may move

        protected readonly object FOwner;
        private readonly DRAROVEL_GestureHelperSimpleEvent FOnTap;
        protected DRAROVEL_GestureState FGestureState;
        protected bool FGestureActive;
        private long FLastDownTime;

        public DRAROVEL_GestureHelper(object _owner, DRAROVEL_GestureHelperSimpleEvent _tap)
            : base()
        {
            FOwner = _owner;
            FOnTap = _tap;
        }

        public DRAROVEL_GestureState GestureState { get { return FGestureState; } }

        private static long now()
        {
            return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
        }

        private void setButtons(bool _shift, bool _alt, bool _ctrl, bool _left, bool _right,
                                bool _middle, bool _touch, bool _pen)
        {
            FGestureState.Shift = _shift;
            FGestureState.Alt = _alt;
            FGestureState.Ctrl = _ctrl;
            FGestureState.Left = _left;
            FGestureState.Right = _right;
            FGestureState.Middle = _middle;
            FGestureState.Touch = _touch;
            FGestureState.Pen = _pen;
        }

        /// <summary>
        /// True while a press has started a drag or zoom.
        /// </summary>
        public bool GestureActive()
        {
            return FGestureActive && FGestureState.GestureCnt > 0;
        }

        /// <summary>
        /// True while the pointer has not left the tap distance since the press.
        /// </summary>
        public bool GestureNoMovement()
        {
            return FGestureState.MoveDelta <= TAP_DISTANCE;
        }

        /// <summary>
        /// Called when a press starts a gesture.
        /// </summary>
        protected virtual void doGestureStart()
        {
        }

        public void GestureMouseDown(bool _shift, bool _alt, bool _ctrl, bool _left, bool _right,
                                     bool _middle, bool _touch, bool _pen, double _x, double _y)
        {
            long t = now();
            // A second press soon after the first, near it, makes a double tap.
            bool second = (t - FLastDownTime <= DOUBLE_TAP_TIME) && (FGestureState.DownCount == 1) &&
                          (Math.Abs(_x - FGestureState.DownX) <= TAP_DISTANCE) &&
                          (Math.Abs(_y - FGestureState.DownY) <= TAP_DISTANCE);
            setButtons(_shift, _alt, _ctrl, _left, _right, _middle, _touch, _pen);
            FGestureState.DownX = _x;
            FGestureState.DownY = _y;
            FGestureState.DownTime = t;
            FGestureState.DownCount = second ? 2u : 1u;
            FGestureState.MoveDelta = 0;
            FGestureState.GestureCnt = 0;
            FLastDownTime = t;
            FGestureActive = true;
            doGestureStart();
        }

        public void GestureMouseDown(bool _shift, bool _alt, bool _ctrl, bool _left, bool _right,
                                     bool _middle, double _x, double _y)
        {
            GestureMouseDown(_shift, _alt, _ctrl, _left, _right, _middle, false, false, _x, _y);
        }

        public void GestureMouseMove(bool _shift, bool _alt, bool _ctrl, bool _left, bool _right,
                                     bool _middle, bool _touch, bool _pen, double _x, double _y)
        {
            if (!FGestureActive)
                return;
            setButtons(_shift, _alt, _ctrl, _left, _right, _middle, _touch, _pen);
            double d = Math.Max(Math.Abs(_x - FGestureState.DownX), Math.Abs(_y - FGestureState.DownY));
            if (d > FGestureState.MoveDelta)
                FGestureState.MoveDelta = d;
        }

        public void GestureMouseMove(bool _shift, bool _alt, bool _ctrl, bool _left, bool _right,
                                     bool _middle, double _x, double _y)
        {
            GestureMouseMove(_shift, _alt, _ctrl, _left, _right, _middle, false, false, _x, _y);
        }

        /// <summary>
        /// A move reported by touch input.
        /// </summary>
        public void GestureMouseMoveEx(bool _shift, bool _alt, bool _ctrl, bool _left, bool _right,
                                       bool _middle, double _x, double _y)
        {
            GestureMouseMove(_shift, _alt, _ctrl, _left, _right, _middle, true, false, _x, _y);
        }

        /// <summary>
        /// Ends the press; one that stayed in place and started no drag or zoom is a tap, and one held
        /// long enough is a long tap.
        /// </summary>
        public void GestureMouseUp(bool _shift, bool _alt, bool _ctrl, bool _left, bool _right,
                                   bool _middle, bool _touch, bool _pen, double _x, double _y)
        {
            if (!FGestureActive)
                return;
            GestureMouseMove(_shift, _alt, _ctrl, _left, _right, _middle, _touch, _pen, _x, _y);
            FGestureActive = false;
            if ((FGestureState.GestureCnt != 0) || !GestureNoMovement())
                return;
            if ((FGestureState.DownCount == 1) && (now() - FGestureState.DownTime >= LONG_TAP_TIME))
                FGestureState.DownCount = 3;
            if (FOnTap != null)
                FOnTap(this);
        }

        public void GestureMouseUp(bool _shift, bool _alt, bool _ctrl, bool _left, bool _right,
                                   bool _middle, double _x, double _y)
        {
            GestureMouseUp(_shift, _alt, _ctrl, _left, _right, _middle, false, false, _x, _y);
        }

        /// <summary>
        /// The control reported a double click: the current press counts as the second of two.
        /// </summary>
        public void GestureDoubleClick()
        {
            FGestureState.DownCount = 2;
        }

        /// <summary>
        /// Ends a gesture the control broke off (a drag, a zoom or a lost capture).
        /// </summary>
        public void GestureEnd(bool _animate)
        {
            FGestureActive = false;
        }
    }
}
