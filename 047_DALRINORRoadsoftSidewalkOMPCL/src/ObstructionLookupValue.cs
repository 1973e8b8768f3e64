/*
 * Defines the Obstruction lookup entry, a row of dbo.zlkSidewalk_Obstruction keyed by the integer
 * Code column, with a Description of up to 75 characters and an Abbreviation of up to 50. Every
 * instance is built against App.OM.ObstructionLookupValue, and its Name is set to "Obstruction".
 * Lookup and Values both lead to Lookups.ObstructionLookup, the one shared list configured to
 * allow adding, editing and removing entries. Reading Values also records that list in
 * LookupHookup.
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
    /// Represents a obstruction type in the Obstruction lookup.
    /// </summary>
    [Table("zlkSidewalk_Obstruction", "dbo")]
    [DisplayName("Obstruction")]
    public class ObstructionLookupValue : BaseLookupValue<ObstructionLookupValue>
    {
        #region Initialization

        /// <summary>
        /// The parameterless path that both other constructors chain to, so the base binding and
        /// Name are always set before the code and texts.
        /// </summary>
        public ObstructionLookupValue() : base(App.OM.ObstructionLookupValue)
        {
            Name = NAME;
        }

        /// <summary>
        /// Creates a lookup value with the given description, abbreviation and code.
        /// </summary>
        /// <param name="description">Lookup Description</param>
        /// <param name="abbreviation">Lookup Abbreviation</param>
        /// <param name="id">Lookup Code</param>
        public ObstructionLookupValue(string description, string abbreviation, int id) : this(id, description, abbreviation) { }

        /// <summary>
        /// Description and abbreviation default to empty strings, so new ObstructionLookupValue(7)
        /// gives code 7 with "" for both texts, never null.
        /// </summary>
        public ObstructionLookupValue(int id, string description = "", string abbreviation = "") : this() 
        { 
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }

        #endregion

        #region Fields

        private const string NAME = "Obstruction";
        /// <summary>
        /// Used by the Column and StringLength attributes and by the *MaxLength overrides, so
        /// editing one constant changes the column size and the validation limit at once.
        /// </summary>
        private const int DESC_LEN = 75;
        private const int ABBV_LEN = 50;

        #endregion

        #region Properties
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
        #region Private Properties

        [Browsable(false)]
        public override int AbbreviationMaxLength => ABBV_LEN;

        [Browsable(false)]
        public override int DescriptionMaxLength => DESC_LEN;

        [Key]
        [Column("Code", SqlDbType.Int)]
        [Identity(false)]
        [Display(Order = 0)]
        [Browsable(false)]
        public override int ID 
        { 
            get { return base.ID; } 
            set 
            { 
                // The base value is assigned before the "ID" notice is raised, so listeners read
                // the updated code.
                base.ID = value;

                OnPropertyChanged("ID");
            } 
        }

        #endregion
        #endregion

        #region IEntityModel

        /// <summary>
        /// Reading this property builds the shared Obstruction list on first use, with the flags
        /// set in Lookups.
        /// </summary>
        [Browsable(false)]
        public override IEnhancedLookup Lookup => Lookups.ObstructionLookup;

        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get 
            {
                // Each read of Values reassigns LookupHookup to the shared list before returning
                // it, so the hookup is only set after Values has been read at least once.
                LookupHookup = Lookups.ObstructionLookup;          
                return Lookups.ObstructionLookup; 
            }
            
        }

        #endregion

        #region IDisplayModel

        /// <summary>
        /// Hides the base DisplayValue with a pass-through that adds no behaviour.
        /// </summary>
        [Browsable(false)]
        public string DisplayValue => base.DisplayValue;

        #endregion
    }
}
