/*
 * Stores one pending Action, where each new assignment replaces the previous one, and
 * ExecuteMostRecentEventState runs it at most once before clearing it; it also carries the
 * callback that brings a shape, given its ID and layer type, into view.
 */
using System;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class EnsureShapeVisibleEventSuppressor : IEventSuppressor
    {
        public EnsureShapeVisibleEventSuppressor(Action<int, DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType> ensureShapeVisible)
        {
            EnsureShapeVisible = ensureShapeVisible;
        }

        public bool IsSuppressed { get; set; }
        public void ExecuteMostRecentEventState()
        {
            Action?.Invoke();
            Action = null;
        }
        public Action Action { get; set; }
        public Action<int,DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType> EnsureShapeVisible { get; }
    }
}
