using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Subclass which expands and collapses the panel.
/// </summary>
internal class CollapsiblePanel : System.Windows.Forms.Panel
{
	private Button _butExpandControl;
	private double _splitterRatio = 0.0;
	private bool _collapsed = false;
	private bool _autoAdjusting = false;
	private Size _ctlClientSize = Size.Empty;
	private Size _pnlMinSize = Size.Empty;

	/// <summary>
	/// Constructs a default collapsible panel.
	/// </summary>
	public CollapsiblePanel()
	{
		_butExpandControl = new Button();
		Controls.Add(_butExpandControl);

		// The images are added twice so indexes 2 and 3 exist as slots for the recoloured copies
		// that ConvertToMenuImg writes at item + 2.
		Image[] img = ChartImageResources.ToolbarButtonImages;
		if (img != null)
		{
			ImageList imgList = new ImageList();
			imgList.Images.AddRange(img);
			imgList.Images.AddRange(img);
			imgList.ImageSize = img[0].Size;
			_butExpandControl.ImageList = imgList;
			_butExpandControl.ImageAlign = ContentAlignment.MiddleCenter;
		}
		// With no toolbar images the button falls back to the system style and an arrow character
		// as its text.
		if (img == null) _butExpandControl.FlatStyle = FlatStyle.System;
		_butExpandControl.Location = new Point(1, 0);
		_butExpandControl.Size = new Size(15, 24);
		if (_butExpandControl.ImageList == null)
			_butExpandControl.Text = "<";
		else
			_butExpandControl.ImageIndex = ConvertToMenuImg(_butExpandControl.ImageList, 1);
		_butExpandControl.Click += new EventHandler(ButtonClickHandler);
		DockPadding.Bottom = 4;
		Dock = DockStyle.Left;
	}

	/// <summary>
	/// Gets/sets the visibility of the splitter's Expand/Collapse button.
	/// </summary>
	public bool ButtonVisible
	{
		get { return _butExpandControl.Visible; }
		set { _butExpandControl.Visible = value; }
	}

	/// <summary>
	/// Gets/sets the internal Auto Adjusting flag
	/// </summary>
	public bool IsAdjustingWidth
	{
		get { return _autoAdjusting; }
		set { _autoAdjusting = value;}
	}

	/// <summary>
	/// Gets the width of the splitter.
	/// </summary>
	public int CollapsedWidth { get { return _butExpandControl.Width + 1; } }

	/// <summary>
	/// Gets/sets the collapsed state of the group.
	/// </summary>
	public bool IsHidden
	{
		get { return _collapsed; }
		set
		{
			if (value != _collapsed)
			{
				_collapsed = value;
				// Holds the negative of the width before the change, so x + Size.Width below is
				// the change in panel width.
				int x = -Size.Width;

				if (_collapsed)
				{
					if (_butExpandControl.ImageList == null)
						_butExpandControl.Text = ">";
					else
						_butExpandControl.ImageIndex = ConvertToMenuImg(_butExpandControl.ImageList, 0);

					foreach (Control ctl in Controls)
					{
						if (ctl != _butExpandControl)
							ctl.Visible = false;
					}

					// shrink to button width
					Size = new Size(_butExpandControl.Size.Width + 1, Size.Height);
				}
				else
				{
					if (_butExpandControl.ImageList == null)
						_butExpandControl.Text = "<";
					else
						_butExpandControl.ImageIndex = ConvertToMenuImg(_butExpandControl.ImageList, 1);

					foreach (Control ctl in Controls)
					{
						if (ctl != _butExpandControl)
							ctl.Visible = true;
					}

					// restore size
					double successorWidth = _splitterRatio * Parent.ClientSize.Width - Size.Width;
					if (!this.IsMaximized)
						successorWidth /= 1.0 - _splitterRatio;
					int w = (int)Math.Round(successorWidth);
					Size = new Size(w + Size.Width, Size.Height);
				}

				// The parent is resized by the same amount, so the area beside the panel keeps its
				// width.
				int delta = x + Size.Width;
				SizeControl(delta);
			}
		}
	}

