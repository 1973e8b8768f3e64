using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;

namespace Internal
{
	using LorlaRel.RTL ;

	/// <summary>
	/// CUDA Device Instance handle.
	/// </summary>
	internal class CudaDevice : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal nint                                      devicePtr ;
		internal LorlaRel.RENNORIX.CUDA.DRAROVEL_CUDADeviceInfo     deviceInfo ;
		private  string                                    name ;
		private  nuint                                     totalMem ;
		private  CudaContext                               context ;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_ptr">
		/// CUDA device handle
		/// </param>
		public CudaDevice(
			System.IntPtr _ptr
		)
		{
			byte[] tempname = null ;

			devicePtr = _ptr ;
			// 256 bytes is the buffer length also given to the driver for the device name.
			System.Array.Resize<byte>( ref tempname, 256 ) ;

			// The buffer is pinned only for the native call and released before the bytes are
			// converted to a string.
			GCHandle gchname = GCHandle.Alloc( tempname, GCHandleType.Pinned ) ;
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuDeviceGetName( gchname.AddrOfPinnedObject(), 256, devicePtr  ) ;
			gchname.Free() ;
			name = LorlaRel.RTL.__Global.ConvertAnsiString( tempname ) ;

			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuDeviceTotalMem( out totalMem, devicePtr ) ;
			// Each device owns one context, which is destroyed together with it.
			this.context = new CudaContext( devicePtr ) ;
		}
		#region Destructor
		/// <inheritdoc/>
		override protected internal void doDestroy()
		{
			object dO = this.context ;
			LorlaRel.RTL.__Global.FreeObject( ref dO ) ;
			this.context = (CudaContext) dO;

			base.doDestroy();
		}
		#endregion Destructor

		#region Internal Utils
		/// <summary>
		/// Name.
		/// </summary>
		/// <returns>
		/// CUDA Device name
		/// </returns>
		public string Name
		{
			get
			{ return name; }
		}

		/// <summary>
		/// Total memory.
		/// </summary>
		/// <returns>
		/// CUDA Device total memory
		/// </returns>
		public nuint TotalMem()
		{
			return totalMem;
		}

		/// <summary>
		/// Context.
		/// </summary>
		/// <returns>
		/// CUDA Device context
		/// </returns>
		public CudaContext Context()
		{
			return context;
		}
		#endregion Internal Utils
	}
}
