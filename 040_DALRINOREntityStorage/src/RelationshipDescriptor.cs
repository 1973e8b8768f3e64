/*
 * Builds, once and on demand, every chain of relationship resolvers reachable from one entity
 * initializer, each chain being a path of hops outward from the entity. The first read of
 * SearchLists triggers the build: InitializeRelationshipSearcher sets up a recursive delegate that
 * walks an initializer's resolvers, and AddForeignRelationship extends the current chain by one
 * resolver, records it and follows that resolver's foreign initializer. A shared traversed list
 * keeps any resolver from being followed twice, so cyclic relationships do not recurse forever.
 * LookupValueEndChains filters the finished chains.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
    public class RelationshipDescriptor
    {
        private readonly EntityDBInitializer _EntityDBInitializer;
        private List<LinkedList<RelationshipResolver>> _SearchLists;

        /// <summary>
        /// Recomputed on each read: keeps only the chains whose final hop leads to a type for which
        /// IsLookupValue is true.
        /// </summary>
        public List<LinkedList<RelationshipResolver>> LookupValueEndChains => SearchLists
            .Where(ll => ll.Last.Value.ForeignInitializer.Type.IsLookupValue())
            .ToList();

        public RelationshipDescriptor(EntityDBInitializer entityDBInitializer)
        {
            _EntityDBInitializer = entityDBInitializer;
        }

        public List<LinkedList<RelationshipResolver>> SearchLists
        {
            get
            {
                if (_SearchLists == null)
                {
                    InitializeRelationshipSearcher();
                }
                return _SearchLists;
            }
        }

        private void InitializeRelationshipSearcher()
        {
            if (_SearchLists == null)
            {
                _SearchLists = new List<LinkedList<RelationshipResolver>>();

                List<RelationshipResolver> traversed = new List<RelationshipResolver>();
                // Declared before it is assigned so the lambda can hand itself down when recursing
                // into foreign initializers.
                Func<IEntityDBInitializer, LinkedList<RelationshipResolver>, LinkedList<RelationshipResolver>> action = null;
                action = (ini, linkedList) =>
                {
                    foreach (var foreign in ini.RelationshipResolvers)
                    {
                        AddForeignRelationship(foreign, linkedList, traversed, _SearchLists, action);
                    }
                    return linkedList;
                };

                // Starts from a null chain, so each direct resolver of the entity begins a
                // one-element chain.
                _EntityDBInitializer.ForInheritanceChain(action, null);
            }
        }

        private void AddForeignRelationship(IRelationshipResolver foreign, LinkedList<RelationshipResolver> linkedList, List<RelationshipResolver> traversed, List<LinkedList<RelationshipResolver>> searchLists, Func<IEntityDBInitializer, LinkedList<RelationshipResolver>, LinkedList<RelationshipResolver>> action)
        {
            var newLinklist = new LinkedList<RelationshipResolver>();

            if (linkedList == null)
            {
                newLinklist = new LinkedList<RelationshipResolver>();
                newLinklist.AddFirst((RelationshipResolver)foreign);
            }
            else
            {
                var n = linkedList.First;
                // Copies every node of the parent chain; a non-null chain must hold at least one
                // node, which every chain built here does.
                while (n != linkedList.Last)
                {
                    newLinklist.AddLast(n.Value);
                    n = n.Next;
                }
                newLinklist.AddLast(n.Value);

                newLinklist.AddLast((RelationshipResolver)foreign);
            }

            // A relationship through a non-default junction table also yields chains through the
            // junction entity's own resolvers, and these are added before this chain itself.
            if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
            {
                foreach (var jcf in foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers)
                {
                    AddForeignRelationship(jcf, newLinklist, traversed, _SearchLists, action);
                }
            }

            searchLists.Add(newLinklist);

            // A resolver reached again is still recorded at the end of a new chain, but its
            // foreign side is not walked a second time.
            if (!traversed.Contains(foreign))
            {
                traversed.Add((RelationshipResolver)foreign);
                foreign.ForeignInitializer.ForInheritanceChain(action, newLinklist);
            }
        }
    }
}
