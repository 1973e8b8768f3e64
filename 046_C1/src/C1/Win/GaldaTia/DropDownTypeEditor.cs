/*
 * Provides a design-time drop-down editor for a grid column property, used only when the edited
 * instance is a C1DataColumn with a frame. EditValue fills a borderless list box with a "None"
 * entry followed by the names of the frame's dropdown controls, then shows it through the property
 * browser's editor service. A click on the list closes the drop-down. The result is the chosen
 * control, null for "None", or the unchanged value if nothing was selected.
 */
namespace C1.Win.GaldaTia
{
    using System;
    using System.ComponentModel;
    using System.Collections;
	using System.Drawing.Design;
	using System.Windows.Forms;
    using System.Windows.Forms.Design;
	using System.Windows.Forms.VisualStyles;
    using C1.Win.GaldaTia.BaseGrid;
    using C1.Win.GaldaTia.Localization;

	public class DropDownTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Creates a new DropDownTypeEditor.
        /// </summary>
        public DropDownTypeEditor()
		{
		}

        /// <summary>
        /// Shared between EditValue, which sets it before showing the list, and OnListBoxClick,
        /// which uses it to close the drop-down.
        /// </summary>
        IWindowsFormsEditorService edSvc = null;

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
			if(context != null && context.Instance  != null)
				return UITypeEditorEditStyle.DropDown;
			else
				return base.GetEditStyle(context);
        }
			
        public void OnListBoxClick(object sender, EventArgs e)
        {
			edSvc.CloseDropDown();
        }

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,  System.IServiceProvider provider, object value)
		{
			
			if(context != null && context.Instance != null && provider != null)
			{				
				C1DataColumn c = context.Instance as C1DataColumn;
				Frame grid = c == null ? null : c.frame;
				if(grid == null) return value;
				// Access the Property Browser's UI display service,
				// which enables you to display a Windows Form.
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc != null) 
				{
				System.Windows.Forms.ListBox lb = new System.Windows.Forms.ListBox();
				lb.IntegralHeight = true;
				lb.Click += new EventHandler(OnListBoxClick);
				lb.BorderStyle = BorderStyle.None;
				lb.Items.Add(DesignStrings.None);

				ArrayList list = grid.dropdownControls;
				if(list.Count == 0)
					grid.RefreshDropdownList();

				// The list is sorted in place before the names are added, so list item i appears
				// at list box row i + 1 because "None" fills row 0.
				list.Sort();

				int selectedIndex = -1;
				for(int i = 0; i < list.Count; i++)
				{
					C1TrueDBDropdown c1l = (C1TrueDBDropdown)list[i];
					lb.Items.Add(c1l.Name);
					// Matches by reference, so the current value is highlighted only if it is the
					// same object held in the list.
					if((object)c1l == value)
						selectedIndex = i + 1;
				}

				if(selectedIndex > -1)
					lb.SelectedIndex = selectedIndex;

				// Returns only after the drop-down closes, whether from a click or from the user
				// dismissing it.
				edSvc.DropDownControl(lb);

				if(lb.SelectedItem == null)
					return value;

				if(lb.SelectedIndex == 0)
					return null;

				// Undoes the one-row offset. For example, selecting row 3 returns list[2].
				return list[lb.SelectedIndex - 1];
				}
			}

			return value;
		}
	}
}
