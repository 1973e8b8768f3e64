/*
 * Reads serialized records from a stream or memory block through BitReader, which can consume data
 * bit by bit as well as byte by byte, and defines small cache records and section items that the
 * loaders fill. BitReader keeps one shared piece of state for unaligned reads: bitBuffer holds the
 * byte being consumed and bitShift counts how many of its bits, most significant first, are
 * already used. The byte, buffer, double and string readers all consult that pair so values can
 * straddle byte boundaries. Higher-level readers build on mode-prefixed VLQ numbers, 7-bit
 * continuation integers, references resolved by UnpackV7Next, and length-prefixed byte or UTF-16
 * strings chosen by format version. Section items inherit Reset and Load from SectionItem; each
 * subclass constructor calls its Reset to set defaults, and both Load overrides call DlBw first
 * and stop if it fails.
 */
namespace Internal {
    using System;
    using System.Linq;
    using System.Text;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /**
     * Wrapper to read serialized data. Data is serialized using Little Endian and Variable-Length Quantities (VLQ)
     * formatters
     */
    internal partial class BitReader {

        /// <summary>
        /// Byte source every read goes through; it is null after the parameterless constructor, so
        /// such a reader needs a stream assigned before any read.
        /// </summary>
        internal Y1J dataStream ;

        /// <summary>
        /// Captured once at construction from the source size; DataTell subtracts the current
        /// stream position from it.
        /// </summary>
        internal ulong streamSize; //!< overall stream size
        /// <summary>
        /// One-byte holding area for the byte whose bits are partly consumed; ReadBit reloads it
        /// when bitShift is 0, and ReadByte and ReadBuffer replace it with each newly read byte
        /// while unaligned.
        /// </summary>
        internal byte[] bitBuffer; //!< bit operations buffer
        /// <summary>
        /// Number of bits of bitBuffer already consumed, 0 to 7, counted from the most significant
        /// bit; 0 means the next read starts on a byte boundary of the stream.
        /// </summary>
        internal byte bitShift; //!< bit operation shift
        /// <summary>
        /// Decoder used by ReadLengthAnsiString, which falls back to ASCII when it is null; here it
        /// is set by the memory-block constructor and by Duplicate.
        /// </summary>
        internal System.Text.Encoding encoding ; //!< encoding

        //! <summary>
        //!   read length + string
        //! </summary>
        internal string ReadLengthAnsiString(

        ) {
            // Reads a VLQ byte length, then that many bytes, and decodes only the bytes before the
            // first zero; for a length of 6 whose third byte is 0, count stops at 2 and two bytes
            // are decoded. A zero length or a failed buffer read gives an empty string.
            BitReader reader = this ;

            ushort length ;
            byte[] buffer = null ;

            length = reader.ReadVlqUInt16(
                ) ;
            if ( length == 0 )
            return "" ;

            // The buffer must hold exactly length bytes because ReadBuffer fills and bit-shifts
            // _count entries of it.
            int last = length;
            System.Array.Resize(  ref buffer,  last  ) ;
            bool ok = reader.ReadBuffer(
                ref buffer , length
            );
            if (ok == false)
            return "" ;
            int count = 0;
            // The scan stops at the first zero byte, so padding or a terminator inside the
            // declared length is still consumed from the stream but left out of the string; with
            // no zero byte all length bytes are decoded.
            last = length - 1;
            int index = 0;
            if (index <= last) {
                last++;
                do {
                if (buffer[index] == 0)
                break;
                else count++;   
                    index++;
                } while (index != last);
            }
            if ( reader.encoding != null )
            return reader.encoding.GetString( buffer , 0, count ) ;
            else
            return Encoding.ASCII.GetString( buffer , 0, count ) ;
        }

        //! <summary>
        //!   read string
        //! </summary>
        internal string ReadWideString(
             ushort _charCount ,
             bool _terminated = true
        ) {
            // Reads _charCount UTF-16 code units, two bytes each; a terminated string also
            // consumes two terminator bytes, which lie past byteCount and so are never decoded.
            // For 3 chars terminated, 8 bytes are read and 6 decoded; unterminated, 6 are read and
            // decoded.
            BitReader reader = this ;

            int readSize;
            byte[] buffer = null ;
            bool ok ;
            int byteCount;
            string result;

            // Zero characters reads nothing from the stream, so even a terminated string consumes
            // no terminator in this case.
            if ( _charCount == 0 )
            return "" ;

            byteCount = _charCount * 2;
            readSize = byteCount;
            if (_terminated == true)
            readSize += 2 ;

            // Always sized for the terminated case, so on the unterminated path the last two bytes
            // of the buffer stay unused.
            int bufferSize = byteCount + 2;
            System.Array.Resize(  ref buffer , bufferSize  ) ;
            ok = reader.ReadBuffer(
                ref buffer , readSize
            );
            if (ok == false)
            return "" ;

            // An unterminated string whose final code unit is 0 drops that unit, so a fixed-size
            // field padded with one trailing zero char decodes one char shorter; only the final
            // unit is checked.
            if ( _terminated == false )
            if ( buffer[byteCount - 2] == 0 )
            if ( buffer[byteCount - 1] == 0 )
            byteCount -= 2;

            result = System.Text.Encoding.Unicode.GetString(
                buffer, 0, byteCount
            );

            return result ;
        }

        /**
         * initialize empty data.
         */
        public BitReader(

        ) {
            // Creates a reader with no source; streamSize and bitShift are zeroed and bitBuffer
            // gets its single byte, which every bit operation indexes.
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            dataStream = null ;
            streamSize = 0 ;
            bitShift = 0 ;
            System.Array.Resize( ref bitBuffer , 1 ) ;
        }

        /**
         * create wrapper over stream
         * 
         * \param[in] _stream source stream
         */
        public BitReader(
             System.IO.Stream _stream
        ) {

            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            // streamSize is taken from the wrapped source right after wrapping and is not
            // recomputed by later reads.
            dataStream = new Y1C( _stream ) ;
            streamSize = dataStream.Size;
            bitShift = 0;

            System.Array.Resize( ref bitBuffer , 1 ) ;
        }

