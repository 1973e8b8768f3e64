namespace LorlaRel.RENNORIX.Internal
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Points of a vector layer with one value each, as the grid interpolators
    ///   (DRAROVEL_InterpolationSplines, DRAROVEL_GaussianHeatmap) read them: the points are kept in
    ///   the coordinate system of the target grid; the value comes from the field, or, without a
    ///   field, from the chosen coordinate (Z, M, or Z and M added together).
    /// </summary>
    internal class ADataSrc
    {
        private DRAROVEL_VectorToGridCoordinate coordinate;
        private string field;
        private TList<DRAROVEL_Point> points = new TList<DRAROVEL_Point>();
        private TList<double> values = new TList<double>();

        /// <summary>
        ///   Most points readAll takes; 0 takes them all.
        /// </summary>
        public int Threshold;

        public ADataSrc(DRAROVEL_VectorToGridCoordinate _coordinate, string _field)
        {
            coordinate = _coordinate;
            field = _field;
        }

        /// <summary>
        ///   Number of points read.
        /// </summary>
        public int Count
        {
            get { return points.Count; }
        }

        /// <summary>
        ///   Point of the given index, in the coordinate system of the target grid.
        /// </summary>
        public DRAROVEL_Point this[int _index]
        {
            get { return points[_index]; }
        }

        /// <summary>
        ///   Value of the point of the given index.
        /// </summary>
        public double get_Value(int _index)
        {
            return values[_index];
        }

        /// <summary>
        ///   Reads the points of every shape of _src within _extent (given in the coordinate
        ///   system of _dst), up to Threshold points.
        /// </summary>
        public void readAll(DRAROVEL_LayerVector _src, DRAROVEL_LayerPixel _dst, DRAROVEL_Extent _extent)
        {
            DRAROVEL_Point3D p3d;
            double val;
            int k, j;

            points.Clear();
            values.Clear();
            foreach (DRAROVEL_Shape shp in _src.Loop(_src.CS.ExtentFromCS(_dst.CS, _extent)))
            {
                val = 0;
                if (!string.IsNullOrEmpty(field))
                    val = LorlaRel.RTL.__Global.VarToDouble(shp.GetField(field));
                for (k = 0; k <= shp.GetNumParts() - 1; k++)
                {
                    for (j = 0; j <= shp.GetPartSize(k) - 1; j++)
                    {
                        if ((Threshold > 0) && (points.Count >= Threshold))
                            return;
                        p3d = shp.GetPoint3D(k, j);
                        if (string.IsNullOrEmpty(field))
                        {
                            switch (coordinate)
                            {
                                case DRAROVEL_VectorToGridCoordinate.Z:
                                    val = p3d.Z;
                                    break;
                                case DRAROVEL_VectorToGridCoordinate.M:
                                    val = p3d.M;
                                    break;
                                case DRAROVEL_VectorToGridCoordinate.ZM:
                                    val = p3d.Z + p3d.M;
                                    break;
                                default:
                                    val = 0;
                                    break;
                            }
                        }
                        points.Add(_dst.CS.FromCS(_src.CS, LorlaRel.RENNORIX.__Global.GisPoint(p3d.X, p3d.Y)));
                        values.Add(val);
                    }
                }
            }
        }

        /// <summary>
        ///   Keeps only the points within _radius of _pt.
        /// </summary>
        public void readFrom(DRAROVEL_Point _pt, double _radius)
        {
            int i;

            for (i = points.Count - 1; i >= 0; i--)
            {
                if (LorlaRel.RENNORIX.__Global.GisPoint2Point(_pt, points[i]) > _radius)
                {
                    points.RemoveAt(i);
                    values.RemoveAt(i);
                }
            }
        }

        /// <summary>
        ///   True when _other holds the same points with the same values as this list, so that
        ///   what was computed from this list still holds for _other.
        /// </summary>
        public bool assignFrom(ADataSrc _other)
        {
            int i;

            if (_other.Count != Count)
                return false;
            for (i = 0; i < Count; i++)
            {
                if (!LorlaRel.RENNORIX.__Global.GisIsSamePoint(points[i], _other.points[i]) || (values[i] != _other.values[i]))
                    return false;
            }
            return true;
        }
    }
}
