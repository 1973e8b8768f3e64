using System;
using C1.Win.BeldaTor;

internal abstract class AsyncOperation : IDisposable, IExecutionContext, IAsyncInfo
{
    /// <summary>
    /// Shared by all instances: each constructor takes the current value and then increments it, so
    /// the first operation gets id 0 and the second gets 1.
    /// </summary>
    static uint nextId;
    public AsyncOperation()
    {
        this.id = nextId;
        nextId = nextId + 1;
        this.CurrentStatus = AsyncStatus.Started;
        // A null source later means the operation is disposed, as IsDisposed and CancellationToken
        // show.
        cancellationSource = new System.Threading.CancellationTokenSource();
    }
    ~AsyncOperation()
    {
        // Passes false, so the finalizer does not touch the managed cancellation source.
        this.Dispose(false);
    }
    uint IAsyncInfo.Id
    {
        get
        {
            return this.id;
        }
    }
    AsyncStatus IAsyncInfo.Status
    {
        get
        {
            return this.CurrentStatus;
        }
    }
    Exception IAsyncInfo.ErrorCode
    {
        get
        {
            return this.LastError;
        }
    }
    void IAsyncInfo.Close()
    {
        // Cancels first, so holders of the token see cancellation before the source is disposed
        // and nulled.
        this.Cancel();
        this.Dispose();
    }
    protected virtual void Dispose(bool disposing)
    {
        if (disposing && cancellationSource != null)
        {
            cancellationSource.Dispose();
            cancellationSource = null;
        }
    }
    public abstract void Run();
    public abstract bool OnLongOperation(double progress, bool canCancel);
    public void Dispose()
    {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }
    public void ReportProgress(double progress)
    {
        // A false return from OnLongOperation becomes an OperationCanceledException, which unwinds
        // the caller out of its work.
        if (!this.OnLongOperation(progress, true))
            throw new OperationCanceledException();
    }
    public virtual void Cancel()
    {
        if (cancellationSource != null)
            cancellationSource.Cancel();
    }
    public bool IsDisposed
    {
        get
        {
            return cancellationSource == null;
        }
    }
    public System.Threading.CancellationToken CancellationToken
    {
        get
        {
            if (cancellationSource == null)
                throw new InvalidOperationException();
            return cancellationSource.Token;
        }
    }
    uint id;
    protected System.Threading.CancellationTokenSource cancellationSource;
    /// <summary>
    /// Volatile, so another thread reading status or error sees the latest written value.
    /// </summary>
    public volatile AsyncStatus CurrentStatus;
    public volatile Exception LastError;
}
