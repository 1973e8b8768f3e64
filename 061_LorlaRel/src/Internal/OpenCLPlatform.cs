/*
 * Wraps one OpenCL platform handle: the constructor reads the profile, version, name, vendor and
 * extension string through clGetPlatformInfo, splits the extension string into an array, and
 * creates one BM2 per device id from clGetDeviceIDs. Everything is cached in fields during
 * construction, so the getters only read those fields and make no native calls. doDestroy frees
 * every BM2 the constructor made, so devices handed out by GetDevice go away with their platform.
 */
using System;
using System.Runtime.InteropServices;

using LorlaRel.RENNORIX.OpenCL ;
using LorlaRel.RTL ;

namespace Internal
{
  internal class OpenCLPlatform : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// These info codes and the all-devices mask are the cl_platform_info and CL_DEVICE_TYPE_ALL
    /// values from the OpenCL standard.
    /// </summary>
    private const uint  CL_PLATFORM_PROFILE    = 0x0900 ;
    private const uint  CL_PLATFORM_VERSION    = 0x0901 ;
    private const uint  CL_PLATFORM_NAME       = 0x0902 ;
    private const uint  CL_PLATFORM_VENDOR     = 0x0903 ;
    private const uint  CL_PLATFORM_EXTENSIONS = 0x0904 ;
    private const ulong CL_DEVICE_TYPE_ALL     = 0xFFFFFFFF ;

    /// <summary>
    /// Native platform id given to the constructor and passed to every query.
    /// </summary>
    internal IntPtr Handle ;
    internal LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLPlatformInfo PlatformInfo ;
    private string profile;
    private string version;
    private string name;
    private string vendor;
    private uint deviceCount;
    /// <summary>
    /// Stays null when the platform reports no devices, because the array is only sized when
    /// deviceCount &gt; 0.
    /// </summary>
    private BM2 [] devices;
    private int extensionCount;
    /// <summary>
    /// Holds exactly extensionCount entries once the constructor has run.
    /// </summary>
    private string [] extensions;
    /// <summary>
    /// Index must lie in 0..deviceCount-1; only the array's own bounds check applies.
    /// </summary>
    internal BM2 deviceAt( int index )
    {
      BM2 device ;
      device = devices[index] ;
      return device ;
    }

    internal string extensionAt( int index )
    {
      string extension ;
      extension = extensions[index] ;
      return extension ;
    }

