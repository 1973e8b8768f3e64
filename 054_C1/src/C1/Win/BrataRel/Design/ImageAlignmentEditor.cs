using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.BrataRel.Design
{
	/// <summary>
	/// Drop-down editor for <see cref="InputImageAlignment"/>: a grid of nine buttons, row by row in the order of
	/// the enumeration, with the current value pressed.
	/// </summary>
	internal class ImageAlignmentEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext ctx)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext ctx, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService edSvc = provider == null ? null
				: (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// Without an editor service, or for a value of another type, the value comes back
			// unchanged.
			if (edSvc == null || !(value is InputImageAlignment))
				return value;

			// Stays the original value when the drop-down closes without a click.
			object result = value;
			using (TableLayoutPanel grid = new TableLayoutPanel())
			{
				grid.ColumnCount = 3;
				grid.RowCount = 3;
				grid.Size = new Size(3 * 36, 3 * 28);
				foreach (InputImageAlignment alignment in Enum.GetValues(typeof(InputImageAlignment)))
				{
					CheckBox button = new CheckBox();
					button.Appearance = Appearance.Button;
					button.Size = new Size(32, 24);
					button.Checked = alignment.Equals(value);
					button.Tag = alignment;
					button.Click += delegate(object sender, EventArgs e)
					{
						result = ((Control)sender).Tag;
						edSvc.CloseDropDown();
					};
					// Value 5 goes to column 5 % 3 = 2, row 5 / 3 = 1.
					grid.Controls.Add(button, (int)alignment % 3, (int)alignment / 3);
				}
				edSvc.DropDownControl(grid);
			}
			return result;
		}
	}
}
