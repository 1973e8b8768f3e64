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
			_settings = settings;
		}

		readonly C1PageSettings _settings;

		/// <summary>
		/// The page's column in the grid of pages: pages are not split across, so always 0.
		/// </summary>
		public int X { get { return 0; } }

		/// <summary>
		/// The page's row in the grid of pages: its index.
		/// </summary>
		public int Y { get { return PageIndex; } }

		/// <summary>
		/// The page's width with its margins.
		/// </summary>
		public double FullWidth { get { return PageWidth; } }

		public double FullHeight { get { return PageHeight; } }

		/// <summary>
		/// Tells what lies at a point of the page (document units): its area, and on a line of text
		/// the fragment, the character, its link and tooltip.
		/// </summary>
		public HitTestInfo HitTest(C1Graphics graphics, Point pt)
		{
			HitTestInfo hti = null;
			foreach (RenderFragment f in _fragments)
			{
				Rect b = f.Bounds;
				if (pt.X < b.Left || pt.X >= b.Right || pt.Y < b.Top || pt.Y >= b.Bottom)
					continue;
				var tf = f as RenderTextFragment;
				if (tf != null && tf.HasText())
				{
					using (GraphicsHolder gh = _document.CreateGraphicsHolder())
					{
						hti = tf.HitTest(gh.Graphics, new Point(pt.X - b.Left, pt.Y - b.Top));
						int index = tf.BuildTextLayout().HitTest(gh.Graphics, pt.X - b.Left);
						if (index >= 0)
						{
							double left, width;
							tf.BuildTextLayout().MeasureChar(gh.Graphics, index, out left, out width);
							hti.TextPosition = new FragmentTextPosition(tf, index, new C1CaretCoords(new Point(b.Left + left, b.Top), new Point(b.Left + left, b.Bottom)));
							hti.IsInsideText = true;
						}
					}
				}
				else
					hti = new HitTestInfo { ToolTip = f.RenderObject.ToolTip, Hyperlink = f.RenderObject.Hyperlink };
				hti.Fragment = f;
				break;
			}
			if (hti == null)
				hti = new HitTestInfo();
			hti.PageArea = GetArea(pt);
			return hti;
		}

		/// <summary>
		/// The body, one of the eight margin areas, or none outside the page.
		/// </summary>
		PageArea GetArea(Point pt)
		{
			if (pt.X < 0 || pt.Y < 0 || pt.X > PageWidth || pt.Y > PageHeight)
				return PageArea.None;
			int col = pt.X < _settings.LeftMargin ? 0 : pt.X > PageWidth - _settings.RightMargin ? 2 : 1;
			int row = pt.Y < _settings.TopMargin ? 0 : pt.Y > PageHeight - _settings.BottomMargin ? 2 : 1;
			PageArea[,] areas =
			{
				{ PageArea.MarginLeftTop, PageArea.MarginTop, PageArea.MarginRightTop },
				{ PageArea.MarginLeft, PageArea.PageBody, PageArea.MarginRight },
				{ PageArea.MarginLeftBottom, PageArea.MarginBottom, PageArea.MarginRightBottom },
			};
			return areas[row, col];
		}

		/// <summary>
		/// A character of a text fragment: equal to another of the same fragment and index.
		/// </summary>
		internal sealed class FragmentTextPosition : BeldaTorTextPosition
		{
			readonly RenderTextFragment _fragment;
			readonly C1CaretCoords _coords;

			internal FragmentTextPosition(RenderTextFragment fragment, int index, C1CaretCoords coords)
			{
				_fragment = fragment;
				Index = index;
				_coords = coords;
			}

			internal int Index { get; private set; }

			public override C1CaretCoords PageCoords { get { return _coords; } }

			public override RenderFragment RenderFragment { get { return _fragment; } }

			public override bool Equals(object obj)
			{
				var other = obj as FragmentTextPosition;
				return other != null && other._fragment == _fragment && other.Index == Index;
			}

			public override int GetHashCode()
			{
				return _fragment.GetHashCode() ^ Index;
			}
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
			var dx = graphics as C1DXGraphics;
			Color fill = dx != null && dx.FillColor.HasValue ? ToColor(dx.FillColor.Value) : attrs.FillColor;
			graphics.FillRectangle(fill, new Rect(offset.X, offset.Y, PageWidth, PageHeight));
			foreach (RenderFragment f in _fragments)
			{
				if (clip.HasValue)
				{
					Rect c = clip.Value;
					double left = f.Bounds.Left + offset.X, top = f.Bounds.Top + offset.Y;
					if (left > c.Right || top > c.Bottom || left + f.Bounds.Width < c.Left || top + f.Bounds.Height < c.Top)
						continue;
				}
				IList<C1FragmentHighlight> highlights = highlighter != null ? highlighter.GetFragmentHighlight(f) : null;
				f.Draw(graphics, offset, () => DrawHighlights(graphics, offset, f, highlights));
			}
		}

		/// <summary>
		/// Fills the back colour of each highlighted character range of a text fragment (found text,
		/// the selection).
		/// </summary>
		static void DrawHighlights(C1Graphics graphics, Point offset, RenderFragment f, IList<C1FragmentHighlight> highlights)
		{
			var tf = f as RenderTextFragment;
			if (tf == null || highlights == null || graphics.Graphics == null)
				return;
			C1TextLayout tl = tf.BuildTextLayout();
			foreach (C1FragmentHighlight h in highlights)
			{
				var ranges = h.Range as C1TextBlockRange;
				if (ranges == null)
					continue;
				foreach (C1TextRange r in ranges)
				{
					if (r.Length <= 0)
						continue;
					double left, width, endLeft, endWidth;
					tl.MeasureChar(graphics.Graphics, r.StartPosition, out left, out width);
					tl.MeasureChar(graphics.Graphics, r.EndPosition, out endLeft, out endWidth);
					graphics.FillRectangle(h.Attrs.BackColor, new Rect(f.Bounds.Left + offset.X + left, f.Bounds.Top + offset.Y, endLeft + endWidth - left, f.Bounds.Height));
				}
			}
		}

		static Color ToColor(C1.Util.DX.ColorF c)
		{
			return Color.FromArgb((int)Math.Round(c.A * 255), (int)Math.Round(c.R * 255), (int)Math.Round(c.G * 255), (int)Math.Round(c.B * 255));
		}

		/// <summary>
		/// Draws the page on white into a new metafile as large as the page.
		/// </summary>
		public System.Drawing.Imaging.Metafile ToMetafile()
		{
			using (var screen = new Bitmap(1, 1))
			using (Graphics reference = Graphics.FromImage(screen))
			{
				IntPtr hdc = reference.GetHdc();
				System.Drawing.Imaging.Metafile metafile;
				try
				{
					metafile = new System.Drawing.Imaging.Metafile(hdc, new RectangleF(0, 0, (float)PageWidth, (float)PageHeight), System.Drawing.Imaging.MetafileFrameUnit.Pixel);
				}
				finally
				{
					reference.ReleaseHdc(hdc);
				}
				using (Graphics g = Graphics.FromImage(metafile))
				{
					g.PageUnit = GraphicsUnit.Pixel;
					Draw(new C1Graphics(g), new Point(), null, null, DrawAttrs.Whiten);
				}
				return metafile;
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
