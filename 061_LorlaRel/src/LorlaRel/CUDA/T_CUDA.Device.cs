/*
 * Wraps one CUDA device handle: the constructor reads the device name and total memory through the
 * driver API and creates a T_cuContext for it, and doDestroy frees that context before the base
 * teardown.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Runtime.InteropServices;

namespace LorlaRel.CUDA
{
	using DRAROVEL_CUDADeviceInfo = LorlaRel.RENNORIX.CUDA.DRAROVEL_CUDADeviceInfo;
	using __Global = LorlaRel.RENNORIX.CUDA.__Global;
	internal class T_cuDevice : DRAROVEL_ObjectDisposable
	{
		internal IntPtr          iDevice;
		internal DRAROVEL_CUDADeviceInfo  oDeviceInfo;
		internal String          FName;
		internal UIntPtr         FTotalMem;
		internal T_cuContext     FContext;
		   public T_cuDevice( IntPtr _dev )
		      : base()
       {
          Byte[] tmpName = null;

          iDevice = _dev;

          Array.Resize( ref tmpName, 256 );

          // The 256-byte buffer is pinned so the garbage collector cannot move it while
          // cuDeviceGetName writes into it, and the handle is freed at once so the array does not
          // stay pinned.
          var pinName = GCHandle.Alloc( tmpName, GCHandleType.Pinned );
          __Global.cudaError = __Global.cuDeviceGetName( pinName.AddrOfPinnedObject(), 256, iDevice );
          pinName.Free();


          FName = LorlaRel.RTL.__Global.ConvertAnsiString( tmpName );

          __Global.cudaError = __Global.cuDeviceTotalMem( out FTotalMem, iDevice );

          FContext = new T_cuContext( iDevice );
       }

       protected internal override void doDestroy()
       {
          // FreeObject takes an object by reference, so the field passes through a local and gets
          // back whatever that call leaves there.
          Object oContext = FContext ;
          LorlaRel.RTL.__Global.FreeObject( ref oContext );
          FContext = oContext as T_cuContext ;
          base.doDestroy();
       }

       public string  Name
       {
          get { return FName; }
       }

       public UIntPtr TotalMemory
       {
          get { return FTotalMem; }
       }

       public T_cuContext Context
       {
          get { return FContext; }
       }
	}
}
