/*
 * Adapts the standard OpenFileDialog to the open-dialog base. The dialog is created once in the
 * constructor and held in oForm; the Filter and FileName accessors pass straight through to it, so
 * values set before Execute appear in the dialog and the chosen file can be read afterwards.
 * Execute shows it modally over the parent control and reduces the result to OK or Cancel.
 */
using System;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a OpenDialog Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_OpenDialog : DRAROVEL_PvlOpenDialog
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_OpenDialog( DRAROVEL_PvlContext    _context,
                                    DRAROVEL_PvlSystemForm _self
                                  )
           : base( _context, _self )
        {
            // One OpenFileDialog per wrapper, reused on every Execute.
            oForm = new OpenFileDialog();
        }

    #region DRAROVEL_PvlOpenDialog

        /// <inheritdoc/>
        protected internal override string fget_Filter()
        {
            // Uses the standard OpenFileDialog format of description and pattern pairs separated
            // by vertical bars, for example Text files|*.txt.
            return ( oForm as OpenFileDialog ).Filter;
        }

        /// <inheritdoc/>
        protected internal override void fset_Filter( string _value )
        {
            ( oForm as OpenFileDialog ).Filter = _value;
        }

        /// <inheritdoc/>
        protected internal override string fget_FileName()
        {
            // Holds the selected path once Execute has returned OK.
            return ( oForm as OpenFileDialog ).FileName;
        }

        /// <inheritdoc/>
        protected internal override void fset_FileName( string _value )
        {
            ( oForm as OpenFileDialog ).FileName = _value;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute()
        {
            // oParent is passed as owner only when it is a Control, otherwise null is passed; only
            // OK counts as success, and any other result is reported as Cancel.
            if ( ( oForm as OpenFileDialog ).ShowDialog( oParent as System.Windows.Forms.Control ) ==
                 System.Windows.Forms.DialogResult.OK )
                return DRAROVEL_PvlModalResult.OK ;
            else
                return DRAROVEL_PvlModalResult.Cancel ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlOpenDialog.MetaClass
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
                return typeof(DRAROVEL_OpenDialog);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Each call creates a new wrapper with its own OpenFileDialog.
                return new DRAROVEL_OpenDialog(_context, _self);
            }

        }


    #endregion
    }

}
