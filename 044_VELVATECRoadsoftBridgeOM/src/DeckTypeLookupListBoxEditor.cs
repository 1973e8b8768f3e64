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
    /// Drop-down editor for deck type values. The list is filled from the shared cached
    /// Lookups.DeckTypeLookup, so every instance shows the same items.
    /// </summary>
    public class DeckTypeLookupListBoxEditor : ListBoxEditor
    {
        #region Class Data

        /// <summary>
        /// Static, so one flag covers every instance of this editor. Setting it true makes the next
        /// setup reload the lookup from the database.
        /// </summary>
        private static bool _ItemsUpdated;
        /// <summary>
        /// Hides the base ItemsUpdated with "new", so code reaching this editor through a base
        /// reference reads the base flag, not this one.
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

        public DeckTypeLookupListBoxEditor()
            : base()
        {
            this.SetupListBoxItems();
        }

        /// <summary>
        /// Reloads the lookup only when ItemsUpdated is set, then rebuilds the list items and
        /// clears the flag so later calls reuse the cache.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.DeckTypeLookup.Refresh();
            }

            //   Need to limit size of dropdown window, otherwise going past the top or bottom of the screen causes
            //   the property grid to stop partially off screen, (furthermore, the computation for getting it
            //   back on screen seems to be incorrect).
            int cnt = Math.Min(10, Lookups.DeckTypeLookup.Count);

            Utilities.SetFontForAllControls(ListBoxControl);
            // Height is rows times font height, capped at ten rows. For example, a 13 pixel font
            // and 25 items gives 130 pixels. An empty lookup gives a height of zero. The font is
            // applied on the line before so that this height uses it.
            this.ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * cnt);
            this.ListBoxControl.Items.Clear();
            this.ListBoxControl.Items.AddRange(Lookups.DeckTypeLookup.ToArray());
            this.ListBoxControl.DisplayMember = "Description";
            this.ListBoxControl.ValueMember = "ID";

            // Cleared only after the reload and rebuild, so a pending reload isn't lost.
            _ItemsUpdated = false;
        }

        #endregion CTOR

        #region Base Editor Override

        /// <summary>
        /// Returns the incoming value unchanged when no editor service exists, or when the list is
        /// closed with no item selected.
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
                // Reloading happens only for a non-null value, so a null value opens the list
                // without picking up a pending reload.
                if (ItemsUpdated)
                {
                    //  This has to be refreshed each time from the database, as we want it to stay in sync
                    //  with the main lookup and reflect the location of the specific values associated with the object.
                    //  It may be possible to do that without this extra step, but the main lookup list needs changes made
                    //  to do that properly.
                    SetupListBoxItems();
                }

                // Suppresses the base handling of SelectedIndexChanged while the current value is
                // preselected. If the value isn't in the lookup, IndexOf gives -1 and nothing is
                // selected.
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = Lookups.DeckTypeLookup.IndexOf((DeckTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Blocks until the drop-down closes.
            Service.DropDownControl(this.ListBoxControl);

            if (this.ListBoxControl.SelectedItem != null)
            {
                DeckTypeLookupValue returnVal = this.ListBoxControl.SelectedItem as DeckTypeLookupValue;
                if (returnVal != null)
                    return returnVal;
            }
            return value;
        }

        #endregion Base Editor Override
    }
}
