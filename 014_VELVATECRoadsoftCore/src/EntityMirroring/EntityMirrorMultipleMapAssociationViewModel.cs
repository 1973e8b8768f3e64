/*
 * Presents one database entity and its observable collection of associated assets as an editing
 * view model. Save and delete go straight to the entity, while lookup and custom-field lookup
 * edits are forwarded to handlers supplied by the creator, with this view model as sender.
 * Retrieval by id reads from the injected shape set.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.ObjectModel;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    internal class EntityMirrorMultipleMapAssociationViewModel<TAssociation> : IMultipleMapAssociationViewModel<TAssociation>
        where TAssociation : AssociatedAsset
    {
        private readonly EventHandler<LookupEditEventArgs> _LookupEditRequestedAction;
        private readonly IRoadsoftShapeDBSet _ShapeDBSet;
        private readonly EventHandler<CustomFieldForeignEntityEditEventArgs> _CustomLookupEditRequestedAction;

        /// <summary>
        /// Every handler and the entity must be non-null: a null handler throws when its edit
        /// method runs, and a null entity throws here.
        /// </summary>
        public EntityMirrorMultipleMapAssociationViewModel(IDatabaseEntity entity, ObservableCollection<TAssociation> associatedAssets, RoadsoftLayerType roadsoftLayerType, 
            EventHandler<LookupEditEventArgs> lookupEditRequestedAction, IRoadsoftShapeDBSet shapeDBSet, EventHandler<CustomFieldForeignEntityEditEventArgs> customLookupEditRequestedAction)
        {
            _LookupEditRequestedAction = lookupEditRequestedAction;
            _ShapeDBSet = shapeDBSet;
            _CustomLookupEditRequestedAction = customLookupEditRequestedAction;

            Entity = entity;
            Associations = associatedAssets;
            RoadsoftLayerType = roadsoftLayerType;
            // The caption is fixed once from the entity's runtime type, so it reads "Edit "
            // followed by that type's display name.
            Text = "Edit " + entity.GetType().DisplayName();
        }

        public ObservableCollection<TAssociation> Associations { get; }

        public IDatabaseEntity Entity { get; }

        public RoadsoftLayerType RoadsoftLayerType { get; }

        public string Text { get; }

        public void Delete()
        {
            Entity.Delete();
        }

        public void EditLookup(LookupEditEventArgs lookupEditEventArgs)
        {
            _LookupEditRequestedAction.Invoke(this, lookupEditEventArgs);
        }

        public void EditCustomLookup(CustomFieldForeignEntityEditEventArgs customFieldLookupEditEventArgs)
        {
            _CustomLookupEditRequestedAction.Invoke(this, customFieldLookupEditEventArgs);
        }

        public object Retrieve(int id)
        {
            // The explicit cast throws InvalidCastException if the shape set does not also
            // implement IDBSet.
            return ((IDBSet)_ShapeDBSet).Retrieve(id);
        }

        public object Retrieve(RoadsoftLayerType layerType, int id)
        {
            // The layer type is ignored, so every layer resolves ids against the same shape set.
            return Retrieve(id);
        }

        public void Save()
        {
            Entity.Save();
        }
    }
}