        /**
         * create wrapper over memory block
         * 
         * \param[in] _buffer   source buffer
         * \param[in] _count    byte count
         * \param[in] _encoding string encoding
         */
        public BitReader(
             byte[] _buffer , int _count ,
             System.Text.Encoding _encoding
            ) {

            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            // GetSize reads dataStream, so the size can only be taken after this assignment.
            dataStream = new d1U(
                 _buffer , _count
            );
            streamSize = GetSize();
            bitShift = 0;

            System.Array.Resize( ref bitBuffer , 1 ) ;

            encoding = _encoding ;
        }

        // copy from other reader
        public BitReader(
             BitReader _source
            ) {

            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            // Carries over bitBuffer[0] and bitShift along with the stream from eozg, so bit-level
            // reads on the copy pick up at the same bit as the source; encoding is not assigned
            // here.
            dataStream = _source.dataStream.eozg();
            streamSize = dataStream.Size;

            System.Array.Resize( ref bitBuffer , 1 ) ;
            bitBuffer[0] = _source.bitBuffer[0];
            bitShift = _source.bitShift;
        }

        // duplicate
        public BitReader Duplicate(

        ) {
            // Like the copy constructor but also carries the encoding; the parameterless
            // constructor runs first, so copy has a null stream until the eozg result is assigned.
            BitReader copy = new BitReader();

            copy.dataStream = dataStream.eozg();
            copy.encoding = encoding;
            copy.streamSize = dataStream.Size;

            System.Array.Resize( ref copy.bitBuffer , 1 ) ;
            copy.bitBuffer[0] = bitBuffer[0];
            copy.bitShift = bitShift;

            return copy;
        }

        public ulong GetSize(

        ) {
            ulong size = dataStream.Size;
            return size;

        }

        public bool Seek(
             ulong _position
            ) {

            // Any partial byte is discarded: after a seek the next read is byte-aligned at
            // _position, and the result of Poz2 is passed back unchanged.
            bitShift = 0;
            bool ok = dataStream.Poz2( _position );
            return ok;
        }

        public ulong GetPosition(

        ) {
            ulong position;
            // While unaligned the stream has already moved past the byte held in bitBuffer, so the
            // logical position is one byte earlier; with the stream at 10 and bitShift 3 this
            // returns 9.
            if (bitShift != 0) {
                position = dataStream.DozZ()- 1;
            }
            else {
                position = dataStream.DozZ();
            }
            return position;
        }

        /**
         * Starts bit reading.
         * Reset initial state, clean all previously read bits.
         */
        public void ResetBits(

        ) {

            BitReader reader = this ;

            // Seek already zeroes bitShift, so StartBits(0) here finds the reader aligned and does
            // not step the stream back.
            reader.Seek( 0 ) ;
            reader.StartBits( 0 ) ;
        }

        /**
         * Starts bit reading from given bit shift.
         * If necessary load next byte or step stream position back
         * 
         * \param[in] _shift bit shift
         */
        public void StartBits(
             byte _shift
        ) {

            byte[] buffer = null ;

            // Shifts above 7 are ignored and leave the reader's state unchanged.
            if ( _shift > 7 )
                return ;

            // Moving from aligned to a mid-byte shift loads the next stream byte into bitBuffer so
            // the following bits come from it starting at bit _shift; after StartBits(3), ReadBit
            // returns the fourth bit from the top (mask 0x10).
            if ( ( _shift != 0 ) && ( bitShift == 0 ) ) {
                System.Array.Resize( ref buffer , 1 );
                dataStream.roRR( ref buffer , 1 ) ;
                bitBuffer[0] = buffer[0];
            } 

            // Returning to aligned from mid-byte steps the stream back one byte so the partly
            // consumed byte is read again in full by the next byte read.
            if ( ( _shift == 0 ) && ( bitShift != 0 ) ) {
                dataStream.Poz2( dataStream.DozZ() - 1 ) ;
            }

            // Between two nonzero shifts neither branch runs: the held byte is kept and only the
            // bit index moves.
            bitShift = _shift;
        }

        /**
         * Get current bit shift
         * 
         * \returns 0 if fully byte aligned
         */
        public byte GetBitShift(

        ) {
            byte shift = bitShift ;
            return shift;
        }

        /**
         * Read next bit
         * 
         * \returns one bit
         */
        public byte ReadBit(

        ) {

            // At a byte boundary the next stream byte is loaded into bitBuffer; bits come out most
            // significant first, so a held 0xA0 yields 1, 0, 1, 0 and then zeros.
            if ( bitShift == 0 )
                dataStream.roRR( ref bitBuffer , 1 ) ;

            byte bit = ( byte ) (
                  ( bitBuffer[0] >> ( 7 - bitShift ) ) & 1
            ) ;

            bitShift ++;

            // After the eighth bit the reader is aligned again and the next ReadBit loads a fresh
            // byte; no step-back is needed because the held byte is fully used.
            if ( bitShift == 8 )
                bitShift = 0;

            return bit;
        }

        // read bit
        public bool ReadBitBool(

        ) {
            BitReader reader = this ;

            bool bit = reader.ReadBit () != 0 ;
            return bit;
        }

        /**
         * Variable-Length Quantity can be 16bit, 8bit or special value: zero or 0x100
         * 
         * \returns unsigned short
         */
        public ushort ReadVlqUInt16(

        ) {
            // The mode from alUi selects the encoding: 0 reads a full value with MlUM, 1 reads one
            // byte, 2 means 0 and any other mode means 0x100, the last two without reading
            // anything more.
            BitReader reader = this ;

            ushort result;
            byte mode ;

            mode = reader.alUi (
                ) ;

            if ( mode == 0 )
                result = reader.MlUM (
                    ) ;
            else if ( mode == 1 )
                result = (
                     ushort ) ( 0xff & reader.ReadByte (
                    ) ) ;
            else if ( mode == 2 )
                result = (
                     ushort ) ( 0x0 ) ;
            else
                result = (
                     ushort ) ( 0x100 ) ;

            return result ;
        }

