/*
 * Wraps one block of GPU memory allocated through the CUDA driver API. The first constructor
 * allocates the memory and uploads its initial contents, which are zeros when no host data is
 * given. The second constructor aliases another buffer's device memory and marks itself shared, so
 * destruction frees the memory only through the owning buffer. Every driver call stores its status
 * in the shared cudaError field instead of throwing, so callers check that field after
 * construction or CopyToHost.
 */
namespace Internal {

	using System;
    using System.Runtime.InteropServices;

    internal class CudaBuffer
        : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

        /// <summary>
        /// Device address of the block; CudaKernel.Launch passes it to the kernel as an argument
        /// value.
        /// </summary>
        internal nuint devicePointer;
        internal int state;
        internal bool shared;
        private nuint bufferSize;
        private int paramIndex;

        public CudaBuffer(
            nuint size,
            System.IntPtr data,
            int index) {

            //class init///
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
            //enf of class init///

            IntPtr source;
            GCHandle handle;
            byte [] zeros;
            GCHandle empty;

            empty = new GCHandle( );
            handle = empty;
            zeros = null;
            state = 0;
            LorlaRel.RENNORIX.CUDA.__Global.cudaError =
                LorlaRel.RENNORIX.CUDA.__Global.cuMemAlloc( out devicePointer, size );
            // On allocation failure the constructor returns with size and index unset; SetBuffer
            // detects this through cudaError and frees the object.
            if(LorlaRel.RENNORIX.CUDA.__Global.cudaError!=
                CudaResult.Success
            ) {
                return ;
                }
            // With no host data, a zero-filled managed array is pinned so its address stays fixed
            // during the copy; the handle is released right after the copy.
            if(data==IntPtr.Zero) {
                int length;
                length = ( int )( size );
                Array.Resize(
                    ref zeros,
                    length
                ) ;
                Array.Clear(zeros, 0, ( int )(size
                    ));
                handle = GCHandle.Alloc( zeros, GCHandleType.Pinned );
                source = handle.AddrOfPinnedObject() ;
                }
            else {
                source = data;
                }

            LorlaRel.RENNORIX.CUDA.__Global.cudaError =
                LorlaRel.RENNORIX.CUDA.__Global.cuMemcpyHtoD(
                    devicePointer,
                    source,
                    size);

            if(data==IntPtr.Zero) {
                handle.Free();
                }

           bufferSize = size;
           paramIndex = index;
           shared = false;
        }

        /// <summary>
        /// The source buffer must stay alive while this alias is in use, since only the source
        /// frees the memory.
        /// </summary>
        public CudaBuffer(
            int index,
            CudaBuffer source) {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
            state = 0;
            devicePointer = source.devicePointer;
            bufferSize = source.Size;
            paramIndex = index;
            shared = true;
        }

        protected internal override void doDestroy(
            )
        {
            if(!shared) {
                LorlaRel.RENNORIX.CUDA.__Global.cuMemFree(devicePointer);
                }
            base.doDestroy();
        }

        /// <summary>
        /// Copies size bytes from the device to target; size is not checked against Size.
        /// </summary>
        public void CopyToHost(
             nuint size,
             IntPtr target
         ) {
             LorlaRel.RENNORIX.CUDA.__Global.cudaError =
                 LorlaRel.RENNORIX.CUDA.__Global.cuMemcpyDtoH(
                     target,
                     devicePointer,
                     size);
            }

        public nuint Size {
            get {
                return bufferSize;
                }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetParamIndex() {
            return paramIndex;
        }
    }

}
