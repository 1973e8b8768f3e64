namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Kind of a SQL layer (DRAROVEL_LayerSqlAbstract.SQLLayerType); the layers are built dynamic.
  /// </summary>
  public enum DRAROVEL_SqlLayerType
  {
    Dynamic = 0
  }
}
