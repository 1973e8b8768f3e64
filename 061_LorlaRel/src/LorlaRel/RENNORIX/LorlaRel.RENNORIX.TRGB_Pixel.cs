/*
 * Three-byte pixel stored in blue, green, red order, so an array of it lines up with packed 24-bit
 * bitmap rows.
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
    internal struct TRGB_Pixel
    {
        [DRAROVEL_Reflect]public byte B;
        [DRAROVEL_Reflect]public byte G;
        [DRAROVEL_Reflect]public byte R;
    }
}
