/*
 * Declares the database context for drainage pipes, their work orders and their inspections, along
 * with the lookup sets those records reference. Seed first runs the base seeding. It then fills
 * keyed lookups in a fixed order: pipe shapes, work order reasons, work order activities and pipe
 * materials. Each lookup is built from an entity type, an owner type and a field name. Every value
 * goes through a local copy because Create takes its argument by ref.
 */
using System.Collections.Generic;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    public class DrainagePipeDBContext : RoadsoftDBContext
    {
        public LookupDBSet<DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.LengthUnitLookupValue> LengthUnit { get; set; }
        public LookupDBSet<DALRINOR.Roadsoft.Shared.PCL.ConsequenceOfFailureLookupValue> ConsequenceOfFailure { get; set; }
        public LookupDBSet<DALRINOR.Roadsoft.Shared.PCL.ProbabilityOfFailureLookupValue> ProbabilityOfFailure { get; set; }
        public LookupDBSet<DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.WorkOrderPriorityLookupValue> WorkOrderPriority { get; set; }
        public LookupDBSet<DALRINOR.Roadsoft.Shared.PCL.UtilitySurfaceType> SurfaceType { get; set; }

        /// <summary>
        /// Backing field for FlowDirection, so the setter can configure the set as it is assigned.
        /// </summary>
        private LookupDBSet<FlowDirectionLookupValue> _FlowDirection;
        public LookupDBSet<FlowDirectionLookupValue> FlowDirection
        {
            get { return _FlowDirection; }
            // Assigning a non-null set turns on cached values for it. Assigning null just clears
            // the field.
            set
            {
                _FlowDirection = value;
                if (_FlowDirection != null)
                    _FlowDirection.UseCachedValues = true;
            }
        }


        /// <summary>
        /// Passes both services straight to the base context. No other setup happens here.
        /// </summary>
        public DrainagePipeDBContext(DALRINOR.Common.DB.PCL.IDBConnectionProvider connectionProvider, DALRINOR.Common.DB.PCL.ISQLLanguageService languageService) : base(connectionProvider, languageService)
        {
        }

        public RoadsoftShapeDBSet<DrainagePipe> DrainagePipe { get; set; }
        public DBSet<DrainagePipeWorkOrder> DrainagePipeWorkOrder { get; set; }
        public DBSet<DrainagePipeInspection> DrainagePipeInspection { get; set; }


        public override void Seed()
        {
            // Base seeding runs before any drainage lookup is created.
            base.Seed();
            #region Drainage

            var drainagePipeTypes = new[]
            {
                new EntityKeyedLookupValue{Description = "Circular", Abbreviation ="Circ."},
                new EntityKeyedLookupValue{Description = "Elliptical", Abbreviation ="Ellip."},
                new EntityKeyedLookupValue{Description = "Arch", Abbreviation ="Arch"},
                new EntityKeyedLookupValue{Description = "Box", Abbreviation ="Box"},
            };

            // This lookup is keyed to the DrainagePipe "Type" field, with DrainagePipe as both the
            // entity and the owner type.
            var pipeTypeLookup = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainagePipe),typeof(DrainagePipe),"Type"));
            foreach (var drainagePipeType in drainagePipeTypes)
            {
                // A foreach variable cannot be passed by ref, so it is copied first. Any
                // replacement Create makes to the copy does not reach the array.
                var drainagePipeType1 = drainagePipeType;
                pipeTypeLookup.Create(ref drainagePipeType1);
            }

            #endregion

            #region Maintenance Drainage


            // The three values added below are seeded together with the default reasons.
            var drainageWorkOrderReasons = DefaultSeedData.WorkOrderReasons;

            drainageWorkOrderReasons.Add(new EntityKeyedLookupValue
            {
                Description = "Permit Requirement",
                Abbreviation = "Permit"
            });
            drainageWorkOrderReasons.Add(new EntityKeyedLookupValue
            {
                Description = "Inspection",
                Abbreviation = "Insp."
            });
            drainageWorkOrderReasons.Add(new EntityKeyedLookupValue
            {
                Description = "Routine",
                Abbreviation = "Routine"
            });


            // Each reason is created in every lookup in this list; there is currently one, the
            // work order "Reason" field.
            var reasonLookups = new List<EntityKeyedLookup>
            {
                new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainagePipeWorkOrder), typeof(DrainagePipeWorkOrder), "Reason"))
            };

            foreach (var reason in drainageWorkOrderReasons)
            {
                var reason1 = reason;
                foreach (var reasonLookup in reasonLookups)
                {
                    reasonLookup.Create(ref reason1);
                }
            }



            var workOrderActivities = DefaultSeedData.WorkOrderActivities;

            // The owner type here is the work order item, not the work order, so activities are
            // keyed to WorkOrderItem<DrainagePipeWorkOrder> "Activity".
            var activityLookup = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainagePipeWorkOrder), typeof(WorkOrderItem<DrainagePipeWorkOrder>),
                    "Activity"));

            foreach (var activity in workOrderActivities)
            {
                var activity1 = activity;
                activityLookup.Create(ref activity1);
            }
            // This value carries ID 0. It is passed to Update rather than Create, after all
            // default activities exist.
            var activity2 = new EntityKeyedLookupValue
            {
                ID = 0,
                Description = "Activity Not Needed",
                Abbreviation = "None"
            };
            activityLookup.Update(activity2);

            #endregion

            #region MAterials

            var materialLookups = new List<EntityKeyedLookupValue>
            {
                new EntityKeyedLookupValue
                    {Description = "Concrete", Abbreviation = "Conc."},
                new EntityKeyedLookupValue
                    {Description = "Corrugated Metal", Abbreviation = "Corr."},
                new EntityKeyedLookupValue
                    {Description = "Brick", Abbreviation = "Brick"},
                new EntityKeyedLookupValue
                    {Description = "Clay", Abbreviation = "Clay"},
                new EntityKeyedLookupValue
                    {Description = "Plastic", Abbreviation = "Plst."},

            };

            // Materials are keyed to the DrainagePipe "Material" field, following the same pattern
            // as the pipe types.
            var materialLookup = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainagePipe),typeof(DrainagePipe),"Material"));
            foreach (var material in materialLookups)
            {
                var material1 = material;
                materialLookup.Create(ref material1);
            }
            #endregion

        }
    }
}
