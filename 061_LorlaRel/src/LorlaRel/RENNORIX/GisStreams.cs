using System;
using System.IO;
using System.Text;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Base stream class, handling application specific informations
    /// </summary>
    public abstract class DRAROVEL_Stream : DRAROVEL_BaseStream
    {

        /// <summary>
        /// Internal code page
        /// </summary>
        internal int    FCodePage ;
        /// <summary>
        /// Internal fix codepage
        /// </summary>
        internal bool   FFixCodePage ;
        /// <summary>
        /// Internal read buffer
        /// </summary>
        internal byte[] FLineBuffer = new byte[16384] ;
        /// <summary>
        /// Internal Encoding
        /// </summary>
        internal System.Text.Encoding FEncoding = null ;
        /// <summary>
        /// Auto codepage switching
        /// </summary>
        internal int    FAutoCodePage     ;
        /// <summary>
        /// Internal Read event handler.
        /// </summary>
        internal DRAROVEL_ReadWriteEvent FOnRead = null ;
        /// <summary>
        /// Internal Write event handler.
        /// </summary>
        internal DRAROVEL_ReadWriteEvent FOnWrite = null ;

        /// <returns>true, if the end of the stream is reached</returns>
        public abstract bool Eof() ;

        /// <summary>
        /// Internal encoding switcher.
        /// </summary>
        /// <param name="_value">
        /// codepage
        /// </param>
        internal void setCodePage(int _value)
        {
            // A new encoding is created only when the code page changes, or when none exists yet.
            if( _value != CodePage || FEncoding == null )
            {
                if (FEncoding != null)
                {
                    object oTemp = FEncoding;
                    LorlaRel.RTL.__Global.FreeObject(ref oTemp);
                    FEncoding = (System.Text.Encoding)oTemp;
                }
                FCodePage = _value ;
                try
                {
                    // An unsupported code page, such as 0 from the constructors, falls back to the
                    // system code page.
                    FEncoding = System.Text.Encoding.GetEncoding(CodePage) ;
                }
                catch( System.Exception )
                {
                    FCodePage = __Global.GisSystemCodePage() ;
                    FEncoding = System.Text.Encoding.GetEncoding(FCodePage) ;
                }
                // Stores the code page the encoding actually reports, so CodePage reads back the
                // effective value.
                FCodePage = FEncoding.CodePage ;
            }
        }

        /// <summary>
        /// Internal automatic encoding switcher.
        /// </summary>
        internal void autoSwitchCodePage()
        {
            // Switching happens only when the code page is fixed and no automatic switch has been
            // made yet. After one switch, FAutoCodePage is nonzero and further calls return at
            // once.
            if( ( ! FixCodePage ) || (FAutoCodePage != 0)) return ;
            // Toggles between UTF-8 (65001) and the system code page. Other code pages are left
            // unchanged.
            if( CodePage == 65001 ) CodePage = __Global.GisSystemCodePage() ;
            else
            if( CodePage == __Global.GisSystemCodePage() ) CodePage = 65001 ;
            
            FAutoCodePage = CodePage ;
            // The recursive call returns immediately, because FAutoCodePage has just been set.
            autoSwitchCodePage() ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.doDestroy"/>
        /// </summary>
        protected internal override void doDestroy()
        {
            FLineBuffer = null ;
            if (FEncoding != null)
            {
                object oTemp = FEncoding;
                LorlaRel.RTL.__Global.FreeObject(ref oTemp);
                FEncoding = (System.Text.Encoding)oTemp;
            }
            base.doDestroy() ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_stream">
        /// file stream
        /// </param>
        /// <param name="_onread"> 
        /// event for flushing buffer
        /// </param>
        /// <param name="_onwrite">
        /// event for flushing buffer
        /// </param>
        public DRAROVEL_Stream( System.IO.Stream     _stream ,
                            DRAROVEL_ReadWriteEvent _onread  ,
                            DRAROVEL_ReadWriteEvent _onwrite
                          ) : base( _stream )
        {
            CodePage = 0 ;
            FOnRead = _onread ;
            FOnWrite = _onwrite ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_stream">
        /// file Stream instance
        /// </param>
        public DRAROVEL_Stream( System.IO.Stream _stream) : base( _stream )
        {
            CodePage = 0 ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_onread"> 
        /// event for flushing buffer
        /// </param>
        /// <param name="_onwrite">
        /// event for flushing buffer
        /// </param>
        public DRAROVEL_Stream( DRAROVEL_ReadWriteEvent _onread  ,
                            DRAROVEL_ReadWriteEvent _onwrite
                          )
        {
            CodePage = 0 ;
            FOnRead = _onread ;
            FOnWrite = _onwrite ;
            FFixCodePage = false ;
            FAutoCodePage = 0 ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_Stream()
        {
            CodePage = 0 ;
        }

        /// <summary>
        /// Apply the correct BOM order mark fo the currently used encoding (Unicode only)
        /// </summary>
        public void ApplyBom()
        {
            byte[] buf ;

            // BOM detection runs only at the start of a stream at least 2 bytes long.
            if( Position > 0 ) return ;
            if( this.Size() < 2 ) return ;

            // FCodePage is cleared directly, so the CodePage assignments below always rebuild the
            // encoding.
            FCodePage = 0 ;
            buf = new byte[3] ;
            ReadBytesCnt( buf, 3) ;
            // UTF-8 BOM: EF BB BF, 3 bytes.
            if( buf[0] == 0xEF && buf[1] == 0xBB && buf[2] == 0xBF)
            {
                CodePage = 65001 ;
                Position = 3 ;
                return ;
            }
            // Big-endian UTF-16 BOM FE FF selects 1201. Only 2 bytes are skipped, so the third
            // byte read is read again.
            if( buf[0] == 0xFE && buf[1] == 0xFF)
            {
                CodePage = 1201 ;
                Position = 2 ;
                return ;
            }
            if( buf[0] == 0xFF && buf[1] == 0xFE)
            {
                CodePage = 1200 ;
                Position = 2 ;
                return ;
            }
            // Without a BOM the stream rewinds to 0 and the code page stays at 0. That makes
            // ReadLine use the single-byte branch.
            Position = 0 ;
        }


        /// <summary>
        /// Read a text line. Line must be terminated by one of EOL, 0 or ^Z character.
        /// </summary>
        /// <returns>
        /// text line.
        /// </returns>
        public string ReadLine()
        {
            byte chr0 = 0, //first character 
                 chr1 = 0, //second character
                 chr2 = 0 ;//third character
            bool unic ;

  
            // A position of 0 triggers BOM detection before the first read.
            if( Position == 0 ) ApplyBom() ;

            int res = 0 ;
            switch (FCodePage)
            {
                // Little-endian UTF-16: a terminator is a code unit whose high byte is 0.
                case 1200 :
                    unic = false ;
                    while( ReadByte( ref chr0, 1) == 1 )
                    {
                        if( ReadByte( ref chr1, 1 ) != 1 ) break ;

                        if( chr1 == 0 )
                        {
                            if( chr0 == 0x0D )
                            {
                                // After CR, the next code unit is consumed only if it is LF 00.
                                // Otherwise the extra one or two bytes are pushed back.
                                if( ReadByte( ref chr2, 1 ) == 1 )
                                {
                                    if( ReadByte( ref chr1, 1 ) != 1 ) Position-- ;
                                    else
                                    if( ( chr2 != 0x0A ) || ( chr1 != 0 ) ) Position -= 2 ;
                                }
                                break ;
                            }
                            if( ( chr0 == 0x0A ) || ( chr0 == 0 ) || ( chr0 == 26 ) ) break ;
                        }
                        FLineBuffer[res++] = chr0 ;
                        FLineBuffer[res++] = chr1 ;
                        // Lines longer than the 16384-byte buffer are cut. The rest is returned by
                        // the next call.
                        if( res >= FLineBuffer.Length ) break ;
                    }
                    break ;
                // Big-endian UTF-16 mirrors the 1200 branch, with the zero byte first.
                case 1201 :
                    unic = false ;
                    while( ReadByte( ref chr0, 1 ) == 1 )
                    {
                        if( ReadByte( ref chr1, 1 ) != 1 ) break ;

                        if( chr0 == 0 )
                        {
                            if( chr1 == 0x0D )
                            {
                                if( ReadByte( ref chr0, 1 ) == 1 )
                                {
                                    if( ReadByte( ref chr2, 1 ) != 1 ) Position-- ;
                                    else
                                    if( ( chr0 != 0 ) || ( chr2 != 0x0A ) ) Position -= 2 ;
                                }
                                break ;
                            }
                            if( ( chr1 == 0x0A ) || ( chr1 == 0 ) || ( chr1 == 26 ) ) break ;
                        }
                        FLineBuffer[res++] = chr0 ;
                        FLineBuffer[res++] = chr1 ;
                        if( res >= FLineBuffer.Length ) break ;
                    }
                    break ;
                default:
                    // unic means pure 7-bit ASCII. Any byte above 127 routes decoding through
                    // FEncoding.
                    unic = true ;
                    while( ReadByte( ref chr2, 1 ) == 1 )
                    {
                        if( chr2 == 0x0D )
                        {
                            // Consumes CR LF as one terminator. A lone CR pushes back the byte
                            // that follows it.
                            if( ReadByte( ref chr2, 1) ==1)
                              if( chr2 != 0x0A) Position-- ;
                            break ;
                        }
                        if( ( chr2 == 0x0A ) || ( chr2 == 0 ) || ( chr2 == 26 ) ) break ;
                        if( chr2 > 127 ) unic = false ;
                        FLineBuffer[res] = chr2 ;
                        res++ ;
                        if (res >= FLineBuffer.Length) break ;
                    }
                    break ;
            }

            if( res > 0 )
            {
                if( unic )
                    return LorlaRel.RTL.__Global.ConvertAnsiString( FLineBuffer, res) ;
                else
                {
                    try
                    {
                        return FEncoding.GetString( FLineBuffer, 0, res) ;
                    }
                    catch
                    {
                        // A decode failure switches between UTF-8 and the system code page once,
                        // then retries. A second failure propagates.
                        autoSwitchCodePage() ;
                        return FEncoding.GetString( FLineBuffer, 0, res) ;
                    }
                } 
            }
            else
                return "" ;
        }

        /// <summary>
        /// Read whitespace delimited token. Reading stops at ^Z character.
        /// </summary>
        /// <returns>
        /// text token.
        /// </returns>
        public string ReadToken()
        {
            byte chr0 = 0, //first character 
                 chr1 = 0, //second character
                 chr2 = 0 ;//third character
            bool unic ;

            if( Position == 0 ) ApplyBom() ;

            int res = 0 ;
            switch (FCodePage)
            {
                case 1200 :
                    unic = false ;
                    while( ReadByte( ref chr1, 1 ) == 1 )
                    {
                        if( ReadByte( ref chr2, 1 ) != 1 ) break ;

                        if( chr2 == 0 )
                        {
                            // ^Z (26) ends reading even before any token text.
                            if( chr1 == 26 ) break ;
                            // Tab, space, CR, LF and NUL separate tokens. Leading separators are
                            // skipped, and the first one after token text ends the token and is
                            // consumed.
                            if( ( chr1 == 9    ) || ( chr1 == 32   ) ||
                                ( chr1 == 0x0A ) || ( chr1 == 0x0D ) ||
                                ( chr1 == 0    )
                              )
                            {
                                if (res > 0) break ;
                                continue ;
                            }
                        }
                        FLineBuffer[res++] = chr1 ;
                        FLineBuffer[res++] = chr2 ;
                        if( res >= FLineBuffer.Length ) break ;
                    }
                    break ;
                case 1201 :
                    unic = false ;
                    while( ReadByte( ref chr0, 1 ) == 1 )
                    {
                        if( ReadByte( ref chr2, 1 ) != 1 ) break ;

                        if( chr0 == 0 )
                        {
                            if( chr2 == 26 ) break ;
                            if( ( chr2 == 9    ) || ( chr2 == 32   ) ||
                                ( chr2 == 0x0A ) || ( chr2 == 0x0D ) ||
                                ( chr2 == 0    )
                              )
                            {
                                if (res > 0) break ;
                                continue ;
                            }
                        }
                        FLineBuffer[res++] = chr0 ;
                        FLineBuffer[res++] = chr2 ;
                        if( res >= FLineBuffer.Length ) break ;
                    }
                    break ;
                default:
                    unic = true ;
                    while( ReadByte( ref chr0, 1 ) == 1 )
                    {
                        if( chr0 == 26 ) break ;
                        if( ( chr0 == 9    ) || ( chr0 == 32   ) ||
                            ( chr0 == 0x0A ) || ( chr0 == 0x0D ) ||
                            ( chr0 == 0    )
                          )
                        {
                            if (res > 0) break ;
                            continue ;
                        }

                        if( chr0 > 127 ) unic = false ;
                        FLineBuffer[res] = chr0 ;
                        res++ ;
                        if (res >= FLineBuffer.Length) break ;
                    }
                    break ;
            }

            if( res > 0 )
            {
                if( unic )
                    return LorlaRel.RTL.__Global.ConvertAnsiString( FLineBuffer, res) ;
                else
                {
                    try
                    {
                        return FEncoding.GetString( FLineBuffer, 0, res) ;
                    }
                    catch
                    {
                        autoSwitchCodePage() ;
                        return FEncoding.GetString( FLineBuffer, 0, res) ;
                    }
                } 
            }
            else
                return "" ;
        }

        /// <summary>
        /// Write a text line.
        /// It will be terminated by EOL.
        /// </summary>
        /// <param name="_buf">
        /// text
        /// </param>
        /// <returns>
        /// number of bytes successfully writen
        /// </returns>
        public int WriteLine(string _buf)
        {
            byte[] buf ;
            // Line endings are always CR LF, encoded with the stream's encoding.
            buf = FEncoding.GetBytes( _buf + "\r\n" ) ;
            WriteBytes( buf ) ;
            return buf != null ? buf.Length : 0 ;
        }

        /// <summary>
        /// Read a pascal string (len followed by string).
        /// </summary>
        /// <param name="_buf">
        /// string read
        /// </param>
        /// <param name="_count">
        /// number of chars to read (without len value)
        /// </param>
        /// <returns>
        /// number of bytes successfully read
        /// </returns>
        public int ReadString(ref string _buf, int _count)
        {
            byte[] buf;
            int c;

            if( Position == 0 ) ApplyBom() ;

            // A negative _count throws here, when the array is allocated, before the guard below.
            buf = new byte[_count];
            if (_count > 0)
                c = ReadBytesCnt(buf, _count);
            else
                c = 0;
            if (c > 0) {
                try {
                    _buf = FEncoding.GetString(buf, 0, c) ;
                } catch {
                    autoSwitchCodePage() ;
                    _buf = FEncoding.GetString(buf, 0, c) ;
                }
            } else {
                _buf = "" ;
            }
            return c ;
        }

        /// <summary>
        /// Read a pascal string (len followed by string).
        /// </summary>
        /// <param name="_count">
        /// number of chars to read (without len value)
        /// </param>
        /// <returns>
        /// string read
        /// </returns>
        public string ReadString(int _count)
        {
            byte[] buf;
            int c;

            if( Position == 0 ) ApplyBom() ;

            buf = new byte[_count];
            // Unlike the ref overload, _count is not checked. A value of 0 gives an empty string.
            c = ReadBytesCnt(buf, _count);
            if (c > 0) {
                try {
                    return FEncoding.GetString(buf, 0, c) ;
                } catch {
                    autoSwitchCodePage() ;
                    return FEncoding.GetString( buf, 0, c) ;
                }
            } else {
                return "" ;
            }
        }

        /// <summary>
        /// Read a pascal string (len followed by string).
        /// </summary>
        /// <param name="_buf">
        /// string read
        /// </param>
        /// <param name="_count">
        /// number of chars to read (without len value)
        /// </param>
        /// <returns>
        /// number of bytes successfully read
        /// </returns>
        public int ReadAsciiString(ref string _buf, int _count)
        {
            byte[] buf;
            int c;

            if( Position == 0 ) ApplyBom() ;

            buf = new byte[_count];
            if (_count > 0)
                c = ReadBytesCnt(buf, _count);
            else
                c = 0;
            if (c > 0)
                _buf = LorlaRel.RTL.__Global.ConvertAnsiString(buf, c);
            else
                _buf = "";
            return c;
        }

        /// <summary>
        /// Read a pascal string (len followed by string).
        /// </summary>
        /// <param name="_count">
        /// number of chars to read (without len value)
        /// </param>
        /// <returns>
        /// string read
        /// </returns>
        public string ReadAsciiString(int _count)
        {
            byte[] buf;
            int c;

            if( Position == 0 ) ApplyBom() ;

            buf = new byte[_count];
            c = ReadBytesCnt(buf, _count);
            if (c > 0)
                return LorlaRel.RTL.__Global.ConvertAnsiString(buf, c);
            else
                return "";
        }

        /// <summary>
        /// Write a pascal string (len followed by string).
        /// </summary>
        /// <param name="_buf">
        /// string to write
        /// </param>
        /// <returns>
        /// number of bytes successfully written
        /// </returns>
        public int WriteString(string _buf)
        {
            byte[] buf;
            // Null or empty strings write nothing and return 0.
            if (_buf == null || _buf.Length <= 0)
                return 0 ;

            buf = FEncoding.GetBytes(_buf) ;
            WriteBytes(buf);

            return  buf != null ? buf.Length : 0 ;
        }

        /// <summary>
        /// Write a pascal string (len followed by string).
        /// </summary>
        /// <param name="_buf">
        /// string to write
        /// </param>
        /// <param name="_count">
        /// number of chars to write (without len value)
        /// </param>
        /// <returns>
        /// number of bytes successfully written
        /// </returns>
        public int WriteStringCnt(string _buf, int _count)
        {
            byte[] buf;
            byte[] data;
            int    i;

            if (_count <= 0)
                return 0 ;

            // Output is exactly _count bytes. Encoded bytes beyond _count are cut off, possibly in
            // the middle of a multibyte character.
            buf = new byte[_count];
            data = FEncoding.GetBytes(_buf) ;

            for( i = 0; i < _count; i++ )
            {
                // Short data is padded with spaces, and embedded zero bytes are also written as
                // spaces.
                if( (i >= (data != null ? data.Length : 0)) || (data[i] == 0) )
                    buf[i] = 32 ;
                else
                    buf[i] = data[i] ;
            }
            WriteBytes(buf);
            return buf != null ? buf.Length : 0 ;
        }


        /// <summary>
        /// Write pascal string (len followed by string).
        /// </summary>
        /// <param name="_buf">
        /// string to write
        /// </param>
        /// <param name="_count">
        /// number of chars to write (without len value)
        /// </param>
        /// <returns>
        /// number of bytes successfully written
        /// </returns>
        public int WriteVarAsString(object _buf, int _count)
        {
            byte[] buf;
            byte[] data;
            int    i;

            if (_count <= 0)
                return 0 ;

            buf = new byte[_count];
            // A null value writes _count spaces.
            if( _buf != null )
                data = FEncoding.GetBytes( _buf.ToString() ) ;
            else
                data = null ;

            for( i = 0; i < _count; i++ )
            {
                if( (i >= (data != null ? data.Length : 0)) || (data[i] == 0) )
                    buf[i] = 32 ;
                else
                    buf[i] = data[i] ;
            }
            WriteBytes(buf);
            return _count ;
        }

        /// <summary>
        /// Read exactly _count chars.
        /// If the file does not contains enough chars,
        /// it will read the rest and return actually read number of 
        /// chars.
        /// </summary>
        /// <param name="_buf">
        /// byte buffer
        /// </param>
        /// <param name="_count">
        /// number of bytes to read
        /// </param>
        /// <returns>
        /// number of bytes successfully read
        /// </returns>
        public int ReadBytesCnt(byte[] _buf, int _count)
        {
            return Read(_buf, _count) ;
        }

        /// <summary>
        /// Read exactly _count chars.
        /// If the file does not contains enough chars,
        /// it will read the rest and return actually read number of 
        /// chars. It will adjust allocated array length if required.
        /// Use it only when byte array is limited to Integer.MaxValue lenght.
        /// </summary>
        /// <param name="_buf">
        /// byte buffer
        /// </param>
        /// <param name="_count">
        /// number of bytes to read
        /// </param>
        /// <param name="_offset">
        /// offset
        /// </param>
        /// <returns>
        /// number of bytes successfully read
        /// </returns>
        public int ReadBytesCnt(ref byte[] _buf, int _count, int _offset)
        {
            byte[] tmp = null ;
            // Reads into a fresh array, then copies _count bytes even when fewer were read. The
            // extra bytes come out as zeros.
            int r  = ReadBytesSafe( ref tmp, _count) ;
            System.Buffer.BlockCopy( tmp, 0, _buf , _offset, _count) ;
            return r ;
        }

        /// <summary>
        /// Read exactly _count chars.
        /// If the file does not contains enough chars,
        /// it will read the rest and return actually read number of 
        /// chars. It will adjust allocated byte array buffer length
        /// if required. 
        /// </summary>
        /// <param name="_buf">
        /// byte buffer
        /// </param>
        /// <param name="_count">
        /// number of bytes to read
        /// </param>
        /// <returns>
        /// number of bytes successfully read
        /// </returns>
        public int ReadBytesSafe(ref byte[] _buf, int _count)
        {
            _buf = new byte[_count] ;
            return Read(_buf, _count) ;
        }

        /// <summary>
        /// Write buffer.
        /// </summary>
        /// <param name="_buf">
        /// byte buffer
        /// </param>
        public void WriteBytes(byte[] _buf)
        {
            WriteBuffer(_buf,  _buf != null ? _buf.Length : 0 ) ;
        }

        /// <summary>
        /// Write buffer.
        /// </summary>
        /// <param name="_buf">
        /// byte buffer
        /// </param>
        /// <param name="_count">
        /// number of bytes to write
        /// </param>
        public void WriteBytesCnt(byte[] _buf, int _count)
        {
            // The count is clamped to the array length, and a null array writes 0 bytes.
            WriteBuffer(_buf, Math.Min(_buf != null ? _buf.Length : 0 , _count) );
        }

        /// <summary>
        /// Current code page of the stream.
        /// </summary>
        public int CodePage
        {
            get
            {
                return FCodePage ;
            }
            set
            {
                setCodePage( value ) ;
            }
        } // CodePage

        /// <summary>
        /// Fix codepage setup.
        /// </summary>
        public bool FixCodePage
        {
            get
            {
                return FFixCodePage ;
            }
            set
            {
                FFixCodePage = value ;
            }
        } // FixCodePage
    } // DRAROVEL_Stream

    /// <summary>
    /// Application memory stream used for R/W memory operations
    /// </summary>
    public class DRAROVEL_MemoryStream : DRAROVEL_Stream
    {
        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanRead"/>
        /// </summary>
        protected internal override bool fget_CanRead()
        {
            return FStream.CanRead ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanSeek"/>
        /// </summary>
        protected internal override bool fget_CanSeek()
        {
            return FStream.CanSeek ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanWrite"/>
        /// </summary>
        protected internal override bool fget_CanWrite()
        {
            return FStream.CanWrite ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_Length"/>
        /// </summary>
        protected internal override long fget_Length()
        {
            return FStream.Length  ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_Position"/>
        /// </summary>
        protected internal override long fget_Position()
        {
            return FStream.Position ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fset_Position"/>
        /// </summary>
        protected internal override void fset_Position( long _i )
        {
            FStream.Position = _i ;
        }

        /// <summary>
        /// Get internal byte buffer.
        /// </summary>
        /// <returns>
        /// byte buffer
        /// </returns>
        internal byte[] getMemory()
        {
            // Returns the whole underlying buffer, which can be longer than Length. This only
            // works when FStream is a MemoryStream.
            return ( FStream as System.IO.MemoryStream ).GetBuffer() ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.doDestroy"/>
        /// </summary>
        protected internal override void doDestroy()
        {
            base.doDestroy() ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_MemoryStream() : base()
        {
            FStream = new System.IO.MemoryStream() ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_stream">
        /// file Stream instance
        /// </param>
        public DRAROVEL_MemoryStream( System.IO.Stream _stream ) : 
               base( _stream )
        {
        }

        /// <returns>true, if the end of the stream is reached</returns>
        public override bool Eof()
        {
            return FStream.Position >= FStream.Length ; 
        }

        /// <summary>
        /// Sets the position. 
        /// </summary>
        /// <param name="_offset">
        /// position offset
        /// </param>
        /// <param name="_origin">
        /// SeekOrigin
        /// </param>
        /// <returns>
        /// new position
        /// </returns>
        public override long Seek( long _offset , System.IO.SeekOrigin _origin )
        {
            return FStream.Seek( _offset , _origin ) ;
        }

        /// <summary>
        /// Sets the length of the stream.  
        /// </summary>
        /// <param name="_value">length</param> 
        public override void SetLength( long _value )
        {
            FStream.SetLength( _value ) ;
        }

        /// <summary>
        /// Reads a sequence of bytes.
        /// </summary>
        /// <param name="_buffer">byte buffer to read</param>
        /// <param name="_offset">offset</param>
        /// <param name="_count">number of bytes to read</param>
        /// <returns>number of bytes successfully read</returns>
        public override int Read( byte[] _buffer, int _offset, int _count )
        {
            return FStream.Read(_buffer, _offset, _count);
        }

        /// <summary>
        /// Writes a sequence of bytes. 
        /// </summary>
        /// <param name="_buffer">bytes to write</param>
        /// <param name="_offset">offset</param>
        /// <param name="_count">number of bytes to write</param>
        public override void Write(byte[] _buffer, int _offset, int _count)
        {
            FStream.Write(_buffer, _offset, _count) ;
        }

        /// <summary>
        /// Write unsaved data to stream.
        /// </summary>
        public override void Flush()
        {
            FStream.Flush() ;
        }

        /// <summary>
        /// Clears the stream
        /// </summary>
        public void Clear()
        {
            // use dispose to release inner buffer
            FStream.Dispose() ; 
            FStream = new System.IO.MemoryStream() ;
        }

        /// <summary>
        /// Save to stream.
        /// </summary>
        /// <param name="_stream">
        /// stream instance
        /// </param>
        public void SaveToStream( DRAROVEL_MemoryStream _stream )
        {
            long size;

            size = this.fget_Length();
            // Only Length bytes are copied from the possibly larger internal buffer. The cast to
            // int limits this to 2 GB.
            if( size != 0 ) _stream.WriteBuffer( this.Memory, (int)size );
        }

        /// <summary>
        /// Internal byte array
        /// </summary>
        public System.Byte[] Memory
        {
            get
            {
                return getMemory() ;
            }
        }
    } // DRAROVEL_MemoryStream

    /// <summary>
    /// Application file stream used for R/W file operations
    /// </summary>
    public class DRAROVEL_FileStream : DRAROVEL_Stream
    {
        /// <summary>
        /// Internal Name
        /// </summary>
        internal string FName ;
        /// <summary>
        /// Internal access mode
        /// </summary>
        internal int    FMode ;
        /// <summary>
        /// Internal PatrolRead value.
        /// </summary>
        internal bool   FPatrolRead ;

        /// <summary>
        /// Internal PatrolRead setter.
        /// </summary>
        /// <param name="_value">
        /// Value
        /// </param>
        internal void setPatrolRead(bool  _value)
        {
            // Repeating the same value is a no-op, so each Fqe call is matched by exactly one tqi
            // call.
            if( FPatrolRead == _value ) return ;
            FPatrolRead = _value ;
            if (_value)
                __Global.Fqe(FName) ;
            else
                __Global.tqi(FName) ;
        }

        /// <summary>
        /// Internal mode converter.
        /// </summary>
        /// <param name="_mode">
        /// mode
        /// </param>
        /// <param name="_fmode">
        /// file mode
        /// </param>
        /// <param name="_access">
        /// file access
        /// </param>
        /// <param name="_share">
        /// shared
        /// </param>
        internal void getFileParams(uint _mode, out FileMode _fmode, out FileAccess _access, 
                            out FileShare _share
                          )
        {
            // The low nibble plus the high byte select the open mode. 0xFF00 is open-or-create
            // with read/write, 1 truncates for writing, 2 opens for read/write, and anything else
            // opens read-only.
            switch( (_mode & 0xFF0F) )
            {
                case 0xFF00 : _fmode  = FileMode.OpenOrCreate ;
                              _access = FileAccess.ReadWrite  ;
                              break ;
                case 0x0001 : _fmode  = FileMode.Truncate ;
                              _access = FileAccess.Write  ;
                              break ;
                case 0x0000 : _fmode  = FileMode.Open ;
                              _access = FileAccess.Read ;
                              break ;
                case 0x0002 : _fmode  = FileMode.Open ;
                              _access = FileAccess.ReadWrite ;
                              break ;
                default     :
                              _fmode  = FileMode.Open ;
                              _access = FileAccess.Read ;
                              break ;
            }

             // Bits 0x10 to 0x40 select sharing. Any other value means no sharing.
             switch( (_mode & 0x0F0) )
             {
                 case 0x0010 : _share = System.IO.FileShare.None ;
                               break ;
                 case 0x0020 : _share = System.IO.FileShare.Read ;
                               break ;
                 case 0x0030 : _share = System.IO.FileShare.Write ;
                               break ;
                 case 0x0040 : _share = System.IO.FileShare.ReadWrite ;
                               break ;
                 default     : _share = System.IO.FileShare.None ;
                               break ;
            }
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanRead"/>
        /// </summary>
        protected internal override bool fget_CanRead()
        {
            return FStream.CanRead ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanSeek"/>
        /// </summary>
        protected internal override bool fget_CanSeek()
        {
            return FStream.CanSeek ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanWrite"/>
        /// </summary>
        protected internal override bool fget_CanWrite()
        {
            return FStream.CanWrite ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_Length"/>
        /// </summary>
        protected internal override long fget_Length()
        {
            return FStream.Length  ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_Position"/>
        /// </summary>
        protected internal override long fget_Position()
        {
            return FStream.Position ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fset_Position"/>
        /// </summary>
        protected internal override void fset_Position( long _i )
        {
            FStream.Position = _i ;
        }
        

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_name">
        /// file path
        /// </param>
        /// <param name="_mode">
        /// file open mode
        /// </param>
        public DRAROVEL_FileStream( string _name, uint _mode ) : base( )
        {
            var mode   = new System.IO.FileMode();
            var access = new System.IO.FileAccess();
            var share  = new System.IO.FileShare();

            FName = _name;
            // With no share bits given, the mode defaults to 0x40, which shares both read and
            // write.
            if ((_mode & 0x10u) == 0x0u && (_mode & 0x20u) == 0x0u && (_mode & 0x30u) == 0x0u && (_mode & 0x40u) == 0x0u)
                FMode = (int)(_mode | 0x40u);
            else
                FMode = (int)_mode;
            FPatrolRead = false;

            getFileParams((uint)FMode, out mode, out access, out share);
            FStream = new System.IO.FileStream(_name, mode, access, share);
        }

        /// <summary>
        /// Sets the position. 
        /// </summary>
        /// <param name="_offset">
        /// position offset
        /// </param>
        /// <param name="_origin">
        /// SeekOrigin
        /// </param>
        /// <returns>
        /// new position
        /// </returns>
        public override long Seek( long _offset , System.IO.SeekOrigin _origin )
        {
            return FStream.Seek( _offset , _origin ) ;
        }

        /// <summary>
        /// Sets the length of the stream.  
        /// </summary>
        /// <param name="_value">length</param> 
        public override void SetLength( long _value )
        {
            FStream.SetLength( _value ) ;
        }

        /// <summary>
        /// Reads a sequence of bytes.
        /// </summary>
        /// <param name="_buffer">byte buffer to read</param>
        /// <param name="_offset">offset</param>
        /// <param name="_count">number of bytes to read</param>
        /// <returns>number of bytes successfully read</returns>
        public override int Read(byte[] _buffer, int _offset, int _count)
        {
            return FStream.Read(_buffer, _offset, _count) ;
        }

        /// <summary>
        /// Writes a sequence of bytes. 
        /// </summary>
        /// <param name="_buffer">bytes to write</param>
        /// <param name="_offset">offset</param>
        /// <param name="_count">number of bytes to write</param>
        public override void Write(byte[] _buffer, int _offset, int _count)
        {
            FStream.Write(_buffer, _offset, _count) ;
        }

        /// <summary>
        /// Write unsaved data to stream.
        /// </summary>
        public override void Flush()
        {
            FStream.Flush() ;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.doDestroy"/>
        /// </summary>
        protected internal override void doDestroy()
        {
            // Turns off an active PatrolRead before the stream is destroyed.
            if( FPatrolRead )
               {
                   FPatrolRead = false ;
                   __Global.tqi(FName) ;
               }

            base.doDestroy() ;
        }

        /// <returns>true, if the end of the stream is reached</returns>
        public override bool Eof()
        {
            return FStream.Position >= FStream.Length ; 
        }

        /// <summary>
        /// Get or set file size.
        /// </summary>
        public long Size
        {
            get
            {
                return fget_Length() ;
            }
            set
            {
                SetLength(value) ;
            }
        } // Size

        /// <summary>
        /// Get or Set PatrolRead value.
        /// </summary>
        public bool PatrolRead
        {
            get
            {
                return FPatrolRead ;
            }
            set
            {
                setPatrolRead(value) ;
            }
        } // PatrolRead
    } // DRAROVEL_FileStream

    /// <summary>
    /// Buffered stream class
    /// </summary>
    public class DRAROVEL_BufferedStream : DRAROVEL_Stream
    {
        /// <summary>
        /// File position locator
        /// </summary>
        internal long FFilePos;
        /// <summary>
        /// Physical file length
        /// </summary>
        internal long FFileSize;
        /// <summary>
        /// Name of a locked file;
        /// </summary>
        internal string FLockedName;
        /// <summary>
        /// Position after the last write
        /// </summary>
        internal long FLastWritePos;
        /// <summary>
        /// Index of the current postion.
        /// </summary>
        internal int FBufPos;
        /// <summary>
        /// Short buffer length.
        /// </summary>
        internal int FBufLen;
        /// <summary>
        /// Buffer memory
        /// </summary>
        internal byte[] FReadBuf;
        /// <summary>
        /// Write/append buffer
        /// </summary>
        internal byte[] FWriteBuf;
        /// <summary>
        /// Writed buffer length
        /// </summary>
        internal int FWriteLen;

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanRead"/>
        /// </summary>
        protected internal override bool fget_CanRead()
        {
            return FStream.CanRead;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanSeek"/>
        /// </summary>
        protected internal override bool fget_CanSeek()
        {
            return FStream.CanSeek;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_CanWrite"/>
        /// </summary>
        protected internal override bool fget_CanWrite()
        {
            return FStream.CanWrite;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_Length"/>
        /// </summary>
        protected internal override long fget_Length()
        {
            return FStream.Length;
        }

        /// <summary>
        /// Sets the length of the stream. 
        /// </summary>
        /// <param name="_value">length</param> 
        public override void SetLength(long _value)
        {
            flushWriteBuffer();
            FStream.SetLength(_value);
            FFileSize = _value;
        }

        /// <summary>
        /// Flush the underlying stream.
        /// </summary>
        public override void Flush()
        {
            FStream.Flush();
        }

        /// <summary>
        /// Internal flushing the write buffer.
        /// </summary>
        internal void flushWriteBuffer()
        {
            if (FWriteLen > 0)
            {
                // Writes at the stream's current physical position and resets the read window,
                // because the buffered read data no longer matches the file.
                FStream.Write(FWriteBuf, 0, FWriteLen);
                FBufPos = 0;
                FBufLen = 0;
                FWriteLen = 0;
            }
        }

        /// <summary>
        /// Internal write buffer.
        /// </summary>
        /// <param name="_buf">
        /// array
        /// </param>
        /// <param name="_offset">
        /// offset
        /// </param>
        /// <param name="_count">
        /// count
        /// </param>
        /// <returns>
        /// number of written bytes
        /// </returns>
        internal int appendToWriteBuffer(byte[] _buf, int _offset, int _count)
        {
            int count, //first part
                len, //second part
                res; //result
            byte[] aa;

            if (_count <= 0)
                return 0;
            res = _count;

            aa = _buf;

            // Writes longer than about 21845 bytes (32768 / 1.5) skip the buffer. Pending data is
            // flushed first so bytes reach the stream in order.
            if (_count > 32768 / 1.5)
            {
                flushWriteBuffer();
                FStream.Write(_buf, _offset, _count);
                return res;
            }

            // The first chunk fills at most the free space in the 32768-byte buffer. A full buffer
            // is flushed right away.
            count = RTL.__Global.Min(_count, 32768 - FWriteLen);
            __Global.fqQ(aa, _offset, this.FWriteBuf, FWriteLen, count);
            FWriteLen += count;
            if (FWriteLen == 32768) flushWriteBuffer();

            len = _count - count;
            if (len <= 0)
                return res;

            // The remainder goes after the flush. Because large writes bypassed the buffer
            // earlier, the remainder fits within 32768.
            __Global.fqQ( aa, _offset + count, this.FWriteBuf,  FWriteLen, len);
            FWriteLen += len;

            if (FWriteLen == 32768) flushWriteBuffer();

            return res;
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fget_Position"/>
        /// </summary>
        protected internal override long fget_Position()
        {
            // The logical position trails the physical file offset by the bytes still unread in
            // the buffer. For example, FFilePos 40000, FBufLen 32768 and FBufPos 100 give 40000 -
            // 32668 = 7332.
            return FFilePos - (FBufLen - FBufPos);
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.fset_Position"/>
        /// </summary>
        protected internal override void fset_Position(long _value)
        {
            Seek(_value, System.IO.SeekOrigin.Begin);
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.SetSize"/>
        /// Sets the length of the stream. Valid only for seekable streams.
        /// </summary>
        /// <param name="_value">length</param>
        protected internal void SetSize(long _value)
        {
        }

        /// <summary>
        /// Called form constructors. Should not be used directly by the user.
        /// </summary>
        /// <param name="_stream">
        /// file stream
        /// </param>
        /// <param name="_onread"> 
        /// event for flushing buffer
        /// </param>
        /// <param name="_onwrite">
        /// event for flushing buffer
        /// </param>
        protected internal void doCreate(System.IO.Stream _stream, DRAROVEL_ReadWriteEvent _onread = null, DRAROVEL_ReadWriteEvent _onwrite = null)
        {
            // -1 marks the position and size as unknown when no stream is given.
            FFilePos = -1 ;
            FLastWritePos = -1 ;
            FFileSize = -1 ;
            FLockedName = "" ;
            FBufPos = 0 ;
            FBufLen = 0 ;
            FReadBuf = null ;
            FWriteBuf = null ;
            if( _stream != null )
            {
                this.FFilePos = _stream.Position ;
                // Starts from the stream's current position and size. The buffered position and
                // Eof are computed from these values.
                this.FFileSize = _stream.Size() ;
            }
        }

        /// <summary>
        /// <see cref="LorlaRel.RTL.DRAROVEL_BaseStream.doDestroy"/>
        /// </summary>
        protected internal override void doDestroy()
        {
            FReadBuf = null ;
            FWriteBuf = null ;
            base.doDestroy() ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_stream">
        /// file stream
        /// </param>
        /// <param name="_onread"> 
        /// event for flushing buffer
        /// </param>
        /// <param name="_onwrite">
        /// event for flushing buffer
        /// </param>
        public DRAROVEL_BufferedStream(System.IO.Stream _stream,
                                   DRAROVEL_ReadWriteEvent _onread,
                                   DRAROVEL_ReadWriteEvent _onwrite
                          ) : base(_stream, _onread, _onwrite)
        {
            this.doCreate(_stream, _onread, _onwrite);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_stream">
        /// file Stream instance
        /// </param>
        public DRAROVEL_BufferedStream(System.IO.Stream _stream)
                : base(_stream)
        {
            this.doCreate(_stream);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_onread"> 
        /// event for flushing buffer
        /// </param>
        /// <param name="_onwrite">
        /// event for flushing buffer
        /// </param>
        public DRAROVEL_BufferedStream(DRAROVEL_ReadWriteEvent _onread,
                                   DRAROVEL_ReadWriteEvent _onwrite
                          ) : base(_onread, _onwrite)
        {
        }

        /// <summary>
        /// Constructor with no file name for STDIO.
        /// </summary>
        public DRAROVEL_BufferedStream() : base()
        {
        }

        /// <summary>
        /// Reads a sequence of bytes.
        /// </summary>
        /// <param name="_buffer">byte buffer to read</param>
        /// <param name="_offset">offset</param>
        /// <param name="_count">number of bytes to read</param>
        /// <returns>number of bytes successfully read</returns>
        public override int Read(byte[] _buffer, int _offset, int _count)
        {
            byte[] aaBufArr;
            int iCntArg;   // remaining number of bytes
            int iElemWr;   // number of array elements to be copied
            int iElemRd;   // destination index
            int Result;    // return value
            long lPos = 0;

            if (FReadBuf == null)
                FReadBuf = new byte[32768];

            // Pending writes must reach the stream before reading, or the read would miss them.
            if (FWriteLen > 0)
               flushWriteBuffer() ;

            // reset last write position
            FLastWritePos = 0;

            if( FOnRead != null ) lPos = fget_Position() ;

            Result = 0;
            // Single-byte reads, which ReadLine and ReadToken use for every byte, are served
            // straight from the buffer.
            if (_count == 1)
            {
                if ((FBufPos == FBufLen) && !fillReadBuffer())
                    return Result;
                _buffer[_offset] = FReadBuf[FBufPos];
                FBufPos++;
                Result = _count;
            }
            else if (_count >= 32768)
            {
                // Reads of 32768 bytes or more bypass the buffer. The physical stream is first
                // aligned to the logical position, then the position is resynced and the buffer is
                // dropped.
                lPos = Position ;
                FStream.Position = lPos ;
                Result = FStream.Read(_buffer, _offset, _count);
                Position = FStream.Position ;
                FBufPos = 0;
                FBufLen = 0;
            }
            else
            {
                aaBufArr = _buffer;
                iElemRd = _offset;
                iCntArg = _count;
                if( FOnRead != null ) lPos = fget_Position() ;
                while (iCntArg > 0)
                {
                    // An empty buffer is refilled. At end of data, this returns the partial count
                    // read so far.
                    if ((FBufPos == FBufLen) && !fillReadBuffer())
                        return Result;
                    iElemWr = FBufLen - FBufPos;
                    if (iElemWr > iCntArg)
                        iElemWr = iCntArg;
                    __Global.fqQ(FReadBuf, FBufPos, aaBufArr, iElemRd, iElemWr);
                    FBufPos = FBufPos + iElemWr;
                    iElemRd = iElemRd + iElemWr;
                    iCntArg = iCntArg - iElemWr;
                    Result = Result + iElemWr;
                }
            }
            // Notifies the handler with the logical position from before the read. That position
            // is truncated to int.
            if (FOnRead != null) 
                FOnRead(this, new DRAROVEL_ReadWriteEventArgs((int)lPos, _buffer, Result)) ;

            return Result;
        }

        /// <summary>
        /// Writes a sequence of bytes. 
        /// </summary>
        /// <param name="_buffer">bytes to write</param>
        /// <param name="_offset">offset</param>
        /// <param name="_count">number of bytes to write</param>
        public override void Write(byte[] _buffer, int _offset, int _count)
        {
            byte[] buf, bptr;
            int count;

            if (FWriteBuf == null)
                FWriteBuf = new byte[32768];

            // Any buffered read data is discarded on write, so a later read refills from the file.
            if (FBufLen > 0)
            {
                FFilePos = fget_Position();
                FLastWritePos = -1;
            }
            FBufPos = 0;
            FBufLen = 0;

            // A read or seek since the last write can leave the physical stream elsewhere. Writes
            // resume at the logical file position.
            if (FFilePos != FLastWritePos)
                FStream.Position = FFilePos;

            if (FOnWrite != null)
            {
                // The handler receives a copy, and the copy is what gets buffered. Changes the
                // handler makes to it are written.
                buf = new byte[_count];
                try
                {
                    bptr = _buffer;
                    __Global.fqQ(bptr, _offset, buf, 0, _count);
                    FOnWrite(this, new DRAROVEL_ReadWriteEventArgs((int)FFilePos, buf, _count));

                    count = appendToWriteBuffer(buf, 0, _count);
                }
                finally
                {
                    buf = null;
                }
            }
            else
            {
                count = appendToWriteBuffer(_buffer, _offset, _count);
            }

            // FFileSize is tracked here, not read back from the stream. Size and Eof depend on
            // this update happening on every write.
            if (FFilePos + count > FFileSize) FFileSize = FFilePos + count;

            FFilePos += count;
            // Remembers where the stream stands after this write, so a following write can skip
            // the repositioning.
            FLastWritePos = FFilePos;
        }

        /// <summary>
        /// Sets the position. The buffer is flushed.
        /// </summary>
        /// <param name="_offset">
        /// position offset
        /// </param>
        /// <param name="_origin">
        /// SeekOrigin
        /// </param>
        /// <returns>
        /// new position
        /// </returns>
        public override long Seek(long _offset, System.IO.SeekOrigin _origin)
        {
            long NewPtr;

            switch (_origin)
            {
                case System.IO.SeekOrigin.Begin:
                    NewPtr = _offset;
                    break;
                case System.IO.SeekOrigin.Current:
                    NewPtr = Position + _offset;
                    break;
                case System.IO.SeekOrigin.End:
                    // Subtracts the offset from the tracked size, so a positive offset with End
                    // moves back from the end.
                    NewPtr = Size - _offset;
                    break;
                default:
                    NewPtr = 0;
                    break;
            }

            // flush write buffer
            flushWriteBuffer();

            // A target inside the range already buffered, [FFilePos - FBufLen, FFilePos], only
            // moves FBufPos. Any other target repositions the underlying stream and drops the
            // buffer.
            if ((NewPtr < FFilePos - FBufLen) || (NewPtr > FFilePos))
            {
                FStream.Position = NewPtr;
                FBufPos = 0;
                FBufLen = 0;
                FFilePos = NewPtr;
            }
            else
                FBufPos = (int)(NewPtr - (FFilePos - FBufLen));

            return NewPtr;
        }

        /// <summary>
        /// Clear buffer and move position to the begining. 
        /// </summary>
        public virtual void FlushBuffer()
        {
            flushWriteBuffer() ;
            // Rewinds both the physical stream and the logical position to 0 and drops the read
            // buffer. FFileSize keeps its value.
            FStream.Position = 0 ; 
            FBufPos = 0 ;
            FBufLen = 0 ;
            FFilePos = 0 ; 
        }

        /// <returns>true, if the end of the stream is reached</returns>
        public override bool Eof()
        {
            // Compares the logical position with the tracked size, not with the stream's Length.
            return ((FFilePos - (FBufLen - FBufPos)) >= FFileSize);
        }

        /// <summary>
        /// Current read/write position.
        /// </summary>
        public override long Position
        {
            get
            {
                return fget_Position();
            }
            set
            {
                fset_Position(value);
            }
        }

        /// <summary>
        /// File size.
        /// </summary>
        public long Size
        {
            get
            {
                return FFileSize;
            }
        }

        /// <summary>
        /// Refresh the small read buffer.
        /// </summary>
        /// <returns>
        /// true if it was updated and is not empty
        /// </returns>
        internal bool fillReadBuffer()
        {
            // Refills the whole 32768-byte read buffer from the current file offset and advances
            // FFilePos by what was read. Returns false at end of data, so callers stop when
            // FBufLen stays 0.
            FBufLen = FStream.Read(FReadBuf, 32768);
            
            FFilePos += FBufLen;
            FBufPos = 0;
            return (FBufLen != FBufPos);
        }

    } // DRAROVEL_BufferedStream
}
