/*
 * Shows map images fetched from a WMS server as a pixel layer. setUp creates a DRAROVEL_FileWMS
 * helper in wmsFile and configures it from a key=value parameter path or from a plain URL. It then
 * loads the capabilities and picks the image format, coordinate system, extent and sublayer tree.
 * DrawEx gathers the active sublayer names and styles, sizes and sends a GetMap request, decodes
 * the reply into a GIF, JPG or PNG layer kept in imageLayer, and draws it. GetBitmap, LocateEx and
 * Alive only pass calls on to that image. GetFeatureInfo and the legend methods send their own
 * requests through the same helper, so every member that reads wmsFile needs setUp to have run
 * first.
 */
namespace LorlaRel.RENNORIX
{
  using System ;
  using System.Drawing ;

  using LorlaRel.RENNORIX;

  using LorlaRel.RTL ;
  using System.Drawing.Imaging;

  /// <summary>
  ///   Support for WMS layers.
  /// </summary>
  public class DRAROVEL_LayerWMS : LorlaRel.RENNORIX.DRAROVEL_LayerPixel
  {
    #region structs

    /// <summary>
    ///   Internal for Layers parameters.
    /// </summary>
    internal struct T_LayersAndStyles
    {
      /// <summary>
      ///   String list for layers IDs.
      /// </summary>
      public LorlaRel.RTL.TStringList slays ;
      
      /// <summary>
      ///   String list for styles IDs.
      /// </summary>
      public LorlaRel.RTL.TStringList sstyles ;

    }

    #region meta

    /// <summary>
    ///   Metaobject implements MetaFactory artefacts
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
    {
      /// <summary>
      ///   Static instance of MetaObject.
      /// </summary>
      public static readonly DRAROVEL_LayerWMS.MetaClass Instance ;


      /// <summary>
      ///   Protected constructor; visibility may differ between ActiveX- and .dll-version.
      /// </summary>
      protected internal MetaClass()
      {
      }

      /// <summary>
      /// Runs once, before MetaClass is first used, and creates the single shared Instance that
      /// GetMetaClass returns.
      /// </summary>
      static MetaClass(
      )
      {
        Instance = new DRAROVEL_LayerWMS.MetaClass() ;

      }

      /// <summary>
      ///   Get Type of primary object, bypass any potential wrapper, in version
      ///   that doesn't support dynamic aspects of .NET.
      /// </summary>
      /// <returns>
      ///   Type of primary object instance.
      /// </returns>
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_LayerWMS) ;
      }

