/*
 * Base for ID-keyed lookup entries persisted through SharedDAL.OM.DefaultIDLookup; it adds no
 * state of its own, only length checks and the persistence calls. DEFAULT_ORDERING sorts plain
 * descriptions first, then 'Unknown', '[Undefined]' and 'Undefined'.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public abstract class DefaultIDLookupValue : EnhancedLookupValue
	{
    /// <summary>Embedded SQL default ORDER BY clause sorting the entries 'Undefined', '[Undefined]'
    /// and 'Unknown' towards the end of list.</summary>
    public const string DEFAULT_ORDERING
				= " ORDER BY "
				+ "CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, "
				+ "CASE WHEN [Description] = '[Undefined]' THEN 2 ELSE 1 END, "
        + "CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, "
				+ "[Description]";

		protected DefaultIDLookupValue(int id, string abbr, string desc)
			: base(id, desc, abbr, desc, true)
		{
		}

		/// <summary>
		/// Name and description both take desc, and the abbreviation is its first 50 characters.
		/// </summary>
		protected DefaultIDLookupValue(int id, string desc)
			: base(id, desc,
				(desc.Length>50)? desc.Substring(0,50): desc, desc, true)
		{
		}

		protected DefaultIDLookupValue()
		{
		}

		[Browsable(false)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		public DefaultIDLookupValue Create()
		{
			// The data layer returns the ID, which replaces whatever ID the entry had before.
			this.ID = SharedDAL.OM.DefaultIDLookup.Create(this);
			// update lookups to reflect changes
			this.RefreshLookup();
			return this;
		}

		public void Delete()
		{
			SharedDAL.OM.DefaultIDLookup.Delete(this);
			RefreshLookup();
		}

		public override bool IsBlank()
		{
			return ((this.Description.Length <= 0) || (!(this.Abbreviation.Length > 0)));
		}

		public override bool IsTooLong()
		{
			// Both limits are 50 characters, so a 51-character value in either field fails.
			return ((this.Description.Length > 50) || (this.Abbreviation.Length > 50));
		}

		public void Update()
		{
			SharedDAL.OM.DefaultIDLookup.Update(this);
		}

	}
}
