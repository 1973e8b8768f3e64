using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using DALRINOR.SmartPropertyGrid;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Interchange
{
    /// <summary>
    /// Drop-down editor that shows the shared ramp crossroad connection lookup in a list box under
    /// a property grid cell.
    /// </summary>
    public class RampCrossroadConnectionLookupListBoxEditor : DALRINOR.SmartPropertyGrid.ListBoxEditor
    {
        #region Constructor(s)
        public RampCrossroadConnectionLookupListBoxEditor()
            : base()
        {
            // Fills the list box at construction so the first drop-down already has items.
            SetupListBoxItems();
        }
        #endregion

        #region Class member variables
        // Flags indicating that the items for this control have been updated
        private static bool _ItemsUpdated = false;
        #endregion

        #region Public interface

        // Property to indicate external change to items
        public static bool ItemsUpdated
        {
            // The flag is static, so one setting applies to every instance of this editor.
            [DebuggerStepThrough]
            get
            {
                return _ItemsUpdated;
            }
            [DebuggerStepThrough]
            set
            {
                // Setting the flag does nothing by itself; the list is rebuilt only at the next
                // construction or EditValue call with a non-null value.
                if (_ItemsUpdated != value)
                {
                    _ItemsUpdated = value;
                }
            } 
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Rebuilds the list box from the shared lookup, reloading it first only when ItemsUpdated
        /// is set.
        /// </summary>
        private void SetupListBoxItems()
        {
            // If the items have been updated, get new infos
            if (_ItemsUpdated)
            {
                // Refresh acts on the shared instance, so every user of
                // Lookups.RampCrossroadConnectionLookup sees the reloaded rows.
                Lookups.RampCrossroadConnectionLookup.Refresh();
            }

            // Adjust the height of the list box
            const int maxLines = 10;
            // Height is capped at 10 lines; longer lists scroll. With 4 items and a 13 pixel font
            // the box is 52 pixels high; with 25 items it is 130. With no items the height is 0.
            int lines = Math.Min(maxLines, Lookups.RampCrossroadConnectionLookup.Count);

            // Set the font the same as the controls so that measurement will
            // calculate correctly
            Utilities.SetFontForAllControls(ListBoxControl);

            // Set the size of the list box and add its contents
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * lines);
            // Clearing first keeps a rebuild from duplicating items.
            ListBoxControl.Items.Clear();
            // Items are added in lookup order, which keeps list box indexes equal to lookup
            // indexes for the selection in EditValue.
            ListBoxControl.Items.AddRange(Lookups.RampCrossroadConnectionLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            // The list shows Description and binds ID, the properties LookupValue exposes.
            ListBoxControl.ValueMember = "ID";

            // Indicate that the items have been updated
            _ItemsUpdated = false;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Shows the drop-down and returns the picked value, or the incoming value when no service
        /// is available or nothing is selected.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without the Windows Forms editor service there is no drop-down, so the value is
            // returned untouched.
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (Service == null)
                return value;

            // A null value skips preselection and any pending rebuild.
            if (value != null)
            {
                // If items have been updated, make sure the list box gets refreshed
                if (ItemsUpdated)
                {
                    // Rebuilds before selecting so the index below refers to the current items.
                    SetupListBoxItems();
                }

                // Prevent event handlers from responding to 
                // an initial selection of a list item
                IgnoredSelectedIndexChanged = true;

                // Select the selected item
                ListBoxControl.SelectedIndex = Lookups.RampCrossroadConnectionLookup.IndexOf((RampCrossroadConnectionLookupValue)value);

                // Allow response to change of selected index
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // Drop down the list box
            Service.DropDownControl(ListBoxControl);

            // If a new value was selected, return it
            if (ListBoxControl.SelectedItem != null)
            {
                // The as cast yields null for any item that is not a
                // RampCrossroadConnectionLookupValue, which falls through to the original value.
                RampCrossroadConnectionLookupValue s = (ListBoxControl.SelectedItem as RampCrossroadConnectionLookupValue);
                if (s != null)
                    return s;
            }

            // Reached when nothing is selected; the property keeps its current value.
            return value;
        }

        #endregion
    }
}
