using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Maps a property to a column of the entity's table.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class ColumnAttribute : Attribute, IEquatable<ColumnAttribute>
	{
		public ColumnAttribute() { }

		/// <summary>A column named otherwise than its property, of the type the property gives.</summary>
		public ColumnAttribute(string columnName)
		{
			ColumnName = columnName;
		}

		public ColumnAttribute(string columnName, SqlDbType columnType)
		{
			ColumnName = columnName;
			ColumnType = columnType;
		}

		public ColumnAttribute(string columnName, SqlDbType columnType, int length) : this(columnName, columnType)
		{
			Length = length;
		}

		/// <summary>The length of a (n)varchar column; the same as Length.</summary>
		public int VarcharCount { get => Length; set => Length = value; }
		/// <summary>False for a column that updates leave alone (it is written on insert only).</summary>
		public bool Update { get; set; } = true;

		public string ColumnName { get; set; }
		public string Name { get => ColumnName; set => ColumnName = value; }
		public SqlDbType ColumnType { get; set; }
		public SqlDbType Type { get => ColumnType; set => ColumnType = value; }
		/// <summary>Zero means the type's default length (MAX for the var types).</summary>
		public int Length { get; set; }
		public int Precision { get; set; } = 18;
		public int Scale { get; set; }

		public bool Equals(ColumnAttribute other) => other != null && string.Equals(ColumnName, other.ColumnName, StringComparison.OrdinalIgnoreCase) && ColumnType == other.ColumnType;
		public override bool Equals(object obj) => Equals(obj as ColumnAttribute);
		public override int GetHashCode() => (ColumnName ?? "").ToUpperInvariant().GetHashCode() ^ (int)ColumnType;
		public override string ToString() => ColumnName;
	}

	/// <summary>
	/// Names the table (and schema) an entity type is stored in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class TableAttribute : Attribute, IEquatable<TableAttribute>
	{
		/// <summary>
		/// How a derived model is stored: in its own table keyed to the base table
		/// (TablePerType), or in the base table together with the base columns (FlatForAll).
		/// </summary>
		public enum InheritanceRule { TablePerType, FlatForAll, None = TablePerType, Default = TablePerType, Inherit = FlatForAll, Base }

		public TableAttribute(string name, string schema = "dbo")
		{
			Name = name;
			Schema = schema;
		}

		public TableAttribute(string name, string schema, InheritanceRule inheritance) : this(name, schema)
		{
			Inheritance = inheritance;
		}

		public string Name { get; set; }
		public string Schema { get; set; }
		public bool IsDataCollectEditable { get; set; }
		/// <summary>A table keeps its settings table and its custom-fields table unless its attribute says not.</summary>
		public bool IncludeSettingsTable { get; set; } = true;
		public bool IncludeCustomFieldsTable { get; set; } = true;
		public bool InitializeDBContext { get; set; } = true;
		public InheritanceRule Inheritance { get; set; }

		public bool Equals(TableAttribute other) => other != null && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) && string.Equals(Schema, other.Schema, StringComparison.OrdinalIgnoreCase);
		public override bool Equals(object obj) => Equals(obj as TableAttribute);
		public override int GetHashCode() => ((Schema ?? "") + "." + (Name ?? "")).ToUpperInvariant().GetHashCode();
		public override string ToString() => Schema + "." + Name;
	}

	/// <summary>
	/// Marks a property that holds a related entity (or a collection of them).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ForeignAttribute : Attribute
	{
		/// <summary>Where the foreign table comes from; the names without a rule of their own keep the default table.</summary>
		public enum TableAttributeSource { Default, Definition, CustomFields, Corresponding, Local, Self, Foreign, Source_Project, Attribute, TableAttribute, Table, TableProvider, Property, ForeignModel, Column }

		/// <summary>What views and storage offer on a relationship.</summary>
		[Flags]
		public enum RelationshipFeature
		{
			None = 0,
			AddNew = 1,
			EditObject = 2,
			GridDisplay = 4,
			CopyEntity = 8,
			UseForeignKey = 16,
			RoadsoftNetworkForeignKey = 32,
			NetworkGeographicNavigation = 64,
			ForceJoin = 128,
			ChildObject = 256
		}

		[Flags]
		public enum RelationalAction
		{
			None = 0,
			Read = 1,
			Instantiate = 2,
			Add = 4,
			Create = 8,
			Update = 16,
			Delete = 32,
			RevertToDefault = 64,
			CreateOnSave = 128,
			/// <summary>The related records are read into the property.</summary>
			Fill = Read | Instantiate,
			/// <summary>The one record that many records point at is read into the property.</summary>
			ManyToOne = Read | Instantiate,
			Compose = Read | Instantiate | Create | Update | Delete,
			/// <summary>The related record is read with its owner and created, updated and deleted with it.</summary>
			Cascade = Compose,
			/// <summary>The related record is read with its owner; on save it is written anew in place of the stored one.</summary>
			Replace = Read | Instantiate | CreateOnSave | Update | Delete
		}

		/// <summary>The built-in kinds of relationship, each served by a default strategy.</summary>
		public enum Relationships { OneToOne, ZeroToOne, OneToMany, ManyToOne, ManyToMany }

		public ForeignAttribute() { }

		/// <summary>A relationship joined by the strategy whose Guid is given.</summary>
		public ForeignAttribute(string relationshipTypeGuid, string relationshipName, TableAttributeSource source = TableAttributeSource.Default)
		{
			FGuid = relationshipTypeGuid;
			RelationshipName = relationshipName;
			Source = source;
		}

		/// <summary>A relationship of a built-in kind, joined by that kind's default strategy.</summary>
		public ForeignAttribute(Relationships relationship, string relationshipName = null)
		{
			Relationship = relationship;
			IsDefaultRelationship = true;
			RelationshipName = relationshipName;
		}

		/// <summary>Guid of the relationship type (the strategy that joins host and foreign).</summary>
		public string FGuid { get; set; }
		public string RelationshipIdentifier => FGuid;
		public Relationships Relationship { get; }
		public bool IsDefaultRelationship { get; }
		public string RelationshipName { get; set; }
		public TableAttributeSource Source { get; set; }
		public TableAttributeSource TableSource { get => Source; set => Source = value; }
		public RelationalAction Actions { get; set; } = RelationalAction.Read | RelationalAction.Instantiate;
		public string LeafKeyPropertyName { get; set; }
		public string ForeignProperty { get; set; }
		public string OneToOneForeignColumnName { get; set; }
		public bool CreateForeignKey { get; set; } = true;
		public RelationshipFeature Features { get; set; }

		/// <summary>
		/// The foreign table when it is not the default one: Definition gives the table declared
		/// on the property's type (its element type for a collection), CustomFields the host's
		/// custom-fields table.
		/// </summary>
		public TableAttribute GetCustomForeignTable(Type hostType, PropertyInfo foreignProperty)
		{
			switch (Source)
			{
				case TableAttributeSource.Definition:
					Type type = foreignProperty.PropertyType;
					if (type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type) && type.IsGenericType)
					{
						type = type.GetGenericArguments().Last();
					}

					return type.GetTypeInfo().GetCustomAttribute<TableAttribute>();
				case TableAttributeSource.CustomFields:
					TableAttribute host = hostType.GetTypeInfo().GetCustomAttribute<TableAttribute>();
					return host == null ? null : new TableAttribute(host.Name + "CustomFields", host.Schema) { IncludeCustomFieldsTable = false, IncludeSettingsTable = false };
				case TableAttributeSource.TableProvider:
					TableProviderAttribute provider = foreignProperty.GetCustomAttribute<TableProviderAttribute>();
					return provider == null ? null : ((ITableProvider)Activator.CreateInstance(provider.ProviderType)).BuildTable(hostType, foreignProperty);
				default:
					return null;
			}
		}
	}
}

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Builds the table of a relationship whose ForeignAttribute takes its table from a provider
	/// (TableAttributeSource.TableProvider).
	/// </summary>
	public interface ITableProvider
	{
		TableAttribute BuildTable(Type typeWherePropertyIsDefined, PropertyInfo propertyInfo);
	}

	/// <summary>
	/// A table provider; T is the provider itself.
	/// </summary>
	public abstract class TableProvider<T> : ITableProvider where T : TableProvider<T>
	{
		public abstract TableAttribute BuildTable(Type typeWherePropertyIsDefined, PropertyInfo propertyInfo);
	}

	/// <summary>
	/// Names the table provider (an ITableProvider with a parameterless constructor) that builds the
	/// table of the property's relationship.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class TableProviderAttribute : Attribute
	{
		public TableProviderAttribute(Type providerType)
		{
			ProviderType = providerType;
		}

		public Type ProviderType { get; }
	}

	/// <summary>
	/// Says whether the key column is an identity column, numbered by the database on insert.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class IdentityAttribute : Attribute
	{
		public IdentityAttribute(bool isIdentity = true)
		{
			IsIdentity = isIdentity;
		}

		public bool IsIdentity { get; }
	}

	/// <summary>
	/// Marks a lookup property whose values come from a lookup table. The table is TableName, or
	/// the host's table name followed by BriefLookupName; with PursueProperty, BriefLookupName
	/// names a property of the host that holds the TableAttribute to use.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ForeignLookupAttribute : Attribute
	{
		public ForeignLookupAttribute(string briefLookupName, bool pursueProperty = false)
		{
			BriefLookupName = briefLookupName;
			PursueProperty = pursueProperty;
		}

		/// <summary>Values from the named table (the schema names where it lives).</summary>
		public ForeignLookupAttribute(string tableName, string schema)
		{
			TableName = tableName;
			Schema = schema;
		}

		public string BriefLookupName { get; }
		public bool PursueProperty { get; }
		public string TableName { get; set; }
		public string Schema { get; set; }
		/// <summary>The column of the host that holds the lookup value's key.</summary>
		public string ForeignColumnName { get; set; }
	}

	/// <summary>
	/// A foreign key constraint a model asks for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
	public class ForeignKeyAttribute : Attribute
	{
		public ForeignKeyAttribute() { }

		/// <summary>The key column the property is stored under.</summary>
		public ForeignKeyAttribute(string columnName)
		{
			ColumnName = columnName;
		}

		public string ColumnName { get; }
	}
}

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// A short name shown for a relationship in place of its display name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class AbbreviationAttribute : Attribute
	{
		public AbbreviationAttribute(string abbreviation)
		{
			Abbreviation = abbreviation;
		}

		public string Abbreviation { get; }
	}

	/// <summary>
	/// Places a lookup property under a parent relationship (Parent names it), at position Index.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ParentAttribute : Attribute
	{
		public ParentAttribute(string parent, int index = 0)
		{
			Parent = parent;
			Index = index;
		}

		public string Parent { get; }
		public int Index { get; }

		public override bool Equals(object obj) => obj is ParentAttribute other && other.Parent == Parent && other.Index == Index;
		public override int GetHashCode() => (Parent ?? "").GetHashCode() ^ Index;
	}

	/// <summary>
	/// Marks the property of a junction model that refers to the other side; PrimaryColumn and
	/// ForeignColumn name the junction model's properties for the host and foreign keys.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class JunctionTableAttribute : Attribute
	{
		public JunctionTableAttribute(string primaryColumn, string foreignColumn, string appendName = null)
		{
			PrimaryColumn = primaryColumn;
			ForeignColumn = foreignColumn;
			AppendName = appendName;
		}

		public JunctionTableAttribute(string primaryColumn, string foreignColumn, string tableName, string schemaName)
		{
			PrimaryColumn = primaryColumn;
			ForeignColumn = foreignColumn;
			TableName = tableName;
			SchemaName = schemaName;
		}

		public string PrimaryColumn { get; }
		public string ForeignColumn { get; }
		/// <summary>Appended to the foreign table's name to name the junction table; empty keeps the default name.</summary>
		public string AppendName { get; }
		/// <summary>The junction table's name; empty keeps the default or appended name.</summary>
		public string TableName { get; }
		/// <summary>The junction table's schema; empty keeps the default one.</summary>
		public string SchemaName { get; }
	}

	/// <summary>
	/// Marks a property whose value is worked out once and kept, rather than read again each time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class CacheAttribute : Attribute
	{
	}

	/// <summary>
	/// A relationship joined on two keys: the owner's KeyPropertyName and ForeignKeyPropertyName,
	/// and a fixed DiscriminatorValue in the foreign DiscriminatorColumn (a layer type, say).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class TwoKeyAttribute : Attribute
	{
		public TwoKeyAttribute(string keyPropertyName, string foreignKeyPropertyName, string discriminatorValue, string discriminatorColumn,
			bool read, bool create, bool delete, bool update)
		{
			KeyPropertyName = keyPropertyName;
			ForeignKeyPropertyName = foreignKeyPropertyName;
			DiscriminatorValue = discriminatorValue;
			DiscriminatorColumn = discriminatorColumn;
			Read = read;
			Create = create;
			Delete = delete;
			Update = update;
		}

		public string KeyPropertyName { get; }
		public string ForeignKeyPropertyName { get; }
		public string DiscriminatorValue { get; }
		public string DiscriminatorColumn { get; }
		public bool Read { get; }
		public bool Create { get; }
		public bool Delete { get; }
		public bool Update { get; }
	}
}