    public OpenCLPlatform( IntPtr handle )
    {
      cMc [] deviceIds = null;
      Handle = handle ;
      IntPtr buffer ;
      // Each property uses the two-call pattern: a first call with size zero and no buffer only
      // reports the needed byte count through the out parameter, which arrives as an IntPtr and is
      // turned into a ulong size.
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_PROFILE , IntPtr.Zero , IntPtr.Zero, out buffer );
      IntPtr returned ;
      uint returnedCount ;
      ulong size = ( ulong )( ( System.IntPtr )buffer );
      // The second call fills a buffer of exactly that size with a NUL-terminated ANSI string,
      // PtrToStringAnsi copies it into a managed string, and FreeHGlobal releases the buffer at
      // once so no unmanaged memory outlives a query.
      buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal( (System.IntPtr)size ) ;
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_PROFILE , (System.IntPtr)size , buffer, out returned );
      profile = System.Runtime.InteropServices.Marshal.PtrToStringAnsi( buffer ) ;
      System.Runtime.InteropServices.Marshal.FreeHGlobal( buffer ) ;
      // Same size-then-fill sequence for the version string, reusing buffer and size.
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_VERSION , IntPtr.Zero , IntPtr.Zero, out buffer );
      size = ( ulong )( ( System.IntPtr )buffer );
      buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal( (System.IntPtr)size ) ;
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_VERSION , (System.IntPtr)size , buffer, out returned );
      version = System.Runtime.InteropServices.Marshal.PtrToStringAnsi( buffer ) ;
      System.Runtime.InteropServices.Marshal.FreeHGlobal( buffer ) ;
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_NAME , IntPtr.Zero , IntPtr.Zero, out buffer );
      size = ( ulong )( ( System.IntPtr )buffer );
      buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal( (System.IntPtr)size ) ;
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_NAME , (System.IntPtr)size , buffer, out returned );
      name = System.Runtime.InteropServices.Marshal.PtrToStringAnsi( buffer ) ;
      System.Runtime.InteropServices.Marshal.FreeHGlobal( buffer ) ;
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_VENDOR , IntPtr.Zero , IntPtr.Zero, out buffer );
      size = ( ulong )( ( System.IntPtr )buffer );
      buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal( (System.IntPtr)size ) ;
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_VENDOR , (System.IntPtr)size , buffer, out returned );
      vendor = System.Runtime.InteropServices.Marshal.PtrToStringAnsi( buffer ) ;
      System.Runtime.InteropServices.Marshal.FreeHGlobal( buffer ) ;
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_EXTENSIONS , IntPtr.Zero , IntPtr.Zero, out buffer );
      size = ( ulong )( ( System.IntPtr )buffer );
      buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal( (System.IntPtr)size ) ;
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformInfo( Handle , CL_PLATFORM_EXTENSIONS , (System.IntPtr)size , buffer, out returned );
      string extensionList = System.Runtime.InteropServices.Marshal.PtrToStringAnsi( buffer ) ;
      System.Runtime.InteropServices.Marshal.FreeHGlobal( buffer ) ;
      // First pass counts separators: a space at index above 0 whose previous character is not a
      // space. A run of spaces therefore counts once, and a space at index 0 never counts. The
      // if/++last/do-while shape walks pos from 0 through the last index inclusive.
      extensionCount = 0 ;
      int pos, start, extIndex ;
      int last = LorlaRel.RTL.__Global.StringLast( extensionList );
      pos = 0;
      if (pos <= last)
      {
        ++last;
        do
        {
          if( pos > 0 )
          {
            if( ( extensionList[pos] == ' ' ) && !( extensionList[pos - 1] == ' ' ) )
            {
              extensionCount++ ;
            }
          }
          ++pos;
        } while (pos != last);
      }

      // Counts the piece after the last separator, so extensionCount is always at least one. For
      // "a b c" the separators sit at 1 and 3, giving 2, then 3 here.
      extensionCount++ ;
      start = 0 ;
      extIndex = 0 ;
      // The array is sized before the second pass, which applies the same separator test, so
      // extIndex cannot pass extensionCount - 1 inside the loop.
      System.Array.Resize ( ref extensions, extensionCount ) ;
      last = LorlaRel.RTL.__Global.StringLast( extensionList );
      pos = 0;
      if (pos <= last)
      {
        ++last;
        do
        {
          if( pos > 0 )
          {
            if( ( extensionList[pos] == ' ' ) && !( extensionList[pos - 1] == ' ' ) )
            {
              // Each piece runs from start up to the separator, and start then moves past that
              // space. For "a b c": at pos 1 this copies "a" and start becomes 2, at pos 3 it
              // copies "b" and start becomes 4.
              extensions[extIndex] = LorlaRel.RTL.__Global.Copy( extensionList , start , pos - start ) ;
              start = pos + 1 ;
              extIndex++ ;
            }
          }
          ++pos;
        } while (pos != last);
      }

      // The final piece runs from start to the end of the string, "c" in the example; a trailing
      // space, as in "a b ", leaves an empty string as the last entry.
      int length;
      if( extensionList != null )
        length = extensionList.Length;
      else 
        length = 0 ; 
      extensions[extIndex] = LorlaRel.RTL.__Global.Copy( extensionList , start , length - start ) ;
      // Device ids follow the same count-then-fill pattern: this first call with zero entries and
      // no array only sets deviceCount.
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetDeviceIDs( Handle , CL_DEVICE_TYPE_ALL , 0 , null, out deviceCount );
      if( deviceCount > 0  )
      {
        last = (int)deviceCount ;
        System.Array.Resize ( ref deviceIds, last ) ;
        last = (int)deviceCount ;
        System.Array.Resize ( ref devices, last ) ;
        LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetDeviceIDs( Handle , CL_DEVICE_TYPE_ALL , deviceCount , deviceIds, out returnedCount );
        // Each raw id is wrapped in a BM2 built from its cZh value; devices and deviceIds share
        // indices.
        last = (int)( deviceCount - 1 ) ;
        pos = 0 ;
        if( pos <= last )
        {
          ++last ;
          do
          {
            devices[pos] = new BM2( deviceIds[pos].cZh ) ;
            ++pos ;
          } while (pos != last);
        }

        // The temporary id array is dropped; only the BM2 objects are kept.
        System.Array.Resize ( ref deviceIds, 0 ) ;
      }

    }

    protected internal override void doDestroy()
    {
      // The deviceCount > 0 guard matches the constructor, which leaves devices null when there
      // are none. Each slot is freed through a ref object, and the result is cast back into the
      // array.
      System.Array.Resize ( ref extensions, 0 ) ;
      if( deviceCount > 0  )
      {
        int i;
        object obj;
        int last = (int)( deviceCount - 1 ) ;
        i = 0 ;
        if( i <= last )
        {
          ++last ;
          do
          {
            obj = devices[i];
            LorlaRel.RTL.__Global.FreeObject (ref obj);
            devices[i] = (BM2) obj;
            ++i ;
          } while (i != last);
        }

      }

      System.Array.Resize ( ref devices, 0 ) ;
      base.doDestroy();
    }

    /// <summary>
    /// This and the getters below return values cached by the constructor.
    /// </summary>
    public string GetProfile()
    {
      return profile;
    }

    public string Version
    {
      get
      {
        return version;
      }
    }

    public string Name
    {
      get
      {
        return name;
      }
    }

    public string GetVendor()
    {
      return vendor;
    }

    public uint GetDeviceCount()
    {
      return deviceCount;
    }

    public BM2 GetDevice( int index )
    {
      return deviceAt( index );
    }

    public int GetExtensionCount()
    {
      return extensionCount;
    }

    public string GetExtension( int index )
    {
      return extensionAt( index );
    }
  }
}
