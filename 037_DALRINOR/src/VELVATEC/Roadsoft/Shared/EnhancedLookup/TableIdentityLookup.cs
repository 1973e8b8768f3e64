/*
 * Loads ID, Abbreviation and Description from a named table and passes create, update and delete
 * to TableIdentityLookupValue entries, which call SharedDAL.OM.TableIdentityLookup. Unlike most of
 * the sibling lookups, this class is not sealed.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public class TableIdentityLookup<T> : EnhancedLookup<T>
		where T : TableIdentityLookupValue, new()
	{
		readonly string _TableName;
        [Browsable(false)]
        public override string Table
        {
            get
            {
                return _TableName;
            }
        }
		public TableIdentityLookup(string tableName, string ordering)
			: base("SELECT ID, Abbreviation, Description FROM " + tableName, ordering, SharedDAL.OM.ConnectionProvider)
		{
            _TableName = tableName;
		}

		public override bool LookupValueInUse(EnhancedLookupValue eLookupValue)
		{
			// Only IsInUse decides, so a lone remaining entry is not treated as in use; a value of
			// another type throws InvalidCastException.
			bool inUse=((TableIdentityLookupValue)eLookupValue).IsInUse();
			return (inUse);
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

		public override void Update(T val)
		{
			val.Update();
		}
	}
}
