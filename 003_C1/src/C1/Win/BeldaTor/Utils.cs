namespace C1.Win.BeldaTor
{
    /// <summary>
    /// Small helpers shared by the BeldaTor classes.
    /// </summary>
    public static class Utils
    {
        public static bool GetFlag(int flags, int flag)
        {
            return (flags & flag) != 0;
        }

        public static void SetFlag(ref int flags, int flag, bool value)
        {
            if (value)
                flags |= flag;
            else
                flags &= ~flag;
        }

        public static bool IsNull(object value)
        {
            return value == null || value is System.DBNull;
        }

        /// <summary>
        /// Equal when both are null, or when Equals says so.
        /// </summary>
        public static bool AreObjectsEqual(object a, object b)
        {
            if (a == null)
                return b == null;
            return a.Equals(b);
        }

        /// <summary>
        /// Binary search of a sorted array. Returns true with the key's index when found, else false
        /// with the index where the key belongs.
        /// </summary>
        public static bool FastFind(int[] keys, int key, out int index)
        {
            int lo = 0, hi = keys.Length - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                if (keys[mid] == key)
                {
                    index = mid;
                    return true;
                }
                if (keys[mid] < key)
                    lo = mid + 1;
                else
                    hi = mid - 1;
            }
            index = lo;
            return false;
        }

        public static void Swap<T>(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }

        /// <summary>
        /// Paper sizes in hundredths of an inch match when each side differs by at most one, so a size
        /// given in millimetres matches its rounding (210 x 297 mm is 826.77 x 1169.29, A4 is 827 x 1169).
        /// </summary>
        public static bool SamePaperSizes(C1.Win.Interop.Size a, C1.Win.Interop.Size b)
        {
            return System.Math.Abs(a.Width - b.Width) <= 1 && System.Math.Abs(a.Height - b.Height) <= 1;
        }
    }
}
