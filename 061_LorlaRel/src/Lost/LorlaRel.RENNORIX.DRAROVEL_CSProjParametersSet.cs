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
    public const int PseudoStandardParallel_1 = 1 << (int)DRAROVEL_CSProjParameter.PseudoStandardParallel_1 ;
    public const int Zone               = 1 << (int)DRAROVEL_CSProjParameter.Zone ;
    public const int LongitudeOfCenter  = 1 << (int)DRAROVEL_CSProjParameter.LongitudeOfCenter ;
    public const int LatitudeOfCenter   = 1 << (int)DRAROVEL_CSProjParameter.LatitudeOfCenter ;
    public const int Azimuth            = 1 << (int)DRAROVEL_CSProjParameter.Azimuth ;
    public const int LongitudeOfPoint_1 = 1 << (int)DRAROVEL_CSProjParameter.LongitudeOfPoint_1 ;
    public const int LatitudeOfPoint_1  = 1 << (int)DRAROVEL_CSProjParameter.LatitudeOfPoint_1 ;
    public const int LongitudeOfPoint_2 = 1 << (int)DRAROVEL_CSProjParameter.LongitudeOfPoint_2 ;
    public const int LatitudeOfPoint_2  = 1 << (int)DRAROVEL_CSProjParameter.LatitudeOfPoint_2 ;
    public const int XScale             = 1 << (int)DRAROVEL_CSProjParameter.XScale ;
    public const int YScale             = 1 << (int)DRAROVEL_CSProjParameter.YScale ;
    public const int XYPlaneRotation    = 1 << (int)DRAROVEL_CSProjParameter.XYPlaneRotation ;
    /// <summary>The false origin with the central meridian it is taken on.</summary>
    public const int FalseoriginPositive = CentralMeridian | FalseEasting | FalseNorthing ;
    /// <summary>The scale factor alone.</summary>
    public const int ScalePositiveRev   = ScaleFactor ;
  }
}
