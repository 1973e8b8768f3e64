namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_ViewerRef
    {
        /// <summary>
        ///   The coordinate system of the viewer (as the viewer's own CS).
        /// </summary>
        public DRAROVEL_CSCoordinateSystem CS
        {
            get { return Ref.CS; }
        }
    }
}
