/*
 * Parses comma-separated colour lists, builds formatted colour-ramp entries, evaluates a
 * four-point interpolating spline and supplies small stream helpers. ColorListParser splits the
 * text once in its constructor, and GetColor and GetValue then read single tokens by index.
 * ColorRampBuilder fixes a rounding step from the whole value range when it is built, then
 * AddRange and AddItem append text lines that share that precision and a running label bound.
 * FlexSpline must be given its points through SetPoints before GetPoint returns anything but the
 * origin.
 */
namespace Internal
{
	using System.IO;
	using System.Text;
	using System.Xml.Serialization;
	using BranoMex.Elements.System;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	using RtlGlobal = LorlaRel.RTL.__Global;
	using RennorixGlobal = LorlaRel.RENNORIX.__Global;

	internal partial class ColorListParser : DRAROVEL_Object
	{
		internal int count;
		internal bool isRgb;
		
		internal DRAROVEL_Tokenizer tokenizer;
		/// <summary>
		/// Frees the tokenizer through an object local because FreeObject takes a ref object;
		/// whatever it leaves there is written back to the field.
		/// </summary>
		protected internal override void doDestroy()
		{
			object tmp = tokenizer;
			RtlGlobal.FreeObject(ref tmp);
			tokenizer = (DRAROVEL_Tokenizer)tmp;
			base.doDestroy();
		}
		
		public ColorListParser(string _string) 
		{
			// RGB order is assumed unless the last token says otherwise.
			isRgb = true;
			
			tokenizer = new DRAROVEL_Tokenizer();
			tokenizer.ExecuteEx(_string, ',');
			count = tokenizer.Result.Count;
			if (count > 0)
			{
				// A trailing RGB or BGR marker only sets the order and is left out of count,
				// though it stays in tokenizer.Result, so valid indexes run from 0 to Count - 1.
				if (RtlGlobal.CompareText(tokenizer.Result[count - 1], "RGB") == 0)
				{
					isRgb = true;
					count--;
				}
				else
				if (RtlGlobal.CompareText(tokenizer.Result[count - 1], "BGR") == 0)
				{
					isRgb = false;
					count--;
				}
			}
		}
		
		public DRAROVEL_Color GetColor(int _idx)
		{
			// The colour sits in a struct so fDPv can replace it through a ref argument.
			ColorHolder holder = new ColorHolder();
			string s;
			holder.res = DRAROVEL_Color.FromARGB(0u);
			s = tokenizer.Result[_idx];
			// An empty token returns the zero ARGB value without being parsed.
			if (RtlGlobal.IsStringEmpty(s))
			{
				return holder.res;
			}
			holder.res = RennorixGlobal.ParamColor(s, DRAROVEL_Color.Black);
			// Pos is 1-based, so this is true only when a colon appears after the first character.
			if (RtlGlobal.Pos(":", s) > 1)
			{
				if (!isRgb)
					fDPv(ref holder);
			}
			else
			if (RtlGlobal.CharInSet(s[0], new Set<char>(new byte[]{0, 0, 0, 0, 16, 0, 255, 3})))
			{
				if (isRgb)
					fDPv(ref holder);
			}
			else
				fDPv(ref holder);
			return holder.res;
		}
		
		public double GetValue(int _idx)
		{
			return RtlGlobal.DotStrToFloat(tokenizer.Result[_idx]);
		}
		
		public int Count
		{
			get
			{
				return count;
			}
		}
		
		public bool IsRgb()
		{
			return isRgb;
		}
		
		internal struct ColorHolder
		{
			public DRAROVEL_Color res;
		}
	}
	
	internal class ColorRampBuilder
	{
		internal TStringList items;
		internal DRAROVEL_ColorInterpolationMode colorMode;
		internal double minValue;
		internal double maxValue;
		internal double accuracy;
		internal double nextBound;
		internal int precision;
		internal double step;
		/// <summary>
		/// Picks the number of decimals from the range width. For 0..250, Log10(250) is about 2.4,
		/// which rounds to 2, so precision is Min(0, -1) = -1 and step is 0.1. A width of 0.5 gives
		/// Log10 near -0.3, which rounds to 0, so precision is -3 and step is 0.001.
		/// </summary>
		internal void computePrecision(double _min, double _max)
		{
			double d = RtlGlobal.Abs(_max - _min);
			// A zero-width range keeps precision 0, so step is 1.
			if (RennorixGlobal.GisIsSameValue(d, 0d, accuracy))
				precision = 0;
			else
			{
				precision = (int)(RtlGlobal.RoundS(RtlGlobal.Log10(d)));
				if (precision > 18)
					precision = precision - 18;
				else
				if (precision < -18)
					precision = precision + 18;
				else
					precision = RtlGlobal.Min(0, (precision - 3));
			}
			step = RtlGlobal.RoundTo(RtlGlobal.IntPower(10d, precision), precision);
		}
		
