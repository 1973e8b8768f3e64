/*
 * Supplies a property-grid drop-down editor that lists the entries of
 * Lookups.OpenPostedClosedLookup and returns the one picked. Each instance fills its list box on
 * construction. EditValue then selects the current value, shows the list through the editor
 * service and returns the chosen entry. When the static ItemsUpdated flag is set, the next fill
 * first calls Refresh on the lookup and then clears the flag.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class OpenPostedClosedLookupListBoxEditor : ListBoxEditor
    {
        /// <summary>
        /// Shared by every instance of this editor, so setting it once marks all of them for a
        /// reload.
        /// </summary>
        private static bool _ItemsUpdated;

        public static bool ItemsUpdated
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _ItemsUpdated; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (_ItemsUpdated != value)
                {
                    _ItemsUpdated = value;
                }
            }
        }

        public OpenPostedClosedLookupListBoxEditor()
        {
            this.SetupListBoxItems();
        }

        private void SetupListBoxItems()
        {
            if (_ItemsUpdated == true)
            {
                Lookups.OpenPostedClosedLookup.Refresh();
            }

            // Height shows at most 10 rows. With a 13-pixel font, 25 entries give 13 * 10 = 130, 4
            // entries give 52, and an empty lookup gives 0.
            const int maxListSize = 10;
            var count = Math.Min(maxListSize, Lookups.OpenPostedClosedLookup.Count);
            this.ListBoxControl.SetFontForAllControls();
            this.ListBoxControl.Size = new System.Drawing.Size(0, this.ListBoxControl.Font.Height * count);
            // The list is cleared first so that a repeated fill does not append duplicate entries.
            this.ListBoxControl.Items.Clear();
            this.ListBoxControl.Items.AddRange(Lookups.OpenPostedClosedLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";

            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //Get the service from the Service Provider
            this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // Without the editor service no drop-down can be shown, so the value is returned
            // unchanged.
            if (null == this.Service)
            {
                return value;
            }

            // A null value skips the reload and clears the selection.
            if (value != null)
            {
                // The list is rebuilt only when flagged; otherwise the list filled by the
                // constructor is reused.
                if (ItemsUpdated == true)
                {
                    this.SetupListBoxItems();
                }

                // The index is set in code between the IgnoredSelectedIndexChanged markers. The
                // cast throws InvalidCastException for a non-null value of another type.
                this.IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = Lookups.OpenPostedClosedLookup.IndexOf((OpenPostedClosedLookupValue)value);
                this.IgnoredSelectedIndexChanged = false;
            }
            else
            {
                this.IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                this.IgnoredSelectedIndexChanged = false;
            }
            //Display the user interface
            this.Service.DropDownControl(this.ListBoxControl);

            // DropDownControl returns once the drop-down closes. If no entry is selected, the
            // value passed in is returned, which may be null.
            if (this.ListBoxControl.SelectedItem is OpenPostedClosedLookupValue != false)
            {
                return (OpenPostedClosedLookupValue)this.ListBoxControl.SelectedItem;
            }
            return value;

        }
    }
}
