/*
 * Drop-down property-grid editor for choosing a count interval from Lookups.CountIntervalLookup.
 * The constructor fills the list box. Setting the static ItemsUpdated flag makes the next edit
 * with a non-null value refresh the lookup and refill the list. EditValue preselects the current
 * interval, opens the drop-down and returns the chosen value, or the value it was given when
 * nothing is chosen.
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
    public class CountIntervalLookupListBoxEditor : ListBoxEditor
    {
        private static bool _ItemsUpdated;
        /// <summary>
        /// Static, so one flag serves every instance of this editor. SetupListBoxItems resets it to
        /// false once the list has been rebuilt.
        /// </summary>
        public static bool ItemsUpdated { get { return _ItemsUpdated; } set { if (_ItemsUpdated != value) { _ItemsUpdated = value; } } }
        public CountIntervalLookupListBoxEditor()
        {
            SetupListBoxItems();
        }
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.CountIntervalLookup.Refresh();
            }

            // Set the height of the listbox to display up to 10 items at a time.
            var itemCount = Math.Min(10, Lookups.CountIntervalLookup.Count);
            ListBoxControl.SetFontForAllControls();
            // The height covers at most 10 rows. For example, 3 intervals with a 16-pixel font
            // give 48, and 12 intervals give 10 × 16 = 160.
            ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * itemCount);

            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.CountIntervalLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "Code";

            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without an editor service no drop-down can be shown, so the value passes through
            // unchanged.
            if (Service == null) return value;

            if (value != null)
            {
                // Only a non-null value triggers the refill; the null branch below just clears the
                // selection.
                if (ItemsUpdated) { SetupListBoxItems(); } // Update the ListBox by querying the database.

                // IgnoredSelectedIndexChanged stays true only while the code itself sets
                // SelectedIndex.
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = Lookups.CountIntervalLookup.IndexOf((CountIntervalLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // This call returns only after the drop-down closes, so SelectedItem now holds the
            // user's pick.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                CountIntervalLookupValue result = ListBoxControl.SelectedItem as CountIntervalLookupValue;
                if (result != null)
                {
                    return result;
                }
            }
            // No selection, or an item that is not an interval value, leaves the property's value
            // as it was.
            return value;
        }
    }
}
