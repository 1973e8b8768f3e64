/*
 * Hosts a WinForms attribute-editor control inside a WPF UserControl and turns its input into WPF
 * routed events. The constructor registers eight static bubbling routed events, creates the inner
 * control, attaches it to the Host unless in design mode, and subscribes to ten of its mouse and
 * key events. Each public method and property passes straight through to the inner control, so the
 * wrapper holds no editor state of its own. When the inner control fires a mouse event, the
 * matching _Host handler raises the standard UIElement event. For down, up, move, wheel and
 * double-click it then raises an extra Alt event built from both the WinForms and the WPF
 * arguments. Key events raise only the custom events declared here.
 */
using avEuQsNX65nYF5N6Zc;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using LorlaRel.RENNORIX;
using wf = System.Windows.Forms;

namespace LorlaRel.RENNORIX.WPF
{
    public partial class DRAROVEL_ControlAttributes : UserControl
    {
        /// <summary>
        /// The hosted WinForms editor. Every public member of this wrapper reads, writes or calls
        /// it, and it is assigned in the constructor before any event subscription.
        /// </summary>
        internal global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes control;
        /// <summary>
        /// These eight routed-event identifiers are static and shared by all instances. They are
        /// filled by the first constructor that runs and then used by the add/remove accessors and
        /// the _Host handlers below.
        /// </summary>
        internal static RoutedEvent mouseDoubleClickAltRoutedEvent;
        internal static RoutedEvent mouseDownAltRoutedEvent;
        internal static RoutedEvent mouseMoveAltRoutedEvent;
        internal static RoutedEvent mouseUpAltRoutedEvent;
        internal static RoutedEvent mouseWheelAltRoutedEvent;
        internal static RoutedEvent keyDownRoutedEvent;
        internal static RoutedEvent keyPressRoutedEvent;
        internal static RoutedEvent keyUpRoutedEvent;

        #region Init

        public DRAROVEL_ControlAttributes()
        {
            gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            // The design-mode flag is stored before the inner control is built, because the
            // hosting decision further down reads it.
            LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF = DesignerProperties.GetIsInDesignMode(this);

            // RegisterRoutedEvent throws when a name is registered a second time for the same
            // owner type. Every instance after the first therefore stops at the first
            // registration, lands in the empty catch, and keeps the identifiers stored by the
            // first instance.
            try
            {
                mouseDoubleClickAltRoutedEvent =
                    EventManager.RegisterRoutedEvent(
                               "MouseDoubleClickAltEvent", RoutingStrategy.Bubble,
                               typeof( HostMouseButtonEventHandler ), typeof( DRAROVEL_ControlAttributes ) );

                mouseDownAltRoutedEvent =
                    EventManager.RegisterRoutedEvent(
                               "MouseDownAltEvent", RoutingStrategy.Bubble,
                               typeof( HostMouseButtonEventHandler ), typeof( DRAROVEL_ControlAttributes ) );

                mouseMoveAltRoutedEvent =
                    EventManager.RegisterRoutedEvent(
                               "MouseMoveAltEvent", RoutingStrategy.Bubble,
                               typeof( HostMouseEventHandler ), typeof( DRAROVEL_ControlAttributes ) );

                mouseUpAltRoutedEvent =
                    EventManager.RegisterRoutedEvent(
                               "MouseUpAltEvent", RoutingStrategy.Bubble,
                               typeof( HostMouseButtonEventHandler ), typeof( DRAROVEL_ControlAttributes ) );

                mouseWheelAltRoutedEvent =
                    EventManager.RegisterRoutedEvent(
                               "MouseWheelAltEvent", RoutingStrategy.Bubble,
                               typeof( HostMouseWheelEventHandler ), typeof( DRAROVEL_ControlAttributes ) );

                keyDownRoutedEvent =
                    EventManager.RegisterRoutedEvent(
                               "KeyDownEvent", RoutingStrategy.Bubble,
                               typeof( KeyRoutedEventHandler ), typeof( DRAROVEL_ControlAttributes ) );

                keyPressRoutedEvent =
                  EventManager.RegisterRoutedEvent(
                             "KeyPressEvent", RoutingStrategy.Bubble,
                             typeof( KeyPressRoutedEventHandler ), typeof( DRAROVEL_ControlAttributes ) );

                keyUpRoutedEvent =
                    EventManager.RegisterRoutedEvent(
                               "KeyUpEvent", RoutingStrategy.Bubble,
                               typeof( KeyRoutedEventHandler ), typeof( DRAROVEL_ControlAttributes ) );
            }
            catch ( Exception )
            {
            }

            BorderThickness = new System.Windows.Thickness(1);
            BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

            // Default size is set during construction, so a Width or Height given in markup where
            // the control is used replaces 150 by 100.
            Width = 150;
            Height = 100;

            InitializeComponent();
            control = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes();
            control.BorderStyle = wf.BorderStyle.None;
            // In the designer the WinForms editor is created but not attached. The event
            // subscriptions below are still made.
            if ( !LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF )
                Host.Child = control;

            // Each subscription routes one WinForms event into a _Host handler that re-raises it
            // in WPF. Mouse enter and leave use plain EventHandler because WinForms gives them no
            // mouse data.
            control.MouseDoubleClick +=
                    new wf.MouseEventHandler(   DoubleClick_Host );
            control.MouseDown +=
                    new wf.MouseEventHandler(   MouseDown_Host );
            control.MouseMove +=
                    new wf.MouseEventHandler(   MouseMove_Host );
            control.MouseUp +=
                    new wf.MouseEventHandler(   MouseUp_Host );
            control.MouseWheel +=
                    new wf.MouseEventHandler(   MouseWheel_Host );
            control.MouseEnter +=
                    new EventHandler(           MouseEnter_Host );
            control.MouseLeave +=
                    new EventHandler(           MouseLeave_Host );
            control.KeyDown +=
                    new wf.KeyEventHandler(     KeyDown_Host );
            control.KeyPress +=
                    new wf.KeyPressEventHandler(KeyPress_Host );
            control.KeyUp +=
                    new wf.KeyEventHandler(     KeyUp_Host );
        }

