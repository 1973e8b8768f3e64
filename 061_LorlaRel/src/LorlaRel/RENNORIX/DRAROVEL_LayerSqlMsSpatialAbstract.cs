/*
 * Maps a vector layer onto a SQL Server table that has one geometry or geography column and an
 * integer key column. setUp connects, which first parses the configuration in macroParseConfig. It
 * then reads the column names, type, SRID and extent from a master table or from the system
 * catalogs, and builds FTableColumns, the select list that every cursor query uses. cursorFirst
 * chooses one of the numbered templates from prepareCommandList, and cursorNext turns rows into
 * shapes through the subclass's abstract geometry readers. Writes go through macroShapeUpdate and
 * macroUidReserve, and callers bracket them with macroUpdateStart and macroUpdateEnd. Build,
 * ImportLayerEx, MergeLayerEx and SaveData drive those steps for whole layers.
 */
namespace LorlaRel.RENNORIX
{
  using System ;
  using System.Text;

  /// <summary>
  ///   Layer for Microsoft SQL Server Spatial persistence.
  /// </summary>
  public abstract class DRAROVEL_LayerSqlMsSpatialAbstract
                       : DRAROVEL_LayerVectorSqlAbstract
  {

    #region protected

        /// <summary>
        ///   Structure needed by DynamicFeedback.
        /// </summary>
        protected internal DRAROVEL_LayerSqlMsSpatialAbstract.T_cursorSqlMsSpatialAbstract[] cursorSql;

        /// <summary>
        ///   Define geometry column name.
        /// </summary>
        protected internal string FGeometryColumn;

        /// <summary>
        ///   Define index column name.
        /// </summary>
        protected internal string FIndexColumn;

        /// <summary>
        ///   Internal type of geometry.
        /// </summary>
        protected internal string nameGeometryType;

        /// <summary>
        ///   Internal GIS_UID fix.
        /// </summary>
        protected internal int fixGEOUID;

        /// <summary>
        ///   Internal GIS_UID fix.
        /// </summary>
        protected internal int idxGEOUID;

        /// <summary>
        ///   Internal UID last valua.
        /// </summary>
        protected internal long lastUid;

        /// <summary>
        ///   Catalog name.
        /// </summary>
        protected internal string strCatalog;

        /// <summary>
        ///   Schema name.
        /// </summary>
        protected internal string strSchema;

        /// <summary>
        ///   Table name.
        /// </summary>
        protected internal string strName;

        /// <summary>
        ///   Define SRID.
        /// </summary>
        protected internal string FSrid;

        /// <summary>
        ///   True when afterwards must build spatial index if not accessible.
        /// </summary>
        protected internal bool FHasSpatialIndex;

        /// <summary>
        ///   Spatial index name or empty for auto.
        /// </summary>
        protected internal string FSpatialIndexName;

        /// <summary>
        ///   Use Spatial Index;
        /// </summary>
        protected internal bool FForceSpatialIndex;

        /// <summary>
        ///   True when LORLAREL.JOIN GUID will auto-increment.
        /// </summary>
        protected internal bool FUseIdentity;

        /// <summary>
        ///   True when calculate by server.
        /// </summary>
        protected internal bool FIsDe9iOnServerSide;

        /// <summary>
        ///   GeometryFieldCast parameter.
        /// </summary>
        protected internal string FGeometryFieldCast;

        /// <summary>
        ///   List of additional layer's columns together with primary key.
        /// </summary>
        protected internal string FTableColumns;

        /// <summary>
        ///   LorlaRel.FixTopology parameter.
        /// </summary>
        protected internal bool FFixTopology;

        /// <summary>
        ///   Is true when appending data, false when it's updating.
        /// </summary>
        protected internal bool isAppendMode;

    /// <summary>
    ///   Get geometry from database.
    /// </summary>
    /// <param name="_uid">
    ///   shape uid to be fetched
    /// </param>
    /// <param name="_shapetype">
    ///   shape type
    /// </param>
    /// <param name="_cursor">
    ///   cursor identifier
    /// </param>
    protected internal abstract
       void sqlQueryGetGeometry(
         long           _uid        ,
         DRAROVEL_ShapeType _shapetype  ,
         int            _cursor
       ) ;

    /// <summary>
    ///   Get a name of the GIS_UID column.
    /// </summary>
    /// <param name="_cursor">
    ///   cursor identifier
    /// </param>
    /// <returns>
    ///   GIS_UID column name
    /// </returns>
    protected internal abstract
      string sqlQueryNameGEOUID(
        int  _cursor
      );

    /// <summary>
    ///   Get a value of the GIS_UID column.
    /// </summary>
    /// <param name="_cursor">
    ///   cursor identifier
    /// </param>
    /// <returns>
    ///   uid
    /// </returns>
    protected internal abstract
       object sqlQueryGetGEOUID(
         int  _cursor
       ) ;

    /// <summary>
    ///   Change geometry in a parameter.
    /// </summary>
    /// <param name="_id">
    ///   table identifier
    /// </param>
    /// <param name="_name">
    ///   name of the column to update
    /// </param>
    /// <param name="_shp">
    ///   shape to updated
    /// </param>
    protected internal abstract
      void sqlTableSetGeometry(
        int          _id   ,
        string       _name ,
        DRAROVEL_Shape   _shp
      );

    /// <summary>
    ///   Add record to the table buffor.
    /// </summary>
    /// <param name="_id">
    ///   table identifier
    /// </param>
    /// <param name="_table">
    ///   table name
    /// </param>
    protected internal abstract
       void macroTableAppend(
         int      _id   ,
         string   _table
       ) ;

    /// <summary>
    ///   Get full table name.
    /// </summary>
    /// <returns>
    ///   Full table name.
    /// </returns>
    override protected internal string fget_Table(
    )
    {
      // The catalog part parsed by macroParseConfig is not used here. Example: a layer text of
      // "roads;gis" gives strName "roads" and strSchema "gis", so the result is "gis.roads". With
      // no schema, FCurrTable is returned exactly as configured.
      string result = "" ;
      if ( !LorlaRel.RTL.__Global.IsStringEmpty(strSchema) )
        result = LorlaRel.RTL.__Global.Format( "%s.%s", strSchema, strName ) ;
      else
        result = FCurrTable ;

      // Every statement built with Table uses this value, including DROP, ALTER, INSERT, UPDATE
      // and the cursor templates.
      return result ;
    }

    /// <summary>
    ///   Get table name for geometry features.
    /// </summary>
    /// <returns>
    ///   Table name.
    /// </returns>
    protected internal string fget_TableFeatures(

    )
    {
      // When a features view is configured, attribute columns are read from the view and joined to
      // the geometry table on the key column. Otherwise the geometry table supplies the attributes
      // too.
      return LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures )
             ? Table
             : ViewFeatures ;
    }

    /// <inheritdoc/>
    override protected internal
       void prepareCommandList(

       )
    {
      // The numeric index of each entry is the contract with the getCmd(n) calls throughout this
      // class. Renumbering or removing an entry means updating every getCmd call that reads it.
      // The %s and %d markers are filled positionally by __Global.Format, so argument order at
      // each call site must match the template.
      initializeCommandList( 68 ) ;

                                                      //create table
      FSQLCommands[  1 ] = @"CREATE TABLE %s ( %s <#INTEGER#> <#NOT NULL PRIMARY KEY#>,%s %s )" ;

                                  //create table with identity primary
      FSQLCommands[  2 ] = @"CREATE TABLE %s ( %s <#COUNTER#> NOT NULL, %s %s, CONSTRAINT PK_%s PRIMARY KEY CLUSTERED (%s ASC) )" ;

                                                      //drop table
      FSQLCommands[  3 ] = @"DROP TABLE <#IF_EXISTS#> %s" ;

            //get table and geometry column names based on table name
      FSQLCommands[  4 ] = @"select o.name as tablename, c.name as <#geomcolumn#>, t.name as typename from sysobjects o, syscolumns c, systypes t where o.type in ('U','V') and ( t.name = 'geometry' or t.name = 'geography' ) and lower(o.name) = lower('%s') and o.id = c.id and c.xusertype=t.xusertype" ;

            //check for primary key column
      FSQLCommands[  5 ] = @"SELECT [name] FROM syscolumns WHERE [id] IN (SELECT [id] FROM sysobjects WHERE [name]='%s') AND colid IN (SELECT SIK.colid FROM sysindexkeys SIK JOIN sysobjects SO ON SIK.[id] = SO.[id] WHERE SIK.indid = 1  AND SO.[name] = '%s')" ;

            //get list of tables and geometry columnss
      FSQLCommands[  6 ] = @"SELECT DISTINCT TABLE_NAME+';'+TABLE_SCHEMA as TABLE_NAME FROM information_schema.columns WHERE data_type IN('geography', 'geometry')" ;

      // Entry 7 reads the largest key value, and macroUidLast uses it to derive the next uid.
      // Entry 8 is the name of the result column holding that maximum, so both must stay in step.
      FSQLCommands[  7 ] = @"SELECT <#MAX#>(%s) <#AS#> <#MAX_GID#> FROM %s" ;
      FSQLCommands[  8 ] = @"<#MAX_GID#>" ;

      // Entry 9 lists the spatial indexes on the table together with their tessellation bounding
      // boxes. An empty result is how setUp and macroCreateSpatialIndex detect that the table has
      // no spatial index. The box columns are read back through entries 11 to 14 and the index
      // name through "NAME".
      FSQLCommands[  9 ] = "select si.name, "+
                           "t.bounding_box_xmin AS XMIN, "+
                           "t.bounding_box_ymin AS YMIN, "+
                           "t.bounding_box_xmax AS XMAX, "+
                           "t.bounding_box_ymax AS YMAX from "+
                           "sys.spatial_index_tessellations t,"+
                           "sys.objects o,"+
                           "sys.spatial_indexes  si "+
                           "where o.name = '%s' "+
                           "and t.object_id = o.object_id "+
                           "and si.object_id = o.object_id " ;

      // Entry 10 aggregates envelope corners over all rows. STPointN(1) and STPointN(3) of an
      // STEnvelope polygon are opposite corners, so min over point 1 and max over point 3 span the
      // whole table.
      FSQLCommands[ 10 ] = "select min( %s.STEnvelope().STPointN(1).STX ) AS XMIN,"+
                           "        min( %s.STEnvelope().STPointN(1).STY ) AS YMIN,"+
                           "        max( %s.STEnvelope().STPointN(3).STX ) AS XMAX,"+
                           "        max( %s.STEnvelope().STPointN(3).STY ) AS YMAX from %s";
      // Entries 11 to 14 are assigned out of numeric order, but the mapping is 11 = XMIN, 12 =
      // YMIN, 13 = XMAX and 14 = YMAX. Callers read the bounding box fields through these numbers.
      FSQLCommands[ 11 ] = @"<#XMIN#>" ;
      FSQLCommands[ 13 ] = @"<#XMAX#>" ;
      FSQLCommands[ 12 ] = @"<#YMIN#>" ;
      FSQLCommands[ 14 ] = @"<#YMAX#>" ;

                                                       //get structure
      FSQLCommands[ 15 ] = @"SELECT * FROM %s WHERE %s" ;
                                                    //get structure view
      FSQLCommands[ 16 ] = @"SELECT * FROM %s WHERE %s" ;
                      //get structure for the view and table relation
      FSQLCommands[ 17 ] = @"SELECT * FROM %s C, %s V WHERE 1=0 AND C.%s=V.%s" ;
            //get columns names, order, can be null and default from schema table
      FSQLCommands[ 18 ] = @"select column_name, is_nullable, column_default from information_schema.columns where table_schema='%s' and table_name='%s'" ;
            //get columns names, order, can be null and default from table
      FSQLCommands[ 19 ] = @"select column_name, is_nullable, column_default from information_schema.columns where table_name='%s'" ;

      // Entry 20 fetches one row by key. The arguments are the select list, the table, the key
      // column and the uid. macroFetchRecord uses it to position a cursor on a single record.
      FSQLCommands[ 20 ] = @"SELECT %s FROM %s <#GEO#> WHERE  (<#GEO#>.%s=%d)" ;
      // Entries 21 to 28 are the extent-filtered selects. Each uses Filter against a closed
      // five-point polygon built from the query extent, and the %s after the table alias carries
      // an optional index hint. In entries 21 and 25 the extra WHERE slot holds the server-side
      // STRelate condition.
      FSQLCommands[ 21 ] = @"SELECT %s FROM %s <#GEO#> %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s" ;
      // Each even-numbered template in this family repeats the odd one before it, adds the
      // features view as V, and joins it to the geometry table on the key column.
      FSQLCommands[ 22 ] = @"SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s" ;
      FSQLCommands[ 23 ] = @"SELECT %s FROM %s <#GEO#> %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s" ;
      FSQLCommands[ 24 ] = @"SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s" ;
      // Entries 25 to 28 add the caller's attribute query in parentheses ahead of the spatial
      // filter. Entries 21 to 24 are used when there is no attribute query or when fullSearch is
      // set.
      FSQLCommands[ 25 ] = @"SELECT %s FROM %s <#GEO#> %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s" ;
      FSQLCommands[ 26 ] = @"SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  AND <#GEO#>.%s=V.%s %s" ;
      FSQLCommands[ 27 ] = @"SELECT %s FROM %s <#GEO#> %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s" ;
      FSQLCommands[ 28 ] = @"SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s" ;
      // Entries 29 to 36 have no extent filter and are used when the extent covers everything,
      // there is no spatial index, or the extent is too large to help. Entry 29 carries only the
      // STRelate condition and 31 selects everything. Entry 33 combines the query with STRelate
      // and 35 carries the query alone.
      FSQLCommands[ 29 ] = @"SELECT %s FROM %s <#GEO#> WHERE %s %s" ;
      FSQLCommands[ 30 ] = @"SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s" ;
      // Entry 31 has no WHERE clause, so its second %s receives the ORDER BY text directly.
      FSQLCommands[ 31 ] = @"SELECT %s FROM %s <#GEO#> %s" ;
      FSQLCommands[ 32 ] = @"SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s" ;
      FSQLCommands[ 33 ] = @"SELECT %s FROM %s <#GEO#> WHERE %s AND %s %s" ;
      FSQLCommands[ 34 ] = @"SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s" ;
      FSQLCommands[ 35 ] = @"SELECT %s FROM %s <#GEO#> WHERE %s %s" ;
      FSQLCommands[ 36 ] = @"SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s" ;
                                                       //delete record
      FSQLCommands[ 37 ] = @"DELETE FROM %s WHERE %s=%d" ;

                                               //update geometry and data
      FSQLCommands[ 38 ] = @"UPDATE %s SET %s WHERE %s=%d" ;

                                               //insert geometry and data
      FSQLCommands[ 39 ] = @"INSERT INTO %s (%s) VALUES (%s)" ;

                                                      //drop column
      FSQLCommands[ 40 ] = @"ALTER TABLE %s <#DROP COLUMN#> %s" ;
                               //add varchar( <22> ) column - special case
      FSQLCommands[ 41 ] = @"ALTER TABLE %s ADD %s <#VARCHAR#>(%d)" ;
                                            //add varchar( max ) column
      FSQLCommands[ 42 ] = @"ALTER TABLE %s ADD %s <#CLOB#>" ;
                             //change varchar( fieldlen ) field - normal
      FSQLCommands[ 43 ] = @"ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)" ;
                                                   //add date column
      FSQLCommands[ 44 ] = @"ALTER TABLE %s ADD %s <#DATE#>" ;
                                                //add boolean column
      FSQLCommands[ 45 ] = @"ALTER TABLE %s ADD %s <#LOGICAL#>" ;
                                                  //add int column
      FSQLCommands[ 46 ] = @"ALTER TABLE %s ADD %s <#INTEGER#>" ;
                                               //add int64 column
      FSQLCommands[ 47 ] = @"ALTER TABLE %s ADD %s <#BIGINT#>" ;
                                               //add float column
      FSQLCommands[ 48 ] = @"ALTER TABLE %s ADD %s <#DOUBLE#>" ;

                                               //filter by UID condition
      FSQLCommands[ 49 ] = @"%s=%d" ;

                                           //filter by range condition
      FSQLCommands[ 50 ] = @"(%s>=%d) and (%s<=%d)" ;

                                                        //maximum name
      FSQLCommands[ 51 ] = @"<#MAX_NAMELENGTH#>" ;
                                                        //minimum x
      FSQLCommands[ 53 ] = @"<#XMIN#>" ;
                                                        //maximum x
      FSQLCommands[ 54 ] = @"<#XMAX#>" ;
                                                        //minimum y
      FSQLCommands[ 55 ] = @"<#YMIN#>" ;
                                                        //maximum y
      FSQLCommands[ 56 ] = @"<#YMAX#>" ;

                                                 //geometry type name
      FSQLCommands[ 57 ] = @"<#GEOMETRY_TYPE#>" ;
                                                   //geometry column
      FSQLCommands[ 58 ] = @"<#geomcolumn#>" ;
                                                      //table name
      FSQLCommands[ 59 ] = @"<#tablename#>" ;
                                                  //feature table name
      FSQLCommands[ 60 ] = @"<#F_TABLE_NAME#>" ;

                                                        //join primary
      FSQLCommands[ 61 ] = @"<#GID#>" ;
                                                        //geo
      FSQLCommands[ 62 ] = @"<#GEO#>" ;

                                                 //create index
      FSQLCommands[ 63 ] = @"CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (%s)";
                                                 //create index spatial
      FSQLCommands[ 64 ] =  "CREATE SPATIAL INDEX %s_SIDX ON %s( %s ) "+
                            "USING GEOMETRY_GRID  WITH ( BOUNDING_BOX = ( %s, %s, %s, %s ) )";
                                                 //create index spatial geog
      FSQLCommands[ 65 ] =  "CREATE SPATIAL INDEX %s_SIDX ON %s( %s ) "+
                            "USING GEOGRAPHY_GRID ";


                                                 //drop index spatial
      FSQLCommands[ 66 ] = @"DROP INDEX %s_SIDX ON %s" ;

                                                 //insert with identity
      FSQLCommands[ 67 ] = @"SET IDENTITY_INSERT %s ON INSERT INTO %s ( %s ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF" ;
                                                 //last inserted identity
      FSQLCommands[ 68 ] = @"SELECT @@IDENTITY AS '<#GID#>'" ;

      // Finalization runs after every entry is assigned, so entries set after this call would
      // bypass whatever finalizeCommandList applies.
      finalizeCommandList() ;
    }

