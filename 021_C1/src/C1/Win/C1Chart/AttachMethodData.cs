using System.ComponentModel; // for design time support
using System.ComponentModel.Design; // for design time support
using System.Data; // for design time support
using System.Drawing; // for design time support
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms; // for design time support
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	///		Provides the parameters for the attach method of the label.
	/// </summary>
	[TypeConverter(typeof(AttachMethodData.TypeConverter))]
	public class AttachMethodData
	{
		/// <summary>
		/// Back reference to the owning label so that property setters can trigger a refresh; stays
		/// null for instances made with the public constructor until SetOwner is called.
		/// </summary>
		private ChartLabel2 _label;

		internal void NotifyChanges()
		{
			if (_label != null)
			{
				_label.NotifyChanges();
			}
		}

		/// <summary>
		/// -1 marks every index and coordinate as unset.
		/// </summary>
		private int _groupIndex = -1, _seriesIndex = -1, _pointIndex = -1;
		private double _x = -1, _y = -1;

		/// <summary>
		/// Creates new instance of the <see cref="AttachMethodData"/> class.
		/// </summary>
		public AttachMethodData()
		{
		}

		internal AttachMethodData(ChartLabel2 label)
		{
			_label = label;
		}

		internal void SetOwner(ChartLabel2 label)
		{
			_label = label;
		}

		/// <summary>
		/// Copies values only; the owner reference is left unchanged so the copy keeps notifying
		/// its own label.
		/// </summary>
		internal void CopyFrom(AttachMethodData other)
		{
			this._groupIndex = other._groupIndex;
			this._seriesIndex = other._seriesIndex;
			this._pointIndex = other._pointIndex;

			this._x = other._x;
			this._y = other._y;
		}

		/// <summary>
		/// The index of a group of the data point when the label uses DataIndex attachment, or -1 for child plots.
		/// </summary>
		[LocalizedDescription("Gets or sets the group index of the data point to attach a label when the label specifies DataIndex attachment")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		public int GroupIndex
		{
			// Every setter notifies the owning label, so each single-property change causes a
			// refresh when an owner is set.
			get { return _groupIndex;	}
			set { _groupIndex = value; NotifyChanges(); }
		}

		/// <summary>
		/// The index of a series of the data point when the label uses DataIndex attachment, or -1 for child plots.
		/// </summary>
		[LocalizedDescription("Gets or sets the series index of the data point to attach a label when the label specifies DataIndex attachment")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]

		public int SeriesIndex
		{
			get { return _seriesIndex; }
			set { _seriesIndex = value; NotifyChanges(); }
		}

		/// <summary>
		/// The index of the data point when the label uses DataIndex attachment, or -1 for child plots.
		/// </summary>
		[LocalizedDescription("Gets or sets the point index of the data point to attach a label when the label specifies DataIndex attachment")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]

		public int PointIndex
		{
			get { return _pointIndex; }
			set { _pointIndex = value; NotifyChanges(); }
		}

		/// <summary>
		/// The data or client "X" coordinate when the label uses Coordinate or DataCoordinate attachment methods.
		/// </summary>
		[LocalizedDescription("Gets or sets the X coordinate (data or client) when the label species Coordinate or DataCoordinate attachment")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		public double X
		{
			get { return _x; }
			set { _x = value; NotifyChanges(); }
		}

		/// <summary>
		/// The data or client "Y" coordinate when the label uses Coordinate or DataCoordinate attachment methods.
		/// </summary>
		[LocalizedDescription("Gets or sets the Y coordinate (data or client) when the label species Coordinate or DataCoordinate attachment")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		public double Y
		{
			get { return _y; }
			set { _y = value; NotifyChanges(); }
		}

		/// <summary>
		/// Exact equality on all five values, including the double coordinates. Throws when other
		/// is null.
		/// </summary>
		internal bool IsEqualTo(AttachMethodData other)
		{
			return (other._x == this._x && other._y == this._y
				&& other._pointIndex == this._pointIndex
				&& other._seriesIndex == this._seriesIndex
				&& other._groupIndex == this._groupIndex);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : c1ChartToStringTypeConverter
		{
			/// <summary>
			/// Wraps the string parse in a context object of this type so the base converter builds
			/// an AttachMethodData.
			/// </summary>
			protected override object ObjFromString(object obj, string str)
			{
				object context = this.CreateContextObject(obj, typeof (AttachMethodData));
				return base.ObjFromString(context, str);
			}
		}
	}
}
