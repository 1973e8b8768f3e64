using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	/// Writes OSM items into SQL tables through the owner's helper; tables 0-5 are node, way,
	/// relation, tag, way_member and relation_member. Input is expected in order nodes, ways,
	/// relations.
	/// </summary>
	internal class OSMSqlWriter
	{
		/// <summary>
		/// Shakes the hourglass every 10,000 items and logs the count of the current section every
		/// 1,000,000.
		/// </summary>
		protected internal void ReportProgress()
		{
			this.counter += 1L;
			if (this.counter % 10000L == 0L && this.writer.dVa2 != null)
			{
				this.writer.dVa2.HourglassShake();
			}
			if (this.counter % 1000000L != 0L)
			{
				return;
			}
			if (this.inNodes)
			{
				this.writer.lVaE(LorlaRel.RTL.__Global.Format(" processed %d", new object[]
				{
					this.nodeCount
				}));
				return;
			}
			if (this.inWays)
			{
				this.writer.lVaE(LorlaRel.RTL.__Global.Format(" processed %d", new object[]
				{
					this.wayCount
				}));
				return;
			}
			if (this.inRelations)
			{
				this.writer.lVaE(LorlaRel.RTL.__Global.Format(" processed %d", new object[]
				{
					this.relationCount
				}));
			}
		}

		public OSMSqlWriter(wV3 owner)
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
			double y = node.ptg.Y;
			double x = node.ptg.X;
			this.writer.tVa7 = 0;
			this.writer.cVa9 = id;
			// The node row stays open until all tags are posted, because poi is known only after
			// the loop.
			this.writer.xVaw.sqlTableAppend(0, "INSERT INTO node(id, lat, lon, poi) VALUES(:id, :lat, :lon, :poi)");
			this.writer.xVaw.sqlTableSetField(0, "id", id, -1);
			this.writer.xVaw.sqlTableSetField(0, "lat", y, -1);
			this.writer.xVaw.sqlTableSetField(0, "lon", x, -1);
			int poi = 0;
			for (int i = 0; i <= node.attrs.Count - 1; i++)
			{
				string key = node.attrs[i].Key;
				string value = node.attrs[i].Value;
				this.writer.xVaw.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.xVaw.sqlTableSetField(3, "object_id", this.writer.cVa9, -1);
				this.writer.xVaw.sqlTableSetField(3, "object_type", this.writer.tVa7, -1);
				this.writer.xVaw.sqlTableSetField(3, "key", key, -1);
				this.writer.xVaw.sqlTableSetField(3, "val", value, -1);
				this.writer.xVaw.sqlTablePost(3);
				// Only the last tag decides poi: a node whose last tag is note gets 0 even if
				// earlier tags were meaningful. Object type 0 marks nodes.
				if (key == "created_by" || key == "converted_by" || key == "ele" || key == "source" || key == "time" || key == "attribution" || key == "note" || key == "fixme")
				{
					poi = 0;
				}
				else
				{
					poi = 1;
				}
			}
			this.writer.xVaw.sqlTableSetField(0, "poi", poi, -1);
			this.writer.xVaw.sqlTablePost(0);
			this.nodeCount += 1L;
			if (!this.inNodes)
			{
				this.writer.eVaY(" nodes");
			}
			this.inNodes = true;
			this.ReportProgress();
		}

		public void AddWay(DRAROVEL_OSMWay way)
		{
			long id = way.id;
			this.writer.cVa9 = id;
			this.writer.zVaj = 1L;
			this.writer.PVaM = -1L;
			this.writer.tVa7 = 1;
			this.writer.xVaw.sqlTableAppend(1, "INSERT INTO way (id, closed) VALUES (:id, :closed)");
			this.writer.xVaw.sqlTableSetField(1, "id", id, -1);
			// The first way closes the node section: the node total is reported and the section
			// counter advances once.
			if (this.inNodes)
			{
				this.writer.aVaI(this.nodeCount);
				this.writer.RVaF++;
				this.writer.KVaW();
			}
			this.inNodes = false;
			if (!this.inWays)
			{
				this.writer.eVaY(" ways");
			}
			this.inWays = true;
			for (int i = 0; i <= way.refs.Count - 1; i++)
			{
				long nodeId = way.refs[i];
				// -1 marks "no first ref yet", so the first node id is kept for the closed test.
				if (this.writer.PVaM == -1L)
				{
					this.writer.PVaM = nodeId;
				}
				this.writer.yVaa = nodeId;
				this.writer.xVaw.sqlTableAppend(4, "INSERT INTO way_member ( way_id, pos_id, node_id ) VALUES (:way_id, :pos_id, :node_id )");
				this.writer.xVaw.sqlTableSetField(4, "way_id", this.writer.cVa9, -1);
				// Positions start at 1 and follow the order of the refs.
				this.writer.xVaw.sqlTableSetField(4, "pos_id", this.writer.zVaj, -1);
				this.writer.xVaw.sqlTableSetField(4, "node_id", nodeId, -1);
				this.writer.xVaw.sqlTablePost(4);
				this.writer.zVaj += 1L;
			}
			// With no refs, yVaa keeps the last node of an earlier way, so closed depends on
			// leftover state.
			if (this.writer.PVaM == this.writer.yVaa)
			{
				this.writer.xVaw.sqlTableSetField(1, "closed", 1, -1);
			}
			else
			{
				this.writer.xVaw.sqlTableSetField(1, "closed", 0, -1);
			}
			this.writer.xVaw.sqlTablePost(1);
			this.writer.PVaM = -1L;
			this.wayCount += 1L;
			for (int i = 0; i <= way.attrs.Count - 1; i++)
			{
				string key = way.attrs[i].Key;
				string value = way.attrs[i].Value;
				this.writer.xVaw.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.xVaw.sqlTableSetField(3, "object_id", this.writer.cVa9, -1);
				this.writer.xVaw.sqlTableSetField(3, "object_type", this.writer.tVa7, -1);
				this.writer.xVaw.sqlTableSetField(3, "key", key, -1);
				this.writer.xVaw.sqlTableSetField(3, "val", value, -1);
				this.writer.xVaw.sqlTablePost(3);
			}
			this.ReportProgress();
		}

		public void AddRelation(DRAROVEL_OSMRelation relation)
		{
			long id = relation.id;
			this.writer.cVa9 = id;
			this.writer.zVaj = 1L;
			this.writer.tVa7 = 2;
			this.writer.xVaw.sqlTableAppend(2, "INSERT INTO relation ( id, type ) VALUES (:id, :type)");
			this.writer.xVaw.sqlTableSetField(2, "id", id, -1);
			// The first relation closes the way section in the same way nodes are closed by the
			// first way.
			if (this.inWays)
			{
				this.writer.aVaI(this.wayCount);
				this.writer.RVaF++;
				this.writer.KVaW();
			}
			this.inWays = false;
			if (!this.inRelations)
			{
				this.writer.eVaY(" relations");
			}
			this.inRelations = true;
			for (int i = 0; i <= relation.members.Count - 1; i++)
			{
				long memberId = relation.members[i].id;
				int member_type;
				// Member kinds 0-2 are stored as they are; any other value is written as -1.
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
				this.writer.xVaw.sqlTableAppend(5, "INSERT INTO relation_member ( relation_id, pos_id, member_id, member_type, role ) VALUES (:relation_id, :pos_id, :member_id, :member_type, :role )");
				this.writer.xVaw.sqlTableSetField(5, "relation_id", this.writer.cVa9, -1);
				this.writer.xVaw.sqlTableSetField(5, "pos_id", this.writer.zVaj, -1);
				this.writer.xVaw.sqlTableSetField(5, "member_id", memberId, -1);
				this.writer.xVaw.sqlTableSetField(5, "member_type", member_type, -1);
				this.writer.xVaw.sqlTableSetField(5, "role", role, -1);
				this.writer.xVaw.sqlTablePost(5);
				this.writer.zVaj += 1L;
			}
			for (int i = 0; i <= relation.attrs.Count - 1; i++)
			{
				string key = relation.attrs[i].Key;
				string value = relation.attrs[i].Value;
				this.writer.xVaw.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.xVaw.sqlTableSetField(3, "object_id", this.writer.cVa9, -1);
				this.writer.xVaw.sqlTableSetField(3, "object_type", this.writer.tVa7, -1);
				this.writer.xVaw.sqlTableSetField(3, "key", key, -1);
				this.writer.xVaw.sqlTableSetField(3, "val", value, -1);
				this.writer.xVaw.sqlTablePost(3);
				// The relation row takes the value of the last type tag; without one, EVaD keeps
				// its value from an earlier relation.
				if (this.writer.tVa7 == 2 && key == "type")
				{
					this.writer.EVaD = value;
				}
			}
			this.writer.xVaw.sqlTableSetField(2, "type", this.writer.EVaD, -1);
			this.writer.xVaw.sqlTablePost(2);
			this.relationCount += 1L;
			this.ReportProgress();
		}

		/// <summary>
		/// Extent is not needed for SQL output, so this does nothing.
		/// </summary>
		public void SetExtent(DRAROVEL_Extent extent)
		{
		}

		private wV3 writer;

		private long counter;

		private long nodeCount;

		private long wayCount;

		private long relationCount;

		private bool inNodes;

		private bool inWays;

		private bool inRelations;
	}
}
