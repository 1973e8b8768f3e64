using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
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
	public class LookupValue : ILookupValue, IEntityModel, System.ComponentModel.INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName) =>
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

		/// <summary>The blank choice of a lookup list (ID 0, no description); callers compare with this one instance.</summary>
		public static readonly LookupValue Empty = new LookupValue();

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

		/// <summary>Whether the value belongs to the filter named filterKey; a value type with filters overrides this.</summary>
		public virtual bool IsInFilter(string filterKey) => true;

		/// <summary>The key a list sorts lv by in sortOrder: its description unless the type sorts otherwise.</summary>
		public virtual string DefaultOrder(LookupValue lv, System.ComponentModel.ListSortDirection sortOrder) => OrderHelper.OrderByDescription(lv, sortOrder);

		/// <summary>Sort keys: strings whose ordinal order is the order of the values.</summary>
		public static class OrderHelper
		{
			public static string OrderByID(LookupValue lv, System.ComponentModel.ListSortDirection sortOrder) =>
				(sortOrder == System.ComponentModel.ListSortDirection.Descending ? int.MaxValue - (long)lv.ID : lv.ID - (long)int.MinValue).ToString("D10");

			public static string OrderByDescription(LookupValue lv, System.ComponentModel.ListSortDirection sortOrder) =>
				sortOrder == System.ComponentModel.ListSortDirection.Descending
					? new string((lv.Description ?? "").Select(c => (char)(char.MaxValue - c)).ToArray())
					: lv.Description ?? "";
		}

		public override bool Equals(object obj) => obj is LookupValue other && other.GetType() == GetType() && other.ID == ID;
		public override int GetHashCode() => ID;
		public override string ToString() => Description;
	}

	/// <summary>
	/// A lookup value that knows the list it belongs to and can be checked before it is stored.
	/// </summary>
	public class EnhancedLookupValue : LookupValue, System.ComponentModel.INotifyPropertyChanged
	{
		public EnhancedLookupValue() { }
		public const int DefaultID = 0; // the ID of a lookup's empty (default) entry; no file shows its code: 0 chosen, the ID the modules read as "none"

		public EnhancedLookupValue(int id, string description, string abbreviation) : base(id, description, abbreviation) { }

		public EnhancedLookupValue(int id, string description, string abbreviation, string name, bool isActive) : base(id, description, abbreviation)
		{
			Name = name;
			IsActive = isActive;
		}

		public virtual string Name { get; set; }
		public bool IsActive { get; set; } = true;

		/// <summary>Whether a user added the value (rather than it coming with the database).</summary>
		public bool UserDefined { get; set; }

		/// <summary>The longest name, abbreviation and description the table holds.</summary>
		public virtual int NameMaxLength => int.MaxValue;
		public virtual int AbbreviationMaxLength => int.MaxValue;
		public virtual int DescriptionMaxLength => int.MaxValue;

		/// <summary>The table the value is stored in.</summary>
		public virtual string Table => null;

		/// <summary>The tables and columns that refer to the value.</summary>
		public virtual List<KeyValuePair<string, string>> Dependencies => new List<KeyValuePair<string, string>>();

		/// <summary>The list the value is read from: the last list it was added to, unless the type names one.</summary>
		public virtual IEnhancedLookup Lookup => OwnerLookup;

		internal IEnhancedLookup OwnerLookup { get; set; }

		/// <summary>Reloads the list the value belongs to, so it shows the stored values.</summary>
		public void RefreshLookup() => (Lookup ?? Values)?.Refresh();

		/// <summary>
		/// Whether a record refers to the value: a row of one of the dependent tables holds its ID.
		/// A value without dependencies, or whose list has no connection, is not in use.
		/// </summary>
		public virtual bool IsInUse()
		{
			IDBConnectionProvider provider = (Lookup ?? Values)?.ConnectionProvider;
			if (provider == null)
			{
				return false;
			}

			foreach (KeyValuePair<string, string> dependency in Dependencies)
			{
				object count = DALUtils.Inline.GetScalar(provider, "SELECT COUNT(*) FROM " + dependency.Key + " WHERE [" + dependency.Value + "] = @ID", "@ID", ID);
				if (Convert.ToInt32(count) > 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>The list the value belongs to; null when it stands alone.</summary>
		public virtual IEnhancedLookup<EnhancedLookupValue> Values => null;

		public virtual bool IsBlank() => string.IsNullOrWhiteSpace(Description);

		public virtual bool IsTooLong() => (Name?.Length ?? 0) > NameMaxLength || (Abbreviation?.Length ?? 0) > AbbreviationMaxLength
			|| (Description?.Length ?? 0) > DescriptionMaxLength;
	}

	/// <summary>
	/// A lookup list as storage and views use it.
	/// </summary>
	public interface IEnhancedLookup : IEnumerable
	{
		/// <summary>The table the values are read from.</summary>
		string Table { get; }
		string LookupName { get; set; }
		/// <summary>The connection the values are read through; null for a list filled by hand.</summary>
		IDBConnectionProvider ConnectionProvider { get; }
		/// <summary>Whether the user may add, change and remove the values.</summary>
		bool IsEditable { get; set; }
		LookupValue GetByID(int id);
		void Refresh();
	}

	public interface IEnhancedLookup<out T> : IEnhancedLookup, IEnumerable<T>
	{
		/// <summary>The value a new record starts with.</summary>
		T Default();
	}

	/// <summary>
	/// A list of lookup values. Refresh reloads it from Load and raises Refreshed.
	/// </summary>
	public class Lookup<T> : ObservableCollection<T>, IEnhancedLookup<T> where T : LookupValue
	{
		public Lookup() { }

		/// <summary>Raised when a property of the list changes (the list's own event, public as its users subscribe to it).</summary>
		public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged { add { base.PropertyChanged += value; } remove { base.PropertyChanged -= value; } }

		public Lookup(IEnumerable<T> values) : base(values) { }

		/// <summary>A list read from the table named by T's Table attribute.</summary>
		public Lookup(IDBConnectionProvider connectionProvider) : this(null, connectionProvider) { }

		/// <summary>A list read by selectSql: Code (or ID), Description and, where selected, Abbreviation.</summary>
		public Lookup(string selectSql, IDBConnectionProvider connectionProvider)
		{
			SelectSql = selectSql;
			ConnectionProvider = connectionProvider;
			Refresh();
		}

		public IDBConnectionProvider ConnectionProvider { get; }

		/// <summary>The values in list order, as the array the grid's value lists take.</summary>
		public T[] ToArray()
		{
			T[] values = new T[Count];
			CopyTo(values, 0);
			return values;
		}

		protected string SelectSql { get; }

		public event EventHandler Refreshed;

		/// <summary>The same event as Refreshed, under the name some callers use.</summary>
		public event EventHandler RefreshCompleted
		{
			add => Refreshed += value;
			remove => Refreshed -= value;
		}

		/// <summary>The direction the values are sorted in by their DefaultOrder.</summary>
		public System.ComponentModel.ListSortDirection SortOrder { get; set; } = System.ComponentModel.ListSortDirection.Ascending;

		public virtual string Table { get; }

		public string LookupName { get; set; }

		public bool IsEditable { get; set; } = true;

		/// <summary>Whether the values may be edited, added to and removed from where the list is shown.</summary>
		public bool AllowEdit { get; set; } = true;
		public bool AllowNew { get; set; } = true;
		public bool AllowRemove { get; set; } = true;

		/// <summary>False keeps the list from raising its change notifications.</summary>
		public bool RaiseListChangedEvents { get; set; } = true;

		protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (RaiseListChangedEvents)
				base.OnCollectionChanged(e);
		}

		/// <summary>The value with this ID, or null.</summary>
		public T GetByID(int id) => this.FirstOrDefault(v => v.ID == id);

		protected override void InsertItem(int index, T item)
		{
			if (item is EnhancedLookupValue value)
			{
				value.OwnerLookup = this;
			}

			base.InsertItem(index, item);
		}

		LookupValue IEnhancedLookup.GetByID(int id) => GetByID(id);

		/// <summary>A plain list starts a new record with its first value; EnhancedLookup says its own.</summary>
		T IEnhancedLookup<T>.Default() => this.FirstOrDefault();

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
		protected virtual IEnumerable<T> Load()
		{
			if (ConnectionProvider == null)
			{
				return this.ToList();
			}

			string sql = SelectSql;
			if (sql == null)
			{
				var table = (TableAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TableAttribute));
				if (table == null)
				{
					return this.ToList();
				}

				sql = "SELECT * FROM [" + table.Schema + "].[" + table.Name + "]";
			}

			var values = new List<T>();
			using (DataTable dataTable = DALUtils.Inline.GetDataTable(ConnectionProvider, sql))
			{
				DataColumnCollection columns = dataTable.Columns;
				string key = columns.Contains("Code") ? "Code" : "ID";
				foreach (DataRow row in dataTable.Rows)
				{
					T value = Activator.CreateInstance<T>();
					value.ID = Convert.ToInt32(row[key]);
					value.Description = row["Description"] as string ?? "";
					if (columns.Contains("Abbreviation"))
					{
						value.Abbreviation = row["Abbreviation"] as string ?? "";
					}

					// The other selected columns (Name, UserDefined, Multiplier, ...) go to the
					// value's writable property of the same name.
					foreach (DataColumn column in columns)
					{
						if (new[] { key, "Description", "Abbreviation" }.Contains(column.ColumnName, StringComparer.OrdinalIgnoreCase) || row.IsNull(column))
						{
							continue;
						}

						System.Reflection.PropertyInfo property = typeof(T).GetProperties().FirstOrDefault(p => p.Name == column.ColumnName);
						if (property != null && property.CanWrite && property.GetIndexParameters().Length == 0)
						{
							Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
							if (target.IsAssignableFrom(column.DataType))
							{
								property.SetValue(value, row[column]);
							}
							else if (typeof(IConvertible).IsAssignableFrom(target) && !target.IsEnum)
							{
								property.SetValue(value, Convert.ChangeType(row[column], target, System.Globalization.CultureInfo.InvariantCulture));
							}
						}
					}

					values.Add(value);
				}
			}

			return values;
		}
	}

	/// <summary>
	/// A lookup list whose values can be added, changed and removed.
	/// </summary>
	public class EnhancedLookup<T> : Lookup<T>, IEnhancedLookup<T> where T : EnhancedLookupValue
	{
		public EnhancedLookup() { }

		public EnhancedLookup(IEnumerable<T> values) : base(values) { }

		/// <summary>A list read by select followed by its ordering clause.</summary>
		public EnhancedLookup(string select, string ordering, IDBConnectionProvider connectionProvider)
			: base(select + " " + ordering, connectionProvider) { }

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
	public class EntityMirrorLookupValue<T> : EnhancedLookupValue, System.ComponentModel.INotifyPropertyChanged where T : EntityMirrorLookupValue<T>
	{
		public EntityMirrorLookupValue() { }

		/// <summary>A value stored through dbSet.</summary>
		public EntityMirrorLookupValue(IDBSet dbSet)
		{
			DBSet = dbSet;
		}

		public bool ShowNonEditWindowFeatures { get; set; }

		/// <summary>
		/// After the list was reloaded: takes the description and abbreviation that the list now
		/// holds for the value's ID.
		/// </summary>
		protected virtual void OnRefreshed()
		{
			LookupValue stored = (Lookup ?? Values)?.GetByID(ID);
			if (stored == null || ReferenceEquals(stored, this))
			{
				return;
			}

			Description = stored.Description;
			Abbreviation = stored.Abbreviation;
			OnPropertyChanged(nameof(Description));
		}

		public string Guid { get; set; } = System.Guid.NewGuid().ToString();
		public IDBSet DBSet { get; set; }
		/// <summary>The list the value was loaded into.</summary>
		public IEnhancedLookup<T> LookupHookup { get; set; }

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
		/// <summary>The shared instance that holds the type's default values.</summary>
		IDefaultableType Defaults { get; }
		/// <summary>Whether a new record takes the default values.</summary>
		bool UseDefaults { get; set; }
		/// <summary>Stores the default values in the settings.</summary>
		void SaveDefaults();
		/// <summary>Sets the record's values to the default values.</summary>
		void ApplyDefaultsToModel();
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
