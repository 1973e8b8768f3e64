using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Contains the contour style properties
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(ExpandableObjectConverter))]
	public class  Chart3DContourStyle: System.IDisposable , System.ICloneable
	{
		private Color fillColor;
		private SolidBrush brush = null;
		private Pen pen = null;

		#region events
		/// <summary>
		/// Raised only through NotifyChanged, so the copy-free Clone and the FillColor guard decide
		/// when listeners hear about a change.
		/// </summary>
		protected internal event EventHandler Changed;
		private void OnChanged(EventArgs e)
		{
			if (this.Changed != null) this.Changed(this, e);
		}
		#endregion

		private Chart3DLineStyle lineStyle = new Chart3DLineStyle();

		#region ** ctor
		/// <summary>
		/// Initializes a new instance of the Chart3DContourStyle class
		/// </summary>
		public Chart3DContourStyle()
		{
			// Default lines are solid black; IsBlackSolidLine also requires thickness 0 to count
			// as default.
			lineStyle.Color = System.Drawing.Color.Black;
			lineStyle.Pattern = LinePatternEnum.Solid;
		}
		/// <summary>
		/// Initializes a new instance of the Chart3DContourStyle class
		/// </summary>
		/// <param name="fillColor">Contour fill color</param>
		/// <param name="lineColor">Line color for drawing the contour lines</param>
		/// <param name="width">Line width for drawing the contour lines</param>
		/// <param name="pattern">Line pattern for drawing the contour lines</param>
		public Chart3DContourStyle(Color fillColor, Color lineColor, float width, LinePatternEnum pattern)
		{
			this.fillColor = fillColor;
			lineStyle.Color = lineColor;
			lineStyle.Thickness = width;
			lineStyle.Pattern = pattern;
		}
		#endregion
#region ** object model
		/// <summary>
		/// Gets or sets the fill color for the contour zone.
		/// </summary>
		[LocalizedDescription("Gets or set zone fill color")]
		[RefreshProperties (RefreshProperties.Repaint)]
		[XmlAttribute]
		public Color FillColor{
			get{return fillColor;}
			set
			{
				// Equal colours are ignored so that no redundant change event fires; cached brush
				// and pen are recoloured in place rather than recreated.
				if (!fillColor.Equals(value))
				{
					fillColor = value;
					if (this.brush != null) this.brush.Color = fillColor;
					if (this.pen != null) this.pen.Color = fillColor;
					NotifyChanged();
				}
			}
		}
		/// <summary>
		/// Gets or sets the line color, pattern and width for drawing the contour lines.
		/// </summary>
		[LocalizedDescription("Gets or set line style for drawing contours")]
		[RefreshProperties (RefreshProperties.Repaint)]
		public Chart3DLineStyle LineStyle {get{return lineStyle;} set{lineStyle = value;NotifyChanged();}}

		#endregion

		private void NotifyChanged()
		{
			this.OnChanged(EventArgs.Empty);
		}

		internal bool IsBlackSolidLine
		{
			get
			{
				if (LineStyle.Thickness == 0.0F && LineStyle.Color.Equals(System.Drawing.Color.Black) && LineStyle.Pattern == LinePatternEnum.Solid)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Returns the string representation of the current Chart3DContourStyle instance.
		/// </summary>
		/// <returns>Returns "Chart3DContourStyle".</returns>
		public override string ToString(){return "Chart3DContourStyle";}
		/// <summary>
		/// The brush and the pen are created lazily from the fill colour and kept until Dispose;
		/// callers must not dispose them.
		/// </summary>
		internal SolidBrush FillBrush
		{
			get
			{
				if (brush == null) brush = new SolidBrush(fillColor);
				return brush;
			}
		}
		internal Pen LinePen
		{
			get
			{
				// Width 0 gives a one-pixel pen at any transform.
				if (pen == null) pen = new Pen(fillColor, 0.0F);
				return pen;
			}
		}
		/// <summary>
		/// Releases the resourses.
		/// </summary> 
		public void Dispose()
		{
			if (brush != null)
			{
				brush.Dispose();
				brush = null;
			}
			if (pen != null)
			{
				pen.Dispose();
				pen = null;
			}
		}

	#region ICloneable Members

		/// <summary>
		/// The clone gets fresh brush and pen caches and no Changed subscribers.
		/// </summary>
		object System.ICloneable.Clone()
		{
			Chart3DContourStyle cs = new Chart3DContourStyle(this.FillColor, LineStyle.Color, LineStyle.Thickness, LineStyle.Pattern);
			return cs;
		}

	#endregion
	}
}