        #endregion Init

        #region Public Methods

        /// <summary>
        /// Display empty attribute editor.
        /// </summary>
        public void Clear()
        {
            control.Clear();
        }

        /// <summary>
        /// Revalidate the control.
        /// </summary>
        public void Invalidate()
        {
            control.Invalidate();
        }

        /// <summary>
        /// Display attributes for a new shape of proper layer type. 
        /// </summary>
        public void NewShape(DRAROVEL_Shape _shape)
        {
            control.NewShape(_shape);
        }

        /// <summary>
        /// Display attributes for this shape.
        /// </summary>
        /// <param name="_shape">Shape to be shown.</param>
        public void ShowShape(DRAROVEL_Shape _shape)
        {
            control.ShowShape(_shape);
        }

        /// <summary>
        /// Display attributes for this layer. Only selected shape is shown.
        /// </summary>
        /// <param name="_layer">Selected shape is shown.</param>
        public void ShowSelected(DRAROVEL_LayerVector _layer)
        {
            control.ShowSelected(_layer);
        }

        /// <summary>
        /// Cancel all changes made in attributes.
        /// </summary>
        public void CancelChanges()
        {
            control.CancelChanges();
        }

        /// <summary>
        /// Save changes made in attribute values by user sincle last call to ShowShape().
        /// </summary>
        /// <returns>
        /// true if validation of values was successful; otherwise false
        /// </returns>
        public Boolean SaveChanges()
        {
            // The inner control's validation result is returned unchanged: false means its
            // validation of the entered values failed.
            return control.SaveChanges();
        }

        /// <summary>
        /// Copy selected field value to clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            control.CopyToClipboard();
        }

        #endregion Public Methods

        #region Public Properites

        /// <summary>
        /// Exposes the inner WinForms editor for any of its members that this wrapper does not
        /// forward.
        /// </summary>
        [Browsable(false)]
        public global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes API { get { return this.control; } }

        /// <summary>
        /// Read-only and hidden from designer serialization, so it is never written into generated
        /// designer code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Object EventSourceControl { get { return this.control.EventSourceControl; } }

        /// <summary>
        /// Display units.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DRAROVEL_CSUnits Units
        {
            // Like every property in this region, get and set go straight to the inner control.
            // The wrapper keeps no copy, so a value read here is always the inner control's
            // current value.
            get
            {
                return this.control.Units;
            }
            set
            {
                this.control.Units = value;
            }
        }

