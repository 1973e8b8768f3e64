namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using LorlaRel.RTL;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    ///   Abstract symbol description with rendering utility.
    /// </summary>
    public abstract class DRAROVEL_SymbolAbstract : DRAROVEL_ObjectDisposable
    {
        internal string                FName                 ;
        internal float                 FNativeSize           ;
        internal float                 FNativeHeight         ;
        internal float                 FNativeWidth          ;
        internal int                   FSize                 ;
        internal int                   FWidth                ;
        internal int                   FHeight               ;
        internal PointF                FCenter               ;
        internal bool                  FIsFileBased          ;
        internal bool                  FAutoCenter           ;
        internal DRAROVEL_ThreadClass      FThreadLock           ;
        internal double                FViewerRotation       ;
        internal double                FRotation             ;
        internal double                FRotationSin          ;
        internal double                FRotationCos          ;
        internal double                FTextRotation         ;
        internal IGIS_Viewer           FViewer               ;
        internal Object                FRenderer             ;
        internal double                FScaleY               ;
        internal double                FPixelSize            ;
        internal double                FScale                ;
        internal double                FScaleX               ;
        internal DRAROVEL_Color            FColor1               ;
        internal DRAROVEL_Color            FColor2               ;
        internal double                FAngle                ;
        internal int                   FGap                  ;
        internal DRAROVEL_LabelPosition    FPosition             ;
        internal Point                 FOffset               ;
        internal string                path                  ; // source of the symbol: file path or definition text
        internal int                   activeOutlineWidth    ; // outline (hatch line) width in pixels

        #region private

        //---------------------------------------------------------------------
        //  Internal routines
        //---------------------------------------------------------------------

        #region Protected

            //#fixcomment Internal
            /// <summary>
            ///   Get width of symbol;
            /// </summary>
            /// <returns>
            ///   Symbol width
            /// </returns>
            protected internal abstract int getRealSymWidth( ) ;

            //#fixcomment Internal
            /// <summary>
            ///   Get height of symbol;
            /// </summary>
            /// <returns>
            ///   Symbol height
            /// </returns>
            protected internal abstract int getRealSymHeight( ) ;

            //#fixcomment Internal
            /// <summary>
            ///   Get symbol size based on width and height.
            /// </summary>
            /// <returns>
            ///   Size base on Max(width,height);
            /// </returns>
            protected internal virtual int getSymSize( )
            {
                // Width and Height here are the stored values, so this holds only after FWidth and
                // FHeight are set.
                return Max( Width, Height ) ;
            }

            //#fixcomment Internal
            /// <summary>
            ///   Get symbol width;
            /// </summary>
            /// <returns>
            ///   Symbol size base on getRealSymSize
            /// </returns>
            protected internal virtual int getSymWidth( )
            {
                return getRealSymWidth( ) ;
            }

            //#fixcomment Internal
            /// <summary>
            ///   Get symbol height;
            /// </summary>
            /// <returns>
            ///   Symbol size base on getRealSymSize
            /// </returns>
            protected internal virtual int getSymHeight( )
            {
                return getRealSymHeight( ) ;
            }

            //#fixcomment Internal
            /// <summary>
            ///   Set all symbol parameters base on current Renderer values
            /// </summary>
            /// <param name="_marker" >
            ///   if point(marker) or line(pattern)
            /// </param>
            protected internal virtual void set_symbol_parameters( bool _marker )
            {
                // Width and height are set before size because getSymSize reads them, and
                // prepareRotate comes last since its offsets use all three.
                FWidth = getSymWidth( )    ;
                FHeight = getSymHeight( )   ;
                FSize = getSymSize( ) ;
                prepareRotate( (float)FAngle, _marker) ;
            }

            //#fixcomment Internal
            /// <summary>
            /// Convert value to pixels.
            /// </summary>
            /// <param name="_value">
            /// input value
            /// </param>
            /// <returns>
            /// value in pixels
            /// </returns>
            protected internal int toPixelI( float _value )
            {
                // Values are rounded to the nearest whole pixel; at scale 1.5 a value of 3 gives 5
                // (4.5 rounded).
                return (int)RoundS( _value * FScale ) ;
            }

            //#fixcomment Internal
            /// <summary>
            /// Convert value to pixels.
            /// </summary>
            /// <param name="_value">
            /// input value
            /// </param>
            /// <returns>
            /// value in pixels
            /// </returns>
            protected internal double toPixelF( float _value )
            {
                return _value * FScale;
            }

            //#fixcomment Internal
            /// <summary>
            /// Convert value from pixels.
            /// </summary>
            /// <param name="_value">
            /// input value
            /// </param>
            /// <returns>
            /// value in pixels
            /// </returns>
            protected internal int fromPixel( float _value )
            {
                // A zero scale returns 0 instead of dividing by zero.
                if( FScale==0 )
                    return 0 ;
                else
                return (int)RoundS( _value / FScale ) ;
            }

            //#fixcomment Internal
            /// <summary>
            /// Scale, Center and rotate point.
            /// </summary>
            /// <param name="_pt">
            /// input coordinates
            /// </param>
            /// <returns>
            /// point after transformation
            /// </returns>
            protected internal PointF scaleAndRotate( Point _pt )
            {
                PointF res = new PointF() ;

                // A standard 2D rotation by the prepared angle, followed by scaling to pixels.
                res.X = (float)toPixelF( (float)( _pt.X * FRotationCos - _pt.Y * FRotationSin ));
                res.Y = (float)toPixelF( (float)( _pt.X * FRotationSin + _pt.Y * FRotationCos ));

                return res;
            }

            //#fixcomment Internal
            /// <summary>
            /// Sets the symbol position.
            /// </summary>
            /// <param name="_position">
            /// marker position (unrotated)
            /// </param>
            protected internal virtual void setPosition(
                DRAROVEL_LabelPosition _position
            )
            {
                // Offsets are half the pixel extent with integer division; a width of 5 gives ±2.
                // Positions not listed keep the earlier offset.
                switch ( _position )
                {
                    case DRAROVEL_LabelPosition.UpLeft :
                        FOffset = LorlaRel.RTL.__Global.Point( - Width/2, - Height/2 ) ;
                    break;

                    case DRAROVEL_LabelPosition.UpCenter :
                        FOffset = LorlaRel.RTL.__Global.Point( 0, - Height/2 ) ;
                    break;

                    case DRAROVEL_LabelPosition.UpRight :
                        FOffset = LorlaRel.RTL.__Global.Point(   Width/2, - Height/2 ) ;
                    break;

                    case DRAROVEL_LabelPosition.MiddleLeft :
                        FOffset = LorlaRel.RTL.__Global.Point( - Width/2, 0 ) ;
                    break;

                    case DRAROVEL_LabelPosition.MiddleCenter :
                        FOffset = LorlaRel.RTL.__Global.Point( 0, 0 ) ;
                    break;

                    case DRAROVEL_LabelPosition.MiddleRight :
                        FOffset = LorlaRel.RTL.__Global.Point(   Width/2, 0 ) ;
                    break;

                    case DRAROVEL_LabelPosition.DownLeft :
                        FOffset = LorlaRel.RTL.__Global.Point( - Width/2,   Height/2 ) ;
                    break;

                    case DRAROVEL_LabelPosition.DownCenter :
                        FOffset = LorlaRel.RTL.__Global.Point( 0, Height/2 ) ;
                    break;

                    case DRAROVEL_LabelPosition.DownRight :
                        FOffset = LorlaRel.RTL.__Global.Point(   Width/2,   Height/2 ) ;
                    break;
                }

                // The centre shift is a percentage of Size; for example Center.X of 50 with Size
                // 40 moves the offset 20 pixels. It is skipped on an empty axis.
                if( Width!=0 )
                {
                    FOffset = LorlaRel.RTL.__Global.Point(
                                  (int)(FOffset.X + RoundS( 1.0*FCenter.X*Size/100.0 )),
                                  FOffset.Y
                                )
                                ;
                }
                if( Height!=0 )
                {
                    FOffset = LorlaRel.RTL.__Global.Point(
                                  FOffset.X,
                                  (int)(FOffset.Y + RoundS( 1.0*FCenter.Y*Size/100.0 ))
                                )
                                ;
                }
            }
            #endregion

            #region get/set

            //#fixcomment Internal
            /// <summary>
            ///   set fset_AutoCenter;
            /// </summary>
            protected internal void fset_AutoCenter( bool _value )
            {
                FAutoCenter = _value ;
            }

            /// <summary>
            ///   Get ShieldLabel box.
            /// </summary>
            /// <returns>
            ///   ShieldLabel box
            /// </returns>
            protected internal virtual RectangleF fget_ShieldLabel( )
            {
                return RectF( 0, 0, NativeWidth, NativeHeight) ;
            }

            /// <summary>
            ///   Get Shield bounding box.
            /// </summary>
            /// <returns>
            ///   Shield box
            /// </returns>
            protected internal virtual RectangleF fget_ShieldBounds( )
            {
                return RectF( 0, 0, NativeWidth, NativeHeight) ;
            }
            #endregion

            //#fixcomment Internal
            /// <summary>
            ///   Take the first color as non-empty value.
            /// </summary>
            /// <param name="_color">
            ///   color backup
            /// </param>
            /// <returns>
            ///   if renderer color nonempty then renderer color
            ///   otherwise _color
            /// </returns>
            protected internal DRAROVEL_Color realizeColor1( DRAROVEL_Color _color )
            {
                // The special render colour marks "no colour given", and the fallback is used in
                // its place.
                return FColor1.ARGB != DRAROVEL_Color.RenderColor.ARGB ? FColor1 : _color;
            }

            //#fixcomment Internal
            /// <summary>
            ///   Take the second color as non-empty value
            /// </summary>
            /// <param name="_color">
            ///   color backup
            /// </param>
            /// <returns>
            ///   return value;
            /// </returns>
            /// <remarks>
            ///  if renderer color nonempty then renderer color
            ///  otherwise _color
            /// </remarks>
            protected internal DRAROVEL_Color realizeColor2( DRAROVEL_Color _color  )
            {
                return FColor2.ARGB != DRAROVEL_Color.RenderColor.ARGB ? FColor2 : _color;
            }

            //#fixcomment Internal
            /// <summary>
            ///   Calculate X and Y as transformed position.
            /// </summary>
            /// <param name="_angle">
            ///   calculated angle
            /// </param>
            /// <param name="_marker">
            ///   true if angle rotation is marker not line rotation
            /// </param>
            /// <remarks>
            /// This makes real rotation as Float.
            /// Symbol position also depent on forer script SymbolPositoon entry
            /// </remarks>
            protected internal virtual void prepareRotate(
                float _angle,
                bool _marker
            )
            {
                // The viewer rotation is added only for line patterns; markers use the given angle
                // on its own.
                if( FViewer != null )
                    FViewerRotation = FViewer.RotationAngle ;
                else
                    FViewerRotation = 0;

                if( _marker )
                    FRotation = _angle ;
                else
                    FRotation = (_angle + FViewerRotation);

                SinCos( FRotation,  ref FRotationSin, ref FRotationCos ) ;

                // The anchor offset is worked out unrotated and then turned by the same angle, so
                // anchor and symbol rotate together.
                setPosition( FPosition ) ;

                FOffset = LorlaRel.RTL.__Global.Point(  (int)RoundS(FOffset.X * FRotationCos - FOffset.Y * FRotationSin ),
                    (int)RoundS(FOffset.X * FRotationSin + FOffset.Y * FRotationCos )) ;
            }

            protected internal override void doDestroy()
            {
                object o1;
                o1 = FThreadLock; FreeObject(ref o1); FThreadLock = (DRAROVEL_ThreadClass)o1;

                base.doDestroy();
            }
        #endregion

        #region public

        /// <summary>
        /// Create instance of DRAROVEL_SymbolAbstract object.
        /// </summary>
        /// <param name="_name">symbol name</param>
        public DRAROVEL_SymbolAbstract(
                    String _name
                       )
        {
            // Every symbol gets its own lock, which Prepare holds until Unprepare.
            FThreadLock = new DRAROVEL_ThreadClass();

            FName = _name;

            FIsFileBased  = false;
            FAutoCenter  = false;
            FNativeSize  = 1;
            FNativeWidth  = 1;
            FNativeHeight  = 1;
            FScale  = 1.0;
            FScaleX  = 1.0;

            // Server paths and names without an extension have no side .ini file, so the centre
            // stays at zero.
            if( ( __Global.IsServerPath( _name ) ) ||
                ( IsStringEmpty( __Global.GetFileExt(  _name ) ) ) )
            {
                FCenter.X  = 0;
                FCenter.Y  = 0;
            }
            else
            {
                // The centre is read from a file named after the symbol with ".ini" added; missing
                // keys default to "0".
                var iniFile = new TMemIniFile ( _name + ".ini" ) ;

                try
                {
                    FCenter.X  =
                        (float)DotStrToFloat(iniFile.ReadString( "LorlaRel Symbol",
                                                           "Center.X" ,"0"   )
                                      );
                    FCenter.Y  =
                        (float)DotStrToFloat(iniFile.ReadString( "LorlaRel Symbol",
                                                           "Center.Y" ,"0"   )
                                      );
                }
                finally
                {
                    object o1;
                    o1 = iniFile; FreeObject(ref o1); iniFile = (TMemIniFile)o1;
                }
            }
        }


        /// <summary>
        /// Prepare symbol for drawing.
        /// </summary>
        /// <param name="_viewer">
        /// viewer associated with symbol
        /// </param>
        /// <param name="_size">
        /// symbol size
        /// </param>
        /// <param name="_color1">
        /// first symbol color
        /// </param>
        /// <param name="_color2">
        /// second symbol color
        /// </param>
        /// <param name="_angle">
        /// symbol angle
        /// </param>
        /// <param name="_gap">
        /// symbol gap
        /// </param>
        /// <param name="_position">
        /// symbol position
        /// </param>
        /// <param name="_marker">
        /// true if marker used for drawing
        /// </param>
        /// <remarks>
        /// First call after the load must be prepare. During 
        /// the Draw process Prepare will be ignored unless 
        /// DRAROVEL_SymbolList.ClearCache method is called.
        /// </remarks>
        /// <seealso cref="DRAROVEL_SymbolList"/>
        public virtual void Prepare(
              IGIS_Viewer       _viewer
            , int               _size
            , DRAROVEL_Color        _color1
            , DRAROVEL_Color        _color2
            , double            _angle
            , int               _gap
            , DRAROVEL_LabelPosition        _position
            , bool              _marker
        )
        {
            Prepare( _viewer, _size, _color1, _color2,  _angle, _gap, _position, _marker, null);
        }

        /// <summary>
        /// Prepare symbol for drawing.
        /// </summary>
        /// <param name="_viewer">
        /// viewer associated with symbol
        /// </param>
        /// <param name="_size">
        /// symbol size
        /// </param>
        /// <param name="_color1">
        /// first symbol color
        /// </param>
        /// <param name="_color2">
        /// second symbol color
        /// </param>
        /// <param name="_angle">
        /// symbol angle
        /// </param>
        /// <param name="_gap">
        /// symbol gap
        /// </param>
        /// <param name="_position">
        /// symbol position
        /// </param>
        /// <param name="_marker">
        /// true if marker used for drawing
        /// </param>
        /// <param name="_renderer2">
        /// alternative renderer output if any
        /// </param>
        /// <remarks>
        /// First call after the load must be prepare. During 
        /// the Draw process Prepare will be ignored unless 
        /// DRAROVEL_SymbolList.ClearCache method is called.
        /// </remarks>
        /// <seealso cref="DRAROVEL_SymbolList"/>
        public virtual void Prepare(
              IGIS_Viewer       _viewer
            , int               _size
            , DRAROVEL_Color        _color1
            , DRAROVEL_Color        _color2
            , double            _angle
            , int               _gap
            , DRAROVEL_LabelPosition        _position
            , bool              _marker
            , Object            _renderer2
        )
        {
            // The symbol lock is taken here and released only in Unprepare, so each Prepare must
            // be matched by Unprepare on the same symbol, and other threads wait on the symbol in
            // between.
            FThreadLock.LockThread() ;

            FViewer   = _viewer;

            if( _renderer2 != null )
                FRenderer   = _renderer2;
            else
                FRenderer   = _viewer.ViewerParent.ControlRenderer();

            FPixelSize  = (FRenderer as DRAROVEL_RendererAbstract).TwipsToPixels(_size) ;

            FColor1  = _color1;
            FColor2  = _color2;
            FAngle  = _angle;
            FGap      = (FRenderer as DRAROVEL_RendererAbstract ).TwipsToPixels(_gap) ;
            FPosition  = _position;

            // Scale maps native symbol units to pixels; for example a 20 pixel size on a native
            // size of 10 gives a scale of 2.
            if( ( _size != 0 )&&(
                ( NativeSize != 0)
                 )
            )
               FScale = FPixelSize/NativeSize;
            else
            if( _size == 0  )
            {
               // A zero size gives a zero pixel size, which the picture and font Draw methods
               // treat as nothing to draw.
               FPixelSize  = 0;
               FScale = 1.0;
            }
            else
            {
                // A zero native size cannot be divided, so a fixed pixel size is used at scale 1.
                FPixelSize = 280;
                FScale = 1.0;
            }

            // FScaleX is reset on every call so a value from an earlier Prepare does not carry
            // over.
            FScaleX = 1.0 ;

            // This must come last because the measurements and offsets read the scale, colours,
            // angle and position set above.
            set_symbol_parameters( _marker ) ;
        }

        /// <summary>
        /// Prepare symbol for drawing.
        /// </summary>
        /// <param name="_viewer">
        /// viewer associated with symbol
        /// </param>
        /// <param name="_size">
        /// symbol size
        /// </param>
        /// <param name="_scaleX">
        /// scale factor with respect to renderer scale
        /// </param>
        /// <param name="_color1">
        /// first symbol color
        /// </param>
        /// <param name="_color2">
        /// second symbol color
        /// </param>
        /// <param name="_angle">
        /// symbol angle
        /// </param>
        /// <param name="_gap">
        /// symbol gap with respect to renderer scale
        /// </param>
        /// <param name="_position">
        /// symbol position
        /// </param>
        /// <param name="_marker">
        /// true if marker used for drawing
        /// </param>
        /// <param name="_renderer2">
        /// alternative renderer output if any
        /// </param>
        /// <remarks>
        /// First call after the load must be prepare. During 
        /// the Draw process Prepare will be ignored unless 
        /// DRAROVEL_SymbolList.ClearCache method is called.
        /// </remarks>
        /// <seealso cref="DRAROVEL_SymbolList"/>
        public virtual void Prepare(
              IGIS_Viewer _viewer
            , int         _size
            , double      _scaleX
            , DRAROVEL_Color  _color1
            , DRAROVEL_Color  _color2
            , double      _angle
            , int         _gap
            , DRAROVEL_LabelPosition        _position
            , bool        _marker
            , Object      _renderer2
        )
        {
            // The horizontal scale is set afterwards because the call above resets it to 1.
            Prepare( _viewer, _size,  _color1, _color2, _angle, _gap, _position, _marker, _renderer2  );

            FScaleX = _scaleX;
        }

        /// <summary>
        /// Cleanup memory after drawing.
        /// </summary>
        public virtual void Unprepare()
        {
            // Releasing the lock taken in Prepare; calling this without a matching Prepare
            // unbalances the lock.
            FViewer = null ;
            FRenderer   = null;
            FThreadLock.UnlockThread() ;
        }

        /// <summary>
        /// Clear internal cache to force recalculation
        /// at next Prepare.
        /// </summary>
        /// <remarks>
        /// Based on _id parameters for DRAROVEL_SymbolLine removes
        /// only a specific internal cache.
        /// On the other hand for DRAROVEL_SymbolLibrary all cached
        /// must be cleared.
        /// </remarks>
        public virtual void ClearCache()
        {
        }


        /// <summary>
        /// Draw the symbol
        /// </summary>
        /// <param name="_x">
        /// symbol center x
        /// </param>
        /// <param name="_y">
        /// symbol center y
        /// </param>
        virtual public void Draw(
              int _x,
              int _y
        )
        {
        }

        /// <summary>
        /// Draw the symbol
        /// </summary>
        /// <param name="_x">
        /// symbol center x
        /// </param>
        /// <param name="_y">
        /// symbol center y
        /// </param>
        virtual public void Draw(
              float _x,
              float _y
        )
        {
            // Coordinates are truncated toward zero, so -0.5 becomes 0 rather than -1.
            Draw( (int)TruncS(_x), (int)TruncS(_y));
        }

        #endregion
        #region public properties

            /// <summary>
            ///  Short symbol name.
            /// </summary>
            public String Name
            {
                get{ return FName; }
            }

            /// <summary>
            /// True for file based symbols.
            /// </summary>
            public bool IsFileBased
            {
                get{ return FIsFileBased; }
            }

            ///<summary>
            /// Size of the symbol in user coordinates.
            /// For symbols not requiring a specific size returns
            /// the bounding box vertex size.
            /// </summary>
            public int  Size
            {
                get { return FSize; }
            }

            ///<summary>
            /// Symbol native size in symbol metric.
            ///<para>
            /// In SVG defined as width attribute of svg element.
            ///</para>
            ///<para>
            /// In CGM defined as width attribute of svg element.
            ///</para>
            ///</summary>
            public float NativeSize
            {
                get { return FNativeSize; }
            }

            /// <summary>
            /// Symbol height in symbol metric.
            /// </summary>
            public float NativeHeight
            {
                get { return FNativeHeight; }
            }

            /// <summary>
            /// Symbol width in symbol metric.
            /// </summary>
            public float NativeWidth
            {
                get { return FNativeWidth; }
            }

            /// <summary>
            /// Symbol width in renderer pixels.
            /// </summary>
            public int Width
            {
                get {return FWidth;}
            }

            /// <summary>
            /// Symbol height in renderer pixels.
            /// </summary>
            public int Height
            {
                get {return FHeight;}
            }

            /// <summary>
            ///  If marker, moves first point of symbol to specified
            ///  point on Draw. A symbol will be moved by this amount
            ///  of points.
            /// </summary>
            public PointF Center
            {
                get {return FCenter;}
                set {FCenter = value;}
            }

            /// <summary>
            /// If true, make symbol center based on automatically
            /// calculated value rather than value specified by Center.
            /// </summary>
            public bool AutoCenter
            {
                get { return FAutoCenter ; }
                set { fset_AutoCenter( value ) ; }
            }

            /// <summary>
            ///   Get label position shield box. 
            /// </summary>
            public RectangleF ShieldLabel
            {
                get { return fget_ShieldLabel(); }
            }

            /// <summary>
            ///   Get shield bounding box. 
            /// </summary>
            public RectangleF ShieldBounds
            {
                get { return fget_ShieldBounds(); }
            }
        #endregion
    }

    /// <summary>
    /// List of symbols for quick access.
    /// </summary>
    public class DRAROVEL_SymbolList : DRAROVEL_ThreadClass
    {
        internal TDictionary<String, DRAROVEL_SymbolAbstract> FItems;

        protected internal override void doDestroy()
        {
            // Symbols are freed before the dictionary because the list owns every cached symbol.
            Clear();

            object o1;
            o1 = FItems; FreeObject(ref o1); FItems = (TDictionary<String, DRAROVEL_SymbolAbstract>)o1;

            base.doDestroy();
        }

        #region public

        /// <summary>
        /// Create an instance of the list.
        /// </summary>
        public DRAROVEL_SymbolList()
              : base()
        {
            FItems = new TDictionary<string, DRAROVEL_SymbolAbstract>();
        }

        /// <summary>
        /// Clear the list.
        /// </summary>
        public void Clear()
        {
            LockThread();
            try
            {
                if (FItems != null)
                {
                    // Every cached symbol is freed here, so references held elsewhere must not be
                    // used after Clear.
                    foreach (var s in FItems)
                        FreeObjectNotNil(s.Value);
                }
                FItems.Clear();
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <summary>
        /// Clear internal cache of all symbols forcing
        /// recalculation for next <see cref="DRAROVEL_SymbolAbstract.Prepare"/>.
        /// </summary>
        public void ClearCache()
        {
            LockThread();
            try
            {
                if ( FItems != null )
                {
                    foreach ( var s in FItems )
                        s.Value.ClearCache() ;
                }
            }
            finally
            {
                UnlockThread() ;
            }
        }

        /// <summary>
        /// Read from the file.
        /// </summary>
        /// <param name="_name">
        /// name of the file
        /// </param>
        /// <returns>
        /// instance of symbol
        /// </returns>
        public DRAROVEL_SymbolAbstract Prepare(string _name)
        {
            return Prepare(_name, null);
        }

        /// <summary>
        /// Read from the file.
        /// </summary>
        /// <param name="_name">
        /// name of the file
        /// </param>
        /// <param name="_stream">
        /// if not null then load from the stream instead of the file
        /// </param>
        /// <returns>
        /// instance of symbol
        /// </returns>
        public DRAROVEL_SymbolAbstract Prepare(string _name, System.IO.Stream _stream)
        {
            string rpath;
            string qpath;
            string fext;
            string opath;
            string loclParam;
            DRAROVEL_Tokenizer oTokenizer;
            DRAROVEL_SymbolAbstract oSymbol;
            DRAROVEL_SymbolAbstract res;

            LockThread() ;
            try
            {
                res = null;
                oSymbol = null;

                // An empty name gives null without touching the cache.
                if(IsStringEmpty(_name))
                {
                    return res;
                }

                fext = UpperCase(__Global.GetFileExt(_name));
                // Pos returning 0 is read as the prefix being found at the start. Library, hatch,
                // inline line and font names are used as cache keys unchanged, with no path
                // resolution.
                if (Pos("LIBSVG:", _name) == 0)
                {
                    // LIBSVG
                    rpath = _name;
                    qpath = _name;
                }
                else
                if (Pos("HATCH", _name) == 0)
                {
                    // HATCH
                    rpath = _name;
                    qpath = _name;
                }
                else
                if (Pos("<", _name) == 0)
                {
                    // SVG
                    rpath = _name;
                    qpath = _name;
                }
                else
                if (IsStringEmpty(fext))
                {
                    // font
                    rpath = _name;
                    qpath = _name;
                }
                else
                {
                    // For file names, text after '?' is kept as a parameter and added back after
                    // the absolute path, so the same file with different parameters gets different
                    // cache entries.
                    oTokenizer = new DRAROVEL_Tokenizer();
                    try
                    {
                        oTokenizer.Execute(_name, new Char[] { '?' }, true);
                        if (oTokenizer.Result.Count > 0)
                            opath = oTokenizer.Result[0];
                        else
                            opath = "";
                        if (oTokenizer.Result.Count > 1)
                            loclParam = "?" + oTokenizer.Result[1];
                        else
                            loclParam = "";
                    }
                    finally
                    {
                        object o1;
                        o1 = oTokenizer; FreeObject(ref o1); oTokenizer = (DRAROVEL_Tokenizer)o1;
                    }

                    rpath = __Global.GetPathAbsolute("", opath) + loclParam;
                    // The extension is taken again from the path without the '?' part so the
                    // parameter does not change the detected format.
                    fext = UpperCase(__Global.GetFileExt(opath));
                    qpath = UpperCase(opath);
                }

                // A name already in the cache returns the shared instance; nothing is loaded again
                // and the stream is not read.
                if (!FItems.TryGetValue(rpath, out res))
                {
                    try
                    {
                        // With a stream the format comes only from the extension, and any unknown
                        // extension is loaded as a picture.
                        if (_stream != null)
                        {
                            if (fext == ".SYM")
                            {
                                var list = new TStringList();
                                try
                                {
                                    list.LoadFromStream(_stream);
                                    // Line definition text is prefixed with '&' so it is parsed as
                                    // an extended line symbol, and the name is then reset to the
                                    // path so it matches the cache key.
                                    oSymbol = new DRAROVEL_SymbolLineEx("&" + list.Text);
                                    oSymbol.FName = rpath;
                                }
                                finally
                                {
                                    object o1;
                                    o1 = list; FreeObject(ref o1); list = (TStringList)o1;
                                }
                            }
                            else
                                if (fext == ".CGM")
                                oSymbol = new DRAROVEL_SymbolCGM(rpath, _stream);
                            else
                            if ((fext == ".SVG")||(fext == ".SVGZ"))
                                oSymbol = new DRAROVEL_SymbolSVG(rpath, _stream);
                            else
                                oSymbol = new DRAROVEL_SymbolPicture(rpath, _stream);
                        }
                        else
                        if (Pos("LIBSVG:", rpath) == 0)
                        {
                            oSymbol = DRAROVEL_SymbolLibrarySVG.Prepare(rpath);
                        }
                        else
                        if (Pos("<", rpath) == 0)
                        {
                            oSymbol = new DRAROVEL_SymbolLine(rpath);
                        }
                        else
                        if (Pos("&", rpath) == 0)
                        {
                            oSymbol = new DRAROVEL_SymbolLineEx(rpath);
                        }
                        else
                        if (Pos("HATCH:", rpath) == 0)
                        {
                            oSymbol = new DRAROVEL_SymbolHatch(rpath);
                        }
                        else if (IsStringEmpty(fext))
                        {
                            // A name without an extension is a font symbol only when it holds a
                            // ':'; otherwise no symbol is created and null is returned.
                            if (Pos(new string(':', 1), rpath) > 0)
                                oSymbol = new DRAROVEL_SymbolFont(rpath);
                        }
                        else if (fext == ".SYM")
                        {
                            var list = new TStringList();
                            try
                            {
                                if (_stream == null)
                                    list.LoadFromFile(rpath);
                                else
                                    list.LoadFromStream(_stream);
                                oSymbol = new DRAROVEL_SymbolLineEx("&" + list.Text);
                                oSymbol.FName = rpath;
                            }
                            finally
                            {
                                object o1;
                                o1 = list; FreeObject(ref o1); list = (TStringList)o1;
                            }
                        }
                        else if (fext == ".CGM")
                        {
                            if (_stream == null)
                                oSymbol = new DRAROVEL_SymbolCGM(rpath);
                            else
                                oSymbol = new DRAROVEL_SymbolCGM(rpath, _stream);
                        }
                        else
                            if ((fext == ".SVG") || (fext == ".SVGZ"))
                        {
                            if (_stream == null)
                                oSymbol = new DRAROVEL_SymbolSVG(rpath);
                            else
                                oSymbol = new DRAROVEL_SymbolSVG(rpath, _stream);
                        }
                        else
                        {
                            if (_stream == null)
                                oSymbol = new DRAROVEL_SymbolPicture(rpath);
                            else
                                oSymbol = new DRAROVEL_SymbolPicture(rpath, _stream);
                        }

                        // Only created symbols are cached, so a failed name is tried again on the
                        // next call.
                        if (oSymbol != null)
                            FItems.Add(rpath, oSymbol);

                        res = oSymbol;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            finally
            {
                UnlockThread();
            }

            return res;
        }

        /// <summary>
        /// Remove symbol with the given name and free it.
        /// </summary>
        /// <param name="_name">
        /// name of the symbol
        /// </param>
        public void InternalDelete(String _name)
        {
            DRAROVEL_SymbolAbstract symbol = null;

            LockThread() ;
            try
            {
                if ( FItems != null )
                {
                    // The entry is looked up before removal so the symbol can still be freed after
                    // the key is gone.
                    foreach ( var s in FItems )
                    {
                        if ( s.Key == _name )
                        {
                            symbol = s.Value ;
                            break ;
                        }
                    }
                }
                
                FItems.Remove( _name ) ;

                if(symbol != null)
                    FreeObjectNotNil(symbol) ;
            }
            finally
            {
                UnlockThread() ;
            }
        }

        /// <summary>
        /// Remove symbol from the list.
        /// </summary>
        /// <param name="_symbol">
        /// symbol to remove
        /// </param>
        public void InternalDelete(DRAROVEL_SymbolAbstract _symbol)
        {
            // Unlike the name overload, this one does not free the symbol.
            LockThread() ;
            try
            {
                // Removes by name without freeing the symbol, so the caller keeps ownership of it.
                FItems.Remove(_symbol.Name);
            }
            finally
            {
                UnlockThread() ;
            }
        }

        #endregion
    }

    /// <summary>
    /// Picture symbol.
    /// </summary>
    public partial class DRAROVEL_SymbolPicture : DRAROVEL_SymbolAbstract
    {
        internal DRAROVEL_Bitmap   FBitmap;

        /// <summary>
        /// Picture symbol read from the file _name.
        /// </summary>
        /// <param name="_name">symbol name (file path)</param>
        public DRAROVEL_SymbolPicture( string _name )
            : this( _name, null )
        {
        }

        /// <summary>
        /// Picture symbol read from _stream, or from the file _name when no stream is given. Its
        /// native size is the picture's size in pixels.
        /// </summary>
        /// <param name="_name">symbol name (file path)</param>
        /// <param name="_stream">stream with the picture or null</param>
        public DRAROVEL_SymbolPicture( string _name, System.IO.Stream _stream )
            : base( _name )
        {
            FBitmap = new DRAROVEL_Bitmap();
            if ( _stream != null )
                FBitmap.LoadFromStream( _stream );
            else
                FBitmap.LoadFromFile( _name );

            FIsFileBased  = true;
            FNativeWidth  = FBitmap.Width;
            FNativeHeight = FBitmap.Height;
            FNativeSize   = Max( FNativeWidth, FNativeHeight );
            if ( FNativeSize == 0 )
                FNativeSize = 1;
        }

        #region private
            /// <summary>
            ///   Get width of symbol;
            /// </summary>
            /// <returns>
            ///   Symbol width
            /// </returns>
            protected internal override int getRealSymWidth( )
            {
                // Width is taken from the bitmap pixels at the current scale; with no bitmap the
                // symbol has zero size.
                if( FBitmap != null )
                    return (int)RoundS( FBitmap.Width * FScale ) ;
                else
                    return 0;
            }

            /// <summary>
            ///   Get height of symbol;
            /// </summary>
            /// <returns>
            ///   Symbol height
            /// </returns>
            protected internal override int getRealSymHeight( )
            {
                if( FBitmap != null )
                    return (int)RoundS( FBitmap.Height * FScale ) ;
                else
                    return 0;
            }

            protected internal override void doDestroy()
            {
                object o1;
                o1 = FBitmap; FreeObject(ref o1); FBitmap = (DRAROVEL_Bitmap)o1;

                base.doDestroy();
            }
        #endregion

        #region public

        /// <summary>
        /// Symbol drawing.
        /// </summary>
        /// <param name="_x">
        /// symbol center x
        /// </param>
        /// <param name="_y">
        /// symbol center y
        /// </param>
        public override void Draw(
              int _x,
              int _y
        )
        {
            // Sizes below one pixel, including the zero set when Prepare gets a zero size, are
            // skipped.
            if ( FPixelSize < 1 )
                return ;

            System.Drawing.Rectangle rr ;
            int xx, yy;

            var c = ( FRenderer as DRAROVEL_RendererAbstract );

            // With rotation the canvas is transformed around the drawing point and the bitmap
            // placed relative to zero; without it the bitmap is placed directly around the point.
            if( FRotation  != 0)
            {
                c.CanvasSetTransformation( FRotation,  _x, _y ) ;
                xx = -Width/2 ;
                yy = -Height/2 ;
            }
            else
            {
                xx = _x - Width/2 ;
                yy = _y - Height/2 ;
            }

            try
            {
                rr = Rect( xx + FOffset.X
                        , yy + FOffset.Y
                        , xx + Width + FOffset.X
                        , yy + Height + FOffset.Y
                        ) ;

                c.RenderBitmap( null, FBitmap, rr,true ) ;
            }
            finally
            {
                // The transformation set above is always undone, even when RenderBitmap throws.
                if( FRotation  != 0)
                    c.CanvasClearTransformation( ) ;
            }
        }

        #endregion
    }

    /// <summary>
    /// Font symbol.
    /// </summary>
    public class DRAROVEL_SymbolFont : DRAROVEL_SymbolAbstract
    {
        internal DRAROVEL_Font      FFont ;
        internal char           FChar;
        
        internal int fontPointSize(
                     )
        {
            // A zero pixel size gives 0, which the width, height and parameter code treat as an
            // empty symbol of zero size.
            if( FPixelSize==0 )
                return 0 ;
            else
                return Max( 2 , (FRenderer as DRAROVEL_RendererAbstract ).PixelsToTwips((int)TruncS(FPixelSize)) * 72/1440 ) ;
        }

        #region private

            protected internal override int getRealSymWidth( )
            {
                int sz;

                sz = fontPointSize() ;
                // The renderer canvas font must carry this size before CanvasTextExtent is called,
                // or the extent is measured with whatever font the canvas last held.
                if( (FRenderer != null) && ( sz!=0)  )
                {
                    FFont.Size = sz;
                    set_symbol_font();
                }
                if( sz == 0)
                    return 0;
                else
                if( FRenderer  != null)
                {
                    var textExt = (FRenderer as DRAROVEL_RendererAbstract).CanvasTextExtent(new String(FChar, 1));
                    return textExt.X;
                }
                else
                    return 1;
            }

            protected internal override int getRealSymHeight( )
            {
                int sz;

                sz = fontPointSize() ;
                if( (FRenderer != null) && ( sz!=0)  )
                {
                    FFont.Size = sz;
                    set_symbol_font();
                }

                if( sz == 0)
                    return 0;
                else
                if( FRenderer != null )
                {
                    var textExt = (FRenderer as DRAROVEL_RendererAbstract).CanvasTextExtent(new String(FChar, 1));
                    return textExt.Y;
                }
                else
                    return 1;
            }

            protected internal override void prepareRotate( float _angle,
                                 bool _marker
                               )
            {
                int sz;
                base.prepareRotate( _angle, _marker );

                // Text is drawn with the rotation negated and kept in the range 0 to 2π, so a
                // rotation of π/2 becomes 3π/2.
                FTextRotation = -FRotation;
                if( FTextRotation < 0 )
                    FTextRotation = Math.PI*2+FTextRotation;

                sz = fontPointSize() ;
                if( (FRenderer != null) && ( sz!=0)  )
                {
                    FFont.Size = sz;
                    set_symbol_font();
                }
            }


            /// <summary>
            /// Measures the character directly through the renderer instead of calling getSymWidth
            /// and getSymHeight, so the font is set and measured once.
            /// </summary>
            protected internal override void set_symbol_parameters( bool _marker )
            {
                int sz;
                sz = fontPointSize() ;

                if( (FRenderer != null) && ( sz!=0)  )
                {
                    FFont.Size = sz;
                    set_symbol_font();
                }

                if( sz == 0)
                {
                    FWidth  = 0;
                    FHeight = 0;
                }
                else
                if( FRenderer != null )
                {
                    var textExt = (FRenderer as DRAROVEL_RendererAbstract).CanvasTextExtent(new String(FChar, 1));
                    FWidth  = textExt.X;
                    FHeight = textExt.Y;
                }
                else
                {
                    FWidth  = 1;
                    FHeight = 1;
                }

                FSize = Max( Width, Height ) ;

                // Rotation and offset are set only after FWidth, FHeight and FSize are known,
                // because setPosition reads them.
                base.prepareRotate( (float)FAngle, _marker ) ;

                var th = (float)( -FRotation);
                if (th < 0)
                    th = (float)(Math.PI * 2 + th);

                FTextRotation = th;
            }

            protected internal void set_symbol_font()
            {
                var rnd = (FRenderer as DRAROVEL_RendererAbstract);
                rnd.CanvasFont.Name  = FFont.Name;
                rnd.CanvasFont.Style = FFont.Style;
                rnd.CanvasFont.Size  = FFont.Size;

            }

            protected internal override void doDestroy()
            {
                object o1;
                o1 = FFont; FreeObject(ref o1); FFont = (DRAROVEL_Font)o1;

                base.doDestroy();
            }

        #endregion

        #region public

        public DRAROVEL_SymbolFont( 
                string _name
            )
            : base( _name )
        {
            int cnt;
            string nme, sname;
            DRAROVEL_Tokenizer oTokenizer ;
            String fname = null;

            // An empty name still yields a usable Arial font symbol with '?' as its character.
            if( IsStringEmpty(_name) )
                sname = "Arial:?";
            else
                sname = _name;

            oTokenizer = new DRAROVEL_Tokenizer();
            try
            {
                oTokenizer.Execute( sname, new Char[]{ ':' } , true );

                if( oTokenizer.Result.Count >=1  )
                    fname = oTokenizer.Result[0];

                
                if( oTokenizer.Result.Count >=2  )
                {
                    // A one-character second part is taken literally; anything longer is read as a
                    // numeric character code.
                    if (oTokenizer.Result[1]?.Length == 1)
                        FChar = oTokenizer.Result[1][0];
                    else
                    {
                        try
                        {
                            // A code of 0 to 65535 maps to one UTF-16 unit; a failed parse is
                            // swallowed and leaves FChar at its default character.
                            FChar = charFromCode(StrToInt(oTokenizer.Result[1]));
                        }
                        catch(Exception)
                        {

                        }
                    }
                }

                nme = "";
                var last = oTokenizer.Result.Count -1 ;
                // Parts from index 2 on are joined back with ':' to form the style parameter; for
                // "Arial:65:BOLD" only "BOLD" is collected. With fewer than three parts the loop
                // is skipped and the style stays empty.
                cnt = 2;
                if ( cnt <= last )
                {
                    // The loop stops on cnt == last, so last is moved one past the final index to
                    // include it; the inner check adds no ':' after the final part.
                    last ++ ;
                    do{
                        nme += oTokenizer.Result[cnt];
                        if( cnt < oTokenizer.Result.Count -1 )
                            nme += ":";
                        cnt ++;
                    } while( cnt != last ) ;
                }
            }
            finally
            {
                object o1;
                o1 = oTokenizer; FreeObject(ref o1); oTokenizer = (DRAROVEL_Tokenizer)o1;
            }

            // The font starts at 8 points; the real size is set from the pixel size during
            // Prepare.
            FFont = new DRAROVEL_Font();
            FFont.Size = 8 ;
            FFont.Name  = fname;
            FFont.Style = __Global.ParamFontStyle( nme, default( DRAROVEL_FontStyle ) ) ;

            // Without a renderer these return 1, or 0 when the pixel size is zero, so the measured
            // size before Prepare is only a placeholder.
            FWidth = getRealSymWidth();
            FHeight = getRealSymHeight();
        }

        /// <summary>
        /// Symbol drawing.
        /// </summary>
        /// <param name="_x">
        /// symbol center x
        /// </param>
        /// <param name="_y">
        /// symbol center y
        /// </param>
        public override void Draw(
              int _x,
              int _y
        )
        {
            if ( FPixelSize < 1 )
                return ;

            int i, xx, yy ;
            System.Drawing.Rectangle rr ;
            var c = (FRenderer as DRAROVEL_RendererAbstract );
            c.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear ;

            // When rotated, the canvas origin moves to (_x, _y), so the rectangle is built around
            // zero instead of the drawing point.
            if( FTextRotation  != 0)
            {
                c.CanvasSetTransformation( -FTextRotation,  _x, _y) ;
                xx = - (Width/2);
                yy = -( Height/2 ) ;
            }
            else
            {
                xx = _x - Width/2 ;
                yy = _y - Height/2 ;
            }

            try
            {
                // When the two colours differ, the character is first drawn in colour 2 shifted
                // one step left, right, up and down to form a halo; colour 1 is then drawn on top.
                if( FColor1.ARGB != FColor2.ARGB )
                {
                    // The halo grows with resolution; at 192 PPI it is 2 pixels wide, and at 144
                    // PPI the integer result is 1.
                    if( c.PPI != 96 )
                        i = (int)(c.PPI / 96);
                    else
                        i = 1;

                    c.CanvasFont.Color = FColor2 ;

                    for( int j = 1; j <= i ; j ++)
                    {
                        rr = Rect( xx - j, yy, xx - j  + Width, yy + Height);
                        c.CanvasDrawText(
                                  rr,
                                  new string(FChar,1)
                                  ) ;

                        rr = Rect( xx + j, yy, xx + j  + Width, yy + Height);
                        c.CanvasDrawText(
                                  rr,
                                  new string(FChar,1)
                                  ) ;

                        rr = Rect( xx, yy - j, xx + Width, yy - j + Height);
                        c.CanvasDrawText(
                                  rr,
                                  new string(FChar,1)
                                  ) ;

                        rr = Rect( xx, yy + j, xx + Width, yy + j + Height);
                        c.CanvasDrawText(
                                  rr,
                                  new string(FChar,1)
                                  ) ;
                    }
                }

                c.CanvasFont.Color = FColor1 ;
                rr = Rect( xx, yy, xx + Width, yy + Height);
                c.CanvasDrawText(
                          rr,
                          new string(FChar,1)
                          ) ;
            }
            finally
            {
                // The transformation is cleared in finally so a failed text call does not leave
                // the canvas rotated for later drawing.
                if( FTextRotation  != 0)
                    c.CanvasClearTransformation();
            }
        }

        /// <summary>
        ///   Font to use in Shield pattern.
        /// </summary>
        public DRAROVEL_Font Font
        {
            get{ return FFont; }
        }

        /// <summary>
        ///   Character to use in Shield pattern
        /// </summary>
        public Char Char
        {
            get{ return FChar; }
        }

        #endregion
        /// <summary>
        /// Builds one UTF-16 code unit from the low 16 bits of the code, low byte first as the
        /// little-endian Unicode encoding expects; bits above 16 are dropped, so 0x10041 gives the
        /// same character as 0x41.
        /// </summary>
        internal static char charFromCode(int a)
        {
            byte[] arr = null;
           Array.Resize(ref arr, 2);
           arr[0] = (byte)(a & 0xFF);
           arr[1] = (byte)((a & 0xFF00) >> 8);
           char c = System.Text.Encoding.Unicode.GetString(arr, 0, 2)[0];
           return c;
        }
    }
}
