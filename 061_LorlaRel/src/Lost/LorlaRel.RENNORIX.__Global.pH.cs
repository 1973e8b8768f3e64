namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of __Global.CollectHardwareIds: the ids found so far, joined with ";".</summary>
    internal struct pH
    {
      public string nIaLXOioYTXV3q0AvbMZEp8flE ;
    }
  }
}
