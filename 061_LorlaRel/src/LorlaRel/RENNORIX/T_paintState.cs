using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Object paint state.
    /// </summary>
    internal class T_paintState
    {
        /// <summary>
        ///   Currect projected extent of the object (in cm).
        /// </summary>
        public DRAROVEL_Extent Extent ;

        /// <summary>
        ///   Current projected center of the object (in cm).
        /// </summary>
        public DRAROVEL_Point Center ;

        /// <summary>
        ///   Current PPI value.
        /// </summary>
        public int PPI;
    }
}
