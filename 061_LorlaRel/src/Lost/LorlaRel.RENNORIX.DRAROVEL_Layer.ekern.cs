namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Members of a layer that its callers name without the Event suffix.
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
    }
}
