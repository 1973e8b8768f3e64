/*
 * Base record for a fill: its shape kind, color, bounds and an optional clip region that the fill
 * owns. ReleaseClip clears the field before disposing it, so a second call does nothing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal abstract class FillBase
{
	public ShapeKind Kind;
	public System.Drawing.Color Color = System.Drawing.Color.Empty;
	public System.Drawing.RectangleF Bounds = System.Drawing.RectangleF.Empty;
	public System.Drawing.Region Clip;
	public void ReleaseClip()
	{
		if (this.Clip != null)
		{
			System.Drawing.Region clip = this.Clip;
			this.Clip = null;
			clip.Dispose();
		}
	}
}
