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

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// Holds the shared context; Initialize must run before any add-on model is created, or the
    /// constructor dereferences a null context.
    /// </summary>
    public class PointMarkCustomFieldsApp
    {
        public static PointMarkDBContext DBContext { get; private set; }

        public static void Initialize(IDBConnectionProvider connectionProvider)
        {
            DBContext = new PointMarkDBContext(connectionProvider);
        }
    }

    public class PointMarkDBContext : DBContext
    {
        public DBSet<PointMarkCustomFieldsAddOn> PointMarkCustomFields { get; set; }

        /// <summary>
        /// The connection provider's language service must be an ISQLLanguageService or this cast
        /// throws.
        /// </summary>
        public PointMarkDBContext(IDBConnectionProvider connectionProvider)
            : base(connectionProvider, (ISQLLanguageService)connectionProvider.LanguageService)
        {

        }
    }

    /// <summary>
    /// Maps the point marking table (dbo.PMARK_Point) so user-defined fields can be attached to
    /// point markings (their values are kept in PMARK_PointCustomFields).
    /// </summary>
    [DisplayName("Point Pavement Marking")]
    [Table("PMARK_Point", "dbo", IsDataCollectEditable = true)]
    public class PointMarkCustomFieldsAddOn : BaseModel<PointMarkCustomFieldsAddOn>, IAssociatedModel<PointMarkCustomFieldsAddOn>
    {
        public PointMarkCustomFieldsAddOn()
            : base(PointMarkCustomFieldsApp.DBContext.PointMarkCustomFields, null)
        {
            HasCustomFields = true;
            // Each instance subscribes to the shared helper's event and never unsubscribes, so the
            // helper keeps every instance alive.
            AllowCustomization = true;
            ((DBSetInternal<PointMarkCustomFieldsAddOn>)PointMarkCustomFieldsApp.DBContext.PointMarkCustomFields).CustomFieldHelper.CustomFieldsDefinitionChanging += CustomFieldHelper_CustomFieldsDefinitionChanging;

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
            return new PointMarkCustomFieldsAddOn();
        }

        /// <summary>
        /// The custom fields of a point marking have no name of their own: they are shown by the key
        /// of the marking they belong to.
        /// </summary>
        [Browsable(false)]
        public override string DisplayValue => ID.ToString();

        PointMarkCustomFieldsAddOn IAssociatedModel<PointMarkCustomFieldsAddOn>.DefaultModel(int assocationID)
        {
            return new PointMarkCustomFieldsAddOn();
        }

        /// <summary>
        /// Newest records by ID come first.
        /// </summary>
        public IEnumerable<PointMarkCustomFieldsAddOn> DefaultOrder(IEnumerable<PointMarkCustomFieldsAddOn> enumerable)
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
