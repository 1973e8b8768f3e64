/*
 * Defines three expression functions that pop numeric arguments from a parser stack and return a
 * packed ARGB color built from HSL, HSV or AHSV components. It also defines a struct that pairs a
 * pixel layer with a band and a lock, and a helper that builds query URLs for a REST feature
 * service. Every URL is assembled through makeUrl, which appends one query fragment at a time and
 * lets url_add replace parameters of the same name. Except GetObjectsUrl, the Get methods then
 * fetch through queryServiceAsJSON, which downloads the reply and parses it with the one tokenizer
 * the instance owns from construction until doDestroy.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591

	internal class T_raFunctionHSL : T_raFunction {
		public T_raFunctionHSL(
			 ) : base() {
			FSymbol = "HSL" ;
		}

		public override float Evaluate(
			 T_raParser _parser
		) {
			float r ;
			float g ;
			float b ;

			// Values come off the stack in reverse, so the last argument pushed goes to b. A NaN
			// in any argument yields NaN instead of a color.
			b = _parser.Pop() ;
			g = _parser.Pop() ;
			r = _parser.Pop() ;

			if ( LorlaRel.RTL.__Global.IsNan( r ) || LorlaRel.RTL.__Global.IsNan( g ) || LorlaRel.RTL.__Global.IsNan( b ) ) {
				return float.NaN;
			}
			// The packed color is cast to int before widening, so the float carries it as a signed
			// 32-bit value.
			return (float)( 1.0f * (int)DRAROVEL_Color.FromHSL( r, g, b ).ToARGB() ) ;
		}

	}


	internal class T_raFunctionAHSV : T_raFunction {
		public T_raFunctionAHSV(
			 ) : base() {
			FSymbol = "AHSV" ;
		}

		public override float Evaluate(
			 T_raParser _parser
		) {
			float a ;
			float v ;
			float s ;
			float h ;

			// Popping in reverse means the expression supplies the arguments in the order h, s, v,
			// a.
			a = _parser.Pop() ;
			v = _parser.Pop() ;
			s = _parser.Pop() ;
			h = _parser.Pop() ;

			if ( LorlaRel.RTL.__Global.IsNan( h ) || LorlaRel.RTL.__Global.IsNan( s ) || LorlaRel.RTL.__Global.IsNan( v ) || LorlaRel.RTL.__Global.IsNan( a ) ) {
				return float.NaN;
			}
			return (float)( 1.0f * (int)DRAROVEL_Color.FromAHSV( h, s, v, a ).ToARGB() ) ;
		}

	}


	internal class T_raFunctionHSV : T_raFunction {
		public T_raFunctionHSV(
			 ) : base() {
			FSymbol = "HSV" ;
		}

		public override float Evaluate(
			 T_raParser _parser
		) {
			float v ;
			float s ;
			float h ;

			// Three arguments popped last-first, so the call order is h, s, v.
			v = _parser.Pop() ;
			s = _parser.Pop() ;
			h = _parser.Pop() ;

			if ( LorlaRel.RTL.__Global.IsNan( h ) || LorlaRel.RTL.__Global.IsNan( s ) || LorlaRel.RTL.__Global.IsNan( v ) ) {
				return float.NaN;
			}
			return (float)( 1.0f * (int)DRAROVEL_Color.FromHSV( h, s, v ).ToARGB() ) ;
		}

	}


	/// <summary>
	/// Bundles a pixel layer, a band index and a lock on that layer into one value.
	/// </summary>
	public struct T_raLock {
		/// <summary>
		///   Layer.
		/// </summary>
		public DRAROVEL_LayerPixel Layer ;
		/// <summary>
		///   Band.
		/// </summary>
		public int             Band  ;
		/// <summary>
		///   Lock.
		/// </summary>
		public DRAROVEL_LayerPixelLock  Lock  ;
	}


	internal class DRAROVEL_RestServiceUtils : DRAROVEL_ObjectDisposable {
		/// <summary>
		/// Created in the constructor, reused by every queryServiceAsJSON call and freed in
		/// doDestroy.
		/// </summary>
		internal DRAROVEL_JSONTokenizer tkn;

		internal DRAROVEL_JSONObject queryServiceAsJSON(string _url)
		{
			DRAROVEL_HttpResponse res = new DRAROVEL_HttpResponse() ;
			byte[] data = null ;
			string data_str = null ;
			DRAROVEL_JSONObject js = null ;

			// With the stream null, the finally block has nothing to free if HttpFetch throws
			// before res is replaced.
			res.Stream = null;
			try {
				res = DRAROVEL_WebUtils.HttpFetch(
					_url,
					null,
					null,
					true,
					40000 ,
					__Global.GetDefaultUserAgent("ttkWP"),
					"",
					"",
					""
				);
				// Only a 200 reply is read; for any other status data_str stays null and is still
				// passed to Parse below.
				if( res.Status == 200 ) {
					// Rewinds the stream and sizes the buffer to its full length so the whole body
					// is read in one call.
					res.Stream.Position = 0 ;
					int len = (int)( LorlaRel.RTL.TStreamExtender.Size( res.Stream ));
					System.Array.Resize<byte>( ref data , len ) ;
					LorlaRel.RTL.TStreamExtender.Read( res.Stream, data , (int)( LorlaRel.RTL.TStreamExtender.Size( res.Stream )) ) ;

					data_str = LorlaRel.RTL.__Global.ConvertAnsiString( data , (int)( LorlaRel.RTL.TStreamExtender.Size( res.Stream )) ) ;
				}
			}
			finally {
				// The response stream is freed whether or not the read succeeded, before parsing
				// starts.
				object __temp1 = res.Stream;
				LorlaRel.RTL.__Global.FreeObject( ref __temp1 );
				res.Stream = (System.IO.Stream)__temp1;
			}

			// Reset runs before every parse because the same tokenizer is reused across calls.
			tkn.Reset() ;
			js = tkn.Parse( data_str ) ;

			return js;
		}

		internal string makeUrl(string _path, string _query) {
			DRAROVEL_RestServiceUtils.url_parts all = new url_parts() ;
			int len  ;

			// An empty path yields null rather than a bare query.
			if ( LorlaRel.RTL.__Global.IsStringEmpty( _path ) ) {
				return null;
			}

			all.spath = _path ;
			all.query = _query ;
			// url_add may rewrite both parts, dropping from the path any parameter the new query
			// names again.
			url_add( ref  all ) ;

			// Trailing '?' characters are trimmed first, then trailing '&'. For example,
			// 'svc/query?' becomes 'svc/query' and is joined with '?', while 'svc/query?f=json&'
			// becomes 'svc/query?f=json' and is joined with '&'.
			len = (all.spath).Length;

			while ( all.spath[len + 0 - 1] == '?' ) {
				len -= 1;
				LorlaRel.RTL.__Global.SetLengthStr( ref all.spath , len );
			}

			len = (all.spath).Length;

			while ( all.spath[len + 0 - 1] == '&' ) {
				len -= 1;
				LorlaRel.RTL.__Global.SetLengthStr( ref all.spath , len );
			}

			if ( LorlaRel.RTL.__Global.Pos( "?", all.spath ) > 0 ) {
				return all.spath + "&" + all.query ;
			}
			else {
				return all.spath + "?" + all.query ;
			}
		}

		/// <summary>
		/// The tokenizer is released here, so queryServiceAsJSON can only be used before this runs.
		/// </summary>
		protected internal override void doDestroy() {
			object __temp2 = tkn;
			LorlaRel.RTL.__Global.FreeObject( ref __temp2 );
			tkn = (DRAROVEL_JSONTokenizer)__temp2;
			base.doDestroy();
		}

		public DRAROVEL_RestServiceUtils(
			 ) : base() {
			tkn = new DRAROVEL_JSONTokenizer() ;
		}

		/// <summary>
		/// Appends f=json to the base URL and returns the parsed reply; GetLayerInfo sends the same
		/// request.
		/// </summary>
		public DRAROVEL_JSONObject GetServiceInfo(
			 string _baseurl
		) {
			DRAROVEL_RestServiceUtils _obj = this;

			string url_addr    ;
			DRAROVEL_JSONObject result = null;

			url_addr = _obj.makeUrl( _baseurl, "f=json"  ) ;

			result  = _obj.queryServiceAsJSON( url_addr ) ;

			return result;
		}

		public DRAROVEL_JSONObject GetLayerInfo(
			 string _baseurl
		) {
			DRAROVEL_RestServiceUtils _obj = this;

			string url_addr    ;
			DRAROVEL_JSONObject result = null;

			url_addr = _obj.makeUrl( _baseurl, "f=json"  ) ;

			result  = _obj.queryServiceAsJSON( url_addr ) ;

			return result;
		}

		/// <summary>
		/// Asks the query endpoint for identifiers only, filtered by the percent-encoded condition
		/// objectid=objectid, which compares the field with itself.
		/// </summary>
		public DRAROVEL_JSONObject GetObjectIds(
			 string _baseurl
		) {
			DRAROVEL_RestServiceUtils _obj = this;

			string url_addr    ;
			DRAROVEL_JSONObject result = null;

			url_addr = _obj.makeUrl( _baseurl + "/query", "f=json"  ) ;
			url_addr = _obj.makeUrl( url_addr, "where=objectid%3Dobjectid"  ) ;
			url_addr = _obj.makeUrl( url_addr, "returnIdsOnly=true"  ) ;

			result  = _obj.queryServiceAsJSON( url_addr ) ;

			return result;
		}

		/// <summary>
		/// Builds the query URL without fetching it. _crs is sent as both inSR and outSR,
		/// _fieldNames goes to outFields, and each flag is written explicitly as true or false.
		/// </summary>
		public string GetObjectsUrl(
			 string      _baseurl     ,
			 string      _objectIds   ,
			 string      _crs         ,
			 bool        _fetchGeom   ,
			 string      _fieldNames  ,
			 bool        _fetchZ      ,
			 bool        _fetchM      ,
			 DRAROVEL_Extent _filterRect
		) {
			DRAROVEL_RestServiceUtils _obj = this;

			string url_addr    ;
			string result = "" ;

			url_addr = _obj.makeUrl( _baseurl + "/query", "f=json"  ) ;
			url_addr = _obj.makeUrl( url_addr, "objectIds=" + _objectIds  ) ;
			url_addr = _obj.makeUrl( url_addr, "inSR=" + _crs  ) ;
			url_addr = _obj.makeUrl( url_addr, "outSR=" + _crs  ) ;
			url_addr = _obj.makeUrl( url_addr, "outFields=" + _fieldNames  ) ;

			if ( _fetchGeom ) {
				url_addr = _obj.makeUrl( url_addr, "returnGeometry=true"  ) ;
			}
			else {
				url_addr = _obj.makeUrl( url_addr, "returnGeometry=false"  ) ;
			}
			if ( _fetchZ ) {
				url_addr = _obj.makeUrl( url_addr, "returnZ=true"  ) ;
			}
			else {
				url_addr = _obj.makeUrl( url_addr, "returnZ=false"  ) ;
			}
			if ( _fetchM ) {
				url_addr = _obj.makeUrl( url_addr, "returnM=true"  ) ;
			}
			else {
				url_addr = _obj.makeUrl( url_addr, "returnM=false"  ) ;
			}

			// A spatial filter is added only when the extent is neither the no-world nor the
			// whole-world case. The box goes out as XMin,YMin,XMax,YMax with an envelope type and
			// an intersects relation.
			if ( !( ( __Global.GisIsNoWorld( _filterRect ) ) || ( __Global.GisIsWholeWorld( _filterRect ) ) ) ) {
				url_addr = _obj.makeUrl( url_addr,
										  LorlaRel.RTL.__Global.Format( "geometry=%s,%s,%s,%s", new object[] {
										  LorlaRel.RTL.__Global.DotFloatToStr( _filterRect.XMin ),
										  LorlaRel.RTL.__Global.DotFloatToStr( _filterRect.YMin ),
										  LorlaRel.RTL.__Global.DotFloatToStr( _filterRect.XMax ),
										  LorlaRel.RTL.__Global.DotFloatToStr( _filterRect.YMax ) }
										  )
										) ;
				url_addr = _obj.makeUrl( url_addr, "geometryType=esriGeometryEnvelope"  ) ;
				url_addr = _obj.makeUrl( url_addr, "spatialRel=esriSpatialRelEnvelopeIntersects"  ) ;
			}

			result = url_addr ;

			return result;
		}

		/// <summary>
		/// Uses the same URL as GetObjectsUrl, with _fetchAttr as the field list, then fetches and
		/// parses it.
		/// </summary>
		public DRAROVEL_JSONObject GetObjects(
			 string      _baseurl     ,
			 string      _objectIds   ,
			 string      _crs         ,
			 bool        _fetchGeom   ,
			 string      _fetchAttr   ,
			 bool        _fetchZ      ,
			 bool        _fetchM      ,
			 DRAROVEL_Extent _filterRect
		) {
			DRAROVEL_RestServiceUtils _obj = this;

			string url_addr    ;
			DRAROVEL_JSONObject result = null;

			url_addr = _obj.GetObjectsUrl( _baseurl, _objectIds, _crs, _fetchGeom,
					  _fetchAttr, _fetchZ, _fetchM, _filterRect  ) ;
			result  = _obj.queryServiceAsJSON( url_addr ) ;

			return result;
		}

		public static void url_add(
			  ref DRAROVEL_RestServiceUtils.url_parts all
		) {
			LorlaRel.RTL.TStringList query = null ;
			LorlaRel.RTL.TStringList add   = null ;

			if ( LorlaRel.RTL.__Global.IsStringEmpty( all.query ) ) {
				return ;
			}

			string sp   ;
			string sq   ;

			try{
				// A path without a query of its own is left unchanged, and makeUrl just appends
				// the new fragment.
				sq = __Global.URLGetQuery( all.spath ) ;
				if ( LorlaRel.RTL.__Global.IsStringEmpty( sq ) ) {
					return ;
				}

				sp = __Global.URLGetPath( all.spath ) ;

				query = __Global.URLGetParameters( "?" + sq ) ;
				add = __Global.URLGetParameters( "?" + all.query ) ;

				// Each name in the new query deletes the first entry of that name from the
				// existing query, so an existing f=json is dropped when f=pjson is added.
				for( int i = 0; i < ( add.Count - 1 ) + 1; i++ ) {
					int pos = 0;
					pos = query.IndexOfName( add.get_Names( i ) ) ;

					if ( pos >= 0 ) {
						query.Delete( pos ) ;
					}
				}

				all.query = "" ;

				for( int i = 0; i < ( add.Count - 1 ) + 1; i++ ) {
					if ( i == 0 ) {
						all.query = all.query + (add)[i]  ;
					}
					else {
						all.query = all.query + "&"+(add)[i]  ;
					}
				}

				// The path is rebuilt as sp plus the surviving entries. If none survive it is sp
				// alone, and makeUrl trims any trailing '?' or '&'.
				all.spath = sp ;

				for( int i = 0; i < ( query.Count - 1 ) + 1; i++ ) {
					if ( i == 0 ) {
						all.spath = all.spath + (query)[i]  ;
					}
					else {
						all.spath = all.spath + "&"+(query)[i]  ;
					}
				}
			}
			finally {
				// Both lists are freed on every exit from the try, including the early return for
				// a path with no query.
				object __temp4 = query;
				LorlaRel.RTL.__Global.FreeObject( ref __temp4 );
				query = (LorlaRel.RTL.TStringList)__temp4;
				object __temp5 = add;
				LorlaRel.RTL.__Global.FreeObject( ref __temp5 );
				add = (LorlaRel.RTL.TStringList)__temp5;
			}
		}

	#region url_parts

		/// <summary>
		/// Holds the path with its query and the fragment to add; url_add rewrites both through a
		/// ref parameter.
		/// </summary>
		internal struct url_parts {
			public      string query;
			public      string spath;
		}


	#endregion url_parts

		}

	#pragma warning restore 1591
}
