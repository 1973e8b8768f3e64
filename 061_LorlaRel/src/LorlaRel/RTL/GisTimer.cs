/*
 * Wraps a WinForms message-loop timer behind the library's abstract timer. The factory creates
 * instances, and each instance forwards Enabled and Interval to the native timer. Each Tick is
 * routed through do_onTimer to a single stored handler.
 */
using System ;
using System.Windows.Forms;

namespace LorlaRel.RTL
{
  /// <summary>
  ///   Timer factory.
  /// </summary>
  public class DRAROVEL_TimerFactoryWinForms : DRAROVEL_TimerFactory
  {
    /// <inheritdoc/>
    public override DRAROVEL_TimerAbstract DoCreate()
    {
      var tm = new DRAROVEL_TimerWinForms ();

      return tm;
    }
  }

  /// <summary>
  ///   Timer class
  /// </summary>
  public class DRAROVEL_TimerWinForms : DRAROVEL_TimerAbstract
  {
    internal System.Windows.Forms.Timer TimerInstance ;

    /// <summary>
    /// Holds at most one handler: adding replaces it, and removing clears it whatever handler is
    /// passed.
    /// </summary>
    internal TNotifyEvent onTimer ;

    /// <inheritdoc/>
    protected internal override object fget_NativeTimer()
    {
      return TimerInstance ;
    }

    /// <inheritdoc/>
    protected internal override bool fget_Enabled()
    {
      return TimerInstance.Enabled ;
    }

    /// <inheritdoc/>
    protected internal override void fset_Enabled( bool _value )
    {
      TimerInstance.Enabled = _value ;
    }

    /// <inheritdoc/>
    protected internal override uint fget_Interval()
    {
      return (uint)TimerInstance.Interval ;
    }

    /// <inheritdoc/>
    protected internal override void fset_Interval( uint _value )
    {
      // The native timer accepts only intervals of 1 millisecond or more. Values above
      // int.MaxValue become negative in this cast and are refused as well.
      TimerInstance.Interval = (int)_value ;
    }

    /// <inheritdoc/>
    protected internal override void fadd_OnTimer( TNotifyEvent _value )
    {
      onTimer = _value ;
    }

    /// <inheritdoc/>
    protected internal override void fremove_OnTimer( TNotifyEvent _value )
    {
      onTimer = null ;
    }

    internal void do_onTimer ( Object sender, EventArgs e)
    {
      // Ticks that reach this method while the timer is disabled are dropped.
      if (!TimerInstance.Enabled)
        return;

      if ( onTimer != null )
        onTimer( this ) ;
    }

    /// <inheritdoc/>
    protected internal void Dispose()
    {
      if( TimerInstance != null ) {
        TimerInstance.Dispose() ;
        TimerInstance = null ;
      }
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public DRAROVEL_TimerWinForms()
    {
      onTimer = null ;
      TimerInstance = new System.Windows.Forms.Timer();
      // The timer starts disabled, with a one-second default interval that stays until a caller
      // changes it.
      TimerInstance.Interval = 1000;
      TimerInstance.Tick += new EventHandler(do_onTimer);
    }
  }
}
