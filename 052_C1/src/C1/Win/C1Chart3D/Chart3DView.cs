/*
 * Holds the camera state of a 3D chart and turns it into the transforms used to draw it.
 * RecalculateView combines three rotation angles, a perspective distance and two axis scales into
 * viewTransform, which projects the eight corners of a [-1,1] cube. From the projected corners the
 * view picks the nearest and farthest vertex, decides which faces are filled, outlined or
 * hit-tested, and measures a bounding box. UpdateBounds widens that box for axis labels, and
 * FitToRectangle maps it into a screen rectangle with one uniform scale. Axis data ranges passed
 * to SetAxisRange feed a separate cube transform from which the projection and eye position are
 * built. Text is placed by transforming a measured rectangle into a plane of the cube and then
 * warping glyph outlines onto it or drawing rotated 2D text; nothing is recalculated until
 * AttachArea has supplied an area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using C1.Win.C1Chart3DBase;
namespace C1.Win.C1Chart3D
{
	#region ** Chart3DView class
	/// <summary>
	///  This class describes the view of a 3D chart.
	/// </summary>
	[TypeConverter(typeof(Chart3DAreaTypeConverter))]
    [Editor(typeof(Chart3DViewEditor), typeof(UITypeEditor))]
    public class Chart3DView : INotifyChanges
	{
		#region Internal variables

		/// <summary>
		/// The eight cube corners in a fixed order; faceIndices and oppositeVertexIndices refer to
		/// them by index, e.g. corner 0 is (-1,-1,-1) and its opposite, corner 5, is (1,1,1).
		/// </summary>
		internal Vector4[] cubeVertices;
		/// <summary>
		/// The same corners after viewTransform, refilled by UpdateVertices and read by face
		/// filling, edge drawing, hit testing and bounds measuring.
		/// </summary>
		internal Vector4[] projectedVertices;
		/// <summary>
		/// Eye position and target in cube coordinates, recomputed by UpdateProjection whenever the
		/// rotation, perspective or axis ranges change.
		/// </summary>
		internal Vector4 eyePosition, eyeTarget;
		/// <summary>
		/// nearestVertexIndex is the corner with the largest projected Z; farthestVertexIndex is
		/// always the corner opposite it.
		/// </summary>
		internal int nearestVertexIndex, farthestVertexIndex;
		/// <summary>
		/// Projected bounds of the cube. UpdateBounds widens the X and Y pairs in place for axis
		/// labels, so they hold padded values until the next UpdateVertices resets them.
		/// </summary>
		internal double minX, minY, minZ, maxX, maxY, maxZ;
        /// <summary>
        /// Shifts are fractions of the render rectangle's width and height, and _scale divides the
        /// visible area; all three are read by FitToRectangle.
        /// </summary>
        private double _shiftx, _shifty, _scale = 1;
		private Color _backcolor,_forecolor;
		private Font _labelfont,_miscfont;
		private bool _boxed;
		/// <summary>
		/// Map projected view coordinates to device pixels and back; both are rebuilt by
		/// FitToRectangle.
		/// </summary>
		internal Matrix screenMatrix, inverseScreenMatrix;
		/// <summary>
		/// Transform pipeline: rotation and perspective build viewTransform, the axis ranges build
		/// cubeTransform, and projectionTransform chains the two.
		/// </summary>
		internal Matrix4 cubeTransform, cubeBoxTransform, rotationTransform, inverseRotationTransform,
			scaleTransform, viewTransform, projectionTransform, finalTransform;
		internal Chart3DArea area;
		private baseChartStyle _baseChartStyle;
		// Clipping rectangle
		internal RectangleF renderRect;
		private Chart3DProjection _ceiling;
		private Chart3DProjection	_floor;
		private Chart3DInteraction _interaction;
		private bool _interactive;
        /// <summary>
        /// Factor MeasureScaledText applies to measured text, matching the 1% font size used when
        /// text is drawn into the cube.
        /// </summary>
        internal float textScale = 0.01f;

		#endregion

		#region Constants & static

        /// <summary>
        /// Eye distance factor; the eye sits at 2 * PERSPECTIVE along the view Z axis. The
        /// Perspective setter keeps it in (1, 10000].
        /// </summary>
        private double PERSPECTIVE = 2.5;
        /// <summary>
        /// Rotation angles are stored in radians; the defaults are 45°, 0° and 135°.
        /// </summary>
        private double DEFAULT_ROTATIONX = quarterPi;
        private double DEFAULT_ROTATIONY = 0;
        private double DEFAULT_ROTATIONZ = 3 * quarterPi;
        /// <summary>
        /// Flattening and warping tolerance for label text in DrawLabelBackground;
        /// ResetTransformation raises it to 0.001.
        /// </summary>
        private float tolerance = 0.0000001f;
        private double _xscale = 1, _yscale = 1;
        /// <summary>
        /// Per-axis minimum and range set by SetAxisRange. The defaults of -1 and 2 make the data
        /// span [-1,1], the same as the cube.
        /// </summary>
        private double _xtranslate = 2, _ytranslate = 2, _ztranslate = 2;
        private double _xleft = -1, _ytop = -1, _zbottom = -1;
        private TextRotationEnum _textRotation = TextRotationEnum.Rot3D;
        /// <summary>
        /// Filled by UpdateFaceVisibility: whether the nearest corner lies on the z = +1 face, and
        /// whether a reference triangle on that face winds clockwise on screen.
        /// </summary>
        private bool _isuprightvertex = true;
        private bool _isfrontvisible = true;
        /// <summary>
        /// Cleared by UpdateVertices so that the next UpdateBounds re-measures the label margins.
        /// </summary>
        private bool _boundsValid = true;
        internal bool viewChanged = true;
        /// <summary>
        /// A GDI+ pen of width 0 draws one pixel wide whatever the world transform, so the cube
        /// edges stay thin at any zoom.
        /// </summary>
        internal Pen pen = new Pen(Color.Empty, 0f);
        private bool _autofit;
        private PreviewMethodEnum _preview;
        #endregion

		#region ** constructor

        internal Chart3DView()
		{

		}

        /// <summary>
        /// Delegates all setup to AttachArea, which takes the style from area.BaseStyle.
        /// </summary>
        internal Chart3DView(baseChartStyle style, Chart3DArea area)
		{
			AttachArea (area);
		}

        /// <summary>
        /// Binds the view to a chart area and builds fresh transforms and corner arrays, then
        /// computes the first projection. It can be called again on an existing view: bounds, fonts
        /// and projections already present are kept.
        /// </summary>
        internal void AttachArea(Chart3DArea area)
		{
			_baseChartStyle = area.BaseStyle;
			// Keeps bounds restored from a saved view state; the default six-unit square centred
			// on the origin is used only when nothing was set.
			if (renderRect.IsEmpty)
			{
				renderRect = new RectangleF(-3,3,6,6);
			}
			screenMatrix = new Matrix();
			inverseScreenMatrix = new Matrix();

			eyePosition = new Vector4();
			eyeTarget = new Vector4();

			cubeTransform = new Matrix4();
			cubeBoxTransform = new Matrix4();
			rotationTransform = new Matrix4();
			inverseRotationTransform = new Matrix4();
			scaleTransform = new Matrix4();
			viewTransform = new Matrix4();
			projectionTransform = new Matrix4();
			finalTransform = new Matrix4();

			cubeVertices = new Vector4[] {new Vector4(-1.0, -1.0, -1.0), new Vector4(-1.0, -1.0, 1.0), new Vector4(-1.0, 1.0, 1.0), new Vector4(-1.0, 1.0, -1.0),
				new Vector4(1.0, 1.0, -1.0), new Vector4(1.0, 1.0, 1.0), new Vector4(1.0, -1.0, 1.0), new Vector4(1.0, -1.0, -1.0)};
			projectedVertices = new Vector4[8];

            // Fonts are created only when none were assigned before attaching. Sizes 12 and 10 are
            // the defaults that ShouldSerializeAxisTitleFont and ShouldSerializeAxisFont compare
            // against.
            if (_labelfont == null)
            {
                _labelfont = new Font(_baseChartStyle.Font.FontFamily, 12, _baseChartStyle.Font.Style, GraphicsUnit.World);
            }
            if (_miscfont == null)
            {
                _miscfont = new Font(_baseChartStyle.Font.FontFamily, 10, _baseChartStyle.Font.Style, GraphicsUnit.World);
            }

			// Existing projections are kept and only re-owned, so their settings survive a
			// re-attach.
			if (_ceiling == null)
			{
				_ceiling = new Chart3DProjection(area);
			}
			else
			{
				_ceiling.SetOwner(area);
			}

			if (_floor == null)
			{
				_floor = new Chart3DProjection(area);
			}
			else
			{
				_floor.SetOwner(area);
			}

			// The area must be set before RefreshView, because RecalculateView returns at once
			// while area is null.
			this.area = area;

			RefreshView();
			// A new interaction manager is created on every attach; its events are hooked only
			// when IsInteractive is already set.
			_interaction = new Chart3DInteraction (this.area, this);
			if (_interactive) _interaction.HookEvents(_interactive);
			pen.Color = ForeColor;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Resets the perspective, rotation, view port shift, scale and axis scales to their defaults.
		/// </summary>
		public void ResetTransformation()
		{
			PERSPECTIVE = 2.5;
			// Raising this from the initial 1e-7 coarsens the text outlines flattened in
			// DrawLabelBackground.
			tolerance = 0.001f;
			// Angles are given in radians (45°, 0°, 135°) and pass through ApplyRotation, so
			// BeforeRotate and AfterRotate fire.
			ApplyRotation(new RotateEventArgs((float)quarterPi, 0f, (float)(3 * quarterPi)));
			// Zero shift and a scale of 1 remove any custom viewport, which lets UpdateRenderRect
			// recompute the bounds again.
			ApplyRotationVector(new ViewportPosition(0f, 0f, 1f));
			_xscale = 1;
			_yscale = 1;
			// Applying the Default preset goes through the ViewState setter, which reruns
			// RefreshView and so picks up the axis scales just reset above.
			View3D = View3DEnum.Default;
		}

		/// <summary>
		/// Gets or sets the horizontal view port shift.
		/// </summary>
		[DefaultValue(0.0f), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Horizontal shift")]
		public virtual float ViewportHorizontalShift
		{
			// FitToRectangle moves the view by this fraction of the render width, e.g. 0.1 on a
			// width of 6 shifts it by 0.6 units. The setter only invalidates; the new screen
			// matrix is built on the next FitToRectangle.
			get {return (float)_shiftx;}
			set {_shiftx=value; NotifyChanges();}
		}

		/// <summary>
		/// Double-typed twin of ViewportHorizontalShift over the same field.
		/// </summary>
		[DefaultValue(1), XmlAttribute()]
        internal double ShiftX
		{
			get {return _shiftx; }
            set { _shiftx = value; NotifyChanges(); }
		}
        
		/// <summary>
		/// Gets or sets the vertical view port shift.
		/// </summary>
		[DefaultValue(0.0f), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Vertical shift")]
		public virtual float ViewportVerticalShift
		{
			get {return (float)_shifty;}
			set {_shifty = value; 	NotifyChanges();}
		}

		[DefaultValue(0), XmlAttribute()]
        internal double ShiftY
		{
			get {return _shifty;}
            set { _shifty = value; NotifyChanges(); }
		}

		/// <summary>
		/// Gets or sets the chart view scale.
		/// </summary>
		[DefaultValue(1.0f), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Scale of chart view")]
		public virtual float ViewportScale
		{
			get {return (float)_scale;}
			// Zero and negative values are ignored. FitToRectangle divides the visible width and
			// height by this value, so 2 shows half the region at twice the size.
			set {if (value > 0) {_scale=value; RefreshView();  NotifyChanges();}}
		}

		[DefaultValue(1), XmlAttribute()]
        internal double Scale
		{
			get {return _scale; }
            // Unlike ViewportScale, this does not rerun RefreshView; it only invalidates the area.
            set { if (value > 0) { _scale = value;  NotifyChanges(); } }
		}

		/// <summary>
		/// Gets or sets the perspective of the 3D view.
		/// </summary>
		[DefaultValue(2.5f), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Perspective of 3-D view")]
		public float Perspective
		{
			get { return (float)PERSPECTIVE; }
            // Values of 1 or less are ignored and anything above 10000 is clamped to 10000. That
            // cap is the value IsAxisAligned tests for.
            set { if (value > 1) { if (value > 10000) value = 10000;  PERSPECTIVE = value; RefreshView(); } }
		}

		/// <summary>
		/// Gets or sets the plot's rotation around the X-Axis in degrees.
		/// </summary>
		[DefaultValue(45), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Rotation around X-axis")]
		public virtual int RotationX
		{
            // The angle is stored in radians and rounded back to whole degrees, e.g. quarterPi
            // gives 45.
            get { return (int)Math.Round(DEFAULT_ROTATIONX * radToDeg); }
			set
			{
				// An unchanged value skips ApplyRotation, so no rotate events fire.
				if (value != RotationX)
				{
					// C# remainder keeps the sign, so 405 becomes 45 and -30 stays -30 before the
					// conversion to radians.
					DEFAULT_ROTATIONX=(value%360)* degToRad;
                    ApplyRotation(new RotateEventArgs((float)DEFAULT_ROTATIONX, (float)DEFAULT_ROTATIONY, (float)DEFAULT_ROTATIONZ));
				}
			}
		}

		/// <summary>
		/// Gets or sets the plot's rotation around the Y-Axis in degrees.
		/// </summary>
		[DefaultValue(0), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Rotation around Y-axis")]
		public virtual int RotationY
		{
            get { return (int)Math.Round(DEFAULT_ROTATIONY * radToDeg); }
			set
			{
				if (value != RotationY)
				{
					// Same normalisation as RotationX; the other two stored angles are passed on
					// unchanged.
					DEFAULT_ROTATIONY=(value%360)* degToRad;
                    ApplyRotation(new RotateEventArgs((float)DEFAULT_ROTATIONX, (float)DEFAULT_ROTATIONY, (float)DEFAULT_ROTATIONZ));
				}
			}
		}

		/// <summary>
		/// Gets or sets the plot's rotation around the Z-Axis in degrees.
		/// </summary>
		[DefaultValue(135), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Rotation around Z-axis")]
		public virtual int RotationZ
		{
            get { return (int)Math.Round(DEFAULT_ROTATIONZ * radToDeg); }
			set
			{
				if (value != RotationZ)
				{
					// Same normalisation as RotationX; all three angles are re-applied together.
					DEFAULT_ROTATIONZ=(value%360)* degToRad;
                    ApplyRotation(new RotateEventArgs((float)DEFAULT_ROTATIONX, (float)DEFAULT_ROTATIONY, (float)DEFAULT_ROTATIONZ));
				}
			}
		}

		/// <summary>
		/// Gets or sets the plot's background color.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Background color of 3-D cube")]
		public virtual Color BackColor
		{
			get
			{
				// An unset colour falls back to the style's back colour once a style is attached.
				if ((_backcolor.IsEmpty) && (_baseChartStyle!=null)) return _baseChartStyle.BackColor;
				return _backcolor;
			}
			set
			{
				// A colour different from the style's is stored and the area is invalidated. A
				// non-empty colour equal to the style's reaches the else branch and is stored
				// without an invalidate.
				if ((_baseChartStyle!=null) && (!value.Equals(_baseChartStyle.BackColor)))
				{
					_backcolor=value;
					NotifyChanges();
				}
                else if (!value.IsEmpty) _backcolor = value;
			}
		}
		/// <summary>
		/// Indicates if the <see cref="BackColor"/> property should be
		/// persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="BackColor"/> property
		/// should be persisted.</returns>
		public bool ShouldSerializeBackColor()
		{
			// Only an explicitly stored colour is persisted; a colour inherited from the style is
			// not.
			return (!_backcolor.IsEmpty); 
		}

		/// <summary>
		/// Gets or sets the plot's foreground color.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		[LocalizedDescription("Foreground color of 3-D cube")]
		public virtual Color ForeColor
		{
			get
			{
				if (( _forecolor.IsEmpty) && (_baseChartStyle!=null)) return _baseChartStyle.ForeColor;
				return _forecolor;
			}
			set
			{
				// With a style attached, choosing the style's own colour clears the field so the
				// view keeps following the style. The pen is updated in both cases, so cube edges
				// match at once.
				if (_baseChartStyle!=null)
				{
					if (!value.Equals(_baseChartStyle.ForeColor))
					{
						_forecolor=value;
						pen.Color=_forecolor;
					}
					else
					{
						pen.Color=_baseChartStyle.ForeColor;
						_forecolor=Color.Empty;
					}
					NotifyChanges();
				}
                else if (!value.IsEmpty)
                {
                    _forecolor = value;
                    pen.Color = _forecolor;
                }
			}
		}
		/// <summary>
		/// Indicates if the <see cref="ForeColor"/> property should be
		/// persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="ForeColor"/> property
		/// should be persisted.</returns>
		public bool ShouldSerializeForeColor()
		{
			return (!_forecolor.IsEmpty); 
		}

		/// <summary>
		/// Gets or sets the font used for axis titles.
		/// </summary>
		[Browsable(false)]
		[XmlAttribute()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Font AxisTitleFont
		{
			get{return _labelfont; }
			set {
                // Fonts are converted to world units and keep their numeric size, e.g. a 9-point
                // font becomes 9 world units. DrawTextInPlane later scales them to 1%.
                if (value.Unit != GraphicsUnit.World)
				    _labelfont= new Font(value.FontFamily, value.Size, value.Style, GraphicsUnit.World); 
				else
					_labelfont= value;
				RefreshView();
			}
		}
		/// <summary>
		/// Indicates if the <see cref="AxisTitleFont"/> property should be
		/// persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="AxisTitleFont"/> property
		/// should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerializeAxisTitleFont() 
		{
			// Returns false only when the font still matches the default built in AttachArea: size
			// 12 with the style's family and style.
			if (_labelfont!= null) 
			{
				if (_baseChartStyle!=null)
				{
					if ((_labelfont.Size==12)&&(_labelfont.FontFamily.Equals(_baseChartStyle.Font.FontFamily)
						&& (_labelfont.Style==_baseChartStyle.Font.Style)))
						return false;
					return true;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets or sets the font used for labels.
		/// </summary>
		[Browsable(false)]
		[XmlAttribute()]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Font AxisFont
		{
			get{return _miscfont; }
            set
            {
                if (value.Unit != GraphicsUnit.World)
                    _miscfont = new Font(value.FontFamily, value.Size, value.Style, GraphicsUnit.World);
                else
                    _miscfont = value;
                RefreshView();
                // Also asks the area's axis collection to refresh, when one exists.
                if (area != null && area.AxisCollection != null) area.AxisCollection.RefreshAxes();
            }
		}
		
		/// <summary>
		/// Indicates if the <see cref="AxisFont"/> property should be
		/// persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="AxisFont"/> property
		/// should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerializeAxisFont() 
		{
			// Same rule as ShouldSerializeAxisTitleFont, with the default size of 10 from
			// AttachArea.
			if (_miscfont!= null) 
			{
				if (_baseChartStyle!=null)
				{
					if ((_miscfont.Size==10)&&(_miscfont.FontFamily.Equals(_baseChartStyle.Font.FontFamily)
						&& (_miscfont.Style==_baseChartStyle.Font.Style)))
						return false;
					return true;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets or sets the text rotation preset. This includes flat, curved and three-dimensional text.
		/// </summary>
		[DefaultValue(TextRotationEnum.Rot3D), RefreshProperties(RefreshProperties.Repaint)]    
		[LocalizedDescription("Text rotation in 3D cube.")]
		public TextRotationEnum TextRotation
		{
			get{return _textRotation; }
			// Selects the branch in DrawTextInPlane: None draws upright text, Rot2D draws text
			// turned along the label's baseline, and any other value warps the glyph outlines in
			// perspective.
			set{_textRotation=value; NotifyChanges();}
		}

		/// <summary>
		/// Gets the ceiling object for 2D projection.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]    
		[LocalizedDescription("Gets the ceiling object")]
		public Chart3DProjection Ceiling
		{
			get{return _ceiling; }
			// Replacing the projection does not re-own it; AttachArea sets the owner only on the
			// next attach.
			set{_ceiling=value;} 
		}
		/// <summary>
		/// Indicates whether <see cref="Ceiling"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="Ceiling"/> property
		/// should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerializeCeiling() {return this._ceiling.IsProjected;}

		/// <summary>
		/// Gets the floor object for 2D projection.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]    
		[LocalizedDescription("Gets the floor object")]
		public Chart3DProjection Floor
		{
			get{return _floor; }
			set{_floor=value;} 
		}
		/// <summary>
		/// Indicates whether <see cref="Floor"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="Floor"/> property
		/// should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerializeFloor() { return this._floor.IsProjected; }

		/// <summary>
		/// Gets or sets whether the chart view is interactive
		/// </summary>
		[DefaultValue(false), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]    
		[LocalizedDescription("Is chart view interactive")]
		public bool IsInteractive
		{
			get{ return (_interactive); }
			set{
                // Hooks or unhooks mouse events only when an interaction manager exists; before
                // attaching, the flag is stored and AttachArea applies it.
                if (_interactive != value)
                {
                    _interactive = value;
                    if (_interaction != null) _interaction.HookEvents(_interactive);
                }
            }
		}

		/// <summary>
		/// Gets the interactive manager.
		/// </summary>
		[Browsable(false)]    
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Chart3DInteraction Interaction
		{
			get{ return (_interaction); }
		}

		/// <summary>
		/// Gets or sets the X-axis scale. 
		/// </summary>
		[DefaultValue(1.0f), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]    
		[LocalizedDescription("Scale X-axis")]
		public float XScale
		{
			get { return((float)_xscale); }
			// Values outside [0.01, 1000] are silently ignored.
			set {if (value >= 0.01f && value <= 1000) {_xscale = value; RefreshView();} }
		}


		/// <summary>
		/// Gets or sets the Y-axis scale. 
		/// </summary>
		[DefaultValue(1.0f), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]    
		[LocalizedDescription("Scale Y-axis")]
		public float YScale
		{
			get { return((float)_yscale); }
			set {if (value >= 0.01f && value <= 1000) {_yscale = value; RefreshView();}}
		}

		/// <summary>
		/// Gets or sets the preview preset method.
		/// </summary>
		[DefaultValue(PreviewMethodEnum.PreviewAxes), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]    
		[LocalizedDescription("Preview method")]
		public PreviewMethodEnum PreviewMethod
		{
			get{ return (_preview); }
			// Stored only; no view refresh or invalidate follows.
			set{ _preview = value; }
		}

		/// <summary>
		/// Gets or sets whether the full plotting cube is shown.
		/// </summary>
		[DefaultValue(false), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]    
		[LocalizedDescription("Gets or sets whether the full plotting cube is shown.")]
		public bool Boxed
		{
			get{return _boxed;}
			set {_boxed = value; NotifyChanges();}
		}
		/// <summary>
		/// Restores the view.
		/// </summary>
		/// <param name="state">view state</param>
        public void Restore(Chart3DViewState state)
		{
			// Goes through the ViewState setter, which converts the angles and reruns RefreshView.
			this.ViewState = state;
		}

		/// <summary>
		/// Saves the view state.
		/// </summary>
		/// <returns>view state</returns>
        public Chart3DViewState Save()
		{
			// Returns a new snapshot built by the ViewState getter.
			return ViewState;
		}

		/// <summary>
		/// Gets or sets the viewing parameters.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]    
		[RefreshProperties(RefreshProperties.Repaint)]    
		[LocalizedDescription("Gets or sets view parameters.")]
        internal Chart3DViewState ViewState
		{
			get 
			{
                // Bounds are recorded only for a custom shift or scale; otherwise UpdateRenderRect
                // recomputes them from the projection anyway.
                Chart3DViewState value = new Chart3DViewState(RotationX, RotationY, RotationZ, PERSPECTIVE, _scale, _shiftx, _shifty, _xscale, _yscale);
                if (_scale != 1 || _shiftx != 0 || _shifty != 0)
                    value.Bounds = renderRect;
				return value;
			}
			set 
			{
				// The state's angles are degrees and are converted to radians here. Zoom2 goes
				// into PERSPECTIVE without the Perspective setter's clamp.
				DEFAULT_ROTATIONX = (value.Rotation % 360) * degToRad;
                DEFAULT_ROTATIONY = (value.Elevation2 % 360) * degToRad;
                DEFAULT_ROTATIONZ = (value.Tilt2 % 360) * degToRad;
                PERSPECTIVE = value.Zoom2;
                // ScaleX2 becomes the viewport scale, ScaleY2 and ScaleZ2 the two shifts, and
                // Offset2 and Spacing2 the axis scales, matching the argument order the getter
                // passes to the Chart3DViewState constructor.
                _scale = value.ScaleX2;
                _shiftx = value.ScaleY2;
                _shifty = value.ScaleZ2;
                _xscale = value.Offset2;
                _yscale = value.Spacing2;
                // Empty bounds leave the current render rectangle in place.
                if (!value.Bounds.IsEmpty) renderRect = value.Bounds;
				RefreshView(); 
			}
		}

		/// <summary>
		/// Gets and sets predefined view.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),RefreshProperties(RefreshProperties.Repaint)]    
		[LocalizedDescription("Gets or sets predefined view.")]
		public View3DEnum View3D
		{
            // Derived from the current state, so a hand-set rotation can report a preset if it
            // happens to match one.
            get { return Chart3DViewState.GetPresetView(ViewState); }
			set
			{
				// Custom has no preset and is ignored, and enum values beyond the Presets array
				// are ignored too.
				if (value != View3DEnum.Custom)
				{
					int c = (int)value;
                    if (c < Chart3DViewState.Presets.Length) ViewState = Chart3DViewState.Presets[c];
				}
			}
		}
		/// <summary>
		/// The same test UpdateRenderRect and the ViewState getter use to decide whether the render
		/// rectangle is fixed.
		/// </summary>
		internal bool HasCustomView() { return (_scale != 1 || _shiftx != 0 || _shifty != 0); }
		/// <summary>
		/// Determines if the x/y ratio for 2D-projections is calculated automatically.
		/// </summary>
		[DefaultValue(false), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]    
		[LocalizedDescription("Gets or sets whether the x/y ratio for 2D projection is calculated automatically.")]
		public bool AutoFit
		{
			get{ return ( _autofit ); }
			// Only a change triggers RefreshView; the actual fitting happens in UpdateBounds.
			set{if ( _autofit != value ) { _autofit = value; RefreshView(); }}
		}

		#endregion ** public properties

		#region Miscellaneous
        /// <summary>
        /// Returns a description of the view.
        /// </summary>
        /// <returns>Description of the view.</returns>
		public override string ToString()
		{
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "RotX:{0}, RotY:{1}, RotZ:{2}",RotationX,RotationY,RotationZ);
		}

		#endregion

		#region Preview Method

		/// <summary>
		/// Returns whether the nearest corner lies on the z = +1 face, as set by
		/// UpdateFaceVisibility.
		/// </summary>
		internal bool IsFrontFaceVisible
		{
			get { return _isuprightvertex; }
		}

		/// <summary>
		/// Returns the winding test from UpdateFaceVisibility.
		/// </summary>
		internal bool IsBackFaceVisible
		{
			get { return _isfrontvisible; }
		}

		#endregion

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NotifyChanges()
		{
			// Only marks the area for repaint; without an attached area the call does nothing.
			if (area != null) area.Invalidate();
		}

		#region private methods

		private void UpdateProjection()
		{
			// Chains the rotated and scaled view with the mapping from axis ranges to the cube.
			projectionTransform.Identity();
			projectionTransform.Multiply(viewTransform);
			projectionTransform.Multiply(cubeTransform);

			eyePosition.X = 0;
			eyePosition.Y = 0;
			// The eye sits 2 * PERSPECTIVE along view Z, e.g. 5 for the default 2.5. The inverse
			// rotation carries it back into unrotated cube coordinates.
			eyePosition.Z = 2 * PERSPECTIVE;         // perspective
			eyePosition.Transform(inverseRotationTransform);

			eyeTarget.Set(eyePosition.X, eyePosition.Y, eyePosition.Z);
			// The target starts as a copy of the eye position and is then taken through
			// cubeBoxTransform.
			eyeTarget.Transform(cubeBoxTransform);

			viewChanged = true;
		}

		/// <summary>
		/// Builds cubeTransform from the axis ranges, e.g. the defaults (min -1, range 2) give
		/// translation components 0 and scale (-1, 1, 1), a mirror of X only. cubeBoxTransform is
		/// built with the reciprocal scale and negated translation.
		/// </summary>
		private void UpdateCubeTransform()
		{
			cubeTransform.Identity();
			cubeTransform.Translate(_xleft / _xtranslate * 2 + 1, -_ytop / _ytranslate * 2 - 1, -_zbottom / _ztranslate * 2 - 1);
			cubeTransform.Scale(-2 / _xtranslate, 2 / _ytranslate, 2 / _ztranslate);

			cubeBoxTransform.Identity();
			cubeBoxTransform.Scale(-_xtranslate / 2, _ytranslate / 2, _ztranslate / 2);
			cubeBoxTransform.Translate(-_xleft / _xtranslate * 2 - 1, _ytop / _ytranslate * 2 + 1, _zbottom / _ztranslate * 2 + 1);

			UpdateProjection();
		}

		/// <summary>
		/// Rebuilds everything and invalidates the area; UpdateBounds uses RecalculateView(false)
		/// instead, to rebuild without invalidating.
		/// </summary>
		internal void RefreshView()
		{
            RecalculateView(true);
        }

		internal void RecalculateView( bool notify )
		{
			// Nothing can be computed before AttachArea, and this is why setters used before
			// attaching only store their values.
			if (area == null) return;

			// Rotations are applied X, then Y, then Z; the inverse applies Z, Y, X with negated
			// angles so that it undoes them.
			rotationTransform.Identity();
			rotationTransform.RotateAxis(AxisTypeEnum.AxisX, DEFAULT_ROTATIONX);
			rotationTransform.RotateAxis(AxisTypeEnum.AxisY, DEFAULT_ROTATIONY);
			rotationTransform.RotateAxis(AxisTypeEnum.AxisZ, DEFAULT_ROTATIONZ);

			inverseRotationTransform.Identity();
			inverseRotationTransform.RotateAxis(AxisTypeEnum.AxisZ, -DEFAULT_ROTATIONZ);
			inverseRotationTransform.RotateAxis(AxisTypeEnum.AxisY, -DEFAULT_ROTATIONY);
			inverseRotationTransform.RotateAxis(AxisTypeEnum.AxisX, -DEFAULT_ROTATIONX);

			scaleTransform.Identity();
			// With both axis scales 1 the factor is exactly PERSPECTIVE. With XScale 2 and YScale
			// 1 it is PERSPECTIVE * √5 / √2 ≈ 1.58 * PERSPECTIVE, e.g. 3.95 for 2.5.
			scaleTransform.SetPerspective(PERSPECTIVE * Math.Sqrt(_xscale * _xscale + _yscale * _yscale) * invSqrt2);

			viewTransform.Identity();
			viewTransform.Multiply(scaleTransform);
			viewTransform.Multiply(rotationTransform);
			// Axis scaling is applied to X and Y only; Z is left at 1.
			viewTransform.Scale(_xscale, _yscale, 1.0);

			UpdateProjection();
			// The corners must be projected after viewTransform is complete, because nearest and
			// farthest detection and the bounds depend on it.
			UpdateVertices();
            if (notify) NotifyChanges();
		}

		/// <summary>
		/// Must run before drawing each frame, since it measures the bounds and rebuilds the screen
		/// matrices that map the view into rect.
		/// </summary>
		internal void FitToRectangle(Graphics g, Rectangle rect)
		{
			UpdateBounds(g);
			UpdateRenderRect();

			RectangleF view = new RectangleF(renderRect.X, renderRect.Y, renderRect.Width, renderRect.Height);
			// The shift is a fraction of the render size, applied before zoom: scale 2 keeps the
			// same left and top edges and halves the width and height.
			view.X += (float)(_shiftx * renderRect.Width);
			view.Y += (float)(_shifty * renderRect.Height);
			view.Width /= (float)_scale;
			view.Height /= (float)_scale;

			double scaleX = rect.Width / view.Width;
			double scaleY = rect.Height / view.Height;
			// One scale for both directions keeps the cube undistorted; the smaller ratio makes
			// the whole view fit.
			double scale = scaleX <= scaleY ? scaleX : scaleY;

			// The view is centred in rect. For example, renderRect (-3,3,6,6) and rect
			// (0,0,600,400) give scale 66.67, offsetX = 200 + 100 = 300 and offsetY = 3 * 66.67 =
			// 200.
			double offsetX = rect.X - view.X * scale + (rect.Width - view.Width * scale) / 2;
			double offsetY = rect.Y + (view.Height - view.Y) * scale + (rect.Height - view.Height * scale) / 2;

			screenMatrix.Reset();
			screenMatrix.Translate((float)offsetX, (float)offsetY);
			screenMatrix.Scale((float)scale, (float)scale);

			// GDI+ matrix calls prepend by default, so this scale followed by a translate
			// subtracts the offset first and then divides by the scale, exactly undoing
			// screenMatrix.
			inverseScreenMatrix.Reset();
			inverseScreenMatrix.Scale((float)(1 / scale), (float)(1 / scale));
			inverseScreenMatrix.Translate((float)-offsetX, (float)-offsetY);
		}

		private void UpdateFaceVisibility()
		{
            // Corners with index 1, 2, 5 and 6 have Z = +1, so this tells whether the nearest
            // corner sits on the top face.
            _isuprightvertex = cubeVertices[nearestVertexIndex].Z > 0;

            double determinant;
            if (_isuprightvertex)
            {
                // Shoelace sum, twice the signed screen area of the triangle formed by corners 1,
                // 2 and 5, which all lie on the z = +1 face; its sign gives that face's winding on
                // screen.
                determinant = projectedVertices[1].X * projectedVertices[2].Y
                            - projectedVertices[2].X * projectedVertices[1].Y
                            + projectedVertices[2].X * projectedVertices[5].Y
                            - projectedVertices[5].X * projectedVertices[2].Y
                            + projectedVertices[5].X * projectedVertices[1].Y
                            - projectedVertices[1].X * projectedVertices[5].Y;
            }
            else
            {
                // The same signed area for corners 3, 0 and 7 on the z = -1 face.
                determinant = projectedVertices[3].X * projectedVertices[0].Y
                            - projectedVertices[0].X * projectedVertices[3].Y
                            + projectedVertices[0].X * projectedVertices[7].Y
                            - projectedVertices[7].X * projectedVertices[0].Y
                            + projectedVertices[7].X * projectedVertices[3].Y
                            - projectedVertices[3].X * projectedVertices[7].Y;
            }
            _isfrontvisible = determinant < 0;
		}

		/// <summary>
		/// Projects the eight corners, finds the bounds and the nearest and farthest corners, and
		/// then updates face visibility. The bounds are marked stale so the next UpdateBounds
		/// widens them again from scratch.
		/// </summary>
		private void UpdateVertices()
		{
			nearestVertexIndex = 0;
			farthestVertexIndex = 0;

			minX = double.MaxValue;
			minY = double.MaxValue;
			minZ = double.MaxValue;
			maxX = double.MinValue;
			maxY = double.MinValue;
			maxZ = double.MinValue;

			for (int vi = 0; vi < cubeVertices.Length; ++vi)
			{
				projectedVertices[vi] = cubeVertices[vi];
				projectedVertices[vi].Transform(viewTransform);

				// With >=, a tie in Z goes to the later corner index.
				if (projectedVertices[vi].Z >= maxZ)
				{
					nearestVertexIndex = vi;
					// Values are rounded through float before being stored in the double fields.
					maxZ = (float)projectedVertices[vi].Z;
				}
				if (projectedVertices[vi].Z < minZ) minZ = (float)projectedVertices[vi].Z;
				if (projectedVertices[vi].X > maxX) maxX = (float)projectedVertices[vi].X;
				if (projectedVertices[vi].Y > maxY) maxY = (float)projectedVertices[vi].Y;
				if (projectedVertices[vi].X < minX) minX = (float)projectedVertices[vi].X;
				if (projectedVertices[vi].Y < minY) minY = (float)projectedVertices[vi].Y;
			}

			// A cube's opposite corner is always at the greatest distance, so no second search is
			// needed.
			farthestVertexIndex = oppositeVertexIndices[nearestVertexIndex];
			UpdateFaceVisibility();
			_boundsValid = false;
		}

		/// <summary>
		/// Widens the running 2D bounds to include one projected point; Z is ignored.
		/// </summary>
		private void CalcMinMax(Vector4 point, ref double minx, ref double miny, ref double maxx, ref double maxy)
		{
			if (point.X > maxx) maxx = point.X;
			if (point.Y > maxy) maxy = point.Y;
			if (point.X < minx) minx = point.X;
			if (point.Y < miny) miny = point.Y;
		}

        /// <summary>
        /// From one cube corner, pushes outward along X, then Y, then Z by the given label margins,
        /// each time moving away from the origin. Each pushed point is projected and added to the
        /// bounds. start is only a scratch vector.
        /// </summary>
        private void CalcMinMaxTranslated(Vector4 start, int index, double sizeX, double sizeY, double sizeZ, 
            ref double minx, ref double miny, ref double maxx, ref double maxy)
        {
            if (cubeVertices[index].X > 0)
            {
                start.Set(cubeVertices[index].X + sizeX, cubeVertices[index].Y, cubeVertices[index].Z);
            }
            else
            {
                start.Set(cubeVertices[index].X - sizeX, cubeVertices[index].Y, cubeVertices[index].Z);
            }
            start.Transform(viewTransform);
            CalcMinMax(start, ref minx, ref miny, ref maxx, ref maxy);
            if (cubeVertices[index].Y > 0)
            {
                start.Set(cubeVertices[index].X, cubeVertices[index].Y + sizeY, cubeVertices[index].Z);
            }
            else
            {
                start.Set(cubeVertices[index].X, cubeVertices[index].Y - sizeY, cubeVertices[index].Z);
            }
            start.Transform(viewTransform);
            CalcMinMax(start, ref minx, ref miny, ref maxx, ref maxy);
            if (cubeVertices[index].Z > 0)
            {
                start.Set(cubeVertices[index].X, cubeVertices[index].Y, cubeVertices[index].Z + sizeZ);
            }
            else
            {
                start.Set(cubeVertices[index].X, cubeVertices[index].Y, cubeVertices[index].Z - sizeZ);
            }
            start.Transform(viewTransform);
            CalcMinMax(start, ref minx, ref miny, ref maxx, ref maxy);
        }

		/// <summary>
		/// Widens the projected bounds so axis labels fit inside the render rectangle. It skips
		/// work while the bounds are valid, except with AutoFit, which re-fits the axis scales on
		/// every call.
		/// </summary>
		private void UpdateBounds(Graphics g)
		{
			if (_boundsValid && !_autofit) return;

			// Label sizes are in cube units; only their Height values are used below, as margins.
			SizeF sizeX = area.AxisX.GetTotalSize(g);
			SizeF sizeY = area.AxisY.GetTotalSize(g);
			SizeF sizeZ = area.AxisZ.GetTotalSize(g);
			bool aligned = IsAxisAligned();

			// Auto fitting applies only when looking straight down the Z axis in an axis-aligned
			// view, i.e. with the eye's X and Y both within 1e-6 of zero.
			if (aligned && _autofit && Math.Abs(eyePosition.X) <= 1e-6 && Math.Abs(eyePosition.Y) <= 1e-6)
			{
				// For a 400×200 element the ratio is 2; with a Y label height of 0.2 and an X
				// label height of 0.1, XScale becomes (2 - 0.2) / 0.9 = 2 and YScale becomes 1. A
				// result below 1 is inverted onto the other axis instead.
				float ratio = (float)area.ElementWidth / (float)area.ElementHeight;
				if (ratio >= 1)
				{
					_xscale = (ratio - sizeY.Height) / (1 - sizeX.Height);
					if (_xscale < 1)
					{
						_yscale = 1 / _xscale;
						_xscale = 1;
					}
					else _yscale = 1;
				}
				else
				{
					_yscale = (1 / ratio - sizeX.Height) / (1 - sizeY.Height);
					if (_yscale < 1)
					{
						_xscale = 1 / _yscale;
						_yscale = 1;
					}
					else _xscale = 1;
				}
				// Both diagonal cells near zero means a 90° turn about Z, where data X runs
				// vertically on screen, so the two scales are exchanged.
				if (Math.Abs(rotationTransform.Cells[0, 0]) <= 1e-6 && Math.Abs(rotationTransform.Cells[1, 1]) <= 1e-6)
				{
					double swap = _xscale;
					_xscale = _yscale;
					_yscale = swap;
				}
				// Rebuilds the projection with the new scales without invalidating the area, since
				// this runs while the area is being laid out.
				RecalculateView(false);
			}

			if (aligned)
			{
				// An axis seen end-on collapses to a point, so its labels are dropped. The Z
				// labels are then rescaled by the axis scale that stretches them.
				if (Math.Abs(eyePosition.X) <= 1e-6 && Math.Abs(eyePosition.Y) <= 1e-6)
				{
					sizeZ = SizeF.Empty;
				}
				else if (Math.Abs(eyePosition.X) <= 1e-6 && Math.Abs(eyePosition.Z) <= 1e-6)
				{
					sizeY = SizeF.Empty;
					sizeZ.Height /= (float)_xscale;
				}
				else if (Math.Abs(eyePosition.Y) <= 1e-6 && Math.Abs(eyePosition.Z) <= 1e-6)
				{
					sizeX = SizeF.Empty;
					sizeZ.Height /= (float)_yscale;
				}
			}

			// Each cube direction is padded by the larger label height of the two axes that run
			// across it.
			double marginX = Math.Max(sizeY.Height, sizeZ.Height);
			double marginY = Math.Max(sizeX.Height, sizeZ.Height);
			double marginZ = Math.Max(sizeY.Height, sizeX.Height);

			double minx = minX, maxx = maxX, miny = minY, maxy = maxY;
			Vector4 start = new Vector4();

			// extend the bounds by the axis labels of the outer edges
			for (int vi = 0; vi < cubeVertices.Length; ++vi)
			{
				// The nearest and farthest corners project inside the silhouette, so they cannot
				// touch the bounding box.
				if (vi == nearestVertexIndex || vi == farthestVertexIndex) continue;

				// Only corners lying on an edge of the projected box (within 1e-6) can push the
				// box outward.
				if (Math.Abs(projectedVertices[vi].X - minX) <= 1e-6)
					CalcMinMaxTranslated(start, vi, marginX, marginY, marginZ, ref minx, ref miny, ref maxx, ref maxy);
				if (Math.Abs(projectedVertices[vi].Y - minY) <= 1e-6)
					CalcMinMaxTranslated(start, vi, marginX, marginY, marginZ, ref minx, ref miny, ref maxx, ref maxy);
				if (Math.Abs(projectedVertices[vi].X - maxX) <= 1e-6)
					CalcMinMaxTranslated(start, vi, marginX, marginY, marginZ, ref minx, ref miny, ref maxx, ref maxy);
				if (Math.Abs(projectedVertices[vi].Y - maxY) <= 1e-6)
					CalcMinMaxTranslated(start, vi, marginX, marginY, marginZ, ref minx, ref miny, ref maxx, ref maxy);
			}

			// The larger overhang on either side is applied to both sides, which keeps the padded
			// box centred on the cube.
			marginX = Math.Max(minX - minx, maxx - maxX);
			marginY = Math.Max(minY - miny, maxy - maxY);
			minX -= marginX;
			maxX += marginX;
			minY -= marginY;
			maxY += marginY;

			_boundsValid = true;
		}

		/// <summary>
		/// Copies the padded bounds into renderRect only when there is no custom shift or scale. Y
		/// takes maxY, the top edge.
		/// </summary>
		private void UpdateRenderRect()
		{
			if (_scale == 1 && _shiftx == 0 && _shifty == 0)
			{
				renderRect.Width = (float)(maxX - minX);
				renderRect.Height = (float)(maxY - minY);
				renderRect.X = (float)minX;
				renderRect.Y = (float)maxY;
			}
		}

		/// <summary>
		/// Fills the three faces that do not touch the nearest corner, i.e. the three meeting at
		/// the farthest corner, which lie behind the data. It uses the stored colour and draws
		/// nothing while that colour equals the style's.
		/// </summary>
		internal void FillBackFaces(Graphics g)
		{
			Brush brush = new SolidBrush(_backcolor);
			PointF[] points = new PointF[4];
			for (int face = 0; face < 6; ++face)
			{
				bool skip = false;
				for (int k = 0; k < 4; ++k)
				{
					// Leaving at once is enough: the points array is only used when all four
					// corners are copied.
					if (faceIndices[face, k] == nearestVertexIndex)
					{
						skip = true;
						break;
					}
					points[k].X = (float)projectedVertices[faceIndices[face, k]].X;
					points[k].Y = (float)projectedVertices[faceIndices[face, k]].Y;
				}
				if (!skip && !_backcolor.Equals(_baseChartStyle.BackColor)) g.FillPolygon(brush, points);
			}
			brush.Dispose();
		}

		/// <summary>
		/// Outlines the three faces that do not contain the farthest corner, i.e. the three meeting
		/// at the nearest corner, with the foreground pen.
		/// </summary>
		internal void DrawCubeEdges(Graphics g)
		{
			PointF[] points = new PointF[4];
			for (int face = 0; face < 6; ++face)
			{
				bool skip = false;
				for (int k = 0; k < 4; ++k)
				{
					if (faceIndices[face, k] == farthestVertexIndex)
					{
						skip = true;
						break;
					}
					points[k].X = (float)projectedVertices[faceIndices[face, k]].X;
					points[k].Y = (float)projectedVertices[faceIndices[face, k]].Y;
				}
				if (!skip) g.DrawPolygon(pen, points);
			}
		}

		/// <summary>
		/// True for the three faces that do not contain the nearest corner, the same set
		/// FillBackFaces paints.
		/// </summary>
		private bool IsFaceVisible(int face)
		{
			for (int k = 0; k < 4; ++k)
			{
				if (faceIndices[face, k] == nearestVertexIndex) return false;
			}
			return true;
		}

		#endregion

		#region Context menu and ScaleXYRatio

		/// <summary>
		/// Tests (x, y), in projected view coordinates, against the three faces IsFaceVisible
		/// accepts and returns true on the first face that NumericHelpers.IsConvexPolygon accepts.
		/// </summary>
		internal bool HitTestFaces(float x, float y)
		{ 
			for (int face = 0; face < 6; ++face)
			{
				if (IsFaceVisible(face))
				{
					PointF[] points = new PointF[5];
					for (int k = 0; k < 4; ++k)
					{
						points[k] = new PointF((float)projectedVertices[faceIndices[face, k]].X, (float)projectedVertices[faceIndices[face, k]].Y);
					}
					// The outline is closed by repeating the first corner, so five points are
					// passed.
					points[4] = new PointF(points[0].X, points[0].Y);

					if (NumericHelpers.IsConvexPolygon(5, points, x, y)) return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Decides which axis scale stretches text in the plane given by TM. Unit X and Y steps are
        /// projected through TM and compared with the rotated data axes; a match within a cosine of
        /// 0.99 (about 8°) picks that axis's scale.
        /// </summary>
        internal void GetScaleFactors(Matrix4 TM, out double xscale, out double yscale)
		{
			xscale = 1;
			yscale = 1;

			// Both scales at 1 make the outcome 1 either way, so the projection work is skipped.
			if (XScale == 1f && YScale == 1f) return;

			Vector4 vec1 = new Vector4(0.0f, 0.0f, 0.0f);
			Vector4 vec2 = new Vector4(1.0f, 0.0f, 0.0f);
			Vector4 vec3 = new Vector4(0.0f, 1.0f , 0.0f);

			vec1.Transform(TM);
			vec2.Transform(TM);
			vec3.Transform(TM);

			// Differences from the transformed origin give the directions of the text's horizontal
			// and vertical steps.
			vec2.Subtract(vec1);
			vec3.Subtract(vec1);

			vec1.Set(1f, 0f, 0f);
			vec1.Transform(rotationTransform);

			// A rotation leaves vec1 at unit length, so this is the cosine between the data X axis
			// and each text direction.
			double vec2normalized = (vec1.X*vec2.X + vec1.Y*vec2.Y + vec1.Z*vec2.Z)/vec2.Length();
			double vec3normalized = (vec1.X*vec3.X + vec1.Y*vec3.Y + vec1.Z*vec3.Z)/vec3.Length();
			// When the text's vertical direction lines up with data X, yscale also takes XScale.
			if (Math.Abs(vec2normalized) > 0.99f) xscale = XScale;
			if (Math.Abs(vec3normalized) > 0.99f) yscale = XScale;

			vec1.Set(0f, 1f, 0f);
			vec1.Transform(rotationTransform);
			vec2normalized = (vec1.X*vec2.X + vec1.Y*vec2.Y + vec1.Z*vec2.Z)/vec2.Length();
			double vec3normalized2 = (vec1.X*vec3.X + vec1.Y*vec3.Y + vec1.Z*vec3.Z)/vec3.Length();
			// The Y-axis checks run second, so they override the X-axis result if both match.
			if (Math.Abs(vec2normalized) > 0.99f) xscale = YScale;
			if (Math.Abs(vec3normalized2) > 0.99f) yscale = YScale;
		}

        #region String operations: Draw String, DrawEach Letter, plus Matrix function to draw the string into the matrix

        /// <summary>
        /// Places text at (x, y) in the plane given by transformation, with the current perspective
        /// scaling chained in front of it.
        /// </summary>
        internal void DrawTextAtPoint(Graphics gr, string str, Font font, Color c, Matrix4 transformation, float x, float y )
        {
            Matrix4 temp = new Matrix4(scaleTransform);
            temp.Multiply(transformation);
            DrawTextInPlane(gr, str, font, c, transformation, temp, x, y);
        }

        /// <summary>
        /// Draws text into a 3D plane. The string is measured at 1% size, its box is corrected for
        /// axis scaling, the box corners are projected through TM, and the text is drawn according
        /// to TextRotation.
        /// </summary>
        internal void DrawTextInPlane(Graphics gr, string str, Font font, Color c, Matrix4 transformation, Matrix4 TM, float x, float y)
        {
            double xscale, yscale;
            GetScaleFactors(transformation, out xscale, out yscale);
            // World-unit font at 1% of the stored size, matching the cube's small coordinate
            // range; a 12-unit font becomes 0.12.
            Font tempfont = new Font( font.FontFamily, ((float)0.01)*font.Size, font.Style, GraphicsUnit.World);
            SizeF strsize = gr.MeasureString(str,tempfont);
            if (xscale != 1)
            {
                // Narrows the box while keeping it centred, e.g. a width of 1.0 with xscale 2
                // moves x by 0.25 and leaves a width of 0.5; the later stretch by xscale restores
                // the visual width.
                x = x + (float)(0.5f * strsize.Width * (1 - 1 / xscale));
                strsize.Width = (float)(strsize.Width / xscale);
            }
            // y is given in line heights, so 1 places the text one line below the anchor.
            y = (float)(y * strsize.Height);

            if (yscale != 1)
            {
                y = (float)(y / yscale);
                strsize.Height = (float)(strsize.Height / yscale);
            }

			Vector4 vector0 = new Vector4(x, y, 0f);
			Vector4 vector1 = new Vector4(x, y + strsize.Height, 0f);
			Vector4 vector2 = new Vector4(x + strsize.Width, y + strsize.Height, 0f);
			Vector4 vector3 = new Vector4(x + strsize.Width, y, 0f);

			vector0.Transform(TM);
			vector1.Transform(TM);
			vector2.Transform(TM);
			vector3.Transform(TM);

			Brush brush = new SolidBrush(c);

			PointF[] tmp = new PointF[4];
			// Corners are ordered as GraphicsPath.Warp expects: top-left, top-right, bottom-left,
			// bottom-right of the source box.
			tmp[0] = new PointF((float)vector0.X, (float)vector0.Y);
			tmp[1] = new PointF((float)vector3.X, (float)vector3.Y);
			tmp[2] = new PointF((float)vector1.X, (float)vector1.Y);
			tmp[3] = new PointF((float)vector2.X, (float)vector2.Y);

			if (TextRotation == TextRotationEnum.None)
			{
                DrawRotatedText(gr, str, font, brush, tmp, false);
			}
			else if (TextRotation == TextRotationEnum.Rot2D)
			{
                DrawRotatedText(gr, str, font, brush, tmp, true);
			}
			else
			{
				// Rot3D: glyph outlines are built at the origin, flattened, then warped in
				// perspective from the unscaled text box onto the projected quad.
				GraphicsPath temppath = new GraphicsPath();
				StringFormat format = new StringFormat();
				format.LineAlignment = StringAlignment.Near;
				format.Alignment = StringAlignment.Near;

                temppath.AddString(str, tempfont.FontFamily, (int)tempfont.Style, tempfont.Size, new PointF(0f, 0f), format);
				format.Dispose();

				Matrix tempmatrix=new Matrix();

				// The source box undoes the earlier division by the axis scales, so warping onto
				// the quad produces the stretch.
				RectangleF tmprectnage = new RectangleF(0,0,(float)(strsize.Width*xscale),(float)(strsize.Height*yscale));
                temppath.Flatten(tempmatrix, 1e-06f);
                temppath.Warp(tmp, tmprectnage, tempmatrix, WarpMode.Perspective);
                // Anti-aliasing is switched on only for this fill and restored afterwards.
                SmoothingMode oldmode=gr.SmoothingMode;
				gr.SmoothingMode=SmoothingMode.AntiAlias;

				gr.FillPath(brush, temppath);
                gr.SmoothingMode = oldmode;

				temppath.Dispose();
			}

			brush.Dispose();
		    tempfont.Dispose();

		}

        /// <summary>
        /// Draws ordinary GDI+ text centred in a projected quad whose points are in top-left,
        /// top-right, bottom-left, bottom-right order. The caller's points are converted to page
        /// coordinates in place, and the graphics state is saved and restored around the drawing.
        /// </summary>
        internal void DrawRotatedText(Graphics g, string str, Font font, Brush brush, PointF[] path, bool linearonly)
        {
            GraphicsState state = g.Save();
            g.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, path);
            g.ResetTransform();

            // Midpoints of the left and right edges give the baseline direction; those of the top
            // and bottom edges give the text height.
            float Middle1x = (path[0].X + path[2].X) / 2;
            float Middle1y = (path[0].Y + path[2].Y) / 2;

            float Middle2x = (path[3].X + path[1].X) / 2;
            float Middle2y = (path[3].Y + path[1].Y) / 2;

            float Middlex = (path[0].X + path[1].X) / 2;
            float Middley = (path[0].Y + path[1].Y) / 2;

            float Middle2x2 = (path[2].X + path[3].X) / 2;
            float Middle2y2 = (path[2].Y + path[3].Y) / 2;

            // A degenerate projection can yield NaN midpoints; nothing is drawn then.
            if (
                !float.IsNaN(Middle1x)
                && !float.IsNaN(Middle2x)
                && !float.IsNaN(Middlex)
                && !float.IsNaN(Middle2x2)
                && !float.IsNaN(Middle1y)
                && !float.IsNaN(Middle2y)
                && !float.IsNaN(Middley)
                && !float.IsNaN(Middle2y2))
            {
                float dx = (Middle2x - Middle1x);
                float dy = (Middle2y - Middle1y);

                float dx2 = (Middle2x2 - Middlex);
                float dy2 = (Middle2y2 - Middley);

                // The font is 80% of the quad's height, e.g. 16 units for a 20-unit quad, and text
                // smaller than 1 unit is skipped.
                float size = (float)Math.Sqrt(dx2 * dx2 + dy2 * dy2) * (float)0.8;

                float alpha;

                alpha = (float)(Math.Atan2(dy, dx) * radToDeg);
                if (size > 1)
                {
                    Font tempfont = new Font(font.FontFamily, size, font.Style, GraphicsUnit.World);
                    Matrix matrix = new Matrix();
                    matrix.Translate((Middle1x + Middle2x) / 2, (Middle1y + Middle2y) / 2);
                    // Only Rot2D turns the text to the baseline angle; None keeps it upright at
                    // the quad's centre.
                    if (linearonly)
                    {
                        matrix.Rotate(alpha);
                    }

                    g.MultiplyTransform(matrix);
                    StringFormat format = new StringFormat();
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    g.DrawString(str, tempfont, brush, 0, 0, format);
                    tempfont.Dispose();
                }
            }
            g.Restore(state);
        }

		/// <summary>
		/// Moves the anchor by the padded label size according to the compass side: East and West
		/// move y by half the height, West also moves x by the full width, North and South move x
		/// by half the width, and North also moves y by the full height. Other values leave the
		/// anchor unchanged.
		/// </summary>
		private void AdjustToLargest(SizeF strsize, ref float x, ref float y, LabelCompassEnum Compass)
		{
            switch (Compass)
            {
                default:
                    break;

                case LabelCompassEnum.East:
                    y = y + strsize.Height / 2;
                    break;
                case LabelCompassEnum.West:
                    y = y + strsize.Height / 2;
                    x = x - strsize.Width;
                    break;
                case LabelCompassEnum.North:
                    x = x - strsize.Width / 2;
                    y = y - strsize.Height;
                    break;
                case LabelCompassEnum.South:
                    x = x - strsize.Width / 2;
                    break;
            }

        }

		/// <summary>
		/// Measures with the given font and scales the result by textScale, e.g. 200×30 becomes
		/// 2×0.3.
		/// </summary>
		internal SizeF MeasureScaledText (Graphics g, string str, Font fo)
		{
			SizeF tmp = g.MeasureString(str, fo);
			tmp.Width *=textScale;
			tmp.Height *=textScale;
            return tmp;
		}

        /// <summary>
        /// Draws a label with a filled background, an optional border and text warped onto the
        /// background's plane. Returns the four projected corners of the background in perimeter
        /// order.
        /// </summary>
        internal PointF[] DrawLabelBackground(Graphics gr, string str, C1.Win.C1Chart3DBase.baseChartStyle style, Matrix4 rotationVectorToICS,
			float x, float y, LabelCompassEnum Compass)
		{
            // The same 1% world-unit scaling used for other text drawn into the cube.
            Font font = new Font(style.Font.FontFamily, style.Font.Size * (float)0.01, style.Font.Style, GraphicsUnit.World);
            SizeF size = gr.MeasureString(str, font);
			float sizesquare;
			if (size.Width > size.Height)
			{
				sizesquare = size.Height;
			}
			else
			{
				sizesquare = size.Width;
			}

			// add border to string render, necessary to have an enough space for text for certain directions...
			sizesquare*=(float)0.25;

			// Padding is a quarter of the smaller dimension on every side, e.g. text of 2.0×0.4
			// gets 0.1 padding, giving a 2.2×0.6 background.
			SizeF strsize = size;
			strsize.Width += 2*sizesquare;
			strsize.Height += 2*sizesquare;

			AdjustToLargest(strsize, ref x, ref y,Compass);
			// The text box sits inside the padded box, offset by the padding on each side.
			Vector4 vector0 = new Vector4(x+sizesquare,y+sizesquare,0f);
			Vector4 vector1 = new Vector4(x+sizesquare,y+size.Height+sizesquare,0f);
			Vector4 vector2 = new Vector4(x+size.Width+sizesquare,y+size.Height+sizesquare,0f);
			Vector4 vector3 = new Vector4(x+size.Width+sizesquare,y+sizesquare,0f);
			
			vector0.Transform(rotationVectorToICS);
			vector1.Transform(rotationVectorToICS);
			vector2.Transform(rotationVectorToICS);
			vector3.Transform(rotationVectorToICS);
			
			Vector4 rect0 = new Vector4(x,y,0f);
			Vector4 rect1 = new Vector4(x,y+strsize.Height,0f);
			Vector4 rect2 = new Vector4(x+strsize.Width,y+strsize.Height,0f);
			Vector4 rect3 = new Vector4(x+strsize.Width,y,0f);

			rect0.Transform (rotationVectorToICS);
			rect1.Transform (rotationVectorToICS);
			rect2.Transform (rotationVectorToICS);
			rect3.Transform (rotationVectorToICS);

			SolidBrush back = new SolidBrush(style.BackColor);

			GraphicsPath textpath = new GraphicsPath();

			PointF[] bordertest = new PointF[]{new PointF((float)vector0.X, (float)vector0.Y) , new PointF((float)vector3.X, (float)vector3.Y),
												  new PointF((float)vector1.X, (float)vector1.Y), new PointF((float)vector2.X, (float)vector2.Y)};

			//vector3 vector0 determines clock orientation
			//if true backsite
			if (bordertest[0].X*(bordertest[1].Y-bordertest[2].Y)
				+bordertest[1].X*(bordertest[2].Y - bordertest[0].Y) + bordertest[2].X*(bordertest[0].Y-bordertest[1].Y) < 0)
			{
				// Swapping the left and right corners un-mirrors the text when the label is seen
				// from its back side.
				PointF tmpFloat = bordertest[0];
				bordertest[0] = bordertest[1];
				bordertest[1] = tmpFloat;

				tmpFloat = bordertest[2];
				bordertest[2] = bordertest[3];
				bordertest[3] = tmpFloat;
			}
			
			// Glyph outlines are built at the origin at the measured size, so the source rectangle
			// below matches them exactly.
			textpath.AddString(str,font.FontFamily, (int)font.Style,font.Size,new PointF(0,0),new StringFormat());
			Matrix temp = new Matrix();
			RectangleF tmprectnage = new RectangleF(new PointF(0,0),size);
			
			textpath.Flatten(temp,tolerance);
            textpath.Warp(bordertest, tmprectnage, temp, WarpMode.Perspective, tolerance);
            // The order 3, 0, 1, 2 walks around the rectangle's perimeter, so the polygon fill
            // does not cross itself.
            PointF[] returnvalue = new PointF[]{new PointF((float)rect3.X, (float)rect3.Y), new PointF((float)rect0.X, (float)rect0.Y), new PointF((float)rect1.X, (float)rect1.Y),
												new PointF((float)rect2.X, (float)rect2.Y)};

			gr.FillPolygon(back,returnvalue);
			
			if ((style.Border.BorderStyle != C1.Win.C1Chart3DBase.BorderStyleEnum.None))
			{
				// Border thickness is scaled to cube units, e.g. 2 becomes 0.01.
				Pen borderPen = new Pen (style.ForeColor, style.Border.Thickness/200f);
                gr.DrawPolygon(borderPen, returnvalue);
                borderPen.Dispose();
			}

			// The background brush is reused in the foreground colour for the text.
			back.Color = style.ForeColor;
			gr.FillPath(back,textpath);

            textpath.Dispose();
			back.Dispose();

            font.Dispose();

            return returnvalue;
		}

		#endregion

		#endregion

		#region Axis ranges and rotation

		/// <summary>
		/// Stores one axis's minimum and range and rebuilds the cube transform and projection. An
		/// axis type outside X, Y and Z changes nothing but still rebuilds.
		/// </summary>
		internal void SetAxisRange(AxisTypeEnum axistype, double newmin, double newrange)
		{
			if (axistype == AxisTypeEnum.AxisX)
			{
				_xleft = newmin; _xtranslate = newrange;
			}
			else if (axistype == AxisTypeEnum.AxisY)
			{
				_ytop = newmin; _ytranslate = newrange;
			}
			else if (axistype == AxisTypeEnum.AxisZ)
			{
				_zbottom = newmin; _ztranslate = newrange;
			}
            UpdateCubeTransform ();
		}

        internal double AxisLengthX
        {
            get { return _xtranslate; }
        }
        internal double AxisLengthY
        {
            get { return _ytranslate; }
        }

		/// <summary>
		/// X and Y turn a fraction into a data value (min 0, range 10, value 0.5 gives 5). Z
		/// instead maps a data value into [-1,1]: bottom 0, range 10, value 5 gives 0.
		/// </summary>
		internal double ToAxisCoordinate(AxisTypeEnum axistype, double value)
		{
			if (axistype == AxisTypeEnum.AxisX)
			{
				return _xleft + _xtranslate*value;
			}
			else if (axistype == AxisTypeEnum.AxisY)
			{
				return _ytop + _ytranslate*value;
			}
			return ( (value - _zbottom) / _ztranslate)  * 2 - 1;
		}

        /// <summary>
        /// Computes the rotation angles that follow a mouse drag, either freely or around one axis.
        /// </summary>
        /// <param name="mouseX">x movement of the mouse</param>
        /// <param name="mouseY">y movement of the mouse</param>
        /// <param name="axistype">axis to rotate around, or none for a free rotation</param>
        /// <param name="ax">rotation around the x-axis</param>
        /// <param name="ay">rotation around the y-axis</param>
        /// <param name="az">rotation around the z-axis</param>
		internal void ComputeRotationFromDrag (float mouseX, float mouseY, AxisTypeEnum axistype, ref float ax, ref float ay, ref float az)
		{
			float length, angle;
			switch (axistype)
			{
                // the mouse movement simulates a rotation that follows the direction the user drags
				case AxisTypeEnum.None: 
					// A zero-length drag leaves the ref angles unchanged.
					length = (float)Math.Sqrt(mouseX*mouseX+mouseY*mouseY);

					if (length == 0) break;

					// Dragging across the full element width turns the view by 180°. For a drag of
					// (30, 40) on a 500-wide element, the length is 50 and the angle 18°, split
					// into -14.4° about X and 10.8° about Y.
					angle = 180f*length/area.ElementWidth;

					RotateBy(angle*(-mouseY)/length,angle*(mouseX)/length,axistype, out ax, out ay, out az);
					break;

                // the two ends of the axis are transformed into the current view; the mouse
                // movement along their direction gives the rotation angle
				case AxisTypeEnum.AxisX:
				case AxisTypeEnum.AxisY:
				case AxisTypeEnum.AxisZ:
					Vector4 vector0 = new Vector4();
					Vector4 vector1 = new Vector4();
					// The axis's two ends, at -1 and +1 on that axis, are projected to find its
					// on-screen direction.
					vector0[(int)axistype] = -1;
					vector1[(int)axistype] = 1;

					vector0.Transform(viewTransform);
					vector1.Transform(viewTransform);

					float x1 = (float)(vector1.X-vector0.X);
					float y1 = (float)(vector1.Y-vector0.Y);

					length = x1*x1+y1*y1;

					// An axis shorter than 10 units on screen, e.g. one seen nearly end-on, falls
					// back to a horizontal direction so the division stays well defined.
					if (length < 100)
					{
						x1 = 10;
						y1 = 0;
						length = 100;
					}

					// The projection of the drag onto the axis direction, divided by the squared
					// length; an axis projected to (100, 0) with a drag of 50 along X turns by
					// 22.5°.
					angle = 45f*((mouseX)*x1+(mouseY)*y1)/length;
					RotateBy(angle,0,axistype, out ax, out ay, out az);
					break;
			}			
		}

		/// <summary>
		/// Composes the drag rotation with the current rotationTransform and returns the resulting
		/// angles in radians. RefreshView here rebuilds from the stored angles, which this method
		/// does not change.
		/// </summary>
		private void RotateBy (float x, float y, AxisTypeEnum axistype, out float ax, out float ay, out float az)
		{
			Matrix4 rotation = new Matrix4();

			switch(axistype)
			{
				case AxisTypeEnum.None:
					rotation.RotateAxis(AxisTypeEnum.AxisX, x*degToRad);
					rotation.RotateAxis(AxisTypeEnum.AxisY, y*degToRad);
					// In free rotation the new turns about X and Y are combined with the existing
					// rotation. In the axis case that rotation comes first and then the turn about
					// the chosen axis.
					rotation.Multiply(rotationTransform);
					break;
				case AxisTypeEnum.AxisX:
				case AxisTypeEnum.AxisY:
				case AxisTypeEnum.AxisZ:
					rotation.Multiply(rotationTransform);
					rotation.RotateAxis(axistype, x*degToRad);
					break;
			}

			ExtractEulerAngles (rotation, out ax, out ay, out az);
			RefreshView();
		}

		/// <summary>
		/// Recovers the X, Y and Z angles, in radians, from a rotation matrix built X, then Y, then
		/// Z.
		/// </summary>
		internal void ExtractEulerAngles (Matrix4 rotation, out float x, out float y, out float z)
		{
			y = (float)Math.Asin(rotation.Cells[0,2]); 
			// True when cos y is too small to change 1 in double precision, i.e. Y at ±90°. X and
			// Z can then no longer be told apart, so all of the turn goes into X.
			if ((1 + Math.Cos ((double)y)) == 1)
			{
				x = (float)Math.Atan2 (rotation.Cells[1,0], rotation.Cells[1,1]);
				z = 0;
			}
			else
			{
				x = (float)Math.Atan2(-rotation.Cells[1,2], rotation.Cells[2,2]);
				z = (float)Math.Atan2(-rotation.Cells[0,1], rotation.Cells[0,0]);
			}
		}

        /// <summary>
        /// Takes radians directly, unlike the RotationX, RotationY and RotationZ setters, which
        /// take degrees.
        /// </summary>
        internal void SetRotationAngles(float ax, float ay, float az)
		{
			DEFAULT_ROTATIONX = ax;
			DEFAULT_ROTATIONY = ay;
			DEFAULT_ROTATIONZ = az;

			RefreshView();
		}

		#endregion

        #region other methods

        /// <summary>
        /// Stores the viewport values with no range check and only invalidates; the screen matrices
        /// follow on the next FitToRectangle.
        /// </summary>
        internal void SetShiftAndScale(float shiftx, float shifty, float scale)
		{
			_shiftx = shiftx;
			_shifty = shifty;
			_scale = scale;
            NotifyChanges();
		}

        public event RotateEventHandler BeforeRotate;
        public event RotateEventHandler AfterRotate;

        /// <summary>
        /// BeforeRotate handlers run before the angles are read from args, and AfterRotate runs
        /// after the view has been refreshed. Without an area no event fires.
        /// </summary>
        internal void ApplyRotation(RotateEventArgs args)
        {
			if (area==null) return;

            if (BeforeRotate != null) BeforeRotate(this, args);
            SetRotationAngles(args.RotationX, args.RotationY, args.RotationZ);
            if (AfterRotate != null) AfterRotate(this, args);
        }
        /// <summary>
        /// Applies a viewport shift and scale; ignored while no area is attached.
        /// </summary>
        internal void ApplyRotationVector(ViewportPosition args)
        {
            if (area == null) return;
            SetShiftAndScale(args.HorizontalShift, args.VerticalShift, args.Scale);
        }

		/// <summary>
		/// Requires Perspective at its 10000 cap and the three whole-degree angles' remainders
		/// modulo 90 to sum to zero, as with 0, 90 and 180.
		/// </summary>
		internal bool IsAxisAligned()
		{
			if (PERSPECTIVE >= 10000 && (RotationX%90 + RotationY%90 + RotationZ%90) == 0) return (true);
			return (false);
		}
        #endregion

		#region constants

		/// <summary>
		/// Conversion factors shared by the angle properties, the view state and text rotation.
		/// </summary>
		internal static double degToRad = Math.PI / 180;
		internal static double radToDeg = 1/degToRad;
        internal static double quarterPi = Math.PI/4;
        /// <summary>
        /// Normalises the perspective factor so that equal axis scales of 1 leave PERSPECTIVE
        /// unchanged.
        /// </summary>
        internal static double invSqrt2 = 1 / Math.Sqrt(2.0);
        #endregion

		#region Misc Params

        /// <summary>
        /// Corner indices for the six faces: x = -1, x = +1, y = -1, y = +1, z = -1 and z = +1,
        /// each listed around its outline so the points form a polygon.
        /// </summary>
        internal static int[,] faceIndices = new int[,]{{0,1,2,3}, {4,5,6,7}, {0,7,6,1}, {2,5,4,3}, {0,3,4,7}, {1,6,5,2}};
		/// <summary>
		/// For each corner, the index of the diametrically opposite one; entry 0 is 5, because
		/// (-1,-1,-1) faces (1,1,1).
		/// </summary>
		internal static int[] oppositeVertexIndices=new int[]{5,4,7,6, 1,0,3,2};

		#endregion

	}
	#endregion ** Chart3DView class
}
