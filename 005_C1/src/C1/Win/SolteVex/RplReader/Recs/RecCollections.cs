/*
 * Declares the record types for style blocks, page layout, section properties and references to
 * shared element properties in the RPL reader. Each container type keeps a static RecTable, built
 * once in its static constructor. The table maps one-byte record codes to a factory for that
 * record and a value stored with the code, and the Table override hands it back. Style nests
 * StyleProps blocks under codes 0x00 and 0x01, and GetProps picks one of them. ElementStyle
 * instead checks a single leading byte and reads one StyleProps inline. UseSharedElementProperties
 * only reads an Int64 offset that ElementProperties later resolves through the reader.
 */
using C1.Win;
using C1.Win.Interop;


namespace C1.Win.SolteVex.RplReader.Recs
{
    /// <summary>
    /// Holds the attributes of one style block; the c_ constants below are the one-byte record
    /// codes that may appear inside it.
    /// </summary>
    public class StyleProps : RplContainerRec
    {
        #region 数据
        public const byte c_BorderColor = 0x00;
        public const byte c_BorderColorLeft = 0x01;
        public const byte c_BorderColorRight = 0x02;
        public const byte c_BorderColorTop = 0x03;
        public const byte c_BorderColorBottom = 0x04;
        public const byte c_BorderStyle = 0x05;
        public const byte c_BorderStyleLeft = 0x06;
        public const byte c_BorderStyleRight = 0x07;
        public const byte c_BorderStyleTop = 0x08;
        public const byte c_BorderStyleBottom = 0x09;
        public const byte c_BorderWidth = 0x0A;
        public const byte c_BorderWidthLeft = 0x0B;
        public const byte c_BorderWidthRight = 0x0C;
        public const byte c_BorderWidthTop = 0x0D;
        public const byte c_BorderWidthBottom = 0x0E;
        public const byte c_PaddingLeft = 0x0F;
        public const byte c_PaddingRight = 0x10;
        public const byte c_PaddingTop = 0x11;
        public const byte c_PaddingBottom = 0x12;
        public const byte c_FontStyle = 0x13;
        public const byte c_FontFamily = 0x14;
        public const byte c_FontSize = 0x15;
        public const byte c_FontWeight = 0x16;
        public const byte c_Format = 0x17;
        public const byte c_TextDecoration = 0x18;
        public const byte c_TextAlign = 0x19;
        public const byte c_VerticalAlign = 0x1A;
        public const byte c_Color = 0x1B;
        public const byte c_LineHeight = 0x1C;
        public const byte c_Direction = 0x1D;
        public const byte c_WritingMode = 0x1E;
        public const byte c_UnicodeBiDi = 0x1F;
        public const byte c_Language = 0x20;
        public const byte c_BackgroundImage = 0x21;
        public const byte c_BackgroundColor = 0x22;
        public const byte c_BackgroundRepeat = 0x23;
        public const byte c_NumeralLanguage = 0x24;
        public const byte c_NumeralVariant = 0x25;
        public const byte c_Calendar = 0x26;
        /// <summary>
        /// Codes 0x27 to 0x29 have no constant and no table entry here, so StyleProps does not
        /// register them.
        /// </summary>
        public const byte c_ImageDataProperties = 0x2A;
        /// <summary>
        /// Static and shared by every StyleProps instance, so any change to it would affect every
        /// style block read afterwards.
        /// </summary>
        private static readonly RecTable m_RecTable;
        #endregion

