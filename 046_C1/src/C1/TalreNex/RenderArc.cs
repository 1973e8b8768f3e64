/*
 * Adds a closed flag to the partial-ellipse shape properties and defines an arc render object that
 * carries them. RenderArc constructors pass size, position, stroke and fill down through
 * RenderEllipse to RenderRectangle. They then store the start and sweep angles on the props
 * object, which CreateProps supplies as ArcProps. ArcProps extends the EllipsePartProps chain in a
 * fixed order. Serialization writes the base fields before its own, deserialization tries its own
 * tag before deferring to the base, and AssignFrom copies base state before the flag.
 */
using System.Xml.Serialization;

namespace C1.TalreNex
{
	using System.ComponentModel;
	using System.Drawing;


	/// <summary>
	/// Property bag for an arc: the inherited bounds and start/sweep angles plus a Closed flag that
	/// starts false. The flag is private, so it changes only through Closed, deserialization and
	/// AssignFrom, and none of these validate it or have side effects.
	/// </summary>
	internal class ArcProps : EllipsePartProps
	{
		[XmlAttribute("Closed")]
		[DefaultValue(false)]
		private bool _closed;

		/// <summary>
		/// Stream tag for the flag. It differs from the 1001-1004 tags of RectangleProps and the
		/// 2001-2002 tags of EllipsePartProps, so the switch chain routes each tag to exactly one
		/// class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ClosedSerialId = 3001;
		internal const bool DefaultClosed = false;

		public ArcProps()
		{
		}

		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);
			// False is passed as the default, matching DefaultClosed and the field's initial
			// value.
			writer.WriteBooleanFieldIfChanged(ArcProps.ClosedSerialId, _closed, false);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			// reader.Position holds the tag of the field being read; any tag this class does not
			// own falls through to EllipsePartProps and on up the chain.
			switch (reader.Position)
			{
				case ClosedSerialId:
					_closed = reader.ReadBoolean();
					break;
				default:
					base.NS_DeserializeProp(reader);
					break;
			}
		}

		public override void AssignFrom(ShapeProps another)
		{
			base.AssignFrom(another);
			ArcProps anotherEx = another as ArcProps;
			// When the source is not an ArcProps, for example a plain EllipsePartProps, only the
			// base fields are copied and this object's flag keeps its current value.
			if (anotherEx != null)
			{
				_closed = anotherEx._closed;
			}
		}

		/// <summary>
		/// Gets or sets the Closed flag.
		/// </summary>
		public bool Closed
		{
			get
			{
				return _closed;
			}
			set
			{
				_closed = value;
			}
		}
	}

	/// <summary>Draws a arc.</summary>
	/// <remarks>
	/// A <see cref="T:C1.TalreNex.RenderArc" /> object is a stroked shape.
	/// Stroked shapes are created with a pen, and filled shapes use brushes.
	/// For more information about pens and brushes, read <see cref="LineDef" /> class and <see cref="T:System.Drawing.Brush" /> class.
	/// </remarks>
	internal class RenderArc : RenderEllipse
	{

		#region Constructors
		/// <summary>
		/// Every overload without a document forwards a null document to the matching doc overload,
		/// which does the work.
		/// </summary>
		public RenderArc() : this((C1PrintDocument)null)
		{
		}

		public RenderArc(Unit width, Unit height, float startAngle, float sweepAngle)
			: this((C1PrintDocument)null, width, height, startAngle, sweepAngle)
		{
		}

		public RenderArc(Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke)
			: this((C1PrintDocument)null, width, height, startAngle, sweepAngle, stroke)
		{
		}

		public RenderArc(Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Color brush)
			: this((C1PrintDocument)null, width, height, startAngle, sweepAngle, stroke, brush)
		{
		}

		public RenderArc(Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Brush brush)
			: this((C1PrintDocument)null, width, height, startAngle, sweepAngle, stroke, brush)
		{
		}


		public RenderArc(Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle) : this((C1PrintDocument)null, x, y, width, height, startAngle, sweepAngle)
		{
		}

		public RenderArc(Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke)
			: this((C1PrintDocument)null, x, y, width, height, startAngle, sweepAngle, stroke)
		{
		}

		public RenderArc(Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Color brush)
			: this((C1PrintDocument)null, x, y, width, height, startAngle, sweepAngle, stroke, brush)
		{
		}

		public RenderArc(Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Brush brush)
			: this((C1PrintDocument)null, x, y, width, height, startAngle, sweepAngle, stroke, brush)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc) : base(doc)
		{
		}

		/// <summary>
		/// The base constructor runs first and sets the size; the angles are then written onto the
		/// same props object. They are stored as given with no range check, and overloads that omit
		/// them leave 0 and 360.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc, Unit width, Unit height, float startAngle, float sweepAngle) : base(doc, width, height)
		{
			((EllipsePartProps)this.RectangleDetails).StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke) : base(doc, width, height, stroke)
		{
			((EllipsePartProps)this.RectangleDetails).StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Color brush)
			: base(doc, width, height, stroke, brush)
		{
			((EllipsePartProps)this.RectangleDetails).StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Brush brush)
			: base(doc, width, height, stroke, brush)
		{
			((EllipsePartProps)this.RectangleDetails).StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle)
			: base(doc, x, y, width, height)
		{
			((EllipsePartProps)this.RectangleDetails).StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke)
			: base(doc, x, y, width, height, stroke)
		{
			((EllipsePartProps)this.RectangleDetails).StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Color brush)
			: base(doc, x, y, width, height, stroke, brush)
		{
			((EllipsePartProps)this.RectangleDetails).StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArc(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Brush brush)
			: base(doc, x, y, width, height, stroke, brush)
		{
			((EllipsePartProps)this.RectangleDetails).StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}
		#endregion

		/// <summary>
		/// Returns a new, empty RenderArc on the same document; this method itself copies none of
		/// this object's angles or props.
		/// </summary>
		protected override RenderObject CreateSame()
		{
			return (RenderObject)new RenderArc(this.Document);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override ShapeProps CreateProps()
		{
			// Supplying ArcProps gives the props object the closed flag and angles, and
			// RectangleDetails below depends on this type.
			return new ArcProps();
		}

		/// <summary>Gets a object that contains the shape properties.</summary>
		/// <returns>An object of <see cref="T:C1.TalreNex.ArcProps" /> that contains the shape properties.</returns>
		public new ArcProps RectangleDetails
		{
			get
			{
				// The cast throws InvalidCastException unless the props object is an ArcProps.
				// Because of the new modifier, callers holding a RenderEllipse or RenderRectangle
				// reference get the same object typed as RectangleProps.
				return (ArcProps)base.RectangleDetails;
			}
		}
	}
}
