namespace Internal
{
    /// <summary>
    ///   Storage for a brush instance.
    /// </summary>
    internal class DRAROVEL_3DRenderer_BrushImpl : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Brush object.
        /// </summary>
        internal OS8 FBrush;
        /// <summary>
        ///   Color of the brush instance.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_Color FColor;
        /// <summary>
        ///    Style of the brush instance.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_BrushStyle FStyle;
        /// <summary>
        ///   Bitmap of the brush instance.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_Bitmap FBitmap;
        /// <summary>
        ///   Point for texture drawing.
        /// </summary>
        internal System.Drawing.Point FOrigin;
        /// <summary>
        /// Bitmap resolution (dots per inch).
        /// </summary>
        internal int FPPI;
        /// <summary>
        /// Use to determine if object was modified.
        /// </summary>
        internal bool FModified;
        /// <summary>
        /// Set color of the brush instance.
        /// </summary>
        /// <param name="_value">color to be set</param>
        protected internal void fset_Color( LorlaRel.RENNORIX.DRAROVEL_Color _value )
        {
            // Only a real change in the ARGB value marks the brush as modified, so setting the
            // same color again does not force GetBrush to rebuild the brush object.
            if ( FColor.ARGB != _value.ARGB )
            {
                FColor = _value;
                FModified = true;
            }
        }

        /// <summary>
        /// Set style of the brush instance.
        /// </summary>
        /// <param name="_value">brush style to be set</param>
        protected internal void fset_Style( LorlaRel.RENNORIX.DRAROVEL_BrushStyle _value )
        {
            if ( FStyle != _value )
            {
                FStyle = _value;
                FModified = true;
            }
        }

        /// <summary>
        /// Set bitmap pattern of the brush instance.
        /// </summary>
        /// <param name="_value">bitmap to be set</param>
        protected internal void fset_Bitmap( LorlaRel.RENNORIX.DRAROVEL_Bitmap _value )
        {
            // Compared by reference, not content: assigning a different bitmap object with the
            // same pixels still triggers a rebuild, while changing pixels inside the current
            // bitmap does not.
            if ( !ReferenceEquals( FBitmap, _value ) )
            {
                FBitmap = _value;
                FModified = true;
            }
        }

        /// <summary>
        /// Class destructor.
        /// </summary>
        protected internal override void doDestroy()
        {
            // FreeObject takes a ref object, so the field is routed through a local and written
            // back, which leaves FBrush holding whatever FreeObject left behind.
            object __disp;
            __disp = FBrush;
            LorlaRel.RTL.__Global.FreeObject( ref __disp );
            FBrush = (OS8)__disp;
            base.doDestroy();
        }
        /// <summary>
        /// Public constructor for DRAROVEL_3DRenderer_BrushImpl class.
        /// </summary>
        public DRAROVEL_3DRenderer_BrushImpl()
            : base()
        {
            FBrush              = null;
            FColor              = LorlaRel.RENNORIX.DRAROVEL_Color.White;
            FStyle              = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
            FBitmap             = null;
            FOrigin             = new System.Drawing.Point( 0, 0 );
            // 96 is the default resolution passed to the brush on creation; changing PPI alone
            // does not set FModified, so a new value only takes effect at the next rebuild.
            FPPI                = 96;
            FModified           = false;
        }

        /// <summary>
        /// Get pointer to brush handle.
        /// </summary>
        /// <param name="canvas">canvas</param>
        /// <param name="_renderer">form wide 3D renderer</param>
        /// <returns>
        /// Pointer to brush handle.
        /// </returns>
        public OS8 GetBrush(LorlaRel.RENNORIX.SharpDX.T_CanvasEncapsulation canvas, SSW _renderer)
        {
            OS8 result;
            object __disp;
            // A rebuild happens when no brush exists yet or any tracked property changed since the
            // last call; otherwise the cached brush is reused.
            if ((FBrush == null) || (FModified))
            {
                // The old brush is kept aside and freed only after its replacement is built, so
                // FBrush is never left pointing at a freed object if construction order matters to
                // the renderer.
                result = FBrush;
                // redefine current brush
                FBrush = new OS8( canvas.Target, _renderer, FColor, FStyle, FBitmap, FPPI);

                __disp = result;
                LorlaRel.RTL.__Global.FreeObject( ref __disp );
                result = (OS8)__disp;
            }
            // Only bitmap or hatched brushes get a translation, since a solid or clear fill looks
            // the same at any offset. Example: origin (10, 5) shifts the pattern 10 right and 5
            // down.
            if ( ( FBitmap != null ) ||
                 ( !( FStyle == LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid ) &&
                   !( FStyle == LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear   ) )
               )
            {
                // transforms brush as defined
                FBrush.chhd.Transform = SharpDX.Matrix3x2.Translation(new SharpDX.Vector2(GetOrigin().X, GetOrigin().Y));
            }
            // The origin transform is reapplied on every call, even to a cached brush, because
            // SetOrigin does not mark the brush as modified.
            result = FBrush;
            // reset modify flag
            FModified = false;
            return result;
        }

        /// <summary>
        /// Brush color.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Color Color
        {
            get
            {
                return FColor ;
            }
            set
            {
                fset_Color( value );
            }
        }

        /// <summary>
        /// Brush style.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_BrushStyle Style
        {
            get
            {
                return FStyle ;
            }
            set
            {
                fset_Style( value );
            }
        }

        /// <summary>
        /// Pointer to bitmap object.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Bitmap Bitmap
        {
            get
            {
                return FBitmap ;
            }
            set
            {
                fset_Bitmap( value );
            }
        }

        /// <summary>
        /// Get brush origin.
        /// </summary>
        /// <returns>
        /// Brush origin
        /// </returns>
        public System.Drawing.Point GetOrigin()
        {
            return FOrigin;
        }

        /// <summary>
        /// Set brush origin.
        /// </summary>
        /// <param name="_origin">New origin</param>
        public void SetOrigin(System.Drawing.Point _origin)
        {
            FOrigin = _origin;
        }

        /// <summary>
        /// Image resolution (dots per inch).
        /// </summary>
        public int PPI
        {
            get
            {
                return FPPI ;
            }
            set
            {
                FPPI = value ;
            }
        }

    }
}
