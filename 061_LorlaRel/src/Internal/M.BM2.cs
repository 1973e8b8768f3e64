/*
 * Wraps one OpenCL device handle. The constructor runs a fixed series of clGetDeviceInfo queries
 * once, copies each answer into a private field, and then builds a wMx object for the same handle.
 * The read-only properties only return those cached copies and never query the device again. Every
 * Create* factory passes the wMx object's pjz value on to a new queue, kernel, buffer or image
 * object, so the factories work only between construction and doDestroy. doDestroy empties the
 * extension list and frees that object. Each native buffer allocated for a query is freed as soon
 * as its value has been read.
 */
using System;

using RTL = LorlaRel.RTL;
using RENNORIX = LorlaRel.RENNORIX;
using RENNORIX_opencl = LorlaRel.RENNORIX.OpenCL;
using System.Runtime.InteropServices;

namespace Internal
{
	/// <summary>
	/// Teardown goes through the doDestroy override inherited from DRAROVEL_ObjectDisposable, which
	/// releases this class's own state before calling the base.
	/// </summary>
	internal class BM2 :
		LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
    /// <summary>
    /// Raw handle given to the constructor; it is the target of every query and is also handed to
    /// wMx and to CreateQueue.
    /// </summary>
    internal IntPtr
      deviceId;

    internal RENNORIX_opencl.DRAROVEL_OpenCLDeviceInfo
      deviceInfo;

      private string
      deviceName;

      private string
        vendorName;

      private string
        deviceVersion;

      private string
        deviceProfile;

      /// <summary>
      /// Device-type flags decoded from one bit mask near the end of the constructor; more than one
      /// of them may be true at the same time.
      /// </summary>
      private bool
        isCpu;
      private bool
        isGpu
        ;
      private bool
        isAccelerator;
      private bool
        isDefault;
      /// <summary>
      /// UIntPtr fields are filled from only the first four bytes of a pointer-sized buffer,
      /// widened through uint, so they never exceed 4,294,967,295.
      /// </summary>
      private UIntPtr
        maxWorkGroupSize;
      /// <summary>
      /// Preferred and native vector widths are 32-bit counts, each filled by its own four-byte
      /// query.
      /// </summary>
      private UInt32
        preferredWidthChar;
      private UInt32
        preferredWidthShort;
      private UInt32
        preferredWidthInt;
      private UInt32
        preferredWidthLong;
      private UInt32
        preferredWidthFloat;
      private UInt32
        preferredWidthDouble;
      private UInt32
      preferredWidthHalf;
      private UInt32
        nativeWidthChar;
      private UInt32
      nativeWidthShort;
      private UInt32
      nativeWidthInt;
      private UInt32
      nativeWidthLong;
      private UInt32
      nativeWidthFloat;
      private UInt32
      nativeWidthDouble;
      private UInt32
      nativeWidthHalf;
      private UInt32
      maxClockFrequency;
      private UInt32
      addressBits;
      private UInt64
        maxMemAllocSize;
      private bool
        imageSupport;
      private UInt32
        maxReadImageArgs;
      private UInt32
        maxWriteImageArgs;
      private UIntPtr
        image2DMaxWidth;
      private UIntPtr
        image2DMaxHeight;
      private UIntPtr
        image3DMaxWidth;
      private UIntPtr
        image3DMaxHeight;
      private UIntPtr
        image3DMaxDepth;
      private UInt32
        maxSamplers;
      private UIntPtr
        maxParameterSize;
      private UInt32
        memBaseAddrAlign;
      private UInt32
        minDataTypeAlignSize;
      private UInt32
        globalMemCachelineSize;
      private UInt64
        globalMemCacheSize;
      private UInt64
        globalMemSize;
      private UInt64
        maxConstantBufferSize;
      private UInt32
        maxConstantArgs;
      private UInt64
        localMemSize;
      private bool
        errorCorrectionSupport;
      private bool
        hostUnifiedMemory;
      private UIntPtr
        profilingTimerResolution;
      private bool
        endianLittle;
      private bool
        available;
      private bool
        compilerAvailable;
      private UInt32
        vendorId;
      private UInt32
        maxComputeUnits;
      private UInt32
        maxWorkItemDimensions;
      /// <summary>
      /// Number of entries in extensions; it is at least 1 once the constructor finishes, even when
      /// the extension string is empty.
      /// </summary>
      private int
        extensionCount;
      /// <summary>
      /// Tokens split from the extension string; null until the constructor sizes it, and
      /// zero-length again after doDestroy.
      /// </summary>
      private string[]
      extensions;
      private string
        openCLCVersion;
      private string
        driverVersion;
      /// <summary>
      /// Chosen from the first letter of the upper-cased vendor name; AMk.Other when the name is
      /// empty or starts with any other letter.
      /// </summary>
      private AMk
      vendorKind;
      /// <summary>
      /// Single type derived from the same bit mask as the flags, with CPU taking priority.
      /// </summary>
      private RENNORIX_opencl.DRAROVEL_OpenCLDeviceType
        deviceType;
      /// <summary>
      /// Created last in the constructor from deviceId; every Create* method reads its pjz value,
      /// and doDestroy frees it.
      /// </summary>
      private wMx
      commandQueue;

