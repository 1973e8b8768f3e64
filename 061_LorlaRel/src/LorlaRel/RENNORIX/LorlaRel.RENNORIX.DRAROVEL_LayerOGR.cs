/*
 * Exposes vector data read and written through GDAL's OGR library as a layer. The native library
 * is loaded from DLLPath, or "gdal300.dll" when DLLPath is empty, before any data source is
 * opened. setUp opens the data source named by Path, by SQLPath or by a .ttkls/.ttklayer parameter
 * file, picks a layer, and copies its extent, fields and coordinate system into the base layer.
 * Cursors fetch features into the shared poFeature and poGeometry handles and turn each geometry's
 * WKB into reusable per-cursor shapes kept in cursorOgr; field reads and GetShape refetch the same
 * handle, so they all run under lockThread. ImportLayerEx writes another layer's shapes and fields
 * into a new OGR data source, choosing the driver by file extension.
 */
namespace LorlaRel.RENNORIX
{
  using System ;
  using System.IO ;
  using System.Drawing ;
  using System.Runtime.InteropServices ;
  using LorlaRel.RTL ;
  using LorlaRel.RENNORIX ;
  /// <summary>
  ///   Layer for OGR drivers.
  /// </summary>
  public class DRAROVEL_LayerOGR : DRAROVEL_LayerVector
  {
    #region consts & fields
    #pragma warning disable 1591
    /// <summary>
    /// Cached last uid. setUp sets it to -1, meaning not yet known, and GetLastUid fills it with a
    /// full scan the first time it is called.
    /// </summary>
    internal Int64 FLastUid;
    /// <summary>
    /// One entry per cursor index handed out by the base class; cursorOpen grows the array to fit
    /// and cursorClose trims unused entries from its end. Each entry holds the cursor's current
    /// shape plus five reusable shape objects, one per supported shape type.
    /// </summary>
    internal  T_cursorOgr[] cursorOgr = null;
    #pragma warning restore 1591

    /// <summary>
    ///   Handle to the DataSource.
    /// </summary>
    protected internal IntPtr hDS ;
    /// <summary>
    ///   Handle to the Driver.
    /// </summary>
    protected internal IntPtr pahDriver ;
    /// <summary>
    ///   Handle to the Layer.
    /// </summary>
    protected internal IntPtr poLayer ;
    /// <summary>
    ///   Handle to the Feature.
    /// </summary>
    protected internal IntPtr poFeature ;
    /// <summary>
    ///   Handle to the Layer's Geometry.
    /// </summary>
    protected internal IntPtr poGeometry ;
    /// <summary>
    ///   Handle to the Feature Definition.
    /// </summary>
    protected internal IntPtr poFeatureDef ;
    /// <summary>
    ///   Handle to the Field Definition.
    /// </summary>
    protected internal IntPtr poFieldDef ;
    /// <summary>
    ///   Provide field type from now OGR version.
    /// </summary>
    protected internal int poFieldType ;
    /// <summary>
    ///   Handle to the Layer's Spatial Reference.
    /// </summary>
    protected internal IntPtr poLayerSR ;
    /// <summary>
    ///    Path to OGR driver dynamic libray.
    /// </summary>
    protected internal String FDLLPath ;
    /// <summary>
    ///    Path to OGR SQL File.
    /// </summary>
    /// <remarks>
    ///   Used for version 10.0.7.
    /// </remarks>
    protected internal String FSQLPath ;
    #endregion consts & fields

    #region private

    /// <summary>
    /// Turns the WKB of poGeometry into the cursor's current shape for feature _uid. The bytes are
    /// copied into an array sized from V57 and parsed by the geometry factory. The parsed shape is
    /// then copied into the cursor's reusable shape of the same type and freed, and currShape
    /// points at the reusable object, so the shape a caller gets is overwritten by the next read on
    /// this cursor.
    /// </summary>
    internal void readShape( Int64 _uid, Int32 _cursor ) {
          {
                    #region ctrl
        DRAROVEL_LayerOGR self = this ;
        Byte[] buf ;
        Int32 size ;
                object wkb;
                object obj;
               
        if ( poGeometry != ( IntPtr )0 ){
          size = __Global.V57(poGeometry);
          wkb = LorlaRel.RTL.__Global.VarArrayCreate(new int[] { 0, size }, LorlaRel.RTL.__Global.varByte);
          buf = wkb as byte[];
          try {
          __Global.n5D(poGeometry,1,buf);
          try {
          // Any exception from the factory is swallowed, and the feature is treated as having no
          // shape.
          cursorOgr[_cursor].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB(wkb,null,null,false,0,null) ;
          }
          catch
          {
            cursorOgr[_cursor].currShape = null ;
          }
          }
          finally { }
        }
        // With no usable shape the method ends with currShape null; cursorNext then tries the base
        // cursor, and GetShape returns null.
        if ( cursorOgr[_cursor].currShape == null )
        {
          return ;
        }
        switch ( cursorOgr[_cursor].currShape.ShapeType )
        {
          case  DRAROVEL_ShapeType.Point :
            // Recreate copies the parsed shape into the cursor's long-lived point, passing _uid
            // and this layer. Only after the copy is the parsed object freed; the value FreeObject
            // leaves in obj is written back and then replaced by the reusable point.
            cursorOgr[_cursor].currPoint.Recreate( cursorOgr[_cursor].currShape, null, false, _uid, this );
       obj = cursorOgr[_cursor].currShape;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       cursorOgr[_cursor].currShape = (DRAROVEL_Shape)obj;
            cursorOgr[_cursor].currShape = cursorOgr[_cursor].currPoint ;
          break ;
          case  DRAROVEL_ShapeType.MultiPoint :
            cursorOgr[_cursor].currMultipoint.Recreate( cursorOgr[_cursor].currShape, null, false, _uid, this );
       obj = cursorOgr[_cursor].currShape;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       cursorOgr[_cursor].currShape = (DRAROVEL_Shape)obj;
            cursorOgr[_cursor].currShape = cursorOgr[_cursor].currMultipoint ;
          break ;
          case  DRAROVEL_ShapeType.Arc :
            cursorOgr[_cursor].currArc.Recreate( cursorOgr[_cursor].currShape, null, false, _uid, this );
       obj = cursorOgr[_cursor].currShape;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       cursorOgr[_cursor].currShape = (DRAROVEL_Shape)obj;
            cursorOgr[_cursor].currShape = cursorOgr[_cursor].currArc ;
          break ;
          case  DRAROVEL_ShapeType.Polygon :
            cursorOgr[_cursor].currPolygon.Recreate( cursorOgr[_cursor].currShape, null, false, _uid, this );
       obj = cursorOgr[_cursor].currShape;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       cursorOgr[_cursor].currShape = (DRAROVEL_Shape)obj;
            cursorOgr[_cursor].currShape = cursorOgr[_cursor].currPolygon ;
          break ;
          case  DRAROVEL_ShapeType.Complex :
            // Complex shapes take an extra dimension argument, passed here as
            // DRAROVEL_DimensionType.Unknown.
            cursorOgr[_cursor].currComplex.Recreate( cursorOgr[_cursor].currShape, null, false, _uid, this, DRAROVEL_DimensionType.Unknown );
       obj = cursorOgr[_cursor].currShape;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       cursorOgr[_cursor].currShape = (DRAROVEL_Shape)obj;
            cursorOgr[_cursor].currShape = cursorOgr[_cursor].currComplex ;
          break ;
          // Any other shape type yields no current shape.
          default:
            cursorOgr[_cursor].currShape = null ;
          break ;
        }
        // Every shape read from the data source, whatever its type, goes through getEdited and is
        // replaced by its result before callers see it.
        cursorOgr[_cursor].currShape = self.getEdited( cursorOgr[_cursor].currShape ) ;
        #endregion ctrl
      }
    }

