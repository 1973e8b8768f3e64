/*
 * Describes runs of consecutive vectors of a render table, each a start position and a count, with
 * split rules, header and footer flags and two lazily created styles. It also keeps them in a
 * collection that maps every vector position to the groups covering it. The collection's position
 * indexer creates groups and adds them to that map. Insert and Delete shift, resize or drop groups
 * when vectors are added or removed, then rebuild the whole map, which style lookups read to find
 * the narrowest group that sets a property. A group reaches its table and style dictionary through
 * its owning collection, so it needs an owner before a header or footer flag is turned on or its
 * Table is read. Groups save themselves through native serialization, writing most fields only
 * when they differ from their defaults, and the map is rebuilt after design-time deserialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

using C1.TalreNex.Serialization;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Util;

namespace C1.TalreNex
{
    // flags values. This list is parially synchronized with SplitBehaviorEnum. If some items of one list 
    // are modified the another should be changed too.
    //
    [ClassSerialization(true)]
    internal class TableVectorGroup : 
        IComparable, IStyleOwner, IDocumentLocation, C1.TalreNex.NativeSerialization.IC1NativeSerializable
    {
        // bit flags
        internal const int  c_flgCanSplit       = 1;
        /// <summary>
        /// Each header and footer role has its own bit, so one group can hold several roles; the
        /// property setters below refuse to give a role to a second group of the same collection.
        /// </summary>
        internal const int  c_flgPageHeader     = 2;
        internal const int  c_flgPageFooter     = 4;
        internal const int  c_flgColumnHeader   = 8;
        internal const int  c_flgColumnFooter   = 16;
        // default flags value
        internal const int c_DefFlags = c_flgCanSplit;
        /// <summary>
        /// Matches the CanSplit bit set in c_DefFlags; SerializeFlags changes the split behavior
        /// only when incoming flags lack that bit.
        /// </summary>
        internal const SplitBehaviorEnum c_DefSplitBehavior = SplitBehaviorEnum.SplitIfNeeded;

        // owner collection
        //
        [MemberMarker]
        private TableVectorGroupCollection _owner;
        // vector group start
        //
        [XmlAttribute("StartNumber")]
        private int _position;
        // number of vectors in the group
        //
        [XmlAttribute("Count")]
        private int _count;
        // flags
        //
        private int _flags = c_DefFlags;
        // when can split
        //
        [XmlAttribute("SplitBehavior")]
        [DefaultValue(c_DefSplitBehavior)]
        private SplitBehaviorEnum _splitBehavior = c_DefSplitBehavior;
        // min number of vectors before split
        //
        [XmlAttribute("MinVectorsBefore")]
        [DefaultValue(0)]
        private int _minVectorsBefore = 0;
        // min number of vactors after split
        //
        [XmlAttribute("MinVectorsAfter")]
        [DefaultValue(0)]
        private int _minVectorsAfter = 0;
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

        #region Serialization

        // native serialization

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int c_pidFirst = 1;

        //

        private const int c_pidPosition          = c_pidFirst + 0;
        /// <summary>
        /// Property ids for the native format; NS_DeserializeProp dispatches on these values, so
        /// renumbering them would read saved data into the wrong fields.
        /// </summary>
        private const int c_pidCount             = c_pidFirst + 1;
        private const int c_pidFlags             = c_pidFirst + 2;
        private const int c_pidMinVectorsBefore  = c_pidFirst + 3;
        private const int c_pidMinVectorsAfter   = c_pidFirst + 4;
        private const int c_pidSplitBehavior     = c_pidFirst + 5;
        private const int c_pidStyle             = c_pidFirst + 6;
        private const int c_pidCellStyle         = c_pidFirst + 7;
        private const int c_pidDataBinding       = c_pidFirst + 8;
        private const int c_pidSpanVectors       = c_pidFirst + 9;
        private const int c_pidPageBreakBehavior = c_pidFirst + 10;

        // XML serialization - properties are updated to native automatically using reflection
        [XmlAttribute("Flags")]
        [DefaultValue(c_DefFlags)]
        private int SerializeFlags
        {
            get { return _flags; }
            set 
            {
                // Only the CanSplit bit is examined: since c_DefFlags has it set, a mismatch means
                // the incoming value lacks it, and the split behavior becomes Never. Example:
                // value 2 (page header only) sets SplitBehavior to Never and stores flags 3.
                const int c_mask = c_flgCanSplit;
                if ((value & c_mask) != (c_DefFlags & c_mask))
                    _splitBehavior = (value & c_mask) == c_mask ? SplitBehaviorEnum.SplitIfNeeded : SplitBehaviorEnum.Never;
                // The default bits are ORed back in, so the stored flags keep CanSplit and the
                // split rule lives in _splitBehavior.
                _flags = value | c_DefFlags;
            }
        }

        // we have to implement serialization on our own, because of Style and CellStyle serialization

        internal TableVectorGroup()
        {
        }

        internal virtual void NS_Serialize(NativeWriter writer)
        {
            // Position and most other fields are written only when they differ from their
            // defaults, while the count is always written; on load, a field whose id is absent
            // keeps its initializer value.
            writer.WriteInt32FieldIfChanged(c_pidPosition, _position, 0);
            writer.WriteInt32Field(c_pidCount, _count);
            writer.WriteInt32FieldIfChanged(c_pidFlags, _flags, c_DefFlags);
            writer.WriteInt32FieldIfChanged(c_pidMinVectorsBefore, _minVectorsBefore, 0);
            writer.WriteInt32FieldIfChanged(c_pidMinVectorsAfter, _minVectorsAfter, 0);
            // Split behavior goes out as a variable-length 64-bit value; NS_DeserializeProp reads
            // it back with ReadVarInt64 and narrows it to int.
            writer.WriteVarInt64FieldIfChanged(c_pidSplitBehavior, (int)_splitBehavior, (long)c_DefSplitBehavior);
            // Both style fields go through WriteStyleField whatever their state; on load,
            // ReadStyle is given the current field value and its result replaces it.
            writer.WriteStyleField(c_pidStyle, _style);
            writer.WriteStyleField(c_pidCellStyle, _cellStyle);
        }

        internal virtual void NS_Deserialize(NativeReader reader)
        {
            // The owning collection comes from the reader context's parent object; the cast fails
            // for any parent that isn't a TableVectorGroupCollection.
            _owner = (TableVectorGroupCollection)((NativeReaderContext)reader).Context.ParentObject;
            // Properties are read one by one while ReadFlag reports another is present, each
            // dispatched by its id.
            while (reader.ReadFlag())
                NS_DeserializeProp(reader);
        }
        internal virtual void NS_DeserializeProp(NativeReader reader)
        {
            // Ids without a case leave every field unchanged.
            switch (reader.Position)
            {
                case c_pidPosition:
                    _position = reader.ReadInt32();
                    break;
	           case c_pidCount:
                    _count = reader.ReadInt32();
                    break;
	           case c_pidFlags:
                    _flags = reader.ReadInt32();
                    break;
	           case c_pidMinVectorsBefore:
                    _minVectorsBefore = reader.ReadInt32();
                    break;
	           case c_pidMinVectorsAfter:
                    _minVectorsAfter = reader.ReadInt32();
                     break;
	           case c_pidSplitBehavior:
                    _splitBehavior = (SplitBehaviorEnum)(int)reader.ReadVarInt64();
                    break;
	           case c_pidStyle:
                    _style = reader.ReadStyle(_style);
                     break;
	           case c_pidCellStyle:
                    _cellStyle = reader.ReadStyle(_cellStyle);
                    break;
           }
        }

        /// <summary>
        /// Answers false when no style was ever created, and otherwise defers to the style's own
        /// ShouldSerialize, without forcing creation as the Style getter would.
        /// </summary>
        protected bool ShouldSerializeStyle()
        {
            return _style != null && _style.ShouldSerialize();
        }
        protected bool ShouldSerializeCellStyle()
        {
            return _cellStyle != null && _cellStyle.ShouldSerialize();
        }

        #endregion

        //

        internal TableVectorGroup(TableVectorGroupCollection owner, int startNumber, int count)
        {
            // No check is made here; the collection's position indexer rejects non-positive counts
            // before calling this.
            _owner = owner;
            _position = startNumber;
            _count = count;
        }

        /// <summary>
        /// Changes only the count; the collection's vector map is not touched, so callers that
        /// change coverage must rebuild it themselves.
        /// </summary>
        internal void SetCount(int count)
        { 
            _count = count; 
        }

        /// <summary>
        /// Only existing styles are scanned, so collecting fonts never creates an inline style.
        /// </summary>
        internal void GetFonts(C1PrintDocument.FontCollector fonts)
        {
            if (_style != null)
                fonts.AddStyleFonts(_style);
            if (_cellStyle != null)
                fonts.AddStyleFonts(_cellStyle);
        }
        
        /// <summary>
        /// HasStyle and HasCellStyle test the fields directly; use them instead of Style or
        /// CellStyle when only checking, since those getters create a style on first read.
        /// </summary>
        internal bool HasStyle
        {
            get { return _style != null; }
        }
        internal bool HasCellStyle
        {
            get { return _cellStyle != null; }
        }

        /// <summary>
        /// Raw setters used by the collection's Insert and Delete, which rebuild the vector map
        /// afterwards.
        /// </summary>
        internal int StartNumberInt
        {
            get { return _position; }
            set { _position = value; }
        }
        internal int CountInt
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// Copies flags, split settings and style contents, but not position, count or owner; the
        /// collection's AssignFrom supplies those through the constructor before calling this.
        /// </summary>
        public void AssignFrom(TableVectorGroup source)
        {
            this._flags = source._flags;
            this._minVectorsAfter = source._minVectorsAfter;
            this._minVectorsBefore = source._minVectorsBefore;
            this._splitBehavior = source._splitBehavior;
            // В отличие от нативного выполнения, мы делаем клон, потому что не хотим чтобы 
            // у нас стили-наследники оказались переплетены со стилями исходного документа
            if (source._style != null)
                this.Style.AssignNonInheritedFrom(source.Style);
            else
                _style = null;
            if (source._cellStyle != null)
                this.CellStyle.AssignNonInheritedFrom(source.CellStyle);
            else
                _cellStyle = null;
        }

        public TableVectorGroupCollection Owner
        {
            get { return _owner; }
        }
        /// <summary>
        /// Reached through the owner collection, so a group without an owner throws here.
        /// </summary>
        public RenderTable Table
        {
            get { return _owner.Table; }
        }

        // vector group info

        public int Position
        {
            get { return _position; }
        }
        public int Count
        {
            get { return _count; }
        }
        /// <summary>
        /// Inclusive index of the last vector: position 3 with count 4 gives 6; a count of 0 would
        /// give position minus one.
        /// </summary>
        public int LastPosition
        {
            get { return _position + _count - 1; }
        }

        // splitting behavior of the group

        public SplitBehaviorEnum SplitBehavior
        {
            get { return _splitBehavior; }
            set { _splitBehavior = value; }
        }
        [Obsolete("Use SplitBehavior instead")]
        public bool CanSplit
        {
            get 
            {
                // Three behaviors count as splittable; setting true maps to SplitIfNeeded and
                // false to Never, so reading back after setting true gives true.
                return _splitBehavior == SplitBehaviorEnum.SplitIfLarge ||
                    _splitBehavior == SplitBehaviorEnum.SplitIfNeeded ||
                    _splitBehavior == SplitBehaviorEnum.SplitNewPage;
            }
            set
            {
                _splitBehavior = value ? SplitBehaviorEnum.SplitIfNeeded : SplitBehaviorEnum.Never;
            }
        }

        //

        public bool PageHeader
        {
            get { return (_flags & c_flgPageHeader) != 0; }
            set
            {
                // Acts only on a change, so setting true again on the current page header doesn't
                // find this group in the owner and throw.
                if (PageHeader != value)
                {
                    // Only one group per collection may be the page header: since this group
                    // doesn't have the flag yet, any group found is another one. Turning the flag
                    // on needs an owner.
                    if (value && _owner.GetPageHeader() != null)
                        throw new Exception("Page header already defined.");
                    ConversionHelpers.SetFlag(ref _flags, c_flgPageHeader, value);
                }
            }
        }
        public bool PageFooter
        {
            get { return (_flags & c_flgPageFooter) != 0; }
            set
            {
                if (PageFooter != value)
                {
                    // Same one-per-collection rule as PageHeader, for the page footer.
                    if (value && _owner.GetPageFooter() != null)
                        throw new Exception("Page footer already defined.");
                    ConversionHelpers.SetFlag(ref _flags, c_flgPageFooter, value);
                }
            }
        }
        public bool ColumnHeader
        {
            get { return (_flags & c_flgColumnHeader) != 0; }
            set
            {
                if (ColumnHeader != value)
                {
                    // Same one-per-collection rule, for the column header.
                    if (value && _owner.GetColumnHeader() != null)
                        throw new Exception("Column header already defined.");
                    ConversionHelpers.SetFlag(ref _flags, c_flgColumnHeader, value);
                }
            }
        }
        public bool ColumnFooter
        {
            get { return (_flags & c_flgColumnFooter) != 0; }
            set
            {
                if (ColumnFooter != value)
                {
                    // Same one-per-collection rule, for the column footer.
                    if (value && _owner.GetColumnFooter() != null)
                        throw new Exception("Column footer already defined.");
                    ConversionHelpers.SetFlag(ref _flags, c_flgColumnFooter, value);
                }
            }
        }

        //

        public TableHeaderEnum Header
        {
            get 
            {
                // Combines the page and column header bits into one enum value; a group holding
                // both roles returns Page | Column.
                TableHeaderEnum header = TableHeaderEnum.None;
                if (this.PageHeader)
                    header |= TableHeaderEnum.Page;
                if (this.ColumnHeader)
                    header |= TableHeaderEnum.Column;
                return header;
            }
            set
            {
                // The page flag is applied before the column flag, so if the column setter throws
                // because another group is already column header, the page change has already
                // taken effect.
                this.PageHeader = (value & TableHeaderEnum.Page) != 0;
                this.ColumnHeader = (value & TableHeaderEnum.Column) != 0;
            }
        }
        public TableFooterEnum Footer
        {
            get
            {
                TableFooterEnum footer = TableFooterEnum.None;
                if (this.PageFooter)
                    footer |= TableFooterEnum.Page;
                if (this.ColumnFooter)
                    footer |= TableFooterEnum.Column;
                return footer;
            }
            set
            {
                // Same order as Header: page first, then column, with the same partial effect if
                // the second setter throws.
                this.PageFooter = (value & TableFooterEnum.Page) != 0;
                this.ColumnFooter = (value & TableFooterEnum.Column) != 0;
            }
        }

        // limitation of the group when its printed on the page
        //
        public int MinVectorsBefore
        {
            // No range check is made; both minimums are stored as given.
            get { return _minVectorsBefore; }
            set { _minVectorsBefore = value; }
        }
        public int MinVectorsAfter
        {
            get { return _minVectorsAfter; }
            set { _minVectorsAfter = value; }
        }

        // style
        //
        public Style Style
        {
            get
            {
                // Created on first read with this group as owner, which makes HasStyle true from
                // then on.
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
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use Position instead.")]
        public int StartNumber
        {
            get
            {
                return _position;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use LastPosition instead.")]
        public int LastNumber
        {
            get
            {
                return LastPosition;
            }
        }

        // IComparable

        int IComparable.CompareTo(object obj)
        {
            // Accepts either another group or a Point whose X is a start position and Y a count,
            // which is the key FindGroup and the position indexer pass to FindPosition.
            Point position;
            TableVectorGroup g = obj as TableVectorGroup;
            if (g != null)
                position = new Point(g._position, g._count);
            else
                position = (Point)obj;
            // Orders by start ascending, then by count descending. With equal starts, comparing
            // this count 2 against a key count 5 gives 5 - 2 = 3, so the shorter group sorts after
            // the longer one.
            int res = this._position - position.X;
            if (res == 0)
                res = position.Y - this._count;
            return res;
        }

        // IStyleOwner

        object IStyleOwner.GetProp(int propKey, PropertyContext context)
        {
            // A group supplies no property values of its own; all three lookups return null.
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
            // The table is the ambient parent, which also means this getter needs an owner.
            get { return this.Table; }
        }
        // Dictionary of the style, serialized to.
        //
        Dictionary IStyleOwner.Dictionary
        {
            // The group's styles use the table's dictionary, reached through the table's own
            // IStyleOwner implementation.
            get { return ((IStyleOwner)this.Table).Dictionary; }
        }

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

    // a stack of groups, ordered by start numbers
    //
    [ClassSerialization(true)]
    internal class TableVectorGroupCollection : FastList, IDesignTimeParent
    {
        // owner of the collection
        //
        private TableVectorCollection _vectors;

        #region cache

        // vector-to-groups cache
        //
        private Cache _cache = new Cache();

        // cache implementation class, 
        // it's the group list, containing vectors from the given position
        //
        private class Cache : Dictionary<int, System.Collections.Generic.List<TableVectorGroup>>
        {
            /// <summary>
            /// Returns null rather than an empty list when no group covers the vector, and never
            /// adds an entry.
            /// </summary>
            public System.Collections.Generic.List<TableVectorGroup> GetGroups(int vector)
            {
                System.Collections.Generic.List<TableVectorGroup> list;
                if (!TryGetValue(vector, out list))
                    return null;
                return list;
            }
            /// <summary>
            /// Creates and stores an empty list the first time a vector is seen.
            /// </summary>
            public System.Collections.Generic.List<TableVectorGroup> GetOrAddGroups(int vector)
            {
                System.Collections.Generic.List<TableVectorGroup> list;
                if (TryGetValue(vector, out list))
                    return list;
                list = new System.Collections.Generic.List<TableVectorGroup>();
                Add(vector, list);
                return list;
            }
            public void AddGroup(TableVectorGroup group)
            {
                // Registers the group under every vector it covers, from Position to LastPosition.
                for (int i = 0; i < group.Count; i++)
                {
                    System.Collections.Generic.List<TableVectorGroup> list = GetOrAddGroups(group.Position + i);
                    int j = 0;
                    // Each list stays ordered by count ascending, and a new group goes after
                    // groups of equal or smaller count. A group of 3 lands between existing counts
                    // 2 and 5, so narrower groups are consulted first.
                    for (; j < list.Count && list[j].Count <= group.Count; j++);
                    list.Insert(j, group);
                }
            }
        }

        #endregion

        //

        // ctor
        //
        internal TableVectorGroupCollection()
        {
        }
        // ctor
        //
        internal TableVectorGroupCollection(TableVectorCollection vectors)
        {
            // The vector collection supplies the table through its Owner.
            _vectors = vectors;
        }

        //

        internal void BuildCache()
        {
            // Rebuilds the whole map from scratch. Iterating from the last item means that, among
            // groups of equal count over one vector, the one with the higher index ends up first
            // in that vector's list.
            _cache.Clear();
            for (int i = Items.Count - 1; i >= 0; i--)
                _cache.AddGroup(this[i]);
        }

        // someone is deleting vectors from the vector collection
        //
        internal void Delete(int position, int count)
        {
            // Adjusts groups for removing count vectors starting at position; last is one past the
            // removed range. Example: position 2, count 3 removes 2 to 4, and last is 5.
            int last = position + count;

            int i = 0;
            while (i < Items.Count)
            {
                TableVectorGroup group = this[i];
                // before the range
                if (group.Position < position)
                {
                    // intersect with the range
                    if (group.LastPosition >= position)
                    {
                        // A group starting before the range either loses its tail, when it ends
                        // inside the range, or shrinks by the whole count, when it spans past it.
                        // With range 2 to 4, group 0 to 3 keeps count 2, and group 0 to 7 goes
                        // from 8 to 5 vectors.
                        if (group.LastPosition < last)
                            // overlapping the end of the range
                            // P            X
                            // GGGGGGGGG
                            //     RRRRRR
                            group.CountInt = position - group.Position;
                        else // P            X
                            // GGGGGGGGGGGGG
                            //     RRRRRR
                            group.CountInt -= count;
                    }
                    // else
                    //      P            X
                    // GGG
                    //      RRRRRRR
                    // after the range
                }
                else
                {
                    // intersect with the range
                    if (group.Position < last)
                    {
                        // A group starting inside the range keeps only its part after the range,
                        // moved to position. With range 2 to 4, group 3 to 7 keeps 5 to 7, so its
                        // count is 7 - 5 + 1 = 3, now starting at 2.
                        if (group.LastPosition >= last)
                        {
                            // overlapping the start of the range
                            //          P            X
                            //          GGGGGGGGGGGG
                            //     RRRRRR
                            group.CountInt = group.LastPosition - last + 1;
                            group.StartNumberInt = position;
                        }
                        else
                        {
                            //          P            
                            //          GGGGGGGGG
                            //     RRRRRRRRRRRRRRRRRRRRRRR
                            Items.RemoveAt(i);
                            // The group lies wholly within the range and is removed; i isn't
                            // advanced because the next group slid into slot i.
                            continue;
                        }
                    }
                    else // after the range
                        //                    P
                        //                    GGGGGGG
                        //     RRRRRRR
                        group.StartNumberInt -= count;
                }
                i++;
            }
            // Positions and counts were changed in place, so the vector map is rebuilt from all
            // remaining groups.
            BuildCache();
        }
        // someone is inserting vectors into the vector collection
        //
        internal void Insert(int position, int count)
        {
            // Groups ending before position are untouched; a group straddling position grows, and
            // one starting at or after it moves. Example inserting 2 at 4: group 2 to 5 becomes 2
            // to 7, and group 4 to 6 becomes 6 to 8.
            foreach (TableVectorGroup group in Items)
            {
                if (group.LastPosition >= position)
                {
                    if (group.Position < position)
                        group.CountInt += count;
                    else
                        group.StartNumberInt += count;
                }
            }
            BuildCache();
        }

        //

        // get pretty easiest node props, defined in groups, when position is delivered
        //
        internal object GetPropValueNoDefTable(int position, int propKey, PropertyContext context)
        {
            // Uses the vector map, so it sees groups as of the last map update. Groups are tried
            // from narrowest to widest, and the first non-null value wins; groups without a style
            // are skipped without creating one.
            System.Collections.Generic.List<TableVectorGroup> groups = _cache.GetGroups(position);
            if (groups == null)
                return null;
            foreach (TableVectorGroup group in groups)
                if (group.HasStyle)
                {
                    object val = group.Style.GetPropValueNoDefTable(propKey, context);
                    if (val != null)
                        return val;
                }
            return null;
        }
        internal object GetPropValueNoDefTableFromCellStyle(int position, int propKey, PropertyContext context)
        {
            // Same search as above, but over cell styles.
            System.Collections.Generic.List<TableVectorGroup> groups = _cache.GetGroups(position);
            if (groups == null)
                return null;
            foreach (TableVectorGroup group in groups)
                if (group.HasCellStyle)
                {
                    object val = group.CellStyle.GetPropValueNoDefTable(propKey, context);
                    if (val != null)
                        return val;
                }
            return null;
        }

        //

        // how many groups we have
        //
        internal int Count
        {
            get { return Items.Count; }
        }
        // Nick groups by numbers
        //
        internal TableVectorGroup this[int index]
        {
            // Index into the stored list of groups, not a vector position.
            get { return (TableVectorGroup)Items[index]; }
        }
        /// <summary>
        /// Rebuilds from source: each copy gets this collection as owner plus the source's position
        /// and count, then copies settings and styles.
        /// </summary>
        public void AssignFrom(TableVectorGroupCollection source)
        {
            this.Clear();
            foreach (TableVectorGroup group in source)
            {
                TableVectorGroup gr = new TableVectorGroup(this, group.Position, group.Count);
                gr.AssignFrom(group);
                Items.Add(gr);
            }
        }

        // get page header
        //
        public TableVectorGroup GetPageHeader()
        {
            // Returns the first group with the page header bit, or null; the property setters
            // allow at most one such group.
            foreach (TableVectorGroup group in Items)
                if (group.PageHeader)
                    return group;
            return null;
        }
        // get column header
        //
        public TableVectorGroup GetColumnHeader()
        {
            foreach (TableVectorGroup group in Items)
                if (group.ColumnHeader)
                    return group;
            return null;
        }
        // get page footer
        //
        public TableVectorGroup GetPageFooter()
        {
            foreach (TableVectorGroup group in Items)
                if (group.PageFooter)
                    return group;
            return null;
        }
        // get column footer
        //
        public TableVectorGroup GetColumnFooter()
        {
            foreach (TableVectorGroup group in Items)
                if (group.ColumnFooter)
                    return group;
            return null;
        }

        // return the next to last displayed vector
        //
        public int GetBound()
        {
            // Starts at -1 so an empty collection yields 0 after the increment. Example: groups
            // ending at 4 and 7 give 8, one past the last grouped vector.
            int bound = -1;
            foreach (TableVectorGroup group in Items)
                bound = Math.Max(bound, group.LastPosition);
            // it's bottom margin
            bound++;
            return bound;
        }
        // find group which start and length are the same
        //
        public TableVectorGroup FindGroup(int position, int count)
        {
            Point pt = new Point(position, count);
            int index;
            // Matches both start and count exactly; a group with the same start but another count
            // is not returned.
            if (FindPosition(pt, out index))
                return (TableVectorGroup)Items[index];
            return null;
        }
        // find all groups around some position
        //
        public ArrayList FindGroupsAtPos(int position)
        {
            // Returns null when there are no groups, but an empty list when groups exist and none
            // covers position; scans every group rather than the vector map.
            if (Items.Count == 0)
                return null;
            ArrayList groups = new ArrayList();
            foreach (TableVectorGroup group in Items)
                if (group.Position <= position && group.LastPosition >= position)
                    groups.Add(group);
            return groups;
        }

        //

        // the owner
        //
        public RenderTable Table
        {
            // Needs the vector collection given to the constructor; the parameterless constructor
            // leaves it null.
            get { return _vectors.Owner; }
        }

        //

        // create a new group with the specified parameters
        //
        public TableVectorGroup this[int position, int count]
        {
            get
            {
                // Non-positive counts are rejected before any lookup.
                if (count <= 0)
                    throw new ArgumentException();
                int i;
                // An existing group with the same start and count is returned as is; otherwise i
                // is the slot FindPosition reports, where the new group is inserted.
                if (FindPosition(new Point(position, count), out i))
                    return this[i];
                TableVectorGroup group = new TableVectorGroup(this, position, count);
                Items.Insert(i, group);
                // The new group is added to the map incrementally instead of rebuilding it.
                _cache.AddGroup(group);
                return group;
            }
        }

        // IDesignTimeParent

        void IDesignTimeParent.SetParent(object parent)
        {
        }
        void IDesignTimeParent.AfterDeserialization(DocumentWriterBase serializer)
        {
            // Groups loaded by deserialization are not yet in the vector map, so it is rebuilt
            // here.
            BuildCache();
        } 
        string IDesignTimeParent.Text
        {
            // No text is exposed, and assignments are ignored.
            get { return null; }
            set { }
        }
    }
}
