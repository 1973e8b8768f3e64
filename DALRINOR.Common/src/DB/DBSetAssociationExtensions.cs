using System;
using System.Reflection;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// The sets that hold the records an entity's relationship properties refer to.
	/// </summary>
	public static class DBSetAssociationExtensions
	{
		/// <summary>
		/// The set of the records that the property of the set's entity type holds (for a list
		/// property, the set of its items), taken from the same storage context.
		/// </summary>
		public static IDBSet GetAssociatedDBSet(this IDBSet dbSet, PropertyInfo propertyInfo)
		{
			IRelationshipResolver relationship;
			if (!dbSet.EntityInitializer.TryGetRelationship(propertyInfo, out relationship))
			{
				throw new ArgumentException("'" + propertyInfo.Name + "' is no relationship of " + dbSet.EntityInitializer.Type.Name + ".", "propertyInfo");
			}
			return dbSet.DBContext.GetDBSet(relationship.ForeignInitializer);
		}
	}
}
