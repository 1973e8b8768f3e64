/*
 * Wraps an EarClippingTriangulator in a disposable object. The intended sequence is: add the
 * vertices of one polygon, call Execute, then read TrianglesCount and the GetTriangle* results,
 * and call Reset before starting the next polygon. Execute caches the triangle count and the
 * triangulator's idlePassCount, so both properties keep showing the last run until Reset or
 * another Execute.
 */
namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_Tessellation :
    DRAROVEL_BaseObjectDisposable
    {
        /// <summary>
        /// Created in the constructor and freed in doDestroy. Every call in the class forwards to
        /// it.
        /// </summary>
        internal object fTessellator;
        internal int fTrianglesCount;
        /// <summary>
        /// Copied from the triangulator's idlePassCount after each Execute and set to 0 by Reset.
        /// </summary>
        internal int fExecuteCode;

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            object get_val = fTessellator;
            LorlaRel.RTL.__Global.FreeObject(ref get_val);
            fTessellator = (object)get_val;

            base.doDestroy();
        }

    public DRAROVEL_Tessellation()
    :
        base()
    {
        global::Internal.cc6.VTki();

        fTessellator = new global::Internal.EarClippingTriangulator();
        // Calling Reset here starts a new instance with zero counts and a cleared triangulator.
        Reset();
    }

    /// <summary>
    /// Forwards the point's M value as the fifth coordinate.
    /// </summary>
    public void AddVertex(
        int _part,
        DRAROVEL_Point3D _ptg
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).AddVertex(_part, _ptg.X, _ptg.Y, _ptg.Z, _ptg.M);
    }

    public void AddVertex(
        int _part,
        double _x,
        double _y,
        double _z,
        double _m
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).AddVertex(_part, _x, _y, _z, _m);
    }

    /// <summary>
    /// The extra index goes to AddVertexWithIndex. GetTriangleUIds returns values of this kind.
    /// </summary>
    public void AddVertex(
        int _part,
        double _x,
        double _y,
        double _z,
        double _m,
        int _i
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).AddVertexWithIndex(_part, _x, _y, _z, _m, _i);
    }

    /// <summary>
    /// Adds a vertex together with a normal and texture coordinates, which GetTriangleTuv reads
    /// back.
    /// </summary>
    public void AddVertexTuv(
        int _part,
        double _x,
        double _y,
        double _z,
        double _m,
        float _nx,
        float _ny,
        float _nz,
        float _u,
        float _v
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).AddVertexTuv(_part, _x, _y, _z, _m,
                                    _nx, _ny, _nz, _u, _v);
    }

    public void AddVertexTuv(
        int _part,
        DRAROVEL_Point3D _ptg,
        DRAROVEL_SingleVector _normal,
        float _u,
        float _v
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).AddVertexTuv(_part, _ptg.X, _ptg.Y, _ptg.Z, _ptg.M,
                                    _normal.X, _normal.Y, _normal.Z, _u, _v);
    }

    /// <summary>
    /// Triangle corners come back as floats even though vertices are added as doubles. _idx should
    /// lie between 0 and TrianglesCount - 1.
    /// </summary>
    public void GetTriangle(
        int _idx,
        ref float _x1,
        ref float _y1,
        ref float _z1,
        ref float _x2,
        ref float _y2,
        ref float _z2,
        ref float _x3,
        ref float _y3,
        ref float _z3
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).GetTriangle(_idx,
                                 ref  _x1,
                                 ref  _y1,
                                 ref  _z1,
                                 ref  _x2,
                                 ref  _y2,
                                 ref  _z2,
                                 ref  _x3,
                                 ref  _y3,
                                 ref  _z3);
    }

    /// <summary>
    /// Fills the X, Y and Z fields of the three vectors in place.
    /// </summary>
    public void GetTriangle(
        int _idx,
        ref DRAROVEL_SingleVector _v1,
        ref DRAROVEL_SingleVector _v2,
        ref DRAROVEL_SingleVector _v3
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).GetTriangle(_idx,
                                 ref  _v1.X, ref _v1.Y, ref _v1.Z,
                                 ref  _v2.X, ref _v2.Y, ref _v2.Z,
                                 ref  _v3.X, ref _v3.Y, ref _v3.Z);
    }

    public void GetTriangleM(
        int _idx,
        ref float _m1,
        ref float _m2,
        ref float _m3
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).GetTriangleM(_idx, ref _m1, ref _m2, ref _m3);
    }

    public void GetTriangleTuv(
        int _idx,
        ref DRAROVEL_SingleVector _n1,
        ref DRAROVEL_SingleVector _n2,
        ref DRAROVEL_SingleVector _n3,
        ref float _t1x,
        ref float _t1y,
        ref float _t2x,
        ref float _t2y,
        ref float _t3x,
        ref float _t3y
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).GetTriangleTuv(_idx, ref _n1, ref _n2, ref _n3, ref _t1x,
                                         ref _t1y, ref _t2x, ref _t2y, ref _t3x,
                                         ref _t3y);
    }

    public void GetTriangleUIds(
        int _idx,
        ref int _p1,
        ref int _p2,
        ref int _p3
    )
    {
        (fTessellator as global::Internal.EarClippingTriangulator).GetTriangleUIds(_idx, ref _p1, ref _p2, ref _p3);
    }

    public void Reset()
    {
        (fTessellator as global::Internal.EarClippingTriangulator).Reset();
        // Clears the cached results along with the triangulator's vertices, so stale counts never
        // outlive the vertex data.
        fTrianglesCount = 0;
        fExecuteCode= 0;
    }

    public void Execute()
    {
        // The return value of Execute is the number of triangles that GetTriangle can index.
        fTrianglesCount = (fTessellator as global::Internal.EarClippingTriangulator).Execute();
        fExecuteCode = (fTessellator as global::Internal.EarClippingTriangulator).idlePassCount;
    }

    public int TrianglesCount
    {
        get
        {
            return fTrianglesCount;
        }
    }

    public int ExecuteCode
    {
        get
        {
            return fExecuteCode;
        }
    }

    }

}
