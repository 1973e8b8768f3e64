using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.IO;

namespace LorlaRel.RENNORIX
{
	#region DRAROVEL_FileWCS

	 /// <summary>
	  ///   WCS Service File to retrieve data by WCS Service.
	  /// </summary>
	  public class DRAROVEL_FileWCS : DRAROVEL_ObjectDisposable
   {
	  #region Internal
	  internal IGIS_Viewer viewer ;
	  internal object backend  ;    // xml backend implementation
	  internal string lastError ;
	  internal DRAROVEL_TemplateProducerEvent passwordEvent ;
	  internal object layer ;
	  internal string userAgent ;
	  internal int timeOut ;
	  internal string defaultCoverage ;
	  internal string selectedCRS ;
	  internal string forcedCRS ;
	  internal bool axisOrderIgnored ;
	  internal bool axisOrderReversed ;
	  internal bool ignoreInternalURI ;

	  protected internal string fget_ProxyUrl(  )
	  {
		return (backend as T_WCSCapabilities).ProxyUrl;
	  }
	  protected internal void fset_ProxyUrl( string _value )
	  {
		(backend as T_WCSCapabilities).ProxyUrl = _value;
	  }

	  protected internal string fget_LastUrl (  )
	  {
		return (backend as T_WCSCapabilities).LastUrl;
	  }

	  protected internal TStrings fget_ImageFormats (  )
	  {
		return (backend as T_WCSCapabilities).ImageFormats;
	  }

	  protected internal TStrings fget_AllCoverages (  )
	  {
		return (backend as T_WCSCapabilities).AllCoverages;
	  }

	  protected internal TStrings fget_AllCRS (  )
	  {
		var isn = backend as T_WCSCapabilities ;
		// When a forced CRS exists on the backend, it replaces the backend CRS list text before
		// the list is returned.
		if ( !LorlaRel.RTL.__Global.IsStringEmpty( isn.PredefinedCRS ) )
		  isn.AllCRS.Text = isn.PredefinedCRS ;


		return isn.AllCRS;
	  }

	  protected internal string fget_ForcedCRS (  )
	  {
		var isn = backend as T_WCSCapabilities ;
		// A locally set forced CRS takes precedence over the backend value.
		if ( !LorlaRel.RTL.__Global.IsStringEmpty( forcedCRS ) )
		  return forcedCRS ;
		else
		  return isn.PredefinedCRS ;
	  }
	  protected internal void fset_ForcedCRS ( string _value )
	  {
		forcedCRS = _value ;
	  }

	  protected internal string fget_PredefinedVersion (  )
	  {
		return (backend as T_WCSCapabilities).PredefinedVersion;
	  }

	  protected internal string fget_PredefinedFormat (  )
	  {
		return (backend as T_WCSCapabilities).PredefinedFormat;
	  }

	  protected internal string fget_PredefinedStyles (  )
	  {
		return (backend as T_WCSCapabilities).PredefinedStyles;
	  }

	  protected internal TStrings fget_PredefinedCoverages (  )
	  {
		return (backend as T_WCSCapabilities).PredefinedCoverages;
	  }

	  protected internal string fget_DefaultCRS (  )
	  {
		var isn = (backend as T_WCSCapabilities) ;
		// Returns an empty string when the CRS list is null or empty.
		if ( isn.AllCRS != null )
		{
		  if ( isn.AllCRS.Count > 0 )
			return (backend as T_WCSCapabilities).AllCRS[0];
			else
			return "" ;
		}
		else
		  return "" ;
	  }

	  protected internal long fget_TransmittedBytes(  )
	  {
		return (backend as T_WCSCapabilities).TransmittedBytes ;
	  }

	  protected internal string fget_ServiceVersion (  )
	  {
		return (backend as T_WCSCapabilities).Version;
	  }

	  protected internal string fget_ServiceInfo (  )
	  {
		return (backend as T_WCSCapabilities).sTitle + "\r\n" + (backend as T_WCSCapabilities).sAbstract ;
	  }

