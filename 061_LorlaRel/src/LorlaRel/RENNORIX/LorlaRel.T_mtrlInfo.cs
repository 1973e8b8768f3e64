using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Data.Common;
using LorlaRel.RTL;

using SharpDX;
using device9 = SharpDX.Direct3D9.Device;


namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Private data structure for material info
    /// </summary>
    public struct T_mtrlInfo 
    {
        /// <summary>
        /// Pairs a material id and checksum with the Direct3D 9 texture used for it.
        /// </summary>
        public int MtrlId;
        public int CheckSum;
        public global::SharpDX.Direct3D9.Texture TexDX;
    } // mtrl info
}