    /// <inheritdoc/>
    override protected internal
       void prepareParametersExList(

       )
    {
      // The base list comes first so that these six names extend it rather than replace it.
      // macroParseConfig reads these keys from FSQLParameters.
      base.prepareParametersExList() ;

      SQLParametersEx.Add( "GeometryColumn"          ) ;
      SQLParametersEx.Add( "IndexColumn"             ) ;
      SQLParametersEx.Add( "GeometryType"            ) ;
      SQLParametersEx.Add( "Srid"                    ) ;
      SQLParametersEx.Add( "GeometryRelationships"   ) ;
      SQLParametersEx.Add( "ForceSpatialIndex"       ) ;
    }

    /// <summary>
    ///   Get shape from query.
    /// </summary>
    /// <param name="_cursor">
    ///   cursor identifier
    /// </param>
    protected internal
      void readShape(
        int _cursor
      )
    {
      // The key is read from the cursor's current row before the geometry. The shape type passed
      // is Unknown, so the subclass's sqlQueryGetGeometry must work out the type itself and store
      // the result in cursorSql[_cursor].currShape. The fetched shape is then passed through
      // getEdited, and what it returns becomes the cursor's current shape.
      int                 uid        = LorlaRel.RTL.__Global.VarToInt32( sqlQueryGetGEOUID( _cursor ) ) ;
      DRAROVEL_ShapeType      shapetype  = DRAROVEL_ShapeType.Unknown ;

      sqlQueryGetGeometry( uid,
                           shapetype,
                           _cursor
                         ) ;
      cursorSql[ _cursor ].currShape = getEdited( cursorSql[ _cursor ].currShape ) ;
    }

    /// <summary>
    ///  Get a join identifier.
    /// </summary>
    /// <param name="_id">
    ///   identifier type
    /// </param>
    /// <returns>
    ///   GIS_UID identifier
    /// </returns>
    protected internal
      string getCmdGEOUID(
        int _id
      )
    {
      // Mode 0 gives the bare key column, mode 1 prefixes it with the alias from entry 62, and
      // mode 2 prefixes it only when a features view is joined. Any other id returns an empty
      // string. Example with FIndexColumn "gid": mode 0 gives "gid" and mode 1 gives
      // "<#GEO#>.gid". Mode 2 gives "gid" without a view and the prefixed form with one.
      string res = "" ;

      if      ( _id == 0 ) {
        res =  FIndexColumn  ;
      }
      else if ( _id == 1 ) { // SQL_QUERY_JOIN_2
        res = getCmd( 62 ) + "." + FIndexColumn ;
      }
      else if ( _id == 2 ) { // SQL_QUERY_JOIN_1
        if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
          res = FIndexColumn  ;
        else
          res = getCmd( 62 ) + "." + FIndexColumn ;
      }
      return res ;
    }

