using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using System.ComponentModel;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// Holds the shared context; Initialize must run before any add-on model is created, or the
    /// constructor dereferences a null context.
    /// </summary>
    public class RoadCustomFieldsApp
    {
        public static RoadDBContext DBContext { get; private set; }

        public static void Initialize(IDBConnectionProvider connectionProvider)
        {
            DBContext = new RoadDBContext(connectionProvider);
        }
    }

    public class RoadDBContext : DBContext
    {
        public DBSet<RoadCustomFieldsAddOn> RoadCustomFields { get; set; }

        /// <summary>
        /// The connection provider's language service must be an ISQLLanguageService or this cast
        /// throws.
        /// </summary>
        public RoadDBContext(IDBConnectionProvider connectionProvider)
            : base(connectionProvider, (ISQLLanguageService)connectionProvider.LanguageService)
        {

        }
    }

    /// <summary>
    /// Maps the road segment table so user-defined fields can be attached to segments (their values
    /// are kept in ROAD_SegmentCustomFields).
    /// </summary>
    [DisplayName("Road")]
    [Table("ROAD_Segment", "dbo", IsDataCollectEditable = true)]
    public class RoadCustomFieldsAddOn : BaseModel<RoadCustomFieldsAddOn>, IAssociatedModel<RoadCustomFieldsAddOn>
    {
        public RoadCustomFieldsAddOn()
            : base(RoadCustomFieldsApp.DBContext.RoadCustomFields, null)
        {
            HasCustomFields = true;
            // Each instance subscribes to the shared helper's event and never unsubscribes, so the
            // helper keeps every instance alive.
            AllowCustomization = true;
            ((DBSetInternal<RoadCustomFieldsAddOn>)RoadCustomFieldsApp.DBContext.RoadCustomFields).CustomFieldHelper.CustomFieldsDefinitionChanging += CustomFieldHelper_CustomFieldsDefinitionChanging;

        }

        /// <summary>
        /// Re-raises the shared helper's event as this instance's own event.
        /// </summary>
        private void CustomFieldHelper_CustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
        {
            OnCustomFieldsDefinitionChanging(e);
        }

        [Browsable(false)]
        public override bool IsDirty
        {
            get
            {
                // Dirty when either the base fields or the custom field values changed.
                return base.IsDirty || base.CustomData.IsDirty;
            }
            // Setting clears or marks both parts together, then notifies binding and
            // IsDirtyChanged listeners.
            protected set
            {
                base.IsDirty = value;
                base.CustomData.IsDirty = value;
                OnPropertyChanged("IsDirty");
                OnIsDirtyChanged();
            }
        }

        public event System.EventHandler IsDirtyChanged;

        public void BeginEdit() { }

        /// <summary>
        /// Only clears the dirty flag; edited values are not rolled back.
        /// </summary>
        public void CancelEdit()
        {
            IsDirty = false;
        }

        public object DefaultModel(int assetID)
        {
            return new RoadCustomFieldsAddOn();
        }

        /// <summary>
        /// The custom fields of a segment have no name of their own: they are shown by the key of
        /// the segment they belong to.
        /// </summary>
        [Browsable(false)]
        public override string DisplayValue => ID.ToString();

        RoadCustomFieldsAddOn IAssociatedModel<RoadCustomFieldsAddOn>.DefaultModel(int assocationID)
        {
            return new RoadCustomFieldsAddOn();
        }

        /// <summary>
        /// Newest records by ID come first.
        /// </summary>
        public IEnumerable<RoadCustomFieldsAddOn> DefaultOrder(IEnumerable<RoadCustomFieldsAddOn> enumerable)
        {
            return enumerable.OrderByDescending(c => c.ID);
        }

        /// <summary>
        /// Saves first, then clears the dirty flag; if Save throws the model stays dirty.
        /// </summary>
        public void EndEdit()
        {
            Save();

            IsDirty = false;
        }

        /// <summary>
        /// No validation rules; always valid.
        /// </summary>
        public bool IsValid(out string reason)
        {
            reason = "";
            return true;
        }
        public event EventHandler<CustomFieldsDefinitionChangingEventArgs> CustomFieldsDefinitionChanging;
        protected virtual void OnCustomFieldsDefinitionChanging(CustomFieldsDefinitionChangingEventArgs e)
        {
            if (CustomFieldsDefinitionChanging != null)
                CustomFieldsDefinitionChanging(this, e);
        }
        protected virtual void OnIsDirtyChanged()
        {
            IsDirtyChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