        /**
         * Variable-Length Quantity can be 16bit, 8bit or special value: zero or 0x100
         * 
         * \returns signed short
         */
        public short ReadVlqInt16(

        ) {
            // Same modes as ReadVlqUInt16; in mode 1 the byte is widened without sign, so 0xFF
            // gives 255, not -1.
            BitReader reader = this ;

            byte mode;
            short value, result;

            mode = reader.alUi (
                ) ;

            if ( mode == 0 )
                value = ( short ) reader.MlUM (
                    ) ;
            else if ( mode == 1 )
                value = ( short ) reader.ReadByte (
                    ) ;
            else if ( mode == 2 )
                value = ( short ) ( 0x0 ) ;
            else
                value = ( short ) ( 0x100 ) ;

            result = value ;
            return result ;
        }

        /**
         * Variable-Length Quantity can be 32bit, 8bit or zero
         * 
         * \returns signed int
         */
        public int ReadVlqInt32(

        ) {
            // Mode 0 reads the full value with xlUc, mode 1 reads one byte giving 0 to 255, and
            // every other mode yields 0 without reading more.
            BitReader reader = this ;

            sbyte mode;
            int value, result;

            mode = ( sbyte ) reader.alUi (
                ) ;

            if ( mode == 0 )
                value = ( int ) reader.xlUc (
                    ) ;
            else if ( mode == 1 )
                value = ( int ) reader.ReadByte (
                    ) ;
            else
                value = 0 ;
            
            result = value ;
            return result ;
        }

        // double
        public double ReadVlqDouble(

        ) {

            // Mode 1 returns 1.0 and any mode other than 0 or 1 returns 0.0, both without reading
            // more; mode 0 reads eight raw bytes.
            BitReader reader = this ;

            sbyte mode;
            byte[] bytes = null ;
            double value, result;
            int last ;

            mode = ( sbyte ) reader.alUi (
                ) ;

            if ( mode == 1 ) {
                return 1;
            }
            else if ( mode == 0 ) {
                System.Array.Resize( ref bytes , 8 ) ;
                if ( reader.bitShift != 0 ) {
                    last = 7;
                    int index = 0;
                    if (index <= last) {
                        last++;
                        do {
                        bytes[index] = reader.ReadByte();   
                            index++;
                        } while (index != last);
                    }
                } else
                    reader.dataStream.roRR( ref bytes , 8 ) ;

                value = BitConverter.ToDouble( bytes , 0 ) ;
                result = value;
                return result;
            }
            else
                return 0;

        }

        // 3 doubles
        public u1y ReadVlqPoint3D(

        ) {
            // Reads the coordinates in slqo, MlqH, Dlq1 order, each with its own mode prefix, so
            // each axis can independently be 0, 1 or a full double.
            BitReader reader = this ;

            u1y point ;

            point.slqo = reader.ReadVlqDouble(
                );
            point.MlqH = reader.ReadVlqDouble(
                );
            point.Dlq1 = reader.ReadVlqDouble(
                );

            u1y result ;
            result = point;
            return result ;
        }

        // read 8 bit bitwise read operation
        public byte ReadByte(

        ) {

            // One byte is always taken from the stream and returned as is when aligned. Unaligned,
            // the low 8 - bitShift bits of the held byte become the high bits of the result and
            // the top bitShift bits of the new byte fill the rest; with bitShift 3, held 0xAB and
            // next 0xCD, (0xAB << 3) truncates to 0x58, 0xCD >> 5 is 0x06, result 0x5E.
            byte[] next = null ;
            System.Array.Resize( ref next , 1 ) ;
            dataStream.roRR( ref next , 1 ) ;

            byte value, result ;
            if ( bitShift == 0 ) {
                result = ( byte ) ( 0xff & next[0] );
                return result ;
            }

            value = ( byte ) (
                bitBuffer[0] << ( bitShift )
            ) ;

            // The new byte becomes the held byte; bitShift stays the same because exactly eight
            // bits were consumed.
            bitBuffer[0] = next[0];

            value = ( byte ) (
                value | ( bitBuffer[0] >> ( 8 - bitShift ) )
            ) ;

            result = value;
            return result ;
        }

        // aligned double
        public double ReadDouble(

        ) {
            // Reads eight bytes with no mode prefix; unaligned input goes through ReadByte one
            // byte at a time.
            BitReader reader = this ;

            byte[] bytes = null ;
            System.Array.Resize(
                 ref bytes , 8
            ) ;

            double value, result;
            int last ;
            if ( reader.bitShift == 0 )
                reader.dataStream.roRR( ref bytes , 8 ) ;
            else {
                last = 7;
                int index = 0;
                if (index <= last) {
                    last++;
                    do {
                    bytes[index] = reader.ReadByte();   
                        index++;
                    } while (index != last);
                }
            }

            value = BitConverter.ToDouble( bytes , 0 );
            result = value;
            return result;
        }

        // 2 aligned doubles
        public u1y ReadPoint2D(

        ) {
            // Only the first two coordinates are read; Dlq1 keeps its default of 0.
            BitReader reader = this ;

            u1y point = default( u1y ) ;

            point.slqo = reader.ReadDouble (
                ) ;
            point.MlqH = reader.ReadDouble (
                ) ;
            u1y result ;
            result = point;
            return result ;
        }

