namespace LorlaRel.OpenCL
{
    /// <summary>
    ///   Vector of 4 half precision values
    /// </summary>
    internal struct TCL_half4
    {
        //  create vector
        public TCL_half4()
        {
            // Raw 16-bit half-precision bit patterns, not numeric values; struct copies share this
            // same array.
            i16 = new ushort[4];
        }

        /// <summary>
        ///   accordingly - point or axis values (like x,y)
        /// </summary>
        public ushort[] i16;
    }
}
