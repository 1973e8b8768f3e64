/*
 * Writes parsed OSM elements as SQL rows through the owner's Db. It uses table slot 0 for nodes, 1
 * for ways, 2 for relations, 3 for tags, 4 for way members and 5 for relation members. A parent
 * row is opened first and its member and tag rows are posted while it stays open. The parent is
 * posted only once a derived column (poi, closed or type) is known. Elements are expected in OSM
 * order: nodes, then ways, then relations. The inNodes, inWays and inRelations flags mark the
 * current section, and the first element of a new section closes the log of the previous one.
 * Per-element state such as ObjectId, PosId, FirstId and LastId lives on the owner.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class OSMSqlWriter
	{
		protected internal void ReportProgress()
		{
			// counter counts elements of every kind. The hourglass shakes every 10,000 elements
			// when a viewer is attached. Every 1,000,000 elements the count of the current section
			// is logged, so at counter 2,000,000 during ways it logs wayCount.
			this.counter += 1L;
			if (this.counter % 10000L == 0L && this.writer.vwr != null)
			{
				this.writer.vwr.HourglassShake();
			}
			if (this.counter % 1000000L != 0L)
			{
				return;
			}
			if (this.inNodes)
			{
				this.writer.log(LorlaRel.RTL.__Global.Format(" processed %d", new object[]
				{
					this.nodeCount
				}));
				return;
			}
			if (this.inWays)
			{
				this.writer.log(LorlaRel.RTL.__Global.Format(" processed %d", new object[]
				{
					this.wayCount
				}));
				return;
			}
			if (this.inRelations)
			{
				this.writer.log(LorlaRel.RTL.__Global.Format(" processed %d", new object[]
				{
					this.relationCount
				}));
			}
		}

		public OSMSqlWriter(T_OsmProvider owner)
		{
			this.writer = owner;
			this.counter = 0L;
			this.nodeCount = 0L;
			this.wayCount = 0L;
			this.relationCount = 0L;
			this.inNodes = false;
			this.inWays = false;
			this.inRelations = false;
		}

		public void AddNode(DRAROVEL_OSMNode node)
		{
			long id = node.id;
			// lat takes the point's Y and lon takes its X.
			double y = node.ptg.Y;
			double x = node.ptg.X;
			this.writer.ObjectType = 0;
			this.writer.ObjectId = id;
			this.writer.Db.sqlTableAppend(0, "INSERT INTO node(id, lat, lon, poi) VALUES(:id, :lat, :lon, :poi)");
			this.writer.Db.sqlTableSetField(0, "id", id, -1);
			this.writer.Db.sqlTableSetField(0, "lat", y, -1);
			this.writer.Db.sqlTableSetField(0, "lon", x, -1);
			int poi = 0;
			for (int i = 0; i <= node.attrs.Count - 1; i++)
			{
				string key = node.attrs[i].Key;
				string value = node.attrs[i].Value;
				this.writer.Db.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.Db.sqlTableSetField(3, "object_id", this.writer.ObjectId, -1);
				this.writer.Db.sqlTableSetField(3, "object_type", this.writer.ObjectType, -1);
				this.writer.Db.sqlTableSetField(3, "key", key, -1);
				this.writer.Db.sqlTableSetField(3, "val", value, -1);
				this.writer.Db.sqlTablePost(3);
				// Any meaningful tag sets poi; ignored keys such as note leave it as it is.
				// Object type 0 marks nodes.
				if (key == "created_by" || key == "converted_by" || key == "ele" || key == "source" || key == "time" || key == "attribution" || key == "note" || key == "fixme")
				{
				}
				else
				{
					poi = 1;
				}
			}
			// poi is set last, after every tag row is posted, because any tag can change it.
			this.writer.Db.sqlTableSetField(0, "poi", poi, -1);
			this.writer.Db.sqlTablePost(0);
			this.nodeCount += 1L;
			// nodeCount has already been incremented, so only the first node opens the " nodes"
			// log section.
			if (!this.inNodes)
			{
				this.writer.logBegin(" nodes");
			}
			this.inNodes = true;
			this.ReportProgress();
		}

		public void AddWay(DRAROVEL_OSMWay way)
		{
			long id = way.id;
			this.writer.ObjectId = id;
			// Member positions are 1-based, and FirstId starts at -1 so the first ref can be
			// recognised.
			this.writer.PosId = 1L;
			this.writer.FirstId = -1L;
			this.writer.ObjectType = 1;
			this.writer.Db.sqlTableAppend(1, "INSERT INTO way (id, closed) VALUES (:id, :closed)");
			this.writer.Db.sqlTableSetField(1, "id", id, -1);
			// The first way ends the node section. It logs the node total, advances lastPos and
			// refreshes the busy display.
			if (this.inNodes)
			{
				this.writer.logEnd(this.nodeCount);
				this.writer.lastPos++;
				this.writer.busyShakeEx();
			}
			this.inNodes = false;
			if (!this.inWays)
			{
				this.writer.logBegin(" ways");
			}
			this.inWays = true;
			for (int i = 0; i <= way.refs.Count - 1; i++)
			{
				long nodeId = way.refs[i];
				if (this.writer.FirstId == -1L)
				{
					this.writer.FirstId = nodeId;
				}
				this.writer.LastId = nodeId;
				this.writer.Db.sqlTableAppend(4, "INSERT INTO way_member ( way_id, pos_id, node_id ) VALUES (:way_id, :pos_id, :node_id )");
				this.writer.Db.sqlTableSetField(4, "way_id", this.writer.ObjectId, -1);
				this.writer.Db.sqlTableSetField(4, "pos_id", this.writer.PosId, -1);
				this.writer.Db.sqlTableSetField(4, "node_id", nodeId, -1);
				this.writer.Db.sqlTablePost(4);
				this.writer.PosId += 1L;
			}
			// A way is closed when its first ref equals its last. Refs 5, 6, 7, 5 give closed = 1,
			// and refs 5, 6, 7 give 0.
			if (this.writer.FirstId == this.writer.LastId)
			{
				this.writer.Db.sqlTableSetField(1, "closed", 1, -1);
			}
			else
			{
				this.writer.Db.sqlTableSetField(1, "closed", 0, -1);
			}
			this.writer.Db.sqlTablePost(1);
			// FirstId is reset so the next way records its own first ref. The tag rows for this
			// way are posted after its way row.
			this.writer.FirstId = -1L;
			this.wayCount += 1L;
			for (int i = 0; i <= way.attrs.Count - 1; i++)
			{
				string key = way.attrs[i].Key;
				string value = way.attrs[i].Value;
				this.writer.Db.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.Db.sqlTableSetField(3, "object_id", this.writer.ObjectId, -1);
				this.writer.Db.sqlTableSetField(3, "object_type", this.writer.ObjectType, -1);
				this.writer.Db.sqlTableSetField(3, "key", key, -1);
				this.writer.Db.sqlTableSetField(3, "val", value, -1);
				this.writer.Db.sqlTablePost(3);
			}
			this.ReportProgress();
		}

		public void AddRelation(DRAROVEL_OSMRelation relation)
		{
			long id = relation.id;
			this.writer.ObjectId = id;
			this.writer.PosId = 1L;
			this.writer.ObjectType = 2;
			this.writer.Db.sqlTableAppend(2, "INSERT INTO relation ( id, type ) VALUES (:id, :type)");
			this.writer.Db.sqlTableSetField(2, "id", id, -1);
			// The first relation ends the way section in the same way the first way ended the node
			// section.
			if (this.inWays)
			{
				this.writer.logEnd(this.wayCount);
				this.writer.lastPos++;
				this.writer.busyShakeEx();
			}
			this.inWays = false;
			if (!this.inRelations)
			{
				this.writer.logBegin(" relations");
			}
			this.inRelations = true;
			// RelType is cleared for each relation, so one relation's type never carries over to
			// the next.
			this.writer.RelType = "";
			for (int i = 0; i <= relation.members.Count - 1; i++)
			{
				long memberId = relation.members[i].id;
				int member_type;
				// Member types 0, 1 and 2 are stored as they are, and any other value is stored as
				// -1.
				switch ((int)relation.members[i].mtype)
				{
				case 0:
					member_type = 0;
					break;
				case 1:
					member_type = 1;
					break;
				case 2:
					member_type = 2;
					break;
				default:
					member_type = -1;
					break;
				}
				string role = relation.members[i].role;
				this.writer.Db.sqlTableAppend(5, "INSERT INTO relation_member ( relation_id, pos_id, member_id, member_type, role ) VALUES (:relation_id, :pos_id, :member_id, :member_type, :role )");
				this.writer.Db.sqlTableSetField(5, "relation_id", this.writer.ObjectId, -1);
				this.writer.Db.sqlTableSetField(5, "pos_id", this.writer.PosId, -1);
				this.writer.Db.sqlTableSetField(5, "member_id", memberId, -1);
				this.writer.Db.sqlTableSetField(5, "member_type", member_type, -1);
				this.writer.Db.sqlTableSetField(5, "role", role, -1);
				this.writer.Db.sqlTablePost(5);
				this.writer.PosId += 1L;
			}
			for (int i = 0; i <= relation.attrs.Count - 1; i++)
			{
				string key = relation.attrs[i].Key;
				string value = relation.attrs[i].Value;
				this.writer.Db.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.Db.sqlTableSetField(3, "object_id", this.writer.ObjectId, -1);
				this.writer.Db.sqlTableSetField(3, "object_type", this.writer.ObjectType, -1);
				this.writer.Db.sqlTableSetField(3, "key", key, -1);
				this.writer.Db.sqlTableSetField(3, "val", value, -1);
				this.writer.Db.sqlTablePost(3);
				// The relation row takes the value of the last type tag; without one, RelType stays
				// empty.
				if (this.writer.ObjectType == 2 && key == "type")
				{
					this.writer.RelType = value;
				}
			}
			this.writer.Db.sqlTableSetField(2, "type", this.writer.RelType, -1);
			this.writer.Db.sqlTablePost(2);
			this.relationCount += 1L;
			this.ReportProgress();
		}

		public void SetExtent(DRAROVEL_Extent extent)
		{
		}

		private T_OsmProvider writer;

		/// <summary>
		/// Counts every element for ReportProgress. The three counters below count each kind
		/// separately.
		/// </summary>
		private long counter;

		private long nodeCount;

		private long wayCount;

		private long relationCount;

		private bool inNodes;

		private bool inWays;

		private bool inRelations;
	}
}
