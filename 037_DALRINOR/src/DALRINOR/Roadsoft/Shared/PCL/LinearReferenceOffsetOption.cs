using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Offset sides as flags: All is 7, that is Left | Center | Right.
    /// </summary>
    [Flags]
    public enum LinearReferenceOffsetOption 
    {
        /// <summary>
        /// GPS is -1, which has every bit set, so a HasFlag test on it matches every side; compare
        /// it for equality instead.
        /// </summary>
        GPS = -1,
        None = 0,
        Left = 1 ,
        Center = 2,
        Right = 4,
        /// <summary>The left side or the crown line (the road's centre): Left | Center.</summary>
        LeftCrownLine = Left | Center,
        EOandReversed = 8, // chosen free value (the next free flag): the sidewalk editor's offset option; no file shows its code
        All = 7
    }
}
