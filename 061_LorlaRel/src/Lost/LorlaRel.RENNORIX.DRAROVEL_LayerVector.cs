namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Members of a vector layer that its callers name without the Event suffix.
    /// </summary>
    public partial class DRAROVEL_LayerVector
    {
        /// <summary>
        ///   Event called when a shape is painted; same as PaintShapeEvent.
        /// </summary>
        public event DRAROVEL_ShapeEvent PaintShape
        {
            add    { PaintShapeEvent += value; }
            remove { PaintShapeEvent -= value; }
        }
    }
}
