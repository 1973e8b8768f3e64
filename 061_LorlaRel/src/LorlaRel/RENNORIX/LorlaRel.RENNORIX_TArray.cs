/*
 * Five plain data structs hold coordinates and integer fields, and their only code is one static
 * constructor each. Every constructor runs the same check. It Base64-encodes the declaring
 * assembly's public key token, passes that with a short string to ComputeDigest, and compares the
 * result with a fixed string.
 */
using System;

namespace LorlaRel.RENNORIX
{
	internal struct T_3Dnode
    {
        internal int Id;
        internal int Pos;
        internal int Part;
        internal double X;
        internal double Y;
        internal double Z;
        internal double M;
        /// <summary>
        /// These five values are stored as float, half the width of the double coordinates above.
        /// </summary>
        internal float Nx;
        internal float Ny;
        internal float Nz;
        internal float Tu;
        internal float Tv;
        internal int Prev;
        internal int Next;
        internal int Sel;

		/// <summary>
		/// Runs once when the runtime initializes the type. On a mismatch the loop calls Halt with
		/// no exit, so if Halt returns it is called again and initialization never completes.
		/// </summary>
		static T_3Dnode()
        {
            if (IntegrityGuard.Checker.ComputeDigest(System.Convert.ToBase64String(typeof(T_3Dnode).Assembly.GetName().GetPublicKeyToken()), "eUS") != "hmwv6/fOc5uvC/W4XvT4bZKtYIJTklS7ZXiYqA6JvfM=")
            {
                for (; ; )
                {
                    IntegrityGuard.Checker.Halt();
                }
            }
        }
    }

    /// <summary>
    /// Nine doubles in three X, Y, Z groups, suffixed 1 to 3.
    /// </summary>
    internal struct T_pnts
    {
        internal double X1;
        internal double Y1;
        internal double Z1;
        internal double X2;
        internal double Y2;
        internal double Z2;
        internal double X3;
        internal double Y3;
        internal double Z3;
		/// <summary>
		/// Same check as in T_3Dnode, with this type's own second argument and expected digest.
		/// </summary>
		static T_pnts()
        {
            if (IntegrityGuard.Checker.ComputeDigest(System.Convert.ToBase64String(typeof(T_pnts).Assembly.GetName().GetPublicKeyToken()), "AUk") != "WH/b3zCX37+4cFYSRDTRolGeXPhZKskJRVBdSZlbHYg=")
            {
                for (; ; )
                {
                    IntegrityGuard.Checker.Halt();
                }
            }
        }
    }
	internal struct T_pnt
	{
        internal int Id;
        internal double X;
        internal double Y;
		/// <summary>
		/// Same check again, with values specific to T_pnt.
		/// </summary>
		static T_pnt()
        {
            if (IntegrityGuard.Checker.ComputeDigest(System.Convert.ToBase64String(typeof(T_pnt).Assembly.GetName().GetPublicKeyToken()), "BUn") != "UNLPerasUx/U6s+Wb8pfGJhu9hEGQbGtAA6/Q8Be/R0=")
            {
                for (; ; )
                {
                    IntegrityGuard.Checker.Halt();
                }
            }
	    }
    }

    internal struct T_ids
    {
        internal int Id1;
        internal int Id2;
        internal int Id3;
		/// <summary>
		/// Same check again, with values specific to T_ids.
		/// </summary>
		static T_ids()
        {
            if (IntegrityGuard.Checker.ComputeDigest(System.Convert.ToBase64String(typeof(T_ids).Assembly.GetName().GetPublicKeyToken()), "WU1") != "30/orbonvB3TZF8h1xiW+zM9HWSzuZUpss2Rxm/Xi9Y=")
            {
                for (; ; )
                {
                    IntegrityGuard.Checker.Halt();
                }
            }
        }
    }
    internal struct T_part
    {
        internal int Nr;
        internal int Fst;
        internal int Lst;
        internal int Spt;
        internal bool Tp;
        /// <summary>
        /// Same check again, with values specific to T_part.
        /// </summary>
        static T_part()
        {
            if (IntegrityGuard.Checker.ComputeDigest(System.Convert.ToBase64String(typeof(T_part).Assembly.GetName().GetPublicKeyToken()), "rUh") != "2/drGWo9hR9dC9Ms80CmhlvVPKHlzgzRW8kH74gt04s=")
            {
                for (; ; )
                {
                    IntegrityGuard.Checker.Halt();
                }
            }
        }
    }
}
