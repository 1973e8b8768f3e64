/*
 * Adapts the abstract PVL controls to Windows Forms: each class wraps a native WinForms control
 * held in oControl and maps the PVL property accessors (fget_/fset_) and events onto it. Each
 * constructor of a visible control builds the native control, registers the wrapper in the parent
 * form's VisualComponents, parents the native control to the form's oParent, wires native events
 * and calls initControl last. Sizes and positions are converted between logical units and native
 * pixels through the context's PPIFix factor, while anchors, docking and font styles are
 * translated flag by flag. Native events enter through small handlers (bClick, vChange, KeyDown
 * and so on) that forward to do* methods, and these call the FOn* delegates, passing the PVL
 * wrapper for click and change events.
 */
namespace Internal {

    /// <summary>
    /// Maps PVL layout, visibility and focus onto a WinForms Control stored in oControl; every
    /// member casts oControl with "as Control", so oControl must hold a Control or the member
    /// access throws NullReferenceException.
    /// </summary>
    internal class WinFormsPvlControl: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl {
        /// <summary>
        /// Adds a child by making this control the child's WinForms Parent; _obj must be a Control
        /// for the assignment to take effect.
        /// </summary>
        protected internal override void add( object _obj ) {
            (_obj as System.Windows.Forms.Control).Parent = oControl as System.Windows.Forms.Control;
        }
        /// <summary>
        /// PVL anchors are a bit set with Top=1, Left=2, Bottom=4, Right=8, which differs from
        /// WinForms AnchorStyles (Top=1, Bottom=2, Left=4, Right=8), so each flag is translated by
        /// name rather than copied as a number.
        /// </summary>
        protected internal override int fget_Anchors() {
            int _result;
{ _result = 0;
// Example: a native Anchor of Top|Left (numeric 5) sets PVL bits 2 and 1, giving 3; an Anchor of
// None gives 0.
if( ( System.Windows.Forms.AnchorStyles.Left & (oControl as System.Windows.Forms.Control).Anchor ) != 0 ) _result |= 2;
if( ( System.Windows.Forms.AnchorStyles.Top & (oControl as System.Windows.Forms.Control).Anchor ) != 0 ) _result |= 1;
if( ( System.Windows.Forms.AnchorStyles.Right & (oControl as System.Windows.Forms.Control).Anchor ) != 0 ) _result |= 8;
if( ( System.Windows.Forms.AnchorStyles.Bottom & (oControl as System.Windows.Forms.Control).Anchor ) != 0 ) _result |= 4; }return _result;
        }
        /// <summary>
        /// Inverse of fget_Anchors, rebuilding AnchorStyles from the PVL bits; bits other than 1,
        /// 2, 4 and 8 are ignored.
        /// </summary>
        protected internal override void fset_Anchors( int _value ) {
{
// Starting from zero means that an input of 0 leaves the control with no anchors at all
// (AnchorStyles.None).
System.Windows.Forms.AnchorStyles anchors = new System.Windows.Forms.AnchorStyles(); anchors = 0;
// Example: _value 3 (PVL Top|Left) sets Left and Top here, which is native 5; _value 12
// (Bottom|Right) sets Right and Bottom.
if( ( 2 & _value ) != 0 ) anchors |= System.Windows.Forms.AnchorStyles.Left;
if( ( 1 & _value ) != 0 ) anchors |= System.Windows.Forms.AnchorStyles.Top;
if( ( 8 & _value ) != 0 ) anchors |= System.Windows.Forms.AnchorStyles.Right;
if( ( 4 & _value ) != 0 ) anchors |= System.Windows.Forms.AnchorStyles.Bottom;
(oControl as System.Windows.Forms.Control).Anchor = anchors;
}
        }
        /// <summary>
        /// Translates the native Dock style into a PVL alignment, with DockStyle.Fill reported as
        /// Client.
        /// </summary>
        protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign fget_Align() {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign _result;
            // The cases use the numeric WinForms DockStyle values: None=0, Top=1, Bottom=2,
            // Left=3, Right=4, Fill=5.
            switch( (int)( (oControl as System.Windows.Forms.Control).Dock ) ) {
                case 0: _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.None;
                       break; 
                case 5: _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Client;
                       break; 
                case 1: _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Top;
                       break; 
                case 3: _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Left;
                       break; 
                case 4: _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Right;
                       break; 
                case 2: _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Bottom;
                       break; 
                // Any other Dock value is first reset to DockStyle.None through fset_Align, so the
                // getter and the native control agree on None afterwards.
                default: fset_Align( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.None );
                       _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.None;
                       break; 
            } 
            return _result;
        }
        /// <summary>
        /// Sets the native Dock from a PVL alignment, Client becoming DockStyle.Fill; an alignment
        /// not listed here leaves Dock unchanged.
        /// </summary>
        protected internal override void fset_Align( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign _value ) {
            switch( _value ) { 
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.None: (oControl as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.None;
                        break; 
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Client: (oControl as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Fill;
                        break; 
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Top: (oControl as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Top;
                        break; 
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Left: (oControl as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Left;
                        break; 
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Right: (oControl as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Right;
                        break; 
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Bottom: (oControl as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Bottom;
                        break; 
            }
        }
        /// <summary>
        /// Enabled is passed straight through to the native control in both directions.
        /// </summary>
        protected internal override bool fget_Enabled() {
            bool _result;
            _result = (oControl as System.Windows.Forms.Control).Enabled;
            return _result;
        }
        protected internal override void fset_Enabled( bool _value ) {
            (oControl as System.Windows.Forms.Control).Enabled = _value;
        }
        /// <summary>
        /// Returns the width in logical units: the native pixel width is divided by PPIFix and
        /// rounded with RoundS.
        /// </summary>
        protected internal override int fget_Width() {
            int _result;
            // The double cast forces floating-point division. Example: with PPIFix 1.5, a native
            // width of 150 pixels gives 100.
            _result = (int)LorlaRel.RTL.__Global.RoundS( (oControl as System.Windows.Forms.Control).Width / (double)oContext.PPIFix );
            return _result;
        }
        /// <summary>
        /// Inverse of fget_Width: logical 100 times PPIFix 1.5 gives a native width of 150; values
        /// that don't scale evenly are rounded, so a set followed by a get may differ by a unit.
        /// </summary>
        protected internal override void fset_Width( int _value ) {
            (oControl as System.Windows.Forms.Control).Width = (int)LorlaRel.RTL.__Global.RoundS( _value * oContext.PPIFix );
        }
        /// <summary>
        /// Height, Left and Top below use the same PPIFix scaling and RoundS rounding as Width.
        /// </summary>
        protected internal override int fget_Height() {
            int _result;
            _result = (int)LorlaRel.RTL.__Global.RoundS( (oControl as System.Windows.Forms.Control).Height / (double)oContext.PPIFix );
            return _result;
        }
        protected internal override void fset_Height( int _value ) {
            (oControl as System.Windows.Forms.Control).Height = (int)LorlaRel.RTL.__Global.RoundS( _value * oContext.PPIFix );
        }
        protected internal override int fget_Left() {
            int _result;
            _result = (int)LorlaRel.RTL.__Global.RoundS( (oControl as System.Windows.Forms.Control).Left / (double)oContext.PPIFix );
            return _result;
        }
        protected internal override void fset_Left( int _value ) {
            (oControl as System.Windows.Forms.Control).Left = (int)LorlaRel.RTL.__Global.RoundS( _value * oContext.PPIFix );
        }
        protected internal override int fget_Top() {
            int _result;
            _result = (int)LorlaRel.RTL.__Global.RoundS( (oControl as System.Windows.Forms.Control).Top / (double)oContext.PPIFix );
            return _result;
        }
        protected internal override void fset_Top( int _value ) {
            (oControl as System.Windows.Forms.Control).Top = (int)LorlaRel.RTL.__Global.RoundS( _value * oContext.PPIFix );
        }
        /// <summary>
        /// Tab order isn't mapped to the native control: the getter always reports 0 and
        /// fset_TabOrder discards its value.
        /// </summary>
        protected internal override int fget_TabOrder() {
            int _result = 0;
            return _result;
        }
        protected internal override void fset_TabOrder( int _value ) {
        }
        /// <summary>
        /// Visible is passed straight through to the native control in both directions.
        /// </summary>
        protected internal override bool fget_Visible() {
            bool _result;
            _result = (oControl as System.Windows.Forms.Control).Visible;
            return _result;
        }
        protected internal override void fset_Visible( bool _value ) {
            (oControl as System.Windows.Forms.Control).Visible = _value;
        }
        /// <summary>
        /// Hints aren't mapped either: the getter always returns an empty string and fset_Hint
        /// discards the text.
        /// </summary>
        protected internal override string fget_Hint() {
            string _result;
            _result = "";
            return _result;
        }
        protected internal override void fset_Hint( string _value ) {
        }
        /// <summary>
        /// Asks WinForms to focus the native control; the bool result of Focus is not checked.
        /// </summary>
        public override void SetFocus() {
            (oControl as System.Windows.Forms.Control).Focus();
        }
        /// <summary>
        /// Only hands the context to the base class; no native control is created here, so oControl
        /// isn't set by this constructor.
        /// </summary>
        public WinFormsPvlControl(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _parent):base(_parent) {
        }
    }

    /// <summary>
    /// Registers the icon list as a visual component of its form and initialises it; no native
    /// WinForms control is created for it here.
    /// </summary>
    internal class WinFormsPvlIconsList: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconsList {
        public WinFormsPvlIconsList(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _parent):base(_parent) {
            _parent.VisualComponents.Add(this);
            initControl();
        }
    }

    /// <summary>
    /// Shows a caption in a WinForms Label, with left-aligned text, zero left padding and zero left
    /// margin so the text starts at the label's edge.
    /// </summary>
    internal class WinFormsPvlLabel: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel {
        /// <summary>
        /// The PVL control that fget_FocusControl reports; null until fset_FocusControl is called.
        /// </summary>
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl FFocusControl;
        public WinFormsPvlLabel(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _parent):base(_parent) {
            _parent.VisualComponents.Add(this);
            // The native Label is created and parented to the form's oParent before its padding,
            // margin and alignment are adjusted, and initControl runs last.
            oControl = new System.Windows.Forms.Label();
            (oControl as System.Windows.Forms.Control).Parent = ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm)( _parent )).oParent as System.Windows.Forms.Control;
            {
// Padding is a struct, so the value is copied, its Left changed and the whole struct written back;
// assigning Padding.Left directly on the property would not compile.
System.Windows.Forms.Padding temp_padding_0_54E2H = (oControl as System.Windows.Forms.Label).Padding;
temp_padding_0_54E2H.Left = 0;
(oControl as System.Windows.Forms.Label).Padding = temp_padding_0_54E2H;
}
{
// Margin is a Padding struct too and uses the same copy, change and write-back steps.
System.Windows.Forms.Padding temp_padding_0_2JxDe = (oControl as System.Windows.Forms.Label).Margin;
temp_padding_0_2JxDe.Left = 0;
(oControl as System.Windows.Forms.Label).Margin = temp_padding_0_2JxDe;
}
            (oControl as System.Windows.Forms.Label).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // No focus target until fset_FocusControl is called.
            FFocusControl = null;
            initControl();
        }
        /// <summary>
        /// Caption is the native Label text in both directions.
        /// </summary>
        protected internal override string fget_Caption() {
            string _result;
            _result = (oControl as System.Windows.Forms.Label).Text;
            return _result;
        }
        protected internal override void fset_Caption( string _value ) {
            (oControl as System.Windows.Forms.Label).Text = _value;
        }
        protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl fget_FocusControl() {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _result;
            _result = FFocusControl;
            return _result;
        }
        /// <summary>
        /// Stores the target and focuses its native control at once; _value must be non-null and
        /// its NativeControl must be a WinForms Control, or the Focus call throws.
        /// </summary>
        protected internal override void fset_FocusControl( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _value ) {
            FFocusControl = _value;
            (FFocusControl.NativeControl as System.Windows.Forms.Control).Focus();
        }
        /// <summary>
        /// Font sizes are whole numbers in PVL, so the float point size is rounded with RoundS; for
        /// example 8.25 becomes 8.
        /// </summary>
        protected internal override int fget_FontSize() {
            int _result;
            _result = (int)LorlaRel.RTL.__Global.RoundS( (oControl as System.Windows.Forms.Label).Font.Size );
            return _result;
        }
        /// <summary>
        /// A Font can't be changed in place, so a new one is built with the requested size and the
        /// current name and style.
        /// </summary>
        protected internal override void fset_FontSize( int _value ) {
            (oControl as System.Windows.Forms.Label).Font = new System.Drawing.Font( (oControl as System.Windows.Forms.Label).Font.Name, (float)_value, (oControl as System.Windows.Forms.Label).Font.Style );
        }
        /// <summary>
        /// Translates the System.Drawing style flags (Bold=1, Italic=2, Underline=4, Strikeout=8)
        /// into the named PVL font style flags.
        /// </summary>
        protected internal override LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle() {
            LorlaRel.RENNORIX.DRAROVEL_FontStyle _result;
{ _result = 0;
// Example: a Bold|Underline font has style 5, so Bold and Underline are set and the other two stay
// clear; a Regular font gives 0.
if( ( 1 & (int)(oControl as System.Windows.Forms.Label).Font.Style ) != 0 ) _result |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
if( ( 2 & (int)(oControl as System.Windows.Forms.Label).Font.Style ) != 0 ) _result |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
if( ( 4 & (int)(oControl as System.Windows.Forms.Label).Font.Style ) != 0 ) _result |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
if( ( 8 & (int)(oControl as System.Windows.Forms.Label).Font.Style ) != 0 ) _result |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut; }return _result;
        }
        /// <summary>
        /// Builds a System.Drawing style from the PVL bits 1, 2, 4 and 8 and applies it through a
        /// new Font with the current name and size.
        /// </summary>
        protected internal override void fset_FontStyle( LorlaRel.RENNORIX.DRAROVEL_FontStyle _value ) {
{
System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
// Each bit is distinct, so adding its value is the same as combining the flags. Example: _value 3
// gives 0+1+2 = Bold|Italic, and 0 leaves Regular.
if( ( 1 & (int)_value ) != 0 ) style = ( style + 1 );
if( ( 2 & (int)_value ) != 0 ) style = ( style + 2 );
if( ( 4 & (int)_value ) != 0 ) style = ( style + 4 );
if( ( 8 & (int)_value ) != 0 ) style = ( style + 8 );
(oControl as System.Windows.Forms.Label).Font = new System.Drawing.Font( (oControl as System.Windows.Forms.Label).Font.Name, (oControl as System.Windows.Forms.Label).Font.Size, style );
}
        }
        /// <summary>
        /// The family name is read from the current Font; the setter builds a new Font keeping the
        /// current size and style.
        /// </summary>
        protected internal override string fget_FontFamily() {
            string _result;
            _result = (oControl as System.Windows.Forms.Label).Font.Name;
            return _result;
        }
        protected internal override void fset_FontFamily( string _value ) {
            (oControl as System.Windows.Forms.Label).Font = new System.Drawing.Font( _value, (oControl as System.Windows.Forms.Label).Font.Size, (oControl as System.Windows.Forms.Label).Font.Style );
        }
        /// <summary>
        /// Only the three middle alignments are recognised; any other TextAlign value, such as
        /// TopLeft, returns the enum's default value.
        /// </summary>
        protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment fget_Alignment() {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment _result = default(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment);
            if ((oControl as System.Windows.Forms.Label).TextAlign == System.Drawing.ContentAlignment.MiddleCenter ) {
 _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment.Center; 
} else if ((oControl as System.Windows.Forms.Label).TextAlign == System.Drawing.ContentAlignment.MiddleLeft ) {
 _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment.Left; 
} else if ((oControl as System.Windows.Forms.Label).TextAlign == System.Drawing.ContentAlignment.MiddleRight ) {
 _result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment.Right; 
}
            return _result;
        }
        /// <summary>
        /// Values other than Center, Right and Left leave TextAlign unchanged.
        /// </summary>
        protected internal override void fset_Alignment( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment _value ) {
            if (_value == LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment.Center) {
(oControl as System.Windows.Forms.Label).TextAlign = System.Drawing.ContentAlignment.MiddleCenter; 
} else if (_value == LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment.Right) {
(oControl as System.Windows.Forms.Label).TextAlign = System.Drawing.ContentAlignment.MiddleRight; 
} else if (_value == LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabelTextAlignment.Left) {
(oControl as System.Windows.Forms.Label).TextAlign = System.Drawing.ContentAlignment.MiddleLeft; 
}
        }
        /// <summary>
        /// Labels don't take focus here, so SetFocus does nothing.
        /// </summary>
        public override void SetFocus() {
        }
    }

    /// <summary>
    /// Shows an icon in a WinForms CheckBox drawn with button appearance, so its Checked state
    /// serves as the PVL Pushed state.
    /// </summary>
    internal class WinFormsPvlIconButton: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton {
        private bool FPressed;
        public WinFormsPvlIconButton(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _parent):base(_parent) {
            _parent.VisualComponents.Add(this);
            // The checkbox gets a text and button appearance, then its default height is scaled by
            // the form's PPIFix before it is parented and its Click is routed to FClick.
            oControl = new System.Windows.Forms.CheckBox();
            (oControl as System.Windows.Forms.CheckBox).Text = "for height calculations";
            (oControl as System.Windows.Forms.CheckBox).Appearance = System.Windows.Forms.Appearance.Button;
            (oControl as System.Windows.Forms.CheckBox).Height = (int)LorlaRel.RTL.__Global.RoundS( (oControl as System.Windows.Forms.CheckBox).Height * _parent.PPIFix );
            (oControl as System.Windows.Forms.Control).Parent =
                ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm)( _parent )).oParent as System.Windows.Forms.Control;
            (oControl as System.Windows.Forms.CheckBox).Click +=
                new System.EventHandler( FClick );
            initControl();
        }
        /// <summary>
        /// Renders the icon at IconIndex from IconsList onto the checkbox image, doing nothing if
        /// there is no list or no symbol at that index.
        /// </summary>
        public override void DoRedraw() {
            if (IconsList == null) return;
            LorlaRel.RENNORIX.DRAROVEL_SymbolAbstract _si; if ((_si = IconsList[IconIndex]) == null) return;
            LorlaRel.RENNORIX.DRAROVEL_Bitmap _bmp;
            // The square bitmap side is IconSize times CanvasScale, rounded; for example IconSize
            // 16 with CanvasScale 1.5 gives 24 by 24 pixels.
            _bmp = new LorlaRel.RENNORIX.DRAROVEL_Bitmap( (int)LorlaRel.RTL.__Global.RoundS( IconSize * Context.CanvasScale ), (int)LorlaRel.RTL.__Global.RoundS( IconSize * Context.CanvasScale ) );
            LorlaRel.RENNORIX.DRAROVEL_Color clr;
            // The glyph uses the system text color when enabled and the gray text color when
            // disabled, and Enabled is also passed on to DrawGlyph.
            if( Enabled ) clr = LorlaRel.RTL.__Global.GISColor( System.Drawing.SystemColors.ControlText ); else
                          clr = LorlaRel.RTL.__Global.GISColor( System.Drawing.SystemColors.GrayText );
            // The native bitmap is cloned, so the checkbox gets its own Image object separate from
            // the one held by _bmp.
            _bmp.DrawGlyph( _si, Context.PPI, clr, Enabled );
            (oControl as System.Windows.Forms.CheckBox).Image = (System.Drawing.Image)((System.Drawing.Bitmap)( _bmp.NativeBitmap ) .Clone());
        }
        /// <summary>
        /// Pushed is the checkbox's Checked state in both directions.
        /// </summary>
        protected internal override bool fget_Pushed() {
            bool _result;
            _result = (oControl as System.Windows.Forms.CheckBox).Checked;
            return _result;
        }
        protected internal override void fset_Pushed( bool _value ) {
            (oControl as System.Windows.Forms.CheckBox).Checked = _value;
        }
        internal void doClick( object _sender ) {
            // The appearance is switched before the handler runs. StayPressed keeps the toggle
            // look, and otherwise the button is released again.
            if ( StayPressed ) (oControl as System.Windows.Forms.CheckBox).Appearance = System.Windows.Forms.Appearance.Button;
            else (oControl as System.Windows.Forms.CheckBox).Checked = false; 
            // The PVL handler receives this wrapper, not the native sender, and runs after the
            // appearance or Checked state has been adjusted.
            if( FOnClick != null ) FOnClick( this );

        }
        /// <summary>
        /// Native Click handler; forwards to doClick.
        /// </summary>
        internal void FClick( object _sender, System.EventArgs _e ) { doClick( _sender); }
        public override void SetFocus() {
            (oControl as System.Windows.Forms.CheckBox).Focus();
        }
    }

    /// <summary>
    /// Wraps a WinForms Button whose default height is scaled by PPIFix and whose Click is
    /// forwarded to the PVL OnClick handler.
    /// </summary>
    internal class WinFormsPvlButton: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton {
        public WinFormsPvlButton(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _parent):base(_parent) {
            _parent.VisualComponents.Add(this);
            oControl = new System.Windows.Forms.Button();
            (oControl as System.Windows.Forms.Button).Height = (int)LorlaRel.RTL.__Global.RoundS( (oControl as System.Windows.Forms.Button).Height * _parent.PPIFix );
            (oControl as System.Windows.Forms.Control).Parent =
                ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm)( _parent )).oParent as System.Windows.Forms.Control;
            (oControl as System.Windows.Forms.Button).Click +=
                new System.EventHandler( bClick );
            initControl();
        }
        protected internal override string fget_Caption() {
            string _result;
            _result = (oControl as System.Windows.Forms.Button).Text;
            return _result;
        }
        protected internal override void fset_Caption( string _value ) {
            (oControl as System.Windows.Forms.Button).Text = _value;
        }
        /// <summary>
        /// Default isn't mapped to the native button: the getter always returns false and the
        /// setter has no effect.
        /// </summary>
        protected internal override bool fget_Default() {
            bool _result = false;
            return _result;
        }
        protected internal override void fset_Default( bool _value ) {
            if ( _value ) { ; }
        }
        /// <summary>
        /// Calls FOnClick, if assigned, with this wrapper as the sender.
        /// </summary>
        internal void doClick( object _sender ) {
            if( FOnClick != null ) FOnClick( this );

        }
        /// <summary>
        /// Native Click handler; forwards to doClick.
        /// </summary>
        internal void bClick( object _sender, System.EventArgs _e ) { doClick( _sender); }
        public override void SetFocus() {
            (oControl as System.Windows.Forms.Button).Focus();
        }
    }

