/*
 * Defines SQL-backed lookup lists for terrain and traffic control, each loaded as code/description
 * pairs sorted by description, plus a property-grid drop-down editor for picking a terrain value.
 * The editor fills its list box from Lookups.TerrainLookup when it is built, and again whenever
 * the static ItemsUpdated flag is set, clearing the flag afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.WinForms.Controls;

using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Interchange
{
    public class TerrainLookupValue : LookupValue
    {
        public TerrainLookupValue() : base() { }
        public TerrainLookupValue(int id, string desc) : base(id, desc) { }
    }
    public class TerrainLookup : Lookup<TerrainLookupValue>
    {
        public TerrainLookup()
            : base("SELECT code, description FROM [zlkINTCHG_Terrain] ORDER BY description", VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }

    public class TerrainLookupListBoxEditor : ListBoxEditor
    {
        /// <summary>
        /// Static, so one flag is shared by every editor instance; setting it to true makes the
        /// next construction or non-null EditValue reload the lookup.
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


        public TerrainLookupListBoxEditor()
        {
            this.SetupListBoxItems();
        }

        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.TerrainLookup.Refresh();
            }

            const int itemCountToDisplay = 10;
            // Height is font height times min(10, count): 25 terrain items give 10 rows, 3 items
            // give 3 rows. Width is left at 0.
            int visibleItemCount = Math.Min(itemCountToDisplay, Lookups.TerrainLookup.Count);
            this.ListBoxControl.SetFontForAllControls();
            this.ListBoxControl.Size = new System.Drawing.Size(0, this.ListBoxControl.Font.Height * visibleItemCount);

            this.ListBoxControl.Items.Clear();
            this.ListBoxControl.Items.AddRange(Lookups.TerrainLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";


            ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // Without an editor service the value comes back unchanged and no drop-down opens.
            if (this.Service == null)
                return value;

            if (value != null)
            {
                // The refresh happens only on this branch, so a null value leaves a stale list in
                // place.
                if (ItemsUpdated)
                {
                    this.SetupListBoxItems();
                }

                // The flag is set only while the selection is changed from code here.
                this.IgnoredSelectedIndexChanged = true;
                // IndexOf returns -1 for a value not in the list, which leaves nothing selected.
                this.ListBoxControl.SelectedIndex = Lookups.TerrainLookup.IndexOf((TerrainLookupValue)value);
                this.IgnoredSelectedIndexChanged = false;
            }
            else
            {
                this.IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                this.IgnoredSelectedIndexChanged = false;
            }

            // This blocks until the drop-down closes.
            Service.DropDownControl(this.ListBoxControl);

            // The selected terrain value is returned if there is one; otherwise the original value
            // is kept.
            if (ListBoxControl.SelectedItem != null)
            {
                TerrainLookupValue element = ListBoxControl.SelectedItem as TerrainLookupValue;

                if (element != null)
                    return element;
            }

            return value;
        }
    }

    public class TrafficControlLookupValue : LookupValue
    {
        public TrafficControlLookupValue() : base() { }
        public TrafficControlLookupValue(int id, string desc) : base(id, desc) { }
    }
    public class TrafficControlLookup : Lookup<TrafficControlLookupValue>
    {
        public TrafficControlLookup()
            : base("SELECT code, description FROM [zlkINTCHG_TrafficControl] ORDER BY description", VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }
}
