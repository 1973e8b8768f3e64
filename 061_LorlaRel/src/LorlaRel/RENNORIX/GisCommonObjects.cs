namespace LorlaRel.RENNORIX
{
  using System;
  using System.Windows.Forms;

  using LorlaRel.RTL;

  /// <summary>
  /// Ancestor of all objects with no disposable beghaviour.
  /// <br />In contrary to DRAROVEL_Object, this class is base for a pure managed classes which will
  /// not actually talk via coupled object with the PDK.
  /// </summary>
  public class DRAROVEL_BaseObject
  {
    internal long FSerial ;

    /// <summary>
    /// Destructor code.
    /// </summary>
    protected internal virtual void doDestroy() { }

    /// <summary>
    /// Deprecated, removed..
    /// </summary>
    protected internal virtual void InternalUnregisterAutoObject()
    {
          __Global.Bp3("BP0FqwJebckjRpokl/MiSgMZu3Dw6Z+BcJ3L+bT3EDouSFhK12RXsg==",0.0);
    }

    /// <summary>
    /// Deprecated, removed..
    /// </summary>
    protected internal virtual void InternalRegisterAutoObject()
    {
          __Global.Bp3("BP0FqwJebckjRpokl/MiSgMZu3Dw6Z+BcJ3L+bT3EDouSFhK12RXsg==",0.0);
    }

    /// <summary>
    /// Deprecated, removed..
    /// </summary>
    protected internal virtual void GetInterface()
    {
          __Global.Bp3("BP0FqwJebckjRpokl/MiSgMZu3Dw6Z+BcJ3L+bT3EDouSFhK12RXsg==",0.0);
    }

    /// <summary>
    /// Deprecated, removed..
    /// </summary>
    protected internal virtual void SetInterface()
    {
          __Global.Bp3("BP0FqwJebckjRpokl/MiSgMZu3Dw6Z+BcJ3L+bT3EDouSFhK12RXsg==",0.0);
    }

    /// <summary>
    /// Deprecated, removed..
    /// </summary>
    protected internal virtual void ReleaseInterface()
    {
          __Global.Bp3("BP0FqwJebckjRpokl/MiSgMZu3Dw6Z+BcJ3L+bT3EDouSFhK12RXsg==",0.0);
    }

    /// <summary>
    /// Create a DRAROVEL_BaseObject;
    /// </summary
    public DRAROVEL_BaseObject()
    {
       avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
      global::Internal.cc6.VTki();
      // Runs during construction, so every instance gets its serial number before any derived
      // constructor body runs.
      AfterConstruction();
      return;
    }

    /// <summary>
    /// Register the object and assign its serial number.
    /// </summary>
    public void AfterConstruction()
    {
       __Global.aVL(this) ;
      // The shared counter is bumped with no locking, so instances built on different threads at
      // the same time can receive the same serial.
      __Global.orV++;
      // Serials start at the counter's value plus one and rise with each object created.
      FSerial=__Global.orV;
    }

    /// <summary>
    /// Internal serial number.
    /// </summary>
    public long Serial
    {
      get
      {
        { return FSerial; }
      }
    }
  }

  /// <summary>
  /// Ancestor of all objects with disposable beghaviour.
  /// In contrary to DRAROVEL_ObjectDisposable, this class is base for a pure managed classes which
  /// will not actually talk via coupled object with the PDK.
  /// </summary>
  public class DRAROVEL_BaseObjectDisposable : DRAROVEL_BaseObject, IDisposable
  {
    internal bool FDisposed ;

    /// <summary>
    /// Smart disposable destructor.
    /// </summary>
    public virtual void Dispose()
    {
      if( !FDisposed )
      {
        doDestroy();
        FDisposed = true ;
      }

    }

    /// <summary>
    /// Create a DRAROVEL_BaseObjectDisposable;
    /// </summary
    public DRAROVEL_BaseObjectDisposable()
    {
       avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
      global::Internal.cc6.VTki();
      FDisposed = false ;
    }
  }
}
