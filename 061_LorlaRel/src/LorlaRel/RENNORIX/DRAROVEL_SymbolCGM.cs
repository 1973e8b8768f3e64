/*
 * Reads a CGM picture, in binary or clear-text form, and turns it into a cache of drawable
 * primitives that Draw replays. parse decides the format from the first five bytes and resets the
 * attribute state. It then loops readCommand and processCommand until fileEnd, and both formats
 * yield the same code, element class times 100 plus element id. Attribute commands update fields
 * such as the precisions, colors and widths. Shape commands call beginLine or beginArea to write a
 * header, append scaled point pairs read through readCoordinate, and call endPrimitive to rewrite
 * that header with the point count. A header of Kind 0 closes the cache, and Draw reads headers
 * and points until it meets that header, scaling each point and drawing a polygon or polyline.
 */
namespace LorlaRel.RENNORIX
{
    using System;

    /// <summary>
    /// Class representing a CGM symbol.
    /// </summary>
    public partial class DRAROVEL_SymbolCGM : DRAROVEL_SymbolAbstract
    {
        /// <summary>
        /// True if the file is a binary CGM.
        /// </summary>
        internal bool isBinary;
        /// <summary>
        /// Points buffer used for drawing.
        /// </summary>
        internal System.Drawing.PointF[] points;
        /// <summary>
        /// Source stream.
        /// </summary>
        internal LorlaRel.RTL.DRAROVEL_BaseStream stream;
        /// <summary>
        /// Cache of parsed primitives.
        /// </summary>
        internal DRAROVEL_MemoryStream memory;
        /// <summary>
        /// True if the end of the current record was reached.
        /// </summary>
        internal bool recordEnd;
        /// <summary>
        /// Metric scale factor of the picture, in 1/1440-inch units per millimetre.
        /// </summary>
        internal double FScaleFactor;
        /// <summary>
        /// Number of bytes left in the current binary record.
        /// </summary>
        internal int bytesLeft;
        /// <summary>
        /// Position of the current primitive header in the cache.
        /// </summary>
        internal int headerPosition;
        /// <summary>
        /// Primitive header.
        /// </summary>
        internal object primitive;
        /// <summary>
        /// True if the end of the file was reached.
        /// </summary>
        internal bool fileEnd;
        /// <summary>
        /// Scale factor of coordinates.
        /// </summary>
        internal float scaleFactor;
        /// <summary>
        /// Color selection mode.
        /// </summary>
        internal int colorMode;
        /// <summary>
        /// Line width specification mode.
        /// </summary>
        internal int lineWidthMode;
        /// <summary>
        /// Edge width specification mode.
        /// </summary>
        internal int edgeWidthMode;
        /// <summary>
        /// True if VDC values are real numbers.
        /// </summary>
        internal bool vdcReal;
        /// <summary>
        /// Integer precision.
        /// </summary>
        internal int intPrecision;
        /// <summary>
        /// Real precision.
        /// </summary>
        internal int realPrecision;
        /// <summary>
        /// Scaled VDC extent.
        /// </summary>
        internal System.Drawing.Rectangle extent;
        /// <summary>
        /// VDC integer precision.
        /// </summary>
        internal int vdcIntPrecision;
        /// <summary>
        /// VDC real precision.
        /// </summary>
        internal int vdcRealPrecision;
        /// <summary>
        /// Color table.
        /// </summary>
        internal DRAROVEL_Color[] colorTable;
        /// <summary>
        /// Brush style.
        /// </summary>
        internal DRAROVEL_BrushStyle brushStyle;
        /// <summary>
        /// Brush color.
        /// </summary>
        internal DRAROVEL_Color brushColor;
        /// <summary>
        /// Edge color.
        /// </summary>
        internal DRAROVEL_Color edgeColor;
        /// <summary>
        /// Edge width.
        /// </summary>
        internal int edgeWidth;
        /// <summary>
        /// Edge visibility.
        /// </summary>
        internal bool edgeVisible;
        /// <summary>
        /// Line color.
        /// </summary>
        internal DRAROVEL_Color lineColor;
        /// <summary>
        /// Line width.
        /// </summary>
        internal int lineWidth;
        /// <summary>
        /// Gets symbol width in pixels
        /// </summary>
        /// <returns>
        /// width in pixels
        /// </returns>
        protected internal override int getSymWidth()
        {
            // Takes the larger distance of the left or right extent edge from the origin and
            // doubles it, so the width is symmetric about the origin; for example Left -300 and
            // Right 100 give toPixelI(300) * 2.
            return toPixelI(LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Abs(extent.Right), LorlaRel.RTL.__Global.Abs(extent.Left))) * 2;
        }

