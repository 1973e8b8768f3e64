/*
 * Event data for chart rendering handlers, exposing the GDI+ Graphics when the render engine is a
 * GdiRenderEngine and null for any other engine.
 */
using System.Drawing;
using System.Drawing.Imaging;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    public class RenderEventArgs : BaseRenderEventArgs
    {
        /// <summary>
        /// Gets the graphics.
        /// </summary>
        [C1Description("RenderEventArgs.Graphics", "Gets the graphics.")]
        public Graphics Graphics { get { return Engine is GdiRenderEngine ? ((GdiRenderEngine)Engine).Graphics : null; } }

        /// <summary>
        /// Nothing is captured here; Graphics is derived from the engine on each read.
        /// </summary>
        internal RenderEventArgs(IRenderEngine ar) : base(ar)
        {
        }   
    }
}
