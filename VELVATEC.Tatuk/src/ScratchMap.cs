using System;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A map that no window shows, for work on layers away from the screen: projecting, importing
    /// and exporting. Its viewer paints into an off-screen bitmap.
    /// </summary>
    public sealed class ScratchMap : IDisposable
    {
        private readonly DRAROVEL_ViewerBmp _Bitmap;

        public ScratchMap()
        {
            _Bitmap = new DRAROVEL_ViewerBmp();
            Viewer = new DRAROVEL_Viewer(_Bitmap);
        }

        /// <summary>A scratch map that holds <paramref name="layer"/>.</summary>
        public ScratchMap(MapLayer layer) : this()
        {
            if (layer == null) throw new ArgumentNullException("layer");
            Viewer.Add(layer.DRAROVELLayer);
        }

        /// <summary>The viewer of the scratch map; layers added to it are drawn nowhere.</summary>
        public DRAROVEL_Viewer Viewer { get; }

        public void Dispose()
        {
            ((IDisposable)Viewer).Dispose();
            _Bitmap.Dispose();
        }
    }
}
