/*
 * Decompresses data from the wrapped stream. The constructor moves past leading bytes and opens a
 * DeflateStream in decompress mode, and Read pulls from it until the request is filled or the data
 * runs out. Write throws EZDecompressionError. Length and Position both go through Seek, which
 * here returns 0 without moving, so both read 0 and setting Position has no effect.
 */
using System;
using LorlaRel.RTL;
using System.IO.Compression;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Inflating means decompression.
    /// </summary>
    public class TZDecompressionStream : TCustomZStream
    {
        protected internal override Int64 fget_Length()
        {
            // Saves the current position, seeks to the end to get the size, then seeks back. With
            // this class's Seek every call returns 0, so the result is 0.
            Int64 iCurrent = this.Seek(0, System.IO.SeekOrigin.Current);
            Int64 iRes = this.Seek(0, System.IO.SeekOrigin.End);
            this.Seek(iCurrent, System.IO.SeekOrigin.Begin);

            return iRes;
        }

        protected internal override Int64 fget_Position()
        {
            Int64 iResLocal = 0;

            iResLocal = this.Seek(0, System.IO.SeekOrigin.Current);
            return iResLocal;
        }

        protected internal override void fset_Position( Int64 _i)
        {
            this.Seek(_i, System.IO.SeekOrigin.Begin);
        }


        #region Constructors

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_stream">target</param>
            public TZDecompressionStream(
                System.IO.Stream _stream
            )
                : base(_stream)
            {
                // Skips the two header bytes that TZCompressionStream writes, so the DeflateStream
                // starts at the deflate data. The wrapped stream must be seekable.
                _stream.Position  = 2 ;
                this.oDeflate = new DeflateStream(_stream, CompressionMode.Decompress, true ) ;
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_stream">target</param>
            public TZDecompressionStream(
                System.IO.Stream _stream,
                Int32            _windowBits
            )
                : base(_stream)
            {
                // Decompression starts at the byte offset given by _windowBits. A value of 2
                // matches the first constructor.
                _stream.Position = _windowBits;
                this.oDeflate = new DeflateStream(_stream, CompressionMode.Decompress, true);
            }
        #endregion Constructors

        #region Public
            /// <inheritdoc/>
            public override int Read(
                byte[] _buffer,
                int    _offset,
                int    _count
            )
            {
                int iRes, iLocal1, iLocal2  ;
                // A zero count returns at once, without touching the deflater or firing progress.
                if ( _count == 0 )
                {
                    iRes = 0 ;
                    return iRes;
                }

                iLocal1 = 0;
                iLocal2 = 0;
                // A single DeflateStream read may return fewer bytes than asked, so this loops
                // until _count is filled or a read returns 0 at the end of data. Example: with
                // _count 100, reads of 60 then 40 return 100, while reads of 60 then 0 return 60.
                while ( iLocal1 < _count )
                {
                    iLocal2 = oDeflate.Read( _buffer,
                                             iLocal1 + _offset,
                                             _count  - iLocal1
                                           );
                    if( iLocal2 == 0 )
                        break ;
                    iLocal1 = iLocal1 + iLocal2 ;
                }

                // Progress fires once per Read call, not once per inner read.
                this.DoProgress();
                iRes = iLocal1;
                return iRes ;
            }

            /// <inheritdoc/>
            public override void Write(
                byte[] _buffer,
                int    _offset,
                int    _count
            )
            {
                throw new EZDecompressionError( "Invalid ZStream operation:  Write" ) ;
            }

            /// <inheritdoc/>
            public override Int64 Seek(
                Int64        _offset,
                System.IO.SeekOrigin _origin
            )
            {
                Int64 iResLocal1 = 0 ;
                return iResLocal1 ;
            }
        #endregion Public
    }
}
