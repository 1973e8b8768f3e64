using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    /// <summary>
    /// Value type for the material lookup.
    /// </summary>
    public class MaterialLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public MaterialLookupValue()
        {
        }

        public MaterialLookupValue(int id, string desc) : base(id, desc)
        {
        }
    }

    /// <summary>
    /// Material codes from zlkBRIDGE_Material, sorted by description.
    /// </summary>
    public class MaterialLookup : DALRINOR.Common.DB.PCL.Lookup<MaterialLookupValue>
    {
        public MaterialLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_Material ORDER BY description",
                DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// Drop-down editor for material values, backed by the shared cached Lookups.MaterialLookup.
    /// </summary>
    public class MaterialLookupListBoxEditor : ListBoxEditor
    {
        #region Class Data

        /// <summary>
        /// Shared by all instances. When true, the next setup reloads the material lookup from the
        /// database.
        /// </summary>
        private static bool _ItemsUpdated;

        /// <summary>
        /// Hides the base ItemsUpdated, so a base reference doesn't reach this flag.
        /// </summary>
        public new static bool ItemsUpdated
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

        #endregion Class Data

        #region CTOR

        public MaterialLookupListBoxEditor()
            : base()
        {
            this.SetupListBoxItems();
        }

        /// <summary>
        /// Reloads if flagged, rebuilds the items from the cache, then clears the flag.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.MaterialLookup.Refresh();
            }

            //   Need to limit size of dropdown window, otherwise going past the top or bottom of the screen causes
            //   the property grid to stop partially off screen, (furthermore, the computation for getting it
            //   back on screen seems to be incorrect).
            int cnt = Math.Min(10, Lookups.MaterialLookup.Count);

            Utilities.SetFontForAllControls(ListBoxControl);
            // The height stops at ten rows. For example, 30 items at 13 pixels gives 130 pixels.
            // An empty list gives zero.
            this.ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * cnt);
            this.ListBoxControl.Items.Clear();
            this.ListBoxControl.Items.AddRange(Lookups.MaterialLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";

            _ItemsUpdated = false;
        }

        #endregion CTOR

        #region Base Editor Override

        /// <summary>
        /// The value passed in is returned when there is no service or nothing is selected after
        /// the drop-down closes.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (Service == null)
            {
                return value;
            }

            if (value != null)
            {
                // Only a non-null value triggers the pending reload, and it runs before IndexOf so
                // indexes match the list.
                if (ItemsUpdated)
                {
                    //  This has to be refreshed each time from the database, as we want it to stay in sync
                    //  with the main lookup and reflect the location of the specific values associated with the object.
                    //  It may be possible to do that without this extra step, but the main lookup list needs changes made
                    //  to do that properly.
                    SetupListBoxItems();
                }

                // The current value is preselected without the base treating it as a change. A
                // value that isn't found gives -1.
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = Lookups.MaterialLookup.IndexOf((MaterialLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            Service.DropDownControl(this.ListBoxControl);

            if (this.ListBoxControl.SelectedItem != null)
            {
                MaterialLookupValue returnVal = this.ListBoxControl.SelectedItem as MaterialLookupValue;
                if (returnVal != null)
                    return returnVal;
            }
            return value;
        }

        #endregion Base Editor Override
    }
}
