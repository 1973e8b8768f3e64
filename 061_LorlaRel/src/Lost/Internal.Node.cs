using LorlaRel.RENNORIX;

namespace Internal
{
  /// <summary>
  /// Point of the polygonizer UtilityPolygonize (written from its use): its position and whether
  /// it can still lie on the upper (topCandidate) or lower (borderCandidate) chain of the outline.
  /// </summary>
  internal class Node
  {
    public DRAROVEL_Point point ;
    public bool topCandidate ;
    public bool borderCandidate ;
  }
}
