using System.ComponentModel;

namespace C1.Win.BeldaTor.Util
{
	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum ArcSize
	{
		Small,
		Large
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum CapStyle
	{
		Flat,
		Square,
		Round,
		Triangle
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum EmbeddedFontFormat
	{
		TrueType,
		CFF,
		None
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum FigureBegin
	{
		/// <summary>
		/// The trailing summary comments follow their member, so documentation tools attach them to
		/// the next member.
		/// </summary>
		Filled = 0,			/// <summary>Outline is painted using fill level and pen.</summary>
		Hollow = 1			/// <summary>Outline is painted using background color and pen.</summary>
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum FigureEnd
	{
		Open = 0,					/// <summary>Open outline.</summary>
		Closed = 1					/// <summary>Closed outline, it can be filled.</summary>
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum FillMode
	{
		/// <summary>
		/// Zero is Alternate, matching the default value of GDI+ FillMode.
		/// </summary>
		Alternate = 0,    /// <summary>Use odd even rule when filling area, corresponds in GDI+ to <see cref="System.Drawing.Drawing2D.FillMode.Alternate"/></summary>
		Winding = 1       /// <summary>Use non zero winding rule when filling area, corresponds in GDI+ to <see cref="System.Drawing.Drawing2D.FillMode.Winding"/></summary>
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum LineJoin
	{
		Miter = 0, /// <summary>A joint formed with sharp corners.</summary>
		Bevel = 1, /// <summary>A joint formed with flattened corners.</summary>
		Round = 2, /// <summary>A joint formed with rounded corners.</summary>
		/// <summary>
		/// MiterOrBevel is 3, after the three basic joins.
		/// </summary>
		MiterOrBevel = 3, /// <summary>A joint formed with an intelligent combination of Miter and Bevel joins. If the joint angle (half angle) is closer to 90 degrees, then Miter is pretty much used. See also: C1.Win.Interop.Pen.MiterLimit.</summary>
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum SmoothingMode
	{
		/// <summary>
		/// Negative values are outside the normal range; check for Invalid before converting the
		/// mode.
		/// </summary>
		Invalid = -1,		 /// <summary>Invalid mode, indicates that val attribute was not assigned.</summary>
		/// <summary>
		/// Invalid is -1 so that Default stays at 0 and an unassigned value can be told apart.
		/// </summary>
		Default,			 /// <summary>Default mode, treated as <see cref="SmoothingMode.HighSpeed"/></summary>
		HighSpeed,			 /// <summary>Indicates the use of faster, lower quality drawing of vector objects. Unsupported by <see cref="System.Drawing.Graphics"/></summary>
		HighQuality,         /// <summary>Indicates the use of better quality, but slower drawing of vector objects.</summary>
		None,                /// <summary>Indicates the anti-aliasing is turned off for drawing object edges.</summary>
		AntiAlias            /// <summary>Same as <see cref="SmoothingMode.HighQuality"/></summary>
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum SweepDirection
	{
		CounterClockwise = 0,        /// <summary>Rotation of the ellipse proceeds counterclockwise.</summary>
		Clockwise = 1        /// <summary>Ellipse rotation proceeds clockwise.</summary>
	}

}

namespace C1.Win.BeldaTor
{
	public enum C1FontWeight
	{
		Normal = 400,
		Bold = 700,
	}

	public enum C1FontStyle
	{
		Normal,
		Oblique,
		Italic,
	}

	public enum C1FontStretch
	{
		Normal = 5,
	}

	[System.Flags]
	public enum C1TextDecoration
	{
		None = 0,
		Underline = 1,
		Strikethrough = 2,
	}

	/// <summary>
	/// An image of a document.
	/// </summary>
	public class C1Image
	{
		public C1Image(System.Drawing.Image image)
		{
			Image = image;
		}

		public System.Drawing.Image Image { get; private set; }
	}
}
