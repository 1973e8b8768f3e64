using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.C1ChartBase
{
	internal class FlagEditor : UITypeEditor
	{

		IWindowsFormsEditorService service = null;
		CheckedListBox listBox = null;
		bool abort = false;
		bool recursive = false;

		public FlagEditor()
		{
			listBox = new CheckedListBox();
			listBox.BorderStyle = BorderStyle.None;
			listBox.CheckOnClick = true;
			listBox.ThreeDCheckBoxes = false;
			listBox.KeyPress += new KeyPressEventHandler(listBox_KeyPress);
			listBox.ItemCheck += new ItemCheckEventHandler(listBox_ItemCheck);
			// Sorted orders items by display text, not by numeric value.
			listBox.Sorted = true;
		}

		override public UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext ctx)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		override public object EditValue(ITypeDescriptorContext ctx, IServiceProvider provider, object value)
		{
			service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (service == null)
				return value;
			//
			// fill list with all possible values ..
			//
			listBox.Items.Clear();
			System.Collections.ICollection values = null;
			if (ctx.PropertyDescriptor.Converter.GetStandardValuesSupported()) {
				values = ctx.PropertyDescriptor.Converter.GetStandardValues();
			} else {
				values = Enum.GetValues(ctx.PropertyDescriptor.PropertyType);
			}
			foreach (object v in values)
			{
				// Zero is skipped because it matches every value and could never be unchecked.
				if ((int)v != 0)
				{
					CheckState state = (((int)value & (int)v) == (int)v) ? 
						CheckState.Checked : CheckState.Unchecked; 
					listBox.Items.Add(v, state);
				}
			}
			//
			// display it ..
			//
			abort = false;
			// Blocks until the drop-down closes by Enter, Escape or losing focus.
			service.DropDownControl(listBox);
			//
			// and finally convert sum of checked items back to 
			// enum ..
			//
			if (!abort)
			{
				int sum = 0;
				foreach (object item in listBox.CheckedItems)
				{
					sum |= (int)item;
				}
				object newVal = Enum.ToObject(ctx.PropertyDescriptor.PropertyType, sum);
				ctx.PropertyDescriptor.SetValue(ctx.Instance, newVal);
				//
				// notify change ..
				//
				if ((int)newVal != (int)value)
					if (ctx != null)
						if (ctx.OnComponentChanging())
							ctx.OnComponentChanged();
			}
			// The new value is already set through the descriptor, so the old one is returned.
			return value;
		}

		void listBox_KeyPress(Object sender, KeyPressEventArgs e)
		{
			char c = e.KeyChar;
			if (c == (char)13)
			{
				if (service != null)
					service.CloseDropDown();
			}
			else if (c == (char)27)
			{
				// Escape only marks the edit as cancelled so the checked items are not written
				// back after the drop-down closes.
				abort = true;
				if (service != null)
					service.CloseDropDown();
			}
		}

		void listBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			//
			// Guard regurisive call here ..
			//
			if (!recursive)
			{
				// SetItemChecked below raises ItemCheck again, so the flag keeps the nested events
				// from recomputing.
				recursive = true;
				//
				// This is a bit tricky.
				//
				// First, get sum of already checked items (aside the one which triggered 
				// this event) ..
				//
				int sum = 0;
				// Sum the other checked items so composite flags stay consistent with their parts
				// after this change.
				for (int i = 0; i < listBox.Items.Count; i++)
				{
					if (i != e.Index)
						if (listBox.GetItemChecked(i))
							sum |= (int)listBox.Items[i];
				}
				//
				// Then, depending on the new checked state of the triggering item,
				// add it to the sum or remove it ..
				//
				if (e.NewValue == CheckState.Checked)
				{
					sum |= (int)listBox.Items[e.Index];
				}
				else
				{
					// Clearing only the trigger's bits also clears bits it shares with other
					// checked items, so overlapping flags uncheck too.
					sum &= ~(int)listBox.Items[e.Index];
				}
				//
				// Finally, check or uncheck all items based on their checked state ..
				//
				for (int i = 0; i < listBox.Items.Count; i++)
				{
					// An item counts as checked only when all its bits are in the sum, e.g. a 3
					// item needs both 1 and 2.
					bool b = (sum & (int)listBox.Items[i]) == (int)listBox.Items[i];
					listBox.SetItemChecked(i, b);
				}
				//
				// Release guard ..
				//
				recursive = false;
			}
		}
	}
}
