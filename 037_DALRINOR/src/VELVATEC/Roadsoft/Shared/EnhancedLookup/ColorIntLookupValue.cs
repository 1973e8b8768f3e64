/*
 * Base for lookup entries that carry an integer Multiplier, persisted through
 * SharedDAL.OM.ColorIntLookup. Create stores the returned ID and refreshes lookups, Delete removes
 * the entry and then refreshes, and Update only saves. DEFAULT_ORDERING puts plain descriptions
 * first in alphabetical order, then 'Unknown', '[Undefined]' and 'Undefined' in that order.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public abstract class ColorIntLookupValue : EnhancedLookupValue
	{
    /// <summary>Embedded SQL default ORDER BY clause sorting the entries 'Undefined', '[Undefined]'
    /// and 'Unknown' towards the end of list.</summary>
    public const string DEFAULT_ORDERING
				= " ORDER BY "
				+ "CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, "
				+ "CASE WHEN [Description] = '[Undefined]' THEN 2 ELSE 1 END, "
        + "CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, "
				+ "[Description]";

		protected string _TableName;
		int _Multiplier;

        /// <summary>
        /// Browsable(false) hides Name from property grids; both get and set pass straight through
        /// to the base.
        /// </summary>
        [Browsable(false)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

		public virtual int Multiplier
		{
			get { return _Multiplier;}
			// Notifies on every assignment, including one that leaves the value unchanged.
			set { _Multiplier=value;OnPropertyChanged("Multiplier"); }
		}

        [Browsable(false)]
		public override string Table
		{
			get { return _TableName; }
		}
		protected ColorIntLookupValue(int id, string abbr, string desc)
			: base(id, desc, abbr, desc, true)
		{
		}

		protected ColorIntLookupValue(int id, string abbr, string desc, int color)
			: base(id,desc, abbr, desc, true)
		{}

		/// <summary>
		/// The abbreviation is desc cut to 50 characters; a null desc throws
		/// NullReferenceException.
		/// </summary>
		protected ColorIntLookupValue(int id, string desc)
			: base(id, desc,
				(desc.Length>50)? desc.Substring(0,50): desc, desc, true)
		{
		}

		protected ColorIntLookupValue()
		{
		}

		public ColorIntLookupValue Create()
		{
			this.ID = SharedDAL.OM.ColorIntLookup.Create(this);
			// update lookups to reflect changes
			this.RefreshLookup();
			return this;
		}

		public void Delete()
		{
			SharedDAL.OM.ColorIntLookup.Delete(this);
			RefreshLookup();
		}

		public void Update()
		{
			// Unlike Create and Delete, no lookup refresh follows.
			SharedDAL.OM.ColorIntLookup.Update(this);
		}

		public override bool IsBlank()
		{
			// Reads Length directly, so a null Description or Abbreviation throws instead of
			// counting as blank.
			return ((this.Description.Length <= 0) || (!(this.Abbreviation.Length > 0)));
		}

		public override bool IsTooLong()
		{
			return ((this.Description.Length > 50) || (this.Abbreviation.Length > 50));
		}
	}
}
