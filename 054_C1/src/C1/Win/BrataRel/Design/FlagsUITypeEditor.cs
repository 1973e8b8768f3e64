/*
 * Lets a property grid edit a flags enumeration through a drop-down list of check boxes, with one
 * box for each single-bit value of the enum. EditValue fills the reusable list box from the
 * current value and shows it through the Windows Forms editor service. After the drop-down closes,
 * it builds a new value from the names that are checked. The casts to int require the enum's
 * underlying type to be int.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.BrataRel.Design
{
	/// <summary>
	/// Drop-down editor for flags enumerations.
	/// </summary>
	internal class FlagsUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// Set on each EditValue call from the provider; the list box and cancel flag are also
		/// reused across calls.
		/// </summary>
		IWindowsFormsEditorService _edSvc;
		CheckedListBox _listBox;
		bool _cancel;

		public FlagsUITypeEditor()
		{
			_listBox = new CheckedListBox();
			_listBox.BorderStyle = BorderStyle.None;
			_listBox.CheckOnClick = true;
			_listBox.Width = 140;
			_listBox.IntegralHeight = true;
			_listBox.ThreeDCheckBoxes = false;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext ctx)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext ctx, IServiceProvider provider, object value)
		{
			// get edit service
			_edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (_edSvc == null)
			{
				return value;
			}
			// fill listbox with flag names
			_listBox.Items.Clear();
			foreach (object flag in Enum.GetValues(ctx.PropertyDescriptor.PropertyType))
			{
				int mask = (int)flag;
				// A zero member has no bits to check, so it is skipped; if its mask were tested,
				// every value would show it as checked.
				if (mask != 0)
				{
					// Checked only when all of the mask's bits are set in the current value.
					CheckState state = ((int)value & mask) == mask ? CheckState.Checked : CheckState.Unchecked;
					int m = mask;
					// Shifts out trailing zero bits; the flag is listed only if one bit remains.
					// For example, 4 becomes 2 and then 1, so it is listed, while 6 becomes 3, so
					// a combined member is left out.
					while (0 == (m & 1))
					{
						m >>= 1; // shr mask
					}
					if (m == 1)
					{
						_listBox.Items.Add(flag, state);
					}
				}
			}
			// Sizes the list at 16 pixels per item so that all single-bit flags show without
			// scrolling.
			_listBox.Height = _listBox.Items.Count * 16;
			// show dropdown
			_cancel = false;
			_edSvc.DropDownControl(_listBox);
			// gather result
			if (!_cancel)
			{
				StringBuilder sb = new StringBuilder();
				foreach (object o in _listBox.CheckedItems)
				{
					if (sb.Length > 0)
					{
						sb.Append(", ");
					}
					sb.Append(o.ToString());
				}
				// Names are joined as "A, B", which the enum converter parses back into a combined
				// value. When nothing is checked, "0" is used so the converter produces the empty
				// value.
				string txt = sb.Length > 0 ? sb.ToString() : "0";
				value = ctx.PropertyDescriptor.Converter.ConvertFrom(txt);
			}
			// done
			return value;
		}
	}
}
