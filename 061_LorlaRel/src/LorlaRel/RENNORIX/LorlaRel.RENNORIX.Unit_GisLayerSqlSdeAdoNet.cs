using System;
using System.Security;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Timers;
using System.Linq;
using System.Linq.Expressions;
#if !LEVEL_JAVA && !LEVEL_RTL 
#endif
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Oracle.ManagedDataAccess.Client;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;
namespace LorlaRel.RENNORIX
{
    /// <summary>
	/// ADO.NET version of SQL layer.
	/// </summary>
    public class Unit_GisLayerSqlSdeAdoNet
    {
    #region Public

        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer("DK-TTKLS", "SQL Layer Connector", DRAROVEL_LayerSqlSdeAdoNet.MetaClass.Instance, ".ttkls;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 15, true);
        }
        #endregion Public
    }

    /// <summary>
	/// ADO.NET version of SQL layer.
	/// </summary>
    public class DRAROVEL_LayerSqlSdeAdoNet : DRAROVEL_LayerSqlSdeAbstract
    {

    #region Protected

        ///<inheritdoc/>
        protected internal override void sqlQueryGetGeometry(long _uid, DRAROVEL_ShapeType _shapetype, int _points, int _cursor)
        {
            DRAROVEL_LayerSqlSdeAdoNet _this = this;

            // optimized version of GeometryField query for binary DBMS

              byte[] pblobp ;
              int i, j;
              int ph = 0 ;
              object arow;
              object ppblob = null;
              object tmpshp;
              pblobp = null ;

              cursorSql[_cursor].currShape = null ;

              // oracle and long raw
              if(oGisDb.IsOracle && (geometryFieldCast==UpperCase("LongRaw")))
              {
                try
                {
                  _this.sqlTableOpenReadEx(2, nameTableGeometry, _uid, 0);
                  ph = VarToInt32(oGisDb.sqlTableGetField(2, nameColumnGeometry));
                  oGisDb.sqlTableClose(2);
                }
                catch (System.Exception ) // no exception
                {
                  ph = 0;
                  oGisDb.sqlTableClose(2);
                }

                if (ph == 0) {
                  return;
                }

                ppblob = VarArrayCreate(new int[]{0, ph-1}, 5);

                int i82_ = CeilS(1.0*ph / _this.getBufferSize());
                for (i=1 ; i <= i82_; i++ )
                {
                  try
                  {
                    _this.sqlTableOpenReadEx(2, nameTableGeometry, _uid, i);
                    arow = oGisDb.sqlTableGetField(2, nameColumnGeometry);

                    int i247_ = VarArrayHighBound(arow, 1);
                    for (j=0 ; j <= i247_; j++ )
                    {
                      (ppblob as System.Array).SetValue(VarArrayGetItem(arow, j), _this.getBufferSize()*(i-1)+j);
                    }
                    oGisDb.sqlTableClose(2);
                    arow = Unassigned();
                  }
                  catch (System.Exception ) // no exception
                  {
                    oGisDb.sqlTableClose(2);
                    arow = Unassigned();
                    ppblob = Unassigned();
                  }
                }

                try
                {
                  if ((_this.storTypeIsBinary() || _this.storTypeIsLob()) || _this.storTypeIsStGeometry())
                  {
                      cursorSql[_cursor].currShape = (DRAROVEL_Shape)(_this.createFromSCB(ppblob, _shapetype, _points, _uid));
                  }
                  else
                  {
                      cursorSql[_cursor].currShape = (DRAROVEL_Shape)(DRAROVEL_GeometryFactory.GisCreateShapeFromWKB(ppblob, null, null, false, -1, this)) ;
                  }
                }
                catch (System.Exception ) // no exception
                {
                    tmpshp = cursorSql[_cursor].currShape;FreeObject(ref tmpshp);cursorSql[_cursor].currShape = (DRAROVEL_Shape)(tmpshp);
                }
              }
              // normal select
              else if (_this.storTypeIsGeometry() || _this.storTypeIsGeography())
              {
                  pblobp = oGisDb.sqlQueryGetGeomPtr(_this.getCmdGEOMETRY(), _cursor, ref ph);
                  try
                  {
                      if (pblobp != null)
                      {
                          if (_this.storTypeIsGeometry())
                          {
                              cursorSql[_cursor].currShape = DRAROVEL_GeometryFactoryEnt.GisCreateShapeFromSqlGeometry(pblobp, ph);
                          }
                          else if (_this.storTypeIsGeography())
                          {
                              cursorSql[_cursor].currShape = DRAROVEL_GeometryFactoryEnt.GisCreateShapeFromSqlGeography(pblobp, ph);
                          }

                          oGisDb.sqlQueryUnPrepareGetGeom(_cursor);
                      }
                      else
                          cursorSql[_cursor].currShape = null;
                  }
                  catch (System.Exception ) // no exception
                  {
                      cursorSql[_cursor].currShape = null;
                      return;
                  }
              }
              else
              {
                  ppblob = oGisDb.sqlQueryGetGeomVAR(_this.getCmdGEOMETRY(), "", _cursor, false);

                  try
                  {
                    if ((_this.storTypeIsBinary() || _this.storTypeIsLob()) || _this.storTypeIsStGeometry())
                    {
                        cursorSql[_cursor].currShape = (DRAROVEL_Shape)(_this.createFromSCB(ppblob, _shapetype, _points, _uid));
                    }
                    else
                    {
                        cursorSql[_cursor].currShape = (DRAROVEL_Shape)(DRAROVEL_GeometryFactory.GisCreateShapeFromWKB(ppblob, null, null, false, -1, this)) ;
                    }
                  }
                  catch (System.Exception ) // no exception
                  {
                      tmpshp = cursorSql[_cursor].currShape;FreeObject(ref tmpshp);cursorSql[_cursor].currShape = (DRAROVEL_Shape)(tmpshp);
                  }
              }

              

              if (cursorSql[_cursor].currShape == null) {
                return;
              }
              switch (cursorSql[_cursor].currShape.ShapeType)
              {
                case DRAROVEL_ShapeType.Point:
                  cursorSql[_cursor].currPoint.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                  tmpshp = cursorSql[_cursor].currShape;FreeObject(ref tmpshp);cursorSql[_cursor].currShape = (DRAROVEL_Shape)(tmpshp);
                  cursorSql[_cursor].currShape = (DRAROVEL_Shape)(cursorSql[_cursor].currPoint);
                break;
                case DRAROVEL_ShapeType.MultiPoint:
                  cursorSql[_cursor].currMultipoint.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                  tmpshp = cursorSql[_cursor].currShape;FreeObject(ref tmpshp);cursorSql[_cursor].currShape = (DRAROVEL_Shape)(tmpshp);
                  cursorSql[_cursor].currShape = (DRAROVEL_Shape)(cursorSql[_cursor].currMultipoint);
                break;
                case DRAROVEL_ShapeType.Arc:
                  cursorSql[_cursor].currArc.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                  tmpshp = cursorSql[_cursor].currShape;FreeObject(ref tmpshp);cursorSql[_cursor].currShape = (DRAROVEL_Shape)(tmpshp);
                  cursorSql[_cursor].currShape = (DRAROVEL_Shape)(cursorSql[_cursor].currArc);
                break;
                case DRAROVEL_ShapeType.Polygon:
                  cursorSql[_cursor].currPolygon.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                  tmpshp = cursorSql[_cursor].currShape;FreeObject(ref tmpshp);cursorSql[_cursor].currShape = (DRAROVEL_Shape)(tmpshp);
                  cursorSql[_cursor].currShape = (DRAROVEL_Shape)(cursorSql[_cursor].currPolygon);
                break;
                case DRAROVEL_ShapeType.Complex:
                  cursorSql[_cursor].currComplex.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this, DRAROVEL_DimensionType.Unknown);
                  tmpshp = cursorSql[_cursor].currShape;FreeObject(ref tmpshp);cursorSql[_cursor].currShape = (DRAROVEL_Shape)(tmpshp);
                  cursorSql[_cursor].currShape = (DRAROVEL_Shape)(cursorSql[_cursor].currComplex);
                break;
                case DRAROVEL_ShapeType.MultiPatch:
                  cursorSql[_cursor].currMultiPatch.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                  tmpshp = cursorSql[_cursor].currShape;FreeObject(ref tmpshp);cursorSql[_cursor].currShape = (DRAROVEL_Shape)(tmpshp);
                  cursorSql[_cursor].currShape = (DRAROVEL_Shape)(cursorSql[_cursor].currMultiPatch);
                break;
                default:
                  cursorSql[_cursor].currShape = null;
                break;
              };
        }