	  protected internal int fget_CoveragesCount (  )
	  {
		var lcs = (backend as T_WCSCapabilities) ;
		var result = lcs.Coverage.Count ;
		return result ;
	  }

	  protected internal DRAROVEL_WCSCoverage fget_Coverage( object _indexOrName )
	  {
		var  result = default( DRAROVEL_WCSCoverage );
		var isn = (backend as T_WCSCapabilities) ;
		// Numeric arguments select by index and yield null when out of range. Other values match
		// Name exactly, and the first match wins.
		if ( LorlaRel.RTL.__Global.VarIsOrdinal( _indexOrName ) )
		{
		  var np = LorlaRel.RTL.__Global.VarToInt32( _indexOrName ) ;
		  if ( ( np >= 0 ) && ( np < isn.Coverage.Count ) )
			result = isn.Coverage[np];
		  else
			result = null ;
		}
		else
		{
		  for ( int i = 0 ; i <= isn.Coverage.Count - 1 ; i++ )
		  {
			if ( isn.Coverage[i].Name == LorlaRel.RTL.__Global.VarToString( _indexOrName ) )
			{
			  result = isn.Coverage[i];
			  break;
			}
		  }
		}

		return result ;
	  }

	  protected internal System.Drawing.Point fget_DescribedSize(  )
	  {
		return (backend as T_WCSCapabilities).DescribedSize;
	  }

	  /// <summary>
	  ///   Check if axis need to be reversed.
	  /// </summary>
	  internal bool isAxisReversed (  )
	  {
		var lp = default( bool );
		var rp = default( bool );
		var isn = (backend as T_WCSCapabilities) ;
		if ( (isn.oLayer as DRAROVEL_Layer).CS != null )
		{
		  // Ordinal string comparison, so a version such as "1.10.0" orders by characters, not by
		  // numbers.
		  if ( string.CompareOrdinal(isn.Version,"1.1.0") >= 0 )
		  {
			lp = (isn.oLayer as DRAROVEL_Layer).CS.EPSG == 4326;
			if ( !lp )
			  lp = (isn.oLayer as DRAROVEL_Layer).CS.ReversedCoordinates ;
		  }
		}
		if ( !axisOrderIgnored )
		  rp = lp;
		if ( axisOrderReversed )
		  rp = !rp;

		return rp ;
	  }
	  #endregion Internal

	  #region Destructors

	  /// <inheritdoc/>
	  protected internal override void doDestroy(  )
	  {
		LorlaRel.RTL.__Global.FreeObject( ref backend ) ;

		base.doDestroy();
	  }
	  #endregion

	  #region Constructors

	  /// <summary>
	  ///   Create WCS service.
	  /// </summary>
	  /// <param name="_vwr">
	  ///   viewer for which layer has to initialized
	  /// </param>
	  public DRAROVEL_FileWCS( IGIS_Viewer _vwr, object _layer )
	  {
		viewer = _vwr ;
		layer = _layer ;
		defaultCoverage = "";
		selectedCRS = "";
		forcedCRS = "";
		axisOrderReversed = false;
		axisOrderIgnored = false;

		backend = new T_WCSCapabilities( viewer, layer ) ;
	  }

	  /// <summary>
	  ///   Load XML into the service backend.
	  /// </summary>
	  /// <param name="_path">
	  ///   path to XML or URL with GetCapabilities call
	  /// </param>
	  /// <param name="_xml">
	  ///   XML string, if _path contains a url, set it to null
	  /// </param>
	  public void Load (  string _path,  Stream _xml )
	  {
		var isn = (backend as T_WCSCapabilities) ;
		bool lp = false ;
		bool rp = false ;
		// The second flag returned here chooses below between parsing the given XML and the
		// alternative backend path.
		isn.TestPath(_path, ref lp, ref rp) ;
		// Connection settings are copied to the backend before any request, so changing them later
		// has no effect on this load.
		isn.FOnPassword = passwordEvent ;
		isn.TimeOut = TimeOut ;
		isn.UserAgent = UserAgent ;
		isn.ProxyUrl = ProxyUrl  ;

		// A null stream means the description is fetched from _path.
		if ( _xml == null )
		  isn.GetCapabilities( _path );

		if ( !rp )
		 isn.Parse( _xml );
		else
		  isn.ParsePredefined();

		// A coverage predefined for the layer takes priority over the backend's own default. The
		// selected CRS is reset because it belonged to the previous coverage.
		if ( isn.PredefinedCoverages.Count > 0 )
		  defaultCoverage = isn.PredefinedCoverages[0];
		else
		  defaultCoverage = isn.FindDefaultCoverage();
		isn.SelectCoverage( defaultCoverage );
		selectedCRS = "";
		lastError = isn.Error  ;
	  }

