using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// List of the known names of the geographic coordinate systems (__Global.CSGeographicNameList),
    /// read by EPSG code when a geographic system writes its WKT.
    /// </summary>
    /// <remarks>
    /// The table of names is not in the tree; Fill therefore registers none, ByEPSG finds nothing
    /// and the caller keeps its own name (the datum's WKT name).
    /// </remarks>
    internal class GeographicNameList : CSDefinitionList
    {
        /// <summary>
        /// Fill internal list with the known definitions (none are in the tree).
        /// </summary>
        public override void Fill()
        {
        }
    }
}
