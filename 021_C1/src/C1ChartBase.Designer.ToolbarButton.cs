/*
 * Draws and measures a single toolbar button that can show text, one image picked by index from an
 * array, and a drop-down arrow. MeasureContent computes the size a layout pass needs, Paint draws
 * into given bounds and records them, and those recorded bounds then drive VisibleBounds and where
 * OnClick repaints the pushed button and opens the context menu. Text of "<" or ">" paired with an
 * image is treated as an arrow button: only the image is shown, recoloured when the system text
 * colour is not black.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

internal class ToolbarButton
{
	private String m_text = "";
	private bool m_dropdown;
	private System.Drawing.Image[] m_imgs;
	/// <summary>
	/// Width reserved for the drop-down arrow; m_buffer is the padding on each side of text and
	/// image.
	/// </summary>
	private const int m_ddwidth = 12;
	private const int m_buffer = 2;
	private int m_index;
	private Rectangle m_bound = Rectangle.Empty;
	private Size m_imgSize = Size.Empty;
	private Size m_sizethis = Size.Empty;
	/// <summary>
	/// Exposed as Enabled; when false, VisibleBounds reports an empty rectangle.
	/// </summary>
	private bool m_bDisplayDD = true;
	private string m_name = "";
	private Point m_point = Point.Empty;
	private ContextMenuStrip m_menu;

	public ToolbarButton(string text)
	{
		m_text = text;
	}

	public ToolbarButton(string text, bool dropdown)
	{
		m_text = text;
		m_dropdown = dropdown;
	}

	public ToolbarButton(System.Drawing.Image[] images, bool dropdown)
	{
		m_imgs = images;
		m_dropdown = dropdown;
	}

	private Image CurrentImage
	{
		get
		{
			// No array, or an index outside it, means no image is drawn or measured.
			if (m_imgs != null && m_index >= 0 && m_index < m_imgs.Length)
				return m_imgs[m_index];
			return null;
		}
	}

	public int ImageIndex
	{
		get { return this.m_index; }
		set { this.m_index = value; }
	}

	public System.Drawing.Image[] Images
	{
		get { return this.m_imgs; }
		set
		{
			if (m_imgs != value)
				m_imgs = value;
		}
	}

	public Size ImageSize
	{
		get { return this.m_imgSize; }
		set { this.m_imgSize = value; }
	}

	internal void OnClick(Object sender, EventArgs e)
	{
		Control ctl = sender as Control;
		if (ctl != null)
		{
			Graphics gp = ctl.CreateGraphics();
			// Repaints the button as pushed at once, using the bounds from the last Paint, before
			// the Clicked handlers run; the menu then opens under the button's bottom-left corner.
			Paint(gp, Control.DefaultFont, m_bound, ButtonState.Flat | ButtonState.Pushed);
			gp.Dispose();
		}
		if (Clicked != null)
		{
			Clicked(this, e);
		}
		if (m_menu != null)
			m_menu.Show(ctl, new Point(m_bound.Left, m_bound.Bottom));
	}

	public bool Enabled
	{
		get { return this.m_bDisplayDD; }
		set { this.m_bDisplayDD = value; }
	}

	public string ToolTipText
	{
		get { return this.m_name; }
		set { this.m_name = value; }
	}

	public bool HasDropDown
	{
		get { return this.m_dropdown; }
		set { this.m_dropdown = value; }
	}

	public event EventHandler Clicked;

	public ContextMenuStrip ContextMenu
	{
		get { return this.m_menu; }
		set { this.m_menu = value; }
	}

	internal Rectangle VisibleBounds
	{

		get
		{
			if (this.m_bDisplayDD)
			{
				return m_bound;
			}
			else
				return Rectangle.Empty;
		}
	}

	public String Text
	{
		get { return this.m_text; }
		set { this.m_text = value; }
	}

	internal System.Drawing.Point Location
	{
		get { return this.m_point; }
		set { this.m_point = value; }
	}

	internal Size MeasuredSize
	{
		get { return this.m_sizethis; }
	}

	internal Size MeasureContent(Graphics g, Font font)
	{
		Size s = Size.Empty;
		if (m_text.Length > 0)
		{
			// A text of 40 x 13 grows to 44 x 17; a 16 x 16 image then adds 20 to the width and
			// lifts the height to 20, giving 64 x 20, and a drop-down adds 12 for 76 x 20. The
			// result is also kept for MeasuredSize.
			if (!(m_text == ">" || m_text == "<") || this.CurrentImage == null)
			{
				SizeF size = g.MeasureString(m_text, font);
				s = size.ToSize();
				s.Width += m_buffer * 2;
				s.Height += m_buffer * 2;
			}
		}
		if (this.CurrentImage != null)
		{
			// ImageSize, when set, overrides the image's own size here and in Paint.
			Size sz = (this.m_imgSize.IsEmpty ? this.CurrentImage.Size : m_imgSize);
			s.Width += sz.Width + m_buffer * 2;
			if (sz.Height + m_buffer * 2 > s.Height)
				s.Height = sz.Height + m_buffer * 2;
		}
		if (m_dropdown)
		{
			this.m_sizethis = new Size(s.Width + m_ddwidth, s.Height);
		}
		else
		{
			this.m_sizethis = new Size(s.Width, s.Height);
		}
		return this.m_sizethis;
	}

	Image RecolorImage(Image img)
	{
		// Returns a new bitmap in which black becomes the system text colour and the pixel at (3,
		// 1) is taken as background and made transparent. The image is passed through a BMP stream
		// to get a Bitmap copy. If the text colour equals the background, the low bit of its red,
		// green and blue is flipped so the arrow stays distinct from the keyed-out background.
		ColorMap cm = new ColorMap();
		cm.OldColor = Color.FromArgb(Color.Black.ToArgb());
		cm.NewColor = Color.FromArgb(SystemColors.ControlText.ToArgb());
		if (cm.OldColor != cm.NewColor)
		{

			using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
			{

				img.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
				img = new Bitmap(stream);

				Rectangle imageRectangle = new Rectangle(new Point(0), img.Size);

				Bitmap bitmap = new Bitmap(imageRectangle.Width, imageRectangle.Height);
				Graphics g3 = Graphics.FromImage(bitmap);
				Color bkcolor = ((Bitmap)img).GetPixel(3, 1);
				if (cm.NewColor == Color.FromArgb(bkcolor.ToArgb()))
				{

					cm.NewColor = Color.FromArgb(bkcolor.ToArgb() ^ 0x00010101);
				}
				ImageAttributes attr = new ImageAttributes();
				attr.SetRemapTable(new ColorMap[] { cm });
				attr.SetColorKey(bkcolor, bkcolor);
				g3.DrawImage(img, imageRectangle, imageRectangle.X, imageRectangle.Y, imageRectangle.Width, imageRectangle.Height, GraphicsUnit.Pixel, attr);
				g3.Dispose();
				stream.Close();
				img = bitmap;
			}
		}
		return img;
	}

	internal void Paint(System.Drawing.Graphics g, System.Drawing.Font font,
		 System.Drawing.Rectangle bounds, System.Windows.Forms.ButtonState state)
	{
		// Bounds are stored before the size check so VisibleBounds and OnClick follow the latest
		// layout even when the button is collapsed to nothing.
		m_bound = bounds;
		if (bounds.Width <= 0 || bounds.Height <= 0)
			return;
		ControlPaint.DrawButton(g, bounds, state);
		Rectangle r = bounds;
		Image img = this.CurrentImage;
		if (img != null)
		{
			Size sz = (this.m_imgSize.IsEmpty ? img.Size : m_imgSize);
			int dy = 0;
			// Centres the image vertically: height 24 with a 16 px image gives dy 2, so the image
			// top lands 4 px down, which is (24 - 16) / 2. Bounds too short leave dy at 0.
			if (bounds.Height > sz.Height + m_buffer * 2)
				dy = (bounds.Height - sz.Height) / 2 - 2;
			if (m_text == ">" || m_text == "<")
			{
				if (SystemColors.ControlText.ToArgb() != Color.Black.ToArgb())
				{
					img = RecolorImage(this.CurrentImage);
				}
			}
			g.DrawImage(img,
				bounds.X + m_buffer, bounds.Y + m_buffer + dy, sz.Width, sz.Height);
			// The text rectangle starts after the image and its padding.
			r.X += sz.Width + m_buffer * 2;
			r.Width -= sz.Width + m_buffer * 2;
		}
		if (m_dropdown)
		{
			// The arrow takes the rightmost 12 px of the full bounds, and the text area shrinks by
			// the same amount.
			r.Width -= m_ddwidth;
			ControlPaint.DrawComboButton(g, bounds.Right - m_ddwidth, bounds.Y, m_ddwidth, bounds.Height, state);
		}
		if (m_text.Length > 0)
		{
			if (!(m_text == ">" || m_text == "<") || this.CurrentImage == null)
			{
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(m_text, font, SystemBrushes.ControlText, r, format);
				format.Dispose();
			}
		}
	}
}
