using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	/// <summary>
	/// Lookup entry that keeps its own name and user-defined flag rather than deriving them from
	/// the description.
	/// </summary>
	public abstract class GenericLookupValue : EnhancedLookupValue
	{
    /// <summary>Embedded SQL default ORDER BY clause sorting the entries 'Undefined' and 'Unknown'
    /// towards the end of list.</summary>
    public const string DEFAULT_ORDERING
				= " ORDER BY "
				+ "CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, "
        + "CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, "
				+ "[Description]";

		protected GenericLookupValue(int id, string name, string abbr, string desc, bool userDefined)
			: base(id, name, abbr, desc, userDefined)
		{
		}

		protected GenericLookupValue()
		{
		}

		/// <summary>
		/// The new ID is stored before the refresh so the reloaded list matches the database.
		/// </summary>
		public GenericLookupValue Create()
		{
			this.ID = SharedDAL.OM.GenericLookup.Create(this);
			// update lookups to reflect changes
			this.RefreshLookup();
			return this;
		}

		/// <summary>
		/// Removes the row, then reloads so cached lists stop showing it.
		/// </summary>
		public void Delete()
		{
			SharedDAL.OM.GenericLookup.Delete(this);
			RefreshLookup();
		}

		public void Update()
		{
			SharedDAL.OM.GenericLookup.Update(this);
		}
	}
}
