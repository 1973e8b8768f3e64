/*
 * Base for identity-keyed lookup entries persisted through SharedDAL.OM.TableIdentityLookup, with
 * fixed 50-character limits on description and abbreviation.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public abstract class TableIdentityLookupValue : EnhancedLookupValue
	{
     [Browsable(false)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}
    [Browsable(false)]
		public override int NameMaxLength
		{
			get
			{
				// The name limit is fixed at 1.
				return 1;
			}
		}

		protected TableIdentityLookupValue(int id, string abbr, string desc)
			: base(id, desc, abbr, desc, true)
		{
		}

		protected TableIdentityLookupValue(int id, string desc)
			: base(id, desc,(desc.Length>50)? desc.Substring(0,50): desc, desc, true)
		{
		}

		protected TableIdentityLookupValue()
		{ }

		public TableIdentityLookupValue Create()
		{
			this.ID = SharedDAL.OM.TableIdentityLookup.Create(this);
			// update lookups to reflect changes
			this.RefreshLookup();
			return this;
		}

		public void Delete()
		{
			SharedDAL.OM.TableIdentityLookup.Delete(this);
			RefreshLookup();
		}

		public void Update()
		{
			// Saves without refreshing lookups, unlike Create and Delete.
			SharedDAL.OM.TableIdentityLookup.Update(this);
		}

		public override bool IsBlank()
		{
			// Blank when either Description or Abbreviation has zero length.
			return ((this.Description.Length <= 0) || (!(this.Abbreviation.Length > 0)));
		}

		public override bool IsTooLong()
		{
			return ((this.Description.Length > 50) || (this.Abbreviation.Length > 50));
		}
	}
}
