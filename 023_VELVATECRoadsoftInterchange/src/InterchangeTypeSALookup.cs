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
    #region public class InterchangeTypeSALookupValue : LookupValue
    public class InterchangeTypeSALookupValue : LookupValue
    {
        /// <summary>
        /// Parameterless form required by the generic lookup when it creates items.
        /// </summary>
        public InterchangeTypeSALookupValue() : base()
        {
        }

        /// <summary>
        /// The code and description go straight to LookupValue.
        /// </summary>
        public InterchangeTypeSALookupValue(int id, string desc) : base(id,desc)
        {
        }
    }
    #endregion//--------- InterchangeTypeSALookupValue ------------------------------------

    #endregion

    #region Lookup
    //---------------------------------------------------------------------------
    /// <summary>Container for all the lookup values</summary>//---------------------------------------------------------------------------
    #region public class InterchangeTypeSALookup : Lookup<InterchangeTypeSALookupValue>
    /// <summary>Constructs the Lookup Value by querying the database
    /// to find out what values there are.</summary>
    public class InterchangeTypeSALookup : Lookup<InterchangeTypeSALookupValue>
    {
        /// <summary>
        /// Rows come from zlkINTCHG_InterchangeTypeSA, sorted by description. No placeholder row is
        /// added, so an empty table gives an empty, zero-height list.
        /// </summary>
        public InterchangeTypeSALookup()
            : base("SELECT code, description " +
                "FROM zlkINTCHG_InterchangeTypeSA " +
                "ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
    }
    #endregion//--InterchangeTypeSALookup-------------------------------------------------

    #endregion

    #region List Box Editor
    //---------------------------------------------------------------------------
    /// <summary>List Box Editor for this type.</summary>//---------------------------------------------------------------------------
    #region public class InterchangeTypeSALookupListBoxEditor : ListBoxEditor
    public class InterchangeTypeSALookupListBoxEditor : ListBoxEditor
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
                // Writes only on change. Being static, the flag applies to every
                // InterchangeTypeSALookupListBoxEditor instance.
                if (value != _ItemsUpdated)
                {
                    _ItemsUpdated = value;
                }
            }
        }
        /// <summary>Backing field to prevent recursive setting of the updated value.</summary>
        private static bool _ItemsUpdated = false;

        /// <summary>Constructor</summary>
        public InterchangeTypeSALookupListBoxEditor()
            : base()
        {
            // Fills the list at construction, reloading from the database first only if
            // ItemsUpdated is already set.
            SetupListBoxItems();
        }

        // ------------------------------------------------------------------------

        #region private void SetupListBoxItems()
        /// <summary>Setup the items in the list box</summary>
        private void SetupListBoxItems()
        {
            // The flag is cleared when setup ends, so after it is raised only the first instance
            // to run setup reloads and rebuilds its list.
            if (_ItemsUpdated)
            {
                Lookups.InterchangeTypeSALookup.Refresh();
            }

            // Setup the font now
            Utilities.SetFontForAllControls(ListBoxControl);

            // Setup the number of rows in the selector
            ListBoxControl.Size = new Size(0,
                ListBoxControl.Font.Height * Math.Min(10, Lookups.InterchangeTypeSALookup.Count));

            // Clearing first keeps a rebuild from duplicating entries.
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.InterchangeTypeSALookup.ToArray());
            // These member names must match the Description and ID properties of the lookup
            // values.
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            // Reset last, so if the refresh throws, the reload stays pending for the next edit.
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
            // Without the property grid's drop-down service, the value comes back unchanged.
            this.Service = 
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));
            if (this.Service == null)
            {
                return value;
            }
            // Preselection, and any pending refresh, happen only when a current value exists.
            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                // Stops the base editor from acting on the programmatic selection below as if the
                // user made it.
                IgnoredSelectedIndexChanged = true;
                // A value absent from the lookup gives -1, so nothing is selected. A value of
                // another type throws. The lookup index fits the list only because both hold the
                // same items in the same order.
                this.ListBoxControl.SelectedIndex = Lookups.InterchangeTypeSALookup.IndexOf((InterchangeTypeSALookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Returns only once the drop-down is closed.
            this.Service.DropDownControl(this.ListBoxControl);
            if (this.ListBoxControl.SelectedItem != null)
            {
                InterchangeTypeSALookupValue result =
                    ListBoxControl.SelectedItem as InterchangeTypeSALookupValue;
                if (result != null)
                {
                    return result;
                }
            }
            // With no usable selection, the incoming value is returned.
            return value;
        }
        #endregion//--public override object EditValue(ITypeDescriptorContext, IServiceProvider, object)--

        // ------------------------------------------------------------------------

    }
    #endregion//--InterchangeTypeSALookupListBoxEditor-------------------------------------
    #endregion
}
