using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace C1.Win.C1Chart3DBase
{
	public abstract class BaseEnumEditor : UITypeEditor 
	{
		protected BaseEnumEditor()
		{}
		
		#region private memeber
		IWindowsFormsEditorService _edSvc;

		#endregion
		#region overridden functions
		protected abstract void FillListBox(ListBox box, ITypeDescriptorContext context);
		protected abstract string stringFromObject(object value);
		protected abstract object objectFromString(string value);

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null) 
				return UITypeEditorEditStyle.DropDown;
			return base.GetEditStyle (context);
		}

		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			if ((context == null) || (provider == null))
			{
				return value;
			}

			_edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (_edSvc == null)
			{
				return value;
			}

			ListBox box = new ListBox();
			// Without integral height the list can be sized to any height below.
			box.IntegralHeight = false; // so appears against any property or event
			box.Click += new EventHandler(OnItemPicked);
			box.BorderStyle = BorderStyle.None;

			// fill the box with options
			FillListBox(box, context);
			// shrink the listbox to fit
			int idealHeight = box.PreferredHeight + (box.ItemHeight / 2);
			if (idealHeight < box.ClientSize.Height)
				box.ClientSize = new System.Drawing.Size(box.ClientSize.Width, idealHeight);

			// set the initial value
			//  (apparently done after listbox constructed so initial selection scrolled ito view)
			int selIdx = -1;
			// Preselects the current value by its string form; a value not in the list leaves
			// nothing selected.
			string sVal = stringFromObject(value);
			if (sVal != null)
				selIdx = box.Items.IndexOf(sVal);
			if (selIdx > -1)
				box.SelectedIndex = selIdx;

			// display the listbox
			_edSvc.DropDownControl(box);
			// Cleared after the dropdown closes so a stale service is not used by a later click.
			_edSvc = null;

			// value to return
			object retVal = box.SelectedItem;

			// blank value
			if (retVal == null)
				return value;

			// index value
			retVal = objectFromString((string)box.Items[box.SelectedIndex]);
			// blank value
			if (retVal == null)
				return value;

			return retVal;
		}

		#endregion
		#region event handlers
		void OnItemPicked(object sender, EventArgs e)
		{
			_edSvc.CloseDropDown();
		}
		#endregion

	}
}