        protected internal override void sqlTableAppend(int _id, string _table)
        {
            DRAROVEL_LayerSqlSdeAdoNet _this = this;
            _this.macroTableAppend(_id, _table);
        }

        /// <summary>
        /// Prepare a simple command.
        /// </summary>
        /// <param name="_id">
        /// command id
        /// </param>
        /// <param name="_table">
        /// table name
        /// </param>
        /// <param name="_uid">
        /// table name
        /// </param>
        /// <param name="_part">
        /// Part Number.
        /// </param>
        protected internal void sqlTableOpenReadEx(int _id, string _table, long _uid, int _part)
        {
              DRAROVEL_LayerSqlSdeAdoNet _this = this;
              string s = _this.prepareSelectCommandEx(_table, _uid, _part);
              oGisDb.sqlTableOpenRead(_id, s);
        }

        protected internal override void sqlTableOpenWrite(int _id, string _table, string _uidCol, long _uidVal)
        {
            DRAROVEL_LayerSqlSdeAdoNet _this = this;
            oGisDb.sqlTableOpenWrite(_id, _this.prepareUpdateCommand(_table,_uidCol));
            oGisDb.sqlTableSetField(_id,  _uidCol, _uidVal, 1);
        }

        protected internal override void sqlTableSetGeometry(int _id, string _name, DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerSqlSdeAdoNet _this = this;
            DRAROVEL_Shape lShape;
            object pblob = null ;
            object tmpshp;

            lShape = _shp;
              try
              {
              if ((storageName == UpperCase("SdeBinary")) ||
                 (storageName == UpperCase("SdeLob")))
              {
                _this.exportToSCB(lShape, ref pblob);
              }
              else
              if (storageName == UpperCase("SdeOgcWkb"))
              {
                lShape.ExportToWKB(ref pblob);
              }
              else
              // Geometry storage in MSSQL cannot load Circular Strings
              if ( storageName == UpperCase("SdeGeometry") )
              {
                DRAROVEL_GeometryFactoryEnt.GisExportShapeToSqlGeometry(lShape, authSrId, ref pblob);
              }
              else if ( storageName == UpperCase("SdeGeography") )
              {
                DRAROVEL_GeometryFactoryEnt.GisExportShapeToSqlGeography(lShape, authSrId, ref pblob);
              }
                  oGisDb.sqlTableSetGeometry(_id,  _name, pblob, null);

                  if (_shp != lShape)
                  {
                      tmpshp = lShape;FreeObject(ref tmpshp);lShape = (DRAROVEL_Shape)(tmpshp);
                  }
              }
              catch (System.Exception ) // no exception
              {
                  if (_shp != lShape)
                  {
                      tmpshp = lShape;FreeObject(ref tmpshp);lShape = (DRAROVEL_Shape)(tmpshp);
                  }
              }
        }

