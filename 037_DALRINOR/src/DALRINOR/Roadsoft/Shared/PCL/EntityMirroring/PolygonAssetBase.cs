/*
 * Adds polygon location handling to network assets: the location is stored in the inherited
 * LinearReference slot and exposed, typed, as PolygonReference. The setter moves a PropertyChanged
 * subscription to each new reference, so its changes are raised as IsLinearReferenced
 * notifications, and that read-only property is derived from the reference. Save, Delete and
 * database initialization each act on the reference as well as the base.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public abstract class PolygonAssetBase<T, TProject, TWorkOrder, TInspection> : NetworkAssetBase<T, TProject, TWorkOrder, TInspection>, IPolygonAsset
        where T : PolygonAssetBase<T, TProject, TWorkOrder, TInspection>, INetworkAsset, IMirrorableShapeEntity, new()
            where TProject : ProjectBase<TProject>, new()
            where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
            where TInspection : InspectionBase<TInspection, TWorkOrder>, new()
    {
        public override void Delete()
        {
            // The polygon reference is deleted before the asset itself, whereas Save runs in the
            // opposite order, base first.
            this.PolygonReference.Delete();

            base.Delete();
        }

        #region INetworkAsset Members

        [ReadOnly]
        [Browsable(false)]
        [SubCategoryModel("PolygonReferenceCategoryName", false)]
        [Foreign("3FE39F68-295D-42A1-BF08-8FE7CE371705", "PolygonReference", LeafKeyPropertyName = "AssetID", OneToOneForeignColumnName = "AssetID", CreateForeignKey = false, Actions = ForeignAttribute.RelationalAction.Fill)]
        public PolygonReference PolygonReference
        {
            get
            {
                // A non-null value in the base slot that is not a PolygonReference makes this cast
                // throw InvalidCastException.
                return (PolygonReference)base.LinearReference;
            }

            set
            {
                // Unsubscribe from the old reference first, so a replaced reference no longer
                // raises notifications on this asset.
                if (base.LinearReference != null)
                {
                    LinearReference.PropertyChanged -= LinearReference_PropertyChanged;
                }

                base.LinearReference = value;

                if (base.LinearReference != null)
                {
                    LinearReference.PropertyChanged += LinearReference_PropertyChanged;
                }
            }
        }

        [Browsable(false)]
        [View(ViewType.PropertyGridGroup, PropertyGridAppendRule.None, 3d)]
        public string PolygonReferenceCategoryName { get; set; } = "";

        #endregion

        protected PolygonAssetBase(RoadsoftShapeDBSet<T> dbSet)
            : base(dbSet)
        {
            // Assigning through the setter also subscribes this asset to the default reference's
            // changes.
            this.PolygonReference = PolygonReference.DefaultValue;
        }
        public override void DatabaseStateInitialized()
        {
            // Both values come from the set's layer type, e.g. a layer type named "Culvert" gives
            // the category name "Culvert Location".
            PolygonReferenceCategoryName = _RSDBSet.RoadsoftLayerType.Name + " Location";
            this.PolygonReference.LayerTypeID = _RSDBSet.RoadsoftLayerType.ID;

            base.DatabaseStateInitialized();
        }
        public override void Save()
        {
            base.Save();

            PolygonReference.Save();
        }

        [ReadOnly]
        [DisplayName("Is Linear Referenced")]
        [Abbreviation("LinRefd")]
        [Column("IsLinearReferenced", SqlDbType.Bit)]
        [Display(Order = 20)]
        [System.ComponentModel.Description("Indicates whether the asset is linear referened (associated with a road, intersection, and milepoint) or not.")]
        [BooleanDisplayStrings("Yes", "No", false)]
        public override bool IsLinearReferenced
        {
            get
            {
                return this.PolygonReference.HasLinearReference;
            }
            // Assignments are ignored; the value always follows
            // PolygonReference.HasLinearReference.
            set
            {
            }
        }
        private void LinearReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the reference, whatever its name, is reported as a change to
            // IsLinearReferenced.
            OnPropertyChanged("IsLinearReferenced");
        }
    }
}
