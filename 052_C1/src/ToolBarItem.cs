/*
 * Models one toolbar button that shows text, an image picked from an image array, or both, with an
 * optional drop-down arrow and context menu. MeasureSize computes and caches the preferred size
 * that the toolbar reads back as ComputedSize. Draw stores the rectangle it is given as the hit
 * rectangle and paints button, image, arrow and text. OnClick repaints the button pushed, raises
 * Clicked and opens the menu. The texts ">" and "<" with an image show only the image, recolored
 * when the system text color is not black.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

internal class ToolbarItem
{
	#region ** fields
	private bool				m_showarrow;
	private Image[]				m_images;
	private int					m_imageIndex;
	private Size				m_imagesize = Size.Empty;
	private string				m_text = "";
	private string				m_tooltiptext = "";
	private bool				m_show = true;
	private EventHandler		Click;
	/// <summary>
	/// The rectangle from the most recent Draw, used for hit-testing and for placing the menu; it
	/// stays empty until the first Draw.
	/// </summary>
	private Rectangle			m_rectdd = Rectangle.Empty;
	private Size				m_size = Size.Empty;
	#endregion
	#region ** event
	/// <summary>
	/// Item的Click事件
	/// </summary>
	public event System.EventHandler Clicked
	{
		add { Click += value; }
		remove { Click -= value; }
	}

	/// <summary>
	/// 抛出Item的Click事件
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	internal void OnClick(object sender, System.EventArgs e)
	{
		// The pushed look is drawn only when the sender is a Control; the menu opens at the
		// bottom-left of the last drawn rectangle.
		System.Windows.Forms.Control ctrl = sender as System.Windows.Forms.Control;
		if(ctrl != null)
		{
			Graphics g = ctrl.CreateGraphics();
			Draw(g,System.Windows.Forms.Control.DefaultFont,m_rectdd,System.Windows.Forms.ButtonState.Flat|System.Windows.Forms.ButtonState.Pushed);
			g.Dispose();
		}

		if(Click != null)
			Click(this, e);

		if(m_menu != null)
			m_menu.Show(ctrl,new Point(m_rectdd.Left,m_rectdd.Bottom));
	}
	#endregion
	ContextMenuStrip m_menu = null;
	#region ** ctor
	public ToolbarItem(string txt)
	{
		m_text = txt;
	}

	public ToolbarItem(string txt,bool show)
	{
		m_text = txt;
		m_showarrow = show;
	}

	public ToolbarItem(Image[] images,bool show)
	{
		this.m_images = images;
		m_showarrow = show;
	}
	#endregion

	#region ** property
	public string Text
	{
		get
		{
			return m_text;
		}
		set
		{
			m_text = value;
		}
	}
	public string ToolTipText
	{
		get
		{
			return m_tooltiptext;
		}
		set
		{
			m_tooltiptext = value;
		}
	}

	private Image Image
	{
		get
		{
			// An index outside the array yields no image, so the item falls back to text alone.
			if(m_images != null && m_imageIndex >= 0 && m_imageIndex < m_images.Length)
				return m_images[m_imageIndex];
			return null;
		}
	}

	public int ImageIndex
	{
		get
		{
			return m_imageIndex;
		}
		set
		{
			m_imageIndex = value;
		}
	}

	public bool HasDropDown
	{
		get
		{
			return m_showarrow;
		}
		set
		{
			m_showarrow = value;
		}
	}

	public bool IsVisible
	{
		get
		{
			return m_show;
		}
		set
		{
			m_show = value;
		}
	}

	/// <summary>
	/// 获取最佳大小
	/// </summary>
	internal Size ComputedSize
	{
		get
		{
			return m_size;
		}
	}

	public Size CustomImageSize
	{
		get
		{
			return m_imagesize;
		}
		set
		{
			m_imagesize = value;
		}
	}

	internal Rectangle HitRectangle
	{
		get
		{
			if(m_show)
				return m_rectdd;
			return Rectangle.Empty;
		}
	}

	public Image[] Images
	{
		get
		{
			return m_images;
		}
		set
		{
			if(m_images != value)
			{
				m_images = value;
			}
		}
	}

	internal Point Location
	{
		get
		{
			return m_loc;
		}
		set
		{
			m_loc = value;
		}
	}
	public ContextMenuStrip ContextMenu
	{
		get
		{
			return m_menu;
		}
		set
		{
			m_menu = value;
		}
	}
	#endregion

	#region ** method
	internal Size MeasureSize(Graphics g, Font font)
	{
		Size size = Size.Empty;
		// The arrow texts are not measured when an image replaces them.
		if(m_text.Length > 0)
		{
			if((m_text == ">" || m_text == "<") && Image != null)
			{
			}
			else
			{
				size = g.MeasureString(m_text, font).ToSize();
				// Example: text measuring 30x13 becomes 34x17; a 16x16 image adds 20 to the width
				// and raises the height to 20; an arrow adds 12, for 66x20 in all.
				size.Width += 4;
				size.Height += 4;
			}
		}
		if(Image != null)
		{
			Size imagesize = (m_imagesize == Size.Empty ? Image.Size : m_imagesize);
			size.Width += imagesize.Width + 4;
			if(imagesize.Height + 4 > size.Height)
				size.Height = imagesize.Height+4;
		}
		if(m_showarrow)
			m_size = new Size(size.Width+ DD_WIDTH, size.Height);
		else
			m_size = new Size(size.Width,size.Height);

		return m_size;
	}
    #region ConvertToRealImage
    /// <summary>
    /// Copies the image through a BMP stream to get a Bitmap, takes the pixel at (3,1) as the
    /// background and keys it out as transparent, and remaps black to the system text color. The
    /// image must be at least 4x2 pixels.
    /// </summary>
    private Image ConvertToRealImage(Image image)
    { 
        ImageAttributes imageAttributes;
        Rectangle rectangle;
        Bitmap bitmap;
        Graphics gp;
        MemoryStream mstream;
        Color bkColor;

        // Create the Color Remapping LUT
        ColorMap colorMap = new ColorMap(); 
        colorMap.OldColor = Color.FromArgb(Color.Black.ToArgb());
        colorMap.NewColor = Color.FromArgb(SystemColors.ControlText.ToArgb());

        if (colorMap.OldColor != colorMap.NewColor)
        {
            using (mstream = new MemoryStream())
            {
                image.Save(mstream, ImageFormat.Bmp);
                image = new Bitmap(mstream);

                rectangle = new Rectangle(new Point(0), image.Size);
                bitmap = new Bitmap(rectangle.Width, rectangle.Height);
                gp = Graphics.FromImage(bitmap);

                bkColor = ((Bitmap)image).GetPixel(3, 1);
                // If the text color equals the background, the low bit of each RGB channel is
                // flipped so the recolored pixels stay distinct from the keyed color; for example
                // white becomes (254,254,254).
                if (colorMap.NewColor == Color.FromArgb(bkColor.ToArgb()))
                {
                    colorMap.NewColor = Color.FromArgb(bkColor.ToArgb() ^ Convert.ToInt32("0x010101", 16));
                }
                imageAttributes = new ImageAttributes();
                imageAttributes.SetRemapTable( new ColorMap[]{ colorMap } );
                // 设置透明色,不然无法显示透明色:
                imageAttributes.SetColorKey(bkColor, bkColor);
                gp.DrawImage(image,rectangle, rectangle.X, rectangle.Y, 
                                rectangle.Width, rectangle.Height, 
                                GraphicsUnit.Pixel, 
                                imageAttributes);
                gp.Dispose();
                mstream.Close();

                image = bitmap;
            }
        }
        return image;
    }
    #endregion
	
	internal void Draw(Graphics g, Font font, Rectangle rect, ButtonState state)
	{
		// The rectangle is stored before the size check, so a zero-size draw still updates the hit
		// rectangle.
		m_rectdd = rect;
		if(rect.Width <= 0 || rect.Height <= 0)return;
		ControlPaint.DrawButton(g, rect, state);

		// layout
		Rectangle r = rect;
		Image image = Image;
		if(image != null)
		{
			Size imagesize = (m_imagesize == Size.Empty ? image.Size : m_imagesize);
			int dy = 0;
			// Example: rect height 30 and image height 16 gives dy=(30-16)/2-2=5, so the image is
			// drawn at y+7.
			if(rect.Height > imagesize.Height+4)
				dy = (rect.Height - imagesize.Height)/2-2;
			if(m_text == ">" || m_text == "<")
			{
                if (SystemColors.ControlText.ToArgb() != Color.Black.ToArgb())
                {
                    image = ConvertToRealImage(Image);
                }
  
			}
			g.DrawImage(image, rect.X+2, rect.Y+2+dy,imagesize.Width,imagesize.Height);
			// The text area begins after the image and its 4-pixel gap.
			r.X += imagesize.Width+4;
			r.Width -= imagesize.Width+4;
		}

		if(m_showarrow)
		{
			// The arrow takes the rightmost 12 pixels of the full rectangle, and the text area
			// shrinks by the same amount.
			r.Width -=DD_WIDTH;
			ControlPaint.DrawComboButton(g, rect.Right-DD_WIDTH, rect.Y, DD_WIDTH, rect.Height, state);
		}

		if(m_text.Length > 0)
		{
			if(!((m_text == ">" || m_text == "<") && Image != null))
			{
				StringFormat st = new StringFormat();
				st.Alignment =StringAlignment.Center;
				st.LineAlignment =StringAlignment.Center;
				g.DrawString(m_text, font, SystemBrushes.ControlText, r, st);
				st.Dispose();
			}
		}
	}
	#endregion

	private const int		DD_WIDTH = 12;
	private Point			m_loc = Point.Empty;

}
