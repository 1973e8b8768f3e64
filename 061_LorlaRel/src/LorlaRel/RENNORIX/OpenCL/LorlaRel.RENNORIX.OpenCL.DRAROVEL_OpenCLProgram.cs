using System ;
using System.Runtime.InteropServices ;

using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX.OpenCL
{
    /// <summary>
    ///   OpenCL program with its kernels and arguments.
    /// </summary>
    public class DRAROVEL_OpenCLProgram : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// program and context belong to this object and are freed with it; oclProg holds the
        /// device they were built for.
        /// </summary>
        internal object program;
        internal object context;
        internal object oclProg;
        /// <summary>
        /// Kernels of this program in load order; index 0 comes from LoadFromString or
        /// LoadFromFile, later ones from EnqueueKernel.
        /// </summary>
        internal TList<object> kernels;
        /// <summary>
        /// Device buffers made by the buffer overload of SetArgument, each tagged with its kernel
        /// and argument index for lookup by ShareArgument and ReadBuffer.
        /// </summary>
        internal TList<object> args;
        internal string sourceName;
        internal bool builded;
        /// <summary>
        /// Current kernel index; it is -1 until a kernel is loaded, and members that index kernels
        /// with it fail before then.
        /// </summary>
        internal int curKernel;
        internal bool cacheBin;
    
        internal int fget_KernelCount()
        {
            int res = kernels.Count;

            return res;
        }

        internal int fget_KernelIndex()
        {
            int res = curKernel;

            return res;
        }

        internal void fset_KernelIndex( int _value )
        {
            // Out-of-range values are ignored, leaving the selection unchanged.
            if( _value >= 0 && _value < kernels.Count )
                    curKernel = _value;
        }

        internal string fget_KernelName()
        {
            Internal.oclKernel kernel = kernels[curKernel] as Internal.oclKernel;
            string name = kernel.Name ;

            return name;
        }

        /// <summary>
        /// Counts arguments of the current kernel; -1 means no kernel is loaded.
        /// </summary>
        internal int fget_ArgumentCount()
        {
            int res = -1;

            if (kernels.Count == 0)
            {
                return res;
            }

            Internal.oclKernel kernel = kernels[curKernel] as Internal.oclKernel;
            IntPtr param;

            // Four bytes hold the 32-bit argument count the query writes.
            IntPtr vptr = Marshal.AllocHGlobal(4);

            // The status goes to the shared error code; the buffer is read afterwards whether or
            // not the query succeeded.
            __Global.oclError =  __Global.clGetKernelInfo(
                        kernel.krnHandl, 
                        __Global.CL_KERNEL_NUM_ARGS,
                        (IntPtr)4, 
                        vptr, 
                        out param
                   );

            uint argCount = (uint)Marshal.ReadInt32(vptr);
            Marshal.FreeHGlobal(vptr); 

            res = (int)argCount;
            return res;
        }

        internal int fget_WorkDimension()
        {
            Internal.oclKernel kernel = kernels[curKernel] as Internal.oclKernel;
            int res = kernel.work_dim;

            return res;
        }

        internal void fset_WorkDimension( int _value )
        {
            Internal.oclKernel kernel = kernels[curKernel] as Internal.oclKernel;
            kernel.work_dim = _value;
        }

        /// <summary>
        /// The index selects the dimension within the current kernel's work sizes.
        /// </summary>
        internal nuint fget_GlobalWorkSize(int _idx)
        {
            var kernel = (kernels[curKernel] as Internal.oclKernel);
            nuint val = kernel.global_work_size[_idx];

            return val;
        }

        internal void fset_GlobalWorkSize(int _idx, nuint _value)
        {
            var kernel = (kernels[curKernel] as Internal.oclKernel);
            kernel.global_work_size[_idx] = _value;
        }

        internal nuint fget_LocalWorkSize( int _idx )
        {
            var kernel = (kernels[curKernel] as Internal.oclKernel);
            nuint val = kernel.local_work_size[_idx];

            return val;
         }

        internal void fset_LocalWorkSize( int _idx, nuint _value )
        {
            var kernel = (kernels[curKernel] as Internal.oclKernel);
            kernel.local_work_size[_idx] = _value;
        }

        internal bool fget_CacheBinaries()
        {
            return cacheBin;
        }

        /// <summary>
        /// After a build the shared cache is updated right away: enabling adds this program's
        /// binary under its source name if absent, and disabling removes it.
        /// </summary>
        internal void fset_CacheBinaries( bool _value )
        {
            if( _value == cacheBin ) 
                return;

            if( builded )
            {
                if( _value == true )
                {
                    Internal.oclProgramBinary programBinary;

                    programBinary = __Global.oclBinaries.get( sourceName ); 

                    if( programBinary == null )
                    {
                        __Global.oclBinaries.add( program as Internal.oclProgram, sourceName ); 
                    }
                }
                else
                {
                    __Global.oclBinaries.remove( sourceName ); 
                }
            }

            cacheBin = _value;
        }

        internal int fget_ErrorCode()
        {
	        int res =  __Global.oclError;

	        return res;
        }

        /// <summary>
        /// Builds the program for the active device, reusing a cached binary keyed by the kernel
        /// name when caching is on, and adds that kernel as index 0.
        /// </summary>
        internal bool compile(string _src, string _kernel)
        {
            bool resBln = false;

            Internal.oclDevice device = __Global.oclActiveDevice.oclPriv as Internal.oclDevice;
            oclProg = device;
            // Every step reports through the shared error code, so the check must follow each call
            // before the next one.
            context = device.createContext( false, false );

            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                LorlaRel.RTL.__Global.FreeObject( ref context );
                return resBln;
            }

            Internal.oclProgramBinary pgBin = null;
            if( cacheBin )
                pgBin = __Global.oclBinaries.get( _kernel );
            

            // The cached binary is keyed by kernel name, not by source text, so two different
            // sources using the same kernel name share one cache entry.
            if( cacheBin == true && pgBin != null )
                program = device.createProgram( pgBin, ""); 
            else
                program = device.createProgram( _src, "" ); 

            
            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                LorlaRel.RTL.__Global.FreeObject( ref context );
                LorlaRel.RTL.__Global.FreeObject( ref program );
                return resBln;
            }
                

            Internal.oclKernel kernel = (program as Internal.oclProgram).getKernel(_kernel);
            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                LorlaRel.RTL.__Global.FreeObject( ref context );
                LorlaRel.RTL.__Global.FreeObject( ref program );
                object krn = kernel;
                LorlaRel.RTL.__Global.FreeObject( ref krn );
                return resBln;
            }

            // A second successful compile appends another kernel but still resets the selection to
            // 0.
            kernels.Add(kernel);
            curKernel = 0;

            sourceName = _kernel;

            builded = true;
            
            // Only a program built from source is added, so a program loaded from the cache is
            // never stored twice.
            if( cacheBin == true && pgBin == null )
            {
                __Global.oclBinaries.add( program as Internal.oclProgram, _kernel );
            }
            
            resBln = true;
            return resBln;
        }
        
        /// <summary>
        /// Needs a compiled program; the new kernel is selected so following argument calls apply
        /// to it.
        /// </summary>
        internal bool queryKernel(string _kernel)
        {
            Internal.oclKernel kernel;
            bool resBln = false;

            if( program == null )
                    return resBln;

            kernel = (program as Internal.oclProgram).getKernel(_kernel);

            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                object krn = kernel;
                LorlaRel.RTL.__Global.FreeObject( ref krn );
                return resBln;
            }

            kernels.Add(kernel);
            curKernel = kernels.Count-1;

            resBln = true;
            return resBln;
        }

        /// <summary>
        /// True only when the program is built and every argument slot of every kernel has been
        /// set.
        /// </summary>
        bool checkAges()
        {
            DRAROVEL_OpenCLProgram res = this;

            Internal.oclKernel kernel;
            bool status = builded;

            for( int l = 0; l <= res.KernelCount-1; l++ )
            {
                kernel = (kernels[l] as Internal.oclKernel);

                // A kernel with no argument slot array counts as fully set.
                int dim = (kernel.Age != null ? kernel.Age.Length : 0);
                for( int k = 0; k <= dim-1; k++ )
                    status = status && kernel.Age[k];
            }

	        return status;
        }

        #region .ctor
            /// <summary>
            ///   Default constructor.
            /// </summary>
            public DRAROVEL_OpenCLProgram()
                : base()
            {
                // Constructing a program checks Available, which can trigger OpenCL loading and
                // enumeration; it throws when OpenCL is unusable.
                if( !__Global.GisOpenCLEngine().Available )
                    throw new EGIS_Exception( RENNORIX.__Global._rsrc( RENNORIX.__Global.GIS_RS_ERR_OPENCL_NOT_AVAILABLE ), "", 0 );

                 kernels = new TList<Object>();
                 args  = new TList<Object>();
                 builded = false;
                 curKernel = -1;
                 // Binary caching is on by default.
                 cacheBin = true;
            }
        #endregion

        #region Dispose
            /// <inheritdoc/>
            protected internal override void doDestroy()
            {
                // Kernels are freed before the program and context they were created from.
                object obj = kernels;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                kernels = (TList<Object>)obj;
                LorlaRel.RTL.__Global.FreeObject(ref program);
                LorlaRel.RTL.__Global.FreeObject(ref context);
                obj = args;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                args = (TList<Object>)obj;
                base.doDestroy();
            }
        #endregion // Dispose


        // Public methods ----------------------------------------------------

        /// <summary>
        ///   Load source code from string.
        /// </summary>
        /// <param name="_source">
        ///   source of the OpenCL built program
        /// </param>
        /// <param name="_kernel">
        ///   name an alias of the kernel function  
        /// </param>
        /// <returns>
        ///   True if kernel was loaded successfully. False otherwise.
        /// </returns>
        public bool LoadFromString( string _source, string _kernel )
        {
            return compile( _source, _kernel );
        }

        /// <summary>
        ///   Load from file.
        /// </summary>
        /// <param name="_path">
        ///   path to the source file file of the OpenCL a program
        /// </param>
        /// <param name="_kernel">
        ///   name an alias of the kernel function  
        /// </param>
        /// <returns>
        ///   True if kernel was loaded successfully. False otherwise.
        /// </returns>
        public bool LoadFromFile( string _path, string _kernel )
        {
            bool resBln = false;
            // A missing file returns false without reading; read errors from an existing file
            // propagate as exceptions.
            if( !LorlaRel.RTL.__Global.FileExists( _path ) )
            {
                return resBln;
            }
            string src = System.IO.File.ReadAllText(_path);

            resBln = compile(src, _kernel);
            return resBln;
        }

        /// <summary>
        ///   Add additional kernel function to the main program.
        /// </summary>
        /// <param name="_kernel">
        ///   name an alias of the kernel function to add 
        /// </param>
        /// <returns>
        ///   True if succeeded otherwise - false.
        /// </returns>
        public bool EnqueueKernel( string _kernel )
        {
            return queryKernel( _kernel );
        }

        /// <summary>
        ///   Set program configuration.
        /// </summary>
        /// <param name="_idx">
        ///   argument index
        /// </param>
        /// <param name="_size">
        ///   argument size in bytes
        /// </param>
        /// <param name="_data">
        ///   argument source
        /// </param>
        /// <returns>
        ///   True if loaded successfully. False otherwise.
        /// </returns>
        public bool SetArgument( int _idx, int _size, Object _data )
        {
            // Passes a value argument by pinning _data just for the call; _size is the byte count
            // handed to the kernel.
            bool resBln = false;

            if( !builded )
            {
                return resBln;
            }

            Internal.oclKernel kernel = kernels[curKernel] as Internal.oclKernel;
            // The pin ensures the collector cannot move the data while its address is handed to
            // the native call.
            GCHandle _gch = GCHandle.Alloc(_data, GCHandleType.Pinned);
            kernel.setArg( (uint)_idx, (uint)_size, _gch.AddrOfPinnedObject() );

            _gch.Free();

            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                return resBln;
            }

            // Marks the slot set, which Execute requires for every argument before it runs.
            kernel.Age[_idx] = true;
            resBln = true;
            return resBln;
        }

        /// <summary>
        ///   Set program configuration.
        /// </summary>
        /// <param name="_idx">
        ///   argument index
        /// </param>
        /// <param name="_flags">
        ///   memory flags
        /// </param>
        /// <param name="_size">
        ///   argument size in bytes
        /// </param>
        /// <param name="_data">
        ///   argument source
        /// </param>
        /// <returns>
        ///   True if loaded successfully. False otherwise.
        /// </returns>
        public bool SetArgument( int _idx, DRAROVEL_OpenCLMemoryFlag _flags, int _size, Object _data )
        {
            // Creates a new device buffer of _size bytes, fills it from _data or with zeros when
            // _data is null, and binds it to the argument.
            bool resBln = false;
            if( !builded )
            {
                return resBln;
            }

            Object dat;

            Internal.oclDevice opdvc = (Internal.oclDevice)this.oclProg ;
            Internal.oclContext opcon = (Internal.oclContext)this.context ;

            // The buffer records the current kernel and argument index so later lookups can find
            // it by that pair.
            Internal.oclMemBuf oclMemB = opdvc.createBuffer( _flags, (UInt32)_size, 0, curKernel, _idx);

            byte[] data = null;

            if( _data == null)
            {
                // For null input a zero-filled byte array of _size stands in as the upload source.
                Array.Resize(ref data, _size);
                Array.Clear(data, 0, _size);
                dat = data;
            }
            else
            {
                dat = _data;
            }

            GCHandle _gch = GCHandle.Alloc(dat, GCHandleType.Pinned);

            opcon.enquWriteBuffer( oclMemB, (UInt32)_size, _gch.AddrOfPinnedObject() );
            _gch.Free();

            if (__Global.oclError != __Global.CL_SUCCESS)
            {
                return resBln;
            }

            // remove memBuffer from the list
            for (int i = args.Count - 1; i >= 0; --i)
            {
                var opMemBuff = args[i] as Internal.oclMemBuf;
                if (opMemBuff.getKernel() == curKernel && opMemBuff.getArgument() == _idx)
                {
                    object oldBuf = args[i];
                    args.RemoveAt(i);
                    LorlaRel.RTL.__Global.FreeObject(ref oldBuf);
                    break;
                }
            }

            args.Add(oclMemB); // used to remove the buffer

            var kernel = kernels[curKernel] as Internal.oclKernel;
            kernel.setMemArg( (uint)_idx, oclMemB ); 

            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                return resBln;
            }

            kernel.Age[_idx] = true;
            resBln = true;
            return resBln;
        }

        /// <summary>
        ///   Share preloaded kernel argument.
        /// </summary>
        /// <param name="_idx">
        ///   argument index
        /// </param>
        /// <param name="_keridx">
        ///   kernel argument
        /// </param>
        /// <param name="_argidx">
        ///   argument
        /// </param>
        /// <returns>
        ///   True if succeeded otherwise - false.
        /// </returns>
        public bool ShareArgument( int _idx, int _keridx, int _argidx )
        {
            // Binds a buffer already made for argument _argidx of kernel _keridx to argument _idx
            // of the current kernel, so kernels use the same device memory.
            bool resBln = false;

            Internal.oclMemBuf oclmb = null;
            // When no pair matches, nothing is bound.
            for( int i = 0 ; i <  args.Count; ++i )
            {
                Internal.oclMemBuf fnd = args[i] as Internal.oclMemBuf;
                if( fnd.getKernel() == _keridx && fnd.getArgument() == _argidx )
                {
                    oclmb = fnd;
                    break; // found
                }

            }
            if( oclmb == null )
                return resBln;

            Internal.oclKernel kernel = kernels[curKernel] as Internal.oclKernel;
            kernel.setMemArg( (uint)_idx, oclmb );

            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                return resBln;
            }

            kernel.Age[_idx] = true;
            resBln = true;
            return resBln;
        }

        /// <summary>
        ///   Check is program configured.
        /// </summary>
        /// <param name="_idx">
        ///   argument index
        /// </param>
        /// <returns>
        ///   True if is. False otherwise.
        /// </returns>
        public bool CheckArgument( int _idx )
        {
            // Tells whether the argument slot of the current kernel has been set since the kernel
            // was loaded.
            var kernel = (kernels[curKernel] as Internal.oclKernel);
            bool resBln = kernel.Age[_idx];

            return resBln;
        }

        /// <summary>
        ///   Set program configuration.
        /// </summary>
        /// <returns>
        ///   True if program is loaded. False otherwise.
        /// </returns>
        public bool Execute()
        {
            // Queues every kernel in load order, not only the selected one, then waits for the
            // device to finish them.
            Internal.oclKernel kernel;

            bool resBln = false;

            // Nothing is queued unless every argument of every kernel is set.
            if(!checkAges())
            {
                return resBln;
            }

            Internal.oclContext opcon = (Internal.oclContext)this.context ;
            
            int cnt = (kernels.Count -1);
            for( int krn = 0 ; krn <= cnt ; krn++ )
            {
                kernel = kernels[krn] as Internal.oclKernel;
                opcon.enquTask( kernel );

                if( __Global.oclError != __Global.CL_SUCCESS )
                {
                    return resBln;
                }
            }

            // Waiting here means buffers read after a true result hold the finished output.
            opcon.finish();

            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                return resBln;
            }

            resBln = true;
            return resBln;
        }

        /// <summary>
        ///   Copy data from memory allocated on device to host.
        /// </summary>
        /// <returns>
        ///   True if loaded successfully. False otherwise.
        /// </returns>
        public bool ReadBuffer( int _idx, int _size, Object _data )
        {
            // Reads back the buffer bound to argument _idx of the current kernel; false when that
            // argument has no buffer made here.
            bool resBln = false;
            Internal.oclContext opcon = context as Internal.oclContext;

            Internal.oclMemBuf oclmb = null;
            for( int i = 0 ; i <  args.Count; ++i )
            {
                var buf = args[i] as Internal.oclMemBuf;
                if( buf.getKernel() == curKernel && buf.getArgument() == _idx )
                {
                    oclmb = buf;
                    break; // found
                }
            }

            if( oclmb == null )
                return resBln;

            // _data must be a pinnable array with at least _size bytes, since the device writes
            // straight into it.
            GCHandle _gch = GCHandle.Alloc(_data, GCHandleType.Pinned);
            opcon.enquReadBuffer( oclmb, (UInt32)_size, _gch.AddrOfPinnedObject() );
            _gch.Free();

            if( __Global.oclError != __Global.CL_SUCCESS )
            {
                return resBln;
            }

            resBln = true;
            return resBln;
        }

        /// <summary>
        ///   Number of kernel functions in the program.
        /// </summary>
        public int KernelCount
        {
            get {
                return fget_KernelCount();
            }
        }

        /// <summary>
        ///   Selected kernel.
        /// </summary>
        public int KernelIndex
        {
            get {
                return fget_KernelIndex();
            }
            set {
                fset_KernelIndex( value );
            }
        }

        /// <summary>
        ///   Name of a kernel function.
        /// </summary>
        public string KernelName
        {
            get {
                return fget_KernelName();
            }
        }

        /// <summary>
        ///   Number of arguments of the current kernel function in the program.
        /// </summary>
        public int ArgumentCount
        {
            get {
                return fget_ArgumentCount();
            }
        }

        /// <summary>
        ///   Set configuration of work dimentions.
        /// </summary>
        public int WorkDimension
        {
            get {
                return fget_WorkDimension();
            }
            set {
                fset_WorkDimension( value );
            }
        }

        /// <summary>
        ///   Property Getter.
        /// </summary>
        /// <param name="_idx">
        ///   index of the property
        /// </param>
        /// <returns>
        ///   value
        /// </returns>
        [System.Runtime.CompilerServices.IndexerName("GlobalWorkSizes")]
        public nuint this[ int _idx ]
        {
            get {
                return fget_GlobalWorkSize( _idx );
            }
            set {
                fset_GlobalWorkSize( _idx, value );
            }
        }

        /// <summary>
        ///   Property Getter.
        /// </summary>
        /// <param name="_idx">
        ///   index of the property
        /// </param>
        /// <returns>
        ///   value
        /// </returns>
        public nuint get_LocalWorkSizes( int _idx )
        {
            return fget_LocalWorkSize( _idx );
        }

        /// <summary>
        ///   Property Setter.
        /// </summary>
        /// <param name="_idx">
        ///   index of the property
        /// </param>
        /// <param name="value">
        ///   value as in case of standard setter
        /// </param>
        public void set_LocalWorkSizes( int _idx, nuint value )
        {
            fset_LocalWorkSize( _idx, value );
        }

        /// <summary>
        ///   Set binary cache on/off.
        /// </summary>
        public bool CacheBinaries
        {
            get {
                return fget_CacheBinaries();
            }
            set {
                fset_CacheBinaries( value );
            }
        }

        /// <summary>
        ///   Error code.
        /// </summary>
        public int ErrorCode
        {
            get {
                return fget_ErrorCode();
            }
        }
    }
}
//==================================== END =====================================