        protected internal override void sqlTablePost(int _id)
        {
        }

        protected internal override string sqlQueryNameGEOUID(int _cursor)
        {
            DRAROVEL_LayerSqlSdeAdoNet _this = this;
              if(fixGEOUID<0)
                fixGEOUID = oGisDb.sqlQueryNameGEOUID(_this.getCmdGEOUID(0), _this.getCmdGEOUID(1), _cursor);


              string result = _this.getCmdGEOUID(fixGEOUID);
              return result;
        }

        protected internal override object sqlQueryGetGEOUID(int _cursor)
        {
            object result ;
            result = oGisDb.sqlQueryGetGEOUID((string)(sqlQueryNameGEOUID(_cursor)),  _cursor);
            return result;
        }

        /// <inheritdoc/>
        protected internal override object sqlQueryGetNUMOFPTS(int _cursor)
        {
            DRAROVEL_LayerSqlSdeAdoNet _this = this;
              object result = (object)(oGisDb.sqlQueryGetField(_this.getCmdNUMOFPTS(), _cursor));
              return result;
        }

        protected internal override int bindFieldInternal(string _name, int _cursor)
        {
            int result = oGisDb.sqlBindField(_name, _cursor);
            return result;
        }

        /// <inheritdoc/>
        protected internal override object getBindedFieldInternal(object _shape, int _field, int _cursor)
        {
            object result;
            DRAROVEL_Shape segment;
            bool nochange;

              result = Unassigned() ;
              segment = _shape as DRAROVEL_Shape;
              if (segment == null) {
                return result;
              }
              if (segment.Uid == -1) {
                return result;
              }

              // if modified then fetch data from disk as shapes will trigger values
              if( segment.IsEditable )
              {
                if( macroFetchRecord(segment.Uid, _cursor) )
                    oGisDb.sqlGetBindedField(-1, true, _cursor);
              }

              nochange = (cursorSql[_cursor].currShape == null) ||
                         (cursorSql[_cursor].currShape.Uid != segment.Uid);

              if(  nochange )
                cursorSql[_cursor].currShape = GetShape(segment.Uid, _cursor);

              result = (object)(oGisDb.sqlGetBindedField(_field, nochange, _cursor));


              return result;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            object tmpdbfld = oGisDb;FreeObject(ref tmpdbfld);oGisDb = (DRAROVEL_DbAbstract)(tmpdbfld);
              base.doDestroy();
        }

