using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// What storage knows about one entity type: its table, its columns and key, its
	/// relationships and the scripts that create and drop its table.
	/// </summary>
	public interface IEntityDBInitializer
	{
		Type Type { get; }
		TableAttribute Table { get; }
		TableInitializationAttribute TableInitAttribute { get; }
		string TableKey { get; }
		string DataSetTableName { get; }
		ISQLLanguageService LanguageService { get; }
		KeyValuePair<PropertyInfo, ColumnAttribute> KeyPair { get; }
		bool KeyIsIdentity { get; }
		Dictionary<PropertyInfo, ColumnAttribute> ColumnAttributes { get; }
		Dictionary<string, PropertyInfo> ColNamePropInfo { get; }
		IEnumerable<IRelationshipResolver> RelationshipResolvers { get; }
		IEntityDBInitializer BaseInitializer { get; }
		IEntityDBInitializer CustomFieldsInitializer { get; }
		IEntityDBInitializer SettingsInitializer { get; }
		List<IEntityDBInitializer> ManyToManyPropertyInitializers { get; }
		List<JunctionTableDefinition> DefinedJunctionTables { get; }
		IReadOnlyDictionary<IEntityDBInitializer, ColumnAttribute> ForeignColumns { get; }
		string CreateSqlScript { get; }
		string DropSqlScript { get; }
		bool IsInitializing { get; }
		bool IsInitialized { get; }
		/// <summary>True when the key spans more than one column.</summary>
		bool IsCompositeKey { get; }
		/// <summary>The initializers of the types this one refers to, made on demand.</summary>
		IEnumerable<Func<IEntityDBInitializer>> DecodedTypes { get; }
		ConcurrentDictionary<string, ForeignKeyInitializer> FoundForeignKeys { get; }
		void EnsureInitialized();
		bool TryGetColumn(PropertyInfo propInfo, out ColumnAttribute col);
		bool TryGetRelationship(PropertyInfo propertyInfo, out IRelationshipResolver resolver);
		void ForInheritanceChain(Action<IEntityDBInitializer> action);
		T ForInheritanceChain<T>(Func<IEntityDBInitializer, T, T> action, T def);
		void ForInheritanceChainAndForeignRelationships<T>(Func<IEntityDBInitializer, IRelationshipResolver, T, T> action, T def, IRelationshipResolver relationship = null);
		List<IRelationshipResolver> RemoveJunctionTableForeignRelationships();
		void AddHostRelationshipMembership(string relationshipName, ColumnAttribute foreignKeyCa, IEntityDBInitializer entityInitializer);
		bool HasHostRelationshipMembership(IEntityDBInitializer entityMetaData);
	}

	/// <summary>
	/// Questions about the relationships of an entity.
	/// </summary>
	public static class EntityDBInitializerExtensions
	{
		/// <summary>Whether one of the initializer's relationships leads to other; resolver is that relationship.</summary>
		public static bool HasForeignRelationshipWith(this IEntityDBInitializer initializer, IEntityDBInitializer other, out IRelationshipResolver resolver)
		{
			resolver = null;
			foreach (IRelationshipResolver relationship in initializer.RelationshipResolvers)
			{
				if (Equals(relationship.ForeignInitializer, other))
				{
					resolver = relationship;
					return true;
				}
			}

			return false;
		}
	}
}
