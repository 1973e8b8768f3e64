/*
 * Loads ID, Abbreviation and Description from a named table and passes create, update and delete
 * to DefaultIDLookupValue entries, which call SharedDAL.OM.DefaultIDLookup. The table name goes
 * into the SELECT as given, and ordering is passed to the base unchanged.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public sealed class DefaultIDLookup<T> : EnhancedLookup<T>
		where T : DefaultIDLookupValue, new()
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

		public DefaultIDLookup(string tableName, string ordering)
			: base("SELECT ID, Abbreviation, Description FROM " + tableName, ordering, SharedDAL.OM.ConnectionProvider)
		{
            _TableName = tableName;
		}

		public override T Create(ref T val)
		{
			return (T)val.Create();
		}

		public override T Default()
		{
			// Returns a fresh, unsaved entry through the new() constraint.
			return new T();
		}

		public override void Delete(T val)
		{
			val.Delete();
		}

		public override bool LookupValueInUse(EnhancedLookupValue eLookupValue)
		{
			bool inUse=((DefaultIDLookupValue)eLookupValue).IsInUse();
			// When only one entry is left, that entry reports in use.
			bool lookupEmpty=(Count==1);
			return (inUse || lookupEmpty);
		}

		public override void Update(T val)
		{
			val.Update();
		}
	}
}
