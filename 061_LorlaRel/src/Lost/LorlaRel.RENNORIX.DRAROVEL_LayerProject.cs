namespace LorlaRel.RENNORIX
{
    using System;

    using LorlaRel.RTL;

    /// <summary>
    /// Layer that holds the layers of a project, e.g. the tables listed by a seamless MapInfo
    /// TAB file. Its items are drawn and searched like the layers of a viewer.
    /// </summary>
    public class DRAROVEL_LayerProject : DRAROVEL_Layer
    {
        private readonly TObjectList<DRAROVEL_LayerAbstract> FItems =
            new TObjectList<DRAROVEL_LayerAbstract>( true );

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_LayerProject() : base()
        {
            GC.KeepAlive(typeof(__Global));

            FFileInfo = "Project Layer";
            FIsModified = false;
        }

        /// <summary>
        /// Layers of the project.
        /// </summary>
        public TObjectList<DRAROVEL_LayerAbstract> Items
        {
            get
            {
                return FItems;
            }
        }

        #pragma warning disable 1591

        protected internal override void fset_Viewer( DRAROVEL_ViewerRef _value )
        {
            base.fset_Viewer( _value );

            for ( int i = 0; i <= FItems.Count - 1; i++ )
                ( ( DRAROVEL_Layer )FItems[i] ).Viewer = _value;
        }

        #pragma warning restore 1591

        /// <summary>
        /// Add a layer to the project; the layer is opened and takes the project's viewer.
        /// </summary>
        /// <param name="_layer">
        /// layer to be added
        /// </param>
        public void Add(
             DRAROVEL_Layer _layer
        )
        {
            _layer.Viewer = Viewer;
            _layer.ParentLayer = this;
            if ( !_layer.IsOpened ) _layer.Open();

            if ( LorlaRel.RTL.__Global.IsStringEmpty( _layer.Caption ) ) _layer.Caption = _layer.Name;

            FItems.Add( _layer );
            RecalcExtent();
        }

        /// <inheritdoc/>
        public override void RecalcExtent()
        {
            DRAROVEL_Extent ext = __Global.GisNoWorld();

            for ( int i = 0; i <= FItems.Count - 1; i++ ) {
                ( ( DRAROVEL_Layer )FItems[i] ).RecalcExtent();
                if ( __Global.GisIsNoWorld( ( ( DRAROVEL_Layer )FItems[i] ).Extent ) )
                    continue;
                ext = __Global.GisMaxExtent( ext, ( ( DRAROVEL_Layer )FItems[i] ).Extent );
            }

            Extent = ext;
        }

        /// <inheritdoc/>
        public override void RecalcProjectedExtent()
        {
            DRAROVEL_Extent ext = __Global.GisNoWorld();

            for ( int i = 0; i <= FItems.Count - 1; i++ ) {
                ( ( DRAROVEL_Layer )FItems[i] ).RecalcProjectedExtent();
                if ( __Global.GisIsNoWorld( ( ( DRAROVEL_Layer )FItems[i] ).ProjectedExtent ) )
                    continue;
                ext = __Global.GisMaxExtent( ext, ( ( DRAROVEL_Layer )FItems[i] ).ProjectedExtent );
            }

            FProjectedExtent = ext;
        }

        /// <summary>
        /// Draw all active layers of the project with the project's renderer.
        /// </summary>
        /// <returns>
        /// False if drawing is too complex to be drawn immediately.
        /// </returns>
        public override bool Draw()
        {
            DRAROVEL_Layer lr;

            if ( Viewer.Ref.Zoom <= 0 ) return false;
            if ( Viewer.Ref.IsEmpty ) return false;

            for ( int i = 0; i <= FItems.Count - 1; i++ ) {
                lr = ( DRAROVEL_Layer )FItems[i];
                if ( !lr.Active ) continue;
                lr.Renderer = Renderer;
                lr.Draw();
                if ( HourglassShake() )
                    break;
            }

            return true;
        }

        /// <summary>
        /// Locate a shape within the specified distance in meters.
        /// </summary>
        /// <param name="_ptg">point to check</param>
        /// <param name="_prec">precision in meters for distance checking</param>
        /// <param name="_uid">UID of first shape to be checked</param>
        /// <param name="_dist">returns distance from the _ptg point in meters</param>
        /// <param name="_part">returns a part number of multipart shape</param>
        /// <param name="_proj">point in the map coordinates</param>
        /// <param name="_visible">if True, only visible shapes are taken</param>
        /// <returns>
        /// A shape, null if no shape was found.
        /// </returns>
        public DRAROVEL_Shape LocateEx(
            DRAROVEL_Point          _ptg
          , double              _prec
          , int                 _uid
          , ref double          _dist
          , ref int             _part
          , ref DRAROVEL_Point      _proj
          , bool                _visible
        )
        {
            double dist2 = 0;

            return LocateEx( _ptg, _prec, _uid, ref _dist, ref _part, ref _proj, ref dist2, _visible );
        }

        /// <summary>
        /// Locate a shape within the specified distance in meters; searches the vector layers of
        /// the project from the last to the first, the nearest shape (by preference) wins.
        /// </summary>
        /// <param name="_ptg">point to check</param>
        /// <param name="_prec">precision in meters for distance checking</param>
        /// <param name="_uid">UID of first shape to be checked</param>
        /// <param name="_dist">returns distance from the _ptg point in meters</param>
        /// <param name="_part">returns a part number of multipart shape</param>
        /// <param name="_proj">point in the map coordinates</param>
        /// <param name="_dist_prefer">returns the distance adjusted by the shape's preference</param>
        /// <param name="_visible">if True, only visible shapes are taken</param>
        /// <returns>
        /// A shape, null if no shape was found.
        /// </returns>
        public DRAROVEL_Shape LocateEx(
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
            double tdist = 0;
            double tdist_prefer = 0;
            int tpart = 0;
            DRAROVEL_Point tproj = new DRAROVEL_Point();
            DRAROVEL_Shape shp;
            DRAROVEL_Shape res = null;
            double resDist = 1.7e+308;

            if ( ( Viewer != null ) && Viewer.Ref.InPaint ) return null;

            for ( int i = FItems.Count - 1; i >= 0; i-- ) {
                if ( !( ( DRAROVEL_Layer )FItems[i] ).Active ) continue;
                try {
                    if ( FItems[i] is DRAROVEL_LayerVector )
                        shp = ( ( DRAROVEL_LayerVector )FItems[i] ).LocateEx(
                                _ptg, _prec, -1, ref tdist, ref tpart, ref tproj, ref tdist_prefer, _visible );
                    else if ( FItems[i] is DRAROVEL_LayerProject )
                        shp = ( ( DRAROVEL_LayerProject )FItems[i] ).LocateEx(
                                _ptg, _prec, -1, ref tdist, ref tpart, ref tproj, ref tdist_prefer, _visible );
                    else if ( FItems[i] is DRAROVEL_LayerCompoundVector )
                        shp = ( ( DRAROVEL_LayerCompoundVector )FItems[i] ).LocateEx(
                                _ptg, _prec, -1, ref tdist, ref tpart, ref tproj, ref tdist_prefer, _visible );
                    else
                        shp = null;

                    if ( ( shp != null ) && ( tdist_prefer <= resDist ) ) {
                        res = shp;
                        resDist = tdist_prefer;
                        _dist = tdist;
                        _part = tpart;
                        _proj = tproj;
                        _dist_prefer = tdist_prefer;
                    }
                }
                catch ( Exception ) {
                    // a failing layer does not stop the search through the rest
                }
            }

            return res;
        }
    }
}
