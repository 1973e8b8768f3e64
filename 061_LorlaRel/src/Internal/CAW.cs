/*
 * Turns a stream of parsed OSM nodes, ways and relations into shapes on one layer, writing each
 * new feature through the layer's qNbi. Nodes are first stored by id in the layer's YNbQ so that
 * ways can later turn their node refs into points. Each way then records in hNbe a 9-byte entry
 * holding the new shape's uid and a 0/1 kind byte, which the relation imports read back to find
 * member shapes. So nodes must arrive before the ways that use them, and ways before the relations
 * that use them. Every handler bumps a shared counter that calls HourglassShake every 200
 * elements.
 */
using System;
using System.Text;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Internal
{
	internal class CAW : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		private LorlaRel.RENNORIX.DRAROVEL_LayerOSM layer;
		/// <summary>
		/// Decides which node tag keys don't count when ONVM judges whether a node gets its own
		/// point feature; it is created in the constructor and freed in doDestroy.
		/// </summary>
		private OsmIgnoredTags ignoredTags;
		/// <summary>
		/// Builds one polygon feature for a multipolygon relation from the shapes that earlier ways
		/// produced. A member with no hNbe entry, such as a node, a relation or a way that was not
		/// imported, yields no shape and is skipped.
		/// </summary>
		internal void ImportMultipolygon(LorlaRel.RENNORIX.DRAROVEL_OSMRelation relation)
		{
			int memberIndex;
			int fieldIndex;
			LorlaRel.RENNORIX.DRAROVEL_Shape shape;
			LorlaRel.RENNORIX.DRAROVEL_Shape builtShape;
			byte[] featureData = null;
			// Calls uNgm with the relation id, as ONVs does for ways of kind 0; all later writes
			// go to qNbi and end with the Unlock in kNVH.
			this.layer.uNgm(relation.id);
			LorlaRel.RTL.TObjectList<System.Object> arcs = new LorlaRel.RTL.TObjectList<System.Object>(false);
			LorlaRel.RTL.TObjectList<System.Object> polygons = new LorlaRel.RTL.TObjectList<System.Object>(false);
			object freed;
			try
			{
				int lastMember = relation.members.Count - 1;
				memberIndex = 0;
				while (memberIndex <= lastMember)
				{
					shape = null;
					if (this.layer.hNbe.GetFeature(relation.members[memberIndex].id, ref featureData))
					{
						// ONVs wrote the shape uid into the entry's first 8 bytes and the kind (0
						// or 1) into byte 8, and that kind byte picks the layer to look the shape
						// up in.
						shape = (this.layer[featureData[8]] as LorlaRel.RENNORIX.DRAROVEL_LayerVector).GetShape(BitConverter.ToInt64(featureData, 0));
					}
					if (shape != null)
					{
						// Polygon and arc members are hidden so only the merged result shows; the
						// branch below makes any other shape type visible again.
						shape.IsHidden = true;
						if (shape.ShapeType != LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon)
						{
							if (shape.ShapeType != LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc)
							{
								shape.IsHidden = false;
							}
							else
							{
								arcs.Add(shape);
							}
						}
						else
						{
							polygons.Add(shape);
						}
						// Copies every field, except osm_id, that both the target and the member's
						// layer have. Empty or null values are skipped, so later members overwrite
						// earlier ones only with real values: if the first member has name "A" and
						// the second has null, the target keeps "A".
						int lastField = this.layer.qNbi.Layer.Fields.Count - 1;
						fieldIndex = 0;
						while (fieldIndex <= lastField)
						{
							LorlaRel.RENNORIX.DRAROVEL_FieldInfo field = this.layer.qNbi.Layer.Fields[fieldIndex];
							if (field.Name != "osm_id" && shape.Layer.FindField(field.Name) > -1)
							{
								Object fieldValue = shape.GetFieldEx(field.Name);
								if (!(LorlaRel.RTL.__Global.VarIsEmpty(fieldValue) ? true : LorlaRel.RTL.__Global.VarIsNull(fieldValue)))
								{
									this.layer.qNbi.SetField(field.Name, fieldValue);
								}
							}
							fieldIndex++;
						}
					}
					memberIndex++;
				}
				// Polygon members are appended as they are; only arcs need stitching.
				if (polygons.Count > 0)
				{
					int lastPolygon = polygons.Count - 1;
					memberIndex = 0;
					while (memberIndex <= lastPolygon)
					{
						this.layer.qNbi.AppendGeometry((LorlaRel.RENNORIX.DRAROVEL_Shape)polygons[memberIndex]);
						memberIndex++;
					}
				}
				if (arcs.Count > 0)
				{
					// The geometry factory stitches all collected arcs into a single polygon
					// shape; if it returns null, nothing is appended.
					builtShape = LorlaRel.RENNORIX.DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(arcs, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon, 0d, null, null, false, -1L, null, false);
					if (builtShape != null)
					{
						this.layer.qNbi.AppendGeometry(builtShape);
					}
					freed = builtShape;
					LorlaRel.RTL.__Global.FreeObject(ref freed);
				}
			}
			finally
			{
				// Runs even if a step above throws. This frees only the two list objects and does
				// not free the member shapes they hold.
				freed = arcs;
				LorlaRel.RTL.__Global.FreeObject(ref freed);
				freed = polygons;
				LorlaRel.RTL.__Global.FreeObject(ref freed);
			}
		}
		/// <summary>
		/// Uses the same member lookup and field copy as ImportMultipolygon, but collects and hides
		/// only arcs. Polygon and other members stay visible and add no geometry, though their
		/// fields are still copied. The arcs are joined into one Arc shape.
		/// </summary>
		internal void ImportMultiline(LorlaRel.RENNORIX.DRAROVEL_OSMRelation relation)
		{
			int memberIndex;
			int fieldIndex;
			LorlaRel.RENNORIX.DRAROVEL_Shape shape;
			LorlaRel.RENNORIX.DRAROVEL_Shape builtShape;
			byte[] featureData = null;
			// Calls ENgJ, the same call ONVs makes for ways of kind 1.
			this.layer.ENgJ(relation.id);
			LorlaRel.RTL.TObjectList<System.Object> arcs = new LorlaRel.RTL.TObjectList<System.Object>(false);
			object freed;
			try
			{
				int lastMember = relation.members.Count - 1;
				memberIndex = 0;
				while (memberIndex <= lastMember)
				{
					shape = null;
					if (this.layer.hNbe.GetFeature(relation.members[memberIndex].id, ref featureData))
					{
						shape = (this.layer[featureData[8]] as LorlaRel.RENNORIX.DRAROVEL_LayerVector).GetShape(BitConverter.ToInt64(featureData, 0));
					}
					if (shape != null)
					{
						if (shape.ShapeType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc)
						{
							arcs.Add(shape);
							shape.IsHidden = true;
						}
						int lastField = this.layer.qNbi.Layer.Fields.Count - 1;
						fieldIndex = 0;
						while (fieldIndex <= lastField)
						{
							LorlaRel.RENNORIX.DRAROVEL_FieldInfo field = this.layer.qNbi.Layer.Fields[fieldIndex];
							if (field.Name != "osm_id" && shape.Layer.FindField(field.Name) > -1)
							{
								Object fieldValue = shape.GetFieldEx(field.Name);
								if (!(LorlaRel.RTL.__Global.VarIsEmpty(fieldValue) ? true : LorlaRel.RTL.__Global.VarIsNull(fieldValue)))
								{
									this.layer.qNbi.SetField(field.Name, fieldValue);
								}
							}
							fieldIndex++;
						}
					}
					memberIndex++;
				}
				if (arcs.Count > 0)
				{
					builtShape = LorlaRel.RENNORIX.DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(arcs, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc, 0d, null, null, false, -1L, null, false);
					if (builtShape != null)
					{
						this.layer.qNbi.AppendGeometry(builtShape);
					}
					freed = builtShape;
					LorlaRel.RTL.__Global.FreeObject(ref freed);
				}
			}
			finally
			{
				freed = arcs;
				LorlaRel.RTL.__Global.FreeObject(ref freed);
			}
		}
		/// <summary>
		/// Frees only the ignored-tags helper before the base teardown; the layer passed to the
		/// constructor is not freed here.
		/// </summary>
		protected internal override void doDestroy()
		{
			object tags = this.ignoredTags;
			LorlaRel.RTL.__Global.FreeObject(ref tags);
			this.ignoredTags = (OsmIgnoredTags)tags;
			base.doDestroy();
		}
		/// <summary>
		/// Handles one node. Its point is always indexed by id for later way lookups. When
		/// AdditionalNodes is set, it is also written as a point feature, but only if at least one
		/// tag key is not matched by ignoredTags; a node with no tags, or only ignored ones, is
		/// stored for lookup only.
		/// </summary>
		public void ONVM(LorlaRel.RENNORIX.DRAROVEL_OSMNode node)
		{
			UInt32 counter = this.layer.zNgz + 1u;
			this.layer.zNgz = counter;
			if (counter % 200u == 0)
			{
				this.layer.HourglassShake();
			}
			this.layer.YNbQ.AddFeature(node.id, node.ptg);
			if (this.layer.AdditionalNodes)
			{
				bool hasTag = false;
				int lastAttr = node.attrs.Count - 1;
				int attrIndex = 0;
				// The index advances only past ignored keys, and the loop stops at the first key
				// that is not ignored.
				while (attrIndex <= lastAttr)
				{
					if (this.ignoredTags.ANbl(node.attrs[attrIndex].Key))
					{
						attrIndex++;
					}
					else
					{
						hasTag = true;
						break;
					}
				}
				if (hasTag)
				{
					this.layer.dNgB(node.id);
					this.layer.qNbi.AddPoint(node.ptg);
					int lastTag = node.attrs.Count - 1;
					int tagIndex = 0;
					while (tagIndex <= lastTag)
					{
						// Every tag is written through yNgZ, ignored keys included.
						this.layer.yNgZ(node.attrs[tagIndex].Key, node.attrs[tagIndex].Value, this.layer.qNbi);
						tagIndex++;
					}
					this.layer.qNbi.Unlock();
				}
			}
		}
		/// <summary>
		/// Handles one way. It decides whether the way is a line (VNbb 1) or an area (VNbb 0),
		/// starts a feature of that kind, records the kind and new uid for relations, and adds a
		/// point for each ref found in YNbQ.
		/// </summary>
		public void ONVs(LorlaRel.RENNORIX.DRAROVEL_OSMWay way)
		{
			int refIndex;
			byte[] featureData = null;
			UInt32 counter = this.layer.zNgz + 1u;
			this.layer.zNgz = counter;
			if (counter % 200u == 0)
			{
				this.layer.HourglassShake();
			}
			this.layer.VNbb = 1;
			if (way.refs.Count > 0)
			{
				this.layer.BNbA = way.refs[0];
				this.layer.UNbg = way.refs[way.refs.Count - 1];
			}
			// A way whose first and last refs match is closed and starts as an area.
			if (this.layer.BNbA == this.layer.UNbg)
			{
				this.layer.VNbb = 0;
			}
			if (this.layer.VNbb == 0)
			{
				// Only closed ways are checked for tags that override the default. Tags are read
				// in order and the last match wins: area=yes followed by barrier=wall ends as 1,
				// while the reverse order ends as 0.
				int lastAttr = way.attrs.Count - 1;
				int attrIndex = 0;
				while (attrIndex <= lastAttr)
				{
					if (way.attrs[attrIndex].Key == "area" && way.attrs[attrIndex].Value == "yes")
					{
						this.layer.VNbb = 0;
					}
					else if (way.attrs[attrIndex].Key == "area" && way.attrs[attrIndex].Value == "no")
					{
						this.layer.VNbb = 1;
					}
					else if (way.attrs[attrIndex].Key == "junction" && way.attrs[attrIndex].Value == "roundabout")
					{
						this.layer.VNbb = 1;
					}
					else if (way.attrs[attrIndex].Key == "barrier")
					{
						this.layer.VNbb = 1;
					}
					else if (way.attrs[attrIndex].Key == "highway" && way.attrs[attrIndex].Value == "services")
					{
						this.layer.VNbb = 1;
					}
					attrIndex++;
				}
			}
			if (this.layer.VNbb > -1)
			{
				int kind = this.layer.VNbb;
				if (kind == 1)
				{
					this.layer.ENgJ(way.id);
				}
				else if (kind == 0)
				{
					this.layer.uNgm(way.id);
				}
				// Builds the 9-byte entry that the relation imports decode: bytes 0–7 hold qNbi's
				// Uid after the ENgJ or uNgm call, and byte 8 holds the kind.
				Array.Resize<byte>(ref featureData, 9);
				Buffer.BlockCopy(BitConverter.GetBytes(this.layer.qNbi.Uid), 0, featureData, 0, 8);
				featureData[8] = (byte)this.layer.VNbb;
				this.layer.hNbe.AddFeature(way.id, featureData);
				int lastRef = way.refs.Count - 1;
				refIndex = 0;
				while (refIndex <= lastRef)
				{
					// Refs whose node ONVM never indexed are skipped, so the shape can have fewer
					// points than the way has refs.
					if (this.layer.YNbQ.GetFeature2D(way.refs[refIndex], ref this.layer.nNbt))
					{
						this.layer.qNbi.AddPoint(this.layer.nNbt);
					}
					refIndex++;
				}
				int lastTag = way.attrs.Count - 1;
				int tagIndex = 0;
				while (tagIndex <= lastTag)
				{
					this.layer.yNgZ(way.attrs[tagIndex].Key, way.attrs[tagIndex].Value, this.layer.qNbi);
					tagIndex++;
				}
				this.layer.qNbi.Unlock();
			}
		}
		/// <summary>
		/// Dispatches one relation by its type tag. Multipolygon goes to ImportMultipolygon, while
		/// multilinestring, route and boundary go to ImportMultiline; if both kinds of tag appear,
		/// multipolygon wins. Any other relation returns early and writes nothing, though it still
		/// counts toward the hourglass counter.
		/// </summary>
		public void kNVH(LorlaRel.RENNORIX.DRAROVEL_OSMRelation relation)
		{
			UInt32 counter = this.layer.zNgz + 1u;
			this.layer.zNgz = counter;
			if (counter % 200u == 0)
			{
				this.layer.HourglassShake();
			}
			bool isMultipolygon = false;
			bool isMultiline = false;
			int lastAttr = relation.attrs.Count - 1;
			int attrIndex = 0;
			while (attrIndex <= lastAttr)
			{
				if (relation.attrs[attrIndex].Key == "type" && relation.attrs[attrIndex].Value == "multipolygon")
				{
					isMultipolygon = true;
				}
				else if (relation.attrs[attrIndex].Key == "type" && relation.attrs[attrIndex].Value == "multilinestring")
				{
					isMultiline = true;
				}
				else if (relation.attrs[attrIndex].Key == "type" && relation.attrs[attrIndex].Value == "route")
				{
					isMultiline = true;
				}
				else if (relation.attrs[attrIndex].Key == "type" && relation.attrs[attrIndex].Value == "boundary")
				{
					isMultiline = true;
				}
				attrIndex++;
			}
			if (isMultipolygon)
			{
				this.ImportMultipolygon(relation);
			}
			else if (isMultiline)
			{
				this.ImportMultiline(relation);
			}
			else
			{
				return;
			}
			// The relation's own tags are written through yNgZ after the members' fields have been
			// copied.
			int lastTag = relation.attrs.Count - 1;
			int tagIndex = 0;
			while (tagIndex <= lastTag)
			{
				this.layer.yNgZ(relation.attrs[tagIndex].Key, relation.attrs[tagIndex].Value, this.layer.qNbi);
				tagIndex++;
			}
			this.layer.qNbi.Unlock();
		}
		/// <summary>
		/// Only stores the given extent on the layer.
		/// </summary>
		public void cNVp(LorlaRel.RENNORIX.DRAROVEL_Extent extent)
		{
			this.layer.Extent = extent;
		}
		public CAW(LorlaRel.RENNORIX.DRAROVEL_LayerOSM layer)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			this.layer = layer;
			this.ignoredTags = new OsmIgnoredTags();
		}
	}
}
