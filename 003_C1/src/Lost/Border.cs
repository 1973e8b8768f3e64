using System.Drawing;

namespace C1.Win.BeldaTor.Util
{
	/// <summary>
	/// The line drawn around a report field: its width in twips (1/1440 inch), colour and dash style.
	/// </summary>
	public class Border
	{
		public Border(double width, Color color, DashStyle style)
		{
			Width = width;
			Color = color;
			Style = style;
		}

		public double Width { get; private set; }
		public Color Color { get; private set; }
		public DashStyle Style { get; private set; }
	}
}
