/*
 * Loads Code, Description, a sub-group column named by the caller, and Inactive from a named
 * table, and passes create, update and delete to SubGroupLookupValue entries, which call
 * SharedDAL.OM.SubGroupLookup.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public sealed class SubGroupLookup<T> : EnhancedLookup<T>
		where T : SubGroupLookupValue, new()
	{
		public string SubGroupColumn { get; }
		public override string Table { get; }

		public SubGroupLookup(string tableName, string subGroup, string ordering)
			: base("SELECT Code, Description, " + subGroup + ", Inactive FROM " + tableName, ordering, SharedDAL.OM.ConnectionProvider)
		{
			Table = tableName;
			SubGroupColumn = subGroup;
		}

		public override T Create(ref T val)
		{
			// Assigns through the ref parameter, so the caller's variable holds the returned
			// entry.
			val = (T)val.Create();
			return val;
		}

		public override T Default()
		{
			return new T();
		}

		public override void Delete(T val)
		{
			val.Delete();
		}

		public override bool LookupValueInUse(EnhancedLookupValue val)
		{
			// There is no single-entry rule here: only IsInUse decides.
			return val.IsInUse();
		}

		public override void Update(T val)
		{
			val.Update();
		}
	}
}
