/*
 * Holds the line definitions for a grid: the four edges plus two further lines, Vert and Horz,
 * each paired with a designer expression string. Values are stored and returned unchanged, with no
 * validation. Because it is a struct, a copy taken from a property must be assigned back for any
 * edit to take effect.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace C1.TalreNex
{
	// Struct is used to avoid requiring object instantiation
    internal struct GridLines : IGridLines
	{
        private LineDef _left;
        private LineDef _top;
        private LineDef _right;
        private LineDef _bottom;
        private LineDef _vert;
        private LineDef _horz;

        // this is for designer
        private string _leftExpr;
        /// <summary>
        /// The expression strings are kept separate from the LineDef values, so setting one does
        /// not update the other, and in a default struct they are all null.
        /// </summary>
        private string _topExpr;
        private string _rightExpr;
        private string _bottomExpr;
        private string _vertExpr;
        private string _horzExpr;

		public LineDef Left
		{
			get { return _left;}
			set { _left = value;}
		}

		public LineDef Top
		{
			get { return _top;}
			set { _top = value;}
		}

		public LineDef Right
		{
			get { return _right;}
			set { _right = value;}
		}

		public LineDef Bottom
		{
			get { return _bottom;}
			set { _bottom = value;}
		}

        /// <summary>
        /// Vert and Horz have plain accessors like the edges, and only All sets them together with
        /// the edges.
        /// </summary>
        public LineDef Vert
        {
            get { return _vert; }
            set { _vert = value; }
        }

        public LineDef Horz
        {
            get { return _horz; }
            set { _horz = value; }
        }

        /// <summary>
        /// This write-only setter applies the same definition to all six lines, including Vert and
        /// Horz, whereas the All on Borders covers only four sides.
        /// </summary>
        public LineDef All
        {
            set
            {
                _left = value;
                _top = value;
                _right = value;
                _bottom = value;
                _vert = value;
                _horz = value;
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
        public string VertExpr
        {
            get { return _vertExpr; }
            set { _vertExpr = value; }
        }
        public string HorzExpr
        {
            get { return _horzExpr; }
            set { _horzExpr = value; }
        }

        void IGridLines.ResetAll()
        {
        }

        void IGridLines.ResetLeft()
        {
        }

        bool IGridLines.HasLeft
        {
            get { return true; }
        }

        void IGridLines.ResetTop()
        {
        }

        bool IGridLines.HasTop
        {
            get { return true; }
        }

        void IGridLines.ResetRight()
        {
        }

        bool IGridLines.HasRight
        {
            get { return true; }
        }

        void IGridLines.ResetBottom()
        {
        }

        bool IGridLines.HasBottom
        {
            get { return true; }
        }

        void IGridLines.ResetVert()
        {
        }

        bool IGridLines.HasVert
        {
            get { return true; }
        }

        void IGridLines.ResetHorz()
        {
        }

        bool IGridLines.HasHorz
        {
            get { return true; }
        }
    }
}
