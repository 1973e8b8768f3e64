/*
 * Captures a GDI+ brush of one of five kinds (solid, hatch, linear gradient, path gradient or
 * texture) as flat fields that can be written as XML attributes, and rebuilds a brush from them.
 * The Brush constructor records the runtime type and copies only that kind's properties.
 * Everything afterwards keys off that recorded type. BrushType turns the type into a name and
 * back, and the ShouldSerialize methods report which stored values belong to the type. The string
 * properties convert arrays, rectangles and points through ConversionHelpers, and BuildBrush
 * reverses the capture with the Build helpers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.ComponentModel;

using C1.Zip;

namespace C1.TalreNex.Serialization
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ClassSerialization(true)]
	internal class C1DBrush
	{
		/// <summary>
		/// Set by the Brush constructor or the BrushType setter and read by every ShouldSerialize
		/// method and by BuildBrush; it has no attribute of its own and travels as the BrushType
		/// string.
		/// </summary>
		private Type _brushType;

		[XmlAttribute("Color")]
		private Color _color;

		[XmlAttribute("HatchStyle")]
		private HatchStyle _hatchStyle;

		[XmlAttribute("ForegroundColor")]
		private Color _foregroundColor;

		[XmlAttribute("BackgroundColor")]
		private Color _backgroundColor;

		/// <summary>
		/// Kept as separate arrays and written through the BlendFactors and BlendPositions strings;
		/// BuildBlend pairs them again index by index.
		/// </summary>
		private float[] _blendFactors;

		private float[] _blendPositions;

		[XmlAttribute("GammaCorrection")]
		private bool _gammaCorrection;

		/// <summary>
		/// Both stay null when the source brush has no interpolation colors, which makes
		/// BuildInterpolationColors return null.
		/// </summary>
		private Color[] _interpolationColorsColors;

		private float[] _interpolationColorsPositions;

		private Color[] _linearColors;

		private RectangleF _rectangle;

		/// <summary>
		/// The six Matrix.Elements values (m11, m12, m21, m22, dx, dy) of the brush transform, or
		/// null when the source brush had none.
		/// </summary>
		private float[] _transform;

		[XmlAttribute("WrapMode")]
		private WrapMode _wrapMode;

		[XmlAttribute("CenterColor")]
		private Color _centerColor;

		private PointF _centerPoint;

		private PointF _focusScales;

		private Color[] _surroundColors;

		/// <summary>
		/// Written as a child element through the Image property, which wraps it in C1DImageData.
		/// </summary>
		private Image _image;

		/// <summary>
		/// Leaves _brushType null, so BuildBrush returns null until the BrushType setter assigns a
		/// type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1DBrush()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1DBrush(Brush brush)
		{
			// The type is stored before any type test, so a brush of any other class records its
			// type but fills no other field; the BrushType getter then throws for it.
			this._brushType = brush.GetType();

			if (brush is SolidBrush)
			{
				SolidBrush solidBrush = (SolidBrush)brush;

				this._color = solidBrush.Color;

				return;
			}

			if (brush is HatchBrush)
			{
				HatchBrush hatchBrush = (HatchBrush)brush;

				this._hatchStyle = hatchBrush.HatchStyle;
				this._foregroundColor = hatchBrush.ForegroundColor;
				this._backgroundColor = hatchBrush.BackgroundColor;

				return;
			}

			if (brush is LinearGradientBrush)
			{
				LinearGradientBrush linearGradientBrush = (LinearGradientBrush)brush;

				// A gradient with no Blend leaves both blend arrays null, and BuildBlend then
				// returns null.
				if (linearGradientBrush.Blend != null)
				{
					this._blendFactors = linearGradientBrush.Blend.Factors;
					this._blendPositions = linearGradientBrush.Blend.Positions;
				}

				this._gammaCorrection = linearGradientBrush.GammaCorrection;

				// InterpolationColors is read only when ImageTools.HasInterpolationColors reports
				// some; otherwise both arrays are cleared, which BuildBrush treats as none.
				if (ImageTools.HasInterpolationColors(linearGradientBrush))
				{
					if (linearGradientBrush.InterpolationColors != null)
					{
						this._interpolationColorsColors = linearGradientBrush.InterpolationColors.Colors;
						this._interpolationColorsPositions = linearGradientBrush.InterpolationColors.Positions;
					}
				}
				else
				{
					this._interpolationColorsColors = null;
					this._interpolationColorsPositions = null;
				}

				this._linearColors = linearGradientBrush.LinearColors;
				this._rectangle = linearGradientBrush.Rectangle;

				if (linearGradientBrush.Transform != null)
				{
					// Only the six elements are kept, so the transform can be written as one float
					// list.
					this._transform = linearGradientBrush.Transform.Elements;
				}

				this._wrapMode = linearGradientBrush.WrapMode;

				return;
			}

			if (brush is PathGradientBrush)
			{
				PathGradientBrush pathGradientBrush = (PathGradientBrush)brush;

				if (pathGradientBrush.Blend != null)
				{
					this._blendFactors = pathGradientBrush.Blend.Factors;
					this._blendPositions = pathGradientBrush.Blend.Positions;
				}

				this._centerColor = pathGradientBrush.CenterColor;
				this._centerPoint = pathGradientBrush.CenterPoint;
				this._focusScales = pathGradientBrush.FocusScales;

				// Reading InterpolationColors can throw here; the catch treats that like having
				// none by clearing both arrays.
				try
				{
					if (pathGradientBrush.InterpolationColors != null)
					{
						this._interpolationColorsColors = pathGradientBrush.InterpolationColors.Colors;
						this._interpolationColorsPositions = pathGradientBrush.InterpolationColors.Positions;
					}
				}
				catch
				{
					this._interpolationColorsColors = null;
					this._interpolationColorsPositions = null;
				}

				this._rectangle = pathGradientBrush.Rectangle;
				this._surroundColors = pathGradientBrush.SurroundColors;

				if (pathGradientBrush.Transform != null)
				{
					this._transform = pathGradientBrush.Transform.Elements;
				}

				this._wrapMode = pathGradientBrush.WrapMode;

				return;
			}

			if (brush is TextureBrush)
			{
				TextureBrush textureBrush = (TextureBrush)brush;

				this._image = textureBrush.Image;

				if (textureBrush.Transform != null)
				{
					this._transform = textureBrush.Transform.Elements;
				}

				this._wrapMode = textureBrush.WrapMode;

				return;
			}
		}

		/// <summary>
		/// Maps the stored type to a fixed name, for example typeof(HatchBrush) to "HatchBrush",
		/// and throws with the full type name for anything else. The setter is the exact inverse
		/// and rejects unknown names, so a name that is read back gives one of the five types.
		/// </summary>
		[XmlAttribute("BrushType")]
		private string BrushType
		{
			get
			{
				if (this._brushType == typeof(SolidBrush)) return "SolidBrush";
				if (this._brushType == typeof(HatchBrush)) return "HatchBrush";
				if (this._brushType == typeof(LinearGradientBrush)) return "LinearGradientBrush";
				if (this._brushType == typeof(PathGradientBrush)) return "PathGradientBrush";
				if (this._brushType == typeof(TextureBrush)) return "TextureBrush";
				throw new Exception(string.Format("Unknown type of brush: [{0}].", this._brushType.FullName));
			}
			set
			{
				switch (value)
				{
					case "SolidBrush": this._brushType = typeof(SolidBrush); break;
					case "HatchBrush": this._brushType = typeof(HatchBrush); break;
					case "LinearGradientBrush": this._brushType = typeof(LinearGradientBrush); break;
					case "PathGradientBrush": this._brushType = typeof(PathGradientBrush); break;
					case "TextureBrush": this._brushType = typeof(TextureBrush); break;
					default: throw new Exception(string.Format("Unknown type of brush: [{0}].", value));
				}
			}
		}

		/// <summary>
		/// Each ShouldSerialize method reports whether a value belongs to the stored type: Color
		/// for solid, HatchStyle and both colors for hatch, and GammaCorrection for linear.
		/// CenterColor, CenterPoint and FocusScales are for path, Rectangle for both gradients, and
		/// WrapMode for the gradients and texture.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeColor()
		{
			return this._brushType == typeof(SolidBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHatchStyle()
		{
			return this._brushType == typeof(HatchBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeForegroundColor()
		{
			return this._brushType == typeof(HatchBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBackgroundColor()
		{
			return this._brushType == typeof(HatchBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeGammaCorrection()
		{
			return this._brushType == typeof(LinearGradientBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeWrapMode()
		{
			return this._brushType == typeof(LinearGradientBrush) || this._brushType == typeof(PathGradientBrush) || this._brushType == typeof(TextureBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCenterColor()
		{
			return this._brushType == typeof(PathGradientBrush);
		}

		/// <summary>
		/// Also requires an image, so a texture brush without one reports false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeImage()
		{
			return this._image != null && this._brushType == typeof(TextureBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCenterPoint()
		{
			return this._brushType == typeof(PathGradientBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeRectangle()
		{
			return this._brushType == typeof(LinearGradientBrush) || this._brushType == typeof(PathGradientBrush);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeFocusScales()
		{
			return this._brushType == typeof(PathGradientBrush);
		}

		/// <summary>
		/// The array-valued attributes have no ShouldSerialize method and carry DefaultValue(null)
		/// instead; each getter and setter converts between the array and a string with
		/// ConversionHelpers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("BlendFactors")]
		[DefaultValue(null)]
		private string BlendFactors
		{
			get
			{
				return ConversionHelpers.FloatsToString(this._blendFactors);
			}
			set
			{
				this._blendFactors = ConversionHelpers.StringToFloats(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("BlendPositions")]
		[DefaultValue(null)]
		private string BlendPositions
		{
			get
			{
				return ConversionHelpers.FloatsToString(this._blendPositions);
			}
			set
			{
				this._blendPositions = ConversionHelpers.StringToFloats(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("InterpolationColorsColors")]
		[DefaultValue(null)]
		private string InterpolationColorsColors
		{
			get
			{
				return ConversionHelpers.ColorsToString(this._interpolationColorsColors);
			}
			set
			{
				this._interpolationColorsColors = ConversionHelpers.StringToColors(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("InterpolationColorsPositions")]
		[DefaultValue(null)]
		private string InterpolationColorsPositions
		{
			get
			{
				return ConversionHelpers.FloatsToString(this._interpolationColorsPositions);
			}
			set
			{
				this._interpolationColorsPositions = ConversionHelpers.StringToFloats(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("LinearColors")]
		[DefaultValue(null)]
		private string LinearColors
		{
			get
			{
				return ConversionHelpers.ColorsToString(this._linearColors);
			}
			set
			{
				this._linearColors = ConversionHelpers.StringToColors(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("Rectangle")]
		private string Rectangle
		{
			get
			{
				return ConversionHelpers.RectangleFToString(this._rectangle);
			}
			set
			{
				this._rectangle = ConversionHelpers.StringToRectangleF(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("Transform")]
		[DefaultValue(null)]
		private string Transform
		{
			get
			{
				return ConversionHelpers.FloatsToString(this._transform);
			}
			set
			{
				this._transform = ConversionHelpers.StringToFloats(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("CenterPoint")]
		private string CenterPoint
		{
			get
			{
				return ConversionHelpers.PointFToString(this._centerPoint);
			}
			set
			{
				this._centerPoint = ConversionHelpers.StringToPointF(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("FocusScales")]
		private string FocusScales
		{
			get
			{
				return ConversionHelpers.PointFToString(this._focusScales);
			}
			set
			{
				this._focusScales = ConversionHelpers.StringToPointF(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("SurroundColors")]
		[DefaultValue(null)]
		private string SurroundColors
		{
			get
			{
				return ConversionHelpers.ColorsToString(this._surroundColors);
			}
			set
			{
				this._surroundColors = ConversionHelpers.StringToColors(value);
			}
		}

		/// <summary>
		/// The getter builds a new C1DImageData wrapper on each read; the setter takes the image
		/// back out of the supplied wrapper.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("Image")]
		private C1DImageData Image
		{
			get
			{
				return new C1DImageData(this._image);
			}
			set
			{
				this._image = value.Image;
			}
		}

		/// <summary>
		/// Returns null unless both arrays exist. The Blend is sized by the factor count, so
		/// positions must have at least as many entries. For example, factors {0, 1, 0} with
		/// positions {0, 0.5, 1} give a three-point Blend that is full strength at the middle.
		/// </summary>
		private Blend BuildBlend()
		{
			if (this._blendFactors == null || this._blendPositions == null) return null;

			Blend blend = new Blend(this._blendFactors.Length);

			for (int index = 0; index < this._blendFactors.Length; index++)
			{
				blend.Factors[index] = this._blendFactors[index];
				blend.Positions[index] = this._blendPositions[index];
			}

			return blend;
		}

		/// <summary>
		/// Same pairing for colors: the color count sizes the ColorBlend, and a missing array of
		/// either kind gives null.
		/// </summary>
		private ColorBlend BuildInterpolationColors()
		{
			if (this._interpolationColorsColors == null || this._interpolationColorsPositions == null) return null;

			ColorBlend colorBlend = new ColorBlend(this._interpolationColorsColors.Length);

			for (int index = 0; index < this._interpolationColorsColors.Length; index++)
			{
				colorBlend.Colors[index] = this._interpolationColorsColors[index];
				colorBlend.Positions[index] = this._interpolationColorsPositions[index];
			}

			return colorBlend;
		}

		/// <summary>
		/// Rebuilds the Matrix from the six stored elements in Matrix.Elements order; a null array
		/// gives null.
		/// </summary>
		private Matrix BuildTransform()
		{
			if (this._transform == null) return null;

			return new Matrix(this._transform[0], this._transform[1], this._transform[2], this._transform[3], this._transform[4], this._transform[5]);
		}

		/// <summary>
		/// Creates a new brush from the stored fields of the recorded type, and returns null when
		/// that type is null or not one of the five handled ones.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Brush BuildBrush()
		{
			if (this._brushType == typeof(SolidBrush))
			{
				return new SolidBrush(this._color);
			}

			if (this._brushType == typeof(HatchBrush))
			{
				return new HatchBrush(this._hatchStyle, this._foregroundColor, this._backgroundColor);
			}

			if (this._brushType == typeof(LinearGradientBrush))
			{
				// The linear gradient is rebuilt from an angle, not the matrix. Elements 1 to 5 go
				// to ImageTools.ComputeAngle, and its radian result becomes degrees, so π/2
				// becomes 90. This needs a stored transform and at least two linear colors.
				double sinX = this._transform[1];
				double cosX = this._transform[2];
				double sinY = this._transform[3];
				double cosY = this._transform[4];
				double offset = this._transform[5];
				double angle = ImageTools.ComputeAngle(sinX, cosX, sinY, cosY, offset) *  180 / Math.PI;

				// The first two linear colors are the start and end colors, the stored Rectangle
				// bounds the gradient, and the angle is applied with isAngleScaleable false.
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(this._rectangle, this._linearColors[0], this._linearColors[1], (float)angle, false);

				// Blend and interpolation colors are assigned only when their arrays were stored;
				// otherwise the constructor's defaults remain.
				Blend blend = this.BuildBlend();
				if (blend != null)
				{
					linearGradientBrush.Blend = blend;
				}

				linearGradientBrush.GammaCorrection = this._gammaCorrection;

				ColorBlend interpolationColors = this.BuildInterpolationColors();
				if (interpolationColors != null)
				{
					linearGradientBrush.InterpolationColors = interpolationColors;
				}

				linearGradientBrush.WrapMode = this._wrapMode;

				return linearGradientBrush;
			}

			if (this._brushType == typeof(PathGradientBrush))
			{
				PathGradientBrush pathGradientBrush = new PathGradientBrush(new PointF[0]);

				pathGradientBrush.Blend = this.BuildBlend();
				pathGradientBrush.CenterColor = this._centerColor;
				pathGradientBrush.CenterPoint = this._centerPoint;
				pathGradientBrush.FocusScales = this._focusScales;

				ColorBlend interpolationColors = this.BuildInterpolationColors();
				if (interpolationColors != null)
				{
					pathGradientBrush.InterpolationColors = interpolationColors;
				}

				pathGradientBrush.SurroundColors = this._surroundColors;
				pathGradientBrush.Transform = this.BuildTransform();
				pathGradientBrush.WrapMode = this._wrapMode;

				return pathGradientBrush;
			}

			if (this._brushType == typeof(TextureBrush))
			{
				TextureBrush textureBrush = new TextureBrush(this._image);

				textureBrush.Transform = this.BuildTransform();
				textureBrush.WrapMode = this._wrapMode;

				return textureBrush;
			}

			return null;
		}
	}
}
