/*
 * Base for code-keyed lookup entries persisted through SharedDAL.OM.DefaultLookup. Its
 * DEFAULT_ORDERING has two CASE keys, so plain descriptions sort first, then 'Unknown' (keys 1,2),
 * then 'Undefined' (keys 2,1).
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public abstract class DefaultLookupValue : EnhancedLookupValue
	{
    /// <summary>Embedded SQL default ORDER BY clause sorting the entries 'Undefined' and 'Unknown'
    /// towards the end of list.</summary>
    public const string DEFAULT_ORDERING
				= " ORDER BY "
				+ "CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, "
        + "CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, "
				+ "[Description]";

		protected DefaultLookupValue(int id, string abbr, string desc)
			: base(id, desc, abbr, desc, true)
		{
		}

		/// <summary>
		/// The abbreviation keeps only the first 10 characters: "Gravel Surface" (14 characters)
		/// becomes "Gravel Sur".
		/// </summary>
		protected DefaultLookupValue(int id, string desc)
			: base(id, desc, (desc.Length>10)? desc.Substring(0,10): desc, desc, true)
		{
		}

		protected DefaultLookupValue()
		{
		}

        [Browsable(false)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name= value; }
		}
        public override int NameMaxLength
        {
            get
            {
                // Fixed at 0 for every entry.
                return 0;
            }
        }

		public DefaultLookupValue Create()
		{
			this.ID = SharedDAL.OM.DefaultLookup.Create(this);
			// update lookups to reflect changes
			this.RefreshLookup();
			return this;
		}

		public void Delete()
		{
			SharedDAL.OM.DefaultLookup.Delete(this);
			RefreshLookup();
		}

		public override bool IsBlank()
		{
			return ((this.Description.Length <= 0) || (!(this.Abbreviation.Length > 0)));
		}

		public override bool IsTooLong()
		{
			// Unlike the sibling classes, the limits come from DescriptionMaxLength and
			// AbbreviationMaxLength rather than fixed numbers.
			return ((this.Description.Length > DescriptionMaxLength) || (this.Abbreviation.Length > AbbreviationMaxLength));
		}

		public void Update()
		{
			// Saves without refreshing lookups.
			SharedDAL.OM.DefaultLookup.Update(this);
		}

	}
}
