/*
 * Holds the 3D math for chart projection. Matrix4 is a 4x4 matrix applied to column vectors:
 * Vector4.Transform computes M·v and then divides by the resulting W. Translate, Scale and
 * RotateAxis each build an elementary matrix and multiply it onto the right of the current one. So
 * the transform added last is applied to a point first. DepthPoint holds a position with its
 * computed depth, screen coordinates and draw order. Its CompareTo orders points for sorting by
 * depth, farthest first.
 */
using System;
using System.Globalization;

// helper classes
internal class DepthPoint : IComparable
{
    /// <summary>
    /// Coordinates, depth and screen position are exposed through the properties below. ScreenX and
    /// ScreenY are backed by _zOrder and _zAverage, and DrawOrder by _id.
    /// </summary>
    private double _xVal;
    private double _yVal;
    private double _zVal;
    private double _aveDist;
    private int _id;
    private Single _zOrder;
    private Single _zAverage;
    internal int Rank;

    /// <summary>
    /// Sorting puts a larger Depth first, so points that are farther away come earlier. Equal
    /// depths fall back to the larger Rank first, and 0 is returned only when both match. Comparing
    /// with something that is not a DepthPoint fails at the cast.
    /// </summary>
    public int CompareTo(object obj)
    {
        DepthPoint other = (DepthPoint)obj;
        if (_aveDist > other._aveDist)
        {
            return -1;
        }
        else if (_aveDist < other._aveDist)
        {
            return 1;
        }
        else if (Rank > other.Rank)
        {
            return -1;
        }
        else if (Rank < other.Rank)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Copies only X, Y and Z; the vertex's W is dropped, so it should already be divided out.
    /// </summary>
    internal void CopyFrom(Vector4 vertex)
    {
        _xVal = vertex.X;
        _yVal = vertex.Y;
        _zVal = vertex.Z;
    }

    internal void SetPosition(float x, float y, float z)
    {
        _xVal = x;
        _yVal = y;
        _zVal = z;
    }

    internal void SetPosition(double x, double y, double z)
    {
        _xVal = x;
        _yVal = y;
        _zVal = z;
    }

    public DepthPoint(C1.Win.C1Chart3D.Chart3DPoint point)
    {
        _xVal = point.X;
        _yVal = point.Y;
        _zVal = point.Z;
    }

    public DepthPoint()
    {
    }

    public double X
    {
        get
        {
            return _xVal;
        }
        set
        {
            _xVal = value;
        }
    }

    public double Y
    {
        get
        {
            return _yVal;
        }
        set
        {
            _yVal = value;
        }
    }

    public double Z
    {
        get
        {
            return _zVal;
        }
        set
        {
            _zVal = value;
        }
    }
    /// <summary>
    /// Depth is the sort key used by CompareTo.
    /// </summary>
    internal double Depth
    {
        get
        {
            return _aveDist;
        }
        set
        {
            _aveDist = value;
        }
    }
    internal Single ScreenX
    {
        get
        {
            return _zOrder;
        }
        set
        {
            _zOrder = value;
        }
    }
    internal Single ScreenY
    {
        get
        {
            return _zAverage;
        }
        set
        {
            _zAverage = value;
        }
    }
    internal int DrawOrder
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }        
}

/// <summary>
/// A homogeneous point: X, Y and Z are the position, and W is the projective weight. W is 1 after
/// Transform and after the three-value constructors and setters.
/// </summary>
internal struct Vector4
{
    public double X;
    public double Y;
    public double Z;

