namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One entry of TContributorList.
  /// </summary>
  internal struct TContributor
  {
    public int Pixel ;
    public float weight ;
  }
}
