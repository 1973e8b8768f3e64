/*
 * Parses the report-element tree of an RPL stream: sections, body areas, page headers and footers,
 * their element properties, and page content. ReportElementBase reads tagged children until the
 * 0xFE marker. It builds each child with the factory that the type's RecTable holds for that code,
 * then reads a ReportElementEnd made of an Int64 and a closing 0xFF. Section and PageContent_10_6
 * override that loop with their own grammar. ElementProperties splits values into shared and
 * non-shared record lists. Shared lists are registered with the reader by stream offset, and later
 * elements fetch them by a stored offset. GetChildInfo and GetChildren pair child records with
 * entries of the 0x10 Measurements child by counting element children.
 */
namespace C1.Win.SolteVex.RplReader.Recs
{
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Base for property blocks whose records come from a shared list, reusable across elements,
    /// and an optional per-element non-shared list.
    /// </summary>
    public abstract class ElementProperties : RplRec
    {
        #region 数据
        /// <summary>
        /// Marks a reference to shared properties stored elsewhere, as opposed to 0x00 for shared
        /// properties inline and 0x01 for non-shared ones.
        /// </summary>
        private const byte c_UseSharded = 0x02;
        private const byte c_Shared = 0x00;
        private const byte c_NonShared = 0x01;
        /// <summary>
        /// Holds -1 when the shared list was read inline, or else the offset taken from the 0x02
        /// reference.
        /// </summary>
        private long m_OffsetToShared;
        private RplRecs m_Shared;
        private RplRecs m_NonShared; 
        #endregion

        #region 属性
        protected abstract RecTable SharedTable { get; }
        /// <summary>
        /// Must return a new instance of the same concrete type; the reader gets it when resolving
        /// a 0x02 reference, and Read casts the result back to ElementProperties.
        /// </summary>
        protected abstract ElementProperties CreateSame();
        /// <summary>
        /// By default the non-shared block accepts the same codes as the shared block.
        /// </summary>
        protected virtual RecTable NonSharedTable
        {
            get
            {
                return SharedTable;
            }
        }
        #endregion

        #region 方法
        protected override void Read(RplReader rr)
        {
            // p0 is the reader position on entry. The shared list is registered under p0 - 1, one
            // byte before it, and a later 0x02 reference's Offset is looked up by the reader
            // against that registration.
            var p0 = rr.Offset;
            // Reads tagged sub-blocks in any order until a 0xFF byte. A block may end with Shared
            // or NonShared still null when its tag never appears, which is why every accessor
            // below checks for null.
            while (true)
            {
                var rec = rr.ReadByteValue();
                switch (rec)
                {
                    case 0xFF:
                        return;
                    case c_UseSharded:
                        {
                            var refUseShared = new UseSharedElementProperties();
                            refUseShared.ReadRec(rr);
                            m_OffsetToShared = refUseShared.Offset;
                            // The reader returns the properties registered at that offset, or
                            // reads them using the fresh instance from CreateSame. Only the shared
                            // list is taken from it; the other instance's non-shared list is not
                            // copied.
                            var same = (ElementProperties)rr.GetOrReadElementProperties(m_OffsetToShared, CreateSame());
                            m_Shared = same.m_Shared;
                            break;
                        }
                    case c_Shared:
                        m_OffsetToShared = -1;
                        m_Shared = new RplRecs();
                        // The 0xFF passed here is the same byte that also ends this outer loop.
                        ReadChildren(rr, m_Shared, SharedTable, 0xFF);
                        // Registers this instance after the shared list is filled, so a later 0x02
                        // reference to this position gets a complete list.
                        rr.AddElementProperties(p0 - 1, this);
                        break;
                    case c_NonShared:
                        m_NonShared = new RplRecs();
                        ReadChildren(rr, m_NonShared, NonSharedTable, 0xFF);
                        break;
                    default:
                        // Any tag other than 0xFF, 0x00, 0x01 or 0x02 stops parsing with the
                        // reader's unexpected-record exception.
                        throw RplReader.CreateUnexpectedRecordException(RecType, new byte[] { c_UseSharded, c_Shared, c_NonShared });
                }
            }
        }

