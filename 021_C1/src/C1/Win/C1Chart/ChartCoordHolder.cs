using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// A coordinate container class for containing zero or more coordinates.
	/// </summary>
    [TypeConverterAttribute(typeof(C1ChartBase.c1ChartTypeConverter))]
	public class ChartCoordHolder
	{
        /// <summary>
        /// All three arrays share this one data object, so X, Y and PointF views always read and
        /// write the same values.
        /// </summary>
        private ChartCoordData _coordData;
        private ChartCoordArray _pointData;
        private ChartCoordArray _xData;
        private ChartCoordArray _yData;
        private ChartGroup _group;

		#region Data
        /// <summary>
        /// The arrays are created with this holder as owner, so the holder must be constructed
        /// before any array is used.
        /// </summary>
        private void Init(ChartGroup group)
        {
            _group = group;
            _coordData = new ChartCoordData(this);
            _pointData = new ChartCoordArray(this, ChartCoordData.CoordKind.PointF);
            _xData = new ChartCoordArray(this, ChartCoordData.CoordKind.X);
            _yData = new ChartCoordArray(this, ChartCoordData.CoordKind.Y);
        }

		/// <summary>
        /// Initializes a new instance of the ChartCoordHolder class.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public ChartCoordHolder()
		{
			Init(null);
		}
        
        /// <summary>
        /// Initializes a new instance of the ChartCoordHolder class for a particular chart group.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ChartCoordHolder(ChartGroup group) 
        {
            Init(group);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void NotifyChanges() 
        {
        }

        /// <summary>
        /// With no group or no chart data there is no common hole, so NaN stands in for it; IsHole
        /// already treats NaN as a hole.
        /// </summary>
        private double DoubleHole
        {
            get
            {
                ChartGroup g = ChartGroup;
                if (g == null || g.ChartData == null )
                    return double.NaN;

                return g.ChartData.Hole;
            }
        }


        
        [ Browsable(false), EditorBrowsable(EditorBrowsableState.Never) ]
        public virtual ChartGroup ChartGroup
        {
            get { return _group; }
            set { _group = value; }
        }


        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public object CoordData
        {
            get { return _coordData; }
        }



        /// <summary>
        /// Gets the number of points in the ChartCoordArray.
        /// </summary>
        [LocalizedDescription("Gets the number of points in the ChartCoordArray.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [LocalizedCategory("Data")]
        public int Length
        {
            // The count is the longer of the X and Y arrays, so a series whose X array is shorter
            // still reports every Y value.
            get
            {
                return _coordData.Count;
            }
        }

        /// <summary>
        /// Gets the ChartCoordArray object for the PointF data values.
        /// </summary>
        [LocalizedDescription("Gets the ChartCoordArray object for the PointF data values.")]
        [LocalizedCategory("Data")]
        public ChartCoordArray PointData
        {
            get
            {
                return _pointData;
            }
        }
        
        /// <summary>
        /// Gets the ChartCoordArray object for the X data values.
        /// </summary>
        [LocalizedCategory("Data")]
        [LocalizedDescription("Gets the ChartCoordArray object for the X data values.")]
        public ChartCoordArray X
        {
            get
            {
                return _xData;
            }
        }

        /// <summary>
        /// Gets the ChartCoordArray object for the Y data values.
        /// </summary>
        [LocalizedCategory("Data")]
        [LocalizedDescription("Gets the ChartCoordArray object for the Y data values.")]
        public ChartCoordArray Y
        {
            get
            {
                return _yData;
            }
        }
        
        /// <summary>
        /// Gets the current data hole value as a double
        /// </summary>
        [LocalizedCategory("Data")]
        [LocalizedDescription("Gets the current data hole value as a double")]
		[Browsable(false)]
        public double Hole
        {
            get
            {
                return DoubleHole;
            }
        }

		/// <summary>
		/// Gets a value indicating whether <paramref name="x"/> is NaN, infinite or the common data hole.
		/// </summary>
        public bool IsHole(double x)
        {
			// A value counts as missing when it is NaN, infinite or equal to the group's hole
			// value.
			return double.IsNaN(x) ||
				double.IsInfinity(x) ||
				x == DoubleHole;
        }
		
		#endregion

        /// <summary>
        /// Gets a string containing a label for this ChartCoordArray.
        /// </summary>
        [Browsable(false)]
        public virtual string Label
        {
            get
            {
                return "";
            }
        }

        internal Form CreateEditorForm()
        {
            DataEditor.Chart2dDataEditor editor = new DataEditor.Chart2dDataEditor();
            DataEditor.ChartCoordTypeEditor.LoadCoordSeriesData(this, editor);
            return editor;
        }
        internal void EditorModify(Form frm)
        {
            DataEditor.Chart2dDataEditor editor = frm as DataEditor.Chart2dDataEditor;
            if (editor != null)
                DataEditor.ChartCoordTypeEditor.SaveCoordSeriesData(this, editor);
            // After the editor saves, the wizard's flag is set so that it can pick up the edited
            // data.
            ChartGroup g = ChartGroup;
            C1Chart c1c = g != null ? g.Chart : null;
            if (c1c != null && c1c.wizard != null)
                c1c.wizard.PendingChanges = true;
        }
	}
}
