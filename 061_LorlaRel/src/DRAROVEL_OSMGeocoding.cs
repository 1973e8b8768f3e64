/*
 * Builds query URLs for an HTTP geocoding service, fetches the reply into a memory stream and
 * opens it as a JSON vector layer of results. The abstract base holds the server address, path
 * prefixes, timeout, user agent and busy-event subscribers, and turns the fetch status into a
 * success flag or an exception. The geocoding subclass sets the prefixes in its constructor and
 * keeps a result limit, bias point and restricting extent. Forward and ForwardPoint append these
 * as query parameters, while Reverse sends only coordinates, and all three pass the URL to
 * performQuery. ForwardPoint frees the layer itself and returns only a point; Forward and Reverse
 * return the layer.
 */
using System ;
using System .Text ;
using System .Collections ;
using System .Collections .Generic ;
using System .Runtime .InteropServices ;
using System .Runtime .Serialization ;
using System .IO ;

using LorlaRel .RTL ;
using OpenCL = LorlaRel .RENNORIX .OpenCL ;



namespace LorlaRel .RENNORIX {
    using Internal;
     /// <summary>
     /// Base for the HTTP services: derived classes fill the four prefix fields, which httpAddress1
     /// and httpAddress2 append to the host.
     /// </summary>
     public abstract class DRAROVEL_OSMServiceAbstract     : DRAROVEL_BaseObject
    {
        internal string FUserAgent;
        /// <summary>
        /// Combined delegate list built by the BusyEvent accessors; doBusy forwards to it, and it
        /// is null while nobody is subscribed.
        /// </summary>
        internal DRAROVEL_BusyEvent FBusyEvent;
        /// <summary>
        /// Neither constructor sets this, so it is 0 until Timeout is assigned; from then on
        /// setTimeout keeps it at 100 or more.
        /// </summary>
        internal int FTimeout;
        /// <summary>
        /// An empty value selects the built-in default host together with the sDefaultPrefix pair;
        /// otherwise the sPrefix pair is used.
        /// </summary>
        protected internal string FAddress;
        protected internal string sDefaultPrefix1;
        protected internal string sDefaultPrefix2;
        protected internal string sPrefix1;
        protected internal string sPrefix2;
    	internal int getTimeout()
    	{
    	   int b ;
    	   
    		b = FTimeout ;
    		return b ;
    	}
    	internal void setTimeout( int a )
    	{
    	   DRAROVEL_OSMServiceAbstract b = this;
    	   
    		// Clamps small values, e.g. 50 becomes 100 while 250 stays 250.
    		if ( a < 100 ) 
    			b.FTimeout = 100 ;
    		else
    			b.FTimeout = a ;
    	}

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected internal string httpAddress1() {       string b;
       if( LorlaRel.RTL.__Global.IsStringEmpty( FAddress ) == true )
           b = "http://services.geoservice.example" +
             sDefaultPrefix1 ;
       else
           b = "http://" +
             FAddress +
             sPrefix1  ;
       return b ;}

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected internal string httpAddress2() {       string b;
       if( LorlaRel.RTL.__Global.IsStringEmpty( FAddress ) == true )
           b = "http://services.geoservice.example" +
             sDefaultPrefix2 ;
       else
           b = "http://" +
             FAddress +
             sPrefix2  ;
       return b ;}
       
        /// <summary>
        /// For internal use only.
        /// </summary>
 		protected internal bool httpFetch(
		   string _url,
          Stream _strm
		) {
         DRAROVEL_OSMServiceAbstract self = this;
         DRAROVEL_HttpResponse a;
         bool b = false;
		// The response body is written into _strm; passing doBusy rather than FBusyEvent itself
		// means handlers added or removed after this call are still honoured.
		a = DRAROVEL_WebUtils.HttpFetch(
			_url, _strm, new DRAROVEL_BusyEvent( doBusy ),
			false, self.Timeout, FUserAgent,
			"", "", "", true
		);
       // Statuses 0, 1 and 3 raise a generic error, 2 a timeout error, and 401, 404, 503 and 504 a
       // no-access error with the status formatted in. Only 200 returns true; any other status
       // returns false, which makes performQuery return null.
       switch ( a.Status )
	    {
		case 0:
        case 1:
		case 3:   throw new EGIS_Exception(__Global._rsrc(
                      __Global.GIS_RS_ERR_OSM_ERROR ),
                      "status", a.Status) ;
		case 2:   throw new EGIS_Exception(__Global._rsrc(
                      __Global.GIS_RS_ERR_OSM_TIMEOUT ),
                      "status", a.Status) ;
   		case 200:
                   b = true;
                   break ;
        case 401:
		case 404:
		case 503:
		case 504:    throw new EGIS_Exception( 
                        LorlaRel.RTL.__Global.Format(
                           __Global._rsrc(
                              __Global.GIS_RS_ERR_OSM_NO_ACCESS
                        ),
                        a.Status
                    ),
                     "status", a.Status) ;
        default:
            b = false ;
            break ;
	    }

         return b;
		} // httpFetch

