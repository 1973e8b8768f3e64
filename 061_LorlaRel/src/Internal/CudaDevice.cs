/*
 * Describes one CUDA device. The constructor reads the device's name and total memory through the
 * driver API and creates a CudaContext for it, which this object owns and frees on destruction.
 * The driver writes the name into a 256-byte buffer, which is then converted from an ANSI string.
 * Each call reports only through cudaError, and the constructor checks none of them.
 */
namespace Internal {

	using System;
	using LorlaRel.RTL;
    using System.Runtime.InteropServices;

    internal class CudaDevice
        : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

        internal IntPtr                                  deviceHandle;
        internal LorlaRel.RENNORIX.CUDA.DRAROVEL_CUDADeviceInfo   deviceInfo;

        public CudaDevice(
            nint       device
        ) {
            //class init///
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
            //enf of class init///

           byte[] nameBuffer =null;
           GCHandle             handle;
           deviceHandle = device;
           Array.Resize(ref nameBuffer , 256);
           // Pinning keeps the array in place while the driver writes into it; the handle is freed
           // as soon as the name has been read.
           handle = GCHandle.Alloc( nameBuffer, GCHandleType.Pinned );
           LorlaRel.RENNORIX.CUDA.__Global.cudaError =
               LorlaRel.RENNORIX.CUDA.__Global.cuDeviceGetName( handle.AddrOfPinnedObject(), 256, deviceHandle );
           handle.Free() ;
           deviceName   =__Global.ConvertAnsiString( nameBuffer );
           LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuDeviceTotalMem( out totalMemory, deviceHandle );
           context = new CudaContext( deviceHandle );
        }

        protected internal override void doDestroy(
            )
        {
            object obj = context;
            __Global.FreeObject(ref obj);
            context = (CudaContext)obj;
            base.doDestroy();

        }

        private string      deviceName;

        public string Name  {
            get {
                return deviceName ;
                }
        }

        private nuint       totalMemory;

        [System.Runtime.CompilerServices.SpecialName]
        public nuint GetTotalMemory() {
            return totalMemory;
        }

        private CudaContext context ;

        [System.Runtime.CompilerServices.SpecialName]
        public CudaContext GetContext() {
            return context;
        }
    }
}
