using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Class stores information about pen;
    /// </summary>
    public class DRAROVEL_Pen
    {
        /// <summary>
        ///   Public constructor.
        /// </summary>
        public DRAROVEL_Pen()
        {
			Width = (int)(1);
			DRAROVEL_PenStyle style = DRAROVEL_PenStyle.Solid;
			this.Style = style;
			
			Color = DRAROVEL_Color.Black;
			DRAROVEL_LineCap lineCap;
			lineCap = DRAROVEL_LineCap.Round;
			this.LineCap = lineCap;
			
			DRAROVEL_LineJoin lineJoin;
			lineJoin = DRAROVEL_LineJoin.Round;
			this.LineJoin = lineJoin;
			
			// An empty array is set by default, so callers can read LineDash.Length without a null
			// check.
			LineDash = new System.Single[0] ;
        }

        /// <summary>
        ///   Width of pen.
        /// </summary>
        public int Width ;

        /// <summary>
        ///   Pen style.
        /// </summary>
        public DRAROVEL_PenStyle Style ;

        /// <summary>
        ///   Pen color.
        /// </summary>
        public DRAROVEL_Color Color ;

        /// <summary>
        ///   LineCap for Pen end.
        /// </summary>
        public DRAROVEL_LineCap LineCap ;

        /// <summary>
        ///   LineJoin for Pen segments.
        /// </summary>
        public DRAROVEL_LineJoin LineJoin ;

        /// <summary>
        ///   A custom user-defined dash line pattern.
        /// </summary>
        public float[] LineDash ;


        /// <summary>
        ///   Assigns values from another pen.
        /// </summary>
        public void Assign(DRAROVEL_Pen _source)
        {
			Width = _source.Width;
			this.Style = _source.Style;
			this.LineCap = _source.LineCap;
			this.Color = _source.Color;
			this.LineJoin = _source.LineJoin;
			// The dash array is shared by reference, not copied, so later changes to the source's
			// array elements also show up in this pen.
			this.LineDash = _source.LineDash;
        }
    }
}
