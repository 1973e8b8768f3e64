namespace LorlaRel.RTL
{
    using System;
    using System.Threading;

    /// <summary>
    /// Thread priorities.
    /// </summary>
    public enum TThreadPriority
    {
        /// <summary>Idle.</summary>
        tpIdle,
        /// <summary>Lowest.</summary>
        tpLowest,
        /// <summary>Lower.</summary>
        tpLower,
        /// <summary>Normal.</summary>
        tpNormal,
        /// <summary>Higher.</summary>
        tpHigher,
        /// <summary>Highest.</summary>
        tpHighest,
        /// <summary>Time critical.</summary>
        tpTimeCritical
    }

    /// <summary>
    /// Worker thread: a subclass does its work in Execute and checks Terminated.
    /// </summary>
    public abstract class TThread : DRAROVEL_ObjectDisposable
    {
        private readonly Thread FThread;
        private volatile bool FTerminated;
        private volatile bool FFinished;
        private bool FStarted;

        /// <summary>
        /// When true the thread disposes itself after Execute.
        /// </summary>
        public bool FreeOnTerminate;

        /// <summary>
        /// Creates a thread that starts now, or (suspended) at Start.
        /// </summary>
        protected TThread(bool _createSuspended)
        {
            FThread = new Thread(run) { IsBackground = true };
            if (!_createSuspended)
                Start();
        }

        /// <summary>
        /// Creates a thread that starts now.
        /// </summary>
        protected TThread() : this(false)
        {
        }

        /// <summary>
        /// The work of the thread.
        /// </summary>
        protected internal abstract void Execute();

        private void run()
        {
            try
            {
                Execute();
            }
            catch (Exception)
            {
                // an exception ends the thread as Delphi does; the thread is then finished
            }
            finally
            {
                FFinished = true;
                if (FreeOnTerminate)
                    Dispose();
            }
        }

        /// <summary>
        /// Starts a suspended thread.
        /// </summary>
        public void Start()
        {
            if (FStarted)
                return;
            FStarted = true;
            FThread.Start();
        }

        /// <summary>
        /// Asks the thread to stop; Execute sees Terminated.
        /// </summary>
        public void Terminate()
        {
            FTerminated = true;
        }

        /// <summary>
        /// True once Terminate was called.
        /// </summary>
        public bool Terminated => FTerminated;

        /// <summary>
        /// True once Execute has returned.
        /// </summary>
        public bool Finished => FFinished;

        /// <summary>
        /// Waits until Execute has returned.
        /// </summary>
        public int WaitFor()
        {
            if (FStarted)
                FThread.Join();
            return 0;
        }

        /// <summary>
        /// Priority of the thread.
        /// </summary>
        public TThreadPriority Priority
        {
            get
            {
                switch (FThread.Priority)
                {
                    case ThreadPriority.Lowest: return TThreadPriority.tpLowest;
                    case ThreadPriority.BelowNormal: return TThreadPriority.tpLower;
                    case ThreadPriority.AboveNormal: return TThreadPriority.tpHigher;
                    case ThreadPriority.Highest: return TThreadPriority.tpHighest;
                    default: return TThreadPriority.tpNormal;
                }
            }
            set
            {
                switch (value)
                {
                    case TThreadPriority.tpIdle:
                    case TThreadPriority.tpLowest: FThread.Priority = ThreadPriority.Lowest; break;
                    case TThreadPriority.tpLower: FThread.Priority = ThreadPriority.BelowNormal; break;
                    case TThreadPriority.tpHigher: FThread.Priority = ThreadPriority.AboveNormal; break;
                    case TThreadPriority.tpHighest:
                    case TThreadPriority.tpTimeCritical: FThread.Priority = ThreadPriority.Highest; break;
                    default: FThread.Priority = ThreadPriority.Normal; break;
                }
            }
        }

        /// <summary>
        /// Stops the thread and waits for it.
        /// </summary>
        protected internal override void doDestroy()
        {
            Terminate();
            if (FStarted && Thread.CurrentThread != FThread)
                FThread.Join();
            base.doDestroy();
        }
    }
}