        /// <summary>
        /// Display units as EPSG code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int UnitsEPSG
        {
            get
            {
                return this.control.UnitsEPSG;
            }
            set
            {
                this.control.UnitsEPSG = value;
            }
        }

        /// <summary>
        /// If true then null values will be accepted but not saved for RW layer.
        /// Also nor requeired field validation.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool AllowNull
        {
            get
            {
                return this.control.AllowNull;
            }
            set
            {
                this.control.AllowNull = value;
            }
        }

        /// <summary>
        /// If true then drag operation will perform resize of the fields enabling to fit whole content.
        /// Default True.
        /// </summary>
        [DefaultValue(true)]
        public Boolean AllowRestructure
        {
            get
            {
                return this.control.AllowRestructure;
            }
            set
            {
                this.control.AllowRestructure = value;
            }
        }

        /// <summary>
        ///  Width of field name column.
        /// </summary>
        [System.ComponentModel.DefaultValue(80)]
        public int FieldNameColumnWidth
        {
            get
            {
                return this.control.FieldNameColumnWidth;
            }
            set
            {
                this.control.FieldNameColumnWidth = value;
            }
        }

        /// <summary>
        /// If true then LorlaRel Editor fldx file is always ignorred.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool IgnoreFldxDefinition
        {
            get
            {
                return this.control.IgnoreFldxDefinition;
            }
            set
            {
                this.control.IgnoreFldxDefinition = value;
            }
        }

        /// <summary>
        /// Type of control layout.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(LorlaRel.RENNORIX.WinForms.DRAROVEL_LayoutType), "TwoColumns")]
        public LorlaRel.RENNORIX.WinForms.DRAROVEL_LayoutType LayoutType
        {
            get
            {
                return this.control.LayoutType;
            }
            set
            {
                this.control.LayoutType = value;
            }
        }

        /// <summary>
        /// If true then control is shown from right to left as translated to local language.
        /// </summary>
        [DefaultValue(typeof(Boolean), "False")]
        public Boolean RightToLeftFromTranslation
        {
            get
            {
                return this.control.RightToLeftFromTranslation;
            }
            set
            {
                this.control.RightToLeftFromTranslation = value;
            }
        }

        /// <summary>
        /// If true then control is set to ReadOnly mode.
        /// Default False.
        /// </summary>
        [DefaultValue(false)]
        public Boolean ReadOnly
        {
            get
            {
                return this.control.ReadOnly;
            }
            set
            {
                this.control.ReadOnly = value;
            }
        }

        /// <summary>
        /// Show or Hide Cancel button.
        /// Default value is true.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowBtnCancel
        {
            get
            {
                return this.control.ShowBtnCancel;
            }
            set
            {
                this.control.ShowBtnCancel = value;
            }
        }

        /// <summary>
        /// Show or Hide OK button.
        /// Default value is true.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowBtnOk
        {
            get
            {
                return this.control.ShowBtnOk;
            }
            set
            {
                this.control.ShowBtnOk = value;
            }
        }

        /// <summary>
        /// Show or hide internal fields. Default True.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowInternalFields
        {
            get
            {
                return this.control.ShowVirtualFields;
            }
            set
            {
                this.control.ShowVirtualFields = value;
            }
        }

        /// <summary>
        /// Show or hide virtual fields. Default True.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowVirtualFields
        {
            get
            {
                return this.control.ShowVirtualFields;
            }
            set
            {
                this.control.ShowVirtualFields = value;
            }
        }

        #endregion Public Properites

        #region HostEvents

        /// <summary>
        /// Maps the WinForms button flag to a WPF MouseButton. Any value other than Left, Middle or
        /// Right falls through to Left, so an XButton1 click or a None value reaches WPF handlers
        /// as a left-button event.
        /// </summary>
        MouseButton ConvertButton( wf.MouseEventArgs e )
        {
            if ( e.Button == wf.MouseButtons.Left )
                return MouseButton.Left;
            else if ( e.Button == wf.MouseButtons.Middle )
                return MouseButton.Middle;
            else if ( e.Button == wf.MouseButtons.Right )
                return MouseButton.Right;
            else
                return MouseButton.Left;
        }

