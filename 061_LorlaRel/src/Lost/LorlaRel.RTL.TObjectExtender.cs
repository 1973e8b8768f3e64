using System;

namespace LorlaRel.RTL
{
  /// <summary>
  /// Extend functionality to every object: Free, as the kernel's code calls it on layers, shapes,
  /// lists and enumerators (written from those callers).
  /// </summary>
  public static class TObjectExtender
  {
    /// <summary>
    /// Releases the object: disposes it where it is disposable; a null object is left alone.
    /// </summary>
    public static void Free( this object _obj )
    {
      __Global.FreeObjectNotNil( _obj ) ;
    }
  }
}
