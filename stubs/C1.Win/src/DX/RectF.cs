// Stand-in for C1.Util.DX.RectF of the vendor's DirectX wrappers: a rectangle in floats (left, top, width, height).
namespace C1.Util.DX
{
    public struct RectF
    {
        public static readonly RectF Empty = new RectF();

        public RectF(float left, float top, float width, float height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public RectF(float width, float height)
            : this(0, 0, width, height)
        {
        }

        public float Left { get; set; }

        public float Top { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public float Right
        {
            get { return Left + Width; }
        }

        public float Bottom
        {
            get { return Top + Height; }
        }

        /// <summary>
        /// Gets whether the rectangle covers some area.
        /// </summary>
        public bool HasSpace
        {
            get { return Width > 0 && Height > 0; }
        }
    }
}
