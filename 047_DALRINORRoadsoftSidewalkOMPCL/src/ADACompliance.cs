/*
 * Defines the ADA compliance lookup value, mapped by attributes to the zlkSidewalk_ADACompliance
 * table with an integer Code key, a Description of up to 75 characters and an Abbreviation of up
 * to 50. Every constructor ends in the parameterless one, which binds the value to the
 * ADACompliance set on App.OM and marks it as not user defined, so App.Application must be
 * assigned before any instance is built. The property overrides pass through to the base class and
 * mainly carry mapping, validation and display attributes, while Values and Lookup point to the
 * shared ADAComplianceLookup.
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
    [Table("zlkSidewalk_ADACompliance", "dbo")]
    [DisplayName("ADA Compliance")]
    public class ADACompliance : BaseLookupValue<ADACompliance>
    {
        public ADACompliance() : base(App.OM.ADACompliance)
        {
            this.Name = NAME;
            this.UserDefined = false;
        }
        /// <summary>
        /// Same as the (id, description, abbreviation) constructor with the arguments in a
        /// different order.
        /// </summary>
        public ADACompliance(string description, string abbreviation, int id)
            : this(id, description, abbreviation)
        {
        }
        public ADACompliance(int id, string description, string abbreviation)
            : this()
        {
            this.ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }

        [Browsable(false)]
        public static ADACompliance Undefined
        {
            get
            {
                // Builds a fresh object with ID 0 on every read rather than fetching a row from
                // ADAComplianceLookup, so two reads never return the same reference.
                var completed = new ADACompliance("Undefined", "Undef", 0);
                return completed;
            }
        }
        private const string NAME = "ADA Compliance";
        private const int DESC_LEN = 75;
        private const int ABBV_LEN = 50;

        /// <summary>
        /// Reading Values also stores the lookup into LookupHookup as a side effect before
        /// returning it.
        /// </summary>
        public override IEnhancedLookup<EnhancedLookupValue> Values { get { LookupHookup = Lookups.ADAComplianceLookup; return Lookups.ADAComplianceLookup; } }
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
        public override IEnhancedLookup Lookup { get { return Lookups.ADAComplianceLookup; } }

        [Browsable(false)]
        public new string DisplayValue { get { return base.DisplayValue; } }
    }
}
