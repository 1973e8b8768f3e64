using System;

namespace C1.Win.SolteVex.RplReader.Recs
{
    /// <summary>
	/// Values that represent the date and time calendar to use, which determines valid ranges.
	/// </summary>
    public enum CalendarType : byte
    {
        /// <summary>
        /// Gregorian calendar (common era).
        /// </summary>
        Gregorian = 0,
        /// <summary>
        /// Gregorian calendar where the Arabic calendar is used.
        /// </summary>
        GregorianArabic = 1,
        /// <summary>
        /// Gregorian calendar where the Middle East French calendar is used.
        /// </summary>
        GregorianMiddleEastFrench = 2,
        /// <summary>
        /// Gregorian calendar where the transliterated English calendar is used.
        /// </summary>
        GregorianTransliteratedEnglish = 3,
        /// <summary>
        /// Gregorian calendar where the transliterated French calendar is used.
        /// </summary>
        GregorianTransliteratedFrench = 4,
        /// <summary>
        /// Gregorian calendar where the USA English calendar is used.
        /// </summary>
        GregorianUSEnglish = 5,
        /// <summary>
        /// Hebrew (Lunar) calendar.
        /// </summary>
        Hebrew = 6,
        /// <summary>
        /// The Hijri (Arabic Lunar) calendar.
        /// </summary>
        Hijri = 7,
        /// <summary>
        /// Japanese Emperor Era calendar.
        /// Corresponds to the Gregorian calendar except for the year.
        /// To determine a date, call the other subtypes.
        /// </summary>
        Japanese = 8,
        /// <summary>
        /// This index specifies a calendar where the date is formatted in the ROK Emperor Era calendar.
        /// </summary>
        Korean = 9,
        /// <summary>
        /// A solar calendar that is a modified form of the Gregorian calendar.
        /// It has 365 days with an extra day added every 4 years.
        /// </summary>
        Julian = 10,
        /// <summary>
        /// Taiwan calendar. Also called the Republic of China calendar.
        /// </summary>
        Taiwan = 11,
        /// <summary>
        /// Thai Buddhist calendar. Corresponds to the Gregorian calendar, but dates are expressed as being in the Buddhist Era. The Thai calendar begins 543 years before the Gregorian calendar.
        /// </summary>
        ThaiBuddist = 12
    }

    /// <summary>
    /// Markup of text content, stored as one byte.
    /// </summary>
    public enum MarkupType : byte
    {
        None = 0,
        HTML = 1,
        RTF = 2
    }

    /// <summary>
	/// Values that represent flags that control format behavior.
	/// </summary>
    [Flags]
    public enum ItemState : byte
    {
        /// <summary>
        /// No flags have been set.
        /// </summary>
        None = 0,
        /// <summary>
        /// The element should not be shown at the top border even if a section divides the element.
        /// </summary>
        OmitTop = 0x01,
        /// <summary>
        /// The element should not be shown at the bottom border even if a section divides the element.
        /// </summary>
        OmitBottom = 0x02,
        /// <summary>
        /// The element should not be shown at the left border even when a section divides the element.
        /// </summary>
        OmitLeft = 0x04,
        /// <summary>
        /// The element should not be shown at the right border even when a section divides the element.
        /// </summary>
        OmitRight = 0x08,
        /// <summary>
        /// The element has a toggle item.
        /// </summary>
        HasToggle = 0x10,
        /// <summary>
        /// The toggle item is defined to be collapsed.
        /// </summary>
        ToggleCollapse = 0x20,
        /// <summary>
        /// The element is on more than one logical page.
        /// </summary>
        SpanPages = 0x40,
        /// <summary>
        /// The top bit is kept in the flag byte and has no defined meaning here.
        /// </summary>
        Reserved = 0x80
    }

    /// <summary>
	/// Format for the ByteBool fields
	/// </summary>
    public enum ByteBool : byte
    {
        /// <summary>
        /// The false value for a bool expressed as a byte.
        /// </summary>
        False = 0,
        /// <summary>
        /// The true value for a bool expressed as a byte.
        /// </summary>
        True = 1
    }

    /// <summary>
    /// Stored as one byte.
    /// </summary>
    public enum SortType : byte
    {
        /// <summary>
        /// No particular sort order.
        /// </summary>
        None = 0,
        /// <summary>
        /// Sort is A to Z, low to high, jan to dec, etc.
        /// </summary>
        Ascending = 1,
        /// <summary>
        /// Sort is Z to A, high to low, dec to jan, etc.
        /// </summary>
        Descending = 2
    }

