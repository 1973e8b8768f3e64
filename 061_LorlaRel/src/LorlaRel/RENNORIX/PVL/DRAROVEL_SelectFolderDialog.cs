/*
 * Adapts the standard FolderBrowserDialog to the folder-selection base. The dialog is created in
 * the constructor and kept in oForm, the Directory accessors map onto its SelectedPath, and
 * Execute shows it modally and turns the outcome into OK or Cancel. The nested MetaClass singleton
 * acts as a factory and type descriptor.
 */
using System;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a SelectFolderDialog Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_SelectFolderDialog : DRAROVEL_PvlSelectFolderDialog
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_SelectFolderDialog( DRAROVEL_PvlContext    _context,
                                            DRAROVEL_PvlSystemForm _self
                                          )
           : base( _context, _self )
        {
            // One folder dialog per wrapper, reused across Execute calls.
            oForm = new FolderBrowserDialog();
        }

    #region DRAROVEL_PvlSelectFolderDialog

        /// <inheritdoc/>
        protected internal override string fget_Directory()
        {
            // Directory is the dialog's SelectedPath under another name; setting it before Execute
            // chooses the folder the dialog starts at.
            return ( oForm as FolderBrowserDialog ).SelectedPath;
        }

        /// <inheritdoc/>
        protected internal override void fset_Directory( string _value )
        {
            ( oForm as FolderBrowserDialog ).SelectedPath = _value;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute()
        {
            // oParent becomes the owner only if it is a Control; OK is the only result reported as
            // success, everything else as Cancel.
            if ( ( oForm as FolderBrowserDialog ).ShowDialog( oParent as System.Windows.Forms.Control ) ==
                 System.Windows.Forms.DialogResult.OK
               )
                return DRAROVEL_PvlModalResult.OK ;
            else
                return DRAROVEL_PvlModalResult.Cancel ;

        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          // Shared singleton for every instance.
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlSelectFolderDialog.MetaClass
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
                return typeof(DRAROVEL_SelectFolderDialog);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Creates a new wrapper together with a new FolderBrowserDialog.
                return new DRAROVEL_SelectFolderDialog(_context, _self);
            }

        }

    #endregion

    }
}
