using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.OpenCL
{
    public class DRAROVEL_OpenCLProgram : DRAROVEL_ObjectDisposable
    {
        internal Object oDevice                 = null;
        internal Object oCommandQueue           = null;
        internal Object oProgram                = null;
        internal TList<Object> oKernelList      = null;
        internal String sKernel                 = null;
        internal TList<Object> oBufferList      = null;
        internal bool bPrepared;
        internal Int32 FKernelIndex;
        internal Boolean FCacheBinaries;

        /// <summary>
        /// Number of kernels.
        /// </summary>
        public int KernelCount
        {
            get { return fget_KernelCount(); }
        }
        internal  Int32 fget_KernelCount()
        {
            return oKernelList.Count;
        }

        /// <summary>
        /// Kernel's index currently being used.
        /// </summary>
        public int KernelIndex
        {
            get { return fget_KernelIndex(); }
            set { fset_KernelIndex(value); }
        }
        internal  Int32 fget_KernelIndex()
        {
            return FKernelIndex;
        }
        internal  void fset_KernelIndex(Int32 _val)
        {
            // Values outside 0 to KernelCount - 1 are ignored, and the current index stays as it
            // was.
            if( _val >= 0 && _val < oKernelList.Count )
                FKernelIndex = _val;
        }

        /// <summary>
        /// Kernel's name.
        /// </summary>
        public string KernelName
        {
            get { return fget_KernelName(); }
        }
        internal  String fget_KernelName()
        {
            // These accessors all act on the kernel at KernelIndex, so a program must be loaded
            // before they are used.
            T_clKernel l_kern = oKernelList[FKernelIndex] as T_clKernel;
            return l_kern.Name;
        }

        /// <summary>
        /// Kernel's arguments count.
        /// </summary>
        public int ArgumentCount
        {
            get { return fget_ArgumentCount(); }

        }
        internal  Int32 fget_ArgumentCount()
        {
            nint ptr, retSize;
            Int32 result = -1;
            T_clKernel l_kern;
            uint nr;

            // With no kernels loaded, this returns -1 instead of a count.
            if (oKernelList.Count == 0)
                return result;

            l_kern = oKernelList[FKernelIndex] as T_clKernel;
            ptr = Marshal.AllocHGlobal(sizeof(UInt32));
            // The reply is written into a 4-byte unmanaged block, read back as an unsigned value,
            // and the block is freed before returning.
            __Global.oclError = __Global.clGetKernelInfo(l_kern.pKernel, 0x1191, sizeof(UInt32), ptr, out retSize);
            nr = (uint)Marshal.ReadInt32(ptr);
            Marshal.FreeHGlobal(ptr);
            result = (int)nr;

            return result;
        }

        /// <summary>
        /// Dimension count of the work-items specifying the global work-items and work-items in the work-group.
        /// </summary>
        public int WorkDimension
        {
            get { return fget_WorkDimension(); }
            set { fset_WorkDimension(value); }
        }
        internal  Int32 fget_WorkDimension()
        {
            T_clKernel l_kern = oKernelList[FKernelIndex] as T_clKernel;
            return l_kern.WorkDimension;
        }
        internal  void fset_WorkDimension(Int32 _val)
        {
            T_clKernel l_kern = oKernelList[FKernelIndex] as T_clKernel;
            l_kern.WorkDimension = _val;
        }

        /// <summary>
        /// Points to an array of N values for N-dimensional global index space used to determine the global ID.
        /// </summary>
        /// <param name="_idx"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.IndexerName("GlobalWorkSizes")]
        public nuint this[int _idx]
        {
            get { return fget_GlobalWorkSizes(_idx); }
            set { fset_GlobalWorkSizes(_idx, value); }
        }
        internal  nuint fget_GlobalWorkSizes(Int32 _idx)
        {
            T_clKernel l_kern = oKernelList[FKernelIndex] as T_clKernel;
            return l_kern.GlobalWorkSizes[_idx];
        }
        internal  void fset_GlobalWorkSizes(Int32 _idx, nuint _val)
        {
            T_clKernel l_kern = oKernelList[FKernelIndex] as T_clKernel;
            l_kern.GlobalWorkSizes[_idx] = _val;
        }

        /// <summary>
        /// Points to an array of N values for N-dimensional local index space used to determine how to divide the global
        /// work-items into work-groups.
        /// </summary>
        /// <param name="_idx"></param>
        /// <returns></returns>
        public nuint get_LocalWorkSizes(int _idx)
        {
            return fget_LocalWorkSizes(_idx);
        }
        public void set_LocalWorkSizes(int _idx, nuint value)
        {
            fset_LocalWorkSizes(_idx, value);
        }
        internal  nuint fget_LocalWorkSizes(Int32 _idx)
        {
            T_clKernel l_kern = oKernelList[FKernelIndex] as T_clKernel;
            return l_kern.LocalWorkSizes[_idx];
        }
        internal  void fset_LocalWorkSizes(Int32 _idx, nuint _val)
        {
            T_clKernel l_kern = oKernelList[FKernelIndex] as T_clKernel;
            l_kern.LocalWorkSizes[_idx] = _val;
        }

        /// <summary>
        /// Whether to save internally the compiled kernels' binaries for later reuse, default true.
        /// </summary>
        public Boolean CacheBinaries
        {
            get { return fget_CacheBinaries(); }
            set { fset_CacheBinaries(value); }
        }
        internal  Boolean fget_CacheBinaries()
        {
            return FCacheBinaries;
        }
        internal  void fset_CacheBinaries(Boolean _val)
        {
            // Setting the same value again does nothing. Before the program is prepared, only the
            // flag changes, and prepare then uses it the next time it runs.
            if (_val == FCacheBinaries)
                return;
            if (bPrepared)
            {
                // When caching is switched on after preparation, the program is added to the cache
                // under sKernel unless a binary is already stored under that name.
                if (_val)
                {
                    T_clBinaries l_bin = __Global.oclBinaries.Find(sKernel);
                    if (l_bin == null)
                        __Global.oclBinaries.Add(oProgram as T_clProgram, sKernel);
                }
                else
                    __Global.oclBinaries.Delete(sKernel);
            }
            FCacheBinaries = _val;
        }

        /// <summary>
        /// Last error code.
        /// </summary>
        public int ErrorCode
        {
            get { return fget_ErrorCode(); }
        }
        internal  Int32 fget_ErrorCode()
        {
            return __Global.oclError;
        }

        /// <summary>
        /// Loads the program and its first kernel on the active device. It uses the shared error
        /// code in __Global.oclError after each step to decide whether to continue.
        /// </summary>
        internal bool prepare( 
            String _source,
            String _kernel 
        )
        {
            T_clBinaries l_bin = null;
            bool result = false;

            Object l_obj;

            T_clDevice l_dev = __Global.oclActiveDevice.oDevice as T_clDevice;
            oDevice = l_dev;
            oCommandQueue = l_dev.CreateCommandQueue(false, false);

            // Each failure path frees the objects created so far, so a failed load leaves no
            // command queue, program or kernel behind.
            if (__Global.oclError != 0)
            {
                l_obj = oCommandQueue; LorlaRel.RTL.__Global.FreeObject(ref l_obj); oCommandQueue = l_obj;
                return result;
            }

            if (FCacheBinaries)
                    l_bin = __Global.oclBinaries.Find(_kernel);

            // A cached binary is used only when caching is on and a binary is stored under this
            // kernel name. Otherwise the program is built from the source text.
            if (FCacheBinaries && l_bin != null)
                oProgram = l_dev.CreateProgram(l_bin, "");
            else
                oProgram = l_dev.CreateProgram(_source, "");

            if (__Global.oclError != 0)
            {
                l_obj = oCommandQueue; LorlaRel.RTL.__Global.FreeObject(ref l_obj); oCommandQueue = l_obj;
                l_obj = oProgram; LorlaRel.RTL.__Global.FreeObject(ref l_obj); oProgram = l_obj;
                return result;
            }

            T_clKernel l_krn = (oProgram as T_clProgram).CreateKernel(_kernel);

            if (__Global.oclError != 0)
            {
                l_obj = oCommandQueue; LorlaRel.RTL.__Global.FreeObject(ref l_obj); oCommandQueue = l_obj;
                l_obj = oProgram; LorlaRel.RTL.__Global.FreeObject(ref l_obj); oProgram = l_obj;
                l_obj = l_krn; LorlaRel.RTL.__Global.FreeObject(ref l_obj); l_krn = (T_clKernel)l_obj;
                return result;
            }

            oKernelList.Add(l_krn);
            // The first kernel becomes the current one. Until this point FKernelIndex is -1, and
            // the accessors that index oKernelList cannot be used.
            FKernelIndex = 0;
            sKernel = _kernel;
            bPrepared = true;

            // save binaries if the option is ON
            if (FCacheBinaries && l_bin == null)
                __Global.oclBinaries.Add(oProgram as T_clProgram, _kernel);

            result = true;
            return result;
        }

        /// <summary>
        /// The new kernel is created from the program already loaded and becomes the current
        /// kernel. This returns false if no program has been loaded yet.
        /// </summary>
        internal bool enqueue(
            String _kernel
        )
        {
            bool result = false;

            if (oProgram == null)
                return result;
            T_clKernel l_krn = (oProgram as T_clProgram).CreateKernel(_kernel);

            if (__Global.oclError != 0)
            {
                Object l_obj = l_krn; LorlaRel.RTL.__Global.FreeObject(ref l_obj); l_krn = (T_clKernel)l_obj;
                return result;
            }

            oKernelList.Add(l_krn);
            // Kernels run in the order they were added, so each new kernel goes to the end of the
            // list and becomes the current one.
            FKernelIndex = oKernelList.Count - 1;

            result = true;
            return result;
        }

        /// <summary>
        /// Returns true only if the program is prepared and every argument of every kernel has been
        /// set. A kernel with no argument flags places no extra condition.
        /// </summary>
        internal bool ready()
        {
            bool result = bPrepared;
            T_clKernel l_krn;

            // For example, with two kernels whose flags are all true except one in the second
            // kernel, the result is false.
            for (int i = 0; i < KernelCount; i++)
            {
                l_krn = oKernelList[i] as T_clKernel;
                for (int j = 0; j < (l_krn.IsArgumentSet != null ? l_krn.IsArgumentSet.Length : 0); j++ )
                    result = (result && l_krn.IsArgumentSet[j]);
            }

            return result;
        }

        /// <summary>
        /// Create new instance.
        /// </summary>
        public DRAROVEL_OpenCLProgram()
        {
            // The constructor fails immediately when the OpenCL engine is not available, so a
            // constructed instance always has an engine to use.
            if (!__Global.GisOpenCLEngine().Available)
                throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_OPENCL_NOT_AVAILABLE), "", 0);
            oKernelList = new TList<Object>();
            oBufferList = new TList<Object>();
            bPrepared = false;
            // The index -1 means no kernel is loaded yet. The kernel accessors need a successful
            // load first.
            FKernelIndex = -1;
            // Caching is on by default.
            FCacheBinaries = true;
        }

        // used for destroy inner objects
        override protected internal void doDestroy()
        {
            // The kernels are released before the program that owns them, and the program is
            // released before the command queue.
            Object l_obj = oKernelList; LorlaRel.RTL.__Global.FreeObject( ref l_obj ); oKernelList = (TList<Object>)l_obj;
            l_obj = oProgram; LorlaRel.RTL.__Global.FreeObject( ref l_obj ); oProgram = l_obj;
            l_obj = oCommandQueue; LorlaRel.RTL.__Global.FreeObject( ref l_obj ); oCommandQueue = l_obj;
            l_obj = oBufferList; LorlaRel.RTL.__Global.FreeObject( ref l_obj ); oBufferList = (TList<Object>)l_obj;

            base.doDestroy();
        }

        /// <summary>
        /// Loads the kernel program from the given string containing OpenCL kernel code.
        /// </summary>
        /// <param name="_source">Kernel source string with OpenCL kernel code</param>
        /// <param name="_kernel">Name of the specific kernel in the passed source code</param>
        /// <returns></returns>
        public bool LoadFromString(
            String _source,
            String _kernel
        )
        {
            var result = prepare(_source, _kernel);
            return result;
        }

        /// <summary>
        /// Loads the kernel program from the given source file (text).
        /// </summary>
        /// <param name="_path">Source file containing OpenCL kernel code</param>
        /// <param name="_kernel">Name of the specific kernel in the source file</param>
        /// <returns></returns>
        public bool LoadFromFile(
            String _path,
            String _kernel
        )
        {
            bool result = false;
            // A missing file makes this return false without loading anything.
            if (!LorlaRel.RTL.__Global.FileExists(_path))
                return result;

            String l_source = File.ReadAllText(_path);
            result = prepare(l_source, _kernel);

            return result;
        }

        /// <summary>
        /// Enqueues the new kernel within the existing loaded program. 
        /// All buffers shared by two or more kernels should use Share().
        /// </summary>
        /// <param name="_kernel"></param>
        /// <returns></returns>
        public bool EnqueueKernel(
            String _kernel
        )
        {
            var result = enqueue(_kernel);
            return result;
        }

        /// <summary>
        /// Sets the arguments value for a specific argument of a kernel string.
        /// </summary>
        /// <param name="_idx">Index of the argument Minimum value manages 0 (first argument)</param>
        /// <param name="_size">Size of the array passed to this argument in number of bytes</param>
        /// <param name="_data">Data assigned to this argument fo the kernel</param>
        /// <returns></returns>
        public bool SetArgument(
            int _idx,
            int _size,
            Object _data
        )
        {
            T_clKernel l_kern;
            bool result = false;

            if (!bPrepared)
                return result;

            l_kern = oKernelList[FKernelIndex] as T_clKernel;
            // The argument value is pinned so that its address stays fixed while the kernel copies
            // it.
            GCHandle gch = GCHandle.Alloc(_data, GCHandleType.Pinned);

            l_kern.SetArgument((uint)_idx, (nuint)(uint)_size, gch.AddrOfPinnedObject());

            gch.Free();

            if (__Global.oclError != 0)
                return result;

            // An argument is flagged as set only after the call succeeds. Execute refuses to run
            // until every flag is true.
            l_kern.IsArgumentSet[_idx] = true;

            result = true;
            return result;
        }

        /// <summary>
        /// Sets the arguments value for a specific argument of a kernel for special memory allocator types.
        /// </summary>
        /// <param name="_idx">Index of the argument Minimum value manages 0 (first argument).</param>
        /// <param name="_flags">Memory allocator type flags.</param>
        /// <param name="_size">Size of the array passed to this argument in number of bytes</param>
        /// <param name="_data">Data assigned to this argument for the kernel.</param>
        /// <returns></returns>
        public bool SetArgument(
            int _idx,
            DRAROVEL_OpenCLMemoryFlag _flags,
            int _size,
            Object _data
        )
        {
            Object l_data;
            GCHandle gch;
            T_clDevice l_dev;
            T_clKernel l_kern;
            T_clCommandQueue l_queue;
            T_clBuffer l_buff, l_fnd;
            byte[] l_dat = null;
            Int32 i;
            bool result = false;

            if (!bPrepared)
                return result;

            l_dev = oDevice as T_clDevice;
            l_queue = oCommandQueue as T_clCommandQueue;

            // The buffer records the current kernel index and the argument index so that
            // ShareArgument and ReadBuffer can find it later by that pair.
            l_buff = l_dev.CreateBuffer(_flags, (uint)_size, 0, FKernelIndex, _idx);

            // A null argument still gets a device buffer of _size bytes, filled with zeros, so the
            // kernel never reads uninitialised memory.
            if (_data == null)
            {
                Array.Resize<byte>(ref l_dat, _size);
                Array.Clear(l_dat, 0, _size);
                l_data = l_dat;
            }
            else
                l_data = _data;

            // The data is pinned only for the length of the write, so the garbage collector cannot
            // move it while its address is in use.
            gch = GCHandle.Alloc(l_data, GCHandleType.Pinned);
            l_queue.WriteBuffer(l_buff, (uint)_size, gch.AddrOfPinnedObject());
            gch.Free();

            if (__Global.oclError != 0)
                return result;

            for (i = 0; i < oBufferList.Count; i++)
            {
                l_fnd = oBufferList[i] as T_clBuffer;
                if ((l_fnd.KernelIndex == FKernelIndex) && (l_fnd.ArgumentIndex == _idx))
                    // release old attached buffer
                {
                    // Only the first buffer matching this kernel and argument is dropped from the
                    // list before the new one is added, so each kernel and argument pair keeps at
                    // most one entry when buffers are set through this method.
                    oBufferList.RemoveAt(i);
                    break;
                }
            }

            oBufferList.Add(l_buff);
            l_kern = oKernelList[FKernelIndex] as T_clKernel;
            l_kern.SetArgument((uint)_idx, l_buff);

            if (__Global.oclError != 0)
                return result;

            l_kern.IsArgumentSet[_idx] = true;

            result = true;
            return result;
        }

        /// <summary>
        /// Share the buffer of another kernel in the same Program source.
        /// </summary>
        /// <param name="_idx">Index of the local argument.</param>
        /// <param name="_keridx">Kernel index from which to copy the same argument's buffer.</param>
        /// <param name="_argidx">Kernel argument index from which to copy the same argument's buffer.</param>
        /// <returns></returns>
        public bool ShareArgument(
            int _idx,
            int _keridx,
            int _argidx
        )
        {
            T_clKernel l_kern;
            T_clBuffer l_buff, l_fnd;
            int i;
            bool result = false;

            l_buff = null;

            // Looks for the buffer that SetArgument stored for the given kernel index and argument
            // index, and binds it to argument _idx of the current kernel.
            for (i = 0; i < oBufferList.Count; i++)
            {
                l_fnd = oBufferList[i] as T_clBuffer;
                if ((l_fnd.KernelIndex == _keridx) && (l_fnd.ArgumentIndex == _argidx))
                {
                    l_buff = l_fnd;
                    break;
                }
            }
            if (l_buff == null)
                return result;

            l_kern = oKernelList[FKernelIndex] as T_clKernel;
            l_kern.SetArgument((uint)_idx, l_buff);

            if (__Global.oclError != 0)
                return result;

            l_kern.IsArgumentSet[_idx] = true;

            result = true;
            return result;
        }

        /// <summary>
        /// Check if an argument value has been set.
        /// </summary>
        /// <param name="_idx">Index of the argument</param>
        /// <returns></returns>
        public bool CheckArgument(
            int _idx
        )
        {
            T_clKernel l_kern = oKernelList[FKernelIndex] as T_clKernel;
            return l_kern.IsArgumentSet[_idx];
        }

        /// <summary>
        /// Runs the created OpenCL application 1) executing kernels and 2) Finishing all tasks in the attached command queue.
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            T_clKernel l_kern;
            T_clCommandQueue l_queue;
            Int32 i;
            bool result = false;

            // Nothing is enqueued unless every kernel has all its arguments set.
            if (!ready())
                return result;

            l_queue = oCommandQueue as T_clCommandQueue;
            // All kernels are enqueued in list order. The first enqueue error stops the loop
            // before the queue runs.
            for (i = 0; i < oKernelList.Count; i++)
            {
                l_kern = oKernelList[i] as T_clKernel;
                l_queue.Enqueue(l_kern);
                if (__Global.oclError != 0)
                    return result;
            }

            // Runs the queued kernels. Results can only be read with ReadBuffer after this step.
            l_queue.Execute();

            if ( __Global.oclError != 0 )
                return result;

            result = true;
            return result;
        }

        /// <summary>
        /// Read the buffer for an specific kernel argument.
        /// </summary>
        /// <param name="_idx">Argument's index.</param>
        /// <param name="_size">Size of the array passed to this argument in number of bytes</param>
        /// <param name="_data">Buffer containing the rsult.</param>
        /// <returns></returns>
        public bool ReadBuffer(
            int _idx, 
            int _size, 
            Object _data 
        )
        {
            GCHandle gch;
            T_clCommandQueue l_queue;
            T_clBuffer l_buff, l_fnd;
            bool result = false;

            l_queue = oCommandQueue as T_clCommandQueue;

            // find the buffer
            l_buff = null;
            // Only buffers created for the current kernel are searched. To read an argument of
            // another kernel, set KernelIndex to that kernel first.
            for (int i = 0; i < oBufferList.Count; i++)
            {
                l_fnd = oBufferList[i] as T_clBuffer;
                if ((l_fnd.KernelIndex == FKernelIndex) && (l_fnd.ArgumentIndex == _idx))
                {
                    l_buff = l_fnd;
                    break;
                }
            }
            // Returns false when no buffer is attached to this argument, for example when its
            // value was set without memory flags.
            if (l_buff == null)
                return result;

            // _data must be large enough for _size bytes, because the read writes directly into
            // the pinned object.
            gch = GCHandle.Alloc(_data, GCHandleType.Pinned);
            l_queue.ReadBuffer(l_buff, (uint)_size, gch.AddrOfPinnedObject());

            gch.Free();

            if (__Global.oclError != 0)
                return result;

            result = true;
            return result;
        }
    }
}
