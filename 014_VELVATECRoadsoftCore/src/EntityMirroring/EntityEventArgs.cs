using System;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring {

    /// <summary>
    /// Event arguments that carry an IMirrorableShapeEntity.
    /// </summary>
    public class EntityEventArgs : EventArgs {
        /// <summary>
        /// The entity is stored as given with no null check, so handlers may receive a null Entity.
        /// </summary>
        public EntityEventArgs(IMirrorableShapeEntity entity) {
            Entity = entity;
        }

        public IMirrorableShapeEntity Entity { get; }
    }



}
