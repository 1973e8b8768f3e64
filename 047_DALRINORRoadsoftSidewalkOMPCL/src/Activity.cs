/*
 * Defines the sidewalk Activity lookup value, mapped to zlkSidewalk_Activity with an integer Code
 * key, a Description of up to 50 characters and an Abbreviation of up to 25. Constructors funnel
 * into the parameterless one, which binds to App.OM.Activity and therefore needs App.Application
 * set first; unlike the Condition and ADA compliance lookups it leaves UserDefined at its base
 * default. Values and Lookup both resolve to the shared ActivityLookup.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Security.Cryptography;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    [Table("zlkSidewalk_Activity", "dbo")]
    [DisplayName("Activity")]
    public sealed class Activity : BaseLookupValue<Activity>       
    {
        private const string NAME = "Activity";
        private const int DESC_LEN = 50;
        private const int ABBV_LEN = 25;

        public Activity() : base(App.OM.Activity)
        {
            this.Name = NAME;
        }
        public Activity(string description, string abbreviation, int id)
            : this(id, description, abbreviation)
        {
        }
        public Activity(int id, string description, string abbreviation)
            : this()
        {
            this.ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }

        
        [Browsable(false)]
        public static Activity NoActivityNeeded { get { return Lookups.ActivityLookup.GetByID(0); } }
        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values { get { LookupHookup = Lookups.ActivityLookup; return Lookups.ActivityLookup; } }
        [Browsable(false)]
        public override string Name { get; set; } = NAME;

        [Browsable(true)]
        [DisplayName("Description")]
        [Description("A long description of lookup value, purpose or reason for being, max {DESC_LEN} characters.")]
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
            set { base.Abbreviation = value; }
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
        public override IEnhancedLookup Lookup { get { return Lookups.ActivityLookup; } }

        [Browsable(false)]
        public new string DisplayValue { get { return base.DisplayValue; } }
    }
}
