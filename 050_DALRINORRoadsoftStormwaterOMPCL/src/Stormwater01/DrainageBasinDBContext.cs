/*
 * Defines the database context for drainage basins: lookup sets, the basin shape set, its work
 * order and inspection sets, and the seeding of keyed lookup values. Seed first runs the inherited
 * seeding. It then creates basin lining types, work order reasons and work order activities. Each
 * group is written through an EntityKeyedLookup built by EntityKeyedLookupHelper from an owning
 * type, a target type and a field name. Reasons and activities start from the DefaultSeedData
 * lists.
 */
using System;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    public class DrainageBasinDBContext : RoadsoftDBContext
    {
        #region DB Branded Lookups

        public LookupDBSet<LengthUnitLookupValue> LengthUnit { get; set; }
        public LookupDBSet<ConsequenceOfFailureLookupValue> ConsequenceOfFailure { get; set; }
        public LookupDBSet<ProbabilityOfFailureLookupValue> ProbabilityOfFailure { get; set; }
        public LookupDBSet<WorkOrderPriorityLookupValue> WorkOrderPriority { get; set; }
        public LookupDBSet<UtilitySurfaceType> SurfaceType { get; set; }

        #endregion

        public DrainageBasinDBContext(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService) : base(connectionProvider, languageService){}

        public RoadsoftShapeDBSet<DrainageBasin> DrainageBasin { get; set; }
        public DBSet<DrainageBasinWorkOrder> DrainageBasinWorkOrder { get; set; }
        public DBSet<DrainageBasinInspection> DrainageBasinInspection { get; set; }

        public override void Seed()
        {
            // The inherited seeding runs before any of this context's own keyed lookup values are
            // created.
            base.Seed();

            #region DrainageBasin Type

            List<EntityKeyedLookupValue> types = new List<EntityKeyedLookupValue>
            {
                new EntityKeyedLookupValue() { Description = "Unlined", Abbreviation = "unl" },
                new EntityKeyedLookupValue() { Description = "Clay", Abbreviation = "cl" },
                new EntityKeyedLookupValue() { Description = "Existing Soil", Abbreviation = "in situ" },
                new EntityKeyedLookupValue() { Description = "Plastic", Abbreviation = "pl" },
                new EntityKeyedLookupValue() { Description = "Rubber", Abbreviation = "rb" },
            };

            // Owner and target are both DrainageBasin, so these values belong to the basin's own
            // Type field.
            EntityKeyedLookup TypeLookup = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageBasin), typeof(DrainageBasin), "Type"));
            foreach (var t in types)
            {
                // Create takes its argument by ref, and a foreach iteration variable cannot be
                // passed by ref, so the value is copied to a local first.
                var val = t;
                TypeLookup.Create(ref val);
            }

            #endregion

            // WorkOrder stuff
            #region Work Order Stuff

            List<EntityKeyedLookupValue> reasons = DefaultSeedData.WorkOrderReasons;

            // These three reasons are appended after the default reasons, so they are created
            // after them.
            reasons.Add(new EntityKeyedLookupValue() { Description = "Permit Requirement", Abbreviation = "Permit" });
            reasons.Add(new EntityKeyedLookupValue() { Description = "Inspection", Abbreviation = "Insp." });
            reasons.Add(new EntityKeyedLookupValue() { Description = "Routine", Abbreviation = "Routine" });

            // Each reason is created in every lookup in this list, and the list currently holds
            // one lookup.
            IEnumerable<EntityKeyedLookup> workOrderReasonsLookups = new List<EntityKeyedLookup>
            {
                new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageBasinWorkOrder), typeof(DrainageBasinWorkOrder), "Reason")),
            };

            foreach (var reason in reasons)
            {
                var val = reason;
                foreach (EntityKeyedLookup l in workOrderReasonsLookups)
                {
                    l.Create(ref val);
                }
            }

            List<EntityKeyedLookupValue> activities = DefaultSeedData.WorkOrderActivities;

            // The owner is the work order, but the target is
            // WorkOrderItem<DrainageBasinWorkOrder>, so activities are keyed to the item's
            // Activity field.
            EntityKeyedLookup workOrderActivityLookup = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageBasinWorkOrder), typeof(WorkOrderItem<DrainageBasinWorkOrder>), "Activity"));
            foreach (var act in activities)
            {
                var val = act;
                workOrderActivityLookup.Create(ref val);
            }

            // Unlike the other values, this one carries ID 0 and goes through Update rather than
            // Create.
            var noneVal = new EntityKeyedLookupValue() { ID = 0, Description = "Activity Not Needed", Abbreviation = "None" };
            workOrderActivityLookup.Update(noneVal);

            #endregion
        }
    }
}
