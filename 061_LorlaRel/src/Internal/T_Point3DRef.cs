using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal
{
    /// <summary>
    ///   Reference holder for a 3D point.
    /// </summary>
    internal class T_Point3DRef
    {
        /// <summary>
        /// Point is a struct field updated in place; all four of X, Y, Z and M are copied.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Point3D Point ;
        public T_Point3DRef( LorlaRel.RENNORIX.DRAROVEL_Point3D a ) {
            // copy initial values
            Point.X = a.X ;
            Point.Y = a.Y ;
            Point.Z = a.Z ;
            Point.M = a.M ;

        }

    }

}
