/*
 * Converts an OSM input file into a SQLite database of node, way, relation, tag and member tables,
 * then builds point, line and polygon vector layers from that database. PBF input is chosen by
 * file extension; any other input is loaded through RAJ. Execute runs fixed steps in order:
 * connect, create tables, parse inside one global transaction, close table slots, index, mark used
 * nodes and ways, derive closed ways, index again, then write each way's geometry and extent.
 * Check reconnects to a database left by an earlier run; dstPoints, dstLines and dstPolygons read
 * it, and dstLines and dstPolygons add relations through dstRelations. All steps share DBase and
 * its numbered query, cursor and table slots, so a nested call must use slots its caller is not
 * holding.
 */
using System;
using System.Data;
using System.IO;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;
using __Global = LorlaRel.RENNORIX.__Global;

namespace Internal
{
    /// <summary>
    /// Owns DBase and osmBlacklist and frees both in doDestroy. One instance serves one input path,
    /// because dbsPath is fixed in the constructor.
    /// </summary>
    internal class OsmSqliteImporter : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Sqlite database
        /// </summary>
        protected internal DRAROVEL_DbSqlite DBase = null;

        /// <summary>
        /// Path of new sqlite database
        /// </summary>
        protected internal String dbsPath      = "";

        /// <summary>
        /// Path of input OSM file
        /// </summary>
        protected internal String osmPath      = "";

        /// <summary>
        /// Time elapsed of parsing in miliseconds
        /// </summary>
        protected internal long   durParse     = 0;

        /// <summary>
        /// Time elapsed of insert in miliseconds
        /// </summary>
        protected internal long   durInsert    = 0;

        /// <summary>
        /// Time elapsed of index in miliseconds
        /// </summary>
        protected internal long   durIndex     = 0;

        /// <summary>
        /// Time elapsed of usage in miliseconds
        /// </summary>
        protected internal long   durUsage     = 0;

        /// <summary>
        /// Time elapsed of processing in miliseconds
        /// </summary>
        protected internal int    durProcess   = 0;

        /// <summary>
        /// The strategy that should be applied
        /// during reading of data
        /// </summary>
        protected internal String Strategy;

        /// <summary>
        /// Viewer on which the layers will be loaded
        /// </summary>
        protected internal IGIS_Viewer Viewer = null;

        /// <summary>
        /// The current processing step
        /// </summary>
        protected internal int    ProcessedSteps  = 0;

        /// <summary>
        /// The total number of processing steps;
        /// </summary>
        protected internal int    ProcessedStepsTotal = 0;

        /// <summary>
        /// Type of statusPost proc
        /// </summary>
        protected internal TGetStrProc OnMessage = null;

        /// <summary>
        /// Tick count of start
        /// </summary>
        protected internal long tickCount = 0;

        /// <summary>
        /// Temp last status message.
        /// </summary>
        protected internal String lastMessage;

        /// <summary>
        /// Keys which value should  be removed from tags.
        /// </summary>
        protected internal OsmIgnoredTags osmBlacklist = null;

        /// <summary>
        /// State of the element that the OSM reader (MAG) is writing: its id, its kind (0 node,
        /// 1 way, 2 relation), the position of the next way member, the first and the last node
        /// of the way, and the relation's type.
        /// </summary>
        internal long   dNbj ;
        internal int    YNb5 ;
        internal long   YNb2 ;
        internal long   dNbP ;
        internal long   JNbL ;
        internal String NNbv ;


