/*
 * Base for category lookup entries: it holds a Category number and sends create, update and delete
 * through SharedDAL.OM.CategoryLookup. DEFAULT_ORDERING sorts on three CASE keys, then on
 * Description, so plain entries come first in alphabetical order, followed by 'Unknown' (keys
 * 1,1,2), '[Undefined]' (1,2,1) and 'Undefined' (2,1,1).
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public abstract class CategoryLookupValue : EnhancedLookupValue
	{
    /// <summary>Embedded SQL default ORDER BY clause sorting the entries 'Undefined', '[Undefined]'
    /// and 'Unknown' towards the end of list.</summary>
    public const string DEFAULT_ORDERING
				= " ORDER BY "
				+ "CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, "
				+ "CASE WHEN [Description] = '[Undefined]' THEN 2 ELSE 1 END, "
        + "CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, "
				+ "[Description]";

		private int _Category;

		protected string _TableName;

		protected CategoryLookupValue(int id, string abbr, string desc)
			: base(id, desc, abbr, desc, true)
		{
		}

		protected CategoryLookupValue(int id, string abbr, string desc, int category)
			: base(id,desc, abbr, desc, true)
		{
			_Category = category;
		}

		/// <summary>
		/// The abbreviation is the first 50 characters of desc: a 60-character description gives a
		/// 50-character abbreviation, while a 20-character one is used whole. A null desc throws.
		/// </summary>
		protected CategoryLookupValue(int id, string desc)
			: base(id, desc,
				(desc.Length>50)? desc.Substring(0,50): desc, desc, true)
		{
		}

		protected CategoryLookupValue()
		{ }

		public virtual int Category
		{
			get { return _Category; }
			// Raises the change notification even when the new value equals the old one.
			set { _Category = value; OnPropertyChanged("Category"); }
		}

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

		public CategoryLookupValue Create()
		{
			// The ID returned by the data layer replaces the entry's ID before lookups are
			// refreshed.
			this.ID = SharedDAL.OM.CategoryLookup.Create(this);
			// update lookups to reflect changes
			this.RefreshLookup();
			return this;
		}

		public void Delete()
		{
			SharedDAL.OM.CategoryLookup.Delete(this);
			RefreshLookup();
		}

		public override bool IsBlank()
		{
			return ((this.Description.Length <= 0) || (!(this.Abbreviation.Length > 0)));
		}

		public override bool IsTooLong()
		{
			// A 76-character description or a 51-character abbreviation counts as too long.
			return ((this.Description.Length > 75) || (this.Abbreviation.Length > 50));
		}

		public void Update()
		{
			SharedDAL.OM.CategoryLookup.Update(this);
		}
	}
}