        /// <summary>
        /// For internal use only.
        /// </summary>
		protected internal void doBusy(
			object _sender,
			DRAROVEL_BusyEventArgs _e
		) {
			// Skipped when there are no subscribers, because the field is then null.
			if( FBusyEvent != null )
				FBusyEvent(
                   _sender,
                   _e
                ) ;
		} // doBusy
		
		/// <summary>
		/// Default constructor
		/// </summary>
        public DRAROVEL_OSMServiceAbstract() {
         avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi ();
            global::Internal.cc6.VTki();
            // Every request sends this user agent; no member shown here changes it later.
            FUserAgent = __Global.GetDefaultUserAgent("" ) ;
        }

        protected internal override void doDestroy()     {
            base .doDestroy() ;
        }
		
      /// <summary>
      /// Address for internet access. Leave empty to use the default
      /// service. Replace with Your own custom address.
      /// </summary>
      public string Address { get{ return  FAddress ; } 
        set{ FAddress = value ; } }
		
		/// <summary>
		/// Retrieve time limit; values below 100 are raised to 100.
		/// </summary>
      public int Timeout { get{ return getTimeout() ; } 
        set{ setTimeout( value ) ; } }
		
		/// <summary>
		/// Busy event fired 1 or more times, during a long-taking operation.
		/// </summary>
        public event DRAROVEL_BusyEvent BusyEvent {
            add    {

                // Combine appends the handler; Remove of the last handler leaves the field null
                // again, which doBusy checks for.
                FBusyEvent = Delegate.Combine( FBusyEvent, value ) as DRAROVEL_BusyEvent ;
            }
                remove  {
                FBusyEvent = Delegate.Remove( FBusyEvent, value ) as DRAROVEL_BusyEvent ;
            }
        }

	}

	/// <summary>
	///   OSM Geocoding.
	/// </summary>
	public class DRAROVEL_OSMGeocoding : DRAROVEL_OSMServiceAbstract
	{
        #region 	PrivateDeclarations 
        
        /// <summary>
        /// Kept at 1 or more by setLimit; only Forward sends it, while ForwardPoint always asks for
        /// one result.
        /// </summary>
        internal int FLimit;
        /// <summary>
        /// The constructor's default of 1.7e+308 for both coordinates fails isLocationOk, so no
        /// bias parameters are sent until a valid point is set.
        /// </summary>
        internal DRAROVEL_Point FBiasPoint;
        /// <summary>
        /// Kept inside the whole-world extent by setRestrictedExtent; when it covers the whole
        /// world, no bbox parameter is sent.
        /// </summary>
        internal DRAROVEL_Extent FRestrictedExtent;
 	  internal int getLimit()
	  {
	     int a;
	     
		a = FLimit ;
		return a ;
	  }
	  
	  internal void setLimit( int a )
	  {
	     DRAROVEL_OSMGeocoding b = this;
	     
		// Zero and negative values become 1, e.g. -5 becomes 1 and 20 stays 20.
		if ( a > 1 ) 
			b.FLimit = a ;
		else
			b.FLimit = 1 ;
	  }
	  internal DRAROVEL_Extent getRestrictedExtent()
	  {
	     DRAROVEL_Extent b;
	     
		b = FRestrictedExtent ;
		return b ;
	  }
       
