using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// What a relationship is declared with: a property of the host marked with ForeignAttribute,
	/// or a custom relationship stored in the custom-fields tables (no property on the host).
	/// </summary>
	public class RelationshipInputData : IRelationshipInputData
	{
		/// <summary>A relationship declared by a property of the host.</summary>
		public RelationshipInputData(IEntityDBInitializer hostInitializer, PropertyInfo propertyOnHost, ForeignAttribute foreignAttribute,
			CustomEntityRelationshipType relationshipType, TableAttribute customTableAttribute)
		{
			HostInitializer = hostInitializer;
			PropertyOnHost = propertyOnHost;
			ForeignAttribute = foreignAttribute;
			RelationshipType = relationshipType;
			CustomTableAttribute = customTableAttribute;
			ForeignRelationshipPropertyType = RelationshipResolver.GetForeignType(hostInitializer.Type, propertyOnHost);
			// A relationship without its own name takes the property's name.
			RelationshipName = string.IsNullOrEmpty(foreignAttribute.RelationshipName) ? propertyOnHost.Name : foreignAttribute.RelationshipName;
			PropertyDisplayName = propertyOnHost.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? propertyOnHost.Name;
			IsCollection = propertyOnHost.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(propertyOnHost.PropertyType);
		}

		/// <summary>A custom relationship between two custom entities; its values live in the custom data of the host.</summary>
		public RelationshipInputData(IEntityDBInitializer hostInitializer, CustomEntityRelationship relationship)
		{
			HostInitializer = hostInitializer;
			CustomRelationship = relationship;
			ForeignAttribute = relationship.ForeignAttribute;
			RelationshipType = relationship.RelationshipType;
			RelationshipName = relationship.RelationshipName;
			PropertyDisplayName = relationship.RelationshipName;
			CustomTableAttribute = new TableAttribute(relationship.ForeignEntityTable, relationship.ForeignEntitySchema);
			IsCollection = relationship.IsCollection;
			ShowCollectionForm = relationship.ShowCollectionForm;
			IsCustomRelationship = true;
			ForeignRelationshipPropertyType = typeof(CustomEntityInstance);
		}

		public string RelationshipName { get; }
		public IEntityDBInitializer HostInitializer { get; }
		public ForeignAttribute ForeignAttribute { get; }
		public CustomEntityRelationshipType RelationshipType { get; }
		public Type ForeignRelationshipPropertyType { get; }
		public TableAttribute CustomTableAttribute { get; }
		public bool IsCollection { get; }
		public bool IsCustomRelationship { get; }
		public bool ShowCollectionForm { get; }
		public string PropertyDisplayName { get; }
		/// <summary>The host's property; null for a custom relationship.</summary>
		public PropertyInfo PropertyOnHost { get; }
		/// <summary>Whether the wrapped property is the host's property of this relationship.</summary>
		public bool IsPropertyHost(PropertyDefinitionWrapper property) =>
			PropertyOnHost != null && property.PropertyInfo != null && PropertyOnHost.Name == property.PropertyInfo.Name;
		public CustomEntityRelationship CustomRelationship { get; }

		/// <summary>An attribute of the host's property; null for a custom relationship.</summary>
		public T GetCustomAttribute<T>() where T : Attribute => PropertyOnHost?.GetCustomAttribute<T>();

		public Attribute GetCustomAttribute(Type attributeType) => PropertyOnHost?.GetCustomAttribute(attributeType);
	}
}
