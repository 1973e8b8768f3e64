using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

using LorlaRel.RENNORIX ;
using Forms = System.Windows.Forms ;
using Imaging = System.Drawing.Imaging ;
using SD = System.Drawing ;
using WF = System.Windows.Forms;

namespace LorlaRel.RENNORIX.WPF
{
    #region DraroVel_TemplateProducerRoutedEventArgs

    /// <summary>
    /// DRAROVEL_TemplateProducerRoutedEvent arguments.
    /// </summary>
    public class DRAROVEL_TemplateProducerRoutedEventArgs : RoutedEventArgs
    {
        internal string token; //< token

        /// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_event">routed event</param>
		/// <param name="_token">token</param>
        public DRAROVEL_TemplateProducerRoutedEventArgs(
            RoutedEvent _event,
            string _token
        )
            : base(_event)
        {
            // The token is stored unchanged and may be null.
            token = _token;
        }

        /// <summary>
        /// String token.
        /// </summary>
        public string Token
        {
            get
            {
                return token;
            }
        }
    }
    #endregion DRAROVEL_TemplateProducerRoutedEventArgs

    #region DRAROVEL_EditorSnapPointRoutedEventArgs

    /// <summary>
    /// DRAROVEL_EditorSnapPointRoutedEvent arguments.
    /// </summary>
    public class DRAROVEL_EditorSnapPointRoutedEventArgs : RoutedEventArgs
    {
        internal DRAROVEL_Point3D  ptg; //< point
        internal double        prec; //< precision
        internal DRAROVEL_Point3D  proj; //< projection point
        internal double        dist; //< distance

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_EditorSnapPointRoutedEventArgs(
            RoutedEvent _event,
            DRAROVEL_Point3D _ptg,
            double _prec,
            DRAROVEL_Point3D _proj,
            double _dist
        )
            : base(_event)
        {
            // Ptg and Prec describe the original request and stay read-only after construction.
            ptg = _ptg;
            prec = _prec;
            proj = _proj;
            dist = _dist;
        }

        /// <summary>
        /// Snapping point.
        /// </summary>
        public DRAROVEL_Point3D   Ptg
        {
            get
            {
                return ptg;
            }
        }

        /// <summary>
        /// Snapping precision.
        /// </summary>
        public double         Prec
        {
            get
            {
                return prec;
            }
        }

        /// <summary>
        /// Projection point.
        /// </summary>
        public DRAROVEL_Point3D   Proj
        {
            get
            {
                return proj;
            }
            // Handlers may replace the projection point. The setter lets a snapping handler hand
            // its own snapped location back to the raiser of the event.
            set
            {
                // The value is stored as given, with no check against Prec or Dist; keeping the
                // two consistent is left to the handler.
                proj = value;
            }
        }

        /// <summary>
        /// Distance from original point.
        /// </summary>
        public double         Dist
        {
            get
            {
                return dist;
            }
            // This is writable alongside Proj so that a handler choosing a different snap target
            // can also report the distance that goes with it.
            set
            {
                dist = value;
            }
        }
    }
    #endregion DRAROVEL_EditorSnapPointRoutedEventArgs

    #region DRAROVEL_EditorPointChangeRoutedEventArgs

    /// <summary>
    /// DRAROVEL_EditorPointChangeRoutedEvent arguments.
    /// </summary>
    public class DRAROVEL_EditorPointChangeRoutedEventArgs : RoutedEventArgs
    {
        internal DRAROVEL_Point3D       ptg; //< point
        internal DRAROVEL_EditorOperation operation; //< operation
        internal DRAROVEL_Point3D       proj; //< projection point

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_EditorPointChangeRoutedEventArgs(
            RoutedEvent _event,
            DRAROVEL_Point3D _ptg,
            DRAROVEL_EditorOperation _operation,
            DRAROVEL_Point3D _proj
        )
            : base(_event)
        {
            ptg = _ptg;
            operation = _operation;
            proj = _proj;
        }

        /// <summary>
        /// Editor operation point.
        /// </summary>
        public DRAROVEL_Point3D       Ptg
        {
            get
            {
                return ptg;
            }
        }

        /// <summary>
        /// Editor operation.
        /// </summary>
        public DRAROVEL_EditorOperation Operation
        {
            get
            {
                return operation;
            }
        }

        /// <summary>
        /// Projection point.
        /// </summary>
        public DRAROVEL_Point3D       Proj
        {
            get
            {
                return proj;
            }
            // This is the only writable member, so a handler can adjust only where the edited
            // point lands. The original point and the operation stay read-only.
            set
            {
                proj = value;
            }
        }
    }
    #endregion DRAROVEL_EditorPointChangeRoutedEventArgs

    #region DRAROVEL_EditorPointEditingRoutedEventArgs