	  internal void setRestrictedExtent( DRAROVEL_Extent a )
	  {
	     DRAROVEL_OSMGeocoding b = this;
	     DRAROVEL_Extent c;
	     // The whole world in degrees of longitude and latitude, used both as the fallback and as
	     // the clipping bound.
	     c = __Global.GisExtent( -180 , -90 , 180 , 90 );
		// An extent that does not overlap the world, or for which GisContainExtent(a, c) holds, is
		// replaced by the whole world. Otherwise it is clipped to its common part with the world,
		// e.g. (170,-10)-(200,10) becomes (170,-10)-(180,10).
		if(
		   __Global.GisIsCommonExtent( a , c ) ?
		   __Global.GisContainExtent(a,c) : true
		   )
			b.FRestrictedExtent = c ;
	 	else
			b.FRestrictedExtent = __Global.GisCommonExtent( a , c );
	  }
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal DRAROVEL_LayerVector performQuery(
        string _url , bool _rev ) {
         DRAROVEL_OSMGeocoding self = this;

           // The name and caption of the result layer show whether it came from a reverse or a
           // forward query.
           String caption = _rev
              ? "rgeocoding"
              : "fgeocoding";
           String description = _rev
              ? "Reverse geocoding"
              : "Forward geocoding";
        DRAROVEL_LayerJSON layer = null;
        // The stream is freed in finally on every path, including after a layer has been opened
        // from it.
        DRAROVEL_MemoryStream strm = new DRAROVEL_MemoryStream();
        try{
			// When httpFetch returns false, layer stays null and null is returned; error statuses
			// throw from httpFetch instead.
			if ( self.httpFetch( _url,  strm ) ) {
                    // Rewinds the stream so the layer reads the reply from its start and not from
                    // where the fetch stopped writing.
                    strm.Position = 0 ;

                    layer = new DRAROVEL_LayerJSON();
                    layer.Stream = strm;
                    layer.Open() ;

                    layer.Name = caption;
                    layer.Caption = description;
                    // The service reports longitude and latitude, so the layer is tagged as EPSG
                    // 4326 (WGS 84).
                    layer .SetCSByEPSG( 4326 ) ;

                    layer.Params.Marker.SizeAsText = "SIZE:16 pt";
                    layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
                    layer.Params.Marker.Color = DRAROVEL_Color.Red;

                    // Each marker is labelled with the feature's GIS_UID value.
                    layer.Params.Labels.Field = "GIS_UID";
                    layer.Params.Labels.Allocator = false;
                }
        } // try
        finally {
        object __fp_1 = strm;
            LorlaRel.RTL.__Global.FreeObject( ref __fp_1 );
        strm = (DRAROVEL_MemoryStream  )__fp_1;
        } // finally
        
                  return layer ;
        } // performQuery

        /// <summary>
        /// Bounds are inclusive, e.g. (180, -90) passes, while (180.5, 0) and the default
        /// (1.7e+308, 1.7e+308) fail.
        /// </summary>
        internal bool isLocationOk( DRAROVEL_Point p ) {
                  if( ( ( ( ( p.X >= -180 ) &&
                                ( p.X <= 180 ) ) &&
                              ( p.Y >= -90 ) ) && ( p.Y <= 90 ) ) ) {
                           return true ;
                        } // if
                     else {
                           return false ;
                        } // if
        } // isLocationOk

        
        /// <summary>
        /// For internal use only.
        /// </summary>
        internal bool isWholeWorld( DRAROVEL_Extent ap ) {
                  // True only when the extent reaches or passes all four world limits, e.g.
                  // (-180,-90)-(180,90); (-180,-90)-(179,90) is false, so a bbox would be sent.
                  if( ( ( ( ( ap.XMin <= -180 ) &&
                                ( ap.XMax >= 180 ) ) &&
                              ( ap.YMin <= -90 ) ) && ( ap.YMax >= 90 ) ) ) {
                           return true ;
                        } // if
                     else {
                           return false ;
                        } // if
        } // isWholeWorld
		#endregion //PrivateDeclarations
        /// <summary>
        /// Default constructor
        /// </summary>
     public DRAROVEL_OSMGeocoding()
    {
       avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi ();
       global::Internal.cc6.VTki();

            // Set default values
            FAddress = "";
            // These two prefixes are used with the default host; the next two are used with a
            // custom Address.
            sDefaultPrefix1 = "/geocoding?";
            sDefaultPrefix2 = "/reversegeocoding?";
            sPrefix1 = "/api?";
            sPrefix2 = "/reverse?";

            // Set default option values
            FLimit = 10; // `limit` option
            FBiasPoint = __Global.GisPoint( 1.7e+308 , 1.7e+308 ); // `location_bias` option
            FRestrictedExtent = __Global.GisExtent( -180 , -90 , 180 , 90 );
	}


        protected internal override void doDestroy()     {
            base .doDestroy() ;
        }
		
