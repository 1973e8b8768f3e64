namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_ViewerRef
    {
        /// <summary>
        ///   Redraws the whole map of the viewer, if there is one.
        /// </summary>
        public void Update()
        {
            if ( Ref != null )
                Ref.InvalidateWholeMap();
        }
    }
}
