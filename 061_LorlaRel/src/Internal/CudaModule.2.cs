using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;

namespace Internal
{
	using LorlaRel.RTL ;

	/// <summary>
	/// CUDA Module handle.
	/// </summary>
	internal class CudaModule : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal nint                    funcPtr ;
		private  TList<CudaGpuMemory>    modules ;
		private  string                  name ;
		/// <summary>
		/// Grid dimensions.
		/// </summary>
		public   nuint[]                 GridDim ;
		/// <summary>
		/// Block dimensions.
		/// </summary>
		public   nuint[]                 BlockDim ;
		/// <summary>
		/// Assigned memory slots.
		/// </summary>
		public   bool[]                  GpuMod ;

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_ptr">
		/// CUDA module pointer
		/// </param>
		/// <param name="_name">
		/// CUDA function name
		/// </param>
		public CudaModule(
			System.IntPtr  _ptr,
			string         _name
		) {
			name = _name ;
			// A failed lookup is reported only through the global cudaError; the object is still
			// constructed.
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuModuleGetFunction( out this.funcPtr, _ptr, _name );
			modules  = new TList<CudaGpuMemory>() ;
			System.Array.Resize<nuint>( ref GridDim, 3 ) ;
			System.Array.Resize<nuint>( ref BlockDim, 3 ) ;
			for ( int i=0; i<=2; i++ )
			{
				GridDim[i]  = (uint)1 ;
				BlockDim[i] = (uint)1 ;
			}
			// There are 32 handle slots, so handles given to MemAdd and MemAddShared must lie in 0
			// to 31 or indexing throws.
			System.Array.Resize<bool>( ref GpuMod, 32 ) ;
			for ( int i=0; i<=31; i++ )
			{
				GpuMod[i]  = false ;
			}
		}
		#endregion Constructors

		#region Destructor
		/// <inheritdoc/>
		override protected internal void doDestroy()
		{
			object o = modules ;
			LorlaRel.RTL.__Global.FreeObject( ref o ) ;
			modules = (TList<CudaGpuMemory>) o;
			base.doDestroy();
		}
		#endregion Destructor

		/// <summary>
		/// Find an existing GPU memory
		/// </summary>
		/// <param name="_index">
		/// object index
		/// </param>
		/// <returns>
		/// GPU Memory object if a memory found
		/// </returns>
		internal CudaGpuMemory FindMem(
			int _index
		)
		{
			CudaGpuMemory Result = null ;

			// When no handle matches, the loop leaves the last item, not null; null comes back
			// only from an empty list.
			foreach ( var item in modules )
			{
				Result = item;
				if ( Result.Handle() == _index )
					break;
			}
			return Result;
		}

		/// <summary>
		/// Add a GPU memory
		/// </summary>
		/// <param name="_handle">
		/// object handle
		/// </param>
		/// <param name="_size">
		/// object size in bytes
		/// </param>
		/// <param name="_ptr">
		/// requested object pointer
		/// </param>
		/// <returns>
		/// <c>true</c>, if added; otherwise false
		/// </returns>
		public bool MemAdd(
			int          _handle,
			int          _size,
			System.IntPtr _ptr
		)
		{
			CudaGpuMemory n5   = null;
			CudaGpuMemory mem  = null;

			bool Result = false ;

			// The allocation result is checked through the global cudaError set by the
			// constructor.
			n5 = new CudaGpuMemory( (nuint)(uint)_size, _ptr, _handle )  ;

			if ( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 ) {
				object o= n5;
				LorlaRel.RTL.__Global.FreeObject( ref o );
				n5= (CudaGpuMemory) o;
				return Result;
			}

			//remove handle if exist
			for ( int i=0; i<=modules.Count-1; i++ )
			{
				mem = modules[i];
				if ( mem.Handle() == _handle )
				{
					modules.RemoveAt( i );
					object om = mem;
					LorlaRel.RTL.__Global.FreeObject( ref om );
					mem = (CudaGpuMemory) om;
					break;
				}
			}

			modules.Add( n5 );
			GpuMod[_handle]  = true ;

			Result = true ;

			return Result ;
		}

