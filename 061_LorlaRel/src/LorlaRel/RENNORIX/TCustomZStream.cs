/*
 * Base for streams that pass data through a System.IO.Compression.DeflateStream over a caller's
 * stream. It holds the wrapped stream and the DeflateStream, which the derived constructors
 * create, plus an optional progress handler that derived Read or Write calls fire through
 * DoProgress. In this base, Read and Seek return 0 and Eof returns false. Length and Position
 * defer to the overridable fget_Length, fget_Position and fset_Position, so the working behaviour
 * comes from the derived classes. The capability flags come from the wrapped stream.
 */
using System;
using System.IO;
using System.IO.Compression;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Underlying structure for ZCompressionStream and ZDecompressionStream.
    /// </summary>
    public abstract class TCustomZStream : DRAROVEL_Stream
    {
        #region internal

            /// <summary>
            /// The caller's stream. doDestroy frees only oDeflate, not this stream.
            /// </summary>
            internal Stream oStream;
            /// <summary>
            /// The derived constructors build this with leaveOpen true, so releasing it does not
            /// close oStream.
            /// </summary>
            internal DeflateStream oDeflate;
            internal LorlaRel.RTL.TNotifyEvent FOnProgress;
        #endregion internal


        #region Constructors

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_stream">
            /// stream to compress/decompress
            /// </param>
            protected internal TCustomZStream(
                Stream _stream
            )
                : base()
            {
                oStream = _stream;
            }
        #endregion Constructors

        #region Internal

            protected internal override void doDestroy()
            {
                 // FreeObject takes its argument by ref as object, and a C# ref argument must
                 // match the parameter type exactly. The field therefore goes through a local, and
                 // whatever FreeObject leaves there is cast back into the field.
                 object o = oDeflate;
                LorlaRel.RTL.__Global.FreeObject( ref o );
                 oDeflate = (DeflateStream)o;
            }

            protected internal void DoProgress()
            {
                // With no handler assigned this does nothing. The sender passed is this stream.
                if( FOnProgress != null )
                    FOnProgress( this );
            }
        #endregion Internal
        #region Properties

            /// <summary>
            /// Progress notification.
            /// </summary>
            public LorlaRel.RTL.TNotifyEvent OnProgress
            {
                get
                {
                    return FOnProgress ;
                }
                set
                {
                    FOnProgress = value ;
                }
            }
        #endregion Properties

        #region Public
            /// <inheritdoc/>
            public override int Read(
                byte[] _buffer,
                int    _offset,
                int    _count
            )
            {
                return 0 ;
            }

            /// <inheritdoc/>
            public override void Write(
                byte[] _buffer,
                int    _offset,
                int    _count
            )
            {
                base.Write( _buffer,   _offset,   _count);
            }

            /// <inheritdoc/>
            public override Int64 Seek(
                Int64        _offset,
                System.IO.SeekOrigin _origin
            )
            {
                return 0 ;
            }

            /// <inheritdoc/>
            public override void SetLength(
                Int64 _value
            )
            {
                 base.SetLength( _value );
            }

            /// <inheritdoc/>
            public override void Flush()
            {
                 base.Flush() ;
            }

            /// <inheritdoc/>
            public override bool Eof()
            {
                return false ;
            }

            /// <inheritdoc/>
            protected internal override bool fget_CanRead()
            {
                // CanRead, CanSeek and CanWrite mirror the wrapped stream, not the direction of
                // the derived class.
                return oStream.CanRead;
            }

            /// <inheritdoc/>
            protected internal override bool fget_CanSeek()
            {
                return oStream.CanSeek;
            }

            /// <inheritdoc/>
            protected internal override bool fget_CanWrite()
            {
                return oStream.CanWrite;
            }

            /// <inheritdoc/>
            public override Int64 Length
            {
                // Both properties go through the overridable getters, so each derived class
                // decides what they return.
                get { return fget_Length(); }
            }

            /// <inheritdoc/>
            public override Int64 Position
            {
                get { return fget_Position(); }
                set { fset_Position(  value ); }
            }
        #endregion Public
    }
}
