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
    /// Value type for the design load lookup.
    /// </summary>
    public class DesignLoadLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public DesignLoadLookupValue()
        {
        }

        public DesignLoadLookupValue(int id, string desc) : base(id, desc)
        {
        }
    }

    /// <summary>
    /// Design load codes from zlkBRIDGE_DesignLoad, ordered by description. The list shows items in
    /// this order.
    /// </summary>
    public class DesignLoadLookup : DALRINOR.Common.DB.PCL.Lookup<DesignLoadLookupValue>
    {
        public DesignLoadLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_DesignLoad ORDER BY description",
                DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// Drop-down editor for design load values, backed by the shared cached
    /// Lookups.DesignLoadLookup.
    /// </summary>
    public class DesignLoadLookupListBoxEditor : ListBoxEditor
    {
        #region Class Data

        /// <summary>
        /// Shared by all instances. Setting it true asks the next setup to reload the lookup from
        /// the database.
        /// </summary>
        private static bool _ItemsUpdated;

        /// <summary>
        /// Hides the base ItemsUpdated rather than overriding it, so the flag set depends on the
        /// static type used to reach it.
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

        public DesignLoadLookupListBoxEditor()
            : base()
        {
            this.SetupListBoxItems();
        }

        /// <summary>
        /// Runs from the constructor and again from EditValue when flagged. The database is queried
        /// again only when the flag is set.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.DesignLoadLookup.Refresh();
            }

            //   Need to limit size of dropdown window, otherwise going past the top or bottom of the screen causes
            //   the property grid to stop partially off screen, (furthermore, the computation for getting it
            //   back on screen seems to be incorrect).
            int cnt = Math.Min(10, Lookups.DesignLoadLookup.Count);

            Utilities.SetFontForAllControls(ListBoxControl);
            // The ten-row cap keeps the drop-down on screen. For example, 3 items at 13 pixels
            // gives 39 pixels.
            this.ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * cnt);
            this.ListBoxControl.Items.Clear();
            this.ListBoxControl.Items.AddRange(Lookups.DesignLoadLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";

            // Reset after rebuilding, so later editors reuse the cached lookup.
            _ItemsUpdated = false;
        }

        #endregion CTOR

        #region Base Editor Override

        /// <summary>
        /// Cancelling or closing with no selection returns the value that was passed in.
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
                // Skipped when value is null, so a pending reload waits until a non-null value is
                // edited.
                if (ItemsUpdated)
                {
                    //  This has to be refreshed each time from the database, as we want it to stay in sync
                    //  with the main lookup and reflect the location of the specific values associated with the object.
                    //  It may be possible to do that without this extra step, but the main lookup list needs changes made
                    //  to do that properly.
                    SetupListBoxItems();
                }

                // Preselects the current value without the base reacting to the index change. A
                // value not found gives -1, which clears the selection.
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = Lookups.DesignLoadLookup.IndexOf((DesignLoadLookupValue)value);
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
                DesignLoadLookupValue returnVal = this.ListBoxControl.SelectedItem as DesignLoadLookupValue;
                if (returnVal != null)
                    return returnVal;
            }
            return value;
        }

        #endregion Base Editor Override
    }
}
