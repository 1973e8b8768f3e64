/*
 * Builds an OpenCL program either from one source string or from per-device binaries held in an
 * OpenCLProgramBinaries, and creates kernels from it. Both constructors create the program and
 * build it straight away with the given options. They store each status in __Global.oclError and
 * carry on even when a step fails. The binary path copies each device's bytes into unmanaged
 * memory and pins the array of those pointers for the create call, then frees everything.
 * CreateKernel passes the program handle to a new OpenCLKernel.
 */
using __Global = LorlaRel.RENNORIX.OpenCL.__Global;
using System;
using LorlaRel.RENNORIX.OpenCL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class OpenCLProgram: LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        #region internal var
        internal System.IntPtr ProgramHandle;
        #endregion internal var

        #region internal

        #endregion internal

        public OpenCLProgram(
            System.IntPtr context,
            System.String source,
            System.String options
            )
            : base()
        {
            // The source goes in as a one-element array, with null passed for the lengths.
            var szarray = new String[1];
            szarray[0] = source;
            ProgramHandle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateProgramWithSource(context, 1, szarray, null, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
            // Only an exact empty string is swapped for null; a null options value also takes this
            // first branch and reaches the build as null anyway.
            if (options != String.Empty)
                LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clBuildProgram(ProgramHandle, 0, null, options, null, (IntPtr)0);
            else
                LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clBuildProgram(ProgramHandle, 0, null, null, null, (IntPtr)0);
        }

        public OpenCLProgram(
            System.IntPtr context,
            OpenCLProgramBinaries binaries,
            System.String options
            )
            : base()
        {
            LorlaRel.RENNORIX.Internal.DRAROVEL_OpenCLDeviceID[] devices = null;
            IntPtr[] sizes = null;
            IntPtr[] buffers = null;
            System.Runtime.InteropServices.GCHandle pinned;

            // Each array gets one slot per device, so GetDeviceIds, GetBinarySizes and GetBinaries
            // must each hold at least GetDeviceCount entries.
            Array.Resize(ref devices, (Int32)binaries.GetDeviceCount());
            Array.Resize(ref sizes, (Int32)binaries.GetDeviceCount());
            Array.Resize(ref buffers, (Int32)binaries.GetDeviceCount());

            // The count is unsigned, so a count of 0 wraps to 4294967295 and casts to -1, and both
            // loops are skipped. A count of 2 gives 1, so the loops run for j = 0 and j = 1.
            var i = (int)(binaries.GetDeviceCount() - 1);
            for (
                int j = 0, i1 = i;
                j <= i1;
                ++j
            )
            {
                devices[j].handle = binaries.GetDeviceIds()[j];
                sizes[j] = (IntPtr)(long)(ulong)binaries.GetBinarySizes()[j];
                buffers[j] = System.Runtime.InteropServices.Marshal.AllocHGlobal((IntPtr)(long)(ulong)binaries.GetBinarySizes()[j]);
                System.Runtime.InteropServices.Marshal.Copy(binaries.GetBinaries()[j], 0, buffers[j], (int)(ulong)binaries.GetBinarySizes()[j]);
            }

            // Pinning the IntPtr array gives a fixed, contiguous block of binary pointers, whose
            // address the create call receives.
            pinned = System.Runtime.InteropServices.GCHandle.Alloc(buffers, System.Runtime.InteropServices.GCHandleType.Pinned);

            // No per-binary status array is passed; only the overall status is kept.
            ProgramHandle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateProgramWithBinary(context, binaries.GetDeviceCount(), devices, sizes, pinned.AddrOfPinnedObject(), (IntPtr)0, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);

            // free pinned memory
            for (
                int j = 0, i1 = i;
                j <= i1;
                ++j
            )
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buffers[j]);

            // The array is unpinned after the unmanaged copies are freed; only ProgramHandle
            // outlives the constructor.
            pinned.Free();

            // The build targets exactly the devices the binaries were supplied for, in the same
            // order.
            if (options != String.Empty)
                LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clBuildProgram(ProgramHandle, binaries.GetDeviceCount(), devices, options, null, (IntPtr)0);
            else
                LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clBuildProgram(ProgramHandle, binaries.GetDeviceCount(), devices, null, null, (IntPtr)0);
        }

        #region protected
        protected internal override void doDestroy()
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseProgram(ProgramHandle);

            base.doDestroy();
        }
        #endregion protected

        #region public
        public OpenCLKernel CreateKernel(
           String value
        )
        {
            // The new kernel goes to the caller; this program keeps no reference to it.
            OpenCLKernel res = new OpenCLKernel(ProgramHandle, value);

            return res;
        }
        #endregion public
    }
}