    /// <summary>
	/// States that a TablixMember is in.
	/// </summary>
    [Flags]
    public enum TablixMemberState : byte
    {
        /// <summary>
        /// No flags have been set.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// The TablixMember has a toggle.
        /// </summary>
        HasToggle = 0x01,
        /// <summary>
        /// The TablixMember has a toggle which is initially collapsed.
        /// </summary>
        ToggleCollapse = 0x02,
        /// <summary>
        /// The TablixMember is on the innermost level. (Should not have subheaders underneath.)
        /// </summary>
        InnerMost = 0x04
    }

    /// <summary>
	/// States that a TablixMemberDef can be in.
	/// </summary>
    [Flags]
    public enum TablixMemberDefState : byte
    {
        /// <summary>
        /// No flags have been set.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// The TablixMemberDef defines a column member.
        /// </summary>
        Column = 0x01,
        /// <summary>
        /// The TablixMemberDef is a column member with static column headings across the top of the matrix into which the columns nest.
        /// </summary>
        Static = 0x02,
        /// <summary>
        /// The TablixMemberDef is a column memeber with static column headings that are percolated through the column tree.
        /// </summary>
        StaticHeadersTree = 0x04
    }

    /// <summary>
    /// Stored as one byte. General aligns text by its value type.
    /// </summary>
    public enum TextAlign : byte
    {
        /// <summary>
        /// Align values to the left for strings, to the right for numbers, and center the dates and Boolean values.
        /// </summary>
        General = 0,
        /// <summary>
        /// The Left string format flag causes the text to be left aligned in the output rectangle.
        /// </summary>
        Left = 1,
        /// <summary>
        /// The Center string format flag causes the text to be centered in the output rectangle.
        /// </summary>
        Center = 2,
        /// <summary>
        /// The Right string format flag causes the text to be right aligned in the output rectangle.
        /// </summary>
        Right = 3
    }

    /// <summary>
    /// Only two styles, stored as one byte.
    /// </summary>
    public enum RplFontStyle : byte
    {
        Normal = 0,
        Italic = 1
    }

    /// <summary>
	/// An enumeration for size type
	/// </summary>
    public enum RplSizeType
    {
        /// <summary>
        /// Standard points
        /// </summary>
        pt,
        /// <summary>
        /// Picas (12 points each).
        /// </summary>
        pc,
        /// <summary>
        /// Inches
        /// </summary>
        inch,
        /// <summary>
        /// Millimeters
        /// </summary>
        mm,
        /// <summary>
        /// Centimeters
        /// </summary>
        cm
    }


    /// <summary>
	/// the Rows property will show the usage of a row in different layout of the report.
	/// </summary>
    [Flags]
    public enum RowFlags : byte
    {
        /// <summary>
        /// no flags have been set
        /// </summary>
        None = 0,
        /// <summary>
        /// A fixed row means that the height of a row should not be changed during pagination.
        /// </summary>
        FixedRows = 0x01,
        /// <summary>
        /// Row added to a row for deferred layout reporting.
        /// </summary>
        SharedLayoutRow = 0x02,
        /// <summary>
        /// Reuse a row added for deferred layout rendering.
        /// </summary>
        UseSharedLayoutRow = 0x04
    }

    /// <summary>
    /// Stored as one byte, with Repeat as the zero value.
    /// </summary>
    public enum BackgroundRepeatType : byte
    {
        /// <summary>
        /// Repeats the image on all axis
        /// </summary>
        Repeat = 0,
        /// <summary>
        /// Clips the image to height and width
        /// </summary>
        Clip = 1,
        /// <summary>
        /// Repeats the image only on the X-axis
        /// </summary>
        RepeatX = 2,
        /// <summary>
        /// Repeats the image only on the Y-axis
        /// </summary>
        RepeatY = 3
    }

    /// <summary>
    /// Values 0 to 8. Normal is 0, so it does not sit in weight order.
    /// </summary>
    public enum FontWeight : byte
    {
        Normal = 0,
        Thin = 1,
        ExtraLight = 2,
        Light = 3,
        Medium = 4,
        SemiBold = 5,
        Bold = 6,
        ExtraBold = 7,
        Heavy = 8
    }

