using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using static VELVATEC.Roadsoft.Crash.OM.DAL;

namespace VELVATEC.Roadsoft.Crash.OM {
  public class GreatInjurySeverityLookupListBoxEditor : ListBoxEditor
  {
    private static bool _ItemsUpdated = false;
    public static bool ItemsUpdated
    {
      get { return _ItemsUpdated; }
      set
      {
        if (_ItemsUpdated != value)
        {
          _ItemsUpdated = value;
        }
      }
    }
    public GreatInjurySeverityLookupListBoxEditor()
    {
      SetupListBoxItems();
    }
    private void SetupListBoxItems()
    {
      if (_ItemsUpdated)
      {
        Lookups.GreatInjurySeverity.Refresh();
      }

      // Assume default item height so that we can work out how many items we should be showing.
      int visibleItems = System.Math.Min(10, Lookups.GreatInjurySeverity.Count);

      // Set size of drop-down control.
      Utilities.SetFontForAllControls(ListBoxControl);
      ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * visibleItems);

      // Add items.
      ListBoxControl.Items.Clear();
      ListBoxControl.Items.AddRange(Lookups.GreatInjurySeverity.ToArray());

      // Set up member information.
      ListBoxControl.DisplayMember = "Description";
      ListBoxControl.ValueMember = "ID";

      _ItemsUpdated = false;
    }

    public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {
      // Get the service.
      Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

      // Check it is valid.
      if (Service == null)
      {
        // No serivce was returned, so do not edit.
        return value;
      }

      if (value != null)
      {
        if (ItemsUpdated)
        {
          SetupListBoxItems();
        }

        // Find currently selected item and select it in the drop-down.
        IgnoredSelectedIndexChanged = true;
        ListBoxControl.SelectedIndex = Lookups.GreatInjurySeverity.IndexOf((GreatInjurySeverityLookupValue)value);
        IgnoredSelectedIndexChanged = false;
      }
      else
      {
        IgnoredSelectedIndexChanged = true;
        ListBoxControl.SelectedIndex = -1;
        IgnoredSelectedIndexChanged = false;
      }

      // Display the drop-down control to user.
      Service.DropDownControl(ListBoxControl);

      // Return the selected value.
      if (this.ListBoxControl.SelectedItem != null)
      {
        GreatInjurySeverityLookupValue selectedValue = ListBoxControl.SelectedItem as GreatInjurySeverityLookupValue;
        if (selectedValue != null) return selectedValue;
      }

      return value;
    }
  }
}