    /// <summary>
    /// Same as WinFormsPvlButton, but also exposes the native button's WinForms Parent through
    /// fget_Parent and fset_Parent.
    /// </summary>
    internal class WinFormsPvlModalButton: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton {
        public WinFormsPvlModalButton(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _parent):base(_parent) {
            _parent.VisualComponents.Add(this);
            oControl = new System.Windows.Forms.Button();
            (oControl as System.Windows.Forms.Button).Height = (int)LorlaRel.RTL.__Global.RoundS( (oControl as System.Windows.Forms.Button).Height * _parent.PPIFix );
            (oControl as System.Windows.Forms.Control).Parent =
                ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm)( _parent )).oParent as System.Windows.Forms.Control;
            (oControl as System.Windows.Forms.Button).Click +=
                new System.EventHandler( bClick );
            initControl();
        }
        protected internal override string fget_Caption() {
            string _result;
            _result = (oControl as System.Windows.Forms.Button).Text;
            return _result;
        }
        protected internal override void fset_Caption( string _value ) {
            (oControl as System.Windows.Forms.Button).Text = _value;
        }
        protected internal override bool fget_Default() {
            bool _result = false;
            return _result;
        }
        protected internal override void fset_Default( bool _value ) {
            if ( _value ) { ; }
        }
        /// <summary>
        /// Returns the native parent Control, or null if the button has none.
        /// </summary>
        protected internal override object fget_Parent() {
            object _result;
            _result = (oControl as System.Windows.Forms.Button).Parent;
            return _result;
        }
        /// <summary>
        /// The value is cast with "as", so anything that isn't a WinForms Control sets Parent to
        /// null and detaches the button.
        /// </summary>
        protected internal override void fset_Parent( object _value ) {
            (oControl as System.Windows.Forms.Button).Parent = _value as System.Windows.Forms.Control;
        }
        /// <summary>
        /// Calls FOnClick, if assigned, with this wrapper as the sender.
        /// </summary>
        internal void doClick( object _sender ) {
            if( FOnClick != null ) FOnClick( this );

        }
        /// <summary>
        /// Native Click handler; forwards to doClick.
        /// </summary>
        internal void bClick( object _sender, System.EventArgs _e ) { doClick( _sender); }
        public override void SetFocus() {
            (oControl as System.Windows.Forms.Button).Focus();
        }
    }

    /// <summary>
    /// Single-line text entry on a WinForms TextBox, forwarding click, text change and key events
    /// to the PVL handlers.
    /// </summary>
    internal class WinFormsPvlEdit: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit {
        public WinFormsPvlEdit(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _parent):base(_parent) {
            _parent.VisualComponents.Add(this);
            // After the border style is set, the size is first set to height 20 and then replaced
            // by PreferredSize, so the final size is whatever PreferredSize reports at that point.
            oControl = new System.Windows.Forms.TextBox();
            (oControl as System.Windows.Forms.TextBox).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            (oControl as System.Windows.Forms.TextBox).Size = new System.Drawing.Size( (oControl as System.Windows.Forms.TextBox).PreferredSize.Width, 20 );
            (oControl as System.Windows.Forms.TextBox).Size = (oControl as System.Windows.Forms.TextBox).PreferredSize;
            (oControl as System.Windows.Forms.Control).Parent = ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm)( _parent )).oParent as System.Windows.Forms.Control;
            (oControl as System.Windows.Forms.TextBox).KeyDown += new System.Windows.Forms.KeyEventHandler( KeyDown );
            (oControl as System.Windows.Forms.TextBox).KeyPress += new System.Windows.Forms.KeyPressEventHandler( KeyPress );
            (oControl as System.Windows.Forms.TextBox).KeyUp += new System.Windows.Forms.KeyEventHandler( KeyUp );
            (oControl as System.Windows.Forms.TextBox).Click += new System.EventHandler( vClick );
            (oControl as System.Windows.Forms.TextBox).TextChanged += new System.EventHandler( vChange );
            initControl();
        }
        /// <summary>
        /// Text and the selection members below read and write the TextBox directly; setting Text
        /// raises TextChanged, which reaches FOnChange through vChange.
        /// </summary>
        protected internal override string fget_Text() {
            string _result;
            _result = (oControl as System.Windows.Forms.TextBox).Text;
            return _result;
        }
        protected internal override void fset_Text( string _value ) {
            (oControl as System.Windows.Forms.TextBox).Text = _value;
        }
        protected internal override int fget_SelectionStart() {
            int _result;
            _result = (oControl as System.Windows.Forms.TextBox).SelectionStart;
            return _result;
        }
        protected internal override void fset_SelectionStart( int _value ) {
            (oControl as System.Windows.Forms.TextBox).SelectionStart = _value;
        }
        protected internal override int fget_SelectionLength() {
            int _result;
            _result = (oControl as System.Windows.Forms.TextBox).SelectionLength;
            return _result;
        }
        protected internal override void fset_SelectionLength( int _value ) {
            (oControl as System.Windows.Forms.TextBox).SelectionLength = _value;
        }
        protected internal override string fget_SelectedText() {
            string _result;
            _result = (oControl as System.Windows.Forms.TextBox).SelectedText;
            return _result;
        }
        public override void SetFocus() {
            (oControl as System.Windows.Forms.TextBox).Focus();
        }
        /// <summary>
        /// Marks the input by turning its text red; SetFontDefault restores the system text color.
        /// </summary>
        public override void SetFontAlarm() {
            (oControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.Color.Red;
        }
        public override void SetFontDefault() {
            (oControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.SystemColors.ControlText;
        }
        /// <summary>
        /// Calls FOnClick, if assigned, with this wrapper as the sender.
        /// </summary>
        internal void doClick( object _sender ) {
            if( FOnClick != null ) FOnClick( this );

        }
        internal void vClick( object _sender, System.EventArgs _e ) { doClick( _sender); }
        /// <summary>
        /// Raised for every TextChanged, including changes made through fset_Text.
        /// </summary>
        internal void doChange( object _sender ) {
            if( FOnChange != null ) FOnChange( this );

        }
        internal void vChange( object _sender, System.EventArgs _e ) { doChange( _sender); }
        /// <summary>
        /// Key is passed by ref to the handler, but it is a local copy of the key code, so a change
        /// the handler makes doesn't reach the TextBox.
        /// </summary>
        internal void doKeyDown( object _sender, ushort Key ) {
            if( FOnKeyDown != null) FOnKeyDown( _sender, ref Key);
        }
        /// <summary>
        /// The WinForms KeyValue is narrowed to ushort before it is passed on.
        /// </summary>
        internal void KeyDown( object _sender, System.Windows.Forms.KeyEventArgs e ) { doKeyDown( _sender, (ushort)e.KeyValue ); }
        internal void doKeyUp( object _sender, ushort Key ) {
            if( FOnKeyDown != null) FOnKeyDown( _sender, ref Key);
        }
        internal void KeyUp( object _sender, System.Windows.Forms.KeyEventArgs e ) { doKeyUp( _sender, (ushort)e.KeyValue ); }
        /// <summary>
        /// Passes the typed character by ref; as with key-down, a change to Key stays in this local
        /// and doesn't alter the KeyPressEventArgs.
        /// </summary>
        internal void doKeyPress( object _sender, System.Char Key ) {
            if( FOnKeyPress != null) FOnKeyPress( _sender, ref Key);
        }
        internal void KeyPress( object _sender, System.Windows.Forms.KeyPressEventArgs e ) { doKeyPress( _sender, e.KeyChar ); }
    }

    /// <summary>
    /// Multi-line text editing on a WinForms TextBox, adding caret positioning, word wrap and
    /// append helpers to the WinFormsPvlEdit behaviour.
    /// </summary>
    internal class WinFormsPvlMemo: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMemo {
        public WinFormsPvlMemo(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _parent):base(_parent) {
            _parent.VisualComponents.Add(this);
            // The size is fixed from PreferredSize before Multiline is switched on.
            oControl = new System.Windows.Forms.TextBox();
            (oControl as System.Windows.Forms.TextBox).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            (oControl as System.Windows.Forms.TextBox).Size = new System.Drawing.Size( (oControl as System.Windows.Forms.TextBox).PreferredSize.Width, 40 );
            (oControl as System.Windows.Forms.TextBox).Size = (oControl as System.Windows.Forms.TextBox).PreferredSize;
            (oControl as System.Windows.Forms.TextBox).Multiline = true;
            (oControl as System.Windows.Forms.Control).Parent = ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm)( _parent )).oParent as System.Windows.Forms.Control;
            (oControl as System.Windows.Forms.TextBox).KeyDown += new System.Windows.Forms.KeyEventHandler( KeyDown );
            (oControl as System.Windows.Forms.TextBox).KeyPress += new System.Windows.Forms.KeyPressEventHandler( KeyPress );
            (oControl as System.Windows.Forms.TextBox).KeyUp += new System.Windows.Forms.KeyEventHandler( KeyUp );
            (oControl as System.Windows.Forms.TextBox).Click += new System.EventHandler( vClick );
            (oControl as System.Windows.Forms.TextBox).TextChanged += new System.EventHandler( vChange );
            initControl();
        }
        /// <summary>
        /// Reports the caret as the client-area pixel position of the character at SelectionStart,
        /// not as a line and column.
        /// </summary>
        protected internal override System.Drawing.Point fget_CursorPos() {
            int ch = (oControl as System.Windows.Forms.TextBox).SelectionStart;
            System.Drawing.Point _result;
            _result = (oControl as System.Windows.Forms.TextBox).GetPositionFromCharIndex( ch );
            return _result;
        }
        /// <summary>
        /// Finds the character nearest the given client point and places the caret there, clearing
        /// any selection (length 0).
        /// </summary>
        protected internal override void fset_CursorPos( System.Drawing.Point _value ) {
            int ch;
            ch = (oControl as System.Windows.Forms.TextBox).GetCharIndexFromPosition( _value );
            (oControl as System.Windows.Forms.TextBox).Select( ch, 0 );
        }
        /// <summary>
        /// Text, selection and word wrap pass straight through to the TextBox in both directions.
        /// </summary>
        protected internal override string fget_Text() {
            string _result;
            _result = (oControl as System.Windows.Forms.TextBox).Text;
            return _result;
        }
        protected internal override void fset_Text( string _value ) {
            (oControl as System.Windows.Forms.TextBox).Text = _value;
        }
        protected internal override int fget_SelectionStart() {
            int _result;
            _result = (oControl as System.Windows.Forms.TextBox).SelectionStart;
            return _result;
        }
        protected internal override void fset_SelectionStart( int _value ) {
            (oControl as System.Windows.Forms.TextBox).SelectionStart = _value;
        }
        protected internal override int fget_SelectionLength() {
            int _result;
            _result = (oControl as System.Windows.Forms.TextBox).SelectionLength;
            return _result;
        }
        protected internal override void fset_SelectionLength( int _value ) {
            (oControl as System.Windows.Forms.TextBox).SelectionLength = _value;
        }
        protected internal override string fget_SelectedText() {
            string _result;
            _result = (oControl as System.Windows.Forms.TextBox).SelectedText;
            return _result;
        }
        protected internal override bool fget_WordWrap() {
            bool _result;
            _result = (oControl as System.Windows.Forms.TextBox).WordWrap;
            return _result;
        }
        protected internal override void fset_WordWrap( bool _value ) {
            (oControl as System.Windows.Forms.TextBox).WordWrap = _value;
        }
        public override void SetFocus() {
            (oControl as System.Windows.Forms.TextBox).Focus();
        }
        public override void SetFontDefault() {
            (oControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.SystemColors.ControlText;
        }
        /// <summary>
        /// Empties the TextBox through its own Clear method.
        /// </summary>
        public override void Clear() {
            (oControl as System.Windows.Forms.TextBox).Clear();
        }
        /// <summary>
        /// Rebuilds the whole Text, so TextChanged fires once and FOnChange runs through vChange.
        /// </summary>
        public override void AppendText( string _value ) {
            (oControl as System.Windows.Forms.TextBox).Text = (oControl as System.Windows.Forms.TextBox).Text + _value;
        }
        /// <summary>
        /// Puts "\r" before the new text, even when the memo is empty, so clearing and then
        /// appending gives text that starts with "\r".
        /// </summary>
        public override void AppendLine( string _value ) {
            (oControl as System.Windows.Forms.TextBox).Text = (oControl as System.Windows.Forms.TextBox).Text + "\r" + _value;
        }
        /// <summary>
        /// Calls FOnClick, if assigned, with this wrapper as the sender.
        /// </summary>
        internal void doClick( object _sender ) {
            if( FOnClick != null ) FOnClick( this );

        }
        internal void vClick( object _sender, System.EventArgs _e ) { doClick( _sender); }
        /// <summary>
        /// Raised for every TextChanged, including the changes made by AppendText and AppendLine.
        /// </summary>
        internal void doChange( object _sender ) {
            if( FOnChange != null ) FOnChange( this );

        }
        internal void vChange( object _sender, System.EventArgs _e ) { doChange( _sender); }
        /// <summary>
        /// As in the edit control, Key is a local copy, so changes made by the handler don't reach
        /// the TextBox.
        /// </summary>
        internal void doKeyDown( object _sender, ushort Key ) {
            if( FOnKeyDown != null) FOnKeyDown( _sender, ref Key);
        }
        internal void KeyDown( object _sender, System.Windows.Forms.KeyEventArgs e ) { doKeyDown( _sender, (ushort)e.KeyValue ); }
        internal void doKeyUp( object _sender, ushort Key ) {
            if( FOnKeyDown != null) FOnKeyDown( _sender, ref Key);
        }
        internal void KeyUp( object _sender, System.Windows.Forms.KeyEventArgs e ) { doKeyUp( _sender, (ushort)e.KeyValue ); }
        /// <summary>
        /// Passes the typed character by ref to FOnKeyPress; the KeyPressEventArgs is not updated.
        /// </summary>
        internal void doKeyPress( object _sender, System.Char Key ) {
            if( FOnKeyPress != null) FOnKeyPress( _sender, ref Key);
        }
        internal void KeyPress( object _sender, System.Windows.Forms.KeyPressEventArgs e ) { doKeyPress( _sender, e.KeyChar ); }
    }

    /// <summary>
    /// Shows a color swatch in a ColorPreviewControl and forwards its clicks to the PVL OnClick
    /// handler.
    /// </summary>
    internal class WinFormsPvlColorPreview: LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview {
        public WinFormsPvlColorPreview(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _parent):base(_parent) {
            _parent.VisualComponents.Add(this);
            _parent.VisualComponents.Add(this);
            // The preview control is created with BorderWidth 8 and its Click is routed to fClick
            // before it is parented to the form's oParent.
            oControl = new ColorPreviewControl();
            (oControl as ColorPreviewControl).BorderWidth = 8;
            (oControl as ColorPreviewControl).Click += new System.EventHandler( fClick );
            (oControl as System.Windows.Forms.Control).Parent =
                ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm)( _parent )).oParent as System.Windows.Forms.Control;
            initControl();
        }
        public override void SetFocus() {
            (oControl as ColorPreviewControl).Focus();
        }
        /// <summary>
        /// The color is kept by the native preview control; no copy is held in this wrapper.
        /// </summary>
        protected internal override LorlaRel.RENNORIX.DRAROVEL_Color fget_Color() {
            LorlaRel.RENNORIX.DRAROVEL_Color _result;
            _result = (oControl as ColorPreviewControl).PreviewColor;
            return _result;
        }
        /// <summary>
        /// Refresh repaints the control immediately so the new color shows at once.
        /// </summary>
        protected internal override void fset_Color( LorlaRel.RENNORIX.DRAROVEL_Color _value ) {
            (oControl as ColorPreviewControl).PreviewColor = _value;
            (oControl as ColorPreviewControl).Refresh();
        }
        /// <summary>
        /// Border maps to the preview control's ShowBorder flag.
        /// </summary>
        protected internal override bool fget_Border() {
            bool _result;
            _result = (oControl as ColorPreviewControl).ShowBorder;
            return _result;
        }
        protected internal override void fset_Border( bool _value ) {
            (oControl as ColorPreviewControl).ShowBorder = _value;
        }
        /// <summary>
        /// Calls FOnClick, if assigned, with this wrapper as the sender.
        /// </summary>
        internal void doClick( object _sender ) {
            if( FOnClick != null ) FOnClick( this );

        }
        /// <summary>
        /// Native Click handler; forwards to doClick.
        /// </summary>
        internal void fClick( object _sender, System.EventArgs _e ) { doClick( _sender); }
    }
}
