namespace LorlaRel.RENNORIX
{
    using DiagnosticsDebugger = System.Diagnostics.Debugger;
    
    using Internal;
    
    using LorlaRel.RTL;
    
    using System;
    using WindowsStreamReader    = System.IO.StreamReader;
    using WindowsStreamWriter    = System.IO.StreamWriter;
    using WindowsSeekOrigin      = System.IO.SeekOrigin;
    using WindowsException       = System.Exception;

    /// <summary>
    /// Arguments of layer related events.
    /// </summary>
    public class DRAROVEL_LayerEventArgs : System.EventArgs
    { 
        #pragma warning disable 1591
        
        internal DRAROVEL_Layer _layer;

        #pragma warning restore 1591

        /// <summary>
        /// Creates a new instance of DRAROVEL_LayerEventArgs class.
        /// </summary>
        /// <param name="_layer">
        /// related layer
        /// </param>
        public DRAROVEL_LayerEventArgs(
             DRAROVEL_Layer _layer
         )
        {
            GC.KeepAlive(typeof(__Global));
            GC.KeepAlive(typeof(__Embedded));

            this._layer = _layer;
        }

        // @property Layer
        /// <summary>
        /// Related layer instance.
        /// </summary>
        public DRAROVEL_Layer Layer
        {
            get
            {
                return _layer;
            }
        }
    }

    ///*************************************************************************
    ///*************************************************************************
    /// <summary>
    /// Generic class for grouping layers.
    /// </summary>
    public class DRAROVEL_LayerGroup : DRAROVEL_Layer
    {
        #pragma warning disable 1591
        
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        #pragma warning restore 1591

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_LayerGroup()
        {
            GC.KeepAlive(typeof(__Global));
            GC.KeepAlive(typeof(__Embedded));

            // Sets bit value 4 in FSubType while leaving the other bits as they are.
            FSubType |= 4 ;
            ParamsList.SetUp( new DRAROVEL_ParamsSection() );
            Path = "";
            Name = "";
            FFileInfo = "Generic Group Layer";

            FIsModified = false;
        }

        /// <summary>
        /// Draws all visible extent objects. If layer is cached clear layer cache and call Draw method.
        /// </summary>
        /// <param name="_extent">
        /// extent to be drawn
        /// </param>
        /// <returns>
        /// False if drawing is too complex to be drawn immediately.
        /// </returns>
        public override bool DrawEx(DRAROVEL_Extent _extent)
        {
            // Always returns false and draws nothing.
            bool result = false;
            return result;
        }

        /// <summary>
        /// Draw on a fast temporary canvas. Not supported by this layer.
        /// </summary>
        public override void DrawFlash()
        {
            base.DrawFlash();
        }

        /// <summary>
        /// Revert layer changes to the last SaveData.<br />
        /// Not supported by this layer.
        /// </summary>
        public override void RevertAll()
        {
            base.RevertAll();
        }

        /// <summary>
        /// Read layer specific config info from Project file.
        /// </summary>
        public override void ReadConfig()
        {
            DRAROVEL_LayerGroup lr = this;
            if (lr.Viewer == null)
                return;
            if (lr.Viewer.Ref.ProjectFile == null)
                return;

            // Clears the existing params so they come only from the project file.
            lr.ParamsList.Clear();

            // The project file is cast with "as" and used without a null check, so it must be a
            // DRAROVEL_Config. The group is selected, and section 0 chosen, before options are read.
            DRAROVEL_Config cfg = lr.Viewer.Ref.ProjectFile as DRAROVEL_Config ;
            cfg.SetGroup(this) ;
            cfg.SetGroupSection(0) ;

            applyConfigOptions( lr.Viewer.Ref.ProjectFile );
            lr.ParamsList.LoadFromConfig( lr.Viewer.Ref.ProjectFile );
        }

