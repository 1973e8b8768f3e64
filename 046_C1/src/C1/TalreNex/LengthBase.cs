/*
 * Parses, compares and formats lengths, which take one of four forms: the shared auto marker, an
 * absolute number with a unit, a dotted reference to another object's dimension, or an expression
 * handled by LengthExp's compiler. Parse picks the form from the string's content. Empty or "auto"
 * gives the auto marker. A leading digit, '.' or '-' gives a numeric scan. Operators or
 * parentheses give the expression compiler, and anything else is read as a dotted reference. The
 * Create factories return a shared predefined instance when an equal one exists, so a parsed
 * length may be an object other callers also hold.
 */
using System;
using System.ComponentModel.Design;
using System.Text;
using System.Globalization;
using System.ComponentModel;


using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
    /// <summary>
    /// Abstract root of every length kind; besides the kind checks it holds the static parsing and
    /// factory code that all kinds go through.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [TypeConverter(typeof(LengthBase.TypeConverter))]
    internal abstract class LengthBase
    {   
        //----------------------------------
        #region ** static section

        static private LengthAuto s_auto             = new LengthAuto();
        /// <summary>
        /// Positions must line up with UnitTypeEnum values from Default to LineSpacing, because
        /// both StringToUnitType and UnitTypeToString index this array by the enum's integer value.
        /// </summary>
        static private string[] s_unitsNames = new string[]{"def", "doc", "in", "mm", "pc", "pix", "pt", "tw", "inhs", "dsp", "cm", "em", "ex", "ls"};

        /// <exclude/>
        static public bool StringToUnitType(string s, ref UnitTypeEnum units)
        {
            // A missing unit suffix counts as success with Default units, so a bare number such as
            // "12" parses to a value with Default units.
            if (s == null || s.Length == 0)
            {
                units = UnitTypeEnum.Default;
                return true;
            }
            // Lower-casing makes the lookup case-insensitive, but the text is not trimmed, so a
            // suffix with a leading space matches no name and the call returns false.
            s = s.ToLower();
            for(int i = (int)UnitTypeEnum.Default; i <= (int)UnitTypeEnum.LineSpacing; i++)
            {
                if (s_unitsNames[i] == s)
                {
                    units = (UnitTypeEnum)i;
                    return true;
                }
            }
            return false;
        }
        
        /// <exclude/>
        static public string UnitTypeToString(UnitTypeEnum units)
        {
            // Default is written as nothing, so ToString on a LengthAbs with Default units prints
            // only the number, which StringToUnitType maps back to Default.
            if (units == UnitTypeEnum.Default) return string.Empty;
            return s_unitsNames[(int)units];
        }

        /// <summary>
        /// Maps a dimension word to DimensionEnum, case-insensitively and ignoring surrounding
        /// spaces; "x" and "y" are accepted as synonyms for Left and Top. Returns false for any
        /// other word without changing dimension.
        /// </summary>
        static public bool StringToDimension(string s, ref DimensionEnum dimension)
        {
            if (s == null)
            {
                dimension = DimensionEnum.Default;
                return true;
            }
            s = s.Trim().ToLower();
            // Both the empty string and "default" give Default. ParseLengthRef relies on this: a
            // trailing dot, as in "parent.", leaves an empty last segment that is taken as the
            // Default dimension.
            if (s.Length == 0 || s == "default")
            {
                dimension = DimensionEnum.Default;
            }
            else if (s == "left")
            {
                dimension = DimensionEnum.Left;
            }
            else if (s == "x")
            {
                dimension = DimensionEnum.Left;
            }
            else if (s == "top")
            {
                dimension = DimensionEnum.Top;
            }
            else if (s == "y")
            {
                dimension = DimensionEnum.Top;
            }
            else if (s == "right")
            {
                dimension = DimensionEnum.Right;
            }
            else if (s == "bottom")
            {
                dimension = DimensionEnum.Bottom;
            }
            else if (s == "width")
            {
                dimension = DimensionEnum.Width;
            }
            else if (s == "height")
            {
                dimension = DimensionEnum.Height;
            }
            else 
                return false;
            return true;
        }

        /// <include file='Doc/LengthBase.doc.xml' path='doc/members/member[@name="Parse"]/*'/>
        static public LengthBase Parse(string s, bool throwException)
		{
			// Null, empty and "auto" in any letter case all return the single shared LengthAuto
			// instance, so IsAuto stays true for every parse of these strings.
			if (string.Compare(s, "auto", true) == 0 || s == null || s.Length == 0) return Auto;

			// The numeric attempt never throws. When it fails, for example on "-" alone, control
			// falls through to expression or reference parsing, so those parsers produce the final
			// error.
			if (s[0] >= '0' && s[0] <= '9' || s[0] == '.' || s[0] == '-')
            {
                double value = 0;
                UnitTypeEnum units= UnitTypeEnum.Default;
                if(ParseLengthAbs(s, false, ref value, ref units))
                {
                    return CreateLengthAbs(value, units);
                }
            }
            
			// A string with any of the expression compiler's operator characters, or a
			// parenthesis, goes to the expression compiler. Every other string is parsed as a
			// dotted reference.
			if (s.IndexOfAny(C1.TalreNex.LengthExp.Compiler.OperatorChars.ToCharArray()) != -1 ||
                s.IndexOf('(') != -1 || s.IndexOf(')') != -1)
            {
                object[] elements = null;
                if(ParseLengthExp(s, throwException, ref elements)) 
                {
                    return CreateLengthExp(elements);
                }
            }
            else
            {
                LengthRef.UnitRefElem[] elements = null;
                DimensionEnum dimension = DimensionEnum.Default;
                if (ParseLengthRef(s, throwException, ref elements, ref dimension))
                {
                    return CreateLengthRef(elements, dimension);
                }
            }
			// Reached only when throwException is false and the chosen parser failed; callers must
			// handle a null result.
			return null;
		}

        /// <exclude/>
        public class TypeConverter : TypeConverterBase
        {
            /// <summary>
            /// Uses the throwing path, so invalid text typed into a property grid raises an
            /// exception instead of producing null.
            /// </summary>
            protected override object ObjFromString(ITypeDescriptorContext context, string str)
            {
                return LengthBase.Parse(str, true);
            }
            protected override string StringFromObj(ITypeDescriptorContext context, object o)
            {
                return o.ToString();
            }
        }

        #endregion

        internal virtual bool DependsOnAuto
        {
            get
            {
                return false;
            }
        }

        public bool IsAuto
        {
            get
            {
                // Reference equality: only the s_auto singleton counts as auto, even though
                // LengthAuto.Equals treats every LengthAuto as equal.
                return object.ReferenceEquals(this, s_auto);
            }
        }
        
        public bool IsEmpty
        {
            get
            {
                // Any zero absolute length counts as empty whatever its units, so both 0mm and 0pt
                // are empty; auto, references and expressions never are.
                LengthAbs empty = this as LengthAbs;
                return (empty != null) && (empty.Value == 0);
            }
        }

        public bool IsAbs
        {
            get
            {
                return (this is LengthAbs);
            }
        }

        // These factories can return predefined LengthRef(s) & LengthAbs(s).

        /// <exclude/>
        static internal LengthAbs CreateLengthAbs(double value, UnitTypeEnum units)
        {
            // Linear search of the small predefined table; for example 0 with Mm returns the
            // shared Predefined.Empty object instead of a new one.
            foreach (LengthAbs length in LengthAbs.Predefined.Values)
            {
                if (length.Value == value && length.Units == units) return length;
            }
            return new LengthAbs(value, units);
        }

        /// <exclude/>
        static internal LengthExp CreateLengthExp(object[] elements)
        {
            foreach (LengthExp length in LengthExp.Predefined.Values)
            {
                if (length.Equals(elements)) return length;
            }
            return new LengthExp(elements);
        }

        /// <exclude/>
        static internal LengthRef CreateLengthRef(LengthRef.UnitRefElem[] elements, DimensionEnum dimension)
        {
            foreach (LengthRef length in LengthRef.Predefined.Values)
            {
                if (length.Equals(elements, dimension)) return length;
            }
            return new LengthRef(elements, dimension);
        }

        /// <exclude/>
        static internal bool ParseLengthAbs(string s, bool throwException, ref double value, ref UnitTypeEnum units)
        {
            // Scans the leading number by hand, then parses that part with the invariant culture
            // and takes the rest of the string as the unit suffix.
            if (s == null || s.Length == 0)
            {
                if (throwException) throw new System.ArgumentException("LengthBase cannot be created from the empty string.");
                return false;
            }
            int index = 0;
            // Parse number:
            if (s[index] == '-') index++;
            // The scan accepts digits, '.', and an 'e' or 'E' only when the next character is '-'
            // or a digit. For "2em" it stops at index 1 ('e' is followed by 'm'), so the number is
            // "2" and the unit is "em". For "1e-3in" it jumps over "e-" and stops at index 4,
            // giving "1e-3" and "in".
            while (index < s.Length && (
                s[index] >= '0' && s[index] <= '9' || // digits
                s[index] == '.' || 
                (index < (s.Length - 1) && (s[index] == 'e' || s[index] == 'E') && 
                (s[index + 1] == '-' || s[index + 1] >= '0' && s[index + 1]  <= '9'))
                ))
            {
                // Skipping two characters takes in the exponent marker and its sign or first digit
                // together, which the condition above has already checked.
                if (s[index] == 'e' || s[index] == 'E') index += 2;
                else index++;
            }
            // Zero means the first character was neither '-' nor part of a number, for example
            // "abc"; a lone leading '-' gives index 1 and is rejected later by the numeric parse.
            if (index <= 0)
            {
                if (throwException) throw new System.ArgumentException(string.Format("LengthAbs cannot be created from the [{0}].", s));
                return false;
            }
            // The invariant culture is used so '.' is always the decimal separator. Strings such
            // as "." or "-" pass the scan but are not numbers; they throw only when throwException
            // is true, otherwise the parse returns false.
            if (throwException)
                value = double.Parse(s.Substring(0, index), NumberFormatInfo.InvariantInfo);
            else if (!double.TryParse(s.Substring(0, index), NumberStyles.Float | NumberStyles.AllowThousands, NumberFormatInfo.InvariantInfo, out value))
                return false;
            // Whatever follows the number, possibly empty, must be a unit name; "10mm" leaves
            // "mm", and "10" leaves "" which gives Default units.
            string unitString = s.Substring(index, s.Length - index);
            if (!StringToUnitType(unitString, ref units))
            {
                if (throwException) throw new System.ArgumentException(string.Format("LengthAbs cannot be created from the [{0}], unsupported units [{1}].", s, unitString));
                return false;
            }
            return true;
        }

        /// <exclude/>
        static internal bool ParseLengthRef(string s, bool throwException, ref LengthRef.UnitRefElem[] elements, ref DimensionEnum dimension)
        {
            s = s.Trim();
            if (s.Length == 0)
            {
                if (throwException) throw new System.ArgumentException(string.Format("LengthRef cannot be created from string: [{0}].", s));
                return false;
            }
            
            // Splits on '.', so a reference has the form source[.source...][.dimension]; for
            // example "parent.width" gives the segments "parent" and "width".
            string[] par = s.Split(new char[] { '.' });            
            int count = par.Length;
            dimension = DimensionEnum.Default;
            // Only the last segment is tried as a dimension. When it matches, it is removed from
            // the sources. Otherwise every segment is a source and the dimension stays Default.
            if (StringToDimension(par[par.Length - 1], ref dimension)) count = par.Length - 1;

            // A lone dimension such as "width" or "x" leaves no source segments, and is read as
            // that dimension of Self.
            if (count == 0) // size, x, y
            {
                elements = new LengthRef.UnitRefElem[] { new LengthRef.UnitRefElem(ReferenceEnum.Self) };
            }
            else
            {
                elements = new LengthRef.UnitRefElem[count];
                for (int i = 0; i < count; i++)
                {
                    string name = par[i];
                    // Keywords are compared in lower case, but the original spelling in name is
                    // what gets stored for named references.
                    string lname = name.ToLower();
                    switch (lname)
                    {
                        case "parent":
                            elements[i].Source = ReferenceEnum.Parent;
                            break;
                        case "self":
                            elements[i].Source = ReferenceEnum.Self;
                            break;
                        case "next":
                            elements[i].Source = ReferenceEnum.Next;
                            break;
                        case "prev":
                            elements[i].Source = ReferenceEnum.Prev;
                            break;
                        case "page":
                            elements[i].Source = ReferenceEnum.Page;
                            break;
                        case "pageindex":
                            elements[i].Source = ReferenceEnum.PageIndex;
                            break;
                        case "column":
                            elements[i].Source = ReferenceEnum.Column;
                            break;
                        default:
                            // A keyword followed by an integer sets SourceNo; for example "page2"
                            // gives Page with SourceNo 2 and "column1" gives Column with SourceNo
                            // 1. The "pageindex" prefix is tried before "page".
                            if (lname.StartsWith("pageindex") && ConversionHelpers.TryParseInt(lname.Substring("pageindex".Length), out elements[i].SourceNo))
                            {
                                elements[i].Source = ReferenceEnum.PageIndex;
                                break;
                            }
                            else if (lname.StartsWith("page") && ConversionHelpers.TryParseInt(lname.Substring("page".Length), out elements[i].SourceNo))
                            {
                                elements[i].Source = ReferenceEnum.Page;
                                break;
                            }
                            else if (lname.StartsWith("column") && ConversionHelpers.TryParseInt(lname.Substring("column".Length), out elements[i].SourceNo))
                            {
                                elements[i].Source = ReferenceEnum.Column;
                                break;
                            }
                            else
                            {
                                // Any segment that is not a keyword, or not a keyword plus a
                                // number, becomes a reference by name with its original case kept.
                                elements[i].Source = ReferenceEnum.Name;
                                elements[i].SourceName = name;
                            }
                            break;
                    }
                }
            }

            // Shape rules checked after parsing. Column must stand alone. Page and PageIndex allow
            // at most one following segment, which must be Column. For example "page.column.width"
            // passes, "page2.column.width" fails because the page is numbered but the column is
            // not, and "page2.column1.width" passes.
            if (elements[0].Source == ReferenceEnum.Column && elements.Length > 1)
            {
                if (throwException) throw new System.ArgumentException(string.Format("LengthRef cannot be created from string: [{0}].", s));
                return false;
            }
            else if (elements[0].Source == ReferenceEnum.Page && (elements.Length > 2 ||
                (elements.Length == 2 && elements[1].Source != ReferenceEnum.Column) || /* Page.Width is valid */
                ((elements.Length == 2) && elements[0].SourceNo > 0 && elements[1].SourceNo <= 0) /* Page2.Width is incorrect */))
            {
                if (throwException) throw new System.ArgumentException(string.Format("LengthRef cannot be created from string: [{0}].", s));
                return false;
            }
            else if (elements[0].Source == ReferenceEnum.PageIndex && (elements.Length > 2 ||
                (elements.Length == 2 && elements[1].Source != ReferenceEnum.Column) || /* PageIndex.Width is valid */
                ((elements.Length == 2) && elements[0].SourceNo >= 0 && elements[1].SourceNo <= 0) /* PageIndex-Odd.Width is incorrect */))
            {
                if (throwException) throw new System.ArgumentException(string.Format("LengthRef cannot be created from string: [{0}].", s));
                return false;
            }
            return true;
        }

        internal static bool ParseLengthExp(string s, bool throwException, ref object[] elements)
        {
            string AdditInfo;
            // The compiler does all the expression parsing; AdditInfo carries its error text,
            // which is used only in the exception message.
            if (C1.TalreNex.LengthExp.Compiler.Compile(s, out elements, out AdditInfo))
            {
                return true;
			}
			else
			{
                // Unlike the other parsers, this failure raises a plain Exception rather than an
                // ArgumentException, so callers that catch only ArgumentException will not see it.
                if (throwException) throw new Exception(string.Format("LengthExp cannot be created from string: [{0}]. Error: [{1}].", s, AdditInfo));
				return false;
			}
        }

        /// <summary>
        /// The one shared auto instance. Parse returns it for "auto" and empty input, and IsAuto
        /// compares against it by reference.
        /// </summary>
        static public LengthAuto Auto { get { return s_auto; } }

    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class LengthAuto : LengthBase
    {
        /// <summary>
        /// Internal so that new instances can be made only from inside the assembly; Parse itself
        /// always returns the static s_auto object.
        /// </summary>
        internal LengthAuto()
        {
        }
        public override bool Equals(object obj)
        {
            // Any LengthAuto equals any other, whereas IsAuto recognises only the singleton.
            return (obj is LengthAuto) || base.Equals (obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override string ToString()
        {
            return "auto";
        }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class LengthAbs : LengthBase
    {
        /// <summary>
        /// Both fields are set once by a constructor, and no code shown here changes them
        /// afterwards.
        /// </summary>
        private double _value;
        private UnitTypeEnum _units;

        internal LengthAbs()
        {
        }

        /// <summary>
        /// Throws ArgumentException on bad text, for example an unknown unit suffix, because the
        /// parse is called with throwException set to true.
        /// </summary>
        public LengthAbs(string s)
        {
            LengthBase.ParseLengthAbs(s, true, ref _value, ref _units);
        }

        public LengthAbs(double value, UnitTypeEnum units)
        {
            _value = value;
            _units = units;        
        }

        public override bool Equals(object obj)
        {
            LengthAbs l = obj as LengthAbs;
            if (l == null) return base.Equals (obj);
            // Exact comparison of the double value, so 1.0 and 0.99999 in the same units are not
            // equal; Compare applies a tolerance instead.
            return _value == l._value && _units == l._units;
        }

        public override int GetHashCode()
        {
            // Truncates the value to an integer before mixing in the units, so 1.2mm and 1.7mm
            // share a hash; this stays consistent with Equals.
            return (int)_value ^ (int)_units;
        }

        public override string ToString()
        {
            // Invariant culture keeps '.' as the decimal separator, matching ParseLengthAbs, so
            // the output round-trips; 2.5 with Default units prints "2.5".
            return _value.ToString(CultureInfo.InvariantCulture) + LengthBase.UnitTypeToString(_units);
        }        
        
        /// <summary>
        /// Compares two absolute lengths with a tolerance. The result is -2 when at least one side
        /// has units that cannot be converted here.
        /// </summary>
        public int Compare(LengthAbs other, C1PrintDocument doc, object font)
        {
            // compare the same units
            if (this.Units == other.Units)
            {
                // For equal units no conversion is needed; the tolerance comes from the scale of
                // that unit.
                return ConversionHelpers.CompareWithTolerance(this.Value, other.Value, ConversionHelpers.GetUnitScale(this.Units));            
            }

            // Unable to compare LengthAbs whith UnitType: Default, Em, Ex, LineSpacing, Pixel 
            // because LengthAbs class doesn't hold information about doc & font
            if (this.Units == UnitTypeEnum.Default ||
                this.Units == UnitTypeEnum.Em ||
                this.Units == UnitTypeEnum.Ex ||
                this.Units == UnitTypeEnum.LineSpacing ||
                this.Units == UnitTypeEnum.Pixel ||
                other.Units == UnitTypeEnum.Default ||
                other.Units == UnitTypeEnum.Em ||
                other.Units == UnitTypeEnum.Ex ||
                other.Units == UnitTypeEnum.LineSpacing ||
                other.Units == UnitTypeEnum.Pixel)
            {
                // These units depend on a document, font or device that this object does not hold,
                // so -2 reports them as not comparable.
                return -2;
            }

            // convert all units to Document
            double v1 = ConversionHelpers.ConvertUnits(this.Value, this.Units, UnitTypeEnum.Document, 0, 0);
            // Both values are converted to Document units with zero for the two extra arguments,
            // then compared with a fixed tolerance of 0.02.
            double v2 = ConversionHelpers.ConvertUnits(other.Value, other.Units, UnitTypeEnum.Document, 0, 0);
            return ConversionHelpers.CompareWithTolerance(v1, v2, 0.02d);
        }

        public double Value { get { return _value; } }
        public UnitTypeEnum Units { get { return _units; } }

        public sealed class Predefined
        {
            /// <summary>
            /// Shared instances that CreateLengthAbs hands out in place of new objects. Changing
            /// them would affect every length that holds them.
            /// </summary>
            static private LengthAbs s_Empty     = new LengthAbs(0, UnitTypeEnum.Mm);
            static private LengthAbs s_LineWidth = new LengthAbs(1, UnitTypeEnum.Point);
            static private LengthAbs s_BoldLineWidth = new LengthAbs(2, UnitTypeEnum.Point);
            /// <summary>
            /// The table CreateLengthAbs scans; an instance defined above but missing from this
            /// array is never returned by the factory.
            /// </summary>
            static private LengthAbs[] s_Predefined = new LengthAbs[]{s_Empty, s_LineWidth, s_BoldLineWidth};
            static public LengthAbs Empty { get { return s_Empty; } }
            static public LengthAbs LineWidth { get { return s_LineWidth; } }
            static public LengthAbs BoldLineWidth { get { return s_BoldLineWidth; } }
            static public LengthAbs[] Values { get { return s_Predefined; } }
        }
    }

    /// <exclude/>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class LengthRef : LengthBase
    {
        /// <exclude/>
        public struct UnitRefElem : IC1NativeSerializable
        {
            /// <exclude/>
            public ReferenceEnum Source;
            /// <exclude/>
            public string SourceName;
            /// <exclude/>
            public int SourceNo;
            /// <summary>
            /// SourceNo starts at 0 here. Parsing also leaves 0 on plain keywords such as "page",
            /// because array elements start with default field values.
            /// </summary>
            public UnitRefElem(ReferenceEnum source)
            {
                Source = source;
                SourceName = null;
                SourceNo = 0;
            }
            /// <exclude/>
            public UnitRefElem(ReferenceEnum source, string sourceName, int sourceNo)
            {
                Source = source;
                SourceName = sourceName;
                SourceNo = sourceNo;
            }
            public UnitRefElem(ReferenceEnum source, int sourceNo)
            {
                Source = source;
                SourceName = null;
                SourceNo = sourceNo;
            }
            public UnitRefElem(string sourceName)
            {
                Source = ReferenceEnum.Name;
                SourceName = sourceName;
                SourceNo = 0;
            }

            /// <exclude/>
            public override string ToString()
            {
                // Name gives the stored name and Id gives only its number. Page, Column and
                // PageIndex append SourceNo when it is zero or more, so SourceNo -1 prints as
                // plain "Page" and 2 prints as "Page2".
                if (Source == ReferenceEnum.Name) return SourceName; 
                if (Source == ReferenceEnum.Id) return SourceNo.ToString();
                if ((Source == ReferenceEnum.Page || Source == ReferenceEnum.Column || Source == ReferenceEnum.PageIndex) &&
                    SourceNo >= 0)
                {
                    return Source.ToString() + SourceNo.ToString();
                }
                return Source.ToString();
            }

            /// <summary>
            /// Writes Source, SourceName and SourceNo in that order; Deserialize must read them
            /// back in the same order.
            /// </summary>
            void IC1NativeSerializable.Serialize(NativeWriter writer)
            {
                writer.WriteVarInt64((int)Source);
                writer.WriteString(SourceName);
                writer.WriteInt32(SourceNo);
            }
            void IC1NativeSerializable.Deserialize(NativeReader reader)
            {
                // Source is stored as a variable-length integer and cast back through int to the
                // enum.
                Source = (ReferenceEnum)(int)reader.ReadVarInt64();
                SourceName = reader.ReadString();
                SourceNo = reader.ReadInt32();
            }
        }

        public sealed class Predefined
        {
            /// <summary>
            /// Shared instances that CreateLengthRef can return in place of new objects; each holds
            /// a single source element.
            /// </summary>
            static private LengthRef s_ParentLeft    = new LengthRef(ReferenceEnum.Parent, DimensionEnum.Left);
            static private LengthRef s_ParentTop     = new LengthRef(ReferenceEnum.Parent, DimensionEnum.Top);
            static private LengthRef s_ParentRight   = new LengthRef(ReferenceEnum.Parent, DimensionEnum.Right);
            static private LengthRef s_ParentBottom  = new LengthRef(ReferenceEnum.Parent, DimensionEnum.Bottom);
            static private LengthRef s_ParentWidth   = new LengthRef(ReferenceEnum.Parent, DimensionEnum.Width);
            static private LengthRef s_ParentHeight  = new LengthRef(ReferenceEnum.Parent, DimensionEnum.Height);

            static private LengthRef s_PrevRight  = new LengthRef(ReferenceEnum.Prev, DimensionEnum.Right);
            static private LengthRef s_PrevBottom = new LengthRef(ReferenceEnum.Prev, DimensionEnum.Bottom);
            static private LengthRef s_PrevHeight = new LengthRef(ReferenceEnum.Prev, DimensionEnum.Height);

            static private LengthRef s_NextHeight = new LengthRef(ReferenceEnum.Next, DimensionEnum.Height);

            static private LengthRef s_Parent        = new LengthRef(ReferenceEnum.Parent, DimensionEnum.Default);

            static private LengthRef s_Self          = new LengthRef(ReferenceEnum.Self, DimensionEnum.Default);
            static private LengthRef s_SelfWidth     = new LengthRef(ReferenceEnum.Self, DimensionEnum.Width);
            static private LengthRef s_SelfHeight    = new LengthRef(ReferenceEnum.Self, DimensionEnum.Height);

            /// <summary>
            /// Page elements here carry SourceNo -1, which ToString prints as plain "Page" with no
            /// number.
            /// </summary>
            static private LengthRef s_PageWidth     = new LengthRef(new LengthRef.UnitRefElem(ReferenceEnum.Page, -1), DimensionEnum.Width);
            static private LengthRef s_PageHeight    = new LengthRef(new LengthRef.UnitRefElem(ReferenceEnum.Page, -1), DimensionEnum.Height);

            /// <summary>
            /// The table CreateLengthRef scans, using the element-wise Equals overload.
            /// </summary>
            static private LengthRef[] s_Values = new LengthRef[]
			{
				s_ParentLeft, s_ParentTop, s_ParentRight, s_ParentBottom, s_ParentWidth, 
				s_PrevHeight, s_PrevRight, s_PrevBottom, s_PrevHeight, s_NextHeight,
				s_Parent, s_SelfWidth, s_SelfHeight, s_PageWidth, s_PageHeight, s_Self
			};
            static public LengthRef ParentLeft { get { return s_ParentLeft; } }
            static public LengthRef ParentTop { get { return s_ParentTop; } }
            static public LengthRef ParentWidth { get { return s_ParentWidth; } }
            static public LengthRef ParentHeight { get { return s_ParentHeight; } }

            static public LengthRef PrevRight { get { return s_PrevRight; } }
            static public LengthRef PrevBottom { get { return s_PrevBottom; } }
            static public LengthRef PrevHeight { get { return s_PrevHeight; } }

            static public LengthRef NextHeight { get { return s_NextHeight; } }

            static public LengthRef Parent { get { return s_Parent; } }
            static public LengthRef Self { get { return s_Self; } }

            static public LengthRef ParentRight { get { return s_ParentRight; } }
            static public LengthRef ParentBottom { get { return s_ParentBottom; } }
            static public LengthRef SelfWidth { get { return s_SelfWidth; } }
            static public LengthRef SelfHeight { get { return s_SelfHeight; } }

            static public LengthRef PageWidth { get { return s_PageWidth; } }
            static public LengthRef PageHeight { get { return s_PageHeight; } }

            static public LengthRef[] Values { get { return s_Values; } }
        } 

        /// <summary>
        /// The chain of sources, resolved from first to last, together with the dimension taken
        /// from the final one.
        /// </summary>
        private UnitRefElem[] _elements;
        private DimensionEnum _dimension;

        /// <exclude/>
        internal LengthRef()
        {
        }

        /// <exclude/>
        public LengthRef(string s)
        {
            // Throws ArgumentException when the text breaks the shape rules in ParseLengthRef.
            LengthBase.ParseLengthRef(s, true, ref _elements, ref _dimension);
        }

        /// <exclude/>
        public LengthRef(UnitRefElem[] elements, DimensionEnum dimension)
        {
            _elements = elements;
            _dimension = dimension;
        }

        /// <exclude/>
        public LengthRef(UnitRefElem element, DimensionEnum dimension)
        {
            _elements = new UnitRefElem[] { element };
            _dimension = dimension;
        }

        /// <exclude/>
        public LengthRef(ReferenceEnum source, DimensionEnum dimension)
        {
            _elements = new UnitRefElem[] { new UnitRefElem(source) };
            _dimension = dimension;
        }

        /// <exclude/>
        internal void SetDimension(DimensionEnum dimension)
        {
            // Instances from CreateLengthRef can be shared predefined objects, so changing the
            // dimension here changes it for every holder of that instance.
            _dimension = dimension;        
        }

        /// <exclude/>
        internal bool Equals(UnitRefElem[] elements, DimensionEnum dimension)
        {
            // Two references match only when the dimension, the element count and every element in
            // order are equal.
            if (_dimension != dimension  || _elements.Length != elements.Length) return false;
            for (int i = 0; i < _elements.Length; i++)
            {
                // UnitRefElem does not override Equals, so the struct's default Equals compares
                // Source, SourceName and SourceNo field by field.
                if (!_elements[i].Equals(elements[i])) return false;
            }
            return true;
        }
        /// <exclude/>
        public override bool Equals(object obj)
        {
            LengthRef l = obj as LengthRef;
            if (l == null) return base.Equals (obj);
            return Equals(l._elements, l._dimension);
        }

        /// <exclude/>
        public override int GetHashCode()
        {
            int hash = 0;
            // XOR of the element hashes ignores their order; this is still consistent with Equals,
            // which requires equal elements in the same order.
            foreach (UnitRefElem e in _elements)
            {
                hash ^= e.GetHashCode();
            }
            return hash ^ (int)_dimension;
        }

        /// <exclude/>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Each source is followed by a dot, and the dimension name always comes last; for
            // example Parent with Width prints "Parent.Width".
            foreach (UnitRefElem e in _elements)
            {
                sb.Append(e.ToString());
                sb.Append('.');
            }
            // Default is printed as "Default", which StringToDimension accepts, so for example
            // "Parent.Default" parses back to Parent with Default.
            sb.Append(Dimension.ToString());
            return sb.ToString();
        }

        /// <exclude/>
        public UnitRefElem[] Elements { get { return _elements; } }
        /// <exclude/>
        public DimensionEnum Dimension { get { return _dimension; } }
    }
}
