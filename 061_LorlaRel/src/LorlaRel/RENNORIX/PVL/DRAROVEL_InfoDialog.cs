/*
 * Shows an information message box built from the text and title fields, which the Text and Title
 * accessors read and write directly. No form is created or released; each Execute opens a new
 * MessageBox with the current values and an OK button. The nested MetaClass singleton lets callers
 * create this dialog and learn its concrete type.
 */
using System;
using System.Windows.Forms;


namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a InfoDialog Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_InfoDialog : DRAROVEL_PvlInfoDialog
    {
        /// <summary>
        /// Body text shown by Execute; null until set.
        /// </summary>
        internal string text;
        /// <summary>
        /// Caption shown by Execute; null until set.
        /// </summary>
        internal string title;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_InfoDialog( DRAROVEL_PvlContext    _context,
                                    DRAROVEL_PvlSystemForm _self
                                   )
           : base( _context, _self )
        {
        }

    #region methods

        /// <inheritdoc/>
        public override void Execute()
        {
            // Modal and result-free: the information icon and single OK button leave nothing for
            // the caller to check.
            MessageBox.Show( text,
                             title,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Information
                            ) ;
        }


    #endregion methods

    #region property

        /// <inheritdoc/>
        protected internal override string fget_Text()
        {
            return text;
        }

        /// <inheritdoc/>
        protected internal override void fset_Text( string _value )
        {
            // Stored as is; nothing is checked or trimmed before Execute uses it.
            text = _value;
        }

        /// <inheritdoc/>
        protected internal override string fget_Title()
        {
            return title;
        }

        /// <inheritdoc/>
        protected internal override void fset_Title( string _value )
        {
            title = _value;
        }

    #endregion

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          // Same shared object for every instance.
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlInfoDialog.MetaClass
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
                return typeof(DRAROVEL_InfoDialog);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Factory entry; the new dialog starts with no text or title.
                return new DRAROVEL_InfoDialog(_context, _self);
            }

        }
    }
}
