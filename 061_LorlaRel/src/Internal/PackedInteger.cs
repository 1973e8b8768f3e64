/*
 * Wraps the raw bytes of a variable-length integer. The top two bits of the first byte give how
 * many following bytes hold the value, least significant first.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    internal class PackedInteger
    {
        #region Export
        private byte[] bytes ;
        /// <summary>
        /// Reads three 2-bit fields of the first byte, at bits 2-3, 4-5 and 6-7, and adds 0, 1, 2
        /// or 4 for field values 0 to 3; bits 0-1 are ignored. For 0xE4 (binary 11 10 01 00) the
        /// fields are 1, 2 and 3, giving 1 + 2 + 4 = 7.
        /// </summary>
        public static int GetExtraByteCount(        // get amount of additional bytes
                                byte _b      // a first byte
                              )
        {
            byte[] b  = null ;
            int  result     = 0 ;
            int  i            ;

            System.Array.Resize<byte>( ref b, 3 ) ;
            b[0] = (byte)(( _b >> 2 ) & 3) ;
            b[1] = (byte)(( _b >> 4 ) & 3) ;
            b[2] = (byte)(( _b >> 6 ) & 3) ;

            for ( i = 0 ; i <= 2 ; i++ )
            {
                switch ( b[ i ] )
                {
                    case 0  : break ;
                    case 1  : result = result + 1 ;
                                break ;
                    case 2  : result = result + 2 ;
                                break ;
                    case 3  : result = result + 4 ;
                                break ;
                }
            }
            return result ;
        }
        #endregion // Export
        #region Public
        public int ToInteger(               // get integer value
                                )
        {
            int  b ;
            int  c ;
            int s = 0 ;

            // The count c comes from the top two bits, so at most three value bytes are read.
            // Bytes {0x80, 0x34, 0x12} give c = 2 and 0x34 + (0x12 << 8) = 4660, while c = 0 gives
            // 0. The array needs at least c + 1 bytes, or indexing throws.
            c = ( bytes[0] >> 6 ) & 3 ;
            if ( c > 0 )
            {
                for ( int i = 0 ; i <= c - 1 ; i++ )
                {
                    b = bytes[i + 1] ;
                    s = s + (b << ( 8 * i )) ;
                }
            }
            return s ;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetValue(            )
        {
            PackedInteger this_ = this as PackedInteger ;

            return this_.ToInteger( ) ;
        }

        /// <summary>
        /// Hands back the stored array itself, so changes made by callers show in this object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public byte[] GetBytes(            )
        {
            return bytes ;
        }
        #endregion
        #region Constructor
        public PackedInteger( byte[] _value ) : base() { this.bytes  = _value ; }
        #endregion
    } // eof Class PackedInteger
}
