using System;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// A record of a custom entity: it has no properties of its own, so its custom relationships
	/// are kept by relationship name and its custom fields in CustomData.
	/// </summary>
	public class CustomEntityInstance : DatabaseEntity, ICustomEntityInstance
	{
		/// <summary>
		/// Keyed by relationship name, so setting the same name again replaces the earlier entity.
		/// </summary>
		private readonly Dictionary<string, object> _Relationships = new Dictionary<string, object>();
		/// <summary>
		/// A list rather than a map: the same property name may be added more than once, and every
		/// pair is kept in the order added.
		/// </summary>
		private readonly List<KeyValuePair<string, int>> _ForeignIDs = new List<KeyValuePair<string, int>>();
		private ICustomFieldTableInstance _CustomData;

		public CustomEntityInstance()
		{
			// DBSet is read when the command runs, not when it is built, so it may be set after
			// construction.
			EditCustomFields = new WinCommand(async o => await DBSet.CustomFieldHelper.EditCustomFields());
		}

		public event EventHandler CustomFieldDataChanged;

		public event EventHandler<CustomFieldsDefinitionChangedEventArgs> CustomFieldsDefinitionChanged;

		public ICustomFieldTableInstance CustomData
		{
			get => _CustomData;
			set
			{
				_CustomData = value;
				// Raised on every set, even when the same instance or null is set again.
				CustomFieldDataChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Without a DBSet or a helper, the record counts as having no custom fields.
		/// </summary>
		public bool HasCustomFields => DBSet?.CustomFieldHelper?.HasCustomFields ?? false;

		public bool DisplayCustomFields => HasCustomFields && AllowCustomization;

		public bool AllowCustomization { get; set; } = true;

		public bool CustomFieldDefinitionChangeInProgress { get; private set; }

		public Action<object, CustomFieldForeignEntityEditEventArgs> EditCustomFieldLookup { get; set; }

		public ICTTCommand EditCustomFields { get; }

		public IEnumerable<KeyValuePair<string, int>> ForeignIDBag => _ForeignIDs;

		/// <summary>
		/// A relationship never set reads as null, the same as one set to null.
		/// </summary>
		public object GetRelationshipValue(IRelationshipResolver rel) =>
			_Relationships.TryGetValue(rel.InputData.RelationshipName, out object value) ? value : null;

		public void SetRelationshipValue(IRelationshipResolver rel, object entity)
		{
			_Relationships[rel.InputData.RelationshipName] = entity;
			// The relationship name is raised as the property name, so bindings on that name
			// refresh.
			OnPropertyChanged(rel.InputData.RelationshipName);
		}

		public void AddForeignIDValue(string foreignAttributeLeafKeyPropertyName, int itemID) =>
			_ForeignIDs.Add(new KeyValuePair<string, int>(foreignAttributeLeafKeyPropertyName, itemID));

		/// <summary>Passes a change of the custom-field definitions on to the listeners.</summary>
		protected void OnCustomFieldsDefinitionChanged(CustomFieldsDefinitionChangedEventArgs e)
		{
			// True only while the handlers run. The finally block clears it even if a handler
			// throws, so listeners can tell a definition change from an ordinary edit.
			CustomFieldDefinitionChangeInProgress = true;
			try
			{
				CustomFieldsDefinitionChanged?.Invoke(this, e);
			}
			finally
			{
				CustomFieldDefinitionChangeInProgress = false;
			}
		}
	}
}
