using System;

namespace LorlaRel.RTL
{
  /// <summary>
  ///   Platform independent timer: the native timer comes from the factory set in
  ///   __Global.TimerHelper (written from the kernel's callers: Enabled, Interval, OnTimer, Free).
  /// </summary>
  public class DRAROVEL_Timer : DRAROVEL_ObjectDisposable
  {
    private DRAROVEL_TimerAbstract oTimer ;

    /// <summary>
    ///   Create a disabled timer through the registered factory.
    /// </summary>
    public DRAROVEL_Timer()
    {
      if ( __Global.TimerHelper == null )
        __Global.TimerHelper = new DRAROVEL_TimerFactoryWinForms() ;
      oTimer = __Global.TimerHelper.DoCreate() ;
      oTimer.Enabled = false ;
    }

    /// <inheritdoc/>
    protected internal override void doDestroy()
    {
      if ( oTimer != null ) {
        oTimer.Enabled = false ;
        if ( oTimer is DRAROVEL_TimerWinForms )
          ( (DRAROVEL_TimerWinForms)oTimer ).Dispose() ;
        oTimer = null ;
      }
      base.doDestroy() ;
    }

    /// <summary>
    ///   Native timer object.
    /// </summary>
    public object NativeTimer
    {
      get { return oTimer.NativeTimer ; }
    }

    /// <summary>
    ///   Enable or disable the timer.
    /// </summary>
    public bool Enabled
    {
      get { return oTimer.Enabled ; }
      set { oTimer.Enabled = value ; }
    }

    /// <summary>
    ///   Interval of ticks in milliseconds.
    /// </summary>
    public uint Interval
    {
      get { return oTimer.Interval ; }
      set { oTimer.Interval = value ; }
    }

    /// <summary>
    ///   Raised each time the Interval times out.
    /// </summary>
    public event TNotifyEvent OnTimer
    {
      add    { oTimer.OnTimer += value ; }
      remove { oTimer.OnTimer -= value ; }
    }
  }
}
