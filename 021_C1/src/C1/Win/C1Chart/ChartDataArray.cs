using System;
using System.ComponentModel;
using C1.Win.C1Chart.Designer;
using C1.Win.C1ChartBase;
using System.Drawing;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.ComponentModel.Design.Serialization;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// An array of data values for either the x or y axis. The X array may be shorter than the Y array 
	/// in order to have a series start at an arbitrary X location.  
	/// The array consists of numeric values either in an integer, double, date type, or DecimalType. 
	/// A single DateTime is stored as a numeric double. The x and y type determines the 
	/// numeric conversion algorithm.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	[Editor(typeof(C1.Win.C1Chart.DataEditor.Chart2dDataTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class ChartDataArray : IList
	{
		#region ** fields
		/// <summary>
		/// Owning series; every value lives in its DataArrays, this object only adapts access to
		/// one slot of it.
		/// </summary>
		internal ChartDataSeries Series;
		/// <summary>
		/// Once true, assigning values of another type no longer changes the reported DataType;
		/// point data sets it at construction.
		/// </summary>
		internal bool IsTypeSet;
		internal SeriesData._arrayIndexEnum ArrayIndex;
		internal CurrencyManager currencyManager;
		internal IBindingList _blist;
		internal string BoundField = "";
		internal StatisticalData StatisticsData = new StatisticalData();

		#endregion ** fields

		#region ** initialization and disposal

		internal ChartDataArray()
		{
			Series = null;

			initialize();
		}

		/// <summary>
		/// Point data arrays start with IsTypeSet true, so the first assigned value never overrides
		/// their PointF type.
		/// </summary>
		internal ChartDataArray(ChartDataSeries owner, SeriesData._arrayIndexEnum sValue)
		{
			Series = owner;
			ArrayIndex = sValue;

			if(isPtData)
			{
				IsTypeSet = true;
			}

			initialize();
		}
		#endregion	// ** initialization and disposal

		#region ** misc

		private float toScreenVal(double val)
		{
			return C1ChartDataConverter.DoubleToFloat(val, true, false);
		}
		private double fromScreenVal(float val)
		{
			return C1ChartDataConverter.FloatToDouble(val, true, false);
		}

		private string GetCountString()
		{
			return ArrayIndex.ToString() + " data elements";
		}

		#endregion	// ** misc

		#region ** data value object properties and functions

		private bool isPtData
		{
			get { return (ArrayIndex == SeriesData._arrayIndexEnum.PointData); }
		}

		private Type arrayType
		{
			get { return Series.DataArrays.GetArrayType(ArrayIndex); }
			set { Series.DataArrays.SetArrayType(ArrayIndex, value); }
		}

		/// <summary>
		/// This is the type to be used externally, stored internally as a double.
		/// Default is PointF for x and y point data.
		/// Valid types for x are Int32, Double, DateTime, and decimal.
		/// Valid types for y are Int32, Short, Float, Double, and Decimal. 
		/// </summary>
		[LocalizedDescription("Gets or sets the external datatype")]
		[Editor(typeof(DataTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[RefreshProperties( RefreshProperties.Repaint)]
		public Type DataType
		{
			get 
			{
				// Point data always reports PointF, whatever the stored X and Y types are.
				if(isPtData)
				{
					return typeof(System.Drawing.PointF);
				}
				else
				{
					Type t = arrayType;
					return arrayType;
				}
			}
			set 
			{
				if(isPtData)
				{
					// Point data ignores the assignment silently, so IsTypeSet stays as it was.
					return;
				}
				arrayType = value;
				IsTypeSet = true;
			}
		}


		/// <summary>
		/// This is the number of elements in the ChartDataArray.  For XY point data arrays, 
		/// this is the larger of the number of X data values and the number of Y data values.
		/// </summary>
		[LocalizedDescription("Gets or sets the number of elements of the ChartDataArray")]
		[RefreshProperties( RefreshProperties.Repaint)]
		public int Length
		{
			get
			{
				if(isPtData)
				{
					// Point data spans both arrays, so X of length 3 and Y of length 5 give a
					// Length of 5.
					return Math.Max(Series.DataArrays.GetArrayLength(SeriesData._arrayIndexEnum.X), Series.DataArrays.GetArrayLength(SeriesData._arrayIndexEnum.Y) );
				}
				else
				{
					return Series.DataArrays.GetArrayLength(ArrayIndex);
				}
			}
			set
			{
				if(isPtData)
				{
					// Point data resizes X and Y together so the pairs stay aligned.
					Series.DataArrays.SetArrayLength( SeriesData._arrayIndexEnum.X, value);
					Series.DataArrays.SetArrayLength( SeriesData._arrayIndexEnum.Y, value);
				}
				else
				{
					Series.DataArrays.SetArrayLength( ArrayIndex, value);
				}
				Series.NotifyChanges(); 
			}
		}

		/// <summary>
		/// This is a value that is assigned to the array but not interpreted as a value in the series.
		/// </summary>
		[LocalizedDescription("Gets the data hole value.")]
		public object Hole
		{
			get
			{
				// Without parent data the hole defaults to float.MaxValue, which stays exact when
				// converted to a float for point data.
				double d = float.MaxValue;
				if(Series.ParentData != null)
				{
					d = Series.ParentData.Hole;
				}
				if(isPtData)
				{
					return toScreenVal(d);
				}
				else
				{
					// Double arrays return the hole unconverted; other types go through the
					// converter.
					if(arrayType.Equals(typeof(double)))
					{
						return d;
					}
					C1ChartDataConverter dc = new C1ChartDataConverter(d);
					return dc.GetDataByType(arrayType);
				}
			}
		}

		/// <summary>
		/// This determines if a value passed to the function is a Hole value returning true if it is one 
		/// and false if not.
		/// </summary>
		public bool IsHole(object value)
		{
			C1ChartDataConverter dc = new C1ChartDataConverter(value);
			double hole = float.MaxValue;
			if(Series.ParentData != null)
			{
				hole = Series.ParentData.Hole;
			}
			C1ChartDataConverter dcHole = new C1ChartDataConverter(hole);
			// The hole is converted to the caller's type so that Equals compares like with like.
			object holeVal = dcHole.GetDataByType(value.GetType());
			if(holeVal is DateTime && value is DateTime)
			{
				// DateTime values are compared by their OLE date number, the same double form the
				// array stores.
				return ((DateTime)holeVal).ToOADate() == ((DateTime)value).ToOADate();
			}
			else if(holeVal.Equals(value))
			{
				return true;
			}
			else
			{
				// When no exact match is found, the series test on the double value decides.
				return Series.IsHole(dc.DoubleVal);
			}
		}

		internal double ValueAt(int i)
		{
			// The check accepts index == Series.Length, one past the last element; TryGetValue
			// then leaves ds at 0.0.
			if(i < 0 || i > Series.Length)
			{
				throw new ArgumentOutOfRangeException();
			}
			if(isPtData)
			{
				throw new ArgumentException(Localizer.GetString("Point data does not return double"));
			}
			double ds = 0.0;
			Series.DataArrays.TryGetValue(ArrayIndex, i, ref ds);
			return ds;
		}

		/// <summary>
		/// Provides the object that returns statistical information about the values of this ChartDataArray.
		/// </summary>
		[LocalizedDescription("Gets the object that provides statistics for the data of this ChartDataArray.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StatisticalData Statistics
		{
			get
			{
				return StatisticsData;
			}
		}

		internal double[] GetValues()
		{
			if (Series == null)
				return null;
			if (Series.DataArrays == null)
				return null;

			return Series.DataArrays.GetArray(ArrayIndex);
		}

		internal double[][] GetXYValues()
		{
			if (Series == null)
				return null;
			if (Series.DataArrays == null)
				return null;

			double[] xArr = Series.DataArrays.XValues;
			double[] yArr = Series.DataArrays.YValues;

			return new double[][] {xArr, yArr};
		}

		internal bool IsHoleValue(double val)
		{
			return this.IsHole(val);
		}

		internal void ResetStatistics()
		{
			StatisticsData.Reset();
		}

		/// <summary>
		/// Wires the statistics to a data source: the series' own hole test when the arrays exist,
		/// otherwise this array's IsHole.
		/// </summary>
		void initialize()
		{
			if(Series != null && Series.DataArrays != null)
			{
				StatisticsData.TestForDataHole = new StatisticalData.IsHole(Series.DataArrays.IsHole);
			}
			else
			{
				StatisticsData.TestForDataHole = new StatisticalData.IsHole(IsHoleValue);
			}
			// Point data feeds statistics as X and Y pairs; every other array feeds a single
			// double array.
			if(isPtData)
			{
				StatisticsData.ReturnsDoubleArrayXY = new StatisticalData.GetDoubleArrayXY(GetXYValues);
			}
			else
			{
				StatisticsData.ReturnsDoubleArray = new StatisticalData.GetDoubleArray(GetValues);
			}
		}
		#endregion  // ** data value object properties

		#region ** value properties and functions

		/// <summary>
		/// An indexer for the ChartDataArray is used to retrieve or assign data values. This 
		/// indexer returns an object that can be converted to the valid type.
		/// </summary>
		[LocalizedDescription("Get or sets the specified element of the ChartDataArray")]
		[RefreshProperties( RefreshProperties.Repaint)]
		public object this[int index]
		{
			get
			{
				//ds parameter sanity test
				if(index < 0 || index > Series.Length)
				{
					throw new ArgumentOutOfRangeException();
				}
				if(isPtData)
				{
					DataPoint xy = Series.DataArrays.GetPoint(index);
					return xy.ToPointF();
				}
				else
				{
					double ds = 0.0;
					Series.DataArrays.TryGetValue(ArrayIndex, index, ref ds);
					C1ChartDataConverter dc = new C1ChartDataConverter(ds);
					return dc.GetDataByType(arrayType);
				}
			}
			set
			{
				//ds parameter sanity test
				if(index < 0 || index > Series.Length)
				{
					throw new ArgumentOutOfRangeException();
				}

				if( value is Array)
				{
					throw new ArgumentException(Localizer.GetString("Array types are not valid in this case"));
				}

				if(isPtData)
				{
					if(!(value is PointF))
					{
						throw new ArgumentException(Localizer.GetString("PointF required"));
					}

					DataPoint cc = new DataPoint((PointF)value);
					Series.DataArrays.SetPoint( cc, index );
				}
				else
				{
					// The value is stored as a double; DataType only controls how it is converted
					// back on reads.
					C1ChartDataConverter dc = new C1ChartDataConverter(0.0);
					dc.AssignValue(value);
					double val = dc.DoubleVal;

					// Until a type is fixed, the type of the latest assigned value becomes the
					// array type.
					if(!IsTypeSet)
					{
						arrayType = value.GetType();
					}

					Series.DataArrays.TrySetValue(ArrayIndex, index, val );
				}
				// Every successful set notifies the series, so a bulk loop triggers one
				// notification per element.
				Series.NotifyChanges(); 
			}
		}
		#endregion ** value properties

		#region ** value functions

		/// <summary>
		/// This method copies the values in the array passed in to the data array.  If the 
		/// type of the passed array is different than the current data array type
		/// then the values will be converted to the old type, single, double, or DateTime
		/// as defined for each case.  Point data must have a PointF[] passed, the rest of the values may
		/// be passed as arrays of Int32, int16, float, double, DateTime, or Decimal.  If the arrays are
		/// a different type than the data type, they will be cast into the current data type.
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public bool CopyDataIn(object o)
		{
			// Null is allowed and clears the array; any non-array object is rejected.
			if(!(o is Array) && o != null)
			{
				throw new ArgumentException(Localizer.GetString("An array is required"));
			}

			if(isPtData)
			{
				PointF[] sa = null;

				if(o != null)
				{
					if(!(o is PointF[]))
					{
						throw new ArgumentException(Localizer.GetString("PointF array required"));
					}

					sa = (PointF[])o;
				}

				Series.DataArrays.SetPointFs(sa);
			}
			else
			{
				if(o != null)
				{
					// A string array is stored as the indexes 0..n-1, and the strings become value
					// labels on the matching axis; for example {"a","b"} stores 0,1 with labels
					// "a" and "b".
					if(o is string[])
					{
						string[] s = (string[])o;
						int saLen = s.Length;
						if(saLen > 0)
						{
							// An empty string array skips this block and goes to the converter
							// unchanged.
							o = SeriesData.CreateIndexArray(s.Length);
							ChartAxis axis = null;
							if(ArrayIndex == SeriesData._arrayIndexEnum.X)
							{
								axis = Series.OwnerGroup.Chart.ChartAreaCore.PrimaryXAxis;
							} 
							else
							{
								axis = Series.OwnerGroup.Chart.ChartAreaCore.PrimaryYAxis;
							}
							axis.ValueLabels.Clear();
							for(int i = 0; i < saLen; i++)
							{
								axis.ValueLabels.Add(i, s[i]);
							}
							axis.AnnotationMethod = AnnotationMethodEnum.ValueLabels;
						}
					}

					C1ChartDataConverter dc = new C1ChartDataConverter(o);
					Series.DataArrays.SetArray(ArrayIndex, dc.DoubleValArray);
					if(!IsTypeSet)
					{
						// The element type is taken from the possibly replaced array, so string
						// input records the type of the index array.
						arrayType = o.GetType().GetElementType();
					}
				}
				else
				{
					Series.DataArrays.SetArray(ArrayIndex, null);
				}
			}
			Series.NotifyChanges();

			return true;
		}

		/// <summary>
		/// This returns a valid single, double, DateTime array, an Int32, Decimal, or PointF[] to the calling program. 
		/// The returned type is determined by the x or y series type that is being returned.
		/// </summary>
		/// <returns></returns>
		public object CopyDataOut()
		{
			if(isPtData)
			{
				return Series.DataArrays.GetPointFs(); 
			}
			else
			{
				double[] ds = Series.DataArrays.GetArray(ArrayIndex);
				object o = null;
				if(ds != null)
				{
					C1ChartDataConverter dc = new C1ChartDataConverter(ds);
					o = dc.GetDataByType(arrayType);
				}
				return o;
			}
		}

		/// <summary>
		/// This returns the values of the array converted to the type given by the t parameter, which
		/// may be any valid numeric type, or for point data the PointF or PointF[] type.
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		public object CopyDataOut(Type t)
		{
			if(isPtData)
			{
				// return PointF array for isPtData
				if(!t.Equals(typeof(System.Drawing.PointF)) && !t.Equals(typeof(System.Drawing.PointF[])))
				{
					throw new ArgumentException(Localizer.GetString("PointF or PointF array type required"));
				}
				return Series.DataArrays.GetPointFs(); 
			}
			else
			{
				double[] ds = Series.DataArrays.GetArray(ArrayIndex);
				object o = null;
				if(ds != null)
				{
					C1ChartDataConverter dc = new C1ChartDataConverter(ds);
					o = dc.GetDataByType(t);
				}
				return o;
			}
		}

		internal bool SetPoints( DataPoint[] v)
		{

			Series.DataArrays.SetPoints( v );
			return true;
		}

		internal DataPoint[] GetPoints( )
		{
			DataPoint[] cOut = null;
			if(Series.UsesIntervals)
			{
				double[] ds1 = Series.IntervalCache.GetBinEdges();
				double[] ds2 = Series.IntervalCache.GetCounts();
				if(ds1 != null && ds2 != null)
				{
					cOut = new DataPoint[ds1.Length];
					int i;
					// Bounds has one more entry than counts, so the last bound gets the hole value
					// as its y and is not drawn as a bar.
					for( i = 0; i < ds1.Length - 1; i++)
					{
						cOut[i].X = ds1[i];	
						cOut[i].Y = ds2[i];	
					}
					cOut[i].X = ds1[i];	
					cOut[i].Y = Series.HoleValue;
				}
			}
			else
			{
				cOut = Series.DataArrays.GetPoints();
			}
			return cOut;
		}

		internal string ElementName
		{
			get
			{
				string s = string.Empty;
				switch (ArrayIndex)
				{
					case SeriesData._arrayIndexEnum.X:
						s = "X";
						break;
					case SeriesData._arrayIndexEnum.Y:
						s = "Y";
						break;
					case SeriesData._arrayIndexEnum.Y1:
						s = "Y1";
						break;
					case SeriesData._arrayIndexEnum.Y2:
						s = "Y2";
						break;
					case SeriesData._arrayIndexEnum.Y3:
						s = "Y3";
						break;
				}
				return s;
			}
		}

		/// <summary>
		/// This returns a string version of the ChartDataArray 
		/// the length and the type.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string s = this.DataType.ToString();
			int n = s.LastIndexOf('.');
			if (n >= 0)
			{
				s = s.Substring(n + 1);
			}
			return "Length=" + this.Length.ToString() + ";Type=" + s;
		}

		#endregion

		#region ** DataSource properties and functions
		/// <summary>
		/// This indicates what data member to bind to a member of the source referenced by the 
		/// <see cref="C1Chart.DataSource"/> property.
		/// Initially DataMember is empty, which indicates to bind to the default list that 
		/// the <see cref="C1Chart.DataSource"/> property specifies.
		/// </summary>
		[LocalizedCategory("Data")]
		[DefaultValue("")]
		[Editor(typeof(C1DataMemberFieldEditor), typeof(UITypeEditor))]
		[RefreshProperties(RefreshProperties.Repaint)]
		[LocalizedDescription("The data field that is bound to.")]
		public string DataField
		{
			get
			{
				return this.BoundField;
			}
			set
			{
				if(value != this.BoundField)
				{
					// Null and empty are treated as the same field, so switching between them does
					// nothing.
					if(value == null && this.BoundField == string.Empty)
					{
						return;
					}
					if(value == string.Empty && this.BoundField == null)
					{
						return;
					}

					bool cleared = (value == null || value.Length == 0);
					this.BoundField = value;
					// Point data is never bound to a field.
					if(ArrayIndex != SeriesData._arrayIndexEnum.PointData)
					{
						RebindData();
					}

					// While loading, or for the web, only the rebind runs; the data is not copied
					// or cleared.
					if (Series.OwnerGroup.Chart.isLoadingChart || Series.OwnerGroup.Chart.m_isWeb)
						return;

					if (Series.OwnerGroup.Chart is Designer.IDataFieldProvider)
					{
						((Designer.IDataFieldProvider)Series.OwnerGroup.Chart).FieldNamesChanged();
					}

					if(cleared)
					{
						// Clearing the field empties the data only at run time, so design-time
						// sample data is kept.
						if(!Series.OwnerGroup.Chart.IsDesignMode)
						{
							CopyDataIn(null);
						}
					}
					else
					{
						RefreshFromBinding();
					}
				}
			}
		}

		internal void RefreshFromBinding()
		{
			if(BoundField == null || BoundField == "")
			{
				return;
			}
			if(ParentControl != null && currencyManager != null)
			{
				if(ParentControl.Site != null && ParentControl.Site.DesignMode)
				{
					return;
				}

				PropertyDescriptorCollection props = currencyManager.GetItemProperties();
				// For dotted paths such as "Orders.Amount" the last part is looked up first, then
				// the whole path.
				string [] names = this.BoundField.Split('.');
				if(names.GetLength(0) > 0)
				{
					PropertyDescriptor pd = props[names[names.GetLength(0)-1]];
					if(pd == null)
					{
						pd = props[BoundField];
					}

					double [] val = getValues(currencyManager.List, pd);
					// An empty result is passed on as null, so the array is cleared instead of set
					// to length zero.
					if(val != null && val.Length == 0)
					{
						val = null;
					}
					this.CopyDataIn(val);
				}
			}
		}

		internal void UpdateItem(int n)
		{
			// An index of -1 reloads the whole list, and the single-row update below is then
			// skipped by its range check.
			if(n == -1)
			{
				this.RefreshFromBinding();
			}
			if(this.BoundField == null || this.BoundField == "")
			{
				return;
			}
			if(this.ParentControl != null && this.currencyManager != null)
			{
				if(this.ParentControl.Site != null && this.ParentControl.Site.DesignMode)

				{
					return;
				}

				IList rows = this.currencyManager.List;
				if(rows != null && n >= 0 && n < rows.Count)
				{
					PropertyDescriptorCollection props = this.currencyManager.GetItemProperties();
					string [] names = this.BoundField.Split('.');
					if(names.GetLength(0) > 0)
					{
						PropertyDescriptor pd = props[names[names.GetLength(0)-1]];
						if(pd == null)
						{
							pd = props[this.BoundField];
						}
						if(pd != null)
						{
							// Only row n is converted and written, so the rest of the array stays
							// as it is.
							double val = C1ChartDataConverter.ObjectToDouble(pd.GetValue(rows[n]), true, true);
							Series.DataArrays.TrySetValue(ArrayIndex, n, val);
							Series.NotifyChanges(); 
						}
					}
					else
					{
						return;
					}
				}
			}
		}

		double[] getValues(IList arrList, PropertyDescriptor pd)
		{
			if(arrList == null || pd == null)
			{
				return null;
			}

			Type theType = pd.PropertyType;
			int n = arrList.Count;

			double[] vals = (double[])Array.CreateInstance(typeof(double), n);
			// String fields become indexes 0..n-1 with axis labels, and the type becomes int;
			// DBNull rows get the hole value and no label.
			if(theType == typeof(string) && !isPtData)
			{
				ChartAxis axis = null;
				if(ArrayIndex == SeriesData._arrayIndexEnum.X)
				{
					axis = Series.OwnerGroup.Chart.ChartAreaCore.PrimaryXAxis;
				} 
				else
				{
					axis = Series.OwnerGroup.Chart.ChartAreaCore.PrimaryYAxis;
				}
				axis.ValueLabels.Clear();
				for(int i = 0; i < n; i++)
				{
					object o = pd.GetValue(arrList[i]);
					if(o == DBNull.Value)
					{
						vals.SetValue(Series.HoleValue, i);
						continue;
					}
					string v = (string)o;
					axis.ValueLabels.Add(i, v);
					vals.SetValue(i, i);
				}
				axis.AnnotationMethod = AnnotationMethodEnum.ValueLabels;
				// Setting DataType here fixes IsTypeSet, so later copies keep this type.
				this.DataType = typeof(int);
			}
			else
			{
				for(int i=0; i < n; i++)
				{
					double val = C1ChartDataConverter.ObjectToDouble(pd.GetValue(arrList[i]), true, false);
					vals.SetValue(val, i);
				}
				this.DataType = theType;
			}
			return vals;
		}

		/// <summary>
		/// This returns the <see cref="C1Chart"/> object that is referenced by the 
		/// <see cref="DataField"/> 
		/// property.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Control ParentControl
		{
			get
			{
				return Series.ParentData.ParentChart;
			}
		}

		internal void RebindData()
		{
			C1Chart ctl = null;
			if(ParentControl is C1Chart)
			{
				ctl = (C1Chart)ParentControl;
			}
				
			if(ctl == null)
			{
				return;
			}

			CurrencyManager cm = null;
			IBindingList ibl = null;
			if(ctl.DataSource != null && ctl.BindingContext != null && this.DataField != null && this.DataField != "" )
			{
				BindingMemberInfo bim = new BindingMemberInfo(this.DataField);

				string propName = bim.BindingPath;
				try
				{
					// The BindingContext indexer throws for a path it cannot resolve; the list
					// itself is tried next, and if that fails too, the binding stays as it was.
					cm = (CurrencyManager)ctl.BindingContext[ ctl.DataSource , propName ];
				}
				catch
				{
					propName = "";
					try
					{
						cm = (CurrencyManager)ctl.BindingContext[ ctl.DataSource , propName ];
					}
					catch
					{
						return;
					}
				}

				ibl = cm.List as IBindingList;
			}

			// At design time, while loading, or for the web, only the data type is taken from the
			// field; no events are hooked.
			if (ctl.Site != null && ctl.Site.DesignMode || (ctl.isLoadingChart || ctl.m_isWeb))
			{
				if(cm != null)
				{
					PropertyDescriptorCollection props = cm.GetItemProperties();
					if(props != null)
					{
						string [] names = this.DataField.Split('.');
						string name = names[names.Length-1];
						PropertyDescriptor pd = props.Find(name, true);
						if(pd == null)
						{
							pd = props.Find(BoundField, true);
						}
						if(pd != null)
						{
							Type t = pd.PropertyType;
							// Strings map to int, matching the index values produced at run time.
							if(t == typeof(string))
							{
								t = typeof(int);
							}
							DataType = t;
						}
					}
				}
				return;
			}

			// Handlers are moved only when the currency manager changes, so rebinding to the same
			// source adds no second subscription.
			if(this.currencyManager == null || this.currencyManager.Equals(cm) == false)
			{
				if(_blist != null && _blist.SupportsChangeNotification)
				{
					_blist.ListChanged -= new System.ComponentModel.ListChangedEventHandler(this.BindingListChanged);
				}
				if(this.currencyManager != null)
				{
					this.currencyManager.PositionChanged -= new EventHandler(this.PositionChange);
					this.currencyManager.ItemChanged -= new ItemChangedEventHandler(this.ItemChange);
				}
				this.currencyManager = cm;
				this._blist = ibl;
				if(this._blist != null && this._blist.SupportsChangeNotification)
				{
					this._blist.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.BindingListChanged);
				}
				if(this.currencyManager != null)
				{
					this.currencyManager.ItemChanged += new ItemChangedEventHandler(this.ItemChange);
					this.currencyManager.PositionChanged += new EventHandler(this.PositionChange);
				}
			}
		}

		private void ItemChange(object sender, ItemChangedEventArgs e)
		{
			// Negative indexes report a change to the whole list; those reach RefreshFromBinding
			// through ListChanged.
			if(e.Index >= 0)
			{
				this.UpdateItem(e.Index);
			}
		}

		/// <summary>
		/// The method is handled internally to synchronize the chart with the data source. 
		/// This function is called whenever the data source has changed.  
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void BindingListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			this.RefreshFromBinding();
		}

		private void PositionChange(object sender, EventArgs e)
		{
		}

		#endregion	// ** DataSource properties and functions

		#region ** Collections functions
		/// <summary>
		/// This returns a Boolean value that will always be false as Chart may be modified by the user
		/// for any series length within Chart's memory constraint.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// This returns a Boolean value that will always be false as Chart data elements may be modified by the user.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The number of data elements in an array
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Count
		{
			get
			{
				return Length;
			}
		}

		/// <summary>
		/// This returns a Boolean value that will always be false, indicating a non-thread-safe program. 
		/// As Chart data is not protected, it is the programmer's responsibility to observe thread 
		/// issues if using a threaded environment.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// This returns the SyncRoot of Chart, a reference to the object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object SyncRoot
		{
			get { return this; }
		}

		/// <summary>
		/// This method adds an object to the end of the array.  The array is automatically resized when
		/// it is added.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(object value)
		{
			// Growing first keeps the new index inside the indexer's range check; with point data
			// both arrays grow.
			Length++;
			this[Length-1] = value;
			return Length-1;
		}

		/// <summary>
		/// This empties the array, setting its length to 0.
		/// </summary>
		public void Clear()
		{
			Length = 0;
		}

		/// <summary>
		/// This checks to see if a value exists in the array.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains(object value)
		{
			int n = Length;
			for(int i = 0; i < n; i++)
			{
				// Comparison uses the converted element, so the value must be of the array's
				// current type to match.
				if(this[i].Equals(value))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the index of the item that exists in an array.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int IndexOf(object value)
		{
			int n = Length;
			for(int i = 0; i < n; i++)
			{
				if(this[i].Equals(value))
				{
					return i;
				}
			}
			return - 1;
		}

		/// <summary>
		/// This inserts a value into the array at a particular index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, object value)
		{
			int n = Length;
			if(index < 0 || index > n)
			{
				throw new ArgumentOutOfRangeException();
			}

			Length = n + 1;

			// Elements are shifted from the end down to index + 1 so that none is overwritten
			// before it is copied.
			for(int i=n; i > 0; i--)
			{
				if(i <= index)
				{
					break;
				}
				this[i] = this[i - 1];
			}
			this[index] = value;
		}

		/// <summary>
		/// This removes an item from an array and adjusts the array.
		/// </summary>
		/// <param name="value"></param>
		public void Remove(object value)
		{
			int n = Length;
			bool found = false;
			for(int i=0; i < n; i++)
			{
				if(! found && this[i].Equals(value))
				{
					found = true;
				}
				// After the first match each element takes its successor; only the first matching
				// element is removed.
				if(found && i != n-1)
				{
					this[i] = this[i+1];
				}
			}
			if(found)
			{
				Length = n - 1;
			}
		}

		/// <summary>
		/// This removes an item from an array at an index and adjusts the array.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			int n = Length;
			if(index < 0 || index > n - 1)
			{
				throw new ArgumentOutOfRangeException();
			}

			for(int i = index; i < n-1; i++)
			{
				this[i] = this[i+1];
			}
			Length = n - 1;
		}

		/// <summary>
		/// This returns an enumerator for the data array returning each element in sequence
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		internal class Enumerator : IEnumerator
		{
			private int _pos = -1;
			private ChartDataArray chArr;

			public Enumerator(ChartDataArray a)
			{
				chArr = a;
			}
			
			public bool MoveNext()
			{
				if(_pos < chArr.Length - 1)
				{
					_pos++;
					return true;
				}
				return false;
			}

			public void Reset()
			{
				_pos = -1;
			}


			public object Current
			{
				get 
				{ 
					return chArr[_pos];
				}
			}
			
		} // enumerator

		/// <summary>
		/// This copies the elements of a ChartDataArray into an Array provided as the initial value.  
		/// Usually this is not used by the programmer, but will be part of a general data retrieval process.
		/// </summary>
		/// <param name="arr"></param>
		/// <param name="index"></param>
		public void CopyTo(Array arr, int index)
		{
			if(arr == null)
			{
				throw new NullReferenceException();
			}
			if(index < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			int n = Length;

			// The target must be one-dimensional and have room for all Length elements after
			// index.
			if((index + n > arr.Length)||(arr.Rank > 1))
			{
				throw new ArgumentException();
			}

			for(int i=0; i < n; i++)
			{
				arr.SetValue(this[i], index + i);
			}
		}

		#endregion	// ** Collections functions

		#region ** data editing functions & misc

		internal Form CreateEditorForm()
		{
			C1.Win.C1Chart.DataEditor.Chart2dDataEditor ed1 = new C1.Win.C1Chart.DataEditor.Chart2dDataEditor();
			C1.Win.C1Chart.DataEditor.Chart2dDataTypeEditor.LoadArrayData(this, ed1);
			return ed1;
		}

		internal void EditorModify(Form frm)
		{
			C1.Win.C1Chart.DataEditor.Chart2dDataEditor ed1 = frm as C1.Win.C1Chart.DataEditor.Chart2dDataEditor;

			if(ed1 != null)
				C1.Win.C1Chart.DataEditor.Chart2dDataTypeEditor.SaveArrayData(this, ed1);

			C1Chart c1chart = Series.OwnerGroup.Chart;
			// Flags the wizard so it knows the data was changed in the editor.
			if(c1chart != null && c1chart.wizard != null)
				c1chart.wizard.PendingChanges = true;
		}

		#endregion ** data editing functions & misc
	} // chartdataarray
} // namespace C1.Win.C1Chart
