/*
 * Image editor with no behavior of its own: EditValue passes context, provider and value straight
 * to System.Drawing.Design.ImageEditor and returns its result unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using C1.Win.C1ChartBase;

/// <summary>
/// Provides user interface for editing the Image class.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
internal class PassThroughImageEditor : System.Drawing.Design.ImageEditor
{
    public override object EditValue(ITypeDescriptorContext context,
		System.IServiceProvider provider, object value)
	{
		return base.EditValue (context, provider, value);
	}
}
