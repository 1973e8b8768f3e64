namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Members of the viewer that callers reach through the cast of a viewer window and the
    ///   viewer lacks: the update and repaint of the map.
    /// </summary>
    public partial class DRAROVEL_Viewer
    {
      /// <summary>
      ///   Recalculates and repaints the whole map (as InvalidateWholeMap).
      /// </summary>
      public void Update()
      {
        InvalidateWholeMap();
      }

      /// <summary>
      ///   Repaints the map from what is drawn; while locked, the repaint waits for Unlock.
      /// </summary>
      public void Invalidate()
      {
        if ( UponDestroy ) return;

        if ( IsLocked )
          lockedReposition( Extent, true );
        else
          Parent.ControlRepaint();
      }
    }
}
