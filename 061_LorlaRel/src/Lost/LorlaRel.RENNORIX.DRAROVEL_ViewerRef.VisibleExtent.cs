namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_ViewerRef
    {
        /// <summary>
        ///   The visible extent of the viewer (as the viewer's own VisibleExtent).
        /// </summary>
        public DRAROVEL_Extent VisibleExtent
        {
            get { return Ref.VisibleExtent; }
            set { Ref.VisibleExtent = value; }
        }

        /// <summary>
        ///   Redraws the part of the map within the extent (as the viewer's own InvalidateExtent).
        /// </summary>
        public void InvalidateExtent( DRAROVEL_Extent _extent )
        {
            Ref.InvalidateExtent( _extent );
        }
    }
}