        #region ctor
        static StyleProps()
        {
            // Each Add pairs a code with a factory that builds a fresh record for every
            // occurrence, plus a stored value: RplSize.Empty for border widths, padding and line
            // height, and black for every color except the background, which is Transparent.
            m_RecTable = new RecTable();
            m_RecTable.Add(c_BorderColor, () => new ColorRec(), C1Colors.Black);
            m_RecTable.Add(c_BorderColorLeft, () => new ColorRec(), C1Colors.Black);
            m_RecTable.Add(c_BorderColorRight, () => new ColorRec(), C1Colors.Black);
            m_RecTable.Add(c_BorderColorTop, () => new ColorRec(), C1Colors.Black);
            m_RecTable.Add(c_BorderColorBottom, () => new ColorRec(), C1Colors.Black);
            m_RecTable.Add(c_BorderStyle, () => new EnumRec<BorderStyle>(), BorderStyle.None);
            m_RecTable.Add(c_BorderStyleLeft, () => new EnumRec<BorderStyle>(), BorderStyle.None);
            m_RecTable.Add(c_BorderStyleRight, () => new EnumRec<BorderStyle>(), BorderStyle.None);
            m_RecTable.Add(c_BorderStyleTop, () => new EnumRec<BorderStyle>(), BorderStyle.None);
            m_RecTable.Add(c_BorderStyleBottom, () => new EnumRec<BorderStyle>(), BorderStyle.None);
            m_RecTable.Add(c_BorderWidth, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_BorderWidthLeft, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_BorderWidthRight, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_BorderWidthTop, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_BorderWidthBottom, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_PaddingLeft, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_PaddingRight, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_PaddingTop, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_PaddingBottom, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_FontStyle, () => new EnumRec<RplFontStyle>(), RplFontStyle.Normal);
            // Font family is the only entry stored with a non-empty literal string; format,
            // language and numeral language are stored with string.Empty.
            m_RecTable.Add(c_FontFamily, () => new StringRec(), "Arial");
            m_RecTable.Add(c_FontSize, () => new RplSizeRec(), RplSize.Def_FontSize);
            m_RecTable.Add(c_FontWeight, () => new EnumRec<FontWeight>(), FontWeight.Normal);
            m_RecTable.Add(c_Format, () => new StringRec(), string.Empty);
            m_RecTable.Add(c_TextDecoration, () => new EnumRec<TextDecoration>(), TextDecoration.None);
            m_RecTable.Add(c_TextAlign, () => new EnumRec<TextAlign>(), TextAlign.General);
            m_RecTable.Add(c_VerticalAlign, () => new EnumRec<VerticalAlign>(), VerticalAlign.Top);
            m_RecTable.Add(c_Color, () => new ColorRec(), C1Colors.Black);
            m_RecTable.Add(c_LineHeight, () => new RplSizeRec(), RplSize.Empty);
            m_RecTable.Add(c_Direction, () => new EnumRec<Direction>(), Direction.LTR);
            m_RecTable.Add(c_WritingMode, () => new EnumRec<WritingMode>(), WritingMode.Horizontal);
            m_RecTable.Add(c_UnicodeBiDi, () => new EnumRec<UnicodeBiDi>(), UnicodeBiDi.Normal);
            m_RecTable.Add(c_Language, () => new StringRec(), string.Empty);
            // Background image and image data properties are the only entries stored with null,
            // and each uses its own record type rather than a generic value record.
            m_RecTable.Add(c_BackgroundImage, () => new BackgroundImage(), null);
            m_RecTable.Add(c_BackgroundColor, () => new ColorRec(), C1Colors.Transparent);
            m_RecTable.Add(c_BackgroundRepeat, () => new EnumRec<BackgroundRepeatType>(), BackgroundRepeatType.Repeat);
            m_RecTable.Add(c_NumeralLanguage, () => new StringRec(), string.Empty);
            m_RecTable.Add(c_NumeralVariant, () => new EnumRec<NumeralVariantType>(), NumeralVariantType.Default);
            m_RecTable.Add(c_Calendar, () => new EnumRec<CalendarType>(), CalendarType.Gregorian);
            m_RecTable.Add(c_ImageDataProperties, () => new ImageDataProperties(), null);
        } 
        #endregion

        #region 属性
        /// <summary>
        /// Returns the one static table, so code lookups behave the same for every instance.
        /// </summary>
        protected override RecTable Table
        {
            get
            {
                return m_RecTable;
            }
        }
        #endregion
    }

