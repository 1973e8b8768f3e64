/*
 * Provides the base for point network assets, whose location is the LinearReference viewed as a
 * PointReference. The asset's linear-referenced state is read from that reference. Initialization
 * sets the layer-specific category heading and layer type ID before running the base
 * initialization. Delete removes the point reference before the asset and its children. Save
 * writes the asset first and the point reference after it, unlike the linear variant.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Base class for all Roadsoft Desktop Point Asset Types.
    /// </summary>
    public abstract class PointAssetBase<T, TProject, TWorkOrder, TInspection>
        : NetworkAssetBase<T, TProject, TWorkOrder, TInspection>
          , IPointAsset<TProject, TWorkOrder, TInspection>
        where TProject : ProjectBase<TProject>, new()
        where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
        where TInspection : InspectionBase<TInspection, TWorkOrder>, new()
        where T : MirrorableShapeBaseModel<T>, INetworkAsset, IMirrorableShapeEntity, new()
    {
        //======== Public Properties ==================================================================

        #region Public Properties



        /// <summary>
        /// Indicate whether the asset is linear referenced or not.
        /// </summary>
        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [DisplayName("Is Linear Referenced")]
        [Abbreviation("LinRefd")]
        [Column("IsLinearReferenced", SqlDbType.Bit)]
        [Display(Order=1)]
        [Description("Indicates whether the asset is linear referenced (associated with a road, intersection, and milepoint) or not.")]
        [BooleanDisplayStrings("Yes", "No", false)]
        public override bool IsLinearReferenced
        {
            get
            {
                // The value is derived from the point reference, and the setter below ignores
                // assignments.
                return PointReference.HasLinearReference;
            }

            set
            {
            }
        }
        #endregion

        #region External VIEW Properties

        /// <summary>
        /// A display heading that stays null until DatabaseStateInitialized fills it in.
        /// </summary>
        [Browsable(false),
         View(ViewType.JustTitle)]
        public string PointReferenceCategoryName
        { get; set; }

        #endregion

        protected PointAssetBase(RoadsoftShapeDBSet<T> dbSet) : base(dbSet)
        {
        }
        public override void DatabaseStateInitialized()
        {
            PointReferenceCategoryName = _RSDBSet.RoadsoftLayerType.Name + " Location";
            PointReference.LayerTypeID = _RSDBSet.RoadsoftLayerType.ID;
            base.DatabaseStateInitialized();
        }
        public override void Delete()
        {
            PointReference.Delete();
            base.Delete();
        }

        #region Shape Rendering

        /// <summary>
        /// Linear Reference - Navigatable Property
        /// </summary>
        public virtual PointReference PointReference
        {
            get
            {
                // The shared LinearReference is cast to PointReference. The setter stores the
                // value without attaching any change subscription.
                return (PointReference)LinearReference;
            }
            set
            {
                LinearReference = value;
            }
        }
        public override void Save()
        {
            // The base save runs before the point reference is written.
            base.Save();
            PointReference.Save();
        }


        #endregion
    }
}