        public RplRecs Shared
        {
            get
            {
                return m_Shared;
            }
        }

        public RplRecs NonShared
        {
            get
            {
                return m_NonShared;
            }
        }

        /// <summary>
        /// Searches only the shared list; it returns null when that list is absent, has no record
        /// with the code, or holds a record of another type.
        /// </summary>
        public ElementStyle GetSharedStyle(byte styleRecType)
        {
            if (Shared == null)
            {
                return null;
            }
            return Shared.FindByRecType(styleRecType) as ElementStyle;
        }

        /// <summary>
        /// Same as GetSharedStyle but searches only the non-shared list.
        /// </summary>
        public ElementStyle GetNonSharedStyle(byte styleRecType)
        {
            if (NonShared == null)
            {
                return null;
            }

            return NonShared.FindByRecType(styleRecType) as ElementStyle;
        }

        /// <summary>
        /// Non-shared records win over shared ones. A code present in both lists returns the
        /// non-shared record, and null means neither list holds the code.
        /// </summary>
        public RplRec GetChild(byte childRecType)
        {
            if (NonShared != null)
            {
                var child = NonShared.FindByRecType(childRecType);
                if (child != null)
                {
                    return child;
                }
            }
            if (Shared != null)
            {
                return Shared.FindByRecType(childRecType);
            }
            return null;
        }

        /// <summary>
        /// Looks in the non-shared list first, then the shared list, and returns defValue only when
        /// neither holds the code. If the non-shared record with the code is not an
        /// RplValueRec&lt;T&gt;, it throws at once rather than falling back to the shared list. For
        /// example, GetValue&lt;int&gt; on a code whose record holds another value type throws
        /// RplParsingException with the type name and code.
        /// </summary>
        public T GetValue<T>(byte childRecType, T defValue)
        {
            if (NonShared != null)
            {
                var child = NonShared.FindByRecType(childRecType);
                if (child != null)
                {
                    var value = child as RplValueRec<T>;
                    if (value == null)
                    {
                        throw new RplParsingException(
                            Strings.RplReaderValueNotExists, 
                            GetType().Name, childRecType);
                    }
                    return value.Value;
                }
            }

            if (Shared != null)
            {
                var child = Shared.FindByRecType(childRecType);
                if (child != null)
                {
                    var value = child as RplValueRec<T>;
                    if (value == null)
                    {
                        throw new RplParsingException(
                            Strings.RplReaderValueNotExists,
                            GetType().Name, childRecType);
                    }
                    return value.Value;
                }
            }
            return defValue;
        } 
        #endregion
    }

    /// <summary>
    /// Base for property blocks of section elements (body, header, footer), which share the ID,
    /// UniqueName and Style codes.
    /// </summary>
    public abstract class SectionElementProperties : ElementProperties
    {
        #region 数据
        public const byte c_ID = 0x01;
        public const byte c_Style = 0x06;
        public const byte c_UniqueName = 0x00;
        /// <summary>
        /// Codes this base registers: UniqueName 0x00, ID 0x01 and Style 0x06, with Style read as
        /// an ElementStyle. Subclasses either use it directly as SharedTable or add it to their own
        /// table.
        /// </summary>
        protected static readonly RecTable m_Table;
        #endregion

        #region ctor
        static SectionElementProperties()
        {
            m_Table = new RecTable();
            m_Table.Add(c_ID, () => new StringRec(), null);
            m_Table.Add(c_Style, () => new ElementStyle(), null);
            m_Table.Add(c_UniqueName, () => new StringRec(), null);
        } 
        #endregion
    }

    /// <summary>
    /// Pairs a child record with the Measurement entry that GetChildInfo or GetChildren matched to
    /// it.
    /// </summary>
    public class ChildInfo
    {
        public RplRec Child;
        public Measurement Measurement;
    }

