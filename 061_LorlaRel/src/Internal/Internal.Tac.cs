/*
 * Lists platforms with clGetPlatformIDs and wraps each in a T_OpenCLPlatform, then counts and
 * picks among their devices. FindDevice tries four filters in order: dedicated GPU, shared GPU,
 * any accelerator, then any CPU. It reuses one T_DeviceSearch whose list collectDevices clears and
 * refills on each try. The first filter that finds a device wins, and selectDevice picks from that
 * list by TUa for the first three filters and by pUD for CPUs. When no filter matches, FindDevice
 * returns null, and doDestroy frees every platform.
 */
using System ;
using System .Collections .Generic ;
using System .Text ;
using LorlaRel .RENNORIX .OpenCL ;
using System .Runtime .InteropServices ;
using OpenCLApi = LorlaRel .RENNORIX .OpenCL .__Global ;


namespace Internal {    using LorlaRel.RTL;
     internal class T_OpenCLPlatforms : LorlaRel .RTL .DRAROVEL_ObjectDisposable     {
        private uint FPlatformsCount ;
        private T_OpenCLPlatform [ ] FPlatforms ;
         internal T_OpenCLPlatform getPlatform( int  a )
         {
            T_OpenCLPlatform b ;
            
             b = FPlatforms [ a ] ;
             return b ;
         }
         /// <summary>
         /// Counts the devices for which kUU() is true. For a platform with DevCount 0, DevCount -
         /// 1 wraps to 0xFFFFFFFF, which casts to -1, so its inner loop is skipped.
         /// </summary>
         internal int getAllDevicesCount()
         {
            T_OpenCLPlatform c;
            UaO d;
            int a;
            int h, i;
            a = 0 ;
            int j;
            // With no platforms, the same wrap gives -1 and the outer loop does not run, so the
            // result is 0.
            j = ( int )( FPlatformsCount - 1 ) ;
            h = 0 ;
            if ( h  <= j  )   {
                j = ( j + 1 ) ;
                do {
                c = FPlatforms [ h ];
                i = ( int )( c.DevCount - 1 ) ;
                int b;
                b = 0 ;
                if ( b  <= i  )   {
                     i = ( i + 1 ) ;
                     do {
                     d = c.Device( b ) ;
                     if ( d.kUU() ) {
                    ++a ;
                    }
                     ++b ;
                     } while( b != i )  ;
                }
                ++h ;
                } while( h != j )  ;
            }
            return a ;
         }
         public T_OpenCLPlatforms()     {
             avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi ();
             cc6.VTki();
             xaJ [ ] a = null ;

            // Count-only call; on an error or a zero count the constructor returns early and
            // leaves FPlatforms unallocated.
            OpenCLApi.oclError = OpenCLApi .clGetPlatformIDs (
              0 , null , out  FPlatformsCount ) ;
            if ( OpenCLApi.oclError != 0 ) {
            return;
            }

            if ( FPlatformsCount == 0 ) {
            return;
            }

            uint b;
            b = FPlatformsCount ;
            Array .Resize ( ref a , ( int )b ) ;
            b = FPlatformsCount ;
            Array .Resize ( ref FPlatforms , ( int )b ) ;

            // Second call that fills a with FPlatformsCount ids; the count written to b is not
            // used afterwards.
            OpenCLApi.oclError = OpenCLApi .clGetPlatformIDs (
              FPlatformsCount , a, out b ) ;

            int c;
            int d = ( int )( FPlatformsCount - 1 ) ;
            c = 0 ;
            if ( c  <= d  )   {
                d = ( d + 1 ) ;
                do {
                	// Each platform object runs its own info and device queries in its
                	// constructor.
                	FPlatforms [ c ] = new  T_OpenCLPlatform(  a[ c ].Js8 );
                ++c ;
                } while( c != d )  ;
            }
         }

        protected internal override void doDestroy() {
            // Platforms are freed only when some were counted, since FPlatforms is otherwise
            // unallocated.
            if ( FPlatformsCount > 0 ) {
                int k;
                k = ( int )( FPlatformsCount - 1 ) ;
                int a;
                a = 0 ;
                if ( a  <= k  )   {
                     k = ( k + 1 ) ;
                     do {
                     	object __temp_obj = FPlatforms [ a ];
                     	LorlaRel.RTL.__Global.FreeObject( ref __temp_obj ) ;
                     FPlatforms [ a ] = (T_OpenCLPlatform )__temp_obj;
                     ++a ;
                     } while( a != k )  ;
                }
            }
            Array .Resize ( ref FPlatforms , 0 ) ;
            base .doDestroy() ;
        } // doDestroy

