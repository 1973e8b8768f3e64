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
    /// Value type for the historical significance lookup.
    /// </summary>
    public class HistoricalSignificanceLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public HistoricalSignificanceLookupValue()
        {
        }

        public HistoricalSignificanceLookupValue(int id, string desc) : base(id, desc)
        {
        }
    }

    /// <summary>
    /// Unlike the other lookups, this query uses DISTINCT and has no ORDER BY, so the order of the
    /// list comes from the database.
    /// </summary>
    public class HistoricalSignificanceLookup : DALRINOR.Common.DB.PCL.Lookup<HistoricalSignificanceLookupValue>
    {
        public HistoricalSignificanceLookup()
            : base("SELECT DISTINCT Code, Description from zlkBRIDGE_HistSign",
                DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// Drop-down editor for historical significance values, backed by the shared cached
    /// Lookups.HistoricalSignificanceLookup.
    /// </summary>
    public class HistoricalSignificanceLookupListBoxEditor : ListBoxEditor
    {
        #region Class Data

        /// <summary>
        /// One static flag for every instance of this editor. When true, the next setup reloads
        /// from the database.
        /// </summary>
        private static bool _ItemsUpdated;

        /// <summary>
        /// The "new" modifier hides the base member, so a base reference reads a different flag.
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

        public HistoricalSignificanceLookupListBoxEditor()
            : base()
        {
            this.SetupListBoxItems();
        }

        /// <summary>
        /// Reloads when flagged, rebuilds the items, then clears the flag.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.HistoricalSignificanceLookup.Refresh();
            }

            //   Need to limit size of dropdown window, otherwise going past the top or bottom of the screen causes
            //   the property grid to stop partially off screen, (furthermore, the computation for getting it
            //   back on screen seems to be incorrect).
            int cnt = Math.Min(10, Lookups.HistoricalSignificanceLookup.Count);

            Utilities.SetFontForAllControls(ListBoxControl);
            // Capped at ten rows of the current font height. For example, 12 items at 16 pixels
            // gives 160 pixels, not 192.
            this.ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * cnt);
            this.ListBoxControl.Items.Clear();
            this.ListBoxControl.Items.AddRange(Lookups.HistoricalSignificanceLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";

            _ItemsUpdated = false;
        }

        #endregion CTOR

        #region Base Editor Override

        /// <summary>
        /// Returns the original value if there is no editor service or the user closes the list
        /// with no selection.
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
                // Reloading is tied to a non-null value. The rebuild has to happen before IndexOf
                // so positions match the reloaded list.
                if (ItemsUpdated)
                {
                    //  This has to be refreshed each time from the database, as we want it to stay in sync
                    //  with the main lookup and reflect the location of the specific values associated with the object.
                    //  It may be possible to do that without this extra step, but the main lookup list needs changes made
                    //  to do that properly.
                    SetupListBoxItems();
                }

                // The current value is selected quietly. If it isn't in the list, index -1 leaves
                // nothing selected.
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = Lookups.HistoricalSignificanceLookup.IndexOf((HistoricalSignificanceLookupValue)value);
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
                HistoricalSignificanceLookupValue returnVal = this.ListBoxControl.SelectedItem as HistoricalSignificanceLookupValue;
                if (returnVal != null)
                    return returnVal;
            }
            return value;
        }

        #endregion Base Editor Override
    }
}
