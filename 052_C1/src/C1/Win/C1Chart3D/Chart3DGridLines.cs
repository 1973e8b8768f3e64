/*
 * Presents the grid-line settings of one Chart3DAxis as an expandable object in the property grid.
 * It keeps no settings of its own: every property reads or writes the bound axis, so the axis must
 * be set before any property is used. Each plane property maps to the grid flag of the other axis
 * lying in that plane. Its setter writes only when the bound axis is one of that plane's two axes.
 */
namespace C1.Win.C1Chart3D
{
    using System.ComponentModel;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Chart3DGridLines
	{
		private Chart3DAxis axis;

		internal Chart3DGridLines(Chart3DAxis axis)
		{
            SetAxis(axis);
		}
		/// <summary>
		/// Rebinds the wrapper to another axis; the properties then reflect that axis with nothing
		/// copied.
		/// </summary>
		internal void SetAxis(Chart3DAxis axis)
		{
			this.axis = axis;
		}
		[LocalizedDescription("Grid line style")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Chart3DLineStyle Style
		{
			get
			{
				return axis.GridStyle;
			}
			set
			{
				axis.GridStyle = value;
			}
		}
		[LocalizedDescription("Gets or sets whether grid lines are to appear on the XY-plane.")]
		public bool IsOnXYPlane
		{
			get
			{
				// For an X axis the other axis in the XY plane is Y, so GridY is used; for a Y
				// axis it is X, so GridX is used.
				if (axis.AxisType == AxisTypeEnum.AxisX)
				{
					return axis.GridY;
				}
				if (axis.AxisType == AxisTypeEnum.AxisY)
				{
					return axis.GridX;
				}
				return axis.GridZ;
			}
			set
			{
				if (axis.AxisType == AxisTypeEnum.AxisX)
				{
					axis.GridY = value;
				}
				if (axis.AxisType == AxisTypeEnum.AxisY)
				{
					axis.GridX = value;
				}
			}
		}
		[LocalizedDescription("Gets or sets whether grid lines are to appear on the XZ-plane.")]
		public bool IsOnXZPlane
		{
			get
			{
				// For an X axis the XZ plane's other axis is Z, giving GridZ; for a Z axis it is
				// X, giving GridX.
				if (axis.AxisType == AxisTypeEnum.AxisX)
				{
					return axis.GridZ;
				}
				if (axis.AxisType == AxisTypeEnum.AxisZ)
				{
					return axis.GridX;
				}
				return axis.GridY;
			}
			set
			{
				if (axis.AxisType == AxisTypeEnum.AxisX)
				{
					axis.GridZ = value;
				}
				if (axis.AxisType == AxisTypeEnum.AxisZ)
				{
					axis.GridX = value;
				}
			}
		}
		[LocalizedDescription("Gets or sets whether grid lines are to appear on the YZ-plane.")]
		public bool IsOnYZPlane
		{
			get
			{
				// For a Y axis the YZ plane's other axis is Z, giving GridZ; for a Z axis it is Y,
				// giving GridY.
				if (axis.AxisType == AxisTypeEnum.AxisY)
				{
					return axis.GridZ;
				}
				if (axis.AxisType == AxisTypeEnum.AxisZ)
				{
					return axis.GridY;
				}
				return axis.GridX;
			}
			set
			{
				if (axis.AxisType == AxisTypeEnum.AxisY)
				{
					axis.GridZ = value;
				}
				if (axis.AxisType == AxisTypeEnum.AxisZ)
				{
					axis.GridY = value;
				}
			}
		}
	}
}
