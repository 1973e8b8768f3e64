/*
 * Wraps a single 3D point in a class object so dictionaries can store and free it.
 */
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    internal class T_CgPoint : DRAROVEL_Object
    {
        #region v.2.0 structure

        internal DRAROVEL_Point3D ptg;

        #endregion
    }
}
