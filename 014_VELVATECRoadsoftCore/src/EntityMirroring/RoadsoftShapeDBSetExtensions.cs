using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public static class RoadsoftShapeDBSetExtensions
    {
        /// <summary>
		/// Determines if shape has the specified association.
		/// </summary>
		/// <param name="relationship">This will be populated after the check</param>
		public static bool HasAssociation(this DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IRoadsoftShapeDBSet shapeDBSet,
            AssetAssociationConfiguration association,
            out LinkedList<IRelationshipResolver> relationship) {
            // Takes the first search chain whose last step has a foreign relationship type equal
            // to the association's associated type. With several matches only the first counts,
            // and an empty chain makes Last null and throws.
            relationship = shapeDBSet.SearchLists.FirstOrDefault(ll => ll.Last.Value.ForeignRelationshipPropertyType == association.TypeAssociatedWith);
            return relationship != null;
        }
    }
}
