/*
 * Holds, for each device, its id, the byte size of its program binary and the binary itself, plus
 * a name. OpenCLProgram's binary constructor reads these arrays index by index. All fields are
 * filled from outside, and the getters return the stored arrays themselves, not copies.
 */
using System;
using LorlaRel.RENNORIX.OpenCL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class OpenCLProgramBinaries: LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        #region internal var
        internal UInt32 DeviceCount;
        // Array[0..devicesCount-1] of Integer
        internal IntPtr[] DeviceIds;
        // Array[0..devicesCount-1] of Integer
        internal UIntPtr[] BinarySizes;
        // Array[0..devicesCount, internalsize] of byte
        internal Byte[][] Binaries;
        internal String Name;
        #endregion internal var

        #region internal

        #endregion internal

        #region protected

        /// <summary>
        /// This class holds no native resource, so teardown is left entirely to the base class.
        /// </summary>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }
        #endregion protected

        #region public
        public UInt32 GetDeviceCount(
        )
        {
            return DeviceCount;
        }

        public IntPtr[] GetDeviceIds()
        {
            return DeviceIds;
        }

        public UIntPtr[] GetBinarySizes()
        {
            return BinarySizes;
        }

        public Byte[][] GetBinaries()
        {
            return Binaries;
        }

        public String GetName()
        {
            return Name;
        }

        #endregion public
    }
}
