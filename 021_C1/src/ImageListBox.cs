/*
 * List box that owner-draws each item, with the image at the same index in ItemImages at the left
 * and the item's text to its right, vertically centered. Assigning an image list whose count
 * differs from the item count replaces the items with the integers 0 to n-1, so each item's text
 * is its own index. The list box disposes whatever image list it holds when it is disposed, so an
 * assigned list becomes owned by it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// List box that draws an image beside each item.
/// </summary>
internal class ImageListBox : System.Windows.Forms.ListBox
{
	private ImageList _imageList;
	/// <summary>
	/// Inset around the image and gap before the text; with 4x4 an image sits 4 px in from the
	/// item's left and top edges.
	/// </summary>
	private System.Drawing.Size _checkBorder = new System.Drawing.Size(4, 4);

	internal bool DrawImages { get { return _3DBorders; } set { _3DBorders = value; } }
	private bool _3DBorders = true;

	/// <summary>
	/// ImageList related to an item in the listbox
	/// </summary>
	public System.Windows.Forms.ImageList ItemImages
	{
		get
		{
			return _imageList;
		}
		set
		{
			if (_imageList == value)
				return;

			_imageList = value;

			// Items are left alone when the counts already match, when null is assigned, or in
			// design mode; otherwise the existing items are discarded.
			if (_imageList != null && _imageList.Images.Count != Items.Count && !DesignMode)
			{
				// BeginUpdate and EndUpdate keep the control from repainting once for every added
				// item.
				BeginUpdate();
				Items.Clear();

				// just add numeric index
				for (int i=0; i< _imageList.Images.Count; i++)
					Items.Add(i);

				EndUpdate();
			}
			Invalidate();
		}
	}

	public ImageListBox()
	{
		this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawListItem);
	}

	protected virtual void DrawListItem(object sender, DrawItemEventArgs e)
	{
		e.DrawBackground();
		// With this flag off, only the background is drawn: no image, text or focus rectangle.
		if (!_3DBorders)
			return;

		Rectangle imgBounds = Rectangle.Empty;
		Rectangle bounds = e.Bounds;

		// An image is drawn only when the item's index exists in the image list; otherwise the
		// text keeps the full item bounds.
		if (_imageList != null && _imageList.Images.Count > 0 &&
			e.Index >= 0 && e.Index < _imageList.Images.Count)
		{
			imgBounds = new Rectangle(e.Bounds.X + _checkBorder.Width, e.Bounds.Y + _checkBorder.Height,
									  _imageList.Images[e.Index].Width, _imageList.Images[e.Index].Height);
			e.Graphics.DrawImage(_imageList.Images[e.Index], imgBounds);
			// The text starts one inset past the image. For item bounds X=0 and width 100 with a
			// 16 px image, the image spans 4 to 20 and the text rectangle starts at 24 with width
			// 100-16-8=76.
			bounds = new Rectangle(imgBounds.Right + _checkBorder.Width, e.Bounds.Y,
								   e.Bounds.Width - imgBounds.Width - _checkBorder.Width * 2, e.Bounds.Height);
		}

		// Text is skipped when the image leaves no width for it, or when the index is negative or
		// past the item count.
		if (bounds.Width > 0 && e.Index >= 0 && e.Index < Items.Count)
		{
			SolidBrush brush = new SolidBrush(e.ForeColor);
			StringFormat strFormat = new StringFormat();
			strFormat.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString(Items[e.Index].ToString(), Font, brush, bounds, strFormat);
			brush.Dispose();
		}

		if (e.State == DrawItemState.Selected)
			e.DrawFocusRectangle();
	}

	private void FillHalfRoundedRectangle(Graphics graph, Brush brush, Rectangle bounds)
	{
		int cornerX = _checkBorder.Width;
		int cornerY = _checkBorder.Height;

		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		path.AddArc(bounds.Left, bounds.Bottom - cornerY * 2, cornerX * 2, cornerY * 2, 90, 90); // bottom left
		path.AddArc(bounds.Left, bounds.Top, cornerX * 2, cornerY * 2, 180, 90);    // top left
		path.AddArc(bounds.Right - cornerX * 2, bounds.Top, cornerX * 2, cornerY * 2, 270, 90);   // top right
		path.AddArc(bounds.Right - cornerX * 2, bounds.Bottom - cornerY * 2, cornerX * 2, cornerY * 2, 0, 90);   // bottom right
		graph.FillPath(brush, path);

		path.Dispose();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (_imageList != null)
			{
				_imageList.Dispose();
				_imageList = null;
			}
		}

		base.Dispose(disposing);
	}
}