		/// <summary>
		/// Truncates onto the step grid, then moves by _delta steps. With step 0.1, 2.37 becomes
		/// 2.3, and with _delta 1 it becomes 2.4, which lets a rounded upper bound still cover the
		/// real value.
		/// </summary>
		internal double roundValue(double _val, int _delta = 0)
		{
			return (RtlGlobal.TruncS(_val / step) + _delta) * step;
		}
		
		internal string formatItem(string _frm, double _min, double _max, DRAROVEL_Color _clr)
		{
			// Min is passed twice so a four-field format repeats it as a label, while the
			// three-field format ignores the extra argument.
			return RtlGlobal.Format(_frm, new object[]{RtlGlobal.DotFloatToStrPrec(_min, -precision), RtlGlobal.DotFloatToStrPrec(_max, -precision), RennorixGlobal.ConstructParamColor(_clr), RtlGlobal.DotFloatToStrPrec(_min, -precision)});
		}
		
		public TStringList GetItems()
		{
			return items;
		}
		
		public ColorRampBuilder(DRAROVEL_ColorInterpolationMode _colormode, double _minval, double _maxval, double _accuracy) 
		{
			colorMode = _colormode;
			minValue = _minval;
			maxValue = _maxval;
			accuracy = _accuracy;
			nextBound = minValue;
			items = new TStringList();
			computePrecision(minValue, maxValue);
		}
		
		/// <summary>
		/// Appends one line per band of width _bounds between _minval and _maxval. Bands reach the
		/// four-field, labelled format whenever the running nextBound has been reached, and
		/// nextBound then moves on by _Delta.
		/// </summary>
		public void AddRange(DRAROVEL_Color _startColor, DRAROVEL_Color _endColor, double _minval, double _maxval, bool _logmode, double _bounds, double _Delta)
		{
			double rng;
			int cnt;
			double nval;
			double mval;
			int k;
			bool isMax;
			double t2, tx;
			string frm;
			DRAROVEL_Color cc = default(DRAROVEL_Color);
			string res;
			rng = _maxval - _minval;
			// With range 10 and bounds 3, cnt is Ceil(3.33) = 4. With bounds 2.5, Ceil and Floor
			// both give 4, so linear mode adds a fifth band that starts at 10.
			cnt = RtlGlobal.CeilS(rng / _bounds);
			if (!(_logmode) && (cnt == RtlGlobal.FloorS(rng / _bounds)))
				cnt++;
			// nval is the value that gets the end colour. In linear mode it is the start of the
			// last band, 9 when bounds is 3, so that band is drawn fully in _endColor.
			if (_logmode)
				nval = _maxval;
			else
				nval = _minval + (cnt - 1) * _bounds;
			for (k = 0; k <= cnt - 1; k++)
			{
				isMax = k == cnt - 1;
				mval = _minval + k * _bounds;
				frm = "%s,%s,%s";
				if (nextBound - mval <= accuracy)
				{
					frm = "%s,%s,%s,%s";
					nextBound = nextBound + _Delta;
				}
				else
				if (k == 0)
				{
					frm = "%s,%s,%s,%s";
					if (_logmode)
						nextBound = nextBound + _Delta;
				}
				else
				if (isMax && (!(_logmode)))
					frm = "%s,%s,%s,%s";
				// The last band ends at _maxval instead of a full step, so with bounds 3 over
				// 0..10 it runs from 9 to 10.
				if (isMax)
					tx = _maxval;
				else
					tx = _minval + (k + 1) * _bounds;
				// Any other interpolation mode leaves cc at its default value.
				if (colorMode == DRAROVEL_ColorInterpolationMode.RGB)
					cc = RennorixGlobal.GradientColorARGB(_startColor, _endColor, _minval, nval, mval);
				else
				if (colorMode == DRAROVEL_ColorInterpolationMode.HSL)
					cc = RennorixGlobal.GradientColor(_startColor, _endColor, _minval, nval, mval);
				t2 = roundValue(tx, 0);
				// If truncation moved the last upper bound below _maxval by more than accuracy, it
				// is rounded up one step.
				if (isMax && !(RennorixGlobal.GisIsSameValue(t2, _maxval, accuracy)))
					t2 = roundValue(tx, 1);
				res = formatItem(frm, roundValue(mval, 0), t2, cc);
				items.Add(res);
			}
		}
		
