namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One class of a classification (written from DRAROVEL_ClassificationAbstract, which keeps
  /// them in classBreaks): either a unique value (Unique), or a range whose GetClass() gives the
  /// start (X) and end (Y) of the range and the two extra values the class was added with (Z, M;
  /// the quartile methods pass the class index as Z).
  /// </summary>
  internal class ClassBreak : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    private DRAROVEL_Point3D FClass ;

    /// <summary>Value of a unique-value class.</summary>
    public object Unique ;

    public ClassBreak( object _unique )
    {
      Unique = _unique ;
    }

    public ClassBreak( double _startRange, double _endRange, double _start, double _end )
    {
      FClass.X = _startRange ;
      FClass.Y = _endRange ;
      FClass.Z = _start ;
      FClass.M = _end ;
    }

    /// <summary>Range of the class: X start, Y end, Z and M the extra values.</summary>
    public DRAROVEL_Point3D GetClass()
    {
      return FClass ;
    }
  }
}