    /// <summary>
    /// DRAROVEL_EditorPointEditingRoutedEvent arguments.
    /// </summary>
    public class DRAROVEL_EditorPointEditingRoutedEventArgs : RoutedEventArgs
    {
        internal DRAROVEL_Point3D     ptg; //< point
        internal System.Drawing.Point point; //< screen position

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_EditorPointEditingRoutedEventArgs(
            RoutedEvent _event,
            DRAROVEL_Point3D _ptg,
            System.Drawing.Point _pt
        )
            : base(_event)
        {
            ptg = _ptg;
            point = _pt;
        }

        /// <summary>
        /// Editor operation point.
        /// </summary>
        public DRAROVEL_Point3D     Ptg
        {
            get
            {
                return ptg;
            }
        }

        /// <summary>
        /// Screen position.
        /// </summary>
        public System.Drawing.Point Point
        {
            get
            {
                return point;
            }
            // The screen position may be overwritten by a handler, while the map point Ptg stays
            // fixed as it was passed in.
            set
            {
                point = value;
            }
        }
    }
    #endregion DRAROVEL_EditorPointEditingRoutedEventArgs

    #region DRAROVEL_RendererRoutedEventArgs

    /// <summary>
    /// DRAROVEL_RendererRoutedEventArgs.
    /// </summary>
    public class DRAROVEL_RendererRoutedEventArgs : RoutedEventArgs
    {
        internal DRAROVEL_RendererAbstract renderer; //< renderer
        internal DRAROVEL_DrawMode         drawMode; //< draw mode

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_event">routed event</param>
        /// <param name="_renderer">renderer</param>
        /// <param name="_mode">draw mode</param>
        public DRAROVEL_RendererRoutedEventArgs(
            RoutedEvent _event,
            DRAROVEL_RendererAbstract _renderer,
            DRAROVEL_DrawMode _mode
        )
            : base(_event)
        {
            // The renderer reference is stored, not copied, so handlers work on the same renderer
            // object that is drawing.
            renderer = _renderer;
            drawMode = _mode;
        }

        /// <summary>
        /// Renderer.
        /// </summary>
        public DRAROVEL_RendererAbstract Renderer
        {
            get
            {
                return renderer;
            }
        }

        /// <summary>
        /// Draw mode.
        /// </summary>
        public DRAROVEL_DrawMode DrawMode
        {
            get
            {
                return drawMode;
            }
        }
    }
    #endregion DRAROVEL_RendererRoutedEventArgs

    #region DRAROVEL_PaintRoutedEventArgs

    /// <summary>
    /// DRAROVEL_PaintRoutedEventArgs.
    /// </summary>
    public class DRAROVEL_PaintRoutedEventArgs : RoutedEventArgs
    {
        internal object context; //< paint context

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_event">routed event</param>
        /// <param name="_context">paint context</param>
        public DRAROVEL_PaintRoutedEventArgs(
            RoutedEvent _event,
            object _context
        )
            : base(_event)
        {
            // Null is stored as given; nothing here requires a context to exist.
            context = _context;
        }

        /// <summary>
        /// Paint context.
        /// </summary>
        public Object Context
        {
            // The context is untyped. Handlers must cast it to the concrete type supplied by the
            // renderer in use.
            get { return context; }
        }
    }
    #endregion DRAROVEL_PaintRoutedEventArgs

    #region DRAROVEL_TapRoutedEventArgs

    /// <summary>
    /// DRAROVEL_TapRoutedEventArgs.
    /// </summary>
    public class DRAROVEL_TapRoutedEventArgs : RoutedEventArgs
    {
        internal System.Windows.Input.MouseButton button ; //< pressed button
        internal System.Windows.Input.ModifierKeys shifts; //< shift states

        /// <summary>
        /// These are doubles in the coordinate space supplied by the raiser. No conversion happens
        /// here.
        /// </summary>
        internal double x;   //< X coordinate
        internal double y;    //< Y coordinate

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_TapRoutedEventArgs(
            RoutedEvent _event,
            System.Windows.Input.MouseButton _button,
            System.Windows.Input.ModifierKeys _shifts,
            double _x,
            double _y
        )
            : base(_event)
        {
            button = _button;
            shifts = _shifts;
            x = _x;
            y = _y;
        }

        /// <summary>
        /// Pressed button.
        /// </summary>
        public System.Windows.Input.MouseButton Button
        {
            get
            {
                return button;
            }
        }

        /// <summary>
        /// Shift state.
        /// </summary>
        public System.Windows.Input.ModifierKeys ShiftState
        {
            get
            {
                return shifts;
            }
        }

        /// <summary>
        /// X coordinate.
        /// </summary>
        public double X
        {
            get
            {
                return x;
            }
        }

        /// <summary>
        /// Y coordinate.
        /// </summary>
        public double Y
        {
            get
            {
                return y;
            }
        }
    }
    #endregion DRAROVEL_TapRoutedEventArgs

