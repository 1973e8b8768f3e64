/*
 * Wraps a WinForms Button as a pseudo visual modal button. doCreate builds the native button,
 * scales its height by the context's PPIFix, attaches it to the context's native parent and routes
 * its Click event through do_click to the stored bt_onclick handler. Caption, OnClick and Default
 * are exposed through internal accessors, and the explicit IGIS_PvlButton members forward to those
 * accessors. The MetaClass singleton lets callers learn the type and create new instances from a
 * context.
 */
namespace Internal
{

    using System.Windows.Forms;

    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.PVL;
    using LorlaRel.RTL;

    /// <summary>
    /// <para>
    ///   Pseudo visual modal button control.
    /// </para>
    /// </summary>
    internal class NXQ : FXK, IGIS_PvlModalButton
    {

        /// <summary>
        /// Handler raised on each native click; while it is null, clicks have no effect.
        /// </summary>
        DRAROVEL_PvlEvent
                            bt_onclick = null ;

        /// <summary>
        /// The height is read before it is scaled, so a height of 20 with PPIFix 1.5 becomes 30.
        /// The parent is cast with as, so a native parent that is not a Control leaves the button
        /// unparented.
        /// </summary>
        protected internal override  void doCreate    ( DRAROVEL_PvlContext aParent ) {
            native_object = new Button (  ) ;
            ( native_object as Button  ) .Height = (int)__Global .RoundS ( ( native_object as Button  ) .Height * aParent .PPIFix ) ;
            ( native_object as Control ).Parent = aParent.NativeParent as System.Windows.Forms.Control;

            ( native_object as Button  ) .Click+=new System.EventHandler( do_click ) ;
        }

        /// <summary>
        /// Raises bt_onclick with the oParent value inherited from the base instead of the sender
        /// argument, so handlers always receive the owning pvl object.
        /// </summary>
        internal void do_click( object sender) {
            if( bt_onclick != null )
                bt_onclick( oParent ) ;
        }

        /// <summary>
        /// Native Click adapter: it discards the WinForms sender and event arguments and forwards
        /// to the one-argument overload.
        /// </summary>
        internal void do_click(System.Object sender, System.EventArgs e) {
            do_click(oParent);
        }

        #region "button fields access"
        #region "fields access"
            protected internal System.String fget_Caption(  ){
                System.String
                    result = ( native_object as Button  ) .Text ;
                return result ;
            }

            #region "rtl mask"
            /// <summary>
            /// The IGIS_PvlButton members can be implemented explicitly because the class declares
            /// IGIS_PvlModalButton. Each one only forwards to the matching internal accessor.
            /// </summary>
            System.String IGIS_PvlButton. fget_Caption(  ) {
                return fget_Caption(  );
            }
            #endregion

            protected internal void fset_Caption( System.String value ){
                ( native_object as Button  ) .Text = value;
            }

            #region "rtl mask"
            void IGIS_PvlButton. fset_Caption(System.String p0) {
                fset_Caption(p0);
            }
            #endregion

            protected internal System.Boolean fget_Default(  ){
                System.Boolean
                    result = default( System.Boolean ) ;
                return result ;
            }

            #region "rtl mask"
            System.Boolean IGIS_PvlButton. fget_Default(  ) {
                return fget_Default(  );
            }
            #endregion

            protected internal void fset_Default( System.Boolean value ){

            }

            #region "rtl mask"
            void IGIS_PvlButton. fset_Default(System.Boolean p0) {
                fset_Default(p0);
            }
            #endregion

            protected internal DRAROVEL_PvlEvent fget_OnClick(  ){
                DRAROVEL_PvlEvent
                    result = bt_onclick ;
                return result ;
            }

            #region "rtl mask"
            DRAROVEL_PvlEvent IGIS_PvlButton. fget_OnClick(  ) {
                return fget_OnClick(  );
            }
            #endregion

            /// <summary>
            /// Assigning replaces any earlier handler, so there is a single subscriber rather than
            /// a chain; null turns click handling off.
            /// </summary>
            protected internal void fset_OnClick( DRAROVEL_PvlEvent value ){
                bt_onclick = value;
            }

            #region "rtl mask"
            void IGIS_PvlButton. fset_OnClick(DRAROVEL_PvlEvent p0) {
                fset_OnClick(p0);
            }
            #endregion

            /// <summary>
            /// Returns the native WinForms parent of the button, not a pvl object.
            /// </summary>
            protected internal System.Object GetParent(  ){
                System.Object
                    result = ( native_object as Button  ) .Parent ;
                return result ;
            }

            /// <summary>
            /// A value that is not a Control becomes null through as, which detaches the button
            /// from its current parent.
            /// </summary>
            protected internal void SetParent( System.Object value ){
                ( native_object as Button  ) .Parent = value as Control;
            }

        #endregion

        #endregion

        #region implemented methods
        /// <summary>
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.IGIS_PvlControl.SetFocus()"/>
        /// </summary>
        public override void SetFocus() {
            ( native_object as Button) .Focus (  ) ;
        }

        /// <summary>
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.GetMetaClass()"/>
        /// </summary>
        public override sXL .MetaClass GetMetaClass( ){
            // Every NXQ returns the same MetaClass instance, created once in the static
            // constructor.
            return NXQ .MetaClass .Instance ;
        }
        #region Metaclass class
        /// <summary>
        /// Metaclass auxiliary class.
        /// </summary>
        public class MetaClass : FXK .MetaClass {

            /// <summary>
            /// Metaclass instance.
            /// </summary>
            public static readonly NXQ.MetaClass Instance ;

            /// <summary>
            /// Create new instance of metaclass.
            /// </summary>
            protected internal MetaClass (  ) :base( ){
            }

            /// <summary>
            /// Runs once, before Instance is first read, so Instance is already set when any caller
            /// reads it.
            /// </summary>
            static MetaClass (  ){
                Instance = new NXQ.MetaClass (  ) ;
            }

            /// <summary>
            /// <inheritdoc cref="sXL.MetaClass.ActualType()"/>
            /// </summary>
            public override System.Type ActualType (  ){
                return typeof( NXQ ) ;
            }

            /// <summary>
            /// <inheritdoc cref="sXL.MetaClass.new(DRAROVEL_PvlContext)"/>
            /// </summary>
            public override object @new( DRAROVEL_PvlContext _context ) {
                // Factory that builds a fresh control for the given context; the constructor hands
                // the context straight to FXK.
                return new NXQ( _context ) ;
            }

        }
        #endregion
        #endregion

        public NXQ( DRAROVEL_PvlContext aParent):base (aParent) {
        }
    }
}