    public double W;
    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", X, Y, Z);
    }

    public Vector4(Single _x, Single _y, Single _z, Single _w)
    {
        X = _x;
        Y = _y;
        Z = _z;
        W = _w;
    }

    /// <summary>
    /// Three-coordinate constructors and Set overloads force W to 1, so the point is affected by
    /// translation.
    /// </summary>
    public Vector4(Single _x, Single _y, Single _z)
    {
        X = _x;
        Y = _y;
        Z = _z;
        W = 1.0f;
    }

    public Vector4(double _x, double _y, double _z)
    {
        X = _x;
        Y = _y;
        Z = _z;
        W = 1.0f;
    }

    public Vector4(Vector4 a)
    {
        X = a.X;
        Y = a.Y;
        Z = a.Z;
        W = a.W;
    }

    public void Subtract(Vector4 v)
    {
        X -= v.X;
        Y -= v.Y;
        Z -= v.Z;
    }

    /// <summary>
    /// Indexer.
    /// </summary>
    public double this[int i]
    {
        // Maps 0 to 3 onto X, Y, Z and W; any other index throws in both the getter and the
        // setter.
        get
        {
            switch (i)
            {
                case 0:
                    return X;
                case 1:
                    return Y;
                case 2:
                    return Z;
                case 3:
                    return W;
                default:
                    throw new ArgumentOutOfRangeException(Localizer.GetString("c1Chart3dVector"));
            }
        }
        set
        {
            switch (i)
            {
                case 0:
                    X = value;
                    break;
                case 1:
                    Y = value;
                    break;
                case 2:
                    Z = value;
                    break;
                case 3:
                    W = value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(Localizer.GetString("c1Chart3dVector"));
            }
        }
    }

    public void Set(Single _x, Single _y, Single _z)
    {
        X = _x;
        Y = _y;
        Z = _z;
        W = 1.0;
    }

    public void Set(double _x, double _y, double _z)
    {
        X = _x;
        Y = _y;
        Z = _z;
        W = 1.0;
    }

    public void SetFrom(DepthPoint obj)
    {
        X = obj.X;
        Y = obj.Y;
        Z = obj.Z;
        W = 1.0;
    }

    /// <summary>
    /// Computes M·v with v as a column vector. For example, a matrix holding only Translate(2, 0,
    /// 0) moves (1, 1, 1) to (3, 1, 1).
    /// </summary>
    public void Transform(Matrix4 tm)
    {
        Double w = 1.0;
        Vector4 tPt = new Vector4();
        // When W is 1 the fourth column is added as is. This gives the same result as the general
        // branch below, which multiplies it by W.
        if (W == 1.0)
        {
            tPt.X =
                tm.Cells[0, 0] * X +
                tm.Cells[0, 1] * Y +
                tm.Cells[0, 2] * Z +
                tm.Cells[0, 3];

            tPt.Y =
                tm.Cells[1, 0] * X +
                tm.Cells[1, 1] * Y +
                tm.Cells[1, 2] * Z +
                tm.Cells[1, 3];

            tPt.Z =
                tm.Cells[2, 0] * X +
                tm.Cells[2, 1] * Y +
                tm.Cells[2, 2] * Z +
                tm.Cells[2, 3];

            tPt.W =
                tm.Cells[3, 0] * X +
                tm.Cells[3, 1] * Y +
                tm.Cells[3, 2] * Z +
                tm.Cells[3, 3];
        }
        else
        {
            tPt.X =
                tm.Cells[0, 0] * X +
                tm.Cells[0, 1] * Y +
                tm.Cells[0, 2] * Z +
                tm.Cells[0, 3] * W;

            tPt.Y =
                tm.Cells[1, 0] * X +
                tm.Cells[1, 1] * Y +
                tm.Cells[1, 2] * Z +
                tm.Cells[1, 3] * W;

            tPt.Z =
                tm.Cells[2, 0] * X +
                tm.Cells[2, 1] * Y +
                tm.Cells[2, 2] * Z +
                tm.Cells[2, 3] * W;

            tPt.W =
                tm.Cells[3, 0] * X +
                tm.Cells[3, 1] * Y +
                tm.Cells[3, 2] * Z +
                tm.Cells[3, 3] * W;
        }

        // w is the reciprocal of the transformed W, used for the perspective divide that follows.
        try
        {
            w = 1.0 / tPt.W;
        }
        catch (System.DivideByZeroException)
        {
        }

        // Dividing by the transformed W projects the point, and W is reset to 1 so the result can
        // be transformed again.
        X = tPt.X * w;
        Y = tPt.Y * w;
        Z = tPt.Z * w;
        W = 1.0;
    }

    /// <summary>
    /// Both distance methods ignore W; the squared form skips the square root, which is enough when
    /// only comparing distances.
    /// </summary>
    public double DistanceTo(Vector4 from)
    {
        double dx = X - from.X;
        double dy = Y - from.Y;
        double dz = Z - from.Z;

        return Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }
    public double DistanceSquaredTo(Vector4 from)
    {
        double dx = X - from.X;
        double dy = Y - from.Y;
        double dz = Z - from.Z;

        return dx * dx + dy * dy + dz * dz;
    }

    public double DistanceToPoint(DepthPoint from)
    {
        double dx = X - from.X;
        double dy = Y - from.Y;
        double dz = Z - from.Z;

        return Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }

    public void CopyFrom(Vector4 a)
    {
        X = a.X;
        Y = a.Y;
        Z = a.Z;
        W = a.W;
    }

    public double Length()
    {
        return Math.Sqrt(X * X + Y * Y + Z * Z);
    }

    /// <summary>
    /// The cosine of the angle between the two XYZ directions: 1 for the same direction, 0 for
    /// perpendicular, and -1 for opposite.
    /// </summary>
    public double CosineSimilarity(Vector4 b)
    {
        return (X * b.X + Y * b.Y + Z * b.Z) / (this.Length() * b.Length());
    }

}

/// <summary>
/// Combinations made with Multiply compose right to left. For example, after Translate then Scale,
/// a point is scaled first and then translated.
/// </summary>
internal class Matrix4
{
    /// <summary>
    /// Cells[row, column]; the fourth column holds translation and row 3 holds the perspective
    /// term.
    /// </summary>
    public double[,] Cells;

    /// <summary>
    /// A new matrix starts as the identity, so the elementary builders below only set the cells
    /// they change.
    /// </summary>
    public Matrix4()
    {
        Cells = new double[4, 4];
        Cells[0, 0] = 1.0;
        Cells[1, 1] = 1.0;
        Cells[2, 2] = 1.0;
        Cells[3, 3] = 1.0;
    }