    /// <summary>
    ///   Create an append command string.
    /// </summary>
    /// <param name="_table">
    ///   table to append
    /// </param>
    protected internal
      string macroPrepareAppendCmd(
        string _table
      )
    {
      // Column names and parameter names are built in two parallel lists in the same order that
      // macroAppendParams creates parameters, so the INSERT columns and values line up position by
      // position.
      StringBuilder varlist = new StringBuilder() ;
      StringBuilder datalist = new StringBuilder() ;

      try {

        // With an identity key the server generates the value, so the key column must not appear
        // in the INSERT.
        if ( !FUseIdentity ) {
          varlist.Append( safeName ( FIndexColumn ) ) ;
          datalist.Append( safeParam( FIndexColumn ) ) ;
        }


        for( int i = 0 ; i < Fields.Count ; i++ )
        {
          // Only fields flagged Saved map to table columns. Other fields are skipped here and in
          // macroAppendParams alike, which keeps the two lists aligned.
          if( ( DRAROVEL_FieldInfoFlags.Saved & FieldInfo( i ).Flags ) == 0 )
            continue ; //skip unsaveable fields
          // A comma is added only when the list already has content, so the list starts without a
          // leading comma whether it begins with the key column or, in identity mode, with the
          // first field.
          if ( varlist.Length > 0 )
            varlist.Append( ',' ) ;
          varlist.Append( safeName ( FieldInfo( i ).ExportName ) ) ;

          if ( datalist.Length > 0 )
            datalist.Append( ',' ) ;
          datalist.Append( safeParam( FieldInfo( i ).ExportName ) ) ;
        }
        // The geometry column is appended last unconditionally, so the statement always has at
        // least one column even when no field is saved.
        if ( varlist.Length > 0 )
          varlist.Append( ',' ) ;
        varlist.Append( safeName ( FGeometryColumn ) ) ;

        if ( datalist.Length > 0 )
          datalist.Append( ',' ) ;
        datalist.Append( safeParam( FGeometryColumn ) ) ;

        // Example: with key "gid", saved fields "name" and "pop", and geometry "geom", the columns
        // are gid, name, pop and geom, each wrapped by safeName, and the values are the matching
        // safeParam placeholders.
        return
          LorlaRel.RTL.__Global.Format(
            getCmd( 39 ), // SQL_QUERY_TABLE_INSERT
                              _table, varlist.ToString(), datalist.ToString()
          ) ;
      }
      finally
      {
        // The builders are released in finally, so they are freed even if Format throws while
        // building the statement.
        object obj = datalist ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        obj = varlist ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    /// <summary>
    ///   Create an update command string.
    /// </summary>
    /// <param name="_shp">
    ///   Shape to be updated
    /// </param>
    /// <param name="_skipFields">
    ///   True to skip update fields
    /// </param>
    /// <param name="_skipGeom">
    ///   True go skip geometry
    /// </param>
    /// <param name="_table">
    ///   Table to be updated
    /// </param>
    /// <param name="_uidCol">
    ///   Column name used ad GIS_UID
    /// </param>
    protected internal
      string macroPrepareUpdateCmd(
        DRAROVEL_Shape _shp        ,
        bool       _skipFields ,
        bool       _skipGeom   ,
        string     _table      ,
        string     _uidCol
      )
    {
      // The SET list follows the same order as macroTableUpdate: modified saved fields first, then
      // the geometry unless it is skipped. macroTableUpdate creates the parameters that the
      // placeholders refer to.
      StringBuilder varlist = new StringBuilder() ;

      try {
        if ( !_skipFields ) {
          for( int i = 0 ; i < Fields.Count ; i++ ) {
            if( ( DRAROVEL_FieldInfoFlags.Saved & FieldInfo( i ).Flags ) == 0 )
              continue ; //skip unsaveable fields

            // Unmodified fields are left out, so their columns keep whatever value the server
            // holds.
            if ( !_shp.IsFieldModifiedEx( i ) )
              continue ;
            if ( varlist.Length > 0 )
              varlist.Append( ',' ) ;
            varlist.Append( safeName ( FieldInfo( i ).ExportName ) ) ;
            varlist.Append( '=' ) ;
            varlist.Append( safeParam( FieldInfo( i ).ExportName ) ) ;
          }
        }
        // If both _skipFields and _skipGeom were true, the SET list would be empty.
        // macroShapeUpdate returns before reaching this point in that case.
        if ( !_skipGeom ) {
          if ( varlist.Length > 0 )
            varlist.Append( ',' ) ;
          varlist.Append( safeName ( FGeometryColumn ) ) ;
          varlist.Append( '=' ) ;
          varlist.Append( safeParam( FGeometryColumn ) ) ;
        }

        // The WHERE clause compares _uidCol with the shape's Uid through %d. Example: table "t",
        // column "gid" and Uid 7 give "UPDATE t SET ... WHERE gid=7".
        return
          LorlaRel.RTL.__Global.Format(
            getCmd( 38 ), // SQL_QUERY_TABLE_UPDATE
                              _table, varlist.ToString(), _uidCol, _shp.Uid
          ) ;
      }
      finally
      {
        object obj = varlist ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    /// <summary>
    ///   Add parameters of a table.
    /// </summary>
    /// <param name="_id">
    ///   table identifier
    /// </param>
    /// <param name="_table">
    ///   table name
    /// </param>
    protected internal
      void macroAppendParams(
        int    _id    ,
        string _table
      )
    {
      // Parameters are created on table buffer _id in exactly the order macroPrepareAppendCmd
      // lists them: key (unless identity), saved fields, then geometry. The key is typed Integer
      // with width 8.
      if ( !FUseIdentity )
        oGisDb.sqlTableCreateParam( _id, safeParam( FIndexColumn ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8 ) ;

      for( int i = 0 ; i < Fields.Count ; i++ )
      {
        if( ( DRAROVEL_FieldInfoFlags.Saved & FieldInfo( i ).Flags ) == 0 )
          continue ; //skip unsaveable fields

        string       pname ;
        int          wdth  ;
        DRAROVEL_DataType vtype ;

        pname = safeParam( FieldInfo( i ).ExportName ) ;
        wdth  = FieldInfo( i ).Width ;
        switch( FieldInfo( i ).FieldType )
        {
          case DRAROVEL_FieldType.String    : vtype = DRAROVEL_DataType.String ;
                                          break ;
          // The integer-versus-bigint choice uses NewDecimal but the current Width. Example:
          // Number with width 9 and no decimals becomes Integer, width 10 becomes LargeInt, and
          // any decimals make it Float. macroTableAlter uses the same rule when it creates the
          // column.
          case DRAROVEL_FieldType.Number    : if ( FieldInfo( i ).NewDecimal == 0 )
                                            {
                                              if ( FieldInfo( i ).Width <= 9 ) {
                                                vtype = DRAROVEL_DataType.Integer ;
                                              }
                                              else
                                                vtype = DRAROVEL_DataType.LargeInt ;
                                            }
                                            else
                                              vtype = DRAROVEL_DataType.Float ;
                                          break ;
          case DRAROVEL_FieldType.Float     : vtype = DRAROVEL_DataType.Float ;
                                          break ;
          case DRAROVEL_FieldType.Boolean   : vtype = DRAROVEL_DataType.Boolean ;
                                          break ;
          case DRAROVEL_FieldType.Date      : vtype = DRAROVEL_DataType.DateTime ;
                                          break ;
          // Field types without a specific mapping are sent as strings.
          default                       : vtype = DRAROVEL_DataType.String ;
                                          break ;
        }
        oGisDb.sqlTableCreateParam(
          _id              ,
          pname            ,
          vtype            ,
          DRAROVEL_SubDataType.Unknown,
          wdth
        ) ;
      }
      // The geometry parameter is a Blob with width -1 and is created last, matching the geometry
      // column's position in the INSERT.
      oGisDb.sqlTableCreateParam(
        _id              ,
        safeParam( FGeometryColumn ),
        DRAROVEL_DataType.Blob,
        DRAROVEL_SubDataType.Unknown,
        -1
      ) ;
    }

    /// <summary>
    ///   Prepare filter by uid.
    /// </summary>
    /// <param name="_uid">
    ///   GIS_UID value
    /// </param>
    /// <returns>
    ///   filter condition
    /// </returns>
    protected internal
      string prepareFilterUid(
        long _uid
      )
    {
      // Example: with FIndexColumn "gid" and _uid 42, entry 49 produces "gid=42".
      string res;
      res = LorlaRel.RTL.__Global.Format(
              getCmd( 49 ),
              FIndexColumn,
              _uid
            );
      return res;
    }

    /// <summary>
    ///   Double single quotes so the value can stand in a SQL string literal.
    /// </summary>
    private static string quoteLiteral(
      string _value
    )
    {
      // Single quotes are doubled so a name can sit inside a quoted SQL literal. Example: it's
      // becomes it''s. A null value is returned as null.
      return _value == null ? _value : _value.Replace( "'", "''" ) ;
    }

    /// <inheritdoc/>
    override protected internal
       void macroConnect(

       )
    {
      // Configuration is parsed before connecting because macroParseConfig may write a default
      // Provider into FSQLParameters, and sqlConnect receives that list.
      initializeConnect( true ) ;
      macroParseConfig() ;

      try
      {
        oGisDb.sqlConnect(
          oGisDb.sqlBaseFolder( this ),
          FSQLParameters
        ) ;
      }
      catch( System.Exception ex )
      {
        // Any connection failure is rethrown as EGIS_Exception. The message names the table when
        // no Path is set, and otherwise the path as filtered by GetSafeSQLPath.
        if ( LorlaRel.RTL.__Global.IsStringEmpty( Path ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ),
                          LorlaRel.RTL.__Global.Format( "%s; %s",
                             Table, ex.Message
                          ), 0 ) ;
        else
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ),
                          LorlaRel.RTL.__Global.Format( "%s; %s",
                            __Global.GetSafeSQLPath( Path ), ex.Message
                          ), 0 ) ;
      }

      // Only the exact lowercase text "geometry" selects SqlGeometry, and every other value falls
      // to SqlGeography. macroParseConfig lowercases the configured type, but the catalog may
      // later replace it with its own typename.
      if ( nameGeometryType == "geometry"   ) {
        oGisDb.GeometryType = DRAROVEL_SubDataType.SqlGeometry ;
      }
      else {
        oGisDb.GeometryType = DRAROVEL_SubDataType.SqlGeography ;
      }
    }

    /// <inheritdoc/>
    override protected internal
       void macroDisconnect(

       )
    {
      // Query cursors 0 and 1 and table buffers 0 and 1 are closed before disconnecting. Higher
      // cursor numbers are closed in cursorClose.
      for( int i = 0 ; i <= 1 ; i++ ) {
        oGisDb.sqlQueryClose( i );
      }
      oGisDb.sqlTableClose( 0 ) ;
      oGisDb.sqlTableClose( 1 ) ;

      oGisDb.sqlDisconnect() ;
    }

    /// <inheritdoc/>
    override protected internal
       void macroUpdateStart(

       )
    {
      // Setting lastUid to -1 makes the next import in macroShapeUpdate ask macroUidNew for a
      // value from the database instead of incrementing a cached one.
      lastUid = -1 ;
      oGisDb.sqlTransactGlobalUpdateStart() ;
    }

    /// <inheritdoc/>
    override protected internal
       void macroUpdateEnd(

       )
    {
      // Both table buffers are closed before the commit, so pending buffer state is released
      // before the transaction ends.
      oGisDb.sqlTableClose( 0 ) ;
      oGisDb.sqlTableClose( 1 ) ;
      oGisDb.sqlTransactGlobalUpdateCommit() ;
    }

    /// <summary>
    ///   Create master table.
    /// </summary>
    protected internal virtual
      void macroMasterCreate(

      )
    {
      // Read-only layers never issue DDL.
      if ( IsReadOnly ) return ;

      // The commit sits in finally, so it runs even when CreateMasterTable throws, and the
      // exception still propagates afterwards.
      oGisDb.sqlTransactRestructStart() ;
      try {
        if ( UseMasterTable )
          CreateMasterTable();
      }
      finally {
        oGisDb.sqlTransactRestructCommit() ;
      }
    }

    /// <inheritdoc/>
    override protected internal
       void macroMasterUpdate(
         DRAROVEL_Extent    _extent,
         DRAROVEL_ShapeType _type  ,
         string         _name  ,
         DRAROVEL_DimensionType _dim
       )
    {
      // Same pattern as macroMasterCreate: read-only layers return at once, and the restructure
      // transaction is committed whatever UpdateMasterTable does.
      if ( IsReadOnly ) return ;

      oGisDb.sqlTransactRestructStart() ;
      try {
        if ( UseMasterTable )
          UpdateMasterTable( Table, _type, _dim, CS.EPSG, _extent );
      }
      finally {
        oGisDb.sqlTransactRestructCommit() ;
      }
    }

    /// <summary>
    ///   Create the layer table.
    /// </summary>
    /// <param name="_extent">
    ///   layer extent
    /// </param>
    /// <param name="_type">
    ///   shape type
    /// </param>
    /// <param name="_dim">
    ///   dimension
    /// </param>
    protected internal virtual
      void macroTableCreate(
        DRAROVEL_Extent        _extent,
        DRAROVEL_ShapeType     _type  ,
        DRAROVEL_DimensionType _dim
      )
    {
      // Entry 1 declares the key as an integer primary key. Entry 2 declares it as an identity
      // counter with a clustered primary key named PK_ followed by the table name. Both use the
      // bare strName rather than the schema-qualified Table.
      if ( IsReadOnly ) return ;

      oGisDb.sqlTransactRestructStart() ;
      try {
        if ( !FUseIdentity ) {
          oGisDb.sqlExec(
            LorlaRel.RTL.__Global.Format(
              getCmd( 1 ),
              strName      ,
              FIndexColumn ,
              FGeometryColumn,
              nameGeometryType
            )
          ) ;
        }
        else {
          oGisDb.sqlExec(
            LorlaRel.RTL.__Global.Format(
              getCmd( 2 ),
              strName      ,
              FIndexColumn ,
              FGeometryColumn,
              nameGeometryType,
              strName         ,
              FIndexColumn
            )
          ) ;
        }
        // Creating the unique index on the key column can fail, for example when the primary key
        // already covers it. That failure is swallowed so table creation still succeeds.
        try{
            oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( 63 ),
                                strName,strName,FIndexColumn
                            )
                          );
        }
        catch( System.Exception) {}

        // The new table is registered in the master table with its geometry and key columns, the
        // "Katmai" literal as given, shape type, dimension, the coordinate system's EPSG code and
        // the extent.
        AddToMasterTable( Table, FGeometryColumn, FIndexColumn, "Katmai", _type, _dim,
                          CS.EPSG,_extent ) ;
      }
      finally {
        oGisDb.sqlTransactRestructCommit() ;
      }
    }

    /// <inheritdoc/>
    override protected internal
      void macroTableAlter(
        DRAROVEL_LayerVector _layer
      )
    {
      // Cursor 0's query and table buffer 0 are closed before any ALTER TABLE is issued, so open
      // result sets do not hold the table while its columns change.
      if ( IsReadOnly ) return ;

      oGisDb.sqlQueryClose( 0 ) ;
      oGisDb.sqlTableClose( 0 ) ;

      int i, j ;
      DRAROVEL_FieldInfo fi ;
      string newName   ;
      int    fieldLimit ;
      int    fieldMax   ;

      try
      {
        // A name length limit that is not numeric makes StrToInt throw, and 16 is used instead.
        fieldLimit = LorlaRel.RTL.__Global.StrToInt(
                     getCmd( 51 )   // SQL_QUERY_PARAM_MAX_NAMELENGTH
                     ) ;
     }
     catch( System.Exception ex )
     {
        fieldLimit = 16 ;
     }


      try
      {
        // prepareCommandList assigns no entry 52, so unless it is filled elsewhere the memo limit
        // is 1998. String fields wider than fieldMax get a CLOB column through entry 42 instead of
        // varchar.
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( getCmd( 52 ) ) )
            fieldMax = LorlaRel.RTL.__Global.StrToInt(
                       getCmd( 52 )   // SQL_QUERY_PARAM_MEMO_LENGTH
                     ) ;
        else // unlimited width
            fieldMax = 1998 ;
     }
     catch( System.Exception ex )
     {
        fieldMax = 1998 ;
     }

      // Export names are trimmed to fieldLimit. The second argument is true when the field list
      // comes from another layer, as in an import.
      _layer.PrepareExportFieldNames( fieldLimit, this != _layer, false ) ;

      // The whole column loop runs inside one restructure transaction, which the finally block
      // commits.
      oGisDb.sqlTransactRestructStart(); // table lock
      try {
          for( i = 0 ; i <= _layer.Fields.Count-1 ; i++ ) {
            fi = _layer.FieldInfo( i );
            newName = fi.ExportName;
            int fNameLen;
            if (newName == null) {
              fNameLen = 0;
            } else {
              fNameLen = newName.Length;
            }
            // fw is the name length plus 2, capped at fieldLimit, and it decides how much of a
            // clashing name is kept on retry. Example: "population" (10 characters) with limit 16
            // gives fw 12, so retries keep 10 characters and add two hex digits: population00,
            // then population01.
            int fw = LorlaRel.RTL.__Global.Min(fNameLen + 2, fieldLimit);

            // Temporary fields never get a database column.
            if ( fi.Temporary ) { //skip temporary
              continue ;
            }
            else
            if ( fi.Deleted ) { //deleted
              // Deleted fields drop their column. Errors are ignored so that a column which no
              // longer exists does not stop the alteration.
              try {
                oGisDb.sqlExec(
                  LorlaRel.RTL.__Global.Format(
                   getCmd( 40 ),
                   Table,
                   safeName( newName )
                  )
                ) ;
              }
              catch( System.Exception ) {  }
              continue ;
            }
            else
            if ( fi.Saved && ( _layer == this ) ) {// existing field
              // For an existing column on this same layer, a pending rename is discarded by
              // resetting NewName and ExportName to Name. Renames therefore never reach the
              // database through this path.
              if ( fi.NewName != fi.Name ) {
                fi.NewName    = fi.Name ;
                fi.ExportName = fi.Name ;
              }
              // Only string columns whose width changed and whose width is not 1999 are resized
              // with entry 43. If the ALTER fails, NewWidth is restored to Width so the field
              // record matches the column.
              if ( ( fi.FieldType == DRAROVEL_FieldType.String ) &&
                   ( fi.Width != 1999 ) &&
                   ( fi.NewWidth != fi.Width ) ) {
                try {
                  oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                      getCmd( 43 ),
                      Table,
                      safeName( newName ),
                      fi.NewWidth
                    )
                  ) ;
                }
                catch( System.Exception ) {
                  fi.NewWidth = fi.Width ;
                }
              }
              continue ;
            }
            else
            if ( fi.IsUID && ( LorlaRel.RTL.__Global.CompareText( newName, FIndexColumn ) == 0 ) ) {// special UID case
              fi.Saved     = false ;
              fi.ExportName = newName ;
              fi.Name      = fi.ExportName ;
              fi.Width     = fi.NewWidth ;
              fi.Decimal   = fi.NewDecimal ;
              continue ;
            }
            // A new field is marked unsaved before its column is attempted, so if every attempt
            // fails it remains unsaved when the exception leaves the loop.
            fi.Saved     = false ;
            // Attempts run for j from 0 to 255, which is 256 tries, each under a different export
            // name.
            int FLIMIT = 255; // limit of new field duplication
            for( j = 0 ; j <= FLIMIT ; j++ ) {
              try
              {
                switch( fi.FieldType ) {
                case DRAROVEL_FieldType.String :
                            // Strings up to fieldMax characters become varchar(NewWidth) through
                            // entry 41. Wider strings become a CLOB through entry 42.
                            if ( fi.NewWidth <= fieldMax ) {
                              oGisDb.sqlExec(
                                LorlaRel.RTL.__Global.Format(
                                  getCmd( 41 ),
                                  Table,
                                  safeName( newName ),
                                  fi.NewWidth
                                )
                              ) ;
                            }
                            else {
                              oGisDb.sqlExec(
                                LorlaRel.RTL.__Global.Format(
                                  getCmd( 42 ),
                                  Table,
                                  safeName( newName )
                                )
                              ) ;
                            }
                            break ;

                case DRAROVEL_FieldType.Date   :
                            oGisDb.sqlExec(
                              LorlaRel.RTL.__Global.Format(
                                getCmd( 44 ),
                                Table,
                                safeName( newName )
                              )
                            ) ;
                            break ;
                case DRAROVEL_FieldType.Boolean :
                            oGisDb.sqlExec(
                              LorlaRel.RTL.__Global.Format(
                                getCmd( 45 ),
                                Table,
                                safeName( newName )
                              )
                            ) ;
                            break ;
                case DRAROVEL_FieldType.Number :
                            // Numbers follow the same mapping as macroAppendParams: no decimals
                            // and width up to 9 gives integer (entry 46), wider gives bigint
                            // (entry 47), and decimals give double (entry 48).
                            if ( fi.NewDecimal == 0 ) {
                              if ( fi.Width <= 9 ) {
                                oGisDb.sqlExec(
                                  LorlaRel.RTL.__Global.Format(
                                    getCmd( 46 ),
                                    Table,
                                    safeName( newName )
                                  )
                                ) ;
                              }
                              else {
                                oGisDb.sqlExec(
                                  LorlaRel.RTL.__Global.Format(
                                    getCmd( 47 ),
                                    Table,
                                    safeName( newName )
                                  )
                                ) ;
                              }
                            }
                            else {
                              oGisDb.sqlExec(
                                LorlaRel.RTL.__Global.Format(
                                  getCmd( 48 ),
                                  Table,
                                  safeName( newName )
                                )
                              ) ;
                            }
                            break ;
                case DRAROVEL_FieldType.Float :
                            oGisDb.sqlExec(
                              LorlaRel.RTL.__Global.Format(
                                getCmd( 48 ),
                                Table,
                                safeName( newName )
                              )
                            ) ;
                            break ;
                default :
                            // The catch below handles this exception like a failed ADD. An
                            // unsupported field type is therefore retried under new names until
                            // the last attempt rethrows.
                            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
                }
                // Reaching this break means the column was added, so the retry loop ends.
                break ; // imported ok

              }
              catch( System.Exception ex ) // change export field name and try agains
              {
                // Each retry replaces the last two characters' worth of room with the attempt
                // number in two hex digits. Example with fw 12: "population" becomes
                // "population00", then "population01", and at j = 26 "population1a".
                newName = LorlaRel.RTL.__Global.Format(
                             "%s%.2x",
                             LorlaRel.RTL.__Global.Copy( newName, 0, fw - 2 ), j // name overflow
                          ) ;
                // The last attempt rethrows the original error instead of trying another name.
                if ( j == FLIMIT )
                  throw ;
              }
            }
            // The field is now recorded as saved under the name that actually worked, and its
            // width and decimals are committed from the pending values.
            fi.Saved     = true ;
            fi.ExportName = newName ;
            fi.Name      = fi.ExportName ;
            fi.Width     = fi.NewWidth ;
            fi.Decimal   = fi.NewDecimal ;
          }
      }
      finally
      {
        oGisDb.sqlTransactRestructCommit() ;
      }
    }

    /// <inheritdoc/>
    override protected internal
      void macroTableDrop(

      )
    {
      // Read-only layers never drop tables.
      if ( IsReadOnly ) return ;

      oGisDb.sqlTransactRestructStart() ;

      try
      {
        // Entry 3 carries an IF_EXISTS token, and any error is swallowed too, so dropping a
        // missing table is not an error. The restructure transaction is committed in finally
        // either way.
        oGisDb.sqlExec(
          LorlaRel.RTL.__Global.Format(
            getCmd( 3 ),
            Table
          )
        ) ;
      }
      catch( System.Exception ) { }
      finally
      {
        oGisDb.sqlTransactRestructCommit() ;
      }
    }

    /// <summary>
    ///   Create parameters for updating a table record.
    /// </summary>
    /// <param name="_id">
    ///   table identifier
    /// </param>
    /// <param name="_shp">
    ///   shape to be updated
    /// </param>
    /// <param name="_skipFields">
    ///   True to skip fields
    /// </param>
    /// <param name="_skipGeom">
    ///   True to skip geometry
    /// </param>
    /// <param name="_table">
    ///   table name
    /// </param>
    /// <param name="_uidCol">
    ///   GIS_UID column name
    /// </param>
    protected internal virtual
       void macroTableUpdate(
         int        _id        ,
         DRAROVEL_Shape _shp       ,
         bool       _skipFields,
         bool       _skipGeom  ,
         string     _table     ,
         string     _uidCol
       )
    {
      // Parameters are created in the same order macroPrepareUpdateCmd writes its SET list:
      // modified saved fields first, then the geometry. The two methods must stay in step or the
      // placeholders will not match.
      if ( !_skipFields ) {
        for( int i = 0 ; i < Fields.Count ; i++ ) {
          DRAROVEL_FieldInfo fi = FieldInfo( i );
          if( ( DRAROVEL_FieldInfoFlags.Saved & fi.Flags ) == 0 )
            continue ; //skip unsaveable fields

          if ( !_shp.IsFieldModifiedEx( i ) )
            continue ;

          string       pname ;
          int          wdth  ;
          DRAROVEL_DataType vtype ;

          pname = safeParam( fi.ExportName ) ;
          wdth  = fi.Width ;
          // The type mapping matches macroAppendParams, so a field gets the same parameter type
          // whether its record is inserted or updated.
          switch( fi.FieldType ) {
          case DRAROVEL_FieldType.String : vtype = DRAROVEL_DataType.String ;
                                       break ;
          case DRAROVEL_FieldType.Number : if ( fi.NewDecimal == 0 ) {
            if ( fi.Width <= 9 ) {
              vtype = DRAROVEL_DataType.Integer ;
            }
            else
              vtype = DRAROVEL_DataType.LargeInt ;
          }
          else
            vtype = DRAROVEL_DataType.Float ;
        break ;
          case DRAROVEL_FieldType.Float  : vtype = DRAROVEL_DataType.Float ;
                                       break ;
          case DRAROVEL_FieldType.Boolean: vtype = DRAROVEL_DataType.Boolean ;
                                       break ;
          case DRAROVEL_FieldType.Date   : vtype = DRAROVEL_DataType.DateTime ;
                                       break ;
          default                    : vtype = DRAROVEL_DataType.String ;
                                       break ;
          }
          oGisDb.sqlTableCreateParam(
            _id,
            pname,
            vtype,
            DRAROVEL_SubDataType.Unknown,
            wdth
         ) ;
       }
      }

      // The geometry parameter is created last as a Blob with width -1, and only when the geometry
      // is being written.
      if ( !_skipGeom )
        oGisDb.sqlTableCreateParam(
          _id,
          safeParam( FGeometryColumn ),
          DRAROVEL_DataType.Blob,
          DRAROVEL_SubDataType.Unknown,
          -1
       ) ;
    }

    /// <summary>
    ///   Set a field value of a table record.
    /// </summary>
    /// <param name="_id">
    ///   table identifier
    /// </param>
    /// <param name="_name">
    ///   field name
    /// </param>
    /// <param name="_val">
    ///   field value
    /// </param>
    protected internal virtual
       void macroTableSetField(
         int    _id,
         string _name,
         object _val
       )
    {
      // Read-only layers write no field values.
      if ( IsReadOnly ) return ;

      int fi = FindField( _name ) ;
      try{
          // A known field that is not FileFormat is written under its ExportName with NewWidth.
          // Anything else, including the key column (which macroAddField marks FileFormat) or a
          // name absent from Fields, is written under the given name with width 1.
          if ( fi >= 0 && !FieldInfo( fi ).FileFormat ) {
            oGisDb.sqlTableSetField(
              _id,
              FieldInfo( fi ).ExportName,
              _val,
              FieldInfo( fi ).NewWidth
            ) ;
          }
          else {
            oGisDb.sqlTableSetField(
              _id,
              _name,
              _val,
              1
            ) ;
          }
      }
      catch( System.Exception ex ) { }
    }

    /// <summary>
    ///   Add field.
    /// </summary>
    /// <param name="_uidname">
    ///   uid name
    /// </param>
    /// <param name="_name">
    ///   name of the field
    /// </param>
    /// <param name="_type">
    ///   type of the field
    /// </param>
    /// <param name="_width">
    ///   width of the field
    /// </param>
    /// <param name="_decimal">
    ///   decimal of the field
    /// </param>
    /// <param name="_saved">
    ///   True to set field as saved field
    /// </param>
    /// <param name="_binary">
    ///   Set whether the field value contains binary data
    ///   (true) or text data (false)
    /// </param>
    protected internal
       void macroAddField(
         string         _uidname,
         string         _name  ,
         DRAROVEL_FieldType _type  ,
         int            _width ,
         int            _decimal,
         bool           _saved=true,
         int            _binary=0
       )
    {
      // sqlQueryStructure calls this method once per column. A field that already exists is not
      // added a second time.
      if ( FindField( _name ) < 0 ) { // add only if not exists
        AddFieldInternal( _name,
                          _type,
                          _width,
                          _decimal,
                          _saved,
                          _binary
                        ) ;
      }

      // The name is compared case-insensitively. The last entry in Fields is marked, which is the
      // field just added when the name was new. Marking it FileFormat makes macroTableSetField and
      // prepareUpdateCommandEx treat the key column specially.
      if ( ( LorlaRel.RTL.__Global.CompareText( _name, _uidname ) == 0 ) &&
            ( Fields.Count > 0 ) )
      {// special case - mark as UID
        DRAROVEL_FieldInfo f = FieldInfo( Fields.Count-1 );
        f.FileFormat = true ;
        f.ReadOnly   = true ;
        f.Hidden     = true ;
        f.IsUID      = true ;
      }
    }

    /// <summary>
    ///   Read the layer structure.
    /// </summary>
    protected internal virtual
      void macroQueryStructure(

      )
    {
       // The first query returns no rows ("1=0", or the 1=0 built into entry 17), so only the
       // column layout of the table, or of the table joined to the features view, is read.
       Fields.Clear() ;

       if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) ) {
         oGisDb.sqlQueryOpen(
           LorlaRel.RTL.__Global.Format(
             getCmd( 16 ),
             Table,
             "1=0"
           ),
           0
         ) ;
       }
       else {
         oGisDb.sqlQueryOpen(
           LorlaRel.RTL.__Global.Format(
             getCmd( 17 ),
             Table,
             ViewFeatures,
             getCmdGEOUID( 0 ),
             getCmdGEOUID( 0 )
           ),
           0
         ) ;
       }

      // The structure reader calls macroAddField for each column. FIndexColumn is passed so that
      // the key column is recognised and marked as UID.
      oGisDb.sqlQueryStructure(
        ViewFeatures,
        FIndexColumn,
        new DRAROVEL_LayerAddFieldEvent( macroAddField )
      ) ;
      oGisDb.sqlQueryClose( 0 ) ;

      // Column nullability and defaults come from information_schema. The search is by schema and
      // table when a schema is set, and by table name alone otherwise.
      if ( LorlaRel.RTL.__Global.IsStringEmpty( strSchema ) ) {
        oGisDb.sqlQueryOpen(
          LorlaRel.RTL.__Global.Format(
            getCmd( 19 ),
            quoteLiteral( strName )
          ),
          0
        ) ;
      }
      else {
        oGisDb.sqlQueryOpen(
          LorlaRel.RTL.__Global.Format(
            getCmd( 18 ),
            quoteLiteral( strSchema ),
            quoteLiteral( strName )
          ),
          0
        ) ;
      }

      FTableColumns = "";
      bool isReq ;
      object defval;
      string s ;
      DRAROVEL_FieldRule fr ;
      int fId ;

      StringBuilder strCols = new StringBuilder() ;
      try {
        // FTableColumns always starts with the prefixed key column and ends with the prefixed
        // geometry column, with the known attribute columns in between. Example: with columns gid,
        // name and geom, it reads like <#GEO#>.gid,<#GEO#>.name,<#GEO#>.geom, each name wrapped by
        // safeName.
        strCols.Append( getCmd( 62 ) + "." + safeName( FIndexColumn ) ) ;
        strCols.Append( ',') ;
        while( !oGisDb.sqlQueryEof( 0 ) )
        {
          s = LorlaRel.RTL.__Global.VarToString(
                oGisDb.sqlQueryGetFieldById( 0, 0 )
              ) ;
          // The second column is is_nullable, so isReq is true for nullable columns. A Required
          // check is added below only when the column is not nullable.
          isReq = LorlaRel.RTL.__Global.VarToBoolean(
                    oGisDb.sqlQueryGetFieldById( 1, 0 ) 
                  ) ;
          defval = oGisDb.sqlQueryGetFieldById( 2, 0 ) ;

          fId = FindField( s ) ;
          // Columns that are not in Fields, and the key column itself, are left out of the select
          // list and get no rules.
          if ( ( fId != -1 ) && ( s != FIndexColumn ) )
          {
            fr = null ;
            if ( !isReq ) {
              fr = new DRAROVEL_FieldRule() ;

              fr.ValueChecks.Checks.Add(
                new DRAROVEL_FieldValueCheck( DRAROVEL_FieldValueCheckMode.OnEdit,
                                          DRAROVEL_FieldValueCheckFormula.Required,
                                          "",
                                          "Cannot be null"
                )
              ) ;
            }
            // The stored default is column_default exactly as the catalog returns it.
            // macroUidReserve later evaluates it with a "select" statement.
            if ( !LorlaRel.RTL.__Global.VarIsNull( defval ) ) {
              if ( fr == null ) {
                fr = new DRAROVEL_FieldRule() ;
              }
              fr.Values.DefaultValue = defval ;
            }
            // The field's rules are replaced even when fr is null, which clears earlier rules on
            // nullable columns that have no default.
            FieldInfo( fId ).Rules = fr ;
            strCols.Append( getCmd( 62 ) + "." + safeName( s ) ) ;
            strCols.Append( ',') ;
          }
          oGisDb.sqlQueryMoveNext( 0 ) ;
        }
        // The geometry column closes the list without a trailing comma, so the list is valid SQL
        // even when no attribute column matched.
        strCols.Append( getCmd( 62 ) + "." + safeName( FGeometryColumn ) ) ;

      } finally {
        // The query is closed and FTableColumns published in finally, so even a failure part way
        // through leaves a usable list that at least contains the key.
        oGisDb.sqlQueryClose( 0 ) ;
        FTableColumns = strCols.ToString() ;
        object obj = strCols ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }

      // Stored field rules are applied after the catalog-derived rules, on top of what was set
      // above.
      ReadFieldRules() ;
    }

    /// <summary>
    ///   Delete a shape record.
    /// </summary>
    /// <param name="_uid">
    ///   GIS_UID value
    /// </param>
    protected internal virtual
      void macroShapeDelete(
         long _uid
       )
    {
      // Read-only layers delete nothing. Otherwise the row is removed by key through entry 37, for
      // example "DELETE FROM t WHERE gid=42".
      if ( IsReadOnly ) return ;

      oGisDb.sqlExec(
        LorlaRel.RTL.__Global.Format(
          getCmd( 37 ),
          Table,
          FIndexColumn,
          _uid
        )
      ) ;
    }

    /// <inheritdoc/>
    override protected internal
       void macroShapeUpdate(
         DRAROVEL_Shape _shp  ,
         bool       _import
       )
    {
      // Read-only layers write nothing.
      if ( IsReadOnly ) return ;

      bool   skipGeom, skipFields ;
      DRAROVEL_FieldInfo fieldInfo ;
      int    i ;
      object fld ;
      long   uid ;
      string s  ;
      int    j  ;

      bool   eofMode = false ;

      // Every write happens under the update transaction, which the finally block commits,
      // including the early return when nothing changed.
      oGisDb.sqlTransactUpdateStart() ; // global lock
      try{
          // An import always appends a new record to buffer 0 and always writes the geometry.
          // skipFields is left unused on this path.
          if ( _import ) {
            skipGeom   = false ;
            macroTableAppend ( 0, Table ) ;
          }
          else {


            // For an edit, the geometry is written only if it changed or the shape is new. Fields
            // are written only if they changed and the layer has no separate features view.
            // Example: with FieldChanged true and ViewFeatures "v_attr" different from Table, the
            // fields are skipped because they live in the view.
            skipGeom   = !_shp.GeometryChanged && !_shp.IsNewShape ;
            skipFields = _shp.FieldChanged
                          ? !LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) && ( ViewFeatures != Table )
                          : true
                          ;

            // Returning here still runs the finally block, so the transaction opened above is
            // committed.
            if ( skipGeom && skipFields ) // nothing changed
              return ;

            macroTableUpdate( 0, _shp, skipFields, skipGeom,
                              Table, FIndexColumn );
          }
          // Up to 9 attempts are made. A failed attempt lowers j, and success sets it to 0.
          j = 9 ;
          while( j > 0 )
          {
            try
            {
              if ( _import ) {
                // The first import after macroUpdateStart finds lastUid at -1 and asks
                // macroUidNew, which gives the stored maximum plus 1. Later imports increment the
                // cached value. Example: a maximum of 41 gives 42, then 43. The value is cached
                // only when it is not guaranteed by the server.
                uid = lastUid ;
                if ( uid < 0 )
                  uid = macroUidNew( ref eofMode ) ;
                else
                  uid++ ;

                if ( ! eofMode ) lastUid = uid ;

                // With an identity key the server assigns the value, so none is written.
                if ( ! FUseIdentity ) {
                  macroTableSetField( 0, FIndexColumn, uid ) ;
                }
              }

              // Field values go into buffer 0 only when there is no features view. With a view the
              // attributes are not written through this table.
              if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
              {
                for( i = 0 ; i < Fields.Count ; i++ ) {
                  fieldInfo = FieldInfo( i ) ;

                  if( ( DRAROVEL_FieldInfoFlags.Saved & fieldInfo.Flags ) == 0 )
                    continue ; //skip unsaveable fields

                  // Edits write only modified fields, while imports write every saved field.
                  if ( !_import ) {
                    if ( !_shp.IsFieldModifiedEx( i ) )
                      continue ;
                  }

                  // The value is read by NewName. macroTableSetField then maps that name to the
                  // field's ExportName.
                  fld = _shp.GetFieldEx( fieldInfo.NewName ) ;
                  switch( fieldInfo.FieldType )
                  {
                    case DRAROVEL_FieldType.String :
                      // Null strings pass through unchanged so the column receives NULL. Other
                      // values are converted to text first.
                      if ( LorlaRel.RTL.__Global.VarIsNull( fld ) )
                        macroTableSetField( 0 , fieldInfo.NewName,
                                           fld
                                          ) ;
                      else {
                        s = LorlaRel.RTL.__Global.VarToString( fld ) ;
                        macroTableSetField( 0 , fieldInfo.NewName,
                                           s
                                          ) ;
                      }
                      break ;
                    case DRAROVEL_FieldType.Date  :
                      macroTableSetField( 0 , fieldInfo.NewName, fld ) ;
                      break ;
                    case DRAROVEL_FieldType.Boolean :
                      macroTableSetField( 0 , fieldInfo.NewName, fld ) ;
                      break ;
                    case DRAROVEL_FieldType.Number :
                      macroTableSetField( 0 , fieldInfo.NewName, fld ) ;
                      break ;
                    case DRAROVEL_FieldType.Float  :
                      macroTableSetField( 0 , fieldInfo.NewName, fld ) ;
                      break ;
                    default                    : throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
                  }
                }
              }

              // This condition equals "!skipGeom || UseTextParameters": with text parameters the
              // geometry is set even when it did not change.
              if ( ( skipGeom && !oGisDb.UseTextParameters )
                   == false ) {
                sqlTableSetGeometry(
                  0,
                  FGeometryColumn,
                  _shp
                ) ;
              }
              // With text parameters a literal INSERT or UPDATE is built from buffer 0's
              // parameters, and isAppendMode decides which. Otherwise sqlTablePost posts the
              // buffer.
              if ( oGisDb.UseTextParameters ) {
                if ( isAppendMode ) {
                  oGisDb.sqlExec( prepareAppendCommandEx( Table,
                                  oGisDb.sqlGetParams( 0 )
                                )
                  ) ;
                }
                else {
                  oGisDb.sqlExec( prepareUpdateCommandEx( Table,
                                  oGisDb.sqlGetParams( 0 )
                                )
                  ) ;
                }
              }
              else {
                oGisDb.sqlTablePost( 0 ) ; // save record
              }
              // Success ends the retry loop.
              j = 0 ;
            }
            catch( System.Exception ) {
              // When the uid was not guaranteed, the write is retried after a random pause with
              // lastUid refreshed from GetLastUid. Example: a cached value of 42 clashes with rows
              // 42 and 43 written by someone else, GetLastUid returns 43, and the next attempt
              // uses 44. Edits retry the same statement.
              if (!eofMode) {
                j-=1;
                if ( j <=0 )
                  throw ;
                LorlaRel.RTL.__Global.Sleep( LorlaRel.RTL.__Global.GetRandom( 100 ) ) ;
                lastUid = GetLastUid() ;
              }
              else
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_SQLQUERY ),
                                          oGisDb.GetLastErrorMessage(), 0 ) ;
            }
          }
      }
      finally {
        oGisDb.sqlTransactUpdateCommit() ; // global unlock
      }
    }

    /// <summary>
    ///   Get the last used GIS_UID value.
    /// </summary>
    /// <returns>
    ///   last uid
    /// </returns>
    protected internal virtual
      long macroUidLast(

      )
    {
      // The largest key is read through entries 7 and 8. An empty table gives NULL and so 0, which
      // makes macroUidNew return 1. Any error also yields 0, and the query is closed in finally.
      oGisDb.sqlQueryOpen(
        LorlaRel.RTL.__Global.Format(
          getCmd( 7 ),
          FIndexColumn,
          Table
        ),
        0
      ) ;
      try
      {
        object res = oGisDb.sqlQueryGetField( getCmd( 8 ), 0 ) ; // SQL_QUERY_PARAM_MAX_GID
        if ( LorlaRel.RTL.__Global.VarIsNull( res ) )
          return 0 ;
        else
          return LorlaRel.RTL.__Global.VarToInt64( res ) ;
      }
      catch( System.Exception ex ) {
        return 0 ;
      }
      finally {
        oGisDb.sqlQueryClose( 0 ) ;
      }
    }

    /// <summary>
    ///    Switch prepare update command to  prepare append command.
    /// </summary>
    /// <param name="_table">
    ///    table name
    /// </param>
    /// <param name="_params">
    ///    parameters
    /// </param>
    /// <returns>
    ///    SQL string
    /// </returns>
    protected internal
      string prepareAppendCommandEx(
        string _table,
        LorlaRel.RTL.TStrings _params
      )
    {
      // An INSERT is built from the name=value pairs of a parameter list, with values used
      // verbatim as SQL text and empty values becoming NULL. Example: pairs gid=5, name='x' and
      // geom= produce "INSERT INTO t (gid,name,geom) VALUES (5,'x',NULL)".
      int i;
      String varlist = "";
      String datalist = "";
      for( i = 0 ; i <= _params.Count-1 ; i++ )
      {
        if ( !LorlaRel.RTL.__Global.IsStringEmpty(varlist) )
          varlist += ",";
        varlist += _params.get_Names( i ) ;

        if ( !LorlaRel.RTL.__Global.IsStringEmpty(datalist) )
          datalist += ",";
        String s = _params.get_Values( _params.get_Names( i ) );
        if ( !LorlaRel.RTL.__Global.IsStringEmpty(s) )
          datalist += s ;
        else
          datalist += "NULL";
      }

      String result =
        LorlaRel.RTL.__Global.Format(
          getCmd( 39 ), // SQL_QUERY_TABLE_INSERT
          _table, varlist, datalist
        ) ;

      return result ;
    }

    /// <summary>
    ///   Switch prepare append command to prepare update command.
    /// </summary>
    /// <param name="_table">
    ///    table to be updated
    /// </param>
    /// <param name="_params">
    ///    parameters
    /// </param>
    /// <returns>
    ///    SQL string
    /// </returns>
    protected internal
      string prepareUpdateCommandEx(
        string _table,
        LorlaRel.RTL.TStrings _params
      )
    {
      int i;

      String varlist = "";
      DRAROVEL_FieldInfo fi;
      for( i = 0 ; i <= _params.Count-1 ; i++ )
      {
        // Fields marked FileFormat, such as the key column, are left out of the SET list so the
        // key is never rewritten.
        fi = FieldInfo(FindField(_params.get_Names( i)));
        if ( fi != null && fi.FileFormat )
        {
          continue;
        }
        if ( !LorlaRel.RTL.__Global.IsStringEmpty(varlist) )
          varlist += ",";
        String s = _params.get_Values(_params.get_Names( i));
        // Empty values become the literal NULL, as in prepareAppendCommandEx.
        if (LorlaRel.RTL.__Global.IsStringEmpty(s) )
          s = "NULL";
        varlist += _params.get_Names(i) + "=" + s;
      }

      // The row is located by the key parameter's own value. Example: pairs gid=5 and name='x'
      // produce "UPDATE t SET name='x' WHERE gid=5".
      String result =
          LorlaRel.RTL.__Global.Format("UPDATE %s SET %s WHERE %s=%s",
          _table, varlist, getCmdGEOUID(0),
          _params.get_Values(getCmdGEOUID(0))
        );
      return result;
    }

    /// <summary>
    ///   Reserve a new GIS_UID by inserting an empty record.
    /// </summary>
    /// <returns>
    ///   reserved uid
    /// </returns>
    protected internal virtual
       long macroUidReserve(

       )
    {
      int i ;
      long result   = -1 ;
      int fieldLimit ;
      DRAROVEL_FieldInfo fi ;
      bool   eofMode = false;
      object val;

      DRAROVEL_Shape shp;

      // A read-only layer returns -1 without touching the database.
      if ( IsReadOnly ) return result ;

      eofMode = false;
      // macroUpdateStart resets lastUid and opens the global update transaction. macroUpdateEnd
      // closes the buffers and commits in the finally below.
      macroUpdateStart() ; // global lock
      try {
        result = -1 ;
        try
        {
          // A name length limit that is not numeric falls back to 16, as in macroTableAlter.
          fieldLimit = LorlaRel.RTL.__Global.StrToInt(
                       getCmd( 51 )  // SQL_QUERY_PARAM_MAX_NAMELENGTH
                       ) ;
       }
       catch( System.Exception ex )
       {
          fieldLimit = 16 ;
       }

       // Export names are prepared so that field names map to their columns when defaults are
       // written.
       PrepareExportFieldNames( fieldLimit ) ;

        i = 9 ; //retry
        while( i > 0 )
        {
          try
          {
            // The first attempt asks macroUidNew. A retry increments the value that the outer
            // catch reloaded from GetLastUid.
            if ( result < 0 ) { // initialize
              result = macroUidNew( ref eofMode ) ;
            }
            else {
              result++ ; // increment
            }

            try {
              // The record is appended to buffer 0 only on the first attempt (i still 9). Retries
              // reuse the same buffer record with a new key.
              if ( i == 9 )
                macroTableAppend( 0, Table ) ;

              if ( ! FUseIdentity )
                macroTableSetField( 0, FIndexColumn, result ) ;

              // update defaults
              shp = new DRAROVEL_ShapePoint( null, null, false, -1, null, DRAROVEL_DimensionType.Unknown ) ;
              // A throwaway point at (0, 0), bound to this layer, collects the default values so
              // that the FOnBeforeUidReserve handler can see and change them.
              try {
                shp.AddPart();
                shp.AddPoint( __Global.GisPoint(0, 0) );
                shp.Layer = this;
                for( int k = 0; k <= Fields.Count - 1; k++ ) {
                    fi = FieldInfo( k ) ;
                    if( ( DRAROVEL_FieldInfoFlags.Saved & fi.Flags ) == 0 )
                        continue ; //skip unsaveable fields

                    if ( fi.Rules == null )
                        continue ;

                    // A default is the SQL expression text from column_default, and "select " plus
                    // that text evaluates it. Example: a default of ((0)) yields 0. If evaluation
                    // fails, the raw text is written as the value.
                    val = ( fi.Rules as DRAROVEL_FieldRule ).Values.DefaultValue ;
                    if ( ! ( LorlaRel.RTL.__Global.VarIsNull( val ) || LorlaRel.RTL.__Global.VarIsEmpty( val ) ) ) {
                        try {
                            oGisDb.sqlQueryOpen("select " + val, 0);
                            try {
                                val = oGisDb.sqlQueryGetFieldById( 0, 0 ) ;
                            } finally {
                                oGisDb.sqlQueryClose( 0 ) ;
                            }
                        }
                        catch( System.Exception e ) {}

                        macroTableSetField( 0, fi.NewName, val ) ;
                        shp.SetField( fi.NewName, val ) ;
                    }
                }

                // The handler may change values on the temporary shape. Every saved field is then
                // copied back into the buffer, so its changes win over the defaults.
                if ( FOnBeforeUidReserve != null ) {
                    FOnBeforeUidReserve( this, new DRAROVEL_ShapeEventArgs( shp ) ) ;

                    for( int k = 0; k <= Fields.Count - 1; k++ ) {
                        fi = FieldInfo( k ) ;
                        if( ( DRAROVEL_FieldInfoFlags.Saved & fi.Flags ) == 0 )
                            continue ; //skip unsaveable fields

                        val = shp.GetFieldEx( fi.NewName ) ;
                        macroTableSetField( 0, fi.NewName, val ) ;
                    }
                }
              } finally {
                // The temporary shape is released in finally, even if the handler throws.
                object obj = shp ;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
              }
              if ( oGisDb.UseTextParameters ) {
                if ( isAppendMode ) {
                  oGisDb.sqlExec( prepareAppendCommandEx( Table,
                                  oGisDb.sqlGetParams( 0 )
                                )
                  ) ;
                }
                else {
                  oGisDb.sqlExec( prepareUpdateCommandEx( Table,
                                  oGisDb.sqlGetParams( 0 )
                                )
                  ) ;
                }
              }
              else {
                oGisDb.sqlTablePost( 0 ) ; // save record
              }

              // With an identity key, @@IDENTITY gives the key the server assigned. eofMode is set
              // true because that value is final and must not be retried.
              if ( FUseIdentity ) {
                oGisDb.sqlQueryOpen( getCmd( 68 ), 0 ) ; // SQL_QUERY_LAST_GID

                if ( !oGisDb.sqlQueryEof( 0 ) ) {
                  result = LorlaRel.RTL.__Global.VarToInt64(
                             oGisDb.sqlQueryGetField( getCmd( 61 ), 0 ) // SQL_QUERY_PARAM_GID
                           ) ;
                  eofMode = true;
                }

                oGisDb.sqlQueryClose( 0 ) ;
              }
            }
            catch (System.Exception ex){
                  // try insert record with new parameters - if any
                  // for unable updated nullable fields

                  try
                    {
                      // If the normal post fails, entry 67 inserts a row carrying only the chosen
                      // key, switching IDENTITY_INSERT on around the INSERT.
                      oGisDb.sqlExec(
                          LorlaRel.RTL.__Global.Format(
                            getCmd( 67 ),   // SQL_QUERY_TABLE_ADD
                            Table, Table, FIndexColumn, result, Table
                          )
                      ) ;
                      eofMode = true;
                    }
                    catch (System.Exception ex2) {
                      // If that also fails, a row with a NULL geometry is inserted and its
                      // identity read back through entry 68.
                      oGisDb.sqlExec(
                          LorlaRel.RTL.__Global.Format(
                            getCmd( 39 ), // SQL_QUERY_TABLE_INSERT
                             Table, FGeometryColumn, "NULL"
                          )
                      ) ;
                      oGisDb.sqlQueryOpen( getCmd( 68 ), 0 ) ; // SQL_QUERY_LAST_GID

                      if ( !oGisDb.sqlQueryEof( 0 ) ) {
                        result = LorlaRel.RTL.__Global.VarToInt64(
                                 oGisDb.sqlQueryGetField( getCmd( 61 ), 0 ) // SQL_QUERY_PARAM_GID
                               ) ;
                        eofMode = true;
                      }

                      oGisDb.sqlQueryClose( 0 ) ;
                    }
            }
            // Reaching here, by the normal path or a fallback, ends the retry loop.
            i = 0 ;
          }
          catch( System.Exception ) {
            // When the uid was not guaranteed, retries follow the same pattern as
            // macroShapeUpdate. When it was guaranteed, the loop stops and the uid obtained so far
            // is returned.
            if (!eofMode) {
              i = i - 1;
              if ( i <=0 )
                throw ;
              LorlaRel.RTL.__Global.Sleep( LorlaRel.RTL.__Global.GetRandom( 100 ) ) ;
              lastUid = GetLastUid() ;
              result  = lastUid ;
            }
            else
              break;
          }
        }
      }
      finally {
        macroUpdateEnd() ; // global unlock
      }
      return result ;
    }

    /// <summary>
    ///   Get a new GIS_UID value.
    /// </summary>
    /// <param name="_guaranted">
    ///   True if the value is guaranteed by the database
    /// </param>
    /// <returns>
    ///   new uid
    /// </returns>
    protected internal virtual
      long macroUidNew(
        ref bool _guaranted
      )
    {
      // The value is never guaranteed here, so callers keep their retry loops. It is the stored
      // maximum plus 1, and an empty table gives 1.
      _guaranted = false ;

      long result = macroUidLast() + 1 ;

      return result ;
    }

    /// <summary>
    ///   Fetch current record in a given dataset.
    /// </summary>
    /// <param name="_uid">
    ///   GIS_UID value
    /// </param>
    /// <param name="_cursor">
    ///   cursor identifier
    /// </param>
    /// <returns>
    ///   TRUE when it has been fetched
    /// </returns>
    protected internal virtual
      bool macroFetchRecord(
        long _uid,
        int  _cursor
      )
    {
      // The open query is reused when the cursor is not at its end and its current row already has
      // the requested key.
      bool res = true ;

      if ( !oGisDb.sqlQueryEof( _cursor ) &&
           ( LorlaRel.RTL.__Global.VarToInt32( sqlQueryGetGEOUID( _cursor ) ) == _uid ) )
      {
        res = false ;
      }

      // Otherwise the cursor's query is reopened through entry 20 for that single key. The result
      // is true when a new query was opened, even if no row came back.
      if ( res ) {
        oGisDb.sqlQueryClose( _cursor ) ;

        oGisDb.sqlQueryOpen(
          LorlaRel.RTL.__Global.Format(
            getCmd( 20 ), // SQL_QUERY_OPEN_1
            FTableColumns,
            Table,
            FIndexColumn,
            _uid
          ),
          _cursor
        ) ;
      }
      return res ;
    }

    /// <summary>
    ///   Create missing spatial index.
    /// </summary>
    protected internal
       void macroCreateSpatialIndex(

       )
    {
      DRAROVEL_Extent extent ;
      object data ;
      DRAROVEL_Extent zeroExtent;
      // The extent starts as a zero extent, so bounding box values that come back NULL leave 0 in
      // place.
      zeroExtent = new DRAROVEL_Extent() ;
      extent = zeroExtent ;

      try {
        oGisDb.sqlQueryOpen(
          LorlaRel.RTL.__Global.Format(
            getCmd( 9 ), // SQL_QUERY_METADATA_SKIP
            quoteLiteral( strName )
          ),
          0
        ) ;
        // An empty result means the table has no spatial index yet, so one is built from the
        // current Extent.
        if ( oGisDb.sqlQueryEof( 0 ) ) {
          macroBuildSpatialIndex() ;
        }
        else {
          // Only geometry indexes are checked against the layer extent, because geography indexes
          // are created without a bounding box.
          if ( nameGeometryType == "geometry" ) {
            data = oGisDb.sqlQueryGetField( getCmd( 11 ), 0 ) ; // SQL_QUERY_METADATA_XMIN
            if ( !( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) )
              extent.XMin = LorlaRel.RTL.__Global.VarToDouble( data ) ;

            data = oGisDb.sqlQueryGetField( getCmd( 13 ), 0 ) ; // SQL_QUERY_METADATA_XMAX
            if ( !( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) )
              extent.XMax = LorlaRel.RTL.__Global.VarToDouble( data ) ;

            data = oGisDb.sqlQueryGetField( getCmd( 12 ), 0 ) ; // SQL_QUERY_METADATA_YMIN
            if ( !( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) )
              extent.YMin = LorlaRel.RTL.__Global.VarToDouble( data ) ;

            data = oGisDb.sqlQueryGetField( getCmd( 14 ), 0 ) ; // SQL_QUERY_METADATA_YMAX
            if ( !( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) )
              extent.YMax = LorlaRel.RTL.__Global.VarToDouble( data ) ;

            // The index is rebuilt when its box no longer contains the layer's Extent. Example: an
            // index covering 0..100 while the layer now reaches x = 150 is dropped through entry
            // 66 and recreated.
            if ( !__Global.GisIsContainExtent( Extent, extent ) ) {
              try {
                  oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( 66 ),    // SQL_QUERY_METADATA_DROP
                                      strName, Table
                                ) );
              }
              catch( System.Exception ) {}

              macroBuildSpatialIndex();
            }
          }
        }
        // Any error while checking or building is swallowed, so a failed index build does not fail
        // the save or import that called this method.
        oGisDb.sqlQueryClose( 0 );
      }
      catch( System.Exception ex ) {}
    }

    /// <summary>
    ///   Build a spatial index for the geometry column.
    /// </summary>
    internal
       void macroBuildSpatialIndex(

       )
    {
      // A geometry grid needs a bounding box, which comes from the layer's Extent. DotFloatToStr
      // formats the numbers with dot decimals for the SQL text. Geography grids through entry 65
      // take no box.
      if ( nameGeometryType == "geometry" ) {
        oGisDb.sqlExec(
          LorlaRel.RTL.__Global.Format(
            getCmd( 64 ), // SQL_QUERY_CREATE_SPATIAL_INDEX
            strName,
            Table,
            FGeometryColumn,
            LorlaRel.RTL.__Global.DotFloatToStr( Extent.XMin ),
            LorlaRel.RTL.__Global.DotFloatToStr( Extent.YMin ),
            LorlaRel.RTL.__Global.DotFloatToStr( Extent.XMax ),
            LorlaRel.RTL.__Global.DotFloatToStr( Extent.YMax )
          )
        ) ;
      }
      else {
        oGisDb.sqlExec(
          LorlaRel.RTL.__Global.Format(
            getCmd( 65 ), // SQL_QUERY_CREATE_SPATIAL_INDEX_GEOG
            strName,
            Table,
            FGeometryColumn
          )
        ) ;
      }
    }

    /// <summary>
    ///   Parse the layer configuration parameters.
    /// </summary>
    protected internal void macroParseConfig(
    ) {
        // Only empty values are filled, so names already found by metadata or master table reads
        // survive later reconnects. The defaults are "gid", "geom" and "geometry".
        if ( LorlaRel.RTL.__Global.IsStringEmpty( FIndexColumn ) )
            FIndexColumn = __Global.ParamString( FSQLParameters.Values["IndexColumn"], "gid" );

        if ( LorlaRel.RTL.__Global.IsStringEmpty( FGeometryColumn ) )
            FGeometryColumn = __Global.ParamString( FSQLParameters.Values["GeometryColumn"], "geom" );

        if ( LorlaRel.RTL.__Global.IsStringEmpty( nameGeometryType ) )
            nameGeometryType = LorlaRel.RTL.__Global.LowerCase( __Global.ParamString( FSQLParameters.Values["GeometryType"], "geometry" ) );

        if ( LorlaRel.RTL.__Global.IsStringEmpty( FSrid ) )
            FSrid = __Global.ParamString( FSQLParameters.Values["Srid"],
                  new string( '0', 1 ) ) ;

        // These flags are reread from the parameters on every call, unlike the names above.
        FForceSpatialIndex = __Global.ParamBoolean( FSQLParameters.Values["ForceSpatialIndex"], false ) ;
        FUseIdentity = __Global.ParamBoolean( FSQLParameters.Values["UseIdentity"], false ) ;
        FFixTopology = __Global.ParamBoolean( FSQLParameters.Values["FixTopology"], false ) ;

        // GeometryRelationships equal to "Server" in any letter case turns on server-side DE-9IM
        // checks in cursorFirst.
        FIsDe9iOnServerSide = LorlaRel.RTL.__Global.UpperCase( FSQLParameters.Values["GeometryRelationships"] ) == LorlaRel.RTL.__Global.UpperCase( "Server" ) ;

        DRAROVEL_Tokenizer tkz ;

        string driverName = __Global.ParamString(
                           FSQLParameters.Values["Provider"],
                           ""
                         );
        // An empty Provider is set to System.Data.SqlClient in the parameter list before
        // sqlConnect reads it.
        if ( LorlaRel.RTL.__Global.IsStringEmpty( driverName ) ) {
          FSQLParameters.Values["Provider"] = "System.Data.SqlClient";
        }

        FGeometryFieldCast = LorlaRel.RTL.__Global.UpperCase(
          FSQLParameters.Values["GeometryFieldCast"]
        ) ;

        tkz  = new DRAROVEL_Tokenizer() ;
        try {
          // The layer text is split on ';' into name, schema and catalog. Example: "roads;dbo"
          // gives strName "roads", strSchema "dbo" and an empty catalog. An empty first part
          // throws a bad-parameter error. More than three parts match no case and leave the names
          // as they were.
          tkz.ExecuteEx( FCurrTable, ';', ' ' );

          if ( ( tkz.Result.Count == 0 ) || LorlaRel.RTL.__Global.IsStringEmpty( tkz.Result[0] ) )
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                                      "Layer", 0 ) ;

          switch ( tkz.Result.Count )
          {
            case 1: strName    = tkz.Result[0] ;
                    strSchema  = ""            ;
                    strCatalog = ""            ;
                    break ;
            case 2: strName    = tkz.Result[0] ;
                    strSchema  = tkz.Result[1] ;
                    strCatalog = ""            ;
                    break ;
            case 3: strName    = tkz.Result[0] ;
                    strSchema  = tkz.Result[1] ;
                    strCatalog = tkz.Result[2] ;
                    break ;
          }
        } finally {
          // The tokenizer is released in finally, including when the bad-parameter error is
          // thrown.
          object obj = tkz ;
          LorlaRel.RTL.__Global.FreeObject( ref obj );
        }
    }

    /// <summary>
    ///   Read geometry column, type, index column and SRID from the database.
    /// </summary>
    protected internal void macroGetMetadata(
    ) {
        object data ;

        // Entry 4 lists the geometry and geography columns of the table or view, matching its name
        // case-insensitively.
        oGisDb.sqlQueryOpen(
          LorlaRel.RTL.__Global.Format(
            getCmd( 4 ), // SQL_QUERY_METADATA_1
            quoteLiteral( strName )
          ),
          0
        ) ;

        // Despite its name, isNotmet is true when a column has been found.
        bool isNotmet = false ;
        while( !oGisDb.sqlQueryEof( 0 ) ) {
          data = LorlaRel.RTL.__Global.VarToString(
                   oGisDb.sqlQueryGetField( getCmd( 58 ), 0 ) // SQL_QUERY_PARAM_GEONAME
                 ) ;
          // The first pass looks for the configured geometry column with an exact, case-sensitive
          // comparison.
          if ( LorlaRel.RTL.__Global.VarToString(
                 data
               ) == FGeometryColumn
             )
          {
            FGeometryColumn = LorlaRel.RTL.__Global.VarToString(
                        oGisDb.sqlQueryGetField( getCmd( 58 ), 0 ) // SQL_QUERY_PARAM_GEONAME
                     );
            nameGeometryType  = LorlaRel.RTL.__Global.VarToString(
                                 oGisDb.sqlQueryGetField( "typename", 0 )
                               );
            isNotmet = true ;
            break ;
          }
          oGisDb.sqlQueryMoveNext( 0 ) ;
        }
        oGisDb.sqlQueryClose( 0 ) ;

        // If the configured column is missing, the first geometry or geography column of the table
        // is used instead.
        if ( !isNotmet ) {
          oGisDb.sqlQueryOpen(
          LorlaRel.RTL.__Global.Format(
            getCmd( 4 ), // SQL_QUERY_METADATA_1
            quoteLiteral( strName )
          ),
          0
          ) ;
          if ( !oGisDb.sqlQueryEof( 0 ) ) {
            FGeometryColumn = LorlaRel.RTL.__Global.VarToString(
                             oGisDb.sqlQueryGetField( getCmd( 58 ), 0 ) // SQL_QUERY_PARAM_GEONAME
                       ) ;
            nameGeometryType  = LorlaRel.RTL.__Global.VarToString(
                                 oGisDb.sqlQueryGetField( "typename", 0 )
                               );
            isNotmet = true ;
          }
        }

        if ( isNotmet ) {
          // The key column is looked up only while it is still the default "gid" in any case.
          // Entry 5 returns the columns of the clustered index, and the first one found becomes
          // the key. Example: a table clustered on "objectid" switches FIndexColumn to "objectid".
          if ( LorlaRel.RTL.__Global.CompareText( FIndexColumn, "gid" ) == 0 ) {
            oGisDb.sqlQueryOpen(
               LorlaRel.RTL.__Global.Format(
                 getCmd( 5  ), // SQL_QUERY_METADATA_GIDNAME
                 quoteLiteral( strName ), quoteLiteral( strName )
               ),
               0
            ) ;
            if ( !oGisDb.sqlQueryEof( 0 ) ) {
              FIndexColumn = LorlaRel.RTL.__Global.VarToString(
                                  oGisDb.sqlQueryGetField( "name", 0 )
                             );
            }
            oGisDb.sqlQueryClose( 0 ) ;
          }
          // The SRID is taken from the first row with a non-null geometry. An empty table keeps
          // the configured FSrid.
          oGisDb.sqlQueryOpen(
            LorlaRel.RTL.__Global.Format(
              @"SELECT TOP 1 %s.STSrid SRID from %s where %s is not null",
              FGeometryColumn, Table, FGeometryColumn ),
            0
          );
          if ( !oGisDb.sqlQueryEof( 0 ) ) {
            data = oGisDb.sqlQueryGetField( "SRID", 0 ) ;
            if ( !( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) )
              FSrid = LorlaRel.RTL.__Global.VarToString(
                        data
                      );
          }
          oGisDb.sqlQueryClose( 0 ) ;
        }
        else {
          // If no geometry column exists at all, the layer is reported as missing.
          oGisDb.sqlQueryClose( 0 ) ;
          throw new EGIS_Exception(
            __Global._rsrc( __Global.GIS_RS_ERR_LAYERNOEXIST ),
            Table, 0
          ) ;
        }
    }

    /// <summary>
    ///   Read layer metadata from the master table, or from the database.
    /// </summary>
    protected internal void macroCheckMasterTable(
    ) {
      DRAROVEL_ShapeType shpType ;
      int            Len1, Len2 ;
      string         name ;
      DRAROVEL_Extent    extent ;
      DRAROVEL_ShapeType zeroShapeType;
      zeroShapeType = new DRAROVEL_ShapeType() ;
      shpType = zeroShapeType ;
      Len1 = 0 ;
      Len2 = 0 ;
      DRAROVEL_Extent zeroExtent;
      zeroExtent = new DRAROVEL_Extent() ;
      extent = zeroExtent ;

      // ReadMasterTable fills the geometry and key column names, the shape type, two lengths and
      // the extent. Len2 is used as the SRID.
      if ( ReadMasterTable( Table, "Katmai",
                            ref FGeometryColumn, ref FIndexColumn,
                            ref shpType, ref Len1, ref Len2,
                            ref extent ) )
      {
        DefaultShapeType = shpType ;
        FSrid = LorlaRel.RTL.__Global.IntToStr( Len2 ) ;
        Extent = extent ;

        oGisDb.sqlQueryOpen(
          LorlaRel.RTL.__Global.Format(
            getCmd( 4 ), // SQL_QUERY_METADATA_1
            quoteLiteral( strName )
          ),
          0
        ) ;

        // The catalog supplies the column's type name. If no column matches, nameGeometryType
        // keeps its configured value.
        while( !oGisDb.sqlQueryEof( 0 ) ) {
          name = LorlaRel.RTL.__Global.VarToString(
                  oGisDb.sqlQueryGetField( getCmd( 58 ), 0 ) // SQL_QUERY_PARAM_GEONAME
                 ) ;
          if ( name == FGeometryColumn )
          {
            nameGeometryType  = LorlaRel.RTL.__Global.VarToString(
                                 oGisDb.sqlQueryGetField( "typename", 0 )
                               );
            break ;
          }
          oGisDb.sqlQueryMoveNext( 0 ) ;
        }
        oGisDb.sqlQueryClose( 0 ) ;
      }
      else {// unsupported
        // Without a master table entry, the same information is read from the catalogs.
        macroGetMetadata() ;
      }
    }

    /// <inheritdoc/>
    override protected internal
      object getFieldInternal (
        long _uid, string _name, int _cursor) {
      // The lock covers fetching and reading, since both move the shared cursor. A negative uid
      // returns Unassigned without touching the database.
      lockThread() ;
      try {
        if ( _uid < 0 )
          return LorlaRel.RTL.__Global.Unassigned() ;

        macroFetchRecord(
          _uid,
          _cursor
        ) ;
        // A row that is missing, a field that does not exist, or a table without a usable key all
        // return Unassigned rather than throwing.
        if ( !oGisDb.sqlQueryEof( _cursor ) ) {
          try {
            return oGisDb.sqlQueryGetField(
              _name,
              _cursor );
          } catch (Exception e) { //the field does not exist, or the table has no PK
            return LorlaRel.RTL.__Global.Unassigned();
          }
        }
        else
          return LorlaRel.RTL.__Global.Unassigned() ;
      } finally {
        unlockThread() ;
      }
    }

    /// <inheritdoc/>
    override protected internal
       void setUp(

       )
    {
      // The order matters: the connection needs the parsed names, the metadata needs the
      // connection, and the field structure needs the final names and type.
      __Global.EnableEnterprise( this ) ;

      FUseRTree         = false ;
      // A spatial index is assumed until the catalog query finds none, and then FHasSpatialIndex
      // takes the ForceSpatialIndex setting.
      FHasSpatialIndex  = true  ;
      FForceSpatialIndex = false ;

      base.setUp() ;
      DRAROVEL_Extent extent ;
      object data ;

      FSupportedDimensions = DRAROVEL_DimensionType.Unknown ;
      FSupportedDimensions |= DRAROVEL_DimensionType.XY ;
      FSupportedDimensions |= DRAROVEL_DimensionType.XYZ ;
      FSupportedDimensions |= DRAROVEL_DimensionType.XYM ;
      FSupportedDimensions |= DRAROVEL_DimensionType.XYZM ;
      DefaultDimension = DRAROVEL_DimensionType.XYZM ;

      macroConnect() ;

      if ( UseMasterTable )
        macroCheckMasterTable() ;
      else {
        macroGetMetadata() ;

        // Without a master table, the extent starts as no-world and is filled from the spatial
        // index's bounding box. Geography layers skip this block.
        extent = __Global.GisNoWorld() ;
        if ( nameGeometryType == "geometry")
        {
          try {
            oGisDb.sqlQueryOpen(
              LorlaRel.RTL.__Global.Format(
                getCmd( 9 ),  // SQL_QUERY_METADATA_SKIP
                quoteLiteral( strName )
              ),
              0
            ) ;
            // No index rows means no usable index unless ForceSpatialIndex is set.
            if ( oGisDb.sqlQueryEof( 0 ) ) {
              FHasSpatialIndex = FForceSpatialIndex ;
              oGisDb.sqlQueryClose( 0 ) ;
            }
            if ( !oGisDb.sqlQueryEof( 0 ) ) {
              try {
                data = oGisDb.sqlQueryGetField( getCmd( 11 ), 0 ) ; // SQL_QUERY_METADATA_XMIN
                if ( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) {
                  // do nothing
                }
                else
                  extent.XMin = LorlaRel.RTL.__Global.VarToDouble( data ) ;

                data = oGisDb.sqlQueryGetField( getCmd( 13 ), 0 ) ; // SQL_QUERY_METADATA_XMAX
                if ( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) {
                  // do nothing
                }
                else
                  extent.XMax = LorlaRel.RTL.__Global.VarToDouble( data ) ;

                data = oGisDb.sqlQueryGetField( getCmd( 12 ), 0 ) ; // SQL_QUERY_METADATA_YMIN
                if ( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) {
                  // do nothing
                }
                else
                  extent.YMin = LorlaRel.RTL.__Global.VarToDouble( data ) ;

                data = oGisDb.sqlQueryGetField( getCmd( 14 ), 0 ) ; // SQL_QUERY_METADATA_YMAX
                if ( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) {
                  // do nothing
                }
                else
                  extent.YMax = LorlaRel.RTL.__Global.VarToDouble( data ) ;

                // The index name is kept so that cursorFirst can add a with(index(...)) hint when
                // ForceSpatialIndex is set.
                data = oGisDb.sqlQueryGetField( "NAME", 0 );
                if ( LorlaRel.RTL.__Global.VarIsNull( data ) || LorlaRel.RTL.__Global.VarIsEmpty( data ) ) {
                  // do nothing
                }
                else
                  FSpatialIndexName = LorlaRel.RTL.__Global.VarToString( data ) ;
              } finally {
                oGisDb.sqlQueryClose( 0 ) ;
              }
            }
            Extent = extent ;
          }
          catch( System.Exception e ) {
            // Any failure while reading the index leaves the layer with a no-world extent.
            Extent = __Global.GisNoWorld() ;
          }
        }
      }

      try {
        // Geography layers are given EPSG 4326. Otherwise a numeric FSrid sets the coordinate
        // system, and a non-numeric one is ignored.
        if ( nameGeometryType == "geography" ) {
          SetCSByEPSG( 4326 ) ;
        }
        else if ( !LorlaRel.RTL.__Global.IsStringEmpty( FSrid ) ) {
           try {
             SetCSByEPSG( LorlaRel.RTL.__Global.StrToInt( FSrid ) );
           }
           catch( System.Exception ) {          }
        }
      }
      finally {
        // Query 0 is closed here whatever path the metadata reads took.
        oGisDb.sqlQueryClose( 0 ) ;
      }

      // The database geometry type is set again because the metadata reads above may have changed
      // nameGeometryType after macroConnect set it.
      if ( nameGeometryType == "geometry"   ) {
        oGisDb.GeometryType = DRAROVEL_SubDataType.SqlGeometry ;
      }
      else {
        oGisDb.GeometryType = DRAROVEL_SubDataType.SqlGeography ;
      }

      // Structure is read last, so FTableColumns reflects the final key and geometry column names.
      macroQueryStructure() ;

      // Both uid indexes are reset to -1 before any cursor reads.
      fixGEOUID = -1 ;
      idxGEOUID = -1 ;

      FFileInfo = "MSSQL Spatial Vector Coverage (TTKLS)\r\n";
    }

    //----------------------------------------------------------
    // C#.DB API dependent event handlers
    //----------------------------------------------------------

    #region "implicit cursor"

    /// <inheritdoc/>
    override protected internal
      int cursorOpen(

      )
    {
      // The base class allocates the cursor number. The state array grows to hold it, and the new
      // entry gets fresh shape objects for each geometry kind.
      int i ;
      lockThread() ;
      try {
        i = base.cursorOpen() ;

        // Growing by resize keeps existing entries. The new slot starts as a default struct, which
        // the assignments below then fill.
        if ( i >= ( cursorSql == null ? 0 : cursorSql.Length ) )
        {
          int sz = i + 1;
          System.Array.Resize( ref cursorSql, sz ) ;
        }
        cursorSql[ i ].curInUse                     = true                 ;
        cursorSql[ i ].currPoint                    = new DRAROVEL_ShapePoint(
                                                          null, null, false,
                                                          -1, null
                                                      )                    ;
        cursorSql[ i ].currMultipoint               = new DRAROVEL_ShapeMultiPoint(
                                                          null, null, false,
                                                          -1, null
                                                      )                    ;
        cursorSql[ i ].currArc                      = new DRAROVEL_ShapeArc( null, null,
                                                                          false,
                                                                          -1, null ) ;
        cursorSql[ i ].currPolygon                  = new DRAROVEL_ShapePolygon(
                                                          null, null, false,
                                                          -1, null
                                                      )                    ;
        cursorSql[ i ].currComplex                  = new DRAROVEL_ShapeComplex(
                                                          null, null, false,
                                                          -1, null
                                                      )                    ;
        cursorSql[ i ].disableJoinPrimary           = false                ;
        // Cursor numbers above 1 also get a database-side cursor opened here.
        if ( i > 1 ) // secondary cursors
          oGisDb.cursorOpen( i ) ;
      } finally {
        unlockThread() ;
      }

      return i ;
    }

    /// <inheritdoc/>
    override protected internal
      void cursorClose(
        int _cursor
      )
    {
      // The lock keeps cursor opens and closes from resizing the shared array at the same time.
      lockThread() ;
      try {
        cursorSql[ _cursor ].curInUse     = false ;
        // Each shape is released by reference, and whatever FreeObject leaves in the variable is
        // stored back into the slot.
        object obj = cursorSql[ _cursor ].currPoint ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currPoint = obj as DRAROVEL_ShapePoint ;
        obj = cursorSql[ _cursor ].currMultipoint ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currMultipoint = obj as DRAROVEL_ShapeMultiPoint ;
        obj = cursorSql[ _cursor ].currArc ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currArc = obj as DRAROVEL_ShapeArc ;
        obj = cursorSql[ _cursor ].currPolygon ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currPolygon = obj as DRAROVEL_ShapePolygon ;
        obj = cursorSql[ _cursor ].currComplex ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currComplex = obj as DRAROVEL_ShapeComplex ;
        // Trailing unused slots are trimmed from the end. Example: slots [in use, free, free]
        // shrink to length 1. A free slot in the middle stays, because the loop stops at the first
        // slot in use.
        for( int i = ( cursorSql == null ? 0 : cursorSql.Length ) - 1 ; i >= 0 ; i-- )
        {
          if ( cursorSql[ i ].curInUse )
            break ;
          else
            System.Array.Resize( ref cursorSql, i ) ;
        }

        // A database-side cursor is closed for any cursor number above 0.
        if ( ( _cursor > 0 ) && ( oGisDb != null ) ) // secondary cursors
          oGisDb.cursorClose( _cursor ) ;
        base.cursorClose( _cursor ) ;
      } finally {
        unlockThread() ;
      }
    }

    /// <inheritdoc/>
    override protected internal
      void cursorFirst(
        int            _cursor   ,
        bool           _viewerCS ,
        DRAROVEL_Extent    _extent   ,
        string         _query    ,
        DRAROVEL_Shape     _shape    ,
        string         _de9im    ,
        bool           _skipDeleted
      )
    {
      // The lock covers the whole cursor setup, and the code pages are passed to the database
      // layer before any query is opened.
      lockThread() ;
      try{
          iCodePage = CodePage ;
          iJoinCodePage = JoinCodePage ;
          oGisDb.iCodePage = iCodePage ;
          cursorSql[ _cursor ].currShape = null ; // force eof mode when necessary
          // A no-world extent means nothing can match, so no query is opened and the cursor
          // is marked as finished.
          if ( __Global.GisIsNoWorld( _extent ) ) {
              cursorSql[ _cursor ].isEof = true ;
              return ;
          }

          // With server-side DE-9IM and a spatial index, the relation test goes into the SQL, so
          // the base state is set up without shape and pattern. Otherwise the base class keeps
          // them and in-memory candidates are prepared for a client-side test.
          try {
            // candidates can't be filtered by DE9IM really.
            if ( FIsDe9iOnServerSide && FHasSpatialIndex ) {
              base.cursorFirstInternal( _cursor, _viewerCS,
                                        _extent, _query, null, "",
                                        _skipDeleted
                                      ) ;

              // filtering is done by DBServer, so full extents/no candidates
              cursorState[ _cursor ].curCandidates.Clear();
            }
            else {
              base.cursorFirstInternal( _cursor, _viewerCS,
                                        _extent, _query, _shape, _de9im,
                                        _skipDeleted
                                      ) ;

              // prepare candidates if they are not ready
              prepareCandidates( _cursor ) ;
            }

            // Dialect macros are expanded, and the GIS_UID token is replaced by the key column,
            // prefixed when a features view is joined.
            string query = __Global.ExpandSQLMacros(
                                                 cursorState[ _cursor ].curQuery,
                                                 FSQLDialectList
                                               ) ;
            query = __Global.ReplaceSQLToken( query,
                                              "GIS_UID",
                                              getCmdGEOUID(2)
                                            );
            // A query that uses any of these pseudo-columns, or contains "db.", sets fullSearch.
            // The query is then left out of the SQL, and cursorNext checks each row with isInScope
            // instead.
            cursorSql[ _cursor ].fullSearch = __Global.TestSQLTokens( query,
              "GIS_UID\r\nGIS_SELECTED\r\nGIS_HIDDEN\r\nGIS_AREA\r\nGIS_LENGTH\r\nGIS_COORD_Z\r\nGIS_COORD_M\r\nGIS_NOW\r\nGIS_MIN_X\r\nGIS_MIN_Y\r\nGIS_MIN_Z\r\nGIS_MIN_M\r\nGIS_MAX_X\r\nGIS_MAX_Y\r\nGIS_MAX_Z\r\nGIS_MAX_M\r\nGIS_CENTER_X\r\nGIS_CENTER_Y\r\nGIS_CENTER_Z\r\nGIS_CENTER_M\r\nGIS_CENTROID_X\r\nGIS_CENTROID_Y\r\nGIS_NUM_PARTS\r\nGIS_NUM_POINTS\r\nGIS_AGGREGATED_COUNT\r\nGIS_AGGREGATED_VALUE\r\nGIS_SHAPE_TYPE\r\nGIS_VIEWER_SCALE\r\nGIS_VIEWER_LEVEL" // queryKeywordList
                                          ) ;
            if ( LorlaRel.RTL.__Global.Pos( "db.", query ) >= 0 )
              cursorSql[ _cursor ].fullSearch = true ;

            // A null JoinPrimary becomes empty so the comparisons below are safe to make.
            if ( JoinPrimary == null ) JoinPrimary = "" ;

            string sorder;

            // Painting without a JoinPrimary uses no ORDER BY. A disabled, empty or key-named
            // JoinPrimary orders by the key, which GetShape relies on to stop scanning once it
            // passes the uid. Any other JoinPrimary orders by that column.
            if (
                 ( ( Viewer != null ) && (Viewer.Ref.InPaint) ) &&
                 ( LorlaRel.RTL.__Global.IsStringEmpty
                   (
                     JoinPrimary
                   )
                 )
            )
              sorder = "";
            else if (
                  cursorSql[ _cursor ].disableJoinPrimary           ||
                  LorlaRel.RTL.__Global.IsStringEmpty
                  (
                    JoinPrimary
                  )                                                 ||
                  ( LorlaRel.RTL.__Global.CompareText
                    (
                      JoinPrimary,
                      "GIS_UID"
                   ) ==  0
                  )                                                 ||
                  ( LorlaRel.RTL.__Global.CompareText
                    (
                      JoinPrimary,
                      getCmdGEOUID( 0 )
                    )
                    ==  0
                  )                                                 ||
                  ( LorlaRel.RTL.__Global.CompareText
                    (
                      JoinPrimary,
                      getCmdGEOUID( 1 )
                    )
                    ==  0
                  )
                )
              sorder = LorlaRel.RTL.__Global.Format( "ORDER BY %s", getCmdGEOUID( 1 ) ) ;
            else
              sorder = LorlaRel.RTL.__Global.Format( "ORDER BY %s", JoinPrimary ) ;

            string geoareadist ;
            DRAROVEL_Extent cext ;
            bool useInside ;
            string filter, qdistr, qinside ;
            if ( FIsDe9iOnServerSide && FHasSpatialIndex && ( _shape != null ) && !LorlaRel.RTL.__Global.IsStringEmpty( _de9im ) )
            {
              // The relation pattern is padded with '*' to nine characters. Example: "T*F" becomes
              // "T*F******", giving geom.STRelate(<shape WKB>,'T*F******')=1 in the WHERE clause.
              filter = LorlaRel.RTL.__Global.Format( "%s::STGeomFromWKB(0x%s,%s)", nameGeometryType, DRAROVEL_GeometryFactory.GisExportWKB2Hex ( _shape ), FSrid ) ;

              qdistr = _de9im ;
              for( int i = 0 + 1 ; i <= 9 - LorlaRel.RTL.__Global.Length( _de9im ) ; i++ ){
                qdistr += "*" ;
              }

              qinside = LorlaRel.RTL.__Global.Format( " %s.STRelate(%s,'%s')=1 ", FGeometryColumn, filter, qdistr ) ;
            }
            else {
              filter = "" ;
              qdistr = "" ;
              qinside = "" ;
            }

            // The spatial filter is used only when the query extent covers less than a quarter of
            // the layer's area. Example: a 100 x 100 layer has area 10000, so a 40 x 40 view
            // (1600) is filtered and a 60 x 60 view (3600) is not. A whole-world or no-world raw
            // extent never uses it.
            if ( ( __Global.GisIsWholeWorld( cursorState[ _cursor ].curRawExtent ) || __Global.GisIsNoWorld( cursorState[ _cursor ].curRawExtent ) ) )
              useInside = false ;
            else
              useInside = ( __Global.GisExtentArea( cursorState[ _cursor ].curExtent ) < ( __Global.GisExtentArea( Extent ) / 4 ) ) ;


            // Without the extent filter, entries 29 to 36 are chosen by three things: whether a
            // usable query exists, whether a view is joined, and whether a server-side relation
            // applies.
            if ( __Global.GisIsWholeWorld( cursorState[ _cursor ].curRawExtent ) || ! FHasSpatialIndex || !useInside ) {
              if ( LorlaRel.RTL.__Global.IsStringEmpty( query ) || cursorSql[ _cursor ].fullSearch ) {
                if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) ) {
                  if ( !LorlaRel.RTL.__Global.IsStringEmpty( qinside ) ) {
                     oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 29 ), // SQL_QUERY_OPEN_3
                        FTableColumns, Table, qinside, sorder
                      ), _cursor
                   ) ;
                  } else {
                     oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 31 ), // SQL_QUERY_OPEN_5
                        FTableColumns, Table, sorder
                      ), _cursor
                   ) ;
                  }
                }
                else {
                  if ( !LorlaRel.RTL.__Global.IsStringEmpty( qinside ) ) {
                     oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 30 ), // SQL_QUERY_OPEN_9
                        FTableColumns,
                        Table,
                        ViewFeatures, qinside,
                        getCmdGEOUID( 0 ), getCmdGEOUID( 0 ),
                        sorder
                      ), _cursor
                   ) ;
                  }else{
                    oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 32 ), // SQL_QUERY_OPEN_6
                        FTableColumns,
                        Table, ViewFeatures,
                        getCmdGEOUID( 0 ), getCmdGEOUID( 0 ),
                        sorder
                      ), _cursor
                   ) ;
                  }
                }
              }
              else {
                 if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) ) {
                   if ( !LorlaRel.RTL.__Global.IsStringEmpty( qinside ) ) {
                     oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 33 ), // SQL_QUERY_OPEN_4
                        FTableColumns, Table, query, qinside,
                        sorder
                      ), _cursor
                   ) ;
                   }
                   else {
                      oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 35 ), // SQL_QUERY_OPEN_8
                        FTableColumns, Table, query, sorder
                      ), _cursor
                      ) ;
                   }
                 }
                 else {
                   if ( !LorlaRel.RTL.__Global.IsStringEmpty( qinside ) ) {
                     oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 34 ), // SQL_QUERY_OPEN_10
                        FTableColumns,
                        Table,
                        ViewFeatures, query, qinside,
                        getCmdGEOUID( 0 ), getCmdGEOUID( 0 ),
                        sorder
                      ), _cursor
                     ) ;
                   }
                   else {
                      oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 36 ), // SQL_QUERY_OPEN_7
                        FTableColumns,
                        Table, ViewFeatures, query, getCmdGEOUID( 0 ),
                        getCmdGEOUID( 0 ),
                        sorder
                      ), _cursor
                      ) ;
                   }
                   }
              }
            }
            else { //--- use extent
              // The query extent is clamped to plus or minus 1e37 so that the polygon text gets
              // finite numbers.
              cext = __Global.GisCommonExtent(
                       cursorState[ _cursor ].curExtent,
                       __Global.GisExtent(
                         -1e+37,
                         -1e+37,
                         +1e+37,
                         +1e+37
                       )
                     ) ;

              // The index hint is added only when ForceSpatialIndex is set, the index name is
              // known and no view is joined.
              if ( FForceSpatialIndex && !LorlaRel.RTL.__Global.IsStringEmpty( FSpatialIndexName ) && LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
                geoareadist = LorlaRel.RTL.__Global.Format(
                    "with(index(%s))", FSpatialIndexName
                  ) ;
              else
                geoareadist = "" ;

              if ( LorlaRel.RTL.__Global.IsStringEmpty( query ) || cursorSql[ _cursor ].fullSearch ) {
                if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) ) {
                  if ( !LorlaRel.RTL.__Global.IsStringEmpty( qinside ) ) {
                     // The ring is closed: (xmin ymin), (xmax ymin), (xmax ymax), (xmin ymax),
                     // then back to (xmin ymin). Example: extent 0,0,10,5 gives POLYGON((0 0, 10
                     // 0, 10 5, 0 5, 0 0)) with FSrid.
                     oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 21 ), // SQL_QUERY_OPEN_19

                        FTableColumns, Table, geoareadist, qinside, FGeometryColumn,
                        nameGeometryType,
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMax
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMax
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMax
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMax
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMin
                        ),
                        FSrid,
                        sorder
                      ), _cursor
                   ) ;

                  } else {
                    oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 23 ), // SQL_QUERY_OPEN_18
                        FTableColumns, Table, geoareadist, FGeometryColumn,
                        nameGeometryType,
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMax
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMax
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMax
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMax
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.XMin
                        ),
                        LorlaRel.RTL.__Global.DotFloatToStr(
                          cext.YMin
                        ),
                        FSrid,
                        sorder
                      ), _cursor
                    ) ;
                  }
                }
                else {
                  if ( !LorlaRel.RTL.__Global.IsStringEmpty( qinside ) ) {
                    oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 22 ), // SQL_QUERY_OPEN_13
                        FTableColumns, Table, ViewFeatures, geoareadist, qinside,
                        FGeometryColumn,
                        nameGeometryType,
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMax ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMax ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMax ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMax ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMin ),
                        FSrid,
                        getCmdGEOUID( 0 ),
                        getCmdGEOUID( 0 ),
                        sorder
                      ), _cursor
                    ) ;
                  }
                  else {
                    oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 24 ), // SQL_QUERY_OPEN_12
                        FTableColumns, Table, ViewFeatures, geoareadist,
                        FGeometryColumn,
                        nameGeometryType,
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMax ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMax ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMax ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMax ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.XMin ),
                        LorlaRel.RTL.__Global.DotFloatToStr( cext.YMin ),
                        FSrid,
                        getCmdGEOUID( 0 ),
                        getCmdGEOUID( 0 ),
                        sorder
                      ), _cursor
                    ) ;
                  }
                }
              }
              else {
                if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) ) {
                  if ( !LorlaRel.RTL.__Global.IsStringEmpty( qinside ) ) {
                     oGisDb.sqlQueryOpen(
                       LorlaRel.RTL.__Global.Format(
                         getCmd( 25 ), // SQL_QUERY_OPEN_17
                         FTableColumns, Table, geoareadist, query, qinside, FGeometryColumn,
                         nameGeometryType,
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       FSrid,
                       sorder
                      ), _cursor
                   ) ;
                  }
                  else{
                    oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 27 ), // SQL_QUERY_OPEN_15
                        FTableColumns, Table, geoareadist, query, FGeometryColumn,
                        nameGeometryType,
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       FSrid,
                       sorder
                      ), _cursor
                   ) ;
                  }
                }
                else {
                   if ( !LorlaRel.RTL.__Global.IsStringEmpty( qinside ) ) {
                     oGisDb.sqlQueryOpen(
                       LorlaRel.RTL.__Global.Format(
                         getCmd( 26 ), // SQL_QUERY_OPEN_16
                         FTableColumns, Table, ViewFeatures, geoareadist, query, qinside,
                         FGeometryColumn,
                          nameGeometryType,
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.XMin
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.YMin
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.XMax
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.YMin
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.XMax
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.YMax
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.XMin
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.YMax
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.XMin
                         ),
                         LorlaRel.RTL.__Global.DotFloatToStr(
                           cext.YMin
                         ),
                         FSrid,
                         getCmdGEOUID( 0 ),
                         getCmdGEOUID( 0 ),
                         sorder
                      ), _cursor
                     ) ;
                   }
                   else {
                    oGisDb.sqlQueryOpen(
                      LorlaRel.RTL.__Global.Format(
                        getCmd( 28 ), // SQL_QUERY_OPEN_14

                        FTableColumns,
                        Table, ViewFeatures, geoareadist, query, FGeometryColumn,
                        nameGeometryType,
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMax
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.XMin
                       ),
                       LorlaRel.RTL.__Global.DotFloatToStr(
                         cext.YMin
                       ),
                       FSrid,
                       getCmdGEOUID( 0 ),
                       getCmdGEOUID( 0 ),
                       sorder
                      ), _cursor
                   ) ;
                   }
                }
            }
            }
            // isFirst makes the following cursorNext read the row the query already points at
            // instead of skipping it.
            cursorSql[ _cursor ].isEof = false ;
            cursorSql[ _cursor ].isFirst = true ;
            cursorNext( _cursor ) ;
        }
        catch( System.Exception ex ) {
          // Any failure while building or opening the query leaves the cursor at its end instead
          // of throwing to the caller.
          cursorSql[ _cursor ].isEof = true ;
        }
      }
      finally {
        unlockThread() ;
      }
    }

    /// <inheritdoc/>
    override protected internal
      void cursorNext(
        int _cursor = 0
      )
    {
      // Rows and in-memory candidates are merged here until a shape passes every check or both
      // sources run out.
      lockThread() ;
      try {
        int cnt = 0;
        while( !cursorEof( _cursor ) ) {
          cnt +=1;
          // Every 1000 iterations the hourglass is polled. A cancel stops with no current shape,
          // but isEof is not set.
          if ( cnt % 1000 == 0 )
          {
            if ( HourglassShake() )
            {
              cursorSql[ _cursor ].currShape = null ;
              break ;
            }
          }

          cursorSql[ _cursor ].currShape = null ;

          // The query advances on every call except the first after cursorFirst.
          if ( !oGisDb.sqlQueryEof( _cursor ) && !cursorSql[ _cursor ].isFirst ) {
            oGisDb.sqlQueryMoveNext( _cursor ) ;
          }
          cursorSql[ _cursor ].isFirst = false;

          // there was some record fetched
          if ( !oGisDb.sqlQueryEof( _cursor ) ) {
            readShape( _cursor ) ;
          }

          // shape not fetched
          if ( cursorSql[ _cursor ].currShape == null ) {
            // When the query has no more rows, pending in-memory candidates are returned. The
            // cursor ends only when both the query and the candidates are exhausted.
            cursorSql[ _cursor ].currShape = nextCandidate( _cursor ) ;

            // if candidate found, take it
            if ( cursorSql[ _cursor ].currShape == null ) {
              // no candidate
              // if no record fetched = eof
              if ( oGisDb.sqlQueryEof( _cursor ) ) {
                cursorSql[ _cursor ].isEof = true ;
                return ;
              }
              // otherwise try fetch more objects from db
              else
                continue ;
            }
          }

          // The shape is removed from the candidate list, so the same record is not returned again
          // as a candidate.
          removeCandidate( _cursor, cursorSql[ _cursor ].currShape ) ;

          // Deleted shapes are skipped when the cursor was opened with _skipDeleted.
          if ( cursorState[ _cursor ].curSkipDeleted &&
               cursorSql[ _cursor ].currShape.IsDeleted
             )
            continue ;

          // The client-side scope check runs only for editable shapes, fullSearch queries,
          // client-side relations, painting with a non-zero SmartSize, or no spatial index without
          // a disabled join. In other cases the row is accepted as the server returned it.
          if (
               ( cursorSql[ _cursor ].currShape.IsEditable ||
                 cursorSql[ _cursor ].fullSearch ||
                 ( !( FIsDe9iOnServerSide && FHasSpatialIndex ) &&
                   ( cursorState[ _cursor ].curRelShape != null )
                 ) ||
                 ( ( Viewer != null ) && ( Viewer.Ref.InPaint ) &&
                   ( cursorSql[ _cursor ].currShape.SmartSize != 0 )
                 ) ||
                 ( !FHasSpatialIndex &&
                   !( cursorSql[ _cursor ].disableJoinPrimary )
                 )
               ) &&
               !isInScope( cursorSql[ _cursor ].currShape, _cursor )
             )
            continue ;

          break ;
        }
      }
      catch( System.Exception ex ) {
        // Errors while reading end the cursor rather than propagating.
        cursorSql[ _cursor ].isEof = true ;
      }
      finally {
        unlockThread() ;
      }
    }

    /// <inheritdoc/>
    override protected internal
      bool cursorEof (
        int _cursor = 0
      ) {
        return cursorSql[ _cursor ].isEof ;
      }

    /// <inheritdoc/>
    override protected internal
      DRAROVEL_Shape cursorShape (
        int _cursor = 0
      ) {
        // Without a current shape, the base class's shape is returned.
        if ( cursorSql[ _cursor ].currShape != null )
            return cursorSql[ _cursor ].currShape ;
        else
            return base.cursorShape( _cursor ) ;
      }

    /// <inheritdoc/>
    protected internal
      override void cursorFinish(
        int _cursor
      ) {
        // Finishing a cursor only closes its query. Its shape objects are released in cursorClose.
        oGisDb.sqlQueryClose( _cursor ) ;
      }
    #endregion

    /// <inheritdoc/>
    override protected internal
      void doDestroy(
       )
    { base.doDestroy() ;
    }

    #endregion

    #region public

    /// <summary>
    ///   Create an instance.
    /// </summary>
    public DRAROVEL_LayerSqlMsSpatialAbstract()
    {
      // The layer is marked persistent and exportable. The names start empty so that
      // macroParseConfig fills in the configured or default values.
      FSubType = FSubType | (int)DRAROVEL_LayerSubType.Persistent | (int)DRAROVEL_LayerSubType.Exportable ;
      FIndexColumn     = "" ;
      FGeometryColumn  = "" ;
      FSrid            = "" ;
      nameGeometryType = "" ;
      FTableColumns    = "" ;
    }

    /// <inheritdoc/>
    public override
      void Build(
        string             _path  ,
        DRAROVEL_Extent        _extent,
        DRAROVEL_ShapeType     _type  ,
        DRAROVEL_DimensionType _dim
      )
    {
      // With a path, a fresh instance of the same concrete type receives this layer's parameters,
      // event handler, coordinate system and password handler. It then connects to the path,
      // creates the master table, drops any existing table and creates the new one. Without a
      // path, this layer creates its table and drops nothing.
      base.Build( _path, _extent, _type, _dim ) ;

      if ( IsReadOnly ) return ;

      if ( !LorlaRel.RTL.__Global.IsStringEmpty( _path ) ) {
        DRAROVEL_LayerSqlMsSpatialAbstract ll =
          System.Activator.CreateInstance( GetType() ) as DRAROVEL_LayerSqlMsSpatialAbstract ;
        ll.FSQLParameters.Assign( FSQLParameters ) ;
        try {
          ll.Path = _path ;
          ll.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent ;
          ll.CS = CS ;
          ll.FOnPassword = FOnPassword ;
          ll.macroConnect() ;
          try {
            try {
              // Master table creation and the drop ignore errors, since either may fail harmlessly
              // when the object exists or is missing.
              ll.macroMasterCreate() ;
            }
            catch( System.Exception ) { }
            try {
              ll.macroTableDrop() ;
            }
            catch( System.Exception ) { }
            ll.macroTableCreate( _extent, _type, _dim ) ;
          }
          finally {
            ll.macroDisconnect() ;
          }
        }
        finally {
          // The helper instance is released in finally, after it has disconnected.
          object obj = ll ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
      else {
        macroConnect() ;
        try {
          try {
            macroMasterCreate() ;
          }
          catch( System.Exception ) { }
          macroTableCreate( _extent, _type, _dim ) ;
        }
        finally {
          macroDisconnect() ;
        }
      }
    }

    /// <inheritdoc/>
    public override
      void ImportLayerEx(
        DRAROVEL_LayerVector _layer    ,
        DRAROVEL_Extent      _extent   ,
        DRAROVEL_ShapeType   _type     ,
        string           _scope    ,
        DRAROVEL_Shape       _shape    ,
        string           _de9im    ,
        bool             _truncated
      )
    {
      // Read-only layers and a null source do nothing.
      if ( IsReadOnly || ( _layer == null ) ) return ;

      // Coordinate systems whose EPSG code is above 999999 are rejected before anything is
      // dropped.
      if ( CS.EPSG > 999999 )
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_PRJ_NOTSAVEABLE ),
                                  LorlaRel.RTL.__Global.Format( "EPSG %d > 999999", CS.EPSG ), 0
                                ) ;

      int            fieldLimit ;
      DRAROVEL_Shape     shp, shpTmp ;
      DRAROVEL_ShapeType shapeType ;
      bool           first ;
      uint           shpNo   = 0 ;
      // The source's last uid gives the progress callback its upper bound.
      long           endUid  = _layer.GetLastUid() ;
      bool           abort   = false ;

      Extent    = _layer.Extent ;
      shapeType = _type ;
      first     = true ;
      string oldView = FViewFeatures ;

      RaiseBusyPrepare( _layer, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), Name ) ) ;
      try {
        // The existing table is dropped first, and any error is ignored.
        try {
          macroConnect() ;
          macroTableDrop() ;
          macroDisconnect() ;
        }
        catch( System.Exception ) { }

        ViewFeatures = "" ;
        // The table is rebuilt with a zero extent. Extent is widened shape by shape below and
        // written to the master table at the end.
        Build( Path, __Global.GisExtent( 0, 0, 0, 0 ), _type, _layer.DefaultDimension ) ;
        SupportedDimensions = _layer.SupportedDimensions ;
        DefaultDimension    = _layer.DefaultDimension ;

        macroConnect() ;
        ViewFeatures = "" ;

        // A default SRID of "0" is replaced by the EPSG code of the layer's coordinate system.
        if ( FSrid == new string( '0', 1 ) )
          FSrid = LorlaRel.RTL.__Global.IntToStr( CS.EPSG ) ;

        // The field list is rebuilt from the source, and macroTableAlter then creates a column for
        // each field.
        Fields.Clear() ;
        ImportStructure( _layer ) ;

        try {
          fieldLimit = LorlaRel.RTL.__Global.StrToInt(
                         getCmd( 51 )  // SQL_QUERY_PARAM_MAX_NAMELENGTH
                       ) ;
        }
        catch( System.Exception ) {
          fieldLimit = 16 ;
        }
        PrepareExportFieldNames( fieldLimit ) ;
        macroTableAlter( this ) ;
        ExportStructureToFLD() ;

        macroUpdateStart() ;
        macroBeginBatchMode() ;
        try {
          DRAROVEL_LayerVectorEnumerator en = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
          object obj ;
          try {
            while( en.MoveNext() ) {
              shp = en.GetCurrent() ;
              // PrepareExportShape may return the same shape or a new one, or null to skip it. A
              // new one is released after it is written.
              shpTmp = shp.PrepareExportShape( CS, _extent, _truncated, true ) ;
              if ( shpTmp != null ) {
                try {
                  // Deleted shapes are skipped, and so are shapes of another type unless the
                  // requested type is Unknown.
                  if ( !shpTmp.IsDeleted &&
                       ( ( shpTmp.ShapeType == shapeType ) ||
                         ( shapeType == DRAROVEL_ShapeType.Unknown )
                       )
                     ) {
                    // The first written shape sets the extent, and later ones widen it.
                    if ( first ) {
                      Extent = shpTmp.Extent ;
                      first  = false ;
                    }
                    else
                      Extent = __Global.GisMaxExtent( Extent, shpTmp.Extent ) ;

                    // Each shape is appended as an import, getting a new key from
                    // macroShapeUpdate.
                    macroShapeUpdate( shpTmp, true ) ;
                  }
                }
                finally {
                  if ( shp != shpTmp ) {
                    obj = shpTmp ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                  }
                }
              }

              // Progress is reported at shapes 1, 101, 201 and so on. An abort stops the loop, but
              // the finally steps still run.
              if ( shpNo % 100 == 1 ) {
                abort = RaiseBusyShake( _layer, shp.Uid, endUid ) ;
                if ( abort ) break ;
              }
              shpNo++ ;
            }
          }
          finally {
            obj = en ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
        }
        finally {
          // The transaction is committed, batch mode ended, the master table updated with the
          // final extent, and the spatial index rebuilt for that extent.
          macroUpdateEnd() ;
          macroEndBatchMode() ;
          macroMasterUpdate( Extent, shapeType, "", DefaultDimension ) ;
          macroCreateSpatialIndex() ;
          FIsModified = false ;
        }
      }
      finally {
        // The layer is disconnected, cleared and reopened with its original view. Errors here are
        // ignored so that the busy state is always released.
        try {
          macroDisconnect() ;
          Items.Clear() ;
          Fields.Clear() ;
          FIsModified  = false ;
          FIsOpened    = false ;
          ViewFeatures = oldView ;
          Open() ;
        }
        catch( System.Exception ) { }

        RaiseBusyRelease( _layer ) ;
      }
    }

    /// <inheritdoc/>
    public override
      void MergeLayerEx(
        DRAROVEL_LayerVector _layer    ,
        DRAROVEL_Extent      _extent   ,
        DRAROVEL_ShapeType   _type     ,
        string           _scope    ,
        DRAROVEL_Shape       _shape    ,
        string           _de9im    ,
        bool             _truncated,
        bool             _restrict
      )
    {
      if ( IsReadOnly ) return ;
      if ( _layer == null ) return ;

      int            fieldLimit ;
      DRAROVEL_Shape     shp, shpTmp ;
      DRAROVEL_ShapeType shapeType ;
      bool           first ;
      uint           shpNo ;
      long           endUid ;
      bool           abort   = false ;
      string         oldView = FViewFeatures ;

      // The connection is opened here because the field limit and the structure merge below need
      // it.
      macroConnect() ;

      endUid = _layer.GetLastUid() ;
      Extent = Extent ;
      // A whole-world extent is replaced by the first merged shape's extent. Otherwise the current
      // extent is widened.
      if ( __Global.GisIsWholeWorld( Extent ) )
        first = true ;
      else
        first = false ;
      shpNo     = 0 ;
      shapeType = _type ;

      RaiseBusyPrepare( _layer, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), Name ) ) ;
      try {
        try {
          fieldLimit = LorlaRel.RTL.__Global.StrToInt(
                         getCmd( 51 )  // SQL_QUERY_PARAM_MAX_NAMELENGTH
                       ) ;
        }
        catch( System.Exception ) {
          fieldLimit = 16 ;
        }

        ViewFeatures = "" ;
        PrepareExportFieldNames( fieldLimit ) ;
        // The source's export names are trimmed to the same limit before MergeStructure adds its
        // fields to this layer.
        _layer.PrepareExportFieldNames( fieldLimit, this != _layer ) ;
        MergeStructure( _layer, _restrict, true ) ;

        macroUpdateStart() ;
        try {
          DRAROVEL_LayerVectorEnumerator en = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
          object obj ;
          try {
            while( en.MoveNext() ) {
              shp = en.GetCurrent() ;
              shpTmp = shp.PrepareExportShape( CS, _extent, _truncated, true ) ;
              if ( shpTmp != null ) {
                try {
                  if ( !shpTmp.IsDeleted &&
                       ( ( shpTmp.ShapeType == shapeType ) ||
                         ( shapeType == DRAROVEL_ShapeType.Unknown )
                       )
                     ) {
                    if ( first ) {
                      Extent = shpTmp.Extent ;
                      first  = false ;
                    }
                    else
                      Extent = __Global.GisMaxExtent( Extent, shpTmp.Extent ) ;

                    // Shapes are appended as imports, the same as in ImportLayerEx.
                    macroShapeUpdate( shpTmp, true ) ;
                  }
                }
                finally {
                  if ( shp != shpTmp ) {
                    obj = shpTmp ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                  }
                }
              }

              if ( shpNo % 100 == 1 ) {
                abort = RaiseBusyShake( _layer, shp.Uid, endUid ) ;
                if ( abort ) break ;
              }
              shpNo++ ;
            }
          }
          finally {
            obj = en ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
        }
        finally {
          // The master table gets the widened extent before the commit. Unlike ImportLayerEx, no
          // spatial index rebuild follows.
          macroMasterUpdate( Extent, shapeType, Table, DefaultDimension ) ;
          macroUpdateEnd() ;
          FIsModified = false ;
        }
      }
      finally {
        // The original features view is restored even if the merge failed.
        ViewFeatures = oldView ;
        RaiseBusyRelease( _layer ) ;
      }
    }

    /// <summary>
    ///   Reread the layer structure.
    /// </summary>
    public void ReStructure()
    {
      // Cursor queries use FTableColumns, so they see new columns only after this rereads the
      // structure.
      macroQueryStructure() ;
    }

    /// <inheritdoc/>
    public override
      LorlaRel.RTL.TList<DRAROVEL_LayerInfo> GetAvailableLayers()
    {
      // Entry 6 returns names in the "table;schema" form that macroParseConfig splits.
      string name ;
      LorlaRel.RTL.TList<DRAROVEL_LayerInfo> lst = new LorlaRel.RTL.TList<DRAROVEL_LayerInfo>() ;

      try {
        macroConnect() ;
        try {
          try {
            oGisDb.sqlQueryOpen( getCmd( 6 ), 0 ) ; // SQL_QUERY_METADATA_TABLES
            while( !oGisDb.sqlQueryEof( 0 ) ) {
              name = LorlaRel.RTL.__Global.VarToString(
                       oGisDb.sqlQueryGetField( "TABLE_NAME", 0 )
                     ) ;
              lst.Add( new DRAROVEL_LayerInfo( name,
                                           DRAROVEL_RegisteredLayerType.Vector,
                                           DRAROVEL_ShapeType.Unknown
                                         )
                     ) ;
              oGisDb.sqlQueryMoveNext( 0 ) ;
            }
          }
          catch( System.Exception ) { }
        }
        finally {
          oGisDb.sqlQueryClose( 0 ) ;
          macroDisconnect() ;
        }
      }
      catch( EGIS_Exception e ) {
        DRAROVEL_Logger.AsError( __Global.GetClassName( this ), e.Message ) ;
      }

      return lst ;
    }

    /// <inheritdoc/>
    public override void RevertShapes()
    {
      // The current shapes of cursors 0 and 1 are cleared so that reverted edits are not returned
      // from the cursor.
      base.RevertShapes() ;

      for( int i = 0 ; i <= 1 ; i++ )
        cursorSql[ i ].currShape = null ;
    }

    /// <inheritdoc/>
    public override
      DRAROVEL_Shape GetShape(
        long _uid   ,
        int  _cursor
      )
    {
      DRAROVEL_Shape result = null ;

      lockThread() ;
      try {
        // In-memory shapes returned by the base class take priority over the database.
        result = base.GetShape( _uid, _cursor ) ;
        if ( result != null ) return result ;

        // is it a current shape
        if ( ( cursorShape( _cursor ) != null ) &&
             ( cursorShape( _cursor ).Uid == _uid ) ) {
          result = cursorShape( _cursor ) ;
          return result ;
        }

        // maybe it is the next one
        while( !cursorEof( _cursor ) ) {
          cursorNext( _cursor ) ;
          if ( cursorShape( _cursor ) != null ) {
            if ( cursorShape( _cursor ).Uid == _uid ) {
              result = cursorShape( _cursor ) ;
              return result ;
            }
            if ( cursorShape( _cursor ).Uid > _uid ) break ;
          }
          else
            break ;
        }

        // fetch the shape directly
        cursorSql[ _cursor ].disableJoinPrimary = true ;
        try {
          cursorFirst( _cursor, false, __Global.GisWholeWorld(),
                       LorlaRel.RTL.__Global.Format( getCmd( 49 ), "GIS_UID", _uid ),
                       null, "", true
                     ) ;
        }
        finally {
          cursorSql[ _cursor ].disableJoinPrimary = false ;
          // The query is closed afterwards, but the fetched shape remains the cursor's current
          // shape and is returned below.
          oGisDb.sqlQueryClose( _cursor ) ;
        }

        if ( ( cursorShape( _cursor ) != null ) &&
             ( cursorShape( _cursor ).Uid == _uid ) ) {
          result = cursorShape( _cursor ) ;
          return result ;
        }
      }
      finally {
        unlockThread() ;
      }

      return result ;
    }

    /// <inheritdoc/>
    public override long GetLastUid()
    {
      long uidDb, result ;

      lockThread() ;
      try {
        // The larger of the stored maximum and the base class's value wins. Example: a stored
        // maximum of 100 with a pending new shape numbered 105 returns 105.
        uidDb  = macroUidLast() ;
        result = base.GetLastUid() ;
        if ( uidDb > result )
          result = uidDb ;
      }
      finally {
        unlockThread() ;
      }

      return result ;
    }

    /// <inheritdoc/>
    public override long GetNewUid()
    {
      lockThread() ;
      try {
        // Reserving a uid inserts a placeholder row, so every call to this method writes to the
        // table.
        return macroUidReserve() ;
      }
      finally {
        unlockThread() ;
      }
    }

    /// <inheritdoc/>
    public override void SaveData()
    {
      // Field rules are saved even for a read-only layer.
      SaveFieldRules() ;

      if ( IsReadOnly ) return ;

      iCodePage     = CodePage ;
      iJoinCodePage = JoinCodePage ;

      int        i ;
      DRAROVEL_Shape shp ;
      bool       first ;
      uint       shpNo  = 0 ;
      int        endUid = Items.Count ;
      bool       abort  = false ;

      RaiseBusyPrepare( this, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), Name ) ) ;
      try {
        // Columns are altered before any data is written, so new fields have a column to receive
        // their values.
        macroConnect() ;
        macroTableAlter( this ) ;
        first = true ;
        ExportStructureToFLD() ;

        bool done = false ;
        macroUpdateStart() ;
        try {
          // Unmodified shapes are skipped, deleted shapes are removed by key, and the rest are
          // updated.
          for( i = 0 ; i <= Items.Count - 1 ; i++ ) {
            shp = Items[ i ] ;
            if ( !shp.IsModified ) continue ;

            if ( shp.IsDeleted ) {
              macroShapeDelete( shp.Uid ) ;
            }
            else {
              // The first saved shape replaces a no-world or whole-world extent before later
              // shapes widen it.
              if ( first ) {
                if ( __Global.GisIsNoWorld( Extent ) || __Global.GisIsWholeWorld( Extent ) )
                  Extent = shp.Extent ;
                first = false ;
              }
              Extent = __Global.GisMaxExtent( Extent, shp.Extent ) ;
              macroShapeUpdate( shp, false ) ;

              shpNo++ ;
              if ( shpNo % 100 == 1 ) {
                abort = RaiseBusyShake( this, i + 1, endUid ) ;
                if ( abort ) break ;
              }
            }
          }
          // An aborted save leaves done false, so Items keeps the shapes that were not written.
          done = !abort ;
        }
        finally {
          macroUpdateEnd() ;

          // The master table is updated only when at least one shape was written.
          if ( done ) {
            if ( !first )
              macroMasterUpdate( Extent, DefaultShapeType, Table, DefaultDimension ) ;
            Items.Clear() ;
          }

          // The metadata key controls the spatial index rebuild after saving, and it is on by
          // default.
          if ( __Global.GisMetadataAsBoolean( "DRAROVEL_LayerSqlMsSpatial.RebuildSpatialIndex", true ) )
            macroCreateSpatialIndex() ;

          macroQueryStructure() ;
          FIsModified = false ;

          // In-memory candidates are rebuilt and current shapes cleared for cursors 0 and 1 so
          // they reflect the saved state.
          for( i = 0 ; i <= 1 ; i++ ) {
            prepareCandidates( i ) ;
            cursorSql[ i ].currShape = null ;
          }
        }
      }
      finally {
        RaiseBusyRelease( this ) ;
      }

      // The base class's save runs last, after the database work and the busy release.
      base.SaveData() ;
    }

    /// <inheritdoc/>
    public override int DormantGain()
    {
      int result = 0 ;

      // A dormant mode of Off reports no gain, and any other mode reports 1.
      if ( DormantMode == DRAROVEL_LayerDormantMode.Off )
        return result ;

      result = 1 ;
      return result ;
    }

    /// <inheritdoc/>
    public override void Dormant()
    {
      base.Dormant() ;

      // Query 0 and both table buffers are closed to release database resources while the layer is
      // dormant.
      oGisDb.sqlQueryClose( 0 ) ;
      oGisDb.sqlTableClose( 0 ) ;
      oGisDb.sqlTableClose( 1 ) ;
    }

    /// <summary>
    ///   Table name for geometry.
    /// </summary>
    public string TableGeometry
    {
      get {
        return fget_Table() ;
      }
    }

    /// <summary>
    ///   Table name for features.
    /// </summary>
    public string TableFeatures
    {
      get {
        return fget_TableFeatures() ;
      }
    }

    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerSqlMsSpatialAbstract.MetaClass.Instance ;
    }

    #endregion

    #region private

    /// <summary>
      ///   Structure needed by DynamicFeedback.
      /// </summary>
      public struct T_cursorSqlMsSpatialAbstract {

      /// <summary>
      ///    is cursor in use?
      /// </summary>
      public bool curInUse                                  ;
      /// <summary>
      ///   is first record fetched?
      /// </summary>
      public bool isFirst                                   ;
      /// <summary>
      ///   is at the end?
      /// </summary>
      public bool isEof                                     ;
      /// <summary>
      ///   disable join primary
      /// </summary>
      public bool disableJoinPrimary                        ;
      /// <summary>
      ///   Is full search required (SQL mode)
      /// </summary>
      public
        bool fullSearch ;
      /// <summary>
      ///   last fetched shape
      /// </summary>
      public DRAROVEL_Shape                currShape             ;
      /// <summary>
      ///   last fetched point
      /// </summary>
      public DRAROVEL_ShapePoint           currPoint             ;
      /// <summary>
      ///   last fetched line
      /// </summary>
      public DRAROVEL_ShapeArc             currArc               ;
      /// <summary>
      ///   last fetched polygon
      /// </summary>
      public DRAROVEL_ShapePolygon         currPolygon           ;
      /// <summary>
      ///   last fetched multipoint
      /// </summary>
      public DRAROVEL_ShapeMultiPoint      currMultipoint        ;
      /// <summary>
      ///   last fetched complex
      /// </summary>
      public DRAROVEL_ShapeComplex         currComplex           ;
    };

    #endregion

    #region MetaClass

    /// <summary>
    ///   Meta class for DRAROVEL_LayerSqlMsSpatialAbstract.
    /// </summary>
    public  class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
    {
      /// <summary>
      ///   Meta class object.
      /// </summary>
      public readonly static DRAROVEL_LayerSqlMsSpatialAbstract.MetaClass
                                     Instance ;

      /// <summary>
      ///   Create a meta class object.
      /// </summary>
      protected internal MetaClass()
      {
      }

      static MetaClass()
      {
        // The static constructor creates the single instance that GetMetaClass returns.
        Instance = new DRAROVEL_LayerSqlMsSpatialAbstract.MetaClass() ;
      }

      /// <summary>
      ///   Actual type of corresponding object.
      /// </summary>
      /// <returns>
      ///   Actual type of corresponding object.
      /// </returns>
      public override Type ActualType()
      {
        return typeof( DRAROVEL_LayerSqlMsSpatialAbstract ) ;
      }

      /// <summary>
      ///   Run new as virtual constructor for corresponding object.
      /// </summary>
      /// <returns>
      ///   New object.
      /// </returns>
      public override object @new()
      {
        // This class is abstract, so its metaclass cannot create an instance and throws instead.
        throw  new System.Exception ( "abstract method" ) ;
      }
    }
    #endregion
  }
}
