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
    #region public class TravelDirectionLookupValue : LookupValue
    public class TravelDirectionLookupValue : LookupValue
    {
        /// <summary>
        /// Needed by the generic lookup, which constructs items without arguments.
        /// </summary>
        public TravelDirectionLookupValue() : base()
        {
        }

        /// <summary>
        /// Passes the code and description to LookupValue unchanged.
        /// </summary>
        public TravelDirectionLookupValue(int id, string desc) : base(id,desc)
        {
        }
    }
    #endregion//--------- TravelDirectionLookupValue ------------------------------------

    #endregion

    #region Lookup
    //---------------------------------------------------------------------------
    /// <summary>Container for all the lookup values</summary>//---------------------------------------------------------------------------
    #region public class TravelDirectionLookup : Lookup<TravelDirectionLookupValue>
    /// <summary>Constructs the Lookup Value by querying the database
    /// to find out what values there are.</summary>
    public class TravelDirectionLookup : Lookup<TravelDirectionLookupValue>
    {
        /// <summary>
        /// Travel directions come from zlkINTCHG_TravelDirection, ordered by description. There is
        /// no "Unknown" entry, unlike the region list.
        /// </summary>
        public TravelDirectionLookup()
            : base("SELECT code, description " +
                "FROM zlkINTCHG_TravelDirection " +
                "ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }
    #endregion//--TravelDirectionLookup-------------------------------------------------

    #endregion

    #region List Box Editor
    //---------------------------------------------------------------------------
    /// <summary>List Box Editor for this type.</summary>//---------------------------------------------------------------------------
    #region public class TravelDirectionLookupListBoxEditor : ListBoxEditor
    public class TravelDirectionLookupListBoxEditor : ListBoxEditor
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
                // Only changes trigger a write. The static field is shared by all
                // TravelDirectionLookupListBoxEditor instances.
                if (value != _ItemsUpdated)
                {
                    _ItemsUpdated = value;
                }
            }
        }
        /// <summary>Backing field to prevent recursive setting of the updated value.</summary>
        private static bool _ItemsUpdated = false;

        /// <summary>Constructor</summary>
        public TravelDirectionLookupListBoxEditor()
            : base()
        {
            // Populates the list on construction, refreshing the shared lookup first only if
            // ItemsUpdated is set.
            SetupListBoxItems();
        }

        // ------------------------------------------------------------------------

        #region private void SetupListBoxItems()
        /// <summary>Setup the items in the list box</summary>
        private void SetupListBoxItems()
        {
            // Setup clears the shared flag when it finishes, so only the first instance to run
            // setup after it is raised rebuilds from a refreshed lookup.
            if (_ItemsUpdated)
            {
                Lookups.TravelDirectionLookup.Refresh();
            }

            // Setup the font now
            Utilities.SetFontForAllControls(ListBoxControl);

            // Setup the number of rows in the selector
            ListBoxControl.Size = new Size(0,
                ListBoxControl.Font.Height * Math.Min(10, Lookups.TravelDirectionLookup.Count));

            // Cleared first so a rebuild replaces the items rather than adding to them.
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.TravelDirectionLookup.ToArray());
            // Binds the shown text to Description and the value to ID on each lookup value.
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            // Reset only after the fill succeeds, so a throwing refresh leaves the reload pending.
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
            // No editor service means no drop-down can be shown, and the value is returned as it
            // came in.
            this.Service = 
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));
            if (this.Service == null)
            {
                return value;
            }
            // A null value skips any pending refresh on this call and clears the selection.
            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                // Marks the following selection as programmatic so the base editor does not treat
                // it as a user choice.
                IgnoredSelectedIndexChanged = true;
                // IndexOf gives -1 for a value not in the lookup, which leaves nothing selected. A
                // non-TravelDirectionLookupValue value throws. List and lookup share the same
                // order because the list was filled from the lookup.
                this.ListBoxControl.SelectedIndex = Lookups.TravelDirectionLookup.IndexOf((TravelDirectionLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Waits here until the drop-down closes.
            this.Service.DropDownControl(this.ListBoxControl);
            if (this.ListBoxControl.SelectedItem != null)
            {
                TravelDirectionLookupValue result =
                    ListBoxControl.SelectedItem as TravelDirectionLookupValue;
                if (result != null)
                {
                    return result;
                }
            }
            // When nothing valid was picked, the original value is kept.
            return value;
        }
        #endregion//--public override object EditValue(ITypeDescriptorContext, IServiceProvider, object)--

        // ------------------------------------------------------------------------

    }
    #endregion//--TravelDirectionLookupListBoxEditor-------------------------------------
    #endregion
}
