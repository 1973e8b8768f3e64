// Routines and records of __Global that the kernel calls and nothing held.
namespace LorlaRel.RENNORIX
{
    using System;

    public static partial class __Global
    {
        /// <summary>
        ///   Orders boundary nodes of DRAROVEL_TriangleUtils by X, then by Y, so that the left and
        ///   right ends come first and last and coincident points lie next to each other.
        /// </summary>
        internal static int Rs(global::Internal.BoundaryNode a_v1, global::Internal.BoundaryNode a_v2)
        {
            if (a_v1.utET.X < a_v2.utET.X)
                return -1;
            else if (a_v1.utET.X > a_v2.utET.X)
                return 1;
            else if (a_v1.utET.Y < a_v2.utET.Y)
                return -1;
            else if (a_v1.utET.Y > a_v2.utET.Y)
                return 1;
            return 0;
        }

        /// <summary>
        ///   State of ExpandPixelBits: the size of the packed block data and the buffer.
        /// </summary>
        internal struct ExpandPixelBitsState
        {
            public int FBlockBufferSize;
            public byte[] FBlockBuf;
        }

        /// <summary>
        ///   Step of ExpandPixelBits run on the packed block before it is widened; its work is
        ///   lost (the name and its one caller do not tell it), so it raises.
        /// </summary>
        internal static void nS0(ref ExpandPixelBitsState a_ls)
        {
            throw new EGIS_Exception("the routine nS0 of ExpandPixelBits is lost", "", 0);
        }
    }
}
