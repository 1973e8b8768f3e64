/*
 * Carries a single DRAROVEL_PrintLayoutElement as event data, set once in the constructor and
 * exposed read-only through Element.
 */
using System;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    ///   Element event arguments.
    /// </summary>
    public class T_ElementEventArgs :
        EventArgs
    {
        #region Private

        /// <summary>
        /// Assigned only by the constructor; no member of this class changes it afterwards.
        /// </summary>
        internal DRAROVEL_PrintLayoutElement mElement ;
        
        #endregion Private

        #region Public

        /// <summary>
        ///  Undrelying element.
        /// </summary>
        public DRAROVEL_PrintLayoutElement Element
        {
            get
            { 
               return this.mElement ;
            }
        }

        #endregion

        #region .ctor
        public T_ElementEventArgs( DRAROVEL_PrintLayoutElement _element ) : 
            base()
        { 
           global::Internal.cc6.VTki();
           this.mElement = _element ;
        }
        #endregion .ctor

    }
}
