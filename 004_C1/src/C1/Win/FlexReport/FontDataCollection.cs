#region Using directives

using System;
using System.ComponentModel;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;

#endregion

namespace C1.Win.FlexReport
{
    /// <summary>
    /// Provides a collection of fonts used in the report.
    /// </summary>
    public class FontDataCollection : NotifyCollection<FontData>, IC1SerializableCollection
    {
        private C1FlexReport _owner;

        internal FontDataCollection(C1FlexReport report)
        {
            _owner = report;
        }

        internal bool ShouldSerialize()
        {
            // An empty collection is not written.
            return Count > 0;
        }

        internal void Reset()
        {
            foreach (FontData data in this)
            {
                data.Reset();
            }
            Clear();
        }

        internal virtual void CopyFrom(NotifyCollection<FontData> source)
        {
            // Clear goes through ClearItems, unhooking and resetting every current item before
            // copying.
            Clear();
            foreach (FontData data1 in source)
            {
                // The font is cloned; the other settings are set after construction so the None
                // passed here does not stand.
                FontData tmp = new FontData(data1.Clone(), FontEmbedType.None);
                tmp.Embed = data1.Embed;
                tmp.Data = data1.Data;
                tmp.ResolvedFont = data1.ResolvedFont;
                tmp.PropertyChanged += PropertyChanged;
                Add(tmp);
            }
        }

        /// <summary>
        /// Finds the font with given font name, bold, and italic options.
        /// </summary>
        /// <param name="fontName">Font name.</param>
        /// <param name="bold">Bold option.</param>
        /// <param name="italic">Italic option.</param>
        /// <returns></returns>
        public FontData FindFont(string fontName, bool bold, bool italic)
        {
            if (string.IsNullOrEmpty(fontName)) return null;
            FontData matched = null;
            foreach (FontData data in Items)
            {
                // A name-and-style match returns at once; otherwise the last item with the same
                // name wins, or null when none has it.
                if (data.Font.Name.Equals(fontName))
                {
                    if (data.Font.Bold == bold && data.Font.Italic == italic)
                    {
                        return data;
                    }
                    matched = data;
                }
            }
            return matched;
        }

        /// <summary>
        /// Finds the font with given font object.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <param name="strictly">Not to use the font of closest match.</param>
        /// <returns></returns>
        public FontData FindFont(System.Drawing.Font font, bool strictly = false)
        {
            // A null font yields the first item; with an empty collection the loop never runs and
            // null is returned.
            if (font == null && this.Count > 0) return this[0];
            FontData matched = null;
            foreach (FontData data in Items)
            {
                if (data.Font == font)
                {
                    return data;
                }
                // Names compare case-sensitively. Without strictly, the last name-only match is
                // kept, so a Bold request for a family holding only Regular and Italic returns
                // Italic.
                if (data.Font.Name.Equals(font.Name))
                {
                    if (data.Font.Bold == font.Bold && data.Font.Italic == font.Italic)
                    {
                        return data;
                    }
                    if (!strictly)
                    {
                        matched = data;
                    }
                }
            }
            return matched;
        }

        /// <summary>
        /// Gets the Owner report.
        /// </summary>
        public C1FlexReport Report
        {
            get { return _owner; }
        }

        /// <summary>
        /// Gets the default font.
        /// </summary>
        public FontHolder Default
        {
            get
            {
                // The getter adds an item to an empty collection, so reading it makes
                // ShouldSerialize true.
                if (Count == 0) Add(new FontData(new FontHolder((FontHolder)null), FontEmbedType.None));
                return this[0];
            }
        }

        /// <summary>
        /// Occurs when an item in collection is changed
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        void IC1SerializableCollection.Add(object obj)
        {
            FontData item = obj as FontData;
            // The same instance is never added twice.
            if (!Contains(item))
            {
                item.PropertyChanged += PropertyChanged;
                Add(item);
            }
        }

        #region < Protected Virtual >
        /// <summary>
        /// Clears items of collection
        /// </summary>
        protected override void ClearItems()
        {
            foreach (FontData item in this)
            {
                // Unhooks before the base clears, since the items are no longer reachable
                // afterwards.
                item.PropertyChanged -= PropertyChanged;
                item.Reset();
            }
            base.ClearItems();
        }

        /// <summary>
        /// Insert an item in collection
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="item">item</param>
        protected override void InsertItem(int index, FontData item)
        {
            // Hooks the collection's handlers as they stand now; with none attached nothing is
            // hooked, and handlers attached later reach only items inserted afterwards.
            item.PropertyChanged += PropertyChanged;
            base.InsertItem(index, item);
        }
        /// <summary>
        /// Remove an item from collection
        /// </summary>
        /// <param name="index">index</param>
        protected override void RemoveItem(int index)
        {
            // An index outside the range is left for the base call to handle.
            if (index >= 0 && index < Count)
                this[index].PropertyChanged -= PropertyChanged;
            base.RemoveItem(index);
        }

        /// <summary>
        /// Set an item in collection
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="item">item</param>
        protected override void SetItem(int index, FontData item)
        {
            if (index >= 0 && index < Count)
                this[index].PropertyChanged -= PropertyChanged;
            item.PropertyChanged += PropertyChanged;
            base.SetItem(index, item);
        }
        #endregion
    }
}
