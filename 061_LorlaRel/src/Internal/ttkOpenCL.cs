/*
 * Wraps OpenCL native handles in disposable objects: a context for one device, command queues,
 * programs built from source or from per-device binaries, kernels made from a program, and buffer
 * and 2D/3D image memory objects. Each constructor calls the OpenCL entry point and keeps the
 * returned handle. Each doDestroy releases that handle before running the base teardown. OpenCL
 * failures never become exceptions; every call writes its status into the shared static oclError,
 * so callers must read it right after the call they care about, because the next call overwrites
 * it. Creation follows the handles: the context comes first, since queues, programs and memory
 * objects take its handle, and kernels come after a program, since CreateKernel passes the program
 * handle.
 */
namespace Internal
{
    using avEuQsNX65nYF5N6Zc;
    using uBA9G1DEyBDm4yWMFR;
    using MxM8kpctjtGe6JMxOB;
    using System;
    using System.Runtime.InteropServices;
    using LorlaRel.RENNORIX.OpenCL;

    /// <summary>
    /// Owns a 2D image memory object whose Handle is read by the command queue's image transfers
    /// and released in doDestroy.
    /// </summary>
    internal class OpenCLImage2D : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal nint Handle;
        /// <summary>
        /// Managed copy of the image format structure read from aFormat at construction.
        /// </summary>
        private QMt format;
        private nuint width;

        private nuint height;

        private nuint rowPitch;

        public OpenCLImage2D(nint context, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag aFlags, nint aFormat, nuint aWidth, nuint aHeight, nuint aRowPitch, nint aHostPointer)
        {
            // Translates the wrapper flag bits into the OpenCL flag word. Bits 1 through 32 carry
            // over unchanged, while 64, 128 and 256 move up one place to 128, 256 and 512, so the
            // value 64 is never produced. For example, aFlags 1|64 (65) gives flags 1|128 (129).
            // Bits of aFlags above 256 are dropped.
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();      mbd.rbKt();      ulong flags = 0ul;
            if ((1 & (int)aFlags) != 0)
            {
                flags |= 1ul;
            }

            if ((2 & (int)aFlags) != 0)
            {
                flags |= 2ul;
            }

            if ((4 & (int)aFlags) != 0)
            {
                flags |= 4ul;
            }

            if ((8 & (int)aFlags) != 0)
            {
                flags |= 8ul;
            }

            if ((16 & (int)aFlags) != 0)
            {
                flags |= 16ul;
            }

            if ((32 & (int)aFlags) != 0)
            {
                flags |= 32ul;
            }

            if ((64 & (int)aFlags) != 0)
            {
                flags |= 128ul;
            }

            if ((128 & (int)aFlags) != 0)
            {
                flags |= 256ul;
            }

            if ((256 & (int)aFlags) != 0)
            {
                flags |= 512ul;
            }

            // The format is copied into a managed QMt, but the native call still receives the
            // original aFormat pointer, so that memory must stay valid until clCreateImage2D
            // returns.
            format = (QMt)System.Runtime.InteropServices.Marshal.PtrToStructure(aFormat, typeof(QMt));
            width = aWidth;
            height = aHeight;
            rowPitch = aRowPitch;
            // The sizes are cast from nuint to nint for the native call. The creation status goes
            // to oclError and is not checked here, so callers inspect it after construction.
            Handle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateImage2D(context, flags, aFormat, (nint)width, (nint)height, (nint)rowPitch, aHostPointer, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
        }

        protected internal override void doDestroy()
        {
            // Releases the native image first and stores the status in oclError, then runs the
            // base teardown.
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseMemObject(Handle);
            base.doDestroy();
        }
    }

    /// <summary>
    /// Same pattern as OpenCLImage2D, with a depth and a slice pitch added.
    /// </summary>
    internal class OpenCLImage3D : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal nint Handle;

        private QMt format;

        private nuint width;

        private nuint height;

        private nuint depth;

        private nuint rowPitch;

        private nuint slicePitch;

