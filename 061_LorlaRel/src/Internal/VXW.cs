/*
 * Builds a pseudo visual icon button on a WinForms CheckBox drawn with button appearance, so it
 * can act as a push button or stay down as a toggle. DoRedraw renders the owner's selected icon
 * glyph into a bitmap sized from IconSize and the canvas scale, then hands a copy to the CheckBox.
 * do_click clears the checked state unless the owner sets StayPressed, then raises the stored
 * on_click handler. Pushed mirrors the CheckBox Checked state, and the MetaClass singleton reports
 * the type and constructs instances.
 */
namespace Internal
{
    using System;
    using System.Windows.Forms;

    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.PVL;
    using LorlaRel.RTL;

    /// <summary>
    /// <para>
    ///   Pseudo visual icon button control.
    /// </para>
    /// </summary>
    internal class VXW : FXK , IGIS_PvlIconButton
    {
        /// <summary>
        /// Single handler raised after each click; while it is null, clicks change only the checked
        /// state.
        /// </summary>
        DRAROVEL_PvlEvent
            on_click = null ;

        protected internal override  void doCreate    ( DRAROVEL_PvlContext aParent ) {
            // Text is assigned before the height is read and scaled by PPIFix. DoRedraw later sets
            // only Image, so this text is never replaced here.
            native_object = new CheckBox (  ) ;

            ( native_object as CheckBox ).Text = "for height calculations" ;

            ( native_object as CheckBox ).Appearance = Appearance.Button ;

            ( native_object as CheckBox ).Height = (int)__Global .RoundS ( (  native_object as CheckBox  ) .Height * aParent .PPIFix ) ;
            ( native_object as Control ).Parent = aParent.NativeParent as System.Windows.Forms.Control;

            ( native_object as CheckBox  ) .Click+=new EventHandler( do_click ) ;
        }

        #region "button fields access"
        /// <summary>
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton.DoRedraw()"/>
        /// </summary>
        public override   void DoRedraw    (  ){
            // Nothing is drawn until the owner has an icon list. A null entry at IconIndex also
            // leaves the current image unchanged.
            if( ( oParent as DRAROVEL_PvlIconButton ) .IconsList == null ) return;
            var symbol = ( oParent as DRAROVEL_PvlIconButton ) .IconsList[ ( oParent as DRAROVEL_PvlIconButton ) .IconIndex ];
            if( symbol == null ) return;

            DRAROVEL_Bitmap bmp;

            // Square bitmap whose side is IconSize times CanvasScale; for example, IconSize 16 at
            // scale 1.5 gives 24 by 24 pixels.
            bmp = new DRAROVEL_Bitmap(
                                (int)__Global .RoundS ( ( oParent as DRAROVEL_PvlIconButton ) .IconSize * Context .CanvasScale ),
                                (int)__Global .RoundS ( ( oParent as DRAROVEL_PvlIconButton ) .IconSize * Context .CanvasScale )
                          ) ;

            DRAROVEL_Color color ;
            // The glyph color follows the owner's Enabled flag: the control text color when
            // enabled, the gray text color when disabled. The same flag is also passed to
            // DrawGlyph.
            if ( ( oParent as DRAROVEL_PvlIconButton ) .Enabled ) {
                color = __Global .GISColor( System.Drawing.SystemColors .ControlText ) ;
            }
            else {
                color = __Global .GISColor( System.Drawing.SystemColors .GrayText ) ;
            }
            // After drawing, the native bitmap is cloned, so the CheckBox holds its own
            // System.Drawing.Bitmap, separate from the DRAROVEL_Bitmap that was drawn into.
            bmp .DrawGlyph(
                            symbol ,
                            Context .PPI,
                            color ,
                            ( oParent as DRAROVEL_PvlIconButton ) .Enabled
                        ) ;
            ( native_object as CheckBox ) .Image = ( System.Drawing .Bitmap )( ( bmp .NativeBitmap as System.Drawing.Bitmap ) .Clone (  ) as System.Drawing.Bitmap ) ;
        }

