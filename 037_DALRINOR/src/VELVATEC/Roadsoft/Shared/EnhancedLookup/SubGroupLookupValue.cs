/*
 * Base for lookup entries that belong to a sub-group and carry an Inactive flag, persisted through
 * SharedDAL.OM.SubGroupLookup. Each subclass names its sub-group column through SubGroupColumn.
 * The abbreviation and name limits follow DescriptionMaxLength, and whether an entry is blank
 * depends on Description alone. DEFAULT_ORDERING puts plain descriptions first, then 'Unknown',
 * then 'Undefined'.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public abstract class SubGroupLookupValue : EnhancedLookupValue
	{
    /// <summary>Embedded SQL default ORDER BY clause sorting the entries 'Undefined' and 'Unknown'
    /// towards the end of list.</summary>
    public const string DEFAULT_ORDERING
				= " ORDER BY "
				+ "CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, "
        + "CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, "
				+ "[Description]";

		int _SubGroupID;
		bool _Inactive;

		[Browsable(false)]
		public abstract string SubGroupColumn { get; }

		/// <summary>
		/// Overridden with this class's own auto-property, which starts as an empty string and is
		/// hidden from property grids.
		/// </summary>
		[Browsable(false)]
		public override string Abbreviation { get; set; } = "";

        [Browsable(false)]
        public override string Name { get; set; } = "";

        /// <summary>
        /// The inactive argument sets the entry's initial inactive state.
        /// </summary>
        protected SubGroupLookupValue(int id, string desc, int subGroup, bool inactive)
			: base(id, desc, desc, desc, true)
		{
			SubGroupID = subGroup;
			// An initial value of true raises an Inactive change notification during construction.
			Inactive = inactive;
		}

		protected SubGroupLookupValue(int id, string desc)
			: base(id, desc, desc, desc, true)
		{
			// The field already defaults to false, so this assignment raises no notification.
			Inactive = false;
		}

		protected SubGroupLookupValue()
		{ }

		[Browsable(false)]
		public int SubGroupID
		{
			get { return _SubGroupID; }
			// Notifies on every assignment, unlike Inactive, which notifies only on a change.
			protected set { _SubGroupID= value;OnPropertyChanged("SubGroupID"); }
		}

        public override int AbbreviationMaxLength
        {
            get
            {
                // Ties the abbreviation limit to the description limit, so IsTooLong applies one
                // limit to both fields.
                return DescriptionMaxLength;
            }
        }

        public override int NameMaxLength
        {
            get
            {
                return DescriptionMaxLength;
            }
        }

		[Browsable(false)]
		public bool Inactive
		{
			get { return _Inactive; }
			set { if (_Inactive != value) { _Inactive=value;OnPropertyChanged("Inactive"); } }
		}

		public SubGroupLookupValue Create()
		{
			this.ID = SharedDAL.OM.SubGroupLookup.Create(this);
			// update lookups to reflect changes
			this.RefreshLookup();
			return this;
		}

		public void Delete()
		{
			SharedDAL.OM.SubGroupLookup.Delete(this);
			RefreshLookup();
		}

		public void Update()
		{
			SharedDAL.OM.SubGroupLookup.Update(this);
		}

		public override bool IsBlank()
		{
			// The abbreviation is ignored, so an entry with a description and an empty
			// abbreviation is not blank.
			return ((this.Description.Length <= 0));
		}

		public override bool IsTooLong()
		{
			// Reads Length directly, so a null Description or Abbreviation throws
			// NullReferenceException.
			return ((this.Description.Length > DescriptionMaxLength) || (this.Abbreviation.Length > AbbreviationMaxLength));
		}
	}
}
