using System;

namespace DALRINOR.Common.PCL.Security
{
    /// <summary>
    /// The maker's CRC-32 helpers; the one the callers use makes the password of the day that unlocks
    /// feature toggling.
    /// </summary>
    public static class Crc32
    {
        /// <summary>
        /// The password of the current day for the given seed. Lost: how it is made no file shows, so no
        /// typed password matches and feature toggling stays locked.
        /// </summary>
        public static string GenerateTodaysPassword(string seed)
        {
            throw new NotSupportedException("Crc32.GenerateTodaysPassword is lost: how the password of the day is made is not known.");
        }
    }
}
