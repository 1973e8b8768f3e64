/*
 * Drop-down property-grid editor that lists the RampSiteSubTypeSA lookup entries and returns the
 * one the user selects. The constructor fills the list. The static ItemsUpdated flag makes the
 * next EditValue call with a non-null value refresh the lookup and rebuild the list. EditValue
 * pre-selects the current value, shows the list through the editor service, and returns the
 * selection or, if nothing valid is selected, the value it received.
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
    public class RampSiteSubTypeSALookupListBoxEditor : ListBoxEditor
    {
        /// <summary>
        /// Static, so one flag serves every instance; SetupListBoxItems resets it, and only the
        /// first instance to rebuild after it was set sees it true.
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

        public RampSiteSubTypeSALookupListBoxEditor() : base()
        {
            SetupListBoxItems();
        }

        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.RampSiteSubTypeSALookup.Refresh();
            }

            // Height is one font line per entry, capped at ten: 30 entries at 13 pixels give 130,
            // 5 give 65, none gives 0.
            int num = Math.Min(10, Lookups.RampSiteSubTypeSALookup.Count);
            Utilities.SetFontForAllControls(ListBoxControl);
            ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * num);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.RampSiteSubTypeSALookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service the drop-down can't be shown, so the value is handed back
            // unchanged.
            if (Service == null)
            {
                return value;
            }

            if (value != null)
            {
                // Reached only for a non-null value; a null value never triggers a rebuild.
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }

                IgnoredSelectedIndexChanged = true;
                // A value of another type makes this cast throw InvalidCastException.
                ListBoxControl.SelectedIndex = Lookups.RampSiteSubTypeSALookup.IndexOf((RampSiteSubTypeSALookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // Control returns once the user closes the drop-down.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                // An item of another type becomes null and the original value is returned instead.
                RampSiteSubTypeSALookupValue rampSiteSubTypeSA = ListBoxControl.SelectedItem as RampSiteSubTypeSALookupValue;
                if (rampSiteSubTypeSA != (RampSiteSubTypeSALookupValue)null)
                {
                    return rampSiteSubTypeSA;
                }
            }

            return value;
        }
    }
}
