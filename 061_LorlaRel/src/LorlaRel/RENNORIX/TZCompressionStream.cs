/*
 * Compresses bytes written to it into the wrapped stream. The constructor rewinds that stream,
 * writes a fixed two-byte header and opens a DeflateStream in compress mode over it. Each Write
 * then feeds the deflater and fires progress. Read throws, Length and Position read 0, and setting
 * Position does nothing.
 */
using System;
using LorlaRel.RTL;
using System.IO.Compression;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Deflating means compression.
    /// </summary>
    public class TZCompressionStream : TCustomZStream
    {
        protected internal override Int64 fget_Length()
        {
            return 0;
        }
        protected internal override Int64 fget_Position()
        {
            return 0;
        }
        protected internal override void fset_Position( Int64 _i)
        {
        }

        #region Constructors

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_stream">target</param>
            public TZCompressionStream(
                System.IO.Stream _stream
            )
                : base(_stream)
            {
                Byte[] buf = null ;

                // The wrapped stream must be seekable. Writing starts at offset 0, so the header
                // replaces the first two bytes already there, and TZDecompressionStream's first
                // constructor skips exactly these two bytes.
                _stream.Position = 0;
                System.Array.Resize<byte>(ref buf, 2);
                buf[0] = 0x78;
                buf[1] = 0x9C;
                _stream.Write( buf, 0, 2 );

                // leaveOpen true keeps the wrapped stream open when the deflater is released.
                this.oDeflate = new DeflateStream(_stream, CompressionMode.Compress, true ) ;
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
                throw new EZCompressionError( "Invalid ZStream operation:  Read" ) ;
            }

            /// <inheritdoc/>
            public override void Write(
                byte[] _buffer,
                int    _offset,
                int    _count
            )
            {
                oDeflate.Write( _buffer, _offset, _count );
                // Progress fires once for each Write call, after the bytes are handed to the
                // deflater.
                this.DoProgress();
            }

            /// <inheritdoc/>
            public override Int64 Seek(
                Int64        _offset,
                System.IO.SeekOrigin _origin
            )
            {
                Int64 iResLocal1 = 0 ;
                // Only a zero-offset query of the current position is accepted. Any other offset
                // or origin throws EZCompressionError.
                if ( ( _offset == 0 ) && ( _origin == System.IO.SeekOrigin.Current ) )
                    iResLocal1 = oDeflate.Position ;
                else
                    throw new EZCompressionError( "Invalid ZStream operation: " ) ;

                return iResLocal1 ;
            }
        #endregion Public
    }
}
