/*
 * Base for lookup entries with a Multiplier value, persisted through
 * SharedDAL.OM.MultiplierLookup. DEFAULT_ORDERING puts plain descriptions first, then 'Unknown',
 * then 'Undefined'.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public abstract class MultiplierLookupValue : EnhancedLookupValue
	{
    /// <summary>Embedded SQL default ORDER BY clause sorting the entries 'Undefined' and 'Unknown'
    /// towards the end of list.</summary>
    public const string DEFAULT_ORDERING
				= " ORDER BY "
				+ "CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, "
        + "CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, "
				+ "[Description]";

		int _Multiplier;

		[DisplayName("Multiplier")]
		[Description("Multiplier")]
		public int Multiplier
		{
			get { return _Multiplier; }
			// Notifies only when the value actually changes, so setting 5 over 5 raises nothing.
			set { if (value!=_Multiplier) { _Multiplier=value;OnPropertyChanged("Multiplier"); } }
		}

		/// <summary>
		/// Name, abbreviation, description and the user-defined flag go to the base; only the
		/// multiplier is kept here.
		/// </summary>
		protected MultiplierLookupValue(int id, string name, string abbr, string desc, bool userDefined, int multiplier)
			: base(id, name, abbr, desc, userDefined)
		{
			_Multiplier=multiplier;
		}

		protected MultiplierLookupValue(int id, string name, string abbr, string desc, bool userDefined, int multiplier, string tableName)
			: base(id, name, abbr, desc, userDefined)
		{
			_Multiplier=multiplier;
		}

		protected MultiplierLookupValue()
		{
		}

		public MultiplierLookupValue Create()
		{
			// Update and Delete also go through SharedDAL.OM.MultiplierLookup, but only Create and
			// Delete refresh lookups.
			this.ID = SharedDAL.OM.MultiplierLookup.Create(this);
			// update lookups to reflect changes
			this.RefreshLookup();
			return this;
		}

		public void Update()
		{
			SharedDAL.OM.MultiplierLookup.Update(this);
		}

		public void Delete()
		{
			SharedDAL.OM.MultiplierLookup.Delete(this);
			RefreshLookup();
		}
	}
}