        internal void statusStepParse( )
        {
            OsmSqliteImporter self = this;

            // The step number is set to 3 here rather than incremented, so in Execute parsing
            // reports as step 3 of 14.
            ProcessedSteps = 3;

            self.statusPost( "Parsing file" ) ;
            // Every row the readers write during parsing goes into one global transaction. The
            // outer finally commits it even when parsing throws, so a partial import stays in the
            // database.
            DBase.sqlTransactGlobalUpdateStart();
            try
            {
                // Batch mode is on only while parsing. The outer finally turns it off before the
                // commit.
                DBase.InBatchMode = true;
                // The extension test goes through UpperCase, so 'map.pbf' and 'MAP.PBF' both take
                // the PBF branch. Every other extension goes to RAJ.
                if (UpperCase(LorlaRel.RENNORIX.__Global.GetFileExt(osmPath)) == ".PBF")
                {
                    DRAROVEL_PBFParser pbf = null;
                    MAG writer = null;
                    try
                    {
                        writer = new MAG(this);

                        pbf = new DRAROVEL_PBFParser();

                        // The four handlers are bound to the MAG instance before Parse starts,
                        // because Parse drives them as it reads osmPath.
                        pbf.NodeEvent = new DRAROVEL_OnNodeEvent(writer.dNVk);
                        pbf.WayEvent = new DRAROVEL_OnWayEvent(writer.XNVq);
                        pbf.RelationEvent = new DRAROVEL_OnRelationEvent(writer.UNVw);
                        pbf.ExtentEvent = new DRAROVEL_OnExtentEvent(writer.BNVE);

                        pbf.Parse(osmPath);
                    }
                    finally
                    {
                        // Both objects are freed even if Parse throws. Exceptions from this branch
                        // propagate unwrapped, unlike the RAJ branch below.
                        object obj = pbf;
                        FreeObject(ref obj);
                        obj = writer;
                        FreeObject(ref obj);
                    }
                }
                else
                {
                    RAJ writer = null;
                    try
                    {
                        writer = new RAJ(    this ) ;

                        try
                        {
                            // A missing input file is not an error: nothing is loaded, and the
                            // step completes with whatever the tables already hold.
                            if ( __Global.SafeFileExists( osmPath ) )
                                writer.LoadFromFile(osmPath) ;
                        }
                        catch (Exception ex)
                        {
                            // Any load failure is rethrown as EGIS_Exception. It carries the
                            // bad-format resource text, then '; ' and the inner message, and
                            // osmPath.
                            throw    new EGIS_Exception(    LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ) + "; " + ex.Message, osmPath, 0 );
                        }
                    }
                    finally
                    {
                        object obj = writer;
                        FreeObject(ref obj);
                    }
                }
            }
            finally
            {
                DBase.InBatchMode = false;
                DBase.sqlTransactGlobalUpdateCommit();
            }
        }

        internal void statusStepCreateDatabase( )
        {
            OsmSqliteImporter self = this;

            // This is step 1 of the 14 that Execute reports. Check also calls this method to
            // reconnect to an existing database.
            ProcessedSteps = 1;

            self.statusPost("Create Database");

            TStringList sql_ext_params = new TStringList();
            try
            {
                sql_ext_params.set_Values("Sqlite"                , dbsPath);
                sql_ext_params.set_Values("ENGINEOPTIONS"         , "16");
                sql_ext_params.set_Values("PRAGMA synchronous"    , "NORMAL");
                sql_ext_params.set_Values("PRAGMA journal_mode"   , "OFF");
                // The SQLite dialect text is appended after the key=value entries. The single list
                // is then passed as both arguments of sqlInitialize and to sqlConnect.
                sql_ext_params.Text += "\r\n" + LorlaRel.RENNORIX.__Global.GetSQLDialect( "SQLITE" );

                DBase.sqlInitialize(sql_ext_params, sql_ext_params);
                DBase.sqlConnect("", sql_ext_params);
            }
            finally
            {
                // The parameter list is freed even if initialization or connection throws.
                object obj = sql_ext_params;
                FreeObject(ref obj);
            }
        }

        internal void statusStepCreateSchema()
        {
            OsmSqliteImporter self = this;

            ProcessedSteps = 2;

            self.statusPost( "Create Schema" ) ;

            // Node ids are OSM ids stored as INTEGER PRIMARY KEY. usage and poi default to 0, so a
            // node stays a point candidate for dstPoints until statusStepUsage marks it used,
            // unless poi is 1.
            DBase.sqlExec(
                                                                                "CREATE TABLE node ( " +
                                                                                "id INTEGER PRIMARY KEY, " +
                                                                                "lat DOUBLE, " +
                                                                                "lon DOUBLE,  " +
                                                                                "usage INTEGER DEFAULT 0, " +
                                                                                "poi INTEGER DEFAULT 0" +
                                                                                ")"
             );

            // closed decides between the line and polygon layers, and usage excludes ways that
            // relations use. The extent columns and geom are filled later by wayInsertGeometry.
            DBase.sqlExec(      
                                                                                "CREATE TABLE way ( " +
                                                                                "id INTEGER PRIMARY KEY, " +
                                                                                "usage INTEGER DEFAULT 0, " +
                                                                                "closed INTEGER DEFAULT 0, " +
                                                                                "xmin DOUBLE, " +
                                                                                "xmax DOUBLE, " +
                                                                                "ymin DOUBLE, " +
                                                                                "ymax DOUBLE, " +
                                                                                "geom BLOB)"
            );

            // type splits relations: 'multipolygon' feeds the polygon layer, and every other type
            // feeds the line layer.
            DBase.sqlExec(
                                                                                "CREATE TABLE relation ( " +
                                                                                "id INTEGER PRIMARY KEY, " +
                                                                                "type VARCHAR2)"
            );

            // object_type is 1 for way tags in the queries below. The per-tag closed flag is set
            // in statusStepClosed and used to mark ways.
            DBase.sqlExec(
                                                                                "CREATE TABLE tag ( " +
                                                                                "id INTEGER PRIMARY KEY, " +
                                                                                "object_id INTEGER, " +
                                                                                "object_type INTEGER, " +
                                                                                "key VARCHAR2, " +
                                                                                "val VARCHAR2, " +
                                                                                "closed INTEGER DEFAULT 0" +
                                                                                ")"
            );

            // pos_id keeps each way's node order. wayInsertGeometry sorts by it to rebuild the
            // line.
            DBase.sqlExec(
                                                                                "CREATE TABLE way_member ( " +
                                                                                "id INTEGER PRIMARY KEY, " +
                                                                                "way_id INTEGER, " +
                                                                                "pos_id INTEGER, " +
                                                                                "node_id INTEGER" +
                                                                                ")"
            );

            // member_type 1 marks way members, the only kind that statusStepUsage and dstRelations
            // read.
            DBase.sqlExec(
                                                                                "CREATE TABLE relation_member ( " +
                                                                                "id INTEGER PRIMARY KEY, " +
                                                                                "relation_id INTEGER, " +
                                                                                "pos_id INTEGER, " +
                                                                                "member_id INTEGER, " +
                                                                                "member_type INTEGER, " +
                                                                                "role VARCHAR2" +
                                                                                ")"
            );
        }

        internal void statusStepCleanup( )
        {
            OsmSqliteImporter self = this;

            // From here on the steps increment ProcessedSteps. In Execute's order, Cleanup becomes
            // step 4 and statusStepGeometry step 10 of 14.
            ProcessedSteps++;

            self.statusPostFast( "Cleanup" );

            // Table slots 0 to 5 are closed after parsing, so later steps start from released
            // slots. One example is wayInsertGeometry reopening slot 0 for its UPDATE.
            DBase.sqlTableClose( 0 ) ;
            DBase.sqlTableClose( 1 ) ;
            DBase.sqlTableClose( 2 ) ;
            DBase.sqlTableClose( 3 ) ;
            DBase.sqlTableClose( 4 ) ;
            DBase.sqlTableClose( 5 ) ;

            // The literal 0 selects the long overload, which reports only the time elapsed since
            // the 'Cleanup' message.
            self.statusPostFast( 0 );
        }

        internal void statusStepCreateIndices1( )
        {
            OsmSqliteImporter self = this;

            ProcessedSteps++;

            self.statusPost( "Create Indexes" );

            // statusPostUpdate resends the current step count to the viewer between index builds.
            self.statusPostUpdate( ) ;

            self.statusPostFast( " idx_way_member 1" );

            // The way_id and node_id indexes are built before statusStepUsage, whose node update
            // looks up way_member by node_id. They also precede wayInsertGeometry, which reads
            // members by way_id.
            DBase.sqlExec("CREATE INDEX IF NOT EXISTS idx_wm_w ON way_member (way_id)");

            self.statusPostFast( 0 );

            self.statusPostUpdate( ) ;

            self.statusPostFast( " idx_way_member 2" );

            DBase.sqlExec("CREATE INDEX IF NOT EXISTS idx_wm_n ON way_member (node_id)");

            self.statusPostFast( 0 );

            self.statusPostUpdate( ) ;

            self.statusPostFast( " idx_rel_member" );

            // This member_id index serves the way usage update in statusStepUsage, which searches
            // relation_member by member_id.
            DBase.sqlExec("CREATE INDEX IF NOT EXISTS idx_rm_m ON relation_member (member_id)");

            self.statusPostFast( 0 );

            self.statusPostUpdate();
        }

        internal void statusStepCreateIndices2( )
        {
            OsmSqliteImporter self = this;

            ProcessedSteps++;

            self.statusPost( "Create Indexes" );

            self.statusPostFast( " idx_tag 1" );

            // These tag indexes precede statusStepClosed, whose updates filter tag by object_type
            // and find ways by object_id. fillTags also uses them when layers are built.
            DBase.sqlExec("CREATE INDEX IF NOT EXISTS idx_tag_t ON tag (object_id)");

            self.statusPostFast( 0 );

            self.statusPostUpdate( ) ;

            self.statusPostFast( " idx_tag 2" );

            DBase.sqlExec("CREATE INDEX IF NOT EXISTS idx_tag_o ON tag (object_type)");

            self.statusPostFast( 0 );

            self.statusPostUpdate() ;
        }

        internal void statusStepCreateIndices3( )
        {
            OsmSqliteImporter self = this;

            ProcessedSteps++;

            self.statusPost("Create Indexes");

            self.statusPostFast(" idx_node");

            // The indexes on node usage and poi and on way (closed, usage) match the filters of
            // the queries in dstPoints, dstLines and dstPolygons.
            DBase.sqlExec("CREATE INDEX IF NOT EXISTS idx_node_u ON node (usage)");

            self.statusPostFast(0);

            self.statusPostUpdate();

            self.statusPostFast(" idx_node_poi");

            DBase.sqlExec("CREATE INDEX IF NOT EXISTS idx_node_p ON node (poi)");

            self.statusPostFast(0);

            self.statusPostUpdate();

            self.statusPostFast(" idx_way");

            DBase.sqlExec("CREATE INDEX IF NOT EXISTS idx_way_c ON way (closed,usage)");

            self.statusPostFast(0);

            self.statusPostUpdate();
        }

        internal void statusStepUsage( )
        {
            OsmSqliteImporter self = this;

            ProcessedSteps++;

            self.statusPost( "Do postparsing usage" );

            self.statusPostFast( " node usage" );

            // A node gets usage=1 when some way_member row references it. Such nodes are then left
            // out of the points layer unless poi=1.
            DBase.sqlExec(
                                                  "update node set usage=1 where node.id = (select wm.node_id from way_member wm where wm.node_id=node.id)"
            ) ;

            self.statusPostFast( 0 );

            self.statusPostUpdate( ) ;

            self.statusPostFast( " way usage" );

            // A way gets usage=1 when some relation lists it as a way member (member_type 1).
            // dstLines and dstPolygons skip such ways, and they reach a layer only through
            // dstRelations.
            DBase.sqlExec(
                                                  "update way set usage=1 where way.id = (select member_id from relation_member rm where rm.member_id=way.id and rm.member_type=1)"
            );

            self.statusPostFast( 0 );

            self.statusPostUpdate( ) ;
        }

        internal void statusStepClosed( )
        {
            OsmSqliteImporter self = this;

            ProcessedSteps++;

            self.statusPost( "Do postparsing closed" );

            self.statusPostFast( " tag" );

            // Only way tags with area=yes are flagged. The tag's closed flag links those tags to
            // the way table in the next update.
            DBase.sqlExec(
                                                  "update tag set closed=1 where object_type=1 and (key='area' and val='yes')"
            ) ;

            self.statusPostFast( 0 );

            self.statusPostUpdate( ) ;

            self.statusPostFast( " way 1" );

            // Any way that owns a flagged tag becomes closed, making it a polygon candidate.
            DBase.sqlExec(
                                                 "update way set closed=1 where id in ( select object_id from tag where object_type=1 and closed=1)"
            );

            self.statusPostFast( 0 );

            self.statusPostUpdate();

            self.statusPostFast( " way 2" );

            // This pass only clears ways that are already closed. A way with area=no,
            // junction=roundabout, any barrier key, or any highway value other than services goes
            // back to 0, even with area=yes. Example: area=yes with highway=pedestrian ends at
            // closed=0, while area=yes with highway=services stays at 1.
            DBase.sqlExec(
                                                 "update way set closed=0 where closed=1 and id in ( " +
                                                 "select object_id from tag where object_type=1 and " +
                                                 "((key='area' and val='no') or (key='junction' and val='roundabout') or (key='barrier') or (key='highway' and val<>'services')))"
            );

            self.statusPostFast( 0 );

            self.statusPostUpdate( );
        }

        internal void statusStepGeometry( )
        {
            OsmSqliteImporter self = this;

            ProcessedSteps++;

            self.statusPost( "Do postparsing way geometry" );

            long id;
            int closed;
            long tmpCount = 0;

            // Every way's UPDATE is posted inside one global transaction, which the finally
            // commits.
            DBase.sqlTransactGlobalUpdateStart();
            try
            {
                // The way list holds query slot 0 for the whole loop. wayInsertGeometry uses query
                // slot 1 and table slot 0 instead, so neither collides with it.
                DBase.sqlQueryOpen("SELECT id, closed FROM way", 0);
                DBase.cursorOpen(1);
                // Table slot 0 is closed before the loop, so wayInsertGeometry's first
                // sqlTableOpenWrite on slot 0 starts from a released slot.
                DBase.sqlTableClose(0);

                self.statusPostFast(" geometry");
                try
                {
                    while (!DBase.sqlQueryEof(0))
                    {
                        id = VarToInt64(DBase.sqlQueryGetFieldById(0, 0));
                        closed = VarToInt32(DBase.sqlQueryGetFieldById(1, 0));
                        // The closed value picks the shape type: 0 builds an arc, and any other
                        // value builds a polygon.
                        self.wayInsertGeometry(id, closed);
                        ++tmpCount;
                        // The viewer is refreshed after every 1000th way (1000, 2000 and so on),
                        // not after each row.
                        if ((tmpCount % 1000) == 0)
                            self.statusPostUpdate();
                        DBase.sqlQueryMoveNext(0);
                    }
                }
                finally
                {
                    DBase.sqlQueryClose(0);
                    DBase.cursorClose(1);
                    DBase.sqlTableClose(0);

                    self.statusPostFast(0);
                }

                self.statusPostUpdate();
            }
            finally
            {
                DBase.sqlTransactGlobalUpdateCommit();
            }

            self.statusPostFast(" tags");

            // Tags keyed created_by, converted_by or source are deleted after the geometry
            // transaction commits, so fillTags never copies them into layers.
            DBase.sqlExec(
                                            "delete from tag where (key='created_by' or key='converted_by' or key='source')"
                                         );

            self.statusPostFast(0);

            self.statusPostUpdate();
        }

        /// <summary>
        /// Rebuilds one way's geometry from its member nodes. It writes the geometry and its extent
        /// to that way's row through table slot 0, and the caller releases the slot after the loop.
        /// </summary>
        internal void wayInsertGeometry(long id, int isPolygon)
        {
            object geom = null;

            // Slot 0 is reopened with this parameterized UPDATE on each call, and the :name
            // placeholders are bound by the sqlTableSetField calls below.
            DBase.sqlTableOpenWrite(0, "UPDATE way SET geom=:geom, xmin=:xmin, xmax=:xmax, ymin=:ymin, ymax=:ymax WHERE id=:id");

            // Coordinates are read in pos_id order, so the shape follows the way's node sequence.
            // Member rows whose node is missing from the node table drop out of the inner join.
            DBase.sqlQueryOpen("SELECT n.lon, n.lat, n.id FROM way_member wm, node n WHERE wm.way_id=" + IntToStr(id) + " AND wm.node_id=n.id ORDER BY wm.pos_id ASC", 1);

            double lon;
            double lat;

            DRAROVEL_Shape shp;

            if (isPolygon == 0)
                shp = new DRAROVEL_ShapeArc();
            else
                shp = new DRAROVEL_ShapePolygon();

            try
            {
                shp.Lock(DRAROVEL_Lock.Internal);

                shp.AddPart();

                while (!DBase.sqlQueryEof(1))
                {
                    lon = VarToDouble(DBase.sqlQueryGetFieldById(0, 1));
                    lat = VarToDouble(DBase.sqlQueryGetFieldById(1, 1));

                    // lon is the x coordinate and lat the y coordinate of each point.
                    shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(lon, lat));

                    DBase.sqlQueryMoveNext(1);
                }

                // Query slot 1 is closed before the update is posted, which leaves it free for the
                // next way.
                DBase.sqlQueryClose(1);

                shp.Unlock();

                shp.ExportToVAR(ref geom);

                // The extent values come from the shape after Unlock, and id fills the WHERE
                // clause of the UPDATE.
                DBase.sqlTableSetField(0, "id", id, -1);
                DBase.sqlTableSetField(0, "xmin", shp.Extent.XMin, -1);
                DBase.sqlTableSetField(0, "xmax", shp.Extent.XMax, -1);
                DBase.sqlTableSetField(0, "ymin", shp.Extent.YMin, -1);
                DBase.sqlTableSetField(0, "ymax", shp.Extent.YMax, -1);

                DBase.sqlTableSetGeometry(0, "geom", geom, null);
            }
            finally
            {
                object obj = shp;
                FreeObject(ref obj);
            }

            // The UPDATE is posted only after the shape block completes; an exception there skips
            // the post for this way.
            DBase.sqlTablePost(0);
        }

        /// <summary>
        /// Stores the layer's parameters in its existing config object and saves it, or has the
        /// layer write its own config when it has none. Each dst method calls this after its writer
        /// is closed.
        /// </summary>
        internal void configSave( DRAROVEL_LayerVector layer )
        {
            if( layer.ConfigFile != null )
            {
                layer.ParamsList.SaveToConfig( layer.ConfigFile ) ;
                ( layer.ConfigFile as DRAROVEL_Config ).Save() ;
            }
            else
                layer.WriteConfig();
        }

        /// <summary>
        /// Copies one OSM object's tags onto shp. Keys that match a layer field fill that field,
        /// and the rest are appended to the 'tags' field as key=val; text. The query runs on slot
        /// 1, so callers must not hold slot 1 open at the time of the call.
        /// </summary>
        internal void fillTags( DRAROVEL_Shape shp, long osm_id )
        {
            shp.SetField("osm_id", osm_id);

            DBase.sqlQueryOpen(
                                                               "SELECT key, val FROM tag WHERE object_id=" + IntToStr(osm_id), 1
            ) ;

            try
            {
                String key  ;
                String val  ;
                // tags starts from the shape's current value, so repeated calls on one shape, as
                // in dstRelations, keep adding to it.
                String tags = VarToString  (   shp.GetField("tags")  );

                while ( !DBase.sqlQueryEof( 1 ) )
                {
                    key = Trim  (   VarToString(DBase.sqlQueryGetFieldById(0, 1))   );
                    val = Trim  (   VarToString(DBase.sqlQueryGetFieldById(1, 1))   );

                    // Values that are empty after trimming are skipped entirely.
                    if ( !IsStringEmpty( val ) )
                    {
                        // Keys for which osmBlacklist.ANbl returns true are skipped. The remaining
                        // keys pass through osmBlacklist.jNbT before the field lookup.
                        if ( !osmBlacklist.ANbl( key ) )
                        {
                            key = osmBlacklist.jNbT(key);

                            int idx = shp.Layer.FindField( key );
                            if (idx==-1)
                            {
                                // Example: tags 'name=A;' with key 'ref' and val '5' becomes
                                // 'name=A;ref=5;'. The same pair is not appended a second time,
                                // because the Pos check finds it.
                                String nval = key + "=" + val + ";";
                                if ( Pos( nval, tags ) < 0 )
                                {
                                    shp.SetField("tags", tags + nval);
                                    tags = tags + nval;
                                }
                                // The width change targets the layer's last field, whichever field
                                // that is.
                                shp.Layer.FieldInfo(shp.Layer.Fields.Count - 1).NewWidth = 250;
                            }
                            else
                            {
                                // A later call with the same key overwrites this value. In
                                // dstRelations the relation's tags are applied last, so they win
                                // over the tags of member ways.
                                shp.SetField(key, val);
                                // NewWidth is reset to Width whenever the two differ, so matched
                                // fields keep their current width.
                                if (shp.Layer.FieldInfo(idx).NewWidth != shp.Layer.FieldInfo(idx).Width)
                                    shp.Layer.FieldInfo(idx).NewWidth = shp.Layer.FieldInfo(idx).Width;
                            }
                        }
                    }

                    DBase.sqlQueryMoveNext( 1 ) ;
                }
            }
            finally
            {
                DBase.sqlQueryClose(1);
            }
        }

        /// <summary>
        /// Writes every node with usage=0 or poi=1 into layer as a point shape with its tags, then
        /// saves the layer config.
        /// </summary>
        protected internal void dstPoints( DRAROVEL_LayerVector layer )
        {
            OsmSqliteImporter self = this;

            self.statusPost( "Build points layer" );

            DRAROVEL_LayerVectorDirectWriteHelper dstHelper = new DRAROVEL_LayerVectorDirectWriteHelper( layer ) ;
            try                
            {
                JAO.xNV3(layer);

                dstHelper.Build( layer.Path, layer.Extent, DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY );

                DRAROVEL_Shape shp     ;
                long       nodeId  ;
                long       tmpCount ;
                long       tmpTotal ;

                // The total is read through query slot 0 before the node query opens on that slot,
                // because statusGetSQLCount closes slot 0 when it returns.
                tmpTotal = statusGetSQLCount( "SELECT count(id) FROM node where usage=0 or poi=1");

                // Cursor 1 stays open for the whole loop and is closed with the node query in the
                // finally.
                DBase.cursorOpen(1);
                DBase.sqlQueryOpen(
                                                                   "SELECT id, lon, lat FROM node where usage=0 or poi=1", 0
                ) ;

                try
                {
                    tmpCount = 0 ;

                    while ( !DBase.sqlQueryEof( 0 ) ) {
                        // A fresh shape is created for each node and freed in the finally on every
                        // pass.
                        shp       = new DRAROVEL_ShapePoint()  ;

                        try
                        {
                            shp.Layer        = layer          ;
                            shp.Reset()                       ;
                            shp.Lock( DRAROVEL_Lock.Internal )    ;
                            shp.AddPart()                     ;
                            // Field 1 (lon) becomes x and field 2 (lat) becomes y.
                            shp.AddPoint(
                                                                             LorlaRel.RENNORIX.__Global.GisPoint(
                                                                                                                                              VarToDouble( DBase.sqlQueryGetFieldById(1, 0) ),
                                                                                                                                              VarToDouble( DBase.sqlQueryGetFieldById(2, 0) )
                                                                             )
                            ) ;
                            shp.Unlock()                      ;

                            // Field 0 is the node id, which fillTags uses both for osm_id and for
                            // the tag lookup.
                            nodeId    = VarToInt64(DBase.sqlQueryGetFieldById(0, 0))  ;

                            self.fillTags( shp, nodeId )      ;

                            dstHelper.AddShape( shp );

                            // MoveNext sits inside the try, so a failure in fillTags or AddShape
                            // ends the loop by exception rather than skipping the row.
                            DBase.sqlQueryMoveNext( 0 ) ;
                        }
                        finally
                        {
                            object obj = shp;
                            FreeObject(ref obj);
                        }

                        tmpCount++;
                        // Every 1000 points the progress is sent to the viewer. This overwrites
                        // ProcessedSteps and ProcessedStepsTotal with row counts.
                        if( ( tmpCount % 1000 ) == 0)
                            self.statusPost( (int)tmpCount, (int)tmpTotal ) ;
                    }
                }
                finally
                {
                    DBase.sqlQueryClose(0);
                    DBase.cursorClose(1);
                }
            } finally {
                // The helper is closed and then freed, in that order, even if the loop throws.
                dstHelper.Close()           ;
                object obj = dstHelper;
                FreeObject(ref obj);
            }

            self.configSave( layer ) ;
        }

        /// <summary>
        /// Writes open ways (closed=0) that no relation uses as arcs, then non-multipolygon
        /// relations through dstRelations, all into the same helper.
        /// </summary>
        protected internal void dstLines( DRAROVEL_LayerVector layer )
        {
            OsmSqliteImporter self = this;

            self.statusPost( "Build lines layer" );

            DRAROVEL_LayerVectorDirectWriteHelper dstHelper = new DRAROVEL_LayerVectorDirectWriteHelper( layer ) ;
            try                
            {
                JAO.BNVK( layer ) ;

                dstHelper.Build( layer.Path, layer.Extent, DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XY );

                DRAROVEL_Shape shp        ;
                object     geom       ;
                long       wayId      ;
                long       tmpCount ;
                long       tmpTotal ;

                // The count is taken on slot 0 before the way query opens there, for the same
                // reason as in dstPoints.
                tmpTotal = statusGetSQLCount( "SELECT count(id) FROM way where closed=0 and usage=0");

                DBase.cursorOpen(1);
                DBase.sqlQueryOpen(
                                                                   "SELECT id, geom FROM way where closed=0 and usage=0", 0
                ) ;

                try
                {
                    tmpCount = 0 ;

                    while ( !DBase.sqlQueryEof( 0 ) ) {
                        geom      = DBase.sqlQueryGetGeomVAR(
                                                                                               "geom", "", 0, false
                        )  ;

                        // Rows with a NULL or empty geom are skipped but still counted, so
                        // tmpCount can reach tmpTotal.
                        if ( !(VarIsNull(geom) || VarIsEmpty(geom) ) )
                        {
                            shp       = new DRAROVEL_ShapeArc() ;
                            try
                            {
                                shp.Layer        = layer           ;
                                shp.Reset()                        ;
                                shp.Lock( DRAROVEL_Lock.Internal )     ;
                                shp.AddPart()                      ;
                                shp.ImportFromVAR( ref geom )      ;
                                shp.Unlock()                       ;

                                wayId     = VarToInt64(DBase.sqlQueryGetFieldById(0, 0))  ;

                                self.fillTags( shp, wayId )        ;

                                dstHelper.AddShape( shp ) ;
                            }
                            finally
                            {
                                object obj = shp;
                                FreeObject(ref obj);
                            }
                        }

                        DBase.sqlQueryMoveNext( 0 ) ;
                        tmpCount++;
                        if( ( tmpCount % 1000 ) == 0 )
                            self.statusPost( (int)tmpCount, (int)tmpTotal ) ;
                    }
                }
                finally
                {
                    DBase.sqlQueryClose(0);
                    DBase.cursorClose(1);
                }

                // Relations are added only after the slot 0 way query is closed, because
                // dstRelations opens its own query on slot 0. They share this helper, so they land
                // in the layer before Close.
                self.dstRelations( dstHelper, false );
            } finally {
                dstHelper.Close();
                object obj = dstHelper;
                FreeObject(ref obj);
            }

            self.configSave( layer ) ;
        }

        /// <summary>
        /// Follows the dstLines flow for closed ways (closed=1) that no relation uses, writing them
        /// as polygons, then adds multipolygon relations.
        /// </summary>
        protected internal void dstPolygons( DRAROVEL_LayerVector layer )
        {
            OsmSqliteImporter self = this;

            self.statusPost( "Build polygons layer" );

            DRAROVEL_LayerVectorDirectWriteHelper dstHelper = new DRAROVEL_LayerVectorDirectWriteHelper( layer ) ;
            try                
            {
                JAO.fNV0( layer ) ;

                dstHelper.Build( layer.Path, layer.Extent, DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XY);

                DRAROVEL_Shape shp        ;
                object     geom       ;
                long       wayId      ;
                long       tmpCount ;
                long       tmpTotal ;

                // The count is taken on slot 0 before the way query opens on the same slot.
                tmpTotal = statusGetSQLCount( "SELECT count(id) FROM way where closed=1 and usage=0");

                DBase.cursorOpen(1);
                DBase.sqlQueryOpen(
                                                                   "SELECT id, geom FROM way where closed=1 and usage=0", 0
                ) ;

                try
                {
                    tmpCount = 0 ;

                    while ( !DBase.sqlQueryEof( 0 ) ) {
                        geom      = DBase.sqlQueryGetGeomVAR(
                                                                                               "geom", "", 0, false
                        )  ;

                        // Rows without a geometry are skipped but still counted toward progress.
                        if ( !(VarIsNull(geom) || VarIsEmpty(geom) ) )
                        {
                            shp       = new DRAROVEL_ShapePolygon();
                            try
                            {
                                shp.Layer        = layer          ;
                                shp.Reset()                       ;
                                shp.Lock( DRAROVEL_Lock.Internal )    ;
                                shp.ImportFromVAR( ref geom )     ;
                                shp.Unlock()                      ;

                                wayId     = VarToInt64(DBase.sqlQueryGetFieldById(0, 0))  ;

                                self.fillTags( shp, wayId )       ;

                                dstHelper.AddShape( shp ) ;
                            }
                            finally
                            {
                                object obj = shp;
                                FreeObject(ref obj);
                            }
                        }

                        DBase.sqlQueryMoveNext( 0 ) ;
                        tmpCount++;
                        if( ( tmpCount % 1000 ) == 0)
                            self.statusPost( (int)tmpCount, (int)tmpTotal) ;
                    }
                }
                finally
                {
                    DBase.sqlQueryClose(0);
                    DBase.cursorClose(1);
                }

                // Multipolygon relations are appended through the same helper after slot 0 is
                // released.
                self.dstRelations( dstHelper, true );
            } finally {
                dstHelper.Close();
                object obj = dstHelper;
                FreeObject(ref obj);
            }

            self.configSave( layer ) ;
        }

        /// <summary>
        /// For each relation of the selected kind, joins the non-empty geometries of its member
        /// ways into one shape, with one part per member part, and adds that shape to dst when it
        /// is not empty. isPolygons selects 'multipolygon' relations and polygon shapes; otherwise
        /// every other type is built as arcs.
        /// </summary>
        protected internal void dstRelations( DRAROVEL_LayerVectorDirectWriteHelper dst, bool isPolygons )
        {
            OsmSqliteImporter self = this;

            if ( isPolygons )
                self.statusPost( "Build relations of polygon layer" ) ;
            else
                self.statusPost( "Build relations of line layer" );

            DBase.cursorOpen(1);

            long tmpCount ;
            long tmpTotal ;
            long relationId ;
            long wayId ;

            DRAROVEL_Shape shp1;
            DRAROVEL_Shape shp2;
            DRAROVEL_Shape shp3;

            object     geom;

            TObjectList<object> rel_array ;

            int i1, i2;

            int ip, ir, is1,    is2;
            // A relation with a NULL type matches neither '=' nor '<>' in SQL, so it reaches
            // neither layer.
            if ( isPolygons )
            {
                // The count query runs on slot 0 before the relation list opens there.
                tmpTotal = statusGetSQLCount("SELECT count(id) from relation where type='multipolygon'");
                DBase.sqlQueryOpen("select id from relation where type='multipolygon'",0) ;
            }
            else
            {
                tmpTotal = statusGetSQLCount("SELECT count(id) from relation where type<>'multipolygon'");
                DBase.sqlQueryOpen("select id from relation where type<>'multipolygon'",0) ;
            }
            tmpCount = 0 ;
            while ( !DBase.sqlQueryEof( 0 ) ) {
                relationId = VarToInt64(DBase.sqlQueryGetFieldById(0,0))  ;

                if ( isPolygons )
                {
                    shp1 = new DRAROVEL_ShapePolygon() ;
                }
                else
                {
                    shp1 = new DRAROVEL_ShapeArc() ;
                }
                try
                {
                    shp1.Layer = dst.Layer ;
                    shp1.Lock( DRAROVEL_Lock.Internal );
                    shp1.Reset() ;

                    // Member ways are read on slot 1 in pos_id order. Only way members
                    // (member_type 1) are joined.
                    DBase.sqlQueryOpen("select w.geom, w.id from relation r, relation_member rm, way w where r.id="
                        + IntToStr(relationId) + " and r.id=rm.relation_id and rm.member_id=w.id and rm.member_type=1 order by rm.pos_id ",1);

                    rel_array = new TObjectList<object>();
                    try
                    {
                        while (!DBase.sqlQueryEof(1))
                        {
                            geom = DBase.sqlQueryGetGeomVAR("geom", "",1, false);
                            wayId    = VarToInt64(DBase.sqlQueryGetField("id", 1));
                            // Each member arc carries its way id as Uid, which is used later to
                            // fetch that way's tags.
                            shp2 = new DRAROVEL_ShapeArc(null, null, false, wayId, null, DRAROVEL_DimensionType.XY);
                            shp2.ImportFromVAR(ref geom);
                            // Members with empty geometry are dropped. A relation whose members
                            // all lack geometry ends with an empty shp1, which is not added.
                            if (!shp2.IsEmpty)
                                rel_array.Add(shp2);

                            DBase.sqlQueryMoveNext(1);
                        }
                        // Slot 1 is closed before the loop below, because that loop calls
                        // fillTags, which runs its query on slot 1.
                        DBase.sqlQueryClose(1);

                        ip = rel_array.Count-1;

                        for (ir = 0; ir <= ip; ir++)
                        {
                            shp3 = rel_array[ir] as DRAROVEL_Shape;
                            shp3.Lock( DRAROVEL_Lock.Projection );
                            if (!shp3.IsEmpty)
                            {
                                is1 = shp3.GetNumParts()-1;
                                for (i1 = 0; i1 <= is1; i1++)
                                {
                                    shp1.AddPart();
                                    is2 = shp3.GetPartSize(i1)-1;
                                    // Points are copied one at a time with 3D coordinates.
                                    // Example: member ways of 3 and 4 points give shp1 two parts,
                                    // of 3 and 4 points.
                                    for (i2 = 0; i2 <= is2; i2++)
                                    {
                                        shp1.AddPoint3D(shp3.GetPoint3D(i1, i2));
                                    }
                                }

                                // Each member way's tags are applied to the combined shape. Every
                                // call also sets osm_id to that way's id.
                                self.fillTags( shp1, shp3.Uid );
                            }
                            shp3.Unlock();
                        }            
                    }
                    finally
                    {
                        object obj = rel_array;
                        FreeObject(ref obj);
                    }
                    shp1.Unlock();

                    // The relation's own tags are applied last, so osm_id ends as the relation id
                    // and the relation's field values override those of member ways.
                    self.fillTags( shp1, relationId );
                    if (!shp1.IsEmpty)
                        dst.AddShape( shp1  );
                }
                finally
                {
                    object obj = shp1;
                    FreeObject(ref obj);
                }

                tmpCount++;
                // Progress is posted every 10 relations, not every 1000 rows as in the way loops.
                if( ( tmpCount % 10) == 0)
                    self.statusPost((int)tmpCount, (int)tmpTotal);

                DBase.sqlQueryMoveNext( 0 ) ;
            }

            DBase.sqlQueryClose(0);
            DBase.cursorClose(1);
        }

        /// <summary>
        /// Records the step and total and forwards both to the viewer. The dst methods pass row
        /// counts here, so afterward ProcessedSteps holds a row count rather than a step number.
        /// </summary>
        protected internal void statusPost( int step, int stepTotal )
        {
            bool abortFlag = false ;

            ProcessedSteps      = step       ;
            ProcessedStepsTotal = stepTotal  ;

            if( Viewer != null )
                Viewer.BusyShake(      null, step, stepTotal, ref abortFlag);
        }

        /// <summary>
        /// Resends the stored step and total to the viewer without changing them.
        /// </summary>
        protected internal void statusPostUpdate( )
        {
            bool abortFlag = false;

            if (Viewer != null)
                Viewer.BusyShake(null, ProcessedSteps, ProcessedStepsTotal, ref abortFlag);
        }

        /// <summary>
        /// Sends a plain message and leaves the timer untouched, unlike statusPostFast.
        /// </summary>
        protected internal void statusPost( String message )
        {
            if ( OnMessage != null)
                OnMessage(        message ) ;
        }

        /// <summary>
        /// Stores the message and restarts the timer, so the next statusPostFast(long) reports the
        /// time since this call. Example: ' idx_tag 1' posted at tick 5000 and finished at tick
        /// 7500 gives ' done in 2.5 s'.
        /// </summary>
        protected internal void statusPostFast( String message )
        {
            lastMessage = message ;
            if ( OnMessage != null)
                OnMessage(        lastMessage );

            statusTimeStart() ;
        }

        /// <summary>
        /// A positive count produces ' N done in X s'. A count of 0 or less produces ' done in X
        /// s'.
        /// </summary>
        protected internal void statusPostFast( long rowsInserted )
        {
            if( rowsInserted > 0)
                lastMessage = Format( " %d done in %s", new Object[]{rowsInserted, statusTimeAsStr()} );
            else
                lastMessage = " done in " + statusTimeAsStr() ;

            if ( OnMessage != null)
                OnMessage(        lastMessage ) ;
        }

        protected internal void statusTimeStart()
        {
            // tickCount marks the start point that statusTimeAsStr measures from.
            tickCount =  GetTickCount() ;
        }

        /// <summary>
        /// Divides the milliseconds since statusTimeStart by 1000.0. Example: 1234 ms becomes
        /// '1.234 s', with the number formatted by FloatToStr.
        /// </summary>
        protected internal String statusTimeAsStr()
        {
            String result = FloatToStr(
                                                           (GetTickCount() - tickCount) / 1000.0) + " s" ;

            return result     ;
        }

        /// <summary>
        /// Runs a single-value query on slot 0 and returns its first column as a long, closing slot
        /// 0 even if reading throws. Callers must not have their own slot-0 query open.
        /// </summary>
        protected internal long statusGetSQLCount( String sql )
        {
            DBase.sqlQueryOpen(
                                                               sql, 0
            ) ;

            try
            {
                return VarToInt64(DBase.sqlQueryGetFieldById(0, 0));
            }
            finally
            {
                DBase.sqlQueryClose(0);
            }
        }

        /// <summary>
        /// Frees the blacklist and the database and stores back whatever FreeObject leaves in obj,
        /// then runs the base cleanup.
        /// </summary>
        protected internal override void doDestroy( )
        {
            object obj = osmBlacklist;
            FreeObject(ref obj);
            osmBlacklist = obj as OsmIgnoredTags;
            obj = DBase;
            FreeObject(ref obj);
            DBase = obj as DRAROVEL_DbSqlite;

            base.doDestroy() ;
        }

        /// <summary>
        ///   Constructor
        /// </summary>
        /// <param name="pathOSM">
        ///   path of OSM file
        /// </param>
        /// <param name="viewer">
        ///   viewer on which the layers will be loaded
        /// </param>
        /// <param name="status">
        ///   an event for passing status information
        /// </param>
        public OsmSqliteImporter  (   String           pathOSM,
                        IGIS_Viewer      viewer,
                        TGetStrProc  status
                    )
        {
            // No connection is made here. The database is opened only by statusStepCreateDatabase,
            // which runs through Execute or Check.
            Viewer         = viewer ;
            // dbsPath is derived only from the input path. A later instance with the same input
            // therefore finds, in Check, the database that an earlier Execute created.
            dbsPath        = LorlaRel.RENNORIX.__Global.GetFilePath(pathOSM) + LorlaRel.RENNORIX.__Global.GetFileName(pathOSM) + ".ttkdb";
            osmPath        = pathOSM;
            OnMessage      = status;
            osmBlacklist   = new OsmIgnoredTags();
            DBase          = new DRAROVEL_DbSqlite();
            DBase.InitializeProvider() ;
        }

        /// <summary>
        /// Checks if file is an already parsed OSM file
        /// </summary>
        public bool Check( )
        {
            OsmSqliteImporter self     = this;
            bool result = false;

            // Without the database file, Check returns false and connects nothing. With it, Check
            // connects and returns true without verifying the tables.
            if ( !__Global.SafeFileExists( dbsPath ) )
                return result;

            self.statusStepCreateDatabase();
            result = true;
            
            return result;
        }

        /// <summary>
        /// Cancel the operation
        /// </summary>
        public bool Abort( )
        {
            // Disconnects DBase and returns true in every case. Execute calls it first to drop any
            // open connection, for example one left by Check.
            DBase.sqlDisconnect() ;

            bool result = true;

            return result;
        }

        /// <summary>
        /// Pause the current operation
        /// </summary>
        public bool Pause( )
        {
            // Returns true and does nothing else.
            bool result = true;

            return result;
        }

        /// <summary>
        /// Convert the target data
        /// </summary>
        public bool Execute( )
        {
            OsmSqliteImporter self = this;

            // The busy text is the data-load resource string formatted with osmPath.
            if ( Viewer != null )
                Viewer.BusyPrepare(null, Format(LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_BUSY_DATA_LOAD ), new object[]{ osmPath }));

            try
            {
                self.Abort() ;

                // The order matters. The schema needs the connection, and parsing fills the
                // tables. Each index step comes before the queries that use it, and closed flags
                // must exist before geometry picks arc or polygon. The fixed total of 14 is passed
                // after each step; the steps reach 10, and the final post jumps to 14.
                self.statusStepCreateDatabase();     self.statusPost( ProcessedSteps, 14 );
                self.statusStepCreateSchema();       self.statusPost( ProcessedSteps, 14 );
                self.statusStepParse();              self.statusPost( ProcessedSteps, 14 );
                self.statusStepCleanup();            self.statusPost( ProcessedSteps, 14 );
                self.statusStepCreateIndices1();     self.statusPost( ProcessedSteps, 14 );
                self.statusStepUsage();              self.statusPost( ProcessedSteps, 14 );
                self.statusStepCreateIndices2();     self.statusPost( ProcessedSteps, 14 );
                self.statusStepClosed();             self.statusPost( ProcessedSteps, 14 );
                self.statusStepCreateIndices3();     self.statusPost( ProcessedSteps, 14 );
                self.statusStepGeometry();              self.statusPost( ProcessedSteps, 14 );

                self.statusPost( "Finish" );
                self.statusPost( 14, 14 );

                // Layers are not built here; dstPoints, dstLines and dstPolygons are separate
                // calls. Exceptions propagate after BusyRelease runs in the finally.
                return                         true      ;
            } finally {
                if (Viewer != null)
                    Viewer.BusyRelease(null);
            }
        }
    }
}
