/*
 * Wraps a WinForms coordinate-system form behind the platform-neutral control base. The
 * constructor creates the form and stores it in oForm, and every other member reaches it by
 * casting oForm back to its WinForms type. Each Execute overload shows the form, converts its
 * DialogResult into a modal result, hands that result to an optional callback and returns it.
 * doDestroy releases the form before the base teardown, and the nested MetaClass singleton creates
 * instances and reports the concrete type.
 */
using System;
using System.Windows.Forms;


namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a CSSystemEditor Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_ControlCSSystem : DRAROVEL_PvlControlCSSystem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_ControlCSSystem( DRAROVEL_PvlContext    _context,
                                         DRAROVEL_PvlSystemForm _self
                                       )
           : base( _context, _self )
        {
            // The form is built once here and kept in oForm until doDestroy releases it.
            oForm = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlCSSystem( true );
        }

    #region fields

        /// <inheritdoc/>
        protected internal override DRAROVEL_CSCoordinateSystem fget_CS()
        {
            // Read straight from the wrapped form on each call; nothing is cached on this side.
            return ( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlCSSystem ).CS;
        }

    #endregion fields

    #region methods

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute( DRAROVEL_CSCoordinateSystem _cs   ,
                                                     Action<DRAROVEL_PvlModalResult> _proc
                                                   )
        {
            // A null help handler is held in a typed local so the call binds to the overload that
            // takes a help event, which does all the work.
            DRAROVEL_HelpEvent onhelp = null;
            return Execute( _cs, onhelp, _proc );
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute( DRAROVEL_CSCoordinateSystem _cs     ,
                                                     DRAROVEL_HelpEvent          _onhelp ,
                                                     Action<DRAROVEL_PvlModalResult> _proc
                                                   )
        {
            // The form's own Execute shows it and returns a WinForms DialogResult, which is mapped
            // below.
            var result = ( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlCSSystem ).Execute( _cs, _onhelp ) ;

            DRAROVEL_PvlModalResult mr;
            // Only OK and Cancel have direct counterparts; any other result, such as Abort or Yes,
            // becomes None.
            if (result == System.Windows.Forms.DialogResult.OK)
                mr = DRAROVEL_PvlModalResult.OK;
            else if (result == System.Windows.Forms.DialogResult.Cancel)
                mr = DRAROVEL_PvlModalResult.Cancel;
            else
                mr = DRAROVEL_PvlModalResult.None;

            // The callback is optional and receives exactly the value returned below, after the
            // form's Execute has returned.
            if ( _proc != null )
                _proc( mr ) ;

            return mr;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute( DRAROVEL_CSCoordinateSystem _cs         ,
                                                     int                     _area_epsg  ,
                                                     DRAROVEL_Extent             _area_extent,
                                                     DRAROVEL_HelpEvent          _onhelp     ,
                                                     Action<DRAROVEL_PvlModalResult>   _proc
                                                   )
        {

            // Same flow as the three-argument overload, but the EPSG code and extent are also
            // forwarded unchanged to the form.
            var result = ( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlCSSystem ).Execute( _cs,
                                                                    _area_epsg,
                                                                    _area_extent,
                                                                    _onhelp
                                                                  );

            DRAROVEL_PvlModalResult mr;
            if (result == System.Windows.Forms.DialogResult.OK)
                mr = DRAROVEL_PvlModalResult.OK;
            else if (result == System.Windows.Forms.DialogResult.Cancel)
                mr = DRAROVEL_PvlModalResult.Cancel;
            else
                mr = DRAROVEL_PvlModalResult.None;

            if ( _proc != null )
                _proc( mr ) ;

            return mr;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
          // oForm is copied into a local so it can be passed by reference; whatever FreeObject
          // leaves in the local is written back, and only then does the base teardown run.
          object frm = oForm;
          LorlaRel.RTL.__Global.FreeObject( ref frm );
          oForm = frm;
          base.doDestroy();
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          // Every instance returns the same shared meta-object.
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControlCSSystem.MetaClass
        {
            /// <summary>
            /// Default object.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass()
            {
            }


            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_ControlCSSystem);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Factory hook: builds a new wrapper for the given context and control object,
                // which in turn creates its own form.
                return new DRAROVEL_ControlCSSystem(_context, _self);
            }

        }
    #endregion methods
    }

}
