using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// One value of a lookup list: a key, a description and an abbreviation.
	/// </summary>
	public interface ILookupValue
	{
		int ID { get; }
		string Description { get; }
	}

	/// <summary>
	/// A value of a lookup list. Two values are equal when they are of the same type and have the
	/// same ID.
	/// </summary>
	public class LookupValue : ILookupValue, IEntityModel
	{
		public LookupValue() { }

		public LookupValue(int id, string description)
		{
			ID = id;
			Description = description;
		}

		public LookupValue(int id, string description, string abbreviation) : this(id, description)
		{
			Abbreviation = abbreviation;
		}

		public virtual int ID { get; set; }
		public virtual string Description { get; set; } = "";
		public virtual string Abbreviation { get; set; } = "";
		public bool IsDatabaseStateInitialized { get; protected set; }

		public virtual void DatabaseStateInitialized() => IsDatabaseStateInitialized = true;

		/// <summary>The values a new lookup table starts with; none unless a value type lists them.</summary>
		public virtual IEnumerable<LookupValue> SeedValues() => Enumerable.Empty<LookupValue>();

		public override bool Equals(object obj) => obj is LookupValue other && other.GetType() == GetType() && other.ID == ID;
		public override int GetHashCode() => ID;
		public override string ToString() => Description;
	}

	/// <summary>
	/// A lookup value that knows the list it belongs to and can be checked before it is stored.
	/// </summary>
	public class EnhancedLookupValue : LookupValue
	{
		public EnhancedLookupValue() { }

		public EnhancedLookupValue(int id, string description, string abbreviation) : base(id, description, abbreviation) { }

		public EnhancedLookupValue(int id, string description, string abbreviation, string name, bool isActive) : base(id, description, abbreviation)
		{
			Name = name;
			IsActive = isActive;
		}

		public virtual string Name { get; set; }
		public bool IsActive { get; set; } = true;

		/// <summary>The list the value belongs to; null when it stands alone.</summary>
		public virtual IEnhancedLookup<EnhancedLookupValue> Values => null;

		public virtual bool IsBlank() => string.IsNullOrWhiteSpace(Description);

		public virtual bool IsTooLong() => false;
	}

	/// <summary>
	/// A lookup list as storage and views use it.
	/// </summary>
	public interface IEnhancedLookup : IEnumerable
	{
		/// <summary>The table the values are read from.</summary>
		string Table { get; }
		string LookupName { get; set; }
		LookupValue GetByID(int id);
		void Refresh();
	}

	public interface IEnhancedLookup<out T> : IEnhancedLookup, IEnumerable<T>
	{
	}

	/// <summary>
	/// A list of lookup values. Refresh reloads it from Load and raises Refreshed.
	/// </summary>
	public class Lookup<T> : ObservableCollection<T>, IEnhancedLookup<T> where T : LookupValue
	{
		public Lookup() { }

		public Lookup(IEnumerable<T> values) : base(values) { }

		public event EventHandler Refreshed;

		public virtual string Table { get; }

		public string LookupName { get; set; }

		/// <summary>The value with this ID, or null.</summary>
		public T GetByID(int id) => this.FirstOrDefault(v => v.ID == id);

		LookupValue IEnhancedLookup.GetByID(int id) => GetByID(id);

		public void Refresh()
		{
			List<T> values = Load().ToList();
			Clear();
			foreach (T value in values)
			{
				Add(value);
			}

			Refreshed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The values of the list; a list filled by hand keeps its values.</summary>
		protected virtual IEnumerable<T> Load() => this.ToList();
	}

	/// <summary>
	/// A lookup list whose values can be added, changed and removed.
	/// </summary>
	public class EnhancedLookup<T> : Lookup<T> where T : EnhancedLookupValue
	{
		public virtual T Create(ref T val)
		{
			Add(val);
			return val;
		}

		/// <summary>The value a new record starts with: the first of the list.</summary>
		public virtual T Default() => this.FirstOrDefault();

		public virtual void Delete(T val) => Remove(val);

		public virtual bool LookupValueInUse(EnhancedLookupValue eLookupValue) => false;

		public virtual void Update(T val) { }
	}

	/// <summary>
	/// A lookup value stored in a table of its own and reached through its set.
	/// </summary>
	public class EntityMirrorLookupValue<T> : EnhancedLookupValue where T : EntityMirrorLookupValue<T>
	{
		public string Guid { get; set; } = System.Guid.NewGuid().ToString();
		public IDBSet DBSet { get; set; }
		/// <summary>The list the value was loaded into.</summary>
		public IEnhancedLookup<T> LookupHookup { get; set; }

		/// <summary>Whether a record refers to the value; a value type whose uses are known overrides this.</summary>
		public virtual bool IsInUse() => false;
	}

	/// <summary>
	/// A set whose records are lookup values.
	/// </summary>
	public interface ILookupDBSet
	{
		IEnhancedLookup Lookup { get; set; }
	}

	/// <summary>
	/// A model whose new records take default values from settings.
	/// </summary>
	public interface IDefaultableType : IEntityModel
	{
	}
}

namespace DALRINOR.Common.DB.PCL.Beta
{
	/// <summary>
	/// A lookup value whose list is kept by another property (named by T's redirect).
	/// </summary>
	public class EntityStorageLookupValue<T> : EnhancedLookupValue where T : EntityStorageLookupValue<T>.IPropertyNameRedirect, new()
	{
		/// <summary>Names the type and property that hold the list.</summary>
		public interface IPropertyNameRedirect
		{
			Type Type { get; }
			string PropertyName { get; }
		}

		public static EntityStorageLookupValue<T> Undefined => new EntityStorageLookupValue<T> { ID = 0, Description = "Undefined" };

		[Column("ID", System.Data.SqlDbType.Int)]
		[System.ComponentModel.DataAnnotations.Key]
		[Identity(true)]
		public override int ID { get => base.ID; set => base.ID = value; }

		[Column("Description", System.Data.SqlDbType.VarChar, 100)]
		public override string Description { get => base.Description; set => base.Description = value; }

		[Column("Abbreviation", System.Data.SqlDbType.VarChar, 15)]
		public override string Abbreviation { get => base.Abbreviation; set => base.Abbreviation = value; }

		public IPropertyNameRedirect Redirect { get; } = new T();
	}
}
