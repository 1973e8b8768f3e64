/*
 * Creates one kernel by name from a built program, records the name, and keeps bookkeeping arrays
 * for work sizes and for which arguments have been set. The constructor asks the kernel for its
 * argument count through GetArgumentCount and sizes ArgumentsSet to match, with every entry false.
 * GlobalWorkSize starts with one element, so the work dimension reads as 1. Arguments go through
 * clSetKernelArg, with buffer and image handles passed by address. Native statuses land in
 * __Global.oclError.
 */
using __Global = LorlaRel.RENNORIX.OpenCL.__Global;
using System;
using LorlaRel.RENNORIX.OpenCL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class OpenCLKernel: LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        private const UInt32 KERNEL_NUM_ARGS = 0x1191;

        #region internal var
        internal System.IntPtr KernelHandle;
        internal String KernelName;
        #endregion internal var

        /// <summary>
        /// These arrays are public and resized in place; the length of GlobalWorkSize is what
        /// GetWorkDimension reports.
        /// </summary>
        public UIntPtr[] GlobalWorkSize;
        public UIntPtr[] LocalWorkSize;
        public Boolean[] ArgumentsSet;

        #region internal

        /// <summary>
        /// Reads the argument count into a four-byte unmanaged buffer, frees the buffer, and
        /// returns the value as an int. The initial -1 is always overwritten by the value read.
        /// </summary>
        internal System.Int32 GetArgumentCountInternal()
        {
            Int32 res = -1;

            IntPtr buffer, nr;
            UInt32 i;

            buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            __Global.oclError = __Global.clGetKernelInfo(KernelHandle, KERNEL_NUM_ARGS, (IntPtr)4, buffer, out nr);
            i = (UInt32)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);

            res = (int)i;

            return res;
        }

        internal System.Int32 GetWorkDimensionInternal()
        {
            Int32 retValue;
            {
                UIntPtr[] sizes = GlobalWorkSize;
                // A null array counts as dimension 0.
                if (sizes != null)
                    retValue = ((Array)sizes).Length;
                else
                    retValue = 0;
            }

            var res = retValue;

            return res;
        }

        internal void SetWorkDimensionInternal(System.Int32 value)
        {
            // Only values 1 to 3 are accepted; any other value leaves both arrays unchanged.
            // Array.Resize keeps existing entries, so going from 1 to 3 keeps the first global
            // size and adds two zero entries.
            if (value > 0 && value < 4)
            {
                Array.Resize(ref GlobalWorkSize, value);
                Array.Resize(ref LocalWorkSize, value);
            }
        }

        #endregion internal

        public OpenCLKernel(
            System.IntPtr program,
            System.String name
            )
            : base()
        {
            KernelName = name;
            KernelHandle = __Global.clCreateKernel(program, name, out __Global.oclError);

            // Giving GlobalWorkSize one entry makes a fresh kernel report work dimension 1, while
            // LocalWorkSize stays null until SetWorkDimension resizes it.
            Array.Resize(ref GlobalWorkSize, 1);
            var i = GetArgumentCount();
            Array.Resize(ref ArgumentsSet, i);
            // A kernel with three arguments gets three false entries. With zero arguments the loop
            // bound is -1, so the loop body never runs.
            for (int k = 0, i1 = i-1; k <= i1; ++k)
                ArgumentsSet[k] = false;
        }

        #region protected
        protected internal override void doDestroy()
        {
            __Global.oclError = __Global.clReleaseKernel(KernelHandle);

            base.doDestroy();
        }
        #endregion protected

        #region public
        public void SetArgument(
            System.UInt32 argIndex,
            System.UIntPtr argSize,
            System.IntPtr argValue
            )
        {
            __Global.oclError = __Global.clSetKernelArg(KernelHandle, argIndex, (IntPtr)(long)(ulong)argSize, argValue);
        }

        public unsafe void SetBufferArgument(
            System.UInt32 argIndex,
            OpenCLBuffer buffer
        )
        {
                BufferHandleWrapper wrapper; // wrapper (4 bytes x86 & 8 bytes x64)

                wrapper.n9Z = buffer.BufferHandle;

                // The handle is copied into unmanaged memory, and the address of that copy is
                // passed with the pointer size as the argument size. The memory is freed as soon
                // as SetArgument returns.
                IntPtr nr = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(BufferHandleWrapper));
                System.Runtime.InteropServices.Marshal.StructureToPtr(wrapper, nr, false);

                SetArgument(argIndex, (UIntPtr)(uint)sizeof(IntPtr), nr);

                System.Runtime.InteropServices.Marshal.FreeHGlobal(nr);
        }

        public unsafe void SetImageArgument(
            System.UInt32 argIndex,
            OpenCLImage image
        )
        {
                // Like buffers, a pointer to the image handle is passed, not the handle itself.
                IntPtr handle = image.ImageHandle;
                SetArgument(argIndex, (UIntPtr)(uint)sizeof(IntPtr), (IntPtr)(&handle));
        }

        public String Name
        {
            get
            {
                return KernelName;
            }
        }

        public System.Int32 GetArgumentCount()
        {

            return GetArgumentCountInternal();
        }

        public System.Int32 GetWorkDimension()
        {

            return GetWorkDimensionInternal();
        }

        public void SetWorkDimension(System.Int32 value)
        {

            SetWorkDimensionInternal(value);
        }
        #endregion public
    }
}