    /// <summary>
	/// Values that represent the style of a border.
	/// </summary>
    public enum BorderStyle : byte
    {
        /// <summary>
        /// Hides the border regardless of the color and width settings.
        /// </summary>
        None = 0,
        /// <summary>
        /// Draws a series of round dots. The space between the dots is undefined and is not necessarily equal to the border width.
        /// </summary>
        Dotted = 1,
        /// <summary>
        /// Draws square dashes. The space between the dashes and the dash size are undefined and not necessarily equal to the border width.
        /// </summary>
        Dashed = 2,
        /// <summary>
        /// Draws a solid line. (Deflt)
        /// </summary>
        Solid = 3,
        /// <summary>
        /// Draws a double line. The space between the two lines is undetermined and not necessarily equal to the border width.
        /// </summary>
        Double = 4
    }

    /// <summary>
    /// The following table describes the shape of the region defined by the area coordinates areas. 
    /// </summary>
    public enum ShapeType : byte
    {
        /// <summary>
        /// The shape is a rectangle.  The first two points represent the upper left and the lower right corners of the rectangle. 
        /// </summary>
        Rectangle = 0,
        /// <summary>
        /// The shape is a polygon. The points represent the start of each segment of the polygon. 
        /// </summary>
        Polygon = 1,
        /// <summary>
        /// The shape is a circle. The first two points represent the center and edge of a circle.
        /// </summary>
        Circle = 2,
    }


    /// <summary>
    /// An enum for the direction of a rectangle
    /// </summary>
    public enum Direction : byte
    {
        /// <summary>
        /// The left to right direction.
        /// </summary>
        LTR = 0,
        /// <summary>
        /// The right to left direction.
        /// </summary>
        RTL = 1,
    }

    /// <summary>
    /// An enum for the list types.
    /// </summary>
    public enum ListType : byte
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,
        /// <summary>
        /// Numbered
        /// </summary>
        Numbered = 1,
        /// <summary>
        /// Bulleted.
        /// </summary>
        Bulleted = 2
    }

    /// <summary>
    /// Indicates which variants of Latin numerals can be used to view and contribute to content. 
    /// </summary>
    public enum NumeralVariantType
    {
        /// <summary>
        /// Values start at 1, so no member has the value 0.
        /// </summary>
        Default = 0x01,
        Dig01234567890 = 0x02,
        Traditional = 0x03,
        SimplifiedNumberFormat = 0x04,
        TraditionalNumberFormat = 0x05,
        WideVersionsOfRegularDigits = 0x06,
        /// <summary>
        /// Korean number system
        /// </summary>
        KoNumeralLanguages = 0x07,
    }

    /// <summary>
    /// An enum for the sizing property.
    /// </summary>
    public enum SizingType : byte
    {
        /// <summary>
        /// The image is displayed in its original size, and padded on all sides to fill the rectangle's dimensions. 
        /// </summary>
        AutoSize = 0,
        /// <summary>
        /// The image is stretched in its original size to fill the rectangle's dimensions.
        /// </summary>
        Fit = 1,
        /// <summary>
        /// For IE Compatibility. This acts exactly like fit, with horizontal and vertical alignments left to right and top to bottom.
        /// </summary>
        FitProportional = 2,
        /// <summary>
        /// The image is displayed in its original size. Any part of the image that is larger than the rectangle's dimensions is clipped.
        /// </summary>
        Clip = 3
    }


    /// <summary>
	/// Slanting direction of a line
	/// </summary>
    public enum SlantType : byte
    {
        /// <summary>
        /// Slanted from left-bottom end to right-top end
        /// </summary>
        LeftBottomToRightTop,
        /// <summary>
        /// Slanted from left-top end to right-bottom end
        /// </summary>
        LeftTopToRightBottom,
    }


    /// <summary>
    /// Defines the format of the Image.
    /// </summary>
    public enum ImageRawFormat : byte
    {
        /// <summary>
        /// Image is a Bitmap file.
        /// </summary>
        BMP = 0,
        /// <summary>
        /// Image is a JPEG file.
        /// </summary>
        JPEG = 1,
        /// <summary>
        /// Image is a GIF file.
        /// </summary>
        GIF = 2,
        /// <summary>
        /// Image is a PNG file.
        /// </summary>
        PNG = 3
    }

    /// <summary>
    /// A delegate for the record factory callback.
    /// </summary>
    /// <returns>A new RplRec instance.</returns>
    public delegate RplRec CreateRplRec();
}
