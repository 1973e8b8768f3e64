/*
 * Defines the database context for drainage structures in stormwater operations and maintenance.
 * It holds entity sets for the structures, their work orders, inspections and pipes, plus seven
 * lookup sets for units, failure ratings, priorities, surface types and flow direction. Every
 * lookup setter turns on cached values for any non-null set it receives, so caching follows
 * whichever instance is assigned. The constructor wires in the mobile work-order and inspection
 * data access objects used by the asset activity members. Seed writes the default lookup values:
 * work order reasons and activities first, then structure materials, cover shapes, pipe shapes and
 * structure types, each through an EntityKeyedLookup keyed by entity types and a field name.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    /// <summary>
    /// This class represents the entity context for the Stormwater01 Operations and Maintenance module
    /// </summary>
    public class DrainageStructureDBContext : RoadsoftDBContext
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DrainageStructureDBContext(IDBConnectionProvider connectionProvider,
            ISQLLanguageService languageService) : base(connectionProvider, languageService)
        {
            // WorkOrderDAL and InspectionDAL are get-only, so this constructor is the only place
            // they can be set. The work order reader loads through
            // App.DrainageStructure.DBContext, not through this instance, and its overload that
            // takes a sub-asset ID ignores that ID.
            WorkOrderDAL = new WorkOrderMobileDAL();
            InspectionDAL = new InspectionMobileDAL();
        }

        /// <summary>
        /// Gets or sets the entity collection for the Drainage Structure assets
        /// </summary>
        public RoadsoftShapeDBSet<DrainageStructure> DrainageStructure { get; set; }

        /// <summary>
        /// Gets or sets the entity collection for the Drainage Structure Work Order 
        /// </summary>
        public DBSet<DrainageStructureWorkOrder> DrainageStructureWorkOrder { get; set; }

        /// <summary>
        /// Gets or sets the entity collection for the Drainage Structure Inspection
        /// </summary>
        public DBSet<DrainageStructureInspection> DrainageStructureInspection { get; set; }

        /// <summary>
        /// Gets or sets the entity collection for the Drainage Structure Entrance
        /// </summary>
        public DBSet<DrainageStructurePipe> DrainageStructureEntrance { get; set; }

        /// <summary>
        /// The backing field lets the setter below act on each newly assigned set.
        /// </summary>
        private LookupDBSet<LengthUnitLookupValue> _LengthUnit;
        /// <summary>
        /// Assigning null stores null. A non-null set has UseCachedValues switched on before any
        /// caller can read it back, so a reassigned set needs no extra setup. The six lookup
        /// properties below follow the same pattern.
        /// </summary>
        public LookupDBSet<LengthUnitLookupValue> LengthUnit
        {
            get => _LengthUnit;
            set
            {
                _LengthUnit = value;

                // The null check keeps a null assignment from throwing when the flag is set.
                if (_LengthUnit != null)
                {
                    _LengthUnit.UseCachedValues = true;
                }
            }
        }

        private LookupDBSet<VolumeUnitLookupValue> _VolumeUnit;
        public LookupDBSet<VolumeUnitLookupValue> VolumeUnit
        {
            get => _VolumeUnit;
            set
            {
                _VolumeUnit = value;

                if (_VolumeUnit != null)
                {
                    _VolumeUnit.UseCachedValues = true;
                }
            }
        }

        private LookupDBSet<ConsequenceOfFailureLookupValue> _ConsequenceOfFailure;
        public LookupDBSet<ConsequenceOfFailureLookupValue> ConsequenceOfFailure
        {
            get => _ConsequenceOfFailure;
            set
            {
                _ConsequenceOfFailure = value;

                if (_ConsequenceOfFailure != null)
                {
                    _ConsequenceOfFailure.UseCachedValues = true;
                }
            }
        }

        private LookupDBSet<ProbabilityOfFailureLookupValue> _ProbabilityOfFailure;
        public LookupDBSet<ProbabilityOfFailureLookupValue> ProbabilityOfFailure
        {
            get => _ProbabilityOfFailure;
            set
            {
                _ProbabilityOfFailure = value;

                if (_ProbabilityOfFailure != null)
                {
                    _ProbabilityOfFailure.UseCachedValues = true;
                }
            }
        }

        private LookupDBSet<WorkOrderPriorityLookupValue> _WorkOrderPriority;
        public LookupDBSet<WorkOrderPriorityLookupValue> WorkOrderPriority
        {
            get => _WorkOrderPriority;
            set
            {
                _WorkOrderPriority = value;

                if (_WorkOrderPriority != null)
                {
                    _WorkOrderPriority.UseCachedValues = true;
                }
            }
        }
        
        /// <summary>
        /// The element type here is UtilitySurfaceType rather than a type ending in LookupValue,
        /// but caching is enabled the same way.
        /// </summary>
        private LookupDBSet<UtilitySurfaceType> _SurfaceType;
        public LookupDBSet<UtilitySurfaceType> SurfaceType
        {
            get => _SurfaceType;
            set
            {
                _SurfaceType = value;

                if (_SurfaceType != null)
                {
                    _SurfaceType.UseCachedValues = true;
                }
            }
        }

        private LookupDBSet<FlowDirectionLookupValue> _FlowDirection;
        public LookupDBSet<FlowDirectionLookupValue> FlowDirection
        {
            get => _FlowDirection;
            set
            {
                _FlowDirection = value;

                if (_FlowDirection != null)
                {
                    _FlowDirection.UseCachedValues = true;
                }
            }
        }

        #region - IAssetCORModuleDBContext Implementations -

        public IAssetActivityDAL<DrainageStructureWorkOrder> WorkOrderDAL { get; }
        public IAssetActivityDAL<DrainageStructureInspection> InspectionDAL { get; }

        /// <summary>
        /// This property is never assigned here. As a get-only auto-property, only a constructor
        /// could set it, so it stays false.
        /// </summary>
        public bool IsMobile { get; }

        #endregion

        /// <summary>
        /// Seeds static/default values
        /// </summary>
        public override void Seed()
        {
            // Starts from DefaultSeedData.WorkOrderReasons and appends three module-specific
            // reasons. The Add calls act on whatever collection that property returns.
            var workOrderReasons = DefaultSeedData.WorkOrderReasons;
            workOrderReasons.Add(new EntityKeyedLookupValue { Description = "Permit Requirement", Abbreviation = "Permit" });
            workOrderReasons.Add(new EntityKeyedLookupValue { Description = "Inspection", Abbreviation = "Insp." });
            workOrderReasons.Add(new EntityKeyedLookupValue { Description = "Routine", Abbreviation = "Routine" });

            // Each reason is created in every lookup in this list. With one entry, each reason is
            // created once; adding another entry would seed all reasons into that lookup too.
            var collections = new List<EntityKeyedLookup>()
            {
                new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageStructureWorkOrder), typeof(DrainageStructureWorkOrder), "Reason"))
            };

            foreach (var lookupValue in workOrderReasons)
            {
                // Copying to tmp is required because a foreach iteration variable cannot be passed
                // by ref to Create.
                var tmp = lookupValue;
                foreach (var collection in collections)
                    collection.Create(ref tmp);
            }

            // Activities follow the same approach, with Cleanout appended to the defaults.
            var activities = DefaultSeedData.WorkOrderActivities;
            activities.Add(new EntityKeyedLookupValue { Description = "Cleanout", Abbreviation = "Clean" });

            // The second type here is WorkOrderItem<DrainageStructureWorkOrder> with the field
            // Activity. This keeps activity values under a different key from the reasons, which
            // use DrainageStructureWorkOrder for both types.
            var DrainageStructureWorkOrderActivities = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageStructureWorkOrder), typeof(WorkOrderItem<DrainageStructureWorkOrder>), "Activity"));
            foreach (var activity in activities)
            {
                var tmp = activity;
                DrainageStructureWorkOrderActivities.Create(ref tmp);
            }

            // ID is set explicitly to 0 and written with Update rather than Create. This None
            // value is therefore addressed by that fixed key, unlike the activities created
            // through Create above.
            var NoneActivityValue = new EntityKeyedLookupValue
            {
                ID = 0,
                Description = "Activity Not Needed",
                Abbreviation = "None"
            };

            // Runs only after every default activity has been created.
            DrainageStructureWorkOrderActivities.Update(NoneActivityValue);

            // The four lists below are only built here. Nothing is written until the braced blocks
            // further down. Circular appears in both the cover shape and pipe shape lists, but
            // each list is seeded into a different lookup.
            var materials = new List<EntityKeyedLookupValue>()
            {
                new EntityKeyedLookupValue { Description = "Brick", Abbreviation = "Brick" },
                new EntityKeyedLookupValue { Description = "Concrete Block", Abbreviation = "Block" },
                new EntityKeyedLookupValue { Description = "Precast Concrete", Abbreviation = "Precast" },
                new EntityKeyedLookupValue { Description = "CIP Concrete", Abbreviation = "CIP" }
            };

            var coverShape = new List<EntityKeyedLookupValue>()
            {
                new EntityKeyedLookupValue { Description = "Beehive", Abbreviation = "Bee." },
                new EntityKeyedLookupValue { Description = "Circular", Abbreviation = "Circ." },
                new EntityKeyedLookupValue { Description = "Rectangular", Abbreviation = "Rect." },
                new EntityKeyedLookupValue { Description = "Square", Abbreviation = "Squ." }
            };

            var pipeShape = new List<EntityKeyedLookupValue>()
            {
                new EntityKeyedLookupValue { Description = "Circular", Abbreviation = "Circ." },
                new EntityKeyedLookupValue { Description = "Elliptical", Abbreviation = "Ellip." },
                new EntityKeyedLookupValue { Description = "Arch", Abbreviation = "Arch" },
                new EntityKeyedLookupValue { Description = "Box", Abbreviation = "Box" },
            };

            // Fourteen structure types, seeded later under the Type field of DrainageStructure.
            var types = new List<EntityKeyedLookupValue>()
            {
                new EntityKeyedLookupValue { Description = "Catch Basin", Abbreviation = "CB." },
                new EntityKeyedLookupValue { Description = "Inlet", Abbreviation = "Inlet" },
                new EntityKeyedLookupValue { Description = "Manhole", Abbreviation = "Manhole" },
                new EntityKeyedLookupValue { Description = "Curb Inlet", Abbreviation = "C. Inlet" },
                new EntityKeyedLookupValue { Description = "Junction Box", Abbreviation = "Junc. Box" },
                new EntityKeyedLookupValue { Description = "Flared End Section", Abbreviation = "Fl. End" },
                new EntityKeyedLookupValue { Description = "Headwall", Abbreviation = "Headwall" },
                new EntityKeyedLookupValue { Description = "Drop Manhole", Abbreviation = "D. Manhole" },
                new EntityKeyedLookupValue { Description = "Leaching Basin", Abbreviation = "Leaching" },
                new EntityKeyedLookupValue { Description = "Drop Inlet", Abbreviation = "D. Inlet" },
                new EntityKeyedLookupValue { Description = "Manhole Tee", Abbreviation = "Manhole T." },
                new EntityKeyedLookupValue { Description = "Manhole Base", Abbreviation = "Manhole B." },
                new EntityKeyedLookupValue { Description = "Drainage Basin", Abbreviation = "Drainage B." },
                new EntityKeyedLookupValue { Description = "Treatment Structure", Abbreviation = "Treat. Str." }
            };

            {
                // Each braced block limits its lookup variable's scope, so the next block can
                // declare the same name again. Materials go under the Material field of
                // DrainageStructure.
                var drainageStructureLookupCollections = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageStructure), typeof(DrainageStructure), "Material"));
                foreach (var material in materials)
                {
                    var tmp = material;
                    drainageStructureLookupCollections.Create(ref tmp);
                }
            }
            {
                // Cover shapes go under the CoverShape field of DrainageStructure, keyed the same
                // way as materials.
                var drainageStructureLookupCollections = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageStructure), typeof(DrainageStructure), "CoverShape"));
                foreach (var _coverShape in coverShape)
                {
                    var tmp = _coverShape;
                    drainageStructureLookupCollections.Create(ref tmp);
                }
            }

            {
                // The field name comes from nameof, so renaming PipeShape keeps this key in step.
                // The other lookups use string literals, which would not follow a rename.
                var drainageStructurePipeLookupCollections = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageStructurePipe), typeof(DrainageStructurePipe), nameof(DrainageStructurePipe.PipeShape)));

                foreach (var pipeShape4DefaultData in pipeShape)
                {
                    var tmp = pipeShape4DefaultData;
                    // Only pipe shapes are checked with Contains before Create, so a shape the
                    // lookup already holds is skipped. The other blocks call Create for every
                    // value.
                    if (!drainageStructurePipeLookupCollections.Contains(tmp))
                        drainageStructurePipeLookupCollections.Create(ref tmp);
                }
            }

            {
                // Type is keyed with a literal field name, like Material and CoverShape, on
                // DrainageStructure for both types.
                var drainageStructureLookupCollections = new EntityKeyedLookup(EntityKeyedLookupHelper(typeof(DrainageStructure), typeof(DrainageStructure), "Type"));
                foreach (var keyedLookupValue in types)
                {
                    var tmp = keyedLookupValue;
                    drainageStructureLookupCollections.Create(ref tmp);
                }
            }
        }
    }
}
