/*
 * Binds one kernel function of a loaded module to its argument buffers and launches it. SetBuffer
 * and ShareBuffer attach a CudaBuffer to a parameter slot, replacing any buffer already in that
 * slot. Launch builds the driver's argument array from the buffers in slot order, runs the kernel
 * with gridDim and blockDim, waits for it, and reports success. Callers read results back through
 * GetBuffer and CudaBuffer.CopyToHost. The function lookup in the constructor reports failure only
 * through cudaError.
 */
namespace Internal {

	using System;
	using LorlaRel.RTL;
    using System.Runtime.InteropServices;

    internal class CudaKernel
        : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

        /// <summary>
        /// Linear scan for the buffer bound to parameter slot index.
        /// </summary>
        internal CudaBuffer FindBuffer(
             int index
             ) {
            CudaBuffer buffer = null ;
            int i;
            int last = buffers.Count - 1;
            i = 0;
            if(i <= last) {
                last++;
                do {
                    buffer = buffers [ i ];
                    if(buffer.GetParamIndex()==index)
                        {
                        break ;
                        }
                    i++;
                } while(i != last) ;
                }
            return buffer ;
            }

        public CudaKernel(
            nint module,
            String functionName)
        {
            //class init///
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
            //enf of class init///

            kernelName = functionName;
            LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuModuleGetFunction( out functionHandle, module, functionName );
            buffers = new LorlaRel.RTL.TList<CudaBuffer>();
            // Grid and block sizes start at 1 in each of the three dimensions; callers set them
            // through the public arrays before calling Launch.
            Array.Resize(ref gridDim, 3);
            Array.Resize(ref blockDim, 3);
            int last = 2;
            int i;
            i = 0;
            if(i <= last) {
                last++;
                do {
                    gridDim[ i ] = 1;
                    blockDim[ i ] = 1;
                    i++;
                } while(i != last) ;
                }
            // Slots are tracked for 32 parameter indices; an index outside 0..31 throws
            // IndexOutOfRangeException when paramAssigned is set.
            Array.Resize(ref paramAssigned, 32);
            last = 31;
            i = 0; 
            if(i <= last) {
                last++;
                do {
                    paramAssigned[ i ] = false;
                    i++;
                } while(i != last) ;
                }
        }

        protected internal override void doDestroy(
            )
        { 
            object o = buffers;
            __Global.FreeObject(  ref o );
            buffers = (LorlaRel.RTL.TList<CudaBuffer>)o;
            base.doDestroy();

        }

        /// <summary>
        /// Uploads size bytes from data (zeros when data is IntPtr.Zero) into a new device buffer
        /// for slot index. If the upload reports an error, the new buffer is freed and false is
        /// returned, leaving the slot unchanged. Otherwise any buffer already in that slot is taken
        /// out of the list and the new one is appended.
        /// </summary>
        public bool SetBuffer(
            int   index,
            int   size,
            System.IntPtr data
            ){
            CudaBuffer buffer ,existing;
            int   i;
             bool  result = false;

            buffer = new CudaBuffer(( nuint)( uint )( size ),data,index);
            if(LorlaRel.RENNORIX.CUDA.__Global.cudaError!=0)
            {
                object obj = buffer;
                __Global.FreeObject(ref obj);
                buffer = (CudaBuffer)obj;
                return result ;
                }

            int last = buffers.Count - 1;
            i = 0;
            if(i <= last) {
                last++;
                do {
                    existing = buffers [ i ];
                    if(existing.GetParamIndex()==index)
                        {
                        buffers.RemoveAt( i );
                        break;
                        }
                    i++;
                } while(i != last) ;
            }
            buffers.Add(buffer);
            paramAssigned[ index ] = true ;
            return true ;
            }

        /// <summary>
        /// Uses the same slot replacement as SetBuffer, but the new entry aliases source's device
        /// memory without allocating. It therefore never reports failure, and source must stay
        /// alive while this kernel uses it.
        /// </summary>
        public bool ShareBuffer(
            int index,
            CudaBuffer source
            ) {
            CudaBuffer buffer,existing ;
            int i;
            bool result = false ;

            buffer = new CudaBuffer( index,source );
            int last = buffers.Count - 1;
            i = 0;
            if(i <= last) {
                last++;
                do {
                    existing = buffers [ i ];
                    if(existing.GetParamIndex()==index)
                        {
                        buffers.RemoveAt( i );
                        break;
                        }
                    i++;
                } while(i != last) ;
                }
            buffers.Add(buffer);
            paramAssigned[ index ] = true ;
            result = true ;

            return result ;
            }

