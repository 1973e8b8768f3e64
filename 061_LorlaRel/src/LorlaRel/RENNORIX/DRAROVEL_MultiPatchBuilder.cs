/*
 * Turns a shape made of point rings into a triangle mesh. BuildMesh creates a temporary
 * DRAROVEL_Tessellation and a MeshContext and hands them to buildFromShape. For each ring,
 * buildFromShape picks a coordinate plane to project onto and feeds the ring's points to the
 * tessellator in a fixed orientation. tessellateRing then maps each resulting triangle back to
 * world coordinates and appends its corners and normals to the T_MeshBuilder held in fMesh. After
 * every ring is processed, BuildFaces runs, and the Get* methods and counts read that builder's
 * point and face lists.
 */
using System;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_MultiPatchBuilder :
    DRAROVEL_BaseObjectDisposable
    {
        /// <summary>
        /// Holds the T_MeshBuilder that is created in the constructor. Every accessor casts it back
        /// with `as`.
        /// </summary>
        internal object fMesh;

        /// <summary>
        /// Reads numUnqPoints, the number of entries in unqPointList. GetVertex and GetVertexNormal
        /// index that list.
        /// </summary>
        internal int getVertexesCount(
            )
        {
            int result = (fMesh as T_MeshBuilder).numUnqPoints;

            return result;
        }

        internal int getFacesCount(
            )
        {
            int result = (fMesh as T_MeshBuilder).numFaces;

            return result;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // FreeObject takes its argument by ref, so the field goes through a local and whatever
            // FreeObject leaves there is written back to fMesh.
            object get_val = fMesh;
            LorlaRel.RTL.__Global.FreeObject(ref get_val);
            fMesh = (object)get_val;

            base.doDestroy();
        }

    public DRAROVEL_MultiPatchBuilder()
    :
        base()
    {
        global::Internal.cc6.VTki();

        fMesh = new T_MeshBuilder();
    }

    public void GetVertex(
        int _idx,
        ref DRAROVEL_SingleVector _v
    )
    {
        // _idx indexes unqPointList, so valid values run from 0 to VertexesCount - 1.
        _v = (fMesh as T_MeshBuilder).unqPointList[_idx].P;
    }

    public void GetVertexNormal(
        int _idx,
        ref DRAROVEL_SingleVector _n
    )
    {
        _n = (fMesh as T_MeshBuilder).unqPointList[_idx].N;
    }

    public void GetFace(
        int _idx,
        ref int _f1,
        ref int _f2,
        ref int _f3
    )
    {
        _f1 = (fMesh as T_MeshBuilder).faceList[_idx].I[0];
        _f2 = (fMesh as T_MeshBuilder).faceList[_idx].I[1];
        _f3 = (fMesh as T_MeshBuilder).faceList[_idx].I[2];
    }

    public void GetFaceNormal(
        int _idx,
        ref DRAROVEL_SingleVector _n
    )
    {
        _n = (fMesh as T_MeshBuilder).faceList[_idx].N;
    }

    public void BuildMesh(
        object _shape
    )
    {
        // The context is a struct and is passed by ref to every helper, so triMode, num_pts and
        // the resized pdata set in one step are seen by the next.
        MeshContext param = new MeshContext();
        param.ke = this;

        // A null shape returns before any tessellator is created, which leaves the mesh untouched.
        if (_shape == null)
            return;

        param.tri = new DRAROVEL_Tessellation();
        try
        {
            // A non-null object that is not a DRAROVEL_Shape throws here; the finally still frees the
            // tessellator.
            param.shp = (DRAROVEL_Shape)_shape;
            // An empty shape also returns early. The finally block still frees the tessellator.
            if (param.shp.IsEmpty)
                return;

            // buildFromShape only appends triangle corners to the builder. BuildFaces runs once
            // afterwards, over the corners of all rings together.
            buildFromShape(ref param);
            (fMesh as T_MeshBuilder).BuildFaces();
        }
        finally
        {
            object tmp__set_val = param.tri;
            LorlaRel.RTL.__Global.FreeObject(ref tmp__set_val);
            param.tri = (DRAROVEL_Tessellation)tmp__set_val;
        }

    }

    public int VertexesCount
    {
        get
        {
            return this.getVertexesCount();
        }
    }

    public int FacesCount
    {
        get
        {
            return this.getFacesCount();
        }
    }

    // feed the ring vertices to the tessellation
    internal static void addRingVertices(
        ref MeshContext _ctx,
        int _part,
        int idx_e,
        double winding
        )
    {
        int i ;

        // Points 0 through idx_e go in forward order when winding is negative and in reverse order
        // otherwise. This gives every ring the same orientation in the projected plane, whatever
        // its input order.
        if ( winding < 0 )
         {
            for( i = 0 ; i <= idx_e; i ++ )
            {
                switch( _ctx.triMode )
                {
                   case 0: _ctx.tri.AddVertex(_part,
                                            _ctx.pdata[i].X,
                                            _ctx.pdata[i].Y,
                                            _ctx.pdata[i].Z, 0);
                           break;
                  // Mode 1 sends (-X, Z, Y) and mode 2 sends (Y, Z, X). tessellateRing undoes each
                  // permutation when it reads triangles back.
                  case 1: _ctx.tri.AddVertex(_part,
                                            -_ctx.pdata[i].X,
                                            _ctx.pdata[i].Z,
                                            _ctx.pdata[i].Y, 0);
                           break;
                  case 2: _ctx.tri.AddVertex(_part,
                                            _ctx.pdata[i].Y,
                                            _ctx.pdata[i].Z,
                                            _ctx.pdata[i].X, 0);
                           break;
                }
            }
         }
         else
         {
            for( i = idx_e ; i >= 0; i -- )
            {
                switch( _ctx.triMode )
                {
                   case 0: _ctx.tri.AddVertex(_part,
                                             _ctx.pdata[i].X,
                                             _ctx.pdata[i].Y,
                                             _ctx.pdata[i].Z, 0);
                           break;
                  case 1: _ctx.tri.AddVertex(_part,
                                            -_ctx.pdata[i].X,
                                             _ctx.pdata[i].Z,
                                             _ctx.pdata[i].Y, 0);
                           break;
                  case 2: _ctx.tri.AddVertex(_part,
                                            _ctx.pdata[i].Y,
                                            _ctx.pdata[i].Z,
                                            _ctx.pdata[i].X, 0);
                           break;
                }
            }
         }

    }


    /// <summary>
    /// Computes one normal per corner, using that corner's rotation of the vertex order. _ctx is
    /// not read.
    /// </summary>
    internal static void computeNormals(ref MeshContext _ctx, DRAROVEL_SingleVector p1, DRAROVEL_SingleVector p2,
                      DRAROVEL_SingleVector p3, ref DRAROVEL_SingleVector n0, ref DRAROVEL_SingleVector n1,
                      ref DRAROVEL_SingleVector n2, bool _flip )
    {
          n0 = T_Vector3Utils.triangleNormal(p1, p2, p3);
          n1 = T_Vector3Utils.triangleNormal(p2, p3, p1);
          n2 = T_Vector3Utils.triangleNormal(p3, p1, p2);

          // _flip is true only for rings that were fed in their original order. Rings that were
          // fed reversed get all three normals negated.
          if(!_flip) {
              n0.X = -n0.X; n0.Y = -n0.Y; n0.Z = -n0.Z;
              n1.X = -n1.X; n1.Y = -n1.Y; n1.Z = -n1.Z;
              n2.X = -n2.X; n2.Y = -n2.Y; n2.Z = -n2.Z;
          }
    }


    internal static void tessellateRing( ref MeshContext _ctx, bool _flip )
    {
         DRAROVEL_SingleVector p1, p2, p3;
         DRAROVEL_SingleVector n1, n2, n3;
         int i ;

         p1 = new DRAROVEL_SingleVector();
         p2 = new DRAROVEL_SingleVector();
         p3 = new DRAROVEL_SingleVector();
         n1 = new DRAROVEL_SingleVector();
         n2 = new DRAROVEL_SingleVector();
         n3 = new DRAROVEL_SingleVector();

         // Execute triangulates every vertex added since the last Reset. A ring that produces no
         // triangles adds nothing to the mesh.
         _ctx.tri.Execute();

         if( _ctx.tri.TrianglesCount == 0 )
            return;

        (_ctx.ke.fMesh as T_MeshBuilder).Prepare(_ctx.tri.TrianglesCount);

        // GetTriangle writes into the fields in the same permuted order that addRingVertices used,
        // so p1..p3 come back in world axes.
        for( i = 0; i <= _ctx.tri.TrianglesCount - 1 ; i ++ )
        {
            switch( _ctx.triMode )
            {
               case 0: _ctx.tri.GetTriangle(i, ref p1.X, ref p1.Y, ref p1.Z,
                                            ref p2.X, ref p2.Y, ref p2.Z,
                                            ref p3.X, ref p3.Y, ref p3.Z );
                  break;
               case 1: _ctx.tri.GetTriangle(i, ref p1.X, ref p1.Z, ref p1.Y,
                                            ref p2.X, ref p2.Z, ref p2.Y,
                                            ref p3.X, ref p3.Z, ref p3.Y );
                  break;
               case 2: _ctx.tri.GetTriangle(i, ref p1.Y, ref p1.Z, ref p1.X,
                                            ref p2.Y, ref p2.Z, ref p2.X,
                                            ref p3.Y, ref p3.Z, ref p3.X );
                  break;
            }

            // Swapping Y and Z mirrors the ring, and negating X mirrors it again. Together they
            // keep handedness, and negating X here restores the world X.
            if( _ctx.triMode == 1 )
            {
                p1.X = -p1.X; p2.X = -p2.X; p3.X = -p3.X;
            }


            computeNormals( ref _ctx, p1, p2, p3, ref n1, ref n2, ref n3, _flip );
            (_ctx.ke.fMesh as T_MeshBuilder).AddVertex( p1, n1 );
            (_ctx.ke.fMesh as T_MeshBuilder).AddVertex( p2, n2 );
            (_ctx.ke.fMesh as T_MeshBuilder).AddVertex( p3, n3 );
        }
    }

    internal static bool isRingClosed(
        ref MeshContext _ctx,
        int _ksize
        )
    {
        // Closure is an exact floating-point comparison of the first and last points. With zero
        // points the ring counts as open, and with one point it counts as closed.
        if( ( _ctx.num_pts > 0 ) && ( _ksize <= _ctx.num_pts ) ) {
            if( ( _ctx.pdata[0].X==_ctx.pdata[_ksize-1].X ) &&
                ( _ctx.pdata[0].Y==_ctx.pdata[_ksize-1].Y ) &&
                ( _ctx.pdata[0].Z==_ctx.pdata[_ksize-1].Z ) ) {
                return true;
            } else
                return false;
        } else
            return false;
    }

    internal static void buildFromShape(
        ref MeshContext _ctx
        )
    {
        int iRing;
        int num_single_polygon;
        int iPoint;
        int idx_e;
        DRAROVEL_Point3D pLocalFirst,
                     pLocalN,
                     pLocalP0
        ;

        double j ,
               y1,
               y2,
               y3  ;
        DRAROVEL_PartType part_type;

        pLocalFirst = new DRAROVEL_Point3D();
        pLocalN = new DRAROVEL_Point3D();
        pLocalP0 = new DRAROVEL_Point3D();

        num_single_polygon = _ctx.shp.GetNumParts();

        // Each part is projected, fed to the tessellator and triangulated on its own. The
        // tessellator is reset after each part.
        for( iRing = 0; iRing <= num_single_polygon - 1; iRing ++ )
        {
           j =0;
           y2 =0;
           y1 =0;
           y3 =0;
           part_type = _ctx.shp.GetPartType(iRing);

           _ctx.num_pts = _ctx.shp.GetPartSize(iRing);
           // pdata is reused across parts. It is resized to this part's count and then fully
           // overwritten by the loop below.
           System.Array.Resize( ref _ctx.pdata, _ctx.num_pts );

           for( iPoint = 0; iPoint <= _ctx.num_pts - 1; iPoint ++ )
           {
                 pLocalN = _ctx.shp.GetPoint3D( iRing, iPoint );

                 if ( iPoint == 0) // first point
                 {
                     pLocalFirst = pLocalN;
                 }
                 else
                 {
                     // These are shoelace sums, giving twice the signed area in the XY (y2), XZ
                     // (y1) and YZ (y3) planes. For the closed square
                     // (0,0,0),(1,0,0),(1,1,0),(0,1,0),(0,0,0), y2 = 0+1+1+0 = 2 while y1 = y3 =
                     // 0.
                     y2 += pLocalP0.X * pLocalN.Y - pLocalN.X * pLocalP0.Y;
                     y1 += pLocalP0.X * pLocalN.Z - pLocalN.X * pLocalP0.Z;
                     y3 += pLocalP0.Y * pLocalN.Z - pLocalN.Y * pLocalP0.Z;
                 }
                 pLocalP0 = pLocalN;
                 _ctx.pdata[iPoint] = pLocalN;
           }

           // An open ring gets the edge from its last point back to the first. A closed ring
           // already contains that edge through its repeated point.
           if ( !isRingClosed( ref _ctx, _ctx.num_pts ) )
           {
                 y2 += pLocalN.X * pLocalFirst.Y - pLocalFirst.X * pLocalN.Y;
                 y1 += pLocalN.X * pLocalFirst.Z - pLocalFirst.X * pLocalN.Z;
                 y3 += pLocalN.Y * pLocalFirst.Z - pLocalFirst.Y * pLocalN.Z;
           }

           // A later plane replaces the current one only when its area is more than twice as
           // large. For y2=1 and y1=3, 1 < 1.5, so mode 1 is chosen with j = -3. j is always the
           // signed area in the chosen projection's first two coordinates.
           _ctx.triMode = 0;
           j = y2;
           if (LorlaRel.RTL.__Global.Abs(j) < 0.5 * LorlaRel.RTL.__Global.Abs(y1))
           {
               j = -y1;
               _ctx.triMode = 1;
           }
           if (LorlaRel.RTL.__Global.Abs(j) < 0.5 * LorlaRel.RTL.__Global.Abs(y3))
           {
               j = y3;
               _ctx.triMode = 2;
           }

           // idx_e drops the repeated closing point. For the five-point square above, idx_e = 3,
           // so four distinct corners are added.
           if ( isRingClosed( ref _ctx, _ctx.num_pts ) )
               idx_e = _ctx.num_pts-2;
           else
               idx_e = _ctx.num_pts-1;

           addRingVertices(ref _ctx, 0, idx_e, j) ; // modes: 0 = ccw of (x,y,z); 1 = ccw of (x,z,y); 2 = ccw of (y,z,x)

           // For the square, j = 2, so its points go in reversed (3,2,1,0) and _flip is false.
           tessellateRing( ref _ctx, ( j < 0  ) ); // triangle tessellation

           _ctx.tri.Reset();
        }
    }

    /// <summary>
    /// triMode is 0 for XY, 1 for XZ and 2 for YZ. ke is the builder that receives the triangles,
    /// and pdata holds the current part's points.
    /// </summary>
    internal struct MeshContext
    {
        public int triMode;
        public DRAROVEL_MultiPatchBuilder ke;
        public DRAROVEL_Tessellation tri;
        public int num_pts;
        public DRAROVEL_Point3D[] pdata;
        public DRAROVEL_Shape shp;
    }
}
}
