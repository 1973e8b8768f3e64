/*
 * Defines line shapes whose endpoints are stored as units relative to the object's own box.
 * LineProps holds two points, defaulting to Unit.Empty on both axes and to SelfWidth/SelfHeight,
 * and checks the unit type of each coordinate set on it. RenderLine's main constructor requires a
 * stroke. When all four coordinates are absolute, it calls ComputeLineLayout to turn them into a
 * box position and size plus box-relative endpoints; otherwise it stores the coordinates
 * unchanged. RenderLineBase gives line-based shapes a typed view of the shared props.
 */
namespace C1.TalreNex
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;

	internal abstract class RenderLineBase : RenderShapeBase
	{
		public RenderLineBase() : this((C1PrintDocument)null)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderLineBase(C1PrintDocument doc) : 
			base(doc)
		{
		}

		public LinePropsBase LineStyleProps
		{
			get
			{
				// The cast throws if a subclass's CreateProps returns something other than a
				// LinePropsBase.
				return  (LinePropsBase)base.Props;
			}
		}
	}


	internal class LineProps : LinePropsBase
	{
		/// <summary>
		/// Shared defaults for a new line, from Empty/Empty to SelfWidth/SelfHeight: the same forms
		/// ComputeLineLayout uses for a box's near and far edges.
		/// </summary>
		private static readonly Unit _x1 = Unit.Empty;
		private static readonly  Unit _y1 = Unit.Empty;
		private static readonly Unit _x2 = new Unit(LengthRef.Predefined.SelfWidth);
		private static readonly  Unit _y2 = new Unit(LengthRef.Predefined.SelfHeight);

		private static Type[] s_validUnitTypes = new Type[3]
		{
			typeof (LengthAbs),
			typeof (LengthRef),
			typeof (LengthExp)
		};

		public LineProps()
		{
			// Exactly two points are created; the Start and End accessors index them as 0 and 1.
			this.Points = new UnitPoint[2]
			{
				new UnitPoint(_x1, _y1),
				new UnitPoint(_x2, _y2)
			};
		}

		public Unit StartX
		{
			get
			{
				return this.Points[0].X;
			}
			set
			{
				// Only LengthAbs, LengthRef and LengthExp coordinates pass the check, and the
				// point changes only after the check returns.
				CheckCoordinateType(value.AsUnit, s_validUnitTypes);
				this.Points[0].X = value;
			}
		}

		public Unit StartY
		{
			get
			{
				return this.Points[0].Y;
			}
			set
			{
				CheckCoordinateType(value.AsUnit, s_validUnitTypes);
				this.Points[0].Y = value;
			}
		}

		public Unit EndX
		{
			get
			{
				return this.Points[1].X;
			}
			set
			{
				CheckCoordinateType(value.AsUnit, s_validUnitTypes);
				this.Points[1].X = value;
			}
		}

		public Unit EndY
		{
			get
			{
				return this.Points[1].Y;
			}
			set
			{
				CheckCoordinateType(value.AsUnit, s_validUnitTypes);
				this.Points[1].Y = value;
			}
		}

	}

	/// <summary>Renders a line on a page.</summary>
	internal class RenderLine : RenderLineBase
	{
		public RenderLine() : this((C1PrintDocument)null)
		{
		}


		public RenderLine(Unit x1, Unit y1, Unit x2, Unit y2, LineDef line) : this((C1PrintDocument)null, x1, y1, x2, y2, line)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderLine(C1PrintDocument doc) : base(doc)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderLine(C1PrintDocument doc, Unit x1, Unit y1, Unit x2, Unit y2, LineDef line) : this(doc)
		{
			// The stroke is mandatory because, for vertical and horizontal lines, its width
			// becomes the box's thickness.
			if (line == null)
			{
				throw new ArgumentNullException("shapeLine");
			}
			// The layout needs all four coordinates absolute so they can be cast to LengthAbs and
			// compared. With any relative or expression coordinate, the points are kept raw and
			// the object's box is left as it was.
			if (x1.IsAbs && x2.IsAbs && (y1.IsAbs && y2.IsAbs))
			{
				Unit x;
				Unit y;
				Unit width;
				Unit height;
				Unit startX;
				Unit startY;
				Unit endX;
				Unit endY;
				RenderLine.ComputeLineLayout(doc, this.Style, x1, y1, x2, y2, line, out x, out y, out width, out height, out startX, out startY, out endX, out endY);
				this.X = x;
				this.Y = y;
				this.Width = width;
				this.Height = height;
				this.LineDetails.StartX = startX;
				this.LineDetails.StartY = startY;
				this.LineDetails.EndX = endX;
				this.LineDetails.EndY = endY;
			}
			else
			{
				this.LineDetails.StartX = x1;
				this.LineDetails.StartY = y1;
				this.LineDetails.EndX = x2;
				this.LineDetails.EndY = y2;
			}
			// The stroke is applied after the geometry, in both branches.
			this.Style.ShapeLine = line;
		}
		internal static void ComputeLineLayout(C1PrintDocument doc, Style style, Unit x1, Unit y1, Unit x2, Unit y2, LineDef line, out Unit x, out Unit y, out Unit width, out Unit height, out Unit startX, out Unit startY, out Unit endX, out Unit endY)
		{
			LengthAbs lengthAbs1 = (LengthAbs)x1.AsUnit;
			LengthAbs lengthAbs2 = (LengthAbs)y1.AsUnit;
			LengthAbs lengthAbs3 = (LengthAbs)x2.AsUnit;
			LengthAbs lengthAbs4 = (LengthAbs)y2.AsUnit;
			LengthAbs val1;
			LengthAbs val2;
			// val1 and val2 become the smaller and larger X. A result of -2 is rejected, -1 keeps
			// x1 first, and any other result puts x2 first, which makes no difference for equal
			// values.
			int compareX = lengthAbs1.Compare(lengthAbs3, doc, null);
			switch (compareX)
			{
				case -2:
					throw new ArgumentException();
				case -1:
					val1 = lengthAbs1;
					val2 = lengthAbs3;
					break;
				default:
					val1 = lengthAbs3;
					val2 = lengthAbs1;
					break;
			}
			LengthAbs val3;
			LengthAbs val4;
			// Orders Y the same way into val3 (smaller) and val4 (larger), but without a -2 check.
			int compareY = lengthAbs2.Compare(lengthAbs4, doc, null);
			if (compareY == -1)
			{
				val3 = lengthAbs2;
				val4 = lengthAbs4;
			}
			else
			{
				val4 = lengthAbs2;
				val3 = lengthAbs4;
			}
			// Vertical line: the box is one stroke width wide and shifted left by half of it, so
			// the line runs down the box's centre from top to bottom whatever the input order. A
			// zero-length line, with both compares 0, also lands here.
			if (compareX == 0)
			{
				x = new Unit(string.Format(ConversionHelpers.InvariantNumberFormat, "{0} - ({1}) / 2", (object)val1, (object)line.Width));
				y = new Unit(val3);
				width = new Unit((string)line.Width);
				height = new Unit(string.Format(ConversionHelpers.InvariantNumberFormat, "{0}-({1})", (object)val4, (object)val3));
				startX = new Unit(LengthExp.Predefined.HorzCenter);
				startY = Unit.Empty;
				endX = new Unit(LengthExp.Predefined.HorzCenter);
				endY = new Unit(LengthRef.Predefined.SelfHeight);
			}
			else if (compareY == 0)
			{
				x = new Unit(val1);
				y = new Unit(string.Format(ConversionHelpers.InvariantNumberFormat, "{0} - ({1}) / 2", (object)val3, (object)line.Width));
				width = new Unit(string.Format(ConversionHelpers.InvariantNumberFormat, "{0}-({1})", (object)val2, (object)val1));
				height = new Unit((string)line.Width);
				startX = Unit.Empty;
				startY = new Unit(LengthExp.Predefined.VertCenter);
				endX = new Unit(LengthRef.Predefined.SelfWidth);
				endY = new Unit(LengthExp.Predefined.VertCenter);
			}
			else
			{
				// Diagonal: the box spans min to max on each axis, and each endpoint takes Empty
				// when its coordinate is the minimum, else SelfWidth/SelfHeight. Example: x1=5,
				// y1=1, x2=2, y2=4 gives a box at (2,1) with size expressions 5-(2) and 4-(1). The
				// start is then (SelfWidth, Empty) and the end is (Empty, SelfHeight).
				x = new Unit(val1);
				y = new Unit(val3);
				width = new Unit(string.Format(ConversionHelpers.InvariantNumberFormat, "{0}-({1})", (object)val2, (object)val1));
				height = new Unit(string.Format(ConversionHelpers.InvariantNumberFormat, "{0}-({1})", (object)val4, (object)val3));
				startX = val1.Compare(lengthAbs1, doc, null) == 0 ? Unit.Empty : new Unit(LengthRef.Predefined.SelfWidth);
				startY = val3.Compare(lengthAbs2, doc, null) == 0 ? Unit.Empty : new Unit(LengthRef.Predefined.SelfHeight);
				endX = val1.Compare(lengthAbs3, doc, null) == 0 ? Unit.Empty : new Unit(LengthRef.Predefined.SelfWidth);
				endY = val3.Compare(lengthAbs4, doc, null) == 0 ? Unit.Empty : new Unit(LengthRef.Predefined.SelfHeight);
			}
		}
		protected override RenderObject CreateSame()
		{
			// Returns a new, empty RenderLine on the same document, without copying this object's
			// points.
			return  (RenderObject)new RenderLine(this.Document);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override ShapeProps CreateProps()
		{
			return new LineProps();
		}

		public LineProps LineDetails
		{
			get
			{
				// The cast throws unless the props object is a LineProps, which CreateProps above
				// produces.
				return (LineProps)base.LineStyleProps;
			}
		}


	}
}
