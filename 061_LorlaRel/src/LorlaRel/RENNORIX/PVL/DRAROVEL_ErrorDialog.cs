/*
 * Shows an error message box whose text and caption come from two fields set through the Text and
 * Title accessors. Unlike the form-based wrappers it keeps no form: Execute builds a fresh
 * MessageBox each time, so the values must be set before it is called. The nested MetaClass
 * singleton creates instances and reports the concrete type.
 */
using System;
using System.Windows.Forms;


namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a ErrorDialog Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_ErrorDialog : DRAROVEL_PvlErrorDialog
    {
        /// <summary>
        /// Message body; stays null until the Text setter assigns it.
        /// </summary>
        internal string text;
        /// <summary>
        /// Caption of the message box, assigned through the Title setter.
        /// </summary>
        internal string title;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_ErrorDialog( DRAROVEL_PvlContext    _context ,
                                     DRAROVEL_PvlSystemForm _self
                                )
           : base( _context, _self )
        {
        }

    #region DRAROVEL_PvlErrorDialog

        /// <inheritdoc/>
        public override void Execute()
        {
            // Blocks until the user closes the box; with only an OK button there is no choice to
            // report, so nothing is returned.
            MessageBox.Show( text,
                             title,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Error) ;

        }

        /// <inheritdoc/>
        protected internal override string fget_Text()
        {
            return text;
        }

        /// <inheritdoc/>
        protected internal override void fset_Text( string _value )
        {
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

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          // Returns the one shared meta-object.
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlErrorDialog.MetaClass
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
                return typeof(DRAROVEL_ErrorDialog);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Creates a new dialog whose text and title are still unset.
                return new DRAROVEL_ErrorDialog(_context, _self);
            }

        }

    #endregion

    }

}
