namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Parameter-set terms that some projections add up into FParametersSet; each term is one bit
  /// of DRAROVEL_CSProjParametersSet, so terms that a projection sums never overlap.
  /// </summary>
  public static class DRAROVEL_CSProjParameterReq
  {
    public const int CentralParam  = DRAROVEL_CSProjParametersSet.CentralMeridian ;
    public const int EasNo         = DRAROVEL_CSProjParametersSet.FalseEasting ;
    public const int EasNoOrt      = DRAROVEL_CSProjParametersSet.FalseEasting ;
    public const int FalseEastNort = DRAROVEL_CSProjParametersSet.FalseNorthing ;
    public const int CustomOne     = 1 << (int)DRAROVEL_CSProjParameter.Custom1 ;
  }
}
