/*
 * Builds and applies 4x4 transforms stored as double[4,4], treating points as row vectors, so
 * translation sits in row 3 and in Multiply(A, B) A acts first. Matrix is the transform the
 * TransformPoint methods apply. StackMatrix accumulates transforms set by SetTransform and
 * PushMatrix, and StackLevel counts pushes not yet popped. SetDirection rebuilds Matrix from a
 * direction and appends StackMatrix only while StackLevel is above zero.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
  internal class TransformMatrix3D {
    internal double[,] Matrix;
    internal double[,] StackMatrix;
    internal int StackLevel;

    internal double[,] IdentityMatrix() {
      double[,] matrix = new double[4, 4];
      int lastRow = 3;
      for (int row = 0; row <= lastRow; ++row) {
        int lastCol = 3;
        for (int col = 0; col <= lastCol; ++col)
          matrix[row, col] = row != col ? 0.0 : 1.0;
      }
      return matrix;
    }

    /// <summary>
    /// A zero-length vector is returned unchanged instead of being divided by zero; M of the result
    /// is always 0.
    /// </summary>
    internal DRAROVEL_Point3D Normalize(DRAROVEL_Point3D V) {
      double length = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(V.X) + LorlaRel.RTL.__Global.Sqr(V.Y) + LorlaRel.RTL.__Global.Sqr(V.Z));
      DRAROVEL_Point3D result = new DRAROVEL_Point3D();
      if (length != 0.0) {
        result.X = V.X / length;
        result.Y = V.Y / length;
        result.Z = V.Z / length;
      }
      else {
        result.X = V.X;
        result.Y = V.Y;
        result.Z = V.Z;
      }
      return result;
    }

    internal DRAROVEL_Point3D CrossProduct(DRAROVEL_Point3D V, DRAROVEL_Point3D W) {
      DRAROVEL_Point3D result = new DRAROVEL_Point3D();
      result.X = V.Y * W.Z - V.Z * W.Y;
      result.Y = V.Z * W.X - V.X * W.Z;
      result.Z = V.X * W.Y - V.Y * W.X;
      return result;
    }

    /// <summary>
    /// With row vectors this maps (x, y) to (x·cos + y·sin, −x·sin + y·cos), a clockwise turn by
    /// the given angle; z is left alone.
    /// </summary>
    internal double[,] RotationMatrix(double CosA, double SinA) {
      double[,] matrix = this.IdentityMatrix();
      matrix[0, 0] = CosA;
      matrix[0, 1] = -SinA;
      matrix[1, 0] = SinA;
      matrix[1, 1] = CosA;
      return matrix;
    }

    /// <summary>
    /// Row-by-column product; since v·(A·B) applies A first, argument order fixes the order of
    /// transforms.
    /// </summary>
    internal double[,] Multiply(double[,] A, double[,] B) {
      double[,] matrix = new double[4, 4];
      int lastRow = 3;
      for (int row = 0; row <= lastRow; ++row) {
        int lastCol = 3;
        for (int col = 0; col <= lastCol; ++col)
          matrix[row, col] = A[row, 0] * B[0, col] + A[row, 1] * B[1, col] + A[row, 2] * B[2, col] + A[row, 3] * B[3, col];
      }
      return matrix;
    }

    internal double[,] ScaleMatrix(DRAROVEL_Point3D Scale) {
      double[,] matrix = this.IdentityMatrix();
      matrix[0, 0] = Scale.X;
      matrix[1, 1] = Scale.Y;
      matrix[2, 2] = Scale.Z;
      return matrix;
    }

    internal double[,] TranslationMatrix(DRAROVEL_Point3D Move) {
      double[,] matrix = this.IdentityMatrix();
      matrix[3, 0] = Move.X;
      matrix[3, 1] = Move.Y;
      matrix[3, 2] = Move.Z;
      return matrix;
    }

    internal double[,] OriginMatrix(DRAROVEL_Point3D Origin) {
      double[,] matrix = this.IdentityMatrix();
      matrix[3, 0] = -Origin.X;
      matrix[3, 1] = -Origin.Y;
      matrix[3, 2] = -Origin.Z;
      return matrix;
    }

    /// <summary>
    /// Places the three axes as rows, so a row vector (x, y, z) maps to x·VX + y·VY + z·VZ.
    /// </summary>
    internal double[,] AxesMatrix(
      DRAROVEL_Point3D VX,
      DRAROVEL_Point3D VY,
      DRAROVEL_Point3D VZ)
    {
      double[,] matrix = this.IdentityMatrix();
      matrix[0, 0] = VX.X;
      matrix[1, 0] = VY.X;
      matrix[2, 0] = VZ.X;
      matrix[0, 1] = VX.Y;
      matrix[1, 1] = VY.Y;
      matrix[2, 1] = VZ.Y;
      matrix[0, 2] = VX.Z;
      matrix[1, 2] = VY.Z;
      matrix[2, 2] = VZ.Z;
      return matrix;
    }

    public TransformMatrix3D() {
      Matrix = IdentityMatrix();
      StackMatrix = IdentityMatrix();
      StackLevel = 0;
    }

    public void SetDirection(DRAROVEL_Point3D V) {
        DRAROVEL_Point3D axisX;
        DRAROVEL_Point3D axisY;
        this.Matrix = this.IdentityMatrix();
        DRAROVEL_Point3D axisZ = V;
        // The direction (0, 0, 1) keeps the identity. Any other direction gets a frame whose third
        // axis is V as given, without normalizing it.
        if ((axisZ.X != 0 || axisZ.Y != 0) || axisZ.Z != 1)
        {
            // When V lies within 1/64 of the z axis in both x and y, crossing it with the z axis
            // would give a near-zero vector, so the y axis serves as helper instead.
            if (LorlaRel.RTL.__Global.Abs(axisZ.X) < 1 / 64.0 && LorlaRel.RTL.__Global.Abs(axisZ.Y) < 1 / 64.0)
                axisX = this.Normalize(this.CrossProduct(LorlaRel.RENNORIX.__Global.GisPoint3D(0.0, 1.0, 0.0), axisZ));
            else
                axisX = this.Normalize(this.CrossProduct(LorlaRel.RENNORIX.__Global.GisPoint3D(0.0, 0.0, 1.0), axisZ));
            axisY = this.Normalize(this.CrossProduct(axisZ, axisX));
            this.Matrix = this.AxesMatrix(axisX, axisY, axisZ);
        }
        if (this.StackLevel <= 0)
            return;
        // The frame is applied first and the stacked transform after it.
        this.Matrix = this.Multiply(this.Matrix, this.StackMatrix);
    }

    public void SetTransform(
      DRAROVEL_Point3D AxisVector,
      DRAROVEL_Point3D RotateVector,
      double Angle,
      DRAROVEL_Point3D Translate) {
      // Starting from identity makes each call replace the stack transform rather than add to it;
      // StackLevel is not changed.
      this.StackMatrix = this.IdentityMatrix();
      DRAROVEL_Point3D axisX;
      if (LorlaRel.RTL.__Global.Abs(AxisVector.X) < 1 / 64.0 && LorlaRel.RTL.__Global.Abs(AxisVector.Y) < 1 / 64.0)
        axisX = this.Normalize(this.CrossProduct(LorlaRel.RENNORIX.__Global.GisPoint3D(0.0, 1.0, 0.0), AxisVector));
      else
        axisX = this.Normalize(this.CrossProduct(LorlaRel.RENNORIX.__Global.GisPoint3D(0.0, 0.0, 1.0), AxisVector));
      DRAROVEL_Point3D axisY = this.Normalize(this.CrossProduct(AxisVector, axisX));
      // A point is scaled by RotateVector's components, rotated in the xy plane, translated, then
      // mapped into the frame built around AxisVector.
      this.StackMatrix = this.Multiply(this.StackMatrix, this.ScaleMatrix(RotateVector));
      // Passing −Angle to the clockwise rotation gives a counterclockwise turn: for a quarter turn
      // the point (1, 0) goes to (0, 1).
      this.StackMatrix = this.Multiply(this.StackMatrix, this.RotationMatrix(LorlaRel.RTL.__Global.Cos(-Angle), LorlaRel.RTL.__Global.Sin(-Angle)));
      this.StackMatrix = this.Multiply(this.StackMatrix, this.TranslationMatrix(Translate));
      this.StackMatrix = this.Multiply(this.StackMatrix, this.AxesMatrix(axisX, axisY, AxisVector));
    }

    public void PushMatrix(DRAROVEL_Point3D V, double[,] A) {
      // A is applied after the current stack, and the shift by −V is put in front of both, so
      // points are first moved by −V.
      this.StackMatrix = this.Multiply(this.StackMatrix, A);
      ++this.StackLevel;
      double[,] origin = this.OriginMatrix(V);
      this.StackMatrix = this.Multiply(origin, this.StackMatrix);
    }

    public DRAROVEL_Point3D TransformPoint(DRAROVEL_Point V) {
      DRAROVEL_Point3D result;
      // The input is taken as (x, y, 0, 1), so only rows 0, 1 and 3 are used; M of the result is
      // 0.
      result.X = V.X * this.Matrix[0, 0] + V.Y * this.Matrix[1, 0] + this.Matrix[3, 0];
      result.Y = V.X * this.Matrix[0, 1] + V.Y * this.Matrix[1, 1] + this.Matrix[3, 1];
      result.Z = V.X * this.Matrix[0, 2] + V.Y * this.Matrix[1, 2] + this.Matrix[3, 2];
      result.M = 0.0;
      return result;
    }

    public DRAROVEL_Point3D TransformPoint3D(DRAROVEL_Point3D V) {
      DRAROVEL_Point3D result;
      // The input's M is ignored and treated as 1, and column 3 is skipped, which fits matrices
      // whose last column is (0, 0, 0, 1).
      result.X = V.X * this.Matrix[0, 0] + V.Y * this.Matrix[1, 0] + V.Z * this.Matrix[2, 0] + this.Matrix[3, 0];
      result.Y = V.X * this.Matrix[0, 1] + V.Y * this.Matrix[1, 1] + V.Z * this.Matrix[2, 1] + this.Matrix[3, 1];
      result.Z = V.X * this.Matrix[0, 2] + V.Y * this.Matrix[1, 2] + V.Z * this.Matrix[2, 2] + this.Matrix[3, 2];
      result.M = 0.0;
      return result;
    }

    public DRAROVEL_Point3D TransformHomogeneous(DRAROVEL_Point3D V) {
      DRAROVEL_Point3D result;
      result.X = V.X * this.Matrix[0, 0] + V.Y * this.Matrix[1, 0] + V.Z * this.Matrix[2, 0] + this.Matrix[3, 0];
      result.Y = V.X * this.Matrix[0, 1] + V.Y * this.Matrix[1, 1] + V.Z * this.Matrix[2, 1] + this.Matrix[3, 1];
      result.Z = V.X * this.Matrix[0, 2] + V.Y * this.Matrix[1, 2] + V.Z * this.Matrix[2, 2] + this.Matrix[3, 2];
      // The fourth coordinate is also computed into M, still taking the input's fourth coordinate
      // as 1.
      result.M = V.X * this.Matrix[0, 3] + V.Y * this.Matrix[1, 3] + V.Z * this.Matrix[2, 3] + this.Matrix[3, 3];
      return result;
    }

    public double[,] GetStackMatrix() {
      // Returns the stored array itself, not a copy, so writing into it changes the stack
      // transform.
      double[,] matrix = this.StackMatrix;
      return matrix;
    }

    /// <summary>
    /// A can be an array saved earlier from GetStackMatrix; Multiply always allocates a new array,
    /// so later pushes do not alter it. StackLevel never drops below zero.
    /// </summary>
    public void PopMatrix(double[,] A) {
      this.StackMatrix = A;
      if (this.StackLevel <= 0)
        return;
      --this.StackLevel;
    }
  }
}