    /// <summary>
    /// Has no bounds check of its own, so the array indexer throws IndexOutOfRangeException outside
    /// 0..extensionCount-1. After doDestroy has shrunk the array to zero length, it throws for
    /// every index.
    /// </summary>
    internal string GetExtension(int a)
    {
      string b = extensions[a];
      return b;
    }

		/// <summary>
		/// Runs all device queries in a fixed sequence and keeps the results; a is the device
		/// handle used by every query and by the wMx object built at the end.
		/// </summary>
		public unsafe BM2(IntPtr a)		{
 avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
 mbd.rbKt();
 // Stored first because every query below reads it.
 deviceId = a;
// Fixed-size pattern used throughout: allocate exactly the byte count passed as the size argument,
// query, read the value, then free before the next allocation reuses buffer.
IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
IntPtr returned;
// Each query writes its status into the shared oclError, and the next query overwrites it; the
// constructor does not branch on that status.
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4109, 4,
  buffer, out returned);
addressBits = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4135, 4,
  buffer, out returned);
UInt32 flag = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
// Flag queries return a 32-bit integer; any non-zero value means true, and otherwise the bool
// keeps its default of false.
if ( flag != 0 ) available = true;
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4136, 4,
  buffer, out returned);
flag = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
if ( flag != 0 ) compilerAvailable = true;
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4134, 4,
  buffer, out returned);
flag = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
if ( flag != 0 ) endianLittle = true;
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4132, 4,
  buffer, out returned);
flag = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
if ( flag != 0 ) errorCorrectionSupport = true;
int size;
// Variable-length pattern: a first call with size 0 and a null pointer returns the required byte
// count through the out argument, which here is buffer. That count becomes size before buffer is
// reused for the real allocation.
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4144, 0, 0, out buffer);
size = buffer.ToInt32();
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)size);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4144, (int)size,
  buffer, out returned);
// PtrToStringAnsi stops at the first zero byte in the returned data.
System.String text = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
// First pass counts tokens: a space whose left neighbour is not a space ends one token, and the
// increment after the loop counts the last token. For "a b c", the spaces at indexes 1 and 3 give
// 2, so extensionCount becomes 3.
extensionCount = 0;
int pos;
int idx;
int last = text.Length - 1;
for( pos = 0; pos <= last; pos++) 
{
   // Index 0 is skipped because it has no left neighbour, so a leading space never ends a token.
   if ( pos > 0 ) 
   {
     if ( ( text[pos] == ' ' ) && ( text[pos-1] != ' ' ) )
     {
       extensionCount++;
     }
   }
}
extensionCount++;
pos = 0;
idx = 0;
// Resize on the still-null field allocates a fresh array with extensionCount entries.
System.Array.Resize< System.String >( ref extensions, extensionCount );
int k;
int lastChar = text.Length - 1;
// Second pass applies the same rule, so it fills exactly extensionCount-1 slots; pos marks where
// the current token began.
for( k = 0; k <= lastChar; k++) 
{
   if ( k > 0 ) 
   {
     if ( ( text[k] == ' ' ) && ( text[k-1] != ' ' ) )
     {
       // Continuing with "a b c": at k=1 it stores "a" and moves pos to 2, and at k=3 it stores
       // "b" and moves pos to 4.
       extensions[idx] = text.Substring(pos, (k-pos));
       pos = k + 1;
       idx++;
     }
   }
}
// The rest of the string from pos becomes the last token, "c" in the example. A trailing space
// leaves an empty last entry and an empty string gives one empty entry. A run of spaces stays at
// the front of the next token, so "a  b" yields "a" and " b".
extensions[idx] = text.Substring(pos, (text.Length-1)-pos + 1);

