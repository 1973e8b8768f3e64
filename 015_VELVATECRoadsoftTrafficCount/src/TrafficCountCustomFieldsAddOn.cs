/*
 * Custom-field entity for TCOUNT_Station rows, built on CustomDataEntity and tied to the shared
 * context in TrafficCountCustomFieldsApp, so Initialize there must run before any instance is
 * constructed. The constructor turns custom fields on and subscribes to the context helper's
 * definition-changing event, which each instance re-raises to its own listeners. IsDirty combines
 * the entity's flag with its custom data's flag. Among the IAssociatedModel edit methods, EndEdit
 * saves and CancelEdit only clears the dirty flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.TrafficCount
{
    [DisplayName("TrafficCount")]
    [Table("TCOUNT_Station", "dbo", IsDataCollectEditable = true)]
    public class TrafficCountCustomFieldsAddOn : CustomDataEntity, IAssociatedModel<TrafficCountCustomFieldsAddOn>, INotifyPropertyChanged
    {
        /// <summary>
        /// Each <see cref="CustomDataEntity"/> that uses the <see cref="CustomDataEntity.CustomData"/>
        /// needs to have a corresponding <see cref="TrafficCountCustomFieldsApp"/>, that is used by the
        /// <see cref="CustomFieldDataObject"/>-classe.
        /// </summary>
        public TrafficCountCustomFieldsAddOn()
            : base(TrafficCountCustomFieldsApp.DBContext, TrafficCountCustomFieldsApp.DBContext.TrafficCountCustomFields)
        {
            HasCustomFields = true; // turn this on if you want ot use the CustomFields feature
            AllowCustomization = true;
            // Through this subscription the shared helper keeps a reference to every instance;
            // nothing here removes it.
            TrafficCountCustomFieldsApp.DBContext.TrafficCountCustomFields.CustomFieldHelper.CustomFieldsDefinitionChanging += new EventHandler<CustomFieldsDefinitionChangingEventArgs>(CustomFieldHelper_CustomFieldsDefinitionChanging);
        }

        [Browsable(false), Column("PRNo", SqlDbType.VarChar, 36)]
        public override string Guid
        {
            get
            {
                return base.Guid;
            }
            set
            {
                base.Guid = value;
            }
        }
        [Browsable(false)]
        public override bool IsDirty
        {
            get
            {
                // Dirty if either the entity's own fields or its custom data changed; setting the
                // flag writes both and then raises PropertyChanged and IsDirtyChanged.
                return base.IsDirty || base.CustomData.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
                base.CustomData.IsDirty = value;
                OnPropertyChanged("IsDirty");
                OnIsDirtyChanged();
            }
        }

        #region IAssociatedModel implementation

        public void BeginEdit()
        {
        }
        public void CancelEdit()
        {
            // Clears the dirty flags without restoring earlier values.
            IsDirty = false;
        }

        public object DefaultModel(int assetID)
        {
            return new TrafficCountCustomFieldsAddOn();
        }

        TrafficCountCustomFieldsAddOn IAssociatedModel<TrafficCountCustomFieldsAddOn>.DefaultModel(int assocationID)
        {
            return new TrafficCountCustomFieldsAddOn();
        }

        public IEnumerable<TrafficCountCustomFieldsAddOn> DefaultOrder(
            IEnumerable<TrafficCountCustomFieldsAddOn> enumerable)
        {
            // Orders by ID descending, so ID 7 comes before ID 3.
            return enumerable.OrderByDescending(c => c.ID);
        }

        public void EndEdit()
        {
            // Save runs before the flags are cleared, so if Save throws, the flags stay set.
            Save();
            IsDirty = false;
        }

        public bool IsValid(out string reason)
        {
            // Every instance is reported valid, with an empty reason.
            reason = "";
            return true;
        }
        #endregion

        public event EventHandler IsDirtyChanged;

        private void CustomFieldHelper_CustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
        {
            OnCustomFieldsDefinitionChanging(e);
        }

        public event EventHandler<CustomFieldsDefinitionChangingEventArgs> CustomFieldsDefinitionChanging;

        protected virtual void OnCustomFieldsDefinitionChanging(CustomFieldsDefinitionChangingEventArgs e)
        {
            var handler = CustomFieldsDefinitionChanging;
            if (handler != null) handler(this, e);
        }
        protected virtual void OnIsDirtyChanged()
        {
            var handler = IsDirtyChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }

}