    public Matrix4(Matrix4 iT)
    {
        Cells = new double[4, 4];
        Array.Copy(iT.Cells, Cells, 4 * 4);
    }

    public double this[int i, int j]
    {
        get
        {
            return Cells[i, j];
        }
        set
        {
            Cells[i, j] = value;
        }
    }

    public void Identity()
    {
        Cells[0, 0] = 1.0;
        Cells[1, 0] = 0.0;
        Cells[2, 0] = 0.0;
        Cells[3, 0] = 0.0;
        Cells[0, 1] = 0.0;
        Cells[1, 1] = 1.0;
        Cells[2, 1] = 0.0;
        Cells[3, 1] = 0.0;
        Cells[0, 2] = 0.0;
        Cells[1, 2] = 0.0;
        Cells[2, 2] = 1.0;
        Cells[3, 2] = 0.0;
        Cells[0, 3] = 0.0;
        Cells[1, 3] = 0.0;
        Cells[2, 3] = 0.0;
        Cells[3, 3] = 1.0;
    }

    /// <summary>
    /// rd is in radians, as Math.Sin and Math.Cos take. For example, π/2 about AxisZ maps (1, 0, 0)
    /// to (0, 1, 0). Any other axis value leaves rm as the identity, so the current matrix stays
    /// the same.
    /// </summary>
    public void RotateAxis(C1.Win.C1Chart3D.AxisTypeEnum axisId, double rd)
    {
        double sin_value = 0d, cos_value = 0d;
        Matrix4 rm = new Matrix4();
        sin_value = Math.Sin(rd);
        cos_value = Math.Cos(rd);

        switch (axisId) // build the appropriate matrix
        {
            case C1.Win.C1Chart3D.AxisTypeEnum.AxisX: // rotate around the x-axis
                {
                    rm.Cells[1, 1] = cos_value;
                    rm.Cells[1, 2] = -sin_value;
                    rm.Cells[2, 1] = sin_value;
                    rm.Cells[2, 2] = cos_value;
                    break;
                }
            case C1.Win.C1Chart3D.AxisTypeEnum.AxisY: // rotate around the y-axis
                {
                    rm.Cells[0, 0] = cos_value;
                    rm.Cells[0, 2] = sin_value;
                    rm.Cells[2, 0] = -sin_value;
                    rm.Cells[2, 2] = cos_value;
                    break;
                }
            case C1.Win.C1Chart3D.AxisTypeEnum.AxisZ: // rotate around the z-axis
                {
                    rm.Cells[0, 0] = cos_value;
                    rm.Cells[0, 1] = -sin_value;
                    rm.Cells[1, 0] = sin_value;
                    rm.Cells[1, 1] = cos_value;
                    break;
                }
        }

        // The rotation goes on the right, so it acts on points before the transforms already in
        // this matrix.
        Multiply(rm); // catenate this rotation matrix to the current transform

    }

    /// <summary>
    /// Translation goes in the fourth column, which moves a point only when its W is nonzero.
    /// </summary>
    public void Translate(Single dx, Single dy, Single dz)
    {
        Matrix4 tm = new Matrix4();

        tm.Cells[0, 3] = dx;
        tm.Cells[1, 3] = dy;
        tm.Cells[2, 3] = dz;
        Multiply(tm);
    }
    public void Translate(double dx, double dy, double dz)
    {
        Matrix4 tm = new Matrix4();

        tm.Cells[0, 3] = dx;
        tm.Cells[1, 3] = dy;
        tm.Cells[2, 3] = dz;
        Multiply(tm);
    }

    public void Scale(Single sx, Single sy, Single sz)
    {
        Matrix4 tm = new Matrix4();
        tm.Cells[0, 0] = sx;
        tm.Cells[1, 1] = sy;
        tm.Cells[2, 2] = sz;
        Multiply(tm);
    }

    public void Scale(double sx, double sy, double sz)
    {
        Matrix4 tm = new Matrix4();
        tm.Cells[0, 0] = sx;
        tm.Cells[1, 1] = sy;
        tm.Cells[2, 2] = sz;
        Multiply(tm);
    }

    /// <summary>
    /// Catenate this matrix to the current one.
    /// </summary>
    public void Multiply(Matrix4 rm)
    {
        // The product goes into a temporary array first, because writing into Cells while summing
        // would corrupt the rows still being read.
        double[,] t = new double[4, 4];
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                t[i, j] = Cells[i, 0] * rm.Cells[0, j] +
                    Cells[i, 1] * rm.Cells[1, j] +
                    Cells[i, 2] * rm.Cells[2, j] +
                    Cells[i, 3] * rm.Cells[3, j];
            }
        }

        System.Array.Copy(t, Cells, 4 * 4);
    }

    /// <summary>
    /// Sets the perspective term for display distance d.
    /// </summary>
    public void SetPerspective(double d)
    {
        // Sets one cell in place rather than multiplying. With the rest of row 3 as in the
        // identity, the transformed W becomes 1 − 0.5·z/d. So with d = 10 and z = 4, W is 0.8 and
        // X and Y grow by 1.25 after the divide in Vector4.Transform.
        Cells[3, 2] = -0.5 / d;
    }
}
