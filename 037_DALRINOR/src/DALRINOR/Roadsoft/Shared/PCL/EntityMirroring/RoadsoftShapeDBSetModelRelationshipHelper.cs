/*
 * Groups stored relationship chains by the type of the final link, so callers can fetch the
 * chains, or just their final resolvers, that end at an activity, a lookup value or a sub-asset.
 * The chain properties filter on the last resolver's ForeignInitializer type, and the resolver
 * properties reuse them and keep only that last link.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Manage the complexity of relationship chains, which represent filtered lineage from one type through to its related owner
    /// </summary>
    public class RoadsoftShapeDBSetModelRelationshipHelper
    {
        /// <summary>
        /// Every chain needs at least one resolver, because the properties read Last.Value.
        /// </summary>
        private readonly List<LinkedList<IRelationshipResolver>> _Relationships;

        public RoadsoftShapeDBSetModelRelationshipHelper(List<LinkedList<IRelationshipResolver>> relationships)
        {
            // The list is kept by reference, not copied, so later changes to it show up in every
            // property.
            this._Relationships = relationships;
        }

        /// <summary>
        /// Each access runs the filter again and returns a new list.
        /// </summary>
        public List<LinkedList<IRelationshipResolver>> RoadsoftActivityEndChains => _Relationships.Where(ll => ll.Last.Value.ForeignInitializer.Type.IsRoadsoftActivityTypeOrCollection()).ToList();
        public List<LinkedList<IRelationshipResolver>> LookupValueEndChains => _Relationships.Where(ll => ll.Last.Value.ForeignInitializer.Type.IsLookupValue()).ToList();
        public List<LinkedList<IRelationshipResolver>> RoadsoftSubAssetEndChains => _Relationships.Where(ll => ll.Last.Value.ForeignInitializer.Type.IsRoadsoftSubAssetType()).ToList();

        public List<IRelationshipResolver> RoadsoftActivityRelationships => RoadsoftActivityEndChains.Select(ll => ll.Last.Value).ToList();
        public List<IRelationshipResolver> LookupValueRelationships => LookupValueEndChains.Select(ll => ll.Last.Value).ToList();
        public List<IRelationshipResolver> RoadsoftSubAssetRelationships => RoadsoftSubAssetEndChains.Select(ll => ll.Last.Value).ToList();
    }

}