        /** 
         * read multi-byte non aligned value in VLQ7Next format
         * 
         * \returns extracted value
         */
        public ulong ReadVlq7Next(

        ) {
            // Each byte adds its low seven bits at the next multiple of 7, lowest group first, and
            // a byte with the top bit clear ends the value; bytes 0x96, 0x01 give 0x16 + (1 << 7)
            // = 150. At most eight bytes are read, so if all eight carry the continuation bit the
            // loop stops with 56 bits and the following byte is left unread.
            BitReader reader = this ;

            byte[] bytes = null ;
            int index;
            byte current;
            int shift;
            ulong result = 0;
            try {

                int last = 8;
                System.Array.Resize( ref bytes , last ) ;
                shift = 0 ;
                last = 0 ;
                // bytes is filled from index 7 down to 0 only as scratch; the result is
                // accumulated directly, so that order does not affect the value.
                index = 7 ;
                if (index >= last) {
                    last--;
                    do {
                    current = reader.ReadByte();

                    bytes[index] = current ;
                    if ( ( current & 128 ) == 0 ) {
                        result += ( ulong ) bytes[index] << shift ;
                        break ;
                    }
                    bytes[index] = ( byte ) ( bytes[index] & 127 ) ;
                    result += ( ulong ) bytes[index] << shift ;
                    shift += 7 ;

                    index--;
                    } while (index != last);
                }
            } catch ( System.Exception ) {
                // Any exception while reading yields 0; bytes already consumed stay consumed.
                result = 0;
            }
            return result ;
        }

        /** 
         * read multi-byte non aligned value in VLQ8 format
         * 
         * \returns extracted value
         */
        public long ReadVlq8(

        ) {
            // Like ReadVlq7Next, but in the final byte bit 6 is a sign flag: it is cleared, the
            // magnitude summed and the whole result negated, so the final byte carries only six
            // value bits. Bytes 0x85, 0x41 give 5 + (1 << 7) = 133, then -133.
            BitReader reader = this ;

            byte[] bytes = null ;
            int index;
            byte current;
            int shift;
            bool negative = false;
            long result = 0;
            try {
                shift = 0 ;
                int last = 8;
                System.Array.Resize( ref bytes , last ) ;
                last = 0 ;
                index = 7 ;
                if (index >= last) {
                    last--;
                    do {
                    current = reader.ReadByte();

                    bytes[index] = current ;
                    if ( ( current & 128 ) == 0 ) {
                        if ( ( current & 64 ) != 0 ) {
                            negative = true ;
                            bytes[index] = ( byte ) ( bytes[index] & 191 ) ;
                        }
                        result += ( long ) bytes[index] << shift ;
                        if ( negative )
                            result = -result;
                        break ;
                    }
                    bytes[index] = ( byte ) ( bytes[index] & 127 ) ;
                    result += ( long ) bytes[index] << shift ;
                    shift += 7 ;

                    index--;
                    } while (index != last);
                }
            } catch ( System.Exception ) {
                // A failure yields 0, which cannot be told apart from an encoded zero.
                result = 0;
            }
            return result ;
        }

        /** 
         * read multi-byte non aligned value in bit per bit
         * 
         * \returns extracted value
         */
        public int ReadBitwiseInt32(

        ) {
            // Reads one or two words; each contributes its low 15 bits, and bit 15 set means
            // another word follows. Words 0x8001 then 0x0002 give 1 + (2 << 15) = 65537. The loop
            // ends after two words even if the second has bit 15 set, so the result has at most 30
            // bits.
            BitReader reader = this ;

            short[] parts = null ;
            int lastPart = 0;
            ushort word;
            int shift, result = 0;
            byte index;
            int last ;
            System.Array.Resize( ref parts, 2 );
            last = 1 ;
            index = 0 ;
            if (index <= last) {
                last++;
                do {
                word = reader.MlUM();

                parts[index] = ( short ) ( word & ( ~0x8000 ) );
                lastPart = index ;
                if ( ( word & 0x8000 ) == 0 )
                    break;
  
                    index++;
                } while (index != last);
            }

            // Only parts up to lastPart are summed, so a single-word value ignores the unused
            // second slot.
            shift = 0;
            last = lastPart ;
            index = 0 ;
            if (index <= last) {
                last++;
                do {
                result += ( ( int ) parts[index] ) << shift;
                shift += 15;
                    index++;
                } while (index != last);
            }

            return result;
        }

        /** 
         * unpack %v7Next value in the non-middle form
         * 
         * \returns %v7Next value
         */
        public v1h UnpackV7Next(

             ulong _reference 
        ) {

            // Codes above 5 are resolved against _reference and relabeled 7: 12 subtracts the read
            // offset, 10 adds it, 8 gives _reference - 1 and 6 gives _reference + 1. With
            // _reference 100 and a code 10 value of 5, olqj becomes 105. Other codes above 5 keep
            // olqj and are only relabeled; codes 5 and below are returned untouched.
            BitReader reader = this ;

            v1h value ;

            value = reader.plU8 (
                );

            if ( value.UlqI > 5 ) {

                if ( value.UlqI == 12 )
                    value.olqj = _reference - value.olqj;
                else if ( value.UlqI == 10 )
                    value.olqj = _reference + value.olqj;
                else if ( value.UlqI == 8 )
                    value.olqj = _reference - 1;
                else if ( value.UlqI == 6 )
                    value.olqj = _reference + 1;

                value.UlqI = 7;
            }

            v1h result ;
            result = value;
            return result ;

        }

        /** 
         * read string in the format matching the version
         * 
         * \returns extracted value or ""
         */
        public string ReadOptionalString(
             f1a _version ,
             bool _terminated = true
            ) {
            // When Cyu reports true for _version against RS_Hash the value is a length-prefixed
            // UTF-16 string, otherwise a length-prefixed byte string; _terminated only affects the
            // UTF-16 case.
            BitReader reader = this ;
            string result ;

            if ( LorlaRel.RENNORIX.__Global.Cyu ( _version , f1a.RS_Hash ) )
                result = reader.ReadLengthWideString( _terminated );
            else
                result = reader.ReadLengthString();

            return result;
        }

        // read length + string
        public string ReadLengthString(

        ) {

            BitReader reader = this ;

            string result ;
            result = reader.ReadLengthAnsiString ( );
            return result;

        }

        // read length + string
        public string ReadLengthWideString(
             bool _terminated = true
            ) {
            BitReader reader = this ;

            string result ;
            // The mask only widens the ushort; the length counts UTF-16 code units, not bytes.
            int length = 0xffff & reader.ReadVlqUInt16( );
            if ( length == 0 ) {
                result = "" ;
                return result;
            }

            result = reader.ReadWideString(
                 ( ushort ) length , _terminated
                ) ;
            return result ;
        }