        /// <summary>
        /// Write layer specific config info to Project file.
        /// </summary>
        public override void WriteConfig()
        {
            DRAROVEL_LayerGroup lr = this;
            if (lr.Viewer == null)
                return;
            if (lr.Viewer.Ref.ProjectFile == null)
                return;

            DRAROVEL_Config cfg = lr.Viewer.Ref.ProjectFile as DRAROVEL_Config ;
            cfg.SetGroup(this) ;
            // Existing groups are cleared before section 0 is written, so each write replaces what
            // was stored before rather than appending.
            cfg.ClearGroups() ;
            cfg.SetGroupSection(0) ;

            storeConfigOptions( lr.Viewer.Ref.ProjectFile );
            lr.ParamsList.SaveToConfig( lr.Viewer.Ref.ProjectFile, false, true );
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        { 
            return MetaClass.Instance;
        }

        /// <summary>
        /// Methods and properties for internal use only.
        /// </summary>
        public new class MetaClass : DRAROVEL_Layer.MetaClass
        { 
            /// <summary>
            /// Default constructor.
            /// </summary>
            protected internal MetaClass()
                : base()
            { 
            }

            #pragma warning disable 1591
            
            public static readonly DRAROVEL_LayerGroup.MetaClass Instance;
        
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerGroup.MetaClass();
            }
        
            public override System.Type ActualType() {
                return typeof( DRAROVEL_LayerGroup );
            }
        
            public override Object @new() {
                return new DRAROVEL_LayerGroup();
            }

            #pragma warning restore 1591
        }
    }

    ///*************************************************************************
    ///*************************************************************************
    /// <summary>
    /// <para>
    /// Generic class for all compound layers - pixel layer and vector layer.
    /// </para>
    /// <para>
    ///  DRAROVEL_LayerCompoundAbstract allows you to draw an external component in back or in front
    ///  of other layers.
    /// </para>
    /// </summary>
    public class DRAROVEL_LayerCompoundAbstract : DRAROVEL_Layer
    {
        #pragma warning disable 1591

        protected internal override void setUp()
        {
            base.setUp();

            FFileInfo = "Generic Compound Layer";

        }

        protected internal override void setUp3()
        {
            base.setUp3();

            // Compound layers always start with 3D mode switched off.
            View3D.Mode = DRAROVEL_3DLayerType.Off ;
        }

        protected internal override void fset_Viewer( DRAROVEL_ViewerRef _value )
        {
            DRAROVEL_LayerCompoundAbstract me = this;

            // The base viewer is set first, then every existing sublayer is moved to the same
            // viewer.
            base.fset_Viewer( _value );

            for ( int i = 0; i <= me.SubLayers.Count - 1; i++ )
                ( ( DRAROVEL_Layer )me.SubLayers[i] ).Viewer = _value;
        }

        protected internal int fget_LayersCount()
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            int result;

            result = me.SubLayers.Count;

            return result;
        }

        protected internal DRAROVEL_Layer fget_Layer(
            int _idx
        )
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            DRAROVEL_Layer result;

            // An index outside 0..Count-1 returns null rather than throwing.
            if (
                ( _idx >= 0 ) &&
                ( _idx < me.SubLayers.Count )
               )
            result = ( DRAROVEL_Layer )me.SubLayers[_idx];
            else
            result = null;