		public void AddItem(string _frm, double _minval, double _maxval, DRAROVEL_Color _clr, bool _fract)
		{
			string res;
			double mval;
			mval = roundValue(_maxval, 0);
			// With _fract set, an upper value that truncation shortened is pushed up one step, as
			// in AddRange.
			if (_fract && !(RennorixGlobal.GisIsSameValue(mval, _maxval, accuracy)))
				mval = roundValue(_maxval, 1);
			res = formatItem(_frm, roundValue(_minval, 0), mval, _clr);
			items.Add(res);
		}
	}
	
	internal class FlexSpline
	{
		internal double exponent;
		internal bool valid;
		internal DRAROVEL_Point3D point0;
		internal DRAROVEL_Point3D point1;
		internal DRAROVEL_Point3D point2;
		internal DRAROVEL_Point3D point3;
		internal double knot0;
		internal double knot1;
		internal double knot2;
		internal double knot3;
		internal double span01;
		internal double span12;
		internal double span23;
		internal double span02;
		internal double span13;
		internal double getExponent()
		{
			return exponent;
		}
		
		internal void setExponent(double _v)
		{
			// Values outside 0..1 are ignored and the previous exponent is kept.
			if ((_v < 0) || (_v > 1))
				return ;
			exponent = _v;
		}

		/// <summary>
		/// Returns _l plus the distance between the points, including M, raised to exponent. A
		/// distance of 4 with exponent 0.5 gives 16^0.25 = 2, and exponent 0 gives even spacing of
		/// 1.
		/// </summary>
		internal double nextKnot(double _l, DRAROVEL_Point3D _p0, DRAROVEL_Point3D _p1)
		{
			double dX;
			double dY;
			double dZ;
			double dM;
			double dS;
			if (exponent == 0)
			{
				return 1 + _l;
			}
			dX = _p1.X - _p0.X;
			dY = _p1.Y - _p0.Y;
			dZ = _p1.Z - _p0.Z;
			dM = _p1.M - _p0.M;
			dS = dX * dX + dY * dY + dZ * dZ + dM * dM;
			if (exponent == 1)
			{
				return RtlGlobal.Sqrt(dS) + _l;
			}
			return RtlGlobal.Power(dS, 0.5 * exponent) + _l;
		}
		
		public FlexSpline() 
		{
			// 0.5 gives centripetal knot spacing, 0 gives uniform spacing and 1 gives chordal
			// spacing.
			exponent = 0.5;
			valid = false;
			knot0 = 0;
			knot1 = 0;
			knot2 = 0;
			knot3 = 0;
		}
		
		public void SetPoints(DRAROVEL_Point3D _vec1, DRAROVEL_Point3D _vec2, DRAROVEL_Point3D _vec3, DRAROVEL_Point3D _vec4)
		{
			valid = true;
			point0 = _vec1;
			point1 = _vec2;
			point2 = _vec3;
			point3 = _vec4;
			knot0 = 0;
			knot1 = nextKnot(knot0, _vec1, _vec2);
			knot2 = nextKnot(knot1, _vec2, _vec3);
			knot3 = nextKnot(knot2, _vec3, _vec4);
			span01 = knot1 - knot0;
			// A zero span, for example from repeated points when exponent is above 0, marks the
			// spline invalid so GetPoint never divides by zero.
			if (span01 == 0)
				valid = false;
			span12 = knot2 - knot1;
			if (span12 == 0)
				valid = false;
			span23 = knot3 - knot2;
			if (span23 == 0)
				valid = false;
			span02 = knot2 - knot0;
			if (span02 == 0)
				valid = false;
			span13 = knot3 - knot1;
			if (span13 == 0)
				valid = false;
		}
		
