/*
 * Holds one editor action together with an active flag, an integer index and a 3D point.
 */
using System;

using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Editor action state.
    /// </summary>
    internal  class EditorActionState
    {
        internal bool Active;
        internal DRAROVEL_EditorAction Action;
        internal int Index;
        internal DRAROVEL_Point3D Point;
    }
}
