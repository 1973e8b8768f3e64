/*
 * Adapts Direct3D 9 style adapter calls to SharpDX. Each method forwards to the object returned by
 * the global Manager() and reports the outcome as an Int32 status: 0 for success and -1 for
 * failure. Results come back through out parameters. CreateDevice passes the same manager into the
 * Device constructor, so the new device is bound to the object the other calls query.
 */
using System ;
using SharpDX.Direct3D9;
using SharpDX.Mathematics.Interop;

namespace LorlaRel.D3D
{
    /// <summary>
    /// Holds no state of its own; its methods go to the shared manager on every call.
    /// </summary>
    public class IDirect3D9
    {
        public Int32 GetAdapterDisplayMode( Int32 _adp,
                                            out DisplayMode _mode)
        {
            _mode = global::LorlaRel.RTL.SharpDX.__Global.Manager().GetAdapterDisplayMode(_adp);
            Int32 result = 0;
            return result ;
        }

        public Int32 CheckDeviceMultiSampleType( Int32 _adp,
                                                 DeviceType _dvt,
                                                 Format _fmt,
                                                 bool _wnd,
                                                 MultisampleType _mst,
                                                 object _pql)
        {
            Int32 sampleQuality = 0 ;
            Int32 result;
            // The quality level written to sampleQuality stays local. Whether the manager reports
            // the combination as supported alone decides between 0 and -1.
            if ( global::LorlaRel.RTL.SharpDX.__Global.Manager().CheckDeviceMultisampleType(_adp, _dvt, _fmt, _wnd, _mst, out sampleQuality) )
                result = 0;
            else
                result =  -1 ;
            return result;
        }

        public Int32 CreateDevice( Int32 _adp,
                                   DeviceType _dvt,
                                   IntPtr _hwnd,
                                   CreateFlags _bhw,
                                   PresentParameters _ppar,
                                   out Device _dev)
        {
            Int32 result = 0;
            _dev = null;
            try
            {
                // Any exception from the Device constructor becomes -1, and _dev stays null.
                _dev = new Device(global::LorlaRel.RTL.SharpDX.__Global.Manager(), _adp, _dvt, _hwnd, _bhw, _ppar );
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public Int32 GetDeviceCaps( Int32 _adp,
                                    DeviceType _dvt,
                                    out Capabilities _caps)
        {
            // Always throws. Device capabilities are read instead through the Device extension
            // GetDeviceCaps, which returns Device.Capabilities.
            throw new System.Exception("Not supported in managed DirectX! Use GetDeviceCaps on Device object instead.");
        }
    }
}
