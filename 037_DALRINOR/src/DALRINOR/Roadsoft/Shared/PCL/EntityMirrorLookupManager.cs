/*
 * Holds the lookups for one module and layer, fetched lazily from a supplied function and fetched
 * again on RefreshLookupList. GetLookup matches a lookup to a value type by reflection over its
 * class hierarchy. BindLookupsToDBContext uses GetLookup to attach lookups to every LookupDBSet in
 * a context, once per manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class EntityMirrorLookupManager : EntityMirrorLookupManagerBase, ILookupManager
    {
        private IEnumerable<IEnhancedLookup> _Lookups;
        private readonly DBContext _DBContext;
        private readonly RoadsoftModuleType _ModuleType;
        private readonly RoadsoftLayerType _LayerType;
        private readonly Func<IEnumerable<IEnhancedLookup>> _LookupsGetter;
        private Boolean _LookupsBoundToDBSets;

        /// <summary>
        /// The getter is not called here; the first read of Lookups, or a refresh, runs it.
        /// </summary>
        public EntityMirrorLookupManager(Func<IEnumerable<IEnhancedLookup>> lookups, DBContext dbContext, RoadsoftModuleType moduleType, RoadsoftLayerType layerType)
        {
            this._LookupsGetter = lookups;
            this._DBContext = dbContext;
            this._ModuleType = moduleType;
            this._LayerType = layerType;
        }

        public void RefreshLookupList()
        {
            // Clearing first makes the ensure step call the getter again.
            _Lookups = null;
            EnsureInitializeLookupDictionary();
        }

        public IEnumerable<IEnhancedLookup> Lookups
        {
            get
            {
                if (_Lookups == null)
                    EnsureInitializeLookupDictionary();
                return _Lookups;
            }
        }

        public IEnhancedLookup GetLookup(Type lookupValueType)
        {
            foreach (Object lookup in Lookups)
            {
                TypeInfo type = lookup.GetType().GetTypeInfo();
                // Walks up to the first generic class and compares only its first type argument,
                // then stops for this lookup even on a mismatch. EntityKeyedLookup matches
                // EntityKeyedLookupValue through its generic base, while a lookup whose own class
                // is generic, such as EntityHostedLookup<T, TRedirect>, is compared on its own
                // first argument, T. The first match in list order wins; the result is null when
                // none matches.
                while (type.BaseType != null)
                {
                    if (type.IsGenericType)
                    {
                        if (type.GenericTypeArguments[0] == lookupValueType)
                            return ((IEnhancedLookup)lookup);
                        break;
                    }
                    type = type.BaseType.GetTypeInfo();
                }
            }
            return null;
        }

        /// <summary>
        /// The values of the lookup GetLookup finds for the type; none when no lookup matches.
        /// </summary>
        public object[] FindValuesByType(Type type) => GetLookup(type)?.Cast<object>().ToArray() ?? new object[0];

        void EnsureInitializeLookupDictionary()
        {
            if (this._Lookups == null)
                _Lookups = _LookupsGetter();
        }

        RoadsoftModuleType ILookupManager.ModuleType => _ModuleType;

        public String Name => _LayerType.Name;

        public void BindLookupsToDBContext(DBContext dbContext)
        {
            // Once bound, later calls return at once, even when given a different context.
            if (_LookupsBoundToDBSets)
                return;

            foreach (IDBSet dbSet in dbContext.DBSets)
            {
                TypeInfo typeInfo = dbSet.GetType().GetTypeInfo();

                if (typeInfo.IsGenericType)
                {
                    if (typeInfo.GetGenericTypeDefinition() == typeof(LookupDBSet<>))
                    {
                        // The LookupDBSet's value type selects the lookup; sets with no matching
                        // lookup are left untouched, and a match is written through the set's
                        // Lookup property by reflection.
                        Type valueType = typeInfo.GetGenericArguments()[0];
                        IEnhancedLookup lookup = GetLookup(valueType);
                        if (lookup != null)
                        {
                            ((Type)typeInfo).GetRuntimeProperty("Lookup").SetValue(dbSet, lookup);
                        }
                    }
                }
            }
            _LookupsBoundToDBSets = true;
        }
    }
}
