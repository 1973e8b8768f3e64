using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Cache for previously read files.
	/// </summary>
	internal class TPatrolReadThread : TThread
	{
    /// <summary>
    ///   Parent object
    /// </summary>
    internal TPatrolRead oParent;

    internal String currentFile;

    ///<inheritdoc/>
    protected internal override void Execute()
    {
        // One read fills at most 65536 bytes of this buffer; the extra byte is never written.
        byte[] buf = new byte[65537];

        try
        {
            // The loop runs until the queue is empty. Push starts a new thread only when the queue
            // grows from empty to one item, so one thread drains each batch.
            while (oParent.Count > 0)
            {
                currentFile = oParent.Pop();
                // An empty path, which Pop returns for an empty queue, and a file that no longer
                // exists are both skipped without opening anything.
                if (__Global.SafeFileExists(currentFile))
                {
                    try
                    {
                        DRAROVEL_FileStream fs = new DRAROVEL_FileStream(currentFile, 64u); try {
                        long loopend = fs.Size;
                        while (fs.Position  < loopend)
                        {
                            // This is checked before every chunk so that doDestroy, which sets
                            // bBreak and then waits on iThreads, is not held up by a large file.
                            if (oParent.bBreak)
                                return;

                            // Delete sets bNotify. If the current file has been queued again, this
                            // pass stops and a later Pop reads it. Otherwise the flag is cleared
                            // and reading goes on.
                            if (oParent.bNotify)
                            {
                                if (oParent.Present(currentFile))
                                    break;
                                else
                                    oParent.bNotify = false;
                            }

                            // The data is thrown away, because only the act of reading the file
                            // matters.
                            fs.Read(buf, 65536);
                        }
                            }
                            finally
                            {
                                object oTemp = fs;  LorlaRel.RTL.__Global.FreeObject(ref oTemp);   fs = (DRAROVEL_FileStream)oTemp;
                            }
                    }
                    catch (Exception)
                    {
                        // <DoNothing>
                    }
                }
            }
        }
        finally
        {
            // This runs on every exit, including the bBreak return, so the wait loop in doDestroy
            // can finish.
            oParent.DecThreads();
        }
    }

    /// <summary>
    ///   Create new instance.
    /// </summary>
    /// <param name="_parent">
    ///   Parent object
    /// </param>
    public TPatrolReadThread(TPatrolRead _parent)
        : base( true )
    {
        oParent = _parent;
        // A lower priority keeps background reading from competing with foreground work. With
        // FreeOnTerminate, nothing needs to keep a reference to the thread.
        Priority = TThreadPriority.tpLower;
        FreeOnTerminate = true;

        // set semaphore
        oParent.IncThreads();
    }
}
	/// <summary>
	///   Cache for previously read files.
	/// </summary>
	internal class TPatrolRead : DRAROVEL_ThreadClass
	{
		/// <summary>
		///   Active threads
		/// </summary>
		internal int iThreads;

		/// <summary>
		///   Queue list
		/// </summary>
		internal TStringList oList;

		/// <summary>
		///   Queue was changed
		/// </summary>
		internal bool bNotify;

		/// <summary>
		///   Cancel operation.
		/// </summary>
		internal bool bBreak;

		/// <summary>
		///   0 - if was not checked;
		///   -1 - disabled by user
		///   1 - enabled by user
		/// </summary>
		internal int iEnabled;

		/// <summary>
		///   Get number of queued files.
		/// </summary>
		/// <returns>
		///   Number of files to be read.
		/// </returns>
		protected internal int fget_Count()
		{
			LockThread();
			try
			{
				return oList.Count;
			}
			finally
			{
				UnlockThread();
			}
		}

		///<inheritdoc/>
		protected internal override void doDestroy()
		{
			LockThread();
			try
			{
				oList.Clear();
				// The queue is cleared and bBreak is set under one lock, so a running thread
				// either finds the queue empty or stops at its next chunk.
				bBreak = true;
			}
			finally
			{
				UnlockThread();
			}

			// waiting for all active threads to close
			while (iThreads > 0)
				LorlaRel.RTL.__Global.Sleep(5);

			{
				// The list is freed only after every thread has ended, because threads call Pop,
				// Present and Count on it.
				object oTemp = oList;  LorlaRel.RTL.__Global.FreeObject(ref oTemp);   oList = (TStringList)oTemp;
			}

			base.doDestroy();
		}

		/// <summary>
		///   Create new instance.
		/// </summary>
		public TPatrolRead()
		{
			iThreads = 0;
			bNotify = false;
			bBreak = false;
			iEnabled = 0;
			oList = new TStringList();
		}

		/// <summary>
		///   Add path to queue
		/// </summary>
		/// <param name="_path">
		///   File path
		/// </param>
		public void Push(String _path)
		{
			if (iEnabled == 0)
			{
				// The setting is read once, on the first Push, and cached in iEnabled. A missing
				// setting counts as enabled.
				if (__Global.GisMetadataAsBoolean("DRAROVEL_Stream.PatrolRead", true) == true)
					iEnabled = 1;
				else
					iEnabled = -1;
			}

			if (iEnabled < 1)
				return;

			LockThread();
			try
			{
				// A path already in the queue is not added twice, so Count reaches 1 only when the
				// queue was empty before.
				int idx = oList.IndexOf(_path);
				if (idx < 0)
					oList.Add(_path);

				// if fiest item added in queue
				if (oList.Count == 1)
				{
					// start thread
					TPatrolReadThread thrd = new TPatrolReadThread(this);
					// The thread starts while the lock is still held. Its first Count call waits
					// until Push unlocks.
					thrd.Start();
				}
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		///   Get fist object in the queue
		/// </summary>
		/// <returns>
		///   File path
		/// </returns>
		public String Pop()
		{
			LockThread();
			try
			{
				String result;
				if (oList.Count > 0)
				{
					result = oList[0];
					oList.Delete(0);
				}
				else
					result = "";

				return result;
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		///   Delete item from queue
		/// </summary>
		/// <param name="_path">
		///   File path
		/// </param>
		public void Delete(String _path)
		{
			LockThread();
			try
			{
				int idx = oList.IndexOf(_path);
				if (idx >= 0)
				{
					oList.Delete(idx);
					// This tells a running thread to check whether the file it is reading is still
					// queued.
					bNotify = true;
				}
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		///   Check if item is in the queue
		/// </summary>
		/// <param name="_path">
		///   File path
		/// </param>
		/// <returns>
		///   True if path is in list
		/// </returns>
		public bool Present(String _path)
		{
			LockThread();
			try
			{
				return (oList.IndexOf(_path) >= 0);
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		///   Increase number of alive threads
		/// </summary>
		public void IncThreads()
		{
			LockThread();
			try
			{
				iThreads++;
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		///   Decrease number of alive threads
		/// </summary>
		public void DecThreads()
		{
			LockThread();
			try
			{
				iThreads--;
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		///   Get number of queued files.
		/// </summary>
		/// <returns>
		///   Number of files to be read.
		/// </returns>
		public int Count { get { return fget_Count(); } }
	}
}