		/// <summary>
		/// Add a GPU shared memory
		/// </summary>
		/// <param name="_handle">
		/// object handle
		/// </param>
		/// <param name="_gpu_mem">
		/// parent GPU memory instance
		/// </param>
		/// <returns>
		/// <c>true</c>, if added; otherwise false
		/// </returns>
		public bool MemAddShared(
			  int           _handle,
			  CudaGpuMemory _gpu_mem
		)
		{
			CudaGpuMemory n5  ;
			CudaGpuMemory mem ;

			bool Result = false ;

			n5 = new CudaGpuMemory( _handle, _gpu_mem )  ;

			//remove _handle if exists
			for ( int i=0; i<=modules.Count-1; i++ ) {
				mem = modules[i];
				if ( mem.Handle() == _handle ) {
					modules.RemoveAt( i );
					break ;
				}
			}

			modules.Add( n5 );
			GpuMod[_handle]  = true ;

			Result = true ;

			return Result ;
		}

		/// <summary>
		/// Run a module.
		/// </summary>
		/// <returns>
		/// <c>true</c>, if runned; otherwise false
		/// </returns>
		public bool Run()
		{
			CudaGpuMemory mem ;
			GCHandle[] gch = null ;
			System.IntPtr[] pvoid = null ;
			GCHandle pmem ;
			int i ;
			int j ;
			bool Result = false ;
			mem = null ;
			System.Array.Resize<GCHandle>( ref gch, modules.Count ) ;
			System.Array.Resize<System.IntPtr>( ref pvoid, modules.Count );

			// Kernel arguments are ordered by handle, so the handles must be exactly 0 to Count-1;
			// a missing handle leaves mem as the last list item.
			for (i = 0; i <= modules.Count - 1; i++)
			{
				for (j = 0; j <= modules.Count - 1; j++)
				{
					mem = modules[j];
					if (mem.Handle() == i)
						break;
				}
				// Each device pointer is boxed and pinned so the driver receives a stable address
				// per argument.
				gch[i] = GCHandle.Alloc(mem.devPtr, GCHandleType.Pinned);
				pvoid[i] = gch[i].AddrOfPinnedObject();
			}
			pmem = GCHandle.Alloc( pvoid, GCHandleType.Pinned );
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuLaunchKernel( this.funcPtr, (uint)GridDim[0], (uint)GridDim[1], (uint)GridDim[2],
																(uint)BlockDim[0], (uint)BlockDim[1], (uint)BlockDim[2],
																0, System.IntPtr.Zero, pmem.AddrOfPinnedObject(), System.IntPtr.Zero );
			// Every pin must be released on the error path too, otherwise pinned objects stay
			// fixed in the heap.
			if ( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 )
			{
				pmem.Free();
				for ( i=0; i<=modules.Count-1; i++ )
				{
					gch[i].Free();
				}
				return Result;
			}
			// Waits for the kernel to finish so the results can be read back and the argument pins
			// freed.
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuCtxSynchronize();
			pmem.Free();

			for ( i=0; i<=modules.Count-1; i++ )
			{
				gch[i].Free();
			}

			if ( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 )
				return Result;
			Result = true ;
			return Result ;
		}

		/// <summary>
		/// Name.
		/// </summary>
		/// <returns>
		/// CUDA Module Name
		/// </returns>
		public string Name
		{
			get { return name; }
		}
		#region module
		/// <summary>
		/// Get a GPU memory.
		/// </summary>
		/// <param name="_index">
		/// object _index
		/// </param>
		/// <returns>
		/// GPU Memory object
		/// </returns>
		public CudaGpuMemory GetMemory(
			int
			  _index
		)
		{
			return FindMem(_index);
		}
		#endregion module
	}

}
