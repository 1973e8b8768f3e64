/*
 * Four-byte pixel stored as blue, green, red, alpha, so one value matches one pixel of packed
 * 32-bit bitmap memory.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Forms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    [StructLayout(LayoutKind.Sequential)] // be compatible with gdiplus
    [DRAROVEL_Reflect]
    internal struct TRGBA_Pixel
    {
        [DRAROVEL_Reflect]public byte B;
        [DRAROVEL_Reflect]public byte G;
        [DRAROVEL_Reflect]public byte R;
        [DRAROVEL_Reflect]public byte A;
    }
}
