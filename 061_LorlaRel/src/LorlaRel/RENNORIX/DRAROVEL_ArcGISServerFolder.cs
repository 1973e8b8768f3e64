/*
 * Lists the feature services in an ArcGIS REST folder and builds and sends REST requests for them.
 * Open stores the url and calls readServices, which fetches the folder JSON through
 * ArcGISRestReader and adds a DRAROVEL_ArcGISFeatureServer for each named FeatureServer entry to
 * Servers. ArcGISRestReader builds request urls from a base url, an optional subpath and a query
 * through makeUrl and mergeQuery, and records each one in FLastUrl. It then fetches the url as
 * parsed JSON or as a raw stream. USER, PASS, Referer and Headers url parameters carry credentials
 * and headers, and they are removed from the url before the request is sent.
 */
using System;
using System.Collections.Generic;

using LorlaRel.RTL;

using _TGxReader  = global::Internal.ArcGISRestReader;

#pragma warning disable 1591
#pragma warning disable 1574

namespace LorlaRel.RENNORIX {

  /// <summary>
  /// ArcGIS Server Folder.
  /// </summary>
  public class DRAROVEL_ArcGISServerFolder : DRAROVEL_ObjectDisposable {
    #region private

    //  internal fields
    internal string FUrl;
    /// <summary>
    /// This instance owns the list and its servers, and doDestroy frees both; it is created in the
    /// constructor.
    /// </summary>
    internal TList<DRAROVEL_ArcGISFeatureServer> FServers;

    // read feature services listed in the folder
    internal void readServices( String url) {
      // Fetches the folder's JSON and appends matching services to FServers. Nothing is cleared
      // first, so entries from earlier calls stay in the list.
      _TGxReader reader = new _TGxReader();
      DRAROVEL_JSONObject json;
      object obj;

      try {
        json = reader.GetFolderInfo( url );
        try {
          DRAROVEL_JSONObject jto;
          DRAROVEL_JSONObject jtmp;
          DRAROVEL_JSONObject jtname;
          DRAROVEL_JSONObject jttype;
          DRAROVEL_JSONObject jturl;
          // A failed fetch or parse leaves json null; the finally blocks still free the reader.
          if (json == null) return; // json error

          // find "services"
          jto = __Global.JSONObjectFind( "services", json );
          // Anything except a "services" array is ignored and adds no servers.
          if ((jto != null) && (__Global.JSONObjectGetType(jto) == DRAROVEL_JSONType.Array))
          {
            for( int i = 0; i <= jto.AsArray.Count - 1; i++ ){
              if ( jto.AsArray[i] != null)
              {
                jtmp = jto.AsArray[i];
                jtname = __Global.JSONObjectFind("name", jtmp);
                jttype = __Global.JSONObjectFind("type", jtmp);
                jturl = __Global.JSONObjectFind("url", jtmp);
                // Only entries whose type is exactly "FeatureServer" and that have a name are
                // kept. Entries of other types, such as MapServer, are skipped.
                if (jttype != null && jtname != null)
                {
                  if (jttype.AsString() == "FeatureServer")
                  {
                    if (jturl != null)
                    {
                      FServers.Add(new DRAROVEL_ArcGISFeatureServer(jtname.AsString(), jturl.AsString()));
                    } else
                    {
                      // With no "url" in the entry, the service url is derived from the folder
                      // url. For example, folder ".../services/Roads" and name "Roads/Streets"
                      // give ".../services/Roads/Streets/FeatureServer", because appendPath skips
                      // segments the path already ends with.
                      FServers.Add(new DRAROVEL_ArcGISFeatureServer(jtname.AsString(), appendPath( url, jtname.AsString() + "/FeatureServer" )));
                    }
                  }
                }
              }
            }
          }
        }
        finally
        {
          // The parsed JSON is freed before the reader, since the finally blocks are nested in
          // that order.
          obj = json;
          LorlaRel.RTL.__Global.FreeObject( ref obj );
        }
      }
      finally
      {
        obj = reader;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }
    }

