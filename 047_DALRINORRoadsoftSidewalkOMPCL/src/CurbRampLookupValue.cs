/*
 * Defines the Curb/Ramp lookup entry, a row of the dbo.zlkSidewalk_CurbRamp table keyed by the
 * integer Code column, with length-limited Description and Abbreviation columns. Each instance is
 * built against App.OM.CurbRamp and stamps its Name as "Curb/Ramp". The shared list it belongs to
 * is not held by the entry itself: both Lookup and Values read Lookups.CurbRampLookup, which that
 * class creates lazily on first access. Reading Values also stores that list in LookupHookup, so
 * the link is only set once Values has been read.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL 
{
    /// <summary>
    /// Represents a curb/ramp type in the Curb/Ramp lookup.
    /// </summary>
    [Table("zlkSidewalk_CurbRamp", "dbo")]
    [DisplayName("Curb/Ramp")]
    public class CurbRampLookupValue : BaseLookupValue<CurbRampLookupValue>
    {
        #region Initialization

        /// <summary>
        /// Every other constructor chains through this one, so each instance is bound to
        /// App.OM.CurbRamp and gets the "Curb/Ramp" name before any field is assigned.
        /// </summary>
        public CurbRampLookupValue() : base(App.OM.CurbRamp)
        {
            Name = NAME;
        }

        /// <summary>
        /// Takes the arguments in (description, abbreviation, id) order and only reorders them for
        /// the (id, description, abbreviation) constructor, so both call shapes build the same
        /// value.
        /// </summary>
        public CurbRampLookupValue(string description, string abbreviation, int id) : this(id, description, abbreviation) { }

        public CurbRampLookupValue(int id, string description, string abbreviation)
            : this()
        {
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }

        #endregion

        #region Fields

        private const string NAME = "Curb/Ramp";
        /// <summary>
        /// These limits feed the Column and StringLength attributes below and the *MaxLength
        /// overrides, so a change here changes the declared VarChar size and the validation limit
        /// together.
        /// </summary>
        private const int DESC_LEN = 75;
        private const int ABBV_LEN = 50;

        #endregion

        #region Properties

        /// <summary>
        /// Builds a fresh instance on each read, with code 0, description "Undefined" and
        /// abbreviation "Undef", so two reads never return the same object.
        /// </summary>
        [Browsable(false)]
        public static CurbRampLookupValue Undefined => new CurbRampLookupValue("Undefined", "Undef", 0);

        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get 
            {
                // Getting Values has a side effect: it points LookupHookup at the shared Curb/Ramp
                // lookup before returning it, and this happens again on every read.
                LookupHookup = Lookups.CurbRampLookup;
                return Lookups.CurbRampLookup; 
            }
        }

        #region ILookup Presentation

        [Browsable(false)]
        public override string Name { get; set; } = NAME;

        [Browsable(true)]
        [DisplayName("Description")]
        [Description("A long description of lookup value, purpose or reason for being, max 100 characters.")]
        [Display(Order = 10)]
        [Column("Description", SqlDbType.VarChar, DESC_LEN)]
        [StringLength(DESC_LEN)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        #endregion

        #region Applicable Properties

        [Browsable(true)]
        [DisplayName("Abbreviation")]
        [Description("Short abbreviation for reports, max {ABBV_LEN} characters.  Abbreviation will be applied to empty name and description.")]
        [Display(Order = 30)]
        [Column("Abbreviation", SqlDbType.VarChar, ABBV_LEN)]
        [StringLength(ABBV_LEN)]
        public override string Abbreviation
        {
            get { return base.Abbreviation; }
            set { base.Abbreviation = value; }
        }

        #endregion

        [Browsable(false)]
        public override int AbbreviationMaxLength => ABBV_LEN;

        [Browsable(false)]
        public override int DescriptionMaxLength => DESC_LEN;

        [Key]
        [Column("Code", SqlDbType.Int)]
        [IdentityAttribute(false)]
        [Display(Order = 0)]
        [Browsable(false)]
        public override int ID 
        { 
            get { return base.ID; } 
            set 
            { 
                // The base value is stored before the "ID" change notice is raised, so handlers
                // already see the new code.
                base.ID = value;

                OnPropertyChanged("ID");
            } 
        }

        #endregion

        #region IEntityModel

        [Browsable(false)]
        public override IEnhancedLookup Lookup => Lookups.CurbRampLookup;
        #endregion

        #region IDisplayModel

        /// <summary>
        /// Hides the base DisplayValue with a plain pass-through and no new logic.
        /// </summary>
        [Browsable(false)]
        public string DisplayValue => base.DisplayValue;

        #endregion
    }
}
