/*
 * Loads Code, Abbreviation and Description rows from a named table and passes create, update and
 * delete to DefaultLookupValue entries, which call SharedDAL.OM.DefaultLookup.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public sealed class DefaultLookup<T> : EnhancedLookup<T>
		where T : DefaultLookupValue, new()
	{
		readonly string _TableName;
        [Browsable(false)]
		public override string Table
		{
			get { return _TableName; }
		}
		public DefaultLookup(string tableName, string ordering)
			: base("SELECT Code, Abbreviation, Description FROM " + tableName, ordering, SharedDAL.OM.ConnectionProvider)
		{
            _TableName = tableName;
		}

		public override T Create(ref T val)
		{
			// The cast succeeds because Create returns the same instance it was called on.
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
			// Calls IsInUse without a cast, so any EnhancedLookupValue is accepted; a sole
			// remaining entry also counts as in use.
			bool inUse=eLookupValue.IsInUse();
			bool lookupEmpty=(Count==1);
			return (inUse || lookupEmpty);
		}

		public override void Update(T val)
		{
			val.Update();
		}
	}
}
