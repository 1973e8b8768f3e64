namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Members of a layer that its callers name without the Event suffix, and its paint setting.
    /// </summary>
    public abstract partial class DRAROVEL_Layer
    {
        /// <summary>
        ///   Event called when a layer is Painted; same as PaintLayerEvent.
        /// </summary>
        public event DRAROVEL_LayerEvent PaintLayer
        {
            add    { PaintLayerEvent += value; }
            remove { PaintLayerEvent -= value; }
        }

        /// <summary>
        ///   If True, the layer is painted in steps while it draws; kept as a setting, the
        ///   renderer does not act on it yet.
        /// </summary>
        public bool IncrementalPaint { get; set; }
    }
}
