/*
 * Loads category rows (Code, Abbreviation, Description, Category) from a named table and passes
 * create, update and delete to the value objects, which call SharedDAL.OM.CategoryLookup.
 * SharedDAL.OM must be set before construction, because the constructor reads its
 * ConnectionProvider.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public sealed class CategoryLookup<T> : EnhancedLookup<T>
		where T : CategoryLookupValue, new()
	{
		readonly string _TableName;

		public CategoryLookup(string tableName, string ordering)
			: base("SELECT Code, Abbreviation, Description, Category FROM " + tableName, ordering, SharedDAL.OM.ConnectionProvider)
		{
            _TableName = tableName;
		}

        [Browsable(false)]
        public override string Table
        {
            get
            {
                return _TableName;
            }
        }

		public override T Create(ref T val)
		{
			return (T)val.Create();
		}

		public override T Default()
		{
			return new T();
		}

		public override void Delete(T val)
		{
			val.Delete();
		}

		public override bool LookupValueInUse(EnhancedLookupValue eLookupValue)
		{
			// Also true when the lookup holds exactly one entry; a value that is not a
			// CategoryLookupValue throws InvalidCastException.
			return ((CategoryLookupValue)eLookupValue).IsInUse() || this.Count == 1;
		}

		public override void Update(T val)
		{
			val.Update();
		}
	}
}
