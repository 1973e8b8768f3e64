using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;

namespace Internal
{

	/// <summary>
	/// CUDA GPU memory handle.
	/// </summary>
	internal class CudaGpuMemory : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal nuint  devPtr ;
		internal int    handle ;
		internal bool   sharedMem ;
		private  nuint  size ;
		private  int    memHandle ;

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_size">
		/// object size in bytes
		/// </param>
		/// <param name="_ptr">
		/// non NULL value will copy content of object pointed by this pointer
		/// </param>
		/// <param name="_handle">
		/// memory handle
		/// </param>
		public CudaGpuMemory(
			nuint                          _size,
			System.IntPtr                  _ptr,
			int                            _handle

		) {
			GCHandle gch ;
			System.IntPtr pdata;
			byte[] tdata = null;
			pdata  = new System.IntPtr();
			gch    = new GCHandle();

			handle = 0;
			// On an allocation error the constructor returns early, leaving size and memHandle
			// unset; callers check the global cudaError right after construction.
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuMemAlloc( out this.devPtr, _size );
			if ( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 )
				return;

			// With no source pointer, a zero-filled pinned host buffer is uploaded so the device
			// memory starts cleared.
			if ( _ptr == System.IntPtr.Zero ) {
				int elementSize = (int)_size ;
				System.Array.Resize<byte>( ref tdata, elementSize );
				System.Array.Clear( tdata, 0, (int)_size );
				gch    = GCHandle.Alloc( tdata, GCHandleType.Pinned );
				pdata  = gch.AddrOfPinnedObject();
			}
			else
			{
				pdata = _ptr;
			}

			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuMemcpyHtoD( this.devPtr, pdata, _size );

			// The pin is released only when this constructor allocated it, since a caller-supplied
			// pointer is not pinned here.
			if ( _ptr == System.IntPtr.Zero ) {
				gch.Free();
			}

			this.size   = _size;
			this.memHandle   = _handle;
			sharedMem  = false;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_size">
		/// memory handle
		/// </param>
		/// <param name="_cl_gpu_mem">
		/// parent GPU memory instance
		/// </param>
		public CudaGpuMemory(
			int           _size,
			CudaGpuMemory _cl_gpu_mem
		) {
			handle = 0;

			// Shares the parent's device pointer without allocating, so the parent must outlive
			// this object.
			devPtr = _cl_gpu_mem.devPtr;
			size = _cl_gpu_mem.Size;
			this.memHandle = _size;

			sharedMem = true  ;

		}
		#endregion Constructors

		#region Destructor
		/// <inheritdoc/>
		override protected internal void doDestroy()
		{
			// Only the owner frees the device memory; shared views leave it to the parent so it is
			// not freed twice.
			if ( !sharedMem ) {
				LorlaRel.RENNORIX.CUDA.__Global.cuMemFree( devPtr );
			}
			base.doDestroy();
		}
		#endregion Destructor

		/// <summary>
		/// Copy memory from GPU to Client memory.
		/// </summary>
		/// <param name="_size">
		/// object size in bytes
		/// </param>
		/// <param name="_ptr">
		/// object pointer
		/// </param>
		public void GetMem(
			nuint  _size,
			System.IntPtr  _ptr
		) {
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuMemcpyDtoH( _ptr, devPtr, _size );
		}

		/// <summary>
		/// Size.
		/// </summary>
		public nuint Size
		{
			get {return size;}
		}

		/// <summary>
		/// Get handle.
		/// </summary>
		/// <returns>
		/// GPU memory handle
		/// </returns>
		public int Handle()
		{
			return memHandle;
		}
	}
}
