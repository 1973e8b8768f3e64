/*
 * Wraps a platform radio button. doCreate asks the context's platform for a "RadioButton" object,
 * and nearly every getter and setter forwards to it through PlatformControl, including Checked,
 * Caption, the font settings and OnChange. The group name is the one piece of state also kept
 * here: fset_Group stores it in sGroup and records the button in the shared oContext.oGroups map.
 * UncheckGroup scans that map to check one button and clear the others that share its group name.
 * The protected fget_/fset_ methods back the public properties and the explicit
 * IGIS_PvlRadioButton and IGIS_PvlCheckBox members alike.
 */
using System.Collections.Generic;

namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// Basic radio button class.
    /// </summary>
    public class DRAROVEL_PvlRadioButton : DRAROVEL_PvlControl, IGIS_PvlRadioButton {
        /// <summary>
        /// Group name as last set through fset_Group. The Group getter returns it, and it stays
        /// null until a group is assigned.
        /// </summary>
        internal string sGroup ;

        protected internal override void doCreate( DRAROVEL_PvlContext _context ) {
            // The string names the kind of platform object to build. Every PlatformControl access
            // casts the result to IGIS_PvlRadioButton, so the returned object must implement that
            // interface or those accesses throw InvalidCastException.
            oPlatform = _context.oPlatform.CreateObject( this, "RadioButton" );
        }

        internal IGIS_PvlRadioButton getPlatformRadioButton() {
            return ( IGIS_PvlRadioButton )oPlatform;
        }

        /// <summary>
        /// Hides the inherited PlatformControl so code in this class gets the platform object typed
        /// as a radio button. Methods in the base class still go through their own property.
        /// </summary>
        internal new IGIS_PvlRadioButton PlatformControl {
            get {
                var c = this;
                return c.getPlatformRadioButton();
            }
        }

        /// <summary>
        /// Runs from the DRAROVEL_PvlControl constructor, before this class's constructor body.
        /// Setting Caption already calls into the platform object, so that object has to exist by
        /// then.
        /// </summary>
        protected internal override void initControl(
           ) {
            var c = this;

             base.initControl();
             c.Caption = "DRAROVEL_PvlRadioButton";
        }

        protected internal bool fget_Checked() {
            return PlatformControl.fget_Checked();
        }


        /// <summary>
        /// IGIS_PvlCheckBox is reached through the interfaces this class implements. Its explicit
        /// members route to the same protected methods as the public properties.
        /// </summary>
        bool IGIS_PvlCheckBox.fget_Checked(
          ) {
            return fget_Checked();
        }

        protected internal void fset_Checked( bool _value ) {
            PlatformControl.fset_Checked( _value );
        }

        void IGIS_PvlCheckBox.fset_Checked(
            bool _value
            ) {
            fset_Checked( _value );
        }

        protected internal string fget_Group() {
            // The value returned is sGroup, read before the platform getter is called, not the
            // platform's own value.
            var oValue = sGroup;
            PlatformControl.fget_Group();
            return oValue;
        }


        string IGIS_PvlRadioButton.fget_Group(
          ) {
            return fget_Group();
        }

        protected internal void fset_Group( string _value ) {
            sGroup = _value;
            string oGroup;
            // Dropping any earlier entry first keeps one entry per button, so moving a button from
            // group "a" to "b" leaves it listed only under "b".
            if ( oContext.oGroups.TryGetValue( this, out oGroup ) )
                oContext.oGroups.Remove( this );

            // The entry is added even when the name is null, and UncheckGroup compares names with
            // ==, so buttons whose group was set to null match one another.
            oContext.oGroups.Add( this, sGroup );

            // The platform is told last, after the shared map already holds the new group.
            PlatformControl.fset_Group( _value );
        }

        void IGIS_PvlRadioButton.fset_Group(
            string _value
            ) {
            fset_Group( _value );
        }

        protected internal DRAROVEL_PvlEvent fget_OnChange() {
            return PlatformControl.fget_OnChange();
        }


        DRAROVEL_PvlEvent IGIS_PvlCheckBox.fget_OnChange(
          ) {
            return fget_OnChange();
        }

        protected internal void fset_OnChange( DRAROVEL_PvlEvent _value ) {
            PlatformControl.fset_OnChange( _value );
        }

        void IGIS_PvlCheckBox.fset_OnChange(
            DRAROVEL_PvlEvent _value
            ) {
            fset_OnChange( _value );
        }

        protected internal string fget_Caption() {
            return PlatformControl.fget_Caption();
        }


        string IGIS_PvlCheckBox.fget_Caption(
          ) {
            return fget_Caption();
        }

        protected internal void fset_Caption( string _value ) {
            PlatformControl.fset_Caption( _value );
        }

        void IGIS_PvlCheckBox.fset_Caption(
            string _value
            ) {
            fset_Caption( _value );
        }

        protected internal int fget_FontSize() {
            return PlatformControl.fget_FontSize();
        }


        int IGIS_PvlCheckBox.fget_FontSize(
          ) {
            return fget_FontSize();
        }

        protected internal void fset_FontSize( int _value ) {
            PlatformControl.fset_FontSize( _value );
        }

        void IGIS_PvlCheckBox.fset_FontSize(
            int _value
            ) {
            fset_FontSize( _value );
        }

        protected internal DRAROVEL_FontStyle fget_FontStyle() {
            return PlatformControl.fget_FontStyle();
        }

        DRAROVEL_FontStyle IGIS_PvlCheckBox.fget_FontStyle(
        ) {
            return fget_FontStyle();
        }

        protected internal void fset_FontStyle( DRAROVEL_FontStyle _value ) {
            PlatformControl.fset_FontStyle( _value );
        }

        void IGIS_PvlCheckBox.fset_FontStyle(
            DRAROVEL_FontStyle _value
            ) {
            fset_FontStyle( _value );
        }

        protected internal string fget_FontFamily() {
            return PlatformControl.fget_FontFamily();
        }


        string IGIS_PvlCheckBox.fget_FontFamily(
          ) {
            return fget_FontFamily();
        }

        protected internal void fset_FontFamily( string _value ) {
            PlatformControl.fset_FontFamily( _value );
        }

        void IGIS_PvlCheckBox.fset_FontFamily(
            string _value
            ) {
            fset_FontFamily( _value );
        }

        /// <summary>
        /// Sets focus onto a control.
        /// </summary>
        public override void SetFocus(
            ) {
             // Overrides the base SetFocus, which does nothing, by passing the request to the
             // platform object.
             PlatformControl.SetFocus();
        }

        /// <summary>
        /// Checks _button and clears every other button registered under the same group name. The
        /// map read is the one in the context of the button this is called on, not necessarily
        /// _button's. Example: A and B are in "g1" and C is in "g2"; UncheckGroup(A) unchecks B,
        /// checks A and leaves C alone.
        /// </summary>
        public void UncheckGroup(
            DRAROVEL_PvlRadioButton _button
            ) {
            // Without a group map there is nothing to scan.
            if ( oContext.oGroups == null )
                return;

            foreach ( KeyValuePair<DRAROVEL_PvlRadioButton, string> oDe in oContext.oGroups ) {
                if( oDe.Value == _button.Group ) {
                    if( oDe.Key != _button ) {
                        oDe.Key.Checked = false;
                    } else {
                        // _button is checked only if it has its own entry in the map; a button
                        // never given a group is not checked here, though entries whose name
                        // matches its Group are still cleared.
                        _button.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Checked flag.
        /// </summary>
        public bool Checked {
            get {
                return fget_Checked();
            }
            set {
                fset_Checked( value );
            }
        }

        /// <summary>
        /// Group caption.
        /// </summary>
        public string Group {
            get {
                return fget_Group();
            }
            set {
                fset_Group( value );
            }
        }

        /// <summary>
        /// Label text.
        /// </summary>
        public string Caption {
            get {
                return fget_Caption();
            }
            set {
                fset_Caption( value );
            }
        }

        /// <summary>
        /// Font style.
        /// </summary>
        public DRAROVEL_FontStyle FontStyle {
            get {
                return fget_FontStyle();
            }
            set {
                fset_FontStyle( value );
            }
        }

        /// <summary>
        /// Font size.
        /// </summary>
        public int FontSize {
            get {
                return fget_FontSize();
            }
            set {
                fset_FontSize( value );
            }
        }

        /// <summary>
        /// Font family.
        /// </summary>
        public string FontFamily {
            get {
                return fget_FontFamily();
            }
            set {
                fset_FontFamily( value );
            }
        }

        /// <summary>
        /// Event fire when control has been changed.
        /// </summary>
        public DRAROVEL_PvlEvent OnChange {
            get {
                return fget_OnChange();
            }
            set {
                fset_OnChange( value );
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// context class
        /// </param>
        public DRAROVEL_PvlRadioButton( DRAROVEL_PvlContext _context )
            : base( _context ) {
        }

        /// <summary>
        /// Returns the radio button's metaclass, so a call through a base-typed reference still
        /// reports DRAROVEL_PvlRadioButton through the virtual ActualType.
        /// </summary>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {
            return DRAROVEL_PvlRadioButton.MetaClass.Instance;
        }
        public new class MetaClass : DRAROVEL_PvlControl.MetaClass {
            /// <summary>
            /// One shared instance per class, built once by the static constructor.
            /// </summary>
            public static readonly new DRAROVEL_PvlRadioButton.MetaClass Instance;

            protected internal MetaClass() {
            }

            static MetaClass() {
                Instance = new DRAROVEL_PvlRadioButton.MetaClass();
            }

            public override System.Type ActualType() {
                return typeof( DRAROVEL_PvlRadioButton );
            }

            /// <summary>
            /// Calling this on DRAROVEL_PvlRadioButton.MetaClass.Instance builds a radio button in
            /// the given context, and the base constructor adds it to that context's oList.
            /// </summary>
            public new object @new( DRAROVEL_PvlContext _context ) {
                return new DRAROVEL_PvlRadioButton( _context );
            }
        }
    }
}
