/*
 * Defines the five-level consequence-of-failure lookup as a persistent lookup value type. Its rows
 * are read through a lookup that is built lazily and shared by the whole type, and they are
 * ordered by ID. FIELD_DESCRIPTION holds the help text for the scale, and SeedValues supplies the
 * starting rows: Undefined plus IDs 1 to 5. Every constructor passes DBSetInternal to the base
 * class before assigning fields.
 */
using System.ComponentModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.Storage;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [Table("ConsequenceOfFailure", "zShared", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public sealed class ConsequenceOfFailureLookupValue : BaseLookupValue<ConsequenceOfFailureLookupValue>
    {
        /// <summary>
        /// Shared by every instance of the class; it stays null until Values is first read, then
        /// holds the lookup built there.
        /// </summary>
        private static IEnhancedLookup<EnhancedLookupValue> _ConsequenceOfFailureLookupValue;

        /// <summary>
        /// The numbers in this text match the IDs given in SeedValues, so the two must be changed
        /// together.
        /// </summary>
        public const string FIELD_DESCRIPTION =
@"Consequence Of Failure:

1 - Insignificant Disruption - Slight effect, slight loss of system capacity, slight health effects
2 - Minor Disruption - Minor effect, minor loss of system capacity, minor health effects, minor costs
3 - Moderate Disruption - Moderate effect, moderate loss of system capacity, moderate health effects, moderate costs, still achieve important level of service
4 - Major Disruption - Major effect, major loss of system capacity, major health effects, major costs, compromises important level of service
5 - Catastrophic Disruption - Massive system failure, severe health effects, persistent and extensive damage
";

        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get
            {
                // Creates the lookup once, over a DBSet opened with
                // SharedDAL.OM.ConnectionProvider; later reads from any instance return the same
                // object.
                return _ConsequenceOfFailureLookupValue ?? (_ConsequenceOfFailureLookupValue = new EntityMirrorLookup<ConsequenceOfFailureLookupValue>(new DALRINOR.Entity.Storage.DBSet<ConsequenceOfFailureLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }

        public override string DefaultOrder(LookupValue lv, ListSortDirection sortOrder)
        {
            // Ordering by ID keeps the scale in its 1 to 5 order instead of sorting by description
            // text.
            return LookupValue.OrderHelper.OrderByID(lv, sortOrder);
        }

        /// <summary>
        /// Note the argument order: description comes before id here, and the two three-argument
        /// overloads differ only in where the int and the first string go.
        /// </summary>
        public ConsequenceOfFailureLookupValue(string description, int id)
            : base(DBSetInternal)
        {
            ID = id;
            Description = description;
        }

        public ConsequenceOfFailureLookupValue()
            : base(DBSetInternal)
        {
        }

        public ConsequenceOfFailureLookupValue(int id, string description, string abbreviation)
            : base(DBSetInternal)
        {
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }

        public ConsequenceOfFailureLookupValue(string description, int id, string abbreviation)
            : base(DBSetInternal)
        {
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }

        /// <summary>
        /// The column length and the StringLength validation limit are both 255, so text that
        /// passes validation fits the VarChar column.
        /// </summary>
        [Column("Description", SqlDbType.VarChar, 255)]
        [StringLength(255)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
                // Raises the change notification after the base value is stored, so listeners read
                // the new description.
                this.OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Marked as key and identity and hidden from property browsing; the seed rows still set
        /// explicit IDs 1 to 5.
        /// </summary>
        [Key]
        [Column("ID", SqlDbType.Int)]
        [Identity(true)]
        [Browsable(false)]
        public override int ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
                this.OnPropertyChanged("ID");
            }
        }

        [Browsable(false)]
        public static ConsequenceOfFailureLookupValue Undefined
        {
            // Returns the base class's UndefinedInternal instance, which SeedValues places first
            // in the seed list.
            get { return UndefinedInternal; }
        }

        public override IEnumerable<LookupValue> SeedValues()
        {
            // Seeds Undefined followed by IDs 1 to 5; each Description starts with its ID, for
            // example ID 3 gives "3 - Moderate Disruption" with abbreviation "Moderate".
            return new List<LookupValue>()
            {
                Undefined,
                new ConsequenceOfFailureLookupValue(){ ID = 1, Description = "1 - Insignificant Disruption", Abbreviation = "Insignificant"},
                new ConsequenceOfFailureLookupValue(){ ID = 2, Description = "2 - Minor Disruption", Abbreviation = "Minor"},
                new ConsequenceOfFailureLookupValue(){ ID = 3, Description = "3 - Moderate Disruption", Abbreviation = "Moderate"},
                new ConsequenceOfFailureLookupValue(){ ID = 4, Description = "4 - Major Disruption", Abbreviation = "Major"},
                new ConsequenceOfFailureLookupValue(){ ID = 5, Description = "5 - Catastrophic Disruption", Abbreviation = "Catatrophic"}
            };
        }
    }
}
