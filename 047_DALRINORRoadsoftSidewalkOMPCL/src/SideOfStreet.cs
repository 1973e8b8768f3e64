/*
 * Maps rows of zlkSidewalk_SideOfStreet to a lookup entry keyed by the integer Code column, with
 * descriptions of up to 75 characters and abbreviations of up to 50. The parameterless constructor
 * binds App.OM.SideOfStreet in the base call, sets the name and clears UserDefined. Both
 * three-argument overloads reach it before they assign ID, description and abbreviation.
 * Undefined, Values and Lookup read Lookups.SideOfStreetLookup fresh on every access.
 */
namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL {
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

    [Table("zlkSidewalk_SideOfStreet")]
    [DisplayName(NAME)]
    public class SideOfStreet : BaseLookupValue<SideOfStreet>, IDisplayModel {
        #region Member

        private const string NAME = "Side of Street";

        /// <summary>
        /// Must agree with the 75 in the Description Column attribute and with
        /// DescriptionMaxLength.
        /// </summary>
        private const int DESC_LEN = 75;

        private const int ABBV_LEN = 50;

        #endregion

        #region Constructor

        public SideOfStreet() : base(dbset: App.OM.SideOfStreet) {
            this.Name = NAME;

            // Clears the inherited UserDefined flag on every new instance. Of the lookups in these
            // files, only this one sets it.
            this.UserDefined = false;
        }

        public SideOfStreet(string description, string abbreviation, int id) : this(id, description, abbreviation) {
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the flag above is already cleared when the
        /// caller's ID, description and abbreviation are applied.
        /// </summary>
        public SideOfStreet(int id, string description, string abbreviation) : this() {
            this.ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }

        #endregion

        #region Properties

        [Browsable(false)]
        public static SideOfStreet Undefined { get { return Lookups.SideOfStreetLookup.GetByID(0); } }

        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values { get { return Lookups.SideOfStreetLookup; } }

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

        [Browsable(false)]
        public override int AbbreviationMaxLength { get { return ABBV_LEN; } }

        [Browsable(false)]
        public override int DescriptionMaxLength { get { return DESC_LEN; } }

        /// <summary>
        /// Mapped to the Code column as the key and given display order 0, so it sorts ahead of
        /// Description (10) and Abbreviation (30). Callers supply the value through the
        /// constructors.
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
                OnPropertyChanged(nameof(this.ID));
            }
        }

        /// <summary>
        /// The same shared lookup that Values returns, exposed through the non-generic interface.
        /// </summary>
        [Browsable(false)]
        public override IEnhancedLookup Lookup { get { return Lookups.SideOfStreetLookup; } }

        /// <summary>
        /// Returns the base DisplayValue unchanged and keeps it hidden from property browsing.
        /// </summary>
        [Browsable(false)]
        public string DisplayValue { get { return base.DisplayValue; } }

        #endregion
    }
}
