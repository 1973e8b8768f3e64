using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   ARGB color structure: creation from and packing to separate channels and the
    ///   BGR (COLORREF) byte orders that the layers and file readers use.
    /// </summary>
    public partial struct DRAROVEL_Color
    {
        /// <summary>
        ///   Creates a color from separate alpha, red, green and blue channels.
        /// </summary>
        public static DRAROVEL_Color FromARGB(byte _a, byte _r, byte _g, byte _b)
        {
            return FromARGB(((uint)_a << 24) | ((uint)_r << 16) | ((uint)_g << 8) | _b);
        }

        /// <summary>
        ///   Creates an opaque color from separate red, green and blue channels.
        /// </summary>
        public static DRAROVEL_Color FromRGB(byte _r, byte _g, byte _b)
        {
            return FromARGB(0xFF, _r, _g, _b);
        }

        /// <summary>
        ///   Creates a color from a 32 bit value packed as AABBGGRR.
        /// </summary>
        public static DRAROVEL_Color FromABGR(uint _value)
        {
            return FromARGB((byte)(_value >> 24), (byte)_value, (byte)(_value >> 8), (byte)(_value >> 16));
        }

        /// <summary>
        ///   Creates an opaque color from a value packed as 00BBGGRR (a Windows COLORREF).
        /// </summary>
        public static DRAROVEL_Color FromBGR(uint _value)
        {
            return FromABGR(0xFF000000 | _value);
        }

        /// <summary>
        ///   Creates an opaque color from separate blue, green and red channels.
        /// </summary>
        public static DRAROVEL_Color FromBGR(byte _b, byte _g, byte _r)
        {
            return FromARGB(0xFF, _r, _g, _b);
        }

        /// <summary>
        ///   Packed AARRGGBB value.
        /// </summary>
        public uint ToARGB()
        {
            return ARGB;
        }

        /// <summary>
        ///   Packed 00RRGGBB value; the alpha channel is dropped.
        /// </summary>
        public uint ToRGB()
        {
            return ARGB & 0x00FFFFFF;
        }

        /// <summary>
        ///   Packed AABBGGRR value.
        /// </summary>
        public uint ToABGR()
        {
            return ((uint)A << 24) | ((uint)B << 16) | ((uint)G << 8) | R;
        }

        /// <summary>
        ///   Packed 00BBGGRR value (a Windows COLORREF); the alpha channel is dropped.
        /// </summary>
        public uint ToBGR()
        {
            return ToABGR() & 0x00FFFFFF;
        }
    }
}
