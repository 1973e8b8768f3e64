/*
 * Holds the format settings for chart axis annotations and uses them to turn values into label
 * text and labels into screen boxes. The log-axis overload of getAnnoFormatString builds
 * exponent-style labels. When it produces none, it falls back to the plain double overload, which
 * takes a .NET format pattern from getAnnoFormattingString and applies it to the value as a
 * number, a hexadecimal integer or an OLE Automation date. getAnnoExtents takes a
 * baseAnnoTextRectData carrying the anchor point, text size and matrix. It returns the
 * axis-aligned box the rotated label covers, and the sign of the rotation chooses the offsets.
 */
namespace C1.Win.C1Chart3DBase {
    public class baseChartAnnotation {
        private int rotation;
        private bool verticalText;
        public int AnnotationRotation {
            get {
                return this.rotation;
            }
            set {
                // The C# remainder keeps the sign of the dividend, so 725 stores 5 and -450 stores
                // -90. The stored range is therefore -359..359, and getAnnoExtents branches on the
                // sign.
                this.rotation = value % 360;
            }
        }
        public virtual AnnotationFormatEnum AnnoFormat {
            get {
                return this.format;
            }
            set {
                this.format = value;
            }
        }
        public virtual string AnnoFormatString {
            get {
                return this.formatString;
            }
            set {
                this.formatString = value;
            }
        }
        public virtual bool AnnoVerticalText {
            get {
                return this.verticalText;
            }
            set {
                this.verticalText = value;
            }
        }
        public virtual string DefaultAnnoFormatString {
            get {
                return this.defaultFormatString;
            }
            set {
                this.defaultFormatString = value;
            }
        }
        public virtual System.Drawing.StringFormat CalculatedStringFormat {
            get {
                // Each read builds a new StringFormat anchored top-left with clipping off;
                // vertical text also gets the vertical direction flag.
                System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip);
                stringFormat.Alignment = System.Drawing.StringAlignment.Near;
                stringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
                if (this.verticalText) {
                    stringFormat.FormatFlags |= System.Drawing.StringFormatFlags.DirectionVertical;
                }
                return stringFormat;
            }
        }
        /// <summary>
        /// Returns label text for a logarithmic axis. A negative logbase skips the exponent forms,
        /// and bases at or below 1, or equal to e, are treated as natural. A manual format
        /// containing {0} receives the rounded exponent. A manual format without {0} sets
        /// naturalFormat to null, which skips both exponent forms and sends the value to the plain
        /// formatter. Without a manual format, natural bases give e**n and non-integer bases give
        /// base**n, while integer bases such as 10 fall through to plain formatting of av.
        /// </summary>
        public virtual string getAnnoFormatString(double av, double logbase) {
            string result = null;
            if (logbase >= 0d) {
                string naturalFormat = "e**{0}";
                bool natural = logbase <= 1d || logbase == System.Math.E;
                bool manual = this.format == AnnotationFormatEnum.NumericManual;
                bool hasManualFormat = manual && this.formatString != null && this.formatString.Length > 0;
                if (manual) {
                    if (hasManualFormat) {
                        if (this.formatString.IndexOf("{0}") >= 0) {
                            // Example: av = 1000 with base 10 rounds log10 to 3, so a format of
                            // 10^{0} yields 10^3.
                            int exponent = (int)System.Math.Round(natural ? System.Math.Log(av) : System.Math.Log(av, logbase));
                            try {
                                result = string.Format(this.formatString, exponent);
                            } catch {
                                if (natural) {
                                    // Substring(1) drops the leading e of e**{0}, so this fallback
                                    // reads as the base's own text followed by ** and the
                                    // exponent.
                                    result = string.Format(logbase.ToString() + naturalFormat.Substring(1), exponent);
                                }
                            }
                        } else {
                            naturalFormat = null;
                        }
                    }
                }
                if (natural && result == null && naturalFormat != null) {
                    // Example: av = 20 gives ln 20 ≈ 3.00, which rounds to 3, so the label is
                    // e**3.
                    int exponent = (int)System.Math.Round(System.Math.Log(av));
                    result = string.Format(naturalFormat, exponent);
                } else if (!hasManualFormat && logbase != System.Math.Round(logbase) && result == null) {
                    int exponent = (int)System.Math.Round(System.Math.Log(av, logbase));
                    // Example: base 2.5 and av 15.625 give exponent 3 and the label 2.5**3.
                    result = string.Format("{0}**{1}", logbase, exponent);
                }
            }
            if (result == null) {
                result = getAnnoFormatString(av);
            }
            return result;
        }
        public virtual string getAnnoFormatString(float av) {
            return getAnnoFormatString((double)av);
        }
        public virtual string getAnnoFormattingString() {
            AnnotationFormatEnum currentFormat = this.format;
            string pattern = "g";
            // Maps the format setting to a .NET standard format specifier. The manual settings use
            // formatString, then defaultFormatString when that is empty, then g; any enum value
            // not listed here also yields g.
            switch (currentFormat) {
            case AnnotationFormatEnum.NumericManual:
            case AnnotationFormatEnum.DateManual:
                if (this.formatString.Length > 0) {
                    pattern = this.formatString;
                } else if (this.defaultFormatString.Length > 0) {
                    pattern = this.defaultFormatString;
                }
                break;
            case AnnotationFormatEnum.NumericCurrency:
                pattern = "c";
                break;
            case AnnotationFormatEnum.NumericGeneral:
                pattern = "g";
                break;
            case AnnotationFormatEnum.NumericExponential:
                pattern = "e";
                break;
            case AnnotationFormatEnum.NumericPercentage:
                pattern = "p";
                break;
            case AnnotationFormatEnum.NumericRoundtrip:
                pattern = "r";
                break;
            case AnnotationFormatEnum.NumericHexadecimal:
                pattern = "x";
                break;
            case AnnotationFormatEnum.DateShort:
                pattern = "d";
                break;
            case AnnotationFormatEnum.DateLong:
                pattern = "D";
                break;
            case AnnotationFormatEnum.DateFullShortTime:
                pattern = "f";
                break;
            case AnnotationFormatEnum.DateFull:
                pattern = "F";
                break;
            case AnnotationFormatEnum.DateGeneralShortTime:
                pattern = "g";
                break;
            case AnnotationFormatEnum.DateGeneral:
                pattern = "G";
                break;
            case AnnotationFormatEnum.DateMonth:
                pattern = "m";
                break;
            case AnnotationFormatEnum.DateRFC1123:
                pattern = "r";
                break;
            case AnnotationFormatEnum.DateSortable:
                pattern = "s";
                break;
            case AnnotationFormatEnum.DateShortTime:
                pattern = "t";
                break;
            case AnnotationFormatEnum.DateLongTime:
                pattern = "T";
                break;
            case AnnotationFormatEnum.DateUniversalSortable:
                pattern = "u";
                break;
            case AnnotationFormatEnum.DateUniversal:
                pattern = "U";
                break;
            case AnnotationFormatEnum.DateYear:
                pattern = "y";
                break;
            }
            return pattern;
        }
        public virtual string getAnnoFormatString(double av) {
            AnnotationFormatEnum currentFormat = this.format;
            string text = getAnnoFormattingString();
            // A manual pattern beginning with x or X is routed to the hexadecimal branch, because
            // that specifier works only on integer types.
            if (currentFormat == AnnotationFormatEnum.NumericManual && "xX".IndexOf(text.Substring(0, 1)) >= 0) {
                currentFormat = AnnotationFormatEnum.NumericHexadecimal;
            }
            switch (currentFormat) {
            case AnnotationFormatEnum.NumericManual:
            case AnnotationFormatEnum.NumericCurrency:
            case AnnotationFormatEnum.NumericGeneral:
            case AnnotationFormatEnum.NumericExponential:
            case AnnotationFormatEnum.NumericPercentage:
            case AnnotationFormatEnum.NumericRoundtrip:
                // An invalid pattern throws FormatException, and the value is then shown with
                // default formatting.
                try {
                    text = av.ToString(text);
                } catch (System.Exception) {
                    text = av.ToString();
                }
                break;
            case AnnotationFormatEnum.NumericHexadecimal:
                // The cast truncates toward zero, so 255.9 with pattern x prints ff.
                long integerValue = (long)av;
                try {
                    text = integerValue.ToString(text);
                } catch (System.Exception) {
                    text = av.ToString();
                }
                break;
            case AnnotationFormatEnum.DateManual:
            case AnnotationFormatEnum.DateShort:
            case AnnotationFormatEnum.DateLong:
            case AnnotationFormatEnum.DateFullShortTime:
            case AnnotationFormatEnum.DateFull:
            case AnnotationFormatEnum.DateGeneralShortTime:
            case AnnotationFormatEnum.DateGeneral:
            case AnnotationFormatEnum.DateMonth:
            case AnnotationFormatEnum.DateRFC1123:
            case AnnotationFormatEnum.DateSortable:
            case AnnotationFormatEnum.DateShortTime:
            case AnnotationFormatEnum.DateLongTime:
            case AnnotationFormatEnum.DateUniversalSortable:
            case AnnotationFormatEnum.DateUniversal:
            case AnnotationFormatEnum.DateYear:
                try {
                    // av is read as an OLE Automation date value. A value outside the range
                    // DateTime can hold throws, and the label shows the localized InvalidDate text
                    // instead.
                    text = System.DateTime.FromOADate(av).ToString(text);
                } catch (System.Exception) {
                    text = Localizer.GetString("InvalidDate");
                }
                break;
            }
            return text;
        }
        /// <summary>
        /// Sizes the box from the first matrix row: for a pure rotation, elements[0] and
        /// elements[1] are its cosine and sine. The box is therefore |w·cos|+|h·sin| wide and
        /// |w·sin|+|h·cos| high. If half is set, the box is centred on pfRot. Otherwise atStart
        /// puts the start of the text at pfRot (the end when false), and the sign of rotation
        /// chooses the offsets.
        /// </summary>
        public System.Drawing.RectangleF getAnnoExtents(baseChartAnnotation.baseAnnoTextRectData atd) {
            float[] elements = atd.Transform.Elements;
            System.Drawing.SizeF size = atd.TextRectangle.Size;
            float widthX = size.Width * elements[0];
            float widthY = size.Width * elements[1];
            float heightX = size.Height * elements[0];
            float heightY = size.Height * elements[1];
            System.Drawing.RectangleF extents = new System.Drawing.RectangleF(atd.pfRot.X, atd.pfRot.Y, System.Math.Abs(widthX) + System.Math.Abs(heightY), System.Math.Abs(widthY) + System.Math.Abs(heightX));
            if (atd.half) {
                extents.X -= 0.5f * extents.Width;
                extents.Y -= 0.5f * extents.Height;
                return extents;
            }
            // Example, unrotated 40 by 10 text with rotation 0: the box is 40 by 10. The start
            // case moves it up 5, so pfRot is the middle of its left edge; the end case also moves
            // it left 40, so pfRot is the middle of its right edge.
            if (atd.atStart) {
                if (this.rotation >= 0) {
                    extents.X -= heightY / 2f;
                    extents.Y -= heightX / 2f;
                } else {
                    extents.X += heightY / 2f;
                    extents.Y += widthY - heightX / 2f;
                }
            } else if (this.rotation >= 0) {
                extents.X -= widthX + heightY / 2f;
                extents.Y -= widthY + heightX / 2f;
            } else {
                extents.X -= widthX - heightY / 2f;
                extents.Y -= heightX / 2f;
            }
            return extents;
        }
        /// <summary>
        /// With these defaults, numbers get general formatting and getAnnoFormattingString yields g
        /// until a pattern is set.
        /// </summary>
        private AnnotationFormatEnum format = AnnotationFormatEnum.NumericGeneral;
        private string formatString = "";
        private string defaultFormatString = "";
        /// <summary>
        /// Input for getAnnoExtents. It is a struct holding a Matrix reference, so all copies share
        /// one Matrix, and calling Dispose through any copy disposes it for all of them.
        /// </summary>
        public struct baseAnnoTextRectData {
            public bool atStart;
            public System.Drawing.PointF pfRot;
            public System.Drawing.RectangleF TextRectangle;
            public System.Drawing.Drawing2D.Matrix Transform;
            public bool half;
            public baseAnnoTextRectData(bool atStart, System.Drawing.PointF pfRot, System.Drawing.RectangleF rf) {
                this.atStart = atStart;
                this.pfRot = pfRot;
                this.TextRectangle = rf;
                // Starts as the identity matrix, which getAnnoExtents treats as unrotated text.
                this.Transform = new System.Drawing.Drawing2D.Matrix();
                half = false;
            }
            public void Dispose() {
                if (this.Transform != null) {
                    this.Transform.Dispose();
                }
            }
        }
    }
}
