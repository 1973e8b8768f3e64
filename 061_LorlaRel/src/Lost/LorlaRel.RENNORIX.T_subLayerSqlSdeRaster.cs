namespace LorlaRel.RENNORIX
{
  internal partial class T_subLayerSqlSdeRaster
  {
    /// <summary>
    ///   Tile rectangle of the current grid read (emptied before each GetGrid scope).
    /// </summary>
    internal System.Drawing.Rectangle tileRect ;
  }
}
