/*
 * Fetches a route through a list of points from an HTTP routing service as GPX and combines it
 * with stop markers in one vector layer. createRouteLayer prepares an empty EPSG:4326 layer whose
 * type field drives the styling. fetchRoute adds the track shapes, and each public Route overload
 * then adds point markers labelled from, through or to. The string overloads geocode every name
 * first and request a route only when all names were found. Temporary lists, streams, GPX layers
 * and geocoders are freed in finally blocks, while the returned layer is left to the caller.
 */
using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Encapsulates OSM Routing.
  /// </summary>
  public class DRAROVEL_OSMRouting : DRAROVEL_OSMServiceAbstract
  {
    internal DRAROVEL_OSMRoutingProfile FProfile;

    /// <summary>
    /// Every feature later placed here carries a type value of from, through, to or route. Four
    /// styling blocks are written, each with a query on one of those values, and ParamsList.Add is
    /// called between them. They give light green, white and light red circle markers for the stops
    /// and a blue line for the route.
    /// </summary>
    internal DRAROVEL_LayerVector createRouteLayer()
    {
      DRAROVEL_LayerVector lv = new DRAROVEL_LayerVector();
      lv.Name = "route";
      lv.Caption = "Route";
      lv.SetCSByEPSG(4326);
      lv.Open();
      lv.AddField("type", DRAROVEL_FieldType.String, 0, 0);

      lv.Params.Query = "( type = 'from' )";
      lv.Params.Marker.SizeAsText = "SIZE:8 pt";
      lv.Params.Marker.OutlineWidthAsText = "SIZE:1.5 pt";
      lv.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
      lv.Params.Marker.Color = DRAROVEL_Color.FromRGB(128, 255, 128);
      lv.Params.Marker.OutlineColor = DRAROVEL_Color.Black;
      lv.ParamsList.Add();

      lv.Params.Query = "( type = 'through' )";
      lv.Params.Marker.SizeAsText = "SIZE:8 pt";
      lv.Params.Marker.OutlineWidthAsText = "SIZE:1.5 pt";
      lv.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
      lv.Params.Marker.Color = DRAROVEL_Color.White;
      lv.Params.Marker.OutlineColor = DRAROVEL_Color.Black;
      lv.ParamsList.Add();

      lv.Params.Query = "( type = 'to' )";
      lv.Params.Marker.SizeAsText = "SIZE:8 pt";
      lv.Params.Marker.OutlineWidthAsText = "SIZE:1.5 pt";
      lv.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
      lv.Params.Marker.Color = DRAROVEL_Color.FromRGB(255, 128, 128);
      lv.Params.Marker.OutlineColor = DRAROVEL_Color.Black;
      lv.ParamsList.Add();

      lv.Params.Query = "( type = 'route' )";
      lv.Params.Line.WidthAsText = "SIZE:3 pt";
      lv.Params.Line.OutlineWidthAsText = "SIZE:1 pt";
      lv.Params.Line.Color = DRAROVEL_Color.FromRGB(0, 192, 255);
      lv.Params.Line.OutlineColor = DRAROVEL_Color.FromRGB(0, 128, 255);

      return lv;
    }

    /// <summary>
    /// Appends the route to _layer in place. Points go out in list order as point=lat,lon&amp;
    /// pairs; for example, two points give point=52.2,21.0&amp;point=52.3,21.1&amp; before the
    /// fixed options. Only the GPX track is requested. If the fetch fails nothing is added, and no
    /// error is raised here.
    /// </summary>
    internal void fetchRoute( DRAROVEL_LayerVector _layer, DRAROVEL_PointList _points )
    {
      string url = httpAddress1();
      for (int i = 0; i < _points.Count; i++)
      {
        DRAROVEL_Point ptg = _points[i];
        url = url + "point=" + LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) + "," +
              LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) + "&";
      }
      url += "type=gpx&locale=en&elevation=false&profile=";
      // A profile outside the three cases appends nothing after profile=.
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
      url += "&gpx.route=false&gpx.track=true&gpx.waypoints=false";

      DRAROVEL_MemoryStream stream = new DRAROVEL_MemoryStream();
      try
      {
        if (httpFetch(url, stream))
        {
          stream.Position = 0;
          DRAROVEL_LayerGPX gpx = new DRAROVEL_LayerGPX();
          LorlaRel.RTL.TList<string> fields = new LorlaRel.RTL.TList<string>();
          try
          {
            gpx.Stream = stream;
            gpx.Open();

            // Attributes whose names do not begin with GPX are recreated in _layer as string
            // fields and remembered, so their values can be copied for each shape below.
            for (int i = 0; i < gpx.Fields.Count; i++)
            {
              string prefix = LorlaRel.RTL.__Global.Copy(gpx.Fields[i].Name, 0, 3);
              if (LorlaRel.RTL.__Global.CompareText(prefix, "GPX") != 0)
              {
                _layer.AddField(gpx.Fields[i].Name, DRAROVEL_FieldType.String, 0, 0);
                fields.Add(gpx.Fields[i].Name);
              }
            }

            // Only trk features found within the GPX layer's extent are copied. Each is tagged
            // type = route so that the route line style applies.
            foreach (DRAROVEL_Shape shp in gpx.Loop(gpx.Extent, "( GPX_TYPE = 'trk' )"))
            {
              DRAROVEL_Shape added = _layer.AddShape(shp);
              added.SetField("type", "route");
              for (int i = 0; i < fields.Count; i++)
                added.SetField(fields[i], shp.GetField(fields[i]));
            }
          }
          finally
          {
            object obj = gpx;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            obj = fields;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
          }
        }
      }
      finally
      {
        object obj = stream;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
    }

    public DRAROVEL_OSMRouting()
    {
      FAddress = "";
      sDefaultPrefix1 = "/routing?";
      sDefaultPrefix2 = "";
      sPrefix1 = "/route?";
      sPrefix2 = "";
      FProfile = DRAROVEL_OSMRoutingProfile.Car;
    }

    protected internal override void doDestroy()
    {
      base.doDestroy();
    }

    /// <summary>
    ///   Finds a route throught the ordered list of location.
    /// </summary>
    /// <param name="_points">
    ///   list of route waypoints
    /// </param>
    /// <returns>
    ///   layer with results
    /// </returns>
    public DRAROVEL_LayerVector Route( DRAROVEL_PointList _points )
    {
      // Null or empty input returns null without any request. A single point is still sent, and it
      // gets only a from marker because the first index is tested before the last.
      if (_points == null || _points.Count == 0)
        return null;

      DRAROVEL_LayerVector lv = createRouteLayer();
      // The route line is fetched first and the markers are added after it. Labels follow
      // position: index 0 is from, the last index is to and everything between is through, so
      // three points give from, through, to.
      fetchRoute(lv, _points);

      for (int i = 0; i < _points.Count; i++)
      {
        DRAROVEL_Shape shp = lv.CreateShape(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY);
        shp.AddPart();
        shp.AddPoint(_points[i]);
        if (i == 0)
          shp.SetField("type", "from");
        else if (i == _points.Count - 1)
          shp.SetField("type", "to");
        else
          shp.SetField("type", "through");
      }

      return lv;
    }

    /// <summary>
    ///   Finds a route between two locations.
    /// </summary>
    /// <param name="_from">
    ///   beginning of the route
    /// </param>
    /// <param name="_to">
    ///   end of the route
    /// </param>
    /// <returns>
    ///   layer with results
    /// </returns>
    public DRAROVEL_LayerVector Route( DRAROVEL_Point _from, DRAROVEL_Point _to )
    {
      // The layer is built before the temporary two-point list, and that list is freed right after
      // the fetch; the markers below use _from and _to themselves.
      DRAROVEL_LayerVector lv = createRouteLayer();
      DRAROVEL_PointList points = new DRAROVEL_PointList();
      try
      {
        points.Add(_from);
        points.Add(_to);
        fetchRoute(lv, points);
      }
      finally
      {
        object obj = points;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }

      DRAROVEL_Shape shp = lv.CreateShape(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY);
      shp.AddPart();
      shp.AddPoint(_from);
      shp.SetField("type", "from");

      shp = lv.CreateShape(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY);
      shp.AddPart();
      shp.AddPoint(_to);
      shp.SetField("type", "to");

      return lv;
    }

    /// <summary>
    ///   Finds a route throught the ordered list of location.
    /// </summary>
    /// <param name="_names">
    ///   list of route waypoints; the content of the list will
    ///   be translated by the Geocoding service for you
    /// </param>
    /// <returns>
    ///   layer with results
    /// </returns>
    public DRAROVEL_LayerVector Route( LorlaRel.RTL.TStringList _names )
    {
      // Fewer than two names returns null before any geocoding is done.
      if (_names == null || _names.Count < 2)
        return null;

      bool found_all = true;
      DRAROVEL_LayerVector result;
      DRAROVEL_LayerVector places = new DRAROVEL_LayerVector();
      DRAROVEL_PointList points = new DRAROVEL_PointList();
      DRAROVEL_OSMGeocoding geocoding = new DRAROVEL_OSMGeocoding();
      try
      {
        // places collects one geocoded shape for each name that was found. The type field is added
        // here, before the geocoder's fields are imported.
        places.AddField("type", DRAROVEL_FieldType.String, 0, 0);

        for (int i = 0; i < _names.Count; i++)
        {
          DRAROVEL_LayerVector lv = geocoding.Forward(_names[i]);
          try
          {
            // Field structure is copied only from the first name's result; if that lookup returns
            // null, places keeps just the type field.
            if (i == 0 && lv != null)
              places.ImportStructure(lv);

            if (lv != null && lv.GetLastUid() > 0)
            {
              // The match at uid 1 is used, and its centroid becomes the routing point. Labels
              // come from the name's position in _names, so a missing last name leaves no to
              // marker.
              DRAROVEL_Shape shp = lv.GetShape(1);
              DRAROVEL_Shape added = places.AddShape(shp, true);
              if (i == 0)
                added.SetField("type", "from");
              else if (i == _names.Count - 1)
                added.SetField("type", "to");
              else
                added.SetField("type", "through");
              points.Add(shp.Centroid());
            }
            else
              found_all = false;
          }
          finally
          {
            object obj = lv;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
          }
        }

        // A route is requested only when every name was geocoded; otherwise the layer gets the
        // found places as markers but no route line. For example, names A, B and C with B unknown
        // give a from marker and a to marker only.
        result = createRouteLayer();
        if (found_all)
          fetchRoute(result, points);

        // Copies each place into the route layer and carries its type over, because the result
        // layer's style queries read that field.
        foreach (DRAROVEL_Shape shp in places.Loop())
        {
          DRAROVEL_Shape added = result.AddShape(shp);
          added.SetField("type", shp.GetField("type"));
        }
      }
      finally
      {
        object obj = places;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        obj = points;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        obj = geocoding;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }

      return result;
    }

    /// <summary>
    ///   Finds a route between two locations.
    /// </summary>
    /// <param name="_from">
    ///   beginning of the route; the content of the param will
    ///   be translated by the Geocoding service for you
    /// </param>
    /// <param name="_to">
    ///   end of the route; the content of the param will be
    ///   translated by the Geocoding service for you
    /// </param>
    /// <returns>
    ///   layer with results
    /// </returns>
    public DRAROVEL_LayerVector Route( string _from, string _to )
    {
      // Wraps the two names in a list so that the list overload, whose two-name minimum is met,
      // does the geocoding and routing; the list is freed afterwards.
      DRAROVEL_LayerVector result = null;
      LorlaRel.RTL.TStringList names = new LorlaRel.RTL.TStringList();
      try
      {
        names.Add(_from);
        names.Add(_to);
        result = Route(names);
      }
      finally
      {
        object obj = names;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
      return result;
    }

    /// <summary>
    ///   Returns a route profile. Default: DRAROVEL_OSMRoutingProfile.Car.
    /// </summary>
    public DRAROVEL_OSMRoutingProfile Profile
    {
      get { return FProfile; }
      set { FProfile = value; }
    }
  }
}
