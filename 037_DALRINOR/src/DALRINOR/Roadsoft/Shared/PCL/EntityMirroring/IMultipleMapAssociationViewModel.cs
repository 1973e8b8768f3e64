/*
 * View model for one entity's map associations: it lists them, retrieves a record by id alone
 * (beside the inherited Retrieve that takes a layer type and an id), saves or deletes, and opens
 * the lookup and custom-field lookup editors.
 */
using System.Collections.ObjectModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IMultipleMapAssociationViewModel<TAssociation> : IRelateAssetsViewModel where TAssociation:AssociatedAsset
    {
        IDatabaseEntity Entity { get; }
        object Retrieve(int id);
        RoadsoftLayerType RoadsoftLayerType { get; }
        ObservableCollection<TAssociation> Associations { get; }
        string Text { get; }
        void Save();
        void Delete();
        void EditLookup(LookupEditEventArgs lookupEditEventArgs);
        void EditCustomLookup(CustomFieldForeignEntityEditEventArgs customFieldLookupEditEventArgs);
    }
}
