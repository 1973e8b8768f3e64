using System;


namespace LorlaRel.RENNORIX.WPF {
    public partial class DRAROVEL_ControlLegend : System.Windows.Controls.UserControl, IGIS_PrintableControl {
        internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend FLegend;
        internal IGIS_Viewer FViewer;
        internal IGIS_Viewer fget_GIS_Viewer() {
            IGIS_Viewer res = FViewer;
            return res;
        }
        internal void fset_GIS_Viewer(IGIS_Viewer _value) {
            FViewer = _value;
            if (FViewer != null) {
                FLegend.GIS_Viewer = _value;
            } else {
                FLegend.GIS_Viewer = null;
            }
        }
        internal DRAROVEL_Layer fget_GIS_Layer() {
            DRAROVEL_Layer res = FLegend.GIS_Layer;
            return res;
        }
        internal void fset_GIS_Layer(DRAROVEL_Layer _value) {
            FLegend.GIS_Layer = _value;
        }
        internal IGIS_HierarchyGroup fget_GIS_Group() {
            IGIS_HierarchyGroup res = FLegend.GIS_Group;
            return res;
        }
        internal void fset_GIS_Group(IGIS_HierarchyGroup _value) {
            FLegend.GIS_Group = _value;
        }
        internal DRAROVEL_ControlLegendMode fget_Mode() {
            DRAROVEL_ControlLegendMode res = FLegend.Mode;
            return res;
        }
        internal void fset_Mode(DRAROVEL_ControlLegendMode _value) {
            FLegend.Mode = _value;
        }
        internal DRAROVEL_ControlLegendOption fget_Options() {
            DRAROVEL_ControlLegendOption res = FLegend.Options;
            return res;
        }
        internal void fset_Options(DRAROVEL_ControlLegendOption _value) {
            FLegend.Options = _value;
        }
        internal bool fget_ReverseOrder() {
            bool res = FLegend.ReverseOrder;
            return res;
        }
        internal void fset_ReverseOrder(bool _value) {
            FLegend.ReverseOrder = _value;
        }
        internal bool fget_RightToLeftFromTranslation() {
            bool res = FLegend.RightToLeftFromTranslation;
            return res;
        }
        internal void fset_RightToLeftFromTranslation(bool _value) {
            FLegend.RightToLeftFromTranslation = _value;
        }
        internal bool fget_CompactView() {
            bool res = FLegend.CompactView;
            return res;
        }
        internal void fset_CompactView(bool _value) {
            FLegend.CompactView = _value;
        }
        internal DRAROVEL_LegendIconStyle fget_DrawIconStyle() {
            DRAROVEL_LegendIconStyle res = FLegend.DrawIconStyle;
            return res;
        }
        internal void fset_DrawIconStyle(DRAROVEL_LegendIconStyle _value) {
            FLegend.DrawIconStyle = _value;
        }
        internal DRAROVEL_ControlLegendDialogOptions fget_DialogOptions() {
            DRAROVEL_ControlLegendDialogOptions res = FLegend.DialogOptions;
            return res;
        }
        internal void fset_DialogOptions(DRAROVEL_ControlLegendDialogOptions _value) {
            FLegend.DialogOptions = _value;
        }
        internal string fget_InternalName() {
            string res = FLegend.InternalName;
            return res;
        }
        string IGIS_PrintableControl.fget_InternalName() {
            return this.fget_InternalName();
        }
        internal void fset_InternalName(string _value) {
            FLegend.InternalName = _value;
        }
        void IGIS_PrintableControl.fset_InternalName(string _value) {
            this.fset_InternalName(_value);
        }
        protected internal System.Windows.Media.FontFamily fget_FontFamily() {
            System.Windows.Media.FontFamily res = new System.Windows.Media.FontFamily(FLegend.Font.Name);
            return res;
        }
        protected internal void fset_FontFamily(System.Windows.Media.FontFamily _value) {
            FLegend.Font = new System.Drawing.Font(_value.Source, FLegend.Font.Size, FLegend.Font.Style);
        }
        protected internal double fget_FontSize() {
            double res = FLegend.Font.Size;
            return res;
        }
        protected internal void fset_FontSize(double _value) {
            FLegend.Font = new System.Drawing.Font(FLegend.Font.FontFamily, (float)_value, FLegend.Font.Style);
        }
        protected internal System.Windows.FontStyle fget_FontStyle() {
            System.Windows.FontStyle res;
            if ((FLegend.Font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic) {
                res = System.Windows.FontStyles.Italic;
            } else {
                res = System.Windows.FontStyles.Normal;
            }
            return res;
        }
        protected internal void fset_FontStyle(System.Windows.FontStyle _value) {
            bool isItalic;
            System.Drawing.FontStyle style = FLegend.Font.Style;
            isItalic = (style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic;
            System.Drawing.FontStyle newStyle;
            if (isItalic) {
                if (_value == System.Windows.FontStyles.Normal) {
                    newStyle = style & ~System.Drawing.FontStyle.Italic;
                    FLegend.Font = new System.Drawing.Font(FLegend.Font, newStyle);
                }
            } else if (_value == System.Windows.FontStyles.Italic) {
                newStyle = style | System.Drawing.FontStyle.Italic;
                FLegend.Font = new System.Drawing.Font(FLegend.Font, newStyle);
            }
        }
        protected internal System.Windows.FontWeight fget_FontWeight() {
            System.Windows.FontWeight res;
            if ((FLegend.Font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold) {
                res = System.Windows.FontWeights.Bold;
            } else {
                res = System.Windows.FontWeights.Normal;
            }
            return res;
        }
        protected internal void fset_FontWeight(System.Windows.FontWeight _value) {
            bool isBold;
            System.Drawing.FontStyle style = FLegend.Font.Style;
            isBold = (style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold;
            System.Drawing.FontStyle newStyle;
            if (isBold) {
                if (!(_value == System.Windows.FontWeights.Normal) ? _value == System.Windows.FontWeights.Regular : true) {
                    newStyle = style & ~System.Drawing.FontStyle.Bold;
                    FLegend.Font = new System.Drawing.Font(FLegend.Font, newStyle);
                }
            } else if (_value == System.Windows.FontWeights.Bold) {
                newStyle = style | System.Drawing.FontStyle.Bold;
                FLegend.Font = new System.Drawing.Font(FLegend.Font, newStyle);
            }
        }
        protected internal System.Windows.Media.SolidColorBrush fget_Foreground() {
            System.Windows.Media.SolidColorBrush res = new System.Windows.Media.SolidColorBrush(LorlaRel.RTL.__Global.WPFColor(LorlaRel.RTL.__Global.GISColor(FLegend.ForeColor)));
            return res;
        }
        protected internal void fset_Foreground(System.Windows.Media.SolidColorBrush _value) {
            if ((object)_value == null) {
                return;
            }
            DRAROVEL_Color color = LorlaRel.RTL.__Global.GISColor(_value.Color);
            if (color.ARGB == LorlaRel.RTL.__Global.GISColor(FLegend.ForeColor).ARGB) {
                return;
            }
            FLegend.ForeColor = LorlaRel.RTL.__Global.WinFormsColor(color);
        }
        protected internal System.Windows.FlowDirection fget_FlowDirection() {
            System.Windows.FlowDirection res;
            if (FLegend.RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
                res = System.Windows.FlowDirection.RightToLeft;
            } else {
                res = System.Windows.FlowDirection.LeftToRight;
            }
            return res;
        }
        protected internal void fset_FlowDirection(System.Windows.FlowDirection _value) {
            if (_value == System.Windows.FlowDirection.RightToLeft) {
                FLegend.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            } else {
                FLegend.RightToLeft = System.Windows.Forms.RightToLeft.No;
            }
        }
        internal DRAROVEL_TreeNode fget_SelectedNode() {
            DRAROVEL_TreeNode res = FLegend.SelectedNode;
            return res;
        }
        internal System.Windows.Input.MouseButtonEventArgs CreateMouseButtonEventArgs(System.Windows.Forms.MouseEventArgs _e) {
            System.Windows.Input.MouseButton button;
            if (_e.Button == System.Windows.Forms.MouseButtons.Left) {
                button = System.Windows.Input.MouseButton.Left;
            } else if (_e.Button == System.Windows.Forms.MouseButtons.Middle) {
                button = System.Windows.Input.MouseButton.Middle;
            } else if (_e.Button == System.Windows.Forms.MouseButtons.Right) {
                button = System.Windows.Input.MouseButton.Right;
            } else {
                button = System.Windows.Input.MouseButton.Left;
            }
            System.Windows.Input.MouseButtonEventArgs res = new System.Windows.Input.MouseButtonEventArgs(System.Windows.Input.Mouse.PrimaryDevice, (int)System.DateTime.Now.Ticks, button);
            return res;
        }
        internal DRAROVEL_TapRoutedEventArgs CreateTapRoutedEventArgs(System.Windows.RoutedEvent _event, LorlaRel.RTL.DRAROVEL_TapEventArgs _e) {
            System.Windows.Input.MouseButton button;
            if (_e.Buttons == System.Windows.Forms.MouseButtons.Left) {
                button = System.Windows.Input.MouseButton.Left;
            } else if (_e.Buttons == System.Windows.Forms.MouseButtons.Middle) {
                button = System.Windows.Input.MouseButton.Middle;
            } else if (_e.Buttons == System.Windows.Forms.MouseButtons.Right) {
                button = System.Windows.Input.MouseButton.Right;
            } else {
                button = System.Windows.Input.MouseButton.Left;
            }
            System.Windows.Input.ModifierKeys modifiers;
            if (_e.Shift == System.Windows.Forms.Keys.Alt) {
                modifiers = System.Windows.Input.ModifierKeys.Alt;
            } else if (_e.Shift == System.Windows.Forms.Keys.Control) {
                modifiers = System.Windows.Input.ModifierKeys.Control;
            } else if (_e.Shift == System.Windows.Forms.Keys.Shift) {
                modifiers = System.Windows.Input.ModifierKeys.Shift;
            } else {
                modifiers = System.Windows.Input.ModifierKeys.None;
            }
            DRAROVEL_TapRoutedEventArgs res = new DRAROVEL_TapRoutedEventArgs(_event, button, modifiers, _e.X, _e.Y);
            return res;
        }
        public DRAROVEL_ControlLegend() {
            Internal.Initializer.Init();
            LorlaRel.RENNORIX.__Global.DesignMode = System.ComponentModel.DesignerProperties.GetIsInDesignMode((System.Windows.DependencyObject)this);
            try {
                MouseDoubleClickAltRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("MouseDoubleClickAltEvent", System.Windows.RoutingStrategy.Bubble, typeof(HostMouseButtonEventHandler), typeof(DRAROVEL_ControlLegend));
                MouseDownAltRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("MouseDownAltEvent", System.Windows.RoutingStrategy.Bubble, typeof(HostMouseButtonEventHandler), typeof(DRAROVEL_ControlLegend));
                MouseMoveAltRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("MouseMoveAltEvent", System.Windows.RoutingStrategy.Bubble, typeof(HostMouseEventHandler), typeof(DRAROVEL_ControlLegend));
                MouseUpAltRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("MouseUpAltEvent", System.Windows.RoutingStrategy.Bubble, typeof(HostMouseButtonEventHandler), typeof(DRAROVEL_ControlLegend));
                MouseWheelAltRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("MouseWheelAltEvent", System.Windows.RoutingStrategy.Bubble, typeof(HostMouseWheelEventHandler), typeof(DRAROVEL_ControlLegend));
                KeyDownRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("KeyDownEvent", System.Windows.RoutingStrategy.Bubble, typeof(KeyRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                KeyPressRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("KeyPressEvent", System.Windows.RoutingStrategy.Bubble, typeof(KeyPressRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                KeyUpRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("KeyUpEvent", System.Windows.RoutingStrategy.Bubble, typeof(KeyRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                LayerParamsChangeRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("LayerParamsChangeEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_LayerRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                LayerActiveChangeRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("LayerActiveChangeEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_LayerRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                LayerSelectRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("LayerSelectEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_LayerRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                GroupActiveChangeRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("GroupActiveChangeEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_HierarchyGroupRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                GroupSelectRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("GroupSelectEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_HierarchyGroupRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                OrderChangeRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("OrderChangeEvent", System.Windows.RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                OpenDialogRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("OpenDialogEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_LayerRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                TapSimpleRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("TapSimpleEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_TapRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                TapDoubleRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("TapDoubleEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_TapRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
                TapLongRoutedEvent = System.Windows.EventManager.RegisterRoutedEvent("TapLongEvent", System.Windows.RoutingStrategy.Bubble, typeof(DRAROVEL_TapRoutedEventHandler), typeof(DRAROVEL_ControlLegend));
            } catch (System.Exception) {
            }
            this.BorderThickness = new System.Windows.Thickness(1d);
            this.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            this.Width = 120d;
            this.Height = 100d;
            InitializeComponent();
            FLegend = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend();
            FLegend.BorderStyle = System.Windows.Forms.BorderStyle.None;
            FLegend.HostedBy = this;
            if (!LorlaRel.RENNORIX.__Global.DesignMode) {
                Host.Child = (System.Windows.Forms.Control)FLegend;
            }
            FLegend.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(doMouseDoubleClick);
            FLegend.MouseDown += new System.Windows.Forms.MouseEventHandler(doMouseDown);
            FLegend.MouseMove += new System.Windows.Forms.MouseEventHandler(doMouseMove);
            FLegend.MouseUp += new System.Windows.Forms.MouseEventHandler(doMouseUp);
            FLegend.MouseWheel += new System.Windows.Forms.MouseEventHandler(doMouseWheel);
            FLegend.MouseEnter += new System.EventHandler(doMouseEnter);
            FLegend.MouseLeave += new System.EventHandler(doMouseLeave);
            FLegend.KeyDown += new System.Windows.Forms.KeyEventHandler(doKeyDown);
            FLegend.KeyPress += new System.Windows.Forms.KeyPressEventHandler(doKeyPress);
            FLegend.KeyUp += new System.Windows.Forms.KeyEventHandler(doKeyUp);
        }
        public event HostMouseButtonEventHandler MouseDoubleClickAltEvent { add { AddMouseDoubleClickAltHandler(value); } remove { RemoveMouseDoubleClickAltHandler(value); } }
        internal void AddMouseDoubleClickAltHandler(HostMouseButtonEventHandler _handler) {
            this.AddHandler(MouseDoubleClickAltRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveMouseDoubleClickAltHandler(HostMouseButtonEventHandler _handler) {
            this.RemoveHandler(MouseDoubleClickAltRoutedEvent, (System.Delegate)_handler);
        }
        public event HostMouseButtonEventHandler MouseDownAltEvent { add { AddMouseDownAltHandler(value); } remove { RemoveMouseDownAltHandler(value); } }
        internal void AddMouseDownAltHandler(HostMouseButtonEventHandler _handler) {
            this.AddHandler(MouseDownAltRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveMouseDownAltHandler(HostMouseButtonEventHandler _handler) {
            this.RemoveHandler(MouseDownAltRoutedEvent, (System.Delegate)_handler);
        }
        public event HostMouseEventHandler MouseMoveAltEvent { add { AddMouseMoveAltHandler(value); } remove { RemoveMouseMoveAltHandler(value); } }
        internal void AddMouseMoveAltHandler(HostMouseEventHandler _handler) {
            this.AddHandler(MouseMoveAltRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveMouseMoveAltHandler(HostMouseEventHandler _handler) {
            this.RemoveHandler(MouseMoveAltRoutedEvent, (System.Delegate)_handler);
        }
        public event HostMouseButtonEventHandler MouseUpAltEvent { add { AddMouseUpAltHandler(value); } remove { RemoveMouseUpAltHandler(value); } }
        internal void AddMouseUpAltHandler(HostMouseButtonEventHandler _handler) {
            this.AddHandler(MouseUpAltRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveMouseUpAltHandler(HostMouseButtonEventHandler _handler) {
            this.RemoveHandler(MouseUpAltRoutedEvent, (System.Delegate)_handler);
        }
        public event HostMouseWheelEventHandler MouseWheelAltEvent { add { AddMouseWheelAltHandler(value); } remove { RemoveMouseWheelAltHandler(value); } }
        internal void AddMouseWheelAltHandler(HostMouseWheelEventHandler _handler) {
            this.AddHandler(MouseWheelAltRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveMouseWheelAltHandler(HostMouseWheelEventHandler _handler) {
            this.RemoveHandler(MouseWheelAltRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent MouseDoubleClickAltRoutedEvent;
        internal void doMouseDoubleClick(object _sender, System.Windows.Forms.MouseEventArgs _e) {
            DRAROVEL_ControlLegend self = this;
            System.Windows.Input.MouseButtonEventArgs args = self.CreateMouseButtonEventArgs(_e);
            args.RoutedEvent = System.Windows.Controls.Control.MouseDoubleClickEvent;
            self.RaiseEvent((System.Windows.RoutedEventArgs)args);
            HostMouseButtonEventArgs hostArgs = new HostMouseButtonEventArgs(_e, (System.Windows.Input.MouseEventArgs)args);
            hostArgs.RoutedEvent = MouseDoubleClickAltRoutedEvent;
            self.RaiseEvent((System.Windows.RoutedEventArgs)hostArgs);
        }
        internal static System.Windows.RoutedEvent MouseDownAltRoutedEvent;
        internal void doMouseDown(object _sender, System.Windows.Forms.MouseEventArgs _e) {
            DRAROVEL_ControlLegend self = this;
            System.Windows.Input.MouseButtonEventArgs args = self.CreateMouseButtonEventArgs(_e);
            args.RoutedEvent = System.Windows.Input.Mouse.MouseDownEvent;
            self.RaiseEvent((System.Windows.RoutedEventArgs)args);
            HostMouseButtonEventArgs hostArgs = new HostMouseButtonEventArgs(_e, (System.Windows.Input.MouseEventArgs)args);
            hostArgs.RoutedEvent = MouseDownAltRoutedEvent;
            self.RaiseEvent((System.Windows.RoutedEventArgs)hostArgs);
        }
        internal static System.Windows.RoutedEvent MouseMoveAltRoutedEvent;
        internal void doMouseMove(object _sender, System.Windows.Forms.MouseEventArgs _e) {
            FLegend.Focus();
            System.Windows.Input.MouseDevice device = System.Windows.Input.Mouse.PrimaryDevice;
            System.Windows.Input.MouseEventArgs args;
            HostMouseEventArgs hostArgs;
            System.DateTime now = System.DateTime.Now;
            args = new System.Windows.Input.MouseEventArgs(device, (int)now.Ticks);
            args.RoutedEvent = System.Windows.Input.Mouse.MouseMoveEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)args);
            hostArgs = new HostMouseEventArgs(_e, args);
            hostArgs.RoutedEvent = MouseMoveAltRoutedEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)hostArgs);
        }
        internal static System.Windows.RoutedEvent MouseUpAltRoutedEvent;
        internal void doMouseUp(object _sender, System.Windows.Forms.MouseEventArgs _e) {
            DRAROVEL_ControlLegend self = this;
            System.Windows.Input.MouseButtonEventArgs args = self.CreateMouseButtonEventArgs(_e);
            args.RoutedEvent = System.Windows.Input.Mouse.MouseUpEvent;
            self.RaiseEvent((System.Windows.RoutedEventArgs)args);
            HostMouseButtonEventArgs hostArgs = new HostMouseButtonEventArgs(_e, (System.Windows.Input.MouseEventArgs)args);
            hostArgs.RoutedEvent = MouseUpAltRoutedEvent;
            self.RaiseEvent((System.Windows.RoutedEventArgs)hostArgs);
        }
        internal static System.Windows.RoutedEvent MouseWheelAltRoutedEvent;
        internal void doMouseWheel(object _sender, System.Windows.Forms.MouseEventArgs _e) {
            System.Windows.Input.MouseDevice device = System.Windows.Input.Mouse.PrimaryDevice;
            System.Windows.Input.MouseWheelEventArgs args;
            HostMouseWheelEventArgs hostArgs;
            System.DateTime now = System.DateTime.Now;
            args = new System.Windows.Input.MouseWheelEventArgs(device, (int)now.Ticks, _e.Delta);
            args.RoutedEvent = System.Windows.Input.Mouse.MouseWheelEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)args);
            hostArgs = new HostMouseWheelEventArgs(_e, (System.Windows.Input.MouseEventArgs)args);
            hostArgs.RoutedEvent = MouseWheelAltRoutedEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)hostArgs);
        }
        internal void doMouseEnter(object _sender, System.EventArgs _e) {
            System.Windows.Input.MouseDevice device = System.Windows.Input.Mouse.PrimaryDevice;
            System.Windows.Input.MouseEventArgs args;
            System.DateTime now = System.DateTime.Now;
            args = new System.Windows.Input.MouseEventArgs(device, (int)now.Ticks);
            args.RoutedEvent = System.Windows.Input.Mouse.MouseEnterEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)args);
        }
        internal void doMouseLeave(object _sender, System.EventArgs _e) {
            System.Windows.Input.MouseDevice device = System.Windows.Input.Mouse.PrimaryDevice;
            System.Windows.Input.MouseEventArgs args;
            System.DateTime now = System.DateTime.Now;
            args = new System.Windows.Input.MouseEventArgs(device, (int)now.Ticks);
            args.RoutedEvent = System.Windows.Input.Mouse.MouseLeaveEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)args);
        }
        public event KeyRoutedEventHandler KeyDownEvent { add { AddKeyDownHandler(value); } remove { RemoveKeyDownHandler(value); } }
        internal void AddKeyDownHandler(KeyRoutedEventHandler _handler) {
            this.AddHandler(KeyDownRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveKeyDownHandler(KeyRoutedEventHandler _handler) {
            this.RemoveHandler(KeyDownRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent KeyDownRoutedEvent;
        internal void doKeyDown(object _sender, System.Windows.Forms.KeyEventArgs _e) {
            KeyRoutedEventArgs args = new KeyRoutedEventArgs(_e.Alt, _e.Control, _e.KeyCode, _e.KeyData, _e.KeyValue, _e.Modifiers, _e.Shift, _e.SuppressKeyPress);
            args.RoutedEvent = KeyDownRoutedEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)args);
            _e.SuppressKeyPress = args.SuppressKeyPress;
        }
        public event KeyPressRoutedEventHandler KeyPressEvent { add { AddKeyPressHandler(value); } remove { RemoveKeyPressHandler(value); } }
        internal void AddKeyPressHandler(KeyPressRoutedEventHandler _handler) {
            this.AddHandler(KeyPressRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveKeyPressHandler(KeyPressRoutedEventHandler _handler) {
            this.RemoveHandler(KeyPressRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent KeyPressRoutedEvent;
        internal void doKeyPress(object _sender, System.Windows.Forms.KeyPressEventArgs _e) {
            KeyPressRoutedEventArgs args = new KeyPressRoutedEventArgs(_e.KeyChar);
            args.RoutedEvent = KeyPressRoutedEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)args);
        }
        public event KeyRoutedEventHandler KeyUpEvent { add { AddKeyUpHandler(value); } remove { RemoveKeyUpHandler(value); } }
        internal void AddKeyUpHandler(KeyRoutedEventHandler _handler) {
            this.AddHandler(KeyUpRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveKeyUpHandler(KeyRoutedEventHandler _handler) {
            this.RemoveHandler(KeyUpRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent KeyUpRoutedEvent;
        internal void doKeyUp(object _sender, System.Windows.Forms.KeyEventArgs _e) {
            KeyRoutedEventArgs args = new KeyRoutedEventArgs(_e.Alt, _e.Control, _e.KeyCode, _e.KeyData, _e.KeyValue, _e.Modifiers, _e.Shift, _e.SuppressKeyPress);
            args.RoutedEvent = KeyUpRoutedEvent;
            this.RaiseEvent((System.Windows.RoutedEventArgs)args);
            _e.SuppressKeyPress = args.SuppressKeyPress;
        }
        public event DRAROVEL_LayerRoutedEventHandler LayerParamsChangeEvent { add { AddLayerParamsChangeHandler(value); } remove { RemoveLayerParamsChangeHandler(value); } }
        internal void AddLayerParamsChangeHandler(DRAROVEL_LayerRoutedEventHandler _handler) {
            this.AddHandler(LayerParamsChangeRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveLayerParamsChangeHandler(DRAROVEL_LayerRoutedEventHandler _handler) {
            this.RemoveHandler(LayerParamsChangeRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent LayerParamsChangeRoutedEvent;
        public event DRAROVEL_LayerRoutedEventHandler LayerActiveChangeEvent { add { AddLayerActiveChangeHandler(value); } remove { RemoveLayerActiveChangeHandler(value); } }
        internal void AddLayerActiveChangeHandler(DRAROVEL_LayerRoutedEventHandler _handler) {
            this.AddHandler(LayerActiveChangeRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveLayerActiveChangeHandler(DRAROVEL_LayerRoutedEventHandler _handler) {
            this.RemoveHandler(LayerActiveChangeRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent LayerActiveChangeRoutedEvent;
        public event DRAROVEL_LayerRoutedEventHandler LayerSelectEvent { add { AddLayerSelectHandler(value); } remove { RemoveLayerSelectHandler(value); } }
        internal void AddLayerSelectHandler(DRAROVEL_LayerRoutedEventHandler _handler) {
            this.AddHandler(LayerSelectRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveLayerSelectHandler(DRAROVEL_LayerRoutedEventHandler _handler) {
            this.RemoveHandler(LayerSelectRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent LayerSelectRoutedEvent;
        public event DRAROVEL_HierarchyGroupRoutedEventHandler GroupActiveChangeEvent { add { AddGroupActiveChangeHandler(value); } remove { RemoveGroupActiveChangeHandler(value); } }
        internal void AddGroupActiveChangeHandler(DRAROVEL_HierarchyGroupRoutedEventHandler _handler) {
            this.AddHandler(GroupActiveChangeRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveGroupActiveChangeHandler(DRAROVEL_HierarchyGroupRoutedEventHandler _handler) {
            this.RemoveHandler(GroupActiveChangeRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent GroupActiveChangeRoutedEvent;
        public event DRAROVEL_HierarchyGroupRoutedEventHandler GroupSelectEvent { add { AddGroupSelectHandler(value); } remove { RemoveGroupSelectHandler(value); } }
        internal void AddGroupSelectHandler(DRAROVEL_HierarchyGroupRoutedEventHandler _handler) {
            this.AddHandler(GroupSelectRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveGroupSelectHandler(DRAROVEL_HierarchyGroupRoutedEventHandler _handler) {
            this.RemoveHandler(GroupSelectRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent GroupSelectRoutedEvent;
        public event System.Windows.RoutedEventHandler OrderChangeEvent { add { AddOrderChangeHandler(value); } remove { RemoveOrderChangeHandler(value); } }
        internal void AddOrderChangeHandler(System.Windows.RoutedEventHandler _handler) {
            this.AddHandler(OrderChangeRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveOrderChangeHandler(System.Windows.RoutedEventHandler _handler) {
            this.RemoveHandler(OrderChangeRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent OrderChangeRoutedEvent;
        public event DRAROVEL_LayerRoutedEventHandler OpenDialogEvent { add { AddOpenDialogHandler(value); } remove { RemoveOpenDialogHandler(value); } }
        internal void AddOpenDialogHandler(DRAROVEL_LayerRoutedEventHandler _handler) {
            this.AddHandler(OpenDialogRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveOpenDialogHandler(DRAROVEL_LayerRoutedEventHandler _handler) {
            this.RemoveHandler(OpenDialogRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent OpenDialogRoutedEvent;
        public event DRAROVEL_TapRoutedEventHandler TapSimpleEvent { add { AddTapSimpleHandler(value); } remove { RemoveTapSimpleHandler(value); } }
        internal void AddTapSimpleHandler(DRAROVEL_TapRoutedEventHandler _handler) {
            this.AddHandler(TapSimpleRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveTapSimpleHandler(DRAROVEL_TapRoutedEventHandler _handler) {
            this.RemoveHandler(TapSimpleRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent TapSimpleRoutedEvent;
        public event DRAROVEL_TapRoutedEventHandler TapDoubleEvent { add { AddTapDoubleHandler(value); } remove { RemoveTapDoubleHandler(value); } }
        internal void AddTapDoubleHandler(DRAROVEL_TapRoutedEventHandler _handler) {
            this.AddHandler(TapDoubleRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveTapDoubleHandler(DRAROVEL_TapRoutedEventHandler _handler) {
            this.RemoveHandler(TapDoubleRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent TapDoubleRoutedEvent;
        public event DRAROVEL_TapRoutedEventHandler TapLongEvent { add { AddTapLongHandler(value); } remove { RemoveTapLongHandler(value); } }
        internal void AddTapLongHandler(DRAROVEL_TapRoutedEventHandler _handler) {
            this.AddHandler(TapLongRoutedEvent, (System.Delegate)_handler);
        }
        internal void RemoveTapLongHandler(DRAROVEL_TapRoutedEventHandler _handler) {
            this.RemoveHandler(TapLongRoutedEvent, (System.Delegate)_handler);
        }
        internal static System.Windows.RoutedEvent TapLongRoutedEvent;
        public void Repaint() {
            FLegend.Repaint();
        }
        public bool IsExpanded(DRAROVEL_Layer _layer) {
            bool res = FLegend.IsExpanded(_layer);
            return res;
        }
        public bool IsExpanded(IGIS_HierarchyGroup _group) {
            bool res = FLegend.IsExpanded(_group);
            return res;
        }
        public void Expand(DRAROVEL_Layer _layer) {
            FLegend.Expand(_layer);
        }
        public void Expand(IGIS_HierarchyGroup _group) {
            FLegend.Expand(_group);
        }
        public void Expand(IGIS_HierarchyGroup _group, bool _deep, bool _layers) {
            FLegend.Expand(_group, _deep, _layers);
        }
        public void Collapse(DRAROVEL_Layer _layer) {
            FLegend.Collapse(_layer);
        }
        public void Collapse(IGIS_HierarchyGroup _group) {
            FLegend.Collapse(_group);
        }
        public void Collapse(IGIS_HierarchyGroup _group, bool _deep, bool _layers) {
            FLegend.Collapse(_group, _deep, _layers);
        }
        public DRAROVEL_TreeNode GetNodeAt(int _x, int _y) {
            DRAROVEL_TreeNode res = FLegend.GetNodeAt(_x, _y);
            return res;
        }
        public void InvalidateItems() {
            FLegend.InvalidateItems();
        }
        public System.Drawing.Bitmap DrawBmp(System.Drawing.Bitmap _bitmap, double _scale, int _ppi) {
            System.Drawing.Bitmap res = FLegend.DrawBmp(_bitmap, _scale, _ppi);
            return res;
        }
        public void PrintBmp(DRAROVEL_Bitmap _bitmap) {
            FLegend.PrintBmp(_bitmap);
        }
        public IGIS_PrintableControl CreateCopy() {
            DRAROVEL_ControlLegend self = this;
            IGIS_PrintableControl res = (object)new DRAROVEL_ControlLegend() as IGIS_PrintableControl;
            ((object)res as DRAROVEL_ControlLegend).InternalName = self.Name;
            ((object)res as DRAROVEL_ControlLegend).Visibility = System.Windows.Visibility.Hidden;
            ((object)res as DRAROVEL_ControlLegend).GIS_Viewer = self.GIS_Viewer;
            ((object)res as DRAROVEL_ControlLegend).CompactView = self.CompactView;
            ((object)res as DRAROVEL_ControlLegend).DrawIconStyle = self.DrawIconStyle;
            ((object)res as DRAROVEL_ControlLegend).ReverseOrder = self.ReverseOrder;
            ((object)res as DRAROVEL_ControlLegend).FontFamily = new System.Windows.Media.FontFamily(self.FontFamily.Source);
            ((object)res as DRAROVEL_ControlLegend).FontSize = self.FontSize;
            ((object)res as DRAROVEL_ControlLegend).FontStyle = self.FontStyle;
            ((object)res as DRAROVEL_ControlLegend).FontWeight = self.FontWeight;
            ((object)res as DRAROVEL_ControlLegend).Foreground = new System.Windows.Media.SolidColorBrush(self.Foreground.Color);
            return res;
        }
        public void FreeCopy(IGIS_PrintableControl _control) {
            DRAROVEL_ControlLegend legend = (object)_control as DRAROVEL_ControlLegend;
            object obj = legend;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            legend = (DRAROVEL_ControlLegend)obj;
        }
        public void PrintClipboard() {
            FLegend.PrintClipboard();
        }
        public void Invalidate() {
            FLegend.Invalidate();
        }
        public void Update() {
            FLegend.Update();
        }
        public bool HostLayerParamsChangeEvent(DRAROVEL_LayerEventArgs _e) {
            DRAROVEL_LayerRoutedEventArgs args;
            bool res;
            if ((object)LayerParamsChangeRoutedEvent != null) {
                args = new DRAROVEL_LayerRoutedEventArgs(LayerParamsChangeRoutedEvent, _e.Layer);
                this.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostLayerActiveChangeEvent(DRAROVEL_LayerEventArgs _e) {
            DRAROVEL_LayerRoutedEventArgs args;
            bool res;
            if ((object)LayerActiveChangeRoutedEvent != null) {
                args = new DRAROVEL_LayerRoutedEventArgs(LayerActiveChangeRoutedEvent, _e.Layer);
                this.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostLayerSelectEvent(DRAROVEL_LayerEventArgs _e) {
            DRAROVEL_LayerRoutedEventArgs args;
            bool res;
            if ((object)LayerSelectRoutedEvent != null) {
                args = new DRAROVEL_LayerRoutedEventArgs(LayerSelectRoutedEvent, _e.Layer);
                this.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostGroupActiveChangeEvent(DRAROVEL_HierarchyGroupEventArgs _e) {
            DRAROVEL_HierarchyGroupRoutedEventArgs args;
            bool res;
            if ((object)GroupActiveChangeRoutedEvent != null) {
                args = new DRAROVEL_HierarchyGroupRoutedEventArgs(GroupActiveChangeRoutedEvent, _e.Group);
                this.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostGroupSelectEvent(DRAROVEL_HierarchyGroupEventArgs _e) {
            DRAROVEL_HierarchyGroupRoutedEventArgs args;
            bool res;
            if ((object)GroupSelectRoutedEvent != null) {
                args = new DRAROVEL_HierarchyGroupRoutedEventArgs(GroupSelectRoutedEvent, _e.Group);
                this.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostOrderChangeEvent(System.EventArgs _e) {
            System.Windows.RoutedEventArgs args;
            bool res;
            if ((object)OrderChangeRoutedEvent != null) {
                args = new System.Windows.RoutedEventArgs();
                args.RoutedEvent = OrderChangeRoutedEvent;
                this.RaiseEvent(args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostOpenDialogEvent(DRAROVEL_LayerEventArgs _e) {
            DRAROVEL_LayerRoutedEventArgs args;
            bool res;
            if ((object)OpenDialogRoutedEvent != null) {
                args = new DRAROVEL_LayerRoutedEventArgs(OpenDialogRoutedEvent, _e.Layer);
                this.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostTapSimpleEvent(LorlaRel.RTL.DRAROVEL_TapEventArgs _e) {
            DRAROVEL_ControlLegend self = this;
            DRAROVEL_TapRoutedEventArgs args;
            bool res;
            if ((object)TapSimpleRoutedEvent != null) {
                args = self.CreateTapRoutedEventArgs(TapSimpleRoutedEvent, _e);
                self.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostTapDoubleEvent(LorlaRel.RTL.DRAROVEL_TapEventArgs _e) {
            DRAROVEL_ControlLegend self = this;
            DRAROVEL_TapRoutedEventArgs args;
            bool res;
            if ((object)TapDoubleRoutedEvent != null) {
                args = self.CreateTapRoutedEventArgs(TapDoubleRoutedEvent, _e);
                self.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        public bool HostTapLongEvent(LorlaRel.RTL.DRAROVEL_TapEventArgs _e) {
            DRAROVEL_ControlLegend self = this;
            DRAROVEL_TapRoutedEventArgs args;
            bool res;
            if ((object)TapLongRoutedEvent != null) {
                args = self.CreateTapRoutedEventArgs(TapLongRoutedEvent, _e);
                self.RaiseEvent((System.Windows.RoutedEventArgs)args);
                res = args.Handled;
            } else {
                res = false;
            }
            return res;
        }
        [System.ComponentModel.Browsable(false)]
        public DRAROVEL_TreeNode SelectedNode {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_SelectedNode();
            }
        }
        [System.ComponentModel.Browsable(false)]
        public DRAROVEL_Layer GIS_Layer {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_GIS_Layer();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_GIS_Layer(value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public IGIS_HierarchyGroup GIS_Group {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_GIS_Group();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_GIS_Group(value);
            }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public string InternalName {
            get {
                return fget_InternalName();
            }
            set {
                fset_InternalName(value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend API { get { return FLegend; } }
        [System.ComponentModel.Browsable(false)]
        public IGIS_Viewer GIS_Viewer {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_GIS_Viewer();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_GIS_Viewer(value);
            }
        }
        public DRAROVEL_ControlLegendMode Mode {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_Mode();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_Mode(value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public DRAROVEL_ControlLegendOption Options {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_Options();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_Options(value);
            }
        }
        public bool ReverseOrder {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_ReverseOrder();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_ReverseOrder(value);
            }
        }
        [System.ComponentModel.DefaultValue(typeof(bool), "False")]
        public bool RightToLeftFromTranslation {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_RightToLeftFromTranslation();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_RightToLeftFromTranslation(value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public DRAROVEL_ControlLegendDialogOptions DialogOptions {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_DialogOptions();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_DialogOptions(value);
            }
        }
        public bool CompactView {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_CompactView();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_CompactView(value);
            }
        }
        [System.ComponentModel.DefaultValue(DRAROVEL_LegendIconStyle.Default)]
        public DRAROVEL_LegendIconStyle DrawIconStyle {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_DrawIconStyle();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_DrawIconStyle(value);
            }
        }
        public System.Windows.Media.FontFamily FontFamily {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_FontFamily();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_FontFamily(value);
            }
        }
        public double FontSize {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_FontSize();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_FontSize(value);
            }
        }
        public System.Windows.FontStyle FontStyle {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_FontStyle();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_FontStyle(value);
            }
        }
        public System.Windows.FontWeight FontWeight {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_FontWeight();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_FontWeight(value);
            }
        }
        public System.Windows.Media.SolidColorBrush Foreground {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_Foreground();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_Foreground(value);
            }
        }
        public System.Windows.FlowDirection FlowDirection {
            get {
                DRAROVEL_ControlLegend self = this;
                return self.fget_FlowDirection();
            }
            set {
                DRAROVEL_ControlLegend self = this;
                self.fset_FlowDirection(value);
            }
        }
    }
}
