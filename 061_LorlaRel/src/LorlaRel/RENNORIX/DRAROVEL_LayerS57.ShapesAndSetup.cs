/*
 * Loads an S-57 file into a compound vector layer by handing the path to a DRAROVEL_FileS57 reader
 * and letting its parse drive this layer through callbacks. setUp assigns the ttk methods as those
 * callbacks, copies the reader options and then calls ParseS57, which reports sub-layers, shapes,
 * parts, coordinates and attributes in turn. The ttk methods share two fields, currentLayer and
 * currentShape, so a shape must be opened with ttkNewShape before parts, points or values reach
 * it, and closed with ttkEndShape. The reader exists only while setUp runs and is freed in its
 * finally block.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    using LorlaRel.RENNORIX;


    /// <summary>
	/// Class for native S57 vector data format.
	/// </summary>
	public partial class DRAROVEL_LayerS57 : DRAROVEL_LayerCompoundVector
    {
         /// <summary>
         /// Layer name passed to the S57 file reader.
         /// </summary>
         public string LayerName
         {
              get
              {
                   // Stored in stateText; setUp copies it to the reader before parsing, so it must
                   // be set before the layer is opened.
                   return stateText;
              }
              set
              {
                   stateText = value;
              }
         }

         /// <summary>
		/// Overriden version to return metaclass.
		/// </summary>
		/// <returns>
		/// DRAROVEL_Layer.MetaClass
		/// </returns>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
         {
              // Returns the shared singleton, through which layers of this exact type can be
              // created.
              return MetaClass.Instance;
         }

         #region protected

         /// <summary>
         /// Called by the reader for each new feature; currentLayer must already be non-null here,
         /// since there is no check like the one in ttkSetAttr.
         /// </summary>
         internal void ttkNewShape( DRAROVEL_ShapeType _shape_type, DRAROVEL_DimensionType _dim_type )
         {
              currentShape = currentLayer.CreateShape (_shape_type);
              // Projection stays locked while points arrive and is released in ttkEndShape, so
              // every ttkNewShape needs a matching ttkEndShape.
              currentShape.Lock (DRAROVEL_Lock.Projection);
              // The first part is opened here, so coordinates can follow at once without a
              // separate ttkAddPart call.
              currentShape.AddPart();
         }

         internal void ttkEndShape (  )
         {
              currentShape.Unlock();

              // Only polygons are rebuilt: each part becomes one arc, and the arcs are assembled
              // into a new polygon whose geometry replaces the rings as read.
              if (currentShape.ShapeType == DRAROVEL_ShapeType.Polygon) {
                   LorlaRel.RTL.TObjectList<object> arcs = new LorlaRel.RTL.TObjectList<object>(true);
                   try {
                        DRAROVEL_ShapeArc shp;
                        for (int proot = 0; proot <= currentShape.GetNumParts() -1; proot ++) 
                        {
                             shp = new LorlaRel.RENNORIX.DRAROVEL_ShapeArc();
                             shp.AddPart();
                             // The bound stops one short of the part's last point, so a part of 5
                             // points gives an arc of 4; a part with fewer than 2 points gives an
                             // empty arc.
                             for (int ppt = 0; ppt <= currentShape.GetPartSize(proot) -2; ppt ++) 
                             {
                                  shp.AddPoint3D(currentShape.GetPoint3D(proot,ppt));
                             }
                             arcs.Add(shp);
                        }
                        // If the builder returns null, currentShape keeps the rings exactly as
                        // they were read.
                        DRAROVEL_Shape shape = DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(arcs, DRAROVEL_ShapeType.Polygon , 0.0, null, null, false, -1, null, false);
                        try 
                        {
                             if( shape != null)
                             {
                                  currentShape.CopyGeometry( shape );
                             }
                        } 
                        finally 
                        {
                             // The temporary polygon is freed even when CopyGeometry throws, as
                             // the arcs list is in the outer finally.
                             object _shape = shape;
                             LorlaRel.RTL.__Global.FreeObject( ref _shape );
                             shape = (DRAROVEL_Shape)_shape;
                        } 
                   } finally {
                        object _arcs = arcs;
                        LorlaRel.RTL.__Global.FreeObject( ref _arcs );
                        arcs = (LorlaRel.RTL.TObjectList<object>)_arcs;
                   }
              }
         }

         internal void ttkAddPart (  )
         {
              currentShape.AddPart();
         }

         internal void ttkAddPoint (  DRAROVEL_Point3D _pnt )
         {
              currentShape.AddPoint3D(  _pnt );
         }

         internal void ttkSetAttr( string _name, string _val, char _type)
         {

              // currentLayer may still be null here, and then no field is added.
              if ( currentLayer != null && currentLayer.FindField( _name )<0)
              {
                   // A missing attribute becomes a String field of width 1 with no decimals; the
                   // field is added even when the value itself is empty and then not stored.
                   currentLayer.AddFieldInternal( _name, LorlaRel.RENNORIX.DRAROVEL_FieldType.String, 1, 0 );
              }
              // Empty values, and values that arrive while no shape is open, are dropped.
              if (currentShape != null && !LorlaRel.RTL.__Global.IsStringEmpty(_val))
              {
                   currentShape.SetField(_name, _val);
              }
         }

         internal void ttkSetLayer(string _name, string _type, int _layer_id)
         {
              DRAROVEL_LayerS57 s57layer = this;
              s57layer.PrepareSubLayer (_name, _type, _layer_id);
         }


         #endregion

         #region Layers

         protected internal override void setUp()
         {
              DRAROVEL_LayerS57 sl = this;
              // The base setup runs first, before the busy notice, the lock and the reader.
              base.setUp();

              RaiseBusyPrepare(this, LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_READ), new object[] { this.Name }));
              Lock();
              try
              {
                   // All callbacks and options must be assigned before ParseS57, because parsing
                   // is what invokes them.
                   helperObject = new DRAROVEL_FileS57(this.Path);
                   ((DRAROVEL_FileS57)helperObject).OnNewShape = new T_ExecNewShapeEvent(ttkNewShape);
                   ((DRAROVEL_FileS57)helperObject).OnEndShape = new T_ExecEndShapeEvent(ttkEndShape);
                   ((DRAROVEL_FileS57)helperObject).OnAddPart = new T_ExecAddPartEvent(ttkAddPart);
                   ((DRAROVEL_FileS57)helperObject).OnAddCoord = new T_ExecAddCoordEvent(ttkAddPoint);
                   ((DRAROVEL_FileS57)helperObject).OnAddAttr = new T_ExecAddAttrEvent(ttkSetAttr);
                   ((DRAROVEL_FileS57)helperObject).OnSetLayer = new T_ExecSetLayerEvent(ttkSetLayer);
                   ((DRAROVEL_FileS57)helperObject).UseS57Draw = this.UseS57Draw;
                   ((DRAROVEL_FileS57)helperObject).LayerName = this.LayerName;


                        // need for best rendering in shape ExportTo and prob. in other places
                        // as currently other than S57 format has wraped as WGS84 as well
                   SetCSByEPSG(4326);

                   // Only failures inside ParseS57 become a bad-format EGIS_Exception carrying the
                   // path; the original exception is not kept, and errors from ReadConfig pass
                   // through unchanged.
                   try
                   {
                        ((DRAROVEL_FileS57)helperObject).ParseS57();
                   }
                   catch (System.Exception)
                   {
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT), this.Path, 0);
                   }

                   // FAge is set only when a file exists at Path.
                   if (__Global.SafeFileExists(this.Path))
                        FAge = __Global.GisFileAge(this.Path);
                   FFileInfo = "IHO S-57 Native format";

                   ReadConfig();
              }
              finally
              {
                   // Runs on success and on failure: unlock, end the busy notice, free the reader
                   // so helperObject no longer keeps it, and mark the loaded layer as unmodified.
                   Unlock();
                    this.RaiseBusyRelease(this);
                    object _oS57 = helperObject;
                    LorlaRel.RTL.__Global.FreeObject( ref _oS57 );
                    helperObject = (object)_oS57;
                    FIsModified = false ;
              }
         }

         /// <summary>
         /// Destroy internal objects.
         /// </summary>
         protected internal override void doDestroy()
         {
              base.doDestroy();
         }

         //--------------------------------------------------------------------------
         // Constructors and destructors
         //--------------------------------------------------------------------------

         /// <summary>
         /// Class constructor.
         /// </summary>
         public DRAROVEL_LayerS57()
         {
              FSubType   |= DRAROVEL_SubTypes.File ;
              // Defaults to true; setUp passes this value on to the reader.
              UseS57Draw = true;
         }

         #endregion

         #region metaclass

         /// <summary>
         /// Internal class responsible for handling all fields related to class type.
         /// </summary>
         public new class MetaClass : DRAROVEL_LayerCompoundVector.MetaClass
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
                   return typeof(DRAROVEL_LayerS57);
              }

              /// <summary>
              /// Allocate a new object of type ensured by DRAROVEL_Object.GetMetaClass method.
              /// </summary>
              /// <returns>
              /// Object of type ensured by DRAROVEL_Object.GetMetaClass
              /// </returns>
              public override object @new()
              {
                   return new DRAROVEL_LayerS57();
              }
         }

         #endregion

    }
}
