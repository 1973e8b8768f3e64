/*
 * Saves an entity's current values as defaults in an IDBSetSettings store and writes them back
 * onto an entity later. Each key is "Default" plus the column name, so a column named Status uses
 * DefaultStatus. Both methods cover three groups: plain columns that are browsable, not read-only
 * and included in defaults; the first column of each relationship held in the host table; and the
 * custom columns of instance-data entities. ApplyDefaultValues converts stored values back to
 * property types, and it resolves relationship ids by loading the foreign set's rows.
 */
using System;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
	public static class DefaultableHelper
	{
		public static void SaveDefaultable<T>(IDefaultableType defaultValues, IDBSetSettings settings, DBSetInternal<T> dbSet) where T : IEntityModel, new()
		{
			foreach (var keyValuePair in dbSet.EntityInitializer.ColumnAttributes)
			{
				if (keyValuePair.Key.IsBrowsable() && !keyValuePair.Key.IsReadOnly() && keyValuePair.Key.IsDefaultIncluded())
					settings.SetValue("Default" + keyValuePair.Value.Name, keyValuePair.Key.GetValue(defaultValues));
			}

			var foreignEntities = dbSet.EntityInitializer.RelationshipResolvers.Where(fr => fr.RelData.HasForeignColumnsInHostTable);

			foreach (var foreignEntity in foreignEntities)
			{
				IEntityModel relationshipValue = (IEntityModel)foreignEntity.GetRelationshipValue(defaultValues);
				var columnAttribute = foreignEntity.RelData.RelationshipColumns.First();
				// A null relationship is saved as 0, and ApplyDefaultValues treats any id of 0 or
				// below as having no default.
				settings.SetValue("Default" + columnAttribute.Name, relationshipValue?.ID ?? 0);
			}

			if (defaultValues is IInstanceDataEntity dv)
			{
				foreach (var column in dv.CustomData.CustomColumns)
				{
					if (column.CustomType.IsForeignEntity)
					{
						// Foreign-entity custom columns go through ImitationTypeToDBColumnValue
						// before being stored; other custom columns store the raw value.
						settings.SetValue("Default" + column.Name, column.CustomType.ImitationTypeToDBColumnValue(dv.CustomData.FieldInstanceForColumn(column).ValueAsObject));
					}
					else
					{
						settings.SetValue("Default" + column.Name, dv.CustomData.FieldInstanceForColumn(column).ValueAsObject);
					}
				}
			}
		}

		public static void ApplyDefaultValues<T>(IDefaultableType defaultValues, IDBSetSettings settings, DBSetInternal<T> dbSet) where T : IEntityModel, new()
		{
			foreach (var keyValuePair in dbSet.EntityInitializer.ColumnAttributes)
			{
				if (keyValuePair.Key.IsBrowsable() && !keyValuePair.Key.IsReadOnly() && keyValuePair.Key.IsDefaultIncluded())
				{
					var defaultValue = settings.GetValue("Default" + keyValuePair.Value.Name, keyValuePair.Key.GetValue(defaultValues));
					// Taken before conversion, because DefaultValueHasData judges the stored text.
					var strWarn2 = defaultValue.ToSafeString();

					// Enums and bools are converted through int. For example, stored "2" becomes
					// enum value 2, and "1" becomes true. Text such as "True" cannot become int,
					// so it throws FormatException.
					if (defaultValue != null && defaultValue.GetType() != keyValuePair.Key.PropertyType)
					{
						if (keyValuePair.Key.PropertyType.GetTypeInfo().IsEnum)
						{
							defaultValue = Convert.ChangeType(defaultValue, typeof(int));
							defaultValue = Enum.ToObject(keyValuePair.Key.PropertyType, defaultValue);
						}
						else if (keyValuePair.Key.PropertyType == typeof(bool))
						{
							defaultValue = Convert.ChangeType(defaultValue, typeof(int));
							defaultValue = ((int)defaultValue != 0);
						}
						else
						{
							defaultValue = Convert.ChangeType(defaultValue, keyValuePair.Key.PropertyType);
						}
					}

					// A zero, empty or 1 January 1900 value leaves the property unchanged instead
					// of overwriting it.
					if (DefaultValueHasData(strWarn2)) keyValuePair.Key.SetValue(defaultValues, defaultValue);
				}
			}

			var foreignEntities = dbSet.EntityInitializer.RelationshipResolvers.Where(fr => fr.RelData.HasForeignColumnsInHostTable);

			foreach (var foreignEntity in foreignEntities)
			{
				IEntityModel relationshipValue = (IEntityModel)foreignEntity.GetRelationshipValue(defaultValues);
				var columnAttribute = foreignEntity.RelData.RelationshipColumns.First();
				// For a positive id, the method loads every row of the foreign set and casts each
				// to LookupValue. If no row has that id, the first row is used, and First throws
				// on an empty set.
				int id = (int)Convert.ChangeType(settings.GetValue("Default" + columnAttribute.Name, relationshipValue?.ID ?? 0), typeof(int));
				if (id > 0)
				{
					var foreignSet = dbSet.DBContext.GetDBSet(foreignEntity.ForeignInitializer);
					var foreignList = foreignSet.Retrieve().Select(ob => (LookupValue)ob);
					LookupValue lv = foreignList.FirstOrDefault(it => it.ID == id);
					if (lv != null)
						foreignEntity.SetRelationshipValue(defaultValues, lv);
					else
						foreignEntity.SetRelationshipValue(defaultValues, foreignList.First());
				}
			}

			if (defaultValues is IInstanceDataEntity dv)
			{
				foreach (var column in dv.CustomData.CustomColumns)
				{
					var instanceDataForColumn = dv.CustomData.FieldInstanceForColumn(column);
					// The cast requires CustomData to be a CustomFieldTableInstance; other
					// implementations throw InvalidCastException.
					var eventArgs = ((CustomFieldTableInstance)dv.CustomData).TryLoadCustomFieldLookupEditEventArgs(column);
					column.CustomType.LoadDefaultFromSettings(settings, column, instanceDataForColumn, eventArgs);
				}
			}
		}

		/// <summary>
		/// Parsing uses the current culture. Date parsing is tried first, so text that parses as a
		/// date is judged only by the 1900-01-01 check, even if it is also numeric.
		/// </summary>
		private static bool DefaultValueHasData(string val)
		{
			if (DateTime.TryParse(val, out DateTime time))
			{
				if (time.Year == 1900 && time.Month == 1 && time.Day == 1)
					return false;
			}
			else if (double.TryParse(val, out double d))
			{
				if (d == 0)
					return false;
			}
			else if (val.Length == 0)
			{
				return false;
			}

			return true;
		}
	}
}
