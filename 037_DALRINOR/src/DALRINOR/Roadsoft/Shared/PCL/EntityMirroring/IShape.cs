/*
 * A map shape: an entity model with change notice and disposal, a settable UID, and a
 * map-selection flag.
 */
using DALRINOR.Common.DB.PCL;
using System.ComponentModel;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IShape: IEntityModel, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
    {
        int UID { get; set; }
        bool IsSelectedOnMap { get; set; }
    }
}
