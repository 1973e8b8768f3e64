// Stand-in: the GDI+ surface that the Direct2D device-context stand-in draws on, for drawers of
// other assemblies (the document's C1DXGraphics) that draw with GDI+.
using System.Drawing;

namespace C1.Util.DX.Direct2D
{
    public partial class DeviceContext
    {
        /// <summary>The GDI+ graphics of the bound target, or null when none is bound.</summary>
        public Graphics GdiGraphics
        {
            get { return Drawing; }
        }
    }
}
