/*
 * Paints the property-grid swatch for a hatch style. It draws the pattern in BackColor2 over a
 * BackColor background, or solid BackColor when the style is None or BackColor2 is empty.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Reflection;

using C1.Win.C1Chart3DBase;

internal class HatchEditorBase : UITypeEditor
{
	public override bool GetPaintValueSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override void PaintValue(PaintValueEventArgs e)
	{
		Color bc1 = Color.Black;
		Color bc2 = Color.White;
		// Failures are swallowed and leave the swatch unpainted; Black and White are used when
		// there is no context instance.
		try 
		{
			C1.Util.Styles.HatchStyleEnum hs = (C1.Util.Styles.HatchStyleEnum)e.Value;
			if (e.Context != null && e.Context.Instance != null)
			{
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(e.Context.Instance);
				bc1 = (Color)pdc["BackColor"].GetValue(e.Context.Instance);
				bc2 = (Color)pdc["BackColor2"].GetValue(e.Context.Instance);
			}

			Brush sb = null;
			if (hs == C1.Util.Styles.HatchStyleEnum.None || bc2.IsEmpty)
			{
				sb = new SolidBrush(bc1);
			}
			else
			{
				// The enum is cast straight to the drawing library's HatchStyle, so the two must
				// share numeric values.
				sb = new HatchBrush((System.Drawing.Drawing2D.HatchStyle)hs, bc2, bc1);
			}

			if (sb != null)
			{
				e.Graphics.FillRectangle(sb, e.Bounds);
				sb.Dispose();
			}
		}
		catch
		{
		}
	}
}
