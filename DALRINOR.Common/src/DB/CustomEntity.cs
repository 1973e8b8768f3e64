using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using DALRINOR.Common.PCL;

namespace DALRINOR.Common.DB.PCL.CustomFields
{
	/// <summary>
	/// A record of a custom entity (or a model open to customization): its stored values, its
	/// custom-field values and its custom relationships.
	/// </summary>
	public interface ICustomEntityInstance : IDatabaseEntity, IInstanceDataEntity, INotifyPropertyChanged
	{
		bool HasCustomFields { get; }
		bool DisplayCustomFields { get; }
		bool AllowCustomization { get; set; }
		bool CustomFieldDefinitionChangeInProgress { get; }
		event EventHandler CustomFieldDataChanged;
		event EventHandler<CustomFieldsDefinitionChangedEventArgs> CustomFieldsDefinitionChanged;
		/// <summary>Called to edit the values of a lookup custom field.</summary>
		Action<object, CustomFieldForeignEntityEditEventArgs> EditCustomFieldLookup { get; set; }
		ICTTCommand EditCustomFields { get; }
		void SetRelationshipValue(IRelationshipResolver rel, object entity);
		object GetRelationshipValue(IRelationshipResolver rel);
		/// <summary>Keeps the key of a related record until the relationship is saved.</summary>
		void AddForeignIDValue(string foreignAttributeLeafKeyPropertyName, int itemID);
		IEnumerable<KeyValuePair<string, int>> ForeignIDBag { get; }
	}

	/// <summary>
	/// The lookup behind a lookup custom field, with its name and the set its values are stored in.
	/// </summary>
	public class CustomFieldForeignEntityEditEventArgs : EventArgs
	{
		public CustomFieldForeignEntityEditEventArgs(IEnhancedLookup<EnhancedLookupValue> lookup, string displayName, IDBSet dbSet)
		{
			Lookup = lookup;
			DisplayName = displayName;
			DBSet = dbSet;
		}

		public IEnhancedLookup<EnhancedLookupValue> Lookup { get; }
		public string DisplayName { get; }
		public IDBSet DBSet { get; }
	}

	/// <summary>
	/// The custom columns after a change of the custom-field definitions.
	/// </summary>
	public class CustomFieldsDefinitionChangedEventArgs : EventArgs
	{
		public CustomFieldsDefinitionChangedEventArgs(IEnumerable<ICustomColumn> columns)
		{
			Columns = columns;
		}

		public IEnumerable<ICustomColumn> Columns { get; }
	}

	/// <summary>
	/// A change of the custom-field definitions about to be applied inside Transaction.
	/// </summary>
	public class CustomFieldsDefinitionChangingEventArgs : EventArgs
	{
		public CustomFieldsDefinitionChangingEventArgs(IEnumerable<ICustomColumn> newColumns, IEnumerable<ICustomColumn> removedColumns,
			DbTransaction transaction, ICustomFieldHelper helper)
		{
			NewColumns = newColumns;
			RemovedColumns = removedColumns;
			Transaction = transaction;
			Helper = helper;
		}

		public IEnumerable<ICustomColumn> NewColumns { get; }
		public IEnumerable<ICustomColumn> RemovedColumns { get; }
		public DbTransaction Transaction { get; }
		public ICustomFieldHelper Helper { get; }
	}
}

namespace DALRINOR.Common.DB.PCL.CustomFields
{
	/// <summary>
	/// Marks a set whose Where can filter on custom fields.
	/// </summary>
	public interface ICustomFieldCompatibleLinq
	{
	}

	/// <summary>
	/// A value of a lookup custom field.
	/// </summary>
	public interface ICustomLookupValue : ILookupValue
	{
		string Abbreviation { get; }
	}

	/// <summary>
	/// The built-in custom-field types, by their ID.
	/// </summary>
	public enum CustomFieldTypes
	{
		Lookup = 1,
		WholeNumber = 2,
		Decimal = 3,
		ShortString = 4,
		LongNote = 6,
		Date = 7,
		YesNoFlag = 8
	}
}
