namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   Number of File Geodatabase drivers (DRAROVEL_FileFGDB) alive, written from that caller:
    ///   each driver raises it when made and lowers it when freed.
    /// </summary>
    internal static int FGDBh ;

    /// <summary>
    ///   Object shared by the File Geodatabase drivers, written from its caller DRAROVEL_FileFGDB,
    ///   which frees it when the last driver is freed. Nothing in the build sets it.
    /// </summary>
    internal static object FGDBc ;
  }
}