        // read string
        public string ReadSizedString(
             ushort _byteSize
            ) {
            BitReader reader = this ;

            string result ;
            // Sizes under 4 bytes give an empty string without reading anything; otherwise the
            // size is halved into chars, so an odd size leaves its last byte unread.
            if ( _byteSize < 4 ) {
                result = "" ;
                return result;
            }

            result = reader.ReadWideString(
                 ( ushort ) ( _byteSize / 2 ) , false
                ) ;
            return result ;
        }

        // string variable format
        public string ReadFixedString(
             ushort _charCount
            ) {
            // Reads exactly _charCount code units with no terminator; a trailing zero unit is
            // dropped by ReadWideString.
            BitReader reader = this ;

            string result ;
            result = reader.ReadWideString(
                 _charCount , false
                ) ;

            return result ;
        }

        // variable format number
        public ushort ReadVarUInt16(
             f1a _version
            ) {
            BitReader reader = this ;

            byte mode ;
            ushort result ;

            // When Cyu holds for _version against RS_Version7, mode 0 reads one byte, mode 1 reads
            // one byte offset by 0x1F0 (0x10 becomes 0x200), and any other mode reads the full
            // value with MlUM; otherwise the value is a plain VLQ.
            if ( LorlaRel.RENNORIX.__Global.Cyu ( _version , f1a.RS_Version7 ) ) {
                mode = reader.alUi (
                     ) ;
                if ( mode == 0 )
                    result = reader.ReadByte(
                        );
                else if ( mode == 1 )
                    result = ( ushort ) ( reader.ReadByte() + 0x1f0 );
                else
                    result = reader.MlUM(
                        );
            }
            else {
                result = reader.ReadVlqUInt16(
                    );
            }

            return result ;
        }

        // variable format point3d
        public u1y ReadVarPoint3D(
             bool _checkDefault
            ) {
            // The default point is (0, 0, 1); with _checkDefault a set bit returns it without
            // reading coordinates, while a clear bit is followed by three mode-prefixed doubles.
            BitReader reader = this ;

            u1y point ;
            u1y result;

            point.slqo = 0;
            point.MlqH = 0;
            point.Dlq1 = 1;

            if ( _checkDefault == true ) {
                if ( reader.ReadBit() == 1 ) {
                result = point ;
                return result ;
            }
            }

            point.slqo = reader.ReadVlqDouble();
            point.MlqH = reader.ReadVlqDouble();
            point.Dlq1 = reader.ReadVlqDouble();

            result = point ;
            return result ;
        }

        // variable format double
        public double ReadVarDouble(
             double _previous
            ) {
            // Mode 0 returns _previous unchanged, modes 1 and 2 patch part of the byte image of
            // _previous with stored bytes, and any other mode reads a full eight-byte double.
            BitReader reader = this ;

            sbyte mode;
            byte[] stored = null ;
            byte[] bytes = null ;
            mode = ( sbyte ) reader.alUi (
                ) ;
            int last ;
            int index ;
            double value, result;

            if ( mode == 0 ) {
                // nothing stored - return prev value
                result = _previous;
                return result;
            }
            if ( mode == 1 ) {
                // unaligned 32 bit
                System.Array.Resize( ref stored , 4 ) ;
                if ( reader.bitShift != 0 ) {
                    last = 3;
                    index = 0;
                    if (index <= last) {
                        last++;
                        do {
                        stored[index] = reader.ReadByte();   
                            index++;
                        } while (index != last);
                    }
                } else
                    reader.dataStream.roRR( ref stored , 4 ) ;

                // The four stored bytes replace bytes 0 to 3 of the BitConverter image of
                // _previous and bytes 4 to 7 are kept; in little-endian order those are the low
                // mantissa bytes, so sign, exponent and high mantissa come from _previous.
                System.Array.Resize( ref bytes , 8 ) ;
                System.Buffer.BlockCopy(
                     System.BitConverter.GetBytes( _previous ) , 0 , bytes , 0 , 8
                    );
                last = 3;
                index = 0;
                if (index <= last) {
                    last++;
                    do {
                    bytes[index] = stored[index];   
                        index++;
                    } while (index != last);
                }

                value = BitConverter.ToDouble( bytes , 0 ) ;
                result = value;
                return result;
            }
            if ( mode == 2 ) {
                // unaligned 48 bit
                System.Array.Resize( ref stored , 6 ) ;
                if ( reader.bitShift != 0 ) {
                    last = 5;
                    index = 0;
                    if (index <= last) {
                        last++;
                        do {
                        stored[index] = reader.ReadByte();   
                            index++;
                        } while (index != last);
                    }
                } else
                    reader.dataStream.roRR( ref stored , 6 ) ;

                System.Array.Resize( ref bytes , 8 ) ;
                System.Buffer.BlockCopy(
                     System.BitConverter.GetBytes( _previous ) , 0 , bytes , 0 , 8
                    );
                // Stored bytes 2 to 5 go to bytes 0 to 3 and stored bytes 0 and 1 to bytes 4 and
                // 5, so only bytes 6 and 7 come from _previous; stored s0 to s5 give s2 s3 s4 s5
                // s0 s1 p6 p7.
                last = 5;
                index = 2;
                if (index <= last) {
                    last++;
                    do {
                    bytes[index - 2] = stored[index];   
                        index++;
                    } while (index != last);
                }

                bytes[4] = stored[0];
                bytes[5] = stored[1];

                value = BitConverter.ToDouble( bytes , 0 ) ;
                result = value;
                return result;
            }

            // double
            result = reader.ReadDouble (
                );
            return result;
        }

        // variable format double
        public double ReadOptionalDouble(
             bool _checkDefault
            ) {
            // With _checkDefault a set bit means 0 and nothing more is read; otherwise the value
            // follows as a mode-prefixed double.
            BitReader reader = this ;

            double result;
            if ( _checkDefault == true ) {
                if ( reader.ReadBit() == 1 )
                {
                result = 0 ;
                return 0 ;
            }
            }

            result = reader.ReadVlqDouble(
                );
            return result ;
        }

