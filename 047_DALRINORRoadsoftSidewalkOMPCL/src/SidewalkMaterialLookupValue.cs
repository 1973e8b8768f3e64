/*
 * Maps rows of zlkSidewalk_Material to a material lookup entry keyed by the integer Code column,
 * with descriptions of up to 75 characters and abbreviations of up to 50. All construction runs
 * through the parameterless constructor, which binds App.OM.Material in the base call and sets the
 * name before any caller values are assigned. The entry's shared list is Lookups.MaterialLookup,
 * which Undefined, Values and Lookup read on each access.
 */
namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL {
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

    [Table("zlkSidewalk_Material")]
    [DisplayName(NAME)]
    public class SidewalkMaterialLookupValue : BaseLookupValue<SidewalkMaterialLookupValue>, IDisplayModel {
        #region Member

        private const string NAME = "Material";

        /// <summary>
        /// Shared by StringLength, DescriptionMaxLength and the 75 in the Description Column
        /// attribute. Keep all three in step.
        /// </summary>
        private const int DESC_LEN = 75;

        private const int ABBV_LEN = 50;

        #endregion

        #region Constructor

        public SidewalkMaterialLookupValue() : base(dbset: App.OM.Material) {
            this.Name = NAME;
        }

        /// <summary>
        /// Forwards to the ID-first constructor and only swaps the argument order.
        /// </summary>
        public SidewalkMaterialLookupValue(string description, string abbreviation, int id) : this(id, description, abbreviation) {
        }

        public SidewalkMaterialLookupValue(int id, string description, string abbreviation) : this() {
            this.ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }

        #endregion

        #region Properties

        [Browsable(false)]
        public static SidewalkMaterialLookupValue Undefined { get { return Lookups.MaterialLookup.GetByID(0); } }

        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values { get { return Lookups.MaterialLookup; } }

        [Browsable(false)]
        public override string Name { get; set; } = NAME;

        [Browsable(true)]
        [DisplayName("Description")]
        [Description("A long description of lookup value, purpose or reason for being, max 100 characters.")]
        [Display(Order = 10)]
        [Column("Description", SqlDbType.VarChar, 75)]
        [StringLength(DESC_LEN)]
        public override string Description {
            get { return base.Description; }
            set { base.Description = value; }
        }

        /// <summary>
        /// Reports ABBV_LEN (50) to code that sees only the base type. It matches the Abbreviation
        /// column size below.
        /// </summary>
        [Browsable(false)]
        public override int AbbreviationMaxLength { get { return ABBV_LEN; } }

        [Browsable(false)]
        public override int DescriptionMaxLength { get { return DESC_LEN; } }

        [Browsable(true)]
        [DisplayName("Abbreviation")]
        [Description("Short abbreviation for reports, max {ABBV_LEN} characters.  Abbreviation will be applied to empty name and description.")]
        [Display(Order = 30)]
        [Column("Abbreviation", SqlDbType.VarChar, 50)]
        [StringLength(ABBV_LEN)]
        public override string Abbreviation {
            get { return base.Abbreviation; }
            set { base.Abbreviation = value; }
        }

        /// <summary>
        /// The primary key, mapped to the Code column and hidden from property browsing. Its setter
        /// adds a change notification on top of the base assignment.
        /// </summary>
        [Browsable(false)]
        [Key]
        [Column("Code", SqlDbType.Int)]
        [Identity(false)]
        [Display(Order = 0)]
        public override int ID {
            get {
                return base.ID;
            }
            set {
                base.ID = value;
                // Fires after the base stores the new value, using the property name "ID".
                OnPropertyChanged(nameof(this.ID));
            }
        }

        [Browsable(false)]
        public override IEnhancedLookup Lookup { get { return Lookups.MaterialLookup; } }

        /// <summary>
        /// Exposes the base display text unchanged and keeps it out of property browsing.
        /// </summary>
        [Browsable(false)]
        public string DisplayValue { get { return base.DisplayValue; } }

        #endregion
    }
}
