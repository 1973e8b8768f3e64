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
		bool CustomFieldDefinitionChangeInProgress { get; }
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
		public CustomFieldsDefinitionChangedEventArgs(IEnumerable<ICustomColumn> newColumns)
		{
			NewColumns = newColumns;
		}

		/// <summary>The columns added by the change.</summary>
		public IEnumerable<ICustomColumn> NewColumns { get; }
	}

	/// <summary>
	/// A change of the custom-field definitions about to be applied inside Transaction.
	/// </summary>
	public class CustomFieldsDefinitionChangingEventArgs : EventArgs
	{
		/// <summary>
		/// The columns added and removed, the transaction they are changed in (none outside one)
		/// and the custom field helper of the set whose fields they are (argumentManager).
		/// </summary>
		public CustomFieldsDefinitionChangingEventArgs(IEnumerable<ICustomColumn> newColumns, IEnumerable<ICustomColumn> removedColumns,
			DbTransaction transaction = null, ICustomFieldHelper argumentManager = null)
		{
			NewColumns = newColumns;
			RemovedColumns = removedColumns;
			Transaction = transaction;
			Helper = argumentManager;
		}

		public IEnumerable<ICustomColumn> NewColumns { get; }
		public IEnumerable<ICustomColumn> RemovedColumns { get; }
		public DbTransaction Transaction { get; }
		public ICustomFieldHelper Helper { get; }
		/// <summary>Transaction and Helper under the names the filter and legend field code reads.</summary>
		public DbTransaction DBTransaction => Transaction;
		public ICustomFieldHelper CustomFieldHelper => Helper;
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
		YesNoFlag = 8,
		/// <summary>The built-in Lookup type (ID 1) by the name the filter and legend code gives it.</summary>
		BuiltInLookup = Lookup,
		/// <summary>The lookup type of a custom field, by the name the entity-mirroring filter gives it.</summary>
		CustomLookup = Lookup,
		/// <summary>The lookup type, by the names the culvert and sidewalk custom fields give a field that refers to a lookup table (chosen aliases).</summary>
		ForeignKey = Lookup, LookupValueCustomField = Lookup,
		/// <summary>The lookup type, by the name 015's custom fields give a field that refers to a lookup table.</summary>
		ForeignEntity = Lookup,
		SingleEntity = Lookup, // the name 034's custom fields give a field that refers to one lookup entry (chosen alias)
		ForiegnEntity = Lookup // the spelling the linear marking custom fields use
	}
}
