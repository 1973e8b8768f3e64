using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// Reads an entity type's mapping from its attributes: [Column] properties are columns, the
	/// [Key] column is the primary key (an identity column unless [Identity(false)] says
	/// otherwise), [Foreign] properties are related entities, [ForeignLookup] properties lookup
	/// values and [ViewCalculatedColumn] properties columns of the entity's view. Properties that
	/// carry an attribute registered in EntityMirrorParserConfiguration are skipped.
	/// </summary>
	internal static class EntityMirrorParser
	{
		/// <param name="includeInherited">
		/// False when a base type has a table of its own: then only the properties declared on the
		/// type itself are read, and the key (which links the two tables).
		/// </param>
		public static void ParseEntityDefinition(Type type, out KeyValuePair<PropertyInfo, ColumnAttribute> primaryKey,
			Dictionary<PropertyInfo, ColumnAttribute> columns, Dictionary<string, PropertyInfo> columnNames,
			Dictionary<string, ColumnAttribute> constraintColumns, out bool keyIsIdentity, List<PropertyInfo> foreignObjects,
			bool includeInherited, List<PropertyInfo> lookupObjects, Dictionary<PropertyInfo, ViewCalculatedColumnAttribute> viewCalculated)
		{
			primaryKey = new KeyValuePair<PropertyInfo, ColumnAttribute>(null, null);
			keyIsIdentity = false;

			foreach (PropertyInfo pi in MappedProperties(type))
			{
				if (EntityMirrorParserConfiguration.ExcludedFromParseAttributes.Any(a => pi.GetCustomAttribute(a) != null))
				{
					continue;
				}

				bool isKey = pi.GetCustomAttribute<KeyAttribute>() != null;
				if (!includeInherited && !isKey && pi.DeclaringType != type)
				{
					continue;
				}

				ColumnAttribute column = pi.GetCustomAttribute<ColumnAttribute>();
				if (column != null)
				{
					columns[pi] = column;
					columnNames[column.ColumnName] = pi;
					if (isKey && primaryKey.Key == null)
					{
						primaryKey = new KeyValuePair<PropertyInfo, ColumnAttribute>(pi, column);
						keyIsIdentity = pi.GetCustomAttribute<IdentityAttribute>()?.IsIdentity ?? false;
						constraintColumns["PK_" + type.Name] = column;
					}
				}
				else if (pi.GetCustomAttribute<ForeignAttribute>() != null)
				{
					foreignObjects.Add(pi);
				}
				else if (pi.GetCustomAttribute<ForeignLookupAttribute>() != null)
				{
					lookupObjects.Add(pi);
				}

				ViewCalculatedColumnAttribute calculated = pi.GetCustomAttribute<ViewCalculatedColumnAttribute>();
				if (calculated != null)
				{
					viewCalculated[pi] = calculated;
				}
			}

			if (primaryKey.Key == null)
			{
				throw new EntityConfigurationException("No [Key] column found on " + type.FullName + ".");
			}
		}

		/// <summary>The instance properties of the type; of a property redeclared with new, the most derived one.</summary>
		private static IEnumerable<PropertyInfo> MappedProperties(Type type)
		{
			return type.GetRuntimeProperties()
				.Where(pi => !(pi.GetMethod ?? pi.SetMethod).IsStatic && pi.GetIndexParameters().Length == 0)
				.GroupBy(pi => pi.Name)
				.Select(g => g.OrderByDescending(pi => Depth(pi.DeclaringType)).First());
		}

		private static int Depth(Type type)
		{
			int depth = 0;
			for (Type t = type; t != null; t = t.BaseType)
			{
				depth++;
			}

			return depth;
		}
	}
}
