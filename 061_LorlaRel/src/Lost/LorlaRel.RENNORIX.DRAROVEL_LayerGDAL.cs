using System;

namespace LorlaRel.RENNORIX
{
	partial class DRAROVEL_LayerGDAL
	{
		/// <summary>
		/// Packs one pixel into _hp.rgba in the channel order of the context and stores it as an
		/// ARGB value at output position _k.
		/// </summary>
		private static void putPixel( ref DRAROVEL_LayerGDAL.T_pixelsContext _hp, int _k,
			byte _r, byte _g, byte _b, byte _a )
		{
			_hp.rgba[ _hp.rr ] = _r ;
			_hp.rgba[ _hp.rg ] = _g ;
			_hp.rgba[ _hp.rb ] = _b ;
			_hp.rgba[ 3 ]      = _a ;
			_hp._buffer[ _hp._offset + _k ] = BitConverter.ToInt32( _hp.rgba, 0 ) ;
		}

		/// <summary>
		/// Number of pixels of the context that the view buffer _buf still holds from _hp.off,
		/// _size bytes each.
		/// </summary>
		private static int pixelsAvailable( ref DRAROVEL_LayerGDAL.T_pixelsContext _hp,
			byte[] _buf, int _size )
		{
			if ( _buf == null )
				return 0 ;
			return Math.Max( 0, Math.Min( _hp.pixels, ( _buf.Length - _hp.off ) / _size ) ) ;
		}

		/// <summary>
		/// 16-bit sample of _buf at byte offset _off, divided by the scale of _band (when the band
		/// is set) and clamped to 255, as getLine does.
		/// </summary>
		private byte wordSample( byte[] _buf, int _off, int _band )
		{
			int val = BitConverter.ToUInt16( _buf, _off ) ;
			if ( _band > 0 )
				val = (int)LorlaRel.RTL.__Global.RoundS( val / this.bandScales[ _band - 1 ] ) ;
			if ( val > 255 )
				val = 255 ;
			return (byte)val ;
		}

		/// <summary>
		/// Fills the context's output with 16-bit data: each band is scaled to a byte; a single
		/// band gives grey pixels. Pixels are opaque.
		/// </summary>
		internal void fillWordPixels( ref DRAROVEL_LayerGDAL.T_pixelsContext _hp )
		{
			byte r, g, b ;
			int cnt = pixelsAvailable( ref _hp, this.redBuffer, 2 ) ;

			for ( int k = 0 ; k < cnt ; k++ )
			{
				int off = _hp.off + 2 * k ;
				r = wordSample( this.redBuffer, off, Params.Pixel.RedBand ) ;
				if ( this.greenBuffer != null && this.blueBuffer != null )
				{
					g = wordSample( this.greenBuffer, off, Params.Pixel.GreenBand ) ;
					b = wordSample( this.blueBuffer , off, Params.Pixel.BlueBand  ) ;
				}
				else
				{
					g = r ;
					b = r ;
				}
				putPixel( ref _hp, k, r, g, b, 255 ) ;
			}
			_hp.pixels = cnt ;
		}

		/// <summary>
		/// Fills the context's output from the red, green and blue byte buffers; pixels are
		/// opaque.
		/// </summary>
		internal void fillRGBPixels( ref DRAROVEL_LayerGDAL.T_pixelsContext _hp )
		{
			int cnt = pixelsAvailable( ref _hp, this.redBuffer, 1 ) ;

			for ( int k = 0 ; k < cnt ; k++ )
			{
				int off = _hp.off + k ;
				putPixel( ref _hp, k, this.redBuffer[ off ], this.greenBuffer[ off ],
					this.blueBuffer[ off ], 255 ) ;
			}
			_hp.pixels = cnt ;
		}

		/// <summary>
		/// Fills the context's output from the red, green, blue and alpha byte buffers.
		/// </summary>
		internal void fillRGBAPixels( ref DRAROVEL_LayerGDAL.T_pixelsContext _hp )
		{
			int cnt = pixelsAvailable( ref _hp, this.redBuffer, 1 ) ;

			for ( int k = 0 ; k < cnt ; k++ )
			{
				int off = _hp.off + k ;
				putPixel( ref _hp, k, this.redBuffer[ off ], this.greenBuffer[ off ],
					this.blueBuffer[ off ], this.alphaBuffer[ off ] ) ;
			}
			_hp.pixels = cnt ;
		}
	}
}
