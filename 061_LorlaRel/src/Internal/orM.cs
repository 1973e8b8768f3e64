/*
 * Reads a VPF table file. The constructor opens a buffered read stream and parses the text header
 * into byte order, header length, descriptions and an ordered list of column definitions. Records
 * are then read column by column in header order. MoveTo positions the stream by fixed record size
 * or, for tables with variable-length columns, through an index file whose name is derived from
 * the table name. ReadRecord continues from wherever the previous read left the stream, so callers
 * position with MoveTo or Rewind first. The stream, the column list and the index reader are
 * released in doDestroy.
 */
using System;
using System.Linq;
using System.Text;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Internal VPF file class.
    /// </summary>
    internal class orM : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// After readHeader, 'L' means multi-byte values are byte-reversed before conversion; a
        /// header with ';' directly after the length is also treated as 'L'.
        /// </summary>
        private char byteOrder;

        /// <summary>
        /// Column definitions in header order; ReadRecord and recordSize walk them in this same
        /// order.
        /// </summary>
        private TObjectList<object> columns;

        private string tableDescription;

        /// <summary>
        /// Taken from the first four bytes of the file; MoveTo adds 4 to skip those bytes, so
        /// record 1 starts at headerLength + 4.
        /// </summary>
        private int headerLength;

        private DRAROVEL_Stream stream;

        private String narrativeTable;

        private String filePath;

        /// <summary>
        /// Created only when recordSize is negative, meaning some column has no fixed size; MoveTo
        /// then looks up record offsets through it.
        /// </summary>
        private VpfFileReader variableIndex;

        /// <summary>
        /// Four-byte scratch buffers reused by readFloat and readInteger so that no buffer is
        /// allocated per value; they are sized only after readHeader, so header parsing must not
        /// call those two methods.
        /// </summary>
        private byte[] floatBuffer;

        private byte[] intBuffer;

        /**
         * Constructor. Opens a VPF file.
         * @param fileName the path to the file.
         */
        public orM(string fileName) : base()
        {
            columns = new TObjectList<object>();
            headerLength = 0;
            filePath = fileName;
            // The header is parsed immediately, so a new instance is positioned just past the
            // header, and a malformed header makes the constructor throw.
            stream = new DRAROVEL_BufferedFileStream(filePath,
                                           DRAROVEL_StreamMode.Read);
            readHeader();
            Array.Resize(ref floatBuffer, 4);
            Array.Resize(ref intBuffer, 4);
        }

        /**
         * Moves the file stream to the specified (1-based) record.
         * @param recordNo the record number.
         */
        public void MoveTo(long recordNo)
        {
            // A negative record size marks variable-length records, whose start offset comes from
            // the index entry for recordNo; the entry is freed once its Field value has been
            // taken.
            if (recordSize() < 0)
            {
                long position;
                FieldSizeEntry entry = (FieldSizeEntry)(variableIndex.ReadIndexRecord((int)recordNo) as FieldSizeEntry);
                position = (long)entry.Field;
                stream.Position = position;
                object obj = entry;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                entry = (FieldSizeEntry)obj;
            }
            else
            {
                // Fixed-size records are addressed arithmetically: with headerLength 100 and a
                // record size of 20, record 3 starts at 100 + 4 + 2 * 20 = 144.
                stream.Position = headerLength + 4 +
                                           (recordNo - 1) * recordSize();
            }
        }

        /**
        * Reads column with a VPF file.
        * @param name Column name.
        * @param colType column type.
        * @param count number of elements to be read.
        */
        internal VpfColumnValue ReadColumn(String name, char colType, int count)
        {
            byte[] bytes = null;
            int size;
            VpfColumnValue result = null;
            // colType decides both how many bytes are read and the value type; a type letter not
            // listed here returns null and reads nothing.
            switch (colType)
            {
                case 'T':
                case 'L':
                case 'N':
                case 'M':
                case 'D':
                    // Text and date types read count elements of TypeLength bytes each; the
                    // product is computed in long so it cannot overflow int, and checkAvailable
                    // throws when it exceeds the bytes left in the stream.
                    long byteCount = (long)count * VPFUtils.TypeLength(colType);
                    if (byteCount > 0)
                    {
                        checkAvailable(byteCount);
                    }
                    // A zero or negative count gives a null String value without reading, so the
                    // stream position stays unchanged.
                    size = (int)Math.Max(byteCount, 0);
                    Array.Resize(ref bytes, size);
                    if (size > 0)
                    {
                        stream.ReadBytesCnt(bytes, size);
                        result = new VpfColumnValue(name,
                                   LorlaRel.RTL.__Global.VarToString(VPFUtils.BytesToValue(bytes, colType)),
                                   DRAROVEL_FieldType.String);
                    }
                    else
                    {
                        result = new VpfColumnValue(name,
                                          LorlaRel.RTL.__Global.NullVar(),
                                          DRAROVEL_FieldType.String);
                    }
                    break;
                // 'F' and 'R' read 4-byte and 8-byte floats, 'S' a 2-byte unsigned value widened
                // to int and 'I' a 4-byte integer; 'X' consumes no bytes.
                case 'F':
                    result = new VpfColumnValue(name,
                                              readFloat(),
                                              DRAROVEL_FieldType.Float);
                    break;
                case 'R':
                    result = new VpfColumnValue(name,
                                              readDouble(),
                                              DRAROVEL_FieldType.Float);
                    break;
                case 'S':
                    result = new VpfColumnValue(name,
                                              (int)readShort(),
                                              DRAROVEL_FieldType.Number);
                    break;
                case 'I':
                    result = new VpfColumnValue(name,
                                              readInteger(),
                                              DRAROVEL_FieldType.Number);
                    break;
                case 'X':
                    result = new VpfColumnValue(name,
                                              LorlaRel.RTL.__Global.NullVar(),
                                              DRAROVEL_FieldType.String);
                    break;
                case 'K':
                    result = new VpfColumnValue(name,
                                              (object)readTripletId());
                    break;
                // Coordinate types: 'C' is 2D float, 'B' 2D double, 'Z' 3D float and 'Y' 3D
                // double, each reading count points.
                case 'C':
                    result = new VpfColumnValue(name, readCoordinates(count, 2, false));
                    break;
                case 'B':
                    result = new VpfColumnValue(name, readCoordinates(count, 2, true));
                    break;
                case 'Z':
                    result = new VpfColumnValue(name, readCoordinates(count, 3, false));
                    break;
                case 'Y':
                    result = new VpfColumnValue(name, readCoordinates(count, 3, true));
                    break;
            }
            return result;
        }

        /**
         * Reads variable length column with a VPF file.
         * @param name Column name.
         * @param colType column type.
         */
        internal VpfColumnValue ReadVariableColumn(String name, char colType)
        {
            int count;
            // A variable-length column is prefixed by a 4-byte element count read in the file's
            // byte order; that count is then used exactly like a fixed element count.
            count = readInteger();
            VpfColumnValue result = ReadColumn(name, colType, count);
            return result;
        }

        /**
         * Check if the next record could be read.
         */
        public bool CanReadNext()
        {
            int size;
            size = recordSize();
            if (size > 0)
            {
                // Fixed-size records require a whole record of remaining bytes; for variable-size
                // records, or a table with no columns, a single remaining byte is enough.
                return (stream.Size() >= (stream.Position + size));
            }
            else
            {
                return (stream.Size() >= (stream.Position + 1));
            }
        }

        /**
        * Read next record from a VPF file and returns a feature reference.
        */
        public VPFFeature ReadRecord()
        {
            VpfColumnDefinition tableColumn;
            VPFFeature result = new VPFFeature();

            int last = columns.Count - 1;
            for (int i = 0; i <= last; i++)
            {
                tableColumn = columns[i] as VpfColumnDefinition;
                int size;
                size = tableColumn.ColumnSize;
                // A positive size or -2 reads the column with its declared element count; -1
                // (written '*' in the header) reads a count prefix first; any other size, such as
                // 0, adds no attribute for that column.
                if (size > 0 || size == -2)
                {
                    result.Add_attr(ReadColumn(tableColumn.Name,
                                            tableColumn.GetFieldType(),
                                            tableColumn.GetElementCount()));
                }
                else if (size == -1)
                {
                    result.Add_attr(ReadVariableColumn(tableColumn.Name,
                                            tableColumn.GetFieldType()));
                }
            }
            return result;
        }

        /**
        * Read all records from a VPF file.
        */
        public TObjectList<object> ReadAll()
        {
            VPFFeature feature;
            // Starts from record 1 whatever the current position and reads until CanReadNext
            // reports too few bytes; an empty table gives an empty list.
            TObjectList<object> result = new TObjectList<object>(true);
            MoveTo(1);
            feature = CanReadNext() ? ReadRecord() : null;
            while (feature != null)
            {
                result.Add(feature);
                if (CanReadNext())
                {
                    feature = ReadRecord();
                }
                else
                {
                    feature = null;
                }
            }
            return result;
        }

        /**
        * Read record from a VPF file and returns a feature reference.
        * @param pkColumn Column name for primary key.
        * @param val primary key value to read.
        */
        public VPFFeature FindRecord(String pkColumn, int val)
        {
            String pk;
            VpfColumnValue tmpVal;
            VPFFeature tabScan;
            VPFFeature result = null;
            // The direct path is tried only when the key column is the first column, and it treats
            // val as a 1-based record number: val 7 reads record 7 and keeps it only if its key is
            // also 7.
            pk = (columns[0] as VpfColumnDefinition).Name;
            if (pkColumn == pk)
            {
                MoveTo(val);
                result = ReadRecord();
                tmpVal = result.GetAttr(pkColumn);
                if (tmpVal == null || !(tmpVal.GetAsInt() == val))
                {
                    result = null;
                }
            }
            // Otherwise, or when that check fails, the table is scanned from record 1 and each
            // non-matching record is freed; the matching record, or null when none matches, goes
            // to the caller.
            if (result == null)
            {
                MoveTo(1);
                tabScan = ReadRecord();
                while (tabScan != null)
                {
                    if (tabScan.GetAttr(pkColumn).GetAsInt() == val)
                    {
                        result = tabScan;
                        break;
                    }
                    else
                    {
                        object obj = tabScan;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        tabScan = (VPFFeature)obj;
                    }
                    if (CanReadNext())
                    {
                        tabScan = ReadRecord();
                    }
                    else
                    {
                        tabScan = null;
                    }
                }
            }
            return result;
        }

        /*
        * Moves to the first record of VPF file.
        */
        public void Rewind()
        {
            MoveTo(1);
        }

        public void FirstPoint()
        {
        }

        /**
         * Return column descriptor of a VPF file.
         * @param columnName Column name.
         */
        public VpfColumnDefinition FindColumn(string columnName)
        {
            VpfColumnDefinition col;
            VpfColumnDefinition result = null;
            int last = columns.Count - 1;
            // Exact, case-sensitive match on the column name; the first match wins, and null is
            // returned when none matches.
            for (int i = 0; i <= last; i++)
            {
                col = columns[i] as VpfColumnDefinition;
                if (col.Name == columnName)
                {
                    result = col;
                    break;
                }
            }
            return result;
        }

        /**
        * Get column descriptor of a VPF file.
        * @param columnIdx Column index in file.
        */
        public VpfColumnDefinition GetColumn(int columnIdx)
        {
            VpfColumnDefinition result;
            // Out-of-range indexes give null rather than an exception.
            if (columnIdx >= 0 && columnIdx < columns.Count)
            {
                result = columns[columnIdx] as VpfColumnDefinition;
            }
            else
            {
                result = null;
            }
            return result;
        }

        /*
        * Returns header information about VPF file.
        */
        public string HeaderInfo()
        {
            int i;
            // Produces the file name, then the columns' name-and-type texts in brackets, separated
            // by ', ' with no separator after the last.
            String result = LorlaRel.RENNORIX.__Global.GetFileName(filePath) + " [";
            int last = columns.Count - 1;
            for (i = 0; i <= last; i++)
            {
                result += (columns[i] as VpfColumnDefinition).GetNameAndType();
                if (i < columns.Count - 1)
                {
                    result += ", ";
                }
            }
            result += "]";
            return result;
        }

        /// <summary>
        /// Header layout read here: four length bytes, an optional byte-order character, ';', the
        /// table description and the narrative table each ending in ';', then column definitions
        /// each followed by ':', closed by ';'.
        /// </summary>
        internal void readHeader()
        {
            byte[] buf = new byte[0];
            Array.Resize(ref buf, 4);
            stream.ReadBytesCnt(buf, 4);
            // If the character right after the length is ';', there is no byte-order character and
            // 'L' is assumed; otherwise the next character must be ';'.
            byteOrder = readChar();
            char ch = byteOrder;
            if (byteOrder == ';')
            {
                byteOrder = 'L';
            }
            else
            {
                ch = readChar();
            }
            if (byteOrder == 'L')
            {
                // The length bytes were read before the byte order was known, so they are reversed
                // here once it is.
                buf = VPFUtils.ReverseBytes(buf);
            }
            headerLength = VPFUtils.BytesToInt32(buf);
            if (ch != ';')
            {
                throw new EGIS_Exception(
                                "Header format does not fit VPF file definition.",
                                 "", 0);
            }
            tableDescription = readToken(new String(';', 1));
            narrativeTable = readToken(new String(';', 1));
            for (VpfColumnDefinition column = readColumnDefinition();
                    column != null;
                    column = readColumnDefinition())
            {
                columns.Add(column);
                ch = readChar();
                if (ch != ':')
                {
                    throw new EGIS_Exception(
                                "Header format does not fit VPF file definition.",
                                 "", 0);
                }
            }
            // All columns must be parsed before recordSize can tell whether the table needs the
            // variable index.
            if (recordSize() < 0)
            {
                variableIndex = new VpfVariableIndexReader(indexFileName(),
                         byteOrder);
            }
        }

        internal char readChar()
        {
            byte b = (byte)0;
            // One byte maps directly to one char, so header text is handled byte by byte.
            stream.ReadByte(ref b, 1);
            char result = (char)b;
            return result;
        }

        internal double readDouble()
        {
            double result = VPFUtils.BytesToFloat64(readBytes(8));
            return result;
        }

        internal double readFloat()
        {
            // For 'L' the four bytes are reversed in place before conversion; a NaN result or a
            // conversion exception both yield 0.
            stream.ReadBytesCnt(floatBuffer, 4);
            byte b;
            if (byteOrder == 'L')
            {
                b = floatBuffer[0];
                floatBuffer[0] = floatBuffer[3];
                floatBuffer[3] = b;
                b = floatBuffer[1];
                floatBuffer[1] = floatBuffer[2];
                floatBuffer[2] = b;
            }
            double tmp;
            try
            {
                tmp = VPFUtils.BytesToFloat32(floatBuffer);
                if (LorlaRel.RTL.__Global.IsNan(tmp))
                {
                    tmp = 0;
                }
            }
            catch (Exception)
            {
                tmp = 0;
            }
            return tmp;
        }

        internal VpfColumnDefinition readColumnDefinition()
        {
            char ch;
            String text, name;
            char type;
            String sizeText, countText;
            int size;
            char keyType;
            String description, valueTable, thematicIndex, columnNarrative;
            VpfColumnDefinition result = null;
            // A ';' where a column name would start ends the column list and returns null, which
            // stops the loop in readHeader.
            ch = readChar();
            if (ch == ';')
            {
                return result;
            }
            // A column has the form
            // name=type,size,keyType,description,valueTable,thematicIndex,narrative; the character
            // already read is put back in front of the rest of the name.
            text = new string(ch, 1) + readToken(new string('=', 1));
            name = text;
            type = readChar();
            ch = readChar();
            if (ch != ',')
            {
                throw new EGIS_Exception(
                               "Header format does not fit VPF file definition.",
                               "", 0);
            }
            sizeText = LorlaRel.RTL.__Global.Trim(readToken(new string(',', 1)));
            // A '*' size marks a variable-length column and becomes -1 before StrToInt, so 'T,*'
            // gives -1 while '12' gives 12.
            if (sizeText == new string('*', 1))
            {
                sizeText = "-1";
            }
            countText = sizeText;
            size = LorlaRel.RTL.__Global.StrToInt(countText);
            keyType = readChar();
            ch = readChar();
            if (ch != ',')
            {
                throw new EGIS_Exception(
                               "Header format does not fit VPF file definition.",
                               "", 0);
            }
            // These four fields end at a comma or colon; readToken puts a colon back so readHeader
            // can check it, and a field that is exactly '-' becomes empty.
            description = readToken(",:");
            valueTable = readToken(",:");
            thematicIndex = readToken(",:");
            columnNarrative = readToken(",:");
            result = new VpfColumnDefinition(name, type, size, keyType, description, valueTable, thematicIndex, columnNarrative);
            return result;
        }

        internal int readInteger()
        {
            // For 'L' the four bytes are reversed in place before BytesToInt32; a conversion
            // exception yields 0.
            stream.ReadBytesCnt(intBuffer, 4);
            byte b;
            if (byteOrder == 'L')
            {
                b = intBuffer[0];
                intBuffer[0] = intBuffer[3];
                intBuffer[3] = b;
                b = intBuffer[1];
                intBuffer[1] = intBuffer[2];
                intBuffer[2] = b;
            }
            int tmp;
            try
            {
                tmp = VPFUtils.BytesToInt32(intBuffer);
                if (LorlaRel.RTL.__Global.IsNan(tmp))
                {
                    tmp = 0;
                }
            }
            catch (Exception)
            {
                tmp = 0;
            }
            return tmp;
        }

        /// <summary>
        /// Reads characters until one is in delimiters; the delimiter is consumed unless it is ':',
        /// which is stepped back. A token that starts with a delimiter or is exactly '-' returns an
        /// empty string; with delimiters ',:' and input 'Road name,' the result is 'Road name' and
        /// the comma is consumed.
        /// </summary>
        internal string readToken(string delimiters)
        {
            StringBuilder builder = new StringBuilder();
            char ch;
            string result;
            try
            {
                ch = readChar();
                if (LorlaRel.RTL.__Global.Pos(new string(ch, 1), delimiters) >= 0)
                {
                    if (ch == ':')
                    {
                        stepBack(1);
                    }
                    return "";
                }
                for (; LorlaRel.RTL.__Global.Pos(new string(ch, 1), delimiters) < 0; ch = readChar())
                {
                    builder.Append(ch);
                }
                if (ch == ':')
                {
                    stepBack(1);
                }
                if (builder.ToString() == new string('-', 1))
                {
                    return "";
                }
                result = builder.ToString();
            }
            finally
            {
                object obj = builder;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                builder = (StringBuilder)obj;
            }
            return result;
        }

        /// <summary>
        /// Allocates a fresh buffer on each call and reverses it for 'L' before handing it to the
        /// callers' converters.
        /// </summary>
        internal byte[] readBytes(int num)
        {
            byte[] buf = new byte[0];
            Array.Resize(ref buf, num);
            stream.ReadBytesCnt(buf, num);
            if (byteOrder == 'L')
            {
                buf = VPFUtils.ReverseBytes(buf);
            }
            byte[] result = buf;
            return result;
        }

        internal ushort readShort()
        {
            ushort result = VPFUtils.BytesToUInt16(readBytes(2));
            return result;
        }

        /// <summary>
        /// The first byte alone determines, through NrO.CalculateDataSize, how many more bytes
        /// follow; the buffer holds that first byte plus size further bytes read from the stream.
        /// </summary>
        internal NrO readTripletId()
        {
            byte b = (byte)0;
            int size;
            byte[] buf = null;
            stream.ReadByte(ref b, 1);
            size = NrO.CalculateDataSize(b);
            int length = size + 1;
            Array.Resize(ref buf, length);
            buf[0] = b;
            if (size > 0)
            {
                stream.ReadBytesCnt(ref buf, size, 1);
            }
            NrO result = new NrO(buf);
            return result;
        }

        /// <summary>
        /// checkAvailable throws before any point is read if count points of dimension values, at 4
        /// or 8 bytes each, would run past the stream end; for example, 5 3D double points need 5 *
        /// 3 * 8 = 120 bytes. A count of 0 or less returns an empty list.
        /// </summary>
        internal object readCoordinates(int count, int dimension, bool isDouble)
        {
            DRAROVEL_Point3DList points;
            DRAROVEL_Point3D point;
            int i;
            point = default(DRAROVEL_Point3D);
            if (count > 0)
            {
                checkAvailable((long)count * dimension * (isDouble ? 8 : 4));
            }
            points = new DRAROVEL_Point3DList();
            int last = count - 1;
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    switch (dimension)
                    {
                        case 2:
                            if (isDouble)
                            {
                                // C# evaluates arguments left to right, so the values are read as
                                // x, y and then z; a 2D point gets z = 0.
                                point = LorlaRel.RENNORIX.__Global.GisPoint3D(readDouble(),
                                readDouble(), 0);
                            }
                            else
                            {
                                point = LorlaRel.RENNORIX.__Global.GisPoint3D(readFloat(),
                                   readFloat(), 0);
                            }
                            break;
                        case 3:
                            if (isDouble)
                            {
                                point = LorlaRel.RENNORIX.__Global.GisPoint3D(readDouble(),
                 readDouble(), readDouble());
                            }
                            else
                            {
                                point = LorlaRel.RENNORIX.__Global.GisPoint3D(readFloat(),
                 readFloat(), readFloat());
                            }
                            break;
                    }
                    points.Add(point);
                    i++;
                } while (i != last);
            }
            object result = points;
            return result;
        }

        /// <summary>
        /// Sums the column sizes; any negative size makes the result -1, which marks
        /// variable-length records, and a table with no columns gives 0.
        /// </summary>
        internal int recordSize()
        {
            VpfColumnDefinition tableColumn;
            int size;
            int result = 0;
            int last = columns.Count - 1;
            int i;
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    tableColumn = columns[i] as VpfColumnDefinition;
                    size = tableColumn.ColumnSize;
                    if (size > -1)
                    {
                        result += size;
                    }
                    else
                    {
                        result = -1;
                        break;
                    }
                    i++;
                } while (i != last);
            }
            return result;
        }

        /// <summary>
        /// 'fcs' uses the index 'fcz'; any other name has its last character replaced by 'x' in the
        /// same directory, so 'edg' becomes 'edx'.
        /// </summary>
        internal String indexFileName()
        {
            String strOut = "";
            string name;
            name = LorlaRel.RTL.__Global.ExtractFileName(filePath);
            if (LorlaRel.RTL.__Global.LowerCase(name) == "fcs")
            {
                strOut = LorlaRel.RENNORIX.__Global.GetPathDirSep(LorlaRel.RTL.__Global.ExtractFileDir(filePath)) +
                "fcz";
            }
            else
            {
                strOut =
                LorlaRel.RENNORIX.__Global.GetPathDirSep(
                         LorlaRel.RTL.__Global.ExtractFileDir(filePath)) +
                LorlaRel.RTL.__Global.Copy(name,
                  0,
                  (name != null ? (name).Length : 0) - 1) +
                "x";
            }

            String result = strOut;
            return result;
        }

        /// <summary>
        /// readToken uses this to leave a ':' unread for the caller.
        /// </summary>
        internal void stepBack(int count)
        {
            stream.Position = (stream.Position - count);
        }

        private void checkAvailable(long byteCount)
        {
            // Negative counts and counts larger than the bytes left both raise the same
            // record-format exception.
            if (byteCount < 0 || byteCount > stream.Size() - stream.Position)
            {
                throw new EGIS_Exception(
                                "Record format does not fit VPF file definition.",
                                 "", 0);
            }
        }

        protected internal override void doDestroy()
        {
            // Releases the stream, the column definitions and, if one was created, the
            // variable-length index reader.
            object obj = stream;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            stream = (DRAROVEL_Stream)obj;
            obj = columns;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            columns = (TObjectList<object>)obj;
            if (variableIndex != null)
            {
                obj = variableIndex;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                variableIndex = (VpfFileReader)obj;
            }
            base.doDestroy();
        }
    }
}
