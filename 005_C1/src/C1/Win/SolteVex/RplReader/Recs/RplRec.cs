/*
 * Turns a binary RPL report stream into a tree of typed record objects. Each RplRec subclass reads
 * its own bytes through RplReader in its Read override, and callers start that through ReadRec,
 * which adds optional log output. A container record reads tagged children in a loop: each tag
 * byte is looked up in the container's RecTable, whose factory builds the child record and whose
 * stored default backs GetValue when that child is absent. Image data can be defined once inline
 * and referenced later by stream offset; ImageDataProperties resolves those references through the
 * reader's SharedImages cache.
 */
using C1.Win.SolteVex.RplReader;
using System;
using C1.Win.Interop;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace C1.Win.SolteVex.RplReader.Recs
{
    /// <summary>
    /// One entry of a RecTable: the factory that builds the child record for a tag byte, and the
    /// boxed value GetValue&lt;T&gt;(byte) returns when that child is missing.
    /// </summary>
    public class RecTableItem
    {
        public CreateRplRec CreateMethod;
        /// <summary>
        /// Must be boxed as exactly the T that callers will request, because GetValue unboxes it
        /// with a direct cast; this is why ReportProperties registers (byte)0 for a value Init
        /// reads as GetValue&lt;byte&gt;.
        /// </summary>
        public object DefaultValue;
    }

    /// <summary>
    /// Maps a child tag byte to how that child is built and what it defaults to; each container
    /// type keeps one static instance.
    /// </summary>
    public class RecTable : Dictionary<byte, RecTableItem>
    {
        /// <summary>
        /// Copies every entry of another table into this one, letting a derived container extend
        /// its base's table; Dictionary.Add throws on a tag already present, so the added codes
        /// must not overlap the copied ones.
        /// </summary>
        public void Add(RecTable table)
        {
            foreach (var item in table)
            {
                Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Returns the new item so a caller can keep a reference to it after registering it.
        /// </summary>
        public RecTableItem Add(byte recType, CreateRplRec createMethod, object defaultValue)
        {
            var item = new RecTableItem { CreateMethod = createMethod, DefaultValue = defaultValue };
            Add(recType, item);
            return item;
        }
    }

    /// <summary>
    /// Represents collection of Rpl records.
    /// </summary>
    public class RplRecs : List<RplRec>
    {
        /// <summary>
        /// Gets RplRec with the specifiewd RecType.
        /// </summary>
        public RplRec FindByRecType(byte recType)
        {
            // Linear scan in read order; when the stream repeats a tag, the first occurrence wins,
            // and null means that tag was not read at all.
            foreach (var rec in this)
            {
                if (rec.RecType == recType) return rec;
            }
            return null;
        }
    }

    /// <summary>
    /// Base class for all classes that represent RPL elements.
    /// </summary>
    public abstract class RplRec
    {
        /// <summary>
        /// RecType for reportItem Line
        /// </summary>
        public const byte c_Line = 8;
        /// <summary>
        /// RecType for reportItem Image
        /// </summary>
        public const byte c_Image = 9;
        /// <summary>
        /// RecType for reportItem chart
        /// </summary>
        public const byte c_Chart = 11;
        /// <summary>
        /// RecType for reportItem map
        /// </summary>
        public const byte c_Map = 21;
        /// <summary>
        /// RecType for reportItem Gauge panel
        /// </summary>
        public const byte c_GaugePanel = 14;
        /// <summary>
        /// RecType for reportItem Rectangle
        /// </summary>
        public const byte c_Rectangle = 10;
        /// <summary>
        /// RecType for reportItem SubReport
        /// </summary>
        public const byte c_SubReport = 12;
        /// <summary>
        /// RecType for reportItem RichTextBox
        /// </summary>
        public const byte c_RichTextBox = 7;
        /// <summary>
        /// RecType for reportItem Tablix
        /// </summary>
        public const byte c_Tablix = 13;
        /// <summary>
        /// RecType for reportItem Measurements
        /// </summary>
        public const byte c_Measurements = 16;

        /// <summary>
        /// RecTypes for all report items
        /// </summary>
        public static readonly byte[] c_ReportItems = new byte[] { 
            c_Line, 
            c_Image, 
            c_Chart, 
            c_Map, 
            c_GaugePanel, 
            c_Rectangle, 
            c_SubReport, 
            c_SubReport, 
            c_RichTextBox, 
            c_Tablix 
        };

        /// <summary>
        /// Tag byte this record was read under; ReadChildren sets it before reading, while records
        /// created directly, such as the Version in Init, keep 0.
        /// </summary>
        public byte RecType;

        /// <summary>
        /// Called only through ReadRec; an override must consume exactly its own bytes, because the
        /// next child's tag is read from wherever it leaves the stream.
        /// </summary>
        protected abstract void Read(RplReader rr);

        /// <summary>
        /// Reads children until the finish code or end of stream, whichever comes first; a tag
        /// missing from the table aborts parsing with RplParsingException, since its length cannot
        /// be known and the rest of the stream could not be read.
        /// </summary>
        protected static void ReadChildren(RplReader rr, RplRecs children, RecTable table, byte finishCode)
        {
            while(!rr.Eof)
            {
                var recType = rr.ReadByteValue();
                if (recType == finishCode) break;
                RecTableItem item;
                if (!table.TryGetValue(recType, out item))
                {
                    throw new RplParsingException(Strings.RplReaderInvalidChildRecord, recType);
                }
                RplRec rec = item.CreateMethod();
                // Set before ReadRec so the "READING" log line already shows the correct tag.
                rec.RecType = recType;
                rec.ReadRec(rr);
                children.Add(rec);
            }
        }

        /// <summary>
        /// Reads record.
        /// </summary>
        /// <param name="rr"></param>
        public void ReadRec(RplReader rr)
        {
            // Logging brackets the read: the indent grows by 2 for nested children and shrinks
            // again afterwards, so child records appear indented under their parent.
            if (rr.Log != null)
            {
                rr.Log.Log("READING: 0x{0:X2} {1}", RecType, GetType().Name);
                rr.Log.Indent += 2;
            }
            Read(rr);
            if (rr.Log != null)
            {
                rr.Log.Indent -= 2;
                rr.Log.Log("READED : 0x{0:X2} {1} Value = {2}", RecType, GetType().Name, this.ToString());
            }
        }
    }

    /// <summary>
    /// Base for leaf records that carry a single value; RplContainerRec's getters locate children
    /// by casting to RplValueRec&lt;T&gt;, so the T here must match what callers request.
    /// </summary>
    public abstract class RplValueRec<T> : RplRec
    {
        public T Value;

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    /// <summary>
    /// Record whose body is a sequence of tagged child records ended by FinishCode; derived classes
    /// supply only the tag table.
    /// </summary>
    public abstract class RplContainerRec : RplRec
    {
        public RplRecs Children = new RplRecs();

        protected abstract RecTable Table{get;}

        /// <summary>
        /// Byte that ends the child list, 255 unless a derived class overrides it; while the loop
        /// runs, this byte is never looked up in the table.
        /// </summary>
        protected virtual byte FinishCode
        {
            get { return 255; }
        }

        protected override void Read(RplReader rr)
        {
            ReadChildren(rr, Children, Table, FinishCode);
        }
    
        /// <summary>
        /// Gets value of the child record.
        /// </summary>
        /// <exception cref="RplParsingException">If ReadRec of the child record does not contain correct value.</exception>
        public bool TryGetValue<T>(byte childRecType, out T value)
        {
            // Three outcomes: child absent gives false with default(T); child present but of
            // another value type throws; otherwise true with the value.
            value = default(T);
            var rec = Children.FindByRecType(childRecType);
            if (rec == null) 
            {
                return false;
            }
            var valueRec = rec as RplValueRec<T>;
            if (valueRec == null)
            {
                throw new RplParsingException(Strings.RplReaderValueNotExists, GetType().Name, childRecType);
            }
            value = valueRec.Value;
            return true;
        }

        /// <summary>
        /// Gets value of the child record.
        /// </summary>
        /// <exception cref="RplParsingException">If ReadRec of the child record does not contain correct value.</exception>
        public T GetValue<T>(byte childRecType)
        {
            // Unlike TryGetValue, an absent child falls back to the table's registered default,
            // and a tag that is not even in the table throws. For example, Init's
            // GetValue<int>(c_AutoRefresh) on a stream without that child returns the registered
            // 0.
            var rec = Children.FindByRecType(childRecType);
            if (rec == null)
            {
                RecTableItem recItem; T ret;
                if (Table.TryGetValue(childRecType, out recItem))
                {
                    ret = (T)recItem.DefaultValue;
                    return ret;
                }
                else
                {
                    throw new RplParsingException(Strings.RplReaderValueNotExists, GetType().Name, childRecType);
                }
            }
            var valueRec = rec as RplValueRec<T>;
            if (valueRec == null)
            {
                throw new RplParsingException(Strings.RplReaderValueNotExists, GetType().Name, childRecType);
            }
            return valueRec.Value;
        }

        /// <summary>
        /// Gets value of the child record.
        /// </summary>
        public T GetValue<T>(byte childRecType, T defValue)
        {
            // The caller's defValue replaces the table default; a child of the wrong type still
            // throws.
            var rec = Children.FindByRecType(childRecType);
            if (rec == null)
            {
                return defValue;
            }
            var valueRec = rec as RplValueRec<T>;
            if (valueRec == null)
            {
                throw new RplParsingException(Strings.RplReaderValueNotExists, GetType().Name, childRecType);
            }
            return valueRec.Value;
        }

        /// <summary>
        /// Gets value of the child record. Searches for record in <paramref name="rcr1"/>. If record not found, searches in <paramref name="rcr2"/>. If it is not found there, returns default value.
        /// </summary>
        /// <exception cref="RplParsingException">If ReadRec of the child record does not contain correct value.</exception>
        public static T GetValue<T>(RplContainerRec rcr1, RplContainerRec rcr2, byte childRecType, T defValue)
        {
            // rcr1 is consulted first and rcr2 only when rcr1 is null or lacks the child; a
            // wrong-typed child in either throws rather than falling through.
            T data;
            if (rcr1 != null && rcr1.TryGetValue(childRecType, out data)) return data;
            if (rcr2 != null && rcr2.TryGetValue(childRecType, out data)) return data;
            return defValue;
        }
    }

    public class Version : RplRec
    {
        public byte MajorVersion;
        public byte MinorVersion;
        public int Build;

        /// <summary>
        /// 6 bytes = major (1) + minor (1) + 32-bit build (4), checked up front so a truncated
        /// header fails with RplParsingException.
        /// </summary>
        protected override void Read(RplReader rr)
        {
            rr.EnsureAvailable(6);
            MajorVersion = rr.ReadByteValue();
            MinorVersion = rr.ReadByteValue();
            Build = rr.ReadInt32Value();
        }

        /// <summary>
        /// RplReader.ReadPage compares this result to 10.3.0 and 10.6.0 to choose the page layout;
        /// a negative Build makes the System.Version constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public System.Version ToVersion()
        {
            return new System.Version(MajorVersion, MinorVersion, Build);
        }
    }

    //------------------------------------------------------//
    //                   Id-containers                      //
    //------------------------------------------------------//

    public class StringRec : RplValueRec<string>
    {
        protected override void Read(RplReader rr)
        {
            Value = rr.ReadPrefixedString();
        }
    }

    public class DateTimeRec : RplValueRec<DateTime>
    {
        protected override void Read(RplReader rr)
        {
            // RplReader hides ReaderBase.ReadSingleValue with a DateTime version that reads 64-bit
            // ticks, mapping any value of zero or less to DateTime.MinValue.
            Value = rr.ReadSingleValue();
        }
    }

    public class Int64Rec : RplValueRec<Int64>
    {
        protected override void Read(RplReader rr)
        {
            Value = rr.ReadInt64Value();
        }
    }

    public class Int32Rec : RplValueRec<Int32>
    {
        protected override void Read(RplReader rr)
        {
            Value = rr.ReadInt32Value();
        }
    }

    public class ByteRec : RplValueRec<byte>
    {
        protected override void Read(RplReader rr)
        {
            Value = rr.ReadByteValue();
        }
    }

    public class FloatRec : RplValueRec<float>
    {
        protected override void Read(RplReader rr)
        {
            // The cast reaches ReaderBase's float reader, because on an RplReader the same call
            // name resolves to the DateTime version.
            Value = ((ReaderBase)rr).ReadSingleValue();
        }
    }

    public class ColorRec : RplValueRec<Color>
    {
        protected override void Read(RplReader rr)
        {
            // Parsing is lenient: null, empty, malformed hex, a length other than 7 or 9 after
            // '#', or an unknown name all yield Transparent instead of an error.
            var sw = rr.ReadPrefixedString();
            if (string.IsNullOrEmpty(sw))
            {
                Value = C1Colors.Transparent;
                return;
            }
            Color cw;
            if (sw.StartsWith("#"))
            {
                // "#RRGGBB" form: for example, "#FF0000" gives r=255, g=0, b=0 with full opacity
                // from FromRgb.
                if (sw.Length == 7)
                {
                    byte r, g, b;
                    if (
                        byte.TryParse(sw.Substring(1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out r) &&
                        byte.TryParse(sw.Substring(3, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out g) &&
                        byte.TryParse(sw.Substring(5, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b)
                        )
                    {
                        Value = C1Colors.FromRgb(r, g, b);
                        return;
                    }
                    Value = C1Colors.Transparent;
                    return;
                }
                // "#AARRGGBB" form: alpha comes first, so "#80FF0000" is red with alpha 128.
                if (sw.Length == 9)
                {
                    byte a, r, g, b;
                    if (
                        byte.TryParse(sw.Substring(1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out a) &&
                        byte.TryParse(sw.Substring(3, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out r) &&
                        byte.TryParse(sw.Substring(5, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out g) &&
                        byte.TryParse(sw.Substring(7, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b)
                        )
                    {
                        Value = C1Colors.FromArgb(a, r, g, b);
                        return;
                    }
                    Value = C1Colors.Transparent;
                    return;
                }
                Value = C1Colors.Transparent;
                return;
            }
            if (!C1Colors.TryGetColorByName(sw, out cw))
            {
                Value = C1Colors.Transparent;
                return;
            }
            Value = cw;
        }
    }

    /// <summary>
    /// Reads the enum's underlying integer (1 byte or 4 bytes) and unboxes it as T; the CLR allows
    /// unboxing a boxed underlying value as the enum, and any other underlying type throws
    /// NotSupportedException.
    /// </summary>
    public class EnumRec<T> : RplValueRec<T> where T : struct
    {
        protected override void Read(RplReader rr)
        {
            var type = Enum.GetUnderlyingType(typeof(T));
            if (type == typeof(byte)) { Value = (T)(object)rr.ReadByteValue(); return; }
            if (type == typeof(int)) { Value = (T)(object)rr.ReadInt32Value(); return; }
            throw new NotSupportedException();
        }
    }

    public class BytesRec : RplValueRec<byte[]>
    {
        protected override void Read(RplReader rr)
        {
            // A 32-bit length prefix followed by that many bytes; a negative length or one larger
            // than the bytes left in the stream throws before anything is allocated.
            int size = rr.ReadInt32Value();
            if (size < 0) throw new RplParsingException();
            rr.EnsureAvailable(size);
            Value = rr.ReadBytes(size);
        }
    }

    /// <summary>
    /// Report-level metadata read right after the stream header; RplReader.Init pulls each value
    /// out with GetValue, relying on the defaults below when a child is absent.
    /// </summary>
    public class ReportProperties : RplContainerRec
    {
        public const int c_Description = 9;
        public const int c_Location = 10;
        public const int c_Language = 11;
        public const int c_ExecutionTime = 12;
        public const int c_Author = 13;
        public const int c_AutoRefresh = 14;
        public const int c_ReportName = 15;
        public const int c_ConsumeContainerWhiteSpace = 50;

        /// <summary>
        /// Strings default to null, ExecutionTime to DateTime.MinValue, and numbers to boxed int 0
        /// and byte 0, matching the types Init requests.
        /// </summary>
        static readonly RecTable ChildTable;

        static ReportProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(9, () => new StringRec(), null);
            ChildTable.Add(c_Location, () => new StringRec(), null);
            ChildTable.Add(c_Language, () => new StringRec(), null);
            ChildTable.Add(c_ExecutionTime, () => new DateTimeRec(), DateTime.MinValue);
            ChildTable.Add(c_Author, () => new StringRec(), null);
            ChildTable.Add(c_AutoRefresh, () => new Int32Rec(), 0);
            ChildTable.Add(c_ReportName, () => new StringRec(), null);
            ChildTable.Add(c_ConsumeContainerWhiteSpace, () => new ByteRec(), (byte)0);
        }

        protected override RecTable Table
        {
            get { return ChildTable; }
        }
    }

    public class OffsetsArrayElement : RplRec
    {
        public long ReportState;
        public int Count;
        public long[] OffsetsPageContent;

        /// <summary>
        /// Layout: 64-bit report state, 32-bit count, then count 64-bit page-content offsets.
        /// </summary>
        protected override void Read(RplReader sr)
        {
            ReportState = sr.ReadInt64Value();
            Count = sr.ReadInt32Value();
            // The upper bound keeps Count * 8 within int: int.MaxValue / 8 = 268435455, so the
            // largest count passed on gives 2147483640 bytes.
            if (Count < 0 || Count > int.MaxValue / sizeof(long)) throw new RplParsingException();
            sr.EnsureAvailable(Count * sizeof(long));
            OffsetsPageContent = new long[Count];
            for (var i = 0; i < Count; i++)
                OffsetsPageContent[i] = sr.ReadInt64Value();
        }
    }

    /// <summary>
    /// A length parsed from RPL text such as "10.5pt": a float plus a unit drawn from
    /// s_RplSizeUnits.
    /// </summary>
    public struct RplSize
    {
        public static readonly RplSize Empty = new RplSize(0f, RplSizeType.pt);
        public static readonly RplSize OnePoint = new RplSize(1f, RplSizeType.pt);
        public static readonly RplSize Def_FontSize = new RplSize(12f, RplSizeType.pt);
        
        /// <summary>
        /// The position of each unit in this array is used directly as the RplSizeType value, by
        /// TryParse and back in ToString, so array order and enum order must stay in step.
        /// </summary>
        static string[] s_RplSizeUnits = new string[]{"pt", "pc", "in", "mm", "cm"};

        private float m_Value;
        private RplSizeType m_Type;

        public RplSize(float value, RplSizeType type)
        {
            m_Value = value;
            m_Type = type;
        }

        public float Value
        {
            get { return m_Value; }
        }

        public RplSizeType Type
        {
            get { return m_Type; }
        }

        public bool IsZero()
        {
            return m_Value == 0f;
        }

        /// <summary>
        /// On failure value stays Empty, which is 0pt.
        /// </summary>
        public static bool TryParse(string s, out RplSize value)
        {
            value = Empty;
            if (string.IsNullOrEmpty(s)) return false;
            int i = 0;
            // Scans the leading run of digits, '.' and ','; a sign is not included, so "-1pt"
            // stops at index 0 and the empty number fails to parse.
            for(; i < s.Length && (char.IsDigit(s, i) || s[i] == '.' || s[i] == ',') ; i++) ;
            // Reaching the end means there are no unit characters, so a bare "12" is rejected.
            if (i>=s.Length) return false;
            // Parsed with the invariant culture, so '.' is the decimal point. For "10.5pt", i is
            // 4, the value is 10.5 and the unit is "pt".
            if (!float.TryParse(s.Substring(0, i), NumberStyles.Any, CultureInfo.InvariantCulture, out value.m_Value)) return false;
            var units = s.Substring(i).Trim();
            // Whitespace around the unit is trimmed and case is ignored, so "10.5 PT" matches
            // index 0; an unknown unit returns false even though the number parsed.
            for (i = 0; i < s_RplSizeUnits.Length; i++)
            {
                if (string.Compare(s_RplSizeUnits[i], units, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    value.m_Type = (RplSizeType)i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the unit straight after the number with no space, for example "10.5pt", which
        /// TryParse accepts again.
        /// </summary>
        public override string ToString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture) + s_RplSizeUnits[(int)m_Type];
        }
    }

    public class RplSizeRec : RplValueRec<RplSize>
    {
        protected override void Read(RplReader rr)
        {
            var vw = rr.ReadPrefixedString();
            // A null or unparsable size string fails the whole parse, and the message includes the
            // offending text.
            if (!RplSize.TryParse(vw, out Value)) throw new RplParsingException(Strings.RplReaderInvalidRplSize, vw);
        }
    }

    public class ImageConsolidationOffsetsRec : RplValueRec<Rect>
    {
        protected override void Read(RplReader rr)
        {
            // Four 32-bit integers, passed to Rect in the order left, top, width, height.
            var l = (int)rr.ReadInt32Value();
            var t = (int)rr.ReadInt32Value();
            var w = (int)rr.ReadInt32Value();
            var h = (int)rr.ReadInt32Value();
            Value = new Rect(l, t, w, h);
        }
    }

    /// <summary>
    /// Image data defined inline; ImageDataProperties registers the enclosing record in
    /// SharedImages so later references by offset can reuse it.
    /// </summary>
    public class InlineSharedImageDataProperties : RplContainerRec
    {
        public const byte c_ImageMimeType = 0;
        public const byte c_ImageName = 1;
        public const byte c_ImageData = 2;
        public const byte c_Width = 3;
        public const byte c_Height = 4;
        public const byte c_HorizontalResolution = 5;
        public const byte c_VerticalResolution = 6;
        public const byte c_RawFormat = 7;

        /// <summary>
        /// Protected so the derived class can copy these entries; ImageData defaults to null, while
        /// name and MIME type default to empty strings.
        /// </summary>
        protected static readonly RecTable ChildTable;

        static InlineSharedImageDataProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_ImageMimeType, () => new StringRec(), string.Empty);
            ChildTable.Add(c_ImageName, () => new StringRec(), string.Empty);
            ChildTable.Add(c_ImageData, () => new BytesRec(), null);
            ChildTable.Add(c_Width, () => new Int32Rec(), 0);
            ChildTable.Add(c_Height, () => new Int32Rec(), 0);
            ChildTable.Add(c_HorizontalResolution, () => new FloatRec(), 0f);
            ChildTable.Add(c_VerticalResolution, () => new FloatRec(), 0f);
            ChildTable.Add(c_RawFormat, () => new EnumRec<ImageRawFormat>(), ImageRawFormat.BMP);
        }

        protected override RecTable Table
        {
            get { return ChildTable; }
        }

        protected override void Read(RplReader rr)
        {
            base.Read(rr);
        }
    }

    /// <summary>
    /// Adds two consolidation-offset tags on top of the inline image tags; both read the same
    /// four-integer rectangle.
    /// </summary>
    public class NonSharedImageDataProperties : InlineSharedImageDataProperties
    {
        public const byte c_ImageConsolidationOffsets_10_3_1 = 37;
        public const byte c_ImageConsolidationOffsets_10_6 = 49;

        protected static readonly RecTable ChildTable;

        /// <summary>
        /// Reading the base ChildTable here runs the base static constructor first, so the copy
        /// always sees a filled table.
        /// </summary>
        static NonSharedImageDataProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(InlineSharedImageDataProperties.ChildTable);
            ChildTable.Add(c_ImageConsolidationOffsets_10_3_1, () => new ImageConsolidationOffsetsRec(), Rect.Empty);
            ChildTable.Add(c_ImageConsolidationOffsets_10_6, () => new ImageConsolidationOffsetsRec(), Rect.Empty);
        }

        /// <summary>
        /// Because this Table returns the extended table, ReadChildren accepts the extra tags only
        /// for this subclass.
        /// </summary>
        protected override RecTable Table
        {
            get { return ChildTable; }
        }

        protected override void Read(RplReader rr)
        {
            base.Read(rr);
        }
    }

    /// <summary>
    /// UseSharedImageDataProperties
    /// </summary>
    public class UseSharedImageDataProperties : RplRec
    {
        /// <summary>
        /// Absolute stream position of the shared image data, passed to
        /// RplReader.GetOrReadImageData.
        /// </summary>
        public long Offset;

        protected override void Read(RplReader rr)
        {
            Offset = rr.ReadInt64Value();
        }
    }

    /// <summary>
    /// Reads one image definition whose first byte selects its form: a reference to shared data,
    /// inline shared data, or data used only here. Exactly one of the three typed fields below is
    /// filled, matching ImagePropertiesType.
    /// </summary>
    public class ImageDataProperties : RplRec
    {
        /// <summary>
        /// UseSharedImageDataProperties
        /// </summary>
        public const byte c_UseSharedImageDataProperties = 0x02;
        /// <summary>
        /// InlineSharedImageDataProperties
        /// </summary>
        public const byte c_InlineSharedImageDataProperties = 0x00;
        /// <summary>
        /// NonSharedImageDataProperties
        /// </summary>
        public const byte c_NonSharedImageDataProperties = 0x01;

        public byte ImagePropertiesType;
        public long Offset;

        public UseSharedImageDataProperties UseSharedImageDataProperties;
        public InlineSharedImageDataProperties InlineSharedImageDataProperties;
        public NonSharedImageDataProperties NonSharedImageDataProperties;
        /// <summary>
        /// Set only for the reference form; it holds the shared record from the reader's cache,
        /// which was read by seeking to the referenced offset if it was not already cached.
        /// </summary>
        public ImageDataProperties SharedImageDataProperties;

        protected override void Read(RplReader rr)
        {
            // Taken before the type byte is read; this value is the key under which an inline
            // definition registers itself in rr.SharedImages.
            Offset = rr.Offset - 1;
            ImagePropertiesType = rr.ReadByteValue();
            switch (ImagePropertiesType)
            {
                case c_UseSharedImageDataProperties:
                    UseSharedImageDataProperties = new UseSharedImageDataProperties();
                    UseSharedImageDataProperties.ReadRec(rr);
                    // Returns a cached record for that offset when present; otherwise the reader
                    // seeks there, reads a new ImageDataProperties, caches it and restores the
                    // stream position, so reading continues right after this record.
                    SharedImageDataProperties = rr.GetOrReadImageData(UseSharedImageDataProperties.Offset);
                    break;
                case c_InlineSharedImageDataProperties:
                    InlineSharedImageDataProperties = new InlineSharedImageDataProperties();
                    InlineSharedImageDataProperties.ReadRec(rr);
                    // Registering here lets later reference-form records at that offset reuse this
                    // object without seeking.
                    rr.SharedImages.Add(Offset, this);
                    break;
                case c_NonSharedImageDataProperties:
                    NonSharedImageDataProperties = new NonSharedImageDataProperties();
                    NonSharedImageDataProperties.ReadRec(rr);
                    break;
                // Any other type byte cannot be sized, so parsing stops.
                default:
                    throw new RplParsingException();
            }
        }
    }

    public class BackgroundImage : RplRec
    {
        /// <summary>
        /// ImageDataProperties
        /// </summary>
        public const byte c_ImageDataProperties = 0x2A;

        public ImageDataProperties ImageDataProperties;

        protected override void Read(RplReader rr)
        {
            // A background image must begin with the 0x2A ImageDataProperties tag; any other byte
            // throws.
            if (rr.ReadByteValue() != c_ImageDataProperties) throw new RplParsingException();
            ImageDataProperties = new ImageDataProperties();
            ImageDataProperties.ReadRec(rr);
        }
    }
}
