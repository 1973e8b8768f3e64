/*
 * Sets up a rotation about the center of the barcode bounds for the chosen direction and maps
 * rectangles through it. The constructor derives an angle from the direction and builds the Matrix
 * that RotateRectangle applies, and Dispose releases that Matrix.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using C1.Win.Interop;

namespace C1.BarCode
{
    internal abstract class DrawingDeviceBase : IDisposable
    {
        protected const float TwipsPerInch = 1440;

        private readonly double _angle;

        protected DrawingDeviceBase(BarCodeDirection direction, Rect bounds)
        {
            double scaleX;
            GetAngleAndScaleX(direction, bounds, out _angle, out scaleX);
            // GetTransform is given a scale of 1, so the transform only rotates.
            Transform = GetTransform(bounds, _angle, 1);
        }

        protected Matrix Transform { get; private set; }

        protected double Angle
        {
            get
            {
                return _angle;
            }
        }

        /// <summary>
        /// Only two opposite corners are transformed, which is enough for the multiples of 90
        /// degrees used here, and min and max rebuild an axis-aligned rectangle. At 90 degrees,
        /// bounds (0,0,100,40) turned about center (50,20) become (30,-30,40,100), with width and
        /// height swapped.
        /// </summary>
        internal Rect RotateRectangle(Rect bounds)
        {
            if (!this.Transform.IsIdentity)
            {
                System.Drawing.PointF[] points = { bounds.Location.ToPointF(), new System.Drawing.PointF((float)bounds.Right, (float)bounds.Bottom) };
                Transform.TransformPoints(points);
                Point topLeft = new Point(
                    Math.Min(points[0].X, points[1].X),
                    Math.Min(points[0].Y, points[1].Y));
                Point bottomRight = new Point(
                    Math.Max(points[0].X, points[1].X),
                    Math.Max(points[0].Y, points[1].Y));
                bounds = new Rect(topLeft, new Size(bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y));
            }
            return bounds;
        }

        /// <summary>
        /// Directions not listed keep angle 0, and GetTransform then returns an identity matrix.
        /// </summary>
        private void GetAngleAndScaleX(BarCodeDirection direction, Rect bounds, out double angle, out double scaleX)
        {
            angle = 0f;
            scaleX = 1f;
            switch (direction)
            {
                case BarCodeDirection.TopToBottom:
                    angle = 90f;
                    scaleX = bounds.Height / bounds.Width;
                    break;
                case BarCodeDirection.BottomToTop:
                    angle = 270f;
                    scaleX = bounds.Height / bounds.Width;
                    break;
                case BarCodeDirection.RightToLeft:
                    angle = 180f;
                    break;
            }
        }

        /// <summary>
        /// With the Matrix default prepend order, a point is first shifted so the center is the
        /// origin, then rotated and scaled, then shifted back, so the rotation pivots on the
        /// center.
        /// </summary>
        private Matrix GetTransform(Rect bounds, double angle, double scaleX)
        {
            Point point = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            Matrix matrix = new Matrix();
            if (angle != 0f)
            {
                matrix.Translate(
                    (float)point.X,
                    (float)point.Y);
                matrix.Rotate((float)angle);
                if (scaleX != 1f)
                {
                    matrix.Scale((float)scaleX, (float)(1d / scaleX));
                }
                matrix.Translate(
                    (float)-point.X,
                    (float)-point.Y);
            }
            return matrix;
        }

        /// <summary>
        /// Setting Transform to null makes a second Dispose call do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (Transform != null)
            {
                Transform.Dispose();
            }
            Transform = null;
        }
    }
}
