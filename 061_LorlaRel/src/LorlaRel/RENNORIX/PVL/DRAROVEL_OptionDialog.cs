/*
 * Asks a yes-or-no question through a message box. The question text lives in a field set through
 * the Text accessor, while the caption is looked up from a resource string on each Execute, so no
 * title property exists. The answer is reduced to Yes or No, and the nested MetaClass singleton
 * creates instances.
 */
using System;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a OptionDialog Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_OptionDialog: DRAROVEL_PvlOptionDialog
    {
        /// <summary>
        /// Question shown by Execute; null until the Text setter runs.
        /// </summary>
        internal string text;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_OptionDialog( DRAROVEL_PvlContext    _context ,
                                      DRAROVEL_PvlSystemForm _self
                                 )
           : base( _context, _self )
        {
        }

    #region DRAROVEL_PvlOptionDialog

        /// <inheritdoc/>
        protected internal override string fget_Text()
        {
            return text;
        }

        /// <inheritdoc/>
        protected internal override void fset_Text( string _value )
        {
            // Stored unchanged and read only when Execute shows the box.
            text = _value;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlModalResult Execute()
        {
            // The caption comes from the question-caption resource; Yes maps to Yes and any other
            // result maps to No.
            if ( MessageBox.Show( text,
                                  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_DLG_QUESTION_CAPTION ),
                                  MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Question
                                 ) == System.Windows.Forms.DialogResult.Yes
               )
                return DRAROVEL_PvlModalResult.Yes ;
            else
                return DRAROVEL_PvlModalResult.No  ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          // Shared meta-object for all instances.
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlOptionDialog.MetaClass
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
                // Reports this concrete class rather than the base option dialog.
                return typeof(DRAROVEL_OptionDialog);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Creates a new option dialog whose text starts unset.
                return new DRAROVEL_OptionDialog(_context, _self);
            }

        }

    #endregion
    }
}
