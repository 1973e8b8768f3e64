/*
 * Loads vector features from an ArcGIS REST feature service into a vector layer page by page, and
 * decodes Protocol Buffers replies. setUp parses the layer path and asks a feature-server object
 * for the service layer's metadata. It keeps that layer's path, WKID and field list for later
 * requests. DrawEx then runs a paging loop: a background page thread fills the service layer's
 * Data stream, and readBuffer copies it into the shared buffer field, unzipping GZip or zlib data.
 * importBuffer decodes that buffer as PBF or JSON into this layer, and drawFetched draws only the
 * shapes added by that page. The ProtoMessage classes at the end read protobuf fields by number
 * and skip any field they do not handle.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
namespace Internal {
	/// <summary>
	/// Holds an extent together with a URL string.
	/// </summary>
	internal class WfsExtentUrl{
	  internal DRAROVEL_Extent extent ;
      internal string url ;
	}
}
namespace LorlaRel.RENNORIX {
	/// <summary>
	/// Unit containing routines for DRAROVEL_LayerArcGISFS class handling.
	/// </summary>
	public class Unit_GisLayerArcGISFS
	{
      /// <summary>
      /// Self Register class to be used with Activator.
      /// </summary>
      public static void SelfRegisterLayer(
      )
      {
         // Registers this layer's metaclass under the "DK-Esri" identifier with the listed file
         // extensions as a local vector format, so the registry can create DRAROVEL_LayerArcGISFS
         // instances through MetaClass.Instance.
         __Global.RegisterLayer( "DK-Esri", "Esri PBF Format", DRAROVEL_LayerArcGISFS.MetaClass.Instance, ".ttkwp;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Local, 1, true);
      }
      }
	/// <summary>
    /// Esri Feature Service Layer.
    /// </summary>
    public class DRAROVEL_LayerArcGISFS: DRAROVEL_LayerVector
	{
	  /// <summary>
	  /// Either "PBF" (the constructor's default) or "JSON"; exposed through Format and replaced by
	  /// a Format parameter in the layer path when one is given.
	  /// </summary>
	  internal string formatName ;
      /// <summary>
      /// Service address, taken from the path's Url parameter or from the fixed path URL in
      /// parsePath, and handed to OpenLayer in setUp.
      /// </summary>
      internal string serviceUrl ;
      /// <summary>
      /// layerPath, layerWkid and layerFields are copied from the service layer in setUp and reused
      /// to build a fresh service layer object on each DrawEx fetch.
      /// </summary>
      internal string layerPath ;
      internal string layerWkid ;
      internal string layerFields ;
      /// <summary>
      /// bufferSize mirrors buffer.Length, or 0 when buffer is null; readBuffer sets both, and
      /// importBuffer passes them to the PBF reader.
      /// </summary>
      internal int bufferSize ;
      internal byte[] buffer ;
      /// <summary>
      /// Extent of the last fetch that finished without abort; DrawEx skips fetching when the new
      /// request falls within it.
      /// </summary>
      internal DRAROVEL_Extent fetchedExtent ;
	  /// <summary>
	  /// Fills buffer from one of three sources in priority order: an assigned Stream (rewound to 0
	  /// first), an http: or https: path fetched over HTTP, or an existing local file. If none
	  /// applies, or the HTTP status is not 200, buffer stays null and bufferSize stays 0.
	  /// </summary>
	  internal void readBuffer(
			  ) {
				DRAROVEL_LayerArcGISFS l = this;
				FeatureServiceLoadState m = default(FeatureServiceLoadState) ;
				m.layer = this ;
				buffer = null ;
				bufferSize = 0 ;

					if (l.Stream != null) {
						l.Stream.Position = 0 ;
						loadStream( ref m, l.Stream );
					}
					else {
						if( LorlaRel.RTL.__Global.Pos( "http:", l.Path ) == 0 ||
							LorlaRel.RTL.__Global.Pos( "https:", l.Path ) == 0       ) {
							DRAROVEL_HttpResponse httpres = default(DRAROVEL_HttpResponse);
                            {
								httpres.Stream = null ;
								try {
									httpres = DRAROVEL_WebUtils.HttpFetch( l.Path, null
															, null, true, 40000
															, __Global.GetDefaultUserAgent( "ttkWP" ), "", "", "", true, ""
															);
									// Any other status leaves buffer null; the finally block still
									// releases the response stream.
									if( httpres.Status == 200 ) {// ok
										loadStream( ref m, httpres.Stream );
									}
								}
								finally {
									object o = httpres.Stream ;
									LorlaRel.RTL.__Global.FreeObject( ref o );
									httpres.Stream = (System.IO.Stream)o;
								}
							}
						}
						else {
							// A missing file is not treated as an error; buffer simply stays
							// empty.
							if( __Global.SafeFileExists( l.Path ) ) {
								DRAROVEL_BufferedFileStream f = default(DRAROVEL_BufferedFileStream);
								try {
									f = new DRAROVEL_BufferedFileStream( l.Path, DRAROVEL_StreamMode.Read );
									loadStream( ref m, f );
								}
								finally {
									object o = f ;
									LorlaRel.RTL.__Global.FreeObject( ref o );
									f = (DRAROVEL_BufferedFileStream)o;
								}
							}
						}
					}

					// Derived from the buffer so callers see 0 for null; for example, a 1200-byte
					// decoded payload gives 1200.
					l.bufferSize = l.buffer != null
						? l.buffer.Length
						: 0 ;
				}

	  /// <summary>
	  /// Chooses where serviceUrl comes from. Non-server paths and embedded SQL paths are read as
	  /// parameter lists, where Name, Caption and Format keep their current value when absent and
	  /// Url falls back to empty. Server URLs are used as they are after URLFixed, with an optional
	  /// Format query parameter.
	  /// </summary>
	  internal void parsePath(
			  ) {
				DRAROVEL_LayerArcGISFS l = this;
				if( !__Global.IsServerPath( l.Path ) ||
					__Global.IsEmbeddedSQLPath( l.Path )     ) {
					LorlaRel.RTL.TStringList prms = new LorlaRel.RTL.TStringList() ;
					try {
						__Global.ReadParamsFromPath( l.Path, prms ) ;
						// When no parameters are parsed, serviceUrl and the names are left
						// unchanged.
						if( prms.Count > 0 ) {
							serviceUrl = __Global.LstReadString( prms, "Url", "" ) ;

							l.Name    = __Global.LstReadString( prms, "Name",    l.Name    ) ;
							l.Caption = __Global.LstReadString( prms, "Caption", l.Caption ) ;
							formatName = __Global.LstReadString( prms, "Format", formatName ) ;
						}
					}
					finally
					{
						object o = prms;
						LorlaRel.RTL.__Global.FreeObject( ref o );
						prms = (LorlaRel.RTL.TStringList)o;
					}
				}
				else {
					// An empty or absent Format parameter keeps the current formatName.
					string v = __Global.URLGetParameterValue( FPath, "Format" ) ;
					if( !string.IsNullOrEmpty( v ) )
						formatName = v ;
					serviceUrl = __Global.URLFixed( l.Path ) ;
				}
			}
	  /// <summary>
	  /// Decodes the current buffer (PBF) or Stream (JSON) into importLayer. It returns true when
	  /// the service reported more features than it sent, and DrawEx uses that to request the next
	  /// page. Any other format name returns false without importing anything.
	  /// </summary>
	  internal bool importBuffer(
			  DRAROVEL_LayerVector importLayer
			  ) {
				DRAROVEL_LayerArcGISFS l = this;
				bool result = false ;
				
					// For PBF, the result is the LimitExceeded flag of the decoded feature result,
					// or false when no feature result is present.
					if( l.Format == "PBF" ) {
					DRAROVEL_GPBReader reader = new DRAROVEL_GPBReader( buffer, (uint)bufferSize );
					try{
						global::Internal.kip ret=new global::Internal.kip();
						try{
							ret.Read(reader);
							global::Internal.FeatureServiceImporter.tWcG( ret, importLayer) ;
							if (ret.FWcq().FeatureResult() != null)
								return ret.FWcq().FeatureResult().LimitExceeded();
						}
						finally
						{
							object o = ret ;
							LorlaRel.RTL.__Global.FreeObject( ref o );
							ret = (global::Internal.kip)o;
						}
					}
					finally {
                        object o = reader ;
                        LorlaRel.RTL.__Global.FreeObject( ref o );
                        reader = (DRAROVEL_GPBReader)o;
                    }
				}
					else if( l.Format == "JSON" ) {
					// The JSON reply is parsed by a temporary JSON layer that shares this layer's
					// renderer, viewer, params and coordinate system; its shapes are then copied
					// into this layer.
					DRAROVEL_LayerJSON o = new DRAROVEL_LayerJSON() ;
					try {
						o.BlockRTree = true ;
						o.Renderer = l.Renderer ;
						o.Viewer = l.Viewer ;
						o.Path = "" ;
						o.Params.Assign( l.Params ) ;
						o.CS = l.CS ;
						o.Stream = l.Stream ;
						o.AddFromStream() ;
						o.RecalcProjectedExtent();

						// Drawing the temporary layer both renders this page and sets TagInternal,
						// and a value of 1 is taken as the more-pages signal.
						o.Draw() ;
						result = o.TagInternal == 1 ;

						MergeStructure( o, false ) ;
						foreach( DRAROVEL_Shape s in o.Loop() )
							l.AddShape( s, true ) ;
					}
					finally
					{
						object ol = o;
						LorlaRel.RTL.__Global.FreeObject( ref ol );
						o = (DRAROVEL_LayerJSON)ol;
					}
				}

				return result ;
			}
	  /// <summary>
	  /// Draws just the shapes added by the latest page: a temporary vector layer merges from this
	  /// layer only shapes whose GIS_UID is at least limit, within the layer extent. JSON pages
	  /// return early because importBuffer already drew them through its temporary layer, and
	  /// without a viewer nothing is drawn.
	  /// </summary>
	  internal void drawFetched(
			  int limit
			  ) {
				DRAROVEL_LayerArcGISFS l = this;
				if( l.Format == "JSON" )
					return ;

				if( l.Viewer != null ) {
					DRAROVEL_LayerVector layer = new DRAROVEL_LayerVector() ;
					try {
						layer.Renderer = l.Renderer ;
						layer.Viewer = l.Viewer ;
						layer.Path = "" ;
						layer.Params.Assign( l.Params ) ;
						layer.CS = l.CS ;
						layer.MergeLayer( this, l.Extent, DRAROVEL_ShapeType.Unknown, "GIS_UID>=" + LorlaRel.RTL.__Global.IntToStr( limit ), false, false ) ;
						layer.RecalcProjectedExtent();

						layer.Draw() ;
					}
					finally
					{
						object o = layer;
						LorlaRel.RTL.__Global.FreeObject( ref o );
						layer = (DRAROVEL_LayerVector)o;
					}
				}

			}
	  /// <summary>
	  /// parsePath runs before OpenLayer so that serviceUrl is set when the feature server opens
	  /// the layer.
	  /// </summary>
	  protected internal override void setUp() {
			DRAROVEL_LayerArcGISFS l=this ;

			base.setUp() ;
			l.parsePath() ;

			DRAROVEL_ArcGISFeatureServerLayer SL = default(DRAROVEL_ArcGISFeatureServerLayer);
			{
				// The feature-server object is needed only to open the layer and is freed right
				// after; SL is kept until its metadata below has been copied.
				DRAROVEL_ArcGISFeatureServer ss = new DRAROVEL_ArcGISFeatureServer();
				try {
					SL = ss.OpenLayer( serviceUrl, "" ) as DRAROVEL_ArcGISFeatureServerLayer ;
				}
				finally {
					object o = ss ;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					ss = (DRAROVEL_ArcGISFeatureServer)o;
				}
			}

			// If the service layer cannot be opened, the layer keeps the defaults from the
			// constructor and the path.
			if( SL != null ) {
				try {
					// A non-numeric WKID becomes 0 through StrToIntDef before SetCSByEPSG.
					SetCSByEPSG( LorlaRel.RTL.__Global.StrToIntDef( SL.Wkid, 0 ) ) ;

					FExtent = SL.Extent ;
					// The estimated extent is the value left in FExtent.
					FExtent = SL.GetEstimatedExtent() ;

					ReadConfig() ;

					if( SL.DrawingInfo != null )
						l.ParamsList.Assign( SL.DrawingInfo ) ;

					// Only service paths take their name and caption from the service;
					// parameter-list paths keep the Name and Caption read in parsePath.
					if( __Global.IsServerPath( l.Path ) ||
						__Global.IsEmbeddedSQLPath( l.Path )     ) {
						FName    = SL.Name ;
						FCaption = FName ;
					}

					layerPath = SL.Path ;
					layerWkid = SL.Wkid ;
					layerFields = SL.Fields ;
					// Maps the ESRI geometry type string to a shape type; both line types become
					// Arc, and any unmatched string becomes Unknown.
					if( SL.GeometryType == "esriGeometryPoint"          )
						l.DefaultShapeType = DRAROVEL_ShapeType.Point ;
					else
						if( SL.GeometryType == "esriGeometryMultipoint"     )
							l.DefaultShapeType = DRAROVEL_ShapeType.MultiPoint ;
						else
							if( SL.GeometryType == "esriGeometryLine"           )
								l.DefaultShapeType = DRAROVEL_ShapeType.Arc ;
							else
								if( SL.GeometryType == "esriGeometryPolyline"       )
									l.DefaultShapeType = DRAROVEL_ShapeType.Arc ;
								else
									if( SL.GeometryType == "esriGeometryPolygon"        )
										l.DefaultShapeType = DRAROVEL_ShapeType.Polygon ;
									else
										if( SL.GeometryType == "esriGeometryMultiPatch"        )
											l.DefaultShapeType = DRAROVEL_ShapeType.MultiPatch ;
										else
											l.DefaultShapeType = DRAROVEL_ShapeType.Unknown ;

					FFileInfo = "ESRI ArcGIS REST Feature Service" + "\r\n" + SL.Description ;
				}
				finally {
					object o = SL ;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					SL = (DRAROVEL_ArcGISFeatureServerLayer)o;
				}
			}
		}

		  protected internal override void doDestroy(
		  ) {
			base.doDestroy();
		}

	  

		/// <summary>
		///  Create a layer.
		/// </summary>
       public DRAROVEL_LayerArcGISFS() : base()
		{
			// formatName defaults to "PBF", so importBuffer decodes protobuf unless the path or
			// the Format property says otherwise.
			FSubType |= 1 ;
			BlockRTree = true ;
			formatName = "PBF" ;
		}

		/// <summary>
		///   Draw the layer, fetching features from the service
		///   for the drawn extent.
		/// </summary>
		public override bool Draw(
			)
		{
			// With a viewer, the viewer's draw extent is requested; otherwise the whole projected
			// extent is.
			resetMustReproject();
			if( Viewer != null )
				return DrawEx( drawExtentEx() );
			else
				return DrawEx( this.ProjectedExtent );
		}

		/// <summary>
		///   Draw the layer, fetching features from the service
		///   for the given extent.
		/// </summary>
		/// <param name="_extent">
		///   extent for which layer will be prepared
		/// </param>
		public override bool DrawEx(
			DRAROVEL_Extent _extent
			)
		{
			// Fetches features in pages of 4000 for the part of the extent that overlaps the
			// layer, unless a completed earlier fetch already covers it, and then draws through
			// the base class. Without a viewer it only loads features and returns true.
			DRAROVEL_LayerArcGISFS l = this ;

			DRAROVEL_Extent visibleExt   ;
			DRAROVEL_Extent unprojExtent ;
			DRAROVEL_Extent commonExtent ;

			bool ret;

			if( l.Viewer != null ) {
				ret = l.IsVisible( _extent ) ;
				if( !ret ) return ret ;

				// The visible viewer area, unrotated, is clipped to the layer's projected extent;
				// _extent itself serves only the visibility check and the final base draw.
				DRAROVEL_Extent vext = l.Viewer.Ref.UnrotatedExtent( l.Viewer.Ref.VisibleExtent ) ;

				// check if we have anything to do at all
				visibleExt = __Global.GisCommonExtent( vext, l.ProjectedExtent ) ;
			}
			else {
				visibleExt = _extent ;
			}

			// The request extent is converted back to the layer's own coordinate system and
			// clipped to the layer extent, which matches the layerWkid handed to the service
			// layer.
			unprojExtent  = UnprojectExtent(visibleExt) ;
			commonExtent  = __Global.GisCommonExtent( unprojExtent, l.Extent ) ;

			// Imports may change Extent, so it is saved here and restored in the finally block.
			DRAROVEL_Extent restoreExtent = l.Extent ;
			
			// A cached fetch is reused only when there is a viewer; without one, every call
			// fetches again.
			if (l.Viewer!=null&&__Global.GisIsContainExtent(commonExtent,fetchedExtent) )
			{
				ret = base.DrawEx(_extent);
				return ret;
			}

			DRAROVEL_ArcGISFeatureServerLayer SL = new DRAROVEL_ArcGISFeatureServerLayer() ;
			try {
				SL.Path   = layerPath ;
				SL.Wkid   = layerWkid ;
				SL.Fields = layerFields ;

				// oldcnt is read after RevertShapes, so the first page's count difference covers
				// only the shapes loaded by this fetch.
				RevertShapes() ;

				bool doLoop = true ;
				int limit = 0 ;
				int step = 4000 ;
				int oldcnt = l.Items.Count ;
				bool abort = false ;
				global::Internal.FeatureServicePageThread bx = null ;
				// The loop polls: it starts a page thread when the service layer is idle, imports
				// when its data is ready, and checks for user abort on every pass. For example,
				// the first page uses Offset 0 and drawFetched(0). If that page adds 4000 shapes
				// and importBuffer returns true, limit becomes 4000, so the next thread requests
				// Offset 4000 and the next page is drawn with drawFetched(4000).
				while( doLoop ) {
					if( !SL.IsFetchingData() && !SL.IsDataReady() ) {
						SL.PrepareFetchingData() ;
						bx = new global::Internal.FeatureServicePageThread(true) ;
						bx.Layer = SL;
						bx.Offset = limit ;
						bx.Count = step ;
						bx.Extent = commonExtent ;
						bx.Format = l.Format ;
						bx.Start() ;
					}
					if( SL.IsDataReady() && SL.IsDataValid() ) {
						try {
							l.Stream = SL.Data ;
							l.readBuffer() ;
							// doLoop stays true only while the service reports that its limit was
							// exceeded.
							doLoop = l.importBuffer( this ) ;
						}
						finally
						{
							object io = SL.Data;
							LorlaRel.RTL.__Global.FreeObject( ref io );
							SL.Data = (System.IO.Stream)io;
						}

						l.drawFetched( limit ) ;
						limit = limit + l.Items.Count - oldcnt ;
						oldcnt = l.Items.Count ;
						// ResetState returns the service layer to idle, so the next pass starts a
						// new page thread.
						SL.ResetState() ;

						object bo = bx ;
						LorlaRel.RTL.__Global.FreeObject( ref bo );
						bx = (global::Internal.FeatureServicePageThread)bo ;
					}

					// On abort, the running thread is waited for before it is freed. fetchedExtent
					// then stays unchanged, so the next draw fetches again.
					abort = l.HourglassShake() ;
					if( abort ) {
						if( bx!=null ) bx.WaitFor();
						object bo = bx ;
						LorlaRel.RTL.__Global.FreeObject( ref bo );
						bx = (global::Internal.FeatureServicePageThread)bo ;
						break;
					}
				}

				if( !abort )
					fetchedExtent = commonExtent ;
			}
			finally
			{
				// Frees any unread page data and the service layer, and restores the saved extent
				// even when an exception occurred.
				object lo = SL.Data;
				LorlaRel.RTL.__Global.FreeObject( ref lo );
				SL.Data = (System.IO.Stream)lo;
				lo=SL;
				LorlaRel.RTL.__Global.FreeObject( ref lo );
				SL = (DRAROVEL_ArcGISFeatureServerLayer)lo;
				l.Extent = restoreExtent ;
			}

			if( l.Viewer != null ) 
				ret = base.DrawEx( _extent );
			else
				ret = true ;

			return ret ;
		}

		/// <summary>
		///   Check whether the path points to an ArcGIS REST
		///   feature service.
		/// </summary>
		/// <param name="_path">
		///   path to layer to be convert
		/// </param>
		/// <param name="_new_path">
		///   path to layer after conversion
		/// </param>
		/// <returns>
		///   True if layer recognized
		/// </returns>
		public override bool PreRecognize(
			string _path ,
			ref string _new_path
			)
		{
			// Accepts a path whose Storage parameter equals ArcGISRestFS, or any path containing
			// "/FEATURESERVER" in any letter case; _new_path is left unchanged.
			return
				__Global.GetParamFromPath( _path, "Storage" ) == "ArcGISRestFS" ||
				LorlaRel.RTL.__Global.Pos( "/FEATURESERVER", LorlaRel.RTL.__Global.UpperCase( _path ) ) >= 0
				;
		}

		/// <summary>
        /// <para>
        ///  Format to be retrieved: "PBF" or "JSON".
        /// </para>
        /// </summary>
        public string Format
		{
			get {return formatName;}
			set{formatName = value;}
		}

		#region MetaClass

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		///
		/// <summary>
        ///   Metaclass. 
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
          /// <summary>
          ///   Instance class variable. 
          /// </summary>
          public readonly static MetaClass Instance;

          /// <summary>
          ///   Class constructor.
          /// </summary>
          protected internal MetaClass(
		  ) : base()
		  {
		  }

		  /// <summary>
		  /// Instance is created once in the static constructor and returned by GetMetaClass for
		  /// every layer of this type.
		  /// </summary>
		  static MetaClass()
		  {
            Instance = new MetaClass();
		  }

          /// <summary>
          ///  Returns the real type of the owner object. 
          /// </summary>
          /// <returns>
          ///  typeof(DRAROVEL_LayerArcGISFS).
          /// </returns>
          public override System.Type ActualType()
                 {
                    return typeof(DRAROVEL_LayerArcGISFS) ;
                 }

          /// <summary>
          ///  Create a new instance. 
          /// </summary>
          /// <returns>
          /// new DRAROVEL_LayerArcGISFS().
          /// </returns>
          public override object @new()
                 {
                    return new DRAROVEL_LayerArcGISFS() ;
                 }
		}
		#endregion

	  /// <summary>
	  /// Carries the target layer and the decompressed stream between readBuffer and loadStream.
	  /// </summary>
	  internal struct FeatureServiceLoadState {
		public DRAROVEL_LayerArcGISFS layer ;
		public System.IO.Stream oStream ;
	  }
	  /// <summary>
	  /// Reads the first two bytes to choose a decoding: 1F 8B is the GZip signature and 78 9C a
	  /// zlib header, and either is decompressed into the layer's buffer; anything else is copied
	  /// as it is. In each case buffer grows from its two probe bytes to the full payload length,
	  /// and any decompressed stream is freed afterwards.
	  /// </summary>
	  internal static void loadStream( ref FeatureServiceLoadState m, System.IO.Stream s ) {
			m.layer.buffer = new byte[2];
			LorlaRel.RTL.TStreamExtender.Read( s, m.layer.buffer, 2 ) ;
			int len ;
			if( m.layer.buffer[0] == 0x1F && m.layer.buffer[1] == 0x8B  ) {//GZip
				m.oStream = __Global.DecompressGZipStream( s ) ;
				try {
				  m.oStream.Position = 0 ;
				  len = Convert.ToInt32( RTL.TStreamExtender.Size(m.oStream) ) ;
				  Array.Resize<byte>( ref m.layer.buffer, len ) ;
				  RTL.TStreamExtender.Read( m.oStream,
					  m.layer.buffer, Convert.ToInt32( RTL.TStreamExtender.Size(m.oStream) )
				  ) ;
				}
				finally {
					object o = m.oStream ;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					m.oStream = (System.IO.Stream)o;

				}
			}
			else
			if( m.layer.buffer[0] == 0x78 && m.layer.buffer[1] == 0x9C  ) {//Deflate
				m.oStream = __Global.DecompressDeflateStream( s ) ;
				try {
				  m.oStream.Position = 0 ;
				  len = Convert.ToInt32( RTL.TStreamExtender.Size(m.oStream) ) ;
				  Array.Resize<byte>( ref m.layer.buffer, len ) ;
				  RTL.TStreamExtender.Read( m.oStream,
					  m.layer.buffer, Convert.ToInt32( RTL.TStreamExtender.Size(m.oStream) )
				  ) ;
				}
				finally {
					object o = m.oStream ;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					m.oStream = (System.IO.Stream)o;
				}
			}
			else {
				len = Convert.ToInt32( RTL.TStreamExtender.Size(s) ) ;
				Array.Resize<byte>( ref m.layer.buffer, len ) ;
				// The stream is rewound because the two probe bytes were already consumed; copying
				// from byte 0 keeps them in the buffer.
				s.Position = 0 ;
				RTL.TStreamExtender.Read( s,
					m.layer.buffer, Convert.ToInt32( RTL.TStreamExtender.Size(s) )
				) ;
			}
		}
    }
}
namespace Internal{
	using System;

	/// <summary>
	/// Base for the protobuf message readers: Read loops over field keys until ReadFieldKey returns
	/// 0, splits each key into field number and wire type, and passes them to readField. Any field
	/// that readField rejects is skipped, so unhandled fields do not stop parsing. For example, key
	/// 0x0A gives field 1 with wire type 2 (length-delimited).
	/// </summary>
	internal class ProtoMessage {
	  /// <summary>
	  /// Returns false for every field, so each subclass handles all of its own fields.
	  /// </summary>
	  protected internal virtual bool readField( DRAROVEL_GPBReader reader, int fieldNumber, int wireType ) {
			bool processed = false ;
			return processed ;
		}
	  public virtual void Read( DRAROVEL_GPBReader reader ) {
			for( int tag = reader.ReadFieldKey( ) ; tag != 0 ; tag = reader.ReadFieldKey( ) ) {
				int fieldNumber = reader.GetFieldNumber( tag ) ;
				int wireType = reader.GetWireType( tag ) ;
				if( !readField( reader, fieldNumber, wireType ) ) {
					reader.SkipUnknownField( tag, false );
				}
			}
		}
	}
	/// <summary>
	/// List of embedded messages of one type, with one item added per occurrence of the field.
	/// </summary>
	internal class ProtoMessageList<T>:LorlaRel.RTL.TObjectList<T> where T:ProtoMessage, new() {
	  public ProtoMessageList() {}

	  public ProtoMessageList( bool ownsObjects ) : base( ownsObjects ) {}

	  /// <summary>
	  /// Accepts the current field only when the last key marks fieldNumber as length-delimited
	  /// (wire type 2); otherwise it returns false so the caller can skip the field. The new item
	  /// reads its content through a sub-reader created for that embedded message.
	  /// </summary>
	  public bool ReadItem( DRAROVEL_GPBReader reader, int fieldNumber ) {
		if( reader.LastKey != reader.MakeKey( fieldNumber, 2 ) )   {
						return false ;
		}

		{
			DRAROVEL_GPBReader drarovelGPBReader = reader.CreateSubReader() ;
			try	{
				T item = System.Activator.CreateInstance( typeof(T) ) as T ;
				item.Read( drarovelGPBReader ) ;
				Add( item ) ;
			}
			finally
			{
				object iotgisGPBReader = drarovelGPBReader;
				LorlaRel.RTL.__Global.FreeObject( ref iotgisGPBReader );
				drarovelGPBReader = (DRAROVEL_GPBReader)iotgisGPBReader;
			}
		}

			return true ;
		}
	}
	/// <summary>
	/// Decodes fields 1 to 4 as unsigned varints and fields 5 and 6 as text; other field numbers
	/// return false and are skipped by Read.
	/// </summary>
	internal class PbfReferenceInfo:ProtoMessage {
	  internal const int NUMBER1_FIELD=1;   internal const int NUMBER2_FIELD=2;   internal const int NUMBER3_FIELD=3;   internal const int NUMBER4_FIELD=4;   internal const int TEXT1_FIELD=5;   internal const int TEXT2_FIELD=6;   private uint number1;   private uint number2;   private uint number3;   private uint number4;   private string text1;   private string text2;
		protected internal override bool readField( DRAROVEL_GPBReader reader, int fieldNumber, int wireType ) {
			bool processed = base.readField(reader, fieldNumber, wireType) ;
			if( processed )
				return processed ;

			processed = true ;

			switch (fieldNumber)
			{
				case 1 :
					number1 = reader.readVarUInt32();
					break;
				case 2 :
					number2 = reader.readVarUInt32();
					break;
				case 3 :
					number3 = reader.readVarUInt32();
					break;
				case 4 :
					number4 = reader.readVarUInt32();
					break;
				case 5 :
					text1 = reader.ReadText();
					break;
				case 6 :
					text2 = reader.ReadText();
					break;
				default :
					processed = false ;
					break;
			}
			return processed ;
		}
	  public PbfReferenceInfo() {}

	  public virtual void Destroy(  ) {
		}

	  [System.Runtime.CompilerServices.SpecialName]
        public uint Number1(  ) {
		  return number1;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public uint Number2(  ) {
		  return number2;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public uint Number3(  ) {
		  return number3;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public uint Number4(  ) {
		  return number4;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public string Text1(  ) {
		  return text1;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public string Text2(  ) {
		  return text2;
        }


	}
	/// <summary>
	/// Describes one attribute field: name, alias, domain and default value as text, and field type
	/// and subtype as enum values cast from the reader's enum read.
	/// </summary>
	internal class PbfField:ProtoMessage {
	  internal const int NAME_FIELD=1;   internal const int FIELD_TYPE_FIELD=2;   internal const int ALIAS_FIELD=3;   internal const int SUB_TYPE_FIELD=4;   internal const int DOMAIN_FIELD=5;   internal const int DEFAULT_VALUE_FIELD=6;   private string name;   private FeatureServiceFieldType fieldType;   private string alias;   private PbfFieldSubType subType;   private string domain;   private string defaultValue;
		protected internal override bool readField( DRAROVEL_GPBReader reader, int fieldNumber, int wireType ) {
			bool processed = base.readField(reader, fieldNumber, wireType) ;
			if( processed )
				return processed ;

			processed = true ;

			switch (fieldNumber)
			{
				case 1 :
					name = reader.ReadText();
					break;
				case 2 :
					fieldType = (FeatureServiceFieldType)reader.ReadEnum();
					break;
				case 3 :
					alias = reader.ReadText();
					break;
				case 4 :
					subType = (PbfFieldSubType)reader.ReadEnum();
					break;
				case 5 :
					domain = reader.ReadText();
					break;
				case 6 :
					defaultValue = reader.ReadText();
					break;
				default :
					processed = false ;
					break;
			}
			return processed ;
		}
	  public PbfField() {}

	  public virtual void Destroy(  ) {
		}

	  public string Name {
			get {
				return name;
			}
		}

	  [System.Runtime.CompilerServices.SpecialName]
        public FeatureServiceFieldType FieldType(  ) {
		  return fieldType;
        }

	  public string Alias {
			get {
				return alias;
			}
		}

	  [System.Runtime.CompilerServices.SpecialName]
        public PbfFieldSubType SubType(  ) {
		  return subType;
        }

	  public string Domain {
			get {
				return domain;
			}
		}

	  public string DefaultValue {
			get {
				return defaultValue;
			}
		}


	}
	/// <summary>
	/// Holds one attribute value whose kind is the protobuf field number last read, from 1 (string)
	/// to 11 (index); only the member for that kind is meaningful.
	/// </summary>
	internal class PbfValue:ProtoMessage {
	  internal const int STRING_FIELD=1;   internal const int FLOAT_FIELD=2;   internal const int DOUBLE_FIELD=3;   internal const int SINT_FIELD=4;   internal const int UINT_FIELD=5;   internal const int INT64_FIELD=6;   internal const int UINT64_FIELD=7;   internal const int SINT64_FIELD=8;   internal const int BOOL_FIELD=9;   internal const int SECOND_BOOL_FIELD=10;   internal const int INDEX_FIELD=11;   private string stringValue;   private float floatValue;   private double doubleValue;   private int sintValue;   private uint uintValue;   private long int64Value;   private ulong uint64Value;   private long sint64Value;   private bool boolValue;   private bool secondBoolValue;   private uint index;   private int valueKind;
		protected internal override bool readField( DRAROVEL_GPBReader reader, int fieldNumber, int wireType ) {
			bool processed = base.readField(reader, fieldNumber, wireType) ;
			if( processed )
				return processed ;

			processed = true ;

			switch (fieldNumber)
			{
				case 1 :
					stringValue = reader.ReadText();
					break;
				case 2 :
					floatValue = reader.ReadFloat();
					break;
				case 3 :
					doubleValue = reader.ReadDouble();
					break;
				case 4 :
					sintValue = reader.readVarSInt32();
					break;
				case 5 :
					uintValue = reader.readVarUInt32();
					break;
				case 6 :
					int64Value = reader.readVarInt64();
					break;
				case 7 :
					uint64Value = reader.readVarUInt64();
					break;
				case 8 :
					sint64Value = reader.readVarSInt64();
					break;
				case 9 :
					boolValue = reader.ReadBoolean();
					break;
				case 10 :
					secondBoolValue = reader.ReadBoolean();
					break;
				case 11 :
					index = reader.readVarUInt32();
					break;
				default :
					processed = false ;
					break;
			}
			// valueKind records the field number just read, so Value follows whichever field came
			// last; a number outside 1 to 11 makes Value return Unassigned.
			valueKind = fieldNumber ;
			return processed ;
		}
	  public PbfValue() {}

	  public virtual void Destroy(  ) {
		}

	  /// <summary>
	  /// Boxes the member selected by valueKind; kind 10 yields 0 rather than secondBoolValue,
	  /// which can still be read through SecondBoolValue.
	  /// </summary>
	  public object Value(  ) {
		switch (valueKind)
			{
				case 1 :
					return stringValue;
				case 2 :
					return floatValue;
				case 3 :
					return doubleValue;
				case 4 :
					return sintValue;
				case 5 :
					return uintValue;
				case 6 :
					return int64Value;
				case 7 :
					return uint64Value;
				case 8 :
					return sint64Value;
				case 9 :
					return boolValue;
				case 10 :
					return 0;
				case 11 :
					return index;
				default :
					return LorlaRel.RTL.__Global.Unassigned() ;
			}
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public int ValueKind(  ) {
		  return valueKind;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public string StringValue(  ) {
		  return stringValue;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public float FloatValue(  ) {
		  return floatValue;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public double DoubleValue(  ) {
		  return doubleValue;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public int SIntValue(  ) {
		  return sintValue;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public uint UIntValue(  ) {
		  return uintValue;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public long Int64Value(  ) {
		  return int64Value;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public ulong UInt64Value(  ) {
		  return uint64Value;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public long SInt64Value(  ) {
		  return sint64Value;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public bool BoolValue(  ) {
		  return boolValue;
        }

	  [System.Runtime.CompilerServices.SpecialName]
        public bool SecondBoolValue(  ) {
		  return secondBoolValue;
        }

	  public uint Index {
			get {
				return index;
			}
		}
	}
}
