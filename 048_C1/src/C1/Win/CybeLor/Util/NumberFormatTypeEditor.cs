/*
 * Offers a designer drop-down list of the predefined format names and returns the name the user
 * picks, or the original value if none is picked.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;

using C1.Win.CybeLor;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor.Util
{
    public class NumberFormatTypeEditor : UITypeEditor
    {
		/// <summary>
		/// Kept in a field so that the list's click handler can close the drop-down.
		/// </summary>
		private IWindowsFormsEditorService _EdSvc;

        public NumberFormatTypeEditor()
        {
        }

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
			// Without a context and an instance, the base edit style is used instead of the
			// drop-down.
			if ((context != null) && (context.Instance != null))
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
        }

		public void OnListBoxClick(Object sender, EventArgs e)
		{
			_EdSvc.CloseDropDown();
		}

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
			if ((context != null) && (context.Instance != null) && (provider != null))
			{
				_EdSvc = (IWindowsFormsEditorService) provider.GetService(
					typeof(IWindowsFormsEditorService));
				if (_EdSvc == null)
					return value;
			
				ListBox lb = new ListBox();
				lb.Click += new EventHandler(this.OnListBoxClick);
				lb.BorderStyle = BorderStyle.None;

				int selectedIndex = -1;
				for (int i = 0; i < PredefinedFormats.FormatNames.GetLength(0); i++)
				{
					lb.Items.Add(PredefinedFormats.FormatNames[i]);
					// The current value is preselected when a name matches it by string
					// comparison. A value that matches no name leaves nothing selected.
					if (PredefinedFormats.FormatNames[i].CompareTo((string)value) == 0)
						selectedIndex = i;
				}

				if (selectedIndex > -1)
					lb.SelectedIndex = selectedIndex;

				_EdSvc.DropDownControl(lb);

				// DropDownControl returns once the drop-down closes. If nothing is selected, the
				// original value comes back unchanged.
				if (lb.SelectedItem == null)
					return value;
				
				return PredefinedFormats.FormatNames[lb.SelectedIndex];
			}
			else
			{
				return value;
			}
        }

    }
}
