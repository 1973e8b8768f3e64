using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// What a relationship is declared with: its name, host and foreign side.
	/// </summary>
	public interface IRelationshipInputData
	{
		string RelationshipName { get; }
		IEntityDBInitializer HostInitializer { get; }
		ForeignAttribute ForeignAttribute { get; }
		/// <summary>The foreign entity type (the element type of a collection property).</summary>
		Type ForeignRelationshipPropertyType { get; }
		/// <summary>The foreign table when it is not the one declared on the foreign type.</summary>
		TableAttribute CustomTableAttribute { get; }
		bool IsCollection { get; }
		bool IsCustomRelationship { get; }
		string PropertyDisplayName { get; }
	}

	/// <summary>
	/// The scripts that add and remove a relationship in the database, and the checks for it.
	/// </summary>
	public class RelationshipQueries
	{
		public RelationshipQueries(string dropRelationship, string createRelationship, string name, string isRelationshipPresent = "", string isRelationshipNotPresent = "")
		{
			DropRelationship = dropRelationship;
			CreateRelationship = createRelationship;
			Name = name;
			IsRelationshipPresent = isRelationshipPresent;
			IsRelationshipNotPresent = isRelationshipNotPresent;
		}

		public string DropRelationship { get; }
		public string CreateRelationship { get; }
		public string Name { get; }
		public string IsRelationshipPresent { get; }
		public string IsRelationshipNotPresent { get; }
	}

	/// <summary>
	/// What a relationship strategy worked out for one relationship: where the linking columns
	/// live, the junction table if there is one, and the scripts.
	/// </summary>
	public abstract class RelationshipTypeData
	{
		public RelationshipQueries Queries { get; set; }
		public IEntityDBInitializer ForeignInitializer { get; set; }
		/// <summary>The linking columns; the first is the one the join uses.</summary>
		public List<ColumnAttribute> RelationshipColumns { get; set; } = new List<ColumnAttribute>();
		public bool HasForeignColumnsInHostTable { get; set; }
		public bool HasHostColumnsInForeignTable { get; set; }
		public bool HasJunctionTable { get; set; }
		public JunctionTableDefinition JunctionTable { get; set; }
	}

	/// <summary>
	/// The relationship data of the built-in strategies.
	/// </summary>
	public class DefaultRelationshipData : RelationshipTypeData
	{
	}

	/// <summary>
	/// Remembers the relationships a load has followed, so that loading does not go round in a
	/// circle.
	/// </summary>
	public interface IRelationshipRecursionShield
	{
		void AddRelationship(IRelationshipResolver resolver);
		bool WillCauseRecursiveAction(IRelationshipResolver resolver);
	}
}

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Marks a relationship that can create, read, update and delete the records across it.
	/// </summary>
	public interface IRelationshipCrudOps
	{
	}
}
