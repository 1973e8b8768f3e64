/*
 * Events raised around a foreign model's life: before and after it is created, when it is saved
 * and when it is deleted, each carrying ForeignModelEventArgs.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IForeignModelHandler
    {
        event EventHandler<ForeignModelEventArgs> ForeignModelCreating;
        event EventHandler<ForeignModelEventArgs> ForeignModelCreated;
        event EventHandler<ForeignModelEventArgs> ForeignModelSaved;
        event EventHandler<ForeignModelEventArgs> ForeignModelDeleted;
    }
}