		/// <summary>
		/// Forward geocoding: convert name to geographic location.
		/// </summary>
		/// <param name="_name">location name</param>
		/// <returns>layer with forward geocoding results</returns>
		public DRAROVEL_LayerVector Forward( String _name )  {
         DRAROVEL_OSMGeocoding self = this;

             // Forward queries ask for English names.
             String url = self.httpAddress1() +
                "q=" + __Global.URLEncode( _name ) +
                "&limit=" + LorlaRel.RTL.__Global .IntToStr(  self.Limit ) +
                "&lang=en";

            // The bias is sent as lat = Y and lon = X, with a fixed location_bias_scale of 10.
            if ( self.isLocationOk( self.BiasPoint ) )
                url = url +
                "&lat=" + LorlaRel.RTL.__Global.DotFloatToStr( self.BiasPoint.Y) +
                "&lon=" + LorlaRel.RTL.__Global.DotFloatToStr( self.BiasPoint.X) +
                "&location_bias_scale=10";

            // The bbox values are sent in the order XMin, YMin, XMax, YMax, i.e. west, south,
            // east, north.
            if ( ! self.isWholeWorld( self.RestrictedExtent ) )
                url = url +
                "&bbox=" + LorlaRel.RTL.__Global.DotFloatToStr( self.RestrictedExtent.XMin ) +
                "," + LorlaRel.RTL.__Global.DotFloatToStr( self.RestrictedExtent.YMin ) +
                "," + LorlaRel.RTL.__Global.DotFloatToStr( self.RestrictedExtent.XMax ) +
                "," + LorlaRel.RTL.__Global.DotFloatToStr( self.RestrictedExtent.YMax ) ;
                  return self.performQuery( url , false ) ;
		} // Forward
		
		
		/// <summary>
		/// Forward geocoding, return single result point.
		/// </summary>
		/// <param name="_name">location name</param>
		/// <returns>1st result point</returns>
		/// <remarks>
		/// While not limited to this same attribute, we put single location result in the attributes.
		/// </remarks>
		public DRAROVEL_Point ForwardPoint( String _name ) {
         DRAROVEL_OSMGeocoding self = this;

         String url;
         DRAROVEL_LayerVector layer;
         DRAROVEL_Shape shp;
         // This out-of-range point is what the caller receives when the query returns no layer or
         // no shape 1.
         DRAROVEL_Point pt = __Global.GisPoint( 1.7e+308 , 1.7e+308 );
         	
            url =
                self.httpAddress1() +
                "q=" + __Global.URLEncode( _name ) +
                "&limit=1" +
                "&lang=en";

            if ( self.isLocationOk( self.BiasPoint ) )
                url = url +
                    "&lat=" + LorlaRel.RTL.__Global.DotFloatToStr(  self.BiasPoint.Y) +
                    "&lon=" + LorlaRel.RTL.__Global.DotFloatToStr( self.BiasPoint.X) +
                    "&location_bias_scale=10";

            if ( ! self.isWholeWorld( self.RestrictedExtent ) )
                url = url +
                    "&bbox=" + LorlaRel.RTL.__Global.DotFloatToStr( self.RestrictedExtent.XMin ) +
                    "," + LorlaRel.RTL.__Global.DotFloatToStr( self.RestrictedExtent.YMin ) +
                    "," + LorlaRel.RTL.__Global.DotFloatToStr( self.RestrictedExtent.XMax ) +
                    "," + LorlaRel.RTL.__Global.DotFloatToStr( self.RestrictedExtent.YMax ) ;

            // An exception from performQuery leaves this method before the try, so there is no
            // layer to free.
            layer = self.performQuery( url , false );
            try {
                if ( layer != null ) {
                    // Asks for shape 1; if the layer has none, pt keeps its initial out-of-range
                    // value.
                    shp = layer.GetShape( 1 );
                    if ( shp != null )
                        pt = shp.Centroid();
                }
            } // try
            finally {
            // The layer is freed on every path through the try, so only the computed centroid
            // leaves this method.
            Object __temp_obj = layer;
                    LorlaRel.RTL.__Global.FreeObject( ref __temp_obj );
            layer = (LorlaRel.RENNORIX .DRAROVEL_LayerVector )__temp_obj;            
            }
			return pt ;
		} // ForwardPoint
		
		/// <summary>
		/// Reverse geocoding: convert geographic location to name.
		/// </summary>
		/// <param name="_loc">geographic location</param>
		/// <returns>layer with reverse geocoding results</returns>
		public DRAROVEL_LayerVector Reverse( DRAROVEL_Point _loc ) {
         DRAROVEL_OSMGeocoding self = this;

             // Sends no limit, language, bias or bbox; e.g. a point with X=2.35 and Y=48.85
             // produces "...lat=48.85&lon=2.35" after the reverse prefix.
             String url = self.httpAddress2() +
                "lat=" + LorlaRel.RTL.__Global.DotFloatToStr( _loc.Y) +
                "&lon=" + LorlaRel.RTL.__Global.DotFloatToStr( _loc.X);
         // Passing true gives the result layer the name "rgeocoding".
         DRAROVEL_LayerVector result = self.performQuery( url , true) ;
            return result ;
		} // Reverse		

		/// <summary>
		/// Maximum count of results returned for a single query.
		/// </summary>
      public int Limit { get{ return getLimit() ; } 
        set{ setLimit( value ) ; } }

		/// <summary>
		/// Include a bias to the your location for the results.
		/// </summary>
      public DRAROVEL_Point  BiasPoint {  get{ return  FBiasPoint ; }  set{ FBiasPoint = value ; }  }
		
		/// <summary>
		/// Restrict the results to only items contained with the given extent.
		/// </summary>
      public DRAROVEL_Extent  RestrictedExtent { get{ return getRestrictedExtent() ; } 
        set{ setRestrictedExtent( value ) ; } }

	}
}
