using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Linq;
using DALRINOR.WinForms.Controls;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    /// <summary>
    /// Value type for the load rating type lookup.
    /// </summary>
    public class LoadRatingTypeLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public LoadRatingTypeLookupValue()
        {
        }

        public LoadRatingTypeLookupValue(int id, string desc) : base(id, desc)
        {
        }
    }

    /// <summary>
    /// Load rating type codes from zlkBRIDGE_LoadRtgType, sorted by description.
    /// </summary>
    public class LoadRatingTypeLookup : DALRINOR.Common.DB.PCL.Lookup<LoadRatingTypeLookupValue>
    {
        public LoadRatingTypeLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_LoadRtgType ORDER BY description",
                DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// Drop-down editor for load rating type values, backed by the shared cached
    /// Lookups.LoadRatingTypeLookup.
    /// </summary>
    public class LoadRatingTypeLookupListBoxEditor : ListBoxEditor
    {
        #region Class Data

        /// <summary>
        /// Static, so it covers all instances. Set it true to force a database reload on the next
        /// setup.
        /// </summary>
        private static bool _ItemsUpdated;
        /// <summary>
        /// Hides the base ItemsUpdated, so only access through this type reaches this flag.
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

        public LoadRatingTypeLookupListBoxEditor()
            : base()
        {
            this.SetupListBoxItems();
        }

        /// <summary>
        /// Reloads when flagged, rebuilds the list, then clears the flag so later editors use the
        /// cache.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.LoadRatingTypeLookup.Refresh();
            }

            //   Need to limit size of dropdown window, otherwise going past the top or bottom of the screen causes
            //   the property grid to stop partially off screen, (furthermore, the computation for getting it
            //   back on screen seems to be incorrect).
            int cnt = Math.Min(10, Lookups.LoadRatingTypeLookup.Count);

            Utilities.SetFontForAllControls(ListBoxControl);
            // The list height is the font height times up to ten rows. For example, 7 items at 13
            // pixels gives 91 pixels.
            this.ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * cnt);
            this.ListBoxControl.Items.Clear();
            this.ListBoxControl.Items.AddRange(Lookups.LoadRatingTypeLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";

            _ItemsUpdated = false;
        }

        #endregion CTOR

        #region Base Editor Override

        /// <summary>
        /// Without an editor service, or with no selection after the drop-down closes, the incoming
        /// value is returned as is.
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
                // A pending reload is applied only when a value is present, before the index
                // lookup runs.
                if (ItemsUpdated)
                {
                    //  This has to be refreshed each time from the database, as we want it to stay in sync
                    //  with the main lookup and reflect the location of the specific values associated with the object.
                    //  It may be possible to do that without this extra step, but the main lookup list needs changes made
                    //  to do that properly.
                    SetupListBoxItems();
                }

                // The base ignores this index change, so preselecting doesn't count as an edit. A
                // missing value gives -1.
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = Lookups.LoadRatingTypeLookup.IndexOf((LoadRatingTypeLookupValue)value);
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
                LoadRatingTypeLookupValue returnVal = this.ListBoxControl.SelectedItem as LoadRatingTypeLookupValue;
                if (returnVal != null)
                    return returnVal;
            }
            return value;
        }

        #endregion Base Editor Override
    }
}
