/*
 * Holds one page column as a width and spacing pair, both fixed at construction and not
 * range-checked here.
 */
using System.ComponentModel;

namespace C1.Win.BeldaTor
{
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class PageColumn
	{
		public PageColumn(double width, double spacing)
		{
			_width = width;
			_spacing = spacing;
		}

		public double Width
		{
			get { return _width; }
		}

		public double Spacing
		{
			get { return _spacing; }
		}

		private double _width;
		private double _spacing;
	}
}
