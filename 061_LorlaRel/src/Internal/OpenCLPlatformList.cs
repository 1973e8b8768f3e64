/*
 * Lists every OpenCL platform reported by clGetPlatformIDs, wraps each in an OpenCLPlatform and
 * works over all of their devices: it counts those passing q2q() and picks one best device.
 * FindBestDevice tries a fixed order of vendor and type tiers; for each tier collectDevices
 * refills one shared DeviceSearch list, and selectBestDevice ranks only the first tier that found
 * anything. The platforms, and through them every BM2, belong to this list and are freed in
 * doDestroy.
 */
using System;

using LorlaRel.RENNORIX.OpenCL ;
using LorlaRel.RTL ;

namespace Internal
{
  internal class OpenCLPlatformList : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// Set by the first clGetPlatformIDs call; platforms stays null when the constructor returns
    /// early.
    /// </summary>
    private uint platformCount;
    private OpenCLPlatform [] platforms;
    internal OpenCLPlatform platformAt( int index )
    {
      OpenCLPlatform platform;
      platform = platforms[index] ;
      return platform ;
    }

    /// <summary>
    /// Nested scan over every platform and device, counting those whose q2q() is true. For a count
    /// of zero, (int)(0u - 1) is -1, so the matching loop is skipped.
    /// </summary>
    internal int countAvailableDevices()
    {
      OpenCLPlatform platform ;
      BM2 device ;
      int count = 0 ;
      int p, dv, lastPlatform, lastDevice;
      lastPlatform = (int)( platformCount - 1 ) ;
      p = 0 ;
      if( p <= lastPlatform )
      {
        ++lastPlatform ;
        do
        {
          platform = platforms[p] ;
          lastDevice = (int)( platform.GetDeviceCount() - 1 ) ;
          dv = 0 ;
          if( dv <= lastDevice )
          {
            ++lastDevice ;
            do
            {
              device = platform.GetDevice(dv) ;
              if( device.q2q() )
              {
                count++ ;
              }

              ++dv ;
            } while (dv != lastDevice);
          }

          ++p ;
        } while (p != lastPlatform);
      }

      int result = count;
      return result;
    }

    public OpenCLPlatformList()
    {
      iMF[] platformIds = null ;
      // The first call, with zero entries and no array, only reports the count. A nonzero oclError
      // or zero platforms ends construction with platforms left null.
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformIDs( 0 , null, out platformCount );
      if( LorlaRel.RENNORIX.OpenCL.__Global.oclError != 0 )
      {
        return ;
      }

      if( platformCount == 0 )
      {
        return ;
      }

      uint returnedCount ;
      int i, last ;
      last = (int)platformCount ;
      System.Array.Resize ( ref platformIds, last ) ;
      last = (int)platformCount ;
      System.Array.Resize ( ref platforms, last ) ;
      // The second call fills the ids, and each one is wrapped with its qZC value; platformIds and
      // platforms share indices.
      LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetPlatformIDs( platformCount , platformIds, out returnedCount );
      last = (int)( platformCount - 1 ) ;
      i = 0 ;
      if( i <= last )
      {
        ++last ;
        do
        {
          platforms[i] = new OpenCLPlatform( platformIds[i].qZC ) ;
          ++i ;
        } while (i != last);
      }

    }

    /// <summary>
    /// Frees each OpenCLPlatform, which in turn frees its devices, and then empties the array; the
    /// guard matches the early returns that leave platforms null.
    /// </summary>
    protected internal override void doDestroy()
    {
      if( platformCount > 0  )
      {
        int i;
        object obj;
        int last = (int)( platformCount - 1 ) ;
        i = 0 ;
        if( i <= last )
        {
          ++last ;
          do
          {
            obj = platforms[i];
            LorlaRel.RTL.__Global.FreeObject (ref obj);
            platforms[i] = (OpenCLPlatform) obj;
            ++i ;
          } while (i != last);
        }

      }

      System.Array.Resize ( ref platforms, 0 ) ;
      base.doDestroy();
    }

