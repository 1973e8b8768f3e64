/*
 * Declares the sidewalk data context: one set per sidewalk table, split into lookup sets and plain
 * entity sets, plus abstract members a concrete context must supply. Lookup entities reach their
 * set through App.OM by property name, such as ADACompliance, Activity and Condition, so these
 * properties must be populated before those types are constructed. Inspection and work order
 * queries elsewhere read InspectionDBSet and WorkOrderDBSet directly.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System.Data.Common;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.View.Core;
using DALRINOR.Entity;
using DALRINOR.Entity.Core;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    /// <summary>
    /// Template class for Data Access within the Roadsoft Application.
    /// There are many helpful methods available in the DBContext to help
    /// with simple data access.  Please review available methods before
    /// writing custom code.
    /// </summary>
    public abstract class SidewalkDBContext : DBContext, ISidewalkAppDAL
    {
        protected SidewalkDBContext(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService)
            : base(connectionProvider, languageService)
        {
        }

        #region Tables

        /// <summary>
        /// Each set in this region carries the same TableInitialization setting, SkipSchemaChanges
        /// = true.
        /// </summary>
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<Activity> Activity { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<ADACompliance> ADACompliance { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<Condition> Condition { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<CurbRampLookupValue> CurbRamp { get; set; }
        /// <summary>
        /// Queried by InspectionActivityDAL in both of its load methods.
        /// </summary>
        [TableInitialization(SkipSchemaChanges= true)]
        public DBSet<Inspection> InspectionDBSet { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<SidewalkMaterialLookupValue> Material { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public DBSet<SidewalkObstruction> Obstruction { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<ObstructionLookupValue> ObstructionLookupValue { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<OwnerMaintainer> OwnerMaintainer { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public DBSet<InspectionProposedActivity> ProposedActivity { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<RelationToStreetLookupValue> RelationToStreet { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<SideOfStreet> SideOfStreet { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<WorkAuthorization> WorkAuth { get; set; }
        /// <summary>
        /// WorkOrderMobileDAL filters this set by the SidewalkID of each order's items.
        /// </summary>
        [TableInitialization(SkipSchemaChanges = true)]
        public DBSet<WorkOrder> WorkOrderDBSet { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public DBSet<WorkOrderItem> WorkOrderItemDBSet { get; set; }
        [TableInitialization(SkipSchemaChanges = true)]
        public LookupDBSet<WorkReason> WorkReason { get; set; }
        #endregion

        public abstract List<IRelationshipResolver> Resolvers { get; }
        public abstract RoadsoftShapeDBSet<SidewalkModel> Sidewalk { get; }
        public abstract ISidewalkListItemDAL ListItem { get; }
        /// <summary>
        /// SidewalkOMDAL.InspectionDAL forwards to this member through App.OM.
        /// </summary>
        public abstract IAssetActivityDAL<Inspection> InspectionDAL { get; }

        /// <summary>
        /// Calls the static Lookups.ResetLookups, so it acts on the shared lookups that Undefined,
        /// NoActivityNeeded and the Values properties read, not on this context alone.
        /// </summary>
        public void ResetLookups()
        {
            Lookups.ResetLookups();
        }
    }
}
