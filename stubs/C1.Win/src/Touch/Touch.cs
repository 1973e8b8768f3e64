// Stand-in for C1.Win.Touch, the vendor's touch and pen input layer (Windows touch/pointer messages), which this
// machine does not have. The processor takes no message and never raises a touch event; mouse input stays as it is.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.Touch
{
    [Flags]
    public enum Manipulations
    {
        None = 0,
        TranslateX = 1,
        TranslateY = 2,
        Translate = TranslateX | TranslateY,
        Scale = 4,
        Rotate = 8,
    }

    /// <summary>An element that takes the manipulations (drags, pinches) that start on it.</summary>
    public interface ITouchDestination
    {
        void StartManipulation(TouchManipulation manipulation);

        void ProcessManipulation(TouchManipulation manipulation);
    }

    /// <summary>Finds the destination under a point of the control.</summary>
    public delegate ITouchDestination TouchHitTest(int x, int y);

    public class ManipulationConfiguration
    {
        public Manipulations SupportedManipulations { get; set; }

        public bool AllowPanningFeedback { get; set; }

        public float TranslationDeceleration { get; set; }

        public bool UseRails { get; set; }
    }

    /// <summary>The transform accumulated since the manipulation started.</summary>
    public class ManipulationTransform
    {
        public float Scale { get; set; } = 1f;

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }
    }

    public class TouchManipulation
    {
        public ManipulationConfiguration Configuration { get; } = new ManipulationConfiguration();

        public ManipulationTransform Transform { get; } = new ManipulationTransform();

        public float OriginX { get; set; }

        public float OriginY { get; set; }

        public bool End { get; set; }

        public float OverpanOffsetX { get; set; }

        public float OverpanOffsetY { get; set; }
    }

    public class TouchEventArgs : EventArgs
    {
        public int X { get; set; }

        public int Y { get; set; }

        public bool FromPen { get; set; }
    }

    public class QueryStatusEventArgs : TouchEventArgs
    {
        public bool AllowPressAndHold { get; set; }
    }

    /// <summary>Turns the touch messages of a control into manipulations and tap events.</summary>
    public class TouchProcessor
    {
        private readonly Control _control;
        private readonly TouchHitTest _hitTest;

        public TouchProcessor(Control control, TouchHitTest hitTest)
        {
            _control = control;
            _hitTest = hitTest;
        }

        /// <summary>Whether the Windows 8 pointer messages are there (never, on this machine).</summary>
        public static bool IsWindows8
        {
            get { return false; }
        }

        /// <summary>Now, in 100 ns ticks.</summary>
        public static long GetTimestamp()
        {
            return (long)(Stopwatch.GetTimestamp() * (10000000.0 / Stopwatch.Frequency));
        }

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<QueryStatusEventArgs> QueryStatus;

        public event EventHandler<TouchEventArgs> Tap;

        public event EventHandler<TouchEventArgs> MissedTap;

        public event EventHandler<TouchEventArgs> SecondaryTap;

        public event EventHandler<TouchEventArgs> DoubleTap;

        public bool UseTimerForInertia { get; set; }

        public bool InertiaIsRunning
        {
            get { return false; }
        }

        public float DpiX { get; private set; } = 96f;

        public float DpiY { get; private set; } = 96f;

        public void SetDpi(float dpiX, float dpiY)
        {
            DpiX = dpiX;
            DpiY = dpiY;
        }

        /// <summary>Takes a window message; true when it was a touch message and is consumed.</summary>
        public bool HandleMessage(ref Message m)
        {
            return false;
        }

        /// <summary>Whether a mouse message of now was made from touch input (no touch here).</summary>
        public bool GuessFromTouch(long timestamp)
        {
            return false;
        }

        public bool GuessFromTouch(Point location, long timestamp)
        {
            return false;
        }

        public void ProcessTimerTick(long timestamp)
        {
        }

        /// <summary>Ends the manipulations in progress (there are none).</summary>
        public void CompleteAll()
        {
        }
    }
}
