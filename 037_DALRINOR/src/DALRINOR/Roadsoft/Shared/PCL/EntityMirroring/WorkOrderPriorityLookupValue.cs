using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Lookup of work order priorities in the shared schema; rows are only read from the table, and
    /// the seed list supplies the starting entries.
    /// </summary>
    [Table("WorkOrderPriority", "zShared", TableAttribute.InheritanceRule.None, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    [TableInitialization(ReadDataOnly = true)]
    public sealed class WorkOrderPriorityLookupValue : BaseLookupValue<WorkOrderPriorityLookupValue>
    {

        #region Static Entities
        /// <summary>
        /// Static instance, not required, but used to provide easier access to this lookup value
        /// for strongly typed enumeration types (just an instance, not to be confused with ID's)
        /// </summary>
        public static WorkOrderPriorityLookupValue Undefined { get; } = new WorkOrderPriorityLookupValue("Normal", "Normal", 0);
        #endregion Static Entities

        #region Static Query
        /// <summary>
        /// Shared by every instance and created on first use of Values, so all priorities use one
        /// lookup query.
        /// </summary>
        private static EntityMirrorLookup<WorkOrderPriorityLookupValue> _WorkOrderPriorityLookupValue;
        #endregion Static Query

        #region Values override
        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get
            {
                // we want static query, but this system requires an instance of a value
                //
                return _WorkOrderPriorityLookupValue ?? (_WorkOrderPriorityLookupValue = new EntityMirrorLookup<WorkOrderPriorityLookupValue>(new DBSet<WorkOrderPriorityLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Every instance, seeded or loaded, is bound to the one static DBSet from the base class.
        /// </summary>
        public WorkOrderPriorityLookupValue() : base(DBSetInternal) { }

        /// <summary>
        /// Argument order is description, abbreviation, id; the seed list relies on this order.
        /// </summary>
        public WorkOrderPriorityLookupValue(string description, string abbreviation, int id) : base(DBSetInternal)
        {
            Description = description;
            Abbreviation = abbreviation;
            ID = id;
        }
        /// <summary>
        /// Add constructor with ID first to distinguish itself from constructors with
        /// both as strings
        /// </summary>
        /// <param name="id"></param>
        /// <param name="description"></param>
        /// <param name="abbreviation"></param>
        public WorkOrderPriorityLookupValue(int id, string description, string abbreviation) : base(DBSetInternal)
        {
            Description = description;
            Abbreviation = abbreviation;
            ID = id;
        }
        #endregion
        
        #region Base Lookup Overrides
        /// <summary>
        /// Undefined here is a priority named "Normal" with ID 0, not the base "Undefined" entry,
        /// so ID 0 shows as Normal. Urgent, High and Low follow with IDs 1 to 3.
        /// </summary>
        public override IEnumerable<LookupValue> SeedValues()
        {
            return new List<LookupValue>
            {
                Undefined,
                new WorkOrderPriorityLookupValue("Urgent", "Urgent", 1),
                new WorkOrderPriorityLookupValue("High", "High", 2),
                new WorkOrderPriorityLookupValue("Low", "Low", 3),
            };
        }
        #endregion
    }
}
