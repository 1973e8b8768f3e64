namespace LorlaRel.RENNORIX
{
  public abstract partial class DRAROVEL_Shape
  {
    /// <summary>
    /// State of insertPoint handed to the point shift (y5hx): the shape, the part, the position in
    /// the part, the last part, the part's first point and the point count.
    /// </summary>
    internal struct anH
    {
      public DRAROVEL_Shape ib ;
      public int _part ;
      public int ipos ;
      public int maxpart ;
      public int partoff ;
      public int numpoints ;
    }
  }
}
