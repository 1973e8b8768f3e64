/*
 * Event data that hands handlers the IRenderEngine doing the drawing; as a CancelEventArgs it also
 * carries a Cancel flag the raising code can check.
 */
using System.ComponentModel;

namespace C1.Chart
{
    public class BaseRenderEventArgs : CancelEventArgs
    {
        private IRenderEngine _engine;

        internal BaseRenderEventArgs(IRenderEngine engine)
        {
            this._engine = engine;
        }

        [C1.Win.Chart.Localization.C1Description("BaseRenderEventArgs.Engine", "Gets the rendering engine.")]
        public IRenderEngine Engine
        {
            get
            {
                return this._engine;
            }
        }
    }
}
