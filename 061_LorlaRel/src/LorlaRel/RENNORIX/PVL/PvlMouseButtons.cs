/*
 * Maps a WinForms MouseButtons value to DRAROVEL_PvlMouseButton. Only exactly Left, Right or
 * Middle is mapped; combined flags such as Left|Right, XButtons and None all yield None.
 */
using System.IO.Compression;

using System.Windows.Forms;
using System.Windows;
using System.Media;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

using System.Data.SqlClient;


using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL {
    internal static class PvlMouseButtons {
        internal static DRAROVEL_PvlMouseButton ToPvlMouseButton( MouseButtons _mouse) {
            DRAROVEL_PvlMouseButton res = DRAROVEL_PvlMouseButton.None;

            switch ( _mouse )
            {
                case MouseButtons.Left   : res = DRAROVEL_PvlMouseButton.Left;   break;
                case MouseButtons.Right  : res = DRAROVEL_PvlMouseButton.Right;  break;
                case MouseButtons.Middle : res = DRAROVEL_PvlMouseButton.Middle; break;
            }
            return res;
        }
    }
}