    /// <summary>
    /// Base for body, header and footer elements; c_ElementProperties 0x0F is the code their own
    /// tables add for the properties block.
    /// </summary>
    public abstract class SectionElementBase : ReportElementBase
    {
        #region 数据
        public const byte c_ElementProperties = 0x0F;
        protected static readonly RecTable m_Table; 
        #endregion

        #region ctor
        static SectionElementBase()
        {
            // Report-item codes shared by the section elements: 0x07 RichTextBox, 0x08 Line, 0x09
            // Image, 0x0A Rectangle and 0x10 Measurements. Codes 0x0B to 0x0E and 0x15 map to
            // NotSupportedRec.
            m_Table = new RecTable();
            m_Table.Add(0x08, () => new Line(), null);
            m_Table.Add(0x09, () => new Image(), null);
            m_Table.Add(0x0A, () => new Rectangle(), null);
            m_Table.Add(0x07, () => new RichTextBox(), null);
            m_Table.Add(0x0B, () => new NotSupportedRec(), null);
            m_Table.Add(0x15, () => new NotSupportedRec(), null);
            m_Table.Add(0x0E, () => new NotSupportedRec(), null);
            m_Table.Add(0x0C, () => new NotSupportedRec(), null);
            m_Table.Add(0x0D, () => new NotSupportedRec(), null);
            m_Table.Add(0x10, () => new Measurements(), null);
        } 
        #endregion

        #region 方法
        /// <summary>
        /// Returns null when no 0x0F child was read or when it is not a SectionElementProperties.
        /// </summary>
        public SectionElementProperties GetProperties()
        {
            return Children.FindByRecType(c_ElementProperties) as SectionElementProperties;
        } 
        #endregion
    }

    public class BodyElementProperties : SectionElementProperties
    {
        #region 属性
        protected override ElementProperties CreateSame()
        {
            return new BodyElementProperties();
        }

        /// <summary>
        /// Body properties add no codes of their own, so both shared and non-shared blocks use only
        /// the base UniqueName, ID and Style codes.
        /// </summary>
        protected override RecTable SharedTable
        {
            get { return m_Table; }
        } 
        #endregion
    }

    public class BodyElement : SectionElementBase
    {
        #region 数据
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        /// <summary>
        /// Referencing m_Table runs SectionElementBase's static constructor first, so the item
        /// codes are registered before 0x0F is added.
        /// </summary>
        static BodyElement()
        {
            ChildTable = new RecTable();
            ChildTable.Add(m_Table);
            ChildTable.Add(c_ElementProperties, () => new BodyElementProperties(), null);
        } 
        #endregion

        #region 属性
        protected override RecTable Table
        {
            get
            {
                return ChildTable;
            }
        } 
        #endregion
    }

    /// <summary>
    /// Body area holds only the body element (0x06) and Measurements (0x10); it does not include
    /// the item codes from m_Table.
    /// </summary>
    public class BodyAreaElement : SectionElementBase
    {
        #region 数据
        public const byte c_BodyElement = 0x06;
        public static readonly RecTable ChildTable;

        #endregion

