/*
 * Drop-down property-grid editor that lists the connection type lookup entries and returns the one
 * the user picks. The constructor fills the list once. After that, the static ItemsUpdated flag
 * asks the next EditValue call with a non-null value to refresh the lookup and rebuild the list.
 * EditValue pre-selects the current value, shows the list through the editor service, and once the
 * list closes returns the selection or the unchanged value.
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
    public class ConnectionTypeLookupListBoxEditor : ListBoxEditor
    {
        /// <summary>
        /// Static, so a single flag is shared by every instance; SetupListBoxItems clears it, so
        /// once one instance has rebuilt, the others read false.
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

        public ConnectionTypeLookupListBoxEditor() : base()
        {
            SetupListBoxItems();
        }

        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.ConnectionTypeLookup.Refresh();
            }

            // One font line per item, capped at ten: 25 entries with a 13-pixel font give a
            // 130-pixel list, 4 entries give 52, and an empty lookup gives height 0.
            int num = Math.Min(10, Lookups.ConnectionTypeLookup.Count);
            Utilities.SetFontForAllControls(ListBoxControl);
            ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * num);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.ConnectionTypeLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without an editor service no drop-down can be shown, so the value passes through
            // unchanged.
            if (Service == null)
            {
                return value;
            }

            if (value != null)
            {
                // A pending rebuild only runs on this non-null branch; a null value keeps the
                // current list.
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }

                IgnoredSelectedIndexChanged = true;
                // The cast throws InvalidCastException if the value is of another type.
                ListBoxControl.SelectedIndex = Lookups.ConnectionTypeLookup.IndexOf((ConnectionTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // Returns once the drop-down closes; the selection standing at that moment decides the
            // result.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                // An item of another type gives null here and falls through to the original value.
                ConnectionTypeLookupValue connectiontype = ListBoxControl.SelectedItem as ConnectionTypeLookupValue;
                if (connectiontype != (ConnectionTypeLookupValue)null)
                {
                    return connectiontype;
                }
            }

            return value;
        }
    }
}
