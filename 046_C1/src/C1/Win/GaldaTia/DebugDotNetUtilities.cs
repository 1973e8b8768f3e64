/*
 * Holds four independent helpers: a set of items that each carry a checked flag and can be
 * re-sorted without losing those flags, a DateTime formatter that follows the current culture's
 * 12/24-hour choice, an image-to-grayscale converter, and the smart-tag panel for the dropdown
 * control. CheckedItemSet stores its order only in the order keys were inserted into its
 * dictionary. Both of its sort methods therefore take a copy of all keys and of the checked keys,
 * sort the copy, clear the dictionary and re-insert every key with its old flag. The action list
 * writes every property through TypeDescriptor rather than directly, so the designer's change
 * notifications fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
namespace C1.Win.GaldaTia
{
    /// <summary>
    /// Maps each item to a checked flag; an item present with false is known but unchecked, and an
    /// absent item counts as unchecked too. Enumeration yields the keys, and the class is also its
    /// own comparer for SortByComparer.
    /// </summary>
    internal class CheckedItemSet : IEnumerable<object>, IComparer<object>
	{
        Dictionary<object, bool> items;
        public CheckedItemSet()
        {
            items = new Dictionary<object, bool>();
        }
        public CheckedItemSet(IEqualityComparer<object> comparer)
        {
            items = new Dictionary<object, bool>(comparer);
        }
        /// <summary>
        /// A null item is stored under DBNull.Value because a Dictionary key cannot be null;
        /// Contains and IsChecked map null the same way, so null round-trips. Setting an existing
        /// item overwrites its flag instead of adding a duplicate.
        /// </summary>
        public void SetChecked(object item, bool value = true)
        {
            if (item == null)
                item = DBNull.Value;
            items[item] = value;
        }
        public bool Contains(object item)
        {
            if (item == null)
                item = DBNull.Value;
            return items.ContainsKey(item);
        }
        public void RemoveUnchecked()
        {
            // Keys are gathered first and removed in a second loop because removing from a
            // Dictionary while enumerating its Keys throws InvalidOperationException.
            List<object> removes = new List<object>();
            foreach (object key in items.Keys)
            {
                if (!items[key])
                    removes.Add(key);
            }
            foreach (object remove in removes)
                items.Remove(remove);
        }
        public bool IsChecked(object item)
        {
            if (item == null)
                item = DBNull.Value;
            // Returns false for items never added, not only for items set to false.
            return items.ContainsKey(item) && items[item];
        }
        public void Clear()
        {
            items.Clear();
        }
        public int Count
        {
            get
            {
                return items.Count;
            }
        }
        public void SortByType(Type type)
        {
            var sorttype = type;
            // Both snapshots are taken before Clear below, because the rebuild needs the old
            // checked flags.
            var fieldFilterList = GetAllKeys();
            var filterList = GetCheckedKeys();
            try
            {
                // Null and DBNull keys sort first and equal to each other; other keys are
                // converted to the given type before comparing, so string keys "10" and "9" with
                // type int compare as 10 and 9 and end up as 9, 10 rather than the string order
                // "10", "9".
                fieldFilterList.Sort((Comparison<object>)((t1, t2) =>
                {
                    if (t1 == null || t1 == DBNull.Value)
                    {
                        if (t2 != null && t2 != DBNull.Value)
                            return -1;
                        return 0;
                    }
                    if (t2 == null || t2 == DBNull.Value)
                        return 1;
                    var o1 = (IComparable)Convert.ChangeType(t1, sorttype);
                    var o2 = (IComparable)Convert.ChangeType(t2, sorttype);
                    return o1.CompareTo(o2);
                }));
            }
            catch (Exception)
            {
            }
            // Runs even if the sort threw: any exception from a key that cannot be converted or
            // compared is swallowed, and the keys are re-inserted in whatever order the list then
            // has, each with its previous checked flag.
            this.Clear();
            foreach (var filterKey in fieldFilterList)
            {
                SetChecked(filterKey, filterList.Contains(filterKey));
            }
        }
        public void SortByComparer()
        {
            var fieldFilterList = GetAllKeys();
            // A HashSet is used here so each Contains lookup in the rebuild loop does not scan the
            // whole list.
            HashSet<object> filterList = new HashSet<object>(GetCheckedKeys());
            try
            {
                // Sorts with the IComparer implementation below; an ArgumentException from
                // comparing unlike types, such as an int with a string, is swallowed like in
                // SortByType.
                fieldFilterList.Sort(this);
            }
            catch (Exception)
            {
            }
            this.Clear();
            foreach (var filterKey in fieldFilterList)
            {
                SetChecked(filterKey, filterList.Contains(filterKey));
            }
        }
        public List<object> GetAllKeys()
        {
            List<object> fieldFilterList = new List<object>();
            foreach (var key in this)
            {
                fieldFilterList.Add(key);
            }
            return fieldFilterList;
        }
        public List<object> GetCheckedKeys()
        {
            List<object> filterList = new List<object>();
            foreach (var key in this)
            {
                if(items[key])
                    filterList.Add(key);
            }
            return filterList;
        }
        /// <summary>
        /// Appends to the caller's list without clearing it, so keys already in the list stay and
        /// may appear twice.
        /// </summary>
        public void AddCheckedTo(List<object> list)
        {
            foreach (var key in this)
            {
                if (items[key])
                    list.Add(key);
            }
        }
        IEnumerator<object> IEnumerable<object>.GetEnumerator()
        {
            return items.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.Keys.GetEnumerator();
        }

        /// <summary>
        /// Items implementing IComparable sort before those that do not, and two non-comparable
        /// items compare as equal; two comparable items use the first one's CompareTo.
        /// </summary>
        int IComparer<object>.Compare(object x, object y)
        {
            var xi = x as IComparable;
            var yi = y as IComparable;
            if (xi != null)
                return yi != null ? xi.CompareTo(yi) : -1;
            else
                return yi != null ? 1 : 0;
        }
    }

    internal static class DateTimeExtensions
    {
        /// <summary>
        /// Formats a date with the expanded format, switching hour specifiers to 24-hour when the
        /// culture's long time pattern is 24-hour, and dropping one leading zero when the format
        /// starts with a doubled specifier.
        /// </summary>
        internal static string ToCustomFormat(this DateTime value, string format) {
            // Passes the format through ExpandFormatAlias first, so every later check works on the
            // expanded string.
            format = DateTimeEditorPicker.ExpandFormatAlias(format);
            string result = value.ToString(format, CultureInfo.CurrentCulture);
            // A capital H in LongTimePattern marks a 24-hour culture; every lowercase h in the
            // format is then turned into H and the result recomputed, so "hh:mm" at 14:05 yields
            // "14:05" instead of "02:05".
            if (CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Contains('H')) {
                result = value.ToString(format.Replace('h', 'H'), CultureInfo.CurrentCulture);
            }
            // Strips one leading zero when the format begins with a repeated character: format
            // "dd/MM" on the 5th gives "05/..." and returns "5/..."; "HH:mm" at 09:30 gives
            // "9:30". A format starting with a single specifier is left alone.
            if (result.Length > 0 && result[0] == '0' && format.Length > 1 && format[0] == format[1]) {
                return result.Substring(1);
            }
            return result;
        }

    }

    internal static class ImageExtensions
    {
        /// <summary>
        /// Each of the three colour outputs is 0.2126 R + 0.7152 G + 0.0722 B, so all three
        /// channels get the same grey; the weights sum to 1, so white stays white, and pure red
        /// becomes grey 0.2126. The alpha row halves opacity, so the result is also half
        /// transparent.
        /// </summary>
        static ColorMatrix matrix = new ColorMatrix(new float[][] {
            new float[] {0.2126f, 0.2126f, 0.2126f, 0, 0},
            new float[] {0.7152f, 0.7152f, 0.7152f, 0, 0},
            new float[] {0.0722f,  0.0722f,  0.0722f,  0, 0},
            new float[] {     0,       0,       0, 0.5f, 0},
            new float[] {     0,       0,       0, 0,    1}
                    });

        /// <summary>
        /// Returns a new bitmap of the same size, pixel format and resolution; the caller owns it
        /// and must dispose it. Graphics.FromImage throws for indexed pixel formats, so the source
        /// must have a non-indexed format.
        /// </summary>
        internal static Bitmap ToGrayscale(this Image src)
        {
            Bitmap bmpTmp = new Bitmap(src.Width, src.Height, src.PixelFormat);
            bmpTmp.SetResolution(src.HorizontalResolution, src.VerticalResolution);

            using (Graphics g = Graphics.FromImage((Image)bmpTmp))
            using (ImageAttributes ia = new ImageAttributes())
            {
                ia.SetColorMatrix(matrix);
                g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height),
                  0, 0, src.Width, src.Height, GraphicsUnit.Pixel, ia);
                // Returning inside the using blocks disposes the Graphics and ImageAttributes but
                // not the returned bitmap.
                return bmpTmp;
            }
        }
    }

    /// <summary>
    /// Smart-tag panel for the dropdown control, exposing its data binding and width settings plus
    /// an about action.
    /// </summary>
    internal class GridDropdownActionList : DesignerActionList
    {
        C1TrueDBDropdown _dropdown;
        ISelectionService _actionService;
        DropdownDesigner _designer;
        public GridDropdownActionList(DropdownDesigner designer, C1TrueDBDropdown dropdown, ISelectionService actionService) :
            base(dropdown)
        {
            _designer = designer;
            _dropdown = dropdown;
            _actionService = actionService;
            // Opens the smart-tag panel on its own when the component is added to the design
            // surface.
            AutoShow = true;
        }

        /// <summary>
        /// The IListSource attribute provider makes the property grid and smart tag offer the data
        /// source picker for this object property.
        /// </summary>
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return _dropdown.DataSource; }
            set
            {
                // Writing through the PropertyDescriptor, not the property, lets the designer
                // raise change notifications, so undo and code serialization see the new value.
                TypeDescriptor.GetProperties(_dropdown)["DataSource"].SetValue(_dropdown, value);
            }
        }

        /// <summary>
        /// The data member field editor lets the user pick a field name from the current data
        /// source.
        /// </summary>
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueMember
        {
            get { return _dropdown.ValueMember; }
            set
            {
                TypeDescriptor.GetProperties(_dropdown)["ValueMember"].SetValue(_dropdown, value);
            }
        }

        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string DisplayMember
        {
            get { return _dropdown.DisplayMember; }
            set
            {
                TypeDescriptor.GetProperties(_dropdown)["DisplayMember"].SetValue(_dropdown, value);
            }
        }

        public DropdownWidthEnum DropdownWidth
        {
            get { return _dropdown.DropdownWidth; }
            set
            {
                TypeDescriptor.GetProperties(_dropdown)["DropdownWidth"].SetValue(_dropdown, value);
            }
        }

        public void ShowAboutBox()
        {
            C1.Util.Licensing.ProviderInfo.ShowAboutBox(_dropdown);
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            // The third argument is the category; items with the same category are grouped
            // together in the panel.
            items.Add(new DesignerActionPropertyItem("DataSource", Localization.DesignStrings.ChooseDataSource, "Data"));
            items.Add(new DesignerActionPropertyItem("DisplayMember", Localization.DesignStrings.DisplayMember, "Enable"));
            items.Add(new DesignerActionPropertyItem("ValueMember", Localization.DesignStrings.ValueMember, "Enable"));
            items.Add(new DesignerActionPropertyItem("DropdownWidth", Localization.DesignStrings.Width, "Width"));
            // The final true also lists this method as a designer verb in the control's context
            // menu.
            items.Add(new DesignerActionMethodItem(this, "ShowAboutBox", Localization.DesignStrings.AboutTrueDBDropdown, "About", true));
            return items;
        }
    }

}
