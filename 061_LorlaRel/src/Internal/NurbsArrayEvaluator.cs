/*
 * Evaluates points on a rational B-spline curve whose control points, weights and knots are held
 * in arrays. Prepare must succeed before PointAt is called. It checks the degree, copies the
 * control points, supplies unit weights or uniform knots when none are given, and records the knot
 * indices that bound the parameter domain. PointAt maps a normalized parameter into that domain,
 * finds the knot span, and runs de Boor's algorithm on weighted homogeneous points before dividing
 * by the blended weight.
 */
namespace Internal
{
    using System;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    internal class NurbsArrayEvaluator
    {
        internal int Degree;
        internal DRAROVEL_Point3D[] ControlPoints;
        internal double[] Weights;
        internal double[] Knots;
        /// <summary>
        /// Holds two knot indices, Degree and Knots.Length - 1 - Degree; the knots at those indices
        /// open and close the parameter domain.
        /// </summary>
        internal int[] KnotRange;

        public bool Prepare(int degree, DRAROVEL_Point3D[] points, double[] knots, double[] weights)
        {
            int index;
            int last;
            bool result = false;
            int count;
            if (points != null)
            {
                count = points.Length;
            }
            else
            {
                count = 0;
            }
            // A curve of degree p needs at least p + 1 control points, so degree 3 with three
            // points fails. Failure returns before any field is changed.
            if (degree < 1)
            {
                return result;
            }
            if (degree > count - 1)
            {
                return result;
            }
            Array.Resize<DRAROVEL_Point3D>(ref this.ControlPoints, count);
            for (index = 0; points != null && index < points.Length; index++)
            {
                this.ControlPoints[index] = points[index];
            }
            this.Degree = degree;
            Array.Resize<double>(ref this.Weights, count);
            int weightCount;
            if (weights != null)
            {
                weightCount = weights.Length;
            }
            else
            {
                weightCount = 0;
            }
            if (weightCount == 0)
            {
                last = count - 1;
                for (index = 0; index <= last; index = index + 1)
                {
                    this.Weights[index] = 1.0;
                }
            }
            else
            {
                // A non-empty weights array must hold at least as many entries as there are
                // control points; extra entries are ignored.
                last = count - 1;
                for (index = 0; index <= last; index = index + 1)
                {
                    this.Weights[index] = weights[index];
                }
            }
            int knotCount;
            if (knots != null)
            {
                knotCount = knots.Length;
            }
            else
            {
                knotCount = 0;
            }
            if (knotCount == 0)
            {
                // Without knots the vector is 0, 1, ..., count + Degree, which is count + Degree +
                // 1 uniform knots.
                Array.Resize<double>(ref this.Knots, count + this.Degree + 1);
                last = count + this.Degree;
                for (index = 0; index <= last; index = index + 1)
                {
                    this.Knots[index] = index;
                }
            }
            else
            {
                Array.Resize<double>(ref this.Knots, count + this.Degree + 1);
                // A knot array of the wrong length is not used. From index Degree + 1 the values
                // start at 1 and step up after each index divisible by Degree, while indices
                // 0..Degree keep what Array.Resize leaves. For degree 2, four points and a newly
                // allocated array, this gives 0, 0, 0, 1, 1, 2, 2.
                if (knotCount != (count + this.Degree + 1))
                {
                    int value = 1;
                    last = count + this.Degree;
                    for (index = this.Degree + 1; index <= last; index++)
                    {
                        this.Knots[index] = value;
                        if ((index % this.Degree) == 0)
                        {
                            value++;
                        }
                    }
                }
                else if (knots != null)
                {
                    for (index = 0; index < knots.Length; index = index + 1)
                    {
                        this.Knots[index] = knots[index];
                    }
                }
            }
            Array.Resize<int>(ref this.KnotRange, 2);
            this.KnotRange[0] = this.Degree;
            int length;
            if (this.Knots != null)
            {
                length = this.Knots.Length;
            }
            else
            {
                length = 0;
            }
            // Four points at degree 2 give seven knots and KnotRange [2, 4].
            this.KnotRange[1] = (length - 1) - this.Degree;
            result = true;
            return result;
        }

        public DRAROVEL_Point3D PointAt(double t)
        {
            DRAROVEL_Point3D[] points = null;
            double first = this.Knots[this.KnotRange[0]];
            double last = this.Knots[this.KnotRange[1]];
            // t is scaled linearly: t = 0 maps to the first domain knot and t = 1 to the last, and
            // values outside 0..1 fall outside the domain.
            double u = ((t * (last - first)) + first);
            int span = this.KnotRange[0];
            // Linear search for the first span containing u. A u lying on a knot picks the lower
            // span, and without a match the search stops at KnotRange[1] - 1. With uniform knots
            // 0..6 and degree 2, t = 0.5 gives u = 3 and span 2.
            while (span < this.KnotRange[1] - 1)
            {
                if ((u >= this.Knots[span]) && (u <= this.Knots[span + 1]))
                {
                    break;
                }
                span = span + 1;
            }
            int count;
            if (this.ControlPoints != null)
            {
                count = this.ControlPoints.Length;
            }
            else
            {
                count = 0;
            }
            // A scratch array is built on each call, with coordinates multiplied by their weight
            // and the weight carried in M, so the blending works in homogeneous space.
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
                // Walking index downward means points[index - 1] still holds the previous level's
                // value when it is blended into points[index].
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
            // Dividing by the blended weight projects back from homogeneous space; a zero blended
            // weight yields infinite or NaN coordinates.
            result.X = points[span].X / points[span].M;
            result.Y = points[span].Y / points[span].M;
            result.Z = points[span].Z / points[span].M;
            result.M = 0.0;
            return result;
        }
    }
}