            return result;
        }

        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        protected internal override string fget_FileCopyrights()
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            DRAROVEL_Layer lr;
            string result = "";

            for ( int i = 0; i <= me.SubLayers.Count - 1; i++ ) {
                lr = (DRAROVEL_Layer)me.SubLayers[i];
                if (!lr.Active) continue;
                if (LorlaRel.RTL.__Global.IsStringEmpty(lr.FileCopyrights)) continue;

                if (!LorlaRel.RTL.__Global.IsStringEmpty(result))
                    result += "\r\n" ;

                result = result + lr.Caption + ": " + lr.FileCopyrights ;
            }
            return result;
        }

        #pragma warning restore 1591

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_LayerCompoundAbstract() : base()
        {
            GC.KeepAlive(typeof(__Global));
            GC.KeepAlive(typeof(__Embedded));

            // The list is created with false, and sublayers are only added through Add.
            SubLayers  = new LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract>( false );

            Path       = "";
            Name       = "";
            FIsModified = false;
            SupportsAutoStyle = false;
        }

        /// <summary>
        /// Clear layer cache and do draw.
        /// </summary>
        /// <returns>
        /// False if drawing is too complex to be drawn immediately.
        /// </returns>
        public override bool Draw()
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            DRAROVEL_Layer lr;
            bool result = false;

            // Returns false without drawing when zoom is not positive or the viewer is empty. Draw
            // assumes Viewer is set.
            if ( me.Viewer.Ref.Zoom <= 0) return result ;
            if ( me.Viewer.Ref.IsEmpty ) return result ;

            result = true ;
            // Each sublayer is drawn with the parent's renderer. Its own transparency is locked
            // for the duration of that draw and is always released in the finally block, even when
            // the loop returns early.
            for ( int i = 0 ; i <= me.SubLayers.Count - 1 ; i++ ) {
                lr = (DRAROVEL_Layer)me.SubLayers[i];
                if (!lr.Active) continue;
                (me.Renderer as DRAROVEL_RendererAbstract).LockTransparent(
                    lr.Transparency
                );
                try {
                    lr.Renderer = me.Renderer;
                    lr.Draw();
                    // When HourglassShake reports true, drawing stops after the current sublayer
                    // and true is still returned. The remaining sublayers are left undrawn.
                    if(me.HourglassShake())
                        return result;
                }
                finally {
                    (me.Renderer as DRAROVEL_RendererAbstract).UnlockTransparent();
                }
            }

            return result ;
        }

        /// <summary>
        /// Draw on a fast temporary canvas. Paint cached image.
        /// </summary>
        public override void DrawFlash()
        {
            DRAROVEL_LayerCompoundAbstract me = this;

            for ( int i = 0; i <= me.SubLayers.Count - 1; i++ )
                ( ( DRAROVEL_Layer )me.SubLayers[i] ).DrawFlash();
        }

        /// <summary>
        /// Draws all selected extent objects.
        /// </summary>
        /// <param name="_extent">
        /// extent to be drawn
        /// </param>
        /// <returns>
        /// False if drawing is too complex to be drawn immediately.
        /// </returns>
        public override bool DrawSelectedEx(DRAROVEL_Extent _extent)
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            bool tmp;
            bool result = false;

            tmp = false;
            for ( int i = 0; i <= me.SubLayers.Count - 1; i++ ) {
                tmp = ((DRAROVEL_Layer)me.SubLayers[i]).DrawSelectedEx(_extent);
                // True as soon as any sublayer returns true. Every sublayer is still drawn,
                // because the call is made before result is tested.
                result = !result ? tmp : true;
            }
            return result;
        }

        /// <inheritdoc/>
        public override void RecalcExtent()
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            DRAROVEL_Extent newExtent;
            
            newExtent = __Global.GisNoWorld();
            // Each sublayer recalculates its own extent first. Sublayers with no extent are
            // skipped, so they cannot widen the union. With no sublayers, or none with an extent,
            // the result stays the no-world extent.
            for ( int i = 0; i <= me.SubLayers.Count - 1; i++ ) {
                ( ( DRAROVEL_Layer )me.SubLayers[i] ).RecalcExtent();
                if(__Global.GisIsNoWorld(((DRAROVEL_Layer) me.SubLayers[i]).Extent))
                    continue ;
                newExtent = __Global.GisMaxExtent(
                                newExtent,
                                ((DRAROVEL_Layer)me.SubLayers[i]).Extent
                            );
            }

            me.Extent = newExtent;
        }

        /// <inheritdoc/>
        public override void RecalcProjectedExtent()
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            DRAROVEL_Extent newExtent;

            newExtent = __Global.GisNoWorld();
            // Same union rule as RecalcExtent, but over projected extents. The result is written
            // to the backing field rather than through the property.
            for ( int i = 0; i <= me.SubLayers.Count - 1; i++ ) {
                ( ( DRAROVEL_Layer )me.SubLayers[i] ).RecalcProjectedExtent();
                if(__Global.GisIsNoWorld(((DRAROVEL_Layer) me.SubLayers[i]).ProjectedExtent))
                    continue ;
                newExtent = __Global.GisMaxExtent(
                                newExtent,
                                ((DRAROVEL_Layer)me.SubLayers[i]).ProjectedExtent
                            );
            }
            me.FProjectedExtent = newExtent;
        }

        /// <summary>
        /// Add sublayer to the compound layer.
        /// </summary>
        /// <param name="_layer">
        /// sublayer to be added; if it has null list of uids then every
        /// object will be imported
        /// </param>
        public void Add(
             DRAROVEL_Layer _layer
        )
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            // The sublayer takes over the parent's auto-style flag and viewer, and is opened
            // before its name is checked. A name clash therefore throws only after the sublayer
            // has already been opened and re-parented.
            _layer.SupportsAutoStyle = me.SupportsAutoStyle;
            _layer.Viewer = me.Viewer ;
            _layer.ParentLayer = this;
            if (!_layer.IsOpened) _layer.Open();

            if (LorlaRel.RTL.__Global.IsStringEmpty(_layer.Caption)) _layer.Caption=_layer.Name;

            // Names must be unique within the compound. The comparison is CompareText, the same
            // one Get uses.
            if ( me.Get(_layer.Name) != null)
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYEREXIST ),
                                          _layer.Name,
                                          0 );
            me.SubLayers.Add(_layer);

            // Recalculates the extent after the sublayer is added so the new sublayer is included.
            // Config is read after that, with the viewer already attached.
            RecalcExtent( );
            _layer.ReadConfig() ;

            // set layer as modified
            if ( _layer.IsPersistent )
                FIsModified = true;
        }

        /// <summary>
        /// Get sublayer on the compound layer.
        /// </summary>
        /// <param name="_name">
        /// sublayer name to be searched
        /// </param>
        /// <returns>
        /// sublayer instance or null if it was not founded
        /// </returns>
        public DRAROVEL_Layer Get(
             string _name
        )
        {
            DRAROVEL_LayerCompoundAbstract me = this;
            DRAROVEL_Layer result = null;

            for ( int i = 0; i <= me.SubLayers.Count - 1; i++ ) {
                // Returns the first match. Because Add rejects duplicates, there should be at most
                // one.
                if ( LorlaRel.RTL.__Global.CompareText( ((DRAROVEL_Layer)me.SubLayers[i]).Name, _name ) == 0 ) {
                    result = (DRAROVEL_Layer)me.SubLayers[i] ;
                    return result;
                }
            }
            return result;
        }

        // @property LayersCount
        /// <summary>
        /// Number of sublayers in Layer.
        /// </summary>
        public int LayersCount
        {
            get {
                return fget_LayersCount();
            }
        }

        /// <summary>
        /// Sublayer.
        /// </summary>
        /// <param name="_idx">
        /// sublayer index
        /// </param>
        [System.Runtime.CompilerServices.IndexerName("Layer")]
        public DRAROVEL_Layer this[int _idx]
        {
            get
            {
                return fget_Layer(_idx);
            }
        }
        

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        { 
            return MetaClass.Instance;
        }

        /// <summary>
        /// Methods and properties for internal use only.
        /// </summary>
        public new class MetaClass : DRAROVEL_Layer.MetaClass
        { 
            /// <summary>
            /// Default constructor.
            /// </summary>
            protected internal MetaClass()
                : base()
            { 
            }

            #pragma warning disable 1591
            
            public static readonly DRAROVEL_LayerCompoundAbstract.MetaClass Instance;
        
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerCompoundAbstract.MetaClass();
            }
        
            public override System.Type ActualType() {
                return typeof( DRAROVEL_LayerCompoundAbstract );
            }
        
            public override Object @new() {
                return new DRAROVEL_LayerCompoundAbstract();
            }

            #pragma warning restore 1591
        }
    }

    ///*************************************************************************
    ///*************************************************************************
    /// <summary>
    /// <para>
    /// Compound Vector Layer.
    /// </para>
    /// <para>
    /// Allows you to draw an external component in back or in
    /// front of other layers.
    /// </para>
    /// </summary>
    public class DRAROVEL_LayerCompoundVector : DRAROVEL_LayerCompoundAbstract
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_LayerCompoundVector() : base()
        {
            GC.KeepAlive(typeof(__Global));
            GC.KeepAlive(typeof(__Embedded));

            ParamsList.SetUp( new DRAROVEL_ParamsSectionVector() );
        }

        /// <summary>
        /// Locate a shape within the specified distance in meters.
        /// </summary>
        ///<param name="_ptg">
        /// point to check
        /// </param>
        ///<param name="_prec">
        /// precision in meters for distance checking
        /// </param>
        ///<param name="_uid">
        /// UID of first shape to be checked
        /// </param>
        ///<param name="_dist">
        /// returns distance from the _ptg point in meters
        /// </param>
        ///<param name="_part">
        /// returns a part number of multipart shape.
        /// </param>
        ///<param name="_proj">
        /// point in the map coordinates
        /// </param>
        /// <param name="_visible">
        /// If True, only visible shapes will be taken into consideration.
        /// </param>
        /// <returns>
        /// A new shape, null if shape not founded.
        /// </returns>
        public virtual DRAROVEL_Shape LocateEx(
            DRAROVEL_Point          _ptg
          , double              _prec
          , int                 _uid
          , ref double          _dist
          , ref int             _part
          , ref DRAROVEL_Point      _proj
          , bool                _visible
        )
        {
            double dist2 = 0 ;
            // Delegates to the overload that also reports the preference-adjusted distance. That
            // value is collected into a local and thrown away.
            DRAROVEL_Shape shp = this.LocateEx( _ptg, _prec,
                                            _uid, ref _dist, ref _part,
                                            ref _proj, ref dist2,_visible
                                          ) ;

            return shp ;
        }

        /// <summary>
        /// Locate a shape within the specified distance in meters.
        /// </summary>
        ///<param name="_ptg">
        /// point to check
        /// </param>
        ///<param name="_prec">
        /// precision in meters for distance checking
        /// </param>
        ///<param name="_uid">
        /// UID of first shape to be checked
        /// </param>
        ///<param name="_dist">
        /// returns distance from the _ptg point in meters
        /// </param>
        ///<param name="_part">
        /// returns a part number of multipart shape.
        /// </param>
        ///<param name="_proj">
        /// point in the map coordinates
        /// </param>
        ///<param name="_dist_prefer">
        /// return a distance of a located shape adjusted by a
        /// preference rate as set up in a shape
        /// </param>
        /// <param name="_visible">
        /// If True, only visible shapes will be taken into consideration.
        /// </param>
        /// <returns>
        /// A new shape, null if shape not founded.
        /// </returns>
        public virtual DRAROVEL_Shape LocateEx(
            DRAROVEL_Point          _ptg
          , double              _prec
          , int                 _uid
          , ref double          _dist
          , ref int             _part
          , ref DRAROVEL_Point      _proj
          , ref double          _dist_prefer
          , bool                _visible
        )
        {
            DRAROVEL_LayerCompoundVector me = this;

            double tdist        = 0 ;
            double tdist_prefer = 0 ;
            int    tpart        = 0 ;
            DRAROVEL_Shape shpReslt = null ;
            DRAROVEL_Shape shp ;
            DRAROVEL_Point tproj = new DRAROVEL_Point();

            double resDist;

            // Returns null without searching while the viewer is painting, and also for a basemap
            // layer.
            if ( ( me.Viewer != null ) && ( me.Viewer.Ref.InPaint == true ) ) {
                return shpReslt ;
            }

            if ( me.Basemap ) { return shpReslt ; }

            // Opens this layer on demand, so a search may trigger an Open call.
            if (!me.IsOpened) Open();

            shp = null ;
            // Starts near the largest double, so the first shape found by any sublayer always wins
            // the comparison below.
            resDist = 1.7e+308 ;
            // Walks sublayers from last to first. Because a later match replaces an earlier one
            // when its preferred distance is equal or smaller (<=), a tie goes to the sublayer
            // with the lower index, which is visited last.
            for ( int i = me.SubLayers.Count - 1; i >= 0; i-- ) {
                if ( !((DRAROVEL_Layer)me.SubLayers[i]).Active ) continue;

                // An exception from one sublayer is swallowed, so a single failing sublayer cannot
                // stop the search through the rest.
                try {
                    // Only vector and nested compound vector sublayers are searched; any other
                    // sublayer type yields no shape. Nested compounds recurse through this same
                    // method.
                    if ( me.SubLayers[i] is DRAROVEL_LayerVector ) {
                        DRAROVEL_LayerVector lr = (DRAROVEL_LayerVector) me.SubLayers[i];
                        // Each sublayer search starts from uid -1 and ignores the caller's _uid.
                        // The t* temporaries are reused across iterations and are only copied out
                        // when a shape is accepted.
                        shp = lr.LocateEx( _ptg, _prec, -1, ref tdist, ref tpart,
                                           ref tproj, ref tdist_prefer, _visible
                                         ) ;
                    } else if ( me.SubLayers[i] is DRAROVEL_LayerCompoundVector ) {
                        DRAROVEL_LayerCompoundVector lr = (DRAROVEL_LayerCompoundVector) me.SubLayers[i];
                        shp = lr.LocateEx( _ptg, _prec, -1, ref tdist, ref tpart,
                                           ref tproj, ref tdist_prefer, _visible
                                         ) ;
                    } else {
                        shp = null ;
                    }

                    // Compares by the preference-adjusted distance, not the raw distance, so a
                    // shape with a better preference rate can beat a geometrically nearer one. All
                    // out parameters are updated together so they always describe the same shape.
                    if ( (shp != null)&&(tdist_prefer <= resDist)) {
                        shpReslt = shp ;
                        // set params for most precise (nearest) shape
                        resDist  = tdist_prefer ;
                        _dist        = tdist ;
                        _part        = tpart ;
                        _proj        = tproj ;
                        _dist_prefer = tdist_prefer ;
                    }
                }
                catch ( Exception ) {
                    // ignore errors and move to next sublayer
                }
            }

            return shpReslt ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        { 
            return MetaClass.Instance;
        }

        /// <summary>
        /// Methods and properties for internal use only.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerCompoundAbstract.MetaClass
        { 
            /// <summary>
            /// Default constructor.
            /// </summary>
            protected internal MetaClass()
                : base()
            { 
            }

            #pragma warning disable 1591
            
            public static readonly DRAROVEL_LayerCompoundVector.MetaClass Instance;
        
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerCompoundVector.MetaClass();
            }
        
            public override System.Type ActualType() {
                return typeof( DRAROVEL_LayerCompoundVector );
            }
        
            public override Object @new() {
                return new DRAROVEL_LayerCompoundVector();
            }

            #pragma warning restore 1591
        }
    }

    ///*************************************************************************
    ///*************************************************************************
    /// <summary>
    /// <para>
    /// Compound Pixel Layer.
    /// </para>
    /// <para>
    /// Allows you to draw an external components in back or in
    /// front of other layers.
    /// </para>
    /// </summary>
    public class DRAROVEL_LayerCompoundPixel : DRAROVEL_LayerCompoundAbstract
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_LayerCompoundPixel() : base()
        {
            GC.KeepAlive(typeof(__Global));
            GC.KeepAlive(typeof(__Embedded));

            ParamsList.SetUp( new DRAROVEL_ParamsSectionPixel() );
        }

        /// <summary>
        /// Return pixel value from sub layers.
        /// </summary>
        /// <param name="_ptg">
        /// location in map unit
        /// </param>
        /// <param name="_rgbMapped">
        /// mapped value (TRGBTriple for pixel layer)
        /// </param>
        /// <param name="_nativesVals">
        /// native values (band number doubles for pixel layer)
        /// </param>
        /// <param name="_transparency">
        /// returns true if transparency
        /// </param>
        public bool Locate(
            DRAROVEL_Point              _ptg,
            ref DRAROVEL_RGBTriple      _rgbMapped,
            ref double[]            _nativesVals,
            ref bool                _transparency
        ) {
            // Always returns false and leaves all ref arguments untouched.
            bool result= false;
            return result;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        { 
            return MetaClass.Instance;
        }

        /// <summary>
        /// Methods and properties for internal use only.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerCompoundAbstract.MetaClass
        { 
            /// <summary>
            /// Default constructor.
            /// </summary>
            protected internal MetaClass()
                : base()
            { 
            }

            #pragma warning disable 1591
            
            public static readonly DRAROVEL_LayerCompoundPixel.MetaClass Instance;
        
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerCompoundPixel.MetaClass();
            }
        
            public override System.Type ActualType() {
                return typeof( DRAROVEL_LayerCompoundPixel );
            }
        
            public override Object @new() {
                return new DRAROVEL_LayerCompoundPixel();
            }

            #pragma warning restore 1591
        }
    }
}
