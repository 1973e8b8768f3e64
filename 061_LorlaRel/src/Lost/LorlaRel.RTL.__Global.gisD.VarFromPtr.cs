namespace LorlaRel.RTL
{
    using System;
    using System.Runtime.InteropServices;

    public static partial class __Global
    {
        /// <summary>
        /// Copies _size bytes from native memory into the variant array _array (made by
        /// VarArrayCreate), from its first element on.
        /// </summary>
        public static void VarFromPtr(object _array, IntPtr _src, int _size)
        {
            byte[] buf = new byte[_size];
            Marshal.Copy(_src, buf, 0, _size);
            Buffer.BlockCopy(buf, 0, (Array)_array, 0, _size);
        }
    }
}
