namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Register of the cell that a pixel store (DRAROVEL_FilePixelStoreAbstract) holds in memory,
  /// written from its callers: readCell asks Qqmo whether the cell it needs is the one already in
  /// the store's bitmap or grid and serves it from there; readCell and writeCell record through
  /// wqmr the cell they have just read or written.
  /// </summary>
  /// <remarks>
  /// The store holds one cell at a time, so the register holds one. A question about another
  /// cell forgets the record: the store is about to load that other cell, and a read that finds
  /// no row does not record it.
  /// </remarks>
  internal class CellRegister
  {
    private readonly DRAROVEL_FilePixelStoreAbstract owner ;
    private bool held ;
    private int level ;
    private System.Drawing.Point cell ;

    /// <summary>
    /// Creates an empty register for the store _owner.
    /// </summary>
    internal CellRegister( DRAROVEL_FilePixelStoreAbstract _owner )
    {
      owner = _owner ;
      held  = false ;
    }

    /// <summary>
    /// True if cell _cell of level _level is the one in memory.
    /// </summary>
    internal bool Qqmo( int _level, System.Drawing.Point _cell )
    {
      if ( held && ( level == _level ) && ( cell == _cell ) )
        return true ;
      held = false ;
      return false ;
    }

    /// <summary>
    /// Records cell _cell of level _level as the one in memory.
    /// </summary>
    internal void wqmr( int _level, System.Drawing.Point _cell )
    {
      level = _level ;
      cell  = _cell ;
      held  = true ;
    }
  }
}
