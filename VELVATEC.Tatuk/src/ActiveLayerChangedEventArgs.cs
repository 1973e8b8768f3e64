using System;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Tells which layer became active and which one was active before.
    /// </summary>
    public class ActiveLayerChangedEventArgs<T> : EventArgs where T : MapLayer
    {
        private readonly T _ActiveLayer;
        private readonly T _PreviousActiveLayer;

        public ActiveLayerChangedEventArgs(T activeLayer, T previousActiveLayer)
        {
            _ActiveLayer = activeLayer;
            _PreviousActiveLayer = previousActiveLayer;
        }

        public T ActiveLayer { get { return _ActiveLayer; } }

        public T PreviousActiveLayer { get { return _PreviousActiveLayer; } }
    }
}
