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
    /// Value type for the design lookup. It only passes the id and description to LookupValue.
    /// </summary>
    public class DesignLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public DesignLookupValue()
        {
        }

        public DesignLookupValue(int id, string desc) : base(id, desc)
        {
        }
    }

    /// <summary>
    /// Design codes read from zlkBRIDGE_Design, sorted by description, which sets the order of the
    /// list and the indexes used by IndexOf.
    /// </summary>
    public class DesignLookup : DALRINOR.Common.DB.PCL.Lookup<DesignLookupValue>
    {
        public DesignLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_Design ORDER BY description",
                DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// Drop-down editor for design values, built on the shared cached Lookups.DesignLookup.
    /// </summary>
    public class DesignLookupListBoxEditor : ListBoxEditor
    {
        #region Class Data

        /// <summary>
        /// Static, so one flag covers all instances. When set, the next setup reloads DesignLookup
        /// from the database.
        /// </summary>
        private static bool _ItemsUpdated;

        /// <summary>
        /// Hides the base ItemsUpdated, so code reaching this editor through a base reference
        /// doesn't see this flag.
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

        public DesignLookupListBoxEditor()
            : base()
        {
            this.SetupListBoxItems();
        }

        /// <summary>
        /// Reloads only when flagged, then rebuilds the items from the cached lookup and clears the
        /// flag.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.DesignLookup.Refresh();
            }

            //   Need to limit size of dropdown window, otherwise going past the top or bottom of the screen causes
            //   the property grid to stop partially off screen, (furthermore, the computation for getting it
            //   back on screen seems to be incorrect).
            int cnt = Math.Min(10, Lookups.DesignLookup.Count);

            Utilities.SetFontForAllControls(ListBoxControl);
            // Height is font height times at most ten rows. For example, 4 items at a 15 pixel
            // font gives 60 pixels. Width 0 leaves the width to the drop-down host.
            this.ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * cnt);
            this.ListBoxControl.Items.Clear();
            this.ListBoxControl.Items.AddRange(Lookups.DesignLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";

            _ItemsUpdated = false;
        }

        #endregion CTOR

        #region Base Editor Override

        /// <summary>
        /// The original value comes back when there is no editor service or no selection, so
        /// cancelling keeps the current value.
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
                // A pending reload is applied only when a value is present. The list must be
                // rebuilt before IndexOf runs so the indexes match.
                if (ItemsUpdated)
                {
                    //  This has to be refreshed each time from the database, as we want it to stay in sync
                    //  with the main lookup and reflect the location of the specific values associated with the object.
                    //  It may be possible to do that without this extra step, but the main lookup list needs changes made
                    //  to do that properly.
                    SetupListBoxItems();
                }

                // The flag keeps the base class from treating this preselection as a user choice.
                // A value that isn't in the list gives index -1, which means no selection.
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = Lookups.DesignLookup.IndexOf((DesignLookupValue)value);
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
                DesignLookupValue returnVal = this.ListBoxControl.SelectedItem as DesignLookupValue;
                if (returnVal != null)
                    return returnVal;
            }
            return value;
        }

        #endregion Base Editor Override
    }
}
