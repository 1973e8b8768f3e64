/*
 * Supplies three drop-down list editors for a property grid, each filling a list box from a shared
 * lookup collection and returning the lookup value the user picks, plus value and lookup classes
 * for junction and element types that load code and description rows from database tables. Each
 * editor keeps a static flag, and while it is true the next list build calls Refresh on its lookup
 * first and then clears the flag. A list is built in the constructor and again in EditValue when
 * the flag is set and the incoming value is not null. EditValue preselects the current value,
 * waits while the drop-down is open, and returns the new pick or the original value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms.Design;
using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
    /// <summary>
    /// Edits a property holding a LaneageTypeLookupValue by listing the entries of
    /// Lookups.LaneageTypeLookup.
    /// </summary>
    public class LaneageTypeLookupListBoxEditor : ListBoxEditor
    {
        /// <summary>
        /// Static, so one flag is shared by every instance of this editor, and it stays false until
        /// something sets ItemsUpdated.
        /// </summary>
        static bool _ItemsUpdated;
        
        /// <summary>
        /// Declared with new, which hides the base class member of the same name, so only code that
        /// names this class reaches the flag read by SetupListBoxItems.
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

        /// <summary>
        /// The list is filled here once per instance, so an instance keeps its first item set until
        /// the flag is set again.
        /// </summary>
        public LaneageTypeLookupListBoxEditor()
        {
            SetupListBoxItems();
        }

        void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.LaneageTypeLookup.Refresh();
            }

            // Caps the visible rows at ten: with 25 entries and a 13-pixel font the list is 13 *
            // 10 = 130 pixels tall, with 4 entries it is 52 pixels, and an empty lookup gives
            // height 0.
            int numItems = Math.Min(10, Lookups.LaneageTypeLookup.Count);

            // The font is applied before sizing because the height below is derived from
            // ListBoxControl.Font.Height.
            Utilities.SetFontForAllControls(ListBoxControl);

            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            // Clearing first keeps a rebuild from appending a second copy of every entry.
            ListBoxControl.Items.Clear();

            // The list holds the lookup value objects themselves, so SelectedItem can later be
            // returned as the edited value.
            ListBoxControl.Items.AddRange(Lookups.LaneageTypeLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";

            // Cleared only after a full rebuild, so each time the flag is set it causes one
            // Refresh, in whichever instance of this editor builds first.
            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without the editor service there is no drop-down to show, so the value is returned
            // unchanged.
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null)
            {
                return value;
            }

            // A null value skips the pending rebuild and clears the selection.
            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }

                IgnoredSelectedIndexChanged = true; // Must be set before setting SelectedIndex below.
                // The cast throws if the property holds another type, and the lookup position
                // equals the list box position only while the lookup is unchanged since the items
                // were added.
                ListBoxControl.SelectedIndex = Lookups.LaneageTypeLookup.IndexOf((LaneageTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false; // Must unset after above.
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // Returns when the List has been closed
            Service.DropDownControl(ListBoxControl);
            // If nothing is selected, or the item is not a LaneageTypeLookupValue, the original
            // value is returned, so a null property stays null when the user picks nothing.
            if (ListBoxControl.SelectedItem != null)
            {
                var item = ListBoxControl.SelectedItem as LaneageTypeLookupValue;

                if (item != null)
                    return item;
            }
            return value;
        }
    }

    /// <summary>
    /// Junction type entry whose id and description are handed to LookupValue.
    /// </summary>
    public class JunctionTypeLookupValue : LookupValue
    {
        public JunctionTypeLookupValue()
        { }

        public JunctionTypeLookupValue(int id, string desc)
            : base(id, desc)
        { }
    }

    public class JunctionTypeLookup : Lookup<JunctionTypeLookupValue>
    {
        /// <summary>
        /// Reads code and description from zlkINTCHG_JunctionType in description order, which is
        /// the order the list box shows, over the global user's connection.
        /// </summary>
        public JunctionTypeLookup() :
            base("SELECT code, " +
                        "description " +
                    "FROM zlkINTCHG_JunctionType " +
                "ORDER BY description",
                CoreUtils.GlobalUserInfo.ConnectionInfo)
        { }
    }

    /// <summary>
    /// Same flow as the laneage editor, driven by Lookups.JunctionTypeLookup, with a flag separate
    /// from the other two editors.
    /// </summary>
    public class JunctionTypeLookupListBoxEditor : ListBoxEditor
    {
        static bool _ItemsUpdated;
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

        public JunctionTypeLookupListBoxEditor()
        {
            SetupListBoxItems();
        }

        void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.JunctionTypeLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.JunctionTypeLookup.Count);

            Utilities.SetFontForAllControls(ListBoxControl);

            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();

            ListBoxControl.Items.AddRange(Lookups.JunctionTypeLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";

            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null)
            {
                return value;
            }

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }

                IgnoredSelectedIndexChanged = true; // Must be set before setting SelectedIndex below.
                // Throws if the value is not a JunctionTypeLookupValue.
                ListBoxControl.SelectedIndex = Lookups.JunctionTypeLookup.IndexOf((JunctionTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false; // Must unset after above.
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // Returns when the List has been closed
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                // A selected item of another type falls through to returning the original value.
                var item = ListBoxControl.SelectedItem as JunctionTypeLookupValue;

                if (item != null)
                    return item;
            }
            return value;
        }
    }

    /// <summary>
    /// Element type entry whose id and description are handed to LookupValue.
    /// </summary>
    public class ElementTypeLookupValue : LookupValue
    {
        public ElementTypeLookupValue()
        { }

        public ElementTypeLookupValue(int id, string desc)
            : base(id, desc)
        { }
    }

    public class ElementTypeLookup : Lookup<ElementTypeLookupValue>
    {
        /// <summary>
        /// Reads code and description from zlkINTCHG_ElementType in description order, over the
        /// global user's connection.
        /// </summary>
        public ElementTypeLookup() :
            base("SELECT code, " +
                        "description " +
                    "FROM zlkINTCHG_ElementType " +
                "ORDER BY description",
                CoreUtils.GlobalUserInfo.ConnectionInfo)
        { }
    }

    /// <summary>
    /// Same flow as the laneage editor, driven by Lookups.ElementTypeLookup, with its own static
    /// flag.
    /// </summary>
    public class ElementTypeLookupListBoxEditor : ListBoxEditor
    {
        static bool _ItemsUpdated;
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

        public ElementTypeLookupListBoxEditor()
        {
            SetupListBoxItems();
        }

        void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.ElementTypeLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.ElementTypeLookup.Count);

            Utilities.SetFontForAllControls(ListBoxControl);

            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();

            ListBoxControl.Items.AddRange(Lookups.ElementTypeLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";

            // Setting ElementTypeLookupListBoxEditor.ItemsUpdated again is the only way shown here
            // to force the next rebuild to Refresh.
            _ItemsUpdated = false;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null)
            {
                return value;
            }

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }

                IgnoredSelectedIndexChanged = true; // Must be set before setting SelectedIndex below.
                // Throws if the value is not an ElementTypeLookupValue.
                ListBoxControl.SelectedIndex = Lookups.ElementTypeLookup.IndexOf((ElementTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false; // Must unset after above.
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }

            // Returns when the List has been closed
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                var item = ListBoxControl.SelectedItem as ElementTypeLookupValue;

                if (item != null)
                    return item;
            }
            // Reached when the drop-down closes with no usable selection, leaving the property as
            // it was.
            return value;
        }
    }
} // namespace VELVATEC.Roadsoft.Interchange
