/*
 * Defines the sidewalk Condition lookup value, mapped to zlkSidewalk_Condition with an integer
 * Code key, a Description of up to 75 characters and an Abbreviation of up to 50. Its constructors
 * end in the parameterless one, which binds to App.OM.Condition and marks the value as not user
 * defined, so App.Application must be set first. Default sorting is by description, and Undefined,
 * Values and Lookup all go through the shared ConditionLookup.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    [Table("zlkSidewalk_Condition", "dbo")]
    [DisplayName("Condition")]
    public class Condition : BaseLookupValue<Condition>
    {
        /// <summary>
        /// Orders values by description in the requested direction through OrderHelper, overriding
        /// the base ordering.
        /// </summary>
        public override string DefaultOrder(LookupValue lv, ListSortDirection sortOrder)
        {
            return OrderHelper.OrderByDescription(lv, sortOrder);
        }
        public Condition() : base(App.OM.Condition)
        {
            this.Name = NAME;
            this.UserDefined = false;
        }
        public Condition(string description, string abbreviation, int id)
            : this(id, description, abbreviation)
        {
        }
        public Condition(int id, string description, string abbreviation)
            : this()
        {
            this.ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }

        [Browsable(false)]
        public static Condition Undefined { get { return Lookups.ConditionLookup.GetByID(0); } }
        private const string NAME = "Condition";
        private const int DESC_LEN = 75;
        private const int ABBV_LEN = 50;

        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values { get { LookupHookup = Lookups.ConditionLookup; return Lookups.ConditionLookup; } }
        [Browsable(false)]
        public override string Name { get; set; } = NAME;

        [Browsable(true)]
        [DisplayName("Description")]
        [Description("A long description of lookup value, purpose or reason for being, max 100 characters.")]
        [Display(Order = 10)]
        [Column("Description", SqlDbType.VarChar, DESC_LEN)]
        [StringLength(DESC_LEN, MinimumLength = 0)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        [Browsable(true)]
        [DisplayName("Abbreviation")]
        [Description("Short abbreviation for reports, max {ABBV_LEN} characters.  Abbreviation will be applied to empty name and description.")]
        [Display(Order = 30)]
        [Column("Abbreviation", SqlDbType.VarChar, ABBV_LEN)]
        [StringLength(ABBV_LEN, MinimumLength = 0)]
        public override string Abbreviation
        {
            get { return base.Abbreviation; }
            set
            {
                base.Abbreviation = value;
            }
        }
        [Browsable(false)]
        public override int AbbreviationMaxLength { get { return ABBV_LEN; } }

        [Browsable(false)]
        public override int DescriptionMaxLength { get { return DESC_LEN; } }

        [Key]
        [Column("Code", SqlDbType.Int)]
        [Identity(false)]
        [Display(Order = 0)]
        [Browsable(false)]
        public override int ID { get { return base.ID; } set { base.ID = value; OnPropertyChanged("ID"); } }

        [Browsable(false)]
        public override IEnhancedLookup Lookup { get { return Lookups.ConditionLookup; } }

        [Browsable(false)]
        public new string DisplayValue { get { return base.DisplayValue; } }
    }
}
