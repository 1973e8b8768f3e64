using System;
using System.Windows;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    /// Contains internal private interface to support cross-platform.
    /// </summary>
    public static class WPFGIS_DRAROVEL_PvlFormWrapper
    {
        #region Private methods
        /// <summary>
        /// Convert GIS to native
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public static System.Windows.Window ToNative(object _value)
        {
            // A DRAROVEL_PvlFormWrapper is checked first; any other value is cast to DRAROVEL_PvlBase, so
            // a value of neither type throws InvalidCastException. The native control must itself
            // be a WPF Window.
            if (_value is DRAROVEL_PvlFormWrapper)
                return (System.Windows.Window)((DRAROVEL_PvlFormWrapper)_value).fget_NativeControl();
            else
                return (System.Windows.Window)((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase)_value).fget_NativeControl();
        }
        #endregion
    }
}
