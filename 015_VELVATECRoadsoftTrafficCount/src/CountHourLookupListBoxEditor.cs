/*
 * Drop-down property-grid editor for choosing an hour from Lookups.CountHourLookup. The list box
 * is filled when the editor is built. It is filled again on a later edit whenever the static
 * ItemsUpdated flag is set, and in that case the lookup is refreshed first. EditValue preselects
 * the current value, shows the drop-down and returns the picked item or the value it was given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.TrafficCount.OM;


namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CountHourLookupListBoxEditor : ListBoxEditor
    {
        /// <summary>
        /// Shared by all instances of this editor. Setting it to true elsewhere marks the items
        /// stale, and SetupListBoxItems sets it back to false after refilling.
        /// </summary>
        private static bool _ItemsUpdated;
        public static bool ItemsUpdated { get { return _ItemsUpdated; } set { if (_ItemsUpdated != value) { _ItemsUpdated = value; } } }
        public CountHourLookupListBoxEditor()
        {
            SetupListBoxItems();
        }
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.CountHourLookup.Refresh();
            }

            // Set the height of the listbox to display up to 10 items at a time.
            var itemCount = Math.Min(10, Lookups.CountHourLookup.Count);
            ListBoxControl.SetFontForAllControls();
            // Example: 4 lookup rows with a 15-pixel font give a height of 60; 25 rows are capped
            // at 10 × 15 = 150, and the rest scroll.
            ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * itemCount);

            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.CountHourLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "Code";

            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // With no editor service there is nothing to drop down, so the incoming value is
            // handed back unchanged.
            if (Service == null) return value;

            if (value != null)
            {
                // Stale items are refilled only when a value is present; a null value goes
                // straight to an empty selection.
                if (ItemsUpdated) { SetupListBoxItems(); } // Update the ListBox by querying the database.

                // The flag is raised only around this programmatic selection and lowered straight
                // after it.
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = Lookups.CountHourLookup.IndexOf((CountHourLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // DropDownControl does not return until the drop-down closes, so the selection read
            // next is the user's final choice.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                CountHourLookupValue result = ListBoxControl.SelectedItem as CountHourLookupValue;
                if (result != null)
                {
                    return result;
                }
            }
            // If nothing is selected or the item is of another type, the original value is
            // returned and the property keeps it.
            return value;
        }
    }
}
