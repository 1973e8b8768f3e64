/*
 * Holds the drawing and text style in effect while SVG content is processed. A new instance either
 * copies every field of a given state, so a nested element can start from its parent's values, or
 * starts from fixed defaults when given null.
 */
namespace Internal
{
	using System;
	using System.Drawing.Drawing2D;

	using LorlaRel.RENNORIX;

	internal class SvgStyleState 
	{
		/// <summary>
		/// A null argument yields the default state. Any other argument is copied field by field.
		/// </summary>
		public SvgStyleState(SvgStyleState source)
		{
			if(source != null)
			{
				// Only the array reference is copied, so both states share one matrix, and writing
				// an element through either state changes both.
				Matrix = source.Matrix;
				StrokeColor = source.StrokeColor;
				StrokeWidth = source.StrokeWidth;
				FillColor = source.FillColor;
				Opacity = source.Opacity;
				FillOpacity = source.FillOpacity;
				LineCap = source.LineCap;
				LineJoin = source.LineJoin;
				PenStyle = source.PenStyle;
				StrokeOpacity = source.StrokeOpacity;
				Display = source.Display;
				FillRule = source.FillRule;
				Visibility = source.Visibility;
				FontSize = source.FontSize;
				FontFamily = source.FontFamily;
				FontStyle = source.FontStyle;
				TextAnchor = source.TextAnchor;
			}
			else
			{
				// Array.Resize on the null field allocates a new six-element array, which the next
				// lines fill with the identity transform 1,0,0,1,0,0.
				Array.Resize(ref Matrix, 6);				
				Matrix[0] = 1; 
				Matrix[1] = 0; 
				Matrix[2] = 0; 
				Matrix[3] = 1; 
				Matrix[4] = 0; 
				Matrix[5] = 0;
				StrokeColor    = LorlaRel.RENNORIX.DRAROVEL_Color.Black;   
				StrokeWidth    = 1;						 
				StrokeOpacity = 1;
				FillColor = LorlaRel.RENNORIX.DRAROVEL_Color.None;
				Opacity = 1;
				FillOpacity = 1;
				LineCap=LorlaRel.RENNORIX.DRAROVEL_LineCap.Flat;
				LineJoin=LorlaRel.RENNORIX.DRAROVEL_LineJoin.Miter;
				PenStyle=LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
				Display=1;
				FillRule=0;
				Visibility=1;				
				FontSize = 10.0;
				string _temp = @"Arial";
				FontFamily =_temp;
				FontStyle = @"normal";
				TextAnchor = @"start";
			}
		}
		
		public Double[] Matrix;
		public DRAROVEL_Color StrokeColor;
		public Double StrokeWidth;
		public DRAROVEL_Color FillColor;
		public DRAROVEL_PenStyle PenStyle;
		public Double Opacity;
		public Double FillOpacity;
		public DRAROVEL_LineCap LineCap;
		public DRAROVEL_LineJoin LineJoin;
		public Double StrokeOpacity;
		public byte Display;
		public byte FillRule;
		public byte Visibility;
		public Double FontSize;
		public string FontFamily;
		public string FontStyle;
		public string TextAnchor;
	}
}