    /// <summary>
    /// Tier order is NVidia GPU, AMD GPU, any accelerator, then any CPU. Only the first tier whose
    /// collectDevices call returns true is ranked, so later tiers are never examined. The result
    /// stays null when no tier finds a device. The first three tiers rank by F2M() and the CPU tier
    /// by S2H().
    /// </summary>
    public BM2 FindBestDevice()
    {
      DeviceSearch search  = default( DeviceSearch );
      search.gh = this ;
      BM2 result = null ;
      search.devs = new LorlaRel.RTL.TList< BM2>() ;
      try
      {
        if( collectDevices( ref search , AMk.NVidia , LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.GPU ) )
        {
          result = selectBestDevice( ref search , true ) ;
        }
        else 
        if( collectDevices( ref search , AMk.AMD , LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.GPU ) )
        {
          result = selectBestDevice( ref search , true ) ;
        }
        else 
        if( collectDevices( ref search , AMk.Any , LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.Accelerator ) )
        {
          result = selectBestDevice( ref search , true ) ;
        }
        else 
        if( collectDevices( ref search , AMk.Any , LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.CPU ) )
        {
          result = selectBestDevice( ref search , false ) ;
        }
      }
      finally
      {
        // Only the temporary candidate list is freed. The returned BM2 still belongs to its
        // platform, so it is valid only while this list has not been destroyed.
        object obj;
        obj = search.devs ;
        LorlaRel.RTL.__Global.FreeObject (ref obj);
        search.devs = (LorlaRel.RTL.TList< BM2>) obj;
      }

      return result ;
    }

    public uint GetPlatformCount()
    {
      return platformCount;
    }

    public OpenCLPlatform GetPlatform( int index )
    {
      return platformAt( index );
    }

    public int GetAvailableDeviceCount()
    {
      return countAvailableDevices();
    }

    /// <summary>
    /// The list is cleared first so each tier starts empty. A device is kept when q2q() holds, then
    /// the tier's type test, then the vendor test.
    /// </summary>
    internal static bool collectDevices( ref OpenCLPlatformList.DeviceSearch search , AMk vendor , LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType deviceType )
    {
      OpenCLPlatform platform ;
      BM2 device ;
      bool accepted ;
      int p, lastDevice, found, lastPlatform, dv ;
      search.devs.Clear() ;
      found = 0 ;
      lastPlatform = (int)( search.gh.platformCount - 1 ) ;
      p = 0 ;
      if( p <= lastPlatform )
      {
        ++lastPlatform ;
        do
        {
          platform = search.gh.platforms[p] ;
          lastDevice = (int)( platform.GetDeviceCount() - 1 ) ;
          dv = 0 ;
          if( dv <= lastDevice )
          {
            ++lastDevice ;
            do
            {
              device = platform.GetDevice(dv) ;
              accepted = device.q2q() ;

              if( accepted )
              {
                switch( deviceType )
                {
                case LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.GPU :
                  accepted = device.K2E() ;
                  break;
                case LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLDeviceType.Accelerator :
                  accepted = device.J2G() ;
                  break;
                // The CPU tier and any other type add no test of their own, so every device
                // passing q2q() qualifies.
                default :
                  break;
                }
              }

              if( accepted )
              {
                // AMk.Any keeps a device whatever its l2D() returns; any other vendor must match
                // l2D() exactly.
                if( vendor == AMk.Any )
                {
                  search.devs.Add( device ) ;
                  found++ ;
                }

                else if( ( device.l2D() == vendor ) )
                {
                  search.devs.Add( device ) ;
                  found++ ;
                }
              }

              ++dv ;
            } while (dv != lastDevice);
          }

          ++p ;
        } while (p != lastPlatform);
      }

      // found equals the number of devices added to search.devs on this call.
      bool result = found > 0;
      return result;
    }

    /// <summary>
    /// Needs a non-empty devs list, which holds because it is only called after collectDevices
    /// returned true. The comparison is strict and both bests start at 0, so ties keep the earlier
    /// device, and if every value is 0 the first one is returned. With F2M() values 4, 8, 8 it
    /// returns index 1.
    /// </summary>
    internal static BM2 selectBestDevice( ref OpenCLPlatformList.DeviceSearch search , bool isAccelerated )
    {
      BM2 device ;
      uint bestUnits ;
      nuint bestSize = ( nuint )0 ;
      bestUnits = 0 ;
      int i, best, last ;
      best = 0 ;
      last = search.devs.Count - 1 ;
      i = 0 ;
      if( i <= last )
      {
        ++last ;
        do
        {
          device = search.devs[i] ;
          if( isAccelerated )
          {
            if( device.F2M() > bestSize )
            {
              bestSize = device.F2M() ;
              best = i ;
            }
          }
          else
          {
            if( device.S2H() > bestUnits )
            {
              bestUnits = device.S2H() ;
              best = i ;
            }
          }

          ++i ;
        } while (i != last);
      }

      BM2 result = search.devs[best];
      return result;
    }

    /// <summary>
    /// Passed by ref to the static helpers: gh reaches the private platforms fields, and devs is
    /// the single candidate list reused across tiers.
    /// </summary>
    internal struct DeviceSearch
    {
      public LorlaRel.RTL.TList< BM2> devs ;
      public OpenCLPlatformList gh ;
    }
  }
}