        // variable format field value
        public T1x ReadFieldValue(
             f1a _version
            ) {
            // Two layouts are chosen by cy2 on _version against RS_Hash: a single VLQ int16 mapped
            // to Invalid for 0x100, Empty for 0 and Short otherwise, or a longer record of type,
            // raw value, option byte and optional strings.
            BitReader reader = this ;

            ushort fieldType ;
            uint rawValue ;
            byte options, valueType ;
            string name, text ;
            short hashValue ;
            T1x result ;

            if ( LorlaRel.RENNORIX.__Global.cy2( _version , f1a.RS_Hash ) ) {
                // hash
                hashValue = reader.ReadVlqInt16(
                     );

                // A negative hash value becomes a large uint through the cast; -1 gives
                // 0xFFFFFFFF.
                if ( hashValue == 0x100 )
                result = new T1x(
                     b1Z.Invalid , 0x100
                    ) ;
                else if ( hashValue == 0 )
                result = new T1x(
                     b1Z.Empty , 0
                    ) ;
                else
                result = new T1x(
                     b1Z.Short , ( uint ) hashValue
                    ) ;

                return result ;
            }

            fieldType = reader.ReadVlqUInt16(
                 );
            rawValue = ( uint ) reader.ReadVlqInt32(
                 );
            options = reader.ReadByte(
                 );
            // The top byte of rawValue selects the kind: 194 keeps the whole rawValue as Int, 195
            // keeps its low byte as Short, 193 is Empty, and 192 or any other value is Invalid
            // 0x100. rawValue 0xC3000041 gives Short 0x41.
            valueType = ( byte ) ( rawValue >> 24 );

            // Bits 0 and 1 of options announce two strings that follow; they must be consumed so
            // the stream is positioned after the record.
            if ( ( options & 1 ) != 0 )
            name = reader.ReadOptionalString(
                 _version , false
                ) ;

            if ( ( options & 2 ) != 0 )
            text = reader.ReadOptionalString(
                 _version , false
                ) ;

            switch( valueType & 0xff ) {
            case 192:
                result = new T1x(
                     b1Z.Invalid , 0x100
                    ) ;
                break ;
            case 193:
                result = new T1x(
                     b1Z.Empty , 0
                    ) ;
                break ;
            case 194:
                result = new T1x(
                     b1Z.Int , rawValue
                    ) ;
                break ;
            case 195:
                result = new T1x(
                     b1Z.Short , ( uint ) ( rawValue & 0xff )
                    ) ;
                break ;
            default:
                result = new T1x(
                     b1Z.Invalid , 0x100
                    ) ;
                break ;
            }

            return result ;
        }

        // variable format field value
        public T1x ReadFieldValueEx(
             f1a _version
            ) {
            // Same hashed layout as ReadFieldValue; otherwise the VLQ field type carries flags in
            // its high byte and a type code in its low nine bits.
            BitReader reader = this ;

            uint intValue, precision;
            short hashValue;
            ushort fieldType;
            ushort flagBits;
            T1x result ;

            if ( LorlaRel.RENNORIX.__Global.cy2( _version , f1a.RS_Hash ) ) {
                // hash
                hashValue = reader.ReadVlqInt16(
                     );

                if ( hashValue == 0x100 )
                result = new T1x(
                     b1Z.Invalid , 0x100
                    ) ;
                else if ( hashValue == 0 )
                result = new T1x(
                     b1Z.Empty , 0
                    ) ;
                else
                result = new T1x(
                     b1Z.Short , ( uint ) hashValue
                    ) ;
                return result ;
            }

            fieldType = reader.ReadVlqUInt16(
                 );
            // flagBits is taken before masking, so bit 8 of fieldType shows up both as flag bit 0
            // and in the type code; 0x0100 yields flagBits 1 and fieldType 0x100, which maps to
            // Invalid.
            flagBits = ( ushort ) ( fieldType >> 8 );
            fieldType &= ( 512 - 1 );

            intValue = 0;
            precision = 255;
            // Flag 0x20 means a precision value follows and is read first; then 0x40 yields
            // DateTime without reading more, and otherwise 0x80 reads an int32 value. 0xA105 gives
            // flagBits 0xA1, so a precision is read and then, with 0x80 set, an int.
            if ( ( flagBits & 0x20 ) != 0 )
                precision = ( uint ) reader.ReadVlqInt32(
                   );

            if ( ( flagBits & 0x40 ) == 0x40 )
            result = new T1x(
                 b1Z.DateTime , 0
                ) ;
            else if ( ( flagBits & 0x80 ) == 0x80 ) {
                intValue = ( uint ) reader.ReadVlqInt32(
                   );
                result = new T1x(
                     b1Z.Int , intValue
                    ) ;
            }
            else {
                // Without flags 0x40 or 0x80 the masked type code becomes the value: 0x100 is
                // Invalid, 0 is Empty, anything else Short with the code, so 0x0005 gives Short 5.
                if ( fieldType == 0x100 )
                result = new T1x(
                     b1Z.Invalid , 0x100
                    ) ;
                else if ( fieldType == 0 )
                result = new T1x(
                     b1Z.Empty , 0
                    ) ;
                else
                result = new T1x(
                     b1Z.Short , fieldType
                    ) ;
            }

            return result ;
        }

        // Check if I/O operations succeeded
        public bool IsOk(

        ) {

            // Load methods in this document use this as their final result after all fields are
            // read.
            bool ok = dataStream.IozI();
            return ok;
        }

