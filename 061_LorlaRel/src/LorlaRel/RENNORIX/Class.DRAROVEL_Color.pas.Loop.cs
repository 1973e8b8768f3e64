using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX
{
    public partial struct DRAROVEL_Color
    {


		/// <summary>
		///   Convert to AHCL.
		/// </summary>
        /// <param name="_a">from 0.0 to 1.0</param>
		/// <param name="_h">H channel (0.0 - 1.0)</param>
		/// <param name="_c">C channel (0.0 - 1.0)</param>
		/// <param name="_l">L channel (0.0 - 1.0)</param>
        public void ToAHCL(ref double _a,
		                   ref double _h,
						   ref double _c,
						   ref double _l)
        {
			global::Internal.TColorRGB rgbValue = new global::Internal.TColorRGB();
			global::Internal.TColorLab midValue = new global::Internal.TColorLab();
			global::Internal.TColorHCL hclValue = new global::Internal.TColorHCL();

			// The stored HCL values are in degrees (0..360) and 0..100 scales; they are divided
			// here into the 0..1 ranges the parameters document.
			_a = (uint)this.A / 255.0;
			rgbValue.R = (uint)this.R;
			rgbValue.G = (uint)this.G;
			rgbValue.B = (uint)this.B;

			midValue = global::Internal.LabColorConversion.rbgToLab(rgbValue);
			hclValue = global::Internal.LabColorConversion.labToHcl(midValue);

			_h = hclValue.H / 360.0;
			_c = hclValue.C / 100.0;
			_l = hclValue.L / 100.0; 
        }


        /// <summary>
		///   Convert from HCL values and apply alpha value.
		/// </summary>
        /// <param name="_a">alpha from 0.0 to 1.0</param>
        /// <param name="_h">H channel (0.0 - 1.0)</param>
        /// <param name="_c">C channel (0.0 - 1.0)</param>
        /// <param name="_l">L channel (0.0 - 1.0)</param>
        public static DRAROVEL_Color FromAHCL(double _a,
		                                  double _h,
										  double _c,
										  double _l)
        {
			DRAROVEL_Color color;
			global::Internal.TColorRGB rgbValue = new global::Internal.TColorRGB();
			global::Internal.TColorLab midValue = new global::Internal.TColorLab();
		    global::Internal.TColorHCL hclValue = new global::Internal.TColorHCL();

			// This reverses the scaling in ToAHCL: 0..1 inputs go back to degrees and 0..100
			// before the conversion.
			hclValue.H = _h * 360.0;
			hclValue.C = _c * 100.0;
			hclValue.L = _l * 100.0;

			midValue = global::Internal.LabColorConversion.hclToLab(hclValue);
		
			rgbValue = global::Internal.LabColorConversion.labToRgb(midValue);

			// The converted channels can fall outside 0..255 for HCL values with no RGB match, so
			// they are clamped. Alpha is not clamped: _a outside 0..1 is cast to byte without
			// limits.
			color = FromARGB((byte)LorlaRel.RTL.__Global.RoundS(_a *  255.0),
			               (byte)LorlaRel.RTL.__Global.Max((long)0, LorlaRel.RTL.__Global.Min((long)255, LorlaRel.RTL.__Global.RoundS(rgbValue.R))),
						   (byte)LorlaRel.RTL.__Global.Max((long)0, LorlaRel.RTL.__Global.Min((long)255, LorlaRel.RTL.__Global.RoundS(rgbValue.G))),
						   (byte)LorlaRel.RTL.__Global.Max((long)0, LorlaRel.RTL.__Global.Min((long)255, LorlaRel.RTL.__Global.RoundS(rgbValue.B))));
            return color;
        }


        /// <summary>
        ///   Convert string to color.
        /// </summary>
        /// <param name="_value">
        ///   value to be converted 
        /// </param>
        /// <remarks>
        ///   Acceptable strings: 
        ///   '#' + 'RRGGBB' or 'AARRGGBB'
        ///   'rgb(r,g,b)' or 'rgba(r,g,b,a)', where a=[0..1];
		///   'hsl(h,s,l)' or 'hsla(h,s,l,a)';
        ///   HTML color value or ARGB value
        /// </remarks>
        public static DRAROVEL_Color FromString(String _value)
        {
			DRAROVEL_Color color = new DRAROVEL_Color() ; 
			// The longer prefixes are tested first, because "rgba" also starts with "rgb" and
			// "hsla" with "hsl". If a prefixed parse fails, the text still falls through to the
			// general parse.
			if ( _value.StartsWith( "rgba" ) && __Global.CssFunctionToColor( _value, global::Internal.CssColorFunction.GIS_CSS_RGBA, ref color ) )
				return color ; 
			
			if ( _value.StartsWith( "rgb" ) && __Global.CssFunctionToColor( _value, global::Internal.CssColorFunction.GIS_CSS_RGB, ref color ) )
				return color ; 
			
			if ( _value.StartsWith( "hsla" ) && __Global.CssFunctionToColor( _value, global::Internal.CssColorFunction.GIS_CSS_HSLA, ref color ) )
				return color ; 
			
			if ( _value.StartsWith( "hsl" ) && __Global.CssFunctionToColor( _value, global::Internal.CssColorFunction.GIS_CSS_HSL, ref color ) )
				return color ; 

			// Anything without a functional prefix, such as hex or named colors, is handled by
			// this last general parse.
			if ( parseColorText( _value, ref color ) )
				return color ; 

			// Unparseable text throws EGIS_Exception; the return below is reached only if that
			// throw does not happen.
			DRAROVEL_Color.raiseWrongValue( _value ) ; 
           return color ;
        }


		/// <summary>
		///   The general forms of FromString: '#' + 'RRGGBB' (opaque) or 'AARRGGBB', an ARGB
		///   number (decimal, $hex or 0x hex) or an HTML colour name.
		/// </summary>
		internal static bool parseColorText(string _value, ref DRAROVEL_Color _color)
		{
			string txt = _value.Trim() ;
			if ( txt.StartsWith( "#" ) )
			{
				uint argb ;
				if ( !uint.TryParse( txt.Substring( 1 ), System.Globalization.NumberStyles.AllowHexSpecifier,
				                     System.Globalization.CultureInfo.InvariantCulture, out argb ) )
					return false ;
				if ( txt.Length == 7 )
					argb |= 0xFF000000 ;
				else if ( txt.Length != 9 )
					return false ;
				_color = FromARGB( argb ) ;
				return true ;
			}
			long num = 0 ;
			if ( LorlaRel.RTL.__Global.TryStrToInt64( txt, out num ) && num >= 0 && num <= uint.MaxValue )
			{
				_color = FromARGB( (uint)num ) ;
				return true ;
			}
			System.Drawing.Color named = System.Drawing.Color.FromName( txt ) ;
			if ( !named.IsKnownColor )
				return false ;
			_color = FromARGB( (uint)named.ToArgb() ) ;
			return true ;
		}

		internal static void raiseWrongValue(string _value)
        {
            throw new EGIS_Exception(__Global._rsrc(
                    __Global.GIS_RS_ERR_WRONGVALUE), // Wrong value
                    _value, 0);
        }


        /// <summary>
        ///   Convert to HCL.
		/// </summary>
        /// <param name="_h">H channel (0.0 - 1.0)</param>
        /// <param name="_c">C channel (0.0 - 1.0)</param>
        /// <param name="_l">L channel (0.0 - 1.0)</param>
		public void ToHCL(ref double _h,
		                  ref double _c,
						  ref double _l)
        {
	        // The alpha result is discarded; the local only satisfies the ref parameter.
	        double alpha = 0.0;
	        this.ToAHCL( ref alpha, ref _h, ref _c, ref _l) ;
        }


		/// <summary>
        ///   Convert from HCL values.
		/// </summary>
        /// <param name="_h">H channel (0.0 - 1.0)</param>
        /// <param name="_c">C channel (0.0 - 1.0)</param>
        /// <param name="_l">L channel (0.0 - 1.0)</param>
		public static DRAROVEL_Color FromHCL(double _h,
		                                 double _c,
										 double _l)
        {
			return FromAHCL( 1.0, _h, _c, _l );
        }


		/// <summary>
		///   Safe converter to color. 
		/// </summary>
        /// <param name="_value">
        ///   value to be converted 
        /// </param>
        /// <param name="_color">
        ///   DRAROVEL_Color to be set if conversion is successfull
        /// </param>
        /// <remarks>
        ///   Acceptable strings: 
        ///   '#' + 'RRGGBB' or 'AARRGGBB'
        ///   'rgb(r,g,b)' or 'rgba(r,g,b,a)', where a=[0..1];
		///   'hsl(h,s,l)' or 'hsla(h,s,l,a)';
        ///   HTML color value or ARGB value
        /// </remarks>
        public static bool TryFromString(String _value,
		                                 ref DRAROVEL_Color _color)
        {
			bool result = true ; 
			try
			{
				// Only EGIS_Exception is caught, so other exceptions (for example a null string
				// hitting StartsWith) still propagate. On failure the passed color is left
				// unchanged.
				_color = FromString(_value);
			}
			catch (EGIS_Exception)
			{
				result = false ; 
			}
            return result ;
        }
    }
}
