/*
 * Declares the drainage structure entity on top of WaterPointAssetBase, typed with its own
 * project, work order, inspection and pipe classes. Class attributes give its table, map layer and
 * network role. It overrides Type and PointReference only to add lookup and relationship metadata,
 * and it implements the edit, default-model and ordering members its model interfaces ask for.
 * CancelEdit reverts through the DBSet while EndEdit saves. Two nested redirect classes tie the
 * hosted lookup values to their property names.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.View.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
	[Table("DrainageStructure", "Stormwater01", TableAttribute.InheritanceRule.Base, IsDataCollectEditable = true)]
	[DisplayName("Drainage Structure")]
	[MapShapeLayer(typeof(DrainageStructure.DrainageStructureMapLayer), ImageSource = "stormwater", LinearReferenceType = LinearReferenceType.PointType, AllowGeoReferenceOnly = true)]
	[LinearNetworkComponent(1)]
	public sealed partial class DrainageStructure : 
		WaterPointAssetBase<DrainageStructure, DrainageStructureProject, DrainageStructureWorkOrder, DrainageStructureInspection, DrainageStructurePipe>,
		ILinkableNode, IDatabaseEntity, IDisplayModel, IEntityModel, IAssociatedModel<DrainageStructure>, IAssociatedModel, IDatabaseModelService
	{
        #region Constants

        /// <summary>
        /// Passed twice into the map layer defaults.
        /// </summary>
        private const string NAME = "Drainage Structure";

        #endregion Constants

		#region Properties

        #region Public

        /// <summary>
        /// Only adds metadata: storage stays in base.Type, and the shared TypesLookup supplies the
        /// choices.
        /// </summary>
        [Display(Order = 0)]
		[ForeignLookup("_StructureType")]
		[Parent(nameof(StructureFeatures))]
		[Abbreviation("Struct Type")]
        [LookupProperty(nameof(TypesLookup), true)]
        [DisplayName("Structure Type")]
		[Description("The type of drainage structure.")]
		[View(ViewType.ListDetail)]
        [RoadsoftLabelField]
        public override EntityHostedLookupValue<DrainageStructure, TypeRedirect> Type
		{
			get => base.Type;
			set => base.Type = value;
		}

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [SubCategoryModel("PointReferenceCategoryName")]
        [Browsable(false)]
        [ForeignAttribute("ShapeReferenceRelationship", nameof(PointReference), ForeignAttribute.TableAttributeSource.Foreign, Actions = ForeignAttribute.RelationalAction.Update, CreateForeignKey = false, Features = ForeignAttribute.RelationshipFeature.RoadsoftNetworkForeignKey | ForeignAttribute.RelationshipFeature.NetworkGeographicNavigation)]
        [TwoKey(nameof(ID), "AssetID", "38", "LayerTypeID", true, true, false, true)]
        public override PointReference PointReference
        {
            get
            {
                // On the first read of a new structure, a PointReference on the Road network is
                // assigned to LinearReference before base.PointReference is returned.
                if (LinearReference == null)
                    LinearReference = new PointReference(RoadsoftNetwork.Road);
                return base.PointReference;
            }
            set => base.PointReference = value;
        }

        #endregion

        #endregion---Properties

        /// <summary>
        /// Like the pipe and the basin, the structure is given its shape set from App.DrainageStructure.
        /// </summary>
        public DrainageStructure() : base(App.DrainageStructure.DBContext.DrainageStructure)
        {
        }

        #region Methods

        #region Public

        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
            // Reverting through _DBSet must come before clearing IsDirty; clearing only the flag
            // would leave the edited values in place while marking them unchanged.
            _DBSet.Revert(this);
            IsDirty = false;
        }

        public void EndEdit()
        {
            // Ending an edit commits at once through Save.
            Save();
        }

        /// <summary>
        /// Both overloads ignore the association ID and return a new structure; the explicit one
        /// serves the typed IAssociatedModel interface.
        /// </summary>
        public object DefaultModel(int assocationID) => new DrainageStructure();
        DrainageStructure IAssociatedModel<DrainageStructure>.DefaultModel(int assocationID) => new DrainageStructure();

        /// <summary>
        /// Newest ID first: IDs 3, 7 and 5 come back as 7, 5, 3.
        /// </summary>
        public IEnumerable<DrainageStructure> DefaultOrder(IEnumerable<DrainageStructure> enumerable) => enumerable.OrderByDescending(c => c.ID);

        public event EventHandler IsDirtyChanged;


        /// <summary>
        /// Reports every structure as valid, with an empty reason.
        /// </summary>
        public bool IsValid(out string reason)
        {
            reason = "";
            return true;
        }

        /// <summary>
        /// Raises the IsDirty change notification without changing the flag.
        /// </summary>
        public void FireIsDirtyPropertyChanged() => OnPropertyChanged(nameof(IsDirty));

        public override void Delete()
        {
            base.Delete();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region Private

        protected override void PipeInformation_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Overrides the base handler without calling it, so no base reaction to pipe
            // information changes runs for drainage structures.
            if (IsDatabaseStateInitialized)
                return;
        }

        private void DrainageStructure_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only a change to Type matters here; each work order then refreshes its asset
            // activity labels from this structure.
            if (args.PropertyName == nameof(Type))
            {
                foreach (var workOrder in WorkOrders)
                    workOrder.RefreshAssetActivityLabels(this);
            }
        }

        #endregion

        #endregion---Methods

        #region redirects

        /// <summary>
        /// Returning CoverShape as the property name links hosted CoverShape lookup values back to
        /// their property.
        /// </summary>
        public class CoverShapeRedirect : EntityHostedLookupValue<DrainageStructure, CoverShapeRedirect>.IPropertyNameRedirect
        {
            public string PropertyName => nameof(CoverShape);
        }

        /// <summary>
        /// Same role for Material values.
        /// </summary>
        public class MaterialRedirect : EntityHostedLookupValue<DrainageStructure, MaterialRedirect>.IPropertyNameRedirect
        {
            public string PropertyName => nameof(Material);
        }

        #endregion
    }
}
