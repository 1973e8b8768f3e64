using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class RoadsoftDBContext : DBContext
    {
        /// <summary>
        ///     Uses a linked database table to create a temporary lookup property for a piece of data.
        ///     This is primarily used to automatically generate virtual columns.
        /// </summary>
        /// <param name="tableType">The table type containing the relational property referring to a linked table for a temporary lookup definition.</param>
        /// <param name="propertyType"></param>
        /// <param name="propertyName"></param>
        /// <exception cref="NullReferenceException">If the look-up property has neither a ForeignAttribute nor a ForeignLookupAttribute than a null reference exception will be thrown.</exception>
        public TableAttribute EntityKeyedLookupHelper(Type tableType, Type propertyType, string propertyName)
        {
            // The property must exist on propertyType, and it must carry a ForeignAttribute or a
            // ForeignLookupAttribute, or a later access dereferences null.
            var prop = propertyType.GetRuntimeProperty(propertyName);
            var tableAttribute = tableType.GetTypeInfo().GetCustomAttribute<TableAttribute>();
            var foreignLookup = prop.GetCustomAttribute<ForeignLookupAttribute>();

            //first look for a known foreign relationship
            var lookupLink = prop.GetCustomAttribute<ForeignAttribute>();
            // With no ForeignAttribute, the table is worked out from the ForeignLookupAttribute
            // alone.
            if (lookupLink == null)
            {
                // now we have to figure out what to do since we don't have a known property
                // best case scenario is that this property actually has an object we can look at
                if (foreignLookup.PursueProperty)
                {
                    // A throwaway instance is built only to read the TableAttribute it exposes, so
                    // propertyType needs a public parameterless constructor and that property must
                    // return a TableAttribute.
                    var emptyPropObj = Activator.CreateInstance(propertyType);
                    return
                        (TableAttribute)
                        emptyPropObj.GetType().GetRuntimeProperty(foreignLookup.BriefLookupName).GetValue(emptyPropObj);
                }

                // we can't do anything at this point but assume a naming schema, since a Table-to-Table relation isn't known
                return new TableAttribute(tableAttribute.Name + foreignLookup.BriefLookupName, tableAttribute.Schema);
            }

            // the property has a foreign key attribute, so the linked table is known.
            return lookupLink.GetCustomForeignTable(tableType, prop);
        }

        /// <summary>
        ///     Locates a shape DBSet given the global expected layer type.
        /// </summary>
        /// <param name="layerType">The layer type for the shapeDBSet to be linked to.</param>
        /// <returns>An IShapeDBSet instance if available, otherwise null.</returns>
        public static IRoadsoftShapeDBSet FindShapeDBSet(RoadsoftLayerType layerType)
        {
            // Both sides are cast to LookupValue so the layer types are compared as lookup values
            // rather than as the enum. The first match wins, and null comes back when nothing is
            // registered.
            return RoadsoftShapeDBSets.FirstOrDefault(sh => (LookupValue) sh.RoadsoftLayerType == (LookupValue) layerType);
        }


        #region DBSet internal classes

        public class RoadsoftNetworkDBSet : LookupDBSet<RoadsoftNetwork>
        {
            public RoadsoftNetworkDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService)
                : base(connectionProvider, languageService)
            {
            }

            public RoadsoftNetworkDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService,
                EntityDBInitializer entityInitializer)
                : base(connectionProvider, languageService, entityInitializer)
            {
            }

            private Lookup<RoadsoftNetwork> _Lookup;
            public override Lookup<RoadsoftNetwork> Lookup
            {
                // The lookup is created lazily on first read, and an assigned value replaces it
                // until it is set back to null.
                get { return _Lookup ?? (_Lookup = new EntityMirrorLookup<RoadsoftNetwork>(this)); }
                set { _Lookup = value; }
            }
        }


        #endregion

        #region Constructors

        public RoadsoftDBContext(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService)
            : base(connectionProvider, languageService)
        {
        }

        #endregion

        #region DBSets

        /// <summary>
        /// Marked read-only at table initialization, so network rows are loaded but not written
        /// through this set.
        /// </summary>
        [TableInitialization(ReadDataOnly = true)]
        public RoadsoftNetworkDBSet RoadsoftNetwork { get; set; }

        


        public DBSet<RoadEM> Road
        {
            get
            {
                return _Road;
            }
            // Caching is switched on whenever a non-null set is assigned, so a set that is
            // replaced always keeps cached reads.
            set
            {
                _Road = value;
                if (_Road != null)
                    _Road.UseCachedValues = true;
            }
        }

        private DBSet<RoadEM> _Road;



        public DBSet<PointReference> PointReference { get; set; }


        
        public DBSet<LineSingleLinkReference> LineSingleLinkReference { get; set; }
        
        public DBSet<PolygonReference> PolygonReference { get; set; }


        public LookupDBSet<CapacityUnitLookupValue> CapacityUnit { get; set; }

        public LookupDBSet<TimeUnitLookupValue> TimeUnit { get; set; }


        public LookupDBSet<ConfidenceGradeLookupValue> ConfidenceGrade
        {
            get
            {
                return _ConfidenceGrade;
            }
            // Caching is enabled on assignment here for the same reason as for Road.
            set
            {
                _ConfidenceGrade = value;
                if (_ConfidenceGrade != null)
                    _ConfidenceGrade.UseCachedValues = true;
            }
        }

        private LookupDBSet<ConfidenceGradeLookupValue> _ConfidenceGrade;


        /// <summary>
        /// One static list is shared by every context in the process, so shape sets registered by
        /// one context can be found through any other.
        /// </summary>
        public static List<IRoadsoftShapeDBSet> RoadsoftShapeDBSets { get; } = new List<IRoadsoftShapeDBSet>();

        #endregion
    }
}