        /**
         * Fill buffer with next bytes from stream. If necessary start from next byte
         * 
         * \param[out] _buffer  destination buffer
         * \param[in]  _count   number of bytes to read
         * \returns    true if succeeded
         */
        public bool ReadBuffer(
             ref byte[] _buffer , int _count
            ) {

            // The raw bytes are read first; when unaligned each is then shifted through bitBuffer
            // as ReadByte does, so the output starts at the current bit and the last raw byte
            // stays held. A failed read returns false before any shifting, leaving bitBuffer
            // unchanged.
            dataStream.roRR( ref _buffer , ( ulong ) _count );

            byte current;
            int last ;

            if ( dataStream.IozI () == false )
                return false ;

            if ( bitShift != 0 ) {
                last = _count - 1;
                int index = 0;
                if (index <= last) {
                    last++;
                    do {
                    current = _buffer[index];   

                    _buffer[index] = ( byte ) ( ( bitBuffer[0] << bitShift ) | current >> ( 8 - bitShift ) );
                    bitBuffer[0] = current;

                        index++;
                    } while (index != last);
                }

            }

            return true;
        }

        /**
         *DataTell - return remaining size relative to current position
         * \returns stream size minus current position
         */
        public int DataTell(

        ) {

            // Uses the size captured at construction and the raw stream position, which while
            // unaligned is one past GetPosition; the ulong difference is cast to int.
            int _ret = ( int ) ( streamSize - dataStream.DozZ () );

            return _ret ;
        }

        /** Property Stream
         *  \return stream
         */
        public Y1J Stream {
            get {
                return dataStream ;
            }

        }


    } // Byte Reader

    // cached block location
    internal class BlockCacheItem {
        public long shapeOffset ; //!< relative shape offset
        public ulong offset ; //!< offset
        public ulong size ; //!< size

        /// <summary>
        /// Section and tile bounds are not set by the constructor and start at 0.
        /// </summary>
        public ulong sectionLow ;
        public ulong sectionHigh ;
        public ulong tileMin ;
        public ulong tileMax ;

        public BlockCacheItem(
             long _shape , ulong _offset , uint _size
            ) {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            shapeOffset = _shape ;
            offset = _offset ;
            size = _size ;
        }
    }

    // cached item
    internal class ItemCache {
        public int handle ;
        public string name ;
        public uint version ;
        public uint flags ;
        public ulong startOffset ;
        public ulong endOffset ;
        public ulong dataOffset ;
        public ulong dataSize ;
        public TDictionary<uint, object> values ;


        public ItemCache() {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            // Defaults are version 1 and handle -1; values starts as an empty map so entries can
            // be added without a null check.
            version = 1;
            flags = 0;
            dataSize = 0;
            handle = -1;
            values = new TDictionary<uint, object>() ;
        }
    }

    // structure describing orders
    internal struct OrderInfo {
        public uint order ;
        public ulong offset;
        public uint length;
        public OrderInfo(
             uint _order , ulong _offset , uint _length
            ) {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            order = _order ;
            offset = _offset ;
            length = _length ;
        }
    }

    // cached envelope
    internal class EnvelopeCache {
        public LorlaRel.RTL.TDictionary<string,object> values ;
        internal string name ;
        internal string text ;
        internal object tag ;
        internal int index ;
        internal ulong headerOffset ;
        internal ulong headerSize ;
        internal ulong dataOffset ;
        internal ulong dataSize ;
        internal ulong indexOffset ;
        internal ulong indexSize ;
        internal ulong nameOffset ;
        internal ulong nameSize ;
        internal ulong extentOffset;
        internal ulong extentSize;
        internal ulong totalSize;


        public EnvelopeCache() {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            // Only values is created; name, text, tag and all offsets and sizes keep their default
            // null or 0 until filled.
            values = new LorlaRel.RTL.TDictionary<string,object>() ;
        }
    }

    // generic object section item
    internal partial class SectionItem {
        public w1n sectionType ;
        public uint baseOffset ;
        public int handle ;
        public string name ;
        public int state ;

        protected internal short itemType ; //!<  item type
        protected internal byte itemMode ; //!<  item modes


        protected internal int nextOffset ;
        protected internal uint size ;

        // load the item
        // returns true if ok
        internal virtual bool Load(
             f1a _version , BitReader _reader , uint _offset = 0
            ) {
                // The base Load reads nothing and reports failure, so a section kind without an
                // override cannot load.
                bool ok = false ;

                return ok ;
         }

        // reset to invalid values
        internal virtual void Reset(

        ) {
            // Only state is reset here; subclasses set their own defaults before calling this.
            state = 0;
        }

        public SectionItem(

        ) {

            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            // LineStyleItem, HatchStyleItem, TreeStyleItem and BackgroundStyleItem replace this
            // section type in their Reset; OrderListItem leaves it Invalid.
            sectionType = w1n.Invalid;
            state = 0;
            nextOffset = 0;
            itemMode = 0 ;
            handle = 0;
        }
    }

    // read list of orders
    internal class OrderListItem : SectionItem {

        public LorlaRel.RTL.TList<uint> orders ; //!< list of orders

        internal override bool Load(
             f1a _version , BitReader _reader , uint _offset = 0
            ) {

            // Reads the common part through DlBw, then a count, an extra count (item type 68 when
            // Cyu holds for RS_Normd), a flag bit (RS_Hash), one or two plU8 values, and finally
            // count plus extra UnpackV7Next entries.
            int extraCount = 0;
            bool ok = DlBw(
                 _version , _reader , null , _offset
                );
            if ( ok == false )
                return ok ;

            int count = _reader.ReadVlqInt32(
                ) ;
            if ( itemType == 68 &&
                 LorlaRel.RENNORIX.__Global.Cyu( _version , f1a.RS_Normd ) ) {
                extraCount = _reader.ReadByte (
                    ) ;
            }

            byte flag ;
            if ( LorlaRel.RENNORIX.__Global.Cyu( _version , f1a.RS_Hash ) ) {
                flag = _reader.ReadBit ();
            }

            v1h value = _reader.plU8(
                );
            // A second plU8 value is present only when itemMode is not 1; both must be consumed so
            // the entries start at the right place.
            if ( itemMode != 1 ) {
                v1h secondValue = _reader.plU8(
                    );
            }

            // Item types 48 and 56 store two more entries than count says; count 3 reads 5.
            if ( ( itemType == 48 ) ||
                 ( itemType == 56 ) ) {
                count += 2;
            }

            v1h skipped ;

            // A count of 0 or less skips the loop. Each entry is resolved against baseOffset and
            // only nonzero results are added, so orders can be shorter than the number of entries
            // read.
            int last = count - 1;
            int index = 0;
            if (index <= last) {
                last++;
                do {
                value = _reader.UnpackV7Next(
                    baseOffset
                );
                if ( value.olqj != 0 )
                    orders.Add(
                         ( uint ) value.olqj
                        );

                    index++;
                } while (index != last);
            }

            // Extra entries are read so the stream ends after the record but are not added to
            // orders.
            last = extraCount - 1;
            index = 0;
            if (index <= last) {
                last++;
                do {
                skipped = _reader.UnpackV7Next(
                     baseOffset
                );

                    index++;
                } while (index != last);
            }

            bool result = _reader.IsOk(
                );

            return result ;
        }

