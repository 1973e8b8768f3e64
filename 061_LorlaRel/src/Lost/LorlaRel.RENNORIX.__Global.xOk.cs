namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>The shared log of DRAROVEL_Logger, created on its first use.</summary>
    internal static global::Internal.GisLogger xOk ;
  }
}
