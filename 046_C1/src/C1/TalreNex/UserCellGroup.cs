/*
 * Defines sets of table cells, each a list of rectangles whose X and Width run over columns and
 * whose Y and Height run over rows, carrying two lazily created styles, plus a collection of them
 * owned by a render table. The collection keeps each group's owner in step through CollectionBase
 * hooks and its own Add. It moves or trims ranges when rows or columns are inserted or deleted. It
 * answers style lookups by scanning groups in list order for the first that covers a cell and sets
 * the property. Groups reach their table and style dictionary through the owner, and save their
 * ranges and styles with native serialization.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

using C1.TalreNex.Serialization;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Util;

namespace C1.TalreNex
{
    // user designated "cell group"
    //
    [ClassSerialization(true)]
    internal class UserCellGroup : 
        IStyleOwner, IDocumentLocation, C1.TalreNex.NativeSerialization.IC1NativeSerializable
    {
        // owner collection
        //
        [MemberMarker]
        private UserCellGroupCollection _owner;
        // specified ranges of cells
        //
        [SerializationType(C1TypeSerializationEnum.None)]
        [XmlElement("Ranges")]
        private Rectangle[] _ranges;
        // style
        //
        [ValueMarker]
        [SerializationType(C1TypeSerializationEnum.None)]
        [XmlElement("Style")]
        private Style _style;
        // cell style
        //
        [ValueMarker]
        [SerializationType(C1TypeSerializationEnum.None)]
        [XmlElement("CellStyle")]
        private Style _cellStyle;

        //

        // native serialization

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int c_pidFirst = 1;

        //

        private const int c_pidRanges    = c_pidFirst + 0;
        /// <summary>
        /// Native property ids for ranges and the two styles; NS_DeserializeProp matches on these
        /// values.
        /// </summary>
        private const int c_pidStyle     = c_pidFirst + 1;
        private const int c_pidCellStyle = c_pidFirst + 2;

        //

        internal UserCellGroup()
        {
        }

        // native serialization

        internal virtual void NS_Serialize(NativeWriter writer)
        {
            // Ranges are written first, followed by the two style fields.
            writer.WriteRectangleArrayField(c_pidRanges, _ranges);
            writer.WriteStyleField(c_pidStyle, _style);
            writer.WriteStyleField(c_pidCellStyle, _cellStyle);
        }
        internal virtual void NS_Deserialize(NativeReader reader)
        {
            // The owner comes from the reader context's parent object; the cast fails for any
            // parent that isn't a UserCellGroupCollection.
            _owner = (UserCellGroupCollection)((NativeReaderContext)reader).Context.ParentObject;
            while (reader.ReadFlag())
                NS_DeserializeProp(reader);
        }
        internal virtual void NS_DeserializeProp(NativeReader reader)
        {
            // Ids without a case leave the group unchanged.
            switch (reader.Position)
            {
                case c_pidRanges:
                    _ranges = reader.ReadRectangleArray();
                    break;
                case c_pidStyle:
                    _style = reader.ReadStyle(_style);
                    break;
                case c_pidCellStyle:
                    _cellStyle = reader.ReadStyle(_cellStyle);
                    break;
            }
        }

        // serialization helpers

        protected bool ShouldSerializeStyle()
        {
            // False when no style was created, so the check never creates one.
            return _style != null && _style.ShouldSerialize();
        }
        protected bool ShouldSerializeCellStyle()
        {
            return _cellStyle != null && _cellStyle.ShouldSerialize();
        }

        //

        // gather fonts to print the document
        //
        internal void GetFonts(C1PrintDocument.FontCollector fonts)
        {
            // Only existing styles are scanned, so collecting fonts never creates an inline style.
            if (_style != null)
                fonts.AddStyleFonts(_style);
            if (_cellStyle != null)
                fonts.AddStyleFonts(_cellStyle);
        }

        // access data members fast and dirty
        //
        internal UserCellGroupCollection OwnerInt
        {
            // Set by the collection's hooks and Add; the setter does no other bookkeeping.
            get { return _owner; }
            set { _owner = value; }
        }
        /// <summary>
        /// Replaces the array reference; the collection's Delete stores the trimmed ranges through
        /// it.
        /// </summary>
        internal Rectangle[] RangesInt
        {
            get { return _ranges; }
            set { _ranges = value; }
        }
        internal bool HasStyle
        {
            get { return _style != null; }
        }
        internal bool HasCellStyle
        {
            get { return _cellStyle != null; }
        }

        // cloning a-la assignment

        public void AssignFrom(UserCellGroup source)
        {
            // В отличие от нативного выполнения, мы делаем клон, потому что не хотим чтобы 
            // у нас стили-наследники оказались переплетены со стилями исходного документа
            if (source._style != null)
                this.Style.AssignNonInheritedFrom(source.Style);
            else
                _style = null;
            // Ranges are not copied here; the collection's AssignFrom passes them to the
            // constructor, and its Add sets the owner.
            if (source._cellStyle != null)
                this.CellStyle.AssignNonInheritedFrom(source.CellStyle);
            else
                _cellStyle = null;
        }

        //

        // ctors 

        public UserCellGroup(Rectangle range)
        {
            // Stores the rectangle as given; X and Width count columns, and Y and Height count
            // rows, as ContainsCell reads them.
            _ranges = new Rectangle[] { range };
        }

        public UserCellGroup(Point cell)
        {
            // A point becomes a one-cell range, with X as the column and Y as the row.
            _ranges = new Rectangle[] { new Rectangle(cell.X, cell.Y, 1, 1) };
        }

        public UserCellGroup(params Rectangle[] ranges)
        {
            // The array is cloned, so later changes to the caller's array don't alter the group;
            // the collection's AssignFrom relies on this to give each copy its own ranges.
            _ranges = (Rectangle[])ranges.Clone();
        }

        public UserCellGroup(params Point[] cells)
        {
            _ranges = new Rectangle[cells.Length];
            for (int i = 0; i < cells.Length; i++)
            {
                _ranges[i] = new Rectangle(cells[i].X, cells[i].Y, 1, 1);
            }
        }
        
        public UserCellGroup(params Object[] areas)
        {
            _ranges = new Rectangle[areas.Length];
            for (int i = 0; i < areas.Length; i++)
            {
                // Rectangles are taken as is, and points become one-cell ranges; any other element
                // leaves an empty rectangle, which contains no cell.
                if (areas[i] is Rectangle)
                {
                    _ranges[i] = (Rectangle)areas[i];
                }
                else
                    if (areas[i] is Point)
                    {
                        Point pt = (Point)areas[i];
                        _ranges[i] = new Rectangle(pt.X, pt.Y, 1, 1);
                    }
            }
        }

        //

        // does the specified cell belong the this set?
        //
        public bool ContainsCell(int row, int col)
        {
            // Checks each range with Rectangle.Contains, passing the column as x and the row as y.
            // A range at X 2, Y 1, 3 wide and 2 high covers columns 2 to 4 and rows 1 to 2.
            for (int i = 0; i < _ranges.Length; i++)
                if (_ranges[i].Contains(col, row))
                    return true;
            return false;
        }

        //

        // owner of the item
        //
        public UserCellGroupCollection Owner
        {
            get { return _owner; }
        }
        // the owning table
        //
        public RenderTable Table
        {
            // Null when the group has no owner, as after removal through the collection's Remove.
            get { return _owner != null ? _owner.Owner : null; }
        }
        // Style
        //
        public Style Style
        {
            get
            {
                // Created on first read with this group as owner, which makes HasStyle true; use
                // HasStyle to test without creating.
                if (_style == null)
                    _style = Style.CreateInlineStyle(this);
                return _style;
            }
        }

        // cell style
        //
        public Style CellStyle
        {
            get
            {
                // Same lazy creation as Style, kept in a separate field.
                if (_cellStyle == null)
                    _cellStyle = Style.CreateInlineStyle(this);
                return _cellStyle;
            }
        }

        // all the ranges, defining the group
        //
        public Rectangle[] Ranges
        {
            // Returns the stored array itself, so element changes made through it, as the
            // collection's Insert makes, alter the group.
            get { return _ranges; }
        }

        #region IStyleOwner

        object IStyleOwner.GetProp(int propKey, PropertyContext context)
        {
            // A group contributes no property values of its own through these lookups.
            return null;
        }
        object IStyleOwner.GetAmbientPropValue(int propKey, PropertyContext context)
        {
            return null;
        }
        object IStyleOwner.GetNonAmbientPropValue(int propKey, PropertyContext context)
        {
            return null;
        }
        bool IStyleOwner.HasStyle
        {
            get { return HasStyle; }
        }
        Style IStyleOwner.Style
        {
            get { return this.Style; }
        }
        IStyleOwner IStyleOwner.AmbientParent
        {
            // The table is the ambient parent; it is null when the group has no owner.
            get { return this.Table; }
        }
        // Dictionary of the style, serialized to.
        //
        Dictionary IStyleOwner.Dictionary
        {
            // Uses the table's dictionary, reached through the table's own IStyleOwner
            // implementation.
            get { return ((IStyleOwner)this.Table).Dictionary; }
        }

        #endregion

        // IC1NativeSerializable

        void IC1NativeSerializable.Serialize(NativeWriter writer)
        {
            NS_Serialize(writer);
        }
        void IC1NativeSerializable.Deserialize(NativeReader reader)
        {
            NS_Deserialize(reader);
        }
    }

    // collection of the UserCellGroups
    //
    [ClassSerialization(true)]
    internal class UserCellGroupCollection : CollectionBase
    {
        // owner of the collection
        //
        private RenderTable _owner;

        // ctor
        //
        internal UserCellGroupCollection()
        {
        }
        // ctor
        //
        internal UserCellGroupCollection(RenderTable owner)
        {
            _owner = owner;
        }

        #region standard overrides for CollectionBase

        /// <summary>
        /// Removal through the collection clears the group's owner before the base notification.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnRemoveComplete(int index, object value)
        {
            ((UserCellGroup)value).OwnerInt = null;
            base.OnRemoveComplete(index, value);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            // Replacing an item moves ownership: the old group loses its owner, and the new one
            // takes this collection.
            base.OnSetComplete(index, oldValue, newValue);
            ((UserCellGroup)oldValue).OwnerInt = null;
            ((UserCellGroup)newValue).OwnerInt = this;
        }
        /// <summary>
        /// Inserted groups take this collection as owner.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnInsertComplete(int index, object value)
        {
            ((UserCellGroup)value).OwnerInt = this;
            base.OnInsert(index, value);
        }

        #endregion

        //

        // Someone is deleting rows or columns from the table, take it into account
        //
        internal void Delete(int col, int colCount, int row, int rowCount)
        {
            // lastCol and lastRow are one past the deleted columns and rows.
            int lastCol = col + colCount;
            int lastRow = row + rowCount;
            // for each group
            int i = 0;
            // Groups left with no ranges are removed through InnerList, which skips the
            // CollectionBase remove hooks; i advances only past kept groups.
            while (i < Count)
            {
                UserCellGroup group = this[i];
                // count ranges that should be retained
                int iNew = 0;
                // A range survives only if it reaches outside the deleted column span and also
                // outside the deleted row span. Example: deleting columns 2 to 3 (lastCol 4) with
                // rows 0 to 9 (lastRow 10), a range at X 2 with width 2 fits within the column
                // span and is dropped.
                for (int iRange = 0; iRange < group.Ranges.Length; iRange++)
                    if (group.Ranges[iRange].Left < col || group.Ranges[iRange].Right > lastCol)
                        if (group.Ranges[iRange].Top < row || group.Ranges[iRange].Bottom > lastRow)
                            iNew++;
                // delete the group entier
                if (iNew == 0)
                    InnerList.RemoveAt(i);
                else
                {
                    // allcate new ranges
                    Rectangle[] ranges = new Rectangle[iNew];
                    // create the new ranges
                    for (int j = 0, iNewRange = 0; j < group.Ranges.Length && iNewRange < ranges.Length; j++)
                    {
                        // Each range is copied into the next free slot and trimmed by
                        // ExcludeRectangleRegion. The slot advances only when that call returns
                        // true, and the loop stops once every counted slot is filled.
                        ranges[iNewRange] = group.Ranges[j];
                        if (ConversionHelpers.ExcludeRectangleRegion(ref ranges[iNewRange], col, colCount, row, rowCount))
                            iNewRange++;
                    }
                    // store the new ranges
                    group.RangesInt = ranges;
                    i++;
                }
            }
        }
        // Someone is inserting rows or columns into the table, take it into account
        //
        internal void Insert(int col, int colCount, int row, int rowCount)
        {
            // Ranges are edited in place through the array. For columns, a range ending after col
            // grows if it starts before col, else shifts right; rows work the same way. Example
            // inserting 2 columns at 3: X 1 width 4 becomes width 6, X 5 becomes X 7, and X 0
            // width 2 (Right 2) stays.
            foreach (UserCellGroup group in InnerList)
            {
                for (int j = 0; j < group.Ranges.Length; j++)
                {
                    if (group.Ranges[j].Right > col)
                    {
                        if (group.Ranges[j].Left < col)
                            group.Ranges[j].Width += colCount;
                        else
                            group.Ranges[j].X += colCount;
                    }
                    if (group.Ranges[j].Bottom > row)
                    {
                        if (group.Ranges[j].Top < row)
                            group.Ranges[j].Height += rowCount;
                        else
                            group.Ranges[j].Y += rowCount;
                    }
                }
            }
        }

        #region Getting properties

        internal object GetPropValueNoDefTable(int row, int col, int propKey, PropertyContext context)
        {
            // Scans groups in list order, not by size: the first group that has a style, covers
            // the cell and yields a non-null value wins.
            foreach (UserCellGroup group in InnerList)
                if (group.HasStyle && group.ContainsCell(row, col))
                {
                    object val = group.Style.GetPropValueNoDefTable(propKey, context);
                    if (val != null)
                        return val;
                }
            return null;
        }
        internal object GetPropValueNoDefTableFromCellStyle(int row, int col, int propKey, PropertyContext context)
        {
            // Same scan as above, but over cell styles.
            foreach (UserCellGroup group in InnerList)
                if (group.HasCellStyle && group.ContainsCell(row, col))
                {
                    object val = group.CellStyle.GetPropValueNoDefTable(propKey, context);
                    if (val != null)
                        return val;
                }
            return null;
        }

        #endregion

        // cloning
        //
        public void AssignFrom(UserCellGroupCollection source)
        {
            Clear();
            foreach (UserCellGroup group in source)
            {
                // Passing Ranges selects the Rectangle[] constructor, which clones the array, so
                // source and copy share no ranges; Add then sets the owner.
                UserCellGroup gr = new UserCellGroup(group.Ranges);
                gr.AssignFrom(group);
                Add(gr);
            }
        }

        // add a cell group
        //
        public int Add(UserCellGroup cellGroup)
        {
            // Runs the same OnInsert, store and OnInsertComplete sequence as a CollectionBase
            // insertion, and returns the new index, which equals the old count.
            int index = Count;
            OnInsert(index, cellGroup);
            InnerList.Add(cellGroup);
            OnInsertComplete(index, cellGroup);
            return index;
        }

        // find all groups containing specified cell
        //
        public ArrayList FindGroupsAtPos(int row, int col)
        {
            // Returns null both when the collection is empty and when no group contains the cell,
            // never an empty list.
            if (InnerList.Count == 0)
                return null;
            ArrayList groups = new ArrayList();
            foreach (UserCellGroup group in InnerList)
                if (group.ContainsCell(row, col))
                    groups.Add(group);
            if (groups.Count > 0)
                return groups;
            return null;
        }

        // get the right bottom corener of the biggest range
        //
        public Size GetRightBottomBounds()
        {
            // Right and Bottom are exclusive ends, and an empty collection gives 0 by 0. Example:
            // ranges (1,2,3,1) and (0,5,2,2) give width 4 and height 7.
            Size size = new Size(0, 0);
            foreach (UserCellGroup group in InnerList)
                for (int i = 0; i < group.Ranges.Length; i++)
                {
                    size.Width = Math.Max(size.Width, group.Ranges[i].Right);
                    size.Height = Math.Max(size.Height, group.Ranges[i].Bottom);
                }
            return size;
        }

        // the owning table
        //
        public RenderTable Owner
        {
            get { return _owner; }
        }

        // Nick groups by indexes
        //
        public UserCellGroup this[int index]
        {
            // Index into the list of groups, not a cell position.
            get { return (UserCellGroup)InnerList[index]; }
        }
    }
}
