using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;
using System.Windows.Forms.Design;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
    #region Lookup
    //---------------------------------------------------------------------------
    /// <summary>Container for all the lookup values</summary>//---------------------------------------------------------------------------
    #region public class RegionLookup : Lookup<RegionLookupValue>
    /// <summary>Constructs the Lookup Value by querying the database
    /// to find out what values there are. A dummy unknown value is
    /// always added.</summary>
    public class RegionLookup : Lookup<RegionLookupValue>
    {
        /// <summary>
        /// The "Unknown" row is a fixed entry with id 0 that is always present, even when
        /// zlkFW_DOTRegion is empty. UNION ALL keeps it even if the table has a row with the same
        /// id and name. ORDER BY sorts it by name along with the database rows, so it is not pinned
        /// to the top.
        /// </summary>
        public RegionLookup()
            : base("SELECT 0 AS id, 'Unknown' AS 'name' " +
                "UNION ALL " +
                "SELECT id, name FROM zlkFW_DOTRegion " +
                "ORDER BY name", CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }
    #endregion//--RegionLookup-------------------------------------------------

    #endregion

    #region List Box Editor
    //---------------------------------------------------------------------------
    /// <summary>List Box Editor for this type.</summary>//---------------------------------------------------------------------------
    #region public class RegionLookupListBoxEditor : ListBoxEditor
    public class RegionLookupListBoxEditor : ListBoxEditor
    {
        /// <summary>Get or set a value telling us if the list box items in this class have already
        /// been updated. When the list of items is updated a static property 
        /// is set so that all static editor instances of this type will not be updated.
        /// </summary>
        public static bool ItemsUpdated
        {
            [DebuggerStepThrough]
            get { return _ItemsUpdated; }
            [DebuggerStepThrough]
            set
            {
                // Writes only when the value changes. The flag is static, so setting it affects
                // every RegionLookupListBoxEditor instance at once.
                if (value != _ItemsUpdated)
                {
                    _ItemsUpdated = value;
                }
            }
        }
        /// <summary>Backing field to prevent recursive setting of the updated value.</summary>
        private static bool _ItemsUpdated = false;

        /// <summary>Constructor</summary>
        public RegionLookupListBoxEditor()
            : base()
        {
            // Fills the list when the editor is built. The shared lookup is reloaded only if
            // ItemsUpdated was already set beforehand.
            SetupListBoxItems();
        }

        // ------------------------------------------------------------------------

        #region private void SetupListBoxItems()
        /// <summary>Setup the items in the list box</summary>
        private void SetupListBoxItems()
        {
            // After the reload, _ItemsUpdated is cleared at the end of this method. So only the
            // first editor instance to run setup after the flag is raised reloads and rebuilds;
            // other instances keep the items they already hold.
            if (_ItemsUpdated)
            {
                Lookups.RegionLookup.Refresh();
            }

            // Setup the font now
            Utilities.SetFontForAllControls(ListBoxControl);

            // Setup the number of rows in the selector
            ListBoxControl.Size = new Size(0,
                ListBoxControl.Font.Height * Math.Min(10, Lookups.RegionLookup.Count));

            // The list is cleared first so that a rebuild replaces the items instead of appending
            // a second copy.
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.RegionLookup.ToArray());
            // These member names must match properties on RegionLookupValue. The list shows
            // Description and uses ID as the value.
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            // The reset comes last, after the items are in place. If the refresh or fill throws,
            // the flag stays set and the next EditValue call tries again.
            _ItemsUpdated = false;
        }
        #endregion//--private void SetupListBoxItems()-----------------------

        // ------------------------------------------------------------------------

        #region public override object EditValue(...)
        /// <summary>Edit a value</summary>
        /// <param name="context">Context</param>
        /// <param name="provider">Service provider</param>
        /// <param name="value">Value to edit</param>
        /// <returns>The lookup value that was selected.</returns>
        public override object EditValue(
            ITypeDescriptorContext context, 
            IServiceProvider provider, 
            object value)
        {
            // Without the property grid's drop-down service there is nowhere to show the list, so
            // the value is handed back unchanged.
            this.Service = 
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));
            if (this.Service == null)
            {
                return value;
            }
            // A null value skips both the refresh and the preselection, so a pending ItemsUpdated
            // is not handled on that call.
            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                // Suppresses the base editor's selection-changed handling while the current value
                // is selected in code, so the preselection is not taken as a user pick.
                IgnoredSelectedIndexChanged = true;
                // The index from the lookup is used directly as a list index. This relies on the
                // list holding the lookup's items in the same order. IndexOf returns -1 when the
                // value is absent, which leaves nothing selected. A value of another type throws
                // here.
                this.ListBoxControl.SelectedIndex = Lookups.RegionLookup.IndexOf((RegionLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Blocks until the drop-down closes.
            this.Service.DropDownControl(this.ListBoxControl);
            if (this.ListBoxControl.SelectedItem != null)
            {
                RegionLookupValue result =
                    ListBoxControl.SelectedItem as RegionLookupValue;
                if (result != null)
                {
                    return result;
                }
            }
            // Reached when nothing is selected, for example when no preselection matched and the
            // user picked nothing. The caller gets its original value back.
            return value;
        }
        #endregion//--public override object EditValue(ITypeDescriptorContext, IServiceProvider, object)--

        // ------------------------------------------------------------------------

    }
    #endregion//--RegionLookupListBoxEditor-------------------------------------
    #endregion
}
