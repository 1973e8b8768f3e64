/*
 * Defines the start and sweep angles shared by partial-ellipse shapes, and a pie render object
 * that uses them. EllipsePartProps adds the two angles, defaulting to 0 and 360, on top of the
 * RectangleProps bounds. It writes each angle to the native stream with its default passed for
 * comparison, reads the angles back by tag, and defers every other tag to RectangleProps.
 * RenderPie forwards sizing, stroke and fill to RenderEllipse, then stores the angles on the
 * EllipsePartProps that its CreateProps supplies. ArcProps derives from EllipsePartProps, so arcs
 * share this angle handling.
 */
using System.Xml.Serialization;

namespace C1.TalreNex
{
	using System.ComponentModel;
	using System.Drawing;

	internal class EllipsePartProps : RectangleProps
	{

		#region Summary
		/// <summary>
		/// The serializer below passes the equal literals 0 and 360, and _sweepAngle's initializer
		/// is 360; all three places must agree on the defaults.
		/// </summary>
		internal const float DefaultStartAngle = 0f;
		internal const float DefaultSweepAngle = 360f;

		[XmlAttribute("StartAngle")]
		[DefaultValue(0.0f)]
		private float _startAngle;
		/// <summary>
		/// The sweep starts at 360 through the initializer, while the start angle relies on the
		/// float default of 0.
		/// </summary>
		[XmlAttribute("SweepAngle")]
		[DefaultValue(360f)]
		private float _sweepAngle = 360f;

		/// <summary>
		/// Tags 2001 and 2002 lie between RectangleProps' 1001-1004 and ArcProps' 3001.
		/// PolygonProps also uses 2001 without a clash, because it derives from LinePropsBase, not
		/// from this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int StartAngleSerialId = 2001;
		private const int NSID_SweepAngle = 2002;

		#endregion

		public EllipsePartProps()
		{
		}

		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);
			// Base fields go first, then each angle, compared with its default.
			writer.WriteSingleFieldIfChanged(EllipsePartProps.StartAngleSerialId, this._startAngle, 0.0f);
			writer.WriteSingleFieldIfChanged(EllipsePartProps.NSID_SweepAngle, this._sweepAngle, 360f);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			// ReadSingle sets the angles directly for tags 2001 and 2002. ArcProps sends the tags
			// it does not own here, and from here they go on to RectangleProps.
			switch (reader.Position)
			{
				case StartAngleSerialId:
					_startAngle = reader.ReadSingle();
					break;
				case NSID_SweepAngle:
					_sweepAngle = reader.ReadSingle();
					break;
				default:
					base.NS_DeserializeProp(reader);
					break;
			}
		}

		public override void AssignFrom(ShapeProps another)
		{
			base.AssignFrom(another);
			// Angles are copied only from another EllipsePartProps, including an ArcProps. From a
			// plain RectangleProps only the bounds are copied, and the angles here stay unchanged.
			EllipsePartProps anotherEx = another as EllipsePartProps;
			if (anotherEx != null)
			{
				_startAngle = anotherEx._startAngle;
				_sweepAngle = anotherEx._sweepAngle;
			}
		}

		/// <summary>
		/// Any float is accepted, with no normalisation or range check.
		/// </summary>
		public float StartAngle
		{
			get
			{
				return _startAngle;
			}
			set
			{
				_startAngle = value;
			}
		}

		/// <summary>
		/// Gets or sets the sweep angle.
		/// </summary>
		public float SweepAngle
		{
			get
			{
				return _sweepAngle;
			}
			set
			{
				_sweepAngle = value;
			}
		}
	}

	/// <summary>Draws a pie and fills its interior.</summary>
	/// <remarks>
	/// A <see cref="T:C1.TalreNex.RenderPie" /> object is a stroked and/or filled pie.
	/// Stroked shapes are created with a pen, and filled shapes use brushes.
	/// For more information about pens and brushes, read <see cref="LineDef" /> class and <see cref="T:System.Drawing.Brush" /> class.
	/// </remarks>
	internal class RenderPie : RenderEllipse
	{

		#region Constructors

		/// <summary>
		/// Every overload without a document forwards a null one to the matching doc overload.
		/// </summary>
		public RenderPie() : this((C1PrintDocument)null)
		{
		}

		public RenderPie(Unit width, Unit height, float startAngle, float sweepAngle)
			: this((C1PrintDocument)null, width, height, startAngle, sweepAngle)
		{
		}

		public RenderPie(Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke)
			: this((C1PrintDocument)null, width, height, startAngle, sweepAngle, stroke)
		{
		}

		public RenderPie(Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Color brush)
			: this((C1PrintDocument)null, width, height, startAngle, sweepAngle, stroke, brush)
		{
		}

		public RenderPie(Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Brush brush)
			: this((C1PrintDocument)null, width, height, startAngle, sweepAngle, stroke, brush)
		{
		}


		public RenderPie(Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle) : this((C1PrintDocument)null, x, y, width, height, startAngle, sweepAngle)
		{
		}

		public RenderPie(Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke)
			: this((C1PrintDocument)null, x, y, width, height, startAngle, sweepAngle, stroke)
		{
		}

		public RenderPie(Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Color brush)
			: this((C1PrintDocument)null, x, y, width, height, startAngle, sweepAngle, stroke, brush)
		{
		}

		public RenderPie(Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Brush brush)
			: this((C1PrintDocument)null, x, y, width, height, startAngle, sweepAngle, stroke, brush)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc) : base(doc)
		{
		}

		/// <summary>
		/// The angles are set after the base constructor has sized the props. RectangleDetails is
		/// typed as EllipsePartProps here, so no cast is needed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc, Unit width, Unit height, float startAngle, float sweepAngle) : base(doc, width, height)
		{
			this.RectangleDetails.StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke) : base(doc, width, height, stroke)
		{
			this.RectangleDetails.StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Color brush)
			: base(doc, width, height, stroke, brush)
		{
			this.RectangleDetails.StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Brush brush)
			: base(doc, width, height, stroke, brush)
		{
			this.RectangleDetails.StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle)
			: base(doc, x, y, width, height)
		{
			this.RectangleDetails.StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke)
			: base(doc, x, y, width, height, stroke)
		{
			this.RectangleDetails.StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Color brush)
			: base(doc, x, y, width, height, stroke, brush)
		{
			this.RectangleDetails.StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPie(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, float startAngle, float sweepAngle, LineDef stroke, Brush brush)
			: base(doc, x, y, width, height, stroke, brush)
		{
			this.RectangleDetails.StartAngle = startAngle;
			this.RectangleDetails.SweepAngle = sweepAngle;
		}

		#endregion


		protected override RenderObject CreateSame()
		{
			// Returns a new, empty RenderPie on the same document; this method does not copy the
			// angles.
			return (RenderObject)new RenderPie(this.Document);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override ShapeProps CreateProps()
		{
			// Supplies EllipsePartProps instead of the RectangleProps that RenderRectangle
			// creates, which is what gives the pie its angles.
			return new EllipsePartProps();
		}

		public new EllipsePartProps RectangleDetails
		{
			get
			{
				// The cast throws unless the props object is an EllipsePartProps or a subclass of
				// it.
				return (EllipsePartProps)base.RectangleDetails;
			}
		}
	}
}
