/*
 * Groups a flag, an editor action, an index and a 3D point as plain internal fields.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    ///   Internal class.
    /// </summary>
    internal class EditorActionState
    {
        internal bool Flag;
        internal DRAROVEL_EditorAction Action;
        internal int Index;
        internal DRAROVEL_Point3D Point;
    }
}
