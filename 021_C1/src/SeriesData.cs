/*
 * Holds the X, Y and up to three extra Y arrays of one chart series as doubles, and answers reads
 * and writes by point, by array or as a whole. Arrays may be null or shorter than the series;
 * readers pad missing entries with the owner's hole value, and X falls back to 0, 1, 2... indices
 * when the owner auto-enumerates. Count is the longest array among those the chart type uses, per
 * ValueCount, and writers grow an array with holes only when storing a real value. Analyze caches
 * ordering and hole flags until CopyFrom resets them, and IndexedValue supplies X-sorted index
 * lists for the sorted views.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using C1.Win.C1Chart;

/// <summary>
/// Stores the data values of a chart data series.
/// </summary>
[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartToStringTypeConverter))]
internal class SeriesData 
{
	/// <summary>
	/// Narrows a double to float through the chart's converter; GetPointFs is its only caller.
	/// </summary>
	private float ToFloat(double x){
		return C1ChartDataConverter.DoubleToFloat(x, true, false);
	}

	private ChartDataSeries series;
	/// <summary>
	/// Any of these may be null or of differing lengths; a null XValues reads as indices when
	/// AutoEnumerateValue is on.
	/// </summary>
	internal double[] XValues, YValues, Y1Values, Y2Values, Y3Values;
	/// <summary>
	/// Declared type per array, indexed by _arrayIndexEnum; Clone and CopyFrom share this array
	/// instance rather than copying it.
	/// </summary>
	internal Type[] ArrayTypes = new Type[] {typeof(double), // X
						 typeof(double), // Y
						 typeof(double), // Y1
						 typeof(double), // Y2
						 typeof(double), // Y3
						 typeof(PointF)  // PointData
					 };

	/// <summary>
	/// Results of Analyze, valid only while IsAnalyzed is true.
	/// </summary>
	internal bool IsAnalyzed, HasHoles, IsXAscending = true, IsYAscending = true;

	private SeriesData(){}

	internal SeriesData(ChartDataSeries owner)
	{
		series = owner;
	}

	internal double EmptyValue
	{
		get{
			return series.HoleValue;
		}
	}

	internal bool IsHole(double value)
	{
		return series.IsHole(value);
	}

	/// <summary>
	/// Number of Y arrays the owner's chart type uses: 2 for Bubble, HiLo and Gantt, 4 for
	/// HiLoOpenClose and Candle, and 1 otherwise, including when no series or group is attached.
	/// Count, the indexer and GetMatrix read Y1 to Y3 only up to this number.
	/// </summary>
	internal int ValueCount
	{
		get{
			int nUsageParams = 1;
			if (series != null && series.OwnerGroup != null)
			{
				switch(series.OwnerGroup.ChartType)
				{
					case Chart2DTypeEnum.Bubble:
					case Chart2DTypeEnum.HiLo:
					case Chart2DTypeEnum.Gantt:
						nUsageParams = 2;
						break;
					case Chart2DTypeEnum.HiLoOpenClose:
					case Chart2DTypeEnum.Candle:
						nUsageParams = 4;
						break;
				}
			}
			return nUsageParams;
		}
	}

	/// <summary>
	/// Bubble counts one fewer than ValueCount, so a Bubble series gives 1.
	/// </summary>
	internal int DisplayValueCount
	{
		get{
			int nXDataCount = ValueCount;
			if (series.OwnerGroup.ChartType == Chart2DTypeEnum.Bubble)
			{
				--nXDataCount;
			}
			return nXDataCount;
		}
	}

	/// <summary>
	/// Only shrinks: a null or empty array, a negative length, or a length not smaller than the
	/// current one leaves arr untouched; otherwise the first newLen values are copied into a new
	/// array.
	/// </summary>
	internal void ResizeArray(ref double[] arr, int newLen)
	{
		if (arr != null && arr.Length != 0 && newLen >= 0 && newLen < arr.Length)
		{
			double[] newArr = (double[])Array.CreateInstance(typeof(double), newLen);
			for(int i=0;i<newLen;i++)
			{
				newArr[i] = arr[i];
			}
			arr = newArr;
		}
	}

	/// <summary>
	/// Gets/sets the number of datapoints in the data series.
	/// </summary>
	internal int Count
	{
		// Takes the longest of X and Y, then of Y1, Y2 and Y3 only as ValueCount allows. Example:
		// a Bubble series (ValueCount 2) with 3 X, 5 Y, 7 Y1 and 9 Y2 values has Count 7, because
		// Y2 is not consulted.
		get
		{
			int ret = 0;
			int yCount=0;

			if (XValues != null)
				ret = XValues.Length;
			if (YValues != null)
				yCount = YValues.Length;

			if (yCount > ret)
				ret = yCount;

			int max = ValueCount;
			if (max > 1)
			{
				int y1Count = 0;
				if (Y1Values != null)
					y1Count = Y1Values.Length;

				if (y1Count > ret)
					ret = y1Count;

				if (max > 2)
				{
					int y2Count = 0;
					if (Y2Values != null)
						y2Count = Y2Values.Length;

					if (y2Count > ret)
						ret = y2Count;
					if (max > 3)
					{
						int y3Count = 0;
						if (Y3Values != null)
							y3Count = Y3Values.Length;

						if (y3Count > ret)
							ret = y3Count;
					}
				}
			}
			return ret;
		}
		set
		{
			// A negative count is treated as zero, which prunes every non-empty array to an empty
			// one.
			if (value < 0)
				value = 0;

			double[] newArray = null;

			// Growing only lengthens XValues with holes and returns at once; an unset X starts from
			// what it reads as (indices when auto-enumerated). The Y arrays keep their length,
			// because readers treat missing entries as holes.
			if(value > Count)
			{
				// need to enlarge
				newArray = ExpandArray(GetArray(_arrayIndexEnum.X), value, EmptyValue);
				XValues = newArray;
				return;
			}
			{
				// need to prune --not get enlarged
				ResizeArray(ref XValues, value);
				ResizeArray(ref YValues, value);
				ResizeArray(ref Y1Values, value);
				ResizeArray(ref Y2Values, value);
				ResizeArray(ref Y3Values, value);
			}
		}
	}

	/// <summary>
	/// Returns 0 to count-1 as doubles, or null for a zero or negative count; this is what an
	/// auto-enumerated X reads as.
	/// </summary>
	internal static double[] CreateIndexArray(int count)
	{
		if (count <= 0)
			return null;

		double[] ret = (double[])Array.CreateInstance(typeof(double), count);
		for (int i = 0; i < count; i++)
			ret[i] = i;
		return ret;
	}

	/// <summary>
	/// Always returns a new array at least count long, with the old values first and holes after.
	/// Example: [1, 2] with count 4 and hole -1 gives [1, 2, -1, -1]; a 5-long input with count 3
	/// stays 5 long.
	/// </summary>
	internal static double[] ExpandArray(double[] inArr, int count, double hole)
	{
		// increase size if needed - do not shorten
		if (inArr != null && inArr.Length > count)
			count = inArr.Length;

		double[] ret = (double[])Array.CreateInstance(typeof(double), count);

		int oldCount = 0;
		if (inArr != null)
		{
			// not first time, just append
			oldCount = inArr.Length;
			inArr.CopyTo(ret, 0);
		}

		// fill with holes - may not be contiguous so just fill them all
		for (int i = oldCount; i < count; i++)
		{
			ret[i] = hole;
		}

		return ret;
	}

	/// <summary>
	/// Works like ExpandArray, except that a null input stays null instead of becoming all holes.
	/// </summary>
	internal static double[] ExpandArrayOrNull(double[] inArr, int count, double hole)
	{
		if (inArr == null)
			return null;
		return ExpandArray(inArr, count, hole);
	}

	/// <summary>
	/// Gets the XY data point at the specified index.
	/// </summary>
	public DataPoint GetPoint(int index)
	{
		// The index is checked against Count, not against each array, so a point past the end of a
		// short array still reads, as a hole.
		int count = Count;
		if (index < 0 || index >= count)
			throw new ArgumentOutOfRangeException();
		double xValue, yValue;
		// X falls back to the index only when XValues is null; a stored but short XValues yields a
		// hole instead.
		if (XValues != null && index < XValues.Length)
			xValue = XValues[index];
		else if (XValues == null && series.AutoEnumerateValue)
			xValue = index;
		else
			xValue = EmptyValue;
		if (YValues != null && index < YValues.Length)
			yValue = YValues[index];
		else
			yValue = EmptyValue;
		return new DataPoint(xValue, yValue);
	}

	/// <summary>
	/// Sets the a data point value.
	/// </summary>
	/// <remarks>
	/// If the length of an array is shorter than the number of data points it is filled with the hole value.
	/// </remarks>
	public void SetPoint(DataPoint value, int index)
	{
		int count = Count;
		if (index < 0 || index >= count)
			throw new ArgumentOutOfRangeException();
		double hole = EmptyValue;

		// An auto-enumerated X is stored as explicit indices first, so setting one point keeps the
		// X values of the others.
		if (XValues == null && series.AutoEnumerateValue)
			XValues = CreateIndexArray(count);
		// A missing or short array grows only when the new value is not a hole. A hole past the
		// end is not stored, as that place already reads as a hole.
		if ((XValues == null || index >= XValues.Length) && !series.IsHole(value.X))
			XValues = ExpandArray(XValues, count, hole);
		if (XValues != null && index < XValues.Length)
			XValues[index] = value.X;

		if ((YValues == null || index >= YValues.Length) && !series.IsHole(value.Y))
			YValues = ExpandArray(YValues, count, hole);
		if (YValues != null && index < YValues.Length)
			YValues[index] = value.Y;
	}

	/// <summary>
	/// PointData is a valid index here and gives PointF.
	/// </summary>
	internal Type GetArrayType(_arrayIndexEnum arrayIndex)
	{
		return ArrayTypes[(int)arrayIndex];
	}
	internal void SetArrayType(_arrayIndexEnum arrayIndex, Type dataType)
	{
		// Only X through Y3 select an array; the hole conversion below reads that array's Hole.
		ChartDataArray cda = null;
		switch (arrayIndex)
		{
			case _arrayIndexEnum.X:
				cda = series.XArray;
				break;
			case _arrayIndexEnum.Y:
				cda = series.YArray;
				break;
			case _arrayIndexEnum.Y1:
				cda = series.Y1Array;
				break;
			case _arrayIndexEnum.Y2:
				cda = series.Y2Array;
				break;
			case _arrayIndexEnum.Y3:
				cda = series.Y3Array;
				break;
		}

		// Hole is read as a double before and after the new type is stored; if the two differ,
		// stored values equal to the old hole are rewritten to the new one so they still read as
		// holes.
		C1ChartDataConverter cd = new C1ChartDataConverter(cda.Hole);
		double oldHole = cd.DoubleVal;

		ArrayTypes[(int)arrayIndex] = dataType;

		C1ChartDataConverter cdn = new C1ChartDataConverter(cda.Hole);
		double newHole = cdn.DoubleVal;

		if (newHole != oldHole)
		{
			double[] arr = (double[])GetArray(arrayIndex);
			if (arr != null)
			{
				int count = arr.Length;
				for (int i = 0; i < count; i++)
				{
					if (arr[i] == oldHole)
						arr[i] = newHole;
				}
			}
		}
	}

	internal double[] GetArray(_arrayIndexEnum arrayIndex)
	{
		double[] arr = null;
		switch (arrayIndex)
		{
			case _arrayIndexEnum.X:
				arr = XValues;
				// The index array made here is new on each call and is not stored, so writing into
				// it does not change the series.
				if (arr == null && series.AutoEnumerateValue)
					arr = CreateIndexArray(Count);
				break;
			case _arrayIndexEnum.Y:
				arr = YValues;
				break;
			case _arrayIndexEnum.Y1:
				arr = Y1Values;
				break;
			case _arrayIndexEnum.Y2:
				arr = Y2Values;
				break;
			case _arrayIndexEnum.Y3:
				arr = Y3Values;
				break;
		}
		return arr;
	}

	internal void SetArray(_arrayIndexEnum arrayIndex, double[] arr)
	{
		switch (arrayIndex)
		{
			case _arrayIndexEnum.X:
				XValues = arr;
				break;
			case _arrayIndexEnum.Y:
				YValues = arr;
				break;
			case _arrayIndexEnum.Y1:
				Y1Values = arr;
				break;
			case _arrayIndexEnum.Y2:
				Y2Values = arr;
				break;
			case _arrayIndexEnum.Y3:
				Y3Values = arr;
				break;
		}
	}

	internal int GetArrayLength(_arrayIndexEnum arrayIndex)
	{
		double[] arr = GetArray(arrayIndex);
		if (arr == null)
			return 0;
		return arr.Length;
	}

	internal void SetArrayLength(_arrayIndexEnum arrayIndex, int count)
	{
		// A count of zero or less leaves arr null, so the chosen array is cleared.
		double[] arr = null;
		if (count > 0)
		{
			// For an auto-enumerated X this returns generated indices, which are then stored as
			// real X values.
			arr = GetArray(arrayIndex);
			// fill with holes - may not be contiguous so just fill them all
			if (arr == null)
			{
				// A missing array becomes all holes, and a short one is padded with holes up to
				// count.
				arr = ExpandArray(arr, count, EmptyValue);
			}
			else if (arr.Length < count)
			{
				arr = ExpandArrayOrNull(arr, count,EmptyValue);
			}
			else if (arr != null && arr.Length > count)
			{
				// shrink
				ResizeArray(ref arr, count);
			}
			else
			{
				// Same length: nothing to store.
				return;
			}
		}
		SetArray(arrayIndex, arr);
	}

	public bool TryGetValue(_arrayIndexEnum arrayIndex, int index, ref double val)
	{
		double[] arr = GetArray(arrayIndex);
		// An index is accepted if it lies within Count or within this array's own length; inside
		// that range, places past the array's end read as EmptyValue.
		if(index >= 0 && (index < Count || (arr != null && index < arr.Length)))
		{
			val = GetValueOrDefault(arr, index, EmptyValue);
			return true;
		}
		return false;
	}
	public bool TrySetValue(_arrayIndexEnum arrayIndex, int index, double val)
	{
		double[] arr = GetArray(arrayIndex);
		double[] oldArr = arr;

		if(index >= 0 && (index < Count || (arr != null && index < arr.Length)))
		{

			// A null or short array is padded with holes up to Count before the write, and it
			// replaces the stored array only when a new one was made.
			if (arr == null || index >= arr.Length)
				arr = ExpandArray(arr, Count, EmptyValue);
			arr[index] = val;
			if (arr != oldArr)
				SetArray(arrayIndex, arr);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The hole parameter doubles as the result and is replaced only when index falls within the
	/// array; callers here pass non-negative indices.
	/// </summary>
	internal static double GetValueOrDefault(double[] arr, int index, double hole)
	{
		if (arr != null && index < arr.Length)
			hole = arr[index];
		return hole;
	}

	/// <summary>
	/// Gets or sets one point as X, Y, Y1, Y2, Y3, trimmed to ValueCount + 1 entries.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("o")]
	public double[] this[int index]
	{
		get
		{
			// Values equal to their own array's Hole are mapped to the series' EmptyValue, so
			// callers see a single hole marker. Example: a Candle series (ValueCount 4) returns 5
			// values, and a plain XY series returns 2.
			int count = Count;
			if (index < 0 || index >= count)
				throw new ArgumentOutOfRangeException();
			int up = ValueCount;
			double hole = EmptyValue;
			double[] ret = (double[])Array.CreateInstance(typeof(double), up + 1);
			if (XValues == null && series.AutoEnumerateValue)
			{
				ret[0] = index;
			}
			else
			{
				ret[0] = GetValueOrDefault(XValues, index, hole);
			}
			C1ChartDataConverter cdX = new C1ChartDataConverter(series.XArray.Hole);
			double xHole = cdX.DoubleVal;

			if(ret[0] == xHole)
				ret[0] = hole;

			ret[1] = GetValueOrDefault(YValues, index, hole);
			C1ChartDataConverter cdY = new C1ChartDataConverter(series.YArray.Hole);
			double yHole = cdY.DoubleVal;

			if(ret[1] == yHole)
				ret[1] = hole;

			if (up > 1)
			{
				ret[2] = GetValueOrDefault(Y1Values, index, hole);
				C1ChartDataConverter cdY1 = new C1ChartDataConverter(series.Y1Array.Hole);
				double y1Hole = cdY1.DoubleVal;

				if(ret[2] == y1Hole)
					ret[2] = hole;

				if (up > 2)
				{
					ret[3] = GetValueOrDefault(Y2Values, index, hole);
					C1ChartDataConverter cdY2 = new C1ChartDataConverter(series.Y2Array.Hole);
					double y2Hole = cdY2.DoubleVal;

					if(ret[3] == y2Hole)
						ret[3] = hole;

					if (up > 3)
					{
						ret[4] = GetValueOrDefault(Y3Values, index, hole);
						C1ChartDataConverter cdY3 = new C1ChartDataConverter(series.Y3Array.Hole);
						double y3Hole = cdY3.DoubleVal;

						if(ret[4] == y3Hole)
							ret[4] = hole;
					}
				}
			}
			return ret;
		}
		set
		{
			int count = Count;
			if (index < 0 || index >= count)
				throw new ArgumentOutOfRangeException();
			// A shorter input limits how many Y arrays are written: a 3-element value on a Candle
			// series sets only X, Y and Y1.
			int up = ValueCount;
			if (up > value.Length - 1)
			{
				up = value.Length - 1;
			}
			double hole = EmptyValue;
			if (XValues == null && series.AutoEnumerateValue)
			{
				XValues = CreateIndexArray(count);
			}
			// As in SetPoint, an array grows only for a non-hole value.
			if ((XValues == null || index >= XValues.Length) && !series.IsHole(value[0]))
			{
				XValues = ExpandArray(XValues, count, hole);
			}
			if (XValues != null && index < XValues.Length)
				XValues[index] = value[0];
			if ((YValues == null || index >= YValues.Length) && !series.IsHole(value[1]))
			{
				YValues = ExpandArray(YValues, count, hole);
			}
			if (YValues != null && index < YValues.Length)
				YValues[index] = value[1];

			if (up > 1)
			{
				if ((Y1Values == null || index >= Y1Values.Length) && !series.IsHole(value[2]))
				{
					Y1Values = ExpandArray(Y1Values, count, hole);
				}

				if (Y1Values != null && index < Y1Values.Length)
					Y1Values[index] = value[2];
				if (up > 2)
				{
					if ((Y2Values == null || index >= Y2Values.Length) && !series.IsHole(value[3]))
					{
						Y2Values = ExpandArray(Y2Values, count, hole);
					}

					if (Y2Values != null && index < Y2Values.Length)
						Y2Values[index] = value[3];
					if (up > 3)
					{
						if ((Y3Values == null || index >= Y3Values.Length) && !series.IsHole(value[4]))
						{
							Y3Values = ExpandArray(Y3Values, count, hole);
						}

						if (Y3Values != null && index < Y3Values.Length)
							Y3Values[index] = value[4];
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets all data points.
	/// </summary>
	/// <param name="source"></param>
	public void SetPoints(DataPoint[] source)
	{
		// A null source clears X and Y only; Y1 to Y3 are kept.
		if (source == null)
		{
			XValues = null;
			YValues = null;
			return;
		}
		int ct = source.Length;
		// The new arrays replace X and Y outright, so Count becomes the source length unless
		// another array in use is longer.
		double[] arrX = (double[])Array.CreateInstance(typeof(double), ct);
		double[] arrY = (double[])Array.CreateInstance(typeof(double), ct);
		for (int i = 0; i < ct; i++)
		{
			arrX[i] = source[i].X;
			arrY[i] = source[i].Y;
		}
		XValues = arrX;
		YValues = arrY;
	}

	/// <summary>
	/// Sets all data points.
	/// </summary>
	/// <param name="source"></param>
	public void SetPointFs(PointF[] source)
	{
		// Same as SetPoints but from float points; each float widens to double exactly.
		if (source == null)
		{
			XValues = null;
			YValues = null;
			return;
		}
		int ct = source.Length;
		double[] arrX = (double[])Array.CreateInstance(typeof(double), ct);
		double[] arrY = (double[])Array.CreateInstance(typeof(double), ct);
		for (int i = 0; i < ct; i++)
		{
			arrX[i] = source[i].X;
			arrY[i] = source[i].Y;
		}
		XValues = arrX;
		YValues = arrY;
	}

	/// <summary>
	/// Returns all the XY data points as an array of DataPoint.
	/// </summary>
	/// <remarks>Coordinates that are missing or equal to the hole value of their array
	/// are returned as the hole value of the series.
	/// </remarks>
	public DataPoint[] GetPoints()
	{
		// Each array's own Hole is converted once here and compared element by element below.
		C1ChartDataConverter cdX = new C1ChartDataConverter(series.XArray.Hole);
		double xHole = cdX.DoubleVal;

		C1ChartDataConverter cdY = new C1ChartDataConverter(series.YArray.Hole);
		double yHole = cdY.DoubleVal;

		int count = Count;
		double hole = EmptyValue;
		double[] arrX = XValues;
		double[] arrY = YValues;
		int xlen=0,ylen=0;

		// No index array is built for an empty series, so arrX stays null and the loop does not
		// run.
		if (arrX == null && series.AutoEnumerateValue && count > 0)
			arrX = CreateIndexArray(count);

		if (arrX != null)
			xlen = arrX.Length;
		if(arrY != null)
			ylen = arrY.Length;

		DataPoint[] ret = (DataPoint[])Array.CreateInstance(typeof(DataPoint), count);
		for (int i = 0; i < count; i++)
		{
			if (i < xlen && arrX[i] != xHole)
				ret[i].X = arrX[i];
			else
				ret[i].X = hole;

			if (i < ylen && arrY[i] != yHole)
				ret[i].Y = arrY[i];
			else
				ret[i].Y = hole;
		}
		return ret;
	}

	/// <summary>
	/// Returns all the XY data points as an array of PointF.
	/// </summary>
	/// <remarks>Missing coordinates are returned as the hole value of the series.
	/// </remarks>
	public PointF[] GetPointFs()
	{
		// Unlike GetPoints, stored values pass through ToFloat without being compared to the
		// arrays' own hole values; only entries past an array's end become the series hole.
		int count = Count;
		float hole = ToFloat(EmptyValue);
		double[] arrX = XValues;
		double[] arrY = YValues;
		int xlen=0,ylen=0;

		if (arrX == null && series.AutoEnumerateValue && count > 0)
			arrX = CreateIndexArray(count);

		if (arrX != null)
			xlen = arrX.Length;
		if(arrY != null)
			ylen = arrY.Length;

		PointF[] ret = (PointF[])Array.CreateInstance(typeof(PointF), count);
		for (int i = 0; i < count; i++)
		{
			if (i < xlen)
				ret[i].X = ToFloat(arrX[i]);
			else
				ret[i].X = hole;

			if (i < ylen)
				ret[i].Y = ToFloat(arrY[i]);
			else
				ret[i].Y = hole;
		}
		return ret;
	}

	/// <summary>
	/// Returns all the XY data points as an array of doubles in [dimension, index] order.
	/// When present, extended ranges are also included.
	/// </summary>
	public double[,] GetMatrix()
	{
		int count = Count;
		double hole = EmptyValue;
		int up = ValueCount;
		// Row 0 is X, row 1 is Y, and rows 2 to 4 hold Y1 to Y3 as ValueCount allows. Unlike the
		// indexer, stored values are copied as they are, without mapping per-array holes.
		double[,] ret = (double[,])Array.CreateInstance(typeof(double), up + 1, count);
		double[] arrX = XValues;
		double[] arrY = YValues;
		double[] arrY1 = Y1Values;
		double[] arrY2 = Y2Values;
		double[] arrY3 = Y3Values;

		if (arrX == null && series.AutoEnumerateValue)
			arrX = CreateIndexArray(count);

		for (int i = 0; i < count; i++)
		{
			ret[0, i] = GetValueOrDefault(arrX, i, hole);
			ret[1, i] = GetValueOrDefault(arrY, i, hole);

			if (up > 1)
			{
				ret[2, i] = GetValueOrDefault(arrY1, i, hole);
				if (up > 2)
				{
					ret[3, i] = GetValueOrDefault(arrY2, i, hole);
					if (up > 3)
					{
						ret[4, i] = GetValueOrDefault(arrY3, i, hole);
					}
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Builds the same rows as GetMatrix, but the columns follow ascending X with NaN X values left
	/// out, so there can be fewer than Count columns; the result is null when no X values remain.
	/// </summary>
	internal double[,] GetSortedMatrix()
	{
		double[,] ret = null;
		double[] arr = XValues;
		if (arr == null && series.AutoEnumerateValue)
			arr = CreateIndexArray(Count);
		int dataLen = arr.Length;
		if(dataLen > 0)
		{
			// get indicies of sorted (not holey) XValues
			// the returned array is sorted, not the actual data!

			int[] indicies = IndexedValue.GetSortedIndices(arr);
			if(indicies.Length != 0)
			{
				dataLen = indicies.Length;
				int up = ValueCount;
				ret = (double[,])Array.CreateInstance(typeof(double), up + 1, dataLen);
				for (int i = 0; i < dataLen; i++)
				{
					// Each column goes through the indexer, so per-array holes come back as
					// EmptyValue here.
					double[] result = this[indicies[i]];
					ret[0, i] = result[0];
					ret[1, i] = result[1];
					if (up > 1)
					{
						ret[2, i] = result[2];
						if (up > 2)
						{
							ret[3, i] = result[3];
							if (up > 3)
							{
								ret[4, i] = result[4];
							}
						}
					}
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Returns the points in ascending X order, skipping NaN X values, or null when none remain.
	/// Equal X values keep their input order because of the index tie-break in IndexedValue.
	/// </summary>
	internal DataPoint[] GetSortedPoints()
	{
		DataPoint[] ret = null;
		double[] arr = XValues;
		if (arr == null && series.AutoEnumerateValue)
			arr = CreateIndexArray(Count);
		int dataLen=0;
		if (arr != null)
			dataLen = arr.Length;

		if(dataLen > 0)
		{
			// get indicies of sorted (not holey) XValues
			// the returned array is sorted, not the actual data!

			int[] indicies = IndexedValue.GetSortedIndices(arr);
			if(indicies != null && indicies.Length != 0)
			{
				dataLen = indicies.Length;
				ret = (DataPoint[])Array.CreateInstance(typeof(DataPoint), dataLen);
				for (int i = 0; i < dataLen; i++)
				{
					ret[i] = GetPoint(indicies[i]);
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Returns the smallest value that is neither a series hole nor equal to the converted
	/// holeValue, or NaN when arr is null, empty or all holes. Example: [3, -1, 2] with holeValue
	/// -1 gives 2.
	/// </summary>
	internal double GetMinimum(double[] arr, object holeValue)
	{
		C1ChartDataConverter cd = new C1ChartDataConverter(holeValue);
		double realHole = cd.DoubleVal;
		double ret = System.Double.NaN;

		if (arr != null)
		{
			int count = arr.Length;
			if (count > 0)
			{
				for (int i = 0; i < count; i++)
				{
					double val = arr[i];
					if (!IsHole(val) && realHole != val)
					{
						if (System.Double.IsNaN(ret))
							ret = val;
						else if (val < ret)
							ret = val;
					}
				}
			}
		}
		return ret;			
	}

	/// <summary>
	/// Mirrors GetMinimum, keeping the largest value instead.
	/// </summary>
	internal double GetMaximum(double[] arr, object holeValue)
	{
		C1ChartDataConverter cd = new C1ChartDataConverter(holeValue);
		double realHole = cd.DoubleVal;
		double ret = Double.NaN;

		if (arr != null)
		{
			int count = arr.Length;
			if (count > 0)
			{
				for (int i = 0; i < count; i++)
				{
					double val = arr[i];
					if (!IsHole(val) && realHole != val)
					{
						if (System.Double.IsNaN(ret))
							ret = val;
						else if (val > ret)
							ret = val;
					}
				}
			}
		}
		return ret;			
	}

	/// <summary>
	/// Stores XData.
	/// </summary>
	public double[] XData
	{
		get
		{
			// With no stored X, returns generated indices when auto-enumerating, otherwise null.
			if (XValues == null)
			{
				if (series.AutoEnumerateValue)
				{
					return CreateIndexArray(Count);
				}
				return null;
			}
			// The getter returns a new array padded with holes to Count, so changes to it do not
			// reach the series.
			return ExpandArrayOrNull(XValues, Count, EmptyValue);
		}
		set
		{
			if (value == null)
			{
				XValues = null;
				return;
			}
			// A copy is stored, so later changes to the caller's array are not seen here.
			XValues = (double[])value.Clone();
		}
	}

	/// <summary>
	/// Stores YData.
	/// </summary>
	public double[] YData
	{
		// Works like XData without the index fallback; Y1Data, Y2Data and Y3Data follow the same
		// pattern.
		get
		{
			if (YValues == null)
				return null;
			return ExpandArrayOrNull(YValues, Count, EmptyValue);
		}
		set
		{
			if (value == null)
			{
				YValues = null;
				return;
			}
			YValues = (double[])value.Clone();
		}
	}

	/// <summary>
	/// Stores Y1Data.
	/// </summary>
	public double[] Y1Data
	{
		get
		{
			if (Y1Values == null)
				return null;
			return ExpandArrayOrNull(Y1Values, Count, EmptyValue);
		}
		set
		{
			if (value == null)
			{
				Y1Values = null;
				return;
			}
			Y1Values = (double[])value.Clone();
		}
	}

	/// <summary>
	/// Stores Y2Data.
	/// </summary>
	public double[] Y2Data
	{
		get
		{
			if (Y2Values == null)
				return null;
			return ExpandArrayOrNull(Y2Values, Count, EmptyValue);
		}
		set
		{
			if (value == null)
			{
				Y2Values = null;
				return;
			}
			Y2Values = (double[])value.Clone();
		}
	}

	/// <summary>
	/// Stores Y3Data.
	/// </summary>
	public double[] Y3Data
	{
		get
		{
			if (Y3Values == null)
				return null;
			return ExpandArrayOrNull(Y3Values, Count, EmptyValue);
		}
		set
		{
			if (value == null)
			{
				Y3Values = null;
				return;
			}
			Y3Values = (double[])value.Clone();
		}
	}
	
	/// <summary>
	/// Sets HasHoles, IsXAscending and IsYAscending once and caches them until CopyFrom clears
	/// IsAnalyzed. base0 and base1 are converted to doubles and matched against X and Y values as
	/// holes, in addition to the series' own hole test.
	/// </summary>
	internal void Analyze(object base0, object base1)
	{
		if (IsAnalyzed)
		{
			// data has already been analyzed, return
			return;
		}

		// check if data is sorted and contains holes in xdata only
		if (XValues == null || YValues == null)
		{
			// don't try to sort holes in Ydata when XData is absent
			// because if XData is null, Y line will stretch to end-points
			// even if there is a hole in the middle.
			HasHoles = true;
			IsXAscending = false;
			IsYAscending = false;
			IsAnalyzed = true;
			return;
		}
		// Only the first ct points, where both X and Y exist, are examined. Example: X [1, 2, 5]
		// and Y [4, 3] give ct 2, IsXAscending true and IsYAscending false.
		int ct = System.Math.Min(XValues.Length,YValues.Length);
		if (ct == 0)
		{
			HasHoles = true;
			IsXAscending = false;
			IsYAscending = false;
			IsAnalyzed = true;
			return;
		}

		// assume sorted data without holes until proven otherwise
		HasHoles = false;
		IsXAscending = true;
		IsYAscending = true;

		C1ChartDataConverter cdH0 = new C1ChartDataConverter(base0);
		double base0Hole = cdH0.DoubleVal;

		C1ChartDataConverter cdH1 = new C1ChartDataConverter(base1);
		double base1Hole = cdH1.DoubleVal;

		for (int i = 0; i < ct; i++)
		{
			if (!HasHoles)
			{
				if (IsHole(XValues[i]) || base0Hole == XValues[i])
					HasHoles = true;
				if (IsHole(YValues[i]) || base1Hole == YValues[i])
					HasHoles = true;
			}
			if (IsXAscending && i > 0 && XValues[i - 1] > XValues[i])
				IsXAscending = false;
			if (IsYAscending && i > 0 && YValues[i - 1] > YValues[i])
				IsYAscending = false;
			// Once all three flags have flipped, later points cannot change them, so the scan
			// stops.
			if (HasHoles && !IsXAscending && !IsYAscending)
				break;
		}

		IsAnalyzed = true;
	}
			
	/// <summary>
	/// The copy has no owner series and default analysis flags; CopyFrom can put its arrays back
	/// into an instance that has an owner.
	/// </summary>
	internal SeriesData Clone()
	{
		SeriesData clone = new SeriesData();
		// shallow copy
		clone.ArrayTypes = ArrayTypes;
		clone.XValues = XValues;
		clone.YValues = YValues;
		clone.Y1Values = Y1Values;
		clone.Y2Values = Y2Values;
		clone.Y3Values = Y3Values;
		return clone;				
	}

	/// <summary>
	/// Takes the arrays by reference, so the two instances share them until one of them assigns a
	/// new array.
	/// </summary>
	internal void CopyFrom(SeriesData src)
	{
		// shallow copy back in
		ArrayTypes = src.ArrayTypes;
		XValues = src.XValues;
		YValues = src.YValues;
		Y1Values = src.Y1Values;
		Y2Values = src.Y2Values;
		Y3Values = src.Y3Values;
		IsAnalyzed = false; // keep sorted flag up to date!
	}


	/// <summary>
	/// The order matches ArrayTypes; PointData has no backing double array, so GetArray returns
	/// null for it.
	/// </summary>
	internal enum _arrayIndexEnum {X, Y, Y1, Y2, Y3, PointData}

	private class IndexedValue : System.IComparable
	{
		private int itemIndex;
		private double itemValue;

		private IndexedValue(int index, double value)
		{
			itemIndex = index;
			itemValue = value;
		}

		/// <summary>
		/// Orders by value, then by original index on ties, so sorting gives a fixed order in which
		/// equal X values keep their input order.
		/// </summary>
		public int CompareTo(object x)
		{
			SeriesData.IndexedValue y = (SeriesData.IndexedValue)x;
			double delta = this.itemValue - y.itemValue;
			if(delta == (double)0)
			{
				// compare sanity bit
				if (this.itemIndex < y.itemIndex)
					return -1;
				if (this.itemIndex > y.itemIndex)
					return 1;
				return 0;
			}
			if (delta < (double)0)
				return -1;
			return 1;
		}

		internal static int[] GetSortedIndices(double[] ordinates)
		{
			if (ordinates == null)
				return null;
			int count = ordinates.Length;
			int ii = 0;
			System.Collections.Generic.List<IndexedValue> arr = new System.Collections.Generic.List<IndexedValue>();
			for(ii = 0; ii < count; ii++)
			{
				// NaN values are left out, which is why the sorted results can be shorter than the
				// input.
				if(!System.Double.IsNaN(ordinates[ii]))
					arr.Add(new IndexedValue(ii, ordinates[ii]));
			}
			arr.Sort();
			count = arr.Count;
			int[] ret = (int[])Array.CreateInstance(typeof(int), count);
			for(ii = 0; ii < count; ii++)
			{
				ret[ii] = arr[ii].itemIndex;
			}
			return ret;
		}
	}
}