    /// <summary>
    ///  Destroy instance.
    /// </summary>
    protected internal override void doDestroy() {
      // Frees each server first and then the list itself, writing back whatever FreeObject leaves
      // in obj so FServers no longer holds the freed list.
      if ( FServers != null ) {
        foreach ( var lyr in FServers ) {
          LorlaRel.RTL.__Global.FreeObjectNotNil( lyr );
        }
      }
      object obj = FServers;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      FServers = (TList<DRAROVEL_ArcGISFeatureServer>)obj;

      base.doDestroy();
    }

    #endregion private

    /// <summary>
    /// Default constructor
    /// </summary>
    public DRAROVEL_ArcGISServerFolder()
      : base() {
      global::Internal.UnitInitialization.Initialize();
      FServers = new TList<DRAROVEL_ArcGISFeatureServer>();
    }

    /// <summary>
    ///   Open ArcGIS Server folder defined by url.
    /// </summary>
    /// <param name="_url">
    ///   Url to ArcGIS folder (i.e. https://server/arcgis/rest/services);
    /// </param>
    public void Open( String _url ) {
      // FUrl is set before the read, so it keeps the url even if readServices throws.
      FUrl = _url;
      readServices( FUrl );
    }

    /// <BookRef kind="Props" id="734" chapter="30.17.76.4" name="Servers">
    /// <summary>
    ///   List of feature servers found in the folder.
    /// </summary>
    public TList<DRAROVEL_ArcGISFeatureServer> Servers {
      get {
        // Returns the live list that this instance owns, not a copy; callers must not free it or
        // its items.
        return FServers;
      }
    }

    /// <summary>
    /// Appends each '/'-separated segment of parameter to path unless the result already ends with
    /// that segment, keeping any query string at the end. For example, "h/a?x=1" with "a/b" gives
    /// "h/a/b?x=1".
    /// </summary>
    internal static string appendPath(string path, string parameter)
    {
      string result;
      TStringList names;
      int c;
      // remove all parameters from url
      var pos = LorlaRel.RTL.__Global.Pos(new string('?', 1), path);
      // Pos is zero-based here and returns -1 when there is no '?'; only the part before '?' gets
      // the segments.
      if( pos > -1)
        result = LorlaRel.RTL.__Global.Copy(path, 0, pos);
      else
        result = path;

      names = new TStringList();
      try {
        names.Delimiter = '/';
        names.DelimitedText = parameter;
        for (c = 0; c <= names.Count - 1; c++ )  {
          if ( !result.EndsWith( names[c] ) )
            result = result + "/" + names[c];
        }
      }
      finally
      {
        object obj = names;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }

      // reappend parameters to the url
      if( pos > -1 )
        result += LorlaRel.RTL.__Global.Copy( path, pos, LorlaRel.RTL.__Global.StringLast( path ) );

      return result;
    }
  }
}


