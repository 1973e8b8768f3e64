/*
 * Defines a polygon shape whose vertices are a checked array of units, plus a closed flag.
 * PolygonProps starts with no points and checks every coordinate of a new array before storing it.
 * It serializes the flag under its own tag after LinePropsBase's fields. RenderPolygon creates
 * PolygonProps and exposes them through a typed LineStyleProps.
 */
namespace C1.TalreNex
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml.Serialization;

	internal class PolygonProps : LinePropsBase
	{
		[XmlAttribute("Closed")]
		[DefaultValue(false)]
		private bool _closed;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ClosedSerialId = 2001;
		internal const bool DefaultClosed = false;

		private static Type[] s_validUnitTypes = new Type[3]
		{
			typeof (LengthAbs),
			typeof (LengthRef),
			typeof (LengthExp)
		};

		public PolygonProps()
		{
			// When Points is already null, the setter returns early; otherwise it stores null
			// without any check.
			this.Points2 = (UnitPoint[])null;
			_closed = false;
		}


		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);
			writer.WriteBooleanFieldIfChanged(PolygonProps.ClosedSerialId, _closed, false);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			switch (reader.Position)
			{
				case PolygonProps.ClosedSerialId:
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
			PolygonProps anotherEx = another as PolygonProps;
			if (anotherEx != null)
			{
				_closed = anotherEx._closed;
			}
		}

		public UnitPoint[] Points2
		{
			get
			{
				return this.Points;
			}
			set
			{
				// Reference comparison: reassigning the same array skips the checks, so points
				// changed in place are not re-checked.
				if (this.Points == value)
				{
					return;
				}
				if (value != null)
				{
					// Every point is checked before Points is replaced, so a check that throws
					// part-way leaves the previous array in place.
					foreach (UnitPoint unitPoint in value)
					{
						CheckCoordinateType(unitPoint.X.AsUnit, s_validUnitTypes);
						CheckCoordinateType(unitPoint.Y.AsUnit, s_validUnitTypes);
					}
				}
				this.Points = value;
			}
		}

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

	/// <summary>Draws a polygon and fills its interior.</summary>
	/// <remarks>
	/// A <see cref="T:C1.TalreNex.RenderPolygon" /> object is a stroked and/or filled shape.
	/// Stroked shapes are created with a pen, and filled shapes use brushes.
	/// For more information about pens and brushes, read <see cref="LineDef" /> class and <see cref="T:System.Drawing.Brush" /> class.
	/// </remarks>
	internal class RenderPolygon : RenderLineBase
	{
		public RenderPolygon() : this((C1PrintDocument)null)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderPolygon(C1PrintDocument doc) : base(doc)
		{
		}

		protected override RenderObject CreateSame()
		{
			return (RenderObject)new RenderPolygon(this.Document);
		}

		protected override ShapeProps CreateProps()
		{
			return new PolygonProps();
		}

		public new PolygonProps LineStyleProps
		{
			get
			{
				// Hides RenderLineBase.LineStyleProps; the cast throws unless the props object is
				// a PolygonProps.
				return (PolygonProps)base.LineStyleProps;
			}
		}
	}
}
