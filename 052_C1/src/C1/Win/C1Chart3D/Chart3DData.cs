/*
 * Loads, saves and serves the data behind a 3D chart. The active data set is a regular grid, an
 * irregular grid or point series, and a separate 2-D contour array can sit alongside it. The
 * nested DataFileSerializer reads and writes the whitespace-separated ".dat" text format through
 * one static token list, while the Load and Save methods use ObjectXmlSerializer for XML.
 * Assigning a data set through Set links it back to this object and raises a change notice on the
 * owning chart. The coordinate methods map between data values, data indexes and screen pixels
 * using the owning chart's current view matrices, so the chart must already be laid out.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;
using System.Xml;

namespace C1.Win.C1Chart3D
{
    ///<summary>
    /// This class represents a values that will be used for C1Chart3D chart.
    ///</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Chart3DData : INotifyChanges, ITypeSerializer
    {
        /// <summary>
        /// Converts between data sets and the token-based text format: the first token names the
        /// layout, the header tokens give sizes and the hole value, and the numbers follow in a
        /// fixed order that the loader reads back by position.
        /// </summary>
        internal class DataFileSerializer
        {
            #region Static
            /// <summary>
            /// Any of these characters splits a line into tokens, so values may be separated by
            /// spaces, tabs, '|' or '!'; empty tokens from repeated separators are dropped in
            /// ReadData.
            /// </summary>
            static char[] separator = new char[] {' ', '\n', '|', '!', '\t'};
            /// <summary>
            /// Message carried by the IOException thrown when the first token is not a known layout
            /// key.
            /// </summary>
            static string errorMessage = Localizer.GetString("Invalid data file.");
            /// <summary>
            /// Layout keywords written as the first token of a saved file; ParseLayout matches them
            /// case-insensitively, so "grid" also loads as a regular grid.
            /// </summary>
            static string pointKey = "POINT";
            static string gridKey = "GRID";
            static string irgridKey = "IRGRID";
            /// <summary>
            /// Number of values per output line used by the line-wrapping writer; it affects layout
            /// only, since the loader splits on whitespace.
            /// </summary>
            static int countInLine = 10;
            /// <summary>
            /// Shared token buffer: ReadData fills it and the Get methods index into it, and the
            /// save helpers queue values here before flushing them. Every load and save goes
            /// through this one static list, so calls must not overlap.
            /// </summary>
            static ArrayList data = new ArrayList();

            /// <summary>
            /// Maps a layout keyword to its enum value using invariant, case-insensitive
            /// comparison; any other token throws IOException, which aborts the whole load.
            /// </summary>
            internal static DataLayoutEnum ParseLayout( string key)
            {
                if (String.Compare(key, gridKey, true , System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    return DataLayoutEnum.GridData;
                }
                else if (String.Compare(key, irgridKey, true , System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    return DataLayoutEnum.IrGridData;
                }
                else if (String.Compare(key, pointKey, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    return DataLayoutEnum.PointData;
                }
                else
                {
                    throw new IOException (errorMessage);
                }
            }

            /// <summary>
            /// Reads the file line by line into the token buffer after clearing it. Lines are
            /// trimmed first, then blank lines and lines starting with '!' or '#' are skipped, so
            /// comments must start the line.
            /// </summary>
            private static void ReadData( string filename)
            {
                data.Clear();
                System.IO.StreamReader sr = System.IO.File.OpenText(filename);
                while( true)
                {
                    string textline = sr.ReadLine();
                    if(textline == null)
                        break;
                    // Trimming before the comment tests lets an indented '!' or '#' line still
                    // count as a comment.
                    textline = textline.Trim();
                    if(textline.Length == 0)
                        continue;
                    if(textline.IndexOf('!') == 0)
                        continue;
                    if(textline.IndexOf('#') == 0)
                        continue;
                    // A '!' inside a line also splits tokens here, so text after it is still read
                    // as data.
                    string[] subs = textline.Split(DataFileSerializer.separator);
                    foreach( string s in subs)
                    {
                        if(s.Length > 0)
                            data.Add( s);
                    }
                }
                sr.Close();
            }

            /// <summary>
            /// Reads point series from the token buffer: token 1 is the series count and token 2
            /// the hole value. Each series then gives a point count followed by X Y Z triples. For
            /// example, "POINT 1 -1 2 0 0 1 1 1 2" yields one series of two points, (0,0,1) and
            /// (1,1,2), with hole -1.
            /// </summary>
            private static Chart3DDataSetPoint GetPoint( )
            {
                Chart3DDataSetPoint dataSet = new Chart3DDataSetPoint( );
                int numSeries = int.Parse( data[1].ToString(), System.Globalization.CultureInfo.InvariantCulture );
                double hole = double.Parse( data[2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                // Cursor into the token buffer; the first series' point count sits at index 3,
                // right after the keyword, series count and hole.
                int record = 3;
                for( int i = 0; i < numSeries; i++)
                {
                    int numValue = int.Parse( data[record].ToString(), System.Globalization.CultureInfo.InvariantCulture );
                    record ++;
                    Chart3DPoint[] points = new Chart3DPoint[numValue] ;
                    for( int j = 0; j < numValue; j++)
                    {
                        // A triple is read only when all three tokens exist; points without full
                        // data keep their default values rather than throwing.
                        if(record+j*3+2 < data.Count)
                        {
                            points[j].X = double.Parse( data[record+j*3].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            points[j].Y = double.Parse( data[record+j*3+1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            points[j].Z = double.Parse( data[record+j*3+2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }

                    dataSet.AddSeries( points);
                    // Skips past this series' triples, so the cursor lands on the next series'
                    // point count; in the example above it moves from 4 to 10.
                    record += numValue*3;
                }
                dataSet.Hole = hole;
                return dataSet;
            }

            /// <summary>
            /// Reads a regular grid. The header tokens are row count m, column count n, hole, row
            /// delta, column delta, row origin and column origin, at indexes 1 to 7. The m*n values
            /// follow in row-major order from index 8.
            /// </summary>
            private static Chart3DDataSetGrid GetGrid( )
            {
                Chart3DDataSetGrid dataSet = new Chart3DDataSetGrid();
                int m = int.Parse( data[1].ToString(), System.Globalization.CultureInfo.InvariantCulture );
                int n = int.Parse( data[2].ToString() , System.Globalization.CultureInfo.InvariantCulture);
                double hole = double.Parse( data[3].ToString(), System.Globalization.CultureInfo.InvariantCulture );
                double rowDelta = double.Parse( data[4].ToString(), System.Globalization.CultureInfo.InvariantCulture );
                double columnDelta = double.Parse( data[5].ToString(), System.Globalization.CultureInfo.InvariantCulture );
                // The origins go through float.Parse, so they keep only single precision even
                // though they are stored as double.
                double rowOrigin = float.Parse( data[6].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                double columnOrigin = float.Parse( data[7].ToString() , System.Globalization.CultureInfo.InvariantCulture);

                // Argument order is origins, then deltas, then counts, matching the header order
                // written by SaveDataGrid.
                dataSet.InitializeGrid( rowOrigin, columnOrigin, rowDelta, columnDelta, m, n);


                double[,] grid = (double[,])System.Array.CreateInstance(typeof(double) , m, n);
                for( int i = 0; i< m; i++)
                {
                    for( int j = 0; j < n; j++)
                    {
                        // Row-major position of cell (i,j) in the token list; with n = 3, cell
                        // (1,2) is token 1*3+2+8 = 13.
                        int xtmp = i*n+j+8;
                        if(xtmp < data.Count)
                        {
                            double val = double.Parse( data[xtmp].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            grid[i,j] = val;
                        }
                        else
                        {
                            // A file with too few values is padded with the hole value, so missing
                            // cells are treated as holes instead of failing.
                            grid[i,j]=hole;
                        }
                    }
                }
                dataSet.Hole = hole;
                dataSet.GridData = grid;
                return dataSet;
            }

            /// <summary>
            /// Reads an irregular grid. Tokens 1 to 3 are m, n and the hole value. Then come m row
            /// coordinates, n column coordinates and finally m*n row-major values. The coordinate
            /// reads have no bounds check, so a file that is too short throws from the list
            /// indexer.
            /// </summary>
            private static Chart3DDataSetIrGrid GetIrGrid()
            {
                Chart3DDataSetIrGrid dataSet = new Chart3DDataSetIrGrid();
                int m = int.Parse( data[1].ToString() , System.Globalization.CultureInfo.InvariantCulture);
                int n = int.Parse( data[2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                double hole = double.Parse( data[3].ToString() , System.Globalization.CultureInfo.InvariantCulture);

                double[] rowArray = (double[])System.Array.CreateInstance( typeof(double) , m);
                for( int i = 0; i < m; i++)
                {
                    // Row coordinates start right after the hole value at index 4.
                    rowArray[i] = double.Parse( data[4+i].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                }
                double[] columnArray = (double[])System.Array.CreateInstance( typeof(double) , n);
                for( int i = 0; i < n; i++)
                {
                    columnArray[i] = double.Parse( data[4+m+i].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                }
                double[,] grid = (double[,])System.Array.CreateInstance(typeof(double) , m, n);
                // First grid value follows both coordinate lists; with m = 2 and n = 3 the rows
                // are tokens 4-5, the columns 6-8, and the grid starts at 9.
                int seek = 4 + m + n;
                for(int i = 0; i < m; i++)
                {
                    for( int j = 0 ; j < n; j++)
                    {
                        int xtmp = i*n+j+seek;
                        if(xtmp < data.Count)
                        {
                            double val = double.Parse( data[xtmp].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            grid[i,j] = val;
                        }
                        else
                        {
                            grid[i,j]=hole;
                        }
                    }
                }
                dataSet.Hole = hole;
                dataSet.SetData( rowArray, columnArray, grid);
                return dataSet;
            }


            /// <summary>
            /// Entry point for ".dat" loading. It fills the buffer, dispatches on the first token
            /// and returns the built data set. An empty or comment-only file has no token 0, and
            /// reading it throws an ArgumentOutOfRangeException from the list.
            /// </summary>
            public static Chart3DDataSet LoadDataSet( string filename)
            {
                Chart3DDataSet dataSet = null;

                ReadData( filename);

                switch( ParseLayout( data[0].ToString()))
                {
                    case DataLayoutEnum.GridData:
                        dataSet = GetGrid();
                        break;
                    case DataLayoutEnum.IrGridData:
                        dataSet = GetIrGrid();
                        break;
                    case DataLayoutEnum.PointData:
                        dataSet = GetPoint();
                        break;
                }
                // Clearing here drops the parsed tokens so they do not linger in the static list
                // until the next call.
                data.Clear();
                return dataSet;
            }

            /// <summary>
            /// Renders a data set to text by writing into a memory stream and reading it back,
            /// giving the same content SaveToFile would write.
            /// </summary>
            public static string SaveToString( Chart3DDataSet dataSet)
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.IO.StreamWriter sw = new System.IO.StreamWriter( ms);

                SaveData( dataSet, sw);
                sw.Flush();

                // The writer leaves the stream positioned at the end, so it must be rewound before
                // the reader can see any of the text.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                System.IO.StreamReader sr = new System.IO.StreamReader(ms);
                string tmp = sr.ReadToEnd();
                sr.Close();
                return tmp;
            }

            public static void SaveToFile( Chart3DDataSet dataSet , string filename)
            {
                System.IO.StreamWriter sw = System.IO.File.CreateText( filename);
                SaveData( dataSet , sw);
                sw.Close();
            }

            /// <summary>
            /// Chooses the writer by the data set's layout kind; the casts assume LayoutKind agrees
            /// with the runtime type.
            /// </summary>
            private static void SaveData( Chart3DDataSet dataSet, System.IO.StreamWriter sw)
            {
                switch( dataSet.LayoutKind)
                {
                    case DataLayoutEnum.PointData:
                        SaveDataPoint (( Chart3DDataSetPoint)dataSet, sw);
                        break;
                    case DataLayoutEnum.GridData:
                        SaveDataGrid( ( Chart3DDataSetGrid )dataSet, sw);
                        break;						
                    case DataLayoutEnum.IrGridData:
                        SaveDataIrGrid( ( Chart3DDataSetIrGrid)dataSet, sw);
                        break;
                    // Unknown layouts write nothing, which produces an empty file or string.
                    default:
                        return ;
                }
            }

            /// <summary>
            /// Flushes the queued tokens as tab-separated text and empties the queue so the next
            /// section starts fresh.
            /// </summary>
            private static void SaveData( System.IO.StreamWriter sw)
            {
                int i = 0;
                for( ; i < data.Count; i++)
                {
                    // Index 10 ends the first line, so the first line holds 11 values (0-10) and
                    // each later line ten, ending at indexes 20, 30 and so on.
                    if( ( i%countInLine ) == 0 &&  ( i != 0 ) )
                    {
                        sw.WriteLine( data[i]);
                    }
                    else
                    {
                        sw.Write( data[i]);
                        sw.Write( "\t");
                    }
                }
                // Adds the closing line break unless the last value was written with WriteLine;
                // with 21 values the last index is 20, which already ended its line.
                if ((i-1)%countInLine != 0)
                    sw.WriteLine();
                // Emptying the queue here is what lets SaveDataIrGrid call this three times, once
                // for each section.
                data.Clear();
            }

            /// <summary>
            /// Writes point data in the layout GetPoint expects: the keyword and series count, then
            /// the hole, then each series' point count followed by one "X Y Z" line per point, all
            /// in invariant culture.
            /// </summary>
            private static void SaveDataPoint( Chart3DDataSetPoint dataSet , System.IO.StreamWriter sw)
            {
                int numOfSeries = dataSet.SeriesCollection.Count;
                sw.WriteLine( "{0} {1}", pointKey, numOfSeries);
                sw.WriteLine( dataSet.Hole.ToString( System.Globalization.CultureInfo.InvariantCulture) );

                for( int k = 0; k < numOfSeries; k++)
                {
                    int numOfPoints = dataSet.SeriesCollection[k].Count;
                    sw.WriteLine( numOfPoints);
                    for( int j = 0; j < numOfPoints; j++)
                    {
                        DepthPoint point = dataSet.GetPoint( k , j);
                        sw.WriteLine("{0} {1} {2}", point.X.ToString( System.Globalization.CultureInfo.InvariantCulture), point.Y.ToString( System.Globalization.CultureInfo.InvariantCulture), point.Z.ToString( System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }

            /// <summary>
            /// Writes the regular-grid header as keyword with both counts, then the hole, the
            /// deltas and the origins, followed by the values. GetGrid reads these back by token
            /// position in the same order.
            /// </summary>
            private static void SaveDataGrid ( Chart3DDataSetGrid dataSet , System.IO.StreamWriter sw)
            {
                sw.WriteLine( "{0} {1} {2}", gridKey, dataSet.CountX, dataSet.CountY);
                sw.WriteLine( dataSet.Hole.ToString( System.Globalization.CultureInfo.InvariantCulture) );
                sw.WriteLine( "{0} {1}", dataSet.RowDelta.ToString( System.Globalization.CultureInfo.InvariantCulture) , dataSet.ColumnDelta.ToString( System.Globalization.CultureInfo.InvariantCulture));
                sw.WriteLine( "{0} {1}",dataSet.RowOrigin.ToString( System.Globalization.CultureInfo.InvariantCulture), dataSet.ColumnOrigin.ToString( System.Globalization.CultureInfo.InvariantCulture));

                for( int i = 0; i < dataSet.CountX; i++)
                {
                    for( int j = 0; j < dataSet.CountY; j++)
                    {
                        // Values are queued row by row over CountX then CountY, matching the i*n+j
                        // order used when loading.
                        data.Add( dataSet.GridData[i,j].ToString( System.Globalization.CultureInfo.InvariantCulture));
                    }
                }

                SaveData( sw);
            }

            /// <summary>
            /// Writes an irregular grid as three wrapped sections after the header: running sums of
            /// ColumnDeltaArray, running sums of RowDeltaArray, then the grid values.
            /// </summary>
            private static void SaveDataIrGrid( Chart3DDataSetIrGrid dataSet , System.IO.StreamWriter sw)
            {
                sw.WriteLine( "{0} {1} {2}", irgridKey, dataSet.CountX, dataSet.CountY);
                sw.WriteLine( dataSet.Hole.ToString( System.Globalization.CultureInfo.InvariantCulture ) );

                // Each queued coordinate is the running sum of the deltas; deltas {0, 1, 1.5} are
                // written as 0, 1 and 2.5.
                double lineSum = 0;
                for( int i = 0; i < dataSet.CountX; i++)
                {
                    lineSum += dataSet.ColumnDeltaArray[i];
                    data.Add( lineSum.ToString( System.Globalization.CultureInfo.InvariantCulture));
                }
                SaveData( sw);

                // The sum restarts so the second axis is accumulated from zero rather than
                // continuing from the first.
                lineSum = 0;
                for( int i = 0; i < dataSet.CountY; i++)
                {
                    lineSum += dataSet.RowDeltaArray[i];
                    data.Add( lineSum.ToString( System.Globalization.CultureInfo.InvariantCulture));
                }
                SaveData( sw);

                for( int i = 0; i < dataSet.CountX; i++)
                {
                    for( int j = 0; j < dataSet.CountY; j++)
                    {
                        data.Add( dataSet.GridData[i,j].ToString( System.Globalization.CultureInfo.InvariantCulture ));
                    }
                }

                SaveData( sw);
            }
            #endregion
        }
      
        /// <summary>
        /// Converts a member to a string representation.
        /// </summary>
        /// <param name="member">The member to convert.</param>
        /// <returns>A string containing the converted object.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string TypeToString(object member)
        {
            // The tests run in order and the first match wins, so an object that passes both grid
            // tests is named Chart3DDataSetIrGrid. Anything else yields an empty string.
            if (member is Chart3DDataSetIrGrid)
                return "Chart3DDataSetIrGrid";

            if (member is Chart3DDataSetGrid)
                return "Chart3DDataSetGrid";

            if (member is Chart3DDataSetPoint)
                return "Chart3DDataSetPoint";

            return string.Empty;
        }

        /// <summary>
        ///	Converts a string to the corresponding System.Type.
        /// </summary>
        /// <param name="member">The value to convert.</param>
        /// <returns>A System.Type corresponding to the string.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public System.Type StringToType(string member)
        {
            // Reverses TypeToString for the three known names; any other string, including the
            // empty one, yields null.
            switch (member)
            {
                case "Chart3DDataSetIrGrid":
                        return typeof(Chart3DDataSetIrGrid);
                case "Chart3DDataSetGrid":
                        return typeof(Chart3DDataSetGrid);
                case "Chart3DDataSetPoint":
                        return typeof(Chart3DDataSetPoint);
                default:
                        return null;
            }
        }

        /// <summary>
        /// The active data set; every data query and coordinate conversion reads it, and it is
        /// replaced only through Set.
        /// </summary>
        Chart3DDataSet _dataset;

        /// <summary>
        /// Contour values kept apart from the data set; when null, the contour range falls back to
        /// the data set's Z range.
        /// </summary>
        private double[,] _contourData;
        /// <summary>
        /// Flat contour values parsed from ContourDataString but not yet shaped into _contourData;
        /// ApplyPendingContourData consumes and clears it.
        /// </summary>
        private double[] _grid = null;

        /// <summary>
        /// Owning chart; while it is null, change notices go nowhere and Layout does not create a
        /// design-time default.
        /// </summary>
        private C1Chart3D _parent = null;
        internal C1Chart3D Chart
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// Leaves no data set assigned; Layout reports GridData until one is set.
        /// </summary>
        internal Chart3DData( )
        {
        }

        /// <summary>
        /// Goes through Set so the data set gets its back-link and a change notice is raised.
        /// </summary>
        internal Chart3DData( Chart3DDataSet dataset)
        {
            Set = dataset;
        }


        /// <summary>
        /// Gets or set data layout
        /// </summary>
        [LocalizedDescription( "Gets or set data layout.")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
        public DataLayoutEnum Layout
        {
            // At design time an empty chart gets the default 11x11 grid the first time Layout is
            // read, so the designer always shows data.
            get
            {
                if( _dataset == null && _parent != null && _parent.IsDesignTime )
                    CreateDefaultGrid();
                // Without a data set the layout reads as GridData, which matches what
                // CreateDefaultGrid would build.
                if( _dataset == null )
                    return DataLayoutEnum.GridData;

                return _dataset.LayoutKind;
            }
            // Does nothing when no data set exists or the layout is unchanged. Otherwise the old
            // data is discarded and replaced with a fresh data set of the new kind.
            set
            {
                if( _dataset != null && value != _dataset.LayoutKind )
                {
                    bool dochange = false;
                    // In the designer or wizard the user must confirm the loss of data; at run
                    // time the change happens without asking.
                    if( Chart.IsInDesignOrWizard )
                    {
                        if( MessageBox.Show( Localizer.GetString("Current data will be lost. Continue?"), Localizer.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            dochange = true;
                        }					
                    }
                    else
                    {
                        dochange = true;
                    }
                    if( dochange)
                    {
                        if( value == DataLayoutEnum.PointData)
                        {
                            // Point layout starts from an empty point set with no series.
                            Chart3DDataSetPoint pointDataset = new Chart3DDataSetPoint();
                            Set = pointDataset; 
                        }
                        if( value == DataLayoutEnum.GridData)
                        {
                            // Cleared first because CreateDefaultGrid builds only when no data set
                            // exists.
                            _dataset = null;
                            CreateDefaultGrid();
                        }
                        if( value == DataLayoutEnum.IrGridData)
                        {
                            // CreateIrGrid sees the current layout, which is still the old one
                            // here. A regular grid is converted with its values kept; otherwise a
                            // zero-filled 11x11 grid is built.
                            CreateIrGrid();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or set data array for contour(4D-chart).
        /// </summary>
        [LocalizedDescription( "Gets or set data array for contour(4D-chart).")]
        [RefreshProperties( RefreshProperties.Repaint)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
        [TypeConverter(typeof(System.ComponentModel.TypeConverter))]
        [Editor(typeof(ChartDataEditor), typeof(UITypeEditor))]
        public double[,] ContourData
        {
            get
            {
                // Pending string-form values are shaped first, so callers never see stale contour
                // data after ContourDataString was set.
                ApplyPendingContourData();
                return _contourData;
            }
            set
            {
                // Contour data applies only to grid layouts; with no data set or with point data
                // the assignment is silently ignored.
                if( _dataset == null || Layout == DataLayoutEnum.PointData)
                    return ;
                
                // Irregular grids also take this path, so the cast relies on them being usable as
                // Chart3DDataSetGrid.
                Chart3DDataSetGrid dataset = (Chart3DDataSetGrid)_dataset;

                if(value == null)
                {
                    _contourData = null;
                }
                else if(value.Rank == 2 && value.Length == dataset.CountX*dataset.CountY)
                {
                    // Only the total element count is compared with CountX*CountY, so a 121x1
                    // array is accepted for an 11x11 grid just like an 11x11 one.
                    _contourData = value;
                }
                else if(value.Rank == 1 && value.Length == dataset.CountX)
                {
                    // A one-dimensional array (for example double[][]) of CountX rows is shaped by
                    // SetJaggedContourData.
                    SetJaggedContourData( value );
                }
                // Runs even when the value was rejected for a wrong size, so listeners are
                // notified with the contour data unchanged.
                NotifyChanges();
            }
        }

        /// <summary>
        /// Returns jagged data array - return double[][]
        /// </summary>
        /// <returns></returns>
        public object GetJaggedContourData()
        {
            // Returns null rather than an empty array when no contour data is set.
            if( _contourData == null )
                return null;

            int k = _contourData.GetLength( 0 );
            int n = _contourData.GetLength( 1 );
            // Each row is a fresh copy, so changing the returned arrays does not alter
            // _contourData.
            double[][] output = new double[ _contourData.GetLength( 0 ) ][];
            for( int i = 0; i < k; i++ )
            {
                output[i] = new double[ n ];
                for( int j = 0; j < n; j++ )
                {
                    output[i][j] = _contourData[ i, j ];
                }
            }

            return output;
        }

        /// <summary>
        /// Set Regular Grid data using jagged array or array of array.
        /// </summary>
        public void SetJaggedContourData( object data )
        {
            // Anything that is not an array is ignored without error or notice.
            if( data == null || !(data is Array) )
                return ;
            Array a = (Array)data;
            if( a.Rank == 1)
            {
                // The data set converts the rank-1 array into rows, so this path needs a data set
                // to be assigned.
                double[][] values = _dataset.ToJaggedArray( data, false );
                if( values != null && values.Length > 0 )
                {
                    int k = values.Length;
                    int n = 0;
                    for( int i = 0; i < k; i++ )
                    {
                        // The widest row sets the column count of the rectangular result.
                        if( n < values[i].Length )
                            n = values[i].Length;
                    }
                    
                    if( k > 0 && n > 0 )
                    {
                        double[,] grid = new double[ k, n ];
                        for( int i = 0; i < k; i++ )
                        {
                            int p = values[i].Length;
                            for( int j = 0; j < n; j++ )
                            {
                                // Short rows are padded by repeating their last value, and an
                                // empty row with 0.0; rows {1,2,3} and {4} become {1,2,3} and
                                // {4,4,4}.
                                if( j < p )
                                    grid[ i, j ] = values[i][ j ];
                                else
                                    grid[ i, j ] = j > 0 ? grid[ i, j - 1 ] : 0.0;
                            }
                        }  
                        _contourData = grid;
                        NotifyChanges();
                        return ;
                    }
                }
            }
            else if( a.Rank == 2 )
            {
                // Rank-2 input is converted by the data set; no size check against the grid is
                // made on this path.
                double[,] values = _dataset.To2DArray( data, false );
                if( values != null )
                {
                    _contourData = values;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Reset ContourData to empty.
        /// </summary>
        public void ResetContourData()
        {
            // Clearing makes GetContourMax and GetContourMin fall back to the Z axis range.
            _contourData = null;
            NotifyChanges();
        }

        /// <summary>
        /// Gets or set data string
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue("")]
        public virtual string ContourDataString
        {
            get
            {
                // Reading ContourData rather than the field applies any pending string data first,
                // so the string reflects it.
                if(ContourData == null)
                    return "";

                // Flattens row by row; a 2x3 array {{1,2,3},{4,5,6}} is written as the values 1 2
                // 3 4 5 6.
                double[] temp = (double[])Array.CreateInstance(typeof(double), _contourData.Length);
                int j = 0;
                for( int i = 0; i < _contourData.GetLength(0); i ++)
                {
                    for(int k = 0; k <  _contourData.GetLength( 1); k ++)
                    {
                        temp[j] =  _contourData[ i , k];
                        j++;
                    }
                }
                return DoubleArrayToString(temp);
            }
            set
            {
                // An empty string is ignored, leaving current contour data as it is; other text is
                // only parsed and stored until ApplyPendingContourData runs.
                if( value != "")
                {
                    _grid = StringToDoubleArray( value);
                }
            }
        }

        /// <summary>
        /// Shapes values parsed from ContourDataString into a ColumnCount x RowCount array row by
        /// row and then drops the pending copy.
        /// </summary>
        internal void ApplyPendingContourData()
        {
            if( _grid != null)
            {
                // With no grid data set the pending values are kept, so a later call can still
                // apply them once a grid is assigned.
                if( _dataset == null || Layout == DataLayoutEnum.PointData)
                    return ;
                Chart3DDataSetGrid dataset = (Chart3DDataSetGrid)_dataset;
                // The new array replaces any earlier contour data completely.
                _contourData = ( double[,] )Array.CreateInstance( typeof(double) , dataset.ColumnCount , dataset.RowCount);

                int j = 0;
                for( int i = 0; i < _contourData.GetLength(0); i ++)
                {
                    for(int k = 0; k < _contourData.GetLength(1); k ++)
                    {
                        // Once the values run out, each remaining row breaks at once, so cells
                        // past the end of the string stay 0; extra values beyond the array size
                        // are ignored.
                        if( j >= _grid.Length)
                            break;
                        _contourData[ i , k ] = _grid[j];
                        j++;
                    }
                }
                // Cleared so the values are applied once only and later reads return the stored
                // array directly.
                _grid = null;

                // Only the first chart group's contour is told about the change.
                if( _parent != null)
                    _parent.ChartGroups[0].Contour.NotifyChanges();
            }
        }


        /// <summary>
        /// Builds the default grid only when no data set exists: 11x11 points from origin 0 with
        /// step 1, holding a saddle surface centred on the middle cell.
        /// </summary>
        internal void CreateDefaultGrid()
        {
            if( _dataset == null)
            {
                Chart3DDataSetGrid regular = new Chart3DDataSetGrid();
                double xBegin = 0;
                double yBegin = 0;
                regular.InitializeGrid( xBegin, yBegin , 1.0, 1.0, 11, 11);

                for( int i = 0; i < regular.CountX; i++)
                {
                    for(int j = 0; j < regular.CountY; j ++)
                    {
                        // Shifts the index range 0-10 to -5..5 so the surface is symmetric about
                        // the centre cell.
                        double m = xBegin + i * regular.RowDelta - 5.0;
                        double n = yBegin + j * regular.ColumnDelta - 5.0;
                        // Values are 0.1*m*m - 0.4*n*n + 12; at i=0, j=5 this is m=-5, n=0, about
                        // 14.5, and at the centre it is 12. The float literals give the
                        // coefficients single-precision rounding.
                        double val = 0.1f * m * m- 0.4f * n* n+ 12.0f;
                        regular.SetValue( i , j , val);
                    }
                }
                // Assigning through Set links the grid back to this object and raises the change
                // notice.
                Set = regular;
            }
        }
        
        /// <summary>
        /// Replaces the data set with an irregular grid. A current regular grid is converted with
        /// its values kept; otherwise an all-zero 11x11 grid on coordinates 0-10 is created.
        /// </summary>
        internal void CreateIrGrid()
        {
            double[] rowArray = new double[]{0,1 , 2 , 3 , 4 , 5 , 6, 7 , 8 , 9 , 10};
            double[] columnArray = new double[]{0, 1 , 2 , 3 , 4 , 5 , 6, 7 , 8 , 9 , 10};
            double[,] grid = null;
            // The default coordinate arrays above are used only when there is no regular grid to
            // convert.
            if(_dataset != null && Layout == DataLayoutEnum.GridData )
            {
                rowArray = ( double[] )Array.CreateInstance( typeof(double) , SetGrid.CountX );
                columnArray = ( double[] )Array.CreateInstance( typeof(double) , SetGrid.CountY);
                
                for( int i = 0; i < rowArray.Length; i ++)
                {
                    // Each coordinate is origin plus index times step; with ColumnOrigin 2 and
                    // ColumnDelta 0.5 the coordinates run 2, 2.5, 3 and so on.
                    rowArray[i] = SetGrid.ColumnOrigin + i * SetGrid.ColumnDelta;
                }

                for( int i = 0; i < columnArray.Length; i ++)
                {
                    columnArray[i] = SetGrid.RowOrigin + i * SetGrid.RowDelta;
                }
                // The values of the regular grid are handed to the new irregular grid as they are.
                grid = SetGrid.GridData;
            }
            else
            {
                // Default grid of zeros matching the 11 default coordinates on each axis.
                grid = ( double[,] )Array.CreateInstance( typeof(double) , rowArray.Length , columnArray.Length);
            }
            // Assigning through Set unlinks the old regular grid from this object.
            Chart3DDataSetIrGrid irregular = new Chart3DDataSetIrGrid( rowArray, columnArray, grid);
            Set = irregular;      
        }
      
        /// <summary>
        /// Gets or set dataset
        /// </summary>
        [LocalizedDescription("Gets or set dataset")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [TypeSerialization( TypeSerialization.Custom)]
        public Chart3DDataSet Set
        {
            get
            {
                return _dataset;
            }
            set
            {
                // Linking happens only for a different data set. The new one is pointed at this
                // object before the old one is unlinked, and assigning null unlinks the old set
                // and still raises a notice.
                if( !Object.Equals(_dataset,value))
                {
                    Chart3DDataSet oldDataset = _dataset;
                    _dataset = value;

                    if( _dataset != null)
                        _dataset.ChartData = this;
                    if( oldDataset != null)
                        oldDataset.ChartData = null;
                    NotifyChanges();
                }
                // Runs even when the same point set is assigned again, so re-assigning it rebuilds
                // its point index and re-raises its own notice.
                if( _dataset is Chart3DDataSetPoint)
                {
                    ((Chart3DDataSetPoint)_dataset).RebuildPointIndex();
                    _dataset.NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or set regular grid dataset
        /// </summary>
        [LocalizedDescription( "Gets or set regular grid dataset")]
        [RefreshProperties( RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable( false)]
        public Chart3DDataSetGrid SetGrid
        {
            get
            {
                // Requires a data set to be assigned. The layout kind is tested rather than the
                // type, so an irregular grid returns null here.
                if (_dataset.LayoutKind == DataLayoutEnum.GridData)
                    return (Chart3DDataSetGrid)_dataset;
                else
                    return null;
            }
            set
            {
                Set = value;
            }
        }

        /// <summary>
        /// Gets or set irregular grid dataset
        /// </summary>
        [LocalizedDescription( "Gets or set irregular grid dataset")]
        [RefreshProperties( RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable( false)]
        public Chart3DDataSetIrGrid SetIrGrid
        {
            get
            {
                // Type test rather than layout kind; returns null for any other data set or none.
                if ( _dataset is Chart3DDataSetIrGrid)
                    return (Chart3DDataSetIrGrid)_dataset;
                else
                    return null;
            }
            set
            {
                Set = value;
            }
        }

        /// <summary>
        /// Gets or set point dataset
        /// </summary>
        [LocalizedDescription( "Gets or set point dataset")]
        [RefreshProperties( RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable( false)]
        public Chart3DDataSetPoint SetPoint
        {
            get
            {
                if ( _dataset is Chart3DDataSetPoint)
                    return (Chart3DDataSetPoint)_dataset;
                else
                    return null;
            }
            set
            {
                Set = value;
            }
        }


        /// <summary>
        /// Notify C1Chart3D control that DataSet has been changed.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never)]
        public virtual void NotifyChanges()
        {
            // Changes are reported to the chart through its groups collection; without an owning
            // chart nothing happens.
            if( _parent != null)
            {
                ChartGroupEventArgs le = new ChartGroupEventArgs();
                _parent.ChartGroups.OnGroupsChanged( le );
            }
        }

        /// <summary>
        /// Gets minimum data value of axis.
        /// </summary>
        /// <param name="axisType">Axis</param>
        /// <returns>Minimum data value of axis</returns>
        public double GetMin( AxisTypeEnum axisType)
        {
            // Returns 0 with no data set. The X and Y axes come from the data set, and any other
            // axis is treated as Z.
            if( _dataset == null)
                return 0;
            if( axisType == AxisTypeEnum.AxisX)	//x
            {
                return _dataset.MinX;
            } 
            else if( axisType == AxisTypeEnum.AxisY)	//y
            {
                return _dataset.MinY;
            }
            else
            {
                // Bar charts extend the Z range to the bar origin so bars can grow from it; with
                // MinZ 3 and origin 0 the minimum is 0.
                if( _parent != null && _parent.ChartGroups[0].ChartType == Chart3DTypeEnum.Bar)//bar
                {
                    return Math.Min( _parent.ChartGroups[0].Bar.Origin, _dataset.MinZ);
                }
                return _dataset.MinZ;
            }
        }
        /// <summary>
        /// Gets maximum data value of axis.
        /// </summary>
        /// <param name="axisType">Axis</param>
        /// <returns>Maximum data value of axis</returns>
        public double GetMax( AxisTypeEnum axisType)
        {
            if( _dataset == null)
                return 0;
            if( axisType == AxisTypeEnum.AxisX)	//x
            {
                return _dataset.MaxX;
            } 
            else if( axisType == AxisTypeEnum.AxisY)	//y
            {
                return _dataset.MaxY;
            }
            else
            {
                // Same bar-origin rule for the maximum; with MaxZ -2 and origin 0 the maximum is
                // 0.
                if( _parent != null && _parent.ChartGroups[0].ChartType == Chart3DTypeEnum.Bar)//bar
                {
                    return Math.Max( _parent.ChartGroups[0].Bar.Origin, _dataset.MaxZ );
                }
                return _dataset.MaxZ;
            }
        }


        internal double GetContourMax()
        {
            // With no contour data the contour colour range matches the Z axis range.
            if( _contourData == null) 
            {	// if contour data is not set, use GetMax
                return GetMax( AxisTypeEnum.AxisZ);
            }

            // An array with no cells leaves Double.MinValue as the result.
            double max = Double.MinValue;
            double[,] values = _contourData;
            int xUpperBound = values.GetUpperBound(0);
            int yUpperBound = values.GetUpperBound(1);

            // scan for maximum value
            for (int x = values.GetLowerBound(0); x <= xUpperBound; x++)
            {
                for (int y = values.GetLowerBound(1); y <= yUpperBound; y++)
                {
                    double val = values[x,y];
                    if (val > max)
                    {
                        max = val;
                    }
                }
            }
            return max;
        }

        internal double GetContourMin()
        {
            if( _contourData == null) 
            {	// if contour data is not set, use GetMin
                return GetMin( AxisTypeEnum.AxisZ);
            }

            // An array with no cells leaves Double.MaxValue as the result.
            double min = Double.MaxValue;
            double[,] values = _contourData;
            int xUpperBound = values.GetUpperBound(0);
            int yUpperBound = values.GetUpperBound(1);

            // scan for minimum value
            for (int x = values.GetLowerBound(0); x <= xUpperBound; x++)
            {
                for (int y = values.GetLowerBound(1); y <= yUpperBound; y++)
                {
                    double val = values[x,y];
                    if (val < min)
                    {
                        min = val;
                    }
                }
            }
            return min;
        }

        internal int GetSeriesCount()
        {
            // Grid data and an empty chart count as one series; any other data set is cast to a
            // point set.
            if( _dataset == null || _dataset is Chart3DDataSetGrid)
                return 1;
            return ((Chart3DDataSetPoint)_dataset).SeriesCollection.Count;
        }
        #region new convert method

        /// <summary>
        /// Converts the specified data coordinates to screen coordinates. 
        /// Use this method to retrieve the screen coordinates of the point data in the 3D space of the chart.
        /// </summary>
        /// <param name="x">x data coordinate of the data point.</param>
        /// <param name="y">y data coordinate of the data point.</param>
        /// <param name="z">z data coordinate of the data point.</param>
        /// <param name="sx">x screen coordinate of the data point.</param>
        /// <param name="sy">y screen coordinate of the data point.</param>
        /// <returns>Returns true if point is in the chart area; false otherwise.</returns>
        public bool DataCoordToCoord( float x , float y , float z, ref int sx, ref  int sy)
        {
            // Widens to double and uses the double overload, so both give the same result.
            return DataCoordToCoord( (double) x , (double) y , (double) z, ref sx, ref  sy);
        }

        /// <summary>
        /// Converts the specified data coordinates to screen coordinates. 
        /// Use this method to retrieve the screen coordinates of the point data in the 3D space of the chart.
        /// </summary>
        /// <param name="x">x data coordinate of the data point.</param>
        /// <param name="y">y data coordinate of the data point.</param>
        /// <param name="z">z data coordinate of the data point.</param>
        /// <param name="sx">x screen coordinate of the data point.</param>
        /// <param name="sy">y screen coordinate of the data point.</param>
        /// <returns>Returns true if point is in the chart area; false otherwise.</returns>
        public bool DataCoordToCoord( double x, double y , double z, ref int sx, ref  int sy)
        {
            // Points outside the chart's data box are rejected before projection, and sx and sy
            // are left unchanged.
            if ( !_parent.ChartArea.IsCoordinateInside(x,y,z) )
                return false;		// the point is clipped out, there is no need to plot it

            Vector4 worldMatrix = new Vector4(x , y ,z);
            // Projects the data point into view space with the chart's current projection.
            worldMatrix.Transform( _parent.ChartArea.View.projectionTransform);

            Matrix mn = _parent.ChartArea.View.screenMatrix;


            // Only the scale and offset entries of the screen matrix are used; with elements
            // {2,0,0,-2,100,300} a projected (1, 0.5) maps to (102, 299).
            sx = (int)(worldMatrix.X*mn.Elements[0] + mn.Elements[4]);
            sy = (int) (mn.Elements[5] + worldMatrix.Y*mn.Elements[3]);

            // The projected point counts only if it lands inside the chart area on screen.
            return _parent.ChartArea.HitTest(sx, sy) != 0;
        }

        private int CoordToIndex(int sx, int sy)
        {
            // Maps the pixel back into view space with the inverse of the scale and offset used
            // when plotting.
            Matrix a = _parent.ChartArea.View.inverseScreenMatrix;
            float vx = sx*a.Elements[0] + a.Elements[4];
            float vy = a.Elements[5] + sy*a.Elements[3];

            // Surfaces and bars find the hit through their own geometry; the callers treat -1 as
            // no hit.
            if(_parent.ChartGroups[0].ChartType == Chart3DTypeEnum.Surface)
            {
                return _parent.ChartArea.Surfaces.HitTest( vx , vy );
            }
            else if(_parent.ChartGroups[0].ChartType == Chart3DTypeEnum.Bar)
            {
                return _parent.ChartArea.Bars.FaceAt( vx , vy );
            }
            // Other chart types pick the stored point nearest to the pixel by squared view-space
            // distance; with no points index 0 is returned.
            float min = Single.MaxValue;
            int num = 0;
            for( int i = 0; i < _dataset.Points.Length; i++)
            {
                float x = _dataset.Points[i].ScreenX - vx;
                float y = _dataset.Points[i].ScreenY - vy;
                float dist = x*x+y*y;
                if( dist < min)
                {
                    min = dist;
                    num = i;
                }
            }
            return num;
        }
        /// <summary>
        /// Converts the specified screen coordinates to data coordinates. 
        /// Use this method to obtain the data coordinates of a point in the chart based on the position of the mouse The 
        /// method converts the screen position of the mouse into the nearest data coordinates.
        /// </summary>
        /// <param name="sx">x screen coordinate of the point.</param>
        /// <param name="sy">y screen coordinate of the point.</param>
        /// <param name="x">x data coordinate of the point.</param>
        /// <param name="y">y data coordinate of the point.</param>
        /// <param name="z">z data coordinate of the point.</param>
        /// <returns>Returns true if point is in the chart area; false otherwise.</returns>
        public bool CoordToDataCoord( int sx, int sy , ref float x, ref float y , ref float z)
        {
            // Goes through the double overload and narrows the results back to float.
            double dataX = (double) x;
            double dataY = (double) y;
            double dataZ = (double) z;

            bool bn = CoordToDataCoord((int)sx, (int)sy, ref dataX, ref dataY, ref dataZ);
            x = (float) dataX;
            y = (float) dataY;
            z = (float) dataZ;
            return bn;

        }

        /// <summary>
        /// Converts the specified screen coordinates to data coordinates. 
        /// Use this method to obtain the data coordinates of a point in the chart based on the position of the mouse The 
        /// method converts the screen position of the mouse into the nearest data coordinates.
        /// </summary>
        /// <param name="sx">x screen coordinate of the point.</param>
        /// <param name="sy">y screen coordinate of the point.</param>
        /// <param name="x">x data coordinate of the point.</param>
        /// <param name="y">y data coordinate of the point.</param>
        /// <param name="z">z data coordinate of the point.</param>
        /// <returns>Returns true if point is in the chart area; false otherwise.</returns>
        public bool CoordToDataCoord( int sx, int sy , ref double x, ref double y , ref double z)
        {
            // A pixel outside the chart area zeroes the outputs and returns false.
            if(_parent.ChartArea.HitTest(sx, sy) == 0)
            {
                x = 0.0f;
                y = 0.0f;
                z = 0.0f;
                return false;
            }
            // A result of -1 returns false and leaves the outputs as they were.
            int num = CoordToIndex( sx , sy);
            if( num == -1)
                return false;
            if(_parent.ChartGroups[0].ChartType == Chart3DTypeEnum.Bar)
            {
                // For bars the face index is read as a flat grid index, with the row index taken
                // modulo RowCount.
                Chart3DDataSetGrid data = (Chart3DDataSetGrid)_dataset;
                // With RowCount 11, index 25 gives row 3; the column comes from
                // NumericHelpers.Divide of the index by RowCount.
                int num1 = num % data.RowCount;
                int num2 = NumericHelpers.Divide( num, data.RowCount);
                x = data.GetColumnValueInternal( num2 );
                y = data.GetRowValueInternal( num1 );
                z = data.GetValue( num2 , num1);
            }
            else
            {
                // Other chart types return the stored coordinates of the nearest point.
                x = _dataset.Points[ num].X;
                y = _dataset.Points[ num].Y;
                z = _dataset.Points[ num].Z;
            }
            return true;
        }


        /// <summary>
        /// Converts the specified screen coordinates to data indexes. 
        /// Use this method to retrieve the row index and column index of the point data based on the position of the mouse. 
        /// The method converts the screen position of the mouse into the nearest point of the grid, and returns the index of this point.
        /// </summary>
        /// <param name="sx">x screen coordinate to convert.</param>
        /// <param name="sy">y screen coordinate to convert.</param>
        /// <param name="columnIndex">output column index of the nearest point on the grid.</param>
        /// <param name="rowIndex">output row index of the nearest point on the grid.</param>
        /// <returns>Returns true if point is in the chart area; false otherwise.</returns>
        public bool CoordToDataIndex( int sx , int sy , ref int columnIndex, ref int rowIndex)
        {
            if(_parent.ChartArea.HitTest(sx, sy) == 0)
            {
                // Indexes of -1 mark a pixel outside the chart area.
                rowIndex = -1;
                columnIndex = -1;
                return false;
            }
            int num = CoordToIndex(sx , sy);
            if( num == -1)
                return false;
            if(_parent.ChartGroups[0].ChartType == Chart3DTypeEnum.Bar)
            {
                Chart3DDataSetGrid data = (Chart3DDataSetGrid)_dataset;
                rowIndex = num % data.RowCount;
                columnIndex = NumericHelpers.Divide( num, data.RowCount);
            }
            else
            {
                // For point data the two lookups are assigned crosswise, matching the X/Y order
                // GetScatter uses for point data indexes.
                if( Layout == DataLayoutEnum.PointData)
                {
                    columnIndex = _dataset.GetRowByPointIndex( num);
                    rowIndex = _dataset.GetColumnByPointIndex( num);
                }
                else
                {
                    rowIndex = _dataset.GetRowByPointIndex( num);
                    columnIndex = _dataset.GetColumnByPointIndex( num);
                }
            }
            return true;
        }

        /// <summary>
        /// Converts the specified data indices to screen coordinates. Use this method to retrieve the screen coordinates 
        /// of the point data in the chart based on the data indices.
        /// </summary>
        /// <param name="columnIndex">column index of the point data.</param>
        /// <param name="rowIndex">row index of the point data.</param>
        /// <param name="sx">x screen coordinate of the point.</param>
        /// <param name="sy">y screen coordinate of the point.</param>
        /// <returns>Returns true if point is in the chart area; false otherwise.</returns>
        public bool DataIndexToCoord( int columnIndex, int rowIndex, ref int sx, ref int sy)
        {
            // No point, a Rank of -1 or a hole coordinate gives (-1, -1) and false.
            DepthPoint pointInfo = _dataset.GetPoint( columnIndex , rowIndex);
            if( pointInfo == null || pointInfo.Rank == -1 || IsHole( pointInfo))
            {
                sx = -1;
                sy = -1;
                return false;
            }
            // Uses the point's stored view position rather than reprojecting, then applies the
            // scale and offset of the screen matrix.
            Matrix mn = _parent.ChartArea.View.screenMatrix;
            sx = (int) (pointInfo.ScreenX * mn.Elements[0] + mn.Elements[4]);
            sy = (int) (mn.Elements[5] + pointInfo.ScreenY * mn.Elements[3]);
            return _parent.ChartArea.HitTest(sx, sy) != 0;
        }

        private bool IsHole( DepthPoint pointInfo)
        {
            // A hole in Z always counts; X and Y holes count only for point data.
            if( _dataset.IsHole( pointInfo.Z))
                return true;
            if( _dataset.LayoutKind == DataLayoutEnum.PointData)
            {
                if( _dataset.IsHole( pointInfo.X) || _dataset.IsHole( pointInfo.Y))
                    return true;
            }
            return false;
        }
        #endregion

        #region Screen points
        /// <summary>
        /// Gets a two-dimensional array that contains the screen position information for the point/bar using the Z-sorting order. 
        /// The data points in the array are sorted from the furthest object in the back to the nearest object in the front.
        /// </summary>
        /// <remarks>
        /// Each element of the main array holds three elements: the first two elements in the nested array is information of 
        /// bounding rectangle of point/bar, the last element is data index of point/bar.
        /// 
        /// The bounding rectangle of point/bar inlcude the rectangular upper left corner point(X,Y), width and height.
        /// 
        /// The data index is combination of series index and point index in case of ScatterChart. In case of BarChart data index is combination of column index and row index.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Array GetZSortedScreenPoints()
        {
            Array tmp = null;
            // Only scatter and bar charts produce entries; other chart types return null.
            switch (_parent.ChartGroups[0].ChartType)
            {
                case Chart3DTypeEnum.Scatter:
                    tmp = GetScatter();
                    break;

                case Chart3DTypeEnum.Bar:
                    tmp = GetBar();
                    break;
            }
            return tmp;
        }

        private Array GetScatter()
        {
            // No data set or no points gives null rather than an empty array.
            if( _dataset == null || _dataset.Points == null || _dataset.Points.Length == 0)
                return null;
            // One slot per data point; hidden or hole points leave their slot null, so callers
            // must skip null entries.
            Array tmp = Array.CreateInstance(typeof(Point[]), _dataset.Points.Length );

            Hashtable hsIndexSize = null;
            if( _parent.ChartGroups[0].Elevation.DepthCue )
                hsIndexSize = _parent.ChartArea.DepthCueColors;
            for( int i = 0; i < _dataset.Points.Length; i++)
            {
                Point[] a = (Point[])Array.CreateInstance( typeof(Point) , 3);
                DepthPoint pointInfo = _dataset.Points[i];
                
                // A point with a hole in any coordinate is left out.
                bool isCulled = _dataset.IsHole( pointInfo.X) || _dataset.IsHole( pointInfo.Y) || _dataset.IsHole( pointInfo.Z);
                bool isVisible = true;
                // For point data the Rank is used as a series index, and points of hidden or
                // missing series are left out.
                if( Layout == DataLayoutEnum.PointData)
                {
                    if( pointInfo.Rank >= SetPoint.SeriesCollection.Count ||  !SetPoint.SeriesCollection[pointInfo.Rank].Visible)
                        isVisible = false;
                }
                // Both tests are always evaluated because of the non-short-circuit operator; the
                // outcome is the same as with &&.
                if (!isCulled & isVisible)
                {
                    Matrix m2 = _parent.ChartArea.View.screenMatrix;

                    int x = (int) (pointInfo.ScreenX*m2.Elements[0] + m2.Elements[4]);
                    int y = (int) (m2.Elements[5] + pointInfo.ScreenY*m2.Elements[3]);


                    // With depth cueing the symbol size comes from the chart's size table, keyed
                    // by point offset for point data or by Rank otherwise; a missing key gives
                    // size 0. Without depth cueing it comes from the symbol style.
                    int size = 0;
                    if( hsIndexSize != null)
                    {
                        int index;
                        if( SetPoint != null)
                            index = SetPoint.GetPointIndexOffset( pointInfo.Rank, pointInfo.DrawOrder);
                        else
                            index = pointInfo.Rank;
                        object objSize = hsIndexSize[ index];
                        if( objSize != null)
                            size = (int)objSize;
                    }
                    else
                    {
                        size = _dataset.GetSStyleByHash( pointInfo.Rank).Size;
                    }
                   
                    // Centres the box on the point using integer halving; at (100, 50) with size 7
                    // the corner is (97, 47) and the box is 7x7.
                    a[0].X = x - size/2;
                    a[0].Y = y - size/2;
                    a[1].X = size;
                    a[1].Y = size;

                    // The third entry holds the data index: the two point-index lookups for point
                    // data, or the Rank split into column and row for grids.
                    if( Layout == DataLayoutEnum.PointData)
                    {
                        a[2].Y = _dataset.GetColumnByPointIndex( i );
                        a[2].X = _dataset.GetRowByPointIndex( i );
                    }
                    else
                    {
                        a[2]=  IndectToDataIndect(pointInfo.Rank);
                    }

                    // Keeps the point's original slot so positions match the data set's point
                    // order.
                    tmp.SetValue(a , i);
                }
            }
            return tmp;
        }

        private Point PFtoP( PointF pFrom)
        {
            Matrix mn = _parent.ChartArea.View.screenMatrix;

            // Same scale-and-offset mapping from view space to pixels used by the other
            // conversions.
            int x = (int) (pFrom.X* mn.Elements[0] + mn.Elements[4]);
            int y = (int) (mn.Elements[5] + pFrom.Y* mn.Elements[3]);

            return new Point(x,y);
        }
        /// <summary>
        /// Splits a flat grid index into column (NumericHelpers.Divide by CountY) and row (index
        /// modulo CountY); with CountY 11, index 25 gives row 3. Non-grid data sets get (-1, -1).
        /// </summary>
        private Point IndectToDataIndect( int pointIndex)
        {
            int columnIndex = -1;
            int rowIndex = -1;
            if (_dataset is Chart3DDataSetGrid)
            {
                Chart3DDataSetGrid data = (Chart3DDataSetGrid)_dataset;
                columnIndex = NumericHelpers.Divide( pointIndex, data.CountY);
                rowIndex = pointIndex%data.CountY;
            }
            return new Point( columnIndex, rowIndex);
        }
        private Array GetBar()
        {
            Array tmp = null;
            Chart3DElevation ev = _parent.ChartGroups.Group0.Elevation;
            Chart3DContour ct = _parent.ChartGroups.Group0.Contour;

            // Bars drawn with none of mesh, shading, contour or zones give no screen points.
            if(!ev.IsMeshed && !ev.IsShaded && !ct.IsContoured && !ct.IsZoned)
            {
                return null;
            }

            PolygonFace[] ba = _parent.ChartArea.Bars.Faces;
            int k;
            if(ba != null)
            {
                k = _parent.ChartArea.Bars.FaceCount;
                tmp = Array.CreateInstance(typeof(Point[]), k );

                for(int i = 0; i < k; i++)
                {
                    // Faces whose depth is Single.MaxValue are skipped and leave a null slot.
                    if(ba[i].Depth != Single.MaxValue)
                    {
                        Point[] a = (Point[])Array.CreateInstance( typeof(Point) , 5);
                        for(  int j = 0; j < 4; j++)
                        {
                            a[j] = PFtoP( ba[i].Vertices[j]);
                        }
                        // Each entry holds the four face corners in pixels followed by the face's
                        // grid index as a column and row pair.
                        a[4] = IndectToDataIndect( ba[i].PointIndex) ;
                        tmp.SetValue( a , i);
                    }
                }
            }
            return tmp;
        }
        #endregion

        #region Xml format

        /// <summary>
        /// Loads an XML file into a temporary Chart3DData and copies its data set and contour data
        /// into this object.
        /// </summary>
        private void Load( string filename)
        {
            StreamReader sr = File.OpenText( filename);
            string _xmltext = sr.ReadToEnd();
            sr.Close();

            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter( ms);
            sw.Write( _xmltext);
            sw.Flush();

            ms.Seek(0, SeekOrigin.Begin);
            ObjectXmlSerializer c1xs = new ObjectXmlSerializer();
            // Deserializes into a fresh object, so this object is changed only by the two
            // assignments that follow.
            Chart3DData tmp = (Chart3DData)c1xs.Deserialize( ms, this.GetType() );
            sw.Close();
            ms.Close();
            // The data set must be assigned before the contour data, since the ContourData setter
            // checks sizes against the current grid. Reading tmp.ContourData also applies any
            // contour values tmp holds in string form.
            Set = tmp.Set;
            ContourData = tmp.ContourData;
        }

        private void Save( string filename)
        {
            MemoryStream ms = new MemoryStream();
            ObjectXmlSerializer c1xs = new ObjectXmlSerializer();
            // Indented XML with two-space indents makes the saved file readable.
            c1xs.Formatting = Formatting.Indented;
            c1xs.Indentation = 2;

            XmlTextWriter xw;
            string _xmltext = "";
            // Serializes this whole object, data set and contour data included, into the memory
            // stream and returns the writer used.
            c1xs.SerializeToStreamWithWriter( ms, this , null, out xw);
            ms.Seek(0, SeekOrigin.Begin);
  
            StreamReader sr = new StreamReader(ms);
            _xmltext = sr.ReadToEnd();
            sr.Close();
            // The writer is closed only after the text has been read out of the stream.
            xw.Close();

            StreamWriter _writer = File.CreateText( filename);
            _writer.Write( _xmltext);
            _writer.Close();

        }

        #endregion

        /// <summary>
        /// Loads a dataset from the specified file.
        /// Support C1Chart Format and C1Chart3D Format.
        /// </summary>
        /// <param name="filename">Name of the file in the disk.</param>
        /// <exception cref="IOException">Reports the result of an attempt to load data which do not valid data format.</exception>
        public void LoadDataFromFile( string filename)
        {
            // The ".dat" test is case-sensitive, so "DATA.DAT" is loaded as XML.
            if( Path.GetExtension( filename) == ".dat")
                LoadDataFromFile( filename, DataFormatEnum.Chart7);
            else
                LoadDataFromFile( filename, DataFormatEnum.Xml);
        }


 
        /// <summary>
        /// Loads a dataset from the specified file in data file format.
        /// </summary>
        /// <param name="filename">Name of the file in the disk.</param>
        /// <param name="dataFormat">Format of data file.</param>
        /// <exception cref="IOException">Reports the result of an attempt to load data which do not valid data format.</exception>
        public void LoadDataFromFile( string filename, DataFormatEnum dataFormat)
        {
            if(dataFormat == DataFormatEnum.Chart7)
            {
                Chart3DDataSet dataset = null; 
                // Throws IOException for an unknown layout keyword.
                dataset = DataFileSerializer.LoadDataSet( filename );
                if( dataset != null)
                {
                    Set = dataset;
                    // Drops contour data from the previous set for grid layouts; for point data
                    // the ContourData setter ignores the call.
                    ContourData = null;
                }
            }
            else
            {
                Load( filename);
            }
        }

        /// <summary>
        /// Saves the data set to a file.
        /// Support C1Chart Format and C1Chart3D Format.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        public void SaveDataToFile( string filename)
        {
            // Same case-sensitive extension rule as loading: only ".dat" selects the text format.
            if( Path.GetExtension( filename) == ".dat")
                SaveDataToFile( filename, DataFormatEnum.Chart7);
            else
                SaveDataToFile( filename, DataFormatEnum.Xml); 
        }


        /// <summary>
        /// Saves the data set to a file with data file format.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <param name="dataFormat">Format of data file.</param>
        public void SaveDataToFile( string filename, DataFormatEnum dataFormat)
        {
            // Writes the current data set only; contour data is not part of the text format.
            if(dataFormat == DataFormatEnum.Chart7)
            {
                DataFileSerializer.SaveToFile( Set , filename );
            }
            else
            {
                Save( filename);
            }
        }

        #region helpers methods

        internal static string FloatArrayToString( float[] floatArray)
        {
            // Joins the values with single spaces, passing the "r" round-trip format so they read
            // back unchanged.
            return NumericHelpers.JoinValues( floatArray, ' ', "r");
        }
        internal static string DoubleArrayToString( double[] floatArray)
        {
            return NumericHelpers.JoinValues( floatArray, ' ', "r");
        }

        internal static float[] StringToFloatArray( string txt)
        {
            return NumericHelpers.SplitFloats( txt, ' ');
        }
        /// <summary>
        /// Inverse of DoubleArrayToString, splitting on single spaces; used for the values stored
        /// by the ContourDataString setter.
        /// </summary>
        internal static double[] StringToDoubleArray( string txt)
        {
            return NumericHelpers.SplitDoubles( txt, ' ');
        }

        #endregion
    }

}
