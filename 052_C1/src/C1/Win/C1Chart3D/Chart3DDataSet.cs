using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Base class for any kind of chart data.
	/// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class Chart3DDataSet : INotifyChanges
	{
		/// <summary>
		/// The X/Y ranges and the Z range are filled differently by each derived layout, usually in
		/// SyncProps.
		/// </summary>
		internal double MinXValue;
		internal double MinYValue;
		internal double MinZValue;
		internal double MaxXValue;
		internal double MaxYValue;
		/// <summary>
		/// Holds the maximum Z value; MaxZ returns it.
		/// </summary>
		internal double FromFlatArray;
		/// <summary>
		/// The sentinel that marks a missing point. NaN and infinities are also treated as holes
		/// whatever this is set to.
		/// </summary>
		internal double HoleValue = float.MaxValue;

		internal Chart3DData OwnerData;
		/// <summary>
		/// Built lazily by SyncPoints; read it through Points so it is current.
		/// </summary>
		internal DepthPoint[] PointArray;
		internal DataLayoutEnum DataLayout; 
		/// <summary>
		/// False means the cached ranges are stale and SyncProps must recompute them.
		/// </summary>
		internal bool PropsValid;

		/// <summary>
		/// Gets or sets the data to be plotted
		/// </summary>
		
		internal virtual Chart3DData ChartData
		{
			get { return OwnerData; }
			set { OwnerData = value; }
		}

		protected internal virtual void SyncPoints()
		{
		}

		internal DepthPoint[] Points
		{
			get
			{
				// Rebuilds the point cache first so callers never see stale coordinates.
				SyncPoints();
				return PointArray;
			}
		}

		/// <summary>
		/// Indicates that the data object was changed, typically by changing one of its properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void NotifyChanges()
		{
			// A data set not attached to chart data neither recomputes nor notifies.
			if ( OwnerData != null )
			{
				// Ranges are refreshed before the owner is notified, so listeners see up-to-date
				// limits.
				SyncProps();
				OwnerData.NotifyChanges();
			}
		}

		internal Chart3DDataSet( DataLayoutEnum type )
        {
            DataLayout = type;
            PropsValid = false;
        }

		internal DataLayoutEnum LayoutKind
		{
			get { return DataLayout; }
		}
		/// <summary>
		/// Gets the symbol style of the first chart style.
		/// </summary>
		internal Chart3DSymbolStyle SymbolStyle
		{
			// Throws if the data set has no owner, because OwnerData is dereferenced directly.
			get { return OwnerData.Chart.ChartGroups.ChartStyles[0].SymbolStyle; }
		}

		/// <summary>
		/// Gets the minimum X value of the chart data.
		/// </summary>
        [LocalizedDescription("Gets the minimum X value of the chart data.")]
		public virtual double MinX { get { return MinXValue; } }

		/// <summary>
		/// Gets the minimum Y value of the chart data.
		/// </summary>
        [LocalizedDescription("Gets the minimum Y value of the chart data.")]
		public virtual double MinY { get { return MinYValue; } }

		/// <summary>
		/// Gets the minimum Z value of the chart data.
		/// </summary>
        [LocalizedDescription("Gets the minimum Z value of the chart data.")]
		public virtual double MinZ { get { return MinZValue; } }

		/// <summary>
		/// Gets the maximum X value of the chart data.
		/// </summary>
        [LocalizedDescription("Gets the maximum X value of the chart data.")]
		public virtual double MaxX { get { return MaxXValue; } }

		/// <summary>
		/// Gets the maximum Y value of the chart data.
		/// </summary>
        [LocalizedDescription("Gets the maximum Y value of the chart data.")]
		public virtual double MaxY { get { return MaxYValue; } }

		/// <summary>
		/// Gets the maximum Z value of the chart data.
		/// </summary>
        [LocalizedDescription("Gets the maximum Z value of the chart data.")]
		public virtual double MaxZ { get { return FromFlatArray; } }

		/// <summary>
		/// Checks if a value is Chart3D.Hole.
		/// </summary>
        /// <returns>True if the value is a hole.</returns>
		public bool IsHole(double x)
		{
			// An exact comparison with HoleValue. A value that only rounds to the hole value is
			// not a hole.
			return ( double.IsNaN( x ) || double.IsInfinity( x ) || x == HoleValue );
		}

		/// <summary>
		/// Widens [minLim, maxLim] to include val. A limit that is still a hole, such as the NaN
		/// seed, is replaced outright, so the first real value sets both limits. Hole values never
		/// change the range.
		/// </summary>
		internal void ExpandRange( double val, ref double minLim, ref double maxLim )
		{
			if( !this.IsHole( val ) )
			{
				if ( this.IsHole( minLim ) )
					minLim = val;
				else
					if( val < minLim )
						minLim = val;

				if( this.IsHole( maxLim ) )
					maxLim = val;
				else
					if( val > maxLim )
						maxLim = val;
			}
		}

		/// <summary>
		/// Indicates that the graph props has been changed. 
		/// </summary>
		protected internal virtual void Refresh()
		{
			PropsValid = false;
		}

		/// <summary>
		/// Loops through points updates limits.
		/// The method is overridden in derived classes.
		/// </summary>
		protected internal virtual void SyncProps()
		{
		}

        /// <summary>
        /// Gets the symbol style of this surface using the hash value.
        /// </summary>
        /// <param name="hashvalue">The hash value.</param>
        /// <returns>The matching symbol style.</returns>
        protected internal virtual Chart3DSymbolStyle GetSStyleByHash( int hashvalue )
        {
            // Any failure, such as no owner or no chart styles, yields null instead of an
            // exception. The hash value does not affect the result here.
            try
            {
                return OwnerData.Chart.ChartGroups.ChartStyles[ 0 ].SymbolStyle;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Gets the line style of this surface using the hash value.
        /// </summary>
        /// <param name="hashvalue">The hash value.</param>
        /// <returns>The matching line style.</returns>
        protected internal virtual Chart3DLineStyle GetLStyleByHash( int hashvalue )
        {
            try
            {
                return OwnerData.Chart.ChartGroups.ChartStyles[ 0 ].LineStyle;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Gets the column that contains the data point of the supplied index, or -1 if there is no such column.
        /// </summary>
        /// <param name="pointIndex">The point index.</param>
        /// <returns>The column index.</returns>
        protected internal virtual int GetColumnByPointIndex(int pointIndex)
        {
            return -1;
        }

        /// <summary>
        /// Gets the row that contains the data point of the supplied index, or -1 if there is no such row.
        /// </summary>
        /// <param name="pointIndex">The point index.</param>
        /// <returns>The row index.</returns>
        protected internal virtual int GetRowByPointIndex(int pointIndex)
        {
            return -1;
        }

		// wrapper that looks up a point in internal points collection
		internal DepthPoint GetPoint( int i, int j )
		{
			// Throws InvalidCastException if an override returns something that is not a
			// DepthPoint. A null result passes through.
			return (DepthPoint)GetPointInternal( i, j );
		}

		/// <summary>
		/// Gets the point at the supplied index, or null if the data object does not support point indexes, or no such point exists.
		/// </summary>
		/// <param name="i">The point index.</param>
		/// <param name="j">For grid data only.</param>
		/// <returns>The point.</returns>
		protected internal virtual object GetPointInternal(int i, int j)
		{
			return null;
		}

		#region ** public properties
		/// <summary>
		/// The value representing a missing data value (a hole in the chart).
		/// </summary>
		[XmlAttribute]
        [LocalizedDescription("The value representing a missing data value (a hole in the chart).")]
        [RefreshProperties( RefreshProperties.Repaint )]
		public virtual double Hole
		{
			get
			{
				return HoleValue;
			}
			set
			{
				// Existing values are not rewritten. Stored points equal to the old hole value
				// stop being holes, and points equal to the new value become holes.
				HoleValue = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets the data with the specifed index.
		/// </summary>
		/// <param name="col">Column index of the data to retrieve.</param>
		/// <param name="row">Row index of the data to retrieve.</param>
		/// <returns>The corresponding data.</returns>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public virtual Chart3DPoint this[int col, int row]
		{
			get
			{
				// Throws NullReferenceException when no point exists at the index, because p is
				// used without a check.
				DepthPoint p = GetPoint( col, row );
				return new Chart3DPoint( p.X, p.Y, p.Z );
			}
			set
			{
			}
		}

		/// <summary>
		/// Accepts double[][] (returned as is, not copied), int[][] and float[][]. Any other rank-1
		/// array gives null. Only float input is checked for holes when fixValues is set.
		/// </summary>
		internal double[][] ToJaggedArray(object vPoints, bool fixValues)
		{
			double[][] points = null;
			if(vPoints.GetType().Equals(typeof(double[][])))
			{
				points = (double[][])vPoints;
				return points;
			}
			System.Array v = vPoints as System.Array;
			if (v != null && v.Rank == 1)
			{
				int i;

				int size = v.Length;
				if(vPoints.GetType().Equals(typeof(int[][])))
				{
					var vTemp = (int[][])vPoints;
					points = new double[size][];
					for(i=0;i<size;i++)
					{
						int length = vTemp[i].Length;
						points[i] = new double[length];
						for(int j=0;j<length;j++)
						{
							points[i][j] = vTemp[i][j];
						}
					}
				}
				else if(vPoints.GetType().Equals(typeof(float[][])))
				{
					var vTemp = (float[][])vPoints;
					points = new double[size][];
					for(i=0;i<size;i++)
					{
						int length = vTemp[i].Length;
						points[i] = new double[length];
						for(int j=0;j<length;j++)
						{
							// The float value is widened to double before the IsHole comparison.
							if(fixValues && (IsHole(vTemp[i][j]) || Single.IsNaN(vTemp[i][j]) || Single.IsInfinity(vTemp[i][j])))
							{
								// Non-finite floats become the current Hole value, so later IsHole
								// checks still recognize them.
								points[i][j] = Hole;
							}
							else
							{
								points[i][j] = vTemp[i][j]; 
							}
						}
					}
				}
			}
			return points;
		}

		/// <summary>
		/// The same conversion as ToJaggedArray for rank-2 arrays: double[,] is returned uncopied,
		/// int[,] and float[,] are converted, and other types give null.
		/// </summary>
		internal double[,] To2DArray(object vPoints, bool fixValues)
		{
			double[,] points = null;
			if(vPoints.GetType().Equals(typeof(double[,])))
			{
				points = (double[,])vPoints;
				return points;
			}
			System.Array v = vPoints as System.Array;
			if (v != null && v.Rank == 2)
			{
				int i, j;

				int row = v.GetLength(0);
				int col = v.GetLength(1);
				if(vPoints.GetType().Equals(typeof(int[,])))
				{
					var vTemp = (int[,])vPoints;
					points = new double[row, col];
					for(i=0;i<row;i++)
					{
						for(j=0;j<col;j++)
						{
							points[i,j] = vTemp[i, j];
						}
					}
				}
				else if(vPoints.GetType().Equals(typeof(float[,])))
				{
					var vTemp = (float[,])vPoints;
					points = new double[row, col];
					for(i=0;i<row;i++)
					{
						for(j=0;j<col;j++)
						{
							if(fixValues && (IsHole(vTemp[i, j]) || Single.IsNaN(vTemp[i, j]) || Single.IsInfinity(vTemp[i, j])))
							{
								points[i,j] = Hole;
							}
							else
							{
								points[i,j] = vTemp[i, j];
							}
						}
					}
				}
			}
			return points;
		}
		#endregion
	}
}
