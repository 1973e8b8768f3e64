using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Use to supply XYZ data to the chart control.
	/// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Chart3DDataSetGrid : Chart3DDataSet
	{
		/// <summary>
		/// True if grid data and counts are set.
		/// </summary>
		internal bool PointsValid;

		/// <summary>
		/// Size of row major dataSource array.
		/// </summary>
		internal int RowStorage  = 0;

		/// <summary>
		/// Size of column major dataSource array.
		/// </summary>
		internal int ColumnStorage = 0;

		/// <summary>
		/// Grid z-values.
		/// </summary>
		internal double[,] Values =null; 

        /// <summary>
        /// Spacing between neighbouring columns and rows in axis units. The RowDelta and
        /// ColumnDelta setters keep these above Single.Epsilon.
        /// </summary>
        internal double ColumnSpacing = 1;
        internal double RowSpacing = 1;

        /// <summary>
		/// Creates an instance typed as Grid and with defaults. 
		/// </summary>
		internal Chart3DDataSetGrid():base( DataLayoutEnum.GridData )
        {
        }
		

		/// <summary>
		/// Supplying the data as Column datamajor array.
		/// </summary>
		/// <param name="rowOrigin"></param>
		/// <param name="colOrigin"></param>
		/// <param name="rowDelta"></param>
		/// <param name="colDelta"></param>
		/// <param name="rows"></param>
		/// <param name="columns"></param>
		/// <param name="dataSource"></param>
		internal Chart3DDataSetGrid(double rowOrigin, double colOrigin, double rowDelta, double colDelta, int rows, int columns, double[] dataSource ):base( DataLayoutEnum.GridData )
		{
			// The origins are stored in the base range fields, so MinX and MinY are the grid
			// origin.
			MinYValue = rowOrigin;
			MinXValue = colOrigin;

            this.ColumnSpacing = colDelta;
            this.RowSpacing = rowDelta;

			this.ColumnStorage = columns;
			this.RowStorage = rows;

			// Values is indexed [column, row], the opposite of the constructor's rows-first
			// parameters.
			Values = new double[ColumnStorage, RowStorage];
			PropsValid = false;
			PointsValid = false;

			int n = 0;
			// dataSource is read row by row. For a 3-column grid, element n lands at column n % 3,
			// row n / 3. It must hold at least rows × columns values.
			for ( int j = 0; j < CountY; j++ )
				for ( int i = 0; i < CountX; i++ )
				{
					Values[ i, j ] = dataSource[ n ];
					n++;
				}
		}

		/// <summary>
		/// Replaces Values with a new all-zero array. Callers fill it afterwards.
		/// </summary>
		private void Intialize(double colOrigin, double rowOrigin, double colDelta, double rowDelta, int columns, int rows)
		{
			MinYValue = rowOrigin;
			MinXValue = colOrigin;

            this.ColumnSpacing = colDelta;
            this.RowSpacing = rowDelta;

			this.ColumnStorage = columns;
			this.RowStorage = rows;

			Values = new double[ ColumnStorage, RowStorage ];
			PropsValid = false;
			PointsValid = false;
		}

		/// <summary>
		/// Affords ability to create an instance using a Column Major float[,] (aka float[x,y]) array.
		/// </summary>
		public Chart3DDataSetGrid(float colOrigin, float rowOrigin, float colDelta, float rowDelta, float[,] z):base( DataLayoutEnum.GridData )
		{
			// The first dimension of z is the column count and the second is the row count, so
			// z[x, y] maps straight to Values[x, y].
			Intialize(colOrigin, rowOrigin, colDelta, rowDelta, z.GetLength(0), z.GetLength(1));

			int count = z.GetLength(1);
			for(int i=0;i<count;i++)
			{
				for(int j=0;j<ColumnStorage;j++)
				{
					//Fixing value for column major...
					Values[j, i] = z[j, i];
				}
			}
		}

		/// <summary>
		/// Affords ability to create an instance using a Column Major double[,] (aka double[x,y]) array.
		/// </summary>
		public Chart3DDataSetGrid(double colOrigin, double rowOrigin, double colDelta, double rowDelta, double[,] z):base( DataLayoutEnum.GridData )
		{
			Intialize(colOrigin, rowOrigin, colDelta, rowDelta, z.GetLength(0), z.GetLength(1));

			int count = z.GetLength(1);
			for(int i=0;i<count;i++)
			{
				for(int j=0;j<ColumnStorage;j++)
				{
					//Fixing value for column major...
					Values[j, i] = z[j, i];
				}
			}
		}

		/// <summary>
		/// Affords ability to create an instance using an object:
		/// for column major double[,] (aka double[x,y]) and
		/// float[,] (aka float[x,y]) arrays;
		/// for row major double[][] and 
		/// float[][] (both aka [y][x]) jagged arrays.
		/// </summary>
		public Chart3DDataSetGrid(double colOrigin, double rowOrigin, double colDelta, double rowDelta, object z):base( DataLayoutEnum.GridData )
		{
			System.Array grid = z as System.Array;
			if(grid != null)
			{
				if(grid.Rank == 1)
				{
					double[][] dataPoints = ToJaggedArray(z, true);
					if ( dataPoints != null )
					{
						// Takes the longest inner array's length as the width, so ragged input is
						// padded.
						int rows = dataPoints.Length; 
						int columns = 0;
						for ( int i = 0; i < rows; i++ )
						{
							if ( columns < dataPoints[ i ].Length )
								columns = dataPoints[ i ].Length;
						}

						// The outer length is passed as the column count. Each inner array becomes
						// one column, indexed [i][j] → Values[i, j].
						Intialize(colOrigin, rowOrigin, colDelta, rowDelta, rows, columns);

						for ( int i = 0; i < CountX; i++ )
						{
							columns = dataPoints[ i ].Length;
							for ( int j = 0; j < CountY; j++ )
							{
								// Short inner arrays and hole entries are filled with Hole.
								if ( j < columns && !IsHole( dataPoints[ i ][ j ] )) 
									Values[ i, j ] = dataPoints[ i ][ j ];
								else 
									Values[ i, j ] = Hole;
							}
						}
						return;
					}
				}
				if(grid.Rank == 2)
				{
					// Throws NullReferenceException for a rank-2 array of a type other than
					// double, float or int, because the conversion returns null.
					double[,] dataPoints = To2DArray(z, true);
					Intialize(colOrigin, rowOrigin, colDelta, rowDelta, dataPoints.GetLength(0), dataPoints.GetLength(1));
					int count = dataPoints.GetLength(1);
					for(int i=0;i<count;i++)
					{
						for(int j=0;j<ColumnStorage;j++)
						{
							Values[j, i] = dataPoints[j, i]; //Fixing value for column major...
						}
					}
				}
			}
		}

        /// <summary>
        /// Gets or sets the number of grid data rows.
        /// </summary>
        [XmlAttribute]
		[LocalizedDescription("Number of data rows.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int RowCount
        {
            get
            {
                return CountY;
            }
            set
            {
                CountY = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of grid data columns.
        /// </summary>
        [XmlAttribute]
        [LocalizedDescription("Number of data columns.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int ColumnCount
        {
            get
            {
                return CountX;
            }
            set
            {
                CountX = value;
            }
        }

		protected internal virtual int CountX
		{
			get
			{
				return ColumnStorage;
			}
			set
			{
				if ( value != ColumnStorage && value > 0 )
				{
					// Resizes the storage while keeping the overlapping values; new cells are
					// filled with Hole.
					GetPoint( value, RowStorage );
						NotifyChanges();
				}
			}
		}
		protected internal virtual int CountY
		{
			get
			{
				return RowStorage;
			}
			set
			{
				if ( value != RowStorage && value > 0 )
				{
					GetPoint( ColumnStorage, value );
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Sets the counts, does not clear data.
		/// </summary>
		/// <param name="newColCount">The new column count.</param>
		/// <param name="newRowCount">The new row count.</param>
		internal new void GetPoint(int newColCount, int newRowCount)
		{
			// Zero or negative counts leave Values untouched but still overwrite the stored
			// counts, so the counts can disagree with the array.
			if ( newColCount > 0 && newRowCount > 0 )
			{
				double[,] a;
				// Reuses the array when the shape is unchanged, so the copy loop below rewrites it
				// in place.
				if(Values == null || newColCount != Values.GetLength(0) || newRowCount != Values.GetLength(1))
				{
					a = new double[ newColCount, newRowCount ];
				}
				else
				{
					a = Values;
				}
				for ( int i = 0; i < newColCount; i ++ )
					for ( int j = 0; j < newRowCount; j ++ )
					{
						// Reads from the old Values before it is replaced. For example, growing
						// 2×2 to 3×2 keeps the four old cells and makes column 2 holes.
						if (i < ColumnStorage && j < RowStorage && Values != null)
						{
							a[ i, j ] = Values[ i, j ];
						}
						else
						{
							a[ i, j ] = Hole;
						}
					}
				Values = a;
				PropsValid = false;
				PointsValid = false;
			}
			ColumnStorage = newColCount;
			RowStorage = newRowCount;
		}

		/// <summary>
		/// Gets or sets the row delta.
		/// </summary>
        [XmlAttribute]
		[LocalizedDescription("Indicates space between neighbor rows")]
        [RefreshProperties( RefreshProperties.Repaint )]
        public virtual double RowDelta
        {
            get { return this.RowSpacing; }
            set
            {
                // Rejects zero, negative and equal values silently. This keeps the spacing
                // positive, so MaxY stays above MinY.
                if ( RowSpacing != value && value > Single.Epsilon )
                {
                    RowSpacing = value;
					PropsValid = false;
					PointsValid = false;
                    NotifyChanges();
                }
            }
        }

		/// <summary>
		/// Gets or sets the column delta.
		/// </summary>
        [XmlAttribute]
		[LocalizedDescription("Indicates space between neighbor columns.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public virtual double ColumnDelta
        {
            get
            {
                return this.ColumnSpacing;
            }
            set
            {
                if (ColumnSpacing != value && value > Single.Epsilon)
                {
                    ColumnSpacing = value;
                    PropsValid = false;
                    PointsValid = false;
                    NotifyChanges();
                }
            }
        }

		/// <summary>
		/// Gets or sets the row origin.
		/// </summary>
        [XmlAttribute]
		[LocalizedDescription("The origin of grid data.")]
        [RefreshProperties(RefreshProperties.Repaint)]
		public double RowOrigin
		{
            get { return MinYValue; }
			set 
			{ 
				MinYValue = value;
				PropsValid = false;
				PointsValid = false;
				NotifyChanges(); 
			}
		}

		/// <summary>
		/// Gets or sets the column origin.
		/// </summary>
        [XmlAttribute]
		[LocalizedDescription("The origin of grid data.")]
        [RefreshProperties(RefreshProperties.Repaint)]
		public double ColumnOrigin
		{
            get { return MinXValue; }
			set 
			{ 
				MinXValue = value;
				PropsValid = false;
				PointsValid = false;
				NotifyChanges(); 
			}
		}

		/// <summary>
		/// Gets the data with the specifed indices, or sets the data with specified array.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Array of z-value data.")]
		[RefreshProperties( RefreshProperties.Repaint )]
		[TypeConverter( typeof( TypeConverter ) )]
		[EditorAttribute(typeof(ChartDataEditor), typeof(UITypeEditor))]
		public virtual double[,] GridData
		{
			get
			{
                return Values;
			}
			set 
			{
				// value is typed double[,], so its rank is always 2 and the SetJaggedGridData
				// branch is never reached from here.
				if(value.Rank == 2)
				{
					SetValues(value);
				}
				else if(value.Rank == 1)
				{
					SetJaggedGridData(value);
				}
				// Also raises a change notification; SetValues alone does not.
				NotifyChanges(); 
			}
		}

		internal void SetValues(double[,] array)
		{
			int col = array.GetLength(0);
			int row = array.GetLength(1);
			double[,] gridData;
			// Reuses the existing array when the shape matches, so code holding the GridData
			// reference sees the new values.
			if(Values == null || col != Values.GetLength(0) || row != Values.GetLength(1))
			{
				gridData = new double[col, row];
			}
			else
			{
				gridData = Values;
			}
			for ( int i = 0; i < col; i ++ )
				for ( int j = 0; j < row; j ++ )
				{
					gridData[ i, j ] = array[ i, j ];
				}
			Values = gridData;
			ColumnStorage = col;
			RowStorage = row;
			PropsValid = false;
			PointsValid = false;
		}

		/// <summary>
		/// Returns the data as typed jagged array.
		/// </summary>
		public object GetJaggedGridData() 
		{
			if ( Values == null )
			{
				return null;
			}
			int col = Values.GetLength(0);
			int row = Values.GetLength(1);
			// Builds column-major output, v[column][row]. This is the transpose of the row-first
			// reading that the method's summary suggests.
			double[][] v = new double[Values.GetLength(0)][];
            for ( int i = 0; i < col; i++ )
            {
                v[i] = new double[row];
                for ( int j = 0; j < row; j++ )
                {
                    v[i][j] = Values[ i, j ];
                }
            }

			return v;
		}


		/// <summary>
		/// Sets the data from the typed jagged array.
		/// </summary>
		public void SetJaggedGridData(object z)
		{
			if(z!=null && z is System.Array)
			{
				System.Array v = (System.Array)z;
				if(v.Rank == 1)
				{
					double[][] points = ToJaggedArray(z, true);
					// An empty or unsupported array leaves the data unchanged and raises no
					// notification.
					if (points!= null && points.Length != 0 )
					{
						int rows = points.Length; 
						int columns = 0;
						for ( int i = 0; i < rows; i++ )
						{
							if ( columns < points[ i ].Length )
								columns = points[ i ].Length;
						}
						if ( rows > 0 && columns > 0 )
						{
							// The outer jagged index becomes the first dimension (columns) in
							// SetValues.
							double[,] dataSource = new double[ rows, columns ];
							for ( int i = 0; i < rows; i++ )
							{
								int n_col = points[ i ].Length;
								for ( int j = 0; j < columns; j++ )
								{
									if ( j < n_col && !IsHole( points[ i ][ j ] )) 
										dataSource[ i, j ] = points[ i ][ j ];
									else 
										dataSource[ i, j ] = Hole;
								}
							}
							SetValues(dataSource);

							// NotifyChanges runs only when data was actually replaced.
							NotifyChanges();
						}
					}
				}
				else if(v.Rank == 2)
				{
					double[,] rawGridData = To2DArray(z, true);
					if ( rawGridData != null )
					{
						SetValues(rawGridData);
						NotifyChanges();
					}
				}
			}
		}

		internal void InitializeGrid( double a_colOrigin, double a_rowOrigin, double a_colDelta, double a_rowDelta, int a_colCount, int a_rowCount )
        {
			MinXValue = a_colOrigin;
			MinYValue = a_rowOrigin;

            this.ColumnSpacing = a_colDelta;
            this.RowSpacing = a_rowDelta;

			this.ColumnStorage = a_colCount;
			this.RowStorage = a_rowCount;

			// Starts all-zero, not filled with holes.
			Values = new double[ ColumnStorage, RowStorage ];
			PropsValid = false;
			PointsValid = false;
		}

		protected internal override void SyncProps()
		{
			if ( !PropsValid )
			{
				PointsValid = false;
				// The points are rebuilt first because the Z range is scanned from PointArray.
				SyncPoints();
				// NaN is a hole, so the first non-hole Z replaces both seeds. If every point is a
				// hole, MinZ and MaxZ stay NaN.
				MinZValue = Double.NaN;
				FromFlatArray = Double.NaN;
				foreach ( DepthPoint p in PointArray )
				{
					base.ExpandRange( p.Z, ref MinZValue, ref FromFlatArray );
				}
				// PropsValid is set true only after SyncPoints has run, because SyncPoints clears
				// it.
				PropsValid = true;
				// The axis extent is origin + spacing × (count − 1). For example, origin 0,
				// spacing 2 and 5 columns give MaxX 8.
				MaxXValue = MinXValue + ColumnSpacing * ( ColumnStorage - 1 );
				MaxYValue = MinYValue + RowSpacing * ( RowStorage - 1 );
			}
		}

		protected internal override void SyncPoints()
		{
			if ( !PointsValid )
			{
				// Existing DepthPoint objects are reused when the size is unchanged, to avoid
				// reallocating on every change.
				if ( PointArray == null || PointArray.Length != Values.Length ) 
                    PointArray = new DepthPoint[ Values.Length ];
				int n = 0;
				for( int i = 0; i < ColumnStorage; i ++ )
					for ( int j = 0; j < RowStorage; j ++ )
					{
						if(PointArray[ n ] == null)
						{
							PointArray[ n ] = new DepthPoint();
						}
						PointArray[ n ].X = MinXValue + i * ColumnSpacing;
						PointArray[ n ].Y = MinYValue + j * RowSpacing;
						PointArray[ n ].Z = Values[ i, j ];
						// Ordinal encodes the position as column × RowStorage + row, matching the
						// fill order here. GetPointInternal and the row and column lookups decode
						// it.
						PointArray[ n ].Rank = i * RowStorage + j;
						n ++;
					}
				PointsValid = true;
				// Points changed, so the cached ranges must be recomputed.
				PropsValid = false;
			}
		}

		/// <summary>
		/// Indicates that the graph props were changed. 
		/// </summary>
		protected internal override void Refresh()
		{
			base.Refresh();
			PointsValid = false;
		}


		/// <summary>
		/// Direct x-index based access to the data points...
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double this[int i,int j]
		{
			get
			{
				return Values[i, j];
			}
			set
			{
				Values[i, j] = value;
				PropsValid = false;
				PointsValid = false;
				NotifyChanges();
			}
		}

		protected internal override object GetPointInternal(int i, int j)
		{
			if (i < 0 || i >= ColumnStorage || j < 0 || j >= RowStorage)
			{
				return null;
			}
			SyncPoints();
			// Uses the same column-major ordinal as SyncPoints. The direct slot is tried first,
			// with a linear scan as a fallback.
			int num = i*RowStorage+j;
			if (PointArray[num].Rank == num)
			{
				return PointArray[num];
			}
			foreach (DepthPoint point in PointArray)
			{
				if (point.Rank == num)
				{
					return point;
				}
			}
			throw new IndexOutOfRangeException();
		}
		/// <summary>
		/// Gets or sets the data for design time serialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),Browsable(false)]
        public virtual string Data
        {
            get
            {
                if (OwnerData == null)
                    return String.Empty;

                // Flattens the values row by row for the serialized string; SetData reads them
                // back in the same order.
                return Chart3DData.DoubleArrayToString( ComputeMaxY() );
            }
            set
            {
                SetData( Chart3DData.StringToDoubleArray( value ) );
            }
        }

		/// <summary>
		/// The output is row-major: all columns of row 0 first, then row 1, and so on.
		/// </summary>
		internal double[] ComputeMaxY()
		{
			double[] point = new double[ Values.Length ];
			int n = 0;
			for ( int j = 0; j < this.CountY; j++ )
				for ( int i = 0; i < this.CountX; i++, n++ )
				{
					point[ n ] = Values[ i, j ];
				}
			
			return point;
		}

		/// <summary>
		/// Extra input is ignored, and missing input leaves the remaining cells at their old
		/// values. The range and point caches are not invalidated and no notification is raised
		/// here.
		/// </summary>
		internal void SetData( double[] points )
        {
            if ( Values == null )
                Values = new double[ ColumnStorage, RowStorage ];

            int n = 0;
			for ( int j = 0; j < this.CountY; j++ )
				for ( int i = 0; i < this.CountX; i++ )
				{
                    if ( n < points.Length )
                    {
                        Values[ i, j ] = points[ n ];
                        n++;
                    }
                }
        }

		/// <summary>
		/// The overridden minimum Z value of the chart data.
		/// </summary>
		public override double MinZ { get { SyncProps();return MinZValue; } }

		/// <summary>
		/// The overridden maximum Z value of the chart data.
		/// </summary>
		public override double MaxZ { get { SyncProps(); return FromFlatArray; } }

        internal bool IsBarChart()
        {
            return OwnerData != null && OwnerData.Chart != null && OwnerData.Chart.ChartGroups[ 0 ].ChartType == Chart3DTypeEnum.Bar;
        }

		/// <summary>
		/// The overridden minimum X value of the chart data.
		/// </summary>
		public override double MinX 
        {
            get 
            {
                SyncProps();
                // Bars are centered on grid nodes, so the X range is widened by half a column on
                // each side. For example, 0..8 with spacing 2 becomes -1..9.
                if( IsBarChart() )
                   return base.MinX - ColumnSpacing / 2;

                return MinXValue; 
            }
        }

		/// <summary>
		/// The overridden maximum X value of the chart data.
		/// </summary>
		public override double MaxX
        { 
            get
            {
                SyncProps();
                if( IsBarChart() )
                    return base.MaxX + ColumnSpacing / 2;

                return MaxXValue; 
            } 
        }

		/// <summary>
		/// The overridden minimum Y value of the chart data.
		/// </summary>
		public override double MinY 
        {
            get
            {
                SyncProps();
                if( IsBarChart() )
                    return base.MinY - RowSpacing / 2;

                return MinYValue; 
            }
        }

		/// <summary>
		/// The overridden maximum Y value of the chart data.
		/// </summary>
		public override double MaxY
        { 
            get
            {
                SyncProps();
                if( IsBarChart() )
                    return base.MaxY + RowSpacing / 2;            
                
                return MaxYValue; 
            }
        }

		/// <summary>
		/// Sets the value at the specified column and row. The method is faster than the standard indexer.
		/// </summary>
		public void SetValue(int column, int row, double value)
		{
			// Throws IndexOutOfRangeException for indices outside the grid.
			Values[ column, row ] = value;
			PropsValid = false;
			PointsValid = false;
			NotifyChanges();
		}

		/// <summary>
		/// Gets the value at the specified column and row.
		/// </summary>
		public double GetValue(int column, int row)
		{
			return Values[ column, row ];
		}

		protected internal virtual RectangleF GetRectById( int id )
		{
			return new RectangleF( 
				(float)ColumnSpacing,
				(float)RowSpacing,
				(float)ColumnSpacing, 
				(float)RowSpacing );
		}

		protected internal override int GetRowByPointIndex(int pointIndex)
		{
			// Row is ordinal % RowStorage. For example, with 4 rows, ordinal 9 gives row 1 and
			// column 2.
			int atRow = Points[ pointIndex ].Rank % RowStorage;
			if ( atRow < 0 || atRow >= this.CountY )
				return -1;
            return atRow;
		}

		protected internal override int GetColumnByPointIndex( int pointIndex )
		{
            int atCol = NumericHelpers.Divide( Points[ pointIndex ].Rank, RowStorage );
			if ( atCol < 0 || atCol >= this.CountX )
				return -1;
            return atCol;
		}

		protected internal virtual double GetColumnValueInternal( int i )
		{
			if ( i >=0 && i < this.CountX )
			{
				// The same formula SyncPoints uses for point X coordinates. Out-of-range indices
				// give NaN instead of throwing.
				return MinXValue + i * ColumnSpacing;
			}
			return Double.NaN;
		}

		protected internal virtual double GetRowValueInternal( int j )
		{
			if ( j >=0 && j < this.CountY )
			{
				return MinYValue + j * RowSpacing;
			}
			return Double.NaN;
		}

        protected internal virtual double[] GetColumnValues()
		{
			double[] list = new double[ this.ColumnCount ];
			for( int i = 0; i < this.ColumnCount; i++ )
			{
				list[ i ] = this.ColumnOrigin + i * this.ColumnDelta;
			}
			return list;
		}

		protected internal virtual double[] GetRowValues()
		{
			double[] list = new double[ this.RowCount ];
			for( int i = 0; i < this.RowCount; i++ )
			{
				list[ i ] = this.RowOrigin + i * this.RowDelta;
			}
			return list;
		}
	}
}
