namespace LorlaRel.RENNORIX
{
  using System;
  using System.Windows.Forms;

  using LorlaRel.RTL;

  /// <summary>
  /// Ancestor of all objects with no disposable beghaviour.
  /// <br />In most of the cases objects derived from this ancestor class are
  /// works as smart pointers. In reality they are located in the PDK and
  /// the CLR reference is created only for getting work with objets.
  /// Because of that, it is not reccomended to inherit this object only
  /// for the most procise applications.
  /// </summary>
  public class DRAROVEL_Object
  {

    /// <summary>
    /// Destructor code.
    /// </summary>
    protected internal virtual void doDestroy() { }

    /// <summary>
    /// Create a DRAROVEL_Object;
    /// </summary
    public DRAROVEL_Object()
    {
       avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
      Internal.cc6.VTki();
    }
  }

  /// <summary>
  /// Ancestor of all objects with disposable beghaviour.
  /// <br />In most of the cases objects derived from this ancestor class are
  /// works as smart pointers. In reality they are located in the PDK and
  /// the CLR reference is created only for getting work with objets.
  /// Because of that, it is not reccomended to inherit this object only
  /// for the most procise applications.
  /// </summary>
  public class DRAROVEL_ObjectDisposable : DRAROVEL_Object, IDisposable
  {
    internal bool FDisposed ;

    /// <summary>
    /// Smart disposable destructor.
    /// </summary>
    public virtual void Dispose()
    {
      // The flag makes repeated Dispose calls run doDestroy only once.
      if( !FDisposed )
      {
        doDestroy();
        // The flag is set only after doDestroy returns, so if doDestroy throws, the next Dispose
        // calls it again.
        FDisposed = true ;
      }

    }

    /// <summary>
    /// Create a DRAROVEL_ObjectDisposable;
    /// </summary
    public DRAROVEL_ObjectDisposable()
    {
       avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
      Internal.cc6.VTki();
      FDisposed = false ;
    }
  }
}
