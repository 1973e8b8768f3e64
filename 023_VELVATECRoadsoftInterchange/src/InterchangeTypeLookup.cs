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
    #region public class InterchangeTypeLookupValue : LookupValue
    public class InterchangeTypeLookupValue : LookupValue
    {
        /// <summary>
        /// Parameterless constructor the generic lookup uses when building items.
        /// </summary>
        public InterchangeTypeLookupValue() : base()
        {
        }

        /// <summary>
        /// Forwards the code and description to LookupValue.
        /// </summary>
        public InterchangeTypeLookupValue(int id, string desc) : base(id,desc)
        {
        }
    }
    #endregion//--------- InterchangeTypeLookupValue ------------------------------------

    #endregion

    #region Lookup
    //---------------------------------------------------------------------------
    /// <summary>Container for all the lookup values</summary>//---------------------------------------------------------------------------
    #region public class InterchangeTypeLookup : Lookup<InterchangeTypeLookupValue>
    /// <summary>Constructs the Lookup Value by querying the database
    /// to find out what values there are.</summary>
    public class InterchangeTypeLookup : Lookup<InterchangeTypeLookupValue>
    {
        /// <summary>
        /// Interchange types come from zlkINTCHG_InterchangeType, sorted by description. Unlike the
        /// region list, no "Unknown" row is added.
        /// </summary>
        public InterchangeTypeLookup()
            : base("SELECT code, description " +
                "FROM zlkINTCHG_InterchangeType " +
                "ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }
    #endregion//--InterchangeTypeLookup-------------------------------------------------

    #endregion

    #region List Box Editor
    //---------------------------------------------------------------------------
    /// <summary>List Box Editor for this type.</summary>//---------------------------------------------------------------------------
    #region public class InterchangeTypeLookupListBoxEditor : ListBoxEditor
    public class InterchangeTypeLookupListBoxEditor : ListBoxEditor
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
                // The assignment only happens on change. The static field is shared by all
                // InterchangeTypeLookupListBoxEditor instances.
                if (value != _ItemsUpdated)
                {
                    _ItemsUpdated = value;
                }
            }
        }
        /// <summary>Backing field to prevent recursive setting of the updated value.</summary>
        private static bool _ItemsUpdated = false;

        /// <summary>Constructor</summary>
        public InterchangeTypeLookupListBoxEditor()
            : base()
        {
            // Builds the list on construction; the lookup is refreshed first only when
            // ItemsUpdated is set.
            SetupListBoxItems();
        }

        // ------------------------------------------------------------------------

        #region private void SetupListBoxItems()
        /// <summary>Setup the items in the list box</summary>
        private void SetupListBoxItems()
        {
            // Setup clears the flag at its end. The first instance to run afterwards reloads and
            // rebuilds; others keep their present items.
            if (_ItemsUpdated)
            {
                Lookups.InterchangeTypeLookup.Refresh();
            }

            // Setup the font now
            Utilities.SetFontForAllControls(ListBoxControl);

            // Setup the number of rows in the selector
            ListBoxControl.Size = new Size(0,
                ListBoxControl.Font.Height * Math.Min(10, Lookups.InterchangeTypeLookup.Count));

            // Clearing prevents a rebuild from doubling the entries.
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.InterchangeTypeLookup.ToArray());
            // Shows Description and uses ID as the value; both must exist on the lookup value
            // type.
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            // Reset only after the list is filled, so a failed refresh keeps the reload pending.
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
            // If the grid gives no editor service, nothing can be shown and the value is returned
            // as is.
            this.Service = 
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));
            if (this.Service == null)
            {
                return value;
            }
            // For a null value there is no pending refresh on this call, and the selection is cleared.
            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                // Flags the next selection change as programmatic so the base editor ignores it.
                IgnoredSelectedIndexChanged = true;
                // -1 for a value not in the lookup leaves the list unselected; a value of another
                // type throws. The index is valid for the list because the list was filled from
                // this lookup in the same order.
                this.ListBoxControl.SelectedIndex = Lookups.InterchangeTypeLookup.IndexOf((InterchangeTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Blocks until the user closes the drop-down.
            this.Service.DropDownControl(this.ListBoxControl);
            if (this.ListBoxControl.SelectedItem != null)
            {
                InterchangeTypeLookupValue result =
                    ListBoxControl.SelectedItem as InterchangeTypeLookupValue;
                if (result != null)
                {
                    return result;
                }
            }
            // Nothing usable was chosen, so the original value is kept.
            return value;
        }
        #endregion//--public override object EditValue(ITypeDescriptorContext, IServiceProvider, object)--

        // ------------------------------------------------------------------------

    }
    #endregion//--InterchangeTypeLookupListBoxEditor-------------------------------------
    #endregion
}
