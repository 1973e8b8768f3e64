using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms.Design;

using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// Property-grid drop-down over the shared national function class lookup (SharedLookups.NFCLookup),
    /// shown by Description and keyed by ID.
    /// </summary>
    public class NFCLookupListBoxEditor : ListBoxEditor
    {
        public NFCLookupListBoxEditor()
        {
            // At most ten rows high; longer lists scroll.
            const int maxListSize = 10;
            this.ListBoxControl.SetFontForAllControls();
            this.ListBoxControl.Size = new System.Drawing.Size(0, this.ListBoxControl.Font.Height * Math.Min(maxListSize, SharedLookups.NFCLookup.Count));
            this.ListBoxControl.Items.AddRange(SharedLookups.NFCLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (null == this.Service)
            {
                return value;
            }

            // A value that is not in the list (or null) leaves no row selected.
            this.IgnoredSelectedIndexChanged = true;
            this.ListBoxControl.SelectedIndex = SharedLookups.NFCLookup.IndexOf(value as NFCLookupValue);
            this.IgnoredSelectedIndexChanged = false;
            this.Service.DropDownControl(this.ListBoxControl);

            // Closed without a pick: the value stays.
            return this.ListBoxControl.SelectedItem as NFCLookupValue ?? value;
        }
    }

    /// <summary>
    /// Property-grid drop-down over the shared rural/urban designation lookup
    /// (SharedLookups.RuralUrbanDesignationLookup), shown by Description and keyed by ID.
    /// </summary>
    public class RuralUrbanDesignationLookupListBoxEditor : ListBoxEditor
    {
        public RuralUrbanDesignationLookupListBoxEditor()
        {
            const int maxListSize = 10;
            this.ListBoxControl.SetFontForAllControls();
            this.ListBoxControl.Size = new System.Drawing.Size(0, this.ListBoxControl.Font.Height * Math.Min(maxListSize, SharedLookups.RuralUrbanDesignationLookup.Count));
            this.ListBoxControl.Items.AddRange(SharedLookups.RuralUrbanDesignationLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (null == this.Service)
            {
                return value;
            }

            this.IgnoredSelectedIndexChanged = true;
            this.ListBoxControl.SelectedIndex = SharedLookups.RuralUrbanDesignationLookup.IndexOf(value as RuralUrbanDesignationLookupValue);
            this.IgnoredSelectedIndexChanged = false;
            this.Service.DropDownControl(this.ListBoxControl);
            return this.ListBoxControl.SelectedItem as RuralUrbanDesignationLookupValue ?? value;
        }
    }
}
