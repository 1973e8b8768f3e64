using System;
using System.Collections.Generic;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Register of the labels that a viewer has placed during one paint: their areas (so no
    ///   two labels overlap), the shapes that own them and the texts already drawn.
    /// </summary>
    public abstract class DRAROVEL_LabelsAreaAbstract : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        ///   Forgets every registered label and text.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        ///   Registers the label area given by its four corners (map units) for a shape, unless
        ///   it overlaps an area already registered (closer than _tolerance).
        /// </summary>
        /// <returns>true if the area was free and is now taken</returns>
        public abstract bool AllocateEx(DRAROVEL_Point _a, DRAROVEL_Point _b, DRAROVEL_Point _c,
                                        DRAROVEL_Point _d, int _layer, long _uid, double _tolerance);

        /// <summary>
        ///   True if a label of the shape is registered.
        /// </summary>
        public abstract bool IsAny(int _layer, long _uid);

        /// <summary>
        ///   Finds the shape of the layer whose label area holds the point.
        /// </summary>
        public abstract bool FindShape(DRAROVEL_Point _ptg, int _layer, ref long _uid);

        /// <summary>
        ///   True if the text was already drawn.
        /// </summary>
        public abstract bool IsDuplicated(string _text);

        /// <summary>
        ///   Registers a drawn text.
        /// </summary>
        public abstract void AddDuplicated(string _text);
    }

    /// <summary>
    ///   Label register of a viewer: areas are convex quadrangles tested with separating axes.
    /// </summary>
    public class DRAROVEL_LabelsArea : DRAROVEL_LabelsAreaAbstract
    {
        private struct T_area
        {
            public DRAROVEL_Point[] Pts;
            public double XMin, YMin, XMax, YMax;
            public int Layer;
            public long Uid;
        }

        private readonly List<T_area> FAreas = new List<T_area>();
        private readonly HashSet<long> FOwners = new HashSet<long>();
        private readonly HashSet<string> FTexts = new HashSet<string>();

        /// <summary>
        ///   Viewer that owns the register (null for a shared default register).
        /// </summary>
        public IGIS_Viewer Viewer { get; }

        /// <summary>
        ///   Creates a register for the viewer.
        /// </summary>
        public DRAROVEL_LabelsArea(IGIS_Viewer _viewer)
        {
            Viewer = _viewer;
        }

        private static long ownerKey(int _layer, long _uid)
        {
            return ((long)_layer << 32) ^ _uid;
        }

        /// <inheritdoc/>
        public override void Reset()
        {
            FAreas.Clear();
            FOwners.Clear();
            FTexts.Clear();
        }

        /// <inheritdoc/>
        public override bool AllocateEx(DRAROVEL_Point _a, DRAROVEL_Point _b, DRAROVEL_Point _c,
                                        DRAROVEL_Point _d, int _layer, long _uid, double _tolerance)
        {
            T_area area = new T_area
            {
                Pts = new[] { _a, _b, _c, _d },
                XMin = Math.Min(Math.Min(_a.X, _b.X), Math.Min(_c.X, _d.X)),
                XMax = Math.Max(Math.Max(_a.X, _b.X), Math.Max(_c.X, _d.X)),
                YMin = Math.Min(Math.Min(_a.Y, _b.Y), Math.Min(_c.Y, _d.Y)),
                YMax = Math.Max(Math.Max(_a.Y, _b.Y), Math.Max(_c.Y, _d.Y)),
                Layer = _layer,
                Uid = _uid
            };
            foreach (T_area other in FAreas)
            {
                if (area.XMin > other.XMax + _tolerance || area.XMax < other.XMin - _tolerance ||
                    area.YMin > other.YMax + _tolerance || area.YMax < other.YMin - _tolerance)
                    continue;
                if (overlap(area.Pts, other.Pts, _tolerance))
                    return false;
            }
            FAreas.Add(area);
            FOwners.Add(ownerKey(_layer, _uid));
            return true;
        }

        // Two convex polygons overlap unless some edge normal of either separates them by more
        // than the tolerance.
        private static bool overlap(DRAROVEL_Point[] _p, DRAROVEL_Point[] _q, double _tolerance)
        {
            return !separated(_p, _q, _tolerance) && !separated(_q, _p, _tolerance);
        }

        private static bool separated(DRAROVEL_Point[] _p, DRAROVEL_Point[] _q, double _tolerance)
        {
            for (int i = 0; i < _p.Length; i++)
            {
                DRAROVEL_Point e1 = _p[i];
                DRAROVEL_Point e2 = _p[(i + 1) % _p.Length];
                double nx = e2.Y - e1.Y;
                double ny = e1.X - e2.X;
                double len = Math.Sqrt(nx * nx + ny * ny);
                if (len == 0)
                    continue;
                nx /= len;
                ny /= len;
                double pMin = double.MaxValue, pMax = double.MinValue;
                double qMin = double.MaxValue, qMax = double.MinValue;
                foreach (DRAROVEL_Point v in _p)
                {
                    double d = v.X * nx + v.Y * ny;
                    pMin = Math.Min(pMin, d);
                    pMax = Math.Max(pMax, d);
                }
                foreach (DRAROVEL_Point v in _q)
                {
                    double d = v.X * nx + v.Y * ny;
                    qMin = Math.Min(qMin, d);
                    qMax = Math.Max(qMax, d);
                }
                if (pMax + _tolerance < qMin || qMax + _tolerance < pMin)
                    return true;
            }
            return false;
        }

        /// <inheritdoc/>
        public override bool IsAny(int _layer, long _uid)
        {
            return FOwners.Contains(ownerKey(_layer, _uid));
        }

        /// <inheritdoc/>
        public override bool FindShape(DRAROVEL_Point _ptg, int _layer, ref long _uid)
        {
            // the last placed label is drawn on top, so it is found first
            for (int i = FAreas.Count - 1; i >= 0; i--)
            {
                T_area a = FAreas[i];
                if (a.Layer != _layer || _ptg.X < a.XMin || _ptg.X > a.XMax || _ptg.Y < a.YMin || _ptg.Y > a.YMax)
                    continue;
                DRAROVEL_Point[] pt = { _ptg };
                if (overlap(pt, a.Pts, 0))
                {
                    _uid = a.Uid;
                    return true;
                }
            }
            return false;
        }

        /// <inheritdoc/>
        public override bool IsDuplicated(string _text)
        {
            return FTexts.Contains(_text ?? "");
        }

        /// <inheritdoc/>
        public override void AddDuplicated(string _text)
        {
            FTexts.Add(_text ?? "");
        }
    }
}
