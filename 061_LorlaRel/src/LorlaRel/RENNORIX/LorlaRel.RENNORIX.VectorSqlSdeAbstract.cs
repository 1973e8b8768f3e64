// Suppressing warnings
#pragma warning disable 0108

namespace LorlaRel.RENNORIX
{
    using System;
    using System.Text;
    using LorlaRel.RTL;
    #region DRAROVEL_LayerSqlSdeAbstract

    /// <summary>
    ///   Abstract SQL SDE class for all ESRI SDE vector layers.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract : DRAROVEL_LayerVectorSqlAbstract
    {
        #region prop fields

        /// <summary>
        ///   Next avaiable GEOUID for Insert.
        /// </summary>
        protected internal int memGID;

        /// <summary>
        ///   Cursors. Only for internal use.
        /// </summary>
        protected internal DRAROVEL_LayerSqlSdeAbstract.T_cursorSql_LayerSqlSde[] cursorSql;

        /// <summary>
        ///   SDE type.
        /// </summary>
        protected internal int storageType;

        /// <summary>
        ///   Storage name.
        /// </summary>
        protected internal string storageName;

        /// <summary>
        ///   True if Z values are stored.
        /// </summary>
        protected internal bool hasElevation;

        /// <summary>
        ///   True if M values are stored.
        /// </summary>
        protected internal bool hasMeasure;

        /// <summary>
        ///   Vertices number.
        /// </summary>
        protected internal int FDimension;

        /// <summary>
        ///   Z minimum value.
        /// </summary>
        protected internal double ZMin;

        /// <summary>
        ///   Z maximum value.
        /// </summary>
        protected internal double ZMax;

        /// <summary>
        ///   M minimum value.
        /// </summary>
        protected internal double MMin;

        /// <summary>
        ///   M maximum value.
        /// </summary>
        protected internal double MMax;

        /// <summary>
        ///   Grid size for first index.
        /// </summary>
        protected internal double idxGridSize1;

        /// <summary>
        ///   Grid size for second index.
        /// </summary>
        protected internal double idxGridSize2;

        /// <summary>
        ///   Grid size for third index.
        /// </summary>
        protected internal double idxGridSize3;

        /// <summary>
        ///   Encoding flags.
        /// </summary>
        protected internal int eflags;

        /// <summary>
        ///   <para>
        ///   Config string for the layeer generation.
        ///   </para>
        ///   <para>
        ///   Can contain:
        ///   GEOMETRY_STORAGE=[ST|SDO|ST;SDO] - layer storage type (collection of
        ///   storage types possible. Types are comma-separated.
        ///   LAYER_DETAILS=[ALL|GEOMETRY|ATTRIBUTES] - type of objects in
        ///   generated layer.
        ///   AUTO_GENERATE_SPATIAL_INDEX=[TRUE|FALSE] - automatically generate
        ///   spatial index if missing, W/O it the layer cannot be created.
        ///   Enabled by default.
        ///   DIMENSION=[2|3|4] - feature dimensionality , optional configuration
        ///   parameter, required only if you want to force dimension value. In
        ///   normal cases it is better to omit this parameter and to extract the
        ///   value automatically from the underlying database.
        ///   SPATIAL_INDEX_TYPE=[GEOMETRY|GRID|SPATIAL INDEX] - type of spatial index -
        ///   optional configuration parameter, required only if you want to
        ///   force spatial index value. In normal cases it is better to omit
        ///   this parameter and to extract the value automatically from the
        ///   underlying database.
        ///   MEASURES=[TRUE|FALSE] - true if the layer have measures, valid only
        ///   for SDO_GEOMETRY(2002,...) - optional configuration parameter,
        ///   required only if you want to force M-measure information. In normal cases
        ///   it is better to omit this parameter and to extract the value
        ///   automatically from the underlying database.
        ///   SRID=srid - geometry SRID value, for SDO_GEOMETRY may be omited, bu
        ///   better to provide this value for avoiding wrong values in generated
        ///   layer CS - optional configuration parameter, required only for ST
        ///   layers
        ///   pecial case is a situation then the layer SRID snd underlying database
        ///   stored data geometry SRID is different, then you can pass BOTH
        ///   values divided by a comma in the SRID string, for example: 4326,27700
        ///   4326 will be regarded as an SRID of a stored geometry the the detail
        ///   layer and 27700 but the CS of the generated layer. in that kind of
        ///   operation the outer LorlaRel.RENNORIX library will transpose the underlying
        ///   database data into the CS of the layer. The result looks OK but is in
        ///   fact a 2-stage transpose which slows down the access as well as
        ///   distorts the original data quality - use this kind of operation only if
        ///   you cannot reorganize the underlying data storage.
        ///   EDITABLE=True|False - determines the layer edit ability. Normal
        ///   default behavior works as follows: if the layer is LAYER type then is
        ///   readonly , if the layer is TABLE type then is editable. However in SQL
        ///   Server case there is a very special limitation for the SQL SERVER GEOMETRY
        ///   storage - the underlying database table must contain PrimaryKey, otherwise
        ///   the layer becames readonly. For other loyers users have here the option
        ///   to switch layer to readonly.
        ///   INDEX_3_GRIDSIZE=[0.5|0.05|100]  six decimal places (precision EPSILON)  =
        ///   0 : GRID GEOMETRY : GRIDSIZE1= 1,000; GRIDSIZE2=10,000   GRIDSIZE3=100,000
        ///   &gt; 0  : LINEAR GEOMETRY: GRIDSIZE1=0.05; GRIDSIZE2=0.5;  GRIDSIZE3=50;
        ///   floating number : LINEAR GEOMETRY: GRIDSIZE1=GRIDSIZE2=GRIDSIZE3=IO_3_GRIDSIZE
        ///   = (default option)  GRIDSIZE1=0.05; GRIDSIZE2=0.5;  GRIDSIZE3=50;
        ///   = &gt;50.0000000  GRIDSIZE1=GRIDSIZE2=GRIDSIZE3=INDEX_3_GRIDSIZE
        ///   Always provide floating point number. If you are not sure which option
        ///   to use - after opening layer enumerate the fea_idx_2 table and find
        ///   out the &gt;lowest&lt; SDO_UID with &gt;gridded&lt; geometry and the &gt;highest&lt;
        ///   SDE_UID with &gt;linear&lt; geometry - then type the SDO_UID into the
        ///   INDEX_3_GRIDSIZE parameter - colums fea_indx_1 - 3 contain grid sizes
        ///   for SDO geometry - read grid sizes and find out the original value;
        ///   guess the value and play with it untill correct result.
        ///   Oracle specifics:  LATIN1_GENERAL_CP1_CI_AS= Latin1_General_CS_AS default.
        ///   LATIN1_GENERAL_CP1_CI_AS= - possible to use global Latin1_General_CI_AI,
        ///   Latin1_General_CI_AS Latin1_General_CS_AI Latin1_General_CS_AS,
        ///   Latin1_General_CS_AS_WS  Latin1_General_CI_AI_KS_WS  ... see
        ///   DllExport Function Oracle9iDataSource (as CHAR)  ALTER TABLE [SDO_RELEVANT |
        ///   SDO_FILTER | SDO_WITHIN_DISTANCE ]
        ///   Oracle 10 and higher:  INDEX_TYPE=[RTREE]  PARTITION=[FALSE]
        ///   Oracle 8:  MAXPROCS=[?]
        ///   </para>
        /// </summary>
        protected internal string layerConfig;

        /// <summary>
        ///   X value in the Advanced Srid.
        /// </summary>
        protected internal double falseX;

        /// <summary>
        ///   Y value in the Advanced Srid.
        /// </summary>
        protected internal double falseY;

        /// <summary>
        ///   Z value in the Advanced Srid.
        /// </summary>
        protected internal double falseZ;

        /// <summary>
        ///   M value in the Advanced Srid.
        /// </summary>
        protected internal double falseM;

        /// <summary>
        ///   Scale xy value in the Advanced Srid.
        /// </summary>
        protected internal double scaleXY;

        /// <summary>
        ///   Scale z value in the Advanced Srid.
        /// </summary>
        protected internal double scaleZ;

        /// <summary>
        ///   Scale m value in the Advanced Srid.
        /// </summary>
        protected internal double scaleM;

        /// <summary>
        ///   X value in the Secondary Srid.
        /// </summary>
        protected internal double falseX2;

        /// <summary>
        ///   Y value in the Secondary Srid.
        /// </summary>
        protected internal double falseY2;

        /// <summary>
        ///   Z value in the Secondary Srid.
        /// </summary>
        protected internal double falseZ2;

        /// <summary>
        ///   M value in the Secondary Srid.
        /// </summary>
        protected internal double falseM2;

        /// <summary>
        ///   Scale xy value in the Secondary Srid.
        /// </summary>
        protected internal double scaleXY2;

        /// <summary>
        ///   Scale z value in the Secondary Srid.
        /// </summary>
        protected internal double scaleZ2;

        /// <summary>
        ///   Scale m value in the Secondary Srid.
        /// </summary>
        protected internal double scaleM2;

        /// <summary>
        ///    True if ST data has a different SRID
        ///    than stored in metadata.
        /// </summary>
        protected internal bool isSecondarySrid;

        /// <summary>
        ///   Geometry UID column name.
        /// </summary>
        protected internal string nameColumnGeoUid;

        /// <summary>
        ///   Table Feature UID name.
        /// </summary>
        protected internal string nameColumnFeaUid;

        /// <summary>
        ///   Table Feature IDX name.
        /// </summary>
        protected internal string nameColumnFeaIdx;

        /// <summary>
        ///   Table Feature JOIN name.
        /// </summary>
        protected internal string nameColumnFeaJoin;

        /// <summary>
        ///   Geometry column name.
        /// </summary>
        protected internal string nameColumnGeometry;

        /// <summary>
        ///  Features table name.
        /// </summary>
        protected internal string nameTableFeatures;

        /// <summary>
        ///   Geometry table name.
        /// </summary>
        protected internal string nameTableGeometry;

        /// <summary>
        ///   Index table name.
        /// </summary>
        protected internal string nameTableIndex;

        /// <summary>
        ///   Geodatabase name.
        /// </summary>
        protected internal string nameDataset;

        /// <summary>
        ///   Geometry type for Microsoft SQL Server.
        /// </summary>
        protected internal string geometryFieldCast;

        /// <summary>
        ///   Cast.
        /// </summary>
        protected internal string castGeometry;

        /// <summary>
        ///   Columns list.
        /// </summary>
        protected internal string columnsNames;

        /// <summary>
        ///   True for SDE v.3 or higher.
        /// </summary>
        protected internal bool isNewVersion;

        /// <summary>
        ///   CS Id.
        /// </summary>
        protected internal int csId;

        /// <summary>
        ///   Main Srid.
        /// </summary>
        protected internal int srId;

        /// <summary>
        ///   Advanced Srid.
        /// </summary>
        protected internal int authSrId;

        /// <summary>
        ///   Layer Id.
        /// </summary>
        protected internal int layerId;

        /// <summary>
        ///   Correction applied to GEOUID.
        /// </summary>
        protected internal int fixGEOUID;

        /// <summary>
        ///   Last uid.
        /// </summary>
        protected internal long lastUid;

        /// <summary>
        ///   Name of database catalog.
        /// </summary>
        protected internal string strCatalog;

        /// <summary>
        ///   Name of database schema.
        /// </summary>
        protected internal string strSchema;

        /// <summary>
        ///   Name of database table.
        /// </summary>
        protected internal string strName;
        #endregion

        #region abstract sql routines

        /// <summary>
        ///   Read a geometry of the current record into the cursor shape.
        /// </summary>
        /// <param name="_uid">geometry uid</param>
        /// <param name="_shapetype">shape type</param>
        /// <param name="_points">number of points</param>
        /// <param name="_cursor">cursor id</param>
        protected internal abstract void sqlQueryGetGeometry( long _uid, DRAROVEL_ShapeType _shapetype, int _points, int _cursor );

        /// <summary>
        ///   Get the name of the GEOUID column of the query.
        /// </summary>
        /// <param name="_cursor">cursor id</param>
        /// <returns>
        ///   column name
        /// </returns>
        protected internal abstract string sqlQueryNameGEOUID( int _cursor );

        /// <summary>
        ///   Get the GEOUID value of the current record.
        /// </summary>
        /// <param name="_cursor">cursor id</param>
        /// <returns>
        ///   value
        /// </returns>
        protected internal abstract object sqlQueryGetGEOUID( int _cursor );

        /// <summary>
        ///   Get the number of points of the current record.
        /// </summary>
        /// <param name="_cursor">cursor id</param>
        /// <returns>
        ///   value
        /// </returns>
        protected internal abstract object sqlQueryGetNUMOFPTS( int _cursor );

        /// <summary>
        ///   Append a new record to a table.
        /// </summary>
        /// <param name="_id">table id</param>
        /// <param name="_table">table name</param>
        protected internal abstract void sqlTableAppend( int _id, string _table );

        /// <summary>
        ///   Open a table record for writing.
        /// </summary>
        /// <param name="_id">table id</param>
        /// <param name="_table">table name</param>
        /// <param name="_uidCol">uid column name</param>
        /// <param name="_uidVal">uid value</param>
        protected internal abstract void sqlTableOpenWrite( int _id, string _table, string _uidCol, long _uidVal );

        /// <summary>
        ///   Post changes of a table.
        /// </summary>
        /// <param name="_id">table id</param>
        protected internal abstract void sqlTablePost( int _id );

        /// <summary>
        ///   Set a geometry field of a table.
        /// </summary>
        /// <param name="_id">table id</param>
        /// <param name="_name">field name</param>
        /// <param name="_shp">shape</param>
        protected internal abstract void sqlTableSetGeometry( int _id, string _name, DRAROVEL_Shape _shp );
        #endregion

        #region special routines -- custom

        /// <summary>
        ///   Get a database schema.
        /// </summary>
        /// <returns>
        ///   Database schema.
        /// </returns>
        protected internal string fget_DatabaseSchema()
        {

            {
                // Uses case 0 of getSchemaName, so an unqualified layer returns "" rather than
                // null.
                string result = getSchemaName( 0 ) ;
                return result;
            }
        }
        /// <summary>
        ///   Get a master table.
        /// </summary>
        /// <returns>
        ///   Master table.
        /// </returns>
        protected internal string fget_TableMaster()
        {

            {
                string result = getCmd( 156 ) ;
                return result;
            }
        }
        /// <summary>
        ///   Get a geometry table.
        /// </summary>
        /// <returns>
        ///  table name
        /// </returns>
        protected internal string fget_TableGeometry()
        {
            // The table name is schema-qualified only when strSchema is neither null nor empty and
            // the database is SQL Server or Oracle; otherwise the bare name is returned. The
            // single & evaluates both operands, which is harmless here because neither side has
            // side effects. Example: schema "gis" and table "roads" on SQL Server give
            // "gis.roads".
            if ( !( ( !( ( ( (string)strSchema ) == null || ( (string)strSchema ).Equals( string.Empty ) ) ) ) & ( oGisDb.IsMsSql | oGisDb.IsOracle ) ) )
                return nameTableGeometry;
            else
                return @String.Format( "{0}.{1}", strSchema, nameTableGeometry );
        }
        /// <summary>
        ///   Get an index table.
        /// </summary>
        /// <returns>
        ///   Index table name.
        /// </returns>
        protected internal string fget_TableIndex()
        {
            // Same qualification rule as the geometry table, so that the index table and the
            // geometry table always resolve against the same schema.
            if ( !( ( !( ( ( (string)strSchema ) == null || ( (string)strSchema ).Equals( string.Empty ) ) ) ) & ( oGisDb.IsMsSql | oGisDb.IsOracle ) ) )
                return nameTableIndex;
            else
                return @String.Format( "{0}.{1}", strSchema, nameTableIndex );
        }
        /// <summary>
        ///   Get a features table.
        /// </summary>
        /// <returns>
        ///   Feature table string.
        /// </returns>
        protected internal string fget_TableFeatures()
        {
            // Same qualification rule as the other table getters; keep all of them in step if the
            // rule changes, or joins between the tables may mix qualified and unqualified names.
            if ( !( ( !( ( ( (string)strSchema ) == null || ( (string)strSchema ).Equals( string.Empty ) ) ) ) & ( oGisDb.IsMsSql | oGisDb.IsOracle ) ) )
                return nameTableFeatures;
            else
                return @String.Format( "{0}.{1}", strSchema, nameTableFeatures );
        }

        /// <inheritdoc/>
        protected internal override string fget_ViewFeatures()
        {
            // An explicitly assigned view name wins and is returned exactly as given, without a
            // schema prefix; only when it is null or empty does the qualified features table stand
            // in for it.
            if ( !( ( (string)FViewFeatures ) == null || ( (string)FViewFeatures ).Equals( string.Empty ) ) )
                return FViewFeatures;
            // Fallback path; this repeats fget_TableFeatures so the default view and the features
            // table resolve to the same object.
            if ( !( ( !( ( ( (string)strSchema ) == null || ( (string)strSchema ).Equals( string.Empty ) ) ) ) & ( oGisDb.IsMsSql | oGisDb.IsOracle ) ) )
                return nameTableFeatures;
            else
                return @String.Format( "{0}.{1}", strSchema, nameTableFeatures );
        }



        /// <summary>
        ///  Get a command to get a feature UID.
        /// </summary>
        /// <returns>
        ///   command
        /// </returns>
        protected internal string getCmdFEAUID()
        {
            // The feature UID is selected by its plain column name, with no table prefix.
            return (string)( nameColumnFeaUid );
        }

        /// <summary>
        ///  Get a command to get a shape type.
        /// </summary>
        /// <returns>
        ///   command
        /// </returns>
        protected internal string getCmdSHAPETYPE()
        {

            {
                string result = getCmd( 222 ) ;
                return result;
            }
        }
        /// <summary>
        ///   Get a command to get a number of points.
        /// </summary>
        /// <returns>
        ///   command
        /// </returns>
        protected internal string getCmdNUMOFPTS()
        {

            {
                string result = getCmd( 221 ) ;
                return result;
            }
        }
        /// <summary>
        ///   Get a command to get a min x of bounding box.
        /// </summary>
        /// <returns>
        ///   command
        /// </returns>
        protected internal string getCmdXMIN()
        {

            {
                string result = getCmd( 163 ) ;
                return result;
            }
        }
        /// <summary>
        ///   Get a command to get a min y of bounding box.
        /// </summary>
        /// <returns>
        ///   command
        /// </returns>
        protected internal string getCmdYMIN()
        {

            {
                string result = getCmd( 165 ) ;
                return result;
            }
        }
        /// <summary>
        ///   Get a command to get a geometry.
        /// </summary>
        /// <returns>
        ///   command
        /// </returns>
        protected internal string getCmdGEOMETRY()
        {
            // ST storage selects the geometry column by its plain name; the SQL Server geometry
            // and geography types and SDO storage share the getCmd(213) expression, and every
            // other storage type falls back to getCmd(220).
            if ( storTypeIsStGeometry() )
                return (string)( nameColumnGeometry );
            else if ( storTypeIsGeometry() || storTypeIsGeography() || storTypeIsSdoGeometry() )
            {

                {
                    string result = getCmd( 213 ) ;
                    return result;
                }
            }
            else
            {

                {
                    string result = getCmd( 220 ) ;
                    return result;
                }
            }
        }
        /// <summary>
        ///  Get a command to get a geometry UID.
        /// </summary>
        /// <param name="_id">
        ///   type of geometry
        /// </param>
        /// <returns>
        ///   command
        /// </returns>
        protected internal string getCmdGEOUID( int _id )
        {
            // Any _id other than 0 or 1 leaves the result null.
            string result = default( string );
            switch ( _id )
            {
                case 0:{
                        // For geometry, geography, ST and SDO storage the feature UID column
                        // doubles as the geometry UID; other storage types take the column
                        // expression from getCmd(219).
                        if ( storTypeIsGeometry() || storTypeIsGeography() || storTypeIsStGeometry() || storTypeIsSdoGeometry() )
                            result = nameColumnFeaUid ;
                        else
                            result = getCmd( 219 ) ;
                    }
                    break;
                case 1:{
                        // Case 1 builds the same column as case 0, qualified by the getCmd(225)
                        // prefix and a dot, for use where more than one table is in the query.
                        if ( storTypeIsGeometry() || storTypeIsGeography() || storTypeIsStGeometry() || storTypeIsSdoGeometry() )
                            result = new StringBuilder(256)
                                .Append( getCmd( 225 ) )
                                        .Append( '.' )
                                        .Append( nameColumnFeaUid )
                                        .ToString()
                                ;
                        else
                            result = new StringBuilder(256)
                                .Append( getCmd( 225 ) )
                                        .Append( '.' )
                                        .Append( getCmd( 219 ) )
                                        .ToString()
                                ;
                    }
                    break;
            }
            return result;
        }



        /// <summary>
        ///   Return the default buffer size.
        /// </summary>
        /// <returns>
        ///   default buffer size in bytes
        /// </returns>
        protected internal int getBufferSize()
        {

            {
                // The default buffer size is fixed at 2000 bytes.
                int result = (int)( 2000 );
                return result;
            }
        }

        /// <summary>
        ///  Get the SRID.
        /// </summary>
        /// <returns>
        ///  srid
        /// </returns>
        protected internal string getSRID()
        {
            if ( CS.EPSG > 0 )

                return CS.EPSG.ToString();
            else

                return "NULL";
        }

        /// <summary>
        ///   Get schema name.
        /// </summary>
        /// <param name="_id">id</param>
        /// <returns>
        ///   schema name
        /// </returns>
        protected internal string getSchemaName( int _id )
        {
            string result = default( string );
            switch ( _id )
            {
                case 0:
                    {
                        // Case 0 returns the schema alone, or "" when the name must not be
                        // qualified. An empty string rather than null lets callers concatenate the
                        // result directly.
                        if ( !( ( !( ( ( (string)strSchema ) == null || ( (string)strSchema ).Equals( string.Empty ) ) ) ) & ( oGisDb.IsMsSql | oGisDb.IsOracle ) ) )
                            result = "" ;
                        else
                            result = strSchema ;
                    }
                    break;
                case 1:
                    {
                        // Case 1 returns the schema with a trailing dot, ready to prefix a table
                        // name. Example: "gis" gives "gis.", and an unqualified layer gives "", so
                        // "gis.roads" or "roads" is formed without a separate check.
                        if ( !( ( !( ( ( (string)strSchema ) == null || ( (string)strSchema ).Equals( string.Empty ) ) ) ) & ( oGisDb.IsMsSql | oGisDb.IsOracle ) ) )
                            result = "" ;
                        else
                            result = strSchema + "." ;
                    }
                    break;
            }
            // Any _id other than 0 or 1 falls through the switch and returns null.
            return result;
        }

        /// <summary>
        ///   Convert shape type from NUMOFGEOMS field.
        /// </summary>
        /// <param name="_gtype">
        ///   shape type as integer
        /// </param>
        /// <returns>
        ///   shape type
        /// </returns>
        protected internal DRAROVEL_ShapeType getShapeTypeFromSDO( int _gtype )
        {
            // Only the last two digits of the stored code decide the kind, so the dimension digits
            // in front are ignored. Example: 2003 % 100 = 3 gives Polygon, and 3302 % 100 = 2
            // gives Arc. A negative code keeps its sign under C# %, so -3 stays -3 and maps to
            // Unknown.
            switch ( _gtype % 100 )
            {
                // A remainder of 0 maps to Arc, the same as 2 and 6.
                case 0 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Arc ;
                                return result;
                            }
                        }
                case 1 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Point ;
                                return result;
                            }
                        }
                case 2 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Arc ;
                                return result;
                            }
                        }
                // Remainders 3, 7, 8 and 9 all map to Polygon.
                case 3 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Polygon ;
                                return result;
                            }
                        }
                // A remainder of 4 is the only one that yields Complex.
                case 4 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Complex ;
                                return result;
                            }
                        }
                case 5 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.MultiPoint ;
                                return result;
                            }
                        }
                case 6 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Arc ;
                                return result;
                            }
                        }
                case 7 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Polygon ;
                                return result;
                            }
                        }
                case 8 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Polygon ;
                                return result;
                            }
                        }
                case 9 : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Polygon ;
                                return result;
                            }
                        }
                // Remainders 10 through 99, and negative remainders, are not recognised and yield
                // Unknown; callers must be prepared to handle that result.
                default : {


                            {
                                DRAROVEL_ShapeType result = DRAROVEL_ShapeType.Unknown ;
                                return result;
                            }
                        }
            }
            
        }



        /// <summary>
        ///   Read shape at page. Only for internal use.
        /// </summary>
        /// <param name="_cursor">
        ///   current cursor
        /// </param>
        protected internal void readShape( int _cursor )
        {

            // The GEOUID is read first because every later step passes it on to
            // sqlQueryGetGeometry to identify the record.
            int uid = LorlaRel.RTL.__Global.VarToInt32( sqlQueryGetGEOUID( _cursor ));
            // The shape kind comes from the layer default, not from the record, so every record
            // read here is treated as the same kind.
            DRAROVEL_ShapeType shapeType = DefaultShapeType;
            int points;
            if ( shapeType == DRAROVEL_ShapeType.Point )
            {
                // A point always has exactly one vertex, so the NUMOFPTS column is never queried
                // for point layers.
                points = 1;
            }
            else
            {
                // For SQL Server geometry or geography storage and for SDO storage, 0 is passed as
                // the point count and the NUMOFPTS column is not read; only the remaining storage
                // types supply a count from the query.
                if ( storTypeIsGeometry() || storTypeIsGeography() || storTypeIsSdoGeometry() )
                    points = 0;
                else
                    points = LorlaRel.RTL.__Global.VarToInt32( sqlQueryGetNUMOFPTS( _cursor ));
            }
            // The geometry must be read before the next line, because getEdited receives the shape
            // that this call places in the cursor.
            sqlQueryGetGeometry( uid, shapeType, points, _cursor );
            // The freshly read shape is passed through getEdited, and whatever it returns replaces
            // the cursor's current shape.
            cursorSql[_cursor].currShape = getEdited( cursorSql[_cursor].currShape );
        }

        /// <summary>
        ///   Write geometry.
        /// </summary>
        /// <param name="_store">
        ///   buffer
        /// </param>
        /// <param name="_toHex">
        ///   if true then sream to hex
        /// </param>
        /// <returns>
        ///   value
        /// </returns>
        protected internal object writeGeometry( object _store, bool _toHex )
        {
            string s;
            int i;
            object writedata = LorlaRel.RTL.__Global.Unassigned();

            try
            {
                // Without hex encoding the buffer is handed back unchanged as the same object,
                // with no conversion.
                if ( !_toHex )
                {
                    writedata = _store;
                    return writedata;
                }
                else
                    writedata = "0x";
                // Every element from index 0 up to the high bound is converted, so an empty array
                // yields just "0x".
                for ( i = 0 ; i <= LorlaRel.RTL.__Global.VarArrayHighBound(_store, 1); i++ )
                {
                    // Each element is written as at least two hex digits, so small values keep
                    // their leading zero. Example: the elements 1 and 16 give "0x0110".
                    s = LorlaRel.RTL.__Global.IntToHex( LorlaRel.RTL.__Global.VarToInt32( LorlaRel.RTL.__Global.VarArrayGetItem(_store, i) ), 2 );
                    writedata = (string)writedata + s;
                }
                return writedata;
            }
            catch ( System.Exception )
            {
                // Any failure while reading or converting the buffer, for example a value that is
                // not an array, yields Unassigned instead of an exception, so callers must check
                // for an unassigned result.
                writedata = LorlaRel.RTL.__Global.Unassigned();
                return writedata;
            }
        }
        #endregion
    }
    #endregion

}
// Activate warnings
#pragma warning restore 0108