    #endregion Protected
    #region Public

        /// <summary>
        /// Create an instance of a DRAROVEL_LayerSqlSdeAdoNet.
        /// </summary>
        public DRAROVEL_LayerSqlSdeAdoNet()
            : base()
        {
            oGisDb = new DRAROVEL_DbAdoNet() ;
        }

        /// <inheritdoc/>
        public override bool PreRecognize(string _path, ref string _new_path)
        {
            bool result = (oGisDb.PreRecognize(_path, "SdeBinary",4) || oGisDb.PreRecognize(_path, "SdeOgcWkb",4) || oGisDb.PreRecognize(_path, "SdeLob",4) || 
                    oGisDb.PreRecognize(_path, "SdeGeometry",4) || oGisDb.PreRecognize(_path, "SdeGeography",4) || oGisDb.PreRecognize(_path, "SdeStGeometry",4) || 
                    oGisDb.PreRecognize(_path, "SdeSdoGeometry",4)) ;
            return result;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
        return DRAROVEL_LayerSqlSdeAdoNet.MetaClass.Instance;
    }

    #endregion Public

    #region Metaclass

        /// <summary>
        /// Class that holds meta information about associated class.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerSqlSdeAbstract.MetaClass
        {
            /// <summary>
            /// Indication that this (custom) layer is shared by all
            /// Viewers/Threads etc.
            /// </summary>
            public static readonly DRAROVEL_LayerSqlSdeAdoNet.MetaClass Instance = new DRAROVEL_LayerSqlSdeAdoNet.MetaClass() ;

    #region "special"

        protected internal MetaClass() {}

    #endregion "special"
            /// <inheritdoc/>
            public override Type ActualType()
        {
        return typeof(LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdeAdoNet);
        }

            /// <inheritdoc/>
            public override Object @new()
        {
        return new LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdeAdoNet() ;
        }
        }


    #endregion Metaclass
    } // end of class DRAROVEL_LayerSqlSdeAdoNet

} // end of namespace
