using System ;
using LorlaRel.RENNORIX;

namespace Internal
{
	using LorlaRel.RTL ;

	/// <summary>
	/// CUDA Library handle.
	/// </summary>
	internal class CudaLibrary : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal nint modulePtr ;
		internal bool validLib ;

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_code">
		///  CUDA module image
		/// </param>
		public CudaLibrary(
			string        _code
		) {
			validLib = false;
			// Load failure is kept in validLib instead of throwing, so callers must check it
			// before asking for modules.
			LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuModuleLoadData( out this.modulePtr,  _code );
			if ( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 )
				return;

			validLib = true;
		}
		#endregion Constructors

		#region Destructor
		/// <inheritdoc/>
		override protected internal void doDestroy()
		{
			if ( validLib ) {
				LorlaRel.RENNORIX.CUDA.__Global.cuModuleUnload( modulePtr );
				validLib = false;
			}
			base.doDestroy();
		}
		#endregion Destructor

		/// <summary>
		/// Get a CUDA module.
		/// </summary>
		/// <param name="_name">
		/// module name
		/// </param>
		/// <returns>
		/// CUDA Module object
		/// </returns>
		public CudaModule GetModule(
			string
			  _name
		)
		{
			CudaModule Result ;

			// Each call creates a new module object that the caller owns and must free.
			Result = new CudaModule( this.modulePtr, _name )  ;

			return Result ;
		}
	}

}
