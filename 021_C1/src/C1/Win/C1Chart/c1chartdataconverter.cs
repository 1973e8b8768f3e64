using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// C1ChartDataConverter class is used to convert one type of data vector into another
	/// type. Please note that this class only works for the following types: float, double,
	/// DateTime, int, long, short and decimal
	/// </summary>
	/// <remarks>
	/// There are some limitations in how data values are stored in plotters. 
	/// While using this class or the binding framework, the client has to be aware of
	/// correct data type that gets stored loosing precision because of the conversion that takes 
	/// place. 
	/// 
	/// Here is a list of golden rules:
	///		Use double for all measurement and count based numeric data
	///		Use float for very large number of positions or measurements. Use this only when
	///			you really want to save memory
	///		Use decimal only for currency amounts
	///		Use string for all non-quantifiable values such as names, codes, unique names and 
	///			names that look numeric or date, but are not 
	///		Use integer for enumerable values, but use them with very good care especially
	///			if you are using client or server side analysis
	/// </remarks>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class C1ChartDataConverter
	{
		#region Constructor, Destructor
		/// <summary>
		/// The single value and the vector are stored independently, so a converter can hold both
		/// and GetDataByType picks the vector whenever one is set.
		/// </summary>
		private double m_doubleVal;
		private double[] m_doubleArray;
		
		/// <summary>
		/// Constructor1: Main constructor that takes a single double value
		/// </summary>
		/// <param name="d"> Double value to be converted into other types or 
		/// vectors</param>
		public C1ChartDataConverter(double d)
		{
			m_doubleVal = d;
		}

		/// <summary>
		/// Constructor2: Takes a double value and a default value to be returned in case the
		/// converted value overflows or underflows
		/// </summary>
		/// <param name="d">Double value to be converted</param>
		/// <param name="defval">Default value to be returned in case the converted 
		/// value overflows or underflows</param>
		public C1ChartDataConverter(double d, double defval)
		{
			m_doubleVal = d;
			m_defaultVal = defval;
		}

		/// <summary>
		/// Constructor3: Takes a double vector to be converted into various other types.
		/// No padding or extra values will be generated if the count of values in the length of the
		/// vector. 
		/// </summary>
		/// <param name="d"></param>
		public C1ChartDataConverter(double[] d)
		{
			// Goes through the property setter so the caller's array is copied and later changes
			// to it do not reach this converter.
			DoubleValArray = d;
		}

		/// <summary>
		/// Constructor4: Takes a double vector to be converted into other types and a default value
		/// which will be returned in cases where data value either underflows or overflows.
		/// No padding or extra values will be generated if the count of values in the length of the
		/// vector.
		/// </summary>
		/// <param name="d">Double value to be converted.</param>
		/// <param name="defval">Default value to be returned in case of 
		/// underflow/overflow errors.</param>
		public C1ChartDataConverter(double[] d, double defval)
		{
			DoubleValArray = d;
			m_defaultVal = defval;
		}

		/// <summary>
		/// Constructor5: Takes a double array and the minimum number of elements required.
		/// The length of the new vector generated will be based on the minCount parameter if
		/// the number of elements in the vector are less than minCount
		/// </summary>
		/// <param name="d">Double values to be converted.</param>
		/// <param name="minCount">Minimum number of values for the conversion. If the original
		/// vector contains less than minCount, extra values will be generated using defval.
		/// </param>
		public C1ChartDataConverter(double[] d, int minCount)
		{
			// With minCount set, every array getter pads up to minCount using DefaultValue, which
			// is float.MaxValue unless a constructor or the property sets it.
			DoubleValArray = d;
			m_minCount = minCount;
		}

		/// <summary>
		/// Constructor6: Takes a double vector to be converted into various data types and other parameters
		/// </summary>
		/// <param name="f">Double values to be converted.</param>
		/// <param name="minCount">Minimum number of values for the conversion. If the original
		/// vector contains less than minCount, extra values will be generated using defval.
		/// </param>
		/// <param name="defval">Default value to be used for underflow/overflow errors.</param>
		public C1ChartDataConverter(double[] f, int minCount, double defval)
		{
			DoubleValArray = f;
			m_minCount = minCount;
			m_defaultVal = defval;
		}

		/// <summary>
		/// Constructor7: Object to data constructor
		/// </summary>
		/// <param name="o">Object to be converted. This can be a value type or 
		/// an array of value types</param>
		public C1ChartDataConverter(object o)
		{
			// Throws ArgumentException for unsupported types; an empty array leaves the converter
			// empty rather than throwing.
			AssignValue(o);
		}
		#endregion Constructor, Destructor

		#region "Private helpers"
		/// <summary>
		/// Indicates whether overflow checking is applied during conversions
		/// </summary>
		private bool m_checkOverflow = true;
		/// <summary>
		/// When false, the converters use plain casts, so NaN, infinity and out-of-range values
		/// follow C# cast rules instead of being clamped.
		/// </summary>
		internal bool ConvertValues
		{
			get { return m_checkOverflow;}
			set { m_checkOverflow = value;}
		}

		/// <summary>
		/// Indicates whether an exception is thrown on overflow during conversions
		/// </summary>
		private bool m_isOverflowErrorThrown = false;
		/// <summary>
		/// Only has an effect while ConvertValues is true; otherwise clamping happens silently.
		/// </summary>
		internal bool ThrowOnError
		{
			get {return m_isOverflowErrorThrown;}
			set {m_isOverflowErrorThrown = value;}
		}
		
		/// <summary>
		/// Method used for converting double values to various output vectors
		/// </summary>
		/// <param name="t">Required type of output vector</param>
		/// <returns>Output vector in the required type</returns>
		internal object GetDataByType(System.Type t)
		{
			object vector=null;
			// An array type is reduced to its element type, so typeof(int[]) and typeof(int)
			// select the same conversion.
			if (t.IsArray) t = t.GetElementType();

			// The presence of a stored vector, not the requested type, decides whether a vector or
			// a single value is returned.
			if (m_doubleArray != null)
			{
				if (t.Equals(typeof(float)))
					vector = FloatValArray;
				else if (t.Equals(typeof(double)))
					vector = DoubleValArray;
				else if (t.Equals(typeof(DateTime)))
					vector = DateValArray;
				else if (t.Equals(typeof(int)))
					vector = Int32ValArray;
				else if (t.Equals(typeof(long)))
					vector = Int64ValArray;
				else if (t.Equals(typeof(decimal)))
					vector = DecimalValArray;
				else if (t.Equals(typeof(short)))
					vector = Int16ValArray;
				else throw new System.ArgumentException(Localizer.GetString("Invalid data array type"));
			}
			else
			{
				if (t.Equals(typeof(float)))
					vector = FloatVal;
				else if (t.Equals(typeof(double)))
					vector = DoubleVal;
				else if (t.Equals(typeof(DateTime)))
					vector = DateVal;
				else if (t.Equals(typeof(int)))
					vector = Int32Val;
				else if (t.Equals(typeof(long)))
					vector = Int64Val;
				else if (t.Equals(typeof(decimal)))
					vector = DecimalVal;
				else if (t.Equals(typeof(short)))
					vector = Int16Val;
				else throw new System.ArgumentException(Localizer.GetString("Invalid data type"));
			}
			return vector;
		}

		/// <summary>
		/// Method used to convert data objects to data vectors
		/// </summary>
		/// <param name="o">Data object to be converted</param>
		internal void AssignValue(object o)
		{
			System.Type t;
			if (o is System.Array)
			{
				// An empty array returns before any assignment, so whatever the converter held
				// before stays in place.
				if (((System.Array)o).GetLength(0)<=0) return ;
				t = o.GetType();
				if (t.Equals(typeof(float[])))
				{
					FloatValArray = (float[])o;
				}
				else if (t.Equals(typeof(double[])))
				{
					DoubleValArray = (double[])o;
				}
				else if (t.Equals(typeof(DateTime[])))
				{
					DateValArray = (DateTime[])o;
				}
				else if (t.Equals(typeof(int[])))
				{
					Int32ValArray = (int[])o;
				}
				else if (t.Equals(typeof(long[])))
				{
					Int64ValArray = (long[])o;
				}
				else if (t.Equals(typeof(decimal[])))
				{
					DecimalValArray = (decimal[])o;
				}
				else if (t.Equals(typeof(short[])))
				{
					Int16ValArray = (short[])o;
				}
				else throw new System.ArgumentException(Localizer.GetString("Invalid data array type"));
			}
			else
			{
				// The type must match exactly; boxed values of other numeric types, such as byte
				// or uint, are rejected rather than widened.
				t = o.GetType();
				if (t.Equals(typeof(float)))
				{
					FloatVal = ((float)o);
				}
				else if (t.Equals(typeof(double)))
				{
					DoubleVal = ((double)o);
				}
				else if (t.Equals(typeof(DateTime)))
				{
					DateVal = ((DateTime)o);
				}
				else if (t.Equals(typeof(int)))
				{
					IntVal = ((int)o);
				}
				else if (t.Equals(typeof(long)))
				{
					Int64Val = ((long)o);
				}
				else if (t.Equals(typeof(decimal)))
				{
					DecimalVal = ((decimal)o);
				}
				else if (t.Equals(typeof(short)))
				{
					Int16Val = ((short)o);
				}
				else throw new System.ArgumentException(Localizer.GetString("Invalid data type"));
			}			
		}

		/// <summary>
		/// Internal property used for storing the default value
		/// </summary>
		private double m_defaultVal = float.MaxValue;
		/// <summary>
		/// Internal property used for storing the minimum count of
		/// elements for the output vector
		/// </summary>
		private int m_minCount = -1;

		internal float ConvertToFloat(double d)
		{
			return DoubleToFloat(d, m_checkOverflow, m_isOverflowErrorThrown);
		}

		internal double ConvertFromFloat(float f)
		{
			return FloatToDouble(f, m_checkOverflow, m_isOverflowErrorThrown);
		}

		internal int ConvertToInt32(double d)
		{
			return DoubleToInt32(d, m_checkOverflow, m_isOverflowErrorThrown);
		}

		/// <summary>
		/// Every int fits exactly in a double, so no overflow check is needed.
		/// </summary>
		internal double ConvertFromInt32(int i)
		{
			return i;
		}

		internal long ConvertToInt64(double d)
		{
			return DoubleToInt64(d, m_checkOverflow, m_isOverflowErrorThrown);
		}

		/// <summary>
		/// Longs above 2^53 in magnitude are rounded to the nearest representable double.
		/// </summary>
		internal double ConvertFromInt64(long l)
		{
			return l;
		}

		internal DateTime ConvertToDateTime(double d)
		{
			return DoubleToDateTime(d, m_checkOverflow, m_isOverflowErrorThrown);
		}

		internal double ConvertFromDateTime(DateTime dt)
		{
			return dt.ToOADate();
		}

		internal decimal ConvertToDecimal(double d)
		{
			return DoubleToDecimal(d, m_checkOverflow, m_isOverflowErrorThrown);
		}

		internal double ConvertFromDecimal(decimal m)
		{
			return decimal.ToDouble(m);
		}

		internal short ConvertToInt16(double d)
		{
			return DoubleToInt16(d, m_checkOverflow, m_isOverflowErrorThrown);
		}

		internal double ConvertFromInt16(short s)
		{
			return s;
		}
		#endregion "Private helpers"

		#region Properties
		/// <summary>
		/// Gets or sets the value used for padding and for overflow/underflow results.
		/// </summary>
		public double DefaultValue
		{
			get { return m_defaultVal; }
			set { m_defaultVal = value; }
		}

		/// <summary>
		/// Gets or sets the single value as a double.
		/// </summary>
		public double DoubleVal
		{
			get { return m_doubleVal; }
			set { m_doubleVal = value; }
		}

		/// <summary>
		/// Gets or sets the data vector as an array of doubles.
		/// </summary>
		public double[] DoubleValArray
		{
			get
			{
				// Only this getter pads, and it builds a fresh array when it does; without padding
				// it hands back the internal array itself.
				if (m_minCount > 0)
				{
					if (m_doubleArray == null || m_doubleArray.Length < m_minCount)
					{
						double[] result = new double[m_minCount];
						if (m_doubleArray != null && m_doubleArray.Length != 0)
							m_doubleArray.CopyTo(result, 0);
						// Example: stored length 3 with minCount 5 copies indexes 0 to 2 and fills
						// indexes 3 and 4 with DefaultValue.
						int start = m_doubleArray == null ? 0 : m_doubleArray.Length;
						for (int i = start; i < m_minCount; i++)
							result[i] = m_defaultVal;
						return result;
					}
				}
				return m_doubleArray;
			}
			set
			{
				if (value == null)
				{
					m_doubleArray = null;
					return;
				}
				// The incoming array is copied so the caller cannot change the stored data
				// afterwards.
				double[] data = new double[value.Length];
				value.CopyTo(data, 0);
				m_doubleArray = data;
			}
		}

		/// <summary>
		/// Gets or sets the single value as a float.
		/// </summary>
		public float FloatVal
		{
			get { return ConvertToFloat(m_doubleVal); }
			set { m_doubleVal = ConvertFromFloat(value); }
		}

		/// <summary>
		/// Gets or sets the data vector as an array of floats.
		/// </summary>
		public float[] FloatValArray
		{
			get
			{
				if (m_doubleArray == null)
					return null;
				int len = m_doubleArray.Length;
				// Math.Max means minCount never truncates; with minCount -1 the output length
				// equals the stored length.
				int count = Math.Max(len, m_minCount);
				float[] result = new float[count];
				for (int i = 0; i < len; i++)
					result[i] = ConvertToFloat(m_doubleArray[i]);
				for (int i = len; i < count; i++)
					result[i] = ConvertToFloat(m_defaultVal);
				return result;
			}
			set
			{
				if (value == null)
				{
					m_doubleArray = null;
					return;
				}
				// Values are stored as doubles whatever the input type, so every array getter
				// converts from that one store.
				double[] data = new double[value.Length];
				for (int i = 0; i < value.Length; i++)
					data[i] = ConvertFromFloat(value[i]);
				m_doubleArray = data;
			}
		}

		/// <summary>
		/// Gets or sets the single value as a 32 bit integer.
		/// </summary>
		public int Int32Val
		{
			get { return ConvertToInt32(m_doubleVal); }
			set { m_doubleVal = ConvertFromInt32(value); }
		}

		/// <summary>
		/// Gets or sets the data vector as an array of 32 bit integers.
		/// </summary>
		public int[] Int32ValArray
		{
			get
			{
				if (m_doubleArray == null)
					return null;
				int len = m_doubleArray.Length;
				int count = Math.Max(len, m_minCount);
				int[] result = new int[count];
				for (int i = 0; i < len; i++)
					result[i] = ConvertToInt32(m_doubleArray[i]);
				for (int i = len; i < count; i++)
					result[i] = ConvertToInt32(m_defaultVal);
				return result;
			}
			set
			{
				if (value == null)
				{
					m_doubleArray = null;
					return;
				}
				double[] data = new double[value.Length];
				for (int i = 0; i < value.Length; i++)
					data[i] = ConvertFromInt32(value[i]);
				m_doubleArray = data;
			}
		}

		/// <summary>
		/// Gets or sets the single value as an integer.
		/// </summary>
		public int IntVal
		{
			// Same as Int32Val, kept as a second name.
			get { return Int32Val; }
			set { Int32Val = value; }
		}

		/// <summary>
		/// Gets or sets the data vector as an array of integers.
		/// </summary>
		public int[] IntValArray
		{
			get { return Int32ValArray; }
			set { Int32ValArray = value; }
		}

		/// <summary>
		/// Gets or sets the single value as a 64 bit integer.
		/// </summary>
		public long Int64Val
		{
			get { return ConvertToInt64(m_doubleVal); }
			set { m_doubleVal = ConvertFromInt64(value); }
		}

		/// <summary>
		/// Gets or sets the data vector as an array of 64 bit integers.
		/// </summary>
		public long[] Int64ValArray
		{
			get
			{
				if (m_doubleArray == null)
					return null;
				int len = m_doubleArray.Length;
				int count = Math.Max(len, m_minCount);
				long[] result = new long[count];
				for (int i = 0; i < len; i++)
					result[i] = ConvertToInt64(m_doubleArray[i]);
				for (int i = len; i < count; i++)
					result[i] = ConvertToInt64(m_defaultVal);
				return result;
			}
			set
			{
				if (value == null)
				{
					m_doubleArray = null;
					return;
				}
				double[] data = new double[value.Length];
				for (int i = 0; i < value.Length; i++)
					data[i] = ConvertFromInt64(value[i]);
				m_doubleArray = data;
			}
		}

		/// <summary>
		/// Gets or sets the single value as a DateTime.
		/// </summary>
		public DateTime DateVal
		{
			get { return ConvertToDateTime(m_doubleVal); }
			// DateTime values are stored as OLE Automation dates, whole days counted from 30
			// December 1899 with the time of day as the fraction.
			set { m_doubleVal = ConvertFromDateTime(value); }
		}

		/// <summary>
		/// Gets or sets the data vector as an array of DateTime values.
		/// </summary>
		public DateTime[] DateValArray
		{
			get
			{
				if (m_doubleArray == null)
					return null;
				int len = m_doubleArray.Length;
				int count = Math.Max(len, m_minCount);
				DateTime[] result = new DateTime[count];
				for (int i = 0; i < len; i++)
					result[i] = ConvertToDateTime(m_doubleArray[i]);
				for (int i = len; i < count; i++)
					result[i] = ConvertToDateTime(m_defaultVal);
				return result;
			}
			set
			{
				if (value == null)
				{
					m_doubleArray = null;
					return;
				}
				double[] data = new double[value.Length];
				for (int i = 0; i < value.Length; i++)
					data[i] = ConvertFromDateTime(value[i]);
				m_doubleArray = data;
			}
		}

		/// <summary>
		/// Gets or sets the single value as a decimal.
		/// </summary>
		public decimal DecimalVal
		{
			get { return ConvertToDecimal(m_doubleVal); }
			// Decimals with more than about 15 significant digits lose precision when stored as a
			// double.
			set { m_doubleVal = ConvertFromDecimal(value); }
		}

		/// <summary>
		/// Gets or sets the data vector as an array of decimals.
		/// </summary>
		public decimal[] DecimalValArray
		{
			get
			{
				if (m_doubleArray == null)
					return null;
				int len = m_doubleArray.Length;
				int count = Math.Max(len, m_minCount);
				decimal[] result = new decimal[count];
				for (int i = 0; i < len; i++)
					result[i] = ConvertToDecimal(m_doubleArray[i]);
				for (int i = len; i < count; i++)
					result[i] = ConvertToDecimal(m_defaultVal);
				return result;
			}
			set
			{
				if (value == null)
				{
					m_doubleArray = null;
					return;
				}
				double[] data = new double[value.Length];
				for (int i = 0; i < value.Length; i++)
					data[i] = ConvertFromDecimal(value[i]);
				m_doubleArray = data;
			}
		}

		/// <summary>
		/// Gets or sets the single value as a 16 bit integer.
		/// </summary>
		public short Int16Val
		{
			get { return ConvertToInt16(m_doubleVal); }
			set { m_doubleVal = ConvertFromInt16(value); }
		}

		/// <summary>
		/// Gets or sets the data vector as an array of 16 bit integers.
		/// </summary>
		public short[] Int16ValArray
		{
			get
			{
				if (m_doubleArray == null)
					return null;
				int len = m_doubleArray.Length;
				int count = Math.Max(len, m_minCount);
				short[] result = new short[count];
				for (int i = 0; i < len; i++)
					result[i] = ConvertToInt16(m_doubleArray[i]);
				for (int i = len; i < count; i++)
					result[i] = ConvertToInt16(m_defaultVal);
				return result;
			}
			set
			{
				if (value == null)
				{
					m_doubleArray = null;
					return;
				}
				double[] data = new double[value.Length];
				for (int i = 0; i < value.Length; i++)
					data[i] = ConvertFromInt16(value[i]);
				m_doubleArray = data;
			}
		}
		#endregion Properties

		#region Static
		/// <summary>
		/// Matches the OLE Automation date of 1 January 0100, the lowest value DateTime.FromOADate
		/// accepts.
		/// </summary>
		internal static double MinOADate = -657435d;
		/// <summary>
		/// rounding method of 15th precision
		/// </summary>
		/// <param name="d">input value for rounding</param>
		/// <param name="dec">decimal precision for MidpointRounding.ToEven</param>
		/// <returns>rounded value of double</returns>
		internal static double RoundToSignificant(double d, int dec)
		{
			// Zero is returned at once because Log10 of zero is negative infinity.
			if (d == 0)
				return d;
			
			//Storage of order of magnitude
			double oa = Math.Log10(Math.Sign(d) * d);
			// Gives the power of ten just above the magnitude: for 1234.5678, Log10 is about 3.09,
			// so on is 4 and the value is scaled to 0.12345678.
			int on = (int)oa + (oa > 0 ? 1 : 0);
			oa = Math.Pow(10, on);
			// With dec 6 the scaled 0.12345678 rounds to 0.123457, and multiplying back gives
			// 1234.57 with six significant digits.
			d = Math.Round(d / oa, dec, MidpointRounding.ToEven);
			d *= oa;
			// A second rounding removes the binary noise left by scaling back, such as
			// 1234.5700000000002.
			d = Math.Round(d, dec < 15 ? 14 : 15);
			return d;
		}

		static internal double RoundForDisplay(double data)
		{
			return RoundToSignificant(data, 6);
		}
		#region Float
		/// <summary>
		/// Static method that converts single value to double
		/// </summary>
		/// <param name="f">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal double FloatToDouble(float f, bool checkOverflow, bool throwIfOverflow)
		{
			double ret;
			if (checkOverflow)
			{
				if (float.IsInfinity(f))
				{
					if (float.IsNegativeInfinity(f)) ret = double.NegativeInfinity;
					else ret = double.PositiveInfinity;
				}
				else if (float.IsNaN(f))
				{
					ret = double.NaN;
				}
				else
				{
					ret = f;
				}
			}
			else
			{
				ret = f;
			}
			return ret;
		}

		/// <summary>
		/// Static method that converts double value to single
		/// </summary>
		/// <param name="d">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal float DoubleToFloat(double d, bool checkOverflow, bool throwIfOverflow)
		{
			float ret;
			if (checkOverflow)
			{
				// Values above float range become positive infinity instead of whatever the cast
				// would produce.
				if (d > float.MaxValue)
				{
					if (throwIfOverflow)
					{
						throw new C1ChartDataConverterException
							(Localizer.GetString("Double value > Single.PositiveInfinity"),
							d);
					}
					else ret = float.PositiveInfinity;
				}
				else if (d < float.MinValue)
				{
					if (throwIfOverflow)
					{
						throw new C1ChartDataConverterException
							(Localizer.GetString("Double value < Single.NegativeInfinity"),
							d);
					}
					else ret = float.NegativeInfinity;
				}
				else if (d > 0 && d < float.Epsilon)
				{
					ret = 0.0f;
				}
				else if (d < 0 && d > -float.Epsilon)
				{
					ret = 0.0f;
				}
				else
				{
					ret = (float)d;
				}
			}
			else ret = (float)d;
			return ret;
		}
		#endregion Float

		#region Integer (32)
		/// <summary>
		/// Static method that converts a double value to a 32 bit integer
		/// </summary>
		/// <param name="d">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal int DoubleToInt32(double d, bool checkOverflow, bool throwIfOverflow)
		{
			int ret = 0;
			if (checkOverflow)
			{
				if (double.IsInfinity(d))
				{
					if (throwIfOverflow)
					{
						throw new C1ChartDataConverterException(Localizer.GetString("Infinite value encountered"),
							d);
					}
					else if (double.IsNegativeInfinity(d)) ret = int.MinValue;
					else ret = int.MaxValue;
				}
				else if (double.IsNaN(d))
				{
					if (throwIfOverflow)
					{
						throw new C1ChartDataConverterException(Localizer.GetString("Undefined value encountered"),
							d);
					}
					else ret = 0;
				}
				// Math.Round uses banker's rounding, so 2.5 gives 2 and 3.5 gives 4.
				double dRound = Math.Round(d);
				// For NaN, Math.Round still returns NaN, so this branch sets the 0 result when no
				// exception was thrown.
				if (double.IsNaN(dRound))
					ret = 0;
				else if (dRound > int.MaxValue)
				{
					if (throwIfOverflow)
					{
						throw new C1ChartDataConverterException(Localizer.GetString("Largest Int32 value exceeded"),
							dRound);
					}
					else ret = int.MaxValue;
				}
				else if (dRound < int.MinValue)
				{
					if (throwIfOverflow)
					{
						throw new C1ChartDataConverterException(Localizer.GetString("Smallest Int32 value exceeded"),
							dRound);
					}
					else ret = int.MinValue;
				}
				else
				{
					ret = (int)dRound;
				}
			}
			else ret = (int)d;
			return ret;
		}

		/// <summary>
		/// Static method that converts an integer to its floating point
		/// value equivalent
		/// </summary>
		/// <param name="i">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal double Int32ToDouble(int i, bool checkOverflow, bool throwIfOverflow)
		{
			double ret = double.NaN;
			if (checkOverflow)
			{
				// int.MaxValue and int.MinValue are mapped to infinities, matching how
				// DoubleToInt32 clamps infinities to them, so they round-trip.
				if (i == int.MaxValue)
					ret = double.PositiveInfinity;
				else if (i == int.MinValue)
					ret = double.NegativeInfinity;
				else
					ret = i;
			}
			else ret = i;
			return ret;
		}
		#endregion Integer (32)

		#region Long Integer (64)
		/// <summary>
		/// Static method that converts a double value to a 64 bit int
		/// </summary>
		/// <param name="d">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal long DoubleToInt64(double d, bool checkOverflow, bool throwIfOverflow)
		{
			long ret = 0;
			if (checkOverflow)
			{
				if (double.IsInfinity(d))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Infinite value encountered"), d);
					else if (double.IsNegativeInfinity(d)) ret = long.MinValue;
					else ret = long.MaxValue;
				}
				else if (double.IsNaN(d))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Undefined value encountered"), d);
					else ret = 0;
				}
				double dRound = Math.Round(d);
				if (double.IsNaN(dRound))
					ret = 0;
				else if (dRound > long.MaxValue)
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Largest Int64 value exceeded"), dRound);
					else ret = long.MaxValue;
				}
				else if (dRound < long.MinValue)
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Smallest Int64 value exceeded"), dRound);
					else ret = long.MinValue;
				}
				else if (dRound == long.MaxValue)
				{
					ret = long.MaxValue;
				}
				else if (dRound == long.MinValue)
				{
					ret = long.MinValue;
				}
				else
				{
					ret = (long)dRound;
				}
			}
			else ret = (long)d;
			return ret;
		}

		/// <summary>
		/// Static method that converts values from 64 bit int to a double value
		/// </summary>
		/// <param name="l">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal double Int64ToDouble(long l, bool checkOverflow, bool throwIfOverflow)
		{
			double d = double.NaN;
			if (checkOverflow)
			{
				// Mirrors Int32ToDouble: the extremes turn back into infinities.
				if (l == long.MaxValue)
					d = double.PositiveInfinity;
				else if (l == long.MinValue)
					d = double.NegativeInfinity;
				else
					d = l;
			}
			else d = l;
			return d;
		}
		#endregion Long Integer (64)

		#region DateTime
		/// <summary>
		/// Static method that converts double data to DateTime
		/// </summary>
		/// <param name="d">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal DateTime DoubleToDateTime(double d, bool checkOverflow, bool throwIfOverflow)
		{
			// This result is kept only for NaN when nothing is thrown.
			DateTime ret = DateTime.MinValue;
			if (checkOverflow)
			{
				if (double.IsInfinity(d))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Infinite value encountered"),
							d);
					else if (double.IsNegativeInfinity(d)) ret = DateTime.MinValue;
					else ret = DateTime.MaxValue;
				}
				else if (double.IsNaN(d))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Undefined value encountered"),
							d);
					else ret = DateTime.MinValue;
				}
				else if (d > DateTime.MaxValue.ToOADate())
				{
					if (throwIfOverflow)
					{
						throw new C1ChartDataConverterException(
							Localizer.GetString("Largest DateTime value exceeded"), d);
					}
					else ret = DateTime.MaxValue;
				}
				else if (d < MinOADate)
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(
							Localizer.GetString("Smallest DateTime value exceeded"), d);
					else ret = DateTime.MinValue;
				}
				else
					ret = DateTime.FromOADate(d);
			}
			else
				ret = DateTime.FromOADate(d);
			return ret;
		}

		static internal double DateTimeToDouble(DateTime d, bool checkOverflow, bool throwIfOverflow)
		{
			return d.ToOADate();
		}
		#endregion DateTime

		#region Object Type
		/// <summary>
		/// Static function that converts an object to a double value
		/// </summary>
		/// <param name="o">Object to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal double ObjectToDouble(object o, bool checkOverflow, bool throwIfOverflow)
		{
			System.Type t = o.GetType();
			double d = double.NaN;
			if (t.Equals(typeof(float)))
				d = FloatToDouble((float)o, checkOverflow, throwIfOverflow);
			else if (t.Equals(typeof(double)))
				d = ((double)o);
			else if (t.Equals(typeof(DateTime)))
				d = DateTimeToDouble((DateTime)o, checkOverflow, throwIfOverflow);
			else if (t.Equals(typeof(int)))
				d = Int32ToDouble((int)o, checkOverflow, throwIfOverflow);
			else if (t.Equals(typeof(long)))
				d = Int64ToDouble((long)o, checkOverflow, throwIfOverflow);
			else if (t.Equals(typeof(decimal)))
				d = DecimalToDouble((decimal)o, checkOverflow, throwIfOverflow);
			else if (t.Equals(typeof(short)))
				d = Int16ToDouble((short)o, checkOverflow, throwIfOverflow);
			else if (t.Equals(typeof(bool)))
			{
				if ((bool)o) d = 1.0;
				else d = 0.0;
			}
			else if (throwIfOverflow)
				throw new System.ArgumentException(Localizer.GetString("Invalid data type"));
			return d;
		}
		#endregion Object Type

		#region Decimal
		/// <summary>
		/// Static method that converts a double value to a decimal
		/// </summary>
		/// <param name="d">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal decimal DoubleToDecimal(double d, bool checkOverflow, bool throwIfOverflow)
		{
			decimal ret = decimal.MinValue;
			if (checkOverflow)
			{
				if (double.IsInfinity(d))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Infinite value encountered"), d);
					else if (double.IsNegativeInfinity(d))
						ret = decimal.MinValue;
					else
						ret = decimal.MaxValue;
				}
				else if (double.IsNaN(d))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Undefined value encountered"), d);
					else ret = decimal.MinValue;
				}
				else if (d >= decimal.ToDouble(decimal.MaxValue))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Largest decimal value exceeded"), d);
					else ret = decimal.MaxValue;
				}
				else if (d <= decimal.ToDouble(decimal.MinValue))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Smallest decimal value exceeded"), d);
					else ret = decimal.MinValue;
				}
				else
				{
					ret = new decimal(d);
				}
			}
			else
				ret = new decimal(d);
			return ret;
		}

		/// <summary>
		/// Static method that converts a decimal value to a double value
		/// </summary>
		/// <param name="d">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal double DecimalToDouble(decimal d, bool checkOverflow, bool throwIfOverflow)
		{
			return decimal.ToDouble(d);
		}
		#endregion Decimal

		#region Short
		/// <summary>
		/// Static function that converts a double value to a 16 bit integer
		/// </summary>
		/// <param name="d">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal short DoubleToInt16(double d, bool checkOverflow, bool throwIfOverflow)
		{
			short ret = 0;
			if (checkOverflow)
			{
				if (double.IsInfinity(d))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Infinite value encountered"), d);
					else if (double.IsNegativeInfinity(d)) ret = short.MinValue;
					else ret = short.MaxValue;
				}
				else if (double.IsNaN(d))
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Undefined value encountered"), d);
					else ret = 0;

				}
				// No NaN guard here: NaN compares false with both limits, so the cast on NaN
				// decides the result.
				double dRound = Math.Round(d);
				if (dRound > short.MaxValue)
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Largest Int16 value exceeded"), dRound);
					else ret = short.MaxValue;
				}
				else if (dRound < short.MinValue)
				{
					if (throwIfOverflow)
						throw new C1ChartDataConverterException(Localizer.GetString("Smallest Int16 value exceeded"), dRound);
					else ret = short.MinValue;
				}
				else
				{
					ret = (short)dRound;
				}
			}
			else ret = (short)d;
			return ret;
		}

		/// <summary>
		/// Static function that converts a 16 bit integer to a double 
		/// </summary>
		/// <param name="s">Value to be converted</param>
		/// <param name="checkOverflow">Indicates if we need to check for overflow</param>
		/// <param name="throwIfOverflow">Indicates if we need to throw exception in case
		/// we overflow during the conversion</param>
		/// <returns>Output value</returns>
		static internal double Int16ToDouble(short s, bool checkOverflow, bool throwIfOverflow)
		{
			double ret = double.NaN;
			if (checkOverflow)
			{
				// The 16-bit extremes map to infinities like the 32- and 64-bit versions.
				if (s == short.MaxValue)
					ret = double.PositiveInfinity;
				else if (s == short.MinValue)
					ret = double.NegativeInfinity;
				else
					ret = s;
			}
			else ret = s;
			return ret;
		}
		#endregion Short

		/// <summary>
		/// Static function that converts double values to a correct type of the passed parameter type
		/// </summary>
		/// <param name="d"></param>
		/// <param name="t"></param>
		/// <returns></returns>
		static internal double ConvertToType(double d, System.Type t)
		{
			// Overflow is clamped and never thrown, so the returned double is always the value the
			// target type can hold.
			bool checkOverflow = true;
			bool throwIfOverflow = false;

			if (t.Equals(typeof(float)))
			{
				// The value makes a round trip through the target type, so a double gives back
				// what that type would store: 2.5 with int gives 2.
				d = ObjectToDouble(DoubleToFloat(d, checkOverflow, throwIfOverflow),
					checkOverflow, throwIfOverflow);
			}
			else if (t.Equals(typeof(DateTime)))
			{
				d = ObjectToDouble(DoubleToDateTime(d, checkOverflow, throwIfOverflow),
					checkOverflow, throwIfOverflow);
			}
			else if (t.Equals(typeof(int)))
			{
				d = ObjectToDouble(DoubleToInt32(d, checkOverflow, throwIfOverflow),
					checkOverflow, throwIfOverflow);
			}
			else if (t.Equals(typeof(long)))
			{
				d = ObjectToDouble(DoubleToInt64(d, checkOverflow, throwIfOverflow),
					checkOverflow, throwIfOverflow);
			}
			else if (t.Equals(typeof(decimal)))
			{
				d = ObjectToDouble(DoubleToDecimal(d, checkOverflow, throwIfOverflow),
					checkOverflow, throwIfOverflow);
			}
			else if (t.Equals(typeof(short)))
			{
				d = ObjectToDouble(DoubleToInt16(d, checkOverflow, throwIfOverflow),
					checkOverflow, throwIfOverflow);
			}
			// d defaults to the orignial value passed in here
			return d;
		}

		#endregion Static
	}
}
