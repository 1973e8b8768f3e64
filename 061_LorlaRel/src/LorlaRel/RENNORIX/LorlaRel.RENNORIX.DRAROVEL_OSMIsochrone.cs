/*
 * Requests an isochrone for one start point from an HTTP routing service and turns the reply into
 * a styled vector layer. The Profile, TimeLimit and Buckets settings feed the query string that
 * calculate builds. httpFetch fills a memory stream, which is read as a JSON layer, and its
 * numbered shapes are copied into a new EPSG:4326 layer with a value computed for each shape. The
 * string overload of Isochrone first geocodes a place name to a point and then takes the same
 * path. Temporary streams, layers and geocoders are freed in finally blocks, while the returned
 * layer is left to the caller.
 */
namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Encapsulates OSM Isochrone.
  /// </summary>
  public class DRAROVEL_OSMIsochrone : DRAROVEL_OSMServiceAbstract
  {
    /// <summary>
    /// Profile selects the vehicle parameter. TimeLimit and Buckets are kept at 1 or more by the
    /// constructor and by their setters, which is what lets calculate divide by Buckets.
    /// </summary>
    internal DRAROVEL_OSMRoutingProfile FProfile;
    internal int FTimeLimit;
    internal int FBuckets;

    internal int fget_TimeLimit()
    {
      return FTimeLimit;
    }

    /// <summary>
    /// Values below 1, zero and negatives included, are stored as 1; for example, setting -5 leaves
    /// a limit of 1.
    /// </summary>
    internal void fset_TimeLimit( int _value )
    {
      if (_value < 1)
        FTimeLimit = 1;
      else
        FTimeLimit = _value;
    }

    internal int fget_Buckets()
    {
      return FBuckets;
    }

    /// <summary>
    /// Clamped the same way as the time limit, so Buckets is never zero when calculate divides by
    /// it.
    /// </summary>
    internal void fset_Buckets( int _value )
    {
      if (_value < 1)
        FBuckets = 1;
      else
        FBuckets = _value;
    }

    /// <summary>
    /// Builds the request, fetches and parses the reply, and returns null when the fetch fails or
    /// the reply holds no shapes. _distance only changes the layer name, caption, field name and
    /// render expression; the URL and the stored values are the same either way.
    /// </summary>
    internal DRAROVEL_LayerVector calculate( DRAROVEL_Point _point, bool _distance )
    {
      // Coordinates go out as latitude (Y) and then longitude (X); for example, a point with X
      // 21.0 and Y 52.2 gives point=52.2,21.0.
      string url = httpAddress1() + "point=" +
                   LorlaRel.RTL.__Global.DotFloatToStr(_point.Y) + "," +
                   LorlaRel.RTL.__Global.DotFloatToStr(_point.X) + "&vehicle=";
      // A profile outside the three cases appends nothing, which leaves vehicle= empty in the
      // query.
      switch (Profile)
      {
        case DRAROVEL_OSMRoutingProfile.Car:
          url += "car";
          break;
        case DRAROVEL_OSMRoutingProfile.Bike:
          url += "bike";
          break;
        case DRAROVEL_OSMRoutingProfile.Foot:
          url += "foot";
          break;
      }
      url = url + "&weighting=fastest&time_limit=" + LorlaRel.RTL.__Global.IntToStr(TimeLimit);
      url = url + "&buckets=" + LorlaRel.RTL.__Global.IntToStr(Buckets);

      DRAROVEL_LayerVector result = null;
      DRAROVEL_MemoryStream stream = new DRAROVEL_MemoryStream();
      try
      {
        // When httpFetch returns false, the stream is still freed in the outer finally and result
        // stays null.
        if (httpFetch(url, stream))
        {
          // Rewinds the stream that httpFetch filled, so the JSON layer reads it from the start.
          stream.Position = 0;
          DRAROVEL_LayerJSON json = new DRAROVEL_LayerJSON();
          try
          {
            json.Stream = stream;
            json.Open();

            // A last uid of 0 or less means the reply gave no shapes, and no layer is created.
            if (json.GetLastUid() > 0)
            {
              result = new DRAROVEL_LayerVector();
              if (_distance)
              {
                result.Name = "isodistance";
                result.Caption = "Isodistance";
              }
              else
              {
                result.Name = "isochrone";
                result.Caption = "Isochrone";
              }
              // Reply coordinates are taken as WGS 84 longitude/latitude, matching how the point
              // was sent.
              result.SetCSByEPSG(4326);
              result.Open();
              if (_distance)
                result.AddField("distance", DRAROVEL_FieldType.Number, 8, 0);
              else
                result.AddField("time", DRAROVEL_FieldType.Number, 8, 0);

              // Walks uids from the highest down, and each shape gets uid × TimeLimit / Buckets.
              // For example, TimeLimit 600 and Buckets 3 give 600 for uid 3, 400 for uid 2 and 200
              // for uid 1. The cast to double keeps fractions such as 600/7.
              for (int uid = (int)json.GetLastUid(); uid >= 1; uid--)
              {
                DRAROVEL_Shape shp = result.AddShape(json.GetShape(uid));
                shp.SetField(_distance ? "distance" : "time", (double)(uid * TimeLimit) / Buckets);
              }

              result.Transparency = 50;
              // With one bucket every shape is drawn lime. Otherwise a Lime-to-Red ramp runs over
              // Buckets zones, from the smallest band value up to TimeLimit; 600 and 3 give a ramp
              // from 200 to 600.
              if (Buckets == 1)
              {
                result.Params.Area.Color = DRAROVEL_Color.Lime;
                result.Params.Area.OutlineColor = DRAROVEL_Color.Lime;
              }
              else
              {
                result.Params.Render.Expression = _distance ? "distance" : "time";
                result.Params.Render.MinVal = 1.0 * TimeLimit / Buckets;
                result.Params.Render.MaxVal = 1.0 * TimeLimit;
                result.Params.Render.StartColor = DRAROVEL_Color.Lime;
                result.Params.Render.EndColor = DRAROVEL_Color.Red;
                result.Params.Render.Zones = Buckets;
                result.Params.Area.Color = DRAROVEL_Color.RenderColor;
                result.Params.Area.OutlineColor = DRAROVEL_Color.RenderColor;
              }

              // The start point is added as a separate point shape with no time or distance value,
              // and it is drawn with the white circle and black outline set below.
              DRAROVEL_Shape marker = result.CreateShape(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY);
              marker.AddPart();
              marker.AddPoint(_point);
              result.Params.Marker.SizeAsText = "SIZE:8 pt";
              result.Params.Marker.OutlineWidthAsText = "SIZE:1.5 pt";
              result.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              result.Params.Marker.Color = DRAROVEL_Color.White;
              result.Params.Marker.OutlineColor = DRAROVEL_Color.Black;
            }
          }
          finally
          {
            // Frees the parsed reply whether or not a layer was built; the result layer is a
            // separate object created above.
            object obj = json;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
          }
        }
      }
      finally
      {
        object obj = stream;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }

      return result;
    }

    public DRAROVEL_OSMIsochrone()
    {
      FAddress = "";
      sDefaultPrefix1 = "/isochrone?";
      sDefaultPrefix2 = "";
      sPrefix1 = "/isochrone?";
      sPrefix2 = "";
      FProfile = DRAROVEL_OSMRoutingProfile.Car;
      FTimeLimit = 600;
      FBuckets = 1;
    }

    protected internal override void doDestroy()
    {
      base.doDestroy();
    }

    /// <summary>
    ///  Calculate an isochrone
    /// </summary>
    /// <param name="_point">
    ///  location of the starting point
    /// </param>
    /// <returns>
    ///  Isochrone Layer
    /// </returns>
    public DRAROVEL_LayerVector Isochrone( DRAROVEL_Point _point )
    {
      return calculate(_point, false);
    }

    /// <summary>
    ///  Calculate an isochrone
    /// </summary>
    /// <param name="_name">
    ///  location of the starting point
    /// </param>
    /// <returns>
    ///  Isochrone Layer
    /// </returns>
    public DRAROVEL_LayerVector Isochrone( string _name )
    {
      DRAROVEL_Point ptg;
      DRAROVEL_OSMGeocoding geocoding = new DRAROVEL_OSMGeocoding();
      DRAROVEL_LayerVector lv = null;
      try
      {
        // Limit is set to 1 before Forward is called, and the shape at the returned layer's last
        // uid is the one used.
        geocoding.Limit = 1;
        lv = geocoding.Forward(_name);
        // An unknown place or a failed lookup returns null, and the finally block still frees the
        // geocoder and any returned layer.
        if (lv == null || lv.GetLastUid() <= 0)
          return null;

        DRAROVEL_Shape shp = lv.GetShape(lv.GetLastUid());
        // The centroid is taken before the finally block frees the geocoding layer, and calculate
        // runs only after that cleanup.
        ptg = shp.Centroid();
      }
      finally
      {
        object obj = geocoding;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        obj = lv;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }

      return calculate(ptg, false);
    }

    /// <summary>
    ///   Returns a route model. Default: DRAROVEL_OSMRoutingProfile.Car.
    /// </summary>
    public DRAROVEL_OSMRoutingProfile Profile
    {
      get { return FProfile; }
      set { FProfile = value; }
    }

    /// <summary>
    ///   Maximum time in seconds. Default: 600.
    /// </summary>
    public int TimeLimit
    {
      get { return fget_TimeLimit(); }
      set { fset_TimeLimit(value); }
    }

    /// <summary>
    ///   Number of isochrones to generate, each one for an equally spaced time in the time_limit. Default: 1.
    /// </summary>
    public int Buckets
    {
      get { return fget_Buckets(); }
      set { fset_Buckets(value); }
    }
  }
}
