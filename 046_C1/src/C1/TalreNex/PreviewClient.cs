/*
 * Defines a table of contents as a document object tree. The file has four types: a list of tab
 * stops, an abstract base for text-bearing render objects that owns such a list, a TOC container,
 * and the TOC entries. RenderToc.AddItem builds each RenderTocItem, attaches it to the TOC through
 * the item constructor, and encodes its nesting level as a left-spacing style value of
 * LevelSpacing × (level − 1). RenderTocItem.Level reads that margin back by dividing it by the
 * parent TOC's LevelSpacing. Both object types take part in native serialization by writing and
 * reading their own numbered property ids, then handing every other id to the base class.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using C1.TalreNex;
using C1.TalreNex.Serialization;
using System.Collections.Generic;
using C1.Win;

namespace C1.TalreNex
{
    /// <summary>
    /// Typed wrapper over CollectionBase that stores TabPosition objects in insertion order and
    /// allows duplicates.
    /// </summary>
    internal class TabPositionCollection : CollectionBase
    {
        // methods
        public int Add(Unit tabPosition)
        {
            // Wraps the unit in a TabPosition and goes through Add(TabPosition), so the returned
            // value is the index of the new entry.
            return Add(new TabPosition(tabPosition));
        }

        public int Add(Unit tabPosition, TabAlignmentEnum tabAlignment)
        {
            return Add(new TabPosition(tabPosition, tabAlignment));
        }

        /// <summary>
        /// Unlike the shorter overloads, this one adds straight to InnerList; the result is the
        /// same index either way.
        /// </summary>
        public int Add(Unit tabPosition, TabAlignmentEnum tabAlignment, char fillChar)
        {
            return InnerList.Add(new TabPosition(tabPosition, tabAlignment, fillChar));
        }

        public int Add(TabPosition tabPosition)
        {
            // InnerList is the backing ArrayList, so CollectionBase's OnInsert/OnValidate hooks
            // are not invoked here.
            return InnerList.Add(tabPosition);
        }

        public void Insert(int index, TabPosition tabPosition)
        {
            InnerList.Insert(index, tabPosition);
        }

        public void Remove(TabPosition tabPosition)
        {
            // ArrayList.Remove drops only the first entry equal to the argument and does nothing
            // if there is no such entry.
            InnerList.Remove(tabPosition);
        }

        public int IndexOf(TabPosition tabPosition)
        {
            // Returns -1 when the tab position is not in the list.
            return InnerList.IndexOf(tabPosition);
        }

        // properties

        public TabPosition this[int index]
        {
            // Casts on read; entries placed through this class's methods are always TabPosition.
            get { return (TabPosition)InnerList[index]; }
            set { InnerList[index] = value; }
        }
    }

    /// <summary>
    /// Base class for all render objects containing paragraphs - whose text is written by <see cref="RenderParagraph"/> class: paragraph, header, footer, table cell.
    /// </summary>
    internal abstract class RenderTextBase : RenderObject
    {
        #region props

        /// <summary>
        /// Created lazily by the TabPositions getter; null and an empty list both mean "no tab
        /// stops" to HasTabPositions.
        /// </summary>
        private TabPositionCollection _tabPositions;

        /// <summary>
        /// Hides the base class's constant so that this class's native property ids start at 1001;
        /// RenderToc hides it again with 2001.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal new const int c_pidFirst = 1001;

        /// <summary>
        /// Native serialization id under which the tab stop list is written and recognized on read.
        /// </summary>
        private const int c_pidTabPositions = c_pidFirst;
        #endregion props

        #region ctor


        public RenderTextBase() : this(null)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public RenderTextBase(C1PrintDocument document) : base(document)
        {
        }

        #endregion ctor

        #region object model

        /// <summary>
        /// The base writes its own properties first; the tab stops follow under their own id.
        /// </summary>
        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            writer.WriteListField(c_pidTabPositions, _tabPositions, ObjectCollectionSerializer.Instance, false);
        }

        /// <summary>
        /// Called once per stored property. Only the tab stop id is handled here, and the current
        /// list (possibly null) is passed to ReadObject. Every other id goes to the base class.
        /// </summary>
        internal override void NS_DeserializeProp(NativeReader reader)
        {
            if (reader.Position == c_pidTabPositions)
            {
                _tabPositions = (TabPositionCollection)reader.ReadObject(_tabPositions, ObjectCollectionSerializer.Instance, typeof(TabPositionCollection));
                return;
            }
            base.NS_DeserializeProp(reader);
        }

        /// <summary>
        /// Designer-style ShouldSerialize hook: it returns false for a collection the getter
        /// created but left empty, so that collection is not persisted.
        /// </summary>
        protected bool ShouldSerializeTabPositions()
        {
            return HasTabPositions;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override int GetDefaultFlags()
        {
            // Adds the lowest flag bit to the base defaults; RenderToc ORs in the same bit.
            return base.GetDefaultFlags() | 1;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override SplitBehaviorEnum GetDefaultSplitVertBehavior()
        {
            // By default, text objects may be split across pages vertically when they don't fit.
            return SplitBehaviorEnum.SplitIfNeeded;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Unit GetDefaultWidth()
        {
            // The default width is the parent's width rather than an absolute size.
            return new Unit(LengthRef.Predefined.ParentWidth);
        }

        /// <summary>
        /// After the base copy, tab stops are copied only when the source is also a RenderTextBase;
        /// for any other source they stay as they were.
        /// </summary>
        public override void AssignFrom(RenderObject source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignName, bool assignStyle)
        {
            base.AssignFrom(source, assignDataBinding, assignChildren, assignAnchors, assignHyperlink, assignName, assignStyle);

            RenderTextBase targSrc = source as RenderTextBase;
            if (targSrc != null)
            {
                // Each source tab stop is copied into a new TabPosition with the same position,
                // alignment and fill char, so the two objects never share entries. Clear goes
                // through the getter, which creates the list if needed.
                if (targSrc._tabPositions != null)
                {
                    TabPositions.Clear();
                    foreach (TabPosition tabPos in targSrc._tabPositions)
                    {
                        TabPositions.Add(new TabPosition(tabPos.Position, tabPos.Alignment, tabPos.FillChar));
                    }
                }
                else
                {
                    // A source without a list leaves this object without one too, so
                    // HasTabPositions becomes false.
                    _tabPositions = null;
                }
            }
        }
        #endregion Object Model

        #region public

        [XmlElement("TabPositions")]
        [SerializationType(C1TypeSerializationEnum.Content)]
        public TabPositionCollection TabPositions
        {
            // Lazy creation means reading this property always yields a list, even for objects
            // that had no tab stops.
            get
            {
                if (_tabPositions == null)
                {
                    _tabPositions = new TabPositionCollection();
                }
                return _tabPositions;
            }
        }

        /// <summary>
        /// Does the render text object has a text?
        /// </summary>
        public abstract bool HasText { get; }

        /// <summary>
        /// What is the text length of the render text object?
        /// </summary>
        public abstract int TextLength { get; }

        /// <summary>
        /// Checks the field directly so the lazy getter doesn't create an empty list just to answer
        /// the question.
        /// </summary>
        public bool HasTabPositions
        {
            get
            {
                return (_tabPositions != null && _tabPositions.Count > 0);
            }
        }

        #endregion public
    }

    /// <summary>
    /// Item object of Table Of Content. Rendered by <see cref="RenderToc"/>. Is a text-based object - see <see cref="RenderTextBase"/> for info.
    /// </summary>
    internal class RenderTocItem : RenderParagraph
    {
        /// <summary>
        /// Parameterless form: the item gets no document and no parent until it is added to a
        /// RenderToc.
        /// </summary>
        public RenderTocItem()
            : base()
        {
        }

        /// <summary>
        /// Takes the document from the TOC and adds itself to the TOC's children, which is how
        /// RenderToc.AddItem attaches new entries.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public RenderTocItem(RenderToc renderToc)
            : base(renderToc.Document)
        {
            renderToc.Children.Add(this);
        }

        /// <summary>
        /// The base runs first. Then any non-null parent that isn't a RenderToc is rejected with an
        /// exception. A null parent passes the check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override void OnParentAdd(RenderObject parent)
        {
            base.OnParentAdd(parent);

            if (parent != null && ((parent as RenderToc) == null))
            {
                throw new Exception(
                    string.Format("The [{0}] object can't be a parent for RenderTocItem. Only RenderToc can contains the RenderTocItem.",
                    parent.GetType().Name));
            }
        }

        /// <summary>
        /// Pointer to a parent RenderToc object.
        /// </summary>
        public RenderToc RenderToc
        {
            get
            {
                // Null when the item has no parent or its parent is not a RenderToc.
                return Parent as RenderToc;
            }
        }

        public override bool HasText
        {
            get
            {
                // An item with empty content still counts as having text if its TOC shows page
                // numbers.
                return HasContent || ( RenderToc != null && RenderToc.ShowPageNumbers);
            }
        }

        public override int TextLength
        {
            get
            {
                // Adds 3, the length of the three-character literal, to the base paragraph's
                // length.
                return base.TextLength + "???".Length;
            }
        }

        /// <summary>
        /// Item level. One is default value - item with no indentation.
        /// </summary>
        public int Level
        {
            get
            {
                // The level is stored only as the left-spacing style value; when that value is
                // absent the item is at level 1.
                LengthAbs margin = (LengthAbs)Style.GetPropValue(C1.TalreNex.Style.c_propSpacingLeft, null);
                if (margin == null)
                {
                    return 1;
                }

                // Needs a RenderToc parent from this point on. LevelSpacing must also be an
                // absolute length, because of the LengthAbs cast.
                LengthAbs spacing = (LengthAbs)RenderToc.LevelSpacing.AsUnit;

                // Both lengths are converted to inches at the document's DPI, so spacing and
                // margin given in different units can be compared.
                double m1 = ConversionHelpers.ConvertUnits(spacing.Value, spacing.Units, UnitTypeEnum.Inch, Document.Dpi, Document.Dpi);
                double m2 = ConversionHelpers.ConvertUnits(margin.Value, margin.Units, UnitTypeEnum.Inch, Document.Dpi, Document.Dpi);

                // A margin smaller than one spacing step, zero or negative included, reads as
                // level 1.
                if (m2 < m1)
                {
                    return 1;
                }
                // Truncating division plus one. With 10 mm spacing, a 20 mm margin gives 2 + 1 =
                // 3, and a 25 mm margin gives (int)2.5 + 1 = 3 as well.
                return (int)(m2 / m1) + 1;
            }
            set
            {
                // Level 1 removes the style value instead of storing a zero margin, matching the
                // getter's null-means-1 rule.
                if (value == 1)
                {
                    Style.SetPropValue(C1.TalreNex.Style.c_propSpacingLeft, null);
                    return;
                }

                LengthAbs spacing = (LengthAbs)RenderToc.LevelSpacing.AsUnit;

                // The margin is spacing × (level − 1), in the spacing's own units. Level 3 with 10
                // mm spacing stores 20 mm, which the getter reads back as 3. Level 0 stores −10
                // mm, which the getter reads as 1.
                Style.SetPropValue(C1.TalreNex.Style.c_propSpacingLeft, new LengthAbs(spacing.Value * (value - 1d), spacing.Units));

            }
        }
    }


    /// <summary>
    /// Table Of Content (TOC) - a list of any objects of the document.
    /// </summary>
    internal class RenderToc : RenderArea
    {
        #region fields

        #region obsolete

        /// <summary>
        /// Per-TOC indent step used by AddItem and by RenderTocItem.Level. It is set to
        /// c_DefLevelSpacing in InitRenderObject.
        /// </summary>
        [XmlAttribute("LevelSpacing")]
        private Unit _levelSpacing;

        /// <summary>
        /// Character stored for the TOC, exposed through FillChar; the field initializer sets the
        /// default '.'.
        /// </summary>
        [XmlAttribute("FillChar")]
        [DefaultValue(c_DefFillChar)]
        private char _fillChar = c_DefFillChar;

        #endregion obsolete
        #endregion fields

        #region props

        /// <summary>
        /// Hides the inherited id base, so RenderToc's native property ids are 2001 and up.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal new const int c_pidFirst = 2001;

        #region obsolete
        /// <summary>
        /// Native ids 2001 (fill char) and 2002 (level spacing).
        /// </summary>
        private const int c_pidFillChar = c_pidFirst;
        private const int c_pidLevelSpacing = c_pidFirst + 1;
        #endregion obsolete

        /// <summary>
        /// Default indent of 10 mm per level. Serialization compares against it to decide whether
        /// level spacing is written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Unit c_DefLevelSpacing = new Unit(10, UnitTypeEnum.Mm);

        /// <summary>
        /// Bits stored through the base HasFlag/SetFlag, backing ShowPageNumbers,
        /// PageNumbersAtRight and LinksOnPageNumbersOnly.
        /// </summary>
        internal const int c_flgShowPageNumbers = 0x0010;          // flag: show page numbers for TOC items
        internal const int c_flgPageNumbersAtRight = 0x0020;          // flag: page number is at the right side of TOC item
        internal const int c_flgLinksOnPageNumbersOnly = 0x0040;          // flag: any HREF links are only for page numbers

        /// <summary>
        /// The bit just above the three TOC flags.
        /// </summary>
        internal const int c_flgRenderTocMax = 0x0080;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const char c_DefFillChar = '.';


        #endregion props

        #region ctor

        public RenderToc() : this(null)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public RenderToc(C1PrintDocument document) : base(document)
        {
        }
        #endregion ctor

        #region object model

        /// <summary>
        /// Each field is written only when it differs from its default, so a TOC with default
        /// settings adds nothing after the base properties.
        /// </summary>
        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);

            writer.WriteCharFieldIfChanged(c_pidFillChar, _fillChar, c_DefFillChar);
            writer.WriteSerializableFieldIfChanged(c_pidLevelSpacing, _levelSpacing, c_DefLevelSpacing);
        }

        /// <summary>
        /// Ids not belonging to RenderToc fall through to the base class; a field that was never
        /// written keeps its default.
        /// </summary>
        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch (reader.Position)
            {
                case c_pidFillChar:
                    _fillChar = reader.ReadChar();
                    break;
                case c_pidLevelSpacing:
                    reader.ReadSerializable(ref _levelSpacing);
                    break;
                default:
                    base.NS_DeserializeProp(reader);
                    break;
            }
        }

        /// <summary>
        /// Designer hook: level spacing is persisted only when it differs from the 10 mm default.
        /// </summary>
        protected bool ShouldSerializeLevelSpacing()
        {
            return (!_levelSpacing.Equals(c_DefLevelSpacing));
        }


        /// <summary>
        /// Creates an empty RenderToc bound to the same document.
        /// </summary>
        protected override RenderObject CreateSame()
        {
            // now pass a reference to current object's document - for a lack of something else

            return new RenderToc(Document);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void InitRenderObject()
        {
            base.InitRenderObject();
            // Resets the indent step to the default, so a TOC that never sets LevelSpacing indents
            // by 10 mm per level.
            _levelSpacing = c_DefLevelSpacing;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override int GetDefaultFlags()
        {
            // By default, TOCs show page numbers on the right of each item; LinksOnPageNumbersOnly
            // starts off.
            return base.GetDefaultFlags() | c_flgShowPageNumbers | c_flgPageNumbersAtRight | 1;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override SplitBehaviorEnum GetDefaultSplitVertBehavior()
        {
            return SplitBehaviorEnum.SplitIfNeeded;
        }

        /// <summary>
        /// Called when the toc item is added to the TOC.
        /// </summary>
        /// <param name="child"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override void OnChildAdd(RenderObject child)
        {
            // Adds no behavior of its own; the parent check is done on the item side in
            // RenderTocItem.OnParentAdd.
            base.OnChildAdd(child);
        }

        /// <summary>
        /// Besides what the base copies, only the fill char and level spacing are copied, and only
        /// from another RenderToc.
        /// </summary>
        public override void AssignFrom(RenderObject source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignName, bool assignStyle)
        {
            base.AssignFrom(source, assignDataBinding, assignChildren, assignAnchors, assignHyperlink, assignName, assignStyle);

            RenderToc targSrc = source as RenderToc;
            if (targSrc != null)
            {
                _fillChar = targSrc._fillChar;
                _levelSpacing = targSrc._levelSpacing;
            }
        }

        #endregion Object Model

        #region add methods

        public RenderTocItem AddItem(string text, C1Hyperlink hyperlink)
        {
            return AddItem(text, hyperlink, 1);
        }

        public RenderTocItem AddItem(string text, C1Hyperlink hyperlink, int level)
        {
            // The constructor attaches the item to this TOC, so the item is already a child when
            // its text and link are set.
            RenderTocItem item = new RenderTocItem(this);
            item.Content.AddText(text);
            item.Hyperlink = hyperlink;
            // Levels 1 and below get no spacing value, so RenderTocItem.Level reads them as 1.
            // Higher levels use the same formula as the Level setter: level 4 with 10 mm spacing
            // stores 30 mm.
            if (level > 1)
            {
                item.Style.SetPropValue(C1.TalreNex.Style.c_propSpacingLeft,
                    new LengthAbs(_levelSpacing.Value * (level - 1), _levelSpacing.Units));
            }
            return item;
        }

        /// <summary>
        /// A page-number overload: the number becomes a page link target, and the item goes in at
        /// level 1.
        /// </summary>
        public RenderTocItem AddItem(string text, int pageNo)
        {
            return AddItem(text, new C1Hyperlink(new C1LinkTargetPage(pageNo)));
        }

        public RenderTocItem AddItem(string text, int pageNo, int level)
        {
            return AddItem(text, new C1Hyperlink(new C1LinkTargetPage(pageNo)), level);
        }

        /// <summary>
        /// Links to a location in the document given by a render object; the ParagraphObject
        /// overloads below do the same for a paragraph object.
        /// </summary>
        public RenderTocItem AddItem(string text, RenderObject target)
        {
            return AddItem(text, target, 1);
        }

        public RenderTocItem AddItem(string text, RenderObject target, int level)
        {
            return AddItem(text, new C1Hyperlink(new C1LinkTargetDocumentLocation(target)), level);
        }

        public RenderTocItem AddItem(string text, ParagraphObject target)
        {
            return AddItem(text, target, 1);
        }

        public RenderTocItem AddItem(string text, ParagraphObject target, int level)
        {
            return AddItem(text, new C1Hyperlink(new C1LinkTargetDocumentLocation(target)), level);
        }

        #endregion add methods

        #region public

        /// <summary>
        /// Are the page numbers drawn for the toc items?
        /// </summary>
        public bool ShowPageNumbers
        {
            // Also read by RenderTocItem.HasText, where it makes an empty item count as having
            // text.
            get { return HasFlag(c_flgShowPageNumbers); }
            set { SetFlag(c_flgShowPageNumbers, value); }
        }

        /// <summary>
        /// Should the page numbers be shown at the left or at the right of the toc item?
        /// </summary>
        public bool PageNumbersAtRight
        {
            get { return HasFlag(RenderToc.c_flgPageNumbersAtRight); }
            set { SetFlag(RenderToc.c_flgPageNumbersAtRight, value); }
        }

        public bool LinksOnPageNumbersOnly
        {
            get { return HasFlag(RenderToc.c_flgLinksOnPageNumbersOnly); }
            set { SetFlag(RenderToc.c_flgLinksOnPageNumbersOnly, value); }
        }

        #region props

        /// <summary>
        /// Stored without any checks and written only when it differs from '.'.
        /// </summary>
        public char FillChar
        {
            get { return _fillChar; }
            set { _fillChar = value; }
        }

        /// <summary>
        /// Indentation added for each item level; only absolute units are accepted.
        /// </summary>
        public Unit LevelSpacing
        {
            get
            {
                return _levelSpacing;
            }
            set
            {
                // Rejects relative units. This keeps the LengthAbs cast in RenderTocItem.Level
                // valid for values set through this property.
                if (!value.IsAbs)
                {
                    throw new Exception(
                        string.Format("Only absolute units can be specified as LevelSpacing, [{0}] can't be used.", value.ToString()));
                }
                _levelSpacing = value;
            }
        }

        #endregion props
        #endregion public
    }
}
