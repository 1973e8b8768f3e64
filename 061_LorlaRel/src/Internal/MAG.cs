/*
 * Writes parsed OSM nodes, ways and relations as database rows through the writer's DBase, using
 * fixed table slots: 0 node, 1 way, 2 relation, 3 tag, 4 way_member, 5 relation_member. Each row
 * is begun with sqlTableAppend and an INSERT, filled with sqlTableSetField and written with
 * sqlTablePost. A parent row stays pending in its slot while its tag and member rows are posted.
 * Between calls, the writer's dNbj, YNb5 and YNb2 hold the current object's id, object type (0, 1
 * or 2) and position counter. Phase flags expect nodes, then ways, then relations.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Windows;
using System.Windows.Controls;

namespace Internal
{
	internal class MAG
	{
		private OsmSqliteImporter writer;
		private long totalCount;
		private long nodeCount;
		private long wayCount;
		private long relationCount;
		/// <summary>
		/// These flags mark the current phase: the first element of a phase sets its flag, and the
		/// next phase uses the flag to report the finished count.
		/// </summary>
		private bool inNodes;
		private bool inWays;
		private bool inRelations;
		/// <summary>
		/// Called once per element. Every 10,000 elements it shakes the viewer's hourglass, if
		/// there is a viewer. Every 1,000,000 it posts the count for the current phase only; for
		/// example, at the millionth element during ways it posts wayCount.
		/// </summary>
		protected internal void ReportProgress()
		{
			this.totalCount++;
			if (this.totalCount % 10000L == 0L && this.writer.Viewer != null)
			{
				this.writer.Viewer.HourglassShake();
			}
			if (this.totalCount % 1000000L == 0L)
			{
				if (this.inNodes)
				{
					this.writer.statusPost(LorlaRel.RTL.__Global.Format(" processed %d", new Object[] { this.nodeCount }));
				}
				else if (this.inWays)
				{
					this.writer.statusPost(LorlaRel.RTL.__Global.Format(" processed %d", new Object[] { this.wayCount }));
				}
				else if (this.inRelations)
				{
					this.writer.statusPost(LorlaRel.RTL.__Global.Format(" processed %d", new Object[] { this.relationCount }));
				}
			}
		}
		public MAG(OsmSqliteImporter writer)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			this.writer = writer;
			this.totalCount = 0L;
			this.nodeCount = 0L;
			this.wayCount = 0L;
			this.relationCount = 0L;
			this.inNodes = false;
			this.inWays = false;
			this.inRelations = false;
		}
		/// <summary>
		/// Inserts one tag row per tag and then the node row, which is posted last so that poi is
		/// known first.
		/// </summary>
		public void dNVk(LorlaRel.RENNORIX.DRAROVEL_OSMNode node)
		{
			long id = node.id;
			double latitude = node.ptg.Y;
			double longitude = node.ptg.X;
			this.writer.YNb5 = 0;
			this.writer.dNbj = id;
			this.writer.DBase.sqlTableAppend(0, "INSERT INTO node(id, lat, lon, poi) VALUES(:id, :lat, :lon, :poi)");
			this.writer.DBase.sqlTableSetField(0, "id", id, -1);
			this.writer.DBase.sqlTableSetField(0, "lat", latitude, -1);
			this.writer.DBase.sqlTableSetField(0, "lon", longitude, -1);
			int poi = 0;
			int lastTag = node.attrs.Count - 1;
			int tagIndex = 0;
			while (tagIndex <= lastTag)
			{
				string key = node.attrs[tagIndex].Key;
				string value = node.attrs[tagIndex].Value;
				this.writer.DBase.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.DBase.sqlTableSetField(3, "object_id", this.writer.dNbj, -1);
				this.writer.DBase.sqlTableSetField(3, "object_type", this.writer.YNb5, -1);
				this.writer.DBase.sqlTableSetField(3, "key", key, -1);
				this.writer.DBase.sqlTableSetField(3, "val", value, -1);
				this.writer.DBase.sqlTablePost(3);
				// poi becomes 1 as soon as any tag key falls outside this list. For example,
				// source plus name gives 1, source alone gives 0, and no tags give 0.
				if (!(key == "created_by" || key == "converted_by" || key == "ele" || key == "source" || key == "time" || key == "attribution" || key == "note" || key == "fixme"))
				{
					poi = 1;
				}
				tagIndex++;
			}
			this.writer.DBase.sqlTableSetField(0, "poi", poi, -1);
			this.writer.DBase.sqlTablePost(0);
			this.nodeCount++;
			// Posts the " nodes" heading only for the first node.
			if (!this.inNodes)
			{
				this.writer.statusPostFast(" nodes");
			}
			this.inNodes = true;
			this.ReportProgress();
		}
		/// <summary>
		/// Inserts one way_member row per ref, with pos_id counting up from 1, then the way row and
		/// one tag row per tag. closed is 1 when the first ref (dNbP) equals the last (JNbL), so
		/// refs 5, 6, 7, 5 give closed 1.
		/// </summary>
		public void XNVq(LorlaRel.RENNORIX.DRAROVEL_OSMWay way)
		{
			long id = way.id;
			this.writer.dNbj = id;
			this.writer.YNb2 = 1L;
			this.writer.dNbP = -1L;
			this.writer.YNb5 = 1;
			this.writer.DBase.sqlTableAppend(1, "INSERT INTO way (id, closed) VALUES (:id, :closed)");
			this.writer.DBase.sqlTableSetField(1, "id", id, -1);
			// The first way ends the nodes phase by posting the final node count and advancing
			// ProcessedSteps.
			if (this.inNodes)
			{
				this.writer.statusPostFast(this.nodeCount);
				OsmSqliteImporter target = this.writer;
				int stage = target.ProcessedSteps + 1;
				target.ProcessedSteps = stage;
				this.writer.statusPostUpdate();
			}
			this.inNodes = false;
			if (!this.inWays)
			{
				this.writer.statusPostFast(" ways");
			}
			this.inWays = true;
			int lastRef = way.refs.Count - 1;
			int refIndex = 0;
			while (refIndex <= lastRef)
			{
				long nodeId = way.refs[refIndex];
				// A dNbP of -1 means no first ref has been seen for this way yet.
				if (this.writer.dNbP == -1L)
				{
					this.writer.dNbP = nodeId;
				}
				this.writer.JNbL = nodeId;
				this.writer.DBase.sqlTableAppend(4, "INSERT INTO way_member ( way_id, pos_id, node_id ) VALUES (:way_id, :pos_id, :node_id )");
				this.writer.DBase.sqlTableSetField(4, "way_id", this.writer.dNbj, -1);
				this.writer.DBase.sqlTableSetField(4, "pos_id", this.writer.YNb2, -1);
				this.writer.DBase.sqlTableSetField(4, "node_id", nodeId, -1);
				this.writer.DBase.sqlTablePost(4);
				this.writer.YNb2 += 1L;
				refIndex++;
			}
			if (this.writer.dNbP == this.writer.JNbL)
			{
				this.writer.DBase.sqlTableSetField(1, "closed", 1, -1);
			}
			else
			{
				this.writer.DBase.sqlTableSetField(1, "closed", 0, -1);
			}
			// The way row is posted only after its members, once closed is known; dNbP is then
			// reset to -1 for the next way.
			this.writer.DBase.sqlTablePost(1);
			this.writer.dNbP = -1L;
			this.wayCount++;
			int lastTag = way.attrs.Count - 1;
			int tagIndex = 0;
			while (tagIndex <= lastTag)
			{
				string key = way.attrs[tagIndex].Key;
				string value = way.attrs[tagIndex].Value;
				this.writer.DBase.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.DBase.sqlTableSetField(3, "object_id", this.writer.dNbj, -1);
				this.writer.DBase.sqlTableSetField(3, "object_type", this.writer.YNb5, -1);
				this.writer.DBase.sqlTableSetField(3, "key", key, -1);
				this.writer.DBase.sqlTableSetField(3, "val", value, -1);
				this.writer.DBase.sqlTablePost(3);
				tagIndex++;
			}
			this.ReportProgress();
		}
		/// <summary>
		/// Inserts one relation_member row per member and one tag row per tag, then posts the
		/// relation row last, once its type is known.
		/// </summary>
		public void UNVw(LorlaRel.RENNORIX.DRAROVEL_OSMRelation relation)
		{
			int memberType;
			long id = relation.id;
			this.writer.dNbj = id;
			this.writer.YNb2 = 1L;
			this.writer.YNb5 = 2;
			this.writer.NNbv = "";
			this.writer.DBase.sqlTableAppend(2, "INSERT INTO relation ( id, type ) VALUES (:id, :type)");
			this.writer.DBase.sqlTableSetField(2, "id", id, -1);
			// The first relation ends the ways phase by posting the final way count and advancing
			// ProcessedSteps.
			if (this.inWays)
			{
				this.writer.statusPostFast(this.wayCount);
				OsmSqliteImporter target = this.writer;
				int stage = target.ProcessedSteps + 1;
				target.ProcessedSteps = stage;
				this.writer.statusPostUpdate();
			}
			this.inWays = false;
			if (!this.inRelations)
			{
				this.writer.statusPostFast(" relations");
			}
			this.inRelations = true;
			int lastMember = relation.members.Count - 1;
			int memberIndex = 0;
			while (memberIndex <= lastMember)
			{
				long memberId = relation.members[memberIndex].id;
				// Member types 0, 1 and 2 are stored as given; any other value is stored as -1.
				switch ((int)relation.members[memberIndex].mtype)
				{
					case 0:
					{
						memberType = 0;
						break;
					}
					case 1:
					{
						memberType = 1;
						break;
					}
					case 2:
					{
						memberType = 2;
						break;
					}
					default:
					{
						memberType = -1;
						break;
					}
				}
				string role = relation.members[memberIndex].role;
				this.writer.DBase.sqlTableAppend(5, "INSERT INTO relation_member ( relation_id, pos_id, member_id, member_type, role ) VALUES (:relation_id, :pos_id, :member_id, :member_type, :role )");
				this.writer.DBase.sqlTableSetField(5, "relation_id", this.writer.dNbj, -1);
				this.writer.DBase.sqlTableSetField(5, "pos_id", this.writer.YNb2, -1);
				this.writer.DBase.sqlTableSetField(5, "member_id", memberId, -1);
				this.writer.DBase.sqlTableSetField(5, "member_type", memberType, -1);
				this.writer.DBase.sqlTableSetField(5, "role", role, -1);
				this.writer.DBase.sqlTablePost(5);
				this.writer.YNb2 += 1L;
				memberIndex++;
			}
			int lastTag = relation.attrs.Count - 1;
			int tagIndex = 0;
			while (tagIndex <= lastTag)
			{
				string key = relation.attrs[tagIndex].Key;
				string value = relation.attrs[tagIndex].Value;
				this.writer.DBase.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)");
				this.writer.DBase.sqlTableSetField(3, "object_id", this.writer.dNbj, -1);
				this.writer.DBase.sqlTableSetField(3, "object_type", this.writer.YNb5, -1);
				this.writer.DBase.sqlTableSetField(3, "key", key, -1);
				this.writer.DBase.sqlTableSetField(3, "val", value, -1);
				this.writer.DBase.sqlTablePost(3);
				// NNbv is cleared at the start of each relation, so a relation with no type tag
				// stores an empty type.
				if (this.writer.YNb5 == 2 && key == "type")
				{
					this.writer.NNbv = value;
				}
				tagIndex++;
			}
			this.writer.DBase.sqlTableSetField(2, "type", this.writer.NNbv, -1);
			this.writer.DBase.sqlTablePost(2);
			this.relationCount++;
			this.ReportProgress();
		}
		/// <summary>
		/// Has an empty body, so extents are never written to the database.
		/// </summary>
		public void BNVE(LorlaRel.RENNORIX.DRAROVEL_Extent extent)
		{
		}
	}
}