        /// <summary>
        /// These accessors store handlers in the element's routed-event table rather than in a
        /// delegate field. Because the event bubbles, handlers on ancestor elements receive it too.
        /// </summary>
        public event HostMouseButtonEventHandler MouseDoubleClickAltEvent
        {
            add
            {
                this.AddHandler( mouseDoubleClickAltRoutedEvent, value );
            }
            remove
            {
                this.RemoveHandler( mouseDoubleClickAltRoutedEvent, value );
            }
        }

        void DoubleClick_Host( object o, wf.MouseEventArgs e )
        {
            // The WPF args get the primary mouse device, a timestamp from the current clock ticks
            // cast to int, and the converted button.
            MouseButtonEventArgs a = new MouseButtonEventArgs( Mouse.PrimaryDevice, (int)DateTime.Now.Ticks,
                                                               ConvertButton( e )
                                                             );
            // The inherited MouseDoubleClickEvent is raised first, so ordinary WPF handlers run
            // before handlers on the Alt event.
            a.RoutedEvent = MouseDoubleClickEvent;
            RaiseEvent( a );

            // The Alt args combine the original WinForms args with the WPF args just raised and go
            // out on the custom bubbling event. Subscribers therefore see both views of the same
            // click.
            HostMouseButtonEventArgs b = new HostMouseButtonEventArgs( e, a );
            b.RoutedEvent = mouseDoubleClickAltRoutedEvent;
            RaiseEvent( b );
        }

        public event HostMouseButtonEventHandler MouseDownAltEvent
        {
            add
            {
                this.AddHandler( mouseDownAltRoutedEvent, value );
            }
            remove
            {
                this.RemoveHandler( mouseDownAltRoutedEvent, value );
            }
        }

        void MouseDown_Host( object o, wf.MouseEventArgs e )
        {
            MouseButtonEventArgs a1 = new MouseButtonEventArgs( Mouse.PrimaryDevice, (int)DateTime.Now.Ticks,
                                                                ConvertButton( e )
                                                              );
            // The standard MouseDown is raised before the Alt event, the same order as for
            // double-click and mouse up.
            a1.RoutedEvent = MouseDownEvent;
            RaiseEvent( a1 );

            HostMouseButtonEventArgs a2 = new HostMouseButtonEventArgs( e, a1 );
            a2.RoutedEvent = mouseDownAltRoutedEvent;
            RaiseEvent( a2 );
        }

        public event HostMouseEventHandler MouseMoveAltEvent
        {
            add
            {
                this.AddHandler( mouseMoveAltRoutedEvent, value );
            }
            remove
            {
                this.RemoveHandler( mouseMoveAltRoutedEvent, value );
            }
        }

        void MouseMove_Host( object o, wf.MouseEventArgs e )
        {
            // Focus moves to the inner control on every mouse move, so the key handlers below get
            // keystrokes once the pointer has moved over the editor.
            control.Focus();
            // Move args carry no button, so ConvertButton is not used here.
            MouseEventArgs a1 = new MouseEventArgs( Mouse.PrimaryDevice, (int)DateTime.Now.Ticks
                                                   );
            a1.RoutedEvent = MouseMoveEvent;
            RaiseEvent( a1 );

            HostMouseEventArgs a2 = new HostMouseEventArgs( e, a1 );
            a2.RoutedEvent = mouseMoveAltRoutedEvent;
            RaiseEvent( a2 );
        }

        public event HostMouseButtonEventHandler MouseUpAltEvent
        {
            add
            {
                this.AddHandler( mouseUpAltRoutedEvent, value );
            }
            remove
            {
                this.RemoveHandler( mouseUpAltRoutedEvent, value );
            }
        }

        void MouseUp_Host( object o, wf.MouseEventArgs e )
        {
            MouseButtonEventArgs a1 = new MouseButtonEventArgs( Mouse.PrimaryDevice, (int)DateTime.Now.Ticks,
                                                                ConvertButton( e )
                                                              );
            a1.RoutedEvent = MouseUpEvent;
            RaiseEvent( a1 );

            HostMouseButtonEventArgs a2 = new HostMouseButtonEventArgs( e, a1 );
            a2.RoutedEvent = mouseUpAltRoutedEvent;
            RaiseEvent( a2 );
        }

        public event HostMouseWheelEventHandler MouseWheelAltEvent
        {
            add
            {
                this.AddHandler( mouseWheelAltRoutedEvent, value );
            }
            remove
            {
                this.RemoveHandler( mouseWheelAltRoutedEvent, value );
            }
        }

