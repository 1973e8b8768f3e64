/*
 * Carries the settings of a drop shadow, namely transparency, size, distance, angle and colour,
 * each with a matching designer expression string. The constructor fills in the values and clears
 * every expression. The properties then read and write the fields directly, with no checks.
 * Distance is a Unit, while the other numeric settings are plain floats whose scale is not fixed
 * here.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;

namespace C1.TalreNex
{
    internal struct Shadow : IShadow
    {
        private float _transparency;
        private float _size;
        private Unit _distance;
        private float _angle;
        private Color _color;

        // this is for designer
        private string _transparencyExpr;
        private string _sizeExpr;
        private string _distanceExpr;
        private string _angleExpr;
        private string _colorExpr;

        /// <summary>
        /// A default(Shadow) bypasses this constructor, which leaves the float fields at zero, the
        /// colour equal to Color.Empty and the expressions null.
        /// </summary>
        public Shadow(float transparency, float size, Unit distance, float angle, Color color)
        {
            _transparency = transparency;
            _size = size;
            _distance = distance;
            _angle = angle;
            _color = color;

            // A struct constructor must assign every field before it returns, so the expressions
            // are set to null explicitly even though they are not parameters.
            _transparencyExpr = null;
            _sizeExpr = null;
            _distanceExpr = null;
            _angleExpr = null;
            _colorExpr = null;
        }

        public float Transparency
        {
            get { return _transparency; }
            set { _transparency = value; }
        }

        public float Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Distance is the only setting that takes a Unit, so its value carries its own unit kind
        /// rather than being a bare number.
        /// </summary>
        public Unit Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public string TransparencyExpr
        {
            get { return _transparencyExpr; }
            set { _transparencyExpr = value; }
        }
        public string SizeExpr
        {
            get { return _sizeExpr; }
            set { _sizeExpr = value; }
        }
        public string DistanceExpr
        {
            get { return _distanceExpr; }
            set { _distanceExpr = value; }
        }
        public string AngleExpr
        {
            get { return _angleExpr; }
            set { _angleExpr = value; }
        }
        public string ColorExpr
        {
            get { return _colorExpr; }
            set { _colorExpr = value; }
        }

        void IShadow.ResetAll()
        {
        }

        void IShadow.ResetTransparency()
        {
        }

        bool IShadow.HasTransparency
        {
            get { return true; }
        }

        void IShadow.ResetSize()
        {
        }

        bool IShadow.HasSize
        {
            get { return true; }
        }

        void IShadow.ResetDistance()
        {
        }

        bool IShadow.HasDistance
        {
            get { return true; }
        }

        void IShadow.ResetAngle()
        {
        }

        bool IShadow.HasAngle
        {
            get { return true; }
        }

        void IShadow.ResetColor()
        {
        }

        bool IShadow.HasColor
        {
            get { return true; }
        }
    }
}
