namespace LorlaRel.RENNORIX
{
  public abstract partial class DRAROVEL_Shape
  {
    /// <summary>
    /// State of insertPoint3D handed to the point shift (r5hl): the shape, the part, the position in
    /// the part, the last part, the part's first point and the point count.
    /// </summary>
    internal struct mn7
    {
      public DRAROVEL_Shape ic ;
      public int _part ;
      public int ipos ;
      public int maxpart ;
      public int partoff ;
      public int numpoints ;
    }
  }
}
