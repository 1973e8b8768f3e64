/*
 * Splits a comma-separated zone string into tokens and reads colors and numbers from it, with an
 * optional trailing RGB or BGR marker that sets the channel order. A separate generator turns a
 * value range into formatted zone definition strings, each with a gradient color and values
 * rounded to a precision taken from the full range. A Catmull-Rom spline evaluator must be given
 * four points through Prepare before Calculate can interpolate between the middle two.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	internal partial class T_ParseZones : DRAROVEL_Object
	{
		internal int FCount;
		internal bool FIsRGB;

		internal DRAROVEL_Tokenizer tkn;

		protected internal override void doDestroy()
		{
			// FreeObject takes a ref object, so the tokenizer goes through an object local and the
			// result is written back before the base destroy runs.
			object obj = tkn;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			tkn = (DRAROVEL_Tokenizer)obj;

			base.doDestroy();
		}

		public T_ParseZones(String _txt)
		{
			// Without a trailing marker the tokens are read in RGB order.
			FIsRGB = true;

			tkn = new DRAROVEL_Tokenizer();
			tkn.ExecuteEx(_txt, ',');
			FCount = tkn.Result.Count;
			// A trailing "RGB" or "BGR" token only sets the order; FCount drops by one so Count
			// excludes it, although the token stays in tkn.Result.
			if (FCount > 0)
				if (LorlaRel.RTL.__Global.CompareText(tkn.Result[FCount - 1], "RGB") == 0)
				{
					FIsRGB = true;
					FCount--;
				}
				else if (LorlaRel.RTL.__Global.CompareText(tkn.Result[FCount - 1], "BGR") == 0)
				{
					FIsRGB = false;
					FCount--;
				}
		}

		/// <summary>
		/// Exchanges the red and blue channels (RGB and BGR order); alpha and green stay.
		/// </summary>
		private static void swapcolor(ref DRAROVEL_Color _color)
		{
			_color = DRAROVEL_Color.FromARGB(_color.A, _color.B, _color.G, _color.R);
		}

		public DRAROVEL_Color ReadRGB(int _idx)
		{
			// An empty token yields the color built from ARGB value 0.
			DRAROVEL_Color res = DRAROVEL_Color.FromARGB(0);

			string an_element;

			an_element = tkn.Result[_idx];
			if (LorlaRel.RTL.__Global.IsStringEmpty(an_element))
				return res;

			res = __Global.ParamColor(an_element, DRAROVEL_Color.Black);
			// The parsed color is swapped unless the token's form matches the order: a ':' at a
			// Pos result above 1 is swapped only in BGR mode, and a token starting with '$' or a
			// digit only in RGB mode. Any other token is always swapped.
			if (LorlaRel.RTL.__Global.Pos(":", an_element) > 1)
			{
				if (!FIsRGB)
					swapcolor(ref res);
			}
			else
				if (an_element[0] == '$' || (an_element[0] >= '0' && an_element[0] <= '9'))
				{
					if (FIsRGB)
						swapcolor(ref res);
				}
				else
				{
					swapcolor(ref res);
				}

			return res;
		}

		public double ReadFloat(int _idx)
		{
			double res;

			// The index is not checked against Count, so it can also reach the marker token.
			res = LorlaRel.RTL.__Global.DotStrToFloat(tkn.Result[_idx]);
			return res;
		}

		public int Count
		{
			get {return FCount;}
		}

		public bool IsRGB
		{
			get {return FIsRGB;}
		}
	}

	public struct TGridContributor
	{
		/**
		 * Scale weight based on original value.
		 */
		public float weight;

		/**
		 * Original pixel's index.
		 */
		public int pixel_idx;
	}

	internal struct TGridContributorEntry
	{
		/// <summary>
		/// Actual number of contributors.
		/// </summary>
		public int num;

		/// <summary>
		/// List of all contributors.
		/// </summary>
		public TGridContributor[] contributors;
	}

	internal class T_AltitudeZoneGenerator
	{
		internal LorlaRel.RTL.TStringList FZoneDefinitions;

		internal DRAROVEL_ColorInterpolationMode colorSpace;
		internal double minVal;
		internal double maxVal;
		internal double dZEpsilon;
		internal double lastLegendVal;
		internal int precision;

		internal void calcPrec( double _min_val, double _max_val )
		{
			// Precision is never positive: a span of 50 gives RoundS(1.699) - 3 = -1, so one
			// decimal, and a span of 0.5 gives 0 - 3 = -3. A span of 1000 or more gives 0.
			double d = LorlaRel.RTL.__Global.Abs( _max_val - _min_val );
			if( LorlaRel.RTL.__Global.SameValue( d, 0, dZEpsilon ) )
				precision = 0;
			else
				precision = ( int )LorlaRel.RTL.__Global.Min( 0L, LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Log10( d ) ) - 3L );
		}

		internal double doPrec( double _val, int _offset )
		{
			// tmp is the rounding step, 10 to the precision; RoundTo trims the float error of
			// IntPower.
			double tmp = LorlaRel.RTL.__Global.RoundTo( LorlaRel.RTL.__Global.IntPower( 10, precision ), precision );
			// Floors to the step, then moves _offset steps: with precision -1, 12.37 gives 12.3,
			// and with offset 1 it gives 12.4.
			double result = ( LorlaRel.RTL.__Global.FloorS( _val / tmp ) + _offset ) * tmp;
			return result;
		}

		internal double doPrec( double _val )
		{
			return doPrec( _val, 0 );
		}

		internal string prepareZoneDefinition( string _fmt, double _min, double _max, DRAROVEL_Color _color )
		{
			// The minimum is passed twice; a three-field format uses only min, max and color,
			// while the four-field form also writes the minimum again as a fourth field.
			string result = LorlaRel.RTL.__Global.Format( _fmt, new object[] {
				LorlaRel.RTL.__Global.DotFloatToStrPrec( _min, -precision ),
				LorlaRel.RTL.__Global.DotFloatToStrPrec( _max, -precision ), 
				__Global.ConstructParamColor( _color ), 
				LorlaRel.RTL.__Global.DotFloatToStrPrec( _min, -precision ) } );
			return result;
		}

		public LorlaRel.RTL.TStringList ZoneDefinitions { get { return FZoneDefinitions; } }

		public T_AltitudeZoneGenerator( 
			DRAROVEL_ColorInterpolationMode _color_space,
			double _min_val, double _max_val,
			double _dZEpsilon
		)
		{
			colorSpace = _color_space;
			minVal = _min_val;
			maxVal = _max_val;
			dZEpsilon = _dZEpsilon;
			// lastLegendVal starts at minVal and is never reset, so the legend positions carry
			// over across calls to GenerateZoneDefinitions.
			lastLegendVal = minVal;

			FZoneDefinitions = new LorlaRel.RTL.TStringList();
			calcPrec( this.minVal, this.maxVal );
		}

		public void GenerateZoneDefinitions(
			DRAROVEL_Color _start_color,
			DRAROVEL_Color _end_color,
			double _min_val,
			double _max_val,
			bool _middle_mode,
			double _ramp_interval,
			double _legend_interval
		)
		{
			DRAROVEL_Color clr = new DRAROVEL_Color();
			double range = _max_val - _min_val;
			// For a range of 100 and a ramp interval of 10, the ceiling and floor are both 10, so
			// outside middle mode an 11th zone is added. A range of 95 gives 10 zones either way.
			int zone_num = LorlaRel.RTL.__Global.CeilS( range / _ramp_interval );

			if( ( !_middle_mode ) && (zone_num == LorlaRel.RTL.__Global.FloorS( range / _ramp_interval)))
				zone_num++;

			double max_generated;
			if (_middle_mode) {
				max_generated = _max_val;
			} else {
				// Outside middle mode the gradient ends at the start of the last zone, so that
				// zone gets the full end color.
				max_generated = _min_val + (zone_num - 1) * _ramp_interval;
			}

			int zone_num_sub1 = zone_num - 1;
			for( int i = 0; i <= zone_num_sub1; i++ )
			{
				// Despite its name, this is true only for the last zone.
				bool first_or_last = ( i == zone_num - 1 );

				double start = _min_val + i * _ramp_interval;
				string fmt = "%s,%s,%s";
				// The four-field format marks a legend entry: once a zone start reaches
				// lastLegendVal within dZEpsilon, and the legend value then advances by
				// _legend_interval.
				if( ( lastLegendVal - start ) <= dZEpsilon )
				{
					fmt = "%s,%s,%s,%s";
					lastLegendVal += _legend_interval;
				}
				else if( i == 0 )
				{
					fmt = "%s,%s,%s,%s";
					if (_middle_mode)
						lastLegendVal += _legend_interval;
				}
				else if( first_or_last && !_middle_mode )
					fmt = "%s,%s,%s,%s";

				int adj = 0;
				double end;
				if( first_or_last )
				{
					end = _max_val;
					// The last zone ends at _max_val; outside middle mode adj moves the rounded
					// end one precision step up.
					if( !_middle_mode )
						adj = 1;
				}
				else
					end = _min_val + ( i + 1 ) * _ramp_interval;

				// Only the RGB and HSL modes set clr here.
				switch( colorSpace )
				{
					case DRAROVEL_ColorInterpolationMode.RGB:
						clr = __Global.GradientColorARGB(
							_start_color, _end_color, _min_val, max_generated, start );
						break;
					case DRAROVEL_ColorInterpolationMode.HSL:
						clr = __Global.GradientColor(
							_start_color, _end_color, _min_val, max_generated, start );
						break;
				}

				string s = prepareZoneDefinition( fmt, doPrec( start ), doPrec( end, adj ), clr );
				FZoneDefinitions.Add( s );
			} // for
		}

		/// <summary>
		/// Unlike generated zones, the maximum is rounded down with no extra step.
		/// </summary>
		public void AddZoneDefinition( string _fmt, double _min, double _max, DRAROVEL_Color _color )
		{
			string s = prepareZoneDefinition( _fmt, doPrec( _min ), doPrec( _max ), _color );
			FZoneDefinitions.Add( s );
		}
    }

	public class T_CatmullRomSpline
	{
		/// <summary>
		/// Kept in the range 0 to 1 by fset_Exponent, which ignores values outside it.
		/// </summary>
		internal double FExponent;

		internal bool bReady;

		internal DRAROVEL_Point3D  P0;
		internal DRAROVEL_Point3D  P1;
		internal DRAROVEL_Point3D  P2;
		internal DRAROVEL_Point3D  P3;

		internal double T0;
		internal double T1;
		internal double T2;
		internal double T3;

		internal double T10;
		internal double T21;
		internal double T32;
		internal double T20;
		internal double T31;

		internal double fget_Exponent()
		{
			return FExponent;
		}
		internal void fset_Exponent( double _val )
		{
			if(( _val < 0 ) || (_val > 1 ))
				return;
			FExponent = _val;
		}

		/// <summary>
		/// Adds the distance between the points over X, Y, Z and M, raised to FExponent, to the
		/// previous knot. Exponent 0 gives a step of 1, and exponent 1 gives the plain distance.
		/// Power(sq, 0.5 * FExponent) equals distance to FExponent: with a squared distance of 16
		/// and exponent 0.5 the step is 2.
		/// </summary>
		internal double getKnot( double _kn0, DRAROVEL_Point3D _pt0, DRAROVEL_Point3D _pt1 )
		{
			double dX, dY, dZ, dM, points_magnitude, result;
			if( FExponent == 0 )
			{
				result = 1 + _kn0;
				return result;
			}

			dX = _pt1.X - _pt0.X;
			dY = _pt1.Y - _pt0.Y;
			dZ = _pt1.Z - _pt0.Z;
			dM = _pt1.M - _pt0.M;
			points_magnitude = ( dX * dX ) + ( dY * dY ) + ( dZ * dZ ) + ( dM * dM );

			if( FExponent == 1 )
			{
				result = LorlaRel.RTL.__Global.Sqrt( points_magnitude ) + _kn0;
				return result;
			}

			result = LorlaRel.RTL.__Global.Power( points_magnitude, 0.5 * FExponent ) + _kn0;
			return result;
		}

		public T_CatmullRomSpline()
		{
			// The default of 0.5 gives centripetal knot spacing.
			FExponent = 0.5;

			bReady = false;

			T0 = 0;
			T1 = 0;
			T2 = 0;
			T3 = 0;
		}

		public void Prepare( DRAROVEL_Point3D _p0, DRAROVEL_Point3D _p1, DRAROVEL_Point3D _p2, DRAROVEL_Point3D _p3 )
		{
			bReady = true;

			P0 = _p0;
			P1 = _p1;
			P2 = _p2;
			P3 = _p3;

			// Knots accumulate from 0, each from the previous point pair.
			T0 = 0;
			T1 = getKnot( T0, _p0, _p1 );
			T2 = getKnot( T1, _p1, _p2 );
			T3 = getKnot( T2, _p2, _p3 );

			T10 = T1 - T0;
			// Any zero knot gap, such as repeated points when the exponent is above 0, clears
			// bReady, so Calculate never divides by it.
			if( T10 == 0 )
				bReady = false;
			T21 = T2 - T1;
			if( T21 == 0 )
				bReady = false;
			T32 = T3 - T2;
			if( T32 == 0 )
				bReady = false;
			T20 = T2 - T0;
			if( T20 == 0 )
				bReady = false;
			T31 = T3 - T1;
			if( T31 == 0 )
				bReady = false;
		}

		/// <summary>
		/// Evaluates the Barry-Goldman pyramid: three linear blends of neighboring points, two
		/// blends of those, then a final blend over T1 to T2. At _t equal to T1 the result is P1,
		/// and at T2 it is P2.
		/// </summary>
		public DRAROVEL_Point3D Calculate( double _t )
		{
			DRAROVEL_Point3D L0, L1, L2, Q0, Q1, Q2, B, result;
			double f0, f1;

			// An unprepared spline, or one with a zero knot gap, yields the origin.
			if( !Ready )
			{
				result = __Global.GisPoint3D( 0, 0, 0 );
				return result;
			}

			f0 = ( T1 - _t ) / T10;
			f1 = ( _t - T0 ) / T10;
			L0.X = ( f0 * P0.X ) + ( f1 * P1.X );
			L0.Y = ( f0 * P0.Y ) + ( f1 * P1.Y );
			L0.Z = ( f0 * P0.Z ) + ( f1 * P1.Z );
			L0.M = ( f0 * P0.M ) + ( f1 * P1.M );

			f0 = ( T2 - _t ) / T21;
			f1 = ( _t - T1 ) / T21;
			L1.X = ( f0 * P1.X ) + ( f1 * P2.X );
			L1.Y = ( f0 * P1.Y ) + ( f1 * P2.Y );
			L1.Z = ( f0 * P1.Z ) + ( f1 * P2.Z );
			L1.M = ( f0 * P1.M ) + ( f1 * P2.M );

			f0 = ( T3 - _t ) / T32;
			f1 = ( _t - T2 ) / T32;
			L2.X = ( f0 * P2.X ) + ( f1 * P3.X );
			L2.Y = ( f0 * P2.Y ) + ( f1 * P3.Y );
			L2.Z = ( f0 * P2.Z ) + ( f1 * P3.Z );
			L2.M = ( f0 * P2.M ) + ( f1 * P3.M );

			f0 = ( T2 - _t ) / T20;
			f1 = ( _t - T0 ) / T20;
			Q0.X = ( f0 * L0.X ) + ( f1 * L1.X );
			Q0.Y = ( f0 * L0.Y ) + ( f1 * L1.Y );
			Q0.Z = ( f0 * L0.Z ) + ( f1 * L1.Z );
			Q0.M = ( f0 * L0.M ) + ( f1 * L1.M );

			f0 = ( T3 - _t ) / T31;
			f1 = ( _t - T1 ) / T31;
			Q1.X = ( f0 * L1.X ) + ( f1 * L2.X );
			Q1.Y = ( f0 * L1.Y ) + ( f1 * L2.Y );
			Q1.Z = ( f0 * L1.Z ) + ( f1 * L2.Z );
			Q1.M = ( f0 * L1.M ) + ( f1 * L2.M );

			f0 = ( T2 - _t ) / T21;
			f1 = ( _t - T1 ) / T21;
			B.X = ( f0 * Q0.X ) + ( f1 * Q1.X );
			B.Y = ( f0 * Q0.Y ) + ( f1 * Q1.Y );
			B.Z = ( f0 * Q0.Z ) + ( f1 * Q1.Z );
			B.M = ( f0 * Q0.M ) + ( f1 * Q1.M );

			result = B;
			return result;
		}

		public double Exponent
		{
			get
			{
				return fget_Exponent() ;
			}
			set
			{
				fset_Exponent( value ) ;
			}
		}

		public double Knot0
		{
			get
			{
				return T0;
			}
		}

		public double Knot1
		{
			get
			{
				return T1;
			}
		}

		public double Knot2
		{
			get
			{
				return T2;
			}
		}

		public double Knot3
		{
			get
			{
				return T3;
			}
		}

		public bool Ready
		{
			get
			{
				return bReady;
			}
		}
	}
}