        /// <summary>
        /// The search record is a struct passed by ref, so collectDevices and selectDevice share
        /// one list, and that list is freed in finally even after an early return.
        /// </summary>
        public UaO FindDevice() {
            T_DeviceSearch a;
            a.fp = this;
            UaO b = null;
            a.devs = new LorlaRel.RTL.TList<UaO>();
            try
            {
            if ( collectDevices( ref a ,
                             waF .Dedicated ,
                             DRAROVEL_OpenCLDeviceType .GPU ) ) {
                               // true makes selectDevice compare devices by TUa().
                               b = selectDevice( ref a , true );
                return b;
                }

            if ( collectDevices( ref a ,
                             waF .Shared ,
                             DRAROVEL_OpenCLDeviceType .GPU ) ) {
                               b = selectDevice( ref a , true );
                return b;
                }

            if ( collectDevices( ref a ,
                             waF .Any ,
                             DRAROVEL_OpenCLDeviceType .Accelerator ) ) {
                               b = selectDevice( ref a , true );
                return b;
                }

            if ( collectDevices( ref a ,
                             waF .Any ,
                             DRAROVEL_OpenCLDeviceType .CPU ) ) {
                               // false makes selectDevice compare CPU devices by pUD() instead.
                               b = selectDevice( ref a , false );
                return b;
                }
            } // try
            finally
            {
            	object __fp0 = a.devs;
            	LorlaRel.RTL.__Global.FreeObject( ref __fp0 ) ;
            	a.devs = (LorlaRel.RTL.TList<Internal.UaO>)__fp0;
            } // finally
            // Reached only when all four filters found nothing, so b is still null.
            return b;
        }

        /// <summary>
        /// Platforms count.
        /// </summary>
        public uint PlatformsCount { get{ return  FPlatformsCount ; } }

        /// <summary>
        /// Platform at given position.
        /// </summary>
        public T_OpenCLPlatform Platform( int _idx ) { return  getPlatform( _idx ) ; }

        /// <summary>
        /// Total available devices count.
        /// </summary>
        public int AllDevicesCount { get{ return getAllDevicesCount(); } }

     /// <summary>
     /// Bundles the candidate list with the platform set whose arrays collectDevices reads.
     /// </summary>
     internal struct T_DeviceSearch {
        public LorlaRel.RTL.TList<Internal.UaO> devs ;
         public Internal.T_OpenCLPlatforms fp ;
    } // T_DeviceSearch

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal static bool collectDevices(
        ref T_OpenCLPlatforms .T_DeviceSearch a ,
       waF b ,
       DRAROVEL_OpenCLDeviceType c
      )
      {
        UaO d;
        T_OpenCLPlatform e;
        bool ok;
         // Clearing first means each FindDevice attempt sees only the devices matching its own
         // filter.
         a.devs .Clear();

        int f;int g, h;
        h = 0 ;
        f = 0 ;  int _size_4 = ( int )( a.fp .FPlatformsCount - 1 ) ;
        if ( f  <= _size_4  )  { _size_4 =  ( _size_4 + 1 ) ;
        do {
            {
        e = a.fp.FPlatforms [ f ];
           g = 0 ;  int _size_9 = ( int )( e .DevCount - 1 ) ;
        if ( g  <= _size_9  )  { _size_9 =  ( _size_9 + 1 ) ;
        do {
            {
        d = e .Device( g ) ;

              // Devices failing kUU() are skipped. A GPU filter also needs mU3() and an
              // Accelerator filter needs wUi(), while any other type, such as CPU, leaves ok true
              // for every such device.
              if ( d.kUU() ) {
                   ok = true ;
                   switch ( c )
                   {
                    default: break ;
                    case DRAROVEL_OpenCLDeviceType.GPU :
                            ok = d.mU3 () ;
                       break;
                    case DRAROVEL_OpenCLDeviceType.Accelerator :
                            ok = d.wUi () ;
                       break;
                  }
                  if ( ok ) {
                  // waF.Any accepts any device; other values require W05() to return exactly that
                  // value.
                  if ( b == waF.Any )
                  {
                      a.devs .Add( d );
                      ++h ;
                  }
                  else if ( d .W05 () == b ) {
                      a.devs .Add( d );
                      ++h ;
                  }
                  }
              }
         }; ++g ; } while( g != _size_9 ); }
        }; ++f ; } while( f != _size_4 ); }
       // h grows with every Add, so this equals devs.Count > 0.
       return ( h > 0 ) ;
      }

         /// <summary>
         /// For internal use only.
         /// </summary>
         internal static UaO selectDevice( ref T_OpenCLPlatforms .T_DeviceSearch a , bool b )
         {
            UaO c ;
            
            nuint e ;
            uint f ;
            int d;
            int g, h;
            e = 0 ;f = 0 ;
            d = 0 ;
            // The comparison is strict, so ties keep the earliest device: values 4, 8, 8 select
            // index 1, and all zeros select index 0. The list must be non-empty, which FindDevice
            // ensures by calling this only after collectDevices returns true.
            h = ( a .devs.Count - 1 ) ;
            g = 0 ;
            if ( g  <= h  )   {
                h = ( h + 1 ) ;
                do {
                c = a .devs [ g ];
                if ( b )
                {
                    if ( c .TUa () > e )
                    {
                        d = g ;
                        e = c .TUa() ;
                    }
                }
                else
                    if ( c .pUD () > f )
                    {
                        d = g ;
                        f = c .pUD() ;
                    }
                ++g ;
                } while( g != h )  ;
            }
            return a .devs [ d ] ;
         }
     }
}