		/// <summary>
		/// Uses the Barry–Goldman pyramid: three linear blends of neighbouring points, two blends
		/// of those, then a final blend over knot1..knot2. Passing _l from Knot1() to Knot2()
		/// traces the curve from point1 to point2.
		/// </summary>
		public DRAROVEL_Point3D GetPoint(double _l)
		{
			DRAROVEL_Point3D Q0 = new DRAROVEL_Point3D();
			DRAROVEL_Point3D Q1 = new DRAROVEL_Point3D();
			DRAROVEL_Point3D Q2 = new DRAROVEL_Point3D();
			DRAROVEL_Point3D Q3 = new DRAROVEL_Point3D();
			DRAROVEL_Point3D Q4 = new DRAROVEL_Point3D();
			DRAROVEL_Point3D Q5 = new DRAROVEL_Point3D();
			double d, d1;
			if (!IsValid())
			{
				return RennorixGlobal.GisPoint3D(0, 0, 0);
			}
			d = (knot1 - _l) / span01;
			d1 = (_l - knot0) / span01;
			Q1.X = d * point0.X + d1 * point1.X;
			Q1.Y = d * point0.Y + d1 * point1.Y;
			Q1.Z = d * point0.Z + d1 * point1.Z;
			Q1.M = d * point0.M + d1 * point1.M;
			d = (knot2 - _l) / span12;
			d1 = (_l - knot1) / span12;
			Q2.X = d * point1.X + d1 * point2.X;
			Q2.Y = d * point1.Y + d1 * point2.Y;
			Q2.Z = d * point1.Z + d1 * point2.Z;
			Q2.M = d * point1.M + d1 * point2.M;
			d = (knot3 - _l) / span23;
			d1 = (_l - knot2) / span23;
			Q3.X = d * point2.X + d1 * point3.X;
			Q3.Y = d * point2.Y + d1 * point3.Y;
			Q3.Z = d * point2.Z + d1 * point3.Z;
			Q3.M = d * point2.M + d1 * point3.M;
			d = (knot2 - _l) / span02;
			d1 = (_l - knot0) / span02;
			Q4.X = d * Q1.X + d1 * Q2.X;
			Q4.Y = d * Q1.Y + d1 * Q2.Y;
			Q4.Z = d * Q1.Z + d1 * Q2.Z;
			Q4.M = d * Q1.M + d1 * Q2.M;
			d = (knot3 - _l) / span13;
			d1 = (_l - knot1) / span13;
			Q5.X = d * Q2.X + d1 * Q3.X;
			Q5.Y = d * Q2.Y + d1 * Q3.Y;
			Q5.Z = d * Q2.Z + d1 * Q3.Z;
			Q5.M = d * Q2.M + d1 * Q3.M;
			d = (knot2 - _l) / span12;
			d1 = (_l - knot1) / span12;
			Q0.X = d * Q4.X + d1 * Q5.X;
			Q0.Y = d * Q4.Y + d1 * Q5.Y;
			Q0.Z = d * Q4.Z + d1 * Q5.Z;
			Q0.M = d * Q4.M + d1 * Q5.M;
			return Q0;
		}
		
		public double Exponent
		{
			get
			{
				return getExponent();
			}
			
			set
			{
				setExponent(value);
			}
		}
		
		public double Knot0()
		{
			return knot0;
		}
		
		public double Knot1()
		{
			return knot1;
		}
		
		public double Knot2()
		{
			return knot2;
		}
		
		public double Knot3()
		{
			return knot3;
		}
		
		public bool IsValid()
		{
			return valid;
		}
	}
	
	internal class Params3DHelper
	{
		/// <summary>
		/// Both methods pass the 3D value on to the section's IfNotDefault setter.
		/// </summary>
		public static void SetGround(DRAROVEL_ParamsSectionVector _GroundType, DRAROVEL_3DGroundType _GroundType3D)
		{
			_GroundType.fset_GroundIfNotDefault(_GroundType3D);
		}
		
		public static void SetBasement(DRAROVEL_ParamsSectionVector _BasementType, DRAROVEL_3DBasementType _BasementType3D)
		{
			_BasementType.fset_BasementIfNotDefault(_BasementType3D);
		}
	}
	
	internal class NamedStream
	{
		public string Name;
		public Stream Data;
	}
	
	internal class LeaveOpenBinaryReader : BinaryReader
	{
		/// <summary>
		/// Empty, so disposing the reader never closes the underlying stream, whatever leaveOpen
		/// was given.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		}
		
		public LeaveOpenBinaryReader(Stream _input, Encoding _encoding, bool _leaveOpen) : base(_input, _encoding, _leaveOpen)
		{
		}
		
		public LeaveOpenBinaryReader(Stream _input, Encoding _encoding) : base(_input, _encoding)
		{
		}
		
		public LeaveOpenBinaryReader(Stream _input) : base(_input)
		{
		}
	}
}