// Eight-byte queries fill the 64-bit size fields, which are read with ReadInt64 and cast to ulong.
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4126, 8,
  buffer, out returned);
globalMemCacheSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4125, 4,
  buffer, out returned);
globalMemCachelineSize = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4127, 8,
  buffer, out returned);
globalMemSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4149, 4,
  buffer, out returned);
flag = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
if ( flag != 0 ) hostUnifiedMemory = true;
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4118, 4,
  buffer, out returned);
flag = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
if ( flag != 0 ) imageSupport = true;
// The buffer is pointer-sized, but only its first four bytes are read and widened to UIntPtr.
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof( System.UIntPtr));
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4114,
  sizeof( System.UIntPtr), buffer, out returned);
image2DMaxHeight = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof( System.UIntPtr));
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4113,
  sizeof( System.UIntPtr), buffer, out returned);
image2DMaxWidth = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof( System.UIntPtr));
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4117,
  sizeof( System.UIntPtr), buffer, out returned);
image3DMaxDepth = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof( System.UIntPtr));
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4116,
  sizeof( System.UIntPtr), buffer, out returned);
image3DMaxHeight = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof( System.UIntPtr));
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4115,
  sizeof( System.UIntPtr), buffer, out returned);
image3DMaxWidth = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4131, 8,
  buffer, out returned);
localMemSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4108, 4,
  buffer, out returned);
maxClockFrequency = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4098, 4,
  buffer, out returned);
maxComputeUnits = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4129, 4,
  buffer, out returned);
maxConstantArgs = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4128, 8,
  buffer, out returned);
maxConstantBufferSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4112, 8,
  buffer, out returned);
maxMemAllocSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof( System.UIntPtr));
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4119,
  sizeof( System.UIntPtr), buffer, out returned);
maxParameterSize = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4110, 4,
  buffer, out returned);
maxReadImageArgs = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4120, 4,
  buffer, out returned);
maxSamplers = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof( System.UIntPtr));
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4100,
  sizeof( System.UIntPtr), buffer, out returned);
maxWorkGroupSize = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4099, 4,
  buffer, out returned);
maxWorkItemDimensions = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4111, 4,
  buffer, out returned);
maxWriteImageArgs = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4121, 4,
  buffer, out returned);
memBaseAddrAlign = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4122, 4,
  buffer, out returned);
minDataTypeAlignSize = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
// The name string uses the same two-call length pattern as the extension string.
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4139, 0, 0, out buffer);
size = buffer.ToInt32();
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)size);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4139, (int)size,
  buffer, out returned);
deviceName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4150, 4,
  buffer, out returned);
nativeWidthChar = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4151, 4,
  buffer, out returned);
nativeWidthShort = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4152, 4,
  buffer, out returned);
nativeWidthInt = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4153, 4,
  buffer, out returned);
nativeWidthLong = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4154, 4,
  buffer, out returned);
nativeWidthFloat = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4155, 4,
  buffer, out returned);
nativeWidthDouble = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4156, 4,
  buffer, out returned);
nativeWidthHalf = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4157, 0, 0, out buffer);
size = buffer.ToInt32();
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)size);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4157, (int)size,
  buffer, out returned);
// Stored as returned; no trimming or parsing is applied to any of the version or profile strings.
openCLCVersion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4102, 4,
  buffer, out returned);
preferredWidthChar = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4103, 4,
  buffer, out returned);
preferredWidthShort = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4104, 4,
  buffer, out returned);
preferredWidthInt = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4105, 4,
  buffer, out returned);
preferredWidthLong = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4106, 4,
  buffer, out returned);
preferredWidthFloat = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4107, 4,
  buffer, out returned);
preferredWidthDouble = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4148, 4,
  buffer, out returned);
preferredWidthHalf = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4142, 0, 0, out buffer);
size = buffer.ToInt32();
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)size);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4142, (int)size,
  buffer, out returned);
deviceProfile = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof( System.UIntPtr));
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4133,
  sizeof( System.UIntPtr), buffer, out returned);
profilingTimerResolution = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4096, 8,
  buffer, out returned);