	  /// <summary>
	  ///   Retrieve image from the WCS service.
	  /// </summary>
	  /// <param name="_extent">
	  ///   extent for which image should be retrieved
	  /// </param>
	  /// <param name="_format">
	  ///   original image format; could be changed if PredefinedFormat is set
	  /// </param>
	  /// <param name="_width">
	  ///   width of retrieved image
	  /// </param>
	  /// <param name="_height">
	  ///   height of retrieved image
	  /// </param>
	  /// <param name="_coverage">
	  ///   coverage name to be retrieved; may overwritten by coverage
	  ///   predefined for a layer
	  /// </param>
	  /// <returns>
	  ///   response with result image in Stream
	  /// </returns>
	  public DRAROVEL_HttpResponse GetMap (
		 DRAROVEL_Extent _extent ,
		 string      _format ,
		 int         _width  ,
		 int         _height ,
		 string      _coverage
	  )
	  {
		var isn = (backend as T_WCSCapabilities) ;
		var sn = "" ;
		var ig = "" ;
		// A predefined version overrides the service version; a predefined format overrides
		// _format.
		if ( !LorlaRel.RTL.__Global.IsStringEmpty( isn.PredefinedVersion ) )
		  ig = isn.PredefinedVersion ;
		else
		  ig = isn.Version ;

		if ( !LorlaRel.RTL.__Global.IsStringEmpty( _coverage ) )
		  sn = isn.canonicalName(_coverage) ;
		else
		  sn = "" ;

		var vi = "";
		var ii = "";
		if ( !LorlaRel.RTL.__Global.IsStringEmpty( this.PredefinedFormat ) )
		  ii = this.PredefinedFormat ;
		else
		  ii = _format ;

		if ( !LorlaRel.RTL.__Global.IsStringEmpty( this.ForcedCRS ) )
		  vi = this.ForcedCRS ;
		else
		  vi = selectedCRS ;
		// Without a selected CRS, requests fall back to EPSG:4326.
		if ( LorlaRel.RTL.__Global.IsStringEmpty( vi ) ) {
		  vi = "EPSG:4326";
		}
		DRAROVEL_HttpResponse result = default( DRAROVEL_HttpResponse );
		try {
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( isn.PredefinedStyles ) ) {
			  result = isn.GetMap( isn.Path, ig, _extent, ii, vi, _width, _height,
								  isn.PredefinedStyles, sn, ignoreInternalURI, isAxisReversed() );
			}
			else {
			  result = isn.GetMap( isn.Path, ig, _extent, ii, vi, _width, _height,
								  "", sn, ignoreInternalURI, isAxisReversed() );
			}
		} catch (Exception ) {
			object stream = result.Stream ;
			LorlaRel.RTL.__Global.FreeObject( ref stream );
			result.Stream = stream as Stream ;
			throw;
		}

		return result;
	  }

