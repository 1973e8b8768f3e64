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

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// Holds the shared context; Initialize must run before any add-on model is created, or the
    /// constructor dereferences a null context.
    /// </summary>
    public class SignCustomFieldsApp
    {
        public static SignCustomFieldsDBContext DBContext { get; private set; }

        public static void Initialize(IDBConnectionProvider connectionProvider)
        {
            DBContext = new SignCustomFieldsDBContext(connectionProvider);
        }
    }

    public class SignCustomFieldsDBContext : DBContext
    {
        public DBSet<SignCustomFieldsAddOn> SignCustomFields { get; set; }

        /// <summary>
        /// The connection provider's language service must be an ISQLLanguageService or this cast
        /// throws.
        /// </summary>
        public SignCustomFieldsDBContext(IDBConnectionProvider connectionProvider)
            : base(connectionProvider, (ISQLLanguageService)connectionProvider.LanguageService)
        {

        }
    }

    /// <summary>
    /// Maps the sign table (dbo.SIGN) so user-defined fields can be attached to signs (their values are
    /// kept in SIGNCustomFields).
    /// </summary>
    [DisplayName("Sign")]
    [Table("SIGN", "dbo", IsDataCollectEditable = true)]
    public class SignCustomFieldsAddOn : BaseModel<SignCustomFieldsAddOn>, IAssociatedModel<SignCustomFieldsAddOn>
    {
        public SignCustomFieldsAddOn()
            : base(SignCustomFieldsApp.DBContext.SignCustomFields, null)
        {
            HasCustomFields = true;
            // Each instance subscribes to the shared helper's event and never unsubscribes, so the
            // helper keeps every instance alive.
            AllowCustomization = true;
            ((DBSetInternal<SignCustomFieldsAddOn>)SignCustomFieldsApp.DBContext.SignCustomFields).CustomFieldHelper.CustomFieldsDefinitionChanging += CustomFieldHelper_CustomFieldsDefinitionChanging;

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
            return new SignCustomFieldsAddOn();
        }

        /// <summary>
        /// The custom fields of a sign have no name of their own: they are shown by the key of
        /// the sign they belong to.
        /// </summary>
        [Browsable(false)]
        public override string DisplayValue => ID.ToString();

        SignCustomFieldsAddOn IAssociatedModel<SignCustomFieldsAddOn>.DefaultModel(int assocationID)
        {
            return new SignCustomFieldsAddOn();
        }

        /// <summary>
        /// Newest records by ID come first.
        /// </summary>
        public IEnumerable<SignCustomFieldsAddOn> DefaultOrder(IEnumerable<SignCustomFieldsAddOn> enumerable)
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

    /// <summary>
    /// Holds the shared context; Initialize must run before any add-on model is created, or the
    /// constructor dereferences a null context.
    /// </summary>
    public class SupportCustomFieldsApp
    {
        public static SupportCustomFieldsDBContext DBContext { get; private set; }

        public static void Initialize(IDBConnectionProvider connectionProvider)
        {
            DBContext = new SupportCustomFieldsDBContext(connectionProvider);
        }
    }

    public class SupportCustomFieldsDBContext : DBContext
    {
        public DBSet<SupportCustomFieldsAddOn> SupportCustomFields { get; set; }

        /// <summary>
        /// The connection provider's language service must be an ISQLLanguageService or this cast
        /// throws.
        /// </summary>
        public SupportCustomFieldsDBContext(IDBConnectionProvider connectionProvider)
            : base(connectionProvider, (ISQLLanguageService)connectionProvider.LanguageService)
        {

        }
    }

    /// <summary>
    /// Maps the support table (dbo.SIGN_Support) so user-defined fields can be attached to supports (their values are
    /// kept in SIGN_SupportCustomFields).
    /// </summary>
    [DisplayName("Support")]
    [Table("SIGN_Support", "dbo", IsDataCollectEditable = true)]
    public class SupportCustomFieldsAddOn : BaseModel<SupportCustomFieldsAddOn>, IAssociatedModel<SupportCustomFieldsAddOn>
    {
        public SupportCustomFieldsAddOn()
            : base(SupportCustomFieldsApp.DBContext.SupportCustomFields, null)
        {
            HasCustomFields = true;
            // Each instance subscribes to the shared helper's event and never unsubscribes, so the
            // helper keeps every instance alive.
            AllowCustomization = true;
            ((DBSetInternal<SupportCustomFieldsAddOn>)SupportCustomFieldsApp.DBContext.SupportCustomFields).CustomFieldHelper.CustomFieldsDefinitionChanging += CustomFieldHelper_CustomFieldsDefinitionChanging;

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
            return new SupportCustomFieldsAddOn();
        }

        /// <summary>
        /// The custom fields of a support have no name of their own: they are shown by the key of
        /// the support they belong to.
        /// </summary>
        [Browsable(false)]
        public override string DisplayValue => ID.ToString();

        SupportCustomFieldsAddOn IAssociatedModel<SupportCustomFieldsAddOn>.DefaultModel(int assocationID)
        {
            return new SupportCustomFieldsAddOn();
        }

        /// <summary>
        /// Newest records by ID come first.
        /// </summary>
        public IEnumerable<SupportCustomFieldsAddOn> DefaultOrder(IEnumerable<SupportCustomFieldsAddOn> enumerable)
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
