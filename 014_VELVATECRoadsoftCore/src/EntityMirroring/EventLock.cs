using System;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
  /// <summary>
  /// Disposing the lock raises LockDisposed, so a using block signals its end to listeners.
  /// </summary>
  public class EventLock : IEventLock
  {
    public EventLock() {
    }

    public void Dispose() {
      OnLockDisposed();
    }

    public event EventHandler LockDisposed;

    /// <summary>
    /// Raised on every Dispose call, so disposing twice notifies listeners twice.
    /// </summary>
    protected virtual void OnLockDisposed() => LockDisposed?.Invoke( this, EventArgs.Empty ); //When an event is lock disposed invoke the LockDispose
  }
}
