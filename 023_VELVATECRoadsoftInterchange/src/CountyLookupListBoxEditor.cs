/*
 * Drop-down property-grid editor that lists the county lookup entries and returns the one chosen.
 * The list is built in the constructor and rebuilt, after a lookup refresh, when the static
 * ItemsUpdated flag is set and EditValue receives a non-null value. EditValue selects the current
 * county, shows the list through the editor service, and returns the selected county or, if none,
 * the value it was given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.Design;
using DALRINOR.WinForms.Controls;
using DALRINOR.SmartPropertyGrid;


namespace VELVATEC.Roadsoft.Interchange
{
    public class CountyLookupListBoxEditor : ListBoxEditor
    {
        /// <summary>
        /// One flag for all instances of this editor; the first instance to run SetupListBoxItems
        /// clears it for every other instance.
        /// </summary>
        private static bool _ItemsUpdated;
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

        public CountyLookupListBoxEditor() : base()
        {
            SetupListBoxItems();
        }

        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.CountyLookup.Refresh();
            }

            // Height is font height times the item count, at most ten: 40 counties at 15 pixels
            // give 150, 3 give 45, none gives 0.
            int num = Math.Min(10, Lookups.CountyLookup.Count);
            Utilities.SetFontForAllControls(ListBoxControl);
            ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * num);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.CountyLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // No editor service means no drop-down, so the incoming value is returned as is.
            if (Service == null)
            {
                return value;
            }

            if (value != null)
            {
                // Only reached for a non-null value; editing a null county never rebuilds the
                // list.
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }

                IgnoredSelectedIndexChanged = true;
                // A value that is not a CountyLookupValue makes this cast throw.
                ListBoxControl.SelectedIndex = Lookups.CountyLookup.IndexOf((CountyLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // Control comes back here after the drop-down closes.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                // A selected item of another type becomes null and leads to returning the original
                // value.
                CountyLookupValue county = ListBoxControl.SelectedItem as CountyLookupValue;
                if (county != (CountyLookupValue)null)
                {
                    return county;
                }
            }

            return value;
        }
    }
}
