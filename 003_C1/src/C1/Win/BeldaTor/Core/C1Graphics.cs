using System;
using System.Drawing;
using C1.Win.Interop;
using Color = System.Drawing.Color;

namespace C1.Win.BeldaTor.Util
{
	/// <summary>
	/// Draws document content on a GDI+ graphics, in document units (1/96 inch).
	/// </summary>
	public class C1Graphics
	{
		Graphics _graphics;

		public C1Graphics(Graphics graphics)
		{
			_graphics = graphics;
		}

		public Graphics Graphics { get { return _graphics; } }

		/// <summary>
		/// Points the drawing at another GDI+ graphics.
		/// </summary>
		protected void SetGraphics(Graphics graphics)
		{
			_graphics = graphics;
		}

		/// <summary>
		/// Releases what the drawer holds: the GDI+ graphics belongs to the caller.
		/// </summary>
		public virtual void Dispose()
		{
		}

		public void FillRectangle(Color color, Rect rect)
		{
			if (color.A == 0)
				return;
			using (var brush = new SolidBrush(color))
				_graphics.FillRectangle(brush, (float)rect.Left, (float)rect.Top, (float)rect.Width, (float)rect.Height);
		}

		/// <summary>
		/// Draws an image in the target rectangle by its alignment (scaled down to fit, keeping its
		/// proportions, when the alignment asks for it), painting nothing outside the clip.
		/// </summary>
		public void DrawImage(Image image, Rect target, Rect clip, IImageAlign align)
		{
			double w = image.Width * 96.0 / image.HorizontalResolution, h = image.Height * 96.0 / image.VerticalResolution;
			if (align.BestFit && (w > target.Width || h > target.Height))
			{
				double scale = Math.Min(target.Width / w, target.Height / h);
				w *= scale;
				h *= scale;
			}
			double x = target.Left + (target.Width - w) * (int)align.AlignHorz / 2;
			double y = target.Top + (target.Height - h) * (int)align.AlignVert / 2;
			var state = _graphics.Save();
			_graphics.SetClip(new RectangleF((float)clip.Left, (float)clip.Top, (float)clip.Width, (float)clip.Height));
			_graphics.DrawImage(image, (float)x, (float)y, (float)w, (float)h);
			_graphics.Restore(state);
		}

		/// <summary>
		/// Draws the runs of a one-line layout one after another from the rectangle's top left corner.
		/// </summary>
		public void DrawTextLayout(C1TextLayout tl, Rect rect)
		{
			float x = (float)rect.Left;
			foreach (var run in tl.Runs)
			{
				string text = run.Key.TrimEnd('\n', '\r');
				using (var brush = new SolidBrush(run.Value.TextColor))
					_graphics.DrawString(text, run.Value.Font, brush, x, (float)rect.Top, C1TextLayout.Format);
				x += _graphics.MeasureString(text, run.Value.Font, PointF.Empty, C1TextLayout.Format).Width;
			}
		}
	}
}
