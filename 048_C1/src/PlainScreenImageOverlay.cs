/*
 * Draws the bitmap without the base class's translucency. The top edge sits at the given point and
 * the image stays centered horizontally.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing.Imaging;

internal class PlainScreenImageOverlay : ScreenImageOverlay
{
	public PlainScreenImageOverlay(Bitmap snap, Point position) : base(snap, position)
	{
	}

	internal override void InitColorMatrix() 
	{
	}

	internal override int GetTop()
	{
		Point pt = position;
		return pt.Y;
	}
}
