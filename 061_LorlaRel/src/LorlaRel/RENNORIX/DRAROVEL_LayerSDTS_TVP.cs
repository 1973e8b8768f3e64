/*
 * Reads an SDTS transfer into a vector layer of points, arcs and polygons with attribute fields.
 * setUp opens the transfer into oTransfer, sets the CS once from its XREF record and calls
 * readTvpData for each non-raster layer. readTvpData takes an indexed reader into oReader, defines
 * fields from the linked attribute modules through takeFieldDefn, then turns each feature into a
 * shape and fills its fields through storeFeatureAttr. The transfer is freed at the end of setUp
 * whether or not reading succeeded. PreRecognize opens a path only to look for point, line,
 * attribute or polygon layers.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    using LorlaRel.RENNORIX;


    /// <summary>
    /// Class for SDTS Layers.
    /// </summary>
    public class DRAROVEL_LayerSDTS_TVP : DRAROVEL_LayerVector
    {
        #region protected

        /// <summary>
        /// SDTS Transfer.
        /// </summary>
        /// <remarks>
        /// Internal only.
        /// </remarks>
        protected internal DRAROVEL_SDTSTransfer oTransfer ;

        /// <summary>
        /// SDTS Layer readers.
        /// </summary>
        /// <remarks>
        /// Internal only.
        /// </remarks>
        protected internal DRAROVEL_SDTSIndexedReader oReader ;

        #endregion

        #region private

        /// <summary>
        /// Uses the same datum mapping as the raster SDTS layer; for UTM the parameters come from
        /// DefaultParamsForUTM for the XREF zone, and the projected system is named plain "UTM"
        /// whatever the zone.
        /// </summary>
        private void detectProjectionInCS
        (
           
        )
        {
            DRAROVEL_LayerSDTS_TVP layer = this;
              DRAROVEL_SDTS_XREF xref = oTransfer.XREF;
              DRAROVEL_CSAbstract gcs;

              // set the spatial ref info based on the xref
              //
              if (xref.sDatum == "NAS" ) // NAD27 assumed spheroid
                  gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4267);
              else if (xref.sDatum == "NAX") // NAD83 assumed spheroid
                    gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4269);
              else if (xref.sDatum == "WGC")  // WGS72 Datum -- no assum.
                    gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4322);
              else if (xref.sDatum == "WGE")  // WGS84 Datum -- no assumption
                    gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4326);
              else
                   // Unkown Datum Type set WGS 84
                   gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4326);

              if (xref.sSystemName == "UTM" ) 
              {
                   DRAROVEL_CSAbstract proj, unit;

                   proj = __Global.CSProjList().ByEPSG(9807);
                   unit = __Global.CSUnitsList().ByEPSG(9001);
                   DRAROVEL_CSProjParameters parameter = __Global.CSProjectedCoordinateSystemList().DefaultParamsForUTM( xref.nZone );

                   layer.CS = __Global.CSProjectedCoordinateSystemList().Prepare( -1, "UTM", gcs.EPSG, unit.EPSG, proj.EPSG, parameter );

              }
              else if (xref.sSystemName == "GEO" )
                  // just assume input WGS 84
                   layer.CS = __Global.CSGeographicCoordinateSystemList().ByEPSG(gcs.EPSG) ;
              else
                   layer.CS = __Global.CSUnknownCoordinateSystem();
        }

        /// <summary>
        /// Loads one non-raster layer of the open transfer; it returns quietly when the layer has
        /// no indexed reader.
        /// </summary>
        private void readTvpData
        (
           int _nLayer
        )
        {
            DRAROVEL_LayerSDTS_TVP layer = this;
              int i ;
              DRAROVEL_SDTSAttrReader poAttrReader;
              DRAROVEL_SDTSAttrRecord poAttr;
              DRAROVEL_SDTSFeature poFeature;
              DRAROVEL_Shape shape = null;

              poAttrReader = null;
              oReader = oTransfer.GetLayerIndexedReader(_nLayer);

              if (oReader == null)
                  return;

              // Rewinding makes sure features are read from the first one onward.
              oReader.Rewind();

              // Find the associated attribute reader.  For now I have chosen to
              // search through them but this may be an inappropriate approach if
              // there are serious numbers of layers in a given transfer.
              LorlaRel.RTL.TStrings olist = oReader.ScanModuleReferences();

              try
              {
                   // Only the reader for the last module reference stays in poAttrReader to supply
                   // values, and it is null when that reference is not an attribute reader.
                   if (olist.Count > 0)
                        for (i = 0; i <= olist.Count - 1 ; i++)
                        {
                             // FindLayer result is passed on unchecked, and a reader that is not
                             // an attribute reader gives null here, which takes no fields and
                             // is not rewound.
                             poAttrReader = oTransfer.GetLayerIndexedReader(oTransfer.FindLayer(olist[i])) as DRAROVEL_SDTSAttrReader;
                             // takeFieldDefn reads the first record to learn the fields, so the
                             // reader is rewound again here so that the value pass starts at the
                             // first record.
                             layer.takeFieldDefn(poAttrReader);
                             if (poAttrReader != null)
                                 poAttrReader.Rewind();
                        }
                   else
                        poAttrReader = null;
              }
              finally
              {
                   // The reference list is freed even if defining the fields throws.
                   object _olist = olist;
                   LorlaRel.RTL.__Global.FreeObject( ref _olist );
                   olist = (LorlaRel.RTL.TStrings)_olist;
              }

              // Polygon layers need their rings assembled from the transfer before any feature is
              // read; their reader is used as a DRAROVEL_SDTSPolygonReader here.
              if (oTransfer.GetLayerType(_nLayer) == DRAROVEL_SDTSLayerType.Poly)
                  (oReader as DRAROVEL_SDTSPolygonReader).AssembleRings(oTransfer);

              poFeature = oReader.GetNextFeature();
              while (poFeature != null)
              {
                   try
                   {

                        // Layer types other than Point, Line and Poly create no shape, so shape
                        // stays null and storeFeatureAttr returns at once, though an attribute
                        // record is still read.
                        switch ( oTransfer.GetLayerType(_nLayer) )
                        {
                             case DRAROVEL_SDTSLayerType.Point:
                             {
                                  DRAROVEL_SDTSRawPoint poPoint = poFeature as DRAROVEL_SDTSRawPoint;
                                  shape = layer.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ );
                                  shape.Lock( DRAROVEL_Lock.Projection );
                                  shape.AddPart();
                                  // Only the first coordinate of a point feature is used.
                                  shape.AddPoint3D( __Global.GisPoint3D(poPoint.dfX[0], poPoint.dfY[0], poPoint.dfZ[0] ) );
                                  shape.Unlock();

                                  break;
                             }

                             case DRAROVEL_SDTSLayerType.Line:
                             {
                                  DRAROVEL_SDTSRawLine poLine = poFeature as DRAROVEL_SDTSRawLine;
                                  shape = layer.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                                  shape.Lock( DRAROVEL_Lock.Projection );
                                  shape.AddPart();
                                  // Every vertex of the line goes into one part, in file order.
                                  for (i = 0; i <= poLine.nVertices - 1; i++) 
                                      shape.AddPoint3D( __Global.GisPoint3D(poLine.padfX[i], poLine.padfY[i], poLine.padfZ[i] ) );
                                  shape.Unlock();

                                  break;
                             }

                             case DRAROVEL_SDTSLayerType.Poly:
                             {
                                  DRAROVEL_SDTSRawPolygon poPoly = poFeature as DRAROVEL_SDTSRawPolygon;
                                  shape = layer.CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ );

                                  // Each ring becomes one part; the rings share flat coordinate
                                  // arrays, and arRingStart holds the first index of each ring.
                                  for (int iRing = 0; iRing <= poPoly.nRings - 1; iRing ++)
                                  {
                                       // Compute vertex count, which isn't stored explicitly.
                                       int nVertices;

                                       shape.Lock( DRAROVEL_Lock.Projection );
                                       shape.AddPart();
                                       // The last ring runs to the end of the arrays and any other
                                       // ring to the next ring's start; starts 0 and 5 with 12
                                       // vertices give rings of 5 and 7 points.
                                       if( iRing == poPoly.nRings - 1)
                                       {
                                            nVertices = poPoly.nVertices - poPoly.arRingStart[iRing];
                                       }
                                       else
                                       {
                                            nVertices = poPoly.arRingStart[iRing+1];
                                            nVertices -= poPoly.arRingStart[iRing];
                                       }
                                       for (i = 0; i <= nVertices - 1; i++) 
                                           shape.AddPoint3D( __Global.GisPoint3D(poPoly.arX[poPoly.arRingStart[iRing]+ i], poPoly.arY[poPoly.arRingStart[iRing]+ i], poPoly.arZ[poPoly.arRingStart[iRing]+ i] ) );
                                  }
                                  shape.Unlock();
                             }
                             break ;
                        }

                        // One attribute record is read for each feature, so records pair with
                        // features by position; each record is freed after its values are copied.
                        if (poAttrReader != null)
                        {
                             poAttr = poAttrReader.GetNextFeature() as DRAROVEL_SDTSAttrRecord;

                             try
                             {
                                  layer.storeFeatureAttr(poAttr, poFeature, shape);
                             }
                             finally
                             {
                                  object _poAttr = poAttr;
                                  LorlaRel.RTL.__Global.FreeObject( ref _poAttr );
                                  poAttr = (DRAROVEL_SDTSAttrRecord)_poAttr;
                             }
                        }
                   }
                   finally
                   {
                        // Features from an indexed reader are not freed here; features from other
                        // readers are freed after use.
                        if (!oReader.IsIndexed()) 
                        {
                             object _poFeature = poFeature;
                             LorlaRel.RTL.__Global.FreeObject( ref _poFeature );
                             poFeature = (DRAROVEL_SDTSFeature)_poFeature;
                        }

                        poFeature = oReader.GetNextFeature();

                        // Clearing shape keeps the next feature from seeing the previous one's
                        // shape.
                        shape = null;
                   }
              } // feature read
        }

        /// <summary>
        /// Adds layer fields from the subfield definitions of an attribute reader's first record. A
        /// null reader or a missing first record adds nothing, and names already present are
        /// skipped, so a name shared by several modules gives one field.
        /// </summary>
        private void takeFieldDefn
        (
           DRAROVEL_SDTSAttrReader _poAttrReader
        )
        {
            if (_poAttrReader != null)
            {
              _poAttrReader.Rewind();

              int i, nWidth;
              string sName;
              DRAROVEL_DDFFieldDefn poFDefn;
              DRAROVEL_DDFSubfieldDefn poSFDefn ;
              DRAROVEL_SDTSAttrRecord poRecord = _poAttrReader.GetNextFeature() as DRAROVEL_SDTSAttrRecord;

              if (poRecord == null)
                  return; // cannot evalute the fields

              try {
                   poFDefn = poRecord.poATTR.FieldDefn;

                   if (poFDefn != null)
                   {

                        for (i = 0; i <= poFDefn.SubfieldCount -1; i++) 
                        {
                             poSFDefn = poFDefn.GetSubfield( i );

                             nWidth = poSFDefn.Width;
                             // Width 0 is raised to 1, so no field is created with zero width.
                             if (nWidth == 0)
                                 nWidth = 1;

                             sName = poSFDefn.Name;

                        if (FindField(sName) != -1 )
                            continue;

                             // String and Int keep the subfield width, Float always gets width 10
                             // with 4 decimals, and other types get no field, matching the three
                             // types that storeFeatureAttr writes.
                             switch (poSFDefn.DataType) 
                             {
                                  case DRAROVEL_DDFDataType.String:
                                      AddFieldInternal( sName, DRAROVEL_FieldType.String, nWidth, 0);
                                  break;

                                  case DRAROVEL_DDFDataType.Int:
                                      AddFieldInternal( sName, DRAROVEL_FieldType.Number, nWidth, 0);
                                  break;

                                  case DRAROVEL_DDFDataType.Float:
                                      AddFieldInternal( sName, DRAROVEL_FieldType.Float, 10, 4);
                                  break;

                                  default:
                                  break;
                             }
                        }
                   }
              } finally {
                   // The record read for the field definitions is freed even if adding a field
                   // throws.
                   object _poRecord = poRecord;
                   LorlaRel.RTL.__Global.FreeObject( ref _poRecord );
                   poRecord = (DRAROVEL_SDTSAttrRecord)_poRecord;
              }
            }
        }

        /// <summary>
        /// Copies the subfield values of one attribute record onto a shape's fields, and does
        /// nothing if the shape, feature or record is null.
        /// </summary>
        private void storeFeatureAttr
        (
           DRAROVEL_SDTSAttrRecord _poAttr,
           DRAROVEL_SDTSFeature    _poFeature,
           DRAROVEL_Shape          _shape
        )
        {
            int i, nOffset;
            byte[] pachData;
            DRAROVEL_DDFFieldDefn poFDefn;
            DRAROVEL_DDFSubfieldDefn poSFDefn ;
            DRAROVEL_DDFField poField;
            int iNextOffset = 0;
            int nConsumed = 0;

            if (_shape == null || _poFeature == null || _poAttr == null)
                return;

            for (i = 0; i <= _poFeature.nAttributes - 1; i++) 
            {
                poField = _poAttr.poATTR;

                if ( poField == null)
                    continue;

                poFDefn = poField.FieldDefn;

                for (int iSF = 0; iSF <= poFDefn.SubfieldCount -1; iSF ++) 
                {
                    poSFDefn = poFDefn.GetSubfield( iSF );

                    // GetSubfieldData returns where this subfield's data starts and updates
                    // iNextOffset, which the typed getters below then read from.
                    nOffset = poField.GetSubfieldData( _poAttr.poWholeRecord, poSFDefn, ref iNextOffset, 0);

                    byte[] _data = _poAttr.poWholeRecord.Data;
                    int _size = (_data != null ? ((System.Array) _data).Length : 0);

                    // The record bytes from nOffset are copied into pachData, which the typed
                    // getters read.
                    pachData = LorlaRel.RTL.__Global.Copy(_data, nOffset, _size);

                    // Each value is stored under its subfield name, the same name that
                    // takeFieldDefn used for the field; other data types are skipped.
                    switch (poSFDefn.DataType)
                    {
                        case DRAROVEL_DDFDataType.String:
                            {
                                string val ;
                                val = oReader.DDFModule.DDFScanString(poSFDefn.GetStringData(pachData, iNextOffset, ref nConsumed), 0, 32767);
                                _shape.SetField(poSFDefn.Name, val);

                                break;
                            }

                        case DRAROVEL_DDFDataType.Float: 
                            {
                                double val ;
                                val = poSFDefn.GetFloatData(pachData, iNextOffset, ref nConsumed);
                                _shape.SetField(poSFDefn.Name, val);
                                break;
                            }

                        case DRAROVEL_DDFDataType.Int: 
                            {
                                int val ;
                                val = poSFDefn.GetIntData(pachData, iNextOffset, ref nConsumed);
                                _shape.SetField(poSFDefn.Name, val);
                                break;
                            }
                    } // subfield switch
                } // subfield loop
            } // Attribute loop
        }

        #endregion

        protected internal override void  setUp(
        )
        {
            // Any exception, from base.setUp, Open or a single bad feature, becomes a file-read
            // EGIS_Exception with the path, and FFileInfo is then not set.
            DRAROVEL_LayerSDTS_TVP layer = this;
              try
              {
                  base.setUp();

                   // Open the transfer
                   oTransfer = new DRAROVEL_SDTSTransfer(); 

                   // The lock is held while shapes are created and is released in finally, before
                   // the transfer is freed.
                   Lock();
                   try
                   {
                        // If Open fails no shapes are read and no error is raised; FFileInfo is
                        // still set.
                        if (oTransfer.Open(this.Path)) 
                        {
                             // The CS is set once for the whole transfer, before any shape is
                             // created.
                             detectProjectionInCS();

                             // Loop over all the layers in the file adding a new shape
                             // layer for each.
                             for (int iLayer = 0; iLayer <= oTransfer.LayerCount - 1; iLayer ++) 
                             {
                                  // Raster layers are skipped; every other layer type goes to
                                  // readTvpData.
                                  if (oTransfer.GetLayerType(iLayer) == DRAROVEL_SDTSLayerType.Raster ) // not our business
                                      continue;

                                  readTvpData( iLayer );
                             }
                        }
                   }
                   finally
                   {
                       Unlock();
                       // The transfer is freed whether or not reading succeeded.
                       object _transfer = oTransfer ; 
                        LorlaRel.RTL.__Global.FreeObject( ref _transfer );
                        oTransfer = (DRAROVEL_SDTSTransfer)_transfer;
                   }
                  FFileInfo = "SDTS (The Spatial Data Transfer Standard) Vector Layer";

              }
              catch (System.Exception)
              {               
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), this.Path, 0);
              }
        }

        /// <summary>
        /// Destroy internal objects.
        /// </summary>
        protected internal override void  doDestroy(
        )
        {
            base.doDestroy();
        }

        //--------------------------------------------------------------------------
        // Constructors and destructors
        //--------------------------------------------------------------------------

        /// <summary>
        /// Class constructor.
        /// </summary>
        public DRAROVEL_LayerSDTS_TVP(
        )
        {
            FSubType |= DRAROVEL_SubTypes.File ; // inherited from vector 
        }

        /// <inheritdoc/>
        public override bool PreRecognize(
           string _path,
           ref string _new_path
        )
        {

            int i;
            bool result = false;
            // oTransfer serves here as a scratch reference and is freed in finally.
            oTransfer = new DRAROVEL_SDTSTransfer();
            try
            {
                if (oTransfer.Open(_path))
                {
                    for (i = 0; i <= oTransfer.LayerCount - 1; i++)
                    {

                        // Only recognize file for vector layers
                        DRAROVEL_SDTSLayerType tp = oTransfer.GetLayerType(i);
                        // An Attr layer alone is enough to recognize the file, although setUp
                        // creates no shapes for Attr layers.
                        if ( (tp == DRAROVEL_SDTSLayerType.Point ) ||
                            (tp == DRAROVEL_SDTSLayerType.Line )   ||
                            (tp == DRAROVEL_SDTSLayerType.Attr ) ||
                            (tp == DRAROVEL_SDTSLayerType.Poly ) )
                            result = true ;
                    }
                }
            }
            finally
            {
                object _transfer = oTransfer ; 
                LorlaRel.RTL.__Global.FreeObject( ref _transfer );
                oTransfer = (DRAROVEL_SDTSTransfer)_transfer;
            }
            // Both the base check and a vector layer are needed; the base check still runs when
            // none was found.
            return base.PreRecognize( _path, ref _new_path ) && result ;
        }

        /// <summary>
        /// Overriden version to return metaclass.
        /// </summary>
        /// <returns>
        /// DRAROVEL_Layer.MetaClass
        /// </returns>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            // Returns the shared singleton used to create layers of this type.
            return MetaClass.Instance;
        }

        #region metaclass

        /// <summary>
        /// Internal class responsible for handling all fields related to class type.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            /// <summary>Instance</summary>
            public readonly static MetaClass Instance = new MetaClass();

            /// <summary>
            /// Protected constructor.
            /// </summary>
            protected internal MetaClass() : base() 
            {
            }

            /// <summary>
            /// Internal mechanism to create a object with automatic type recognition.
            /// </summary>
            /// <returns>
            /// Object of type ensured by DRAROVEL_Object.GetMetaClass
            /// </returns>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerSDTS_TVP);
            }

            /// <summary>
            /// Allocate a new object of type ensured by DRAROVEL_Object.GetMetaClass method.
            /// </summary>
            /// <returns>
            /// Object of type ensured by DRAROVEL_Object.GetMetaClass
            /// </returns>
            public override object @new()
            {
                return new DRAROVEL_LayerSDTS_TVP();
            }
        }

        #endregion

    }
}
