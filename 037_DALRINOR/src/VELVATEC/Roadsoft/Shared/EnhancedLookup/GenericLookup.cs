/*
 * Loads ID, Name, Abbreviation, Description and UserDefined rows from a named table and passes
 * create, update and delete to GenericLookupValue entries, which call SharedDAL.OM.GenericLookup.
 * GenericLookupTable is a read-only pair of a table name and a module ID.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public sealed class GenericLookup<T> : EnhancedLookup<T>
		where T : GenericLookupValue, new()
	{
		static public bool CreateGenericLookupTable(GenericLookupTable tableInfo)
		{

			return true;
		}
        public override string Table { get; }

		public GenericLookup(string table, string ordering)
			: base("SELECT ID, Name, Abbreviation, Description, UserDefined FROM " + table, ordering, SharedDAL.OM.ConnectionProvider)
		{
			// The get-only Table property can be set only here, in the constructor.
			Table = table;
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
			bool inUse=((GenericLookupValue)eLookupValue).IsInUse();
			bool lookupEmpty=(Count==1);
			// An entry is reported in use when IsInUse is true or when it is the lookup's only
			// entry.
			return (inUse || lookupEmpty);
		}

		public override void Update(T val)
		{
			val.Update();
		}
	}

	public class GenericLookupTable
	{
		readonly int _ModuleID;
		readonly string _Name;

		public GenericLookupTable(string name, int moduleID)
		{
			_Name = name;
			_ModuleID = moduleID;
		}

		public int ModuleID
		{
			// DebuggerStepThrough makes the debugger step over this getter.
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ModuleID; }
		}

		public string Name
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _Name; }
		}
	}
}
