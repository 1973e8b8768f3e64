/*
 * Holds a surface grid whose X and Y coordinates need not be evenly spaced. Each axis is stored as
 * a minimum value plus an array of gaps: element 0 is an offset from that minimum, and element i
 * is the distance from coordinate i-1 to coordinate i. The constructors turn their Z input into a
 * double[,] and pass everything to SetData, which sorts the coordinates, derives the gap arrays
 * and copies the values. SyncPoints then rebuilds the flat PointArray from the minimum plus
 * running sums of gaps. The range, column-value and cell-rectangle members read the same gap
 * arrays, so a change to a gap array must be followed by SyncPoints for the points to match.
 */
namespace C1.Win.C1Chart3D
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class Chart3DDataSetIrGrid : Chart3DDataSetGrid
	{
		/// <summary>
		/// Gaps between successive X coordinates, one per column. Element 0 is added to MinXValue
		/// before the first column, and SetData leaves it at zero. Example: X values 1, 3, 7 give
		/// MinXValue 1 and gaps {0, 2, 4}.
		/// </summary>
		private double[] _columnDeltaArray;
		/// <summary>
		/// Gaps between successive Y coordinates, one per row, laid out the same way as the column
		/// gaps.
		/// </summary>
		private double[] _rowDeltaArray;

		internal Chart3DDataSetIrGrid()
		{
			DataLayout = DataLayoutEnum.IrGridData;
		}

		/// <summary>
		/// Creates instance of <see cref="Chart3DDataSetIrGrid"/> class.
		/// </summary>
		/// <param name="xvalues">Array with values of X coordinates</param>
		/// <param name="yvalues">Array with values of Y coordinates</param>
		/// <param name="zvalues">Two dimensional array with values of Z coordinates</param>
		public Chart3DDataSetIrGrid(double[] xvalues, double[] yvalues, double[,] zvalues)
		{
			DataLayout = DataLayoutEnum.IrGridData;

			// SetData sorts the caller's X and Y arrays in place with Array.Sort, so the arrays
			// passed in come back ordered. A null argument leaves the data set empty.
			SetData(xvalues, yvalues, zvalues);
		}

		/// <summary>
		/// Creates instance of <see cref="Chart3DDataSetIrGrid"/> class.
		/// </summary>
		/// <param name="xvalues">Array with values of X coordinates</param>
		/// <param name="yvalues">Array with values of Y coordinates</param>
		/// <param name="zvalues">Two dimensional array with values of Z coordinates</param>
		public Chart3DDataSetIrGrid(float[] xvalues, float[] yvalues, float[,] zvalues)
		{
			DataLayout = DataLayoutEnum.IrGridData;

			// Any null argument leaves the data set with no data, just as SetData does with nulls.
			if(xvalues == null || yvalues == null || zvalues == null)
				return;

			// Each float array is widened element by element into a new double array of the same
			// shape, so SetData sorts the copies rather than the caller's arrays.
			int i, j;

			double[] xval = new double[xvalues.Length];
			for(i = 0; i < xval.Length; i++)
				xval[i] = xvalues[i];

			double[] yval = new double[yvalues.Length];
			for(i = 0; i < yval.Length; i++)
				yval[i] = yvalues[i];

			double[,] zval = new double[zvalues.GetLength(0), zvalues.GetLength(1)];
			for(i = 0; i < zvalues.GetLength(0); i++)
				for(j = 0; j < zvalues.GetLength(1); j++)
					zval[i, j] = zvalues[i, j];

			SetData(xval, yval, zval);
		}

		/// <summary>
		/// Creates instance of <see cref="Chart3DDataSetIrGrid"/> class.
		/// </summary>
		/// <param name="xvalues">Array with values of X coordinates</param>
		/// <param name="yvalues">Array with values of Y coordinates</param>
		/// <param name="zvalues">Two dimensional array or vector of table of arrays with values of Z coordinates</param>
		public Chart3DDataSetIrGrid(double[] xvalues, double[] yvalues, object zvalues)
		{
			DataLayout = DataLayoutEnum.IrGridData;

			double[,] zval = null;

			// Z may arrive as a jagged array (rank 1) or a rectangular one (rank 2). Anything else
			// leaves zval null, and SetData then returns without loading data.
			Array arr = zvalues as Array;
			if (arr != null) 
			{
				if (arr.Rank == 1)
				{
					// Each inner array becomes one slice along the first index, which SetData
					// compares against the number of X values.
					double[][] vector = ToJaggedArray(zvalues, true);

					if(vector != null)
					{
						int rows =  vector.Length;
						int cols = 0;

						// The second dimension is the length of the longest inner array.
						for (int i = 0; i < rows; i++)
						{
							if(cols < vector[i].Length)
								cols = vector[i].Length;
						}

						zval = new double[rows, cols];

						for(int i = 0; i < rows; i++)
						{
							int colscount =  vector[i].Length;

							for (int j = 0; j < cols; j++)
							{
								// Short inner arrays are padded with Hole, and values that IsHole
								// recognises are stored as Hole itself. Example: {{1, 2}, {3}}
								// becomes a 2 by 2 array whose [1, 1] cell is Hole.
								if((j < colscount) && !IsHole(vector[i][j]))
									zval[i, j] = vector[i][j];
								else
									zval[i, j] = Hole;
							}
						}
					}
				}
				else if (arr.Rank == 2) 
				{
					zval = To2DArray(zvalues, true);	
				}
			}

			SetData(xvalues, yvalues, zval);
		}


		/// <summary>
		/// String form of the column gap array, hidden from the property grid and the editor. The
		/// setter replaces the array without the checks, resync or change notification that
		/// ColumnDeltaArray performs.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string ColumnDeltaData
		{
			get{   return Chart3DData.DoubleArrayToString(_columnDeltaArray);  }
			set{ _columnDeltaArray = Chart3DData.StringToDoubleArray(value);  }
		}

		/// <summary>
		/// Row-gap counterpart of ColumnDeltaData, with the same unchecked setter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string RowDeltaData
		{
			get{ return Chart3DData.DoubleArrayToString(_rowDeltaArray); }
			set{ _rowDeltaArray = Chart3DData.StringToDoubleArray(value); }
		}

		/// <summary>
		/// The single-gap ColumnDelta and RowDelta of the base grid are passed through to the base
		/// but hidden from the designer and not serialized; positions here come from the gap
		/// arrays.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override double ColumnDelta
		{
			get { return base.ColumnDelta; }
			set { base.ColumnDelta = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override double RowDelta
		{
			get { return base.RowDelta; }
			set { base.RowDelta = value; }
		}

		/// <summary>
		/// Gets or set array of distances between data columns.
		/// </summary>
		[TypeConverter(typeof(System.ComponentModel.TypeConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets or set array of distances between data columns.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public double[] ColumnDeltaArray
		{
			get
			{
				return _columnDeltaArray;
			}
			// The new array must pass CorrectArray and have the current length. On success the
			// points are rebuilt and listeners are notified. The array is stored by reference, so
			// later writes to it by the caller reach the grid without a resync.
			set
			{
				if (!CorrectArray(value))
					throw new ArgumentException(Localizer.GetString("Array members must have positive values"));

				if (_columnDeltaArray.Length == value.Length)
				{
					_columnDeltaArray = value;
					PointsValid = false;
					SyncPoints();
					NotifyChanges();
				}
				else
				{
					throw new ArgumentException(Localizer.GetString("Array length must be ") + this.ColumnCount.ToString());
				}
			}
		}

		/// <summary>
		/// Gets or set array of distances between data rows.
		/// </summary>
		[TypeConverter(typeof(System.ComponentModel.TypeConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets or set array of distances between data rows.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public double[] RowDeltaArray
		{
			get
			{
				return _rowDeltaArray;
			}
			// Same checks and rebuild as ColumnDeltaArray, applied to the row gaps; the error
			// message reports RowCount as the required length.
			set
			{
				if (!CorrectArray(value))
					throw new ArgumentException(Localizer.GetString("Array members must have positive values"));

				if (_rowDeltaArray.Length == value.Length)
				{
					_rowDeltaArray = value;

					PointsValid = false;
					SyncPoints();
					NotifyChanges();
				}
				else   
				{
					throw new ArgumentException(Localizer.GetString("Array length must be ") + this.RowCount.ToString());
				}
			}
		}

		/// <summary>
		/// Gets or sets number of columns.
		/// </summary>
		protected internal override int CountX
		{
			set
			{
				// The gap array is resized before base.CountX is updated, while this.CountX still
				// returns the old count. Example: gaps {0, 2, 4} resized to 5 give {0, 2, 4, 4,
				// 4}; resized to 2 they give {0, 2}.
				if (value != this.CountX)
				{
					if (value > 0)
					{
						// Growing keeps existing gaps and fills new slots with the last positive gap;
						// shrinking drops the tail. Zero or negative counts keep the old array.
						double[] vtemp = new double[value];

						for (int i = 0; i < vtemp.Length; i++)
						{
							if (_columnDeltaArray != null && i < _columnDeltaArray.Length)
							{
								vtemp[i] =_columnDeltaArray[i];
							}
							else
							{
								// Element 0 stays a zero offset; later slots repeat the previous
								// gap, or use a unit gap when the previous one is zero.
								vtemp[i] = i == 0 ? 0 : (vtemp[i - 1] > 0 ? vtemp[i - 1] : 1);
							}
						}

						_columnDeltaArray = vtemp;
					}
				}

				base.CountX = value;
			}
			get
			{
				return base.CountX;
			}
		}

		/// <summary>
		/// Gets or sets number of rows.
		/// </summary>
		protected internal override int CountY
		{
			set
			{
				// Row gaps are resized by the same rules as the column gaps in CountX, and again
				// before the base count changes.
				if (value != this.CountY)
				{
					if (value > 0)
					{
						double[] vtemp = new double[value];

						for (int i = 0; i < vtemp.Length; i++)
						{
							if (_rowDeltaArray != null && i < _rowDeltaArray.Length)
							{
								vtemp[i] =_rowDeltaArray[i];
							}
							else
							{
								vtemp[i] = i == 0 ? 0 : (vtemp[i - 1] > 0 ? vtemp[i - 1] : 1);
							}
						}

						_rowDeltaArray = vtemp;
					}
				}

				base.CountY = value;
			}
			get
			{
				return base.CountY;
			}
		}

		/// <summary>
		/// Accepts a zero offset in element 0, but no negative value anywhere and no zero after
		/// element 0, so coordinates strictly increase. Example: {0, 2, 4} passes, while {0, 0, 4}
		/// and {-1, 2} fail.
		/// </summary>
		private bool CorrectArray(double[] arr)
		{
			for (int i = 0; i < arr.Length; i++)
			{
				if (arr[i] < 0)
					return false;

				if (i != 0 && arr[i] == 0)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Gets x-coordinate of row.
		/// </summary>
		/// <param name="row">row</param>
		/// <returns>x-coordinate value</returns>
		public double GetRowValue(int row)
		{
			// Returns the Y coordinate of the row, built from MinYValue and the row gaps, or NaN
			// when the index is out of range.
			return GetRowValueInternal(row);
		}

		/// <summary>
		/// Gets y-coordinate of column.
		/// </summary>
		/// <param name="col">column</param>
		/// <returns>y-coordinate value</returns>
		public double GetColumnValue(int col)
		{
			// Returns the X coordinate of the column, built from MinXValue and the column gaps, or
			// NaN when the index is out of range.
			return GetColumnValueInternal(col);
		}

		protected internal override void Refresh()
		{
			// Points are built only when none exist yet; otherwise the existing PointArray is kept
			// as is.
			if (PointArray == null)
				SyncPoints();
			base.Refresh();
		}

		private double[] SortArray(double[] val)
		{
			// Sorts the array in place and rejects equal neighbours, which would produce a zero
			// gap; the same array object is returned.
			Array.Sort(val);

			for (int i = 1; i < val.Length; i++)
			{
				if (val[i - 1] == val[i])
					throw new ArgumentException(Localizer.GetString("Array members must be different."));
			}

			return val;
		}

		internal void SetData(double[] xvalues, double[] yvalues, double[,] zvalues)
		{
			if (xvalues == null || yvalues == null || zvalues == null)
				return;

			double[] xvalue = SortArray(xvalues);
			double[] yvalue = SortArray(yvalues);

			// The smallest sorted value becomes the axis minimum, and gaps are measured from it.
			MinXValue = xvalue[0];
			MinYValue = yvalue[0];

			ColumnStorage = xvalue.Length;
			RowStorage = yvalue.Length;

			// New arrays start at zero, so element 0 of each gap array is a zero offset and the
			// first coordinate equals the minimum.
			_columnDeltaArray = new double[ColumnStorage];
			_rowDeltaArray = new double[RowStorage];

			int i;


			for (i = 1; i < _columnDeltaArray.Length; i++)
				_columnDeltaArray[i] = xvalue[i] - xvalue[i - 1];

			for (i = 1; i < _rowDeltaArray.Length; i++)
				_rowDeltaArray[i] = yvalue[i] - yvalue[i - 1];

			// Each maximum is the minimum plus the sum of all gaps, which is the largest
			// coordinate. Example: minimum 1 and gaps {0, 2, 4} give 7.
			ComputeMaxX();
			ComputeMaxY();

			// Values are replaced only when Z has one entry per X in its first index and one per Y
			// in its second. Otherwise the axes and gaps are updated, but the old Values stay and
			// no points are rebuilt here.
			if(zvalues.GetLength(0) == ColumnStorage && zvalues.GetLength(1) == RowStorage)
			{
				Values = new double[ColumnStorage, RowStorage];
			
				for(i = 0; i < ColumnStorage; i++)
				{
					for(int j = 0; j < RowStorage; j++)
					{
						Values[i, j] = zvalues[i, j];
					}
				}

				PointsValid = false;
				PropsValid = false;

				this.SyncPoints();
			}
		}

		/// <summary>
		/// Points are laid out column by column, with point (i, j) at index i * RowStorage + j, so
		/// each column's rows are contiguous. The existing array and its DepthPoint objects are
		/// reused when the size still fits.
		/// </summary>
		protected internal override void SyncPoints()
		{
			if(!PointsValid)
			{
				if(PointArray == null || PointArray.Length != ColumnStorage * RowStorage)
					PointArray = new DepthPoint[ColumnStorage * RowStorage];

				double xval = MinXValue;
				for(int i = 0; i < ColumnStorage; i++)
				{
					// Running sums place column i at MinXValue plus gaps 0 through i. With minimum
					// 1 and gaps {0, 2, 4}, the columns fall at 1, 3 and 7.
					xval += _columnDeltaArray[i];

					// The Y sum restarts from the minimum for each column.
					double yval = MinYValue;
					for(int j = 0; j < RowStorage; j++)
					{
						if(PointArray[i * RowStorage + j] == null)
							PointArray[i * RowStorage + j] = new DepthPoint();

						yval += _rowDeltaArray[j];

						PointArray[i * RowStorage + j].X = xval;
						PointArray[i * RowStorage + j].Y = yval;
						
						// Without Values only X and Y are refreshed, leaving Z as it was.
						if(Values != null)
							PointArray[i * RowStorage + j].Z = Values[i, j];

						// Rank stores the point's own flat index.
						PointArray[i * RowStorage + j].Rank = i * RowStorage + j;
					}
				}

				PointsValid = true;
				PropsValid = false;
			}
		}

		protected internal override System.Drawing.RectangleF GetRectById(int id)
		{
			// Splits the flat point id into column i and row j using the same i * RowStorage + j
			// layout as SyncPoints, then picks gap sizes around that cell.
			int i = NumericHelpers.Divide(id, RowStorage);
			int j = id % RowStorage;

			double width, height;
			double x, y;

			// Element 0 is an offset rather than a gap, so the first column uses the gap to its
			// neighbour instead. A single column has no neighbour and falls back to its offset, or
			// to 1 when that offset is zero.
			if(i == 0)
			{
				if(_columnDeltaArray.Length == 1)
				{
					if(_columnDeltaArray[0] > 0)
					{
						width = _columnDeltaArray[0];
						x = _columnDeltaArray[0];
					}
					else
					{
						width = 1;
						x = 1;
					}
				}
				else
				{
					width = _columnDeltaArray[1];
					x = _columnDeltaArray[1];
				}
			}
			else if(i == CountX - 1)
			{
				// The last column has no next gap, so both values use its own gap.
				width = _columnDeltaArray[i];
				x = _columnDeltaArray[i];
			}
			else
			{
				// An interior column pairs its own gap with the gap to the next column.
				width = _columnDeltaArray[i];
				x = _columnDeltaArray[i + 1];
			}

			// Rows follow the same three cases as columns, using the row gaps.
			if(j == 0)
			{
				if(_rowDeltaArray.Length == 1)
				{
					if(_rowDeltaArray[0] > 0)
					{
						height = _rowDeltaArray[0];
						y = _rowDeltaArray[0];
					}
					else
					{
						height = 1;
						y = 1;
					}
				}
				else
				{
					height = _rowDeltaArray[1];
					y = _rowDeltaArray[1];
				}
			}
			else if(j == CountY - 1)
			{
				height = _rowDeltaArray[j];
				y = _rowDeltaArray[j];
			}
			else
			{
				height = _rowDeltaArray[j];
				y = _rowDeltaArray[j + 1];
			}
			
			System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)x, (float)height, (float)width, (float)y);

			return rect;
		}

		protected internal override double GetRowValueInternal(int i)
		{
			// Sums MinYValue and row gaps 0 through i. With minimum 1 and gaps {0, 2, 4}, row 2
			// gives 7. Each call adds from the start, so the cost grows with i.
			if(i >= 0 && i < CountY)
			{
				double temp = this.MinYValue;
				for(int j = 0; j <= i; j++)
					temp += _rowDeltaArray[j];
			
				return temp;
			}

			return double.NaN;
		}

		protected internal override double GetColumnValueInternal(int j)
		{
			// Column counterpart of GetRowValueInternal, summing column gaps 0 through j onto
			// MinXValue.
			if(j >= 0 && j < CountX)
			{
				double temp = this.MinXValue;

				for(int i = 0; i <= j; i++)
					temp += _columnDeltaArray[i];

				return temp;
			}

			return double.NaN;
		}

		internal void ComputeMaxX()
		{
			// A null gap array leaves the maximum equal to the minimum.
			MaxXValue = MinXValue;

			if(_columnDeltaArray != null)
				for(int i = 0; i < _columnDeltaArray.Length; i++)
					MaxXValue += _columnDeltaArray[i];
		}

		internal void ComputeMaxY()
		{
			MaxYValue = MinYValue;

			if(_rowDeltaArray != null)
				for(int i = 0; i < _rowDeltaArray.Length; i++)
					MaxYValue += _rowDeltaArray[i];
		}

		protected internal override void SyncProps()
		{
			// After the base properties are synced, the maxima are recomputed from the gap arrays,
			// so gap changes that cleared PropsValid reach MaxXValue and MaxYValue.
			if(!PropsValid)
			{
				base.SyncProps();
				ComputeMaxX();
				ComputeMaxY();
			}
		}

		/// <summary>
		/// Gets the data set minimal x-coordinate.
		/// </summary>
		public override double MinX
		{
			get
			{
				// Adds the offset in element 0 to the base minimum, which matches where SyncPoints
				// puts the first column.
				return base.MinX + _columnDeltaArray[0];	
			}
		}
	
		/// <summary>
		/// Gets the data set minimal y-coordinate.
		/// </summary>
		public override double MinY
		{
			get
			{
				return base.MinY + _rowDeltaArray[0];	
			}
		}


		protected internal override double[] GetColumnValues()
		{
			// Builds the running sums in one pass: element 0 is the minimum plus the offset, and
			// each later element adds the next gap. At least one column is needed, because temp[0]
			// is written unconditionally.
			double[] temp = new double[ColumnCount];

			temp[0] = MinXValue + _columnDeltaArray[0];
			for(int i = 1; i < ColumnCount; i++)
				temp[i] = temp[i - 1] + _columnDeltaArray[i];

			return temp;
		}

		protected internal override double[] GetRowValues()
		{
			// Row counterpart of GetColumnValues, built from MinYValue and the row gaps.
			double[] temp = new double[RowCount];

			temp[0] = MinYValue + _rowDeltaArray[0];
			for(int i = 1; i < RowCount; i++)
				temp[i] = temp[i - 1] + _rowDeltaArray[i];

			return temp;
		}
	}
}
