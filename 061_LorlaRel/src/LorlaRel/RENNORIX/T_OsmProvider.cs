/*
 * Imports an OpenStreetMap file into a SQLite database stored beside it, then builds point, line
 * and polygon layers from that database. LoadOSMFile drives the import: it connects, creates the
 * tables, and parses the file through a binary or XML handler that receives this provider. It then
 * alternates index creation with SQL passes that flag node and way usage, decide which ways are
 * closed, and store each way's geometry and extent. buildPoints, buildLines and buildPolygons then
 * read the database back into shapes, attaching tags through readAttributes, and the line and
 * polygon builders append shapes assembled from relations. Every method shares one connection with
 * numbered query slots: outer loops read slot 0 while per-row lookups use slot 1, so nested calls
 * must keep to that split.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Xml.XPath;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Controls;
using LorlaRel.RENNORIX;


using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	///  OpenStreetMap .OSM provider
	/// </summary>
	internal class T_OsmProvider : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Owned by this provider and freed in doDestroy. It is created in the constructor but
		/// connected only by createDatabase.
		/// </summary>
		protected internal DRAROVEL_DbSqlite Db;
		/// <summary>
		/// Built in the constructor from the source file's directory and name followed by ".ttkdb",
		/// so each source file gets its own database next to it.
		/// </summary>
		protected internal string DbPath;
		protected internal string FilePath;

		protected internal long ObjectId;
		protected internal long PosId;
		protected internal long FirstId;
		protected internal long LastId;
		protected internal int ObjectType;
		protected internal string RelType;

		protected internal IGIS_Viewer vwr;
		/// <summary>
		/// Progress position and end passed to the viewer. Each pipeline step raises lastPos by
		/// one, and LoadOSMFile uses 14 as the end.
		/// </summary>
		protected internal int lastPos, maxPos;

		/// <summary>
		/// Optional callback that receives log lines; when it is null, log, logBegin and logEnd
		/// send nothing.
		/// </summary>
		protected internal LorlaRel.RTL.TGetStrProc logEvent;
		/// <summary>
		/// Tick count in milliseconds recorded by startStopwatch and read back by getElapsedTime.
		/// </summary>
		protected internal long elapsed;
		protected internal string logText;

		/// <summary>
		/// Decides which tag names readAttributes ignores and how the remaining names are
		/// normalized before they are matched to layer fields.
		/// </summary>
		protected internal T_OsmAttributes attrHelper;

		/// <summary>
		/// Runs the whole parse inside one global update transaction with batch mode on. The
		/// finally block turns batch mode off and commits even when parsing throws, so rows written
		/// before a failure are kept.
		/// </summary>
		internal void parseFile()
		{
			T_OsmProvider _this = this;

			lastPos = 3;

			_this.log("Parsing file");

			Db.sqlTransactGlobalUpdateStart();
			try
			{
				Db.InBatchMode = true;
				// The extension is compared in upper case, so ".pbf" and ".PBF" both take the
				// binary path; every other extension goes to the XML handler.
				if (LorlaRel.RTL.__Global.UpperCase(__Global.GetFileExt(FilePath)) == ".PBF")
				{
					// The writer is given this provider so its callbacks can insert into Db while
					// the parser streams nodes, ways, relations and the extent.
					global::Internal.OSMSqlWriter bld = new global::Internal.OSMSqlWriter(this);
					{
						DRAROVEL_PBFParser parser = new DRAROVEL_PBFParser();
						{
							parser.NodeEvent = new DRAROVEL_OnNodeEvent(bld.AddNode);
							parser.WayEvent = new DRAROVEL_OnWayEvent(bld.AddWay);
							parser.RelationEvent = new DRAROVEL_OnRelationEvent(bld.AddRelation);
							parser.ExtentEvent = new DRAROVEL_OnExtentEvent(bld.SetExtent);

							parser.Parse(FilePath);
						}
					}
					// Returning here still runs the outer finally, so the binary path also
					// commits.
					return;
				}
				T_OsmSaxSqlHdl hdl = new T_OsmSaxSqlHdl(this);
				{
					try
					{
						// A missing file is skipped silently, which leaves the tables empty rather
						// than raising an error.
						if (__Global.SafeFileExists(FilePath))
						{
						    hdl.LoadFromFile(FilePath);
						}
					}
					catch (System.Exception e)
					{
						// Any load failure is rethrown as a bad-format error that names the file;
						// the outer finally still commits.
						throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT) + "; " + e.Message, FilePath, 0);
					}
				}
			}
			finally
			{
				Db.InBatchMode = false;
				Db.sqlTransactGlobalUpdateCommit();
			}
		}

		/// <summary>
		/// Connects Db to DbPath, which SQLite creates if it is absent. Turning the journal off and
		/// relaxing synchronous writes speeds up bulk loading, but a crash mid-import can leave the
		/// file unusable.
		/// </summary>
		internal void createDatabase()
		{
			T_OsmProvider _this = this;

			lastPos = 1;

			_this.log("Create Database");

			LorlaRel.RTL.TStringList config = new LorlaRel.RTL.TStringList();
			try
			{
				config.Values["Sqlite"] = DbPath;
				config.Values["ENGINEOPTIONS"] = "16" /*GIS_LIB_DEFERRED_OPEN*/;
				config.Values["PRAGMA synchronous"] = "NORMAL";
				config.Values["PRAGMA journal_mode"] = "OFF";

				// Database specific
				config.Text = config.Text + "\r\n" + __Global.GetSQLDialect("SQLITE");

				Db.sqlInitialize(config, config);
				Db.sqlConnect("", config);
			}
			finally
			{
				// The configuration list is freed even when initialization or connection throws.
				object obj = config; LorlaRel.RTL.__Global.FreeObject(ref obj); config = (LorlaRel.RTL.TStringList)obj;
			}
		}

		/// <summary>
		/// Creates the six tables. In later queries object_type and member_type 1 mark ways, and
		/// the usage, poi and closed columns default to 0 until the post-parsing passes set them.
		/// </summary>
		internal void createSchema()
		{
			T_OsmProvider _this = this;

			lastPos = 2;

			_this.log("Create Schema");

			Db.sqlExec("CREATE TABLE node ( id INTEGER PRIMARY KEY, lat DOUBLE, lon DOUBLE,  usage INTEGER DEFAULT 0, poi INTEGER DEFAULT 0)");
			Db.sqlExec("CREATE TABLE way ( id INTEGER PRIMARY KEY, usage INTEGER DEFAULT 0, closed INTEGER DEFAULT 0, xmin DOUBLE, xmax DOUBLE, ymin DOUBLE, ymax DOUBLE, geom BLOB)");
			Db.sqlExec("CREATE TABLE relation ( id INTEGER PRIMARY KEY, type VARCHAR2)");
			Db.sqlExec("CREATE TABLE tag ( id INTEGER PRIMARY KEY, object_id INTEGER, object_type INTEGER, key VARCHAR2, val VARCHAR2, closed INTEGER DEFAULT 0)");
			Db.sqlExec("CREATE TABLE way_member ( id INTEGER PRIMARY KEY, way_id INTEGER, pos_id INTEGER, node_id INTEGER)");
			Db.sqlExec("CREATE TABLE relation_member ( id INTEGER PRIMARY KEY, relation_id INTEGER, pos_id INTEGER, member_id INTEGER, member_type INTEGER, role VARCHAR2)");
		}

		/// <summary>
		/// Closes write slots 0 to 5 once parsing is done, before the later steps reuse slot 0 for
		/// other statements.
		/// </summary>
		internal void unprepareStatements()
		{
			T_OsmProvider _this = this;

			lastPos++;

			_this.logBegin("Cleanup");

			Db.sqlTableClose(0);
			Db.sqlTableClose(1);
			Db.sqlTableClose(2);
			Db.sqlTableClose(3);
			Db.sqlTableClose(4);
			Db.sqlTableClose(5);

			_this.logEnd(0);
		}

		/// <summary>
		/// These member-table indexes serve the correlated subqueries in postParsing1, so they must
		/// exist first or each update scans the member tables once per row. IF NOT EXISTS makes a
		/// repeated run harmless.
		/// </summary>
		internal void createIndexes1()
		{
			T_OsmProvider _this = this;

			lastPos++;

			_this.log("Create Indexes");

			// busyShakeEx repeats the current progress without advancing it, which keeps the
			// viewer responsive between long statements.
			_this.busyShakeEx();
			_this.logBegin(" idx_way_member 1");
			Db.sqlExec("CREATE INDEX IF NOT EXISTS idx_wm_w ON way_member (way_id)");
			_this.logEnd(0);

			_this.busyShakeEx();
			_this.logBegin(" idx_way_member 2");
			Db.sqlExec("CREATE INDEX IF NOT EXISTS idx_wm_n ON way_member (node_id)");
			_this.logEnd(0);

			_this.busyShakeEx();
			_this.logBegin(" idx_rel_member");
			Db.sqlExec("CREATE INDEX IF NOT EXISTS idx_rm_m ON relation_member (member_id)");
			_this.logEnd(0);

			_this.busyShakeEx();
		}

		/// <summary>
		/// The object_id index serves postParsing2's subqueries and readAttributes' per-object
		/// lookups; object_type is indexed separately.
		/// </summary>
		internal void createIndexes2()
		{
			T_OsmProvider _this = this;

			lastPos++;

			_this.log("Create Indexes");

			_this.logBegin(" idx_tag 1");
			Db.sqlExec("CREATE INDEX IF NOT EXISTS idx_tag_t ON tag (object_id)");
			_this.logEnd(0);

			_this.busyShakeEx();
			_this.logBegin(" idx_tag 2");
			Db.sqlExec("CREATE INDEX IF NOT EXISTS idx_tag_o ON tag (object_type)");
			_this.logEnd(0);

			_this.busyShakeEx();
		}

		/// <summary>
		/// These indexes match the WHERE clauses of buildPoints (usage, poi) and of buildLines and
		/// buildPolygons (closed, usage).
		/// </summary>
		internal void createIndexes3()
		{
			T_OsmProvider _this = this;

			lastPos++;

			_this.log("Create Indexes");

			_this.logBegin(" idx_node");
			Db.sqlExec("CREATE INDEX IF NOT EXISTS idx_node_u ON node (usage)");
			_this.logEnd(0);

			_this.busyShakeEx();
			_this.logBegin(" idx_node_poi");
			Db.sqlExec("CREATE INDEX IF NOT EXISTS idx_node_p ON node (poi)");
			_this.logEnd(0);

			_this.busyShakeEx();
			_this.logBegin(" idx_way");
			Db.sqlExec("CREATE INDEX IF NOT EXISTS idx_way_c ON way (closed,usage)");
			_this.logEnd(0);

			_this.busyShakeEx();
		}

		/// <summary>
		/// Flags nodes that are members of any way, and ways that are members of any relation.
		/// Flagged nodes become points only if poi is 1, and flagged ways are left out of the
		/// standalone line and polygon layers, so they appear only through buildRelations.
		/// </summary>
		internal void postParsing1()
		{
			T_OsmProvider _this = this;

			lastPos++;

			_this.log("Do postparsing usage");
			_this.logBegin(" node usage");
			// The subquery yields the node's own id when a member row exists and NULL otherwise;
			// comparing with NULL is never true, so unreferenced nodes keep usage 0.
			Db.sqlExec("update node set usage=1 where node.id = (select wm.node_id from way_member wm where wm.node_id=node.id)");
			_this.logEnd(0);

			_this.busyShakeEx();
			_this.logBegin(" way usage");
			Db.sqlExec("update way set usage=1 where way.id = (select member_id from relation_member rm where rm.member_id=way.id and rm.member_type=1)");
			_this.logEnd(0);
			_this.busyShakeEx();
		}

		/// <summary>
		/// Decides which ways are areas using three ordered updates. For example, a way tagged
		/// area=yes becomes closed, but if it also carries highway=footway the third update sets it
		/// back to 0 and it is built as a line.
		/// </summary>
		internal void postParsing2()
		{
			T_OsmProvider _this = this;

			lastPos++;

			_this.log("Do postparsing closed");

			_this.logBegin(" tag");
			// Marks area=yes tags on ways so the next statement can select their ways with a
			// single flag test.
			Db.sqlExec("update tag set closed=1 where object_type=1 and (key='area' and val='yes')");
			_this.logEnd(0);

			_this.busyShakeEx();

			_this.logBegin(" way 1");
			Db.sqlExec("update way set closed=1 where id in ( select object_id from tag where object_type=1 and closed=1)");
			_this.logEnd(0);

			_this.busyShakeEx();

			_this.logBegin(" way 2");

			// https://taginfo.openstreetmap.org/search?q=closed#tags
			Db.sqlExec("update way set closed=0 where closed=1 and id in ( select object_id from tag where object_type=1 and ((key='area' and val='no') or (key='junction' and val='roundabout') or (key='barrier') or (key='highway' and val<>'services')))");
			_this.logEnd(0);

			_this.busyShakeEx();
		}

		/// <summary>
		/// Walks every way in a second global transaction and stores each way's geometry and extent
		/// through updateWayGeometry. That method uses query slot 1 and write slot 0 while this
		/// loop reads query slot 0.
		/// </summary>
		internal void postParsing3()
		{
			T_OsmProvider _this = this;

			lastPos++;

			_this.log("Do postparsing way geometry");

			long id;
			int closed;
			long count = 0;

			Db.sqlTransactGlobalUpdateStart();
			try
			{
				{ Db.sqlQueryOpen("SELECT id, closed FROM way", 0);
				Db.cursorOpen(1); }

				Db.sqlTableClose(0);

				_this.logBegin(" geometry");

				try
				{
					// Progress is refreshed every 1000 ways without changing lastPos.
					while (!Db.sqlQueryEof(0))
					{
						id = (long) (LorlaRel.RTL.__Global.VarToInt64(Db.sqlQueryGetFieldById(0, 0))); //long64
						closed = LorlaRel.RTL.__Global.VarToInt32(Db.sqlQueryGetFieldById(1, 0));

						_this.updateWayGeometry(id, closed);

						count++;
						if (count % 1000 == 0)
						{
							_this.busyShakeEx();
						}

						Db.sqlQueryMoveNext(0);
					}
				}
				finally
				{
					Db.sqlQueryClose(0);
					Db.cursorClose(1);
					Db.sqlTableClose(0);

					_this.logEnd(0);
				}
				_this.busyShakeEx();
			}
			finally
			{
				Db.sqlTransactGlobalUpdateCommit();
			}

			// Runs after the commit and drops created_by, converted_by and source tags, so
			// readAttributes never sees them.
			_this.logBegin(" tags");	// delete unused tags from DB
			Db.sqlExec("delete from tag where (key='created_by' or key='converted_by' or key='source')");
			_this.logEnd(0);

			_this.busyShakeEx();
		}

		/// <summary>
		/// Builds one way's shape from its member nodes in pos_id order. An open way becomes an arc
		/// and a closed way a polygon, each with a single part. The shape is then written back to
		/// the way row with its extent. For example, nodes at (10,50) and (11,51) give xmin 10,
		/// xmax 11, ymin 50 and ymax 51.
		/// </summary>
		internal void updateWayGeometry(long _wayId, int _closed)
		{
			object geom = null;

			Db.sqlTableOpenWrite(0, "UPDATE way SET geom=:geom, xmin=:xmin, xmax=:xmax, ymin=:ymin, ymax=:ymax WHERE id=:id");
			// The inner join keeps only member nodes that exist in the node table, so a member
			// whose node is absent adds no point. Longitude is read as x and latitude as y.
			Db.sqlQueryOpen("SELECT n.lon, n.lat, n.id FROM way_member wm, node n WHERE wm.way_id=" + LorlaRel.RTL.__Global.IntToStr(_wayId) + " AND wm.node_id=n.id ORDER BY wm.pos_id ASC", 1);

			double lon;
			double lat;

			DRAROVEL_Shape shp;
			if (_closed == 0)
			{
				shp = new DRAROVEL_ShapeArc();
			}
			else
			{
				shp = new DRAROVEL_ShapePolygon();
			}

			try
			{
				shp.Lock(DRAROVEL_Lock.Internal);
				shp.AddPart();
				while (!Db.sqlQueryEof(1))
				{
					lon = LorlaRel.RTL.__Global.VarToDouble(Db.sqlQueryGetFieldById(0, 1));
					lat = LorlaRel.RTL.__Global.VarToDouble(Db.sqlQueryGetFieldById(1, 1));
					shp.AddPoint(__Global.GisPoint(lon, lat));
					Db.sqlQueryMoveNext(1);
				}
				Db.sqlQueryClose(1);
				shp.Unlock();
				// Export happens after Unlock, once the points are complete.
				shp.ExportToVAR(ref geom);

				Db.sqlTableSetField(0, "id", _wayId, -1 /*not this*/);
				Db.sqlTableSetField(0, "xmin", shp.Extent.XMin, -1 /*not this*/);
				Db.sqlTableSetField(0, "xmax", shp.Extent.XMax, -1 /*not this*/);
				Db.sqlTableSetField(0, "ymin", shp.Extent.YMin, -1 /*not this*/);
				Db.sqlTableSetField(0, "ymax", shp.Extent.YMax, -1 /*not this*/);

				Db.sqlTableSetGeometry(0, "geom", geom, null);
			}
			finally
			{
				// The shape is freed before the post, but every value it supplied was already set
				// on the write slot.
				object obj = shp; LorlaRel.RTL.__Global.FreeObject(ref obj); shp = (DRAROVEL_Shape)obj;
			}

			Db.sqlTablePost(0);
		}

		/// <summary>
		/// If the layer has a config file, its parameters are saved into that file and the file is
		/// written; otherwise the layer writes its own configuration.
		/// </summary>
		internal void writeConfig(DRAROVEL_LayerVector _layer)
		{
			if (_layer.ConfigFile != null)
			{
				_layer.ParamsList.SaveToConfig(_layer.ConfigFile);
				((_layer.ConfigFile) as DRAROVEL_Config).Save();
			}
			else
			{
				_layer.WriteConfig();
			}
		}

		/// <summary>
		/// Copies one OSM object's tags onto a shape and always sets osm_id first. Tags with empty
		/// values or ignored names are skipped. A normalized name that matches a layer field sets
		/// that field directly. Any other tag goes into the "tags" field as "name=value;", for
		/// example "highway=primary;".
		/// </summary>
		internal void readAttributes(DRAROVEL_Shape _shp, long _id)
		{
			_shp.SetField("osm_id", _id);
			Db.sqlQueryOpen("SELECT key, val FROM tag WHERE object_id=" + LorlaRel.RTL.__Global.IntToStr(_id), 1);

			try
			{
				string attrName, attrValue;
				string attrTags = LorlaRel.RTL.__Global.VarToString(_shp.GetField("tags"));
				while (!Db.sqlQueryEof(1))
				{
					attrName = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.VarToString(Db.sqlQueryGetFieldById(0, 1)));
					attrValue = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.VarToString(Db.sqlQueryGetFieldById(1, 1)));
					if (!LorlaRel.RTL.__Global.IsStringEmpty(attrValue) && !attrHelper.attrNameIgnored(attrName))
					{
						attrName = attrHelper.attrNameNormalized(attrName);
						int fidx = _shp.Layer.FindField(attrName);
						if (fidx == -1)
						{
							string prfTag = attrName + "=" + attrValue + ";";
							// Pos below 0 means the exact "name=value;" text is not yet in the
							// tags string read before the loop, so it is appended.
							if (LorlaRel.RTL.__Global.Pos(prfTag, attrTags) < 0)
							{
								_shp.SetField("tags", attrTags + prfTag);
							}
							// When no field matches, the last field in the layer's list is given a
							// new width of 250.
							_shp.Layer.FieldInfo(_shp.Layer.Fields.Count - 1).NewWidth = 250;
						}
						else
						{
							_shp.SetField(attrName, attrValue);
							// For a matched field, any pending width change is reset to the
							// field's current width.
							if (_shp.Layer.FieldInfo(fidx).NewWidth != _shp.Layer.FieldInfo(fidx).Width)
							{
								_shp.Layer.FieldInfo(fidx).NewWidth = _shp.Layer.FieldInfo(fidx).Width;
							}
						}
					}
					Db.sqlQueryMoveNext(1);
				}
			}
			finally
			{
				Db.sqlQueryClose(1);
			}
		}

		/// <summary>
		/// Writes a point for every node that no way uses or that is flagged as a POI, with
		/// longitude as x and latitude as y. Cursor 1 is opened because readAttributes queries slot
		/// 1 while slot 0 iterates. The layer config is written only if the loop finishes, since an
		/// exception skips the call after the finally.
		/// </summary>
		protected internal void buildPoints(DRAROVEL_LayerVector _layer)
		{
			T_OsmProvider _this = this;

			_this.log("Build points layer");

			DRAROVEL_LayerVectorDirectWriteHelper writeHelper = new DRAROVEL_LayerVectorDirectWriteHelper(_layer);
			DRAROVEL_Shape shp;
			long id;
			long count;
			long maxCount;
			try
			{
				T_OsmStyler.SetPointLayer(_layer);

				writeHelper.Build(_layer.Path, _layer.Extent, DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY);
				// Runs before slot 0 is opened for the node loop, because getElementsCount opens
				// and closes slot 0 itself.
				maxCount = _this.getElementsCount("SELECT count(id) FROM node where usage=0 or poi=1");
				Db.cursorOpen(1);
				Db.sqlQueryOpen("SELECT id, lon, lat FROM node where usage=0 or poi=1", 0);
				try
				{
					count = 0;
					while (!Db.sqlQueryEof(0))
					{
						shp = new DRAROVEL_ShapePoint();
						try
						{
							shp.Layer = _layer;
							shp.Reset();
							shp.Lock(DRAROVEL_Lock.Internal);
							shp.AddPart();
							shp.AddPoint(__Global.GisPoint(LorlaRel.RTL.__Global.VarToDouble(Db.sqlQueryGetFieldById(1, 0)), LorlaRel.RTL.__Global.VarToDouble(Db.sqlQueryGetFieldById(2, 0))));
							shp.Unlock();
							id = (long) (LorlaRel.RTL.__Global.VarToInt64(Db.sqlQueryGetFieldById(0, 0))); //long64
							_this.readAttributes(shp, id);
							writeHelper.AddShape(shp);
							// The move sits inside the try, so a failure while building a shape
							// leaves the loop rather than skipping that node.
							Db.sqlQueryMoveNext(0);
						}
						finally
						{
							object obj = shp; LorlaRel.RTL.__Global.FreeObject(ref obj); shp = (DRAROVEL_Shape)obj;
						}
						count++;
						if (count % 1000 == 0)
						{
							_this.busyShake((int)(count), (int)(maxCount));
						}
					}
				}
				finally
				{
					Db.sqlQueryClose(0);
					Db.cursorClose(1);
				}
			}
			finally
			{
				writeHelper.Close();
				object obj = writeHelper; LorlaRel.RTL.__Global.FreeObject(ref obj); writeHelper = (DRAROVEL_LayerVectorDirectWriteHelper)obj;
			}
			_this.writeConfig(_layer);
		}

		/// <summary>
		/// Writes open ways that no relation uses as arcs, then appends every relation whose type
		/// is not multipolygon before the helper is closed. Rows with an empty or NULL geometry are
		/// skipped but still counted for progress.
		/// </summary>
		protected internal void buildLines(DRAROVEL_LayerVector _layer)
		{
			T_OsmProvider _this = this;

			_this.log("Build lines layer");

			DRAROVEL_LayerVectorDirectWriteHelper writeHelper = new DRAROVEL_LayerVectorDirectWriteHelper(_layer);
			DRAROVEL_Shape shp;
			long id;
			object geom;
			long count;
			long maxCount;
			try
			{
				T_OsmStyler.SetLineLayer(_layer);

				writeHelper.Build(_layer.Path, _layer.Extent, DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XY);
				maxCount = _this.getElementsCount("SELECT count(id) FROM way where closed=0 and usage=0");
				Db.cursorOpen(1);
				Db.sqlQueryOpen("SELECT id, geom FROM way where closed=0 and usage=0", 0);
				try
				{
					count = 0;
					while (!Db.sqlQueryEof(0))
					{
						geom = Db.sqlQueryGetGeomVAR("geom", "", 0, false);
						if (!(LorlaRel.RTL.__Global.VarIsEmpty(geom) || LorlaRel.RTL.__Global.VarIsNull(geom)))
						{
							shp = new DRAROVEL_ShapeArc();
							try
							{
								shp.Layer = _layer;
								shp.Reset();
								shp.Lock(DRAROVEL_Lock.Internal);
								shp.AddPart();
								shp.ImportFromVAR(ref geom);
								shp.Unlock();
								id = (long) (LorlaRel.RTL.__Global.VarToInt64(Db.sqlQueryGetFieldById(0, 0))); //long64
								_this.readAttributes(shp, id);
								writeHelper.AddShape(shp);
							}
							finally
							{
								object obj = shp; LorlaRel.RTL.__Global.FreeObject(ref obj); shp = (DRAROVEL_Shape)obj;
							}
						}
						Db.sqlQueryMoveNext(0);

						count++;
						if (count % 1000 == 0)
						{
							_this.busyShake((int)(count), (int)maxCount);
						}
					}
				}
				finally
				{
					Db.sqlQueryClose(0);
					Db.cursorClose(1);
				}

				// Called after slot 0 is closed, because buildRelations reuses slot 0 for its
				// relation ids.
				_this.buildRelations(writeHelper, false);
			}
			finally
			{
				writeHelper.Close();
				object obj = writeHelper; LorlaRel.RTL.__Global.FreeObject(ref obj); writeHelper = (DRAROVEL_LayerVectorDirectWriteHelper)obj;
			}
			_this.writeConfig(_layer);
		}

		/// <summary>
		/// Same flow as buildLines for closed ways that no relation uses, written as polygons,
		/// followed by the multipolygon relations.
		/// </summary>
		protected internal void buildPolygons(DRAROVEL_LayerVector _layer)
		{
			T_OsmProvider _this = this;

			_this.log("Build polygons layer");

			DRAROVEL_LayerVectorDirectWriteHelper writeHelper = new DRAROVEL_LayerVectorDirectWriteHelper(_layer);
			DRAROVEL_Shape shp;
			long id;
			object geom;
			long count;
			long maxCount;
			try
			{
				T_OsmStyler.SetPolygonLayer(_layer);

				writeHelper.Build(_layer.Path, _layer.Extent, DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XY);
				maxCount = _this.getElementsCount("SELECT count(id) FROM way where closed=1 and usage=0");
				Db.cursorOpen(1);
				Db.sqlQueryOpen("SELECT id, geom FROM way where closed=1 and usage=0", 0);
				try
				{
					count = 0;
					while (!Db.sqlQueryEof(0))
					{
						geom = Db.sqlQueryGetGeomVAR("geom", "", 0, false);
						if (!(LorlaRel.RTL.__Global.VarIsEmpty(geom) || LorlaRel.RTL.__Global.VarIsNull(geom)))
						{
							shp = new DRAROVEL_ShapePolygon();
							try
							{
								shp.Layer = _layer;
								shp.Reset();
								shp.Lock(DRAROVEL_Lock.Internal);
								shp.ImportFromVAR(ref geom);
								shp.Unlock();
								id = (long) (LorlaRel.RTL.__Global.VarToInt64(Db.sqlQueryGetFieldById(0, 0))); //long64
								_this.readAttributes(shp, id);
								writeHelper.AddShape(shp);
							}
							finally
							{
								object obj = shp; LorlaRel.RTL.__Global.FreeObject(ref obj); shp = (DRAROVEL_Shape)obj;
							}
						}
						Db.sqlQueryMoveNext(0);

						count++;
						if (count % 1000 == 0)
						{
							_this.busyShake((int)(count), (int)maxCount);
						}
					}
				}
				finally
				{
					Db.sqlQueryClose(0);
					Db.cursorClose(1);
				}

				_this.buildRelations(writeHelper, true);
			}
			finally
			{
				writeHelper.Close();
				object obj = writeHelper; LorlaRel.RTL.__Global.FreeObject(ref obj); writeHelper = (DRAROVEL_LayerVectorDirectWriteHelper)obj;
			}
			_this.writeConfig(_layer);
		}

		/// <summary>
		/// Assembles one shape per relation from its way members in pos_id order and copies every
		/// part of each member as a new part. The shape is added only if it ends up non-empty, so
		/// relations with no usable way members produce nothing. Progress is reported every 10
		/// relations.
		/// </summary>
		protected internal void buildRelations(DRAROVEL_LayerVectorDirectWriteHelper _dwh, bool _poly)
		{
			T_OsmProvider _this = this;

			if (_poly)
			{
				_this.log("Build relations of polygon layer");
			}
			else
			{
				_this.log("Build relations of line layer");
			}
			Db.cursorOpen(1);

			DRAROVEL_Shape _shp;
			DRAROVEL_Shape _shpWay;
			long relId, id;
			object geom;

			LorlaRel.RTL.TObjectList<object> shapes;

			int cntD, i, j;
			long count;
			int relcount;

			if (_poly)
			{
				relcount = ((int)(_this.getElementsCount("SELECT count(id) from relation where type='multipolygon'")));
				Db.sqlQueryOpen("select id from relation where type='multipolygon'", 0);
			}
			else
			{
				relcount = ((int)(_this.getElementsCount("SELECT count(id) from relation where type<>'multipolygon'")));
				Db.sqlQueryOpen("select id from relation where type<>'multipolygon'", 0);
			}
			count = 0;
			while (!Db.sqlQueryEof(0))
			{
				relId = (long) (LorlaRel.RTL.__Global.VarToInt64(Db.sqlQueryGetFieldById(0, 0))); //long64

				if (_poly)
				{
					_shp = new DRAROVEL_ShapePolygon();
				}
				else
				{
					_shp = new DRAROVEL_ShapeArc();
				}
				try
				{
					_shp.Layer = _dwh.Layer;
					_shp.Lock(DRAROVEL_Lock.Internal);
					_shp.Reset();

					// Only members with member_type 1 are joined to way, so node and relation
					// members contribute nothing.
					Db.sqlQueryOpen("select w.geom, w.id from relation r, relation_member rm, way w where r.id=" + LorlaRel.RTL.__Global.IntToStr(relId) + " and r.id=rm.relation_id and rm.member_id=w.id and rm.member_type=1 order by rm.pos_id ", 1);

					shapes = new LorlaRel.RTL.TObjectList<object>();
					try
					{
						while (!Db.sqlQueryEof(1))
						{
							geom = Db.sqlQueryGetGeomVAR("geom", "", 1, false);
							id = (long) (LorlaRel.RTL.__Global.VarToInt64(Db.sqlQueryGetField("id", 1))); //long64
							// The way id is passed in so that readAttributes can later be called
							// with the shape's Uid.
							_shpWay = new DRAROVEL_ShapeArc(null, null, false, id, null, DRAROVEL_DimensionType.XY);
							_shpWay.ImportFromVAR(ref geom);
							if (!_shpWay.IsEmpty)
							{
								shapes.Add((DRAROVEL_Shape)_shpWay);
							}
							Db.sqlQueryMoveNext(1);
						}
						// Slot 1 must be closed before the attribute loop below, because
						// readAttributes opens and closes slot 1 itself.
						Db.sqlQueryClose(1);

						cntD = ((int)(shapes.Count)) - 1;
						for (i = 0; i <= cntD; i++)
						{
							_shpWay = shapes[i] as DRAROVEL_Shape;
							_shpWay.Lock(DRAROVEL_Lock.Projection);
							if (!_shpWay.IsEmpty)
							{
								int lastPart = _shpWay.GetNumParts() - 1;
								for (j = 0; j <= lastPart; j++)
								{
									_shp.AddPart();
									int lastPoint = _shpWay.GetPartSize(j) - 1;
									for (int k = 0; k <= lastPoint; k++)
									{
										_shp.AddPoint3D(_shpWay.GetPoint3D(j, k));
									}
								}
								// Each member way's tags are copied onto the combined shape in
								// member order, so a later way overwrites same-named fields from
								// an earlier one.
								_this.readAttributes(_shp, _shpWay.Uid);
							}
							_shpWay.Unlock();
						}
					}
					finally
					{
						object obj = shapes; LorlaRel.RTL.__Global.FreeObject(ref obj); shapes = (LorlaRel.RTL.TObjectList<object>)obj;
					}

					_shp.Unlock();
					// The relation's own tags are read last, so osm_id ends up as the relation id
					// and the relation's values win over its members'.
					_this.readAttributes(_shp, relId);
					if (!_shp.IsEmpty)
					{
						_dwh.AddShape(_shp);
					}
				}
				finally
				{
					object obj = _shp; LorlaRel.RTL.__Global.FreeObject(ref obj); _shp = (DRAROVEL_Shape)obj;
				}
				count++;
				if (count % 10 == 0)
				{
					_this.busyShake((int)(count), relcount);
				}
				Db.sqlQueryMoveNext(0);
			}
			Db.sqlQueryClose(0);
			Db.cursorClose(1);
		}

		/// <summary>
		/// Records the position and end so that later busyShakeEx calls repeat them; nothing
		/// happens without a viewer.
		/// </summary>
		protected internal void busyShake(int _pos, int _end)
		{
			bool abort = false;
			lastPos = _pos;
			maxPos = _end;
			if (vwr != null)
			{
				vwr.BusyShake(null, _pos, _end, ref abort);
			}
		}

		protected internal void busyShakeEx()
		{
			bool abort = false;
			if (vwr != null)
			{
				vwr.BusyShake(null, lastPos, maxPos, ref abort);
			}
		}

		protected internal void log(string _txt)
		{
			if (logEvent != null)
			{
				logEvent(_txt);
			}
			return;
		}

		/// <summary>
		/// Sends the step text and restarts the stopwatch; logEnd reports the time since this call.
		/// </summary>
		protected internal void logBegin(string _txt)
		{
			T_OsmProvider _this = this;

			logText = _txt;
			if (logEvent != null)
			{
				logEvent(logText);
			}

			_this.startStopwatch();
		}

		protected internal void logEnd(long _count)
		{
			T_OsmProvider _this = this;

			// With a positive count the message includes it; every call here passes 0 and gets
			// only " done in" plus the time.
			if (_count > 0)
			{
				logText =  LorlaRel.RTL.__Global.Format(" %d done in %s", new object[] { _count, _this.getElapsedTime() });
			}
			else
			{
				logText = " done in " + _this.getElapsedTime();
			}

			if (logEvent != null)
			{
				logEvent(logText);
			}
		}

		protected internal void startStopwatch()
		{
			elapsed = ((long) LorlaRel.RTL.__Global.GetTickCount());
		}

		protected internal string getElapsedTime()
		{
			string res;string tmpD;

			// The difference in milliseconds is divided by 1000, so 2500 ms gives 2.5 followed by
			// " s".
			tmpD = LorlaRel.RTL.__Global.FloatToStr(((((long) LorlaRel.RTL.__Global.GetTickCount()) - elapsed)) / ((double)1000));
			res = tmpD + " s";

			return res;
		}

		/// <summary>
		/// Returns the first column of the first row using slot 0, so it must not run while slot 0
		/// is being iterated.
		/// </summary>
		protected internal long getElementsCount(string _sql)
		{
			Db.sqlQueryOpen(_sql, 0);
			try
			{
				return LorlaRel.RTL.__Global.VarToInt64(Db.sqlQueryGetFieldById(0, 0));
			}
			finally
			{
				Db.sqlQueryClose(0);
			}
		}
		/// <summary>
		/// Frees the attribute helper and the database object before the base class cleanup.
		/// </summary>
		protected internal override void doDestroy ()
		{
			object obj = attrHelper; LorlaRel.RTL.__Global.FreeObject(ref obj); attrHelper = (T_OsmAttributes)obj;
			obj = Db; LorlaRel.RTL.__Global.FreeObject(ref obj); Db = (DRAROVEL_DbSqlite)obj;
			base.doDestroy();
		}
		/// <summary>
		/// Works out the database path and creates the SQLite object without connecting;
		/// OpenDatabase or LoadOSMFile makes the connection.
		/// </summary>
		public T_OsmProvider(string _path, IGIS_Viewer _viewer, LorlaRel.RTL.TGetStrProc _logEvent) : base()
		{
			vwr = _viewer;
			DbPath = __Global.GetFilePath(_path) + __Global.GetFileName(_path) + ".ttkdb";
			FilePath = _path;
			logEvent = _logEvent;
			attrHelper = new T_OsmAttributes();

			Db = new DRAROVEL_DbSqlite();
			Db.InitializeProvider();
		}

		/// <summary>
		///  Initialize components.
		/// </summary>
		/// <returns>
		///  True if .ttkdb exists beside the source file
		/// </returns>
		public bool OpenDatabase()
		{
			T_OsmProvider _this = this;

			bool res = false;

			// Without an existing database file, false is returned and no connection is made.
			if (!__Global.SafeFileExists(DbPath))
			{
				return res;
			}

			// With the file present, createDatabase connects to it without creating any tables.
			_this.createDatabase();

			res = true;
			return res;
		}

		/// <summary>
		///  Finalize components.
		/// </summary>
		/// <returns>
		///  True if success
		/// </returns>
		public bool CloseDatabase()
		{

			// Returns true after disconnecting. LoadOSMFile calls this before every import.
			Db.sqlDisconnect();

			bool res = true;

			return res;
		}

		/// <summary>
		///  Verify components state.
		/// </summary>
		/// <returns>
		///  True if success
		/// </returns>
		public bool IsDatabaseValid()
		{
			// Returns true without checking the database.
			bool res = true;
			return res;
		}

		/// <summary>
		///  Load .OSM and create database.
		/// </summary>
		/// <returns>
		///  True if success
		/// </returns>
		public bool LoadOSMFile()
		{
			// Runs the import pipeline in a fixed order: each index step precedes the pass that
			// queries those columns, and postParsing3 needs the closed flags from postParsing2.
			// Exceptions propagate to the caller, but the viewer's busy state is always released.
			T_OsmProvider _this = this;

			if (vwr != null)
			{
				vwr.BusyPrepare(null, LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_DATA_LOAD), new object[] { FilePath }));
			}
			try
			{
				_this.CloseDatabase();
				_this.createDatabase();

				// createDatabase set lastPos to 1; each later busyShake repeats the step's lastPos
				// with 14 as the end, and createSchema and parseFile set it to 2 and 3.
				_this.busyShake(lastPos, 14); /*max*/
				_this.createSchema();

				_this.busyShake(lastPos, 14); /*max*/
				_this.parseFile();

				_this.busyShake(lastPos, 14); /*max*/
				_this.unprepareStatements();

				_this.busyShake(lastPos, 14); /*max*/
				_this.createIndexes1();

				_this.busyShake(lastPos, 14); /*max*/
				_this.postParsing1();

				_this.busyShake(lastPos, 14); /*max*/
				_this.createIndexes2();

				_this.busyShake(lastPos, 14); /*max*/
				_this.postParsing2();

				_this.busyShake(lastPos, 14); /*max*/
				_this.createIndexes3();

				_this.busyShake(lastPos, 14); /*max*/
				_this.postParsing3();

				_this.busyShake(lastPos, 14); /*max*/
				_this.log("Finish");

				// maxPos is 14 here, so the final call shows the progress as complete.
				_this.busyShake(14, (int)maxPos); /*max*/
				return true;
			}
			finally
			{
				if (vwr != null)
				{
					vwr.BusyRelease(null);
				}
			}
		}

	} // T_OsmProvider
}