	/// <summary>
	/// Applies the minimum size of the parent for the current collapsed state.
	/// </summary>
	public void ApplyMinimumSize()
	{
		if (Parent != null)
			Parent.MinimumSize = (_collapsed) ? _pnlMinSize : _ctlClientSize;
	}

	private bool IsMaximized
	{
		get
		{
			// A maximized form cannot change width, so the resize steps are skipped in that case.
			return Parent != null && Parent is Form && ((Form)Parent).WindowState == FormWindowState.Maximized;
		}
	}

	/// <summary>
	/// Converts the button's bitmaps from black to the current system's colors.
	/// </summary>
	/// <param name="list">ImageList object</param>
	/// <param name="item">Index of the source image</param>
	/// <returns>Index of the image to show</returns>
	private int ConvertToMenuImg(ImageList list, int item)
	{
		System.Drawing.Imaging.ColorMap cmColorToColor = new System.Drawing.Imaging.ColorMap();
		cmColorToColor.OldColor = Color.FromArgb(Color.Black.ToArgb());
		cmColorToColor.NewColor = Color.FromArgb(SystemColors.ControlText.ToArgb());

		// When ControlText is already black there is nothing to remap and the original index is
		// returned.
		if (cmColorToColor.OldColor != cmColorToColor.NewColor)
		{
			Image imgOrg = list.Images[item];
			Rectangle rc = new Rectangle(new Point(0), imgOrg.Size);
			Bitmap bm = new Bitmap(rc.Width, rc.Height);
			Graphics g = Graphics.FromImage(bm);

			// -- color pixel(3, 1) is the background color
			Color bkgColor = ((Bitmap)imgOrg).GetPixel(3, 1);
			// Black pixels that map to the background colour would disappear, so the target has
			// its low bit flipped in each channel, which keeps the colour nearly the same but
			// distinct.
			if (cmColorToColor.NewColor == Color.FromArgb(bkgColor.ToArgb()))
				cmColorToColor.NewColor = Color.FromArgb(bkgColor.ToArgb() ^ 0x010101);

			System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes();
			attr.SetRemapTable(new System.Drawing.Imaging.ColorMap[] { cmColorToColor });
			g.DrawImage(imgOrg, rc, rc.X, rc.Y, rc.Width, rc.Height, GraphicsUnit.Pixel, attr);

			g.Dispose();

			// The recoloured copy replaces the duplicate two slots later, and the source image is
			// left unchanged.
			item = item + 2;
			list.Images[item] = bm;
		}
		return item;
	}

	/// <summary>
	/// Called in response to a minimize/maximize event to adjust the control sizes.
	/// </summary>
	/// <param name="delta"></param>
	private void SizeControl(int delta)
	{
		if (this.IsMaximized)
			Parent.MinimumSize = _pnlMinSize;
		else
		{
			Control ctl = Parent;
			if (ctl != null)
			{
				int wDelta = delta;
				if (_collapsed)
					ctl.MinimumSize = _pnlMinSize;
				if (wDelta != 0)
				{
					// The flag is kept set while the parent is resized, so handlers watching
					// IsAdjustingWidth can tell this resize apart from one the user makes.
					_autoAdjusting = true;
					ctl.Width += wDelta;
					_autoAdjusting = false;
				}
				if (!_collapsed)
					ctl.MinimumSize = _ctlClientSize;
				ctl.ResumeLayout(true);
			}
		}
	}

	private void ButtonClickHandler(object sender, System.EventArgs e)
	{
		_butExpandControl.Visible = false;

		this.IsHidden = !this._collapsed;

		_butExpandControl.Visible = true;
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);

		// The first size seen with a parent sets the ratio, the expanded size and the collapsed
		// minimum size, and these are never taken again. With the panel at 100 inside a parent
		// whose client width is 400, the ratio is 0.25.
		if (_splitterRatio == 0.0 && Parent != null)
		{
			_splitterRatio = (double)this.Size.Width / Parent.ClientSize.Width;
			_ctlClientSize = Parent.Size;
			_pnlMinSize = new Size(Parent.Width - this.Size.Width + _butExpandControl.Width + 1, Parent.Height);
		}
	}
}