    /// <summary>
    /// Maps a file extension to an OGR driver name for ImportLayerEx. The extension is upper-cased
    /// first, so ".shp" and ".Shp" both give "ESRI Shapefile". Both .TAB and .MIF give "MapInfo
    /// File". An extension not in the list returns the empty string, and the driver lookup in
    /// ImportLayerEx decides what that means.
    /// </summary>
    internal String driverNameFromExt( String _ext ) {
          
          {
                    #region ctrl
        String ext ;
        String driver = "";
        ext = LorlaRel.RTL.__Global.UpperCase(_ext) ;
        if ( ( ext == ".AVCBin") ) {
          driver = "AVCBin" ;
        } else if ( ( ext == ".E00") ) {
          driver = "AVCE00" ;
        } else if ( ( ext == ".BNA") ) {
          driver = "BNA" ;
        } else if ( ( ext == ".CSV") ) {
          driver = "CSV" ;
        } else if ( ( ext == ".MDB") ) {
          driver = "PGeo" ;
        } else if ( ( ext == ".SHP") ) {
          driver = "ESRI Shapefile" ;
        } else if ( ( ext == ".FDD") ) {
          driver = "FMEObjects Gateway" ;
        } else if ( ( ext == ".GEOJSON") ) {
          driver = "GeoJSON" ;
        } else if ( ( ext == ".GML") ) {
          driver = "GML" ;
        } else if ( ( ext == ".GMT") ) {
          driver = "GMT" ;
        } else if ( ( ext == ".GPX") ) {
          driver = "GPX" ;
        } else if ( ( ext == ".ILI") ) {
          driver = "Interlis 1" ;
        } else if ( ( ext == ".KML") ) {
          driver = "KML" ;
        } else if ( ( ext == ".TAB") ) {
          driver = "MapInfo File" ;
        } else if ( ( ext == ".MIF") ) {
          driver = "MapInfo File" ;
        } else if ( ( ext == ".DGN") ) {
          driver = "DGN" ;
        } else if ( ( ext == ".000") ) {
          driver = "S57" ;
        } else if ( ( ext == ".DDF") ) {
          driver = "SDTS" ;
        } else if ( ( ext == ".SQLITE") ) {
          driver = "SQLite" ;
        } else if ( ( ext == ".VRT") ) {
          driver = "VRT" ;
        } else if ( ( ext == ".GXT") ) {
          driver = "Geoconcept" ;
        } else if ( ( ext == ".DAT") ) {
          driver = "XPlane" ;
        } else if ( ( ext == ".DXF") ) {
          driver = "DXF" ;
        } else if ( ( ext == ".GPKG") ) {
          driver = "GPKG" ;
        } else if ( ( ext == ".VFK") ) {
          driver = "VFK" ;
        } else if ( ( ext == ".PBF") ) {
          driver = "PBF" ;
        } else if ( ( ext == ".SUA") ) {
          driver = "SUA" ;
        } else if ( ( ext == ".HTF") ) {
          driver = "HTF" ;
        } else if ( ( ext == ".SVG") ) {
          driver = "SVG" ;
        } else if ( ( ext == ".PDF") ) {
          driver = "PDF" ;
        }
        return driver ;
        #endregion ctrl
      }
    }

    // Converts DRAROVEL_ShapeType
    // enum to the OGR driver int type value.

    internal int shapeTypeToOgr( DRAROVEL_ShapeType _type ) {
          
          {
                    #region ctrl
        Int32 ogrType ;
        // Codes follow OGR's geometry type numbering: 1 point, 2 line string, 3 polygon, 4
        // multipoint, 7 geometry collection. ImportLayerEx passes the result when it creates the
        // target layer, so a Complex layer is created as a collection layer.
        switch ( _type )
        {
          case  DRAROVEL_ShapeType.Point :
              {
                ogrType = 1 ;
              }
          break ;
          case  DRAROVEL_ShapeType.MultiPoint :
              {
                ogrType = 4 ;
              }
          break ;
          case  DRAROVEL_ShapeType.Arc :
              {
                ogrType = 2 ;
              }
          break ;
          case  DRAROVEL_ShapeType.Polygon :
              {
                ogrType = 3 ;
              }
          break ;
          case  DRAROVEL_ShapeType.Complex :
              {
                ogrType = 7 ;
              }
          break ;
          // Unknown, and any enum value not listed, both give 0, OGR's code for an unspecified
          // geometry type.
          case  DRAROVEL_ShapeType.Unknown :
              {
                ogrType = 0 ;
              }
          break ;
          default:
              {
                ogrType = 0 ;
              }
          break ;
        }
        return ogrType ;
        #endregion ctrl
      }
    }

    // Converts the OGR driver
    // int type value to the
    // DRAROVEL_ShapeType enum.

    internal DRAROVEL_ShapeType ogrToShapeType( int _type ) {
          
          {
                    #region ctrl
        DRAROVEL_ShapeType shpType ;
        // Inverse of shapeTypeToOgr for the five codes 1, 2, 3, 4 and 7. Any other code, 0
        // included, comes back as Unknown; GetAvailableLayers uses this to report each layer's
        // geometry type.
        switch ( _type )
        {
          case  1 :
            shpType = DRAROVEL_ShapeType.Point ;
          break ;
          case  4 :
            shpType = DRAROVEL_ShapeType.MultiPoint ;
          break ;
          case  2 :
            shpType = DRAROVEL_ShapeType.Arc ;
          break ;
          case  3 :
            shpType = DRAROVEL_ShapeType.Polygon ;
          break ;
          case  7 :
            shpType = DRAROVEL_ShapeType.Complex ;
          break ;
          default:
            shpType = DRAROVEL_ShapeType.Unknown ;
          break ;
        }
        return shpType ;
        #endregion ctrl
      }
    }

    // Reads provided SQL path (relative included)
    // and provides params set. Used for version 10.0.7 and greater.

    internal void readSqlParams(String _path, TStrings _params ) {
           {
        // Params are read first, then the whole text goes through TemplateProducer with
        // passwordEvent as the token callback. Tokens are therefore already replaced by what
        // passwordEvent returns when callers read values such as "Path" and "Layer".
        __Global.ReadSQLParamsFromPath( _path, _params ) ;
        _params.Text = __Global.TemplateProducer( _params.Text, null, passwordEvent, false ) ;
        }
      }

    /// <summary>
    /// Answers a template token for readSqlParams. The global password list is checked first, keyed
    /// by this layer's Name and the token. When that gives nothing, FOnPassword is asked, or the
    /// token itself is used when there is no handler. The answer is stored, so later calls for the
    /// same layer and token skip the handler.
    /// </summary>
    internal String passwordEvent( String _token ) {
          
          {
                    #region ctrl
        DRAROVEL_LayerOGR self = this ;
        String pass = __Global.GisPasswordList().Get( self.Name, _token ) ;
        if ( LorlaRel.RTL.__Global.IsStringEmpty( pass ) ) {
          if( FOnPassword != null )
            pass = FOnPassword( this, new DRAROVEL_TemplateProducerEventArgs( _token ) ) ;
          else
            pass = _token ;
          __Global.GisPasswordList().Add( self.Name, _token, pass ) ;
        }
        return pass ;
        #endregion ctrl
      }
    }

    // Returns last error message.

    internal String lastErrorMessage(){
        String result;
        // An IntPtr.Size of 8 means a 64-bit process. Ipn is called there and Mpw otherwise, and
        // the pointer returned is read as a UTF-8 string.
        if (System.IntPtr.Size == 8) {
          result = __Global.PtrToUtf8String(__Global.Ipn());
        } else {
          result = __Global.PtrToUtf8String(__Global.Mpw());
        }
        return result;
      }
    #endregion private

         #region DRAROVEL_LayerVector
    /// <inheritdoc/>
    protected internal override void fset_UseRTree( Boolean _value ) {
      }

    #endregion DRAROVEL_LayerVector

    #region DRAROVEL_LayerAbstract

