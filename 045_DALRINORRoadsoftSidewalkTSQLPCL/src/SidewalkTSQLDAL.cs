/*
 * Provides the T-SQL sidewalk database context, with inspection and list-item DALs created on
 * first use and a shape set for the sidewalk model. The first read of Sidewalk builds that set,
 * removes its junction-table foreign relationships and keeps the resolvers this returns. It then
 * swaps in a lookup manager whose source merges the mirror lookups exposed by Lookups.Instance
 * with the set's own custom-value mirror lookups. Resolvers stays null until Sidewalk has been
 * read once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using static DALRINOR.Roadsoft.Sidewalk.OM.PCL.DAL;
using DAL = DALRINOR.Roadsoft.Sidewalk.OM.PCL.DAL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.Data;

namespace DALRINOR.Roadsoft.Sidewalk.TSQL.PCL
{
    public class SidewalkTSQLDAL : SidewalkDBContext, ISidewalkAppDAL
    {
        public SidewalkTSQLDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider, TsqlLanguageService.Current) {}

        private IAssetActivityDAL<Inspection> _InspectionDAL;
        public override IAssetActivityDAL<Inspection> InspectionDAL => _InspectionDAL ?? (_InspectionDAL = new InspectionActivityDAL());

        private SidewalkListItemDAL _SidewalkListItem;
        public override ISidewalkListItemDAL ListItem => _SidewalkListItem ?? (_SidewalkListItem = new SidewalkListItemDAL());

        private RoadsoftShapeDBSet<SidewalkModel> _Sidewalk;

        [TableInitialization(SkipSchemaChanges = true)]
        public override RoadsoftShapeDBSet<SidewalkModel> Sidewalk
        {
            get
            {
                if (_Sidewalk == null)
                {
                    _Sidewalk = new RoadsoftShapeDBSet<SidewalkModel>(ConnectionProvider, TsqlLanguageService.Current) { DBContext = this };
                    // The resolvers returned here are what the Resolvers property exposes.
                    this._Resolvers = _Sidewalk.EntityInitializer.RemoveJunctionTableForeignRelationships();

                    // The set's own getter is captured before LookupManager is replaced, so the
                    // new getter can still filter its results.
                    var original = _Sidewalk.LookupGetter;
                    Func<IEnumerable<IEnhancedLookup>> newLookupGetter = () =>
                    {
                        var retVal = new List<IEnhancedLookup>();
                        foreach (var item in original())
                        {
                            // From the set's own lookups, only the CustomLookupValue mirror
                            // lookups are kept.
                            if (item is EntityMirrorLookup<CustomLookupValue>) retVal.Add(item);
                        }

                        // Collects every Lookups.Instance property whose type implements the open
                        // generic EntityMirrorLookup<> and reads it with GetValue(null), that is,
                        // as a static property. Union merges in the kept custom lookups and drops
                        // duplicates by default equality.
                        return Lookups.Instance.GetType().GetRuntimeProperties().Where(
                                    prop => prop.PropertyType.IsImplementationOf(typeof(EntityMirrorLookup<>))).Select(
                                    prop => (IEnhancedLookup)prop.GetValue(null)).Union(retVal);
                    };
                    // The manager gets the merged getter, the object-model DAL and the sidewalk
                    // module and layer types.
                    _Sidewalk.LookupManager = new EntityMirrorLookupManager(newLookupGetter, DAL.OMDAL, RoadsoftModuleType.Sidewalk, RoadsoftLayerType.Sidewalk);
                }
                return _Sidewalk;
            }
        }

        private List<IRelationshipResolver> _Resolvers;
        public override List<IRelationshipResolver> Resolvers => _Resolvers;
    }
}
