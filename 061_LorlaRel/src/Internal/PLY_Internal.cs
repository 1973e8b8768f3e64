/*
 * Reads a PLY model into memory: a header with a format line, comments, and element declarations
 * with their properties, followed by the element data in ASCII or binary form. The constructor
 * opens the file, and parseFile then runs readHeaders, which fills elements, format and comments,
 * and parse, which loads each element's values into element.data as one double array per row. A
 * row holds the element's property values in declaration order, with a list property stored as its
 * items only, and each property's offset and length mark where it sits in the row. The
 * disassembler tokenizer is shared by all the line parsers, so its Result is valid only until the
 * next Execute call. checkCount tests counts and sizes read from the file against the data that
 * remains.
 */
using System;
using System.IO;
using System.Windows;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using RTL = LorlaRel.RTL;
using RENNORIX = LorlaRel.RENNORIX;

namespace Internal
{
    internal partial class PLY_Internal
        : DRAROVEL_ObjectDisposable
    {
        #region private

        /// <summary>
        /// Open from construction until doDestroy; all reads and the remaining-size checks use its
        /// position.
        /// </summary>
        private DRAROVEL_BufferedFileStream fs = null ;
        /// <summary>
        /// The last line read, which is also appended to format error messages.
        /// </summary>
        private string line;
        private PLY_Element currentElement;
        private PLY_Property currentProperty;
        /// <summary>
        /// Scratch buffer for one binary value; eight bytes fits the widest type, double.
        /// </summary>
        private byte[] ctype;
        private DRAROVEL_Layer  layer ;
        private DRAROVEL_Tokenizer disassembler;
        #endregion

        #region public fields

        public TList<PLY_Element> elements;
        public PLY_DataFormat format;
        public TStringList comments;
        #endregion

        #region internal

        internal void readLine( )
        {
            line = fs.ReadLine();
        }

        /// <summary>
        /// Throws a format error unless 0 &lt;= count &lt;= limit, for example a list count of 5
        /// when only 3 tokens are left on the line.
        /// </summary>
        private void checkCount( long count, long limit )
        {
            if ( ( count < 0 ) || ( count > limit ) )
                throw new EGIS_Exception(
                    RENNORIX.__Global._rsrc(RENNORIX.__Global.GIS_RS_ERR_LAYERBADFORMAT ) +
                    "; " + line,
                    fs.Path,
                    0
                    );
        }

        /// <summary>
        /// An element with properties needs at least one byte per row, so its count cannot exceed
        /// the bytes left in the file, and this rejects a bad count before the row array is
        /// allocated. An element without properties has no upper bound.
        /// </summary>
        private void checkElementCount( PLY_Element element )
        {
            long limit = long.MaxValue ;
            if ( element.properties.Count > 0 )
                limit = fs.Size - fs.Position ;
            checkCount( element.count, limit ) ;
        }

        /// <summary>
        /// The first line must be exactly "ply" after trimming, or error code 101 is raised. Later
        /// lines are left-trimmed and tested with Ggv against the keywords in the order below, and
        /// a line matching none of them is ignored. Reading stops at "end_header" or end of file,
        /// which leaves fs at the start of the data.
        /// </summary>
        internal void readHeaders()
        {
            var one = this;

            currentElement = null ;

            readLine();
            line = RTL.__Global.Trim( line );

            if ( line != "ply")
                throw new EGIS_Exception(
                    RENNORIX.__Global._rsrc(RENNORIX.__Global.GIS_RS_ERR_LAYERBADFORMAT ) +
                    "; " + line,
                    fs.Path,
                    101
                    );

            while ( ( line != "end_header" ) && !fs.Eof() )
            {
                readLine();
                line = RTL.__Global.TrimLeft( line );

                if      ( RENNORIX.__Global.Ggv(line,"format"   ) )
                    this.format = parseFormat( line ) ;
                else if ( RENNORIX.__Global.Ggv(line,"comment"  ) )
                    comments.Add( Comment( line ) ) ;
                else if ( RENNORIX.__Global.Ggv(line,"obj_info" ) )
                    comments.Add( Comment( line ) ) ;
                else if ( RENNORIX.__Global.Ggv(line,"element"  ) )
                {
                    // Property lines that follow are attached to this element until the next
                    // element line.
                    currentElement
                        = parseElement( line ) ;
                    elements.Add( currentElement ) ;
                }
                else if ( RENNORIX.__Global.Ggv(line,"property" ) )
                {
                    currentProperty
                        = parseProperty( line ) ;
                    // A property line that comes before any element line is parsed but not kept.
                    if ( currentElement != null )
                        currentElement.AddProperty(currentProperty);
                }
            }
        }

        /// <summary>
        /// Elements are read in header order, because their data follow one another in the file.
        /// </summary>
        internal void parse()
        {
            var one = this;

            currentElement = null;

            if (elements != null)
            {
                foreach (PLY_Element element in elements)
                {
                    layer.HourglassShake();
                    if (format == PLY_DataFormat.plyAscii)
                        readASCIIElement(element);
                    else
                    {
                        readBinaryElement(element);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each of element.count lines is one row of space-separated tokens. i counts lines read
        /// while k indexes rows stored, so an empty line uses up one iteration but fills no row.
        /// </summary>
        internal void readASCIIElement(PLY_Element element)
        {
            var one = this ;

            checkElementCount( element ) ;

            System.Array.Resize<double[]>(ref
                element.data ,
                element.count
            ) ;

            var k =0;
            for ( long i = 0; i < element.count; i++)
            {
                readLine();
                if (RTL.__Global.IsStringEmpty(line))
                    continue;

                // Splits the line on spaces; j walks the tokens and l walks the row slots.
                disassembler.ExecuteEx(line, (char)(32));

                int j = 0, l = 0 ;
                var size = element.properties.Count;

                System.Array.Resize<double>(
                    ref element.data[k],
                    size
                    );

                foreach(var prp in element.properties)
                {
                    if ( prp.lType != PLY_Type.ctype_unsupported )
                    {
                        // A property whose lType is not ctype_unsupported is a list: this token
                        // gives its item count and that many value tokens follow. For example, "3
                        // 0 1 2" gives count 3, passes the check with 3 tokens left, and stores 0,
                        // 1 and 2 from slot l onward.
                        var count = RTL.__Global.StrToInt(
                            disassembler.Result[j]
                        );
                        j++;
                        checkCount( count, disassembler.Result.Count - j ) ;
                        prp.offset = l;
                        prp.length = count;

                        // Each list grows the row by its count, on top of the one slot per
                        // property set above.
                        size = element.data[k].Length + count;
                        System.Array.Resize<double>( ref
                            element.data[k],
                            size
                        );

                        int ord = count - 1 ;
                        for ( int m = 0; m <= ord; ++m )
                        {
                            element.data[k][l]
                                = RTL.__Global.DotStrToFloat(
                                    disassembler.Result[j]
                                );
                            j++;
                            l++;
                        }
                    }
                    else
                    {
                        // A single value takes one slot, and its offset and length record that
                        // slot.
                        prp.offset = l;
                        prp.length = 1;
                        element.data[k][l]
                            = RTL.__Global.DotStrToFloat(
                                disassembler.Result[j]
                            );
                        j++;
                        l++;
                    }
                }
                ++k;

                // Progress is reported every 10000 stored rows.
                if ( k % 10000 == 0 )
                    layer.RaiseBusyShake(
                        layer, fs.Position, fs.Size
                    );
            }
        }

        /// <summary>
        /// Uses the same row layout as readASCIIElement, but takes values from getValue in the
        /// file's binary format; every iteration stores a row, so i indexes rows read and rows
        /// stored alike.
        /// </summary>
        internal void readBinaryElement(PLY_Element element)
        {
            var one = this ;

            checkElementCount( element ) ;

            System.Array.Resize<double[]>( ref
                element.data ,
                element.count
            ) ;

            for ( int i = 0, j ; i < element.count ; i++)
            {
                var k =0;
                var size = element.properties.Count;

                System.Array.Resize<double>( ref
                    element.data[i],
                    size
                );

                foreach (var prp in element.properties)
                {
                    if ( prp.lType != PLY_Type.ctype_unsupported )
                    {
                        prp.offset = k;
                        // The list count is read with lType and truncated, so a uchar 3 followed
                        // by three int values fills three slots. The check against the bytes left
                        // keeps a corrupt count from driving a huge resize.
                        prp.length = (long)RTL.__Global.TruncS(getValue(prp.lType));
                        checkCount( prp.length, fs.Size - fs.Position ) ;
                        size = element.data[i].Length + (int)prp.length;
                        System.Array.Resize<double>( ref
                            element.data[i],
                            size
                        );
                        prp.offset = k;

                        for ( j = 0; j < prp.length; j++ )
                        {
                            element.data[i][k]
                                = getValue(prp.cType);
                            k++;
                        }
                    }
                    else
                    {
                        // A single value is read with its own type into one slot.
                        element.data[i][k] = getValue( prp.cType );
                        prp.offset = k;
                        prp.length = 1;
                        k++;
                    }
                }
                // i starts at 0, so progress is also raised for the first row.
                if ( i % 10000 == 0 )
                    layer.RaiseBusyShake(
                        layer, fs.Position, fs.Size
                    );
            }
        }

        /// <summary>
        /// Reads one binary value of the given type at the current position, in the byte order
        /// of the file's format (big-endian for binary_big_endian), into the ctype buffer. A type
        /// the header did not name cannot be read and is a format error.
        /// </summary>
        internal double getValue(PLY_Type type)
        {
            int size;
            switch (type)
            {
                case PLY_Type.ctype_char:
                case PLY_Type.ctype_uchar:
                    size = 1;
                    break;
                case PLY_Type.ctype_short:
                case PLY_Type.ctype_ushort:
                    size = 2;
                    break;
                case PLY_Type.ctype_int:
                case PLY_Type.ctype_uint:
                case PLY_Type.ctype_float:
                    size = 4;
                    break;
                case PLY_Type.ctype_double:
                    size = 8;
                    break;
                default:
                    throw new EGIS_Exception(
                        RENNORIX.__Global._rsrc(RENNORIX.__Global.GIS_RS_ERR_LAYERBADFORMAT ) +
                        "; " + line,
                        fs.Path,
                        0
                        );
            }
            // Refuses to read past the end of the file before touching the stream.
            checkCount( size, fs.Size - fs.Position ) ;
            fs.Read( ctype, 0, size ) ;
            // Bytes are reversed exactly when the file's byte order differs from the host's. On a
            // little-endian host only big-endian files are flipped, so a big-endian ushort 00 01
            // becomes 01 00 and reads as 1.
            if ( ( format == PLY_DataFormat.plyBinaryReversed ) == System.BitConverter.IsLittleEndian )
                System.Array.Reverse( ctype, 0, size ) ;
            switch (type)
            {
                case PLY_Type.ctype_char:   return (sbyte)ctype[0];
                case PLY_Type.ctype_uchar:  return ctype[0];
                case PLY_Type.ctype_short:  return System.BitConverter.ToInt16( ctype, 0 );
                case PLY_Type.ctype_ushort: return System.BitConverter.ToUInt16( ctype, 0 );
                case PLY_Type.ctype_int:    return System.BitConverter.ToInt32( ctype, 0 );
                case PLY_Type.ctype_uint:   return System.BitConverter.ToUInt32( ctype, 0 );
                case PLY_Type.ctype_float:  return System.BitConverter.ToSingle( ctype, 0 );
                default:                    return System.BitConverter.ToDouble( ctype, 0 );
            }
        }

        /// <summary>
        /// "property float x" gives a float property named x, and "property list uchar int
        /// vertex_indices" gives a list with count type uchar, item type int and name
        /// vertex_indices. Token positions are fixed, so the line must hold these tokens in this
        /// order.
        /// </summary>
        internal PLY_Property parseProperty(string line)
        {
            var one = this;

            PLY_Type type, lType;
            string name;

            disassembler.Execute(line, new[]{ (char)(32) });

            if ( disassembler.Result[1] == "list" )
            {
                lType = lTypeProperty(disassembler.Result[2]);
                type = lTypeProperty(disassembler.Result[3]);
                name = disassembler.Result[4];
                var PRApointer = new PLY_Property(name, type, lType);

                return PRApointer;
            }
            else
            {
                name = disassembler.Result[2];
                type = lTypeProperty(disassembler.Result[1]);
                var PRApointer = new PLY_Property(name, type);

                return PRApointer;
            }
        }

        /// <summary>
        /// Accepts both the classic and the sized type names, mapping each pair, such as "int" and
        /// "int32", to the same type. Any other name gives ctype_unsupported, which getValue
        /// rejects as a format error.
        /// </summary>
        internal PLY_Type lTypeProperty(string a)
        {
            PLY_Type b;

            if ("char" == a)
                b = PLY_Type.ctype_char;
            else if ("uchar" == a)
                b = PLY_Type.ctype_uchar ;
            else if ( "short" == a )
                b = PLY_Type.ctype_short ;
            else if ( "ushort" == a )
                b = PLY_Type.ctype_ushort ;
            else if ( "int" == a )
                b = PLY_Type.ctype_int ;
            else if ( "uint" == a )
                b = PLY_Type.ctype_uint ;
            else if ( "float" == a )
                b = PLY_Type.ctype_float ;
            else if ( "double" == a )
                b = PLY_Type.ctype_double ;
            else if ( "int8" == a )
                b = PLY_Type.ctype_char ;
            else if ( "uint8" == a )
                b = PLY_Type.ctype_uchar ;
            else if ( "int16" == a )
                b = PLY_Type.ctype_short ;
            else if ( "uint16" == a )
                b = PLY_Type.ctype_ushort ;
            else if ( "int32" == a )
                b = PLY_Type.ctype_int ;
            else if ( "uint32" == a )
                b = PLY_Type.ctype_uint ;
            else if ( "float32" == a )
                b = PLY_Type.ctype_float ;
            else if ( "float64" == a )
                b = PLY_Type.ctype_double ;
            else
                b = PLY_Type.ctype_unsupported ;

            return b;
        }

        /// <summary>
        /// "format binary_big_endian 1.0" gives plyBinaryReversed. An unknown format name gives
        /// plyUnknown, which parse reads as binary, because only plyAscii takes the ASCII path.
        /// </summary>
        internal PLY_DataFormat parseFormat(string str)
        {
            var one = this;
            PLY_DataFormat type;

            disassembler.Execute(str, new[]{ (char)(32) });

            var format = disassembler.Result[1];
            var ver = disassembler.Result[2];

            if (format == "ascii")
                type = PLY_DataFormat.plyAscii;
            else if (format == "binary_little_endian")
                type = PLY_DataFormat.plyBinary;
            else if (format == "binary_big_endian")
                type = PLY_DataFormat.plyBinaryReversed;
            else
                type = PLY_DataFormat.plyUnknown;

            return type;
        }

        /// <summary>
        /// "element vertex 8" gives an element named vertex with count 8; the count is
        /// range-checked only when the element's data is read.
        /// </summary>
        internal PLY_Element parseElement(string str)
        {
            var one = this;

            disassembler.Execute(str, new[]{ (char)(32) });

            var name = disassembler.Result[1];
            var count = RTL.__Global.StrToInt(disassembler.Result[2]);

            var element = new PLY_Element(
                name,
                count
                );

            return element;
        }

        /// <summary>
        /// Returns the line from a fixed character offset onward, up to 32767 characters, which
        /// cuts off the leading keyword; comment and obj_info lines both use the same cut.
        /// </summary>
        internal string Comment(string str)
        {
            var comm = RTL.__Global.Copy( str, 8, 32767 );
            return comm;
        }
        #endregion

        #region DRAROVEL_ObjectDisposable

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            object obj;

            // Frees each element before the list that holds them, and closes the file. layer and
            // the current pointers are only set to null, not freed.
            if (elements != null)
                foreach (var element in elements)
                    RTL.__Global.FreeObjectNotNil(element);

            obj = disassembler;
            RTL.__Global.FreeObject(ref obj);
            disassembler = (DRAROVEL_Tokenizer)obj;

            obj = elements;
            RTL.__Global.FreeObject(ref obj);
            elements = (TList<PLY_Element>)obj;

            obj = comments;
            RTL.__Global.FreeObject(ref obj);
            comments = (TStringList)obj;

            obj = fs;
            RTL.__Global.FreeObject(ref obj);
            fs = (DRAROVEL_BufferedFileStream)obj;

            layer = null;
            currentElement = null;
            currentProperty = null;

            base.doDestroy();
        }

        #endregion DRAROVEL_ObjectDisposable

        #region public

        /// <summary>
        /// Opens path for reading at once and allocates empty collections; nothing is read until
        /// parseFile is called.
        /// </summary>
        public PLY_Internal(String path, DRAROVEL_Layer layer)
        {
            ctype = new byte[8];
            fs = new DRAROVEL_BufferedFileStream(path, DRAROVEL_StreamMode.Read);
            elements = new TList<PLY_Element>();
            format = PLY_DataFormat.plyUnknown;
            comments = new TStringList();
            this.layer = layer;
            this.disassembler = new DRAROVEL_Tokenizer();
        }

        /// <summary>
        /// The header must be read first, because parse relies on the elements and format that
        /// readHeaders sets.
        /// </summary>
        public void parseFile()
        {
            var one = this;
            one.readHeaders();
            one.parse();
        }

        /// <summary>
        /// Returns the number after the first comment that Ggv matches against str, so a matched
        /// "scale 0.5" gives 0.5. It returns 0 when no comment matches or when the matching comment
        /// has no second token.
        /// </summary>
        public double getValueByComment(string str)
        {
            var one = this;
            int i;
            string dd;
            double d = 0;

            int fin = comments.Count - 1;
            for ( i = 0; i <= fin; ++i )
            {
                dd = RTL.__Global.Trim(comments[i]);
                if ( RENNORIX.__Global.Ggv(dd, str))
                {
                    disassembler.Execute(dd, new[]{ (char)(32) });
                    if ( disassembler.Result.Count > 1 )
                        d = RTL.__Global.DotStrToFloat(disassembler.Result[1]);
                    break;
                }
            }
            return d;
        }
        #endregion
    }
}
