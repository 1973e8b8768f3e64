namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Calss stores information about brush;
    /// </summary>
    public class DRAROVEL_Brush 
    {
        /// <summary>
        ///   Public constructor.
        /// </summary>
        public DRAROVEL_Brush()
        {
			DRAROVEL_BrushStyle style = DRAROVEL_BrushStyle.Solid;
			this.Style = style;
			
			// A new brush defaults to solid black.
			Color = DRAROVEL_Color.Black;            
        }        

        /// <summary>
        ///   Brush style.
        /// </summary>
        public DRAROVEL_BrushStyle Style ;

        /// <summary>
        ///   Brush color.
        /// </summary>
        public DRAROVEL_Color Color ;

        /// <summary>
        ///   Assigns values from another brush.
        /// </summary>
        public void Assign(DRAROVEL_Brush _source)
        {
			// Both fields are values, so this copy leaves the two brushes independent.
			this.Style = _source.Style;
			Color = _source.Color;
        }
    }
}