    /// <inheritdoc/>
    protected internal override object getFieldInternal( Int64 _uid, String _name, Int32 _cursor ) {
          
          {
                    #region ctrl
      // Reads field _name of feature _uid. The feature handle is shared with the cursors and
      // GetShape, so the lock is held throughout, and the handle is replaced only when it doesn't
      // already hold this uid.
      DRAROVEL_LayerOGR self = this ;
        self. lockThread() ;
        Int32 fldIdx, fld ;
        DRAROVEL_FieldInfo info ;
        String str ;
        DateTime dt ;
        object val = default(object);
        try {

          // A uid is one more than the value w53 reports for a feature, and J5F is called with
          // _uid-1, so uid 1 is the feature that reports 0. The old handle goes to EpO before it
          // is replaced; if J5F returns zero, the field reads as Unassigned.
          if( !( (  poFeature != ( IntPtr )0 ) &&
               ( _uid == ( __Global.w53(poFeature) + 1 ) ) ) ) {
            __Global.EpO(poFeature);
            poFeature = __Global.J5F(poLayer,_uid-1);
          }


          if ( poFeature != ( IntPtr )0 )
          {
            try
            {
              // fldIdx is the name's position in the native feature, while fld is the layer's own
              // field number. FieldInfo(fld) supplies the type that picks the reader below.
              fldIdx = __Global.q5s(poFeature,__Global.jp9(_name));
              fld = FindFieldInternal( _name ) ;
              info = FieldInfo( fld ) ;
              switch ( ( int )( info.FieldType ) )
              {
                case  ( int )DRAROVEL_FieldType.String :
                  val = __Global.PtrToUtf8String(__Global.E5g(poFeature,fldIdx));
                break ;
                case  ( int )DRAROVEL_FieldType.Number :
                  // Number fields with no decimals are read through y50; those with decimals go
                  // through f5U, the same reader Float uses.
                  if ( info.Decimal == 0 )
                  {
                    val = __Global.y50(poFeature,fldIdx);
                  }
                  else
                  {
                    val = __Global.f5U(poFeature,fldIdx);
                  }
                break ;
                case  ( int )DRAROVEL_FieldType.Float :
                  val = __Global.f5U(poFeature,fldIdx);
                break ;
                // Boolean values come back as the field's raw text, not as a bool.
                case  ( int )DRAROVEL_FieldType.Boolean :
                  val = __Global.PtrToUtf8String(__Global.E5g(poFeature,fldIdx));
                break ;
                case  ( int )DRAROVEL_FieldType.Date :
                  // Date text is parsed with DateTime.TryParse in the current culture. Text that
                  // fails to parse leaves val null, while empty text gives Unassigned. Field types
                  // not handled by the switch also leave val null.
                  str = __Global.PtrToUtf8String(__Global.E5g(poFeature,fldIdx));
                  if ( !LorlaRel.RTL.__Global.IsStringEmpty( str ) )
                  {
                    if ( System.DateTime.TryParse( str, out dt ) ) {
                      val = dt ;
                    }
                  }
                  else
                  {
                    val = LorlaRel.RTL.__Global.Unassigned() ;
                  }
                break ;
              }
            }
            finally { }
          }
          else
          {
            val = LorlaRel.RTL.__Global.Unassigned() ;
          }
        } finally {self. unlockThread() ;
        } {
        return val ;
        }
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    protected internal override object getBindedFieldInternal( object _shape, Int32 _field,  Int32 _cursor ) {

          // Same lookup as getFieldInternal, but the uid comes from _shape and the field from its
          // index _field. A null or non-shape argument gives Unassigned without touching the
          // feature handle.
          object val = default(object);
          
          {
                    #region ctrl
       DRAROVEL_LayerOGR self = this;
          self.lockThread();
          try
          {
              DRAROVEL_Shape shpl = (_shape as DRAROVEL_Shape);
              if (shpl == null)
              {
                  val = LorlaRel.RTL.__Global.Unassigned();
                  // Returning inside the try still runs the finally, so the lock is released on
                  // this path as well.
                  return val;
              }
              if (!((poFeature != (IntPtr)0) &&
                  (shpl.Uid == (__Global.w53(poFeature) + 1))))
              {
                  __Global.EpO(poFeature);
                  poFeature = __Global.J5F(poLayer, shpl.Uid - 1);
              }

              if (poFeature != (IntPtr)0)
              {
                  try
                  {
                      DRAROVEL_FieldInfo info;
                      Int32 fldIdx;
                      info = FieldInfo(_field);

                      // The native index is looked up by the Name that FieldInfo holds for _field.
                      fldIdx = __Global.q5s(poFeature, __Global.jp9(info.Name));

                      switch (((int)(info.FieldType)))
                      {
                          case (int)DRAROVEL_FieldType.String:
                              val = __Global.PtrToUtf8String(__Global.E5g(poFeature, fldIdx));
                              break;
                          case (int)DRAROVEL_FieldType.Number:
                              if (info.Decimal == 0)
                              {
                                  val = __Global.y50(poFeature, fldIdx);
                              }
                              else
                              {
                                  val = __Global.f5U(poFeature, fldIdx);
                              }
                              break;
                          case (int)DRAROVEL_FieldType.Float:
                              val = __Global.f5U(poFeature, fldIdx);
                              break;
                          case (int)DRAROVEL_FieldType.Boolean:
                              val = __Global.PtrToUtf8String(__Global.E5g(poFeature, fldIdx));
                              break;
                          case (int)DRAROVEL_FieldType.Date:
                              // Unlike getFieldInternal, empty text is not mapped to Unassigned
                              // here; the string goes to StrToDateTime as is.
                              val = LorlaRel.RTL.__Global.StrToDateTime(__Global.PtrToUtf8String(__Global.E5g(poFeature, fldIdx)));
                              break;
                      }
                  }
                  finally
                  { }
              }
              else
              {
                  val = LorlaRel.RTL.__Global.Unassigned();
              }
          }
          finally
          {
              self.unlockThread();
          }
          return val;
        #endregion ctrl
        }
      }

    /// <inheritdoc/>
    protected internal override void setUp(){
          {
                    #region ctrl
        // Opens the data source and reads the layer's metadata after the base setup has run. The
        // library is loaded and v5a called before Q5m opens anything. The extent, fields and
        // coordinate system are all read from poLayer, so they come after the layer is chosen.
        DRAROVEL_LayerOGR self = this ;
     Internal.OgrEnvelope ext ;
        Int32 idx, count ;
        String fldName ;
        Int32 width, decimals, last ;
        String wkt ;
        byte[] buf = null;
        IntPtr wktPtr;
        String path, layerName ;
        TStringList lst ;
        wktPtr = default(IntPtr);
        wktPtr = System.IntPtr.Zero ;
        base.setUp() ;
        // An empty DLLPath falls back to "gdal300.dll". PreRecognize, ImportLayerEx and
        // GetAvailableLayers apply the same default.
        if ( LorlaRel.RTL.__Global.IsStringEmpty( FDLLPath ) ) {
          FDLLPath = "gdal300.dll" ;
        }
        // -1 marks the last uid as unknown, so the next GetLastUid rescans.
        FLastUid = -1;
        // If the library can't be loaded, setup stops with a file-mapping error that names the
        // library path.
        if ( !__Global.epM(FDLLPath) )
        {
          throw new EGIS_Exception(LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_ERR_FILEMAPPING), new object[]{ FDLLPath, 0 }), self .Path, 0);
        }
        try {
          __Global.v5a();
          // A .ttkls or .ttklayer file, matched case-insensitively, is a parameter file. Its
          // "Path" value, resolved against the parameter file's directory, names the data source,
          // and its "Layer" value picks the layer.
          if ( ( LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(self.Path), ".ttkls") == 0 ) || ( LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(self.Path), ".ttklayer") == 0 ) ) {
            lst = new TStringList() ;
            try {
            self.readSqlParams( self.Path, lst ) ;
            path = lst.get_Values( "Path" ) ;
            layerName = lst.get_Values( "Layer" ) ;
            path = __Global.GetPathAbsolute(__Global.GetFileDir(self.Path), path);
            hDS = __Global.Q5m(__Global.jp9(path),0,ref pahDriver);
          }
            finally { object fx = lst; LorlaRel.RTL.__Global.FreeObject(ref fx); lst = (TStringList)fx; }
          }
          else {
            // Without a parameter file there is no layer name, so the first layer is used. A
            // non-empty SQLPath is opened in place of Path.
            layerName = "" ;
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( FSQLPath ) ) {
              hDS = __Global.Q5m(__Global.jp9(FSQLPath),0,ref pahDriver);
            }
            else {
              hDS = __Global.Q5m(__Global.jp9(self.Path),0,ref pahDriver);
            }
          }
          // A zero handle means the open failed, and the library's last error text is appended to
          // the message.
          if ( hDS == ( IntPtr )0 )
          {
            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD) + "\r\n" + LorlaRel.RTL.__Global.Format("%s",new object[]{self.lastErrorMessage()}), self .Path, 0);
          }
          // A named layer that isn't found falls back to layer 0 and leaves Name unchanged; only a
          // found layer renames this layer.
          if ( !LorlaRel.RTL.__Global.IsStringEmpty( layerName ) )
          {
            poLayer = __Global.Y5i(hDS,__Global.jp9(layerName));
            if ( poLayer == ( IntPtr )0 )
            {
              poLayer = __Global.L5B(hDS,0);
            }
            else
            {
              self.Name = layerName;
            }
          }
          else
          {
            poLayer = __Global.L5B(hDS,0);
          }
        }
        catch
        {
          // Any exception in the block, including the EGIS_Exception thrown above, is rethrown as
          // a file-read error carrying the last library error; the caught exception itself is not
          // passed on.
          throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD) + "\r\n" + LorlaRel.RTL.__Global.Format("%s",new object[]{self.lastErrorMessage()}), self.Path, 0);
        }
        // The envelope is fetched into a byte buffer the size of Internal.OgrEnvelope, and four
        // doubles are taken from offsets 0, 8, 16 and 24. GisExtent receives them in the order 0,
        // 16, 8, 24, so the buffer's second and third values swap places. If I52 returns non-zero,
        // Extent keeps the value base setup gave it.
        last = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Internal.OgrEnvelope));
        System.Array.Resize<Byte>(ref buf, last) ;
        if (__Global.I52(poLayer,System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement<byte>(buf,0),1) == 0 )
        {
          ext.bphB = System.BitConverter.ToDouble(buf,0);
          ext.ephi = System.BitConverter.ToDouble(buf,8);
          ext.Pphe = System.BitConverter.ToDouble(buf,16);
          ext.PphQ = System.BitConverter.ToDouble(buf,24);
          self.Extent = __Global.GisExtent(ext.bphB,ext.Pphe,ext.ephi,ext.PphQ);
        }
        // Each field definition, for indexes 0 to count-1, may become a layer field. When count is
        // 0, last is -1, so idx <= last fails and the loop is skipped.
        poFeatureDef = __Global.u5e(poLayer);
        if ( poFeatureDef != ( IntPtr )0 ){
          count = __Global.F5K(poFeatureDef);
          last = (count) - 1 ;
          idx = 0 ;
          if ( idx <= last )
          {
            // last is raised to count, so the do-while stops when idx reaches count; with three
            // fields idx runs 0, 1, 2.
            last++ ;
            do {
              poFieldDef = __Global.M5z(poFeatureDef,idx);
              if ( poFieldDef != ( IntPtr )0 ){
                fldName = __Global.PtrToUtf8String(__Global.spb(poFieldDef));
                poFieldType = (int)__Global.up5(poFieldDef);
                width = (int)__Global.upp(poFieldDef);
                decimals = (int)__Global.XpV(poFieldDef);
                // A name already in the field list is skipped, so duplicate names keep whichever
                // field was added first.
                if ( FindField( fldName ) != -1 )
                {
                }
                else {
                // Date, time and datetime map to Date with no decimals; integer and 64-bit integer
                // map to Number; real maps to Float; string and wide string map to String. A
                // native type with no case here adds no field. Field reads look fields up by name,
                // so layer field numbers need not match native indexes.
                switch ( poFieldType )
                {
                  case  ( int )FieldType.OFTDateTime :
                  case  ( int )FieldType.OFTTime :
                  case  ( int )FieldType.OFTDate :
                  {
                    AddFieldInternal( fldName, DRAROVEL_FieldType.Date, width, 0 );
                    break ;
                  }
                  case  ( int )FieldType.OFTInteger :
                  case  ( int )FieldType.OFTInteger64 :
                  {
                    // A width of 0 becomes 10 for numeric fields and 255 for strings; for example,
                    // an integer field reported as width 0, decimals 0 becomes Number(10, 0).
                    if ( width == 0 )
                    {
                      width = 10 ;
                    }
                    AddFieldInternal( fldName, DRAROVEL_FieldType.Number, width, decimals );
                    break ;
                  }
                  case  ( int )FieldType.OFTReal :
                  {
                    if ( width == 0 )
                    {
                      width = 10 ;
                    }
                    AddFieldInternal( fldName, DRAROVEL_FieldType.Float, width, decimals );
                    break ;
                  }
                  case  ( int )FieldType.OFTString :
                  case  ( int )FieldType.OFTWideString :
                  {
                    if ( width == 0 )
                    {
                      width = 255 ;
                    }
                    AddFieldInternal( fldName, DRAROVEL_FieldType.String, width, 0 );
                    break ;
                  }
                }
              }}
              idx++ ;
            }
            while ( idx != last );}
        }
        // The layer's spatial reference, when present, is written to wktPtr (fpt in 64-bit
        // processes, tpP otherwise) and set as the coordinate system. Without one, CS stays as the
        // base setup left it.
        poLayerSR = __Global.Rpq(poLayer);
        if ( poLayerSR != ( IntPtr )0 )
        {
          if (System.IntPtr.Size == 8 ) {
            __Global.fpt(poLayerSR,ref wktPtr);
          } else {
            __Global.tpP(poLayerSR,ref wktPtr);
          }
          wkt = __Global.PtrToUtf8String(wktPtr);
          SetCSByWKT( wkt );
        }
        // FFileInfo becomes "OGR Driver: " followed by the string LpN returns for the driver
        // handle that Q5m filled in.
        FFileInfo = "OGR Driver: " + __Global.PtrToUtf8String(__Global.LpN(pahDriver)) ;
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    protected internal override Int32 cursorOpen(){{
                #region ctrl
           // The base class hands out the cursor index, and cursorOgr is grown to index+1 when it
           // is shorter. For example, an array of length 1 given index 2 becomes length 3, and
           // entry 1 is left default with curInUse false. Each opened cursor gets fresh reusable
           // shapes with uid -1, which readShape refills on every read.
           DRAROVEL_LayerOGR self = this;
                self.lockThread();
           Int32 result;
            try{
            result = base.cursorOpen();
            // A null array counts as length 0.
            if( result >= ( ( cursorOgr == null ) ? 0 : cursorOgr.Length ) ) {
              int tmp = result + 1 ;
              System.Array.Resize<T_cursorOgr>(ref cursorOgr, tmp);
              }
            cursorOgr[result].curInUse = true ;
            cursorOgr[result].currPoint = new  DRAROVEL_ShapePoint( null, null, false, -1, null ) ;
            cursorOgr[result].currMultipoint = new  DRAROVEL_ShapeMultiPoint( null, null, false, -1, null ) ;
            cursorOgr[result].currArc = new  DRAROVEL_ShapeArc( null, null, false, -1, null ) ;
            cursorOgr[result].currPolygon = new  DRAROVEL_ShapePolygon( null, null, false, -1, null ) ;
            cursorOgr[result].currComplex = new  DRAROVEL_ShapeComplex( null, null, false, -1, null ) ;

          }
          finally { self.unlockThread(); }
return result;
          #endregion ctrl
        }
      }

    /// <inheritdoc/>
    protected internal override void cursorClose( Int32 _cursor ){
          
          {
                    #region ctrl
          // Frees the cursor's five reusable shapes, then trims cursorOgr from its end while the
          // last entry is unused, stopping at the first cursor still in use.
          DRAROVEL_LayerOGR self = this ;
                self.lockThread();
            try{
            cursorOgr[_cursor].curInUse = false;
            {
           object fn = cursorOgr[_cursor].currPoint; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[_cursor].currPoint = (DRAROVEL_ShapePoint)fn ; }

            {
           object fn = cursorOgr[_cursor].currMultipoint; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[_cursor].currMultipoint = (DRAROVEL_ShapeMultiPoint)fn ; }

            {
           object fn = cursorOgr[_cursor].currArc; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[_cursor].currArc = (DRAROVEL_ShapeArc)fn ; }

            {
           object fn = cursorOgr[_cursor].currPolygon; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[_cursor].currPolygon = (DRAROVEL_ShapePolygon)fn ; }

            {
           object fn = cursorOgr[_cursor].currComplex; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[_cursor].currComplex = (DRAROVEL_ShapeComplex)fn ; }

            Int32 idx ;
            Int32 low = 0 ;
            // Example: with length 3, entry 0 in use and entries 1 and 2 unused, closing 2 resizes
            // the array to 2, then to 1, then stops at entry 0. If entry 2 is still in use,
            // nothing is trimmed, and the closed entry stays as a slot with curInUse false.
            idx = ((( cursorOgr == null ) ? 0 : cursorOgr.Length) - 1) ;
            if ( idx >= low)
            {
              low-- ;
              do {
                if ( !( cursorOgr[idx].curInUse ) )
                {
                  System.Array.Resize<T_cursorOgr>(ref cursorOgr, idx);
                }
                else
                {
                  break ;
                }
                idx-- ;
              }
              while ( idx != low);}
            // The base class closes its own cursor after the OGR-side state is released.
            base.cursorClose( _cursor ) ;
          }
          finally { self.unlockThread(); }
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    protected internal override void cursorFirst(Int32 _cursor, Boolean _viewerCS, DRAROVEL_Extent _extent, String _query, DRAROVEL_Shape _shape,
		                             String _de9im, Boolean _skipDeleted ) {
          {
                    #region ctrl
        // Starts a scan. currShape is cleared first, so a no-world extent leaves the cursor at EOF
        // straight away. Otherwise the base cursor state is set from the arguments, and cursorNext
        // later reads curSkipDeleted from it and calls isInScope for each shape.
        DRAROVEL_LayerOGR self = this ;
        self.lockThread() ;
        try {
        cursorOgr[_cursor].currShape = null ;
        if ( __Global.GisIsNoWorld( _extent ) )
          return ;
        base.cursorFirstInternal( _cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted );
        // The cursor's extent is clipped to ±1e37 before Cpc gets it as a rectangle on poLayer, so
        // an unbounded extent still passes finite numbers. cursorNext then loads the first shape
        // that passes the filters.
        DRAROVEL_Extent ext = __Global.GisCommonExtent(cursorState[_cursor].curExtent, __Global.GisExtent(-1e37, -1e37, 1e37, 1e37));
        __Global.Cpc(poLayer, ext.XMin, ext.YMin, ext.XMax, ext.YMax);
        __Global.BpT(poLayer) ;
        cursorNext( _cursor ) ;
        } finally {self.unlockThread(); }
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    protected internal override void cursorNext( Int32 _cursor ) {
          
          {
                    #region ctrl
      // Advances to the next feature that passes the filters. Features are fetched one at a time
      // with Qp1 into the shared poFeature, and the previous handle is released with EpO first. A
      // zero handle ends the scan with currShape null, which cursorEof reports as the end.
      DRAROVEL_LayerOGR self = this ;
      self.lockThread() ;
      try {
        Int64 uid ;
        Int32 c_hunderd = 0 ;

        while ( true )
        {
        // Every 1000 iterations HourglassShake is consulted; when it returns true, the scan ends
        // with currShape null, just as if the data had run out.
        c_hunderd++;
        if ((0 == (c_hunderd % 1000)) && self.HourglassShake())
        {
          cursorOgr[_cursor].currShape = null;
          break;
        }

        if ( poFeature != ( IntPtr )0 )
          __Global.EpO(poFeature);

        poFeature = __Global.Qp1(poLayer);

        cursorOgr[_cursor].currShape = null ;

        if ( poFeature == ( IntPtr )0 )
          return ;

        try
        {
          uid = __Global.w53(poFeature) + 1;
          poGeometry = __Global.spS(poFeature);
          try
          {
            self.readShape(uid, _cursor);
          }
          finally { }

          // When the feature gave no shape, the base cursor's next shape, if there is one, is
          // taken instead and the base cursor moves on; if it has none left, the scan ends.
          if (cursorOgr[_cursor].currShape == null)
          {
            if (!base.cursorEofInternal(_cursor))
            {
              cursorOgr[_cursor].currShape = base.cursorShapeInternal(_cursor);
              base.cursorNextInternal(_cursor);
            }
            if (cursorOgr[_cursor].currShape == null)
              return;
          }
          // Deleted shapes are skipped when the cursor was opened with skipping on. continue
          // fetches the next feature, and the iteration counter keeps advancing.
          if ( cursorState[_cursor].curSkipDeleted && cursorOgr[_cursor].currShape.IsDeleted ) {
            continue ;
          }
          // A shape outside the cursor's scope loops round for the next feature; only a shape in
          // scope returns and stays as currShape.
          if (isInScope(cursorOgr[_cursor].currShape, _cursor))
            return ;
        }
        finally { }
        }
      }
      finally { self.unlockThread(); }
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    protected internal override Boolean cursorEof( Int32 _cursor ){
          
          {
                    #region ctrl
       // The end is just the absence of a current shape; cursorFirst, cursorNext and readShape all
       // signal the end, a cancel or an unreadable geometry by leaving currShape null.
       Boolean result;
        result = (cursorOgr[_cursor].currShape == null);
        return result;
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    protected internal override DRAROVEL_Shape cursorShape( Int32 _cursor ){
          
          {
                    #region ctrl
            DRAROVEL_Shape result;
            // Falls back to the base class when this cursor holds no OGR shape.
            if (cursorOgr[_cursor].currShape != null)
            {
                result = cursorOgr[_cursor].currShape;
            }
            else
            {
                result = base.cursorShape(_cursor);
            }
            return result;
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    protected internal override void doDestroy() {

            Int32 idx;

            {
                #region ctrl
            Int32 last;
                // Frees the reusable shapes of every cursor entry; with three entries, last goes
                // from 2 to 3 and idx runs 0, 1, 2. A null array gives last -1 and skips the loop.
                last = ((cursorOgr == null) ? 0 : cursorOgr.Length) - 1;
            idx = 0 ;
            if ( idx <= last)
            {
              last++ ;
              do {
            {
           object fn = cursorOgr[idx].currPoint; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[idx].currPoint = (DRAROVEL_ShapePoint)fn ; }

            {
           object fn = cursorOgr[idx].currMultipoint; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[idx].currMultipoint = (DRAROVEL_ShapeMultiPoint)fn ; }

            {
           object fn = cursorOgr[idx].currArc; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[idx].currArc = (DRAROVEL_ShapeArc)fn ; }

            {
           object fn = cursorOgr[idx].currPolygon; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[idx].currPolygon = (DRAROVEL_ShapePolygon)fn ; }

            {
           object fn = cursorOgr[idx].currComplex; LorlaRel.RTL.__Global.FreeObject(ref fn); cursorOgr[idx].currComplex = (DRAROVEL_ShapeComplex)fn ; }

                idx++;
              }
              while (!( ( idx == last) ));
            }
        #endregion ctrl
      }

          {
                    #region ctrl
        // poFeature goes to EpO before the data source is closed with DpX. hDS and poLayer are
        // zeroed afterwards, and then the base layer is destroyed.
        if ( poFeature != ( IntPtr )0 )
          __Global.EpO(poFeature);
        if ( hDS != ( IntPtr )0 ){
          __Global.DpX(hDS);
        hDS = (IntPtr)0;
        }
        poLayer = ( IntPtr )0 ;
        base.doDestroy() ;
        #endregion ctrl
      }
    }
    #endregion DRAROVEL_LayerAbstract

    #region Public

    /// <summary>
    /// Create instance of DRAROVEL_LayerOGR.
    /// </summary>
    public DRAROVEL_LayerOGR() : base()
    {
    avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); global::Internal.cc6.VTki();
      FSubType |= 1 ; // TS
      // Empty paths mean no SQL file and the default library; setUp and the other loaders turn an
      // empty DLLPath into "gdal300.dll".
      FSQLPath = "" ;
      FDLLPath = "" ;
    }

    /// <inheritdoc/>
    public override Boolean PreRecognize(String _path, ref String _new_path)
    {
          
          {
                    #region ctrl
      DRAROVEL_LayerOGR self = this;
      String path;
        Boolean result ;
        TStringList lst ;
        // Starts from the base class's answer and checks whether OGR can open _path. A parameter
        // file is tested through its "Path" value, and an existing file is tested directly. In
        // both cases the data source is opened and closed again at once, and failing to load the
        // library or to open the source gives false.
        result = base.PreRecognize( _path, ref _new_path ) ;
        if ( LorlaRel.RTL.__Global.IsStringEmpty( FDLLPath ) ) {
          FDLLPath = "gdal300.dll" ;
        }
        if ( ( LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(_path), ".ttkls") == 0 ) || ( LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(_path), ".ttklayer") == 0 ) ) {
          lst = new TStringList() ;
          try {
          self.readSqlParams( _path, lst ) ;
          path = lst.get_Values( "Path" ) ;
          // Returning inside the try still runs the finally, which frees the parameter list.
          if ( !__Global.epM(FDLLPath) ) {
            result = false ;
            return result ;
          }
          __Global.v5a();
          path = __Global.GetPathAbsolute(__Global.GetFileDir(_path), path);
          hDS = __Global.Q5m(__Global.jp9(path),0,ref pahDriver);
          if ( hDS == ( IntPtr )0 ) {
            result = false ;
          }
          else {
            // Only the open test matters here, so the handle is closed and hDS reset to zero,
            // leaving nothing open for setUp to find.
            __Global.DpX(hDS);
            hDS = (IntPtr)0;
          }
        }
          finally { object fx = lst; LorlaRel.RTL.__Global.FreeObject(ref fx); lst = (TStringList)fx; }
        }
        else if ( __Global.SafeFileExists( _path ) ) {
          if ( !__Global.epM(FDLLPath) ) {
            result = false ;
            return result ;
          }
          __Global.v5a();
          hDS = __Global.Q5m(__Global.jp9(_path),0,ref pahDriver);
          if ( hDS == ( IntPtr )0 ) {
            result = false ;
          }
          else {
            __Global.DpX(hDS);
            hDS = (IntPtr)0;
          }
        }
        else if ( ( __Global.IsServerPath( _path ) ) ||
                  ( LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(_path), ".ttkps") == 0 ) ) {
          result = false ;
        }
        return result ;
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    public override DRAROVEL_Shape GetShape( Int64 _uid, Int32 _cursor )
    {
          
          {
                    #region ctrl
            // Finds shape _uid in up to four steps: the base class, then the cursor's current
            // shape when its uid matches, then a direct fetch of feature _uid-1, and last a full
            // scan on the cursor. Uids of zero or below give null at once.
            DRAROVEL_LayerOGR self = this ;
                self. lockThread() ;
            try{
            DRAROVEL_Shape result ;
            result = null ;
            if ( _uid <= 0 )
              return result ;
            result = base.GetShape( _uid, _cursor ) ;
            if ( result != null)
              return result ;
            if ( ( cursorOgr[_cursor].currShape != null) &&
               ( cursorOgr[_cursor].currShape.Uid == _uid ) )
            {
              result = cursorOgr[_cursor].currShape ;
              return result ;
            }
            // Reuses the handle the same way getFieldInternal does: it is refetched only when it
            // holds another uid.
            if( !( (  poFeature != ( IntPtr )0 ) &&
                 ( _uid == ( __Global.w53(poFeature) + 1 ) ) ) ) {
              __Global.EpO(poFeature);
              poFeature = __Global.J5F(poLayer,_uid-1);
            }
            if ( poFeature != ( IntPtr )0 )
            {
              poGeometry = __Global.spS(poFeature);
              try
              {
                // readShape writes into the cursor's reusable shape, so the result is replaced by
                // the next read on this cursor.
                self.readShape(_uid, _cursor);
                result = cursorOgr[_cursor].currShape ;
              }
              finally { }
              return result ;
            }
            // The direct fetch found no feature, so the cursor scans the whole world with no
            // query, skipping deleted shapes; the cursor's previous position is lost.
            cursorFirst( _cursor, false, __Global.GisWholeWorld(), "", null, "", true ) ;
            while ( !( cursorEof( _cursor ) ) )
            {
              if ( cursorShape( _cursor ).Uid == _uid )
              {
                result = cursorShape( _cursor ) ;
                return result ;
              }
              cursorNext( _cursor ) ;
            }
          return result ;
          }
          finally { self.unlockThread(); }
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    public override Int64 GetLastUid()
    {
          
          {
                    #region ctrl
                DRAROVEL_LayerOGR self = this ;
                        self. lockThread() ;
                try{
            DRAROVEL_Shape shp ;
          // The answer is cached in FLastUid. Only the first call after setUp scans, on cursor 0,
          // and keeps the uid of the shape the scan reaches last, which is the largest only when
          // features come in uid order. An empty layer caches 0. Scope is saved and restored
          // around the scan.
          String oldScope = self.Scope ;
                try {
        if ( FLastUid < 0 )
        {
          shp = null ;
          cursorFirst( 0, false, __Global.GisWholeWorld(), "", null, "", true ) ;
          while ( !( cursorEof( 0 ) ) )
          {
            shp = cursorShape( 0 ) ;
            cursorNext( 0 ) ;
          }
          if ( shp != null )
          {
            FLastUid = shp.Uid ;
          }
          else
          {
            FLastUid = 0 ;
          }
        }
        return FLastUid ;
        }
        finally {
            self.Scope = oldScope;
          }
          }
          finally { self.unlockThread(); }
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    public override void  Build( String _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim )
    {

          {
                    #region ctrl
                DRAROVEL_LayerOGR self = this;
                // The base class builds first. An existing file at _path then aborts with a
                // file-exists error; otherwise the layer imports itself over the whole world with
                // no type filter and no scope.
                base.Build( _path, _extent, _type, _dim ) ;
        if (__Global.SafeFileExists(_path))
          throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST), _path, 0 );

        self.ImportLayer( this, __Global.GisWholeWorld(), DRAROVEL_ShapeType.Unknown, "", false ) ;
        #endregion ctrl
      }
    }

    /// <inheritdoc/>
    public override void ImportLayerEx( DRAROVEL_LayerVector _layer,
                                        DRAROVEL_Extent _extent,
                                        DRAROVEL_ShapeType _type,
                                        String _scope,
                                        DRAROVEL_Shape _shape,
                                        String _de9im,
                                        Boolean _truncated
                                      )
    {
        {
                    #region ctrl
      // Writes the shapes of _layer that fall in _extent and match _type into a new OGR data
      // source. Steps, in order: check write access and the library; take over the fields; create
      // the driver, data source, spatial reference and layer; add field definitions; write one
      // feature per shape. The finally then closes and clears everything. A null _layer is
      // ignored.
      String oldScope  = default(String);
      DRAROVEL_LayerOGR self = this ;
        IntPtr drv ;
        String drvName ;
        Boolean noCreate ;
        Int32 fldNo ;
        IntPtr ds, lyr, fldDefn, feature, srs ;
        Int32 ogrType, fldIdx, err ;
        DRAROVEL_Shape shp = null ;
        IntPtr featDefn ;
        DRAROVEL_Shape shpExp ;
        DRAROVEL_Extent ext ;
        Int32 cnt ;
        Int64 lastUid ;
        Boolean abort ;
        DRAROVEL_LayerVectorEnumerator en ;
        DRAROVEL_FieldInfo fi ;
        object wkb = null, val ;
        IntPtr wkbPtr ;
        UInt16 year, month, day, hour, minute, sec, msec ;
        TStringList lst ;
        String dsPath, lyrName ;
        IntPtr geom ;
        geom = default(IntPtr);

        if ( _layer == null )
          return ;
        // Write access to the target path is checked before anything is created.
        if ( !__Global.CheckFileWriteAccessEx( self.Path, true, true, true ) )
          throw new EGIS_Exception(  __Global._rsrc( __Global.GIS_RS_ERR_LAYERSAVERROR),  self.Path, 0 ) ;
        if ( LorlaRel.RTL.__Global.IsStringEmpty( FDLLPath ) ) {
          FDLLPath = "gdal300.dll" ;
        }
        if ( !__Global.epM(FDLLPath) )
        {
          throw new EGIS_Exception(LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_ERR_FILEMAPPING), new object[]{ FDLLPath, 0 }), self .Path, 0);
        }
        cnt = 0 ;
        // lastUid is only passed to RaiseBusyShake as the progress total.
        lastUid = _layer.GetLastUid() ;
        abort = false ;
        RaiseBusyPrepare(_layer, LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_SAVE), new object[]{ Name })) ;
        
        try {
          // ImportStructure and PrepareExportFieldNames(10) run before the field loop, which reads
          // ExportName, NewName, NewWidth and NewDecimal from FieldInfo.
          ImportStructure( _layer ) ;
          PrepareExportFieldNames( 10 );
          
          __Global.v5a();
          object em;
          // With a parameter file, the target path and layer name come from its values and the
          // driver from the data path's extension; otherwise this layer's Path and Name are used.
          // For example, Path=out.gpkg selects "GPKG".
          if ( ( LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(self.Path), ".ttkls") == 0 ) || ( LorlaRel.RTL.__Global.CompareText( __Global.GetFileExt( self .Path ), ".ttklayer") == 0 ) ) {
            lst = new TStringList() ;
            try {
            self.readSqlParams( self.Path, lst ) ;
            dsPath = lst.get_Values( "Path" ) ;
            lyrName = lst.get_Values( "Layer" ) ;
            drvName = self.driverNameFromExt( __Global.GetFileExt( dsPath ) ) ;
          }
            finally { em = lst; LorlaRel.RTL.__Global.FreeObject(ref em); lst = (TStringList)em; }
          }
          else {
            drvName = self.driverNameFromExt( __Global.GetFileExt( self .Path ) ) ;
            dsPath = self.Path ;
            lyrName = self.Name ;
          }
          // The driver is looked up by name; a zero handle throws a file-mapping error with the
          // last library error appended.
          drv = __Global.Ap6(__Global.jp9(drvName));
          if ( drv == ( IntPtr )0 ) {
            throw new EGIS_Exception(LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_ERR_FILEMAPPING) + "\r\n" + LorlaRel.RTL.__Global.Format("%s",new object[]{self.lastErrorMessage()}), new object[]{ FDLLPath, 0 }), self .Path, 0);
          }
          // The driver is asked for the "CreateDataSource" capability; a zero answer stops the
          // import with a write error before anything is created.
          noCreate = __Global.hpo(drv, "CreateDataSource") == 0;
          if ( noCreate ) {
            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), self.Path, 0 );
          }
          ds = __Global.Vpr(drv,__Global.jp9(dsPath),null);
          if ( ds == ( IntPtr )0 )
          {
            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE) + "\r\n" + LorlaRel.RTL.__Global.Format("%s",new object[]{self.lastErrorMessage()}), dsPath, 0);
          }
            // The coordinate system's full WKT becomes the spatial reference used both for the
            // layer and for geometry conversion. tpk is used in 64-bit processes and rpl
            // otherwise, and the matching release, Qph or HpZ, runs in the finally.
            if (System.IntPtr.Size == 8 ) {
          srs = __Global.tpk(__Global.jp9(self.CS.FullWKT));
            }
            else {
          srs = __Global.rpl(__Global.jp9(self.CS.FullWKT));
            }
          // The geometry type comes from shapeTypeToOgr, so Unknown creates a layer with code 0.
          lyr = __Global.Wpu(ds,__Global.jp9(lyrName),srs,self.shapeTypeToOgr( _type ),null);
          if ( lyr == ( IntPtr )0 )
          {
            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE) + "\r\n" + LorlaRel.RTL.__Global.Format("%s",new object[]{self.lastErrorMessage()}), self .Path, 0);
          }
          Int32 lastFld ;
          // One native field is created for each field that is neither deleted nor temporary, in
          // field order. Type codes follow FieldType: 4 string, 0 integer, 2 real, 11 date-time. A
          // Number with NewDecimal 0 becomes integer and any other Number becomes real; Boolean is
          // stored as text.
          lastFld = (Fields.Count) - 1 ;
          fldNo = 0 ;
          if ( fldNo <= lastFld )
          {
            lastFld++ ;
            do {
              fi = FieldInfo( fldNo ) ;
              if ( !( fi.Deleted ) && !( fi.Temporary ) )
              {
                switch ( fi.FieldType )
                {
                  case  DRAROVEL_FieldType.String :
                  {
                    ogrType = 4 ;
                    break ;
                  }
                  case  DRAROVEL_FieldType.Number :
                  {
                    if ( fi.NewDecimal == 0 )
                    {
                      ogrType = 0 ;
                    }
                    else
                    {
                      ogrType = 2 ;
                    }
                    break ;
                  }
                  case  DRAROVEL_FieldType.Float :
                  {
                    ogrType = 2 ;
                    break ;
                  }
                  case  DRAROVEL_FieldType.Boolean :
                  {
                    ogrType = 4 ;
                    break ;
                  }
                  case  DRAROVEL_FieldType.Date :
                  {
                    ogrType = 11 ;
                    break ;
                  }
                  default:
                  {
                    ogrType = 4 ;
                    break ;
                  }
                }
                // The definition is created under ExportName, given NewWidth and NewDecimal by
                // ipW, and added to the layer by cpE.
                fldDefn = __Global.ApG(__Global.jp9(fi.ExportName),ogrType);
                __Global.ipW(fldDefn,__Global.jp9(fi.ExportName),ogrType,fi.NewWidth, fi.NewDecimal, 0);
                __Global.cpE(lyr,fldDefn,1);
              }
              fldNo++ ;
            }
            while ( !( fldNo == ( lastFld ) ) );}
          ExportStructureToFLD() ;
          featDefn = __Global.u5e(lyr);
          ext = __Global.GisCommonExtent( _layer.Extent, _extent ) ;
          try {
              // _layer's Scope is cleared for the loop and restored in the finally, so only _scope
              // filters the shapes.
              oldScope = _layer.Scope;
          _layer.Scope = "" ;
           en = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
          try {
          while ( en.MoveNext() )
          {
            shp = en.GetCurrent() ;
            // PrepareExportShape may return shp itself or a new object for this layer's coordinate
            // system. The finally frees the export shape only when it is a different object from
            // shp.
            shpExp = shp.PrepareExportShape( self.CS, _extent, _truncated, true );
            try {
            // A shape is skipped when its export shape is null or deleted, or when _type is set
            // and differs from the shape's type.
            if ( ( shpExp != null ) &&
                 !( shpExp.IsDeleted ) &&
                 ( ( _type == shpExp.ShapeType ) || ( _type == DRAROVEL_ShapeType.Unknown ) ) )
            {
              feature = __Global.PpJ(featDefn);
              try
              {
                // fldIdx counts only exported fields, so it follows the native field order created
                // above. For example, with fields A, B (deleted) and C, A goes to index 0 and C to
                // index 1.
                fldIdx = 0 ;
                Int32 lastExp ;
                lastExp = (Fields.Count) - 1 ;
                fldNo = 0 ;
                if ( fldNo <= lastExp )
                {
                  lastExp++ ;
                  do {
                    fi = FieldInfo( fldNo ) ;
                    if ( !( fi.Deleted ) && !( fi.Temporary ) )
                    {
                      // Values are fetched from the export shape by each field's NewName.
                      val = shpExp.GetFieldEx( fi.NewName ) ;
                      switch ( fi.FieldType )
                      {
                        case  DRAROVEL_FieldType.String :
                        {
                          __Global.upf(feature,fldIdx,__Global.jp9(LorlaRel.RTL.__Global.VarToString( val )));
                          break ;
                        }
                        case  DRAROVEL_FieldType.Number :
                        {
                          if ( fi.NewDecimal == 0 )
                          {
                            __Global.apI(feature,fldIdx,LorlaRel.RTL.__Global.VarToInt32( val ));
                          }
                          else
                          {
                            __Global.BpC(feature,fldIdx,LorlaRel.RTL.__Global.VarToDouble( val ));
                          }
                          break ;
                        }
                        case  DRAROVEL_FieldType.Float :
                        {
                          __Global.BpC(feature,fldIdx,LorlaRel.RTL.__Global.VarToDouble( val ));
                          break ;
                        }
                        case  DRAROVEL_FieldType.Boolean :
                        {
                          // Booleans are written as the one-letter strings "Y" and "N".
                          if (LorlaRel.RTL.__Global.VarToBoolean( val ) ) {
                            __Global.upf(feature,fldIdx,__Global.jp9(new String( 'Y', 1 )));
                          }
                          else {
                            __Global.upf(feature,fldIdx,__Global.jp9(new String( 'N', 1 )));
                          }
                          break ;
                        }
                        case  DRAROVEL_FieldType.Date :
                        {
                          // A null date leaves the field unset; any other date is decoded into
                          // year, month, day, hour, minute and second and written with a final
                          // argument of 0.
                          if (!LorlaRel.RTL.__Global.VarIsNull( val ) )
                          {
                            LorlaRel.RTL.__Global.DecodeDate( LorlaRel.RTL.__Global.VarToDateTime( val ), out year, out month, out day ) ;
                            LorlaRel.RTL.__Global.DecodeTime( LorlaRel.RTL.__Global.VarToDateTime( val ), out hour, out minute, out sec, out msec ) ;
                            __Global.Gpx(feature,fldIdx,year,month,day,hour,minute,sec,0);
                          }
                          break ;
                        }
                      }
                      fldIdx++ ;
                    }
                    fldNo++ ;
                  }
                  while ( !( fldNo == ( lastExp ) ) );}
                // The export shape's WKB is converted into geom with the target spatial reference,
                // attached to the feature, and the feature stored. Each of the three calls treats
                // a code of 3 or more as failure and throws a write error, and the finally blocks
                // still run.
                shpExp.ExportToWKB( ref wkb ) ;
                val = wkb ;
                wkbPtr = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement<byte>(val as byte[], 0);
                err = __Global.cpY(wkbPtr, srs, ref geom, -1);
                if ( err >= 3 )
                {
                  throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE) + "\r\n" + LorlaRel.RTL.__Global.Format("%s",new object[]{self.lastErrorMessage()}), self .Path, 0);
                }
                err = __Global.opd(feature, geom);
                if ( err >= 3 )
                {
                  throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE) + "\r\n" + LorlaRel.RTL.__Global.Format("%s",new object[]{self.lastErrorMessage()}), self .Path, 0);
                }
                err = __Global.Spy(lyr, feature);
                if ( err >= 3 )
                {
                  throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE) + "\r\n" + LorlaRel.RTL.__Global.Format("%s",new object[]{self.lastErrorMessage()}), self .Path, 0);
                }
              }
              finally {
                  // The feature is released after every attempt, whether or not it was stored.
                  __Global.EpO(feature) ;
              }
            }
            }
            finally { if ( (object)shp!=(object)shpExp ) {
                    {
                    object fx = shpExp; LorlaRel.RTL.__Global.FreeObject(ref fx); shpExp = (DRAROVEL_Shape)fx; }
                }
            } if ( ( cnt % 100 ) == 1 )
            {
              // Progress is reported when cnt % 100 is 1, which is at the 2nd, 102nd, 202nd shape
              // looped and so on; skipped shapes count too. A true answer stops the loop, and the
              // finally blocks then run as usual.
              abort = self.RaiseBusyShake(_layer, shp.Uid, lastUid);
              if (abort == true)
              {
                break;
              }
            }
            cnt++ ;
          }

          }
          finally {
          em = en; LorlaRel.RTL.__Global.FreeObject(ref em); en = (DRAROVEL_LayerVectorEnumerator)em;
        }
          }
            finally {
          // BpH runs on the data source, the spatial reference is released and xpR is called,
          // whether the loop finished or threw.
          __Global.BpH(ds) ;
        if (System.IntPtr.Size == 8 ) {
          __Global.Qph(srs);
        } else {
          __Global.HpZ(srs);
        }
        __Global.xpR() ;
        
        _layer.Scope = oldScope;
        // Afterwards this layer holds no items or fields and is flagged unmodified and not opened.
        Items.Clear() ;
        Fields.Clear() ;
        FIsModified = false ;
        FIsOpened = false ;
          }
        }
        finally {
        // Busy state is released in the outermost finally, even when the import threw.
        RaiseBusyRelease(_layer);
        }
        #endregion ctrl
      }
    }


    /// <inheritdoc/>
    public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
    {
          
          {
                    #region ctrl
      // Lists every layer in the data source by name, as a vector layer, with its geometry type
      // mapped through ogrToShapeType. An unloadable library or an unopenable data source gives an
      // empty list. An EGIS_Exception is logged and the list built so far returned; other
      // exceptions propagate.
      DRAROVEL_LayerOGR self = this ;
      Int32 count, idx ;
        IntPtr lyr ;
        String path ;
        TStringList lst ;
        TList<DRAROVEL_LayerInfo> res ; res = new TList<DRAROVEL_LayerInfo>() ;

        try
        {
          if ( LorlaRel.RTL.__Global.IsStringEmpty( FDLLPath ) ) {
            FDLLPath = "gdal300.dll" ;
          }
          if ( !__Global.epM(FDLLPath) )
          {
            return res ;
          }
          __Global.v5a();
          if ( ( LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(self.Path), ".ttkls") == 0 ) || ( LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(self.Path), ".ttklayer") == 0 ) ) {
            lst = new TStringList();
            try {
            self.readSqlParams( self.Path, lst ) ;
            path = lst.get_Values( "Path" ) ;
            path = __Global.GetPathAbsolute(__Global.GetFileDir(self.Path), path);
            hDS = __Global.Q5m(__Global.jp9(path),0,ref pahDriver);
          }
            finally { object fx = lst; LorlaRel.RTL.__Global.FreeObject(ref fx); lst = (TStringList)fx; }
          }
          else{
            path = self.Path ;
            hDS = __Global.Q5m(__Global.jp9(self.Path),0,ref pahDriver);
          }
          if ( hDS != ( IntPtr )0 )
          {
            count = (int)__Global.W58(hDS);
            Int32 last= (count) - 1;
            idx = 0;
            if ( idx <= last )
            {
              last++ ;
              do {
                lyr = __Global.L5B(hDS,idx);
                if ( lyr != ( IntPtr )0 )
                {
                  res.Add(new DRAROVEL_LayerInfo( __Global.PtrToUtf8String(__Global.A5Q(lyr)), DRAROVEL_RegisteredLayerType.Vector, self.ogrToShapeType( __Global.Hpj(__Global.u5e(lyr)) ) ) );
                }
                idx++ ;
              } while( idx != last );}            __Global.DpX(hDS);
            // The data source is closed and hDS reset to zero after listing.
            hDS = (IntPtr)0;
          }
        }
        catch( EGIS_Exception ex )
        {
          DRAROVEL_Logger.AsError( __Global.GetClassName( this ), ex.Message ) ;
        }
        return res ;
        #endregion ctrl
      }
    }
    /// <inheritdoc/>
    public override void RevertShapes()
    {
      base.RevertShapes();

          {
                    #region ctrl
      Int32 idx, last ;
        // After the base revert, the current shapes of cursors 0 and 1 are cleared, so cursorEof
        // reports true on them until they move again.
        last = 2 - 1 ;
        idx = 0 ;
        if ( idx <= last )
        {
          last++ ;
          do {
            cursorOgr[idx].currShape = null ;
            idx++ ;
          } while (idx != last);
        }
        #endregion ctrl
      }
    }

    /// <summary>
    /// Path to OGR driver dynamic libray.
    /// </summary>
    public String DLLPath
    {
      get
      {
        // Returns the stored value. Loaders replace an empty value with "gdal300.dll", so after
        // the first load the getter returns that default.
        return FDLLPath ;
      }
      set
      {
        FDLLPath = value ;
      }
    }

    /// <summary>
    /// Path to OGR SQL File.
    /// </summary>
    /// <remarks>
    ///   Used for version 10.0.7.
    /// </remarks>
    public String SQLPath
    {
      get
      {
        return FSQLPath ;
      }
      set
      {
        // setUp opens this path instead of Path when it is non-empty and Path isn't a parameter
        // file; PreRecognize and GetAvailableLayers don't read it.
        FSQLPath = value ;
      }
    }
    #endregion Public

    #region MetaClass


    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass() {
      // Every layer shares the single MetaClass.Instance.
      return MetaClass.Instance;
    }

    #region MetaClass inner class

    /// <summary>
    ///   MetaClass for DRAROVEL_LayerOGR.
    /// </summary>
    public class MetaClass : DRAROVEL_LayerVector.MetaClass
    {
      /// <summary>
      ///   Static constructor for DRAROVEL_LayerOGR.MetaClass singleton.
      /// </summary>
      public static readonly MetaClass Instance = new MetaClass();

      /// <summary>
      ///   Internal use only. For DRAROVEL_LayerOGR.MetaClass singleton construction.
      /// </summary>
      protected internal MetaClass() : base()
      {
    avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); global::Internal.cc6.VTki();
      }

      /// <inheritdoc/>
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_LayerOGR);
      }

      /// <inheritdoc/>
      public override object @new()
      {
        // Creates a fresh layer through the public constructor, with empty DLL and SQL paths.
        return new DRAROVEL_LayerOGR();
      }
    }
    #endregion MetaClass inner class

    #endregion MetaClass

    #region T_cursorOgr
    #pragma warning disable 1591

    /// <summary>
    /// OGR layer cursor structure.
    /// </summary>
    public struct T_cursorOgr
    {
      /// <summary>
      /// Cursor in use flag.
      /// </summary>
       public Boolean curInUse;
      /// <summary>
      /// Currently found Shape.
      /// </summary>
      public DRAROVEL_Shape currShape ;
      /// <summary>
      /// Current Shape (point).
      /// </summary>
      public DRAROVEL_ShapePoint currPoint ;
      /// <summary>
      /// Current Shape (line).
      /// </summary>
      public DRAROVEL_ShapeArc currArc ;
      /// <summary>
      /// Current Shape (polygon).
      /// </summary>
      public DRAROVEL_ShapePolygon currPolygon ;
      /// <summary>
      /// Current Shape (multipoint).
      /// </summary>
      public DRAROVEL_ShapeMultiPoint currMultipoint ;
      /// <summary>
      /// Current Shape (complex).
      /// </summary>
      public DRAROVEL_ShapeComplex currComplex ;
    }
    #pragma warning restore 1591

    #endregion T_cursorOgr

    /// <summary>
    ///   Field types of the vector library (OGRFieldType) the layer reads.
    /// </summary>
    internal enum FieldType
    {
      /// <summary>
      /// Values follow OGR's field type codes. setUp compares poFieldType against these members,
      /// and ImportLayerEx writes the codes 0, 2, 4 and 11 as literals; a code not listed here gets
      /// no case in setUp's switch.
      /// </summary>
      OFTInteger    = 0,
      OFTReal       = 2,
      OFTString     = 4,
      OFTWideString = 6,
      OFTDate       = 9,
      OFTTime       = 10,
      OFTDateTime   = 11,
      OFTInteger64  = 12
    }
  }
}
