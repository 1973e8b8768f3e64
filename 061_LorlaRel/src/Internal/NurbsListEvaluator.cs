/*
 * Evaluates points on a rational B-spline curve whose control points, knots and weights arrive as
 * TList instances, by the same steps as the array-based evaluator. Prepare validates the degree
 * and fills in default weights and knots. PointAt then maps t into the knot domain, locates the
 * span and runs de Boor's algorithm in homogeneous coordinates. Unlike the array version, it
 * stores the points argument as given rather than copying its elements, and PointAt reads its
 * Count on every call.
 */
namespace Internal
{
    using System;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    internal class NurbsListEvaluator
    {
        internal int Degree;
        internal TList<DRAROVEL_Point3D> ControlPoints;
        internal double[] Weights;
        internal double[] Knots;
        internal int[] KnotRange;

        public bool Prepare(int degree, TList<DRAROVEL_Point3D> points, TList<double> knots, TList<double> weights)
        {
            int index;
            int last;
            bool result = false;
            // Count is read before the degree checks, so a points list is required.
            int count = points.Count;
            if (degree < 1)
            {
                return result;
            }
            // At least Degree + 1 control points are needed; a failed check returns false before
            // any field is written.
            if (degree > (count - 1))
            {
                return result;
            }
            this.ControlPoints = points;
            this.Degree = degree;
            Array.Resize<double>(ref this.Weights, count);
            // A null or empty weights list means all weights are 1; otherwise it must hold at
            // least count entries.
            if ((weights != null) ? (weights.Count == 0) : true)
            {
                last = count - 1;
                for (index = 0; index <= last; index = index + 1)
                {
                    this.Weights[index] = 1.0;
                }
            }
            else
            {
                last = count - 1;
                for (index = 0; index <= last; index = index + 1)
                {
                    this.Weights[index] = weights[index];
                }
            }
            if ((knots != null) ? (knots.Count == 0) : true)
            {
                Array.Resize<double>(ref this.Knots, (count + this.Degree) + 1);
                last = count + this.Degree;
                for (index = 0; index <= last; index = index + 1)
                {
                    this.Knots[index] = index;
                }
            }
            else
            {
                Array.Resize<double>(ref this.Knots, (count + this.Degree) + 1);
                // A knot list whose length differs from count + Degree + 1 is replaced by
                // generated values. From index Degree + 1 they start at 1 and rise after each
                // index divisible by Degree, and lower indices keep what Array.Resize leaves,
                // zeros on a new array. Degree 3 with four points gives 0, 0, 0, 0, 1, 1, 1, 2.
                if (knots.Count != ((count + this.Degree) + 1))
                {
                    int value = 1;
                    last = count + this.Degree;
                    for (index = this.Degree + 1; index <= last; index = index + 1)
                    {
                        this.Knots[index] = value;
                        if ((index % this.Degree) == 0)
                        {
                            value++;
                        }
                    }
                }
                else
                {
                    last = knots.Count - 1;
                    for (index = 0; index <= last; index = index + 1)
                    {
                        this.Knots[index] = knots[index];
                    }
                }
            }
            Array.Resize<int>(ref this.KnotRange, 2);
            this.KnotRange[0] = this.Degree;
            int knotCount;
            if (this.Knots != null)
            {
                knotCount = this.Knots.Length;
            }
            else
            {
                knotCount = 0;
            }
            // Four points at degree 3 give eight knots and KnotRange [3, 4].
            this.KnotRange[1] = (knotCount - 1) - this.Degree;
            result = true;
            return result;
        }

        public DRAROVEL_Point3D PointAt(double t)
        {
            DRAROVEL_Point3D[] points = null;
            double first = this.Knots[this.KnotRange[0]];
            double last = this.Knots[this.KnotRange[1]];
            // With those generated knots, first and last are Knots[3] = 0 and Knots[4] = 1, so u
            // equals t. The span search never runs, because KnotRange[0] is not below KnotRange[1]
            // - 1, which leaves span at 3.
            double u = ((t * (last - first)) + first);
            int span = this.KnotRange[0];
            while (span < this.KnotRange[1] - 1)
            {
                if ((u >= this.Knots[span]) && (u <= this.Knots[span + 1]))
                {
                    break;
                }
                span = span + 1;
            }
            int count = this.ControlPoints.Count;
            Array.Resize<DRAROVEL_Point3D>(ref points, count);
            for (int i = 0; i <= count - 1; i = i + 1)
            {
                points[i].X = this.ControlPoints[i].X * this.Weights[i];
                points[i].Y = this.ControlPoints[i].Y * this.Weights[i];
                points[i].Z = this.ControlPoints[i].Z * this.Weights[i];
                points[i].M = this.Weights[i];
            }
            int levels = this.Degree + 1;
            for (int level = 1; level <= levels; level = level + 1)
            {
                // Each level blends a shrinking run of points ending at span, going downward so
                // points[index - 1] is read before it is overwritten.
                for (int index = span; index > ((span - this.Degree) - 1) + level; index = index - 1)
                {
                    double alpha = (u - this.Knots[index]) / (this.Knots[index + this.Degree + 1 - level] - this.Knots[index]);
                    points[index].X = ((1.0 - alpha) * points[index - 1].X) + (alpha * points[index].X);
                    points[index].Y = ((1.0 - alpha) * points[index - 1].Y) + (alpha * points[index].Y);
                    points[index].Z = ((1.0 - alpha) * points[index - 1].Z) + (alpha * points[index].Z);
                    points[index].M = ((1.0 - alpha) * points[index - 1].M) + (alpha * points[index].M);
                }
            }
            DRAROVEL_Point3D result;
            // Dividing by the blended weight returns the point to ordinary coordinates.
            result.X = points[span].X / points[span].M;
            result.Y = points[span].Y / points[span].M;
            result.Z = points[span].Z / points[span].M;
            result.M = 0.0;
            return result;
        }
    }
}
