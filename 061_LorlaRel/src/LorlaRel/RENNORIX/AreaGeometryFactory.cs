/*
 * Builds a polygon geometry for an area feature by walking the edges around its face. The
 * feature's fac_id selects a row in the fac table, and that row's ring_ptr picks a rng row that
 * gives the starting edge. Edges are then read from edg one at a time, and each edge's direction
 * and successor depend on which side of it the face lies. The collected points form one closed
 * ring, which is stored as the feature's only part with shape type Polygon.
 */
using System;

namespace LorlaRel.RENNORIX 
{
  /*
  * Area geometry factory.
  */
  internal class AreaGeometryFactory
    : VPFGeometryFactory
  {
    /// <summary>
    /// Invoked when shape or geometry is required.
    /// </summary>
    /// <param name="_featureType">
    /// feature type
    /// </param>
    /// <param name="_values">
    /// Feature in which shape must be stored
    /// </param>
    public override void CreateGeometry(VPFFeatureType _featureType, SimpleFeature _values)
    {
      int id = -1;
      int x = 0;
      int d = -1;
      // Node that the next edge must start from to continue the ring; it stays -1 until some edge
      // sets it.
      int nexte = -1;
      bool rev;
      int tf, tf2;
      int tt, tt2;
      int start_edge;
      int retId;
      int inc, l;
      DRAROVEL_Point3DList parts = null;
      DRAROVEL_Point3DList coords;
      DRAROVEL_Point3D p = default(DRAROVEL_Point3D);
      // Last point added to the ring; it starts as the zero point, which turns off the duplicate
      // check until a point has been added.
      DRAROVEL_Point3D op = __Global.GisPoint3D(0, 0, 0, 0);
      // Stays null when the face row is missing or its id differs from fac_id, so null geometry is
      // stored in that case.
      DRAROVEL_Point3DList[] partsa = null;

      rev = false;
      id = (int)_values.GetValue("fac_id").AsInteger;
      string dir = _featureType.FeatureClass.DirectoryName;
      string pdir = dir;
      // When the class directory has no fac table, all three tables are read from the tile
      // subdirectory mapped from the feature's tile_id.
      if (!LorlaRel.RTL.__Global.FileExists(__Global.GetPathDirSep(pdir) + "fac"))
      {
        string tileId = (_values.GetValue("tile_id").AsString);
        pdir = __Global.GetPathDirSep(pdir) + LorlaRel.RTL.__Global.Trim(_featureType.FeatureClass.Coverage.VLibrary.get_TileMap(tileId));
      }
      string fname = __Global.GetPathDirSep(pdir) + "edg";
      VPFFile lf = _featureType.FeatureClass.FileStore.GetFile(fname);
      string fname2 = __Global.GetPathDirSep(pdir) + "fac";
      VPFFile lf2 = _featureType.FeatureClass.FileStore.GetFile(fname2);
      lf2.Reset();
      fname2 = __Global.GetPathDirSep(pdir) + "rng";
      VPFFile lf3 = _featureType.FeatureClass.FileStore.GetFile(fname2);
      lf3.Reset();

      // Positions by fac_id; the row read there is used only if its own id field matches.
      lf2.SetPosition(id);
      SimpleFeature lrow2 = lf2.ReadFeature();
      if (lrow2 != null)
      {
        int fid;
        if ((fid = (int)lrow2.GetValue("id").AsInteger) == id)
        {
          parts = new DRAROVEL_Point3DList();
          // Only the ring named by ring_ptr is traced.
          int rid = (int)lrow2.GetValue("ring_ptr").AsInteger;
          SimpleFeature lrow3 = lf3.GetRowFromId("id", rid);
          try
          {
            start_edge = (int)lrow3.GetValue("start_edge").AsInteger;
          }
          finally
          {
            // The ring row is released once start_edge is read, even if the read throws.
            object _dummy = lrow3; LorlaRel.RTL.__Global.FreeObject(ref _dummy); lrow3 = (SimpleFeature)_dummy;
          }
          d = start_edge;
          // The walk ends when the next edge id is zero or less, or when it returns to start_edge.
          while (d > 0)
          {
            SimpleFeature lrow = lf.GetRowFromId("id", d);
            try
            {
              tf = (int)lrow.GetValue("left_face").AsTripletId.GetId();
              tf2 = (int)lrow.GetValue("right_face").AsTripletId.GetId();
              tt = (int)lrow.GetValue("start_node").AsInteger;
              tt2 = (int)lrow.GetValue("end_node").AsInteger;

              int e1 = (int)lrow.GetValue("left_edge").AsTripletId.GetId();
              int e2 = (int)lrow.GetValue("right_edge").AsTripletId.GetId();

              // An edge with the face on both sides adds no points; it only updates the direction
              // and the next node.
              bool isLoop = true;
              if (((fid == tf) && (fid == tf2)))
              {
                isLoop = false;
                if ((nexte == tt))
                {
                  rev = false;
                  nexte = tt2;
                }
                else if ((nexte == tt2))
                {
                  rev = true;
                  nexte = tt;
                }
                else if (nexte == -1)
                {
                  // On the first edge of the walk, the start nodes of the left and right successor
                  // edges decide the direction; if neither matches this edge's end node, rev and
                  // nexte stay unchanged.
                  SimpleFeature lrow1 = lf.GetRowFromId("id", e1);
                  int st = (int)lrow1.GetValue("start_node").AsInteger;
                  object _dummy = lrow1; LorlaRel.RTL.__Global.FreeObject(ref _dummy); lrow1 = (SimpleFeature)_dummy;
                  lrow1 = lf.GetRowFromId("id", e2);
                  int en = (int)lrow1.GetValue("start_node").AsInteger;
                  _dummy = lrow1; LorlaRel.RTL.__Global.FreeObject(ref _dummy); lrow1 = (SimpleFeature)_dummy;
                  if ((st == tt2))
                  {
                    rev = true;
                    nexte = tt;
                  }
                  else if ((en == tt2))
                  {
                    rev = false;
                    nexte = tt2;
                  }
                }

              }
              else if ((fid == tf2))
              {
                // Face on the right: the edge is walked from start to end. If the face is on
                // neither side, rev and nexte keep the previous edge's values.
                rev = false;
                nexte = tt2;
              }
              else if ((fid == tf))
              {
                rev = true;
                nexte = tt;
              }

              coords = (DRAROVEL_Point3DList)lrow.GetValue("coordinates").AsGeometry;
              if (isLoop)
              {
                if (rev)
                {
                  inc = 0;
                  l = coords.Count - 1;
                  unchecked { for (x = l; x >= inc; x--)
                    {
                      p = coords[x];
                      // Note - reverse loops stil contain all points from loop!
                      // We need to skip duplicates
                      if (!__Global.GisIsSamePoint3D(op, __Global.GisPoint3D(0, 0, 0, 0)) && __Global.GisIsSamePoint3D(p, op))
                        continue;
                      // Edges share endpoints; with rev, coordinates [A,B,C] and op=C, the loop
                      // skips C and adds B, then A.
                      parts.Add(p);
                      op = p;
                    }
                  }
                }
                else
                {
                  inc = coords.Count - 1;
                  l = 0;
                  unchecked { for (x = l; x <= inc; x++)
                    {
                      p = coords[x];
                      // Note - reverse loops stil contain all points from loop!
                      // We need to skip duplicates
                      if (!__Global.GisIsSamePoint3D(op, __Global.GisPoint3D(0, 0, 0, 0)) && __Global.GisIsSamePoint3D(p, op))
                        continue;
                      parts.Add(p);
                      op = p;
                    }
                  }
                }
              }
              else if (rev)
                p = coords[0];
              else
                p = coords[coords.Count - 1];
              // Following a reversed edge continues through its left_edge; otherwise it continues
              // through its right_edge.
              if (rev)
                retId = (int)e1;
              else
                retId = (int)e2;
              if (retId == start_edge)
                d = 0;
              else
                d = retId;
            }
            finally
            {
              object _dummy = lrow; LorlaRel.RTL.__Global.FreeObject(ref _dummy); lrow = (SimpleFeature)_dummy;
            }
          }
          // only if looop not empty

          if ((parts.Count > 0) && (!(__Global.GisIsSamePoint3D(p, parts[0]))))
            parts.Add(parts[0]);
          // The ring is closed first when the last point seen differs from the first; for parts
          // [A,B,C] with p=C, A is appended. partsa then grows by one slot that takes the ring.
          inc = partsa != null ? partsa.Length : 0;
          l = inc + 1;
          System.Array.Resize<DRAROVEL_Point3DList>(ref partsa, l);
          partsa[inc] = parts;
        }
        // The face row is released only on the path where it was read successfully.
        object _dummyRow = lrow2; LorlaRel.RTL.__Global.FreeObject(ref _dummyRow); lrow2 = (SimpleFeature)_dummyRow;
      }
      // Shape type is set to Polygon even when partsa is null.
      _values.SetGeometry(partsa);
      _values.SetShapeType(DRAROVEL_ShapeType.Polygon);
    }
  }
}