	  /// <summary>
	  ///   Retrieve extent for the actualy choosen coverage.
	  /// </summary>
	  /// <param name="_crs">
	  ///   CRS for which extent should be retreived in
	  /// </param>
	  /// <returns>
	  ///   extent read
	  /// </returns>
	  public  DRAROVEL_Extent GetExtent( string _crs )
	  {
		DRAROVEL_Extent ext ;
		var isn = (backend as T_WCSCapabilities) ;
		ext = isn.GetMaxBndBox(_crs) ;
		// The swap is applied before the "no world" test, so the fallback path below works on
		// unswapped values.
		if( isAxisReversed() )
		{
		  var tbe = ext;
		  ext.XMin = tbe.YMin;
		  ext.YMin = tbe.XMin;
		  ext.XMax = tbe.YMax;
		  ext.YMax = tbe.XMax;
		}
		// When the coverage has no extent in _crs, the backend fallback extent is reprojected from
		// the CRS named after the first ':' to EPSG 4326. For example, "EPSG:2180" uses code 2180,
		// while "CRS:84" or "WGS84(DD)" map to 4326. An unparsable code yields an unknown CS and
		// the extent is left untouched.
		if ( __Global.GisIsNoWorld( ext ) )
		{
		  ext = isn.GetMaxLatLonBndBox();
		  DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer();
		  DRAROVEL_CSCoordinateSystem src = null;
		  DRAROVEL_CSCoordinateSystem dst = null;
		  try
		  {
			tok.Execute( _crs, new char[] { ':' } );
			if ( tok.Result.Count > 1 ) {
				try {
					if ((LorlaRel.RTL.__Global.CompareText(tok.Result[1],"WGS84(DD)")==0)||((LorlaRel.RTL.__Global.Pos("CRS:84",tok.Result[1])>=0)||(LorlaRel.RTL.__Global.Pos("CRS84",tok.Result[1])>=0))) {
						src = DRAROVEL_CSFactory.ByEPSG(4326);
					}
					else {
					  src = DRAROVEL_CSFactory.ByEPSG(LorlaRel.RTL.__Global.StrToInt(tok.Result[1]));
					}
				}
				catch(Exception) {
				  src = __Global.CSUnknownCoordinateSystem( );
				}
			}
			else
			{
			  src = __Global.CSUnknownCoordinateSystem();
			}
		  }
		  finally
		  {
			object obj = tok ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
		  }
		  dst = DRAROVEL_CSFactory.ByEPSG(4326);
		  if ((( src is DRAROVEL_CSUnknownCoordinateSystem )== false) && (!__Global.GisIsNoWorld(ext)))
		  {
			ext = src.ExtentFromCS(dst, ext);
			// A reprojection that gives an invalid extent is reported as "no world" rather than
			// returned.
			if ( !__Global.GisIsValidExtent(ext)) {
			  ext = __Global.GisNoWorld( );
			}
		  }
		}
		// A backend-defined limit clips the result, or becomes the result when no extent was
		// found.
		if (!__Global.GisIsNoWorld(isn.ePredefinedBBox))
		{
		  if (!__Global.GisIsNoWorld(ext))
			ext = __Global.GisCommonExtent(ext, isn.ePredefinedBBox);
		  else
			ext = isn.ePredefinedBBox;
		}

		return ext;

	  }

	  /// <summary>
	  ///   Get CRS for WCS and check if could be used with current coverage.
	  /// </summary>
	  /// <param name="_crs">
	  ///   CRS to be verified
	  /// </param>
	  /// <returns>
	  ///   true if CRS can be used to retrieve an image
	  /// </returns>
	  /// <remarks>
	  ///   Uses a rather a guess approach to figure out CRS's within
	  ///   Coverage definition.
	  /// </remarks>
	  public bool VerifyCRS( string _crs )
	  {
		var isn = (backend as T_WCSCapabilities) ;

		// A CRS counts as usable only if the coverage yields a real extent in it.
		var extTmp = isn.GetMaxBndBox( _crs ) ;
		return !__Global.GisIsNoWorld( extTmp );
	  }

	  /// <summary>
	  ///   Seek for a Coverage metadata with a given name.
	  /// </summary>
	  /// <param name="_name">
	  ///   name to be searched
	  /// </param>
	  /// <param name="_cs">
	  ///   coordinate system to be verified
	  /// </param>
	  /// <returns>
	  ///   DRAROVEL_WCSCoverage object if found or null if not
	  /// </returns>
	  public DRAROVEL_WCSCoverage FindCoverage( string _name ,
										 DRAROVEL_CSCoordinateSystem _cs)
	  {
		// Returns null when no coverage list is loaded; the _cs argument is not used.
		DRAROVEL_WCSCoverage result = default( DRAROVEL_WCSCoverage );
		var isn = ( backend as T_WCSCapabilities );
		if ( isn.Coverage == null ) return result;

		result = isn.FindCoverageByName( _name ) ;

		return result;
	  }

