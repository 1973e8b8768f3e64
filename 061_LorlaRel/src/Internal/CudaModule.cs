/*
 * Loads a CUDA module from an in-memory image and creates kernels from it. loaded records whether
 * cuModuleLoadData succeeded, so doDestroy unloads only a module that was actually loaded.
 * CreateKernel does not check loaded, and the new kernel belongs to the caller.
 */
namespace Internal {

	using System;

    internal class CudaModule
        : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

        internal IntPtr moduleHandle ;
        internal bool loaded ;

        public CudaModule(
             string image
         ) {
            //class init///
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
            //enf of class init///

            loaded = false ;

            LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuModuleLoadData( out moduleHandle, image ) ;
            if(LorlaRel.RENNORIX.CUDA.__Global.cudaError!=CudaResult.Success)
            {
                return ;
                }

            loaded   = true ;
        }

        protected internal override void doDestroy(
            )
        {
            if( loaded )
            {
                LorlaRel.RENNORIX.CUDA.__Global.cuModuleUnload( moduleHandle ) ;
                loaded = false ;
                moduleHandle = IntPtr.Zero ;
            }
            base.doDestroy();

        }

        public CudaKernel CreateKernel(
            string name )
        {
            CudaKernel kernel;

            kernel = new CudaKernel( moduleHandle, name );
            return kernel;
        }

        }

}
