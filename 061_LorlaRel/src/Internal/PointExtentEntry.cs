/*
 * Bundles a point, an extent and an integer index into one mutable record with public fields and
 * an empty constructor.
 */
#region Using directives

using LorlaRel.RENNORIX;

#endregion
#pragma warning disable 1591
namespace Internal {

    #region Internal Class PointExtentEntry

    internal class PointExtentEntry
    {
        public DRAROVEL_Point Point ;
        public DRAROVEL_Extent Extent ;
        public int Index ;
        public PointExtentEntry() {
        }

    }

    #endregion PointExtentEntry

}
#pragma warning restore 1591