        /// <summary>
        /// A click can leave the CheckBox checked. Unless StayPressed is set, that state is cleared
        /// so the control acts as a momentary button. Only after that is on_click raised with
        /// oParent, so handlers already see the final Pushed value.
        /// </summary>
        internal void do_click (    object sender ) {
            if( ! ( oParent as DRAROVEL_PvlIconButton ) .StayPressed ) {
                ( native_object as CheckBox ) .Checked=false ;
            }
            if( on_click != null )
                on_click( oParent ) ;
        }

        /// <summary>
        /// Native Click adapter; the WinForms sender and event arguments are dropped before
        /// forwarding.
        /// </summary>
        internal void do_click(     object sender, EventArgs e) {
            do_click ( oParent ) ;
        }

        #region "fields access"
            /// <summary>
            /// Pushed is the CheckBox Checked state. After a click it remains true only when
            /// StayPressed is set, unless fset_Pushed changes it.
            /// </summary>
            internal System.Boolean fget_Pushed(  ){
                System.Boolean
                    result = ( native_object as CheckBox  ) .Checked ;
                return result ;
            }

            #region "rtl mask"
            System.Boolean IGIS_PvlIconButton. fget_Pushed(  ) {
                return fget_Pushed(  );
            }
            #endregion

            /// <summary>
            /// Setting Checked directly does not pass through do_click, so on_click is not raised
            /// by this setter.
            /// </summary>
            internal void fset_Pushed( System.Boolean value ){
                ( native_object as CheckBox  ) .Checked = value;
            }

            #region "rtl mask"
            void IGIS_PvlIconButton. fset_Pushed(System.Boolean p0) {
                fset_Pushed(p0);
            }
            #endregion

            internal DRAROVEL_PvlEvent fget_OnClick(  ){
                DRAROVEL_PvlEvent
                    result = on_click ;
                return result ;
            }

            #region "rtl mask"
            DRAROVEL_PvlEvent IGIS_PvlIconButton. fget_OnClick(  ) {
                return fget_OnClick(  );
            }
            #endregion

            /// <summary>
            /// Assigning replaces any earlier handler; null leaves clicks without a callback.
            /// </summary>
            internal void fset_OnClick( DRAROVEL_PvlEvent value ){
                on_click = value;
            }

            #region "rtl mask"
            void IGIS_PvlIconButton. fset_OnClick(DRAROVEL_PvlEvent p0) {
                fset_OnClick(p0);
            }
            #endregion
        #endregion
        #endregion

        #region implemented methods
        /// <summary>
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.IGIS_PvlControl.SetFocus()"/>
        /// </summary>
        public override void SetFocus() {
        }

        /// <summary>
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.GetMetaClass()"/>
        /// </summary>
        public override sXL .MetaClass GetMetaClass( ){
            // Every VXW returns the same MetaClass instance, built once by its static constructor.
            return VXW .MetaClass .Instance ;
        }
        #region Metaclass class
        /// <summary>
        /// Metaclass auxiliary class.
        /// </summary>
        public class MetaClass : FXK .MetaClass {

            /// <summary>
            /// Metaclass instance.
            /// </summary>
            public static readonly VXW.MetaClass Instance ;

            /// <summary>
            /// Create new instance of metaclass.
            /// </summary>
            protected internal MetaClass (  ) :base( ){
            }

            static MetaClass (  ){
                Instance = new VXW.MetaClass (  ) ;
            }

            /// <summary>
            /// <inheritdoc cref="sXL.MetaClass.ActualType()"/>
            /// </summary>
            public override System.Type ActualType (  ){
                return typeof( VXW ) ;
            }

            /// <summary>
            /// <inheritdoc cref="sXL.MetaClass.new(DRAROVEL_PvlContext)"/>
            /// </summary>
            public override object @new( DRAROVEL_PvlContext _context ) {
                // Factory that creates a new icon button for the given context.
                return new VXW( _context ) ;
            }

        }
        #endregion
        #endregion

        public VXW( DRAROVEL_PvlContext aParent):base (aParent) {
        }
    }
}
