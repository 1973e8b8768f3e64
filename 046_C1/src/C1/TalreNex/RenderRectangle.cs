/*
 * Defines the rectangle shape props and the rectangle and ellipse render objects built on them.
 * RectangleProps holds X, Y, Width and Height as units, defaulting to Unit.Empty for position and
 * SelfWidth/SelfHeight for size. It checks each assigned unit's type and reads and writes the four
 * values under tags 1001-1004. RenderRectangle's sized constructors chain back to the
 * document-only one: size goes on the props, then stroke, then fill colour or brush on Style.
 * RenderEllipse reuses all of this and overrides only CreateSame.
 */
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace C1.TalreNex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;

	/// <summary>
	/// Base props for rectangle-like shapes; EllipsePartProps and ArcProps extend it with more
	/// fields and tags.
	/// </summary>
	internal class RectangleProps : ShapeProps
	{
		/// <summary>
		/// The props' own bounds, separate members from the render object's X, Y, Width and Height.
		/// </summary>
		[XmlAttribute("X")]
		private Unit _x;
		[XmlAttribute("Y")]
		private Unit _y;
		[XmlAttribute("Width")]
		private Unit _width;
		[XmlAttribute("Height")]
		private Unit _height;

		/// <summary>
		/// The deserialize switch repeats these four numbers as literals, so the constants and the
		/// cases must stay in step.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int XTagId = 1001;
		private const int NSID_Y = 1002;
		private const int NSID_Width = 1003;
		private const int NSID_Height = 1004;
		/// <summary>
		/// The constructor starts from these defaults, and the serializer compares each field
		/// against them.
		/// </summary>
		private static readonly Unit Default_X = Unit.Empty;
		private static readonly Unit Default_Y = Unit.Empty;
		private static readonly Unit Default_Width = new Unit(LengthRef.Predefined.SelfWidth);
		private static readonly Unit Default_Height = new Unit(LengthRef.Predefined.SelfHeight);
		/// <summary>
		/// Coordinate types that every setter accepts; the field is protected and static, so all
		/// subclasses share one array.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected static Type[] AllowedUnitTypes = new Type[3]
		{
			typeof (LengthAbs),
			typeof (LengthRef),
			typeof (LengthExp)
		};

		public RectangleProps()
		{
			// A fresh object holds exactly the values the serializer is given as defaults.
			_x = Default_X;
			_y = Default_Y;
			_width = Default_Width;
			_height = Default_Height;
		}

		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);
			// Base state goes first, then each bound, compared against its default.
			writer.WriteSerializableFieldIfChanged<Unit>(RectangleProps.XTagId, this._x, RectangleProps.Default_X);
			writer.WriteSerializableFieldIfChanged<Unit>(RectangleProps.NSID_Y, this._y, RectangleProps.Default_Y);
			writer.WriteSerializableFieldIfChanged<Unit>(RectangleProps.NSID_Width, this._width, RectangleProps.Default_Width);
			writer.WriteSerializableFieldIfChanged<Unit>(RectangleProps.NSID_Height, this._height, RectangleProps.Default_Height);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			// Cases 1001-1004 match XTagId and NSID_Y, NSID_Width and NSID_Height, and
			// ReadSerializable fills each field by ref. Any other tag goes to ShapeProps.
			switch (reader.Position)
			{
				case 1001:
					reader.ReadSerializable<Unit>(ref this._x);
					break;
				case 1002:
					reader.ReadSerializable<Unit>(ref this._y);
					break;
				case 1003:
					reader.ReadSerializable<Unit>(ref this._width);
					break;
				case 1004:
					reader.ReadSerializable<Unit>(ref this._height);
					break;
				default:
					base.NS_DeserializeProp(reader);
					break;
			}
		}

		public override void AssignFrom(ShapeProps another)
		{
			base.AssignFrom(another);
			RectangleProps anotherEx = another as RectangleProps;
			// Bounds are copied only from another RectangleProps or a subclass of it; otherwise
			// only the base state is copied.
			if (anotherEx != null)
			{
				_x = anotherEx._x;
				_y = anotherEx._y;
				_width = anotherEx._width;
				_height = anotherEx._height;
			}
		}

		/// <summary>Left postion of the rectangle.</summary>
		public Unit X
		{
			get
			{
				return _x;
			}
			set
			{
				// Each setter rejects unit types outside AllowedUnitTypes before storing; the
				// other three setters below follow the same rule.
				CheckCoordinateType(value.AsUnit, AllowedUnitTypes);
				_x = value;
			}
		}

		/// <summary>Top postion of the rectangle.</summary>
		public Unit Y
		{
			get
			{
				return _y;
			}
			set
			{
				CheckCoordinateType(value.AsUnit, AllowedUnitTypes);
				_y = value;
			}
		}

		/// <summary>Width of the rectangle.</summary>
		public Unit Width
		{
			get
			{
				return _width;
			}
			set
			{
				CheckCoordinateType(value.AsUnit, AllowedUnitTypes);
				_width = value;
			}
		}

		/// <summary>Height of the rectangle.</summary>
		public Unit Height
		{
			get
			{
				return _height;
			}
			set
			{
				CheckCoordinateType(value.AsUnit, AllowedUnitTypes);
				_height = value;
			}
		}
	}

	/// <summary>Draws a rectangle and fills its interior.</summary>
	/// <remarks>
	/// A <see cref="T:C1.TalreNex.RenderRectangle" /> object is a stroked and/or filled rectangle.
	/// Stroked shapes are created with a pen, and filled shapes use brushes.
	/// For more information about pens and brushes, read <see cref="LineDef" /> class and <see cref="T:System.Drawing.Brush" /> class.
	/// </remarks>
	internal class RenderRectangle : RenderShapeBase
	{
		
		#region Constructors

		/// <summary>
		/// Every overload without a document passes null to the matching doc overload.
		/// </summary>
		public RenderRectangle() : this((C1PrintDocument)null)
		{
		}

		public RenderRectangle(Unit width, Unit height)
			: this((C1PrintDocument)null, width, height)
		{
		}

		public RenderRectangle(Unit width, Unit height, LineDef stroke)
			: this((C1PrintDocument)null, width, height, stroke)
		{
		}

		public RenderRectangle(Unit width, Unit height, LineDef stroke, Color brush)
			: this((C1PrintDocument)null, width, height, stroke, brush)
		{
		}

		public RenderRectangle(Unit width, Unit height, LineDef stroke, Brush brush)
			: this((C1PrintDocument)null, width, height, stroke, brush)
		{
		}


		public RenderRectangle(Unit x, Unit y, Unit width, Unit height)
			: this((C1PrintDocument)null, x, y, width, height)
		{
		}

		public RenderRectangle(Unit x, Unit y, Unit width, Unit height, LineDef stroke)
			: this((C1PrintDocument)null, x, y, width, height, stroke)
		{
		}

		public RenderRectangle(Unit x, Unit y, Unit width, Unit height, LineDef stroke, Color brush)
			: this((C1PrintDocument)null, x, y, width, height, stroke, brush)
		{
		}

		public RenderRectangle(Unit x, Unit y, Unit width, Unit height, LineDef stroke, Brush brush)
			: this((C1PrintDocument)null, x, y, width, height, stroke, brush)
		{
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc) : base(doc)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc, Unit width, Unit height) : this(doc)
		{
			// Width and Height go on the props after this(doc), not on the render object's own
			// Width and Height. Every sized overload passes through here.
			this.RectangleDetails.Width = width;
			this.RectangleDetails.Height = height;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc, Unit width, Unit height, LineDef stroke) : this(doc, width, height)
		{
			// The stroke is stored on Style as given, with no null check.
			this.Style.ShapeLine = stroke;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc, Unit width, Unit height, LineDef stroke, Color brush)
			: this(doc, width, height, stroke)
		{
			// The colour and brush overloads both route through the stroke overload, so the stroke
			// is set before the fill.
			this.Style.ShapeFillColor = brush;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc, Unit width, Unit height, LineDef stroke, Brush brush)
			: this(doc, width, height, stroke)
		{
			this.Style.ShapeFillBrush = brush;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height) : this(doc, width, height)
		{
			// This overload chains through the size overload, so Width and Height are assigned
			// there and again below, with X and Y set in between.
			this.RectangleDetails.X = x;
			this.RectangleDetails.Y = y;
			this.RectangleDetails.Width = width;
			this.RectangleDetails.Height = height;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, LineDef stroke)
			: this(doc, x, y, width, height)
		{
			this.Style.ShapeLine = stroke;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, LineDef stroke, Color brush)
			: this(doc, x, y, width, height, stroke)
		{
			this.Style.ShapeFillColor = brush;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRectangle(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, LineDef stroke, Brush brush)
			: this(doc, x, y, width, height, stroke)
		{
			this.Style.ShapeFillBrush = brush;
		}
		#endregion




		/// <summary>Creates a copy of the current shape object.</summary>
		/// <returns>A copy of the current shape object.</returns>
		protected override RenderObject CreateSame()
		{
			// Returns a new, empty RenderRectangle on the same document; this method itself copies
			// none of the bounds.
			return (RenderObject)new RenderRectangle(this.Document);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override ShapeProps CreateProps()
		{
			// Plain rectangles and ellipses get RectangleProps; RenderArc, RenderPie and the line
			// shapes override this to supply other props types.
			return new RectangleProps();
		}

		/// <summary>Gets a object that contains the shape properties.</summary>
		/// <returns>An object of <see cref="T:C1.TalreNex.RectangleProps" /> that contains the shape properties.</returns>
		public RectangleProps RectangleDetails
		{
			get
			{
				// The cast throws if a subclass's CreateProps returns another type. RenderArc and
				// RenderPie hide this property with typed views of the same object.
				return (RectangleProps)base.Props;
			}
		}
	}

	/// <summary>Draws an ellipse and fills its interior.</summary>
	/// <remarks>
	/// A <see cref="T:C1.TalreNex.RenderEllipse" /> object is a stroked and/or filled ellipse.
	/// Stroked shapes are created with a pen, and filled shapes use brushes.
	/// For more information about pens and brushes, read <see cref="LineDef" /> class and <see cref="T:System.Drawing.Brush" /> class.
	/// </remarks>
	internal class RenderEllipse : RenderRectangle
	{

		#region Constructors

		/// <summary>
		/// RenderEllipse adds no fields and does not override CreateProps, so an ellipse carries
		/// plain RectangleProps. Each of its constructors forwards straight to the RenderRectangle
		/// overload with the same parameters.
		/// </summary>
		public RenderEllipse() : this((C1PrintDocument)null)
		{
		}

		public RenderEllipse(Unit width, Unit height)
			: this((C1PrintDocument)null, width, height)
		{
		}

		public RenderEllipse(Unit width, Unit height, LineDef stroke)
			: this((C1PrintDocument)null, width, height, stroke)
		{
		}

		public RenderEllipse(Unit width, Unit height, LineDef stroke, Color brush)
			: this((C1PrintDocument)null, width, height, stroke, brush)
		{
		}

		public RenderEllipse(Unit width, Unit height, LineDef stroke, Brush brush)
			: this((C1PrintDocument)null, width, height, stroke, brush)
		{
		}

		
		public RenderEllipse(Unit x, Unit y, Unit width, Unit height) : this((C1PrintDocument)null, x, y, width, height)
		{
		}

		public RenderEllipse(Unit x, Unit y, Unit width, Unit height, LineDef stroke)
			: this((C1PrintDocument)null, x, y, width, height, stroke)
		{
		}

		public RenderEllipse(Unit x, Unit y, Unit width, Unit height, LineDef stroke, Color brush)
			: this((C1PrintDocument)null, x, y, width, height, stroke, brush)
		{
		}

		public RenderEllipse(Unit x, Unit y, Unit width, Unit height, LineDef stroke, Brush brush)
			: this((C1PrintDocument)null, x, y, width, height, stroke, brush)
		{
		}




		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc) : base(doc)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc, Unit width, Unit height) : base(doc, width, height)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc, Unit width, Unit height, LineDef stroke) : base(doc, width, height, stroke)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc, Unit width, Unit height, LineDef stroke, Color brush)
			: base(doc, width, height, stroke, brush)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc, Unit width, Unit height, LineDef stroke, Brush brush)
			: base(doc, width, height, stroke, brush)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height) : base(doc, x, y, width, height)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, LineDef stroke)
			: base(doc, x, y, width, height, stroke)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, LineDef stroke, Color brush)
			: base(doc, x, y, width, height, stroke, brush)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEllipse(C1PrintDocument doc, Unit x, Unit y, Unit width, Unit height, LineDef stroke, Brush brush)
			: base(doc, x, y, width, height, stroke, brush)
		{
		}
		#endregion
		
		protected override RenderObject CreateSame()
		{
			// Returns a new, empty RenderEllipse on the same document, so the copy keeps the
			// ellipse type instead of becoming a rectangle.
			return (RenderObject)new RenderEllipse(this.Document);
		}

		/// <summary>Gets a object that contains the shape properties.</summary>
		/// <returns>An object of <see cref="T:C1.TalreNex.RectangleProps" /> that contains the shape properties.</returns>
		public new RectangleProps RectangleDetails
		{
			get
			{
				// Returns the same object as RenderRectangle.RectangleDetails, typed as
				// RectangleProps.
				return base.RectangleDetails;
			}
		}
	}
}
