namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Members of the root of all layers that callers holding a layer as DRAROVEL_LayerAbstract
    ///   name; DRAROVEL_Layer holds them.
    /// </summary>
    public abstract partial class DRAROVEL_LayerAbstract
    {
        /// <summary>
        ///   Coordinate system of a layer.
        /// </summary>
        public abstract DRAROVEL_CSCoordinateSystem CS { get; set; }
    }
}