	  /// <summary>
	 ///   Retrieve a WCS request url with a predefined query strings.
	  /// </summary>
	 /// <param name="_query">
	 ///   query part (parameters)
	  /// </param>
	  /// <param name="_path">
	  ///   image request path (url)
	  /// </param>
	  /// <returns>
	  ///   url to retrieve image with a given query
	  /// </returns>
	  public  string MakeUrl (  string _query ,  string _path )
	  {
		var isn = (backend as T_WCSCapabilities) ;
		var result = isn.formUrl( _query, _path ) ;
		return result;
	  }

	  /// <summary>
	  ///   Retrieve additional description for given coverage metadata.
	  ///   Filled data is then visible in Capabilities; in .EPSG parameter will
	  ///   be stored EPSG codes found for given coverage.
	  /// </summary>
	  /// <param name="_cov">
	  ///   metadata definition to be filled
	  /// </param>
	  public void DescribeCoverage( DRAROVEL_WCSCoverage _cov )
	  {
		var isn = (backend as T_WCSCapabilities) ;
		isn.DescribeCoverage( _cov, ignoreInternalURI ) ;
	  }
	  #endregion Constructors

	  #region Properties

	  /// <summary>
	  ///   Last URL that was sent to serwer.
	  /// </summary>
	  public string LastUrl
	  {
		get{
			return fget_LastUrl();
		}
	  }

	  /// <summary>
	  ///   Version of the service e.g. "1.0.0".
	  /// </summary>
	  public string ServiceVersion
	  {
		get{
			return fget_ServiceVersion();
		}
	  }

	  /// <summary>
	  ///   Titles (or description) of the service.
	  /// </summary>
	  public string ServiceInfo
	  {
		get{
			return fget_ServiceInfo();
		}
	  }

	  /// <summary>
	  ///   List of accepted Image Formats.
	  /// </summary>
	  public TStrings ImageFormats
	  {
		get{
            return fget_ImageFormats();
		}
	  }

	  /// <summary>
	  ///   All Coverage available (read from Capabilities XML).
	  /// </summary>
	  public TStrings AllCoverages
	  {
		get{
            return fget_AllCoverages();
		}
	  }

	  /// <summary>
	  ///   All CRS for the choosen coverage
	  /// </summary>
	  public TStrings AllCRS
	  {
		get{
            return fget_AllCRS();
		}
	  }

	  /// <summary>
	  ///   How many coverages are there.
	  /// </summary>
	  public int CoveragesCount
	  {
		get{
			return fget_CoveragesCount();
		}
	  }

	  /// <summary>
	  ///   Returns a DRAROVEL_WCSCoverage object pointed by its index or name.
	  /// </summary>
	  /// <param name="_indexOrName">
	  ///   index or name on layer to be retrieved
	  /// </param>
	  [System.Runtime.CompilerServices.IndexerName("Coverage")]
	  public DRAROVEL_WCSCoverage this[ object _indexOrName ]
	  {
		get{
			return fget_Coverage(_indexOrName);
		}
	  }

	  /// <summary>
	  ///   Proxy address.
	  /// </summary>
	  public string ProxyUrl
	  {
		get{
			return fget_ProxyUrl();
		}
		set{
			fset_ProxyUrl(value);
		}
	  }

	  /// <summary>
	  ///   Set actual CRS to be used during request producing; should be its name
	  ///   eg. EPSG:4326.
	  /// </summary>
	  public string SelectedCRS
	  {
		get{
			return selectedCRS;
		}
		set{
			selectedCRS = value;
		}
	  }

