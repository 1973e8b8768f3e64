/*
 * Converts shapes to and from a flat byte buffer (the SCB) and manages the per-cursor SQL state of
 * a vector layer stored in a spatial database. createFromSCB pins the buffer, picks a shape class
 * from the shape type and from the hasElevation and hasMeasure flags, and hands the bytes after an
 * 8-byte header to getPoints2D, getMultiPoints2D or getPartsPoints2D. exportToSCB works the other
 * way: it sizes a buffer from the point count and dimension, writes a header, delegates the body
 * to the store helpers and then calls storeSCBEndian. macroFetchRecord reuses a cursor's open
 * query when its current row already has the wanted uid and otherwise reopens it with a
 * storage-type-specific command; getFieldInternal reads field values through it. setUp reads the
 * table structure with macroAddField as the per-field callback, while cursorOpen and cursorClose
 * keep the cursorSql array in step with the base cursors.
 */
using System;
using LorlaRel.RTL;

using System.Drawing;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Generic Vector abstract class for implemnting SQL providers (MS SQL, ArcSDE).
    /// </summary>
	public abstract partial class DRAROVEL_LayerSqlSdeAbstract : DRAROVEL_LayerVectorSqlAbstract
	{
        #region ---------- scb methods ---------

        /// <summary>
        /// Builds a shape with the given uid from an SCB byte array and returns it, or returns
        /// whatever FreeObject leaves in the reference when the parsed shape turns out empty; _scb
        /// is read through an "as byte[]" cast.
        /// </summary>
        protected internal DRAROVEL_Shape createFromSCB( Object _scb , DRAROVEL_ShapeType _type , int _points , long _uid )              
		{
            // Parsing starts after an 8-byte header; _off is passed by ref so each reader advances
            // it as it consumes bytes.
            int _off = 8;
            // One more than the high bound of dimension 1, i.e. the byte count of a zero-based
            // array: a high bound of 99 gives _len = 100.
            int _len = LorlaRel.RTL.__Global.VarArrayHighBound(_scb, 1) + 1;

            byte[] _arr = _scb as byte[];
            // Pinning keeps the array from moving while the readers work through raw addresses;
            // the handle is released in the outer finally.
            GCHandle gch = GCHandle.Alloc(_arr, GCHandleType.Pinned);
            IntPtr _ptvar = gch.AddrOfPinnedObject();
            // _ptvar keeps the array start while _bytes is moved to the first byte after the
            // header; the readers receive both.
            IntPtr _bytes = _ptvar;
            _bytes = _ptvar + _off;

            // Stays null if the default case throws, so the finally block skips freeing in that
            // case.
            DRAROVEL_Shape _resshp =null;
            try
            {
                // For each type the dimension follows the flags: both set gives XYZM, only
                // elevation gives XYZ, only measure gives XYM, and neither uses the constructor
                // without a dimension argument.
                switch ( _type )
                {
                    case DRAROVEL_ShapeType.Point :
                        if ( hasElevation && hasMeasure )
                          _resshp  = new DRAROVEL_ShapePoint    ( null                , null ,
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYZM ) as DRAROVEL_Shape ;
                        else
                        if ( hasElevation && !hasMeasure )
                          _resshp  = new DRAROVEL_ShapePoint    ( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYZ ) as DRAROVEL_Shape ;
                        else
                        if ( !hasElevation && hasMeasure )
                          _resshp  = new DRAROVEL_ShapePoint    ( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYM ) as DRAROVEL_Shape ;
                        else
                          _resshp  = new DRAROVEL_ShapePoint    ( null                , null , 
                                     false , _uid , this ) as DRAROVEL_Shape ;

                        // The shape is locked internally while it is filled; Unlock sits in a
                        // finally so a failing reader does not leave it locked.
                        _resshp.Lock( DRAROVEL_Lock.Internal ) ;
                        try
                        {
                            getPoints2D ( _ptvar, _bytes, _resshp, ref _off, _len ) ;
                        }
                        finally
                        {
                            _resshp.Unlock();
                        }
                        break ;
                    case DRAROVEL_ShapeType.MultiPoint :
                        if ( hasElevation && hasMeasure )
                          _resshp  = new DRAROVEL_ShapeMultiPoint( null                , null ,
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYZM ) as DRAROVEL_Shape ;
                        else
                        if ( hasElevation && !hasMeasure )
                          _resshp  = new DRAROVEL_ShapeMultiPoint( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYZ ) as DRAROVEL_Shape ;
                        else
                        if ( !hasElevation && hasMeasure )
                          _resshp  = new DRAROVEL_ShapeMultiPoint( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYM ) as DRAROVEL_Shape ;
                        else
                          _resshp  = new DRAROVEL_ShapeMultiPoint( null                , null , 
                                     false , _uid , this ) as DRAROVEL_Shape ;

                        _resshp.Lock( DRAROVEL_Lock.Internal ) ;
                        try
                        {
                            // Multi-point data goes through its own reader; the shape is built the
                            // same way as in the Point case.
                            getMultiPoints2D( _ptvar, _bytes, _resshp, ref _off, _len ) ;
                        }
                        finally
                        {
                            _resshp.Unlock();
                        }
                    break ;

                    case DRAROVEL_ShapeType.Arc :
                        if ( hasElevation && hasMeasure )
                          _resshp  = new DRAROVEL_ShapeArc      ( null                , null ,  
                                     false , _uid , this ,
                                     DRAROVEL_DimensionType.XYZM ) as DRAROVEL_Shape ;
                        else
                        if ( hasElevation && !hasMeasure )
                          _resshp  = new DRAROVEL_ShapeArc      ( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYZ ) as DRAROVEL_Shape ;
                        else
                        if ( !hasElevation && hasMeasure )
                          _resshp  = new DRAROVEL_ShapeArc      ( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYM ) as DRAROVEL_Shape ;
                        else
                          _resshp  = new DRAROVEL_ShapeArc      ( null                , null , 
                                     false , _uid , this ) as DRAROVEL_Shape ;

                        _resshp.Lock( DRAROVEL_Lock.Internal ) ;
                        try
                        {
                            // Arcs and polygons share getPartsPoints2D; the last argument is false
                            // here and true in the Polygon case.
                            getPartsPoints2D( _ptvar, _bytes, _resshp, ref _off, _len, false ) ;
                        }
                        finally
                        {
                           _resshp.Unlock();
                        }
                    break ;
                    case DRAROVEL_ShapeType.Polygon :
                        if ( hasElevation && hasMeasure )
                          _resshp  = new DRAROVEL_ShapePolygon  ( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYZM ) as DRAROVEL_Shape ;
                        else
                        if ( hasElevation && !hasMeasure )
                          _resshp  = new DRAROVEL_ShapePolygon  ( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYZ ) as DRAROVEL_Shape ;
                        else
                        if ( !hasElevation && hasMeasure )
                          _resshp  = new DRAROVEL_ShapePolygon  ( null                , null , 
                                     false , _uid , this , 
                                     DRAROVEL_DimensionType.XYM ) as DRAROVEL_Shape ;
                        else
                          _resshp  = new DRAROVEL_ShapePolygon  ( null                , null , 
                                     false , _uid , this ) as DRAROVEL_Shape ;

                        _resshp.Lock( DRAROVEL_Lock.Internal ) ;
                        try
                        {
                            getPartsPoints2D( _ptvar, _bytes, _resshp, ref _off, _len, true ) ;
                        }
                        finally
                        {
                           _resshp.Unlock();
                        }
                    break ;
                    default:
                        // Any other type, including MultiPatch, is rejected here, although
                        // exportToSCB writes MultiPatch shapes.
                        throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_UNSUPPORTEDFEATURE), "", (int)_type );
                }
            }
            finally
            {
                // An empty result is released, and the local takes back whatever FreeObject leaves
                // in the reference, which is what the method returns.
                if ( _resshp != null && _resshp.IsEmpty )
                {
                    Object _obj = _resshp;
                    LorlaRel.RTL.__Global.FreeObject( ref _obj );
                    _resshp = _obj as DRAROVEL_Shape;
                }
                // Unpinned on every path, including when a reader or the default case throws.
                gch.Free();
            }

            return _resshp ;
		}

		/// <summary>
		/// Writes the shape into a new SCB byte array in _scb; a null or empty shape returns at
		/// once and leaves _scb unchanged.
		/// </summary>
		protected internal void exportToSCB( DRAROVEL_Shape _shp, ref Object _scb )
		{
            uint oSCBsize;
            byte oStorageType;
            byte oDimension;
            long _count;
            byte[] _parr;
            int _c;
            int _start;
            long _max;

            if ( _shp == null )
                return;
            if ( _shp.IsEmpty )
                return;

            // The shape is locked for projection for the whole export and unlocked in the finally
            // block, also on the early return for zero parts.
            _shp.Lock(DRAROVEL_Lock.Projection) ;
			try
			{
				_count   = 0 ;
				DRAROVEL_Shape _shape = _shp;

                uint parts = (uint)_shape.GetNumParts ();
                // A shape with no parts gets a single-element array with bounds 0 to 0 instead of
                // a full header and body.
                if (parts == 0)
                {
                    _scb = LorlaRel.RTL.__Global.VarArrayCreate(new int[] { 0, 0 }, 5);
                    return;
                }

                uint points = (uint)_shape.GetNumPoints();

                // Buffer size is an 8-byte header plus a fixed width per point that depends on
                // dimension and isNewVersion; XYZ and XYM share a width. Example: 10 XY points
                // with isNewVersion give 8 + 10*18 = 188 bytes, and 10 XYZM points without it give
                // 8 + 10*20 = 208.
                switch (_shape.Dimension)
                {
                    case DRAROVEL_DimensionType.XYZ:
                        oDimension = 1;
                        if (isNewVersion)
                            oSCBsize = 8 + (points * 27);
                        else
                            oSCBsize = 8 + (points * 15);
                        break;
                    case DRAROVEL_DimensionType.XYM:
                        oDimension = 2;
                        if (isNewVersion)
                            oSCBsize = 8 + (points * 27);
                        else
                            oSCBsize = 8 + (points * 15);
                        break;
                    case DRAROVEL_DimensionType.XYZM:
                        oDimension = 3;
                        if (isNewVersion)
                            oSCBsize = 8 + (points * 36);
                        else
                            oSCBsize = 8 + (points * 20);
                        break;
                    default:
                        oDimension = 0;
                        if (isNewVersion)
                            oSCBsize = 8 + (points * 18);
                        else
                            oSCBsize = 8 + (points * 10);
                        break;
                }
                // Bounds 0 to oSCBsize - 1, so the array holds exactly oSCBsize bytes.
                _scb = LorlaRel.RTL.__Global.VarArrayCreate(new int[] { 0, (int)(oSCBsize - 1) }, 5);
                _parr = _scb as byte[];
                _c = 0;
                // _start keeps the position where the header begins, which storeSCBEndian receives
                // later.
                _start = _c;
                // Both branches reserve the same room before the dimension byte: four skipped
                // bytes plus a one-byte storage type, or five skipped bytes.
                if (isNewVersion) {
                    incCount(ref _c, 4);
                    oStorageType = 1;
                    storeSCBData(ref _parr, ref _c, oStorageType, 1);

                } else {
                    incCount(ref _c, 5);
                }
                storeSCBData(ref _parr, ref _c, oDimension, 1);
                // Two more bytes are skipped after the dimension byte, and the shape body follows.
                incCount(ref _c, 2);

                // MultiPatch is stored through the same parts path as Polygon, with the flag set
                // to true.
                switch (_shape.ShapeType)
                {
                    case DRAROVEL_ShapeType.Point:
                        storePoint(ref _parr, ref _c, _shape);
                        break;
                    case DRAROVEL_ShapeType.MultiPoint:
                        storeMultiPoint(ref _parr, ref _c, _shape);
                        break;
                    case DRAROVEL_ShapeType.Arc :
                        storeParts( ref _parr, ref _c, _shape, false ) ;
                        break ;
                    case DRAROVEL_ShapeType.Polygon:
                    case DRAROVEL_ShapeType.MultiPatch:
                        storeParts( ref _parr, ref _c, _shape, true ) ;
                        break ;
                    default:
                        throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_UNSUPPORTEDFEATURE), "", (int)_shape.ShapeType );
                }

                // _max is the position reached minus the 8 header bytes; with _c at 188 it is 180.
                _max = _c - 8;

                _count = 0 ;
                // The same buffer is passed as both arguments, together with the header start and
                // the length after the header.
                storeSCBEndian( ref _parr, ref _parr, ref _start, ref _max ) ;
			}
			finally
			{
					_shp.Unlock();
			}
		}
        #endregion
        #region macros

        /// <summary>
        /// Internal method called by structure reader.
        /// </summary>
        /// <param name="_uidname">name of Uid field.</param>
        /// <param name="_name">field name</param>
        /// <param name="_type">requested type</param>
        /// <param name="_width">AddFieldInternal parameter</param>
        /// <param name="_decimal">AddFieldInternal parameter</param>
        /// <param name="_saved">AddFieldInternal parameter</param>
        /// <param name="_binary">AddFieldInternal parameter</param>
		protected internal  void macroAddField( String _uidname,
                                     String _name, DRAROVEL_FieldType _type, int _width, int _decimal,
		                             bool _saved = true ,
        					         int  _binary = 0)
		{
			// AddFieldInternal is expected to append, because the marking below uses the last
			// entry of Fields.
			AddFieldInternal( _name, _type, _width, _decimal, _saved, _binary ) ;
			// Runs as the callback of sqlQueryStructure in setUp; when the added field matches
			// _uidname by CompareText, that field becomes the layer's hidden, read-only UID field
			// flagged as file format.
			if( LorlaRel.RTL.__Global.CompareText( _name, _uidname ) == 0 && ( Fields.Count > 0 ) )
			{
				DRAROVEL_FieldInfo fi = FieldInfo( Fields.Count - 1 ) ;
				fi.FileFormat  = true ;
				fi.ReadOnly    = true ;
				fi.Hidden      = true ;
				fi.IsUID       = true ;
			}
		}

        /// <summary>
        /// Internal method called to select record by GEOUID.
        /// </summary>
        /// <param name="_uid">shape uid</param>
        /// <param name="_cursor">cursor</param>
        protected internal virtual   bool macroFetchRecord( long _uid, int _cursor )
		{
			bool  doOpen   ;

			// Reopening is the default; it is skipped only when the cursor is not at EOF and its
			// current row already has the requested uid.
			doOpen = true;
			if( !oGisDb.sqlQueryEof( _cursor ) )
				if( LorlaRel.RTL.__Global.VarToInt32( sqlQueryGetGEOUID( _cursor ) ) == _uid )
					doOpen= false ;
			if( doOpen )
            {
				// The old query is closed before reopening, so the cursor is always left on a
				// query filtered to this uid.
				oGisDb.sqlQueryClose( _cursor );
                // The command depends on the storage type: geometry or geography uses command 76
                // with a uid filter on TableFeatures, ST or SDO geometry uses command 67 with
                // columnsNames and castGeometry, and any other type uses command 54 with
                // ViewFeatures and TableGeometry.
                if ( storTypeIsGeometry() || storTypeIsGeography() )
                    oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( getCmd(76),
                                                          TableFeatures , 
                                                          LorlaRel.RTL.__Global.Format("%s=%d", nameColumnFeaUid, _uid ) , "" ) ,
                                        _cursor ) ;
                else if ( storTypeIsStGeometry() || storTypeIsSdoGeometry() )
                    oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( getCmd(67), 
                                                          columnsNames, castGeometry , 
                                                          TableGeometry , 
                                                          LorlaRel.RTL.__Global.Format( " WHERE %s=%d",nameColumnFeaUid, _uid ) ),
                                        _cursor ) ;
                else
                    oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( getCmd(54), 
                                                          ViewFeatures , TableGeometry , _uid, nameColumnFeaUid ) ,
                                        _cursor ) ;
			}
            // True means the query was reopened; false means the current row was reused.
            return doOpen;
		}
		#endregion  // macros

        /// <summary>
        /// Internal method to get UNASSIGNED if requested field not found.
        /// </summary>
        /// <param name="_uid">UID of shape.</param>
        /// <param name="_name">field name.</param>
        /// <param name="_cursor">cursor number.</param>
        /// <returns>found value</returns>
		protected internal override Object getFieldInternal(long _uid, String _name, int _cursor)
		{
			// Held for the whole lookup, since macroFetchRecord may close and reopen the cursor's
			// query.
			lockThread();
			try
			{
				// A negative uid yields Unassigned without touching the database.
				if( _uid < 0 )
                    return LorlaRel.RTL.__Global.Unassigned();
				
                macroFetchRecord( _uid, _cursor );
                if (!oGisDb.sqlQueryEof(_cursor))
                    try
                    {
                        // Any exception while reading the field also yields Unassigned, so a
                        // missing column does not propagate.
                        return oGisDb.sqlQueryGetField(_name, _cursor);
                    }
                    catch (System.Exception) { return LorlaRel.RTL.__Global.Unassigned(); }
                else
					return LorlaRel.RTL.__Global.Unassigned();
			}
			finally
			{
				unlockThread();
			}
		}

        /// <summary>
        /// Internal method to init all objects.
        /// </summary>
        protected internal override void setUp()
        {
            // Enterprise support is enabled and FUseRTree is turned off before base.setUp runs.
            __Global.EnableEnterprise(this);
            FUseRTree = false;

            base.setUp();
            macroInitSetUp();

            if (storTypeIsStGeometry() || storTypeIsSdoGeometry())
            {
                // For ST or SDO storage the query is opened with the extended column list and a
                // uid = 0 filter, and it serves to read the column structure.
                columnsNames = prepareColumnsNamesEx();

                oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( getCmd(51), columnsNames, TableFeatures , LorlaRel.RTL.__Global.Format( "%s=0", nameColumnFeaUid ) ) , 0 ) ;
                // columnsNames is reset to an empty string before the structure read and then
                // rebuilt with prepareColumnsNames once cursor 0 is closed.
                columnsNames = "";
                // Each column found is passed to macroAddField, which marks the nameColumnFeaUid
                // column as the UID field.
                oGisDb.sqlQueryStructure(nameTableFeatures, nameColumnFeaUid, macroAddField);
                oGisDb.sqlQueryClose(0);

                columnsNames = prepareColumnsNames();
            }
            else
            {
                // Other storage types read the structure from command 52 on TableFeatures with the
                // same uid = 0 filter on cursor 0.
                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(52), TableFeatures, LorlaRel.RTL.__Global.Format( "%s=0", nameColumnFeaUid )), 0);
                oGisDb.sqlQueryStructure(nameTableFeatures, nameColumnFeaUid, macroAddField);
                oGisDb.sqlQueryClose(0);
            }

            // fixGEOUID starts at -1 once setUp ends.
            fixGEOUID = -1;

            FFileInfo = "ArcSDE for Vector Storage (TTKLS)";
		}

        /// <summary>
        /// Internal method to init new cursor object.
        /// </summary>
        /// <returns>new cursor number</returns>
        protected internal override int cursorOpen()
        {
            int res;

            lockThread();

            try
            {

                // The base class assigns the cursor number, which is also the index into
                // cursorSql.
                res = base.cursorOpen();

                // The array grows only when the index is beyond its end; with a length of 2 and
                // res = 3 it is resized to 4.
                if (res >= (cursorSql != null ? cursorSql.Length : 0))
                {
                    int _size = res + 1;
                    Array.Resize<T_cursorSql_LayerSqlSde>(ref cursorSql, _size);
                }
                cursorSql[res].curInUse = true;
                // Each cursor gets its own set of empty shapes, one per shape kind, which
                // cursorClose releases.
                cursorSql[res].currPoint = new DRAROVEL_ShapePoint(null, null, false, -1, null);
                cursorSql[res].currMultipoint = new DRAROVEL_ShapeMultiPoint(null, null, false, -1, null);
                cursorSql[res].currArc = new DRAROVEL_ShapeArc(null, null, false, -1, null);
                cursorSql[res].currPolygon = new DRAROVEL_ShapePolygon(null, null, false, -1, null);
                cursorSql[res].currComplex = new DRAROVEL_ShapeComplex(null, null, false, -1, null);
                cursorSql[res].currMultiPatch = new DRAROVEL_ShapeMultiPatch(null, null, false, -1, null);
                cursorSql[res].disableJoinPrimary = false;
                cursorSql[res].disableJoin = false;

                // A database cursor is opened only for numbers above 1; cursors 0 and 1 are not
                // opened here.
                if (res > 1)
                    oGisDb.cursorOpen(res);
            }
            finally
            {
                unlockThread();
            }
            return res;
        }

        /// <summary>
        /// Internal method to close cursor object.
        /// </summary>
        /// <param name="_cursor">cursor number</param>
        protected internal override void cursorClose(int _cursor)
        {
            int i;
            Object obj;

            lockThread();
            try
            {
                // Marked unused first so the trimming loop below can drop this entry when it is at
                // the end.
                cursorSql[_cursor].curInUse = false;

                // Each per-cursor shape is released through FreeObject, and the field takes back
                // what FreeObject leaves in the reference.
                obj = cursorSql[_cursor].currPoint;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cursorSql[_cursor].currPoint = obj as DRAROVEL_ShapePoint;
                obj = cursorSql[_cursor].currMultipoint;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cursorSql[_cursor].currMultipoint = obj as DRAROVEL_ShapeMultiPoint;
                obj = cursorSql[_cursor].currArc;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cursorSql[_cursor].currArc = obj as DRAROVEL_ShapeArc;
                obj = cursorSql[_cursor].currPolygon;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cursorSql[_cursor].currPolygon = obj as DRAROVEL_ShapePolygon;
                obj = cursorSql[_cursor].currComplex;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cursorSql[_cursor].currComplex = obj as DRAROVEL_ShapeComplex;
                obj = cursorSql[_cursor].currMultiPatch;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cursorSql[_cursor].currMultiPatch = obj as DRAROVEL_ShapeMultiPatch;

                // Trailing unused entries are removed from the end until an in-use one is met.
                // Example: with length 4, entries 3 and 2 unused and entry 1 in use, the array
                // ends at length 2; an unused entry in the middle stays.
                for (i = (cursorSql != null ? cursorSql.Length : 0)-1; i >= 0; i-- )
                {
                    if ( !cursorSql[i].curInUse )
                        Array.Resize<T_cursorSql_LayerSqlSde>(ref cursorSql, i);
                    else
                        break;
                }
                // The database cursor is closed for any number above 0 when oGisDb is set, and the
                // base class then releases the cursor number.
                if (_cursor > 0 && oGisDb != null)
                    oGisDb.cursorClose(_cursor);
                base.cursorClose(_cursor);
            }
            finally
            {
                unlockThread();
            }
        }
	}
}
