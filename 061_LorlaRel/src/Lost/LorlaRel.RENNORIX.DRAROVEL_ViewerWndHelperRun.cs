using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// One update run of a viewer window, started by DRAROVEL_ViewerWndHelper.UpdateDelayed: the
    /// window's run handler prepares it with the size and extent it draws, checks MustBreak while it
    /// draws, and hands the finished map back through Bitmap and DoSynchronize.
    /// </summary>
    public class DRAROVEL_ViewerWndHelperRun
    {
        private readonly Action<DRAROVEL_ViewerWndHelperRun, bool> FSynchronize;
        private volatile bool FBreak;

        /// <summary>
        /// Map drawn by the run (a DRAROVEL_Bitmap), set when the run has finished.
        /// </summary>
        public object Bitmap;

        public int Width { get; private set; }
        public int Height { get; private set; }
        public DRAROVEL_Extent Extent { get; private set; }

        /// <summary>
        /// _synchronize passes the run on to the window (its helper's synchronize event).
        /// </summary>
        internal DRAROVEL_ViewerWndHelperRun(Action<DRAROVEL_ViewerWndHelperRun, bool> _synchronize)
        {
            FSynchronize = _synchronize;
        }

        /// <summary>
        /// Records the window size and the extent that this run draws.
        /// </summary>
        public void Prepare(int _width, int _height, DRAROVEL_Extent _extent)
        {
            Width = _width;
            Height = _height;
            Extent = _extent;
        }

        /// <summary>
        /// True once the run was cancelled (a newer update or a gesture replaced it).
        /// </summary>
        public bool MustBreak()
        {
            return FBreak;
        }

        internal void Break()
        {
            FBreak = true;
        }

        /// <summary>
        /// Hands the run to the window's synchronize handler; _final marks the finished map.
        /// </summary>
        public void DoSynchronize(bool _final)
        {
            FSynchronize(this, _final);
        }
    }
}
