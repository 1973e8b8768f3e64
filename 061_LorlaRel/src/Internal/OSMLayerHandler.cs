/*
 * Turns parsed OSM nodes, ways and relations into shapes on a DRAROVEL_LayerOSM. Every node's
 * position goes into the layer's nodeStream, and ways later read their points back from it, so
 * nodes must arrive before the ways that use them. Each way stores a 9-byte record in wayStream:
 * the new shape's 8-byte uid followed by the sublayer index from partIndex. Relations use that
 * record to find the shapes of their member ways. They hide those shapes, merge their geometry
 * into one new shape and copy across member field values. Every call writes into the layer's
 * shared currentShape and then unlocks it.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class OSMLayerHandler : DRAROVEL_ObjectDisposable
	{
		internal void buildMultiPolygon(DRAROVEL_OSMRelation relation)
		{
			// Everything below writes fields and geometry into layer.currentShape, so the polygon
			// is started before any member is looked up.
			this.layer.StartPolygon(relation.id);
			TObjectList<object> arcs = new TObjectList<object>(false);
			TObjectList<object> polygons = new TObjectList<object>(false);
			// Both lists are freed in the finally block, whether or not the build succeeds.
			try
			{
				byte[] featureData = null;
				for (int i = 0; i <= relation.members.Count - 1; i++)
				{
					DRAROVEL_Shape shape = null;
					// GetFeature finds only way ids that AddWay recorded. Node members and ways
					// that were never loaded leave shape null and are skipped.
					if (this.layer.wayStream.GetFeature(relation.members[i].id, ref featureData))
					{
						// Reads the record AddWay wrote. Bytes 0 to 7 are the shape uid and byte 8
						// is the sublayer index: 0 for polygons and 1 for arcs. A polygon way with
						// uid 42 is fetched as layer[0].GetShape(42).
						long uid = BitConverter.ToInt64(featureData, 0);
						shape = (this.layer[featureData[8]] as DRAROVEL_LayerVector).GetShape(uid);
					}
					if (shape != null)
					{
						// The member is hidden because its geometry is merged into the relation
						// shape. Members that are neither polygons nor arcs are not merged, so the
						// else branch shows them again.
						shape.IsHidden = true;
						if (shape.ShapeType == DRAROVEL_ShapeType.Polygon)
						{
							polygons.Add(shape);
						}
						else if (shape.ShapeType == DRAROVEL_ShapeType.Arc)
						{
							arcs.Add(shape);
						}
						else
						{
							shape.IsHidden = false;
						}
						// Copies every field of the relation's layer except osm_id from the
						// member, but only when the member's layer has the field and the value is
						// neither empty nor null. Members are processed in order, so a later
						// member's value overwrites an earlier one. Fields are copied even from
						// members whose geometry is not merged.
						for (int j = 0; j <= this.layer.currentShape.Layer.Fields.Count - 1; j++)
						{
							DRAROVEL_FieldInfo fieldInfo = this.layer.currentShape.Layer.Fields[j];
							if (!(fieldInfo.Name == "osm_id"))
							{
								if (shape.Layer.FindField(fieldInfo.Name) > -1)
								{
									object fieldEx = shape.GetFieldEx(fieldInfo.Name);
									if (!LorlaRel.RTL.__Global.VarIsEmpty(fieldEx) && !LorlaRel.RTL.__Global.VarIsNull(fieldEx))
									{
										this.layer.currentShape.SetField(fieldInfo.Name, fieldEx);
									}
								}
							}
						}
					}
				}
				// Closed member polygons are appended unchanged, each as a further part of the
				// relation shape.
				if (polygons.Count > 0)
				{
					for (int k = 0; k <= polygons.Count - 1; k++)
					{
						this.layer.currentShape.AppendGeometry(polygons[k] as DRAROVEL_Shape);
					}
				}
				if (arcs.Count > 0)
				{
					// Open arcs such as outer and inner ring pieces are stitched into polygon
					// geometry. A null result appends nothing.
					DRAROVEL_Shape builtShape = DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(arcs, DRAROVEL_ShapeType.Polygon, 0.0, null, null, false, -1L, null, false);
					if (builtShape != null)
					{
						this.layer.currentShape.AppendGeometry(builtShape);
					}
					// The temporary built shape is released once it has been appended, and also
					// when it is null.
					object obj = builtShape;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					builtShape = (DRAROVEL_Shape)obj;
				}
			}
			finally
			{
				object obj = arcs;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				arcs = (TObjectList<object>)obj;
				obj = polygons;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				polygons = (TObjectList<object>)obj;
			}
		}

		internal void buildMultiLine(DRAROVEL_OSMRelation relation)
		{
			// Fields and geometry go to layer.currentShape, so the line is started first.
			this.layer.StartLine(relation.id);
			TObjectList<object> arcs = new TObjectList<object>(false);
			try
			{
				byte[] featureData = null;
				for (int i = 0; i <= relation.members.Count - 1; i++)
				{
					DRAROVEL_Shape shape = null;
					if (this.layer.wayStream.GetFeature(relation.members[i].id, ref featureData))
					{
						long uid = BitConverter.ToInt64(featureData, 0);
						shape = (this.layer[featureData[8]] as DRAROVEL_LayerVector).GetShape(uid);
					}
					if (shape != null)
					{
						// Only arc members are collected and hidden. Polygon members stay visible
						// and are not merged, but their fields are still copied below.
						if (shape.ShapeType == DRAROVEL_ShapeType.Arc)
						{
							arcs.Add(shape);
							shape.IsHidden = true;
						}
						for (int j = 0; j <= this.layer.currentShape.Layer.Fields.Count - 1; j++)
						{
							DRAROVEL_FieldInfo fieldInfo = this.layer.currentShape.Layer.Fields[j];
							if (!(fieldInfo.Name == "osm_id"))
							{
								if (shape.Layer.FindField(fieldInfo.Name) > -1)
								{
									object fieldEx = shape.GetFieldEx(fieldInfo.Name);
									if (!LorlaRel.RTL.__Global.VarIsEmpty(fieldEx) && !LorlaRel.RTL.__Global.VarIsNull(fieldEx))
									{
										this.layer.currentShape.SetField(fieldInfo.Name, fieldEx);
									}
								}
							}
						}
					}
				}
				if (arcs.Count > 0)
				{
					// Joins the collected arcs into one line geometry.
					DRAROVEL_Shape builtShape = DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(arcs, DRAROVEL_ShapeType.Arc, 0.0, null, null, false, -1L, null, false);
					if (builtShape != null)
					{
						this.layer.currentShape.AppendGeometry(builtShape);
					}
					object obj = builtShape;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					builtShape = (DRAROVEL_Shape)obj;
				}
			}
			finally
			{
				object obj = arcs;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				arcs = (TObjectList<object>)obj;
			}
		}

		protected internal override void doDestroy()
		{
			// ignoredTags was created in the constructor, so it is freed here before the base
			// destroy runs.
			object obj = this.ignoredTags;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			this.ignoredTags = (OsmTagFilter)obj;
			base.doDestroy();
		}

		public void AddNode(DRAROVEL_OSMNode node)
		{
			// nodeCount is bumped by nodes, ways and relations alike. Every 200th element of any
			// kind calls HourglassShake, for example the 200th and the 400th.
			this.layer.nodeCount += 1U;
			if (this.layer.nodeCount % 200U == 0U)
			{
				this.layer.HourglassShake();
			}
			// Every node's position is stored, tagged or not, so AddWay can resolve its refs
			// later.
			this.layer.nodeStream.AddFeature(node.id, node.ptg);
			// A point shape is created only when at least one tag key is not ignored. A node with
			// no tags, or only ignored ones, keeps just its stored position.
			if (this.layer.AdditionalNodes)
			{
				bool flag = false;
				for (int i = 0; i <= node.attrs.Count - 1; i++)
				{
					if (!this.ignoredTags.IsIgnored(node.attrs[i].Key))
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					this.layer.StartPoint(node.id);
					this.layer.currentShape.AddPoint(node.ptg);
					// Once the point exists, all of the node's tags are added, including the
					// ignored ones.
					for (int j = 0; j <= node.attrs.Count - 1; j++)
					{
						this.layer.AddShapeTag(node.attrs[j].Key, node.attrs[j].Value, this.layer.currentShape);
					}
					this.layer.currentShape.Unlock();
				}
			}
		}

		public void AddWay(DRAROVEL_OSMWay way)
		{
			this.layer.nodeCount += 1U;
			if (this.layer.nodeCount % 200U == 0U)
			{
				this.layer.HourglassShake();
			}
			// partIndex picks the target: 0 builds a polygon, 1 an arc. A way whose first and last refs
			// match starts as a polygon, then its tags may turn it back into an arc.
			this.layer.partIndex = 1;
			if (way.refs.Count > 0)
			{
				// With no refs, wayId and lastId keep the values the previous call left in them.
				this.layer.wayId = way.refs[0];
				this.layer.lastId = way.refs[way.refs.Count - 1];
			}
			if (this.layer.wayId == this.layer.lastId)
			{
				this.layer.partIndex = 0;
			}
			if (this.layer.partIndex == 0)
			{
				// Tags are checked only for closed ways, so area=yes on an open way still gives a
				// line. The last matching tag wins: barrier then area=yes gives a polygon, and
				// area=yes then barrier gives a line.
				for (int i = 0; i <= way.attrs.Count - 1; i++)
				{
					if (way.attrs[i].Key == "area" && way.attrs[i].Value == "yes")
					{
						this.layer.partIndex = 0;
					}
					else if (way.attrs[i].Key == "area" && way.attrs[i].Value == "no")
					{
						this.layer.partIndex = 1;
					}
					else if (way.attrs[i].Key == "junction" && way.attrs[i].Value == "roundabout")
					{
						this.layer.partIndex = 1;
					}
					else if (way.attrs[i].Key == "barrier")
					{
						this.layer.partIndex = 1;
					}
					else if (way.attrs[i].Key == "highway" && way.attrs[i].Value == "services")
					{
						this.layer.partIndex = 1;
					}
				}
			}
			// No value here is negative, so this return is reached only if partIndex is set lower
			// elsewhere.
			if (this.layer.partIndex <= -1)
			{
				return;
			}
			switch (this.layer.partIndex)
			{
			case 0:
				this.layer.StartPolygon(way.id);
				break;
			case 1:
				this.layer.StartLine(way.id);
				break;
			}
			// Builds the 9-byte record read by buildMultiPolygon and buildMultiLine. It holds the
			// uid bytes in BitConverter byte order at 0 to 7 and partIndex at 8. The uid is read
			// after Start, so it belongs to the new shape.
			byte[] array = null;
			Array.Resize<byte>(ref array, 9);
			Buffer.BlockCopy(BitConverter.GetBytes(this.layer.currentShape.Uid), 0, array, 0, 8);
			array[8] = (byte)this.layer.partIndex;
			this.layer.wayStream.AddFeature(way.id, array);
			for (int j = 0; j <= way.refs.Count - 1; j++)
			{
				// Refs whose node is not in nodeStream are skipped, so a shape can end up with
				// fewer points than the way has refs.
				if (this.layer.nodeStream.GetFeature2D(way.refs[j], ref this.layer.currentPoint))
				{
					this.layer.currentShape.AddPoint(this.layer.currentPoint);
				}
			}
			for (int k = 0; k <= way.attrs.Count - 1; k++)
			{
				this.layer.AddShapeTag(way.attrs[k].Key, way.attrs[k].Value, this.layer.currentShape);
			}
			this.layer.currentShape.Unlock();
		}

		public void AddRelation(DRAROVEL_OSMRelation relation)
		{
			this.layer.nodeCount += 1U;
			if (this.layer.nodeCount % 200U == 0U)
			{
				this.layer.HourglassShake();
			}
			bool flag = false;
			bool flag2 = false;
			// Only the type tag decides the build. A multipolygon tag wins over the line types if
			// both appear, and any other type returns without starting a shape.
			for (int i = 0; i <= relation.attrs.Count - 1; i++)
			{
				if (relation.attrs[i].Key == "type" && relation.attrs[i].Value == "multipolygon")
				{
					flag = true;
				}
				else if (relation.attrs[i].Key == "type" && relation.attrs[i].Value == "multilinestring")
				{
					flag2 = true;
				}
				else if (relation.attrs[i].Key == "type" && relation.attrs[i].Value == "route")
				{
					flag2 = true;
				}
				else if (relation.attrs[i].Key == "type" && relation.attrs[i].Value == "boundary")
				{
					flag2 = true;
				}
			}
			if (flag)
			{
				this.buildMultiPolygon(relation);
			}
			else
			{
				if (!flag2)
				{
					return;
				}
				this.buildMultiLine(relation);
			}
			// The relation's own tags are added after the member field values have been copied.
			for (int j = 0; j <= relation.attrs.Count - 1; j++)
			{
				this.layer.AddShapeTag(relation.attrs[j].Key, relation.attrs[j].Value, this.layer.currentShape);
			}
			this.layer.currentShape.Unlock();
		}

		public void SetExtent(DRAROVEL_Extent extent)
		{
			this.layer.Extent = extent;
		}

		public OSMLayerHandler(DRAROVEL_LayerOSM osmLayer)
		{
			this.layer = osmLayer;
			this.ignoredTags = new OsmTagFilter();
		}

		private DRAROVEL_LayerOSM layer;

		private OsmTagFilter ignoredTags;
	}
}