        // reset to invalid values
        internal override void Reset(

        ) {
        }

        public OrderListItem(

        ) {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            // orders must exist before Load, which appends to it without creating it.
            orders = new LorlaRel.RTL.TList<uint>() ;

            Reset(
                );
        }
    }

    // read line style
    internal class LineStyleItem : SectionItem {

        public string styleName ;
        public T1x styleValue ;
        public bool visible ;
        public int flags ;
        public string partName ;
        public string description ;
        public v1h reference ;
        // reset to invalid values
        internal override void Reset(
        ) {
             // Defaults are CONTINUOUS, an Invalid style value of 0x100, visible, and flags 31
             // with bits 0 to 4 set.
             sectionType = w1n.LineStyle ;
             styleName = "CONTINUOUS" ;
             styleValue = new T1x( b1Z.Invalid , 0x100 ) ;
             visible = true ;
             flags = 31 ;
             base.Reset();
        }

        public LineStyleItem(

        ) {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            Reset();
        }
    }

    // read hatch style
    internal class HatchStyleItem : SectionItem {
        public double angle ;
        public double scale ;
        public double offset ;
        public int mode ; // bool
        public double factor ;
        public string styleFile ; // string
        public string extraFile ;
        public int flags ;

        internal override void Reset(
             ) {
             sectionType = w1n.HatchStyle ;
             angle = 0 ;
             offset = 0 ;
             scale = 1 ;
             factor = 1 ;
             styleFile = "txt" ;
             mode = 0 ;  // false
             flags = 0 ;
             base.Reset();
        }

        public HatchStyleItem() {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
        Lnx.NKhY(  ) ;

            Reset();
        }
    }

    // read treeview style
    internal class TreeStyleItem : SectionItem {
        internal override bool Load(
             f1a _version , BitReader _reader , uint _offset = 0
        ) {
            // When Cyu holds for RS_Hash, strings are read from a separate reader built from
            // _reader, while DlBw receives both readers; otherwise both roles use _reader. The
            // copy is freed in finally on every exit path, including the early return.
            bool ok = false;

            BitReader copy = new BitReader( _reader ) ;
            BitReader source;

            try {

                source = _reader;
                if ( LorlaRel.RENNORIX.__Global.Cyu( _version , f1a.RS_Hash ) )
                source = copy;
 
                ok = DlBw(
                     _version , _reader , source , _offset
                    ) ;

                if ( ok == false )
                    return ok ;

                name = source.ReadOptionalString(
                    _version , false
                    );
                // Success is judged on _reader only, even when the name came from the copy.
                ok = _reader.IsOk(
                     ) ;
		    }
		    finally {
                object disposable = copy ;
                LorlaRel.RTL.__Global.FreeObject( ref disposable );
		    }

            return ok ;
        }
        // reset to invalid values
        internal override void Reset(

            ) {
                sectionType = w1n.TreeStyle ;
                base.Reset();
        }

        public TreeStyleItem() {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

           Reset();
        }

    }

    // read background style
    internal class BackgroundStyleItem : SectionItem {
        public u1y lowerLeft;
        public u1y upperRight;
        public u1y center ;
        public u1y basePoint ;
        public u1y snapSpacing ;
        public u1y gridSpacing ;
        public u1y direction ;
        public u1y target ;
        public double height ;
        public double aspectRatio ;
        public double lensLength ;
        public double frontClip ;
        public double backClip ;
        public double snapRotation ;
        public double twistAngle ;
        public int viewMode ; // bool
        public int zoomPercent ;
        public int fastZoom ; // bool
        public int iconMode ;
        public int snapOn ; // bool
        public int gridOn ; // bool
        public int snapStyle ; // bool
        public int isoPair ; // bool
        public int gridFlags ; // int

        // reset to invalid values
        internal override void Reset(
             ) {
                 // Only some fields are set; lowerLeft, basePoint, target and the unset
                 // coordinates keep their default 0 after construction, so direction becomes (0,
                 // 0, 1).
                 sectionType = w1n.BackgroundStyle ;
                 upperRight.slqo = 1 ;
                 upperRight.MlqH = 1 ;
                 snapSpacing.slqo = 10;
                 snapSpacing.MlqH = 10 ;
                 // u1y is a struct, so gridSpacing receives its own copy of (10, 10) and later
                 // changes to snapSpacing do not affect it.
                 gridSpacing = snapSpacing;
                 center.slqo = 0.651828;
                 center.MlqH = -0.160000;
                 direction.Dlq1 = 1 ;
                 height = 5.13732;
                 aspectRatio = 2.4426877;
                 lensLength = 50 ;
                 frontClip = 0 ;
                 backClip = 0 ;
                 snapRotation = 0 ;
                 twistAngle = 0 ;
                 viewMode = 0 ; // false
                 snapOn = 0 ; // false
                 gridOn = 0 ; // false
                 snapStyle = 0 ; // false
                 isoPair = 0 ; // false
                 fastZoom = 1 ; // true
                 zoomPercent = 100 ;
                 iconMode = 3 ;
                 gridFlags = 7 ;
                 base.Reset();
        }

        public BackgroundStyleItem(

        ) {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
            Lnx.NKhY(  ) ;

            Reset();
        }
    } // BackgroundStyleItem
} // namespace
