using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// How an image sits in its area: its horizontal and vertical alignment, and whether it is
	/// scaled down to fit (keeping its proportions).
	/// </summary>
	public interface IImageAlign
	{
		ImageAlignHorzEnum AlignHorz { get; }
		ImageAlignVertEnum AlignVert { get; }
		bool BestFit { get; }
	}

	/// <summary>
	/// The alignment of an image, set by its properties.
	/// </summary>
	public class ImageAlign : IImageAlign
	{
		public ImageAlignHorzEnum AlignHorz { get; set; }
		public ImageAlignVertEnum AlignVert { get; set; }
		public bool BestFit { get; set; } = true;
	}

	/// <summary>
	/// An image, as high as it is at 96 dpi, scaled down to the width where it is wider.
	/// </summary>
	public class RenderImage : RenderObject
	{
		public RenderImage(Image image)
		{
			Image = image;
		}

		public Image Image { get; set; }

		internal override void CreateFragments(Graphics g, double width, List<RenderFragment> result)
		{
			double height = 0;
			if (Image != null)
			{
				double w = Image.Width * 96.0 / Image.HorizontalResolution, h = Image.Height * 96.0 / Image.VerticalResolution;
				height = w > width ? h * width / w : h;
			}
			result.Add(new RenderImageFragment(this) { Height = height });
			base.CreateFragments(g, width, result);
		}
	}
}
