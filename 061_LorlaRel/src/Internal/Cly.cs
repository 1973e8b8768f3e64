namespace Internal
{
    using LorlaRel.RENNORIX;
    using System;
    using System.Runtime;
    using System.Linq;
    using System.Text;
    using System.IO;

    using LorlaRel.RTL;

    internal partial class Cly  {

        /*------------------------------------------------------------------------------
         * constructors and destructors
         *------------------------------------------------------------------------------
         */

        /// <summary>
        /// Constructor.
        /// </summary>
        public Cly(
        ) {
            // A reader built this way has no stream; the caller must assign IStream before any
            // read.
            IStream = null;
            SizeBits = 0;
            BitOffset = 0;
            // Bit is a one-byte array so it can be handed to ReadBuf by reference as the current
            // partly consumed byte.
            System.Array.Resize(ref Bit, 1)   ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stream">
        /// stream
        /// </param>
        public Cly(
           System.IO.Stream stream
        ) {
            // The stream wrapper supplies the size; it is read as the end position for
            // getDataSize, whatever its unit.
            IStream = new Internal.Plq(stream) ;
            SizeBits = IStream.Size;
            BitOffset = 0;
            System.Array.Resize(ref Bit, 1)   ;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">
        /// bytes array
        /// </param>
        /// <param name="len">
        /// bytes length
        /// </param>
        /// <param name="enc">
        /// suggested encoding
        /// </param>
        public Cly(
           byte[]  data,
           int     len,
           Encoding enc
        ) {
            IStream = new Internal.vlv(data, len) ;
            // getBitPos only returns the stream size, so SizeBits is the length reported by the
            // wrapper and not a position.
            SizeBits = getBitPos();
            BitOffset = 0;
            System.Array.Resize(ref Bit, 1)   ;
            suggestedEncoding = enc;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="buffer">
        /// originating buffor
        /// </param>
        public Cly(
           Cly buffer
        ) {
            // The copy gets its own stream plus the same held byte and bit offset, so both readers
            // go on from the same bit and can then move apart. The suggested encoding is not
            // copied here, unlike Clone.
            IStream = buffer.IStream.CloneEx();
            SizeBits = IStream.Size;
            System.Array.Resize(ref Bit, 1)   ;
            Bit[0]    = buffer.Bit[0];
            BitOffset = buffer.BitOffset;
        }

        /// <summary>
        /// Same state as the copy constructor, but the suggested encoding is kept as well.
        /// </summary>
        public Internal.Cly Clone (
        )
        {
            Internal.Cly rB = new Internal.Cly() ;
            rB.IStream     = IStream.CloneEx();
            rB.suggestedEncoding = suggestedEncoding;
            rB.SizeBits    = IStream.Size;
            System.Array.Resize(ref rB.Bit,1);
            rB.Bit[0]      = Bit[0];
            rB.BitOffset   = BitOffset;
            return rB;
        }

        /// <summary>
        /// Return size of the buffer
        /// </summary>
        /// <returns>size</returns>
        public ulong getBitPos (
        )
        {
            ulong rResult = IStream.Size;
            return rResult;
        }


        public bool Seek (
           ulong offset
        )
        {
            // Leaving the bit offset set would merge bits of the old held byte into reads at the
            // new position.
            BitOffset = 0 ;
            return IStream.Seek(offset);
        }

        public ulong getPos (
        )
        {
            ulong result;
            // With a nonzero bit offset the stream has already passed the held byte, so the
            // logical byte position is one less.
            if (BitOffset>0) result=IStream.getPos()-1;
            else result=IStream.getPos();
            return result;
        }

        /// <summary>
        /// \\brief move to the start of the stream and reset bit offset
        /// </summary>
        public void Rewind (
        )
        {
            Cly self = this ;
            self.Seek(0);
            self.setBitOffset(0);
        }

        /// <summary>
        /// \\brief set bit offset in bit stream
        /// \\param offset - offset currentPos == 0 .. 7
        /// \\post offset of bit reader is setted
        /// </summary>
        public void setBitOffset (
           byte offset
        )
        {
            // Values above 7 are ignored and the offset stays as it was.
            if (offset>7) return ;
            // Going from byte-aligned to a bit offset loads the byte that the bits will come from.
            if ((offset!=0)&&(BitOffset==0)) {
                byte[] b = null ;
                System.Array.Resize(ref b, 1)  ;
                IStream.ReadBuf( ref b, 1);
                Bit[0] = b[0] ;
            }
            // Going back to alignment rewinds one byte, so the partly read byte is read again in
            // full.
            if ((offset==0)&&(!(BitOffset==0)))
            IStream.Seek(IStream.getPos()-1);
            BitOffset = offset ;
        }



        /// <summary>
        /// \\brief get actual bit offset in bit stream
        /// \\return short actual bit offset
        /// </summary>
        public byte getBitOffset (
        )
        {
            byte result = BitOffset ;
            return result;
        }

        /// <summary>
        /// \\brief read one bit from bit stream
        /// \\return byte value 1 or 0
        /// </summary>
        public byte getOneBit (
        )
        {
            // A new byte is fetched only when aligned; bits are taken from the most significant
            // one down, e.g. offset 2 gives bit 5.
            if (BitOffset==0) {
                IStream.ReadBuf( ref Bit, 1);
            }
            byte result = (byte)((Bit[0]>>(7-BitOffset))&1) ;
            BitOffset ++ ;
            // After the eighth bit the reader is aligned again and the next call fetches a fresh
            // byte.
            if (BitOffset==8) BitOffset = 0 ;
            return result;
        }



        /// <summary>
        /// \\brief read one bit as boolean
        /// \\return true if bit is set
        /// </summary>
        public bool getBit (
        )
        {
            Cly self = this ;
            bool result  = (byte)(self.getOneBit()) != 0;
            return result;
        }

        /// <summary>
        /// \\brief read bit-coded short value
        /// \\return value from stream
        /// </summary>
        public ushort getBitShort (
        )
        {
            Cly self = this ;
            // The two-bit code picks the form: 0 a full word, 1 one byte, 2 the constant 0, 3 the
            // constant 256.
            byte code = self.getBB() ;
            ushort result ;
            if (code==0)
                result = self.getWord() ;
            else if (code==1)
                result = (ushort)(255 & self.getByte()) ;
            else if (code==2)
                result = 0 ;
            else
                result = 256 ;
            return result;
        }

        /// <summary>
        /// \\brief read bit-coded signed short value
        /// \\return value from stream
        /// </summary>
        public short getSignedBitShort (
        )
        {
            Cly self = this ;
            // Same codes as getBitShort, but a word is reinterpreted as signed, e.g. 0xFFFF gives
            // -1.
            byte code = self.getBB() ;
            short result ;
            if (code==0)
                result = (short)self.getWord() ;
            else if (code==1)
                result = self.getByte() ;
            else if (code==2)
                result = 0 ;
            else
                result = 256 ;
            return result;
        }

        /// <summary>
        /// \\brief read bit-coded long value
        /// \\return value from stream
        /// </summary>
        public int getBitLong (
        )
        {
            Cly self = this ;
            // Code 0 is a four-byte value, 1 a single byte; codes 2 and 3 both mean zero.
            byte code = self.getBB() ;
            int result ;
            if (code==0)
                result = (int)self.getLong() ;
            else if (code==1)
                result = self.getByte() ;
            else
                result = 0 ;
            return result;
        }

        public double getReal (
        )
        {
            Cly self = this ;
            double result ;
            byte[] b = null ;
            // Code 1 means 1.0, code 0 a full eight-byte double, and codes 2 and 3 mean 0.0.
            byte x = self.getBB() ;
            if (x==1) result = 1;
            else {
                if (x==0) {
                    System.Array.Resize(ref b, 8)  ;
                    // When not aligned each byte has to be put together across two stream bytes,
                    // so it is read byte by byte.
                    if (BitOffset!=0) {
                        for (int i = 0; i <= 7; i ++ )
                        b[i] = self.getByte();
                    } else {
                        self.IStream.ReadBuf( ref b, (ulong )(8));
                    }
                    result = BitConverter.ToDouble(b, 0);
                    return result;
                } else result = 0;
            }
            return result;
        }

        /// <summary>
        /// In spite of the name this reads three values, x, y and z.
        /// </summary>
        public Internal.Hl1 getReal2D (
        )
        {
            Cly self = this ;
            Internal.Hl1 result ;
            result.x = self.getReal();
            result.y = self.getReal();
            result.z = self.getReal();
            return result;
        }

        /// <summary>
        /// \\brief read double value from stream
        /// \\param self - object
        /// \\return value from stream
        /// </summary>
        public double getReal0 (
        )
        {
            Cly self = this ;
            byte[] b = null ;
            System.Array.Resize(ref b, 8)  ;
            if (BitOffset==0) {
                self.IStream.ReadBuf( ref b, (ulong )(8));
            } else {
                for (int i = 0; i <= 7; i ++ ) {
                    b[i] = self.getByte() ;
                }
            }
            double rResult = BitConverter.ToDouble(b, 0);
            // NaN and values above 1e101 in size are turned into 0, so later maths never sees
            // them; getReal does no such check.
            if (LorlaRel.RTL.__Global.IsNan(rResult))
            rResult=0;
            if (LorlaRel.RTL.__Global.Abs(rResult) > 1.0e+101 )
            rResult=0;
            double result=rResult ;
            return result;
        }



        /// <summary>
        /// \\brief read unsigned int form byte stream
        /// \\return value from stream
        /// </summary>
        public uint getDWord0 (
        )
        {
            Cly self = this ;
            byte[] b = null ;
            System.Array.Resize(ref b, 4)  ;
            if (BitOffset==0) {
                self.IStream.ReadBuf( ref b, (ulong )(4));
            } else {
                for (int i = 0; i <= 3; i ++ ) {
                    b[i] = self.getByte() ;
                }
            }
            uint rResult = BitConverter.ToUInt32(b, 0);
            uint result=rResult ;
            return result;
        }

        /// <summary>
        /// \\brief read unsigned long long from stream
        /// \\param self - open buffer
        /// \\return value from stream
        /// </summary>
        public ulong getQWord0 (
        )
        {
            Cly self = this ;
            byte[] b = null ;
            System.Array.Resize(ref b, 8)  ;
            if (BitOffset==0) {
                self.IStream.ReadBuf( ref b, (ulong )(8));
            } else {
                for (int i = 0; i <= 7; i ++ ) {
                    b[i] = self.getByte() ;
                }
            }
            ulong rResult = BitConverter.ToUInt64(b, 0);
            ulong result=rResult ;
            return result;
        }


        /// <summary>
        /// Only x and y are read; z keeps its default of zero.
        /// </summary>
        public Internal.Hl1 getReal2D0 (
        )
        {
            Cly self = this ;
            Internal.Hl1 result = default(Internal.Hl1) ;
            result.x = self.getReal0();
            result.y = self.getReal0();
            return result;
        }

        /*------------------------------------------------------------------------------
         * public methods
         *------------------------------------------------------------------------------
         */

        /// <summary>
        /// \\brief	read variable-length unsigned value
        /// \\param self - the object
        /// \\return value, 0 on error
        /// </summary>
        public ulong getVarULong (
        )
        {
            Cly self = this ;
            int value;
            int x ;
            ulong result;
            try {
                result = 0;
                x = 0;
                do {
                    value = self.getByte() ;
                    // Groups of seven bits, least significant first; e.g. bytes 0x96 0x01 give
                    // 0x16 + (1<<7) = 150. Groups past bit 63 are dropped but still read.
                    if (x<=63)
                    result |= (ulong)((value & 0x7F)) << x ;
                    x += 7 ;
                } while ((value & 0x80)!=0) ;
            } catch (Exception )  {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// \\brief	read variable-length signed value
        /// \\param self - the object
        /// \\return value, 0 on error
        /// </summary>
        public int getVarLong (
        )
        {
            Cly self = this ;
            int v ;
            byte x ;
            int result = 0 ;
            x = 0;
            v = 0 ;
            try {
                while (true)
                {
                    v = self.getByte() ;
                    // The last byte has its high bit clear, carries only six value bits, and bit
                    // 0x40 is the sign; e.g. 0x45 alone gives -5.
                    if ((v&0x80)==0) break ;
                    result |= ((v&0x7f)<<x) ;
                    x += 7 ;
                }
                result |= (v&0x3F)<<x ;
                if ((v & 0x40)!=0) result = -result ;
            } catch (Exception ) {
                result = 0;
            }
            return result;
        }


        public int getOrCalc (
        )
        {
            Cly self = this ;
            short[] z = null ;
            int k = 0;
            ushort l ;
            int x ;
            int result = 0 ;
            System.Array.Resize(ref z, 2)  ;
            for (int i = 0; i <= 1; i ++ ) {
                // One or two words of 15 bits each; the high bit of a word says another follows.
                // E.g. 0x8001 then 0x0002 gives 1 + (2<<15) = 65537.
                l    = self.getWord() ;
                z[i] = (short)(l & 0x7fff) ;
                k    = i;
                if ((l & 0x8000)==0) break ;
            }
            x = 0;
            for (int i = 0; i <= k; i ++ ) {
                result += z[i]<<x ;
                x += 15;
            }
            return result;
        }

        /// <summary>
        /// \\brief read handle reference relative to a given handle
        /// \\param A - base handle
        /// \\return handle
        /// </summary>
        public Internal.Ulj getHandleOffs (
           ulong A
        )
        {
            Cly self = this ;
            Internal.Ulj result  = self.getHandle();
            // Forms 6, 8, 0xA and 0xC are relative to A: +1, -1, +offset, -offset. Every form
            // above 5 is marked 7 afterwards, even one this switch does not change.
            if ( result.form > 5 ) {
                switch (result.form) {
                    case  0xC :
                        result.val = A - result.val;
                        break;
                    case  0xA :
                        result.val = A + result.val;
                        break;
                    case  0x8 :
                        result.val = A - 1;
                        break;
                    case  0x6 :
                        result.val = A + 1;
                        break;
                }
                result.form    = 7;
            }
            return result;
        }

        /// <summary>
        /// \\brief	read text value depending on the file version
        /// \\param t - file version
        /// \\param converttounicode - passed to the 2007+ reader
        /// \\return string value
        /// </summary>
        public string getTV (
           Internal.Vl0 t
           , bool converttounicode = true
        )
        {
            Cly self = this ;
            string result ;
            // From R2007 on text is UTF-16 with a bit-coded length in characters; older files use
            // single-byte text.
            if (LorlaRel.RENNORIX.__Global.cTz(t, Internal.Vl0.R2007 )) {
                result  = self.getTV2004(converttounicode);
            } else {
                result = self.getTVpre2004();
            }
            return result;
        }

        /// <summary>
        /// \\brief	read TV variable - pre 2007
        /// \\param self - the object
        /// \\return string value
        /// </summary>
        public string getTVpre2004 (
        )
        {
            Cly self = this ;
            string result  = self.getTVAnsi();
            return result;
        }

        /// <summary>
        /// \\brief	read TV variable - 2007+
        /// \\param self - the object
        /// \\param converttounicode - if the string terminator is read as well
        /// \\return string value
        /// </summary>
        public string getTV2004 (
           bool converttounicode = true
        )
        {
            Cly self = this ;
            int bLength ;
            string result ;
            // A length of 0 returns an empty string right away, with nothing more read.
            bLength = (int)(0xffff)&self.getBitShort() ;
            if (bLength ==0  ) {
                result = "";
                return result;
            }
            result      = self.getTVW((ushort)(bLength), converttounicode);
            return result;
        }

        /// <summary>
        /// \\brief	read TV variable in Tedd format
        /// \\param self - the object
        /// \\return string value
        /// </summary>
        public string getTE (
           ushort bytelength
        )
        {
            Cly self = this ;
            string result ;
            // bytelength counts bytes and is halved into characters; fewer than 4 bytes gives an
            // empty string.
            if (bytelength<4) {
                result = "";
                return result;
            }
            result      = self.getTVW((ushort)( bytelength/2 ), false);
            return result;
        }

        public string getTT (
           ushort bytelength
        )
        {
            Cly self = this ;
            // Here bytelength goes straight on as a character count and is not halved as in getTE.
            string result  = self.getTVW(bytelength, false);
            return result;
        }

        /// <summary>
        /// \\brief	read single-byte text with a bit-coded length
        /// \\return string value
        /// </summary>
        internal string getTVAnsi (
        )
        {
            Cly self = this ;
            byte[] b = null ;
            ushort len = self.getBitShort() ;
            int count ;
            if (len==0) return "" ;
            System.Array.Resize(ref b, len)  ;
            if (!self.getFull(ref b, len)) return "" ;
            count = 0 ;
            // The text stops at the first zero byte; any bytes after it are read but dropped.
            for (int i = 0; i <= len-1; i ++ ) {
                if (b[i]==0) break ;
                count ++ ;
            }
            // The suggested encoding, if given, takes the place of ASCII for single-byte text.
            if (suggestedEncoding != null)
                return suggestedEncoding.GetString(b, 0, count) ;
            return System.Text.Encoding.ASCII.GetString(b, 0, count) ;
        }

        /// <summary>
        /// \\brief	read unicode text of a given length
        /// \\param len - count of characters
        /// \\param withTerminator - if the terminating character is read as well
        /// \\return string value
        /// </summary>
        internal string getTVW (
           ushort len,
           bool withTerminator = true
        )
        {
            Cly self = this ;
            byte[] b = null ;
            int bytes ;
            int toRead ;
            if (len==0) return "" ;
            bytes  = len*2 ;
            toRead = bytes ;
            // The terminator is read but never decoded; the buffer always has two spare bytes so
            // it fits.
            if (withTerminator) toRead += 2 ;
            System.Array.Resize(ref b, bytes+2)  ;
            if (!self.getFull(ref b, toRead)) return "" ;
            // Without the terminator read, a trailing zero character within len is cut off.
            if (!withTerminator && b[bytes-2]==0 && b[bytes-1]==0)
                bytes -= 2 ;
            return System.Text.Encoding.Unicode.GetString(b, 0, bytes) ;
        }

        /// <summary>
        /// \\brief	read object type
        /// \\param t - file version
        /// \\return int value
        /// </summary>
        public ushort getBitShort (
           Internal.Vl0 t
        )
        {
            Cly self = this ;
            byte result1 ;
            ushort result ;
            // From R2010 on the object type uses its own code: 0 a byte, 1 a byte plus 496 (e.g. 2
            // gives 498), and otherwise a word.
            if (LorlaRel.RENNORIX.__Global.cTz(t, Internal.Vl0.R2010 )) {
                result1 = self.getBB();
                if (result1==0) {
                    result=self.getByte();
                }
                else if (result1==1) {
                    result=(ushort)(self.getByte()+496);
                } else result=self.getWord();
                return result;
            }
            result = self.getBitShort() ;
            return result;
        }

        /// <summary>
        /// \\brief	read 3D point with BB bit (can be default 0,0,1)
        /// \\param b - use default
        /// \\return 3d point
        /// </summary>
        public Internal.Hl1 get3BB (
           bool b
        )
        {
            Cly self = this ;
            Internal.Hl1 p ;
            Internal.Hl1 result ;
            p.x = 0;
            p.y = 0;
            p.z = 1;
            // When b is set, a 1 bit picks the default normal (0,0,1) and no coordinates are read.
            if (b   && (self.getOneBit() == 1))
                {
                    result = p;
                    return result;
                }
            p.x = self.getReal();
            p.y = self.getReal();
            p.z = self.getReal();
            result = p;
            return result;
        }

        /// <summary>
        /// \\brief read one byte from byte stream
        /// \\return byte value
        /// </summary>
        public byte getByte (
        )
        {
            byte[] b = null ;
            byte result ;
            System.Array.Resize(ref b, 1)  ;
            IStream.ReadBuf( ref b, (ulong)(1));
            if (BitOffset==0) {
                result = (byte)(255&b[0]);
                return result;
            }
            // When not aligned the result joins the low bits of the held byte with the high bits
            // of the new one, and the new byte becomes the held byte.
            result = (byte)(Bit[0]<<BitOffset) ;
            Bit[0]=b[0] ;
            result  |= (byte)(Bit[0]>>(8-BitOffset))  ;
            return result;
        }

        public bool Eof (
        )
        {
            bool rResult = IStream.Eof();
            bool result=rResult ;
            return result;
        }

        /// <summary>
        /// \\brief read real value stored as a difference to a default value
        /// \\param defaultValue - default value
        /// \\return value
        /// </summary>
        public double getDefaultReal (
           double defaultValue
        )
        {
            Cly self = this ;
            byte[] raw = null ;
            byte[] b ;
            int count ;
            byte code = self.getBB() ;
            // Code 0 keeps the default, code 3 reads a full double, and codes 1 and 2 overwrite
            // only some bytes of the default's bit pattern.
            if (code==0) return defaultValue ;
            if ((code!=1)&&(code!=2)) return self.getReal0() ;
            if (code==1) count = 4 ;
            else count = 6 ;
            System.Array.Resize(ref raw, count)  ;
            if (BitOffset!=0) {
                for (int i = 0; i <= count-1; i ++ )
                raw[i] = self.getByte();
            } else {
                self.IStream.ReadBuf( ref raw, (ulong)(count));
            }
            b = BitConverter.GetBytes(defaultValue) ;
            // Code 1 replaces the low four bytes; code 2 reads six bytes, the last four going to
            // bytes 0-3 and the first two to bytes 4-5.
            if (code==1) {
                for (int i = 0; i <= 3; i ++ )
                b[i] = raw[i] ;
            } else {
                for (int i = 2; i <= 5; i ++ )
                b[i-2] = raw[i] ;
                b[4] = raw[0] ;
                b[5] = raw[1] ;
            }
            return BitConverter.ToDouble(b, 0);
        }

        /// <summary>
        /// \\brief get typed real value
        /// \\param self - buffer
        /// \\param atag - additional method tag-BD/RD
        /// \\return value
        /// </summary>
        public double getBDRD (
           bool atag
        )
        {
            // When atag is set, a 1 bit means zero and no real is read.
            if ((atag)&&(getOneBit() == 1))
                return 0;
            return getReal();
        }

        /// <summary>
        /// \\brief read color value
        /// \\param t - file version
        /// \\return color
        /// </summary>
        public Internal.Ali getColor (
           Internal.Vl0 t
        )
        {
            Cly self = this ;
            ushort g;
            uint h ;
            byte i;
            byte k;
            string u ;
            string v ;
            short x;
            Internal.Ali result ;
            // Before R2007 a color is just a signed index, with 256 for by-layer and 0 for
            // by-block.
            if (LorlaRel.RENNORIX.__Global.lcb(t, Internal.Vl0.R2007 )) {
                x = self.getSignedBitShort();
                if (x==256) {
                    result = new Internal.Ali(Internal.blR.ByLayer, 256);
                    return result;
                }
                if (x==0) {
                    result = new Internal.Ali(Internal.blR.ByBlock, 0);
                    return result;
                }
                result = new Internal.Ali(Internal.blR.Indexed , (uint)(x));
                return result;
            }
            g = self.getBitShort();
            h = (uint)self.getBitLong();
            i = self.getByte();
            // The top byte of the color word is the method: 0xC0 by-layer, 0xC1 by-block, 0xC2
            // true color, 0xC3 index in the low byte; any other value counts as by-layer.
            k = (byte)(h>>(24));

            // The optional name strings must be read to move the reader past them, even though
            // their values are not kept.
            if ((i & 0x01)!=0) {
                u = self.getTV(t, false);
            }
            if ((i & 0x02)!=0) {
                v = self.getTV(t, false);
            }
             switch ((byte)(k)) {
                 case  0xc0 :
                     result = new Internal.Ali(Internal.blR.ByLayer, 256);
                     break;
                 case  0xc1 :
                     result = new Internal.Ali(Internal.blR.ByBlock , 0);
                     break;
                 case  0xc2 :
                     result = new Internal.Ali(Internal.blR.TrueColor, h);
                     break;
                 case  0xc3 :
                     result = new Internal.Ali(Internal.blR.Indexed , (uint)(h&0xff));
                     break;
                 default :
                     result = new Internal.Ali(Internal.blR.ByLayer, 256);
                     break ;
             }
            return result;
        }

        /// <summary>
        /// \\brief read entity color
        /// \\param t - file version
        /// \\return color
        /// </summary>
        public Internal.Ali getEntityColor (
           Internal.Vl0 t
        )
        {
            Cly self = this ;
            uint h ;
            uint htag ;
            ushort control ;
            short defval ;
            ushort flags;
            Internal.Ali result ;
            if (LorlaRel.RENNORIX.__Global.lcb(t, Internal.Vl0.R2007 )) {
                defval = self.getSignedBitShort();
                if (defval==256)
                {
                    result = new Internal.Ali(Internal.blR.ByLayer, 256);
                    return result;
                }
                if (defval==0)
                {
                    result = new Internal.Ali(Internal.blR.ByBlock, 0);
                    return result;
                }
                result = new Internal.Ali(Internal.blR.Indexed , (uint)(defval));
                return result;
            }
            control = self.getBitShort();
            // The high byte of the control value holds flags; bit 32 adds a value that is read, 64
            // means a reference, 128 a true color value read next.
            flags   = (ushort)(control>>(8));
            // Nine bits are kept, so indexes up to 511, taking in 256 for by-layer.
            control &= 0x1ff;
            h    = 0;
            htag = 0xff;
            if ((flags & 32)!=0)
                htag = (uint)(self.getBitLong());
            if ((flags & 64)==64)
            {
                result = new Internal.Ali(Internal.blR.Reference, 0);
                return result;
            }
            else if ((flags & 128)==128)
            {
                h = (uint)(self.getBitLong());
                result = new Internal.Ali(Internal.blR.TrueColor, h);
                return result;
            }
            if (control==256) {
                result = new Internal.Ali(Internal.blR.ByLayer, 256);
                return result;
            }
            else if (control==0) {
                result = new Internal.Ali(Internal.blR.ByBlock, 0);
                return result;
            }
            else
            {
                result = new Internal.Ali(Internal.blR.Indexed , control);
                return result;
            }
        }

        public bool getFull (
           ref byte[] pData
           , int bytesize
        )
        {
            IStream.ReadBuf( ref pData, (ulong)(bytesize));
            // The result depends on what Eof of the stream returns, so false is returned when the
            // stream is at its end; the bit shift after it runs only when it is not.
            if (IStream.Eof()) return false;
            if (BitOffset!=0) {
                int x2 = bytesize  - 1 ;
                for (int i = 0; i <= x2; i ++ ) {
                    byte tmp = pData[i];
                    // When not aligned the bytes are shifted by BitOffset across the held byte,
                    // the same as in getByte.
                    pData[i] = (byte)(Bit[0]<<BitOffset|tmp>>(8-BitOffset)) ;
                    Bit[0]   = tmp ;
                }
            }
            bool result = true ;
            return result;
        }

        public int getDataSize (
        )
        {
            // Bytes left between the stream position and SizeBits; this is used as a bound on
            // counts read from the data.
            int result = (int)((ulong)((SizeBits-IStream.getPos())));
            return result;
        }

        /*------------------------------------------------------------------------------
         * public properties
         *------------------------------------------------------------------------------
         */

        public rlS Stream{
            get {
                return IStream ;
            }
        }

        /*------------------------------------------------------------------------------
         * private fields
         *------------------------------------------------------------------------------
         */

        internal Internal.rlS IStream     ;
        internal ulong    SizeBits    ;
        internal byte[]   Bit         ;
        internal byte     BitOffset   ;

        internal Encoding suggestedEncoding ;
    }
}
