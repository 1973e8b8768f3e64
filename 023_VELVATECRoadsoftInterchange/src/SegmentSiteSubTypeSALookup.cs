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
    #region Lookup Value
    //---------------------------------------------------------------------------
    /// <summary>Contains a single lookup value.</summary>//---------------------------------------------------------------------------
    #region public class SegmentSiteSubTypeSALookupValue : LookupValue
    public class SegmentSiteSubTypeSALookupValue : LookupValue
    {
        /// <summary>
        /// Parameterless constructor used when the generic lookup builds its items.
        /// </summary>
        public SegmentSiteSubTypeSALookupValue() : base()
        {
        }

        /// <summary>
        /// Stores the code as id and the description as desc through LookupValue.
        /// </summary>
        public SegmentSiteSubTypeSALookupValue(int id, string desc) : base(id,desc)
        {
        }
    }
    #endregion//--------- SegmentSiteSubTypeSALookupValue ------------------------------------

    #endregion

    #region Lookup
    //---------------------------------------------------------------------------
    /// <summary>Container for all the lookup values</summary>//---------------------------------------------------------------------------
    #region public class SegmentSiteSubTypeSALookup : Lookup<SegmentSiteSubTypeSALookupValue>
    /// <summary>Constructs the Lookup Value by querying the database
    /// to find out what values there are.</summary>
    public class SegmentSiteSubTypeSALookup : Lookup<SegmentSiteSubTypeSALookupValue>
    {
        /// <summary>
        /// Sub-types come from zlkINTCHG_SegmentSiteSubTypeSA, sorted by description. No
        /// placeholder row is added, so with an empty table Count is 0 and the drop-down gets zero
        /// height.
        /// </summary>
        public SegmentSiteSubTypeSALookup()
            : base("SELECT code, description " +
                "FROM zlkINTCHG_SegmentSiteSubTypeSA " +
                "ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }
    #endregion//--SegmentSiteSubTypeSALookup-------------------------------------------------

    #endregion

    #region List Box Editor
    //---------------------------------------------------------------------------
    /// <summary>List Box Editor for this type.</summary>//---------------------------------------------------------------------------
    #region public class SegmentSiteSubTypeSALookupListBoxEditor : ListBoxEditor
    public class SegmentSiteSubTypeSALookupListBoxEditor : ListBoxEditor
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
                // Assignment only on change. Because the field is static, raising it marks every
                // SegmentSiteSubTypeSALookupListBoxEditor as needing a reload.
                if (value != _ItemsUpdated)
                {
                    _ItemsUpdated = value;
                }
            }
        }
        /// <summary>Backing field to prevent recursive setting of the updated value.</summary>
        private static bool _ItemsUpdated = false;

        /// <summary>Constructor</summary>
        public SegmentSiteSubTypeSALookupListBoxEditor()
            : base()
        {
            // Fills the list at construction. A refresh from the database happens first only when
            // ItemsUpdated is already set.
            SetupListBoxItems();
        }

        // ------------------------------------------------------------------------

        #region private void SetupListBoxItems()
        /// <summary>Setup the items in the list box</summary>
        private void SetupListBoxItems()
        {
            // The flag is consumed at the end of setup. Only the first instance that runs setup
            // after it is raised refreshes and rebuilds; other existing instances keep their
            // current items.
            if (_ItemsUpdated)
            {
                Lookups.SegmentSiteSubTypeSALookup.Refresh();
            }

            // Setup the font now
            Utilities.SetFontForAllControls(ListBoxControl);

            // Setup the number of rows in the selector
            ListBoxControl.Size = new Size(0,
                ListBoxControl.Font.Height * Math.Min(10, Lookups.SegmentSiteSubTypeSALookup.Count));

            // The list is cleared before refilling so a rebuild never shows entries twice.
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.SegmentSiteSubTypeSALookup.ToArray());
            // "Description" and "ID" must stay in step with the property names on the value type.
            // If they don't, the list falls back to showing each item's ToString.
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            // The flag is reset last, so a failed refresh leaves it set and the reload is retried
            // on the next edit.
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
            // If the host supplies no drop-down service, the value is returned untouched.
            this.Service = 
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));
            if (this.Service == null)
            {
                return value;
            }
            // Preselection and any pending refresh apply only when there is a current value.
            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                // Set around the programmatic selection so the base editor's handler ignores it.
                // It is reset immediately afterwards so real user picks are handled.
                IgnoredSelectedIndexChanged = true;
                // This depends on the list order matching the lookup order, which holds because
                // the items were added from the lookup's own array. An unknown value yields -1 and
                // no selection; a wrong type throws.
                this.ListBoxControl.SelectedIndex = Lookups.SegmentSiteSubTypeSALookup.IndexOf((SegmentSiteSubTypeSALookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Modal within the grid; execution resumes once the drop-down is dismissed.
            this.Service.DropDownControl(this.ListBoxControl);
            if (this.ListBoxControl.SelectedItem != null)
            {
                SegmentSiteSubTypeSALookupValue result =
                    ListBoxControl.SelectedItem as SegmentSiteSubTypeSALookupValue;
                if (result != null)
                {
                    return result;
                }
            }
            // Falls through to the incoming value when nothing usable is selected.
            return value;
        }
        #endregion//--public override object EditValue(ITypeDescriptorContext, IServiceProvider, object)--

        // ------------------------------------------------------------------------

    }
    #endregion//--SegmentSiteSubTypeSALookupListBoxEditor-------------------------------------
    #endregion
}
