/*
 * The plain INetworkAsset exposes Memo without any type arguments; the generic form adds
 * observable work order and inspection lists and requires each type argument to derive from its
 * base class over itself and to have a parameterless constructor.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface INetworkAsset
    {
        string Memo { get; set; }
    }

    public interface INetworkAsset<TProject, TWorkOrder, TInspection> : IEntityModel, INotifyPropertyChanged, INetworkAsset
        where TProject : ProjectBase<TProject>, new()
        where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
        where TInspection : InspectionBase<TInspection, TWorkOrder>, new()
    {
        ObservableCollection<TWorkOrder> WorkOrders { get; set; }
        ObservableCollection<TInspection> Inspections { get; set; }
    }
}
