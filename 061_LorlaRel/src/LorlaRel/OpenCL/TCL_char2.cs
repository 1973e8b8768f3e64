namespace LorlaRel.OpenCL
{
    /// <summary>
    ///   Vector of 2 signed integer
    /// </summary>
    internal struct TCL_char2
    {
        //  create vector
        public TCL_char2()
		{
			// Each element ranges -128 to 127; struct copies share this one array reference.
			i8 = new sbyte[2];
        }

        /// <summary>
        ///   accordingly - point or axis values (like x,y)
        /// </summary>
        public sbyte[] i8;
    }
}
