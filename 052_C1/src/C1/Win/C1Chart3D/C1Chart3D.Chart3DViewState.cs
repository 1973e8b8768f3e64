/*
 * Holds the camera and scaling settings of a 3D chart view, and matches a state against a fixed
 * table of presets. A state is created empty or through one of two constructors. Each field is
 * read and written through a matching property, and IsSameAs compares all nine values through
 * those properties. GetPresetView walks the Presets table in index order and turns the position of
 * the first match into a View3DEnum value, so the order of the table must follow the order of that
 * enum.
 */
#region Usings

using System.Drawing;

#endregion

namespace C1.Win.C1Chart3D
{
    public class Chart3DViewState
	{
		#region privates

		internal int
			Rotation2 = 45,
			Tilt = 135;

		internal int Elevation = 0;

		internal double Zoom = 2.5,
						 ScaleX = 1;

		/// <summary>
		/// ScaleY and ScaleZ default to zero, while ScaleX, Offset and Spacing default to one; the
		/// presets keep these defaults, so a state only matches a preset if it holds them too.
		/// </summary>
		internal double ScaleY = 0,
					  ScaleZ = 0,
					  Offset = 1,
					  Spacing = 1;
		/// <summary>
		/// Bounds is not set by either constructor and is not compared by IsSameAs, so two states
		/// with different bounds can still match the same preset.
		/// </summary>
		internal RectangleF Bounds = RectangleF.Empty;
		#endregion privates

		#region CTORs

		internal Chart3DViewState()
		{ }

		/// <summary>
		/// Arguments are stored by position: the first goes into Rotation2, the second into
		/// Elevation and the third into Tilt, and the doubles fill Zoom through Spacing in order.
		/// </summary>
		internal Chart3DViewState(int elevation, int x, int rotation,
								double zoom, double scale,
								double x2, double y, double z, double z2)
		{
			Rotation2 = elevation;
			this.Elevation = x;
			Tilt = rotation;

			this.Zoom = zoom;
			this.ScaleX = scale;
			this.ScaleY = x2;
			this.ScaleZ = y;
			this.Offset = z;
			this.Spacing = z2;
		}

        #endregion CTORs

        #region privates

        /// <summary>
        /// Sets only the three angles and Zoom, in the same argument order as the longer
        /// constructor; the scale, offset and spacing fields keep their defaults.
        /// </summary>
        internal Chart3DViewState(int elevation, int x, int rotation, double zoom)
		{
			Rotation2 = elevation;
			this.Elevation = x;
			Tilt = rotation;

			this.Zoom = zoom;
		}

        internal int Rotation
        {
            get
            {
                return Rotation2;
            }
            set
            {
                Rotation2 = value;
            }
        }
        internal int Elevation2
        {
            get
            {
                return Elevation;
            }
            // This setter writes Elevation.
            set
            {
                Elevation = value;
            }
        }
        internal int Tilt2
        {
            get
            {
                return Tilt;
            }
            set
            {
                Tilt = value;
            }
        }
        internal double Zoom2
        {
            get
            {
                return Zoom;
            }
            set
            {
                Zoom = value;
            }
        }
        internal double ScaleX2
        {
            get
            {
                return ScaleX;
            }
            set
            {
                ScaleX = value;
            }
        }
        internal double ScaleY2
        {
            get
            {
                return ScaleY;
            }
            set
            {
                ScaleY = value;
            }
        }
        internal double ScaleZ2
        {
            get
            {
                return ScaleZ;
            }
            set
            {
                ScaleZ = value;
            }
        }
        internal double Offset2
        {
            get
            {
                return Offset;
            }
            set
            {
                Offset = value;
            }
        }
        internal double Spacing2
        {
            get
            {
                return Spacing;
            }
            set
            {
                Spacing = value;
            }
        }

        #endregion privates

        #region Presets

        #region EqualsTo

        /// <summary>
        /// Uses exact equality on the doubles, so a zoom of 2.5000001 does not match 2.5; Bounds is
        /// ignored, and a null argument throws NullReferenceException.
        /// </summary>
        internal bool IsSameAs(Chart3DViewState vehicle)
		{
			return Rotation == vehicle.Rotation && Elevation2 == vehicle.Elevation2 &&
				Tilt2 == vehicle.Tilt2 && Zoom2 == vehicle.Zoom2 && ScaleX2 == vehicle.ScaleX2  &&
				ScaleY2 == vehicle.ScaleY2 && ScaleZ2 == vehicle.ScaleZ2 && Offset2 == vehicle.Offset2 && Spacing2 == vehicle.Spacing2;
		}

		#endregion EqualsTo

		#region List's

		/// <summary>
		/// The array index is cast straight to View3DEnum, so inserting or reordering entries
		/// changes which enum value each preset reports. Entry 0 holds the defaults: rotation 45,
		/// tilt 135, zoom 2.5.
		/// </summary>
		internal static Chart3DViewState[] Presets = new Chart3DViewState[]
		{
			// 0 Custom
			new Chart3DViewState(),
			// 1 Top
			new Chart3DViewState (0, 0, 180, 10e3),
			// 2 Bottom
			new Chart3DViewState (180, 0, 180, 10e3),
			// 3 Right
			new Chart3DViewState (90, 0, 0, 10e3),
			// 4 Left
			new Chart3DViewState (90, 0, 180, 10e3),
			// 5 Back
			new Chart3DViewState (90, 0, 90, 10e3),
			// 6 Front
			new Chart3DViewState (90, 0, 270, 10e3),
			// 7 Isometric
			new Chart3DViewState (60, 0, 60, 1.5),
         };

		/// <summary>
		/// Example: a state built with (90, 0, 0, 10e3) and default scaling fails entries 0 to 2
		/// and matches entry 3, so it returns (View3DEnum)3. A state that matches no entry returns
		/// Custom.
		/// </summary>
		internal static View3DEnum GetPresetView(Chart3DViewState vehicle)
		{
			for (int i = 0; i < Presets.Length; i++)
			{
				// The loop stops at the first match, so if two entries held equal values, the
				// later one would never be reported.
				if (vehicle.IsSameAs(Presets[i]))
					return (View3DEnum)i;
			}
			return View3DEnum.Custom;
		}

		#endregion List's

		#endregion Presets
	}
}
