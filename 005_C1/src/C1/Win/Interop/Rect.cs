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
    }
}
