/*
 * Provides drop-down list editors for a property grid, one for each of several coded bridge lookup
 * lists, and most lists also get a lookup class that loads code and description rows from a
 * database table through DAL.OMDAL.ConnectionProvider. Each editor fills its inherited
 * ListBoxControl from a shared lookup instance held by Lookups, and sizes it to show at most ten
 * rows. EditValue gets the Windows Forms editor service from the provider, preselects the current
 * value, shows the list as a drop-down and returns either the picked lookup value or the value it
 * was given. Each editor class has its own public static ItemsUpdated flag. When the flag is set,
 * the next setup refreshes the lookup and rebuilds the list, and then clears the flag.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DALRINOR.Common;
using DALRINOR.Common.Extensions;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    #region Medians
    /// <summary>
    /// Edits MedianLookupValue properties by showing Lookups.MedianLookup in the inherited list
    /// box. The list is filled once in the constructor and rebuilt inside EditValue only when
    /// ItemsUpdated has been raised since the last fill.
    /// </summary>
    public class MedianLookupListBoxEditor : ListBoxEditor
    {
     
        /// <summary>
        /// Static, so one flag is shared by every instance of this editor class. The other editor
        /// classes below each declare their own, so raising this one affects only median editors.
        /// </summary>
        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
        {
            get {return _ItemsUpdated;}
            // The equality check only skips a write of the same value, so after any set the field
            // equals the value assigned. Setting true marks the lookup as stale for the next
            // SetupListBoxItems call.
            set
            {
                if (_ItemsUpdated != value)
                {
                    _ItemsUpdated = value;
                }
            }
        }
     
      /// <summary>
      /// Fills the list box right away, so an editor is usable as soon as it exists. With the flag
      /// at its initial false, this fill uses the lookup's current contents and does not refresh
      /// it.
      /// </summary>
      public MedianLookupListBoxEditor()
			: base()
		{
            SetupListBoxItems();
		}

        /// <summary>
        /// Rebuilds the list box from Lookups.MedianLookup. The order matters: refresh the data,
        /// set the font, size from that font, replace the items, bind the member names, then clear
        /// the flag.
        /// </summary>
        private void SetupListBoxItems()
        {
            // Only a raised flag triggers Refresh, so ordinary construction reuses whatever the
            // shared lookup already holds.
            if (_ItemsUpdated)
            {
                Lookups.MedianLookup.Refresh();
            }
            
            // Caps the visible rows at ten, so longer lists scroll. For example, 25 entries give
            // 10 rows and 4 entries give 4. An empty lookup gives 0, and therefore a list box of
            // zero height.
            int numItems = Math.Min(10,Lookups.MedianLookup.Count);

            // Runs before the size line because the height is computed from
            // ListBoxControl.Font.Height, so it must already reflect the font set here.
            ListBoxControl.SetFontForAllControls();
             // Height is rows times font height. With a 13-pixel font, 10 rows give 130 pixels and
             // 4 rows give 52. The width is passed as 0.
             ListBoxControl.Size = new System.Drawing.Size(0,ListBoxControl.Font.Height*numItems);
            // Clearing first keeps a rebuild from appending a second copy of every entry to the
            // items already present.
            ListBoxControl.Items.Clear();
           // Items are added in the lookup's own order, which lets the list-box positions line up
           // with the lookup's IndexOf results used in EditValue.
           ListBoxControl.Items.AddRange(Lookups.MedianLookup.ToArray());
           // DisplayMember and ValueMember name properties on the lookup value objects, so these
           // strings must match those property names exactly.
           ListBoxControl.DisplayMember = "Description";
           ListBoxControl.ValueMember = "ID";
           // Cleared here rather than by the caller, so each rebuild clears the flag once it has
           // finished, whether the rebuild came from the constructor or from EditValue.
           _ItemsUpdated = false;       
        }
      /// <summary>
      /// Called by the property grid to edit one value. It returns the item the user selected, or
      /// the incoming value unchanged when there is no editor service or no usable selection.
      /// </summary>
      public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{			
			// Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			// Without the editor service there is nothing to show the drop-down in, so the value
			// comes back untouched.
			if (Service == null) return value; 
			
            if (value != null)
            {
                // The stale-list rebuild sits inside the non-null branch only. A null value with
                // the flag raised shows the old list and leaves the flag set.
                if(ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                // The flag is raised just around the programmatic selection and lowered right
                // after, so only this assignment runs while IgnoredSelectedIndexChanged is true.
                IgnoredSelectedIndexChanged = true;
                // The cast throws InvalidCastException if value is not a MedianLookupValue. The
                // resulting index matches a list-box row only while the list still mirrors the
                // lookup's current contents.
                ListBoxControl.SelectedIndex = Lookups.MedianLookup.IndexOf((MedianLookupValue)value);
                IgnoredSelectedIndexChanged = false;                
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                // An index of -1 clears any selection left over from an earlier edit, so a null
                // value opens with nothing highlighted.
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // DropDownControl shows the list box under the grid cell and returns only after the
            // drop-down closes, so the lines below read the user's final choice.
            Service.DropDownControl(ListBoxControl);
            if(ListBoxControl.SelectedItem!=null)
            {
                // The as cast yields null for any item that is not a MedianLookupValue, and that
                // case falls through to returning the original value.
                MedianLookupValue lookupValue = ListBoxControl.SelectedItem as MedianLookupValue;
                if(lookupValue!=null)
                {
                    return lookupValue;
                }
            }
            // Reached when nothing is selected or the selection is of another type, so the
            // property keeps its previous value.
            return value; 
		}
    }
    #endregion

    #region MembraneTypes
    /// <summary>
    /// Lookup value type for membrane types. Both constructors pass straight to the base class,
    /// with the second taking an id and a description.
    /// </summary>
    public class MembraneTypeLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public MembraneTypeLookupValue() : base() { }
        public MembraneTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Loads membrane types from zlkBRIDGE_MembraneType. The query returns two columns, code then
    /// description, sorted by description, and that sort sets the order the editor shows.
    /// </summary>
    public class MembraneTypeLookup : DALRINOR.Common.DB.PCL.Lookup<MembraneTypeLookupValue>
    {
        public MembraneTypeLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_MembraneType ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Membrane-type version of the median editor. It is built on Lookups.MembraneTypeLookup and
    /// has its own static ItemsUpdated flag.
    /// </summary>
    public class MembraneTypeLookupListBoxEditor : ListBoxEditor
    {

        /// <summary>
        /// Shared by all membrane-type editor instances and independent of every other editor's
        /// flag.
        /// </summary>
        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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
        /// Fills the list from the current lookup contents without refreshing, because the flag
        /// starts false.
        /// </summary>
        public MembraneTypeLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Refresh when flagged, then size to at most ten rows, replace the items and bind
        /// Description and ID.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.MembraneTypeLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.MembraneTypeLookup.Count);

            ListBoxControl.SetFontForAllControls();
            // Ten or fewer rows tall. For example, 3 membrane types at a 15-pixel font give a
            // height of 45.
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.MembraneTypeLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// Same flow as the median editor. The incoming value must be a MembraneTypeLookupValue or
        /// null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                // The list box was filled from this same lookup in the same order, so the lookup
                // index doubles as the list-box row.
                ListBoxControl.SelectedIndex = Lookups.MembraneTypeLookup.IndexOf((MembraneTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Blocks until the user closes the drop-down.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                MembraneTypeLookupValue lookupValue = ListBoxControl.SelectedItem as MembraneTypeLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            // Falls back to the original value when no membrane type ends up selected.
            return value;
        }
    }
    #endregion
    #region NavigationControls
    /// <summary>
    /// Lookup value type for navigation-control entries. Both constructors defer to the base class.
    /// </summary>
    public class NavigationControlLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public NavigationControlLookupValue() : base() { }
        public NavigationControlLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Reads zlkBRIDGE_NavControl as code and description, sorted by description.
    /// </summary>
    public class NavigationControlLookup : DALRINOR.Common.DB.PCL.Lookup<NavigationControlLookupValue>
    {
        public NavigationControlLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_NavControl ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Navigation-control editor over Lookups.NavigationControlLookup, with its own static flag.
    /// </summary>
    public class NavigationControlLookupListBoxEditor : ListBoxEditor
    {

        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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

        public NavigationControlLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Rebuilds from the navigation-control lookup. A prior Refresh happens only if
        /// ItemsUpdated was raised.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.NavigationControlLookup.Refresh();
            }

            // At most ten visible rows. More entries than that scroll inside the drop-down.
            int numItems = Math.Min(10, Lookups.NavigationControlLookup.Count);

            ListBoxControl.SetFontForAllControls();
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.NavigationControlLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// The value must be a NavigationControlLookupValue or null. Any other type makes the cast
        /// below throw.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                // Sets the highlighted row from the lookup's index of the current value while
                // IgnoredSelectedIndexChanged is held true.
                ListBoxControl.SelectedIndex = Lookups.NavigationControlLookup.IndexOf((NavigationControlLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                NavigationControlLookupValue lookupValue = ListBoxControl.SelectedItem as NavigationControlLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            // Returns the prior value when no NavigationControlLookupValue was chosen.
            return value;
        }
    }
    #endregion

    #region PaintRatings
    /// <summary>
    /// Lookup value type for paint ratings. Both constructors go straight to the base class.
    /// </summary>
    public class PaintRatingLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public PaintRatingLookupValue() : base() { }
        public PaintRatingLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Loads paint ratings from zlkBRIDGE_PaintRtg, sorted by description, so the list follows
    /// alphabetical description order and not code order.
    /// </summary>
    public class PaintRatingLookup : DALRINOR.Common.DB.PCL.Lookup<PaintRatingLookupValue>
    {
        public PaintRatingLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_PaintRtg ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Paint-rating editor over Lookups.PaintRatingLookup, with its own static ItemsUpdated flag.
    /// </summary>
    public class PaintRatingLookupListBoxEditor : ListBoxEditor
    {

        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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

        public PaintRatingLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Same rebuild steps as the other editors, applied to the paint-rating lookup.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.PaintRatingLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.PaintRatingLookup.Count);

            ListBoxControl.SetFontForAllControls();
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.PaintRatingLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// Opens the paint-rating drop-down. The incoming value must be a PaintRatingLookupValue or
        /// null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = Lookups.PaintRatingLookup.IndexOf((PaintRatingLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                // A null value clears the highlight instead of searching the lookup.
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                PaintRatingLookupValue lookupValue = ListBoxControl.SelectedItem as PaintRatingLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            // The unchanged value is returned when the user picks nothing.
            return value;
        }
    }
    #endregion
    #region Posting
    /// <summary>
    /// Lookup value type for posting entries. Both constructors defer to the base class.
    /// </summary>
    public class PostingLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public PostingLookupValue() : base() { }
        public PostingLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Reads zlkBRIDGE_Posting as code and description, sorted by description.
    /// </summary>
    public class PostingLookup : DALRINOR.Common.DB.PCL.Lookup<PostingLookupValue>
    {
        public PostingLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_Posting ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Posting editor over Lookups.PostingLookup, with its own static flag.
    /// </summary>
    public class PostingLookupListBoxEditor : ListBoxEditor
    {

        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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

        public PostingLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Rebuilds the posting list, refreshing the lookup first only when ItemsUpdated is set.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.PostingLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.PostingLookup.Count);

            ListBoxControl.SetFontForAllControls();
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.PostingLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// Posting drop-down. The current value must be a PostingLookupValue or null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = Lookups.PostingLookup.IndexOf((PostingLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Waits here until the drop-down closes.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                PostingLookupValue lookupValue = ListBoxControl.SelectedItem as PostingLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            return value;
        }
    }
    #endregion
    #region Protection
    /// <summary>
    /// Lookup value type for protection entries. Both constructors defer to the base class.
    /// </summary>
    public class ProtectionLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public ProtectionLookupValue() : base() { }
        public ProtectionLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Reads zlkBRIDGE_Protection as code and description, ordered by description.
    /// </summary>
    public class ProtectionLookup : DALRINOR.Common.DB.PCL.Lookup<ProtectionLookupValue>
    {
        public ProtectionLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_Protection ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Protection editor over Lookups.ProtectionLookup, with its own static flag.
    /// </summary>
    public class ProtectionLookupListBoxEditor : ListBoxEditor
    {

        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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

        public ProtectionLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Refreshes only when flagged, then rebuilds and sizes the protection list.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.ProtectionLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.ProtectionLookup.Count);

            ListBoxControl.SetFontForAllControls();
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.ProtectionLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// Protection drop-down. The incoming value must be a ProtectionLookupValue or null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = Lookups.ProtectionLookup.IndexOf((ProtectionLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                ProtectionLookupValue lookupValue = ListBoxControl.SelectedItem as ProtectionLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            // Keeps the previous protection value when nothing usable was selected.
            return value;
        }
    }
    #endregion
    #region RailPostTypes
    /// <summary>
    /// Lookup value type for rail post types. Both constructors defer to the base class.
    /// </summary>
    public class RailPostTypeLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public RailPostTypeLookupValue() : base() { }
        public RailPostTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Has two query forms over zlkBRIDGE_RailPostType: an unfiltered list keyed by Code, and a
    /// rail-filtered list keyed by PostCode.
    /// </summary>
    public class RailPostTypeLookup : DALRINOR.Common.DB.PCL.Lookup<RailPostTypeLookupValue>
    {
        public RailPostTypeLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_RailPostType ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
        /// <summary>
        /// The rail number is appended into the WHERE clause. For example, rail 3 yields "SELECT
        /// PostCode, description FROM zlkBRIDGE_RailPostType WHERE RailCode=3 ORDER BY
        /// description". Its first column is PostCode, not Code.
        /// </summary>
        public RailPostTypeLookup(int rail)
            : base("SELECT PostCode, description FROM zlkBRIDGE_RailPostType WHERE RailCode=" + rail.ToString()+" ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Rail post type editor over the shared Lookups.RailPostTypeLookup, with its own static
    /// ItemsUpdated flag.
    /// </summary>
    public class RailPostTypeLookupListBoxEditor : ListBoxEditor
    {

        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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

        public RailPostTypeLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Rebuilds from Lookups.RailPostTypeLookup, so it shows whichever query that shared
        /// instance was built with.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.RailPostTypeLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.RailPostTypeLookup.Count);

            ListBoxControl.SetFontForAllControls();
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.RailPostTypeLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// Rail post type drop-down. The value must be a RailPostTypeLookupValue or null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                // A correct preselection depends on the list box having been filled from this same
                // lookup instance.
                ListBoxControl.SelectedIndex = Lookups.RailPostTypeLookup.IndexOf((RailPostTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                RailPostTypeLookupValue lookupValue = ListBoxControl.SelectedItem as RailPostTypeLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            return value;
        }
    }
    #endregion
    #region RailRatings
    /// <summary>
    /// Lookup value type for railing ratings. Both constructors defer to the base class.
    /// </summary>
    public class RailRatingLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public RailRatingLookupValue() : base() { }
        public RailRatingLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Reads zlkBRIDGE_RailingRtg as code and description, ordered by description.
    /// </summary>
    public class RailRatingLookup : DALRINOR.Common.DB.PCL.Lookup<RailRatingLookupValue>
    {
        public RailRatingLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_RailingRtg ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Railing rating editor over Lookups.RailRatingLookup, with its own static flag.
    /// </summary>
    public class RailRatingLookupListBoxEditor : ListBoxEditor
    {

        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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

        public RailRatingLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Same steps as the other editors for the railing rating list: optional refresh, size,
        /// replace items, bind, clear the flag.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.RailRatingLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.RailRatingLookup.Count);

            ListBoxControl.SetFontForAllControls();
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.RailRatingLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// Railing rating drop-down. The value must be a RailRatingLookupValue or null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = Lookups.RailRatingLookup.IndexOf((RailRatingLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                RailRatingLookupValue lookupValue = ListBoxControl.SelectedItem as RailRatingLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            // Returns the incoming rating when the user makes no usable choice.
            return value;
        }
    }
    #endregion
    #region RailType
    /// <summary>
    /// Lookup value type for rail types. Both constructors defer to the base class.
    /// </summary>
    public class RailTypeLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public RailTypeLookupValue() : base() { }
        public RailTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Reads zlkBRIDGE_RailType as code and description, ordered by description.
    /// </summary>
    public class RailTypeLookup : DALRINOR.Common.DB.PCL.Lookup<RailTypeLookupValue>
    {
        public RailTypeLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_RailType ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Rail type editor over Lookups.RailTypeLookup, with its own static flag.
    /// </summary>
    public class RailTypeLookupListBoxEditor : ListBoxEditor
    {

        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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

        public RailTypeLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Rebuilds the rail type list, refreshing first only when ItemsUpdated is raised.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.RailTypeLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.RailTypeLookup.Count);

            ListBoxControl.SetFontForAllControls();
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.RailTypeLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// Rail type drop-down. The value must be a RailTypeLookupValue or null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = Lookups.RailTypeLookup.IndexOf((RailTypeLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            // Returns only after the user closes the drop-down.
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                RailTypeLookupValue lookupValue = ListBoxControl.SelectedItem as RailTypeLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            return value;
        }
    }
    #endregion
    #region ServTypeOn Lookup

    /// <summary>
    /// Lookup value type for service-type-on entries. Both constructors defer to the base class.
    /// </summary>
    public class ServTypeOnLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public ServTypeOnLookupValue() : base() { }
        public ServTypeOnLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// DISTINCT collapses repeated code and description pairs. With no ORDER BY, the list keeps
    /// whatever order the database returns, unlike the sorted lookups above.
    /// </summary>
    public class ServTypeOnLookup : DALRINOR.Common.DB.PCL.Lookup<ServTypeOnLookupValue>
    {
        public ServTypeOnLookup()
            : base("SELECT DISTINCT Code, Description from zlkBRIDGE_ServiceTypeOn", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
    /// <summary>
    /// Service-type-on editor over Lookups.ServTypeOnLookup, with its own static ItemsUpdated flag.
    /// </summary>
    public class ServTypeOnLookupListBoxEditor : ListBoxEditor
    {

        private static bool _ItemsUpdated = false;
        public static bool ItemsUpdated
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

        public ServTypeOnLookupListBoxEditor()
            : base()
        {
            SetupListBoxItems();
        }

        /// <summary>
        /// Rebuilds from the service-type-on lookup. Because its query is unsorted, the rows can
        /// appear in any order, but the list box and lookup indexes still match.
        /// </summary>
        private void SetupListBoxItems()
        {
            if (_ItemsUpdated)
            {
                Lookups.ServTypeOnLookup.Refresh();
            }

            int numItems = Math.Min(10, Lookups.ServTypeOnLookup.Count);

            ListBoxControl.SetFontForAllControls();
            ListBoxControl.Size = new System.Drawing.Size(0, ListBoxControl.Font.Height * numItems);
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(Lookups.ServTypeOnLookup.ToArray());
            ListBoxControl.DisplayMember = "Description";
            ListBoxControl.ValueMember = "ID";
            _ItemsUpdated = false;
        }

        /// <summary>
        /// Service-type-on drop-down. The value must be a ServTypeOnLookupValue or null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the set editor
            Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (Service == null) return value;

            if (value != null)
            {
                if (ItemsUpdated)
                {
                    SetupListBoxItems();
                }
                IgnoredSelectedIndexChanged = true;
                // Preselects the current value's position in the lookup, relying on the list box
                // holding the same entries in the same order.
                ListBoxControl.SelectedIndex = Lookups.ServTypeOnLookup.IndexOf((ServTypeOnLookupValue)value);
                IgnoredSelectedIndexChanged = false;
            }
            else
            {
                IgnoredSelectedIndexChanged = true;
                ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
            }
            Service.DropDownControl(ListBoxControl);
            if (ListBoxControl.SelectedItem != null)
            {
                ServTypeOnLookupValue lookupValue = ListBoxControl.SelectedItem as ServTypeOnLookupValue;
                if (lookupValue != null)
                {
                    return lookupValue;
                }
            }
            // Keeps the previous service type when nothing was selected.
            return value;
        }
    }
    /// <summary>
    /// Lookup value type for service-type-under entries, with the same two constructors as the
    /// other value types, both passing to the base class.
    /// </summary>
    public class ServTypeUnderLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public ServTypeUnderLookupValue() : base() { }
        public ServTypeUnderLookupValue(int id, string desc) : base(id, desc) { }
    }
    #endregion
}