      /// <summary>
      ///   Create new DRAROVEL_MetaObject pointed to class constructor in version
      ///   that doesn't support dynamic aspects of .NET.
      /// </summary>
      /// <returns>
      ///   Meta struct with new object associated.
      /// </returns>
     public override object @new()
      {
        // Builds a layer with only the constructor defaults; no server contact happens until setUp
        // runs.
        return new DRAROVEL_LayerWMS() ;
      }

    }

    #endregion
    #endregion

    #region private

    #region fields

    #region fields variable lists

    /// <summary>
    /// Names of server layers to use. setUp may replace them with the helper's predefined layers
    /// and reads them to filter sublayers; GetFeatureInfo clears the list and refills it with the
    /// active sublayers.
    /// </summary>
    internal  LorlaRel.RTL.TStringList useLayers             ;
      
    /// <summary>
    /// Filled in setUp with server layer names. buildSubLayers also checks it to skip names it has
    /// already added, and DrawEx uses it as the request list when there is no sublayer tree.
    /// </summary>
    internal  LorlaRel.RTL.TStringList foundLayers           ;
    /// <summary>
    /// Copy of every SRS the server lists, taken near the end of setUp.
    /// </summary>
    internal  LorlaRel.RTL.TStringList foundSRS              ;
    /// <summary>
    /// Copy of the image formats the server lists, taken in setUp when the server reports any.
    /// </summary>
    internal  LorlaRel.RTL.TStringList foundImageFormats     ;
    #endregion    
      
    /// <summary>
    /// EPSG code; when greater than zero, setUp passes it to the helper as "EPSG:n" and skips the
    /// layer-CRS detection.
    /// </summary>
    internal  int              forcedSRS                     ;        
    /// <summary>
    /// Zero means DrawEx scales by the renderer's PPI, which leaves the request size unchanged.
    /// </summary>
    internal  int              ppi                           ;        
    internal  bool             ignoreInternalURI             ;        
    /// <summary>
    /// Copied to the helper in setUp, so later changes take effect only at the next setUp.
    /// </summary>
    internal  string           userAgent                     ;        
    /// <summary>
    /// When it comes from the parameter list, setUp adds a trailing '?' if it is missing; a proxy
    /// embedded in the service URL replaces it.
    /// </summary>
    internal  string           proxyUrl                      ;        
    internal  DRAROVEL_FileWMS     wmsFile                       ;        
    /// <summary>
    /// Response of the last GetMap; DrawEx frees its stream before it returns from the request
    /// block.
    /// </summary>
    internal  DRAROVEL_HttpResponse mapResponse                  ;
    /// <summary>
    /// Decoded image of the last successful GetMap. It is owned here, freed when replaced and again
    /// in doDestroy.
    /// </summary>
    internal  DRAROVEL_LayerPixel  imageLayer                    ;
    /// <summary>
    /// MIME type sent with GetMap and GetFeatureInfo, chosen in setUp from the server formats or
    /// the predefined format.
    /// </summary>
    internal  string           imageFormat                   ;        
    internal  string           infoText                      ;        
    internal  string           copyrightText                 ;        
    #region private-fields
    /// <summary>
    /// Service address after any proxy prefix has been split off; it is passed to the helper's
    /// Load.
    /// </summary>
    internal  string           serviceUrl                    ;       
    /// <summary>
    /// Built at the end of setUp; DrawEx adds the last request URL to it when it sets the file
    /// info.
    /// </summary>
    internal  string           serviceInfo                   ;        
    /// <summary>
    /// Set only from the parameter list, with a default of 40000; a plain URL path sets the
    /// helper's timeout to 40000 directly.
    /// </summary>
    internal  int              timeOut                       ;
    /// <summary>
    /// A value of -1 in either limit makes setUp take both tile limits from the server's reported
    /// maximum.
    /// </summary>
    internal  int              maxWidth                      ;        
    internal  int              maxHeight                     ;        
    /// <summary>
    /// Axis-order flags; setUp resolves them from the path, then metadata, then configuration, and
    /// passes them to the helper.
    /// </summary>
    internal  bool             axisOrderIgnored              ;
    internal  bool             axisOrderReversed             ;        
    #endregion private-fields
    #endregion
      
    #region properties

    /// <summary>
    /// Reads from the helper, so it needs setUp to have created wmsFile.
    /// </summary>
    internal  string fget_LastUrl(
    )                                                        
    {    
      return wmsFile.LastUrl    ;                               
    }

    internal  string fget_ServiceVersion(
    )
    {
      return wmsFile.ServiceVersion    ;
    }
    #endregion

    #region internal









    #region protected

    /// <inheritdoc/>
    protected internal override void fset_CS(
      LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _value
    )
    {
      // A null value is ignored. The same EPSG as the current CS returns at once, without touching
      // the helper, the CS or the extent.
      if ( _value != null ) {
        if ( _value.EPSG == CS.EPSG ) return ;

        // For service version "1.3.0" or later (by ordinal string comparison) with EPSG 4326, the
        // name is CRS:84; otherwise it is "EPSG:" plus the code, e.g. 2180 gives "EPSG:2180".
        string crs_name ;
        // WMS 1.3.0 returns longitude/latitude axis order for EPSG:4326. 
        // So use valid, and "non expandable" CRS:84, that way we should get longitude/latitude axis order everywhere all the time.
        // (source http://cite.opengeospatial.org/tsarchive?action=download&item_path=conformance-1.3/teamengine/src/test/resources/wms_130/SRS_axis_order_code_is_ig.xml)
        if (wmsFile != null && String.CompareOrdinal(wmsFile.ServiceVersion, "1.3.0") >=0 && _value.EPSG == 4326 ) crs_name = "CRS:84"; else
        crs_name = "EPSG:" + LorlaRel.RTL.__Global.IntToStr( _value.EPSG );
        // If the helper is missing or does not accept the name, the change is dropped and CS and
        // Extent keep their old values.
        if ( wmsFile != null && wmsFile.VerifySRS( crs_name ) )
        {
          // SelectedSRS is set before GetExtent so the new extent is taken for the newly selected
          // CRS.
          wmsFile.SelectedSRS = crs_name;
          base.fset_CS( _value );
          // Changing CRS usually changes also data extent, so get new one.
          Extent = wmsFile.GetExtent(wmsFile.SelectedSRS);
        }
      }
    }
    #endregion
    #region overridden




    protected internal override void setUp()
    {
      DRAROVEL_LayerWMS self = this;
      int i ;
      DRAROVEL_Tokenizer t ;
      string s     ;
      LorlaRel.RTL.TStringList lst  ;
      DRAROVEL_WMSLayer layer  ;  
      bool use_extent_from_service;
      DRAROVEL_LayerSublayerPixel sub ;

      // Frees any earlier helper, so a repeated setUp starts from fresh capabilities.
      wmsFile = freeObject( wmsFile ) ;
      if ( self.Viewer != null )
        wmsFile = new DRAROVEL_FileWMS( self.Viewer.Ref, this ) ;
      else
        wmsFile = new DRAROVEL_FileWMS( null, this );
      // Passes the layer's password handler on so the helper can ask for credentials.
      wmsFile.PasswordEvent = FOnPassword ;
      // setUp sets this to false when the extent comes from the first used layer's CRS bounding
      // box; that keeps the service-wide extent from replacing it later.
      use_extent_from_service = true ;

      try {
        // Local or embedded-SQL paths are read as key=value parameter lists; any other server path
        // is used directly as the service URL.
        if ( !__Global.IsServerPath( self.Path ) ||
             __Global.IsEmbeddedSQLPath( self.Path ) ) {
          lst = new LorlaRel.RTL.TStringList() ;
          try {
            __Global.ReadParamsFromPath( self.Path, lst ) ;
            // "Url" is the only required key; when it is empty, the exception below is caught by
            // the outer handler and rethrown as a layer-format error.
            serviceUrl = __Global.LstReadString (lst, "Url"         , "");
            // Name and Caption both come from the "Caption" key, each with its current value as
            // the default.
            self.Name = __Global.LstReadString( lst, "Caption", self.Name ) ;
            self.Caption = __Global.LstReadString( lst, "Caption", self.Caption ) ;
            infoText = __Global.LstReadString (lst, "Info"        , "");
            copyrightText = __Global.LstReadString (lst, "Copyright"   , "");
            userAgent = __Global.LstReadString (lst, "UserAgent"   , userAgent);
            proxyUrl = __Global.LstReadString (lst, "ProxyUrl"    , proxyUrl);
            if(!LorlaRel.RTL.__Global.IsStringEmpty(proxyUrl) && proxyUrl[(int)LorlaRel.RTL.__Global.StringLast(proxyUrl)] != '?')
              proxyUrl += "?";
            timeOut = __Global.LstReadInteger (lst, "TimeOut"     , 40000);
            maxWidth = __Global.LstReadInteger (lst, "MaxWidth"    , -1); 
            maxHeight = __Global.LstReadInteger (lst, "MaxHeight"   , -1); 

            // AxisOrder "NE" sets reversed to true, any other non-empty value sets it to false; an
            // explicit AxisOrderReversed key then wins.
            s = __Global.LstReadString(lst, "AxisOrder", "");
            if (!LorlaRel.RTL.__Global.IsStringEmpty(s))
              axisOrderReversed = (s == "NE");
            axisOrderReversed = __Global.LstReadBoolean(lst, "AxisOrderReversed", axisOrderReversed);
            axisOrderIgnored = __Global.LstReadBoolean(lst, "AxisOrderIgnored", axisOrderIgnored);
            // The default here is false, so on this path an IgnoreInternalURI value set before
            // setUp is replaced by the parameter or by false.
            ignoreInternalURI = __Global.LstReadBoolean (lst, "IgnoreInternalURI", false);
            if(LorlaRel.RTL.__Global.IsStringEmpty(serviceUrl))
              throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "Url=", 0);
          }
          finally
          {
            lst = freeObject( lst ) ;
          }
          // because Timeout is not part of url anymore
          wmsFile.TimeOut = timeOut;
        }
        else
        {
          // The whole path is the URL. The axis-order query parameters are removed from it and
          // applied; any missing one keeps its current value.
          serviceUrl = self.Path;
          wmsFile.TimeOut = 40000;

          // because those properties are not part of an url anymore
          axisOrderReversed = __Global.StrToBoolean(__Global.URLGetAndDeleteParameterValue(ref serviceUrl, "AxisOrderReversed"), axisOrderReversed);
          axisOrderIgnored = __Global.StrToBoolean(__Global.URLGetAndDeleteParameterValue(ref serviceUrl, "AxisOrderIgnored"), axisOrderIgnored);

        }

        i = LorlaRel.RTL.__Global.Pos("?http://", serviceUrl);
        if (i <= 0)
          i = LorlaRel.RTL.__Global.Pos("?https://", serviceUrl);
        if (i > 0) {
          proxyUrl = LorlaRel.RTL.__Global.Copy(serviceUrl, 0, i + 1);
          serviceUrl = LorlaRel.RTL.__Global.Copy(serviceUrl, (i + 1), 4096);
        }
        wmsFile.UserAgent = userAgent; 
        wmsFile.ProxyUrl = proxyUrl; 

        serviceUrl = __Global.URLFixed(serviceUrl);

        // Axis-order precedence: metadata AxisOrder, then configuration AxisOrder, then the
        // metadata and configuration booleans. Each later read takes the earlier value as its
        // default, so configuration overrides metadata, and metadata overrides path values.
        s = __Global.GisMetadataAsString("DRAROVEL_LayerWMS.AxisOrder", "");
        if (LorlaRel.RTL.__Global.IsStringEmpty(s))
          s = ReadConfigParam("AxisOrder");
        if (!LorlaRel.RTL.__Global.IsStringEmpty(s))
          axisOrderReversed = (s == "NE");
        axisOrderReversed = __Global.GisMetadataAsBoolean("DRAROVEL_LayerWMS.AxisOrderReversed", axisOrderReversed);
        axisOrderReversed = __Global.StrToBoolean(ReadConfigParam("AxisOrderReversed"), axisOrderReversed);
        axisOrderIgnored = __Global.GisMetadataAsBoolean("DRAROVEL_LayerWMS.AxisOrderIgnored", axisOrderIgnored);
        axisOrderIgnored = __Global.StrToBoolean(ReadConfigParam("AxisOrderIgnored"), axisOrderIgnored);
        wmsFile.AxisOrderReversed = axisOrderReversed;
        wmsFile.AxisOrderIgnored = axisOrderIgnored;

        wmsFile.IgnoreInternalURI = ignoreInternalURI;
        // Loads the capabilities. Any exception raised in this try block is rethrown as a
        // layer-format error with the original as inner exception.
        wmsFile.Load(serviceUrl, null);
      }
      catch(Exception ex){
        // Label for the error, in this order: an existing file path, then Name, then Caption, then
        // the class name.
        if (LorlaRel.RTL.__Global.FileExists(self.Path))
          s = self.Path;
        else if (!LorlaRel.RTL.__Global.IsStringEmpty(self.Name))
          s = self.Name;
        else if (!LorlaRel.RTL.__Global.IsStringEmpty(self.Caption))
          s = self.Caption;
        else
          s = __Global.GetClassName( this ) ;
        throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_LAYERBADFORMAT), s, 0, ex ) ;
      }

      // Takes the first listed format that decodes as GIF, JPEG, PNG or 24-bit PNG and normalizes
      // its MIME string. An unknown format is stored but the loop goes on, so when none is known
      // the last listed format stays.
      if (wmsFile.ImageFormats != null) {
        for(int x = 0 ; x <= wmsFile.ImageFormats.Count - 1; x++) {
          bool format_known = true ;
          switch (__Global.DecodeContentType(wmsFile.ImageFormats[x], false)) {
            case DRAROVEL_ContentType.Gif: imageFormat = "image/gif"; break;
            case DRAROVEL_ContentType.Jpg: imageFormat = "image/jpeg"; break;
            case DRAROVEL_ContentType.Png: imageFormat = "image/png"; break;
            case DRAROVEL_ContentType.Png24: imageFormat = "image/png; mode=24bit"; break;
            default: {
              imageFormat = wmsFile.ImageFormats[x];
              format_known = false ;
              break;
            }
          }
          if ( format_known ) break ;
        }
        foundImageFormats.Assign(wmsFile.ImageFormats);
      }
      // A predefined format from the helper replaces whatever the loop picked.
      if (!LorlaRel.RTL.__Global.IsStringEmpty(wmsFile.PredefinedFormat)) {
        switch (__Global.DecodeContentType(wmsFile.PredefinedFormat, false)) {
          case DRAROVEL_ContentType.Gif: imageFormat = "image/gif"; break;
          case DRAROVEL_ContentType.Jpg: imageFormat = "image/jpeg"; break;
          case DRAROVEL_ContentType.Png: imageFormat = "image/png"; break;
          case DRAROVEL_ContentType.Png24: imageFormat = "image/png; mode=24bit"; break;
          default: { imageFormat = wmsFile.PredefinedFormat; break; }
        }
      }

      // Predefined layers replace UseLayers only when there are any.
      if (wmsFile.PredefinedLayers.Count > 0)
        self.UseLayers.Assign( wmsFile.PredefinedLayers );

      // An error text the server gave while loading stops setup with a server error.
      if (!LorlaRel.RTL.__Global.IsStringEmpty(wmsFile.Error))
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR), wmsFile.Error, 0); 

      // Takes the bitmap size from the viewer canvas before base setup runs; without a viewer,
      // DrawEx fills it on the first draw.
      if (self.Viewer != null) {
        FBitWidth = self.Viewer.Ref.ViewerParent.ControlCanvasWidth();
        FBitHeight = self.Viewer.Ref.ViewerParent.ControlCanvasHeight();
      }
      try {
        // A base failure is rethrown as a server error that carries only the message, not the
        // original exception.
        base.setUp();
      }
      catch( Exception ex ) {
        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR), ex.Message, 0);
      }
      if (forcedSRS > 0)
        wmsFile.ForcedSRS = ("EPSG:" + LorlaRel.RTL.__Global.IntToStr(forcedSRS));

      // Reset to unknown. The blocks below fill it in, and the type test at the fallback block
      // shows whether any of them succeeded.
      FCS = __Global.CSUnknownCoordinateSystem ();
      // Without a forced SRS, the first line of the first used layer's CRS decides. "EPSG:2180"
      // split on ':' gives code 2180, the layer's CRSBBox becomes the extent, and the SRS is
      // selected. If the code cannot be parsed, FCS becomes 4326 and nothing else changes.
      if (LorlaRel.RTL.__Global.IsStringEmpty(wmsFile.ForcedSRS) && self.UseLayers.Count > 0) {
        if (self.Viewer != null)
          layer = wmsFile.FindLayer(self.UseLayers[0], self.Viewer.Ref.CS);
        else
          layer = wmsFile.FindLayer(self.UseLayers[0], null);

        if (layer != null)
          try {
            t = new DRAROVEL_Tokenizer();
            try {
              lst = new LorlaRel.RTL.TStringList();
              try {
                lst.Text = layer.CRS;
                if (lst.Count > 0)
                  t.Execute(lst[0], new char[] { ':' });
              }
              finally
              {
                lst = freeObject( lst ) ;
              }
              if (t.Result.Count > 1) {
                try {
                  FCS = DRAROVEL_CSFactory.ByEPSG(LorlaRel.RTL.__Global.StrToInt(t.Result[1]));
                  self.Extent = layer.CRSBBox;
                  use_extent_from_service = false;
                  wmsFile.SelectedSRS = ("EPSG:" + t.Result[1]);
                } catch (Exception) {
                  FCS = DRAROVEL_CSFactory.ByEPSG(4326);
                }
              }
            }
            finally
            {
              t = freeObject( t ) ;
            }
          }
          finally
          {
            // The layer returned by FindLayer is freed here after use.
            layer = freeObject( layer ) ;
          }
      }
      // Runs when no CS was chosen above: no used layers, a forced SRS, or no matching layer.
      if ( FCS is DRAROVEL_CSUnknownCoordinateSystem ) {
        t = new DRAROVEL_Tokenizer();
        try {
          // assumed that layer.CRSBBox are in EPSG:4326
          bool found = false;
          if (LorlaRel.RTL.__Global.IsStringEmpty(wmsFile.ForcedSRS)) {
            // CRS:84 should be supported by any WMS
            for (i = 0; i <= wmsFile.AllSRS.Count - 1; i++) {
              s = (string) wmsFile.AllSRS[i];
              if (s == "CRS:84") {
                FCS = DRAROVEL_CSFactory.ByEPSG(4326);
                wmsFile.SelectedSRS = s;
                wmsFile.AxisOrderIgnored = true;
                found = true;
              } else {
                t.Execute(s, new char[] { ':' });
              if (t.Result.Count > 1) {
                try {
                  FCS = DRAROVEL_CSFactory.ByEPSG(LorlaRel.RTL.__Global.StrToInt(t.Result[1]));
                  if (self.Viewer != null) {
                    if (FCS.EPSG == self.Viewer.Ref.CS.EPSG) {
                      found = true;
                      wmsFile.SelectedSRS = s;
                      break;
                    }
                  }
                }
                catch (Exception) {
                }
              }
            }
            }
          } else {
            // A forced CRS:84 is treated like EPSG 4326 with axis order ignored; other forced
            // names must split into prefix and code.
            if ( wmsFile.ForcedSRS == "CRS:84" ) {
              FCS = DRAROVEL_CSFactory.ByEPSG(4326);
              wmsFile.SelectedSRS = wmsFile.ForcedSRS;
              found = true;
              wmsFile.AxisOrderIgnored = true;
            } else {
              t.Execute(wmsFile.ForcedSRS, new char[] { ':' });
              if (t.Result.Count > 1) {
                try {
                  FCS = DRAROVEL_CSFactory.ByEPSG(LorlaRel.RTL.__Global.StrToInt(t.Result[1]));
                  found = true;
                  wmsFile.SelectedSRS = wmsFile.ForcedSRS;
                }
                catch (Exception) {
                }
              }
            }
          }
          // When nothing matched, the server's default SRS is used. If it has no ':' part, Abort
          // ends setUp after the finally block frees the tokenizer.
          if (!found) {
            t.Execute(wmsFile.DefaultSRS, new char[] { ':' });
            if (t.Result.Count > 1) {
              FCS = DRAROVEL_CSFactory.ByEPSG(LorlaRel.RTL.__Global.StrToInt(t.Result[1]));
              wmsFile.SelectedSRS = wmsFile.DefaultSRS;
            } else {
              LorlaRel.RTL.__Global.Abort();
            }
          }
        }
        finally
        {
          t = freeObject( t ) ;
        }
      }

      // Better to use extent from ldescribelayer
      // Some WMS might return different extent, than getcapabilities
      if (!LorlaRel.RTL.__Global.IsStringEmpty(wmsFile.SelectedSRS) && use_extent_from_service)
          self.Extent = wmsFile.GetExtent(wmsFile.SelectedSRS);

      // extent wide open
      if( __Global.GisIsNoWorld( self.Extent ) || (FCS is DRAROVEL_CSUnknownCoordinateSystem) ) {
        // For a no-world extent or a CS that is still unknown: version 1.3.0 or later selects the
        // default SRS, older versions select EPSG:4326. A still-empty server extent becomes the
        // whole world, -180,-90 to 180,90. FCS is set to 4326 in every case.
        if (String.CompareOrdinal(wmsFile.ServiceVersion, "1.3.0") >= 0)
        wmsFile.SelectedSRS = wmsFile.DefaultSRS;
        else
          wmsFile.SelectedSRS = "EPSG:" + LorlaRel.RTL.__Global.IntToStr(4326);
        self.Extent = wmsFile.GetExtent(wmsFile.SelectedSRS);
        if( __Global.GisIsNoWorld( self.Extent ) )
          self.Extent = __Global.GisExtent( -180,-90,180,90 );
        FCS = DRAROVEL_CSFactory.ByEPSG( 4326 ) ;
      }

      // Keeps a copy of all server SRS names for FoundSRS.
      foundSRS.Assign(wmsFile.AllSRS);

      if (self.SubLayers == null)
        self.SubLayers = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract>(false);

      // With UseLayers set, builds one flat level of sublayers for the server layers named there,
      // in server order, each with its server style. Every server layer name goes into foundLayers
      // either way.
      if (useLayers.Count > 0) {
        for (i = 0; i <= wmsFile.AllLayers.Count - 1; i++) {
          if (useLayers.IndexOf(wmsFile.AllLayers[i]) > -1) {
            sub = new DRAROVEL_LayerSublayerPixel();
            sub.Name = wmsFile.AllLayers[i];
            // AllLayersCaptions is indexed with the same i as AllLayers.
            sub.Caption = wmsFile.AllLayersCaptions[i];
            sub.Viewer = self.Viewer;
            sub.UseParentParams = false;
            sub.ParentLayer = this;
            layer = wmsFile.FindLayer(sub.Name, null);
            try {
              if (layer != null)
                sub.Params.Style = layer.Style;
            }
            finally
            {
              layer = freeObject( layer ) ;
            }
            self.SubLayers.Add(sub);
          }
          foundLayers.Add(wmsFile.AllLayers[i]);
        }
      } else {
        // Without UseLayers, the sublayer tree copies the server's layer hierarchy, and only the
        // server's default layer starts active.
        layer = wmsFile.GetLayers();
        try {
          buildSubLayers(this, layer);
        }
        finally
        {
          layer = freeObject( layer ) ;
        }
      }

      ReadConfig();

      // Legend images are fetched only for active sublayers that show a legend; a failed fetch
      // leaves the image null.
      for (i = 0; i <= self.SubLayers.Count - 1; i++) {
        sub = self.SubLayers[i] as DRAROVEL_LayerSublayerPixel;
        if (sub.Active && sub.Params.Pixel.ShowLegend)
          sub.Params.Pixel.LegendImage = loadLegendImage(sub.Name);
      }

      // Metadata can override the limits; if either limit is still -1, both come from the server.
      maxWidth = __Global.GisMetadataAsInteger("DRAROVEL_LayerWMS.MaxWidth" , maxWidth);
      maxHeight = __Global.GisMetadataAsInteger("DRAROVEL_LayerWMS.MaxHeight", maxHeight);
      if (maxWidth == -1 || maxHeight == -1)
        FMaxTileSize = LorlaRel.RTL.__Global.Point( wmsFile.MaxWidth, wmsFile.MaxHeight ) ;
      else
        FMaxTileSize = LorlaRel.RTL.__Global.Point( maxWidth, maxHeight ) ;

      serviceInfo = "OpenGIS Web Map Service (WMS)\r\n" + wmsFile.ServiceVersion ;
      if (!LorlaRel.RTL.__Global.IsStringEmpty(wmsFile.ServiceInfo))
        serviceInfo = serviceInfo + ("\r\n" + wmsFile.ServiceInfo)  ;
      if (!LorlaRel.RTL.__Global.IsStringEmpty(infoText))
        serviceInfo = serviceInfo + ("\n\r" + infoText)  ;
      if (!LorlaRel.RTL.__Global.IsStringEmpty(copyrightText))
        serviceInfo = serviceInfo + ("\n\r" + copyrightText)  ;
      FFileInfo = serviceInfo;
      FFileCopyright = copyrightText;

    }

    /// <inheritdoc/>
    protected internal override void doDestroy()
    {
      // Frees the decoded image, the last response stream, the lists and the helper before base
      // cleanup.
      imageLayer = freeObject( imageLayer ) ;
      mapResponse.Stream = freeObject( mapResponse.Stream ) ;
      useLayers = freeObject( useLayers ) ;
      foundLayers = freeObject( foundLayers ) ;
      foundImageFormats = freeObject( foundImageFormats ) ;
      foundSRS = freeObject( foundSRS ) ;
      wmsFile = freeObject( wmsFile ) ;

      base.doDestroy();
    }
    #endregion
    #region property






    /// <summary>
    /// Reads from the helper, so it needs setUp to have created wmsFile.
    /// </summary>
    protected internal long fget_TransmittedBytes(
    )                                                 
    {    
      return wmsFile.TransmittedBytes ;           
    }
    #endregion

    #endregion
    #endregion

    #region public

    #region constructors

    /// <summary>
    ///   Default constructor.
    /// </summary>
    public DRAROVEL_LayerWMS(
    )
    {
      {
        {
          FSubType |= 1 ;
          wmsFile = null ;              
          // These lists live until doDestroy. UseLayers can be filled before setUp to limit which
          // server layers become sublayers.
          useLayers = new LorlaRel.RTL.TStringList();
          foundLayers = new LorlaRel.RTL.TStringList();
          foundSRS = new LorlaRel.RTL.TStringList();
          foundImageFormats = new LorlaRel.RTL.TStringList();
          forcedSRS = 0;
          ppi = 0;
          // Default user agent; it reaches the helper only when setUp runs.
          userAgent = __Global.GetDefaultUserAgent("ttkWP");
          proxyUrl = "";
          ignoreInternalURI = false;
          maxWidth = -1;
          maxHeight = -1;
          axisOrderIgnored = false;
          axisOrderReversed = false;
        };
      }
    }
    #endregion

    #region methods

    #region overridden



    /// <inheritdoc from="DRAROVEL_LayerPixel"/>
    public override bool DrawEx(
      LorlaRel.RENNORIX.DRAROVEL_Extent _extent
    )                     
    {
      DRAROVEL_LayerWMS self = this ;
      T_LayersAndStyles vars ;

      bool     rDrawEx       = false ; 
      int      width         ;        
      int      height        ;        
      DRAROVEL_Extent visext     ;        
      DRAROVEL_Extent projected  ;
      DRAROVEL_Extent unprojected;
      DRAROVEL_Extent outext     ;
      DRAROVEL_Extent ext        ;
      LorlaRel.RTL.TStringList lst ;
      double   mag           ;        
      DRAROVEL_LayerPixel ipl    ;
      string   err           ;        
      double   scalex        ;        
      int      scaley        ;

      vars = new T_LayersAndStyles();
      err = null;

      // An invisible extent returns false before any request is made.
      rDrawEx = IsVisible(_extent);
      if ( !rDrawEx ) return rDrawEx ;

      // Both lists are freed in the finally block at the end.
      vars.slays   = new LorlaRel.RTL.TStringList() ;
      vars.sstyles = new LorlaRel.RTL.TStringList() ;
      try {
        ipl = null;

        // Subtraction hierarchy if layers and their styles were requested
        vars.slays.Assign( foundLayers );
        // With a sublayer tree, the request list holds only the active named sublayers; without
        // one, every found layer is requested.
        if (self.SubLayers != null) {
          vars.slays.Clear();
          collectLayersAndStyles(ref vars, self);
        }
        // With nothing active, the whole layer is switched off and the call counts as drawn.
        if ( vars.slays.Count <= 0 ) {
          self.Active = false ;
          rDrawEx = true ;
          return rDrawEx ;
        }
        rDrawEx = false ;

        // Covers a layer that was set up without a viewer; it needs one here.
        if (FBitWidth == 0 && FBitHeight == 0) {
          FBitWidth = self.Viewer.Ref.ViewerParent.ControlCanvasWidth();
          FBitHeight = self.Viewer.Ref.ViewerParent.ControlCanvasHeight();
        }

        width = self.Viewer.Ref.ViewerParent.ControlCanvasWidth();
        visext = self.Viewer.Ref.VisibleExtent;
        unprojected = UnprojectExtent( visext );
        projected = ProjectExtent( unprojected ) ;
        // Scales the canvas width by how much of the visible width survives the round trip through
        // the layer CS. For example, a 1000 px canvas, 200 visible units and 100 round-trip units
        // give 500 px. Zero is raised to 1 so the next division works.
        width = (int)LorlaRel.RTL.__Global.RoundS(width * ((projected.XMax - projected.XMin ) / (visext.XMax - visext.XMin)));
        if (width == 0)
          width = 1;
        
        // Layer-CS units per screen pixel; it turns the request extent into an image size.
        mag = ( unprojected.XMax - unprojected.XMin ) / width ;  
        // The request box rect is the visible extent clipped to the layer's projected extent,
        // unprojected, then clipped to the layer's own extent.
        ext = __Global.GisCommonExtent(self.Viewer.Ref.VisibleExtent, self.ProjectedExtent);
        outext = UnprojectExtent( visext );
        unprojected = UnprojectExtent( ext );
        DRAROVEL_Extent rect = __Global.GisCommonExtent( unprojected, self.Extent );
        if (( rect.XMax - rect.XMin > 0 ) && ( rect.YMax - rect.YMin > 0 )) {
          // For example, rect 50 units wide with mag 0.1 gives 500 px. An empty intersection gives
          // 0 x 0, so no request is made.
          width = (int)LorlaRel.RTL.__Global.RoundS((rect.XMax - rect.XMin) / mag);
          height = (int)LorlaRel.RTL.__Global.RoundS((rect.YMax - rect.YMin) / mag);
          // With PPI 0 the renderer PPI is used, so the ratio is 1. PPI 192 on a 96 PPI renderer
          // doubles 500 px to 1000 px, using integer division.
          scaley = PPI;
          if (scaley == 0)
            scaley = (Renderer as DRAROVEL_RendererAbstract).PPI;
          if (scaley > 0) {
            width = (width * scaley) / (Renderer as DRAROVEL_RendererAbstract).PPI;
            height = (height * scaley) / (Renderer as DRAROVEL_RendererAbstract).PPI;
          }
        } else {
          width = 0;
          height = 0;
        }
        // Shrinks both sides by one factor to keep the shape. For example, 4000 x 2000 with 2048 x
        // 2048 limits scales by 0.512 to 2048 x 1024.
        if (width > FMaxTileSize.X || height > FMaxTileSize.Y) {
          scalex = LorlaRel.RTL.__Global.Min((double) FMaxTileSize.X / (double) width, (double) FMaxTileSize.Y / (double) height);
          width = (int)LorlaRel.RTL.__Global.RoundS(scalex * width);
          height = (int)LorlaRel.RTL.__Global.RoundS(scalex * height);
        }
        // Requests smaller than 11 px on either side are skipped, and the earlier image, if any,
        // is drawn below.
        if (width > 10 && height > 10) {
          mapResponse = wmsFile.GetMap( rect, imageFormat, width, height, vars.slays,
                              vars.sstyles );
          if (mapResponse.Stream != null) {
            try {
              // Status 2 or 3 maps to timeout, 404 to wrong URL, 503 to server error and 401 to
              // authorization required; only other statuses are decoded.
              if ((mapResponse.Status == 2) ||
                (mapResponse.Status == 3))
                err = __Global._rsrc(__Global.GIS_RS_ERR_SERVER_TIMEOUT);
              else if (mapResponse.Status == 404)
                err = __Global._rsrc(__Global.GIS_RS_ERR_SERVER_WRONGURL);
              else if (mapResponse.Status == 503)
                err = __Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR);
              else if (mapResponse.Status == 401)
                err = __Global._rsrc(__Global.GIS_RS_ERR_SERVER_AUTHORIZATIONREQ);
              else
              {
              try {
                  // Only GIF, JPEG and PNG are decoded. Any other type aborts into the catch,
                  // which reads the body as text into the error, so a text reply from the server
                  // becomes the error message.
                  switch (__Global.DecodeContentType(mapResponse.ContentType, true)) {
                    case DRAROVEL_ContentType.Gif: ipl = new DRAROVEL_LayerGIF(); break;
                    case DRAROVEL_ContentType.Jpg: ipl = new DRAROVEL_LayerJPG(); break;
                    case DRAROVEL_ContentType.Png: ipl = new DRAROVEL_LayerPNG(); break;
                    default: { LorlaRel.RTL.__Global.Abort(); break; }
                  }
                  if (ipl != null) {
                    ipl.Renderer = self.Renderer;
                    ipl.Stream = mapResponse.Stream;
                    ipl.Open();
                    ipl.Viewer = self.Viewer;
                    ipl.Extent = rect ;
                    ipl.CS = self.CS;
                    ipl.RecalcProjectedExtent();
                  }

                  // The earlier image is replaced only after decoding succeeded.
                  imageLayer = freeObject( imageLayer ) ;
                  imageLayer = ipl;
                  imageLayer.AssignedParentLayerInternal(this) ;

                  err = "" ;
                } catch (Exception) {
                  ipl = freeObject( ipl ) ;
                  mapResponse.Stream.Position = 0;
                  lst = new LorlaRel.RTL.TStringList();
                  try {
                    lst.LoadFromStream(mapResponse.Stream);
                    err = LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR), lst.Text);
                  }
                  finally
                  {
                    lst = freeObject( lst ) ;
                  }
                }
              }
            }
            finally
            {
              mapResponse.Stream = freeObject( mapResponse.Stream ) ;
            }
          }
        }
        // Draws whatever image is held, so when this call made no request or decoding failed, the
        // image from an earlier draw is shown.
        if ( self.Active && ( imageLayer != null ) ) {
          imageLayer.Renderer = self.Renderer;
          FBandsCount = imageLayer.BandsCount ;

          imageLayer.Params.Assign( self.Params );
          imageLayer.Draw();
          rDrawEx = true ;
        }
        // File info shows the service info plus the URL of the last request.
        FFileInfo = serviceInfo + ("\r\nLastUrl:\r\n" + self.LastUrl);
        // Any error is thrown only after drawing and the file-info update; the lists are still
        // freed by the finally block.
        if (!LorlaRel.RTL.__Global.IsStringEmpty(err))
          throw new EGIS_Exception(err, self.Path, 0) ;
      }      
      finally
      {
        vars.slays   = freeObject( vars.slays   ) ;     
        vars.sstyles = freeObject( vars.sstyles ) ;     
      }
      return rDrawEx ;
    }




    /// <inheritdoc from="DRAROVEL_LayerPixel"/>
    public override void Alive(
    )                     
    {
      if (imageLayer != null)
        imageLayer.Alive();
    }

    /// <inheritdoc from="DRAROVEL_LayerPixel"/>
    public override bool GetBitmap(
      LorlaRel.RENNORIX.DRAROVEL_Extent _extent ,
      int[] _bitmap          ,        
      int _width           ,        
      int _height
    )                     
    {
      bool rGetBitmap = false ;

      // Returns false until a draw has stored an image.
      if (imageLayer != null) {
        FBandsCount = imageLayer.BandsCount ;

        rGetBitmap = imageLayer.GetBitmap( _extent, _bitmap, _width, _height );
      } else
        rGetBitmap = false;
      return rGetBitmap ;
    }


    /// <inheritdoc from="DRAROVEL_LayerPixel"/>
    public override bool LocateEx(
      DRAROVEL_Point _ptg        ,        
      ref DRAROVEL_Color _rgbMapped,        
      ref double[] _nativesVals,        
      ref bool   _transparency,        
      double _pixelsize
    )                     
    {
      bool rLocateEx = false ;

      if (imageLayer != null) {
        rLocateEx = imageLayer.LocateEx(_ptg, ref _rgbMapped, ref _nativesVals, ref _transparency, _pixelsize);
        // A zero in the last native value, the last band, marks the point as transparent.
        if (rLocateEx && _nativesVals != null) {
          if (_nativesVals[(int)LorlaRel.RTL.__Global.Length(_nativesVals)-1] == 0)
            _transparency = true;
        }
      } else
        rLocateEx = false;
      return rLocateEx ;
    }

    /// <summary>
    ///   Retrieve information for a given map location. It is possible to overload this method.
    /// </summary>
    /// <param name="_point">
    ///   map location
    /// </param>
    /// <returns>
    ///   Information about that location (HTML or XML formatted string) or empty string if no information available.
    /// </returns>
    public string GetFeatureInfo(
      DRAROVEL_Point _point
    )
    {
      DRAROVEL_LayerWMS self = this ;
      int width ;
      int height;
      DRAROVEL_Extent visext;
      DRAROVEL_Extent ext;
      double scaley ;
      DRAROVEL_HttpResponse resp = default(DRAROVEL_HttpResponse) ;
      System.Drawing.Point p ;
      byte[] buf = null ;
      int len ;
      string rGetFeatureInfo = null ;

      // Starts from the full canvas size, which is then reduced to the part of the screen the
      // layer covers.
      width = self.Viewer.Ref.ViewerParent.ControlCanvasWidth();
      height = self.Viewer.Ref.ViewerParent.ControlCanvasHeight();

      p = self.Viewer.Ref.MapToScreen( _point ) ;
      visext = self.ProjectedExtent;
      visext = __Global.GisCommonExtent(visext, self.Viewer.Ref.VisibleExtent);
      // Shifts the click point so it is relative to the top-left of the layer's visible area,
      // which matches pixel 0,0 of the requested image.
      System.Drawing.Point p2 = self.Viewer.Ref.MapToScreen( __Global.GisPoint(visext.XMin, visext.YMax) ) ;
      p.X = p.X - p2.X ;
      p.Y = p.Y - p2.Y ;
      visext = UnprojectExtent( self.Viewer.Ref.VisibleExtent );
      ext = __Global.GisCommonExtent(visext, self.Extent);
      if (( ext.XMax - ext.XMin > 0 ) && ( ext.YMax - ext.YMin > 0 )) {
        // Unlike DrawEx, each axis is scaled by the share of the visible extent that the layer
        // covers, and PPI is not applied.
        width = (int)LorlaRel.RTL.__Global.RoundS(width * (ext.XMax - ext.XMin) / (visext.XMax - visext.XMin));
        height = (int)LorlaRel.RTL.__Global.RoundS(height * (ext.YMax - ext.YMin) / (visext.YMax - visext.YMin));
      } else {
        width = 0;
        height = 0;
      }
      if (width > FMaxTileSize.X || height > FMaxTileSize.Y) {
        scaley = LorlaRel.RTL.__Global.Min((double) FMaxTileSize.X / (double) width, (double) FMaxTileSize.Y / (double) height);
        width = (int)LorlaRel.RTL.__Global.RoundS(scaley * width);
        height = (int)LorlaRel.RTL.__Global.RoundS(scaley * height);
      }
      // Below 11 px on either side, no request is sent and null is returned.
      if (width > 10 && height > 10) {
        if (self.SubLayers != null) {
          // Clears UseLayers and refills it with the active sublayers, so the property's contents
          // change after this call.
          useLayers.Clear();
          collectActiveLayers(this);
        }
        resp.Stream = null;
        try {
          resp = wmsFile.GetFeatureInfo( ext, imageFormat, width, height, useLayers,
                                      "", 1, p.X, p.Y );
          // Only status 200 yields text; an empty body gives "", and other statuses leave the
          // result null.
          if (resp.Status == 200) {
            len = (int)LorlaRel.RTL.TStreamExtender.Size(resp.Stream);
            System.Array.Resize<byte>(ref buf, len );
            if (LorlaRel.RTL.TStreamExtender.Size(resp.Stream) <= 0) {
              rGetFeatureInfo = "";
            }
            else {
              LorlaRel.RTL.TStreamExtender.Read(resp.Stream, (byte[])(buf), (int)(LorlaRel.RTL.TStreamExtender.Size(resp.Stream)));
              try {
                // If UTF-8 decoding throws, the bytes are read as ASCII instead.
                rGetFeatureInfo = System.Text.Encoding.UTF8.GetString(buf);
              } catch (Exception) {
                rGetFeatureInfo = System.Text.Encoding.ASCII.GetString(buf);
              }
            }
          }
        }
        finally
        {
          resp.Stream = freeObject( resp.Stream ) ;
        }
      }

      return rGetFeatureInfo;
    }

    /// <summary>
    ///   Attempt to recognize GIS layer before object will be created.
    /// </summary>
    /// <param name="_path">
    ///   path to be recognized
    /// </param>
    /// <param name="_new_path">
    ///   new path in case of virtual path
    /// </param>
    /// <returns>
    ///   true if path belong to this layer
    /// </returns>
    public override bool PreRecognize(
      string _path,
      ref string _new_path
    )
    {
      bool rPreRecognize ;

      // The base class must accept the path, and the path must also carry Storage=WMS or a SERVICE
      // query value equal to WMS in any letter case.
      rPreRecognize = base.PreRecognize(_path, ref _new_path) &&
        ((__Global.GetParamFromPath(_path, "Storage") == "WMS") ||
        (LorlaRel.RTL.__Global.UpperCase(__Global.URLGetParameterValue(_path, "SERVICE")) == "WMS")) ;

      return rPreRecognize ;
    }

    /// <summary>
    ///   Returns WMS server Legend image for the requested layer
    /// </summary>
    /// <param name="_layer">
    ///   layer name
    /// </param>
    /// <returns>
    ///   Bitmap or null if failed
    /// </returns>
    public DRAROVEL_Bitmap GetLegendImage(
      string _layer
    )
    {
      DRAROVEL_HttpResponse resp ;
      DRAROVEL_Bitmap rGetLegendImage = null;

      // Returns null unless the status is 200; unlike loadLegendImage, a failure while loading the
      // image is not caught here.
      resp = wmsFile.GetLegendImage(_layer);
      if (resp.Status == 200) {
      rGetLegendImage = new DRAROVEL_Bitmap();
        try {
          rGetLegendImage.LoadFromStream(resp.Stream);
        }
        finally
        {
          resp.Stream = freeObject( resp.Stream ) ;
        }
      }

      return rGetLegendImage;
    }

    #endregion

    #endregion

    #region properties

    /// <summary>
    ///   Client HTTP UserAgent. Useful for some services what requires
    ///   knowledge about client software.
    /// </summary>
    public string UserAgent {
      get {
        return userAgent ;
      }
      // setUp copies this to the helper, so a change applies from the next setUp.
      set {
        userAgent = value ;
      }
    }

    /// <summary>
    ///   Proxy url path in the form prefetched with value. Eg. http://server:port
    /// </summary>
    public string ProxyUrl {
      get {
        return proxyUrl ;
      }
      // setUp reads the ProxyUrl parameter with this value as the default; a proxy embedded in the
      // service URL overrides both.
      set {
        proxyUrl = value ;
      }
    }

    /// <summary>
    ///   url of the last request made.
    /// </summary>
    public string LastUrl {
      // Needs setUp to have created wmsFile.
      get {
        DRAROVEL_LayerWMS self = this;
        return self.fget_LastUrl();
      }
    }

    /// <summary>
    ///   User specified list of the Layers to use. If empty all layers from
    ///   WMS server will be used.
    /// </summary>
    public LorlaRel.RTL.TStringList UseLayers {
      // Returns the live list. setUp reads it to filter sublayers, and GetFeatureInfo clears and
      // refills it.
      get {
        return useLayers;
      }
    }

    /// <summary>
    ///   Forced SRS (EPSG code to use e.g. 27571);
    /// </summary>
    public int ForcedSRS {
      get {
        return forcedSRS ;
      }
      // Read only in setUp; a value of zero or less leaves the SRS to layer and server detection.
      set {
       forcedSRS = value;
      }
    }

    /// <summary>
    ///   Layers found on the WMS server.
    /// </summary>
    public LorlaRel.RTL.TStringList FoundLayers {
      get {
        return foundLayers;
      }
    }

    /// <summary>
    ///   SRS (EPSG) found in the WMS server for first found Layer.
    /// </summary>
    public LorlaRel.RTL.TStringList FoundSRS {
      get {
        return foundSRS;
      }
    }

    /// <summary>
    ///   Image Formats list found on WMS server.
    /// </summary>
    public LorlaRel.RTL.TStringList FoundImageFormats {
      get {
        return foundImageFormats;
      }
    }
















    /// <summary>
    ///   Number of transmitted bytes since the creation.
    /// </summary>
    public long TransmittedBytes {
      get {
        DRAROVEL_LayerWMS self = this ;
        return self.fget_TransmittedBytes();
      }
    }

    /// <summary>
    ///   Overrides the screen resolution (pixels per inch) obtained from the
    ///   system. If set to zero, the screen resolution would be used. Can be
    ///   used to obtain higher-resolution maps.
    /// </summary>
    public int PPI {
      get {
        return  ppi;
      }
      // Read on each DrawEx, so a change applies at the next draw.
      set {
       ppi = value;
      }
    }

    /// <summary>
    ///   Do not use Server's Internal URI in GeBitmap request. If True - UseUrl will be always used.
    /// </summary>
    public bool IgnoreInternalURI {
      get {
        return ignoreInternalURI;
      }
      // In the parameter-list path, setUp overwrites this with the IgnoreInternalURI parameter, or
      // with false when it is missing.
      set {
        ignoreInternalURI = value;
      }
    }

    /// <summary>
    ///   WMS server version.
    /// </summary>
    public string ServiceVerion {
      // Needs setUp to have created wmsFile.
      get {
        DRAROVEL_LayerWMS self = this ;
        return self.fget_ServiceVersion();
      }
    }
    #endregion

    #region meta

      /// <inheritdoc/>
      public override DRAROVEL_Layer.MetaClass GetMetaClass()
      {
        return DRAROVEL_LayerWMS.MetaClass.Instance ;
      }
    #endregion
    #endregion

    #region internal

    #region internal-fields
    #endregion
      
    #region internal-methods

    /// <summary>
    /// Callers write x = freeObject(x), so the variable holds whatever FreeObject leaves in the
    /// reference after freeing it.
    /// </summary>
    private static T freeObject<T>(
      T _obj
    ) where T : class
    {
      object obj = _obj ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      return obj as T ;
    }

    internal int posNoCase(
      string _s         ,        
      string _sub
    )                                             
    {    
      // Upper-cases both strings before the search, so the match ignores letter case.
      int rPosNoCase = LorlaRel.RTL.__Global.Pos( LorlaRel.RTL.__Global.UpperCase( _s ), LorlaRel.RTL.__Global.UpperCase( _sub ) );   
      return rPosNoCase;
    }








    internal DRAROVEL_Bitmap loadLegendImage(
      string _layer
    )                                       
    {
      DRAROVEL_HttpResponse resp ;
      DRAROVEL_Bitmap rLoadLegendImage = null;

      // All failures give null, and the response stream is freed whatever the status.
      resp = wmsFile.GetLegendImage(_layer);
      if (resp.Status == 200) {
        try {
          rLoadLegendImage = new DRAROVEL_Bitmap();
          try {
            rLoadLegendImage.LoadFromStream(resp.Stream);
          } catch (Exception) {
            rLoadLegendImage = freeObject( rLoadLegendImage ) ;
          }
        }
        finally
        {
          resp.Stream = freeObject( resp.Stream ) ;
        }
      } else
        resp.Stream = freeObject( resp.Stream ) ;
      return rLoadLegendImage;
    }

    internal void buildSubLayers(
      LorlaRel.RENNORIX.DRAROVEL_Layer _layer ,        
      DRAROVEL_WMSLayer _info
    )                                             
    {
      DRAROVEL_LayerWMS self = this ;
      DRAROVEL_LayerSublayerPixel sub ;
      int i ;
      DRAROVEL_WMSLayer layer ;

      // Walks the server hierarchy depth-first. A name already in foundLayers is skipped together
      // with its whole subtree, so each name appears only once in the tree.
      if (_info.SubLayers != null)                     
        for( i = 0 ; i <= _info.SubLayers.Count - 1 ; i++ ) {
          layer = _info.SubLayers[i] as DRAROVEL_WMSLayer;
          if (foundLayers.IndexOf(layer.Name) > -1) continue;
          sub = new DRAROVEL_LayerSublayerPixel();
          sub.Name = layer.Name;
          sub.Caption = layer.Title;
          sub.Viewer = self.Viewer;
          sub.UseParentParams = false;
          sub.ParentLayer = _layer;
          // Only the server's default layer starts active.
          sub.Active = (layer.Name == wmsFile.DefaultLayer);
          sub.Params.Style = layer.Style;
          // The parent's SubLayers list is created only when the first child is added.
          if (_layer.SubLayers == null)
            _layer.SubLayers = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract>(false);
          _layer.SubLayers.Add(sub);
          foundLayers.Add(layer.Name);
          buildSubLayers( sub, layer );
      }
    }

    internal static void collectLayersAndStyles(
      ref T_LayersAndStyles _vars,        
      LorlaRel.RENNORIX.DRAROVEL_Layer _layer
    )                                             
    {
      int i ;
      int j;
      DRAROVEL_Layer layer;

      // Depth-first over every child, active or not. Each active named child adds its name and
      // style. If the parent is active, the parent's name and the first entry equal to its style
      // are removed, so active children are requested in place of their parent.
      if (_layer.SubLayers != null)                     
        for( i = 0 ; i <= _layer.SubLayers.Count - 1  ; i++ ) {
          layer = _layer.SubLayers[i] as DRAROVEL_Layer ;
          if (layer.Active && (layer.Name != "")) {
            _vars.slays.Add(layer.Name);
            _vars.sstyles.Add(layer.Params.Style);
            if (_layer.Active) {
              j = _vars.slays.IndexOf(_layer.Name);
              if (j > -1)
                _vars.slays.Delete(j);
              j = _vars.sstyles.IndexOf(_layer.Params.Style);
              if (j > -1)
                _vars.sstyles.Delete(j);
            }
          }
          DRAROVEL_LayerWMS.collectLayersAndStyles( ref _vars, layer);
        }
    }

    internal void collectActiveLayers(
      LorlaRel.RENNORIX.DRAROVEL_Layer _layer
    )                                             
    {
      int i ;
      int j;
      DRAROVEL_Layer layer;

      // Same walk as collectLayersAndStyles, but it collects names only, into useLayers; an active
      // parent is replaced by its active children.
      if (_layer.SubLayers != null)                     
        for( i = 0 ; i <= _layer.SubLayers.Count - 1  ; i++ ) {
          layer = _layer.SubLayers[i] as DRAROVEL_Layer ;
          if (layer.Active && (layer.Name != "")) {
            useLayers.Add(layer.Name);
            if (_layer.Active) {
              j = useLayers.IndexOf(_layer.Name);
              if (j > -1)
                useLayers.Delete(j);
            }
          }
          collectActiveLayers( layer );
        }
      }
    #endregion
    #endregion
  }
}