        public OpenCLImage3D(nint context, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag aFlags, nint aFormat, nuint aWidth, nuint aHeight, nuint aDepth, nuint aRowPitch, nuint aSlicePitch, nint aHostPointer)
        {
            // Same flag translation as OpenCLImage2D: 64, 128 and 256 become 128, 256 and 512.
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();      mbd.rbKt();      ulong flags = 0ul;
            if ((1 & (int)aFlags) != 0)
            {
                flags |= 1ul;
            }

            if ((2 & (int)aFlags) != 0)
            {
                flags |= 2ul;
            }

            if ((4 & (int)aFlags) != 0)
            {
                flags |= 4ul;
            }

            if ((8 & (int)aFlags) != 0)
            {
                flags |= 8ul;
            }

            if ((16 & (int)aFlags) != 0)
            {
                flags |= 16ul;
            }

            if ((32 & (int)aFlags) != 0)
            {
                flags |= 32ul;
            }

            if ((64 & (int)aFlags) != 0)
            {
                flags |= 128ul;
            }

            if ((128 & (int)aFlags) != 0)
            {
                flags |= 256ul;
            }

            if ((256 & (int)aFlags) != 0)
            {
                flags |= 512ul;
            }

            format = (QMt)System.Runtime.InteropServices.Marshal.PtrToStructure(aFormat, typeof(QMt));
            width = aWidth;
            height = aHeight;
            depth = aDepth;
            rowPitch = aRowPitch;
            slicePitch = aSlicePitch;
            // All five sizes are cast from nuint to nint. Depth and slice pitch follow height and
            // row pitch in the argument order of clCreateImage3D.
            Handle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateImage3D(context, flags, aFormat, (nint)width, (nint)height, (nint)depth, (nint)rowPitch, (nint)slicePitch, aHostPointer, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
        }

        protected internal override void doDestroy()
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseMemObject(Handle);
            base.doDestroy();
        }
    }

    /// <summary>
    /// Owns a buffer memory object and carries two extra integers, direction and read size, which
    /// are only stored and returned here.
    /// </summary>
    internal class OpenCLBuffer : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal nint Handle;

        private nuint size;

        private int direction;

        private int readSize;

        public OpenCLBuffer(nint context, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag aFlags, nuint aSize, nint aHostPointer, int aDirection, int aReadSize)
        {
            // Same flag translation as the image classes; for example, aFlags 4|128 (132) becomes
            // 4|256 (260).
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();      mbd.rbKt();      ulong flags = 0ul;
            if ((1 & (int)aFlags) != 0)
            {
                flags |= 1ul;
            }

            if ((2 & (int)aFlags) != 0)
            {
                flags |= 2ul;
            }

            if ((4 & (int)aFlags) != 0)
            {
                flags |= 4ul;
            }

            if ((8 & (int)aFlags) != 0)
            {
                flags |= 8ul;
            }

            if ((16 & (int)aFlags) != 0)
            {
                flags |= 16ul;
            }

            if ((32 & (int)aFlags) != 0)
            {
                flags |= 32ul;
            }

            if ((64 & (int)aFlags) != 0)
            {
                flags |= 128ul;
            }

            if ((128 & (int)aFlags) != 0)
            {
                flags |= 256ul;
            }

            if ((256 & (int)aFlags) != 0)
            {
                flags |= 512ul;
            }

            size = aSize;
            direction = aDirection;
            readSize = aReadSize;
            // The buffer is created with aSize bytes. aHostPointer is passed as is, so whether it
            // is used depends on the host-pointer flags set above.
            Handle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateBuffer(context, flags, (nint)aSize, aHostPointer, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
        }

        protected internal override void doDestroy()
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseMemObject(Handle);
            base.doDestroy();
        }

        /// <summary>
        /// Size in bytes as given at creation; it is not re-queried from OpenCL.
        /// </summary>
        public nuint Size
        {
            get
            {
                return size;
            }
        }

        public int GetDirection()
        {
            return direction;
        }

        public int GetReadSize()
        {
            return readSize;
        }
    }

    /// <summary>
    /// Wraps a kernel created from a program handle. It holds per-dimension work sizes and a
    /// per-argument flag array sized from the kernel's queried argument count.
    /// </summary>
    internal class OpenCLKernel : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal nint Handle;

        private string name;

        /// <summary>
        /// One entry per work dimension. The constructor gives it length 1, and setWorkDimension
        /// resizes it to 1, 2 or 3 entries.
        /// </summary>
        public nuint[] GlobalWorkSize;

        /// <summary>
        /// Stays null after construction until setWorkDimension is called, since the constructor
        /// resizes only GlobalWorkSize.
        /// </summary>
        public nuint[] LocalWorkSize;

        /// <summary>
        /// One flag per kernel argument, all false after construction.
        /// </summary>
        public bool[] ArgumentSet;

        internal int queryArgumentCount()
        {
            nint oclParam, sizeRet;
            uint result;

            int rResult = -1;

            // Four bytes of unmanaged memory receive the value of kernel info parameter 4497, and
            // the size-returned output is ignored. The buffer is freed after its value is read as
            // a uint.
            oclParam = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetKernelInfo(Handle, 4497u, 4, oclParam, out sizeRet);
            result = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(oclParam);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(oclParam);


            // A uint above int.MaxValue turns negative in this cast, and the constructor's
            // Array.Resize then throws ArgumentOutOfRangeException.
            rResult = (int)result;

            return rResult;
        }

        internal int getWorkDimension()
        {
            int rResult;
            // The work dimension is the length of GlobalWorkSize, or 0 if the array is null. It is
            // 1 right after construction.
            if ((GlobalWorkSize) != null)
            {
                rResult = ((System.Array)GlobalWorkSize).Length;
            }
            else
            {
                rResult = 0;
            }

            return rResult;
        }

        internal void setWorkDimension(int aValue)
        {
            // Only 1, 2 or 3 are accepted; any other value leaves both arrays unchanged.
            // Array.Resize keeps existing entries, fills new ones with zero, and creates
            // LocalWorkSize if it is still null. Going from 1 to 3 turns GlobalWorkSize {g} into
            // {g, 0, 0}.
            if ((aValue > 0) && (aValue < 4))
            {
                System.Array.Resize<nuint>(ref GlobalWorkSize, aValue);
                System.Array.Resize<nuint>(ref LocalWorkSize, aValue);
            }
        }

        public OpenCLKernel(nint aContext, string name)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();      mbd.rbKt();      this.name = name;
            // The clCreateKernel status is overwritten by the info query made through
            // GetArgumentCount, so oclError after construction reflects that query.
            Handle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateKernel(aContext, name, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
            // Resizing the null array creates a one-element array holding 0, which makes the
            // default work dimension 1.
            System.Array.Resize<nuint>(ref GlobalWorkSize, 1);
            int argCount = GetArgumentCount();
            System.Array.Resize<bool>(ref ArgumentSet, argCount);
            int i;
            // Counting loop over 0 to argCount-1. When argCount is 0, last is -1 and the body is
            // skipped. Array.Resize already leaves every entry false, so the loop only sets that
            // state explicitly.
            int last = (argCount) - (1);
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    ArgumentSet[i] = false;
                    i++;
                }
                while (i != last);
            }
        }

        protected internal override void doDestroy()
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseKernel(Handle);
            base.doDestroy();
        }

        public void SetArgument(uint argIndex, nuint argSize, nint argPointer)
        {
            // Passes argSize bytes at argPointer to clSetKernelArg for argument argIndex and
            // stores the status in oclError.
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clSetKernelArg(Handle, argIndex, (nint)argSize, argPointer);
        }

        public unsafe void SetArgumentBuffer(uint argIndex, OpenCLBuffer argObject)
        {
            OpenCLKernel instance = this;
            MMj voxelPointer;
            // The buffer handle is placed in an MMj struct, which is marshalled to unmanaged
            // memory; that address is passed with the size of a native pointer. The OpenCL
            // standard has clSetKernelArg copy the argument data, so the memory may be freed right
            // after the call.
            voxelPointer.WZR = argObject.Handle;

            nint argPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(MMj));
            System.Runtime.InteropServices.Marshal.StructureToPtr<MMj>(voxelPointer, argPointer, false);
            instance.SetArgument(argIndex, (uint)sizeof(nint), argPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(argPointer);
        }

        public unsafe void SetArgumentObject(uint argIndex, FMA argObject)
        {
            OpenCLKernel instance = this;
            // Unlike SetArgumentBuffer, the value of the wZL field is passed directly as the
            // argument pointer, with no copy to unmanaged memory.
            instance.SetArgument(argIndex, (uint)sizeof(nint), argObject.wZL);
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Queries OpenCL on every call instead of returning a cached count, and sets oclError as a
        /// side effect.
        /// </summary>
        public int GetArgumentCount()
        {
            OpenCLKernel instance = this;
            return instance.queryArgumentCount();
        }

        public int GetWorkDimension()
        {
            OpenCLKernel instance = this;
            return instance.getWorkDimension();
        }

        public void SetWorkDimension(int aValue)
        {
            OpenCLKernel instance = this;
            instance.setWorkDimension(aValue);
        }
    }

    /// <summary>
    /// Holds per-device program binaries for the binary OpenCLProgram constructor. Its fields are
    /// only read in the code here, and doDestroy releases no native handle.
    /// </summary>
    internal class OpenCLKernelBinary : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        private uint deviceCount;

        private nint[] devices;

        private nuint[] binarySizes;

        private byte[][] binaries;

        private string name;
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        public uint GetDeviceCount()
        {
            return deviceCount;
        }

        /// <summary>
        /// Returns the stored array itself, so changes a caller makes are seen by later readers.
        /// The same holds for the other array getters.
        /// </summary>
        public nint[] GetDevices()
        {
            return devices;
        }

        public nuint[] GetBinarySizes()
        {
            return binarySizes;
        }

        public byte[][] GetBinaries()
        {
            return binaries;
        }

        public string GetName()
        {
            return name;
        }
    }

    /// <summary>
    /// Owns a program object created from one source string or from per-device binaries, and builds
    /// it right after creation.
    /// </summary>
    internal class OpenCLProgram : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal nint Handle;

        public OpenCLProgram(nint aContext, string aSource, string options)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();      mbd.rbKt();      string[] oclSource = null;
            // The single source string is wrapped in a one-element array and passed with a count
            // of 1 and no lengths array.
            System.Array.Resize<string>(ref oclSource, 1);
            oclSource[0] = aSource;
            Handle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateProgramWithSource(aContext, 1, oclSource, null, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
            // Builds for all devices of the context, passing a count of 0 and no device list.
            // Options that IsStringEmpty judges empty are passed as null. Afterwards oclError
            // holds the build status, which overwrites the creation status.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(options))
            {
                LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clBuildProgram(Handle, 0, null, options, null, 0);
            }
            else
            {
                LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clBuildProgram(Handle, 0, null, null, null, 0);
            }
        }

        public OpenCLProgram(nint aContext, OpenCLKernelBinary aKernel, string options)
        {
            // Builds three parallel arrays with one entry per device: the device entry, the binary
            // length, and an unmanaged copy of the binary.
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();      mbd.rbKt();      cMc[] pDco = null;
            nint[] pLengths = null;
            nint[] ptrArray = null;
            System.Runtime.InteropServices.GCHandle pinnedArray;
            int i;
            int last = (int)(aKernel.GetDeviceCount());
            System.Array.Resize<cMc>(ref pDco, last);
            last = (int)(aKernel.GetDeviceCount());
            System.Array.Resize<nint>(ref pLengths, last);
            last = (int)(aKernel.GetDeviceCount());
            System.Array.Resize<nint>(ref ptrArray, last);
            // GetDeviceCount returns a uint, so a count of 0 makes the subtraction wrap to
            // uint.MaxValue. The int cast turns that into -1 in the default unchecked context, and
            // the loop is skipped. With 2 devices, last is 1, becomes 2 after the increment, and
            // the body runs for i = 0 and 1.
            last = (int)((aKernel.GetDeviceCount()) - (1));
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    pDco[i].cZh = aKernel.GetDevices()[i];
                    pLengths[i] = (nint)aKernel.GetBinarySizes()[i];
                    // Each binary is copied into its own unmanaged block of its listed size.
                    // Marshal.Copy throws if the managed binary is shorter than that size, and the
                    // int cast limits one binary to int.MaxValue bytes.
                    ptrArray[i] = System.Runtime.InteropServices.Marshal.AllocHGlobal((nint)aKernel.GetBinarySizes()[i]);
                    System.Runtime.InteropServices.Marshal.Copy(aKernel.GetBinaries()[i], 0, ptrArray[i], (int)aKernel.GetBinarySizes()[i]);

                    i++;
                }
                while (i != last);
            }

            // The pointer array is pinned so its address stays fixed while
            // clCreateProgramWithBinary reads the per-device pointers from it. The binary-status
            // output is passed as 0.
            pinnedArray = System.Runtime.InteropServices.GCHandle.Alloc(ptrArray, System.Runtime.InteropServices.GCHandleType.Pinned);
            Handle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateProgramWithBinary(aContext, aKernel.GetDeviceCount(), pDco, pLengths, pinnedArray.AddrOfPinnedObject(), 0, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);

            // Frees every unmanaged binary copy once the create call has returned, then unpins the
            // pointer array, all before the build.
            last = (int)((aKernel.GetDeviceCount()) - (1));
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(ptrArray[i]);

                    i++;
                }
                while (i != last);
            }

            pinnedArray.Free();
            // Builds only for the listed devices, with the same rule for empty options as the
            // source constructor.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(options))
            {
                LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clBuildProgram(Handle, aKernel.GetDeviceCount(), pDco, options, null, 0);
            }
            else
            {
                LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clBuildProgram(Handle, aKernel.GetDeviceCount(), pDco, null, null, 0);
            }
        }

        protected internal override void doDestroy()
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseProgram(Handle);
            base.doDestroy();
        }

        /// <summary>
        /// The program Handle goes into the kernel constructor's first parameter, which
        /// clCreateKernel receives as the program. The caller owns the returned kernel and must
        /// dispose it.
        /// </summary>
        public OpenCLKernel CreateKernel(string Name)
        {
            OpenCLKernel rResult = new OpenCLKernel(Handle, Name);
            return rResult;
        }
    }

    /// <summary>
    /// Owns a command queue and moves data between host memory and buffer or image objects. Each
    /// transfer blocks and then waits for the whole queue.
    /// </summary>
    internal class OpenCLCommandQueue : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal nint Handle;

        public OpenCLCommandQueue(nint aContext, nint aDevice, bool OutOfOrder, bool ProfilingEnable)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();      mbd.rbKt();      ulong props = 0ul;
            // OutOfOrder sets bit 1 and ProfilingEnable sets bit 2, so both set gives 3.
            if (OutOfOrder)
            {
                props |= 1ul;
            }

            if (ProfilingEnable)
            {
                props |= 2ul;
            }

            // The context is passed before the device here, matching the constructor's parameter
            // order.
            Handle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateCommandQueue(aContext, aDevice, props, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
        }

        protected internal override void doDestroy()
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseCommandQueue(Handle);
            base.doDestroy();
        }

        // Requests reading from buffer into host buffer
        public void ReadBuffer(OpenCLBuffer aBuffer, nuint aSize, nint aPointer)
        {
            // The read is enqueued as blocking (1) at offset 0 with no wait list, and the returned
            // event is not used. On a non-zero status the method returns with that status in
            // oclError and skips clFinish. Otherwise clFinish waits for every command in the
            // queue.
            mMa hevent;
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clEnqueueReadBuffer(Handle, aBuffer.Handle, 1, 0, (nint)aSize, aPointer, 0, null, out hevent);
            if (LorlaRel.RENNORIX.OpenCL.__Global.oclError != 0)
            {
                return;
            }

            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clFinish(Handle);
        }

        public void WriteBuffer(OpenCLBuffer aBuffer, nuint aSize, nint aPointer)
        {
            mMa hevent;
            // Same blocking pattern as ReadBuffer in the other direction: aSize bytes from
            // aPointer go to the start of the buffer.
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clEnqueueWriteBuffer(Handle, aBuffer.Handle, 1, 0, (nint)aSize, aPointer, 0, null, out hevent);
            if (LorlaRel.RENNORIX.OpenCL.__Global.oclError != 0)
            {
                return;
            }

            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clFinish(Handle);
        }

        public void ReadImage(OpenCLImage2D aImage, nuint x, nuint y, nint aPointer)
        {
            // The origin is always the image corner (0, 0, 0), and x and y are the region's width
            // and height, with a depth of 1. For x = 640 and y = 480, the 640 by 480 block
            // starting at the corner is read.
            nuint[] origin = new nuint[3];
            nuint[] region = new nuint[3];


            nint[] origin_ptr = null;
            nint[] region_ptr = null;

            int i;
            mMa hevent;

            origin[0] = 0;
            origin[1] = 0;
            origin[2] = 0;
            region[0] = x;
            region[1] = y;
            region[2] = 1;

            // The nuint origin and region values are copied into nint arrays of three entries each
            // for the native call.
            System.Array.Resize<nint>(ref origin_ptr, 3);
            int last = (3) - (1);
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    origin_ptr[i] = (nint)origin[i];

                    i++;
                }
                while (i != last);
            }

            System.Array.Resize<nint>(ref region_ptr, 3);
            last = (3) - (1);
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    region_ptr[i] = (nint)region[i];

                    i++;
                }
                while (i != last);
            }

            // Row and slice pitch are passed as 0, which under the OpenCL standard means tightly
            // packed host data, with pitches computed from the region and element size. Status
            // handling is the same as in ReadBuffer.
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clEnqueueReadImage(Handle, aImage.Handle, 1, origin_ptr, region_ptr, 0, 0, aPointer, 0, null, out hevent);
            if (LorlaRel.RENNORIX.OpenCL.__Global.oclError != 0)
            {
                return;
            }

            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clFinish(Handle);
        }

        public void WriteImage(OpenCLImage2D aImage, nuint x, nuint y, nint aPointer)
        {
            // Mirrors ReadImage: region (x, y, 1) from origin (0, 0, 0), tightly packed host rows,
            // a blocking write, then clFinish.
            nuint[] origin = new nuint[3];
            nuint[] region = new nuint[3];


            nint[] origin_ptr = null;
            nint[] region_ptr = null;

            int i;
            mMa hevent;

            origin[0] = 0;
            origin[1] = 0;
            origin[2] = 0;
            region[0] = x;
            region[1] = y;
            region[2] = 1;

            System.Array.Resize<nint>(ref origin_ptr, 3);
            int last = (3) - (1);
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    origin_ptr[i] = (nint)origin[i];

                    i++;
                }
                while (i != last);
            }

            System.Array.Resize<nint>(ref region_ptr, 3);
            last = (3) - (1);
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    region_ptr[i] = (nint)region[i];

                    i++;
                }
                while (i != last);
            }

            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clEnqueueWriteImage(Handle, aImage.Handle, 1, origin_ptr, region_ptr, 0, 0, aPointer, 0, null, out hevent);
            if (LorlaRel.RENNORIX.OpenCL.__Global.oclError != 0)
            {
                return;
            }

            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clFinish(Handle);
        }

        public void Finish()
        {
            // Waits for all commands in the queue and stores the status in oclError.
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clFinish(Handle);
        }
    }

    /// <summary>
    /// Owns a context for a single device and caches one value queried from it at construction.
    /// </summary>
    internal class OpenCLContext : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal nint Handle;

        private uint deviceCount;

        public OpenCLContext(nint aDevice)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();      mbd.rbKt();      cMc hwr;
            cMc[] pDco = null;
            // The device handle is placed in a one-element cMc array. The context is created with
            // no properties and no notification callback.
            hwr.cZh = aDevice;

            System.Array.Resize<cMc>(ref pDco, 1);

            pDco[0] = hwr;


            Handle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateContext(null, 1, pDco, null, 0, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);

            nint result;
            nint size;
            // Four bytes receive the value of context info parameter 4227, which is read as a uint
            // into deviceCount; the size-returned output is ignored. This query's status
            // overwrites the clCreateContext status in oclError.
            size = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetContextInfo(Handle, 4227u, 4, size, out result);
            deviceCount = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(size);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(size);
        }

        protected internal override void doDestroy()
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseContext(Handle);
            base.doDestroy();
        }

        /// <summary>
        /// Returns the value cached at construction without querying again.
        /// </summary>
        public uint GetDeviceCount()
        {
            return deviceCount;
        }
    }

}