namespace Internal {
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Wraps ArcGIS REST calls. Each public method builds a url, stores it in FLastUrl (exposed as
  /// Url), and fetches it as parsed JSON or as a raw stream. This instance owns the JSON tokenizer,
  /// which is reused for every fetchJson call.
  /// </summary>
  internal class ArcGISRestReader : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

    #region .private

    DRAROVEL_JSONTokenizer FTokenizer;
    string FLastUrl;
    #endregion

    #region .types

    /// <summary>
    /// Holds the parts of a url while it is being built: spath is the base url and may include a
    /// query, _subpath is inserted before the query, and query holds the parameters to add.
    /// </summary>
    internal struct TUrlParts {
      public string query;
      public string spath;
      public string _subpath;
    };

    #endregion

    #region private

    /// <summary>
    /// Takes the USER, PASS, Referer and Headers parameters out of the url and uses them for the
    /// HTTP request. The body is read only on status 200, decoded as UTF-8 with ASCII as a
    /// fallback, and parsed. For any other status, json stays null and that null is what Parse
    /// receives.
    /// </summary>
    internal DRAROVEL_JSONObject fetchJson( string url ) {
      DRAROVEL_HttpResponse rsp = new DRAROVEL_HttpResponse();
      Byte[] jsonb = null;
      String json = null;
      string _user, _password, _referer, _headers;
      string url0 = url;

      _user = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue( ref url0, "USER" );
      _password = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue( ref url0, "PASS" );
      _referer = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue( ref url0, "Referer" );
      _headers = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue( ref url0, "Headers" );

      // rsp starts with a null Stream so the finally block has something to free even if HttpFetch
      // throws.
      rsp.Stream = null;
      try {
        rsp = DRAROVEL_WebUtils.HttpFetch( url0, null, null, true, 40000, LorlaRel.RENNORIX.__Global.GetDefaultUserAgent( "ttkWP" ), _referer,
          _user, _password, true, _headers );
        if ( rsp.Status == 200 ) {
          rsp.Stream.Position = 0;
          // Reads the whole response body into a buffer sized to the stream.
          int psize = (int)rsp.Stream.Size();
          Array.Resize( ref jsonb, psize );
          rsp.Stream.Read( jsonb, (int)rsp.Stream.Size() );
          try {
            json = System.Text.Encoding.UTF8.GetString( jsonb, 0, (int)rsp.Stream.Size() );
          }
          catch ( Exception ) {
            json = System.Text.Encoding.ASCII.GetString( jsonb, 0, (int)rsp.Stream.Size() );
          }
        }
       }
       finally {
         // The response stream is always freed here; only the decoded string survives.
         object obj = rsp.Stream;
         LorlaRel.RTL.__Global.FreeObject( ref obj );
       }

       // Reset clears state left from the previous parse, because one tokenizer serves every
       // request.
       FTokenizer.Reset();
       return FTokenizer.Parse( json );
    }

    /// <summary>
    /// Uses the same parameter extraction as fetchJson, but streams the response into a new
    /// MemoryStream. That stream is returned whatever the HTTP status, and the caller owns it.
    /// </summary>
    internal System.IO.Stream fetchStream( string url ) {
      DRAROVEL_HttpResponse rsp;
      string _user, _password, _referer, _headers;
      string url0 = url;

      _user = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue( ref url0, "USER" );
      _password = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue( ref url0, "PASS" );
      _referer = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue( ref url0, "Referer" );
      _headers = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue( ref url0, "Headers" );

       System.IO.Stream strm = new System.IO.MemoryStream();
       rsp = DRAROVEL_WebUtils.HttpFetch(url0, strm, null, true, 40000, LorlaRel.RENNORIX.__Global.GetDefaultUserAgent("ttkWP"),_referer,
       _user, _password, true, _headers );

       // Rewinds only on success; on any other status the returned stream is not rewound here.
       if (rsp.Status == 200) {
         rsp.Stream.Position = 0;
       }
       return strm;
    }

    /// <summary>
    /// Adds query to a url that may already have one. Parameters in query replace parameters with
    /// the same name.
    /// </summary>
    internal string addQuery( string spath, string query ) {
      return makeUrl( spath, "", query );
    }

    /// <summary>
    /// Returns null for an empty spath. Otherwise mergeQuery merges the old and new parameters,
    /// trailing '?' and '&amp;' are trimmed, and the query is joined with '&amp;' if a '?' remains,
    /// else with '?'. For example, "h/s?f=json" plus "where=1%3D1" gives
    /// "h/s?f=json&amp;where=1%3D1".
    /// </summary>
    internal string makeUrl( string spath, string subpath, string query ) {
      TUrlParts sp;

      string result = default(string);

      if( LorlaRel.RTL.__Global.IsStringEmpty(spath) )
        return result;

      sp._subpath = subpath;

      sp.spath = spath;
      sp.query = query;

      // if any then update query
      mergeQuery( ref sp );

      // The trims handle the case where mergeQuery moved every old parameter into query:
      // "h/s?f=json" plus "f=pjson" leaves "h/s?", which is trimmed to "h/s" and gives
      // "h/s?f=pjson".
      int l;
      if (sp.spath != null)
      {
        l = sp.spath.Length;
      } else
      {
        l = 0;
      }
      // remove any trailing bad characters
      while ( sp.spath[l - 1] == '?')
      {
        l--;
        LorlaRel.RTL.__Global.SetLengthStr(ref sp.spath, l);
      }

      if (sp.spath != null)
      {
        l = sp.spath.Length;
      }
      else
      {
        l = 0;
      }
      while (sp.spath[l - 1] == '&')
      {
        l--;
        LorlaRel.RTL.__Global.SetLengthStr(ref sp.spath, l);
      }

      // A '?' at index 0 would not count, because only positions above 0 select '&'.
      if (LorlaRel.RTL.__Global.Pos(new string('?', 1), sp.spath) > 0)
        result = sp.spath + "&" + sp.query;
      else
        result = sp.spath + "?" + sp.query;

      return result;
    }

    /// <summary>
    /// Builds the relative path of the query endpoint; with no service name it is just "query".
    /// </summary>
    internal String queryPath( string serviceName ) {
      string result;
      if (LorlaRel.RTL.__Global.IsStringEmpty(serviceName))
        result = "query";
      else
        result = serviceName + "/query";

      return result;
    }

    protected internal override void doDestroy() {
      object obj = FTokenizer;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      FTokenizer = (DRAROVEL_JSONTokenizer)obj;
      base.doDestroy();
    }

    #endregion private

    #region internal

     public ArcGISRestReader() : base() {
       UnitInitialization.Initialize();
       FTokenizer = new DRAROVEL_JSONTokenizer();
     }

    /// <summary>
    /// Fetches JSON for url with f=json added; the body is the same as GetFolderInfo.
    /// </summary>
    public DRAROVEL_JSONObject GetInfo( String url ) {
     FLastUrl = makeUrl( url, "", "f=json" );
     return fetchJson( FLastUrl );
    }

     public DRAROVEL_JSONObject GetFolderInfo(String url ) {
      FLastUrl = makeUrl( url, "", "f=json" );
      return fetchJson( FLastUrl );
    }

    /// <summary>
    /// serviceName becomes the subpath, so it goes before any existing query string.
    /// </summary>
    public DRAROVEL_JSONObject GetServiceInfo( String url, String serviceName ) {
      FLastUrl = makeUrl( url, serviceName, "f=json" );
      return fetchJson( FLastUrl );
    }

    /// <summary>
    /// where=1%3D1 is the URL-encoded filter 1=1, which matches every record; the server is asked
    /// for ids only.
    /// </summary>
    public DRAROVEL_JSONObject GetObjectIds( String url, String serviceName ) {
      FLastUrl = makeUrl( url, queryPath( serviceName ), "f=json" );
      FLastUrl = addQuery( FLastUrl, "where=1%3D1" );
      FLastUrl = addQuery( FLastUrl, "returnIdsOnly=true" );
      return fetchJson( FLastUrl );
    }

    /// <summary>
    /// Uses the same match-all filter, but asks only for the extent of the matching features.
    /// </summary>
    public DRAROVEL_JSONObject GetExtent( String url, String serviceName ) {
      FLastUrl = makeUrl( url, queryPath( serviceName ), "f=json" );
      FLastUrl = addQuery( FLastUrl, "where=1%3D1" );
      FLastUrl = addQuery( FLastUrl, "returnExtentOnly=true" );
      return fetchJson( FLastUrl );
    }

    /// <summary>
    /// Builds a feature query url. The same sr is sent as both inSR and outSR. Paging parameters
    /// are added only when count is above 0. A spatial envelope filter replaces the where clause
    /// unless context is empty or covers the whole world.
    /// </summary>
    public String BuildQueryUrl( string url, string serviceName, string IDs, int offset, int count, string sr,
                            bool returnGeometry, string outFields, bool returnZ, bool returnM, DRAROVEL_Extent context, string format ) {

      FLastUrl = makeUrl( url, queryPath( serviceName ), "f=" + format );
      if( !LorlaRel.RTL.__Global.IsStringEmpty( IDs ) )
        FLastUrl = addQuery( FLastUrl, "objectIds=" + IDs );
      FLastUrl = addQuery( FLastUrl, "inSR=" + sr );
      FLastUrl = addQuery( FLastUrl, "outSR=" + sr );
      FLastUrl = addQuery( FLastUrl, "outFields=" + outFields );

      if ( returnGeometry )
        FLastUrl = addQuery( FLastUrl, "returnGeometry=true" );
      else
        FLastUrl = addQuery( FLastUrl, "returnGeometry=false" );

      if ( returnZ )
        FLastUrl = addQuery( FLastUrl, "returnZ=true" );
      else
        FLastUrl = addQuery( FLastUrl, "returnZ=false" );

      if (returnM)
        FLastUrl = addQuery(FLastUrl, "returnM=true");
      else
        FLastUrl = addQuery(FLastUrl, "returnM=false");

      // resultType=tile and maxRecordCountFactor=2 are sent only together with paging.
      if ( count > 0 ) {
        FLastUrl = addQuery( FLastUrl, "resultOffset=" + offset .ToString());
        FLastUrl = addQuery( FLastUrl, "resultRecordCount=" + count.ToString() );
        FLastUrl = addQuery( FLastUrl, "resultType=tile" );
        FLastUrl = addQuery( FLastUrl, "maxRecordCountFactor=2" );
      }
      // Pads each side of the extent by ten to the power floor(log10(size)) - 1. A width of 2500
      // gives floor(3.39) - 1 = 2, so x is padded by 100 on each side; a size of 0 gives a pad of
      // 1.
      if ( !LorlaRel.RENNORIX.__Global.GisIsNoWorld( context ) && !LorlaRel.RENNORIX.__Global.GisIsWholeWorld( context ) ) {
        double dx, dy, dw; int rngx, rngy;
        DRAROVEL_Extent ex;
        dx = Math.Abs( context.XMax - context.XMin );
        if (dx != 0) {
            rngx = LorlaRel.RTL.__Global.FloorS( LorlaRel.RTL.__Global.Log10(dx) ) - 1;
        } else {
            rngx = 0;
        }

        dy = Math.Abs( context.YMax - context.YMin );
        if (dy != 0) {
            rngy = LorlaRel.RTL.__Global.FloorS( LorlaRel.RTL.__Global.Log10( dy ) ) - 1;
        } else {
            rngy = 0;
        }

        dw = Math.Pow(10, rngx);
        // dy is reused here to hold the y padding instead of the height.
        dy = Math.Pow(10, rngy);

          ex = LorlaRel.RENNORIX.__Global.GisExtent(context.XMin - dw, context.YMin - dy, context.XMax + dw, context.YMax + dy);

        FLastUrl = addQuery( FLastUrl, LorlaRel.RTL.__Global.Format( "geometry=%s,%s,%s,%s", new object[] { LorlaRel.RTL.__Global.DotFloatToStr( ex.XMin ),
                          LorlaRel.RTL.__Global.DotFloatToStr( ex.YMin ), LorlaRel.RTL.__Global.DotFloatToStr( ex.XMax ), LorlaRel.RTL.__Global.DotFloatToStr( ex.YMax ) } ) );
        FLastUrl = addQuery( FLastUrl, "geometryType=esriGeometryEnvelope" );
        FLastUrl = addQuery( FLastUrl, "spatialRel=esriSpatialRelEnvelopeIntersects" );
      } else {
        // With no usable extent, every feature is requested through the 1=1 filter.
        FLastUrl = addQuery( FLastUrl, "where=1%3D1" );
      }

      return FLastUrl;

    }

     public DRAROVEL_JSONObject QueryFeatures( String url, String serviceName, string ids, string sr, bool returnGeometry,
                                   string outFields, bool returnZ, bool returnM, DRAROVEL_Extent context ) {
       // Offset and count of 0 mean no paging parameters are added.
       FLastUrl = BuildQueryUrl( url, serviceName, ids, 0, 0, sr, returnGeometry, outFields, returnZ, returnM, context, "json" );
       return fetchJson( FLastUrl );
     }

    public System.IO.Stream QueryFeaturesStream( String url, String serviceName, string ids, string sr, bool returnGeometry,
                                string outFields, bool returnZ, bool returnM, DRAROVEL_Extent context ) {
       FLastUrl = BuildQueryUrl( url, serviceName, ids, 0, 0, sr, returnGeometry, outFields, returnZ, returnM, context, "json" );
       return fetchStream( FLastUrl );
    }

    public System.IO.Stream QueryFeaturesPage( String url, String serviceName, int offset, int count, string sr, bool returnGeometry,
                                string outFields, bool returnZ, bool returnM, DRAROVEL_Extent context, string format ) {
       // No object ids are sent, and paging uses the caller's offset, count and format.
       FLastUrl = BuildQueryUrl( url, serviceName, "", offset, count, sr, returnGeometry, outFields, returnZ, returnM, context, format );
       return fetchStream( FLastUrl );
     }

     /// <summary>
     /// Get last url.
     /// </summary>
     public string Url {
       // Updated by every url-building call, including BuildQueryUrl on its own.
       get {
         return FLastUrl;
       }
     }

     /// <summary>
     /// Returns the part of path before the first '?', or the whole path if there is none.
     /// </summary>
     internal static string stripParameters(ref TUrlParts sp, string path)
     {
       int i;
      // remove all parameters from url
      i = LorlaRel.RTL.__Global.Pos(new string('?', 1), path);
      if ( i > -1 )
        return LorlaRel.RTL.__Global.Copy(path, 0, i);
      else
        return path;
    }

    /// <summary>
    /// Merges sp.query into the query already on sp.spath. Existing parameters whose names appear
    /// in the new query are dropped, the subpath is inserted before '?', and sp.query is rebuilt
    /// from the new parameters. When query is empty it returns at once, and the subpath is not
    /// applied.
    /// </summary>
    internal static void mergeQuery(ref TUrlParts sp)
    {
      TStringList _newParams = null;
      TStringList _spathParms = null;
      try
      {
        if (LorlaRel.RTL.__Global.IsStringEmpty(sp.query))
          return;

        string spath,
               o = LorlaRel.RENNORIX.__Global.URLGetQuery(sp.spath);

        // With no existing query there is nothing to merge; only the subpath is appended.
        if (LorlaRel.RTL.__Global.IsStringEmpty(o))
        {
          if (!LorlaRel.RTL.__Global.IsStringEmpty(sp._subpath))
            sp.spath = sp.spath + "/" + sp._subpath;
          return;
        }

        spath = stripParameters(ref sp, sp.spath);

        // URLGetParameters is given a leading '?' so both query strings are parsed in the same
        // form.
        _spathParms = LorlaRel.RENNORIX.__Global.URLGetParameters("?" + o);
        _newParams = LorlaRel.RENNORIX.__Global.URLGetParameters("?" + sp.query);

        // remove from spath parameters from supplied query
        for (int j = 0; j <= _newParams.Count - 1; j++)
        {
          // Matches by name only, so f=pjson in the new query removes f=json from the old one.
          int tj = _spathParms.IndexOfName( _newParams.get_Names(j));
          if (tj>=0)
            _spathParms.Delete(tj);
        }
        // rebuild query from supplied parameters
        sp.query = "";
        for (int j = 0; j <= _newParams.Count - 1; j++)
        {
          if (j == 0)
            sp.query = sp.query + _newParams[j];
          else
            sp.query = sp.query + "&" + _newParams[j];
        }

       // make new url
       sp.spath = spath;
       if (!LorlaRel.RTL.__Global.IsStringEmpty(sp._subpath))
         sp.spath = sp.spath + "/" + sp._subpath;

       // If every old parameter was removed, this leaves a trailing '?', which makeUrl trims.
       sp.spath = sp.spath + "?";
       for (int j = 0; j <= _spathParms.Count - 1; j++)
       {
          if (j == 0)
            sp.spath = sp.spath + _spathParms[j];
          else
            sp.spath = sp.spath + "&" + _spathParms[j];
       }
      }
      finally
      {
        // Both lists are freed on every path, including the early returns, when they may still be
        // null.
        object obj = _newParams;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        obj = _spathParms;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }
    }

    #endregion
  }
}
