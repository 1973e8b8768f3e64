/*
 * Maps a point asset to the Point table of CustomModule and backs it with the shared context's
 * CustomPoint set. An edit session is a flag: BeginEdit sets it, EndEdit saves, and CancelEdit
 * reverts the entity and clears IsDirty, and both of those do nothing unless BeginEdit came first.
 * When no linear reference is set, PointReference yields a placeholder on an empty network instead
 * of the stored value.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    [Table("Point", "CustomModule", IsDataCollectEditable = true)]
    [LinearNetworkComponent(2)]
    [MapShapeLayer(typeof(CustomPointMapLayer), ImageSource = "DefaultIcon", LinearReferenceType = LinearReferenceType.Point, AllowGeoReferenceOnly = true)]
    [DisplayName("Custom Point")]
    public sealed class CustomPoint : PointAssetBase<CustomPoint, CustomPointProject, CustomPointWorkOrder, CustomPointInspection>, ILinkableNode, IAssociatedModel<CustomPoint>
    {
        /// <summary>
        /// Every instance is bound to the same CustomPoint set of App.CustomPoint.DBContext, which
        /// must be reachable when the constructor runs.
        /// </summary>
        public CustomPoint()
            : base(App.CustomPoint.DBContext.CustomPoint)
        {
        }

        public event EventHandler IsDirtyChanged;

        /// <summary>
        /// Calling EndEdit or CancelEdit without a prior BeginEdit leaves this false, so neither
        /// saves nor reverts anything.
        /// </summary>
        private bool _InEdit;

        [Browsable(false)]
        public IEnumerable<INodeEdgeLink> NodeEdgeLinks { get { return null; } }

        [ForeignAttribute("3FE39F68-295D-42A1-BF08-8FE7CE371705", "LineReference", ForeignAttribute.TableAttributeSource.ForeignModel,
                          OneToOneForeignColumnName = "AssetID", LeafKeyPropertyName = "AssetID", CreateForeignKey = false,
                          Actions = ForeignAttribute.RelationalAction.Cascade), DALRINOR.Common.Extensions.PCL.ReadOnly, Browsable(false)]
        [SubCategoryModel("PointReferenceCategoryName", false)]
        public override PointReference PointReference
        {
            get
            {
                // The placeholder is a new object on each read, so changes made to it are kept
                // only if it is assigned back through the setter.
                return null == base.LinearReference ? new PointReference(new RoadsoftNetwork()) : base.PointReference;
            }
            set
            {
                base.PointReference = value;
            }
        }

        public void AddNode(INodeEdgeLink node)
        {
            throw new NotImplementedException();
        }

        public void BeginEdit()
        {
            _InEdit = true;
        }

        public void CancelEdit()
        {
            if (_InEdit)
            {
                // Reverting comes before clearing IsDirty so the flag describes the restored
                // values rather than the abandoned edits.
                _DBSet.Revert(this);
                IsDirty = false;
                _InEdit = false;
            }
        }

        public void Create()
        {
            throw new NotImplementedException();
        }

        public INodeEdgeLink CreateNode()
        {
            throw new NotImplementedException();
        }

        public object DefaultModel(int associationID)
        {
            return new CustomPoint();
        }

        public IEnumerable<CustomPoint> DefaultOrder(IEnumerable<CustomPoint> enumerable)
        {
            // Highest ID first: points with IDs 3, 7 and 5 come back as 7, 5, 3; the ordering is
            // deferred until the result is enumerated.
            return enumerable.OrderByDescending(c => c.ID);
        }

        public void EndEdit()
        {
            if(_InEdit)
            {
                Save();
                _InEdit = false;
            }
        }

        public void FireIsDirtyPropertyChanged()
        {
            OnPropertyChanged("IsDirty");
        }

        public bool IsValid(out string reason)
        {
            reason = "";
            return true;
        }

        CustomPoint IAssociatedModel<CustomPoint>.DefaultModel(int assocationID)
        {
            return new CustomPoint();
        }
    }
}