// The type mask is read as 64 bits, and each tested bit sets its flag independently of the others.
Int64 typeBits = System.Runtime.InteropServices.Marshal.ReadInt64(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
// The four flags are reset explicitly before the bit tests.
isCpu = false;
isGpu = false;
isAccelerator = false;
isDefault = false;
if ( ( typeBits & 4 ) > 0 ) isGpu = true;
if ( ( typeBits & 2 ) > 0 ) isCpu = true;
if ( ( typeBits & 8 ) > 0 ) isAccelerator = true;
if ( ( typeBits & 1 ) > 0 ) isDefault = true;
// Priority is CPU, then GPU, then accelerator, and CPU is also the fallback when no tested bit is
// set. A mask of 6 sets both isCpu and isGpu and yields CPU.
if ( isCpu )
{
  deviceType = LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.CPU;
}
else if ( isGpu )
{
  deviceType = LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.GPU;
}
else if ( isAccelerator )
{
  deviceType = LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.Accelerator;
}
else
{
  deviceType = LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.CPU;
}
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4140, 0, 0, out buffer);
size = buffer.ToInt32();
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)size);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4140, (int)size,
  buffer, out returned);
vendorName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
// The length check keeps text[0] from throwing on an empty name.
if ( vendorName.Length > 0 ) 
{
  // Upper-casing makes the first-letter test case-insensitive; text is reused because the
  // extension split no longer needs it.
  text = RTL.__Global.UpperCase(vendorName);
  if ( text[0] == 'N' ) vendorKind = AMk.NVIDIA;
  else if ( text[0] == 'A' ) vendorKind = AMk.AMD;
  else if ( text[0] == 'I' ) vendorKind = AMk.Intel;
  else vendorKind = AMk.Other;
}
else vendorKind = AMk.Other;
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4097, 4,
  buffer, out returned);
// Cast from the signed 32-bit read, like the other four-byte integer fields.
vendorId = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4143, 0, 0, out buffer);
size = buffer.ToInt32();
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)size);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4143, (int)size,
  buffer, out returned);
deviceVersion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4141, 0, 0, out buffer);
size = buffer.ToInt32();
buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)size);
RENNORIX.OpenCL.__Global.oclError =
  RENNORIX.OpenCL.__Global.clGetDeviceInfo(deviceId, 4141, (int)size,
  buffer, out returned);
