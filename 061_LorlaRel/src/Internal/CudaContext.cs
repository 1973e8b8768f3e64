/*
 * Creates a CUDA driver context on a device, records its API version, and destroys the context
 * when the object is destroyed. Both calls report only through cudaError, so the version query
 * runs even if creation failed.
 */
namespace Internal {

	using System;

    internal class CudaContext
        : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

        internal System.IntPtr contextHandle ;

        public CudaContext(
             nint device
         ) {
            //class init///
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
            //enf of class init///

            LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuCtxCreate(out contextHandle, 0, device );

            LorlaRel.RENNORIX.CUDA.__Global.cudaError =
                LorlaRel.RENNORIX.CUDA.__Global.cuCtxGetApiVersion(contextHandle, out apiVersion ) ;
        }

        protected internal override void doDestroy(
            )
        {
            LorlaRel.RENNORIX.CUDA.__Global.cuCtxDestroy(contextHandle);
            base.doDestroy();

        }

        uint               apiVersion ;

        [System.Runtime.CompilerServices.SpecialName]
        public uint GetApiVersion() {
            return apiVersion;
        }

    }
}
