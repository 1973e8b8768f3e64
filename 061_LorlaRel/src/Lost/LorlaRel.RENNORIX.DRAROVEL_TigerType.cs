namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Layout of the TIGER/Line (or LODES) files a record is read from; the records of
  /// Internal.TigerRecordA ... choose their field widths by it.
  /// </summary>
  public enum DRAROVEL_TigerType
  {
    TIGER_2007      = 0,
    TIGER_2008      = 1,
    TIGER_2009_2017 = 2,
    LODES_JOBS      = 3,
    LODES_HOME      = 4,
    LODES_SPAN      = 5
  }
}
