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
    #region public class RouteTypeLookupValue : LookupValue
    public class RouteTypeLookupValue : LookupValue
    {
        /// <summary>
        /// Parameterless form, needed so the generic lookup can create instances.
        /// </summary>
        public RouteTypeLookupValue() : base()
        {
        }

        /// <summary>
        /// id and desc are passed straight to LookupValue; this class adds no state of its own.
        /// </summary>
        public RouteTypeLookupValue(int id, string desc) : base(id,desc)
        {
        }
    }
    #endregion//--------- RouteTypeLookupValue ------------------------------------

    #endregion

    #region Lookup
    //---------------------------------------------------------------------------
    /// <summary>Container for all the lookup values</summary>//---------------------------------------------------------------------------
    #region public class RouteTypeLookup : Lookup<RouteTypeLookupValue>
    /// <summary>Constructs the Lookup Value by querying the database
    /// to find out what values there are.</summary>
    public class RouteTypeLookup : Lookup<RouteTypeLookupValue>
    {
        /// <summary>
        /// Route types are read from zlkINTCHG_RouteType, ordered by description. There is no extra
        /// "Unknown" row, so an empty table gives an empty list.
        /// </summary>
        public RouteTypeLookup()
            : base("SELECT code, description " +
                "FROM zlkINTCHG_RouteType " +
                "ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }
    #endregion//--RouteTypeLookup-------------------------------------------------

    #endregion

    #region List Box Editor
    //---------------------------------------------------------------------------
    /// <summary>List Box Editor for this type.</summary>//---------------------------------------------------------------------------
    #region public class RouteTypeLookupListBoxEditor : ListBoxEditor
    public class RouteTypeLookupListBoxEditor : ListBoxEditor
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
                // Writes only when the value changes. The flag is static and shared by every
                // RouteTypeLookupListBoxEditor instance.
                if (value != _ItemsUpdated)
                {
                    _ItemsUpdated = value;
                }
            }
        }
        /// <summary>Backing field to prevent recursive setting of the updated value.</summary>
        private static bool _ItemsUpdated = false;

        /// <summary>Constructor</summary>
        public RouteTypeLookupListBoxEditor()
            : base()
        {
            // Builds the list when the editor is constructed. The lookup is refreshed first only
            // if ItemsUpdated is set.
            SetupListBoxItems();
        }

        // ------------------------------------------------------------------------

        #region private void SetupListBoxItems()
        /// <summary>Setup the items in the list box</summary>
        private void SetupListBoxItems()
        {
            // Setup clears the shared flag when it finishes. So the first instance to run after
            // the flag is raised reloads and rebuilds, and later instances keep their existing
            // items.
            if (_ItemsUpdated)
            {
                Lookups.RouteTypeLookup.Refresh();
            }

            // Setup the font now
            Utilities.SetFontForAllControls(ListBoxControl);

            // Setup the number of rows in the selector
            ListBoxControl.Size = new Size(0,
                ListBoxControl.Font.Height * Math.Min(10, Lookups.RouteTypeLookup.Count));

            // Clearing first prevents duplicate entries when the list is rebuilt.
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.RouteTypeLookup.ToArray());
            // Display and value members refer to the Description and ID properties of the lookup
            // values.
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            // Cleared only after a successful fill. If the refresh throws, the flag stays raised
            // and the next edit retries.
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
            // The service comes from the property grid. If it is absent, the edit is a no-op and
            // the original value is returned.
            this.Service = 
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));
            if (this.Service == null)
            {
                return value;
            }
            // When the value is null there is no pending refresh, and the list opens with nothing
            // selected.
            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                // Keeps the base editor from reacting to this programmatic selection as if the
                // user had chosen it.
                IgnoredSelectedIndexChanged = true;
                // A value missing from the lookup gives -1, which clears the selection. A value of
                // another type throws InvalidCastException. The lookup index matches the list
                // index only because the items were added from the same lookup in the same order.
                this.ListBoxControl.SelectedIndex = Lookups.RouteTypeLookup.IndexOf((RouteTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Does not return until the user closes the drop-down.
            this.Service.DropDownControl(this.ListBoxControl);
            if (this.ListBoxControl.SelectedItem != null)
            {
                RouteTypeLookupValue result =
                    ListBoxControl.SelectedItem as RouteTypeLookupValue;
                if (result != null)
                {
                    return result;
                }
            }
            // No usable selection, so the caller keeps its original value.
            return value;
        }
        #endregion//--public override object EditValue(ITypeDescriptorContext, IServiceProvider, object)--

        // ------------------------------------------------------------------------

    }
    #endregion//--RouteTypeLookupListBoxEditor-------------------------------------
    #endregion
}
