/*
 * Reads queued files end to end in the background and throws the data away. PatrolReader keeps a
 * locked list of file names with no duplicates. AddFile queues a name only when the
 * "DRAROVEL_Stream.PatrolRead" metadata flag is on, and starts a PatrolReadThread when the list
 * holds one entry. The thread takes names with NextFile until the list is empty and reads each
 * file in 64 KiB chunks. The owner's threadCount, terminated and fileRemoved fields are shared
 * with the thread, and doDestroy waits for threadCount to reach zero before it frees the list.
 */
namespace Internal {
  using System;
  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;

  internal class PatrolReadThread : TThread {
    /// <summary>
    /// The thread counts itself in its constructor, before AddFile calls Start, so doDestroy waits
    /// for it even if it has not begun running yet.
    /// </summary>
    public PatrolReadThread( PatrolReader _marshall ) : base(true) {
      mbd.rbKt();

      Marshall = _marshall;
      Priority = TThreadPriority.tpLower;
      FreeOnTerminate = true;
      Marshall.ThreadStarted();
    }
    private PatrolReader Marshall ;
    private string currFile ;
    protected internal override void Execute(  ) {
      // The buffer is one byte larger than each 65536-byte read, and its contents are never looked
      // at.
      byte[] buf = new byte[ 65537] ;
      try {
        // Count and NextFile take the lock separately, so the list can empty in between, and
        // NextFile then returns an empty string.
        while (Marshall.Count > 0)  {
          currFile = Marshall.NextFile() ;
          if (LorlaRel.RENNORIX.__Global.SafeFileExists (currFile))  {
            // Any failure to open or read a file is swallowed, and the loop moves on to the next
            // queued name.
            try  {
              DRAROVEL_FileStream fs = new DRAROVEL_FileStream( currFile, 0x40 ) ;
              try {
                long sz = fs.Size;
                while (fs.Position < sz)  {
                  // This is checked once per chunk, so destruction stops a read within one 64 KiB
                  // step, and the outer finally still decrements threadCount.
                  if (Marshall.terminated)  return;
                  // RemoveFile sets fileRemoved. NextFile has already taken the current file out
                  // of the list, so HasFile is true only if the file was queued again; reading
                  // then stops, and the file is read anew later. Otherwise the flag is cleared and
                  // reading goes on.
                  if (Marshall.fileRemoved)  {
                    if (Marshall.HasFile(currFile))  break;
                    else Marshall.fileRemoved = false;
                  }
                  fs.Read (buf, 65536) ;
                }
              }
              finally {
                object obj = fs;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
              }
            }
            catch ( System.Exception ) {
            }
          }
        }
      }
      finally {
        // This runs on every exit path, including the early return on terminated, so the wait loop
        // in doDestroy can finish.
        Marshall.ThreadFinished();
      }
    }
  }

  internal class PatrolReader : DRAROVEL_ThreadClass {
    protected internal int getCount(){
      LockThread();
      try {
        return fileList.Count;
      }
      finally {
        UnlockThread();
      }
    }
    /// <summary>
    /// Clearing the list and setting terminated under the lock makes the thread leave its loops.
    /// The list is freed only once threadCount reaches zero, checked every 5 ms, because the thread
    /// calls into it until then.
    /// </summary>
    protected internal override void doDestroy()  {
      LockThread();
      try {
        fileList.Clear();
        terminated = true;
      }
      finally {
        UnlockThread();
      }
      while (threadCount > 0)  {
        LorlaRel.RTL.__Global.Sleep(5) ;
      }
      object obj = fileList;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      fileList = obj as TStringList;
      base.doDestroy() ;
    }
    public PatrolReader ()  {
      mbd.rbKt();

      threadCount = 0;
      fileRemoved = false;
      terminated = false;
      patrolMode = 0 ;
      fileList = new TStringList() ;
    }
    public void AddFile ( string _fileName ) {
      // patrolMode caches the metadata check: 0 means not read yet, 1 enabled and -1 disabled, so
      // the lookup runs only on the first call.
      if (patrolMode == 0) {
        if (LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_Stream.PatrolRead", false))  patrolMode = 1;
        else  patrolMode = -1;
      }
      if (patrolMode < 1) return ;
      LockThread();
      try {
        int idx = fileList.IndexOf(_fileName);
        if (idx < 0) fileList.Add (_fileName) ;
        // A thread is started whenever the list holds exactly one entry after this call, which
        // includes adding to an empty list.
        if (fileList.Count == 1)  {
          new PatrolReadThread (this).Start () ;
        }
      }
      finally {
        UnlockThread();
      }
    }
    /// <summary>
    /// Takes names from the front, so files are read in the order they were first queued; an empty
    /// list gives an empty string.
    /// </summary>
    public string NextFile(){
      LockThread();
      try {
        if (fileList.Count > 0) {
          string result = fileList[ 0 ];
          fileList.Delete(0);
          return result;
        }
        else  return "";
      }
      finally {
        UnlockThread();
      }
    }
    /// <summary>
    /// fileRemoved is set only when the name was present, and the running thread reacts to it as
    /// described in Execute.
    /// </summary>
    public void RemoveFile ( string _fileName ) {
      LockThread();
      try {
        int idx = fileList.IndexOf(_fileName);
        if (idx >= 0) {
          fileList.Delete(idx);
          fileRemoved = true;
        }
      }
      finally {
        UnlockThread();
      }
    }
    public bool HasFile( string _fileName ) {
      LockThread();
      try {
        return fileList.IndexOf(_fileName) >= 0;
      }
      finally {
        UnlockThread();
      }
    }
    public void ThreadStarted(){
      LockThread();
      try {
        threadCount ++ ;
      }
      finally {
        UnlockThread();
      }
    }
    public void ThreadFinished(){
      LockThread();
      try {
        threadCount -- ;
      }
      finally {
        UnlockThread();
      }
    }
    public int Count{
      get {
        return getCount();
      }
    }
    internal int threadCount;
    internal TStringList fileList;
    internal bool fileRemoved;
    internal bool terminated;
    internal int patrolMode;
  }

} // namespace