	  /// <summary>
	  ///   Forced CRS for the request. If set this value will be always used for
	  ///   request created. This is different then SelectedCRS, which get new
	  ///   value with every coverage selection.
	  /// </summary>
	  public string ForcedCRS
	  {
		get{
			return fget_ForcedCRS();
		}
		set{
			fset_ForcedCRS(value);
		}
	  }

	  /// <summary>
	  ///   Returns a first CRS from a current coverage layer.
	  /// </summary>
	  public string DefaultCRS
	  {
		get{
			return fget_DefaultCRS();
		}
	  }

	  /// <summary>
	  ///    WCS version set by Layer WCS parameters.
	  /// </summary>
	  public string PredefinedVersion
	  {
		get{
			return fget_PredefinedVersion();
		}
	  }

	  /// <summary>
	  ///   Image format set by Layer WCS parameters.
	  /// </summary>
	  public string PredefinedFormat
	  {
		get{
			return fget_PredefinedFormat();
		}
	  }

	  /// <summary>
	  ///   Coverage Style set by Layer WCS parameters.
	  /// </summary>
	  public string PredefinedStyles
	  {
		get{
			return fget_PredefinedStyles();
		}
	  }

	  /// <summary>
	  ///   Coverages set by Layer WCS parameters.
	  /// </summary>
	  public TStrings PredefinedCoverages
	  {
		get{
			return fget_PredefinedCoverages();
		}
	  }

	  /// <summary>
	  ///   Last reported error from the service.
	  /// </summary>
	  public string Error
	  {
		get{
			return lastError;
		}
	  }

	  /// <summary>
	  ///   Name of the user agent which will exploit data (send with the request)
	  ///   e.g. name and version of the WCS client program
	  /// </summary>
	  public string UserAgent
	  {
		get{
			return userAgent;
		}
		set{
			userAgent = value;
		}
	  }

	  /// <summary>
	  ///   Timeout in millisecond for all http requests.
	  /// </summary>
	  public int TimeOut
	  {
		get{
			return timeOut;
		}
		set{
			timeOut = value;
		}
	  }

	  /// <summary>
	  ///   Get the name of the Coverage which (if any) is set as default for
	  ///   this WCS.
	  /// </summary>
	  public string DefaultCoverage
	  {
		  get{
			  return defaultCoverage;
		  }
	  }

	  /// <summary>
	  ///   Number of bytes transmitted.
	  /// </summary>
	  public long TransmittedBytes
	  {
		get{
			return fget_TransmittedBytes();
		}
	  }

	  /// <summary>
	  ///   Parameter to make possible reverse order of axes ordering.
	  /// </summary>
	  public bool AxisOrderReversed
	  {
		get{
			return axisOrderReversed;
		}
		set{
			axisOrderReversed = value;
		}
	  }

	  /// <summary>
	  ///   If true assume that the axes ordering (northing, easting) already has taken place;
	  ///    if false, the order of axes needs to be swapped by the library.
	  /// </summary>
	  public bool AxisOrderIgnored
	  {
		get{
			return axisOrderIgnored;
		}
		set{
			axisOrderIgnored = value;
		}
	  }

	  /// <summary>
	  ///   If true ignore InternalURI parameter used when accesing onlinke resources
	  ///    by a server and use ordinary Data URI
	  /// </summary>
	  public bool IgnoreInternalURI
	  {
		get{
			return ignoreInternalURI;
		}
		set{
			ignoreInternalURI = value;
		}
	  }

	  /// <summary>
	  ///   Get size based on DescribeCoverage request by specifying CoveragesSummary or Title
	  /// </summary>
	  public System.Drawing.Point DescribedSize
	  {
		get{
			return fget_DescribedSize();
		}
	  }

	  /// <summary>
	  ///   Callback event to retrieve username/password used on http requests.
	  /// </summary>
	  public DRAROVEL_TemplateProducerEvent PasswordEvent
	  {
		get{
			return passwordEvent;
		}
		set{
			passwordEvent = value;
		}
	  }
	  #endregion Properties
	}
	#endregion DRAROVEL_FileWCS
}
