/*
 * Paints the property-grid swatch for a gradient style. It fills the preview with a gradient from
 * the edited object's BackColor to its BackColor2. It uses solid BackColor instead when the style
 * is None or BackColor2 is empty.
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

internal class GradientEditorBase : UITypeEditor
{
	public override bool GetPaintValueSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override void PaintValue(PaintValueEventArgs e)
	{
		// Black and White are used when the grid supplies no context instance.
		Color bc1 = Color.Black;
		Color bc2 = Color.White;
		// Any failure is swallowed and the swatch is left unpainted, such as a missing BackColor
		// or BackColor2 property or a value of another type.
		try 
		{
			C1.Util.Styles.GradientStyleEnum gs = (C1.Util.Styles.GradientStyleEnum)e.Value;
			if (e.Context != null && e.Context.Instance != null)
			{
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(e.Context.Instance);
				bc1 = (Color)pdc["BackColor"].GetValue(e.Context.Instance);
				bc2 = (Color)pdc["BackColor2"].GetValue(e.Context.Instance);
			}

			Brush sb = null;
			if (gs == C1.Util.Styles.GradientStyleEnum.None || bc2.IsEmpty)
			{
				sb = new SolidBrush(bc1);
			}
			else
			{
				sb = StyleContext.CreateGradientBrush(bc1, bc2, e.Bounds, gs);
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
