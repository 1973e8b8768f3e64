namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Bits of a projection's parameter set (DRAROVEL_CSProjAbstract.FParametersSet), written from
  /// the projections that build their sets from them: bit n stands for the parameter of value n in
  /// DRAROVEL_CSProjParameter, as __Global.InCSProjParameterSet tests it.
  /// </summary>
  public static class DRAROVEL_CSProjParametersSet
  {
    public const int CentralMeridian    = 1 << (int)DRAROVEL_CSProjParameter.CentralMeridian ;
    public const int LatitudeOfOrigin   = 1 << (int)DRAROVEL_CSProjParameter.LatitudeOfOrigin ;
    public const int FalseEasting       = 1 << (int)DRAROVEL_CSProjParameter.FalseEasting ;
    public const int FalseNorthing      = 1 << (int)DRAROVEL_CSProjParameter.FalseNorthing ;
    public const int StandardParallel_1 = 1 << (int)DRAROVEL_CSProjParameter.StandardParallel_1 ;
    public const int StandardParallel_2 = 1 << (int)DRAROVEL_CSProjParameter.StandardParallel_2 ;
    public const int ScaleFactor        = 1 << (int)DRAROVEL_CSProjParameter.ScaleFactor ;
  }
}
