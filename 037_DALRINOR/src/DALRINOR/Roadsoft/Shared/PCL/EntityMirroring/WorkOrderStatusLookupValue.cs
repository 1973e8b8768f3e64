/*
 * Defines the fixed work order statuses, their IDs and the lookup that reads them from a table the
 * entity layer only reads. The three static instances are the values code compares against, and
 * the seed list returns exactly those objects. The ID constants match the IDs they are built with.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
	[Table("WorkOrderStatus", "zShared", TableAttribute.InheritanceRule.None, IncludeCustomFieldsTable=false,
	  IncludeSettingsTable=false), TableInitialization(ReadDataOnly = true)]
    public sealed class WorkOrderStatusLookupValue : BaseLookupValue<WorkOrderStatusLookupValue>
    {
			[Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values {
            get {
                // Created on first read and kept in a static field, so every status instance
                // shares one lookup and DBSet.
                return _WorkOrderStatusLookupValue ?? (_WorkOrderStatusLookupValue = new EntityMirrorLookup<WorkOrderStatusLookupValue>(new DBSet<WorkOrderStatusLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }

        public WorkOrderStatusLookupValue() : base(DBSetInternal) { }

        public WorkOrderStatusLookupValue(string description, string abbreviation, int id)
            : base(DBSetInternal)
        {
            this.Description = description;
            this.Abbreviation = abbreviation;
            this.ID = id;
        }

        public WorkOrderStatusLookupValue(int id, string description, string abbreviation)
            : base(DBSetInternal)
        {
            this.Description = description;
            this.Abbreviation = abbreviation;
            this.ID = id;
        }

				/// <summary>
				/// An unset status reads as Open, not as a separate undefined row.
				/// </summary>
				public new static WorkOrderStatusLookupValue Undefined { get { return Open; } }
       
        public override IEnumerable<LookupValue> SeedValues()
        {
            // The seeds are the static instances themselves, with IDs 0, 1 and 2 in that order.
            return new List<LookupValue>() {Open, OnHold, Completed};
        }

        public static WorkOrderStatusLookupValue OnHold { get; } = new WorkOrderStatusLookupValue("On Hold", "Hold", 1);
        public static WorkOrderStatusLookupValue Open { get; } = new WorkOrderStatusLookupValue("Open", "Open", 0);
        public static readonly WorkOrderStatusLookupValue Completed = new WorkOrderStatusLookupValue("Completed", "Comp", 2);

        /// <summary>
        /// These constants equal the IDs given to Open, OnHold and Completed above; change them
        /// together.
        /// </summary>
        public const int OPEN_ID = 0;
        public const int ON_HOLD_ID = 1;
        public const int COMPLETED_ID = 2;
        private static EntityMirrorLookup<WorkOrderStatusLookupValue> _WorkOrderStatusLookupValue;
		}
}
