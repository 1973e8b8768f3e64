using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   ARGB color structure.
    /// </summary>
    public partial struct DRAROVEL_Color
    {
        /// <summary>
        ///   ARGB value.
        /// </summary>
        public uint ARGB;
        #region Static Fields

        /// <summary>
        ///   Transparent color
        /// </summary>
        internal static DRAROVEL_Color fget_None()
        {
			DRAROVEL_Color color = FromARGB(0x00000000);
            return color;
        }

        /// <summary>
        ///   Aqua color
        /// </summary>
        internal static DRAROVEL_Color fget_Aqua()
        {
			DRAROVEL_Color color = FromARGB( 0xFF00FFFF );
            return color;
        }

        /// <summary>
        ///   Black color.
        /// </summary>
        internal static DRAROVEL_Color fget_Black()
        {
			DRAROVEL_Color color = FromARGB(0xFF000000);
            return color;
        }

        /// <summary>
        ///   Blue color.
        /// </summary>
        internal static DRAROVEL_Color fget_Blue()
        {
			DRAROVEL_Color color = FromARGB( 0xFF0000FF );
            return color;
        }

        /// <summary>
        ///   DimGray color.
        /// </summary>
        internal static DRAROVEL_Color fget_DimGray()
        {
			DRAROVEL_Color color = FromARGB( 0xFF696969 );
            return color;
        }

        /// <summary>
        ///   Fuchsia color.
        /// </summary>
        internal static DRAROVEL_Color fget_Fuchsia()
        {
			DRAROVEL_Color color = FromARGB( 0xFFFF00FF );
            return color;
        }

        /// <summary>
        ///   Gray color.
        /// </summary>
        internal static DRAROVEL_Color fget_Gray()
        {
			DRAROVEL_Color color = FromARGB( 0xFF808080 );
            return color;
        }

        /// <summary>
        ///   Green color.
        /// </summary>
        internal static DRAROVEL_Color fget_Green()
        {
			DRAROVEL_Color color = FromARGB( 0xFF008000 );
            return color;
        }

        /// <summary>
        ///   Light gray color.
        /// </summary>
        internal static DRAROVEL_Color fget_LightGray()
        {
			DRAROVEL_Color color = FromARGB( 0xFFD3D3D3 );
            return color;
        }

        /// <summary>
        ///   Lime color.
        /// </summary>
        internal static DRAROVEL_Color fget_Lime()
        {
			DRAROVEL_Color color = FromARGB( 0xFF00FF00 );
            return color;
        }

        /// <summary>
        ///   Maroon color.
        /// </summary>
        internal static DRAROVEL_Color fget_Maroon()
        {
			DRAROVEL_Color color = FromARGB( 0xFF800000 );
            return color;
        }

        /// <summary>
        ///   Navy color.
        /// </summary>
        internal static DRAROVEL_Color fget_Navy()
        {
			DRAROVEL_Color color = FromARGB( 0xFF000080 );
            return color;
        }

        /// <summary>
        ///   Olive color
        /// </summary>
        internal static DRAROVEL_Color fget_Olive()
        {
			DRAROVEL_Color color = FromARGB( 0xFF808000 );
            return color;
        }

        /// <summary>
        ///   Purple color.
        /// </summary>
        internal static DRAROVEL_Color fget_Purple()
        {
			DRAROVEL_Color color = FromARGB( 0xFF800080 );
            return color;
        }

        /// <summary>
        ///   Red color.
        /// </summary>
        internal static DRAROVEL_Color fget_Red()
        {
			DRAROVEL_Color color = FromARGB( 0xFFFF0000 );
            return color;
        }

        /// <summary>
        ///   Silver color.
        /// </summary>
        internal static DRAROVEL_Color fget_Silver()
        {
			DRAROVEL_Color color = FromARGB( 0xFFC0C0C0 );
            return color;
        }

        /// <summary>
        ///   Teal color.
        /// </summary>
        internal static DRAROVEL_Color fget_Teal()
        {
			DRAROVEL_Color color = FromARGB( 0xFF008080 );
            return color;
        }

        /// <summary>
        ///   White color.
        /// </summary>
        internal static DRAROVEL_Color fget_White()
        {
			DRAROVEL_Color color = FromARGB( 0xFFFFFFFF );
            return color;
        }

        /// <summary>
        ///   Yellow color.
        /// </summary>
        internal static DRAROVEL_Color fget_Yellow()
        {
			DRAROVEL_Color color = FromARGB( 0xFFFFFF00 );
            return color;
        }

        /// <summary>
        ///   Nearly black, fully transparent color.
        /// </summary>
        internal static DRAROVEL_Color fget_Crazy()
        {
			DRAROVEL_Color color = FromARGB( 0x00010816 );
            return color;
        }

        /// <summary>
        ///   RenderColor color.
        /// </summary>
        internal static DRAROVEL_Color fget_RenderColor()
        {
			DRAROVEL_Color color = FromARGB( 0x00FF9933 );
            return color;
        }

        #endregion

        #region Dynamic Properties

        /// <summary>
        ///   Alpha value.
        /// </summary>
        public byte fget_A()
        {
			// Masking with 0xFF000000 and casting to int gives a negative value when alpha is 128
			// or more; the arithmetic shift fills with sign bits, and the byte casts keep only the
			// low eight bits, so the result is still 0..255.
			byte alpha = (byte)((byte)((int)(ARGB & 0xFF000000) >> 24) & (int)0xFF);
            return alpha;
        }


        /// <summary>
        ///   Red value.
        /// </summary>
        public byte fget_R()
        {
			// Each channel is read from the packed value on every call, so A, R, G and B always
			// reflect the current ARGB field with no cached copy.
			byte red = (byte)((byte)((int)(ARGB & 0x00FF0000) >> 16) & (int)0xFF);
            return red;
        }


        /// <summary>
        ///   Green value.
        /// </summary>
        public byte fget_G()
        {
			byte green = (byte)((byte)((int)(ARGB & 0x0000FF00) >> 8) & (int)0xFF);
            return green;
        }


        /// <summary>
        ///   Blue value.
        /// </summary>
        public byte fget_B()
        {
			byte blue = (byte)((byte)(ARGB & 0x000000FF) & (int)0xFF);
            return blue;
        }

        /// <summary>
        ///   Hue value.
        /// </summary>
        public float fget_H()
        {
			double hue = 0 ;
			double saturation = 0 ;
			double lightness = 0 ;
			// All three HSL components are computed and two are discarded, so reading H, S and L
			// separately costs three full conversions.
			ToHSL( ref hue, ref saturation, ref lightness );  
			
			// Hue comes back scaled to 0..1, not degrees; for pure green (0,255,0) this is
			// 120/360, about 0.333.
			float result = (float)(hue);
            return result;
        }


        /// <summary>
        ///   Saturation value.
        /// </summary>
        public float fget_S()
        {
			double hue = 0 ;
			double saturation = 0 ;
			double lightness = 0 ;
			ToHSL( ref hue, ref saturation, ref lightness );  
			
			float result = (float)(saturation);
            return result;
        }


        /// <summary>
        ///   Lightness value.
        /// </summary>
        public float fget_L()
        {
			double hue = 0 ;
			double saturation = 0 ;
			double lightness = 0 ;
			ToHSL( ref hue, ref saturation, ref lightness );  
			
			float result = (float)(lightness);
            return result;
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// Compare colors.
        /// </summary>
        /// <param name="_value1">a color to compare</param>
        /// <param name="_value2">a color to compare</param>
        /// <returns>
        ///   true if color one is equal to color second
        /// </returns>
		public static bool operator ==(DRAROVEL_Color _value1, DRAROVEL_Color _value2)
		{
			// Equality compares the whole packed value, so colors with the same RGB but different
			// alpha are not equal, and None (0x00000000) differs from Crazy (0x00010816).
			bool result = _value1.ARGB == _value2.ARGB;
			return result;
		}

		public static bool operator !=(DRAROVEL_Color _value1, DRAROVEL_Color _value2)
		{
			bool result = !(_value1.ARGB == _value2.ARGB);
			return result;
		}

        #endregion

        #region  Dynamic Properties

        /// <summary>
        ///   Alpha value.
        /// </summary>
        public Byte A { get { return fget_A(  ) ; } }

        
        /// <summary>
        ///   Red value.
        /// </summary>
        public Byte R { get { return fget_R(  ) ; } }

        
        /// <summary>
        ///   Green value.
        /// </summary>
        public Byte G { get { return fget_G(  ) ; } }

        
        /// <summary>
        ///   Blue value.
        /// </summary>
        public Byte B { get { return fget_B(  ) ; } }

        /// <summary>
        ///   Hue value.
        /// </summary>
        public Single H { get { return fget_H(  ) ; } }

        
        /// <summary>
        ///   Saturation value.
        /// </summary>
        public Single S { get { return fget_S(  ) ; } }

        
        /// <summary>
        ///   Lightness value.
        /// </summary>
        public Single L { get { return fget_L(  ) ; } }

        #endregion

        #region Static Properties

        /// <summary>
        ///   Transparent color.
        /// </summary>
        public static DRAROVEL_Color None { get { return fget_None(  ) ; } }

        /// <summary>
        ///   Aqua color.
        /// </summary>
        public static DRAROVEL_Color Aqua { get { return fget_Aqua(  ) ; } }

        /// <summary>
        ///   Black color.
        /// </summary>
        public static DRAROVEL_Color Black { get { return fget_Black(  ) ; } }

        /// <summary>
        ///   Blue color.
        /// </summary>
        public static DRAROVEL_Color Blue { get { return fget_Blue(  ) ; } }

        /// <summary>
        ///   DimGray color.
        /// </summary>
        public static DRAROVEL_Color DimGray { get { return fget_DimGray(  ) ; } }

        /// <summary>
        ///   Fuchsia color.
        /// </summary>
        public static DRAROVEL_Color Fuchsia { get { return fget_Fuchsia(  ) ; } }

        /// <summary>
        ///   Gray color.
        /// </summary>
        public static DRAROVEL_Color Gray { get { return fget_Gray(  ) ; } }

        /// <summary>
        ///   Green color.
        /// </summary>
        public static DRAROVEL_Color Green { get { return fget_Green(  ) ; } }

        /// <summary>
        ///   Light gray color.
        /// </summary>
        public static DRAROVEL_Color LightGray { get { return fget_LightGray(  ) ; } }

        /// <summary>
        ///   Lime color.
        /// </summary>
        public static DRAROVEL_Color Lime { get { return fget_Lime(  ) ; } }

        /// <summary>
        ///   Maroon color.
        /// </summary>
        public static DRAROVEL_Color Maroon { get { return fget_Maroon(  ) ; } }

        /// <summary>
        ///   Navy color.
        /// </summary>
        public static DRAROVEL_Color Navy { get { return fget_Navy(  ) ; } }

        /// <summary>
        ///   Olive color.
        /// </summary>
        public static DRAROVEL_Color Olive { get { return fget_Olive(  ) ; } }

        /// <summary>
        ///   Purple color.
        /// </summary>
        public static DRAROVEL_Color Purple { get { return fget_Purple(  ) ; } }

        /// <summary>
        ///   Red color.
        /// </summary>
        public static DRAROVEL_Color Red { get { return fget_Red(  ) ; } }

        /// <summary>
        ///   Silver color.
        /// </summary>
        public static DRAROVEL_Color Silver { get { return fget_Silver(  ) ; } }

        /// <summary>
        ///   Teal color.
        /// </summary>
        public static DRAROVEL_Color Teal { get { return fget_Teal(  ) ; } }

        /// <summary>
        ///   White color.
        /// </summary>
        public static DRAROVEL_Color White { get { return fget_White(  ) ; } }

        /// <summary>
        ///   Yellow color.
        /// </summary>
        public static DRAROVEL_Color Yellow { get { return fget_Yellow(  ) ; } }

        /// <summary>
        ///   Nearly black, fully transparent color.
        /// </summary>
        public static DRAROVEL_Color Crazy { get { return fget_Crazy(  ) ; } }

        /// <summary>
        ///   RenderColor color.
        /// </summary>
        public static DRAROVEL_Color RenderColor { get { return fget_RenderColor(  ) ; } }

        #endregion

        #region FromRGB

        /// <summary>
        /// Creates a Color structure from a 32 bit value.
        /// </summary>
        /// <param name="_value">32 bit RGB value</param>
        /// <returns>
        /// </returns>
        public static DRAROVEL_Color FromRGB(uint _value)
        {
			DRAROVEL_Color color = new DRAROVEL_Color();
			// Any bits already set in the top byte of the input are ORed with 0xFF, so alpha is
			// always 255 whatever the caller passes.
			color.ARGB = 0xFF000000 | _value;
            return color;
        }

        #endregion FromRGB

        #region ToX
        /// <summary>
		/// Convert to HSL.
		/// </summary>
        /// <param name="_h">from 0.0 to 1.0</param>
		/// <param name="_s">from 0.0 to 1.0</param>
		/// <param name="_l">from 0.0 to 1.0</param>
        public void ToHSL(ref double _h,
		                  ref double _s,
						  ref double _l)
        {
			double hue;
			double red = 1.0 * (uint)this.R / 255;
			double green = 1.0 * (uint)this.G / 255;
			double blue = 1.0 * (uint)this.B / 255;
			double minValue = LorlaRel.RTL.__Global.Min(red, LorlaRel.RTL.__Global.Min(green, blue));
			double maxValue = LorlaRel.RTL.__Global.Max(red, LorlaRel.RTL.__Global.Max(green, blue));
			double delta;
			double saturation;
			double lightness;
			delta = (maxValue - minValue);
			// Lightness is the mean of the largest and smallest channel; for (255,128,0) it is
			// (1.0+0.0)/2 = 0.5.
			lightness = (maxValue + minValue) / 2;
			hue = 0;
			
			// A grey has max equal to min, so hue has no meaning and saturation is zero. This
			// branch also keeps the division below from running on a zero delta.
			if (delta == 0.0)
			{
				hue = 0;
				saturation = 0;
			}
			else
			{
				// The denominator is zero only when lightness is 0 or 1, and that can only happen
				// for black or white, which have zero delta and never reach this line. Example:
				// for (255,128,0), delta is 1.0, so S = 1.0/(1-|1-1|) = 1.0.
				saturation = delta / (1.0 - LorlaRel.RTL.__Global.Abs(2.0 * lightness - 1.0));
				if (maxValue == red)
				{
					// Red-dominant hues fall in -60..60 degrees; negative values are wrapped into
					// 300..360 so that the final hue stays in 0..360.
					hue = 60.0 * ((green - blue) / delta);
					if (hue < 0)
						hue = 360.0 + hue;
				}
				else if (maxValue == green)
					hue = 60.0 * ((blue - red) / delta + 2.0);
				else if (maxValue == blue)
					hue = 60.0 * ((red - green) / delta + 4.0);
			}

			// Dividing by 360 maps degrees to the 0..1 range used by FromHSL, so the two
			// conversions share one hue scale.
			_h = hue / 360.0;
			_s = saturation;
			_l = lightness;
        }

        /// <summary>
		/// Convert to AHSL.
        /// </summary>
        /// <param name="_a">from 0.0 to 1.0</param>
        /// <param name="_h">from 0.0 to 1.0</param>
        /// <param name="_s">from 0.0 to 1.0</param>
        /// <param name="_l">from 0.0 to 1.0</param>
        public void ToAHSL(ref double _a,
						   ref double _h,
						   ref double _s,
						   ref double _l)
        {
			this.ToHSL( ref _h , ref _s , ref _l ) ; 
			
			// Alpha is set after ToHSL runs, because ToHSL writes only the three components passed
			// to it.
			_a = ((uint)this.A / 255.0) ; 
        }

        /// <summary>
		/// Convert to HSV.
		/// </summary>
        /// <param name="_h">from 0.0 to 1.0</param>
		/// <param name="_s">from 0.0 to 1.0</param>
		/// <param name="_v">from 0.0 to 1.0</param>
        public void ToHSV(ref double _h,
		                  ref double _s,
						  ref double _v)
        {
			double hue;
			double red = 1.0 * (uint)this.R / 255;
			double green = 1.0 * (uint)this.G / 255;
			double blue = 1.0 * (uint)this.B / 255;
			double minValue = LorlaRel.RTL.__Global.Min(red, LorlaRel.RTL.__Global.Min(green, blue));
			double maxValue = LorlaRel.RTL.__Global.Max(red, LorlaRel.RTL.__Global.Max(green, blue));
			double delta = maxValue - minValue;
			double saturation;
			double value = maxValue;
			hue = 0;
			
			if (delta == 0.0)
			{
			   saturation = 0.0 ;
			   hue = 0 ;
			}
			else
			{
				// Value is the largest channel and is nonzero here because delta is nonzero, so
				// this division cannot be by zero. For (255,128,0), S = 1.0/1.0 = 1.0.
				saturation = (delta / value);
			
				if (maxValue == red)
				{
				   hue = 60.0 * ((green - blue) / delta) ;
				   if (hue < 0)
				      hue = 360.0 + hue;
				}
				else
					if (maxValue == green)
				   hue = 60.0 * ((blue - red) / delta + 2.0) ;
				else
					if (maxValue == blue)
				   hue = 60.0 * ((red - green) / delta + 4.0) ;
			}
			
			_h = hue / 360.0;
			_s = saturation;
			// V is the largest channel; for (0,0,128) it is 128/255, about 0.502.
			_v = value;
        }

     /// <summary>
		/// Convert to AHSV.
        /// </summary>
        /// <param name="_a">from 0.0 to 1.0</param>
		/// <param name="_h">from 0.0 to 1.0</param>
		/// <param name="_s">from 0.0 to 1.0</param>
		/// <param name="_v">from 0.0 to 1.0</param>
        public void ToAHSV(ref double _a,
		                   ref double _h,
						   ref double _s,
						   ref double _v)
        {
	        this.ToHSV(ref _h, ref _s, ref _v) ;

			_a = (uint)this.A / 255.0;
        }


        /// <summary>
        /// Creates a Color structure from a 32 bit ARGB value.
        /// </summary>
        /// <param name="_value">32 bit ARGB value</param>
        /// <returns>
        ///   DRAROVEL_Color structure.
        /// </returns>
        public static DRAROVEL_Color FromARGB(uint _value)
        {
			DRAROVEL_Color color = new DRAROVEL_Color();
			color.ARGB = _value;
            return color;
        }


        #endregion

		#region "color parse"

		/// <summary>
		///   Convert from HSL values.
		/// </summary>
		/// <param name="_h">
		///   hue from 0.0 to 1.0
		/// </param>
		/// <param name="_s">
		///   saturation from 0.0 to 1.0
		/// </param>
		/// <param name="_l">
		///   lightness from 0.0 to 1.0
		/// </param>
		public static DRAROVEL_Color FromHSL(float _h,
		                                 float _s,
										 float _l)
        {
			 return FromAHSL(1f, _h , _s , _l);
        }

        /// <summary>
        ///   Convert from HSL values and apply alpha value.
        ///   
        /// </summary>
        /// <param name="_a">
        ///   alpha from 0.0 to 1.0
        /// </param>
        /// <param name="_h">
        ///   hue from 0.0 to 1.0
        /// </param>
        /// <param name="_s">
        ///   saturation from 0.0 to 1.0
        /// </param>
        /// <param name="_l">
        ///   lightness from 0.0 to 1.0
        /// </param>
		public static DRAROVEL_Color FromAHSL(float _a,
		                                  float _h,
										  float _s,
										  float _l)
        {
			double temp1;
			// Alpha is clamped to 0..1 before scaling, so out-of-range input gives 0 or 255 rather
			// than wrapping around in the byte cast.
			byte alpha = (byte)(LorlaRel.RTL.__Global.RoundS((float)255.0 * 
			                                            LorlaRel.RTL.__Global.Max((float)0.0, 
																			  LorlaRel.RTL.__Global.Min((float)1.0, 
																									_a)))); 
			
			byte red;
			byte green;
			byte blue;
			double temp2;
			
			// Zero saturation is grey: all three channels take the clamped lightness, and hue is
			// ignored.
			if (_s == 0)
			{
				red = (byte)LorlaRel.RTL.__Global.RoundS((float)255.0 * 
				                                       LorlaRel.RTL.__Global.Max((float)0.0, 
													                         LorlaRel.RTL.__Global.Min((float)1.0, 
																			                       _l))); 
						
				green = red;
				blue = red;
			}
			else
			{
				// This gives the upper bound of the channel range. Example: l=0.5, s=1 gives temp2
				// = 1.0 and temp1 = 0.0, the full 0..255 range.
				if (_l <= 0.5)
					temp2 = _l * (1 + _s);
				else
					temp2 = _l + _s - _l * _s;
					
				temp1 = 2 * _l - temp2;
				
				// Red, green and blue sample the hue one third apart. Hue and lightness are not
				// clamped on this path, so the byte range depends on cN1.
				red = (byte)__Global.HueToColorByte( _h + (1.0 / 3.0),
				                          temp1, 
				                          temp2 ); 
				green = (byte)__Global.HueToColorByte( _h,
				                            temp1, 
				                            temp2 ); 
				blue = (byte)__Global.HueToColorByte( _h - (1.0 / 3.0),
				                           temp1, 
				                           temp2 ); 
			}

			DRAROVEL_Color color = FromARGB( alpha, red, green, blue ); 
            return color;
        }

        /// <summary>
        ///   Convert from HSV values.
        /// 
        /// </summary>
        /// <param name="_h">
        ///   hue from 0.0 to 1.0
        /// </param>
        /// <param name="_s">
        ///   saturation from 0.0 to 1.0
        /// </param>
        /// <param name="_v">
        ///   lightness from 0.0 to 1.0
        /// </param>
        /// <returns>
        ///   DRAROVEL_Color structure.
        /// 
        /// </returns>
		public static DRAROVEL_Color FromHSV(float _h,
		                                 float _s,
										 float _v)
        {
			return FromAHSV(1.0f , _h , _s , _v );
        }


        /// <summary>
        ///   Convert from HSV values and apply alpha value.
        /// 
        /// </summary>
        /// <param name="_a">
        ///   alpha from 0.0 to 1.0
        /// </param>
        /// <param name="_h">
        ///   hue from 0.0 to 1.0
        /// </param>
        /// <param name="_s">
        ///   saturation from 0.0 to 1.0
        /// </param>
        /// <param name="_v">
        ///   lightness from 0.0 to 1.0
        /// </param>
		public static DRAROVEL_Color FromAHSV(float _a,
		                                  float _h,
										  float _s,
										  float _v)
		{
			byte alpha = (byte)(LorlaRel.RTL.__Global.RoundS((float)255.0 * 
			                                            LorlaRel.RTL.__Global.Max((float)0.0, 
																			  LorlaRel.RTL.__Global.Min((float)1.0, 
																									_a)))); 
			
			byte red = (byte)0;
			byte green = (byte)0;
			byte blue = (byte)0;
			float fraction, p, q, t;
			int sector;
			// With zero value every channel is black, whatever the hue and saturation.
			if (_v == 0)
			{
			    red = (byte)0;
			    green = (byte)0;
			    blue = (byte)0;
			}
			else
			{
				fraction = (float)(_h * 6.0);
				// Hue in 0..1 is split into six 60-degree sectors. h=1.0 gives sector 6, which
				// is handled the same as sector 0.
				sector = LorlaRel.RTL.__Global.FloorS(fraction);
				fraction = fraction - sector;

				// Unlike the alpha, the saturation and value are not clamped here, so input
				// outside 0..1 can push the rounded results outside the byte range before the
				// cast.
				p = (float)(_v * (1.0 - _s));
				q = (float)(_v * (1.0 - _s * fraction));
				t = (float)(_v * (1.0 - _s * (1.0 - fraction)));

				switch (sector)
				{
					case 6:
					case 0:
						red = (byte)LorlaRel.RTL.__Global.RoundS(255f * _v);
						green = (byte)LorlaRel.RTL.__Global.RoundS(255f * t);
						blue = (byte)LorlaRel.RTL.__Global.RoundS(255f * p);
						break;

					case 1:
						red = (byte)LorlaRel.RTL.__Global.RoundS(255f * q);
						green = (byte)LorlaRel.RTL.__Global.RoundS(255f * _v);
						blue = (byte)LorlaRel.RTL.__Global.RoundS(255f * p);
						break;

					case 2:
						red = (byte)LorlaRel.RTL.__Global.RoundS(255f * p);
						green = (byte)LorlaRel.RTL.__Global.RoundS(255f * _v);
						blue = (byte)LorlaRel.RTL.__Global.RoundS(255f * t);
						break;

					case 3:
						red = (byte)LorlaRel.RTL.__Global.RoundS(255f * p);
						green = (byte)LorlaRel.RTL.__Global.RoundS(255f * q);
						blue = (byte)LorlaRel.RTL.__Global.RoundS(255f * _v);
						break;

					case 4:
						red = (byte)LorlaRel.RTL.__Global.RoundS(255f * t);
						green = (byte)LorlaRel.RTL.__Global.RoundS(255f * p);
						blue = (byte)LorlaRel.RTL.__Global.RoundS(255f * _v);
						break;

					case 5:
						red = (byte)LorlaRel.RTL.__Global.RoundS(255f * _v);
						green = (byte)LorlaRel.RTL.__Global.RoundS(255f * p);
						blue = (byte)LorlaRel.RTL.__Global.RoundS(255f * q);
						break;

					default:
						break;
				}
			}

			DRAROVEL_Color color = FromARGB( alpha, red, green, blue ); 
			return color;
        }


		/// <summary>
		///   Convert from CMYK values.
		/// </summary>
		/// <param name="_c">
		///   from 0.0 to 1.0
		/// </param>
		/// <param name="_m">
		///   from 0.0 to 1.0
		/// </param>
		/// <param name="_y">
		///   from 0.0 to 1.0
		/// </param>
		/// <param name="_k">
		///   from 0.0 to 1.0
		/// </param>
		/// <returns>
		///   DRAROVEL_Color structure.
		/// </returns>
		public static DRAROVEL_Color FromCMYK(float _c,
		                                  float _m,
										  float _y,
										  float _k)
        {
			return FromACMYK( 1f , _c , _m , _y , _k  ) ;     
        }


        /// <summary>
		///   Convert from CMYK values and apply alpha value.
		/// </summary>
        /// <param name="_a">
        ///   alpha from 0.0 to 1.0
        /// </param>
		/// <param name="_c">
		///   from 0.0 to 1.0
		/// </param>
		/// <param name="_m">
		///   from 0.0 to 1.0
		/// </param>
		/// <param name="_y">
		///   from 0.0 to 1.0
		/// </param>
		/// <param name="_k">
		///   from 0.0 to 1.0
		/// </param>
        public static DRAROVEL_Color FromACMYK(float _a,
		                                   float _c,
										   float _m,
										   float _y,
										   float _k)
        {
			byte valA;
			byte valR;
			byte valG;
			byte valB;
			
			float alpha = LorlaRel.RTL.__Global.Max( (float)0.0, LorlaRel.RTL.__Global.Min( (float)1.0, _a ) ) ; 
			float cyan = LorlaRel.RTL.__Global.Max( (float)0.0, LorlaRel.RTL.__Global.Min( (float)1.0, _c ) ) ; 
			float magenta = LorlaRel.RTL.__Global.Max( (float)0.0, LorlaRel.RTL.__Global.Min( (float)1.0, _m ) ) ; 
			float yellow = LorlaRel.RTL.__Global.Max( (float)0.0, LorlaRel.RTL.__Global.Min( (float)1.0, _y ) ) ; 
			float black = LorlaRel.RTL.__Global.Max( (float)0.0, LorlaRel.RTL.__Global.Min( (float)1.0, _k ) ) ; 
			
			valA = (byte)LorlaRel.RTL.__Global.RoundS( (float)255.0 * alpha ) ; 
			// Example: c=0, k=0.5 gives red = round(255 * 1 * 0.5) = 128 (127.5 rounded, depending
			// on how RoundS handles halves).
			valR = (byte)LorlaRel.RTL.__Global.RoundS( (float)255.0 * (1f-cyan) * (1f-black) ) ; 
			valG = (byte)LorlaRel.RTL.__Global.RoundS( (float)255.0 * (1f-magenta) * (1f-black) ) ; 
			valB = (byte)LorlaRel.RTL.__Global.RoundS( (float)255.0 * (1f-yellow) * (1f-black) ) ; 


			DRAROVEL_Color color = FromARGB( valA, valR, valG, valB ); 
            return color;
        }

		/// <summary>
		///   Convert to CMYK.
		/// </summary>
        /// <param name="_c">from 0.0 to 1.0</param>
        /// <param name="_m">from 0.0 to 1.0</param>
        /// <param name="_y">from 0.0 to 1.0</param>
        /// <param name="_k">from 0.0 to 1.0</param>
		public void ToCMYK(ref double _c,
		                   ref double _m,
						   ref double _y,
						   ref double _k)
        {
			double zero;
			double red = (uint)this.R / 255.0  ;
			double green = (uint)this.G / 255.0  ;
			double blue = (uint)this.B / 255.0  ;
			
			zero = 0;
			_c = zero ;
			_m = zero ;
			_y = zero ;
			// K is one minus the brightest channel, so pure black gives K=1, and the guard below
			// avoids dividing by zero; C, M and Y then stay 0.
			_k = 1.0 - LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max( red, green ), blue) ;
			if (_k < 1.0)
			{
				double divisor = 1.0 - _k ;
				// Example: (255,128,0) gives K=0, C=0, M about 0.498, Y=1.
				_c = (1.0-red-_k)/divisor ;
				_m = (1.0-green-_k)/divisor ;
				_y = (1.0-blue-_k)/divisor ;
			}
        }

		/// <summary>
		///   Convert to ACMYK.
		/// </summary>
        /// <param name="_a">from 0.0 to 1.0</param>
        /// <param name="_c">from 0.0 to 1.0</param>
		/// <param name="_m">from 0.0 to 1.0</param>
		/// <param name="_y">from 0.0 to 1.0</param>
		/// <param name="_k">from 0.0 to 1.0</param>
		public void ToACMYK(ref double _a,
		                    ref double _c,
							ref double _m,
							ref double _y,
							ref double _k)
        {
	        _a = (uint)this.A / 255.0;
	        this.ToCMYK(ref _c , ref _m , ref _y , ref _k) ;
        }


        /// <summary>
        ///   Convert to a string.
        /// </summary>
        /// <returns>
        ///   String representation of values.
        /// </returns>
        /// <param name="_addAlpha">
        /// if true, DRAROVEL_Color.ARGB is added as a hex value; if false, DRAROVEL_Color.RGB will be added as a hex value
        /// </param>
        /// <param name="_addHash">
        ///   if true, '#' will be added at the beginning of the line
        /// </param>
        public string ToString(bool _addAlpha = true,
		                       bool _addHash = false )
        {
			String result;
			if ( _addAlpha )
				result = LorlaRel.RTL.__Global.Format( "%.8x" , new object[] { this.ARGB } ) ; 
			else
				result = LorlaRel.RTL.__Global.Format( "%.6x" , new object[] { this.ToRGB() } ) ; 
			if ( _addHash )
				result = ( "#" + result ) ; 
            return result ;
        }
		#region Private
		
		#endregion Private

		#endregion ToX

    }
}