        /// <summary>
        /// Builds the argument array the driver expects: one pointer per parameter, each pointing
        /// at that parameter's value. Entry p is filled from the buffer whose index is p, for p
        /// from 0 to Count-1, so the bound slots need to be exactly 0..Count-1.
        /// </summary>
        public bool Launch()
        {
            CudaBuffer buffer;
            GCHandle[] handles = null ;
            IntPtr[] pointers = null ;
            GCHandle pointersHandle;
            int param,i;

            buffer = null ;

            int count;
            count = buffers.Count ;
            Array.Resize(
                ref handles,
                count
            ) ;

            count = buffers.Count ;
            Array.Resize(
                ref pointers,
                count
            ) ;

            int last = buffers.Count - 1;
            param = 0;
            if(param <= last) {
                last++;
                do {
                    int lastBuffer = buffers.Count - 1;
                    i = 0;
                    if(i <= lastBuffer) {
                        lastBuffer++;
                        do {
                            buffer = buffers[ i ];
                            if(buffer.GetParamIndex()==param)
                                {
                                break;
                                }
                            i++;
                        } while(i != lastBuffer) ;
                        }
                    // GCHandle.Alloc boxes the nuint device address and pins the box; the argument
                    // entry points at that box.
                    handles [ param ] = GCHandle.Alloc( buffer.devicePointer, GCHandleType.Pinned )
                        ;
                    pointers [ param ] = handles [ param ].AddrOfPinnedObject() ;
                    param++;
                } while(param != last) ;
                }

            // The pointer array is pinned as well, since the driver reads it during the launch
            // call.
            pointersHandle = GCHandle.Alloc( pointers, GCHandleType.Pinned ) ;

            // The launch uses no dynamic shared memory, the default stream and no extra options.
            LorlaRel.RENNORIX.CUDA.__Global.cudaError =
                LorlaRel.RENNORIX.CUDA.__Global.cuLaunchKernel(
                    functionHandle,
                    (uint )(gridDim[ 0 ]),
                    (uint )(gridDim[ 1 ]),
                    (uint )(gridDim[ 2 ]),
                    (uint )(blockDim[ 0 ]),
                    (uint )(blockDim[ 1 ]),
                    (uint )(blockDim[ 2 ]),
                    0,
                    IntPtr.Zero,
                    ( IntPtr )(pointersHandle.AddrOfPinnedObject()),
                    IntPtr.Zero);

            if(LorlaRel.RENNORIX.CUDA.__Global.cudaError!=
                CudaResult.Success
            ) {
                pointersHandle.Free() ;
                for(param = 0; param < buffers.Count; param++) {
                    handles [ param ].Free() ;
                    }
                return false;
                }

            // Waits for the kernel to finish. Errors raised while it runs surface here, and they
            // are checked only after all handles have been freed.
            LorlaRel.RENNORIX.CUDA.__Global.cudaError =
                LorlaRel.RENNORIX.CUDA.__Global.cuCtxSynchronize();

            pointersHandle.Free() ;

            last = buffers.Count - 1;
            param = 0;
            if(param <= last) {
                last++;
                do {
                    handles [ param ].Free() ;
                    param++;
                } while(param != last) ;
                }

            if(LorlaRel.RENNORIX.CUDA.__Global.cudaError!=
                CudaResult.Success
            ) {
                return false;
                }
            return true;
            }

        internal nint                        functionHandle;
        private LorlaRel.RTL.TList<CudaBuffer> buffers;

        public nuint[]                       gridDim;
        public nuint[]                       blockDim;
        public bool[]                        paramAssigned;

        private string                       kernelName;

        public string Name  {
            get {
                return kernelName ;
                }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public CudaBuffer GetBuffer(
            int         index
        ) {
            CudaKernel self = this;
            return self.FindBuffer(
                index
             ) ;
        }

        }

}
