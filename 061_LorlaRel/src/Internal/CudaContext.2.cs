using LorlaRel.RENNORIX;

namespace Internal
{
	using LorlaRel.RTL ;

	/// <summary>
	/// CUDA Device Context handle.
	/// </summary>
	internal class CudaContext : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal nint ctx ;
		private  uint version ;

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_ptr">
		/// CUDA device handle
		/// </param>
		public CudaContext(
			System.IntPtr _ptr
		)
		{
			// The error from context creation is overwritten by the version query, so only the
			// second result remains in cudaError.
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuCtxCreate( out this.ctx, 0, _ptr );
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuCtxGetApiVersion( ctx, out version ) ;
		}
		#endregion Constructors

		#region Destructor
		/// <inheritdoc/>
		override protected internal void doDestroy()
		{
			LorlaRel.RENNORIX.CUDA.__Global.cuCtxDestroy( this.ctx );
			base.doDestroy();
		}
		#endregion Destructor

		/// <summary>
		/// Version.
		/// </summary>
		/// <returns>
		/// CUDA API Version
		/// </returns>
		public uint Version()
		{
			return version ;
		}
	}
}
