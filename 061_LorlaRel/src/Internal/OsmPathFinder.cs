/*
 * Fetches an OpenStreetMap route between two points and presents it as a list of shortest-path
 * links. findRoute frees the previous route layer and clears the links, then asks
 * DRAROVEL_OSMRouting for a new layer. It wraps each shape of type 'route' in a RouteLink carrying
 * its name, course, compass sector, time as cost and distance as length. The route layer stays
 * with OsmPathFinder until the next search or doDestroy, while the routing object is freed after
 * each search. SetStartPoint must be called before SetEndPoint, since SetEndPoint routes from the
 * stored start point.
 */
namespace Internal
{
    using System;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using static LorlaRel.RTL.__Global;

    internal class RouteLink : DRAROVEL_ShortestPathLink
    {
        /// <summary>
        /// Returns a bearing in radians within [0, 2π) for one end of part 0 of the shape. It is
        /// the negated ArcTan2 of the X and Y differences between two neighbouring vertices, and a
        /// negative value is wrapped by adding 2π, so -π/2 becomes 3π/2. Part 0 must have at least
        /// two points.
        /// </summary>
        internal double courseSignedShp(
           DRAROVEL_Shape _shp,
           bool _rev
        )
        {
            double result = 0.0;
            int cnt = 0;
            DRAROVEL_Point prev = new DRAROVEL_Point();
            DRAROVEL_Point curr = new DRAROVEL_Point();

            // Forward uses the first segment (vertices 0 and 1); reverse uses the last segment
            // (vertices cnt-2 and cnt-1), which gives the bearing where the shape ends.
            if (!_rev)
            {
                curr = _shp.GetPoint(0, 0);
                prev = _shp.GetPoint(0, 1);
            }
            else
            {
                cnt = _shp.GetPartSize(0);
                curr = _shp.GetPoint(0, cnt - 2);
                prev = _shp.GetPoint(0, cnt - 1);
            }

            result = -ArcTan2(prev.X - curr.X, prev.Y - curr.Y);
            if (result < 0)
                result = 2 * Math.PI + result;
            return result;
        } // courseSignedShp

        /// <summary>
        /// Maps a bearing to a signed sector index. With _ndir &gt; 0 the bearing is the turn from
        /// the end of the shape with Uid - 1 to this link's Course, or 0 for Uid 1 and below;
        /// otherwise it is Course itself. With alfa = 360/(2·|_ndir|), the descending loop leaves
        /// result at the smallest i with azimuth &lt; alfa·(i+0.5), and indices above |_ndir| are
        /// shifted down by 2·|_ndir|. For _ndir = 4: 100° gives 2, 250° gives 6 and then -2, 350°
        /// gives 8 and then 0.
        /// </summary>
        internal int compassShp(
           DRAROVEL_Shape _shp,
           int _ndir
        )
        {
            DRAROVEL_Shape prevShp;
            double currentAzimuth;
            double alfa;

            int i;
            int result = 0;

            if (_ndir > 0)
            {
                if (Uid > 1)
                {
                    prevShp = Layer.GetShape(Uid - 1);
                    currentAzimuth = RadToDeg(courseSignedShp(prevShp, true) - Course);
                }
                else
                {
                    currentAzimuth = 0;
                }
            }
            else
            {
                currentAzimuth = RadToDeg(Course);
            }

            // A negative turn difference is brought into [0, 360) so the sector test only sees
            // non-negative angles.
            if (currentAzimuth < 0)
            {
                currentAzimuth = 360 + currentAzimuth;
            }

            alfa = 360.0 / Abs(_ndir * 2);
            for (i = Abs(_ndir * 2); i >= 0; i--)
            {
                if (currentAzimuth < (alfa * (i + 0.5)))
                {
                    result = i;
                }
            }

            if (result > Abs(_ndir))
                result -= Abs(_ndir * 2);

            return result;
        } // compassShp

        public RouteLink(
           DRAROVEL_Shape _shp,
           int _ndir
        )
           : base()
        {
            // Layer and Uid must be set first, and FCourse before compassShp, because compassShp
            // reads Layer, Uid and Course.
            FLayer = _shp.Layer;
            FUid = _shp.Uid;

            FName = VarToString(_shp.GetField("name"));
            FCourse = courseSignedShp(_shp, false);
            FCompass = compassShp(_shp, _ndir);
            // Time and distance are parsed as text with a dot decimal separator; time becomes the
            // link cost.
            FCost = DotStrToFloat(VarToString(_shp.GetField("time")));
            FLength = DotStrToFloat(VarToString(_shp.GetField("distance")));
        } // RouteLink
    } // RouteLink

    internal class OsmPathFinder : DRAROVEL_ObjectDisposable
    {
        private DRAROVEL_LayerVector routeLayer;
        private TObjectList<DRAROVEL_ShortestPathLink> links;
        /// <summary>
        /// Passed as _ndir to each RouteLink; the default of 4 yields eight 45° sectors measured
        /// relative to the previous link.
        /// </summary>
        private int compass8;
        private DRAROVEL_Point startPoint;