    /// <summary>
    /// Container whose table accepts StyleProps blocks only under codes 0x00 and 0x01.
    /// </summary>
    public class Style : RplContainerRec
    {
        #region 数据
        public const byte c_SharedStyleProperties = 0x00;
        public const byte c_NonSharedStyleProperties = 0x01;
        /// <summary>
        /// Both codes create the same StyleProps type, so only the record code tells the two blocks
        /// apart.
        /// </summary>
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        static Style()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_SharedStyleProperties, () => new StyleProps(), null);
            ChildTable.Add(c_NonSharedStyleProperties, () => new StyleProps(), null);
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
        /// Prefers the block under 0x00 and falls back to 0x01. It returns null when neither exists
        /// or when the found record is not a StyleProps. If both blocks are present, the 0x01 block
        /// is never returned from here.
        /// </summary>
        public StyleProps GetProps()
        {
            var childProps = Children.FindByRecType(c_SharedStyleProperties) as StyleProps;
            if (childProps != null)
            {
                return childProps;
            }
            return Children.FindByRecType(c_NonSharedStyleProperties) as StyleProps;
        }
        #endregion
    }

    /// <summary>
    /// Reads one style block directly rather than through a code table: one leading byte, then a
    /// single StyleProps.
    /// </summary>
    public class ElementStyle : RplRec
    {
        #region 数据
        public const byte c_SharedStyleProperties = 0x00;
        public const byte c_NonSharedStyleProperties = 0x01;
        public StyleProps Props; 
        #endregion

        #region 方法
        protected override void Read(RplReader rr)
        {
            // Both 0x00 and 0x01 get the same handling, and the byte is checked but not kept, so
            // callers cannot tell which kind was read. Any other byte raises the reader's
            // unexpected-record exception, which lists both allowed codes.
            var recType = rr.ReadByteValue();
            if (recType != c_SharedStyleProperties && recType != c_NonSharedStyleProperties)
            {
                throw RplReader.CreateUnexpectedRecordException(RecType, new byte[] { c_SharedStyleProperties, c_NonSharedStyleProperties });
            }

            // A new StyleProps is created on each Read, so reading twice replaces Props rather
            // than merging.
            Props = new StyleProps();
            Props.ReadRec(rr);
        } 
        #endregion
    }

    /// <summary>
    /// Page size and margins keyed by code. MarginRight is 0x15 and MarginBottom is 0x14, the
    /// reverse of declaration order, and all of these codes match those in PageProperties.
    /// </summary>
    public class PageLayout : RplContainerRec

    {
        #region 数据
        public const byte c_PageHeight = 0x10;
        public const byte c_PageWidth = 0x11;
        public const byte c_MarginTop = 0x12;
        public const byte c_MarginLeft = 0x13;
        public const byte c_MarginRight = 0x15;
        public const byte c_MarginBottom = 0x14;
        public const byte c_Style = 0x06;
        public const byte c_PageName = 0x30;
        public static readonly RecTable ChildTable;
        #endregion

        #region ctor
        static PageLayout()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_PageHeight, () => new FloatRec(), 0);
            ChildTable.Add(c_PageWidth, () => new FloatRec(), 0);
            ChildTable.Add(c_MarginTop, () => new FloatRec(), 0);
            ChildTable.Add(c_MarginLeft, () => new FloatRec(), 0);
            ChildTable.Add(c_MarginRight, () => new FloatRec(), 0);
            ChildTable.Add(c_MarginBottom, () => new FloatRec(), 0);
            // Style here is the two-block Style container, not ElementStyle.
            ChildTable.Add(c_Style, () => new Style(), null);
            ChildTable.Add(c_PageName, () => new StringRec(), string.Empty);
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
    /// Section-level ID, column count and column spacing; column spacing is code 0x02 here, while
    /// PageProperties uses 0x16.
    /// </summary>
    public class SectionProperties : RplContainerRec
    {
        #region 数据
        public const byte c_ID = 0x00;
        public const byte c_ColumnCount = 0x01;
        public const byte c_ColumnSpacing = 0x02;
        public static readonly RecTable ChildTable; 
        #endregion

        #region ctor
        static SectionProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_ID, () => new StringRec(), string.Empty);
            ChildTable.Add(c_ColumnCount, () => new Int32Rec(), 0);
            ChildTable.Add(c_ColumnSpacing, () => new FloatRec(), 0);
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
    /// Body of a reference to element properties that appeared earlier in the stream.
    /// </summary>
    public class UseSharedElementProperties : RplRec
    {
        #region 数据
        public long Offset; 
        #endregion

        #region 方法
        protected override void Read(RplReader rr)
        {
            // Reads one Int64 and nothing else; ElementProperties passes it to the reader to fetch
            // or read the earlier properties record.
            Offset = rr.ReadInt64Value();
        } 
        #endregion
    }

    public abstract class ValueRec : RplRec
    {
    }
}
