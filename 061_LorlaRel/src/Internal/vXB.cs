/*
 * Wraps a WinForms Button as a pseudo visual button. doCreate creates the native button, scales
 * its height by the context's PPIFix, attaches it to the context's native parent and subscribes
 * do_click to its Click event. A native click flows through the two-argument do_click to the
 * one-argument overload, which raises the stored bt_onclick handler with the owning oParent
 * object. Caption maps to the button Text, explicit IGIS_PvlButton members forward to the internal
 * accessors, and the MetaClass singleton reports the type and builds new instances.
 */
namespace Internal
{

    using System.Windows.Forms;

    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.PVL;
    using LorlaRel.RTL;

    /// <summary>
    /// <para>
    ///   Pseudo visual button control.
    /// </para>
    /// </summary>
    internal class vXB : FXK, IGIS_PvlButton
    {
        /// <summary>
        /// Single click handler; while it is null, clicks have no effect.
        /// </summary>
        DRAROVEL_PvlEvent
            bt_onclick = null ;
        /// <summary>
        /// The height is scaled from its current value before the button joins the native parent;
        /// for example, 20 with PPIFix 1.5 becomes 30.
        /// </summary>
        protected internal override  void doCreate    ( DRAROVEL_PvlContext aParent ) {
            native_object = new Button (  ) ;
            ( native_object as Button  ) .Height = (int)__Global .RoundS ( ( native_object as Button  ) .Height * aParent .PPIFix ) ;
            ( native_object as Control ).Parent = aParent.NativeParent as System.Windows.Forms.Control;

            ( native_object as Button  ) .Click+=new System.EventHandler( do_click ) ;
        }

        /// <summary>
        /// Invokes bt_onclick with oParent rather than the passed sender, so every handler receives
        /// the owning pvl object.
        /// </summary>
        internal void do_click( object sender) {
            if( bt_onclick != null )
                bt_onclick( oParent ) ;
        }

        /// <summary>
        /// Bridges the WinForms EventHandler signature to the one-argument overload, dropping the
        /// sender and event arguments.
        /// </summary>
        internal void do_click(System.Object sender, System.EventArgs e) {
            do_click(oParent);
        }
        #region "button fields access"
        #region "fields access"
            internal System.String fget_Caption(  ){
                System.String
                    result = ( native_object as Button  ) .Text ;
                return result ;
            }

            #region "rtl mask"
            /// <summary>
            /// Each explicit IGIS_PvlButton member only forwards to the matching internal accessor.
            /// </summary>
            System.String IGIS_PvlButton. fget_Caption(  ) {
                return fget_Caption(  );
            }
            #endregion

            internal void fset_Caption( System.String value ){
                ( native_object as Button  ) .Text = value;
            }

            #region "rtl mask"
            void IGIS_PvlButton. fset_Caption(System.String p0) {
                fset_Caption(p0);
            }
            #endregion

            internal System.Boolean fget_Default(  ){
                System.Boolean
                    result = default( System.Boolean ) ;
                return result ;
            }

            #region "rtl mask"
            System.Boolean IGIS_PvlButton. fget_Default(  ) {
                return fget_Default(  );
            }
            #endregion

            internal void fset_Default( System.Boolean value ){

            }

            #region "rtl mask"
            void IGIS_PvlButton. fset_Default(System.Boolean p0) {
                fset_Default(p0);
            }
            #endregion

            internal DRAROVEL_PvlEvent fget_OnClick(  ){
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
            /// Assigning replaces any earlier handler; passing null turns click handling off.
            /// </summary>
            internal void fset_OnClick( DRAROVEL_PvlEvent value ){
                bt_onclick = value;
            }

            #region "rtl mask"
            void IGIS_PvlButton. fset_OnClick(DRAROVEL_PvlEvent p0) {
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
            ( native_object as Button) .Focus (  ) ;
        }

        /// <summary>
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.GetMetaClass()"/>
        /// </summary>
        public override sXL .MetaClass GetMetaClass( ){
            // Every vXB returns the same MetaClass instance, built once in the static constructor.
            return vXB .MetaClass .Instance ;
        }
        #region Metaclass class
        /// <summary>
        /// Metaclass auxiliary class.
        /// </summary>
        public class MetaClass : FXK .MetaClass {

            /// <summary>
            /// Metaclass instance.
            /// </summary>
            public static readonly vXB.MetaClass Instance ;

            /// <summary>
            /// Create new instance of metaclass.
            /// </summary>
            protected internal MetaClass (  ) :base( ){
            }

            static MetaClass (  ){
                Instance = new vXB.MetaClass (  ) ;
            }

            /// <summary>
            /// <inheritdoc cref="sXL.MetaClass.ActualType()"/>
            /// </summary>
            public override System.Type ActualType (  ){
                return typeof( vXB ) ;
            }

            /// <summary>
            /// <inheritdoc cref="sXL.MetaClass.new(DRAROVEL_PvlContext)"/>
            /// </summary>
            public override object @new( DRAROVEL_PvlContext _context ) {
                // Factory that creates a new button for the given context; the constructor
                // forwards the context to FXK.
                return new vXB( _context ) ;
            }

        }
        #endregion
        #endregion
        public vXB( DRAROVEL_PvlContext aParent):base (aParent) {
        }
    }
}
