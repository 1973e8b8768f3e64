/*
 * Drop-down property-grid editor that lists the MedianType2 lookup entries and returns the one
 * chosen. The list is built in the constructor. Whenever the static ItemsUpdated flag is set,
 * EditValue refreshes the lookup and rebuilds the list before showing it. The current value is
 * pre-selected, the list is shown through the editor service, and the selected entry or the
 * unchanged value is returned.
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
    public class MedianType2LookupListBoxEditor : ListBoxEditor
    {
        /// <summary>
        /// Shared by every instance; the first one to rebuild clears it, so the others keep their
        /// existing list.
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

        public MedianType2LookupListBoxEditor() : base()
        {
            SetupListBoxItems();
        }

        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.MedianType2Lookup.Refresh();
            }

            // One font line per item, at most ten: 12 entries at 14 pixels give 140, 2 give 28,
            // and an empty lookup gives 0.
            int num = Math.Min(10, Lookups.MedianType2Lookup.Count);
            Utilities.SetFontForAllControls(ListBoxControl);
            ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * num);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.MedianType2Lookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // No editor service, no drop-down: the value is returned untouched.
            if (Service == null)
            {
                return value;
            }

            // This check runs before the null test, so a pending refresh is applied even when the
            // property is empty.
            if (ItemsUpdated)
            {
                SetupListBoxItems();
            }

            if (value != null)
            {
                IgnoredSelectedIndexChanged = true;
                // The cast throws if the value is not a MedianType2LookupValue.
                ListBoxControl.SelectedIndex = Lookups.MedianType2Lookup.IndexOf((MedianType2LookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // Execution resumes here once the drop-down has closed.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                // An item of another type yields null and falls back to the original value.
                MedianType2LookupValue medianType2 = ListBoxControl.SelectedItem as MedianType2LookupValue;
                if (medianType2 != (MedianType2LookupValue)null)
                {
                    return medianType2;
                }
            }

            return value;
        }
    }
}