        #region ctor
        static BodyAreaElement()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_BodyElement, () => new BodyElement(), null);
            ChildTable.Add(0x10, () => new Measurements(), null);
        } 
        #endregion

        #region 属性

        protected override RecTable Table
        {
            get
            {
                return ChildTable;
            }
        } 
        #endregion
    }

    /// <summary>
    /// Footer properties add two ByteBool flags, 0x2C and 0x2F, stored with False, to the base
    /// codes.
    /// </summary>
    public class PageFooterElementProperties : SectionElementProperties
    {
        #region 数据
        public const byte c_PrintOnFirstPage = 0x2C;
        public const byte c_PrintBetweenSections = 0x2F;
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        /// <summary>
        /// The table built here serves as SharedTable and, through the base default, as
        /// NonSharedTable, so both blocks accept the flags.
        /// </summary>
        static PageFooterElementProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(m_Table);
            ChildTable.Add(c_PrintOnFirstPage, () => new EnumRec<ByteBool>(), ByteBool.False);
            ChildTable.Add(c_PrintBetweenSections, () => new EnumRec<ByteBool>(), ByteBool.False);
        } 
        #endregion

        #region 属性
       protected override ElementProperties CreateSame()
        {
            return new PageFooterElementProperties();
        }

        protected override RecTable SharedTable
        {
            get { return ChildTable; }
        } 
        #endregion
    }

    public class PageFooterElement : SectionElementBase
    {
        #region 数据
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        static PageFooterElement()
        {
            ChildTable = new RecTable();
            ChildTable.Add(m_Table);
            ChildTable.Add(c_ElementProperties, () => new PageFooterElementProperties(), null);
        } 
        #endregion

        #region 属性
        protected override Recs.RecTable Table
        {
            get
            {
                return ChildTable;
            }
        } 
        #endregion
    }

    /// <summary>
    /// Same codes and structure as PageFooterElementProperties, as a separate type so CreateSame
    /// yields header properties.
    /// </summary>
    public class PageHeaderElementProperties : SectionElementProperties
    {
        #region 数据
        public const byte c_PrintOnFirstPage = 0x2C;
        public const byte c_PrintBetweenSections = 0x2F;
        public static readonly RecTable ChildTable;
        #endregion

        #region ctor
        static PageHeaderElementProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(m_Table);
            ChildTable.Add(c_PrintOnFirstPage, () => new EnumRec<ByteBool>(), ByteBool.False);
            ChildTable.Add(c_PrintBetweenSections, () => new EnumRec<ByteBool>(), ByteBool.False);
        } 
        #endregion

        #region 属性
        protected override ElementProperties CreateSame()
        {
            return new PageHeaderElementProperties();
        }

        protected override RecTable SharedTable
        {
            get { return ChildTable; }
        } 
        #endregion
    }

    public class PageHeaderElement : SectionElementBase
    {
        #region 数据
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        static PageHeaderElement()
        {
            ChildTable = new RecTable();
            ChildTable.Add(m_Table);
            ChildTable.Add(c_ElementProperties, () => new PageHeaderElementProperties(), null);
        } 
        #endregion

        #region 属性
        protected override RecTable Table
        {
            get
            {
                return ChildTable;
            }
        } 
        #endregion
    }
    
    /// <summary>
    /// Base for records that hold a list of tagged children ending in a 0xFE marker followed by a
    /// ReportElementEnd.
    /// </summary>
    public abstract class ReportElementBase : RplRec
    {
        public RplRecs Children = new RplRecs();
        public const byte c_ReportElementEnd = 0xFE;
        public ReportElementEnd End;

        protected abstract RecTable Table { get; }

        /// <summary>
        /// Hook called after each child is read and added, while the reader sits just past that
        /// child; the base does nothing.
        /// </summary>
        protected virtual void ChildReaded(RplReader rr, RplRec child)
        {
        }
        /// <summary>
        /// Example stream: a child code known to Table, that child's body, then FE, an eight-byte
        /// offset and FF. The child is created with its RecType set, read, and added to Children in
        /// stream order, and FE ends the loop. A code missing from Table throws
        /// RplInvalidChildRecord-style parsing errors naming the code.
        /// </summary>
        protected override void Read(RplReader rr)
        {
            while (!rr.Eof)
            {
                var recType = rr.ReadByteValue();
                if (recType == c_ReportElementEnd)
                {
                    break;
                }

                RecTableItem childInfo;
                if (!Table.TryGetValue(recType, out childInfo))
                {
                    throw new RplParsingException(Strings.RplReaderInvalidChildRecord, recType);
                }
                var child = childInfo.CreateMethod();
                child.RecType = recType;
                child.ReadRec(rr);
                Children.Add(child);
                ChildReaded(rr, child);
            }

            // Reaching the end of stream, whether before FE or right after it, throws, because the
            // end record still has to be read.
            if (rr.Eof)
            {
                throw new RplParsingException();
            }

            End = new ReportElementEnd();
            End.ReadRec(rr);
        }

        /// <summary>
        /// Needs a 0x10 Measurements child and returns null without one. msIndex counts the
        /// ReportElementBase children seen before the match, and that count selects the
        /// Measurement. For example, if the matching child comes after two element children, it
        /// gets ms.Items[2]. Children that are not elements, such as the Measurements record
        /// itself, do not advance the index, and only the first match is returned.
        /// </summary>
        public ChildInfo GetChildInfo(byte recType)
        {
            var ms = Children.FindByRecType(0x10) as Recs.Measurements;
            if (ms == null)
            {
                return null;
            }
            for (int i = 0, msIndex = 0; i < Children.Count; i++)
            {
                if (Children[i].RecType == recType)
                {
                    return new ChildInfo
                    {
                        Child = Children[i],
                        Measurement = ms.Items[msIndex]
                    };
                }
                
                if (Children[i] as ReportElementBase != null)
                {
                    msIndex++;
                }
            }

            return null;
        }

        /// <summary>
        /// Lazy iterator: nothing runs until enumeration. It yields every child whose code is in
        /// recTypes, in stream order, with the same index counting as GetChildInfo. It yields
        /// nothing when there is no Measurements child.
        /// </summary>
        public IEnumerable<ChildInfo> GetChildren(params byte[] recTypes)
        {
            var ms = Children.FindByRecType(0x10) as Recs.Measurements;
            if (ms != null)
            {
                for (int i = 0, msIndex = 0; i < Children.Count; i++)
                {
                    if (recTypes.Any(v => v == Children[i].RecType))
                    {
                        yield return new ChildInfo
                        {
                            Child = Children[i],
                            Measurement = ms.Items[msIndex]
                        };
                    }
                    // Incremented after the yield, so a matched element child gets the count of
                    // element children before it, not including itself.
                    if (Children[i] as ReportElementBase != null)
                    {
                        msIndex++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Section may nest further sections through code 0x15, so reading recurses.
    /// </summary>
    public class Section : ReportElementBase
    {
        #region 数据
        public const byte c_SectionProperties = 0x16;
        public const byte c_BodyAreaElement = 0x14;
        public const byte c_PageFooterElement = 0x05;
        public const byte c_PageHeaderElement = 0x04;
        public const byte c_Section = 0x15;
        public static readonly RecTable ChildTable;
        #endregion

        #region ctor
        static Section()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_SectionProperties, () => new SectionProperties(), null);
            ChildTable.Add(c_BodyAreaElement, () => new BodyAreaElement(), null);
            ChildTable.Add(c_PageFooterElement, () => new PageFooterElement(), null);
            ChildTable.Add(c_PageHeaderElement, () => new PageHeaderElement(), null);
            ChildTable.Add(0x10, () => new Measurements(), null);
            ChildTable.Add(c_Section, () => new Section(), null);
        } 
        #endregion

        #region 属性
        protected override RecTable Table
        {
            get
            {
                return ChildTable;
            }
        } 
        #endregion

        #region 方法
        /// <summary>
        /// Same loop as ReportElementBase.Read, but it also accepts 0xFF as a prefix. The prefix
        /// must be followed by 0x10, so both "FF 10" and a bare "10" read a Measurements child.
        /// </summary>
        protected override void Read(RplReader rr)
        {
            while (!rr.Eof)
            {
                var recType = rr.ReadByteValue();
                if (recType == c_ReportElementEnd)
                {
                    break;
                }
                if (recType == 0xFF)
                {
                    recType = rr.ReadByteValue();
                    if (recType != 0x10)
                    {
                        // Any byte after 0xFF other than 0x10 is a parse error.
                        throw new RplParsingException();
                    }
                }
                RecTableItem childInfo;
                if (!Table.TryGetValue(recType, out childInfo))
                {
                    throw new RplParsingException(Strings.RplReaderInvalidChildRecord, recType);
                }
                var child = childInfo.CreateMethod();
                child.RecType = recType;
                child.ReadRec(rr);
                Children.Add(child);
                ChildReaded(rr, child);
            }

            if (rr.Eof)
            {
                throw new RplParsingException();
            }

            End = new ReportElementEnd();
            End.ReadRec(rr);

        } 
        #endregion
    }


    /// <summary>
    /// Page-level size, margin and column values. The codes match PageLayout, with Columns 0x17 and
    /// ColumnSpacing 0x16 added.
    /// </summary>
    public class PageProperties : RplContainerRec
    {
        #region 数据
        public const byte c_ID = 0x01;
        public const byte c_UniqueName = 0x00;
        public const byte c_PageHeight = 0x10;
        public const byte c_PageWidth = 0x11;
        public const byte c_MarginTop = 0x12;
        public const byte c_MarginLeft = 0x13;
        public const byte c_MarginBottom = 0x14;
        public const byte c_MarginRight = 0x15;
        public const byte c_Columns = 0x17;
        public const byte c_ColumnSpacing = 0x16;
        public const byte c_Style = 0x06;
        public static readonly RecTable ChildTable;
        #endregion

        #region ctor
        static PageProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_ID, () => new StringRec(), null);
            ChildTable.Add(c_UniqueName, () => new StringRec(), null);
            ChildTable.Add(c_PageHeight, () => new FloatRec(), 0f);
            ChildTable.Add(c_PageWidth, () => new FloatRec(), 0f);
            ChildTable.Add(c_MarginTop, () => new FloatRec(), 0f);
            ChildTable.Add(c_MarginLeft, () => new FloatRec(), 0f);
            ChildTable.Add(c_MarginBottom, () => new FloatRec(), 0f);
            ChildTable.Add(c_MarginRight, () => new FloatRec(), 0f);
            ChildTable.Add(c_Columns, () => new Int32Rec(), 0);
            ChildTable.Add(c_ColumnSpacing, () => new FloatRec(), 0f);
            ChildTable.Add(c_Style, () => new Style(), null);
        } 
        #endregion

        #region 属性
        protected override RecTable Table
        {
            get
            {
                return ChildTable;
            }
        } 
        #endregion
    }

    /// <summary>
    /// Page container of properties, header and footer; the body area is not part of it and sits
    /// beside it in PageContent_10_3.
    /// </summary>
    public class Page : RplContainerRec
    {
        #region 数据
        public const byte c_PageProperties = 0x03;
        public const byte c_PageHeaderElement = 0x04;
        public const byte c_PageFooterElement = 0x05;
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        static Page()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_PageProperties, () => new PageProperties(), null);
            ChildTable.Add(c_PageHeaderElement, () => new PageHeaderElement(), null);
            ChildTable.Add(c_PageFooterElement, () => new PageFooterElement(), null);
        } 
        #endregion

        #region 属性
        protected override RecTable Table
        {
            get
            {
                return ChildTable;
            }
        } 
        #endregion
    }

    public abstract class PageContentBase : ReportElementBase
    {

    }

    /// <summary>
    /// Reads page content with a fixed order instead of a code table: an optional 0x03 PageLayout,
    /// zero or more 0x15 Sections, an optional Measurements, an optional second 0x03 PageLayout,
    /// then 0xFE and the end record. Each parsed record goes into Children in stream order and into
    /// its typed field; sections also go into Sections.
    /// </summary>
    public class PageContent_10_6 : PageContentBase
    {
        public List<Section> Sections = new List<Section>();
        public const byte c_PageLayout = 0x03;
        public const byte c_Section = 0x15;

        public PageLayout PageLayoutStart;
        public Measurements Measurements;
        public PageLayout PageLayoutEnd;

        protected override void Read(RplReader rr)
        {
            // If the first byte is not 0x03, it is kept and checked as the next part of the
            // sequence, so PageLayoutStart stays null.
            var recType = rr.ReadByteValue();
            if (recType == c_PageLayout)
            {
                PageLayoutStart = new PageLayout
                {
                    RecType = recType
                };
                PageLayoutStart.ReadRec(rr);
                Children.Add(PageLayoutStart);

                recType = rr.ReadByteValue();
            }

            while (recType == c_Section)     // Section
            {
                var section = new Section
                {
                    RecType = recType
                };
                section.ReadRec(rr);
                Sections.Add(section);
                Children.Add(section);
                // Stopping here leaves recType at 0x15, which matches none of the later checks, so
                // a stream ending right after a section still reaches the exception below.
                if (rr.Eof)
                {
                    break;
                }
                recType = rr.ReadByteValue();
            }

            // Like Section.Read, Measurements may appear bare as 0x10 or after an 0xFF prefix that
            // must be followed by 0x10.
            if (recType == 0xFF || recType == 0x10)
            {
                if (recType == 0xFF)
                {
                    recType = rr.ReadByteValue();
                    if (recType != 0x10)
                    {
                        throw new RplParsingException();
                    }
                }
                Measurements = new Measurements
                {
                    RecType = recType
                };
                Measurements.ReadRec(rr);
                Children.Add(Measurements);

                recType = rr.ReadByteValue();
            }

            if (recType == c_PageLayout)
            {
                PageLayoutEnd = new PageLayout
                {
                    RecType = recType
                };
                PageLayoutEnd.ReadRec(rr);
                Children.Add(PageLayoutEnd);

                recType = rr.ReadByteValue();
            }
            // Whatever optional parts were skipped, the next byte must be 0xFE; anything else,
            // such as a second Measurements, throws.
            if (recType != c_ReportElementEnd)
            {
                throw new RplParsingException();
            }

            End = new ReportElementEnd();
            End.ReadRec(rr);
        }

        /// <summary>
        /// The overridden Read never consults Table.
        /// </summary>
        protected override RecTable Table
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Table-driven page content: body areas (0x14), pages (0x01) and Measurements (0x10), in any
    /// order, read by ReportElementBase.Read.
    /// </summary>
    public class PageContent_10_3 : PageContentBase
    {
        #region 数据
        public const byte c_BodyAreaElement = 0x14;
        public const byte c_Page = 0x01;
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        static PageContent_10_3()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_BodyAreaElement, () => new BodyAreaElement(), null);
            ChildTable.Add(c_Page, () => new Page(), null);
            ChildTable.Add(0x10, () => new Measurements(), null);
        }
        #endregion

        #region 属性
        protected override RecTable Table
        {
            get
            {
                return ChildTable;
            }
        }
        #endregion
    }

    /// <summary>
    /// Closing record read after the 0xFE marker: an Int64 followed by a required 0xFF.
    /// </summary>
    public class ReportElementEnd : RplRec
    {
        public long RecOffset;
        public long Offset;
        protected override void Read(RplReader rr)
        {
            // Records the position one byte before the reader position on entry.
            RecOffset = rr.Offset - 1;
            Offset = rr.ReadInt64Value();
            // A missing closing 0xFF is a parse error, so the end record is always exactly nine
            // bytes after its start position.
            if (rr.ReadByteValue() != 0xFF)
            {
                throw new RplParsingException();
            }
        }
    }

    /// <summary>
    /// String values attached to an action: label, hyperlink, bookmark link and drillthrough ID and
    /// URL, each stored with null.
    /// </summary>
    public class Action : RplContainerRec
    {
        #region 数据
        public const byte c_Label = 0x04;
        public const byte c_Hyperlink = 0x06;
        public const byte c_BookmarkLink = 0x07;
        public const byte c_DrillthroughId = 0x08;
        public const byte c_DrillthroughUrl = 0x09;
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        static Action()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_Label, () => new StringRec(), null);
            ChildTable.Add(c_Hyperlink, () => new StringRec(), null);
            ChildTable.Add(c_BookmarkLink, () => new StringRec(), null);
            ChildTable.Add(c_DrillthroughId, () => new StringRec(), null);
            ChildTable.Add(c_DrillthroughUrl, () => new StringRec(), null);
        } 
        #endregion

        #region 属性
        protected override RecTable Table
        {
            get
            {
                return ChildTable;
            }
        } 
        #endregion
    }
}