        protected internal int GetCount()
        {
            int tmp_result = links.Count;
            return tmp_result;
        } // GetCount

        protected internal DRAROVEL_ShortestPathLink GetItem(int index)
        {
            DRAROVEL_ShortestPathLink tmp_result = links[index];
            return tmp_result;
        } // GetItem

        protected internal string GetNameField()
        {
            string tmp_result = "name";
            return tmp_result;
        } // GetNameField

        protected internal string GetCostField()
        {
            string tmp_result = "distance";
            return tmp_result;
        } // GetCostField

        protected internal DRAROVEL_Extent GetExtent()
        {
            DRAROVEL_Extent tmp_result = routeLayer.Extent;
            return tmp_result;
        } // GetExtent

        protected internal int getCompass8()
        {
            int tmp_result = compass8;
            return tmp_result;
        } // getCompass8

        protected internal void setCompass8(int value)
        {
            compass8 = value;
        } // setCompass8

        protected internal double getTime()
        {
            double tmp_result;
            var sum = 0.0;

            // The route layer is scanned again on every read, and with no layer the sum stays 0.
            if (routeLayer != null)
            foreach (DRAROVEL_Shape shp in routeLayer.Loop(routeLayer.Extent, "( type = 'route' )"))
            {
                // Time is read with a dot decimal separator and summed over the shapes of type
                // route only.
                sum += DotStrToFloat(VarToString(shp.GetField("time")));
            }

            tmp_result = 1.0 * sum ;
            return tmp_result;
        } // getTime

        internal bool findRoute(
           DRAROVEL_Point _ptFrom,
           DRAROVEL_Point _ptTo
        )
        {
            DRAROVEL_OSMRouting osm = null;

            bool result = false;

            // The previous layer and links are discarded before routing, so a failed or empty
            // search leaves no stale results behind.
            object obj = routeLayer;
            FreeObject(ref obj);
            routeLayer = (DRAROVEL_LayerVector)obj;
            links.Clear();

            osm = new DRAROVEL_OSMRouting();
            try
            {
                // The search counts as successful whenever a layer comes back, even one with no
                // route shapes, in which case Count stays 0.
                routeLayer = osm.Route(_ptFrom, _ptTo);
                if (routeLayer != null)
                {
                    foreach (DRAROVEL_Shape shp in routeLayer.Loop(routeLayer.Extent, "( type = 'route' )"))
                    {
                        links.Add(new RouteLink(shp, Compass8));
                    }

                    result = true;
                }
            }
            finally
            {
                // The routing object is freed even if Route throws, while the returned layer is
                // kept.
                obj = osm;
                FreeObject(ref obj);
                osm = (DRAROVEL_OSMRouting)obj;
            }

            return result;
        } // findRoute

        protected internal override void doDestroy()
        {
            // Both the link list and the route layer are held by this object and released here
            // before base cleanup.
            object obj = links;
            FreeObject(ref obj);
            links = (TObjectList<DRAROVEL_ShortestPathLink>)obj;

            obj = routeLayer;
            FreeObject(ref obj);
            routeLayer = (DRAROVEL_LayerVector)obj;

            base.doDestroy();
        } // doDestroy

        public OsmPathFinder(IGIS_Viewer _viewer)
           : base()
        {
            links = new TObjectList<DRAROVEL_ShortestPathLink>();
            compass8 = 4;
        } // OsmPathFinder

        public void SetStartPoint(
           DRAROVEL_Point _pt,
           double _extent
        )
        {
            // The point is only stored; no search runs until SetEndPoint.
            startPoint = _pt;
        } // SetStartPoint

        public void SetEndPoint(
           DRAROVEL_Point _pt,
           double _extent
        )
        {
            // Searches from the stored start point; the success flag is dropped, so callers check
            // Count or Layer.
            findRoute(startPoint, _pt);
        } // SetEndPoint

        public bool Find(
           DRAROVEL_Point _ptFrom,
           DRAROVEL_Point _ptTo
        )
        {
            var result = findRoute(_ptFrom, _ptTo);

            return result;
        } // Find

        public string NameField
        {
            get { return GetNameField(); }
        }

        public string CostField
        {
            get { return GetCostField(); }
        }

        public DRAROVEL_LayerVector Layer
        {
            get { return routeLayer; }
        }

        public int Count
        {
            get { return GetCount(); }
        }

        [System.Runtime.CompilerServices.IndexerName("Items")]
        public DRAROVEL_ShortestPathLink this[int index]
        {
            get { return GetItem(index); }
        }

        public DRAROVEL_Extent Extent
        {
            get { return GetExtent(); }
        }

        public int Compass8
        {
            get { return getCompass8(); }
            set { setCompass8(value); }
        }

        public double Time
        {
            get { return getTime(); }
        }
    } // OsmPathFinder

} // namespace
