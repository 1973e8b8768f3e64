/*
 * Adapts the standard SaveFileDialog to the save-dialog base. The constructor creates the dialog
 * and keeps it in oForm, Filter and FileName forward directly to it, and Execute shows it modally
 * and reduces the outcome to OK or Cancel. Because the same dialog object is reused, a FileName
 * chosen in one Execute is still held by it before the next Execute.
 */
using System;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a SaveDialog Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_SaveDialog : DRAROVEL_PvlSaveDialog
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_SaveDialog( DRAROVEL_PvlContext    _context ,
                                    DRAROVEL_PvlSystemForm _self
                                 )
           : base( _context, _self )
        {
            // Created once per wrapper and reused for every Execute.
            oForm = new SaveFileDialog();
        }
    #region DRAROVEL_PvlSaveDialog

        /// <inheritdoc/>
        protected internal override string fget_Filter()
        {
            // Read from the dialog itself, so it reflects any value set earlier through the
            // setter.
            return ( oForm as SaveFileDialog ).Filter;
        }

        /// <inheritdoc/>
        protected internal override void fset_Filter( string _value )
        {
            ( oForm as SaveFileDialog ).Filter = _value;
        }

        /// <inheritdoc/>
        protected internal override string fget_FileName()
        {
            // Once Execute returns OK this holds the full path of the chosen file.
            return ( oForm as SaveFileDialog ).FileName;
        }

        /// <inheritdoc/>
        protected internal override void fset_FileName( string _value )
        {
            ( oForm as SaveFileDialog ).FileName = _value;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute()
        {
            // The owner is oParent when it is a Control and null otherwise; any result but OK is
            // returned as Cancel.
            if ( ( oForm as SaveFileDialog ).ShowDialog( oParent as System.Windows.Forms.Control ) ==
                 System.Windows.Forms.DialogResult.OK
               )
                return DRAROVEL_PvlModalResult.OK ;
            else
                return DRAROVEL_PvlModalResult.Cancel ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          // Returns the shared singleton.
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlSaveDialog.MetaClass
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
                return typeof(DRAROVEL_SaveDialog);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Factory entry; each wrapper gets its own SaveFileDialog.
                return new DRAROVEL_SaveDialog(_context, _self);
            }

        }

    #endregion

    }

}