        void MouseWheel_Host( object o, wf.MouseEventArgs e )
        {
            // The WinForms wheel delta is passed through unchanged. For example, a reported delta
            // of -120 reaches WPF handlers as -120, so both events see the same sign and size.
            MouseWheelEventArgs a1 = new MouseWheelEventArgs( Mouse.PrimaryDevice, (int)DateTime.Now.Ticks,
                                                              e.Delta
                                                            );
            a1.RoutedEvent = MouseWheelEvent;
            RaiseEvent( a1 );

            HostMouseWheelEventArgs a2 = new HostMouseWheelEventArgs( e, a1 );
            a2.RoutedEvent = mouseWheelAltRoutedEvent;
            RaiseEvent( a2 );
        }

        /// <summary>
        /// Enter and leave raise only the standard WPF events. No Alt event is registered for them.
        /// </summary>
        void MouseEnter_Host( object o, EventArgs e )
        {
            MouseEventArgs a1 = new MouseEventArgs( Mouse.PrimaryDevice, (int)DateTime.Now.Ticks
                                                   );
            a1.RoutedEvent = MouseEnterEvent;
            RaiseEvent( a1 );
        }

        void MouseLeave_Host( object o, EventArgs e )
        {
            MouseEventArgs a1 = new MouseEventArgs( Mouse.PrimaryDevice, (int)DateTime.Now.Ticks
                                                   );
            a1.RoutedEvent = MouseLeaveEvent;
            RaiseEvent( a1 );
        }

        public event KeyRoutedEventHandler KeyDownEvent
        {
            add
            {
                this.AddHandler( keyDownRoutedEvent, value );
            }
            remove
            {
                this.RemoveHandler( keyDownRoutedEvent, value );
            }
        }

        void KeyDown_Host( object o, wf.KeyEventArgs e )
        {
            // All WinForms key data is copied into the custom args, including the current
            // SuppressKeyPress value, so a WPF handler starts from the same state.
            KeyRoutedEventArgs a = new KeyRoutedEventArgs(
                                                e.Alt, e.Control, e.KeyCode, e.KeyData, e.KeyValue,
                                                e.Modifiers, e.Shift, e.SuppressKeyPress
                                              );
            a.RoutedEvent = keyDownRoutedEvent;
            RaiseEvent( a );
            // Copying SuppressKeyPress back matters because WinForms reads the same args after
            // this handler returns. If a WPF handler sets it to true, the KeyPress that would
            // follow this key is suppressed, and the WinForms args are also marked handled.
            e.SuppressKeyPress = a.SuppressKeyPress;
        }

      /// <summary>
      /// Occurs when a key is pressed while the control has focus.
      /// </summary>
      public event KeyPressRoutedEventHandler KeyPressEvent
      {
            add
            {
                this.AddHandler( keyPressRoutedEvent, value );
            }
            remove
            {
                this.RemoveHandler( keyPressRoutedEvent, value );
            }
      }


      void KeyPress_Host( object o, wf.KeyPressEventArgs e )
      {
        // Only the character is passed on, and nothing is copied back. A WPF handler therefore
        // cannot suppress or mark handled the WinForms KeyPress.
        KeyPressRoutedEventArgs a = new KeyPressRoutedEventArgs( e.KeyChar );
        a.RoutedEvent = keyPressRoutedEvent;
        RaiseEvent( a );
      }

        public event KeyRoutedEventHandler KeyUpEvent
        {
            add
            {
                this.AddHandler( keyUpRoutedEvent, value );
            }
            remove
            {
                this.RemoveHandler( keyUpRoutedEvent, value );
            }
        }

        void KeyUp_Host( object o, wf.KeyEventArgs e )
        {
            KeyRoutedEventArgs a = new KeyRoutedEventArgs(
                                                e.Alt, e.Control, e.KeyCode, e.KeyData, e.KeyValue,
                                                e.Modifiers, e.Shift, e.SuppressKeyPress
                                              );
            a.RoutedEvent = keyUpRoutedEvent;
            RaiseEvent( a );
            // Writing SuppressKeyPress back here sets the WinForms Handled flag too whenever a WPF
            // handler turned it on.
            e.SuppressKeyPress = a.SuppressKeyPress;
        }

        #endregion HostEvents
    }
}
