namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_EditorEditingPointsStyle
    {
        /// <summary>
        ///  Style of the tracking points (the points of the snap layers' shapes that the editor
        ///  snaps to); same as SnappingPoints.
        /// </summary>
        public DRAROVEL_EditorStyle TrackingPoints {
            get {
                return SnappingPoints;
            }
            set {
                SnappingPoints = value;
            }
        }
    }
}
