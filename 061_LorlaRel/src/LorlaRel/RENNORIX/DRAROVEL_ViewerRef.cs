using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Reference to the viewer that a layer or an object belongs to; layers share one
    ///   reference, so a viewer can be re-parented by setting Ref once.
    /// </summary>
    public partial class DRAROVEL_ViewerRef
    {
        /// <summary>
        ///   The viewer, or null.
        /// </summary>
        public IGIS_Viewer Ref;
    }

    /// <summary>
    ///   Root of interfaced objects whose lifetime is not reference counted (Dispose ends it).
    /// </summary>
    public class DRAROVEL_UncountedInterfacedObject
    {
    }

    /// <summary>
    ///   Arguments of DRAROVEL_RendererEvent: the renderer that draws and what it draws.
    /// </summary>
    public class DRAROVEL_RendererEventArgs : EventArgs
    {
        /// <summary>
        ///   Creates the arguments.
        /// </summary>
        public DRAROVEL_RendererEventArgs(DRAROVEL_RendererAbstract _renderer, DRAROVEL_DrawMode _drawMode)
        {
            Renderer = _renderer;
            DrawMode = _drawMode;
        }

        /// <summary>
        ///   Renderer that draws.
        /// </summary>
        public DRAROVEL_RendererAbstract Renderer { get; }

        /// <summary>
        ///   What is drawn.
        /// </summary>
        public DRAROVEL_DrawMode DrawMode { get; }
    }
}