    #region KeyRoutedEventArgs

    /// <summary>
    /// KeyRoutedEventArgs.
    /// </summary>
    public class KeyRoutedEventArgs : RoutedEventArgs
    {
        internal bool alt ;             //< alt state
        internal bool ctrl;             //< ctrl state
        internal Keys keyCode;          //< key code
        internal Keys keyData;          //< key data
        internal int  keyValue;         //< key value
        internal Keys modifiers;        //< shift states
        internal bool shift ;           //< shift state
        internal bool suppressKeyPress; //< suppress key press

        /// <summary>
        /// Constructor.
        /// </summary>
        public KeyRoutedEventArgs( bool     _alt, bool   _ctrl, Keys _keyc, Keys _keyd,
                                   int      _keyv, Keys _mods, bool _shft, bool _supp )
            : base()
        {
            // All values are copied as given, with no check between them. Keeping KeyData,
            // KeyCode, Modifiers and the Alt/Ctrl/Shift flags consistent is the caller's job.
            alt              = _alt     ;
            ctrl             = _ctrl    ;
            keyCode          = _keyc    ;
            keyData          = _keyd    ;
            keyValue         = _keyv    ;
            modifiers        = _mods    ;
            shift            = _shft    ;
            suppressKeyPress = _supp    ;
        }

        /// <summary>
        /// Alt state
        /// </summary>
        public bool Alt
        {
            get
            {
                return alt;
            }
        }

        /// <summary>
        /// Ctrl state.
        /// </summary>
        public bool Control
        {
            get
            {
                return ctrl ;
            }
        }

        /// <summary>
        /// Key code.
        /// </summary>
        public Forms.Keys KeyCode
        {
            get
            {
                return keyCode ;
            }
        }

        /// <summary>
        /// Key data.
        /// </summary>
        public Forms.Keys KeyData
        {
            get
            {
                return keyData ;
            }
        }

        /// <summary>
        /// Key value.
        /// </summary>
        public int KeyValue
        {
            get
            {
                return keyValue ;
            }
        }

        /// <summary>
        /// Key modifiers.
        /// </summary>
        public Forms.Keys Modifiers
        {
            get
            {
                return modifiers ;
            }
        }

        /// <summary>
        /// Shift state.
        /// </summary>
        public bool Shift
        {
            get
            {
                return shift ;
            }
        }

        /// <summary>
        /// Suppress key pressing.
        /// </summary>
        public bool SuppressKeyPress
        {
            get
            {
                return suppressKeyPress ;
            }

            // Handlers set this to ask that the key press be suppressed. The flag is only stored
            // here, and acting on it is up to the code that raised the event.
            set
            {
                suppressKeyPress = value ;
            }
        }
    }
    #endregion KeyRoutedEventArgs

    #region KeyPressRoutedEventArgs

    /// <summary>
    /// KeyPressRoutedEventArgs.
    /// </summary>
    public class KeyPressRoutedEventArgs : RoutedEventArgs
    {
        internal char   keyChar ;       //< char

        /// <summary>
        /// Constructor.
        /// </summary>
        public KeyPressRoutedEventArgs( char     _char      )
            : base()
        {
            keyChar = _char ;
        }

        /// <summary>
        /// Char.
        /// </summary>
        public char KeyChar
        {
            get
            {
                return keyChar ;
            }

            // The character may be replaced by a handler, so code reading it after the event is
            // raised sees the handler's value.
            set
            {
                keyChar = value ;
            }
        }
    }
    #endregion KeyPressRoutedEventArgs

    #region HostMouseEventArgs

    /// <summary>
    /// MouseEventArgs.
    /// </summary>
    public class HostMouseEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Batch of arguments.
        /// </summary>
        protected internal Forms.MouseEventArgs cargs ;

        /// <summary>
        /// Batch of arguments.
        /// </summary>
        protected internal System.Windows.Input.MouseEventArgs hargs ;

        /// <summary>
        /// Device
        /// </summary>
        public System.Windows.Input.InputDevice Device
        {
            get
            {
                // All WPF-side members forward to hargs without a null check, so a null _hargs
                // makes each of them throw on access.
                return hargs.Device ;
            }
        }

        /// <summary>
        /// Button state.
        /// </summary>
        public System.Windows.Input.MouseButtonState LeftButton
        {
            get
            {
                return hargs.LeftButton ;
            }
        }

        /// <summary>
        /// Button state.
        /// </summary>
        public System.Windows.Input.MouseButtonState MiddleButton
        {
            get
            {
                return hargs.MiddleButton ;
            }
        }

        /// <summary>
        /// Device.
        /// </summary>
        public System.Windows.Input.MouseDevice MouseDevice
        {
            get
            {
                return hargs.MouseDevice;
            }
        }

