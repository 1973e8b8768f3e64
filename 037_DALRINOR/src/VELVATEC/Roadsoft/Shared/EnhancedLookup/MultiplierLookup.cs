/*
 * Loads ID, Name, Abbreviation, Description, UserDefined and Multiplier rows from a named table
 * and passes create, update and delete to MultiplierLookupValue entries, which call
 * SharedDAL.OM.MultiplierLookup. MultiplierLookupInfo is a separate plain holder for an ID, a
 * name, a description and a user-added flag.
 */
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	public sealed class MultiplierLookup<T>:EnhancedLookup<T>
		where T : MultiplierLookupValue, new()
	{
        public override string Table { get; }

		public MultiplierLookup(string table, string ordering)
			: base("SELECT ID, Name, Abbreviation, Description, UserDefined, Multiplier FROM "+table, ordering, SharedDAL.OM.ConnectionProvider)
		{
			Table=table;
		}

		public override bool LookupValueInUse(EnhancedLookupValue eLookupValue)
		{
			bool inUse=((MultiplierLookupValue)eLookupValue).IsInUse();
			bool lookupEmpty=(Count==1);
			// A single remaining entry reports in use whatever IsInUse says.
			return (inUse || lookupEmpty);
		}

		public override T Create(ref T val)
		{
			return (T)val.Create();
		}

		public override void Delete(T val)
		{
			val.Delete();
		}

		public override T Default()
		{
			return new T();
		}

		public override void Update(T val)
		{
			val.Update();
		}
	}

	/// <summary>
	/// ID is fixed at construction; the other three properties can change but raise no change
	/// notification.
	/// </summary>
	public class MultiplierLookupInfo
	{
		readonly int _ID;
		string _Name;
		string _Description;
		bool _UserAdded;
		public int ID {get {return _ID;}}

		/// <summary>
		/// The DisplayName and Description attributes supply the label and help text that a
		/// property grid shows.
		/// </summary>
		[DisplayName("Name")]
		[Description("Name")]
		public string Name
		{
			get { return _Name; }
			set { if (value!=_Name) { _Name=value; } }
		}
		[DisplayName("Description")]
		[Description("Description")]
		public string Description
		{
			get { return _Description; }
			set { if (value!=_Description) { _Description=value; } }
		}
		[DisplayName("UserAdded")]
		[Description("UserAdded")]
		public bool UserAdded
		{
			get { return _UserAdded; }
			set { if (value!=_UserAdded) { _UserAdded=value; } }
		}

		public MultiplierLookupInfo(int id, string name, string description, bool userAdded)
		{
			_ID=id;
			_Name=name;
			_Description=description;
			_UserAdded=userAdded;
		}
	}
}
