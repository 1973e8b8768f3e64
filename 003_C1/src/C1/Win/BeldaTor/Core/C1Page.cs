using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.BeldaTor.Util;
using C1.Win.Interop;
using Point = C1.Win.Interop.Point;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A page of a generated document: its size and the fragments placed on it.
	/// </summary>
	public class C1Page
	{
		readonly BeldaTor _document;
		readonly List<RenderFragment> _fragments = new List<RenderFragment>();

		internal C1Page(BeldaTor document, int pageIndex, C1PageSettings settings)
		{
			_document = document;
			PageIndex = pageIndex;
			PageWidth = settings.Width;
			PageHeight = settings.Height;
		}

		public BeldaTor Document { get { return _document; } }

		public int PageIndex { get; private set; }

		/// <summary>
		/// The page's width and height in document units.
		/// </summary>
		public double PageWidth { get; private set; }

		public double PageHeight { get; private set; }

		public IList<RenderFragment> Fragments { get { return _fragments; } }

		/// <summary>
		/// Draws the page with its top left corner at the offset: the fill of the draw attributes,
		/// then every fragment that meets the clip rectangle (all of them when it is null).
		/// </summary>
		public void Draw(C1Graphics graphics, Point offset, Rect? clip, IC1HighlightingManager highlighter, DrawAttrs attrs)
		{
			graphics.FillRectangle(attrs.FillColor, new Rect(offset.X, offset.Y, PageWidth, PageHeight));
			foreach (RenderFragment f in _fragments)
			{
				if (clip.HasValue)
				{
					Rect c = clip.Value;
					double left = f.Bounds.Left + offset.X, top = f.Bounds.Top + offset.Y;
					if (left > c.Right || top > c.Bottom || left + f.Bounds.Width < c.Left || top + f.Bounds.Height < c.Top)
						continue;
				}
				f.Draw(graphics, offset);
			}
		}

		/// <summary>
		/// Draws the page on a white bitmap, scaled from document units (1/96 inch) to the dpi.
		/// </summary>
		public Bitmap ToImage(float dpi)
		{
			float scale = dpi / 96f;
			var bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(PageWidth * scale)), Math.Max(1, (int)Math.Ceiling(PageHeight * scale)));
			bmp.SetResolution(dpi, dpi);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.PageUnit = GraphicsUnit.Pixel;
				g.ScaleTransform(scale, scale);
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
				Draw(new C1Graphics(g), new Point(), null, null, DrawAttrs.Whiten);
			}
			return bmp;
		}
	}
}
