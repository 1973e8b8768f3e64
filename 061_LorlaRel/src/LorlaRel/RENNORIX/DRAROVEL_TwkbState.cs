namespace LorlaRel.RENNORIX {
    using LorlaRel.RTL;

	/// <summary>
	/// Data structure holding some twkb stream state.
	/// </summary>
	public class DRAROVEL_TwkbState
    {
            /// <summary>
            /// Current position on header buffer.
            /// </summary>
            public DRAROVEL_MemoryStream hbuffer;

            /// <summary>
            /// Data buffer.
            /// </summary>
            public DRAROVEL_MemoryStream gbuffer;

            /// <summary>
            /// Data parts in multigeometry objects.
            /// </summary>
            public int[] parts;

            /// <summary>
            /// Indicates if it is multigeometry parts.
            /// </summary>
            public bool ismultip;


            /// <summary>
		    /// Constructor.
		    /// </summary>
		    public DRAROVEL_TwkbState( )
            : base(
            ){
                // Both buffers are created up front, so callers can write to them without null
                // checks.
                hbuffer = new DRAROVEL_MemoryStream() ;
                gbuffer = new DRAROVEL_MemoryStream() ;
		    }

            /// <summary>
            /// Get bufer from memory stream.
            /// </summary>
            /// <returns>
            /// Buffer from memory stream.
            /// </returns>
            public byte[] GetBufer()
            {
                // Returns a copy of the whole data buffer; sizes of 2 GB or more do not fit the
                // int cast.
                long temp_length = gbuffer.Size();
                int temp_size = (int)temp_length;
                byte[] get_bufer = new byte [temp_size];

                // The read starts from the beginning, so the buffer's position is left at its end
                // afterward.
                gbuffer.Position = 0;
                gbuffer.Read(get_bufer,temp_size);

                return get_bufer;
            }
    }
}