        /// <summary>
        /// Button state.
        /// </summary>
        public System.Windows.Input.MouseButtonState RightButton
        {
            get
            {
                return hargs.RightButton ;
            }
        }

        /// <summary>
        /// Device.
        /// </summary>
        public System.Windows.Input.StylusDevice StylusDevice
        {
            get
            {
                return hargs.StylusDevice ;
            }
        }

        /// <summary>
        /// Timestamp.
        /// </summary>
        public int TimeStamp
        {
            get
            {
                // This forwards the WPF input timestamp unchanged. It is an int tick value, not a
                // DateTime.
                return hargs.Timestamp ;
            }
        }

        /// <summary>
        /// Button state.
        /// </summary>
        public System.Windows.Input.MouseButtonState XButton1
        {
            get
            {
                return hargs.XButton1;
            }
        }

        /// <summary>
        /// Button state.
        /// </summary>
        public System.Windows.Input.MouseButtonState XButton2
        {
            get
            {
                return hargs.XButton2;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HostMouseEventArgs(
            System.Windows.Input.MouseEventArgs          _hargs
        )
            : base()
        {
            // This constructor leaves cargs null on purpose. Every member that reads cargs checks
            // for null, while members that read hargs rely on it being non-null.
            cargs = null        ;
            hargs = _hargs      ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HostMouseEventArgs(
            Forms.MouseEventArgs      _cargs,
            System.Windows.Input.MouseEventArgs       _hargs
        )
            : base()
        {
            // Both argument sets are kept side by side. The button state, devices and timestamp
            // are read from hargs; the click count and wheel delta are read from cargs.
            cargs = _cargs      ;
            hargs = _hargs      ;
        }

    }
    #endregion HostMouseEventArgs


    #region HostMouseButtonEventArgs

    /// <summary>
    /// MouseButtonEventArgs.
    /// </summary>
    public class HostMouseButtonEventArgs : HostMouseEventArgs
    {
        /// <summary>
        /// Button state.
        /// </summary>
        public System.Windows.Input.MouseButtonState ButtonState
        {
            get
            {
                // The hosted WPF arguments must be a MouseButtonEventArgs for this to work. If
                // they are not, the "as" cast yields null and reading ButtonState throws a
                // NullReferenceException.
                return ( hargs as MouseButtonEventArgs ).ButtonState ;
            }
        }

        /// <summary>
        /// Button state.
        /// </summary>
        public System.Windows.Input.MouseButton ChangedButton
        {
            get
            {
                // This needs the same precondition as ButtonState: hargs must be a
                // MouseButtonEventArgs, or the null result of the cast throws here.
                return ( hargs as MouseButtonEventArgs ).ChangedButton ;
            }
        }

        /// <summary>
        /// Number of mouse-button clicks.
        /// </summary>
        public int ClickCount
        {
            get
            {
                // The click count comes from the Windows Forms arguments when present, otherwise
                // from the hosted WPF button arguments. If neither supplies one, this reports 0
                // rather than throwing.
                System.Windows.Input.MouseButtonEventArgs bargs = hargs as System.Windows.Input.MouseButtonEventArgs ;
                return cargs != null ? cargs.Clicks : ( bargs != null ? bargs.ClickCount : 0 ) ;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HostMouseButtonEventArgs(
            System.Windows.Input.MouseEventArgs          _hargs
        )
            : base( _hargs )
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HostMouseButtonEventArgs(
            Forms.MouseEventArgs      _cargs,
            System.Windows.Input.MouseEventArgs       _hargs
        )
            : base( _cargs, _hargs )
        {
        }
    }
    #endregion HostMouseButtonEventArgs


    #region HostMouseWheelEventArgs

    /// <summary>
    /// MouseWheelEventArgs.
    /// </summary>
    public class HostMouseWheelEventArgs : HostMouseEventArgs
    {
        /// <summary>
        /// A signed count of the number of detents the wheel has rotated.
        /// </summary>
        public int Delta
        {
            get
            {
                // The wheel delta is read from the Windows Forms arguments when present, otherwise
                // from the hosted WPF wheel arguments. If neither supplies one, this reports 0.
                System.Windows.Input.MouseWheelEventArgs wargs = hargs as System.Windows.Input.MouseWheelEventArgs ;
                return cargs != null ? cargs.Delta : ( wargs != null ? wargs.Delta : 0 ) ;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HostMouseWheelEventArgs(
            System.Windows.Input.MouseEventArgs          _hargs
        )
            : base( _hargs )
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HostMouseWheelEventArgs(
            Forms.MouseEventArgs      _cargs,
            System.Windows.Input.MouseEventArgs       _hargs
        )
            : base( _cargs, _hargs )
        {
        }
    }
    #endregion HostMouseWheelEventArgs

}