driverVersion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
// Created after every query, so commandQueue stays null if anything above throws and no Create*
// method can work on such an instance.
commandQueue = new wMx( deviceId );
		}

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
// Shrinks extensions to zero length so later GetExtension calls throw instead of returning old
// tokens; extensionCount is not changed here.
System.Array.Resize< System.String >( ref extensions,  0 );
      // FreeObject takes a ref object, so the field passes through a local. Whatever FreeObject
      // leaves in that local is cast back into commandQueue.
      object obj = commandQueue;
      RTL.__Global.FreeObject( ref obj );
      commandQueue = (wMx)obj;
      // Base teardown runs last, after this class has released what it holds.
      base.doDestroy();
		}

    /// <summary>
    /// The only factory that also passes deviceId; a and b are forwarded unchanged, and
    /// commandQueue must not have been freed yet.
    /// </summary>
    public DM5 CreateQueue(bool a, bool b)
    {
      DM5 result = new DM5(deviceId, commandQueue.pjz, a, b);
      return result;
    }

    /// <summary>
    /// Builds a kernel from two strings; it and the uMe overload below differ only in the type of
    /// their first argument.
    /// </summary>
    public KMD CreateKernel(string a, string b)
    {
      KMD result = new KMD(commandQueue.pjz, a, b);
      return result;
    }

    public KMD CreateProgramKernel(uMe a, string b)
    {
      KMD result = new KMD(commandQueue.pjz, a, b);
      return result;
    }

    /// <summary>
    /// All five arguments go through unchanged; any checking happens inside the xMB constructor,
    /// not here.
    /// </summary>
    public xMB CreateBuffer(LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag a, System.UIntPtr
      b, IntPtr c, int d, int e)
    {
      xMB result = new xMB(commandQueue.pjz, a, b, c, d, e);
      return result;
    }

    public FMA CreateImage(LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag a, IntPtr b, IntPtr
      c, IntPtr d)
    {
      // Each image factory only forwards its arguments together with pjz and returns the new
      // object to the caller.
      FMA result = new FMA(commandQueue.pjz, a, b, c, d);
      return result;
    }

    public FM8 CreateImage2D(LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag a, IntPtr b,
      System.UIntPtr c, System.UIntPtr d, System.UIntPtr e, IntPtr f)
    {
      FM8 result = new FM8(commandQueue.pjz, a, b, c, d, e, f);
      return result;
    }

    public zML CreateImage3D(LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag a, IntPtr b,
      System.UIntPtr c, System.UIntPtr d, System.UIntPtr e, System.UIntPtr f,
      System.UIntPtr g, IntPtr h)
    {
      zML result = new zML(commandQueue.pjz, a, b, c, d, e, f, g, h);
      return result;
    }

    /// <summary>
    /// Name of OpenCL device.
    /// </summary>
    public string Name
    {
      // Every property returns a value cached by the constructor; the device is not asked again.
      get { return deviceName; }
    }

    /// <summary>
    /// Vendor of OpenCL device.
    /// </summary>
    public string Vendor
    {
      get { return vendorName; }
    }

    /// <summary>
    /// OpenCL version supported by the device.
    /// </summary>
    public string Version
    {
      get { return deviceVersion; }
    }

    /// <summary>
    /// OpenCL profile supported by the device.
    /// </summary>
    public string DriverVersion
    {
      get { return deviceProfile; }
    }

    /// <summary>
    /// OpenCL C version supported by the device compiler.
    /// </summary>
    public string All
    {
      get { return openCLCVersion; }
    }

    /// <summary>
    /// Version of the OpenCL driver.
    /// </summary>
    public string Kernels
    {
      get { return driverVersion; }
    }

    /// <summary>
    /// Determines the maximum number of work-items in a work-group that
    /// a device is capable of executing on a single compute unit, for any
    /// given kernel-instance running on the device.
    /// </summary>
    public UIntPtr GroupSize
    {
      get { return maxWorkGroupSize; }
    }

    /// <summary>
    /// Maximum configured clock frequency of the device in MHz.
    /// </summary>
    public UInt32 WarpSize
    {
      get { return maxClockFrequency; }
    }

    /// <summary>
    /// Maximum size of a single memory allocation in bytes.
    /// </summary>
    public UInt64 FrequencyMax
    {
      get { return maxMemAllocSize; }
    }

    /// <summary>
    /// The number of parallel compute units on the OpenCL device.
    /// </summary>
    public UInt32 Cores
    {
      get { return maxComputeUnits; }
    }
		
    /// <summary>
    /// Is device available?
    /// </summary>
    public bool Open20
    {
      // True only when the device returned a non-zero value for the query that filled available.
      get { return available; }
    }

    /// <summary>
    /// Is CPU?
    /// </summary>
    public bool CPU
    {
      // CPU, GPU and Accelerator can all be true at once, while DeviceType reports only one of
      // them.
      get { return isCpu; }
    }

    /// <summary>
    /// Is GPU?
    /// </summary>
    public bool GPU
    {
      get { return isGpu; }
    }

    /// <summary>
    /// Is accelerator?
    /// </summary>
    public bool Accelerator
    {
      get { return isAccelerator; }
    }


    /// <summary>
    /// Number of supported extensions.
    /// </summary>
    public int BuildInKernelsCnt
    {
      // Returns the count parsed at construction, which stays the same after doDestroy empties the
      // list.
      get { return extensionCount; }
    }
    
    /// <summary>
    /// Supported extension at the given index.
    /// </summary>
    public string BuildInKernels(int a)
    {
 // Delegates to GetExtension, so the same index range and exceptions apply.
 BM2 self = this;
return self.GetExtension(a);
    }

    /// <summary>
    /// Determined vendor.
    /// </summary>
    public AMk Vendor2
    {
      get { return vendorKind; }
    }

    /// <summary>
    /// Identify processing device.
    /// </summary>
    public LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType DeviceType
    {
      // Follows the CPU-first choice made in the constructor, so a device with several type bits
      // set is reported as the first match.
      get { return deviceType; }
    }

    public wMx CommandQueue
    {
      // Returns the wMx instance built in the constructor, or whatever FreeObject left in the
      // field once doDestroy has run.
      get { return commandQueue; }
    }
	}
}
