using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1Chart;
using C1.Util;

namespace C1.Win.C1Chart
{
	///	<include file='docs/C1Chart.xml' path='doc/ColorGenerationEditor/*'/>	
	[EditorBrowsable(EditorBrowsableState.Never)]	
	[Browsable(false)]
	public class ColorGenerationEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Indicates that the edit value shall be drawn by the PaintValue method of the editor.
		/// </summary>
		/// <param name="context">Provides context information</param>
		/// <returns>Always true</returns>
		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}
		/// <summary>
		/// Paints a representation of the value of the ColorGeneration type.
		/// </summary>
		/// <param name="g">The Graphics we use to paint</param>
		/// <param name="bounds">Where to paint in</param>
		/// <param name="colorgen">Which value to paint</param>
		public static void PaintCGValue(Graphics g, Rectangle bounds, ColorGeneration colorgen)
		{
			try
			{
				// Custom palettes have no fixed colours, so they are shown as a "C" on white
				// instead of swatches.
				if(((colorgen!=C1.Win.C1Chart.ColorGeneration.Custom)&& (colorgen!=C1.Win.C1Chart.ColorGeneration.CopyCurrentToCustom)))
				{
					Color[] r = ChartPalette.GetColors((ColorPaletteKind)colorgen);
					if (r!=null)
					{
						// Six swatches share the width; this assumes the palette has at least ten
						// colours, since indices 4 to 9 are painted.
						int width = bounds.Width/6;
						int height = bounds.Height;
						int x = bounds.Left+1;
						int y = bounds.Top;
						for (int i=4; i<10; i++)
						{
							using (SolidBrush b = new SolidBrush(r[i]))
							{
								g.FillRectangle(b,x,y,width,height);
								x += width;
							}                                
						}
					}
				} else 
				{
					string str="C";
					using (Font f = new Font("Arial",8))
					{
						SizeF size = g.MeasureString(str,f);
						PointF pt = new PointF(bounds.Left + (bounds.Width - size.Width)/2,
							bounds.Top + (bounds.Height - (int)size.Height)/2);
						g.FillRectangle(Brushes.White,bounds);
						g.DrawString(str,f,Brushes.Black,pt);
					}
				}
			}
			catch
			{
				// bad appearance, but non breaking in the editor going forward
			}
		}
		/// <summary>
		/// Paints a representation of the value of an ColorGeneration object using the specified System.Drawing.
		/// graphics object.
		/// </summary>
		/// <param name="e">A System.Drawing.Design.PaintValueEventArgs that indicates what to paint and where to paint it.
		/// </param>
		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
		{
			if (e.Value is ColorGeneration)
				PaintCGValue(e.Graphics,e.Bounds,(ColorGeneration)e.Value);
		}
	}
}
