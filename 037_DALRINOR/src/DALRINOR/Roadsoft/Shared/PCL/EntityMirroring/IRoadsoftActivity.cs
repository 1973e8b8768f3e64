using DALRINOR.Common.DB.PCL;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Base for dated activities such as work orders and inspections.
    /// </summary>
    public interface IRoadsoftActivity
    {
        DateTime OccurrenceDate { get; set; }
        /// <summary>
        /// Guid is stored as a string.
        /// </summary>
        string Guid { get; set; }
    }

    /// <summary>
    /// Self-referencing constraint, so DataState and DefaultOrder work on the concrete type.
    /// </summary>
    public interface IRoadsoftActivity<T> : IRoadsoftActivity, IDatabaseEntity
        where T : IRoadsoftActivity<T>, new()
    {
        /// <summary>
        /// Where the item stands in the LDC data cycle.
        /// </summary>
        LDCDataCycleState<T> DataState { get; }
        
        IEnumerable<T> DefaultOrder(IEnumerable<T> items);
        /// <summary>
        /// Raised when the activity is disposed.
        /// </summary>
        event EventHandler Disposed;

    }

    /// <summary>
    /// A record kept under an asset (such as a pipe entrance of a drainage structure) rather than
    /// on the map by itself.
    /// </summary>
    public interface IRoadsoftSubAsset
    {
    }

    /// <summary>
    /// A sub asset stored as T.
    /// </summary>
    public interface IRoadsoftSubAsset<T> : IRoadsoftSubAsset, IDatabaseEntity
        where T : IRoadsoftSubAsset<T>, new()
    {
    }
}
