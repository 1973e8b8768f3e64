#pragma warning disable 1591

namespace C1.Win.FlexReport.Chart
{
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// Shows each <see cref="ChartGradientStyle"/> in the property grid as a black to white preview of the gradient.
	/// </summary>
	public class ChartGradientStyleEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			// An empty rectangle would make LinearGradientBrush throw, so such bounds paint
			// nothing.
			if (!(e.Value is ChartGradientStyle) || e.Bounds.Width <= 0 || e.Bounds.Height <= 0)
				return;
			using (Brush brush = CreateBrush((ChartGradientStyle)e.Value, e.Bounds, Color.Black, Color.White))
				e.Graphics.FillRectangle(brush, e.Bounds);
		}

		/// <summary>
		/// The caller owns the returned brush and disposes it.
		/// </summary>
		internal static Brush CreateBrush(ChartGradientStyle style, Rectangle r, Color c1, Color c2)
		{
			float angle;
			switch (style)
			{
				case ChartGradientStyle.None:
					return new SolidBrush(c1);
				case ChartGradientStyle.Radial:
				case ChartGradientStyle.FromCenter:
					using (var path = new GraphicsPath())
					{
						if (style == ChartGradientStyle.Radial)
							path.AddEllipse(r);
						else
							path.AddRectangle(r);
						// c2 is in the center and fades to c1 at the edge of the ellipse or
						// rectangle.
						return new PathGradientBrush(path) { CenterColor = c2, SurroundColors = new[] { c1 } };
					}
				case ChartGradientStyle.Vertical:
				case ChartGradientStyle.VerticalCenter:
					angle = 90;
					break;
				case ChartGradientStyle.Diagonal:
				case ChartGradientStyle.DiagonalCenter:
					angle = 45;
					break;
				case ChartGradientStyle.DiagonalBack:
				case ChartGradientStyle.DiagonalBackCenter:
					angle = 135;
					break;
				// Any other style, HorizontalCenter among them, runs left to right.
				default:
					angle = 0;
					break;
			}
			// GDI+ angles turn clockwise from the x axis, so 90 runs top to bottom and 45 runs
			// from top left to bottom right.
			var brush = new LinearGradientBrush(r, c1, c2, angle);
			// the *Center styles put the second color in the middle and the first at both ends
			if (style == ChartGradientStyle.HorizontalCenter || style == ChartGradientStyle.VerticalCenter
				|| style == ChartGradientStyle.DiagonalCenter || style == ChartGradientStyle.DiagonalBackCenter)
				brush.SetBlendTriangularShape(0.5f);
			return brush;
		}
	}
}

#pragma warning restore 1591
