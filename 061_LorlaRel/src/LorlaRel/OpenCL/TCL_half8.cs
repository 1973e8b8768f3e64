namespace LorlaRel.OpenCL
{
    /// <summary>
    ///   Vector of 8 half precision values
    /// </summary>
    internal struct TCL_half8
    {
        //  create vector
        public TCL_half8()
        {
            // Raw 16-bit half-precision bit patterns, not numeric values; struct copies share this
            // same array.
            i16 = new ushort[8];
        }

        /// <summary>
        ///   accordingly - point or axis values (like x,y)
        /// </summary>
        public ushort[] i16;
    }
}
