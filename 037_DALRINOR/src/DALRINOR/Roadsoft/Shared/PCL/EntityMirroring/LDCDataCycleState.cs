using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System;
using VELVATEC.Roadsoft.Shared.PCL.Concrete.Enumerated;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Determines the state of whether a model is in primary storage or just a data collection view and if the model
    /// allows editing data.
    /// </summary>
    public class LDCDataCycleState<T> where T : IDatabaseEntity, new()
    {
        private readonly DBSet<T> _DBSet;
        private readonly T _BaseModel;
        private readonly Func<LDCDataCycleState<T>, bool> _AllowEdit;

        #region Constructor
        /// <summary>
        /// The allowEdit callback is only consulted when the data is outside primary storage.
        /// </summary>
        public LDCDataCycleState(DBSet<T> dbSet, T baseModel, Func<LDCDataCycleState<T>, bool> allowEdit)
        {
            _AllowEdit = allowEdit;
            _DBSet = dbSet;
            _BaseModel = baseModel;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Any connection implementation other than Undefined counts as primary storage.
        /// </summary>
        public bool IsInPrimaryStorage => _DBSet.ConnectionProvider.Implementation != ConnectionImplementation.Undefined;
        public bool IsLDCDataCollection => !IsInPrimaryStorage;
        /// <summary>
        /// Editing is always allowed in primary storage. In data collection, the callback decides.
        /// </summary>
        public bool AllowEdit => !IsLDCDataCollection || _AllowEdit.Invoke(this);
        /// <summary>
        /// Whether the record was added in data collection (its row's IsNew flag).
        /// </summary>
        public bool IsNew => _DBSet.IsNew(_BaseModel);
        #endregion
    }
}
