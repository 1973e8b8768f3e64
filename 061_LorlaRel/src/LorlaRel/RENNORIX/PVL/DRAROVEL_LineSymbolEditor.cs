/*
 * Wraps a WinForms line-symbol editor form behind the control base. The constructor creates the
 * form in oForm, and the Symbol accessors read and write the form's own Symbol. Execute shows the
 * form for a path, maps its DialogResult to a modal result, passes that to an optional callback
 * and returns it. doDestroy releases the form before the base teardown, and the nested MetaClass
 * singleton serves as a factory.
 */
using System;


namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a LineSymbolEditor Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_LineSymbolEditor : DRAROVEL_PvlLineSymbolEditor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_LineSymbolEditor( DRAROVEL_PvlContext    _context,
                                          DRAROVEL_PvlSystemForm _self
                                        )
           : base( _context, _self )
        {
            // One form per wrapper, created up front and reused by every Execute call.
            oForm = new LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor( true ) ;
        }

    #region DRAROVEL_PvlLineSymbolEditor

        /// <inheritdoc/>
        protected internal override string fget_Symbol()
        {
            // The symbol is kept only on the form; this getter and the setter below read and write
            // it there.
            return ( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor ).Symbol;
        }

        /// <inheritdoc/>
        protected internal override void fset_Symbol( string _symbol )
        {
            ( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor ).Symbol = _symbol;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute( string              _path ,
                                                     Action<DRAROVEL_PvlModalResult> _proc
                                                   )
        {
            DRAROVEL_HelpEvent onhelp = null;
            // Passes a null help handler through a typed local so the help-event overload is
            // chosen.
            return Execute(_path, onhelp, _proc );
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute( string        _path   ,
                                                     DRAROVEL_HelpEvent _onhelp ,
                                                     Action<DRAROVEL_PvlModalResult> _proc
                                                   )
        {
            // Shows the form for the given path and gets back a WinForms DialogResult.
            var result = ( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor ).Execute( _path, _onhelp ) ;

            DRAROVEL_PvlModalResult mr;
            // OK and Cancel map one to one; every other result falls to None.
            if (result == System.Windows.Forms.DialogResult.OK)
                mr = DRAROVEL_PvlModalResult.OK;
            else if (result == System.Windows.Forms.DialogResult.Cancel)
                mr = DRAROVEL_PvlModalResult.Cancel;
            else
                mr = DRAROVEL_PvlModalResult.None;

            // The optional callback receives exactly the value returned below.
            if ( _proc != null )
                _proc( mr ) ;

            return mr;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
          object frm = oForm;
          // Passed through a local because it is taken by reference; the local's final value goes
          // back into oForm before base.doDestroy runs.
          LorlaRel.RTL.__Global.FreeObject( ref frm );
          oForm = frm;
          base.doDestroy();
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlLineSymbolEditor.MetaClass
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
                return typeof(DRAROVEL_LineSymbolEditor);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Builds a new editor wrapper, which creates its own form in its constructor.
                return new DRAROVEL_LineSymbolEditor(_context, _self);
            }

        }

    #endregion

    }

}
