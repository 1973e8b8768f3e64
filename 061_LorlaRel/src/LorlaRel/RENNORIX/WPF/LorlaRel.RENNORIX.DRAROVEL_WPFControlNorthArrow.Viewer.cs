namespace LorlaRel.RENNORIX.WPF
{
    public partial class DRAROVEL_ControlNorthArrow
    {
        private DRAROVEL_ViewerWnd fViewer;

        /// <summary>
        /// Viewer whose rotation the arrow follows.
        /// </summary>
        public DRAROVEL_ViewerWnd GIS_Viewer { get { return fViewer; } set { fViewer = value; InvalidateVisual(); } }
    }
}