        /// <summary>
        /// Get symbol height in pixels.
        /// </summary>
        /// <returns>
        /// height in pixels
        /// </returns>
        protected internal override int getSymHeight()
        {
            // Same rule as getSymWidth on the vertical edges; Top -50 and Bottom 200 give
            // toPixelI(200) * 2.
            return toPixelI(LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Abs(extent.Bottom), LorlaRel.RTL.__Global.Abs(extent.Top))) * 2;
        }

        /// <summary>
        /// Get real symbol with in pixels.
        ///
        /// <para>
        /// Unlike Symbol.Width it always return a real symbol width, not
        /// considering it's rotation or other properties.
        /// </para>
        /// </summary>
        /// <returns>
        /// width in pixels
        /// </returns>
        protected internal override int getRealSymWidth()
        {
            // Each edge is converted to pixels before subtracting, so any rounding in toPixelI
            // applies to each edge on its own and not to the span.
            return toPixelI(extent.Right) - toPixelI(extent.Left);
        }

        /// <summary>
        /// Get real symbol height in pixels.
        ///
        /// <para>
        /// Unlike Symbol.Height it always return a real symbol height, not
        /// considering it's rotation or other properties.
        /// </para>
        /// </summary>
        /// <returns>
        /// height in pixels
        /// </returns>
        protected internal override int getRealSymHeight()
        {
            // Uses the same edge-by-edge conversion as getRealSymWidth, on Bottom and Top.
            return toPixelI(extent.Bottom) - toPixelI(extent.Top);
        }

        /// <summary>
        /// Writes points of an elliptical arc into the cache.
        /// </summary>
        /// <returns>
        /// Number of points written.
        /// </returns>
        internal int prepareArc(int _centerX, int _centerY, int _axis1X, int _axis1Y, int _axis2X, int _axis2Y, int _startX, int _startY, int _endX, int _endY)
        {
            int cx, cy, a1x, a1y, a2x, a2y, sx, sy, ex, ey;
            float radius1, radius2;
            float startAngle, endAngle, sweep, step;
            int count;
            double sinRot = 0;
            double cosRot = 0;
            double sinA = 0;
            double cosA = 0;

            // The rotation is the angle of the first axis point seen from the centre, with the x
            // difference taken as centre minus axis point; all ten input coordinates are rotated
            // by it below unless it is exactly zero.
            float rotation = (float)LorlaRel.RTL.__Global.ArcTan2((double)(_axis1Y - _centerY), (double)(-_axis1X + _centerX));
            LorlaRel.RTL.__Global.SinCos(rotation, ref sinRot, ref cosRot);
            // With zero rotation the inputs are used as given; doCircle and doArcCtr land here,
            // because their first axis point sits at x - radius on the centre's row, giving
            // ArcTan2(0, radius) = 0 for any radius of at least 1.
            if (rotation == 0f)
            {
                cx = _centerX;
                cy = _centerY;
                a1x = _axis1X;
                a1y = _axis1Y;
                a2x = _axis2X;
                a2y = _axis2Y;
                sx = _startX;
                sy = _startY;
                ex = _endX;
                ey = _endY;
            }
            else
            {
                // Otherwise every point, the centre included, is rotated about the origin by the
                // same angle and rounded, so the offsets from the centre used for the radii and
                // angles below are kept up to rounding.
                cx = (int)LorlaRel.RTL.__Global.RoundS(_centerX * cosRot - _centerY * sinRot);
                cy = (int)LorlaRel.RTL.__Global.RoundS(_centerX * sinRot + _centerY * cosRot);
                a1x = (int)LorlaRel.RTL.__Global.RoundS(_axis1X * cosRot - _axis1Y * sinRot);
                a1y = (int)LorlaRel.RTL.__Global.RoundS(_axis1X * sinRot + _axis1Y * cosRot);
                a2x = (int)LorlaRel.RTL.__Global.RoundS(_axis2X * cosRot - _axis2Y * sinRot);
                a2y = (int)LorlaRel.RTL.__Global.RoundS(_axis2X * sinRot + _axis2Y * cosRot);
                sx = (int)LorlaRel.RTL.__Global.RoundS(_startX * cosRot - _startY * sinRot);
                sy = (int)LorlaRel.RTL.__Global.RoundS(_startX * sinRot + _startY * cosRot);
                ex = (int)LorlaRel.RTL.__Global.RoundS(_endX * cosRot - _endY * sinRot);
                ey = (int)LorlaRel.RTL.__Global.RoundS(_endX * sinRot + _endY * cosRot);
            }

            // The two radii are the distances from the rotated centre to each rotated axis point;
            // a circle of radius 50 gives 50 for both, since its second axis point is at y +
            // radius.
            radius1 = (float)LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr((double)(a1x - cx)) + LorlaRel.RTL.__Global.Sqr((double)(a1y - cy)));
            radius2 = (float)LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr((double)(a2x - cx)) + LorlaRel.RTL.__Global.Sqr((double)(a2y - cy)));

            // The start angle comes from the start point relative to the centre; points on the
            // centre's row get 0 or pi, and points on its column get plus or minus half pi,
            // without any trigonometric call.
            if (sy == cy)
            {
                startAngle = sx < cx ? (float)Math.PI : 0f;
            }
            else if (sx == cx)
            {
                startAngle = sy < cy ? -1.5707964f : 1.5707964f;
            }
            else
            {
                // When the x offset exceeds radius1, the ratio for ArcCos would pass 1, so ArcTan2
                // of the absolute y offset is used instead; otherwise ArcCos of the x offset over
                // radius1 gives an angle between 0 and pi.
                if (LorlaRel.RTL.__Global.Abs(sx - cx) > LorlaRel.RTL.__Global.Abs((double)radius1))
                {
                    startAngle = (float)LorlaRel.RTL.__Global.ArcTan2(LorlaRel.RTL.__Global.Abs((double)(sy - cy)), (double)(sx - cx));
                }
                else
                {
                    startAngle = (float)LorlaRel.RTL.__Global.ArcCos((double)(sx - cx) / (double)radius1);
                }

                // Both branches give an angle in 0..pi, so a start point with y below the centre's
                // y takes the negative of that angle.
                if (sy < cy)
                {
                    startAngle = -startAngle;
                }
            }

            // The end angle handles the row and column cases the same way, but its general case
            // uses ArcSin against radius2 and then mirrors into the left half.
            if (ey == cy)
            {
                endAngle = ex < cx ? (float)Math.PI : 0f;
            }
            else if (ex == cx)
            {
                endAngle = ey < cy ? -1.5707964f : 1.5707964f;
            }
            else
            {
                // ArcSin of the y offset over radius2 gives -pi/2..pi/2, and ArcTan2 against the
                // absolute x offset, used when the y offset exceeds radius2, gives the same range.
                if (LorlaRel.RTL.__Global.Abs(ey - cy) > LorlaRel.RTL.__Global.Abs((double)radius2))
                {
                    endAngle = (float)LorlaRel.RTL.__Global.ArcTan2((double)(ey - cy), LorlaRel.RTL.__Global.Abs((double)(ex - cx)));
                }
                else
                {
                    endAngle = (float)LorlaRel.RTL.__Global.ArcSin((double)(ey - cy) / (double)radius2);
                }

                // End points left of the centre are mirrored: below the centre's y the angle
                // becomes -pi minus it, above it pi minus it; for example an ArcSin result of pi/6
                // with ex < cx and ey > cy gives 5pi/6.
                if (ey < cy)
                {
                    if (ex < cx)
                    {
                        endAngle = (float)(-Math.PI - endAngle);
                    }
                }
                else if (ex < cx)
                {
                    endAngle = (float)(Math.PI - endAngle);
                }
            }

            // A start equal to the end, which doCircle and doEllipse pass, means a full turn
            // starting at angle zero.
            if (ex == sx && ey == sy)
            {
                startAngle = 0f;
                sweep = (float)(2d * Math.PI);
            }
            else
            {
                // Otherwise the sweep runs from the start angle down to the end angle, wrapped
                // into one turn; adding 4pi keeps the dividend positive, so start pi/2 and end 0
                // give 4.5pi mod 2pi = pi/2.
                sweep = floatMod((float)(-endAngle + startAngle + 4d * Math.PI), (float)(2d * Math.PI));
            }

            // The segment count grows with the sweep: 11 below pi/4, 22 below pi/2, 45 below pi
            // and 89 from pi up, so a full circle produces 90 points.
            if (sweep < Math.PI / 4)
            {
                count = 11;
            }
            else if (sweep < Math.PI / 2)
            {
                count = 22;
            }
            else if (sweep < Math.PI)
            {
                count = 45;
            }
            else
            {
                count = 89;
            }

            // The step is negative, so the angle decreases from startAngle by the whole sweep over
            // count steps; with the starting point included that is count + 1 points.
            step = (float)(-LorlaRel.RTL.__Global.Abs((double)sweep) / count);
            for (int i = 0; i <= count; i++)
            {
                // Each point is the ellipse point at the current angle, turned by the axis
                // rotation; the offset is applied to the caller's unrotated centre, with dy
                // subtracted.
                LorlaRel.RTL.__Global.SinCos(startAngle, ref sinA, ref cosA);
                int dy = (int)LorlaRel.RTL.__Global.RoundS(-radius2 * sinA * cosRot + radius1 * cosA * sinRot);
                int dx = (int)LorlaRel.RTL.__Global.RoundS(radius1 * cosA * cosRot + radius2 * sinA * sinRot);
                System.Drawing.Point pt = LorlaRel.RTL.__Global.Point(_centerX + dx, _centerY - dy);
                // Points go straight into the cache after the header written by beginLine or
                // beginArea, as an X then a Y integer, the layout Draw reads back.
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                startAngle += step;
            }

            // The caller hands this count to endPrimitive, so it has to equal the number of pairs
            // written in the loop.
            return count + 1;
        }

        /// <summary>
        /// Getter for text values.
        /// </summary>
        /// <returns>
        /// Returns string with variable value.
        /// </returns>
        internal string readToken()
        {
            char c = '\0';
            bool started = false;
            string result = "";
            // Characters are read one at a time until a token ends or the stream runs out.
            while (stream.Position < LorlaRel.RTL.TStreamExtender.Size(stream))
            {
                stream.ReadChar(ref c);
                // Spaces, carriage returns, line feeds and the bell character separate tokens, and
                // those in front of a token are skipped; a comma ends a token only once one has
                // started.
                bool separator = c == ' ' || c == '\r' || c == '\n' || c == '\a';
                if (!started)
                {
                    if (!separator)
                    {
                        result += new string(c, 1);
                        started = true;
                    }
                }
                else
                {
                    // After the first character, a separator or comma ends the token while leaving
                    // the record open for the next parameter.
                    if (separator || c == ',')
                    {
                        recordEnd = false;
                        return result;
                    }

                    // A semicolon ends both the token and the record, and loops such as doPolygon
                    // and doColorTable stop on that recordEnd.
                    if (c == ';')
                    {
                        recordEnd = true;
                        return result;
                    }

                    result += new string(c, 1);
                }
            }

            // Running out of input closes the record and the file, which stops parse's loop;
            // whatever was collected is still returned, possibly an empty string.
            recordEnd = true;
            fileEnd = true;
            return result;
        }

        /// <summary>
        /// Getter for the next command (binary header or text keyword).
        /// </summary>
        /// <returns>
        /// Command code as class * 100 + element id.
        /// </returns>
        internal int readCommand()
        {
            DRAROVEL_SymbolCGM.T_command command = default(DRAROVEL_SymbolCGM.T_command);
            byte skipped = 0;
            ushort header = 0;
            ushort length;
            int result = 0;
            if (isBinary)
            {
                // In binary form every call starts a new record, so recordEnd is cleared before
                // the header is read.
                recordEnd = false;
                if (stream.Position < LorlaRel.RTL.TStreamExtender.Size(stream))
                {
                    // Parameter bytes the previous command left unread are skipped first, counted
                    // by bytesLeft, so the next read lands on a header word.
                    while (bytesLeft > 0)
                    {
                        if (stream.ReadByte(ref skipped) != 1)
                        {
                            recordEnd = true;
                            fileEnd = true;
                            return result;
                        }

                        bytesLeft--;
                    }

                    // The header word is stored high byte first and swapped; the top four bits
                    // give the class, bits 5 to 10 the id and the low five bits the length, so
                    // 0x40F0 gives class 4, id 7 and length 16, returned as 407.
                    stream.ReadWord(ref header);
                    header = (ushort)LorlaRel.RTL.__Global.Swap(header);
                    sbyte elementClass = (sbyte)(header >> 12);
                    sbyte elementId = (sbyte)((header >> 5) & 63);
                    length = (ushort)(header & 31);
                    // The five-bit field can only reach 31, and that value means the real length
                    // follows in the next word, swapped the same way.
                    if (length >= 31)
                    {
                        stream.ReadWord(ref length);
                        length = (ushort)LorlaRel.RTL.__Global.Swap(length);
                    }

                    // Parameter data is padded to an even byte count, so an odd length is rounded
                    // up; a length of 5 leaves bytesLeft at 6, and the pad byte is skipped by the
                    // loop above on the next call.
                    bytesLeft = length;
                    if (bytesLeft % 2 != 0)
                    {
                        bytesLeft++;
                    }

                    return (elementClass * 100) + elementId;
                }

                // With no bytes left in the stream, the record and file are both marked ended and
                // 0 is returned.
                recordEnd = true;
                fileEnd = true;
            }
            else
            {
                // In clear text the keyword is compared by CompareText against each name in turn
                // and mapped to the binary code of the same element, so processCommand serves both
                // formats; RECTANGLE and RECT share 411, and an unmatched word leaves 0, which
                // reaches doUnknown.
                command.command = readToken();
                if (checkCommand(ref command, "SCALEMODE"))
                {
                    result = 201;
                }
                else if (checkCommand(ref command, "INTEGERPREC"))
                {
                    result = 104;
                }
                else if (checkCommand(ref command, "REALPREC"))
                {
                    result = 105;
                }
                else if (checkCommand(ref command, "COLRMODE"))
                {
                    result = 202;
                }
                else if (checkCommand(ref command, "LINEWIDTHMODE"))
                {
                    result = 203;
                }
                else if (checkCommand(ref command, "EDGEWIDTHMODE"))
                {
                    result = 205;
                }
                else if (checkCommand(ref command, "VDCEXT"))
                {
                    result = 206;
                }
                else if (checkCommand(ref command, "VDCINTEGERPREC"))
                {
                    result = 301;
                }
                else if (checkCommand(ref command, "VDCREALPREC"))
                {
                    result = 302;
                }
                else if (checkCommand(ref command, "COLRTABLE"))
                {
                    result = 534;
                }
                else if (checkCommand(ref command, "INTSTYLE"))
                {
                    result = 522;
                }
                else if (checkCommand(ref command, "FILLCOLR"))
                {
                    result = 523;
                }
                else if (checkCommand(ref command, "EDGECOLR"))
                {
                    result = 529;
                }
                else if (checkCommand(ref command, "EDGEWIDTH"))
                {
                    result = 528;
                }
                else if (checkCommand(ref command, "EDGEVIS"))
                {
                    result = 530;
                }
                else if (checkCommand(ref command, "LINECOLR"))
                {
                    result = 504;
                }
                else if (checkCommand(ref command, "LINEWIDTH"))
                {
                    result = 503;
                }
                else if (checkCommand(ref command, "RECTANGLE"))
                {
                    result = 411;
                }
                else if (checkCommand(ref command, "RECT"))
                {
                    result = 411;
                }
                else if (checkCommand(ref command, "POLYGON"))
                {
                    result = 407;
                }
                else if (checkCommand(ref command, "LINE"))
                {
                    result = 401;
                }
                else if (checkCommand(ref command, "CIRCLE"))
                {
                    result = 412;
                }
                else if (checkCommand(ref command, "ARCCTR"))
                {
                    result = 415;
                }
                else if (checkCommand(ref command, "ELLIPSE"))
                {
                    result = 417;
                }
                else if (checkCommand(ref command, "ELLIPARC"))
                {
                    result = 418;
                }
            }

            return result;
        }

        /// <summary>
        /// Getter for a single byte value.
        /// </summary>
        /// <returns>
        /// Read value.
        /// </returns>
        internal int readByteValue()
        {
            byte value = 0;
            int result = 0;
            if (isBinary)
            {
                // Bytes are read only while the record still has some; with none left the result
                // stays 0.
                if (bytesLeft > 0)
                {
                    if (stream.ReadByte(ref value) != 1)
                    {
                        recordEnd = true;
                        fileEnd = true;
                        return result;
                    }

                    bytesLeft--;
                    result = value;
                }

                // Taking the last byte sets recordEnd, which ends the loops of the shape and
                // color-table readers.
                if (bytesLeft <= 0)
                {
                    recordEnd = true;
                }
            }
            else
            {
                // In clear text the next token is converted with StrToInt.
                result = LorlaRel.RTL.__Global.StrToInt(readToken());
            }

            return result;
        }

        /// <summary>
        /// Getter for an enumeration value.
        /// </summary>
        /// <returns>
        /// Read value.
        /// </returns>
        internal uint readEnum()
        {
            ushort value = 0;
            uint result = 0u;
            if (isBinary)
            {
                // An enumeration takes two bytes, high byte first, and lowers bytesLeft by 2.
                if (bytesLeft > 0)
                {
                    if (stream.ReadWord(ref value) != 2)
                    {
                        recordEnd = true;
                        fileEnd = true;
                        return result;
                    }

                    bytesLeft -= 2;
                    value = (ushort)LorlaRel.RTL.__Global.Swap(value);
                    result = (uint)LorlaRel.RTL.__Global.RoundS((uint)value);
                }

                // As in readByteValue, an emptied record sets recordEnd.
                if (bytesLeft <= 0)
                {
                    recordEnd = true;
                }
            }
            else
            {
                // Clear text reads the enumeration as a plain integer token.
                result = (uint)LorlaRel.RTL.__Global.StrToInt(readToken());
            }

            return result;
        }

        /// <summary>
        /// Getter for a number read according to the current precision.
        /// </summary>
        /// <param name="_real">true for a real value</param>
        /// <param name="_vdc">true for a VDC value</param>
        /// <returns>
        /// Read value.
        /// </returns>
        internal float readValue(bool _real, bool _vdc)
        {
            DRAROVEL_SymbolCGM.T_buffer buffer = default(DRAROVEL_SymbolCGM.T_buffer);
            // The buffer carries this symbol so the static get helpers can read its stream and
            // update bytesLeft and the end flags.
            buffer.owner = this;
            float result = 0f;
            if (isBinary)
            {
                // Eight bytes hold the widest value read here, a 64-bit real.
                System.Array.Resize<byte>(ref buffer.buf, 8);
                if (bytesLeft > 0)
                {
                    try
                    {
                        if (!_real)
                        {
                            // Integers are read by precision in bits, 8, 16, 24 or 32, taken from
                            // the VDC or the general setting; any other precision reads nothing
                            // and leaves 0.
                            int precision = _vdc ? vdcIntPrecision : intPrecision;
                            switch (precision)
                            {
                                case 8:
                                    result = getI8(ref buffer);
                                    break;
                                case 16:
                                    result = getI16(ref buffer);
                                    break;
                                case 24:
                                    result = getI24(ref buffer);
                                    break;
                                case 32:
                                    result = getI32(ref buffer);
                                    break;
                            }
                        }
                        else
                        {
                            // Real precision codes 9 and 12 read 32- and 64-bit floating point,
                            // and 16 and 32 read fixed point with 16- or 32-bit halves; parse
                            // starts both settings at 9.
                            int precision = _vdc ? vdcRealPrecision : realPrecision;
                            switch (precision)
                            {
                                case 9:
                                    result = getR32(ref buffer);
                                    break;
                                case 12:
                                    result = (float)getR64(ref buffer);
                                    break;
                                case 16:
                                    result = getFixed16(ref buffer);
                                    break;
                                case 32:
                                    result = (float)getFixed32(ref buffer);
                                    break;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        // Any exception from the helpers, including one after a short read has set
                        // fileEnd, yields 0.
                        result = 0f;
                    }
                }

                if (bytesLeft <= 0)
                {
                    recordEnd = true;
                }
            }
            else
            {
                // Clear text converts the token with DotStrToFloat, whatever the precision
                // settings are.
                result = (float)LorlaRel.RTL.__Global.DotStrToFloat(readToken());
            }

            return result;
        }

        /// <summary>
        /// Getter for integer value.
        /// </summary>
        /// <returns>
        /// Returns integer with variable value.
        /// </returns>
        internal int readInteger()
        {
            // Uses the general integer precision, and the float result is rounded back to an
            // integer.
            return (int)LorlaRel.RTL.__Global.RoundS(readValue(false, false));
        }

        /// <summary>
        /// Getter for real value.
        /// </summary>
        /// <returns>
        /// real number
        /// </returns>
        internal float readReal()
        {
            // Reads with the general real precision; the clear-text precision readers also use it
            // to pass over values they discard.
            return readValue(true, false);
        }

        /// <summary>
        /// Getter for coordinates.
        /// <para>
        /// The result value is integer to save conversion time.
        /// </para>
        /// </summary>
        /// <returns>
        /// Returns scaled coordinate.
        /// </returns>
        internal int readCoordinate()
        {
            // Coordinates follow the VDC type and precisions and are then multiplied by
            // scaleFactor from doVdcExt; a value of 2.5 with scaleFactor 100 becomes 250.
            return (int)LorlaRel.RTL.__Global.RoundS(readValue(vdcReal, true) * scaleFactor);
        }

        /// <summary>
        /// Getter for color value.
        /// </summary>
        /// <returns>
        ///  DRAROVEL_Color
        /// </returns>
        internal DRAROVEL_Color readColor()
        {
            DRAROVEL_Color result;
            // Color mode 0 reads one index into the 256-entry table, with indexes outside 0..255
            // mapped to 0; any other mode reads three direct components as red, green and blue.
            if (colorMode == 0)
            {
                int index = readByteValue();
                if (index < 0 || index > 255)
                {
                    index = 0;
                }

                result = colorTable[index];
            }
            else
            {
                byte r = (byte)readByteValue();
                byte g = (byte)readByteValue();
                byte b = (byte)readByteValue();
                result = DRAROVEL_Color.FromRGB(r, g, b);
            }

            return result;
        }

        /// <summary>
        /// Creates the symbol from the CGM file _name.
        /// </summary>
        public DRAROVEL_SymbolCGM(string _name)
            : this(_name, null)
        {
        }

        /// <summary>
        /// Creates the symbol named _name from _stream (from the file _name when _stream is null);
        /// the primitives are parsed into the cache at once, which also sets the native size.
        /// </summary>
        public DRAROVEL_SymbolCGM(string _name, System.IO.Stream _stream)
            : base(_name)
        {
            // The stream given here is used only during parse; later reloads go through load,
            // which reads the file by Name.
            FIsFileBased = true;
            parse(_stream);
        }

        /// <summary>
        /// Loads the symbol from its file.
        /// </summary>
        internal void load()
        {
            // Reparses from the file named by Name; Draw calls this when it finds the cache freed,
            // for example after ClearCache.
            parse(null);
        }

        /// <summary>
        /// Parses the symbol from a stream or from its file.
        /// </summary>
        /// <param name="_stream">source stream or null to use the file</param>
        internal void parse(System.IO.Stream _stream)
        {
            DRAROVEL_SymbolCGM.T_sentinel check = default(DRAROVEL_SymbolCGM.T_sentinel);
            long position = 0L;
            bool ownStream = false;
            // Any previous cache is freed first, so a reparse fills an empty cache.
            object obj = memory;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            memory = (DRAROVEL_MemoryStream)obj;
            if (_stream == null)
            {
                // Without a caller stream the file named by Name is opened here and freed again in
                // the finally block.
                stream = new DRAROVEL_FileStream(Name, 32u);
            }
            else
            {
                // The caller's position is saved for the finally block, and reading starts from
                // position 0.
                position = _stream.Position;
                _stream.Position = 0L;
                // A stream that already is a DRAROVEL_BaseStream is read in place; any other
                // stream is wrapped in a memory stream that this method owns and frees.
                if ((object)_stream is LorlaRel.RTL.DRAROVEL_BaseStream)
                {
                    stream = (object)_stream as LorlaRel.RTL.DRAROVEL_BaseStream;
                }
                else
                {
                    stream = new DRAROVEL_MemoryStream(_stream);
                    ownStream = true;
                }
            }

            try
            {
                memory = new DRAROVEL_MemoryStream();
                primitive = new T_SymbolCgmPrimitive();
                // The five-byte sentinel is prefilled with 33, which is neither zero nor any
                // letter the clear-text test accepts, so bytes missing from a short read cannot
                // pass the clear-text test.
                System.Array.Resize<byte>(ref check.sentinel, 5);
                for (int i = 0; i < 5; i++)
                {
                    check.sentinel[i] = 33;
                }

                stream.Read(check.sentinel, 5);
                // A zero first byte marks binary; otherwise the five bytes must spell BEGMF with
                // each letter in either case, or an EGIS_Exception is thrown.
                if (check.sentinel[0] == 0)
                {
                    isBinary = true;
                }
                else if (checkClearText(ref check))
                {
                    isBinary = false;
                }
                else
                {
                    throw new EGIS_Exception("", "", 1);
                }

                // Reading restarts at 0, so the opening element is read as an ordinary command and
                // falls to doUnknown.
                stream.Position = 0L;

                recordEnd = false;
                fileEnd = false;
                // Attribute state is reset before the loop: a black color table, 16-bit integers,
                // real precision code 9, integer VDC, indexed color, absolute width modes, a clear
                // black brush and visible black 1-unit edges and lines.
                for (int i = 0; i <= 255; i++)
                {
                    colorTable[i] = DRAROVEL_Color.Black;
                }

                scaleFactor = 1f;
                vdcReal = false;
                colorMode = 0;
                lineWidthMode = 0;
                edgeWidthMode = 0;
                intPrecision = 16;
                realPrecision = 9;
                vdcIntPrecision = 16;
                vdcRealPrecision = 9;
                brushStyle = DRAROVEL_BrushStyle.Clear;
                brushColor = DRAROVEL_Color.Black;
                edgeColor = DRAROVEL_Color.Black;
                edgeWidth = 1;
                edgeVisible = true;
                lineColor = DRAROVEL_Color.Black;
                lineWidth = 1;
                // Each command consumes its own parameters, and the loop stops once any read sets
                // fileEnd; a header of Kind 0 is then appended as the end marker Draw stops on.
                while (!fileEnd)
                {
                    processCommand(readCommand());
                }

                (primitive as T_SymbolCgmPrimitive).Kind = 0;
                (primitive as T_SymbolCgmPrimitive).Write(memory);
            }
            finally
            {
                // Only streams opened or wrapped here are freed. A caller's DRAROVEL_BaseStream is
                // left to the caller, with its position restored below.
                if (_stream == null || ownStream)
                {
                    obj = stream;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    stream = (LorlaRel.RTL.DRAROVEL_BaseStream)obj;
                }

                if (_stream != null)
                {
                    _stream.Position = position;
                }

                // doVdcExt is where this class sets FNativeSize, so a picture without an extent
                // keeps 0 and gets 1 here; the finally block runs this even when parsing throws.
                if (FNativeSize == 0f)
                {
                    FNativeSize = 1f;
                }
            }
        }

        /// <summary>
        /// Executes a command.
        /// </summary>
        /// <param name="_command">command code</param>
        internal void processCommand(int _command)
        {
            // Codes follow readCommand's class * 100 + id; 103, 112 and 408 have no clear-text
            // keyword there and so come only from binary files, and every unlisted code, 0
            // included, goes to doUnknown.
            switch (_command)
            {
                case 103:
                    doVdcType();
                    break;
                case 104:
                    doIntegerPrec();
                    break;
                case 105:
                    doRealPrec();
                    break;
                case 201:
                    doScaleMode();
                    break;
                case 202:
                    doColorMode();
                    break;
                case 203:
                    doLineWidthMode();
                    break;
                case 205:
                    doEdgeWidthMode();
                    break;
                case 206:
                    doVdcExt();
                    break;
                case 529:
                    doEdgeColor();
                    break;
                case 528:
                    doEdgeWidth();
                    break;
                case 530:
                    doEdgeVisibility();
                    break;
                case 112:
                    doDefaultsReplacement();
                    break;
                case 301:
                    doVdcIntegerPrec();
                    break;
                case 302:
                    doVdcRealPrec();
                    break;
                case 534:
                    doColorTable();
                    break;
                case 522:
                    doIntStyle();
                    break;
                case 523:
                    doFillColor();
                    break;
                case 504:
                    doLineColor();
                    break;
                case 503:
                    doLineWidth();
                    break;
                case 411:
                    doRectangle();
                    break;
                case 407:
                    doPolygon();
                    break;
                case 408:
                    doPolygonSet();
                    break;
                case 401:
                    doPolyline();
                    break;
                case 412:
                    doCircle();
                    break;
                case 415:
                    doArcCtr();
                    break;
                case 417:
                    doEllipse();
                    break;
                case 418:
                    doEllipArc();
                    break;
                default:
                    doUnknown();
                    break;
            }
        }

        /// <summary>
        /// Starts a line primitive in the cache.
        /// </summary>
        internal void beginLine()
        {
            // The header position is kept so endPrimitive can rewrite the header in place once the
            // count is known; the pen comes from the line attributes, and the current brush is
            // stored too, which Draw uses when a line closes on itself.
            headerPosition = (int)memory.Position;
            T_SymbolCgmPrimitive header = primitive as T_SymbolCgmPrimitive;
            header.Kind = 1;
            header.BrushColor = brushColor.ARGB;
            header.BrushStyle = brushStyle;
            header.PenColor = lineColor.ARGB;
            header.PenWidth = lineWidth;
            header.PenStyle = DRAROVEL_PenStyle.Solid;
            (primitive as T_SymbolCgmPrimitive).Write(memory);
        }

        /// <summary>
        /// Starts an area primitive in the cache.
        /// </summary>
        internal void beginArea()
        {
            // Areas take their pen from the edge attributes, and a hidden edge gives a clear pen
            // instead of a solid one.
            headerPosition = (int)memory.Position;
            T_SymbolCgmPrimitive header = primitive as T_SymbolCgmPrimitive;
            header.Kind = 2;
            header.BrushColor = brushColor.ARGB;
            header.BrushStyle = brushStyle;
            header.PenColor = edgeColor.ARGB;
            header.PenWidth = edgeWidth;
            if (edgeVisible)
            {
                header.PenStyle = DRAROVEL_PenStyle.Solid;
            }
            else
            {
                header.PenStyle = DRAROVEL_PenStyle.Clear;
            }

            (primitive as T_SymbolCgmPrimitive).Write(memory);
        }

        /// <summary>
        /// Completes the current primitive with its number of points.
        /// </summary>
        /// <param name="_count">number of points</param>
        internal void endPrimitive(int _count)
        {
            // The placeholder written at headerPosition by beginLine or beginArea is overwritten
            // with the final count, and the position then goes back to the end so the next
            // primitive appends.
            memory.Position = headerPosition;
            (primitive as T_SymbolCgmPrimitive).Points = _count;
            (primitive as T_SymbolCgmPrimitive).Write(memory);
            memory.Position = LorlaRel.RTL.TStreamExtender.Size(memory);
        }

        /// <summary>
        /// Binary records need nothing here because readCommand skips the unread bytesLeft; in
        /// clear text the remaining tokens are read up to the record end.
        /// </summary>
        internal void doUnknown()
        {
            if (!isBinary)
            {
                while (!recordEnd)
                {
                    readToken();
                }
            }
        }

        internal void doVdcType()
        {
            // A nonzero enumeration selects real VDC values, which readCoordinate and doVdcExt
            // then read with the VDC real precision.
            vdcReal = readEnum() != 0u;
        }

        internal void doIntegerPrec()
        {
            // Binary gives the precision in bits directly; clear text gives a minimum and a
            // maximum, and the digit count of the larger magnitude is stored, so -32768 and 32767
            // yield 5.
            if (isBinary)
            {
                intPrecision = (int)readEnum();
            }
            else
            {
                int min = readInteger();
                int max = readInteger();
                string digits = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Abs(min), LorlaRel.RTL.__Global.Abs(max)));
                intPrecision = digits != null ? digits.Length : 0;
            }
        }

        internal void doRealPrec()
        {
            // Binary skips the first enumeration and stores the second as the precision code, and
            // any further parameter bytes are skipped by the next readCommand; clear text skips
            // two reals before the code.
            if (isBinary)
            {
                readEnum();
                realPrecision = (int)readEnum();
            }
            else
            {
                readReal();
                readReal();
                realPrecision = (int)readEnum();
            }
        }

        internal void doDefaultsReplacement()
        {
            // With bytesLeft cleared, the next readCommand reads the header right after this one,
            // so the elements inside the replacement are parsed as ordinary commands.
            bytesLeft = 0;
        }

        internal void doScaleMode()
        {
            // Only clear text is handled: the first token is skipped and the second is multiplied
            // by 1440/25.4, so 0.5 gives about 28.35; in binary the parameters are left for
            // readCommand to skip.
            if (!isBinary)
            {
                readToken();
                FScaleFactor = LorlaRel.RTL.__Global.DotStrToFloat(readToken()) * 1440d / 25.4;
            }
        }

        internal void doColorMode()
        {
            DRAROVEL_SymbolCGM.T_colorMode mode = default(DRAROVEL_SymbolCGM.T_colorMode);
            if (isBinary)
            {
                // Binary stores the enumeration as given; clear text maps INDEXED to 0 and any
                // other word to 1, which readColor reads as direct red, green and blue.
                colorMode = (int)readEnum();
            }
            else
            {
                mode.stmp = readToken();
                if (checkColorMode(ref mode, "INDEXED"))
                {
                    colorMode = 0;
                }
                else
                {
                    colorMode = 1;
                }
            }
        }

        internal void doLineWidthMode()
        {
            DRAROVEL_SymbolCGM.T_widthMode mode = default(DRAROVEL_SymbolCGM.T_widthMode);
            if (isBinary)
            {
                // Clear-text words map to 0 for ABS, 1 for SCALED, 2 for FRACTIONAL and 3 for MM,
                // the numbering doLineWidth switches on; an unknown word keeps the previous mode.
                lineWidthMode = (int)readEnum();
            }
            else
            {
                mode.stmp = readToken();
                if (checkWidthMode(ref mode, "ABS"))
                {
                    lineWidthMode = 0;
                }
                else if (checkWidthMode(ref mode, "SCALED"))
                {
                    lineWidthMode = 1;
                }
                else if (checkWidthMode(ref mode, "FRACTIONAL"))
                {
                    lineWidthMode = 2;
                }
                else if (checkWidthMode(ref mode, "MM"))
                {
                    lineWidthMode = 3;
                }
            }
        }

        internal void doEdgeWidthMode()
        {
            DRAROVEL_SymbolCGM.T_edgeMode mode = default(DRAROVEL_SymbolCGM.T_edgeMode);
            if (isBinary)
            {
                // Same numbering as the line width mode, used by doEdgeWidth.
                edgeWidthMode = (int)readEnum();
            }
            else
            {
                mode.stmp = readToken();
                if (checkEdgeMode(ref mode, "ABS"))
                {
                    edgeWidthMode = 0;
                }
                else if (checkEdgeMode(ref mode, "SCALED"))
                {
                    edgeWidthMode = 1;
                }
                else if (checkEdgeMode(ref mode, "FRACTIONAL"))
                {
                    edgeWidthMode = 2;
                }
                else if (checkEdgeMode(ref mode, "MM"))
                {
                    edgeWidthMode = 3;
                }
            }
        }

        internal void doVdcExt()
        {
            DRAROVEL_Extent ext;
            // The extent is read as two corners with the VDC type and precisions.
            ext.XMin = readValue(vdcReal, true);
            ext.YMin = readValue(vdcReal, true);
            ext.XMax = readValue(vdcReal, true);
            ext.YMax = readValue(vdcReal, true);
            // If the larger side is below 1000, scaleFactor is raised so that side becomes 1000;
            // 0..10 by 0..5 gives scaleFactor 100 and a scaled extent of 0..1000 by 0..500.
            float size = (float)LorlaRel.RTL.__Global.Max(ext.XMax - ext.XMin, ext.YMax - ext.YMin);
            if (size < 1000f)
            {
                scaleFactor = (float)(1000d / size);
            }

            // The stored extent uses the scaled corners, the same scale readCoordinate applies to
            // every later point.
            extent = LorlaRel.RTL.__Global.Rect((int)LorlaRel.RTL.__Global.RoundS(ext.XMin * scaleFactor), (int)LorlaRel.RTL.__Global.RoundS(ext.YMin * scaleFactor), (int)LorlaRel.RTL.__Global.RoundS(ext.XMax * scaleFactor), (int)LorlaRel.RTL.__Global.RoundS(ext.YMax * scaleFactor));
            // Native width and height are at least 1, and FNativeSize takes the larger, 1000 in
            // the example above.
            float width = LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Abs(extent.Right - extent.Left), 1);
            float height = LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Abs(extent.Top - extent.Bottom), 1);
            FNativeHeight = height;
            FNativeWidth = width;
            FNativeSize = LorlaRel.RTL.__Global.Max(FNativeHeight, FNativeWidth);
            if (FNativeSize == 0f)
            {
                FNativeSize = 1f;
            }
        }

        internal void doVdcIntegerPrec()
        {
            // Mirrors doIntegerPrec; the binary branch stores the bit count in vdcIntPrecision,
            // which readValue uses for integer VDC values.
            if (isBinary)
            {
                vdcIntPrecision = (int)readEnum();
            }
            else
            {
                int min = readInteger();
                int max = readInteger();
                string digits = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Abs(min), LorlaRel.RTL.__Global.Abs(max)));
                intPrecision = digits != null ? digits.Length : 0;
            }
        }

        internal void doVdcRealPrec()
        {
            // Same layout as doRealPrec; the code stored here drives readValue for real VDC
            // values.
            if (isBinary)
            {
                readEnum();
                vdcRealPrecision = (int)readEnum();
            }
            else
            {
                readReal();
                readReal();
                vdcRealPrecision = (int)readEnum();
            }
        }

        internal void doColorTable()
        {
            // The first value is the starting index and red, green, blue triples follow until the
            // record ends, filling consecutive entries; start 4 with two triples sets entries 4
            // and 5, and an index past 255 stops with the rest of the record unread.
            int index = readByteValue();
            do
            {
                if (index > 255)
                {
                    return;
                }

                int r = readByteValue();
                int g = readByteValue();
                int b = readByteValue();
                colorTable[index] = DRAROVEL_Color.FromRGB((byte)r, (byte)g, (byte)b);
                index++;
            }
            while (!recordEnd);
        }

        internal void doIntStyle()
        {
            DRAROVEL_SymbolCGM.T_intStyle style = default(DRAROVEL_SymbolCGM.T_intStyle);
            if (isBinary)
            {
                // Binary codes 0 and 4 clear the brush and every other code fills it solid; in
                // clear text SOLID fills, HOLLOW and EMPTY clear, and any other word fills solid.
                switch (readEnum())
                {
                    case 0:
                        brushStyle = DRAROVEL_BrushStyle.Clear;
                        break;
                    case 1:
                        brushStyle = DRAROVEL_BrushStyle.Solid;
                        break;
                    case 4:
                        brushStyle = DRAROVEL_BrushStyle.Clear;
                        break;
                    default:
                        brushStyle = DRAROVEL_BrushStyle.Solid;
                        break;
                }
            }
            else
            {
                style.stmp = readToken();
                if (checkIntStyle(ref style, "SOLID"))
                {
                    brushStyle = DRAROVEL_BrushStyle.Solid;
                }
                else if (checkIntStyle(ref style, "HOLLOW"))
                {
                    brushStyle = DRAROVEL_BrushStyle.Clear;
                }
                else if (checkIntStyle(ref style, "EMPTY"))
                {
                    brushStyle = DRAROVEL_BrushStyle.Clear;
                }
                else
                {
                    brushStyle = DRAROVEL_BrushStyle.Solid;
                }
            }
        }

        internal void doFillColor()
        {
            // The fill color is read in the current color mode and copied into the next area or
            // line header.
            brushColor = readColor();
        }

        internal void doEdgeColor()
        {
            // Read in the current color mode and used by beginArea as the pen color.
            edgeColor = readColor();
        }

        internal void doEdgeWidth()
        {
            int width;
            // Conversion depends on edgeWidthMode: 0 rounds an integer as read, 1 multiplies a
            // real by 1440/25.4, 2 by the scaled extent width and 3 by 96/25.4; 0.5 in mode 3
            // gives 1.89, rounded to 2, and an unknown mode gives 0.
            switch (edgeWidthMode)
            {
                case 0:
                    width = readInteger();
                    break;
                case 1:
                    width = (int)LorlaRel.RTL.__Global.RoundS(readReal() * 1440f / 25.4);
                    break;
                case 2:
                    width = (int)LorlaRel.RTL.__Global.RoundS(readReal() * (extent.Right - extent.Left));
                    break;
                case 3:
                    width = (int)LorlaRel.RTL.__Global.RoundS(readReal() * 96f / 25.4);
                    break;
                default:
                    width = 0;
                    break;
            }

            edgeWidth = width;
        }

        internal void doEdgeVisibility()
        {
            DRAROVEL_SymbolCGM.T_onOff state = default(DRAROVEL_SymbolCGM.T_onOff);
            // A nonzero binary value, or the word ON in clear text, shows edges; any other word
            // hides them, which beginArea turns into a clear pen.
            if (isBinary)
            {
                edgeVisible = (sbyte)readEnum() != 0;
            }
            else
            {
                state.stmp = readToken();
                if (checkOnOff(ref state, "ON"))
                {
                    edgeVisible = true;
                }
                else
                {
                    edgeVisible = false;
                }
            }
        }

        internal void doLineColor()
        {
            // Read in the current color mode and used by beginLine as the pen color.
            lineColor = readColor();
        }

        internal void doLineWidth()
        {
            int width;
            // Same conversions as doEdgeWidth, selected by lineWidthMode; mode 2 with a scaled
            // extent width of 1000 turns 0.01 into 10.
            switch (lineWidthMode)
            {
                case 0:
                    width = readInteger();
                    break;
                case 1:
                    width = (int)LorlaRel.RTL.__Global.RoundS(readReal() * 1440f / 25.4);
                    break;
                case 2:
                    width = (int)LorlaRel.RTL.__Global.RoundS(readReal() * (extent.Right - extent.Left));
                    break;
                case 3:
                    width = (int)LorlaRel.RTL.__Global.RoundS(readReal() * 96f / 25.4);
                    break;
                default:
                    width = 0;
                    break;
            }

            lineWidth = width;
        }

        internal void doRectangle()
        {
            System.Drawing.Point corner1 = default(System.Drawing.Point);
            System.Drawing.Point corner2 = default(System.Drawing.Point);
            System.Drawing.Point pt = default(System.Drawing.Point);
            // Each pair of corners becomes a closed five-point outline, corner1, (x2, y1),
            // corner2, (x1, y2), corner1, and every rectangle of the record goes into one area
            // primitive; with scaleFactor 1, corners (0,0) and (10,20) give (0,0), (10,0),
            // (10,-20), (0,-20), (0,0).
            beginArea();
            int count = 0;
            do
            {
                corner1.X = readCoordinate();
                corner1.Y = -readCoordinate();
                corner2.X = readCoordinate();
                corner2.Y = -readCoordinate();
                pt.X = corner1.X;
                pt.Y = corner1.Y;
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                count++;
                pt.X = corner2.X;
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                count++;
                pt.Y = corner2.Y;
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                count++;
                pt.X = corner1.X;
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                count++;
                pt.Y = corner1.Y;
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                count++;
            }
            while (!recordEnd);

            endPrimitive(count);
        }

        internal void doPolygon()
        {
            System.Drawing.Point pt = default(System.Drawing.Point);
            // Pairs are read until the record ends, with y negated as in every shape reader, and
            // the count passed to endPrimitive is the number of pairs written.
            beginArea();
            int count = 0;
            do
            {
                pt.X = readCoordinate();
                pt.Y = -readCoordinate();
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                count++;
            }
            while (!recordEnd);

            endPrimitive(count);
        }

        internal void doPolygonSet()
        {
            System.Drawing.Point pt = default(System.Drawing.Point);
            // Each point is followed by an enumeration that is read and dropped, so the whole set
            // is cached as one area primitive.
            beginArea();
            int count = 0;
            do
            {
                pt.X = readCoordinate();
                pt.Y = -readCoordinate();
                readEnum();
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                count++;
            }
            while (!recordEnd);

            endPrimitive(count);
        }

        internal void doPolyline()
        {
            System.Drawing.Point pt = default(System.Drawing.Point);
            // Same as doPolygon but with line attributes; Draw fills it as a polygon only when its
            // first and last points coincide.
            beginLine();
            int count = 0;
            do
            {
                pt.X = readCoordinate();
                pt.Y = -readCoordinate();
                memory.WriteInteger(pt.X);
                memory.WriteInteger(pt.Y);
                count++;
            }
            while (!recordEnd);

            endPrimitive(count);
        }

        internal void doCircle()
        {
            // The circle becomes a full ellipse arc: the first axis point is at x - radius, the
            // second at y + radius, and start equals end, so prepareArc sweeps 2pi with 90 points;
            // a radius below 1 is raised to 1.
            beginArea();
            int x = readCoordinate();
            int y = -readCoordinate();
            int radius = LorlaRel.RTL.__Global.Max(1, readCoordinate());
            endPrimitive(prepareArc(x, y, x - radius, y, x, y + radius, x - radius, y, x - radius, y));
        }

        internal void doArcCtr()
        {
            // Start and end are read as offsets and added to the centre, with y negated like the
            // centre's; the axes are built as in doCircle, and the radius is read last.
            beginLine();
            int x = readCoordinate();
            int y = -readCoordinate();
            int startX = readCoordinate() + x;
            int startY = -readCoordinate() + y;
            int endX = readCoordinate() + x;
            int endY = -readCoordinate() + y;
            int radius = LorlaRel.RTL.__Global.Max(1, readCoordinate());
            endPrimitive(prepareArc(x, y, x - radius, y, x, y + radius, startX, startY, endX, endY));
        }

        internal void doEllipse()
        {
            // The axis points are absolute; passing the first axis point as both start and end
            // gives a full sweep from angle zero.
            beginArea();
            int x = readCoordinate();
            int y = -readCoordinate();
            int axis1X = readCoordinate();
            int axis1Y = -readCoordinate();
            int axis2X = readCoordinate();
            int axis2Y = -readCoordinate();
            endPrimitive(prepareArc(x, y, axis1X, axis1Y, axis2X, axis2Y, axis1X, axis1Y, axis1X, axis1Y));
        }

        internal void doEllipArc()
        {
            // The axis points are absolute, but start and end are offsets added to the centre, as
            // in doArcCtr.
            beginLine();
            int x = readCoordinate();
            int y = -readCoordinate();
            int axis1X = readCoordinate();
            int axis1Y = -readCoordinate();
            int axis2X = readCoordinate();
            int axis2Y = -readCoordinate();
            int startX = readCoordinate() + x;
            int startY = -readCoordinate() + y;
            int endX = readCoordinate() + x;
            int endY = -readCoordinate() + y;
            endPrimitive(prepareArc(x, y, axis1X, axis1Y, axis2X, axis2Y, startX, startY, endX, endY));
        }

        /// <summary>
        /// Positioning of a symbol with reference to the label position.
        /// </summary>
        /// <param name="_position">
        /// label DRAROVEL_LabelPosition position
        /// </param>
        protected internal override void setPosition(DRAROVEL_LabelPosition _position)
        {
            if (!FAutoCenter)
            {
                // size is the larger scaled extent side, used to turn the FCenter percentages into
                // units; FCenter.X of 10 with size 1000 adds 100.
                int size = LorlaRel.RTL.__Global.Max(extent.Right - extent.Left, extent.Bottom - extent.Top);
                switch (_position)
                {
                    case DRAROVEL_LabelPosition.UpLeft:
                        // FOffset is shifted so the chosen extent edge sits on the anchor; for
                        // example, UpLeft moves by -Right and -Bottom.
                        FOffset = LorlaRel.RTL.__Global.Point(-extent.Right, -extent.Bottom);
                        break;
                    case DRAROVEL_LabelPosition.UpCenter:
                        FOffset = LorlaRel.RTL.__Global.Point(0, -extent.Bottom);
                        break;
                    case DRAROVEL_LabelPosition.UpRight:
                        FOffset = LorlaRel.RTL.__Global.Point(-extent.Left, -extent.Bottom);
                        break;
                    case DRAROVEL_LabelPosition.MiddleLeft:
                        FOffset = LorlaRel.RTL.__Global.Point(-extent.Right, 0);
                        break;
                    case DRAROVEL_LabelPosition.MiddleCenter:
                        FOffset = LorlaRel.RTL.__Global.Point(0, 0);
                        break;
                    case DRAROVEL_LabelPosition.MiddleRight:
                        FOffset = LorlaRel.RTL.__Global.Point(-extent.Left, 0);
                        break;
                    case DRAROVEL_LabelPosition.DownLeft:
                        FOffset = LorlaRel.RTL.__Global.Point(-extent.Right, -extent.Top);
                        break;
                    case DRAROVEL_LabelPosition.DownCenter:
                        FOffset = LorlaRel.RTL.__Global.Point(0, -extent.Top);
                        break;
                    case DRAROVEL_LabelPosition.DownRight:
                        FOffset = LorlaRel.RTL.__Global.Point(-extent.Left, -extent.Top);
                        break;
                }

                // A zero size skips both percentage shifts and keeps the edge offset alone.
                if (size != 0)
                {
                    FOffset = LorlaRel.RTL.__Global.Point((int)(FOffset.X + LorlaRel.RTL.__Global.RoundS(FCenter.X * size / 100d)), FOffset.Y);
                }

                if (size != 0)
                {
                    FOffset = LorlaRel.RTL.__Global.Point(FOffset.X, (int)(FOffset.Y + LorlaRel.RTL.__Global.RoundS(FCenter.Y * size / 100d)));
                }
            }
            else
            {
                // With auto-centre the extent's midpoint is moved onto the anchor: x subtracts the
                // horizontal midpoint and y adds the vertical one, so 0..1000 by 0..500 shifts by
                // -500 and +250.
                FOffset = LorlaRel.RTL.__Global.Point(FOffset.X - ((extent.Right + extent.Left) / 2), FOffset.Y + ((extent.Bottom + extent.Top) / 2));
            }

            // The offset stays in scaled extent units until here and is converted to pixels last;
            // Draw adds it to every point after scaleAndRotate.
            FOffset = LorlaRel.RTL.__Global.Point(toPixelI(FOffset.X), toPixelI(FOffset.Y));
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // Frees the cached primitives and the shared header object before the base cleanup
            // runs.
            object obj = memory;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            memory = (DRAROVEL_MemoryStream)obj;
            obj = primitive;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            primitive = obj;
            base.doDestroy();
        }

        public override void ClearCache()
        {
            // Only the cache is freed; the parsed attributes and extent stay, and Draw reparses
            // through load when it finds memory null.
            object obj = memory;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            memory = (DRAROVEL_MemoryStream)obj;
        }

        /// <summary>
        /// Draw symbol on a given position on a map.
        /// </summary>
        /// <param name="_x">x position</param>
        /// <param name="_y">y position</param>
        public override void Draw(int _x, int _y)
        {
            System.Drawing.Point pt = default(System.Drawing.Point);
            int x = 0;
            int y = 0;
            int[] parts = null;
            // Symbols smaller than one unit are not drawn at all.
            if (FSize < 1d)
            {
                return;
            }

            DRAROVEL_RendererAbstract renderer = FRenderer as DRAROVEL_RendererAbstract;
            // Any exception while loading or drawing is caught and ends drawing of this symbol,
            // and primitives already drawn stay on the canvas.
            try
            {
                if (memory == null)
                {
                    load();
                }

                memory.Position = 0L;
                // Primitives are replayed in parse order until the Kind 0 header that parse
                // appended.
                for (;;)
                {
                    (primitive as T_SymbolCgmPrimitive).Read(memory);
                    T_SymbolCgmPrimitive header = primitive as T_SymbolCgmPrimitive;
                    if (header.Kind == 0)
                    {
                        break;
                    }

                    // Each header's brush and pen go onto the renderer's canvas; the pen width is
                    // converted to pixels with a minimum of 1.
                    renderer.CanvasBrush.Color = realizeColor1(DRAROVEL_Color.FromARGB(header.BrushColor));
                    renderer.CanvasBrush.Style = header.BrushStyle;
                    renderer.CanvasPen.Width = LorlaRel.RTL.__Global.Max(1, toPixelI(header.PenWidth));
                    renderer.CanvasPen.Style = header.PenStyle;
                    if (renderer.CanvasPen.Style != DRAROVEL_PenStyle.Clear)
                    {
                        renderer.CanvasPen.Color = realizeColor2(DRAROVEL_Color.FromARGB(header.PenColor));
                    }

                    // With a clear brush the pen color is set again from the realizeColor1 form of
                    // the pen color, replacing the realizeColor2 form set just above.
                    if (renderer.CanvasBrush.Style == DRAROVEL_BrushStyle.Clear)
                    {
                        renderer.CanvasPen.Color = realizeColor1(DRAROVEL_Color.FromARGB(header.PenColor));
                    }

                    // The shared points buffer never shrinks; when a primitive needs at least as
                    // many entries as it holds, it is resized to exactly that count.
                    int length = points != null ? points.Length : 0;
                    if (header.Points > length - 1)
                    {
                        System.Array.Resize<System.Drawing.PointF>(ref points, header.Points);
                    }

                    // Each cached pair is scaled and rotated, then shifted by the draw position
                    // and the FOffset that setPosition computed.
                    for (int i = 0; i < header.Points; i++)
                    {
                        memory.ReadInteger(ref x);
                        memory.ReadInteger(ref y);
                        pt.X = x;
                        pt.Y = y;
                        points[i] = scaleAndRotate(pt);
                        points[i].X = points[i].X + _x + FOffset.X;
                        points[i].Y = points[i].Y + _y + FOffset.Y;
                    }

                    // parts has a single entry covering every point of the primitive.
                    System.Array.Resize<int>(ref parts, 1);
                    parts[0] = header.Points;
                    // Line primitives whose last point equals the first are drawn as polygons, so
                    // closed arcs and polylines get the brush, and open ones as polylines; area
                    // primitives draw as polygons.
                    if (header.Kind == 1)
                    {
                        if (points[0].X == points[header.Points - 1].X && points[0].Y == points[header.Points - 1].Y)
                        {
                            renderer.CanvasDrawPolygon(points, parts);
                        }
                        else
                        {
                            renderer.CanvasDrawPolyLine(points, parts[0]);
                        }
                    }
                    else
                    {
                        renderer.CanvasDrawPolygon(points, parts);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// True if the symbol was read from a binary CGM.
        /// </summary>
        public bool Binary
        {
            get
            {
                // Set by parse from the first byte of the picture: zero means binary.
                return isBinary;
            }
        }

        /// <summary>
        /// Floating point modulo.
        /// </summary>
        /// <param name="_a">dividend</param>
        /// <param name="_b">divisor</param>
        /// <returns>
        /// Remainder of the division.
        /// </returns>
        internal static float floatMod(float _a, float _b)
        {
            // For 4.5pi over 2pi the quotient is 2 and the remainder 0.5pi, the wrap prepareArc
            // relies on for its sweep.
            int quotient = (int)LorlaRel.RTL.__Global.TruncS(_a / _b);
            return _a - (_b * quotient);
        }

        /// <summary>
        /// Command analyzes.
        /// </summary>
        /// <param name="_b">command</param>
        /// <param name="_text">the _text</param>
        /// <returns>
        /// true of false
        /// </returns>
        internal static bool checkCommand(ref DRAROVEL_SymbolCGM.T_command _b, string _text)
        {
            // The whole token must match the name; a CompareText result of zero counts as a match.
            return LorlaRel.RTL.__Global.CompareText(_text, _b.command) == 0;
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <param name="_size">size</param>
        internal static void getBuffer(ref DRAROVEL_SymbolCGM.T_buffer _v, int _size)
        {
            // A short read marks the record and file ended and then calls Abort; readValue's catch
            // returns 0 for any exception that reaches it.
            if (_v.owner.stream.Read(_v.buf, _size) != _size)
            {
                _v.owner.recordEnd = true;
                _v.owner.fileEnd = true;
                LorlaRel.RTL.__Global.Abort();
            }

            // bytesLeft drops by the full size, so callers see the record end once a value has
            // used the last bytes.
            _v.owner.bytesLeft = _v.owner.bytesLeft - _size;

            // reverse the byte order
            for (int i = 0; i < _size / 2; i++)
            {
                // Swapping the ends of the first _size bytes reverses the big-endian file order;
                // for 4 bytes index 0 trades with 3 and 1 with 2, and for 3 bytes the middle one
                // stays.
                byte tmp = _v.buf[i];
                _v.buf[i] = _v.buf[(_size - 1) - i];
                _v.buf[(_size - 1) - i] = tmp;
            }
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// the number value
        /// </returns>
        internal static int getI8(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // The single byte is returned unsigned, 0 to 255.
            getBuffer(ref _v, 1);
            return _v.buf[0];
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// the number value
        /// </returns>
        internal static int getI16(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // Two reversed bytes read as signed; file bytes FF FE give -2.
            getBuffer(ref _v, 2);
            return System.BitConverter.ToInt16(_v.buf, 0);
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// the number value
        /// </returns>
        internal static int getI24(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // The three bytes stand in machine order after getBuffer; bit 23 is the sign.
            getBuffer(ref _v, 3);
            int result = _v.buf[0] | (_v.buf[1] << 8) | (_v.buf[2] << 16);
            // File bytes FF FF FE give 0xFFFFFE, which has bit 23 set and becomes -2.
            if ((result & 0x800000) != 0)
                result -= 0x1000000;
            return result;
        }

        internal static uint getU16(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // Unsigned counterpart of getI16, used for the fraction half of 16-bit fixed-point
            // reals.
            getBuffer(ref _v, 2);
            return System.BitConverter.ToUInt16(_v.buf, 0);
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// the number value
        /// </returns>
        internal static int getI32(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // Four reversed bytes read as a signed 32-bit integer, also the whole part of
            // getFixed32.
            getBuffer(ref _v, 4);
            return System.BitConverter.ToInt32(_v.buf, 0);
        }

        internal static uint getU32(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            getBuffer(ref _v, 4);
            return System.BitConverter.ToUInt32(_v.buf, 0);
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// the number value
        /// </returns>
        internal static float getR32(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // Four reversed bytes are read as a single-precision float; a conversion exception
            // gives 0.
            getBuffer(ref _v, 4);
            try
            {
                return System.BitConverter.ToSingle(_v.buf, 0);
            }
            catch (System.Exception)
            {
                return 0f;
            }
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// the number value
        /// </returns>
        internal static double getR64(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // Uses all eight bytes of the buffer that readValue sizes for this case.
            getBuffer(ref _v, 8);
            try
            {
                return System.BitConverter.ToDouble(_v.buf, 0);
            }
            catch (System.Exception)
            {
                return 0d;
            }
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// the number value
        /// </returns>
        internal static float getFixed16(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // A signed 16-bit whole part is followed by an unsigned fraction over 65536; whole 3
            // with 32768 gives 3.5, and whole -2 with 32768 gives -1.5 because the fraction is
            // always added.
            int whole = getI16(ref _v);
            try
            {
                return (float)(whole + (getU16(ref _v) / 65536d));
            }
            catch (System.Exception)
            {
                return 0f;
            }
        }

        /// <summary>
        /// Generic operation for reading numbers by precision.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// the number value
        /// </returns>
        internal static double getFixed32(ref DRAROVEL_SymbolCGM.T_buffer _v)
        {
            // Same pattern with 32-bit halves; the fraction is divided by 4294967295, so
            // 2147483648 adds just over 0.5.
            int whole = getI32(ref _v);
            try
            {
                return whole + (getU32(ref _v) / 4.294967295e9);
            }
            catch (System.Exception)
            {
                return 0d;
            }
        }

        /// <summary>
        /// Check whether the file is a clear text CGM.
        /// </summary>
        /// <param name="_v">v</param>
        /// <returns>
        /// true of false
        /// </returns>
        internal static bool checkClearText(ref DRAROVEL_SymbolCGM.T_sentinel _v)
        {
            // Each of the five sentinel bytes must equal the keyword letter or that letter plus
            // 32, its lower-case form, so begmf and BeGmF both pass.
            string keyword = "BEGMF";
            for (int i = 0; i <= 4; i++)
            {
                byte ch = (byte)keyword[i];
                if (_v.sentinel[i] != ch && _v.sentinel[i] != ch + 32)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Command analyzes.
        /// </summary>
        /// <param name="_b">b</param>
        /// <param name="_text">the _text</param>
        /// <returns>
        /// true of false
        /// </returns>
        internal static bool checkColorMode(ref DRAROVEL_SymbolCGM.T_colorMode _b, string _text)
        {
            // Whole-word match of the color mode token; doColorMode treats anything but INDEXED as
            // direct color.
            return LorlaRel.RTL.__Global.CompareText(_text, _b.stmp) == 0;
        }

        /// <summary>
        /// Command analyzes.
        /// </summary>
        /// <param name="_b">b</param>
        /// <param name="_text">the _text</param>
        /// <returns>
        /// true of false
        /// </returns>
        internal static bool checkWidthMode(ref DRAROVEL_SymbolCGM.T_widthMode _b, string _text)
        {
            // Whole-word match of the line width mode token for doLineWidthMode.
            return LorlaRel.RTL.__Global.CompareText(_text, _b.stmp) == 0;
        }

        /// <summary>
        /// Command analyzes.
        /// </summary>
        /// <param name="_b">b</param>
        /// <param name="_text">the _text</param>
        /// <returns>
        /// true of false
        /// </returns>
        internal static bool checkEdgeMode(ref DRAROVEL_SymbolCGM.T_edgeMode _b, string _text)
        {
            // Whole-word match of the edge width mode token for doEdgeWidthMode.
            return LorlaRel.RTL.__Global.CompareText(_text, _b.stmp) == 0;
        }

        /// <summary>
        /// Command analyzes.
        /// </summary>
        /// <param name="_b">b</param>
        /// <param name="_text">the _text</param>
        /// <returns>
        /// true of false
        /// </returns>
        internal static bool checkIntStyle(ref DRAROVEL_SymbolCGM.T_intStyle _b, string _text)
        {
            // Whole-word match of the interior style token for doIntStyle.
            return LorlaRel.RTL.__Global.CompareText(_text, _b.stmp) == 0;
        }

        /// <summary>
        /// Command analyzes.
        /// </summary>
        /// <param name="_b">b</param>
        /// <param name="_text">the _text</param>
        /// <returns>
        /// true of false
        /// </returns>
        internal static bool checkOnOff(ref DRAROVEL_SymbolCGM.T_onOff _b, string _text)
        {
            // Whole-word match of the edge visibility token for doEdgeVisibility.
            return LorlaRel.RTL.__Global.CompareText(_text, _b.stmp) == 0;
        }

        internal struct T_onOff
        {
            public string stmp;
        }

        /// <summary>
        /// Pairs the byte buffer with the symbol whose stream, bytesLeft and end flags the static
        /// get helpers read and update.
        /// </summary>
        internal struct T_buffer
        {
            public DRAROVEL_SymbolCGM owner;
            public byte[] buf;
        }

        internal struct T_intStyle
        {
            public string stmp;
        }

        internal struct T_command
        {
            public string command;
        }

        /// <summary>
        /// Holds the first five bytes parse reads to tell binary from clear text.
        /// </summary>
        internal struct T_sentinel
        {
            public byte[] sentinel;
        }

        internal struct T_widthMode
        {
            public string stmp;
        }

        internal struct T_colorMode
        {
            public string stmp;
        }

        internal struct T_edgeMode
        {
            public string stmp;
        }
    }
}
