namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Abstract graticule label styling settings.
    /// </summary>
    public class DRAROVEL_GraticuleLabel : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal bool FEnabled ;
        internal LorlaRel.RENNORIX.DRAROVEL_Font FFont ;
        internal LorlaRel.RENNORIX.DRAROVEL_Color FShadowColor ;
        internal LorlaRel.RENNORIX.DRAROVEL_GraticuleLabelPosition FPosition ;
        internal LorlaRel.RENNORIX.DRAROVEL_GraticuleLabelOrientation FOrientation ;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_GraticuleLabel(
        )
        {
            FEnabled = true;
            FFont = new LorlaRel.RENNORIX.DRAROVEL_Font() ;
            FFont.Size = 8 ;
            // Near-white shadow with alpha 254 rather than 255.
            FShadowColor = LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB( 254 ,255 ,255 ,255 );
            FPosition = LorlaRel.RENNORIX.DRAROVEL_GraticuleLabelPosition.Left ;
            FOrientation = LorlaRel.RENNORIX.DRAROVEL_GraticuleLabelOrientation.Follow ;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy(
        )
        {
            // FreeObject takes an object by ref, so the field goes through a local and is assigned
            // back from it afterwards. This lets the field pick up whatever FreeObject leaves in
            // the local.
            object font = FFont ;
            LorlaRel.RTL.__Global.FreeObject( ref font ) ;
            FFont = font as LorlaRel.RENNORIX.DRAROVEL_Font ;
            base.doDestroy() ;
        }

        /// <summary>
        /// Returns true if the label is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return FEnabled ;
            }
        }

        /// <summary>
        /// Font styling.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Font Font
        {
            get
            {
                return FFont ;
            }
        }

        /// <summary>
        /// Shadow color.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Color ShadowColor
        {
            get
            {
                return FShadowColor ;
            }
        }

        /// <summary>
        /// Label position.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_GraticuleLabelPosition Position
        {
            get
            {
                return FPosition ;
            }
            set
            {
                FPosition = value ;
            }
        }

        /// <summary>
        /// Label orientation reference.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_GraticuleLabelOrientation Orientation
        {
            get
            {
                return FOrientation ;
            }
            set
            {
                FOrientation = value ;
            }
        }
    }

    /// <summary>
    /// Abstract graticule styling settings.
    /// </summary>
    public class DRAROVEL_GraticuleStyle : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal bool FEnabled ;
        internal LorlaRel.RENNORIX.DRAROVEL_Pen FPen ;
        internal LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel FLabelA ;
        internal LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel FLabelM ;
        internal LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel FLabelB ;
        internal double FStep ;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_GraticuleStyle(
        )
        {
            FEnabled = true;
            FPen = new LorlaRel.RENNORIX.DRAROVEL_Pen() ;
            FLabelA = new LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel() ;
            // FLabelB is created before FLabelM, and doDestroy frees them in that same order.
            FLabelB = new LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel() ;
            FLabelM = new LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel() ;
            // A negative step is kept as given; the shown code places no range check on Step.
            FStep = -4d ;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy(
        )
        {
            // Frees the pen and the three labels this style created in its constructor. Each one
            // goes through the same ref-local round trip so that its field is updated from the
            // local afterwards.
            object obj = FPen ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FPen = obj as LorlaRel.RENNORIX.DRAROVEL_Pen ;
            obj = FLabelA ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FLabelA = obj as LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel ;
            obj = FLabelB ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FLabelB = obj as LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel ;
            obj = FLabelM ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FLabelM = obj as LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel ;
            base.doDestroy() ;
        }

        /// <summary>
        /// Returns true if the style is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return FEnabled ;
            }
        }

        /// <summary>
        /// Pen styling.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Pen Pen
        {
            get
            {
                return FPen ;
            }
        }

        /// <summary>
        /// Label A styling.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel LabelA
        {
            get
            {
                return FLabelA ;
            }
        }

        /// <summary>
        /// Label M styling.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel LabelM
        {
            get
            {
                return FLabelM ;
            }
        }

        /// <summary>
        /// Label B styling.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_GraticuleLabel LabelB
        {
            get
            {
                return FLabelB ;
            }
        }

        /// <summary>
        /// Step of the graticule.
        /// </summary>
        public double Step
        {
            get
            {
                return FStep ;
            }
            set
            {
                FStep = value ;
            }
        }
    }

    /// <summary>
    /// Graticule (grid overlay) styling settings.
    /// </summary>
    public class DRAROVEL_Graticule : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal LorlaRel.RENNORIX.DRAROVEL_Viewer FViewer ;
        internal bool FEnabled ;
        internal LorlaRel.RENNORIX.DRAROVEL_GraticuleMode FMode ;
        internal LorlaRel.RENNORIX.DRAROVEL_GraticuleStyle FHorizontalStyle ;
        internal LorlaRel.RENNORIX.DRAROVEL_GraticuleStyle FVerticalStyle ;

        /// <summary>
        /// Set the Enabled property value.
        /// <param name="_value">new property value</param>
        /// </summary>
        internal void SetEnabled(
             bool                      _value
        )
        {
            // Returning early when the value is unchanged avoids asking the viewer to repaint for
            // nothing.
            if ( FEnabled == _value )
            {
                return ;
            }

            FEnabled = _value ;

            // Only the topmost drawing of the viewer is invalidated, so toggling the grid does not
            // make the whole map redraw. FViewer must be non-null here, because the constructor
            // stores _viewer without a check.
            FViewer.InvalidateTopmost();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_viewer">viewer to be bind with</param>
        public DRAROVEL_Graticule(
             LorlaRel.RENNORIX.DRAROVEL_Viewer    _viewer
        )
        {
            // The viewer is only referenced and is not freed in doDestroy, so it stays owned by
            // the caller.
            FViewer = _viewer ;
            FMode = DRAROVEL_GraticuleMode.LatLon ;
            FHorizontalStyle = new LorlaRel.RENNORIX.DRAROVEL_GraticuleStyle() ;
            FVerticalStyle = new LorlaRel.RENNORIX.DRAROVEL_GraticuleStyle() ;

            // Only the horizontal pen colour and the vertical pen style are set here. Every other
            // pen setting keeps whatever default DRAROVEL_Pen gives it.
            FHorizontalStyle.FPen.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
            FVerticalStyle.FPen.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
            // The graticule starts hidden. Setting Enabled to true afterwards is what first
            // triggers a repaint.
            FEnabled = false;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy(
        )
        {
            // Only the two styles created in the constructor are freed. Each style's own doDestroy
            // then frees its pen and labels.
            object obj = FHorizontalStyle ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FHorizontalStyle = obj as LorlaRel.RENNORIX.DRAROVEL_GraticuleStyle ;
            obj = FVerticalStyle ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FVerticalStyle = obj as LorlaRel.RENNORIX.DRAROVEL_GraticuleStyle ;
            base.doDestroy() ;
        }

        /// <summary>
        /// Returns true if the graticule should be shown.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return FEnabled ;
            }
            // All changes go through SetEnabled so that the viewer is repainted on a real change.
            // Mode and Position, in contrast, are plain stores that trigger no redraw.
            set
            {
                SetEnabled( value );
            }
        }

        /// <summary>
        /// Graticule drawing mode.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_GraticuleMode Mode
        {
            get
            {
                return FMode ;
            }
            set
            {
                FMode = value ;
            }
        }

        /// <summary>
        /// Settings of the horizontal graticule styling.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_GraticuleStyle HorizontalStyle
        {
            get
            {
                return FHorizontalStyle ;
            }
        }

        /// <summary>
        /// Settings of the vertical graticule styling.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_GraticuleStyle VerticalStyle
        {
            get
            {
                return FVerticalStyle ;
            }
        }

        /************************************************************************/
        /* MetaObject management                                                */
        /************************************************************************/

        /// <summary>
        /// Return ActualType of the class.
        /// </summary>
        /// <returns>
        /// ActualType of the class.
        /// </returns>
        /// <remarks>
        /// Method returns an actual type of the current class, useful to avoid\ninheritance of the types.
        /// </remarks>
        public virtual MetaClass GetMetaClass(
        )
        {
            // A subclass overrides this to return its own MetaClass, so code holding the base type
            // can find the actual type.
            return MetaClass.Instance;
        }

        /// <summary>
        /// Declaration of the class for MetaObject management.
        /// </summary>
        public class MetaClass
            {

                /// <summary>
                /// Unique instance of MetaClass.
                /// </summary>
                public static readonly MetaClass Instance = new MetaClass();

                /// <summary>
                /// Constructor.
                /// </summary>
                protected internal MetaClass()
                {
                }

                /// <summary>
                /// Return a type for the reflection purpose.
                /// </summary>
                /// <returns>
                /// ActualType of the class.
                /// </returns>
                /// <remarks>
                /// Method returns actual type of the current class.
                /// </remarks>
                public virtual System.Type ActualType()
                {
                    return typeof(DRAROVEL_Graticule);
                }

                /// <summary>
                /// Makes a MetaClass type object convertable to type.
                /// </summary>
                public static implicit operator System.Type(
                    MetaClass aInst)
                {
                    // Lets a MetaClass be used wherever a System.Type is expected, by passing the
                    // conversion to ActualType.
                    return aInst.ActualType();
                }

                /// <summary>
                /// Return a new DRAROVEL_Graticule type object.
                /// </summary>
                public virtual object @new(DRAROVEL_Viewer _viewer)
                {
                    // Factory counterpart of the constructor. A derived MetaClass overrides this
                    // so that @new builds the derived type.
                    return new DRAROVEL_Graticule(_viewer);
                }
        }
    }
}
