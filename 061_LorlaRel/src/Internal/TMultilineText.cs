using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Security.AccessControl;

using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Class auxilary container for multiline text drawing.
    /// </summary>
    internal class TMultilineText : LorlaRel.RENNORIX.DRAROVEL_ThreadClass {

        /// <summary>
        /// list of lines to draw
        /// </summary>
        internal LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage> Lines ;

        protected internal override void doDestroy()
        {
           object obj = Lines ;
               LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
           Lines = (LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage>)obj ;
           base.doDestroy() ;
        }
      
        /// <summary>
        /// Constructor.
        /// </summary>
        public TMultilineText(
               )
        {
            // Lines holds every storage object returned by AddLine and is released in doDestroy.
            Lines = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage>() ;
        }

        /// <summary>
        /// Add tag to list of lines.
        /// </summary>
        /// <returns></returns>
        public LorlaRel.RENNORIX.DRAROVEL_ThreadStorage AddLine(
               )
        {
            // The lock keeps concurrent AddLine calls from modifying Lines at the same time. The
            // finally block releases it even if creating or adding the object fails.
            LockThread() ;
            try {
                LorlaRel.RENNORIX.DRAROVEL_ThreadStorage o = new LorlaRel.RENNORIX.DRAROVEL_ThreadStorage() ;

                // The returned object stays in Lines, so callers must not release it themselves.
                Lines.Add( o ) ;
                return o ;
            }
            finally
            {
                UnlockThread() ;
            }
        }
    } // TMultilineText
} // namespace Internal
