namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Handles the change of the active layer of a set of map layers.
    /// </summary>
    public delegate void ActiveLayerChangedEventHandler<T>(object sender, ActiveLayerChangedEventArgs<T> e) where T : MapLayer;
}
