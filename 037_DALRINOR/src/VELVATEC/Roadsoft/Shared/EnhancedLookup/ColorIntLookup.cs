/*
 * Loads ID, Abbreviation, Description and Color rows from a named table into ColorIntLookupValue
 * entries and passes create, update and delete to those entries, which call
 * SharedDAL.OM.ColorIntLookup. SharedDAL.OM must be assigned before construction.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public sealed class ColorIntLookup<T> : EnhancedLookup<T>
		where T : ColorIntLookupValue, new()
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

		public ColorIntLookup(string tableName, string ordering)
			: base("SELECT ID, Abbreviation, Description, Color FROM " + tableName, ordering, SharedDAL.OM.ConnectionProvider)
		{
            _TableName = tableName;
		}

		public override bool LookupValueInUse(EnhancedLookupValue eLookupValue)
		{
			bool inUse=((ColorIntLookupValue)eLookupValue).IsInUse();
			// A count of 1 means this is the only entry left, so it is reported in use even when
			// IsInUse is false.
			bool lookupEmpty=(Count==1);
			return (inUse || lookupEmpty);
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
