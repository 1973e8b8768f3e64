using System;
using System.Windows.Threading;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Runs an action on the thread of the dispatcher it was created on (the WPF viewer
  ///   invalidates its buffer through it).
  /// </summary>
  internal class DQX
  {
    private readonly Action FAction ;
    private readonly Dispatcher FDispatcher ;

    internal DQX( Action _action )
    {
      FAction = _action ;
      FDispatcher = Dispatcher.CurrentDispatcher ;
    }

    /// <summary>
    ///   Runs the action, directly on the dispatcher's thread, else through the dispatcher.
    /// </summary>
    internal void Invoke()
    {
      if ( FDispatcher.CheckAccess() )
        FAction() ;
      else
        FDispatcher.Invoke( FAction ) ;
    }
  }
}
