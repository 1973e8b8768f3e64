// Snapping of the circular arc's angles (SnapArcAngle), which the arc editor
// (DRAROVEL_EditorToolArc) applies while Ctrl is held; its code is lost from the tree.
namespace Internal
{
  internal static class CircularArcSnap
  {
    /// <summary>
    /// Snapping of the arc's angles, which the arc editor applies while Ctrl is held. Its code
    /// is lost from the tree; it raises, naming itself.
    /// </summary>
    internal static void SnapArcAngle( ref CircularArc _arc )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "The arc angle snapping SnapArcAngle is lost from this build", "SnapArcAngle", 0 ) ;
    }
  }
}
