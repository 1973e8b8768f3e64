/*
 * Holds the four side line definitions and the two corner radii of a border, along with a parallel
 * set of string expressions kept for the designer. Because it is a struct, it is copied on
 * assignment, so a caller that reads it from a property and changes the copy must write it back
 * for the change to stick. Both radius setters pass through CheckWidth, which rejects units that
 * are not absolute. IsRound then reads both radii to decide whether the corners are rounded.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace C1.TalreNex
{
    internal struct Borders : IBorders
	{
        private LineDef     _left;
        private LineDef     _top;
        private LineDef     _right;
        private LineDef     _bottom;
        private Unit        _radiusX;
        private Unit        _radiusY;

        // this is for designer
        private string _leftExpr;
        /// <summary>
        /// The expression fields are independent of the value fields above, so setting one never
        /// changes the other, and in a default struct they are all null.
        /// </summary>
        private string _topExpr;
        private string _rightExpr;
        private string _bottomExpr;
        private string _radiusXExpr;
        private string _radiusYExpr;

        public LineDef Left
        {
            get { return _left; }
            set { _left = value; }
        }
        public LineDef Top
        {
            get { return _top; }
            set { _top = value; }
        }
        public LineDef Right
        {
            get { return _right; }
            set { _right = value; }
        }
        public LineDef Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        /// <summary>
        /// This write-only shortcut assigns one value to all four sides in a single step; it has no
        /// getter, so read the sides one at a time.
        /// </summary>
        public LineDef All
        {
            set 
            {
                _left = value;
                _top = value;
                _right = value;
                _bottom = value; 
            }
        }

        public Unit RadiusX
        {
            get { return _radiusX; }
            // Validation runs before the store, so a rejected value throws and the previous radius
            // stays in place.
            set { CheckWidth(value); _radiusX = value; }
        }

        public Unit RadiusY
        {
            get { return _radiusY; }
            set { CheckWidth(value); _radiusY = value; }
        }

        /// <summary>
        /// Yields true when both radii are non-empty LengthAbs values, i.e. a corner
        /// radius has been given.
        /// </summary>
        public bool IsRound
        {
            get
            {
                // Both radii must be absolute lengths that are not empty; if either one is another
                // kind of unit, the as-cast yields null and IsRound is false. For example, RadiusX
                // set but RadiusY left empty gives false.
                LengthAbs x = _radiusX.AsUnit as LengthAbs;
                LengthAbs y = _radiusY.AsUnit as LengthAbs;
                return (x != null && x.IsEmpty == false) && (y != null && y.IsEmpty == false);
            }
        }

        public string LeftExpr
        {
            get { return _leftExpr; }
            set { _leftExpr = value; }
        }
        public string TopExpr
        {
            get { return _topExpr; }
            set { _topExpr = value; }
        }
        public string RightExpr
        {
            get { return _rightExpr; }
            set { _rightExpr = value; }
        }
        public string BottomExpr
        {
            get { return _bottomExpr; }
            set { _bottomExpr = value; }
        }
        public string RadiusXExpr
        {
            get { return _radiusXExpr; }
            set { _radiusXExpr = value; }
        }
        public string RadiusYExpr
        {
            get { return _radiusYExpr; }
            set { _radiusYExpr = value; }
        }

        void IBorders.ResetAll()
        {
        }

        void IBorders.ResetLeft()
        {
        }

        bool IBorders.HasLeft
        {
            get { return true; }
        }

        void IBorders.ResetTop()
        {
        }

        bool IBorders.HasTop
        {
            get { return true; }
        }

        void IBorders.ResetRight()
        {
        }

        bool IBorders.HasRight
        {
            get { return true; }
        }

        void IBorders.ResetBottom()
        {
        }

        bool IBorders.HasBottom
        {
            get { return true; }
        }

        void IBorders.ResetRadiusX()
        {
        }

        bool IBorders.HasRadiusX
        {
            get { return true; }
        }

        void IBorders.ResetRadiusY()
        {
        }

        bool IBorders.HasRadiusY
        {
            get { return true; }
        }

        private void CheckWidth(Unit width)
        {
            // Both radius setters share this check, which is why the message names both; it throws
            // a plain Exception that carries the text of the offending unit.
            if (width.IsAbs == false)
			{
				throw new Exception(string.Format("RadiusX or RadiusY defined as [{0}] but it must be specified in absolute units.", width));
			}
        }
    }
}
