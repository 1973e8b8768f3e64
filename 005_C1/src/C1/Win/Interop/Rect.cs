namespace C1.Win.Interop
{
    /// <summary>
    /// A rectangle with double coordinates: left, top, width and height.
    /// </summary>
    public struct Rect
    {
        public static readonly Rect Empty = new Rect();

        public Rect(double left, double top, double width, double height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public double Left { get; }
        public double Top { get; }
        public double Width { get; }
        public double Height { get; }
        public double Right => Left + Width;
        public double Bottom => Top + Height;
        public bool IsEmpty => Width == 0 && Height == 0 && Left == 0 && Top == 0;

        public static bool operator ==(Rect a, Rect b) => a.Left == b.Left && a.Top == b.Top && a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(Rect a, Rect b) => !(a == b);
        public override bool Equals(object obj) => obj is Rect r && this == r;
        public override int GetHashCode() => Left.GetHashCode() ^ Top.GetHashCode() * 3 ^ Width.GetHashCode() * 7 ^ Height.GetHashCode() * 11;
    }
}
