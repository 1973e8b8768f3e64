namespace LorlaRel.RENNORIX
{
    public abstract partial class DRAROVEL_LayerAbstract
    {
        /// <summary>
        ///   The viewer window that shows the layer (the layer's viewer reference, as a window); null when the
        ///   layer is not shown in one.
        /// </summary>
        public LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd Viewer
        {
            get
            {
                var layer = this as DRAROVEL_Layer;
                return layer?.Viewer?.Ref as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd;
            }
        }
    }
}
