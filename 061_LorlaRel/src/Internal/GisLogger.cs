/*
 * Collects log messages. Formatted errors and warnings go into two in-memory string lists, and,
 * once a file path is known, each message is appended to a text file stamped with the seconds
 * elapsed since construction. Log is the single entry point: it fills a LogEntry, formats it with
 * FormatMessage for the lists and with FormatWithElapsed for the file, then hands the file line to
 * AppendToFile. The path comes from the Path property or, while that is still empty, from a
 * metadata key read on each Log call. Setting Active to false empties both lists, and doDestroy
 * frees them.
 */
using System ;
using System.Diagnostics ;
using System.Diagnostics.CodeAnalysis ;
using System.IO ;
using System.IO.Compression ;
using LorlaRel ;
using LorlaRel.RENNORIX ;
using LorlaRel.RTL ;
namespace Internal {
internal class GisLogger : DRAROVEL_Object
{
  /// <summary>
  /// Empty means no file output; Log keeps trying to fill it from metadata while it stays empty.
  /// </summary>
  private  string           _path              ;
  /// <summary>
  /// FormatWithElapsed subtracts this from the current tick count and divides by 1000 to print
  /// seconds since the logger was created.
  /// </summary>
  private  long             _startTicks        ;
  private  bool             _active            ;
  /// <summary>
  /// These lists hold the FormatMessage text of each Error or Warning entry, not the elapsed-time
  /// line written to the file.
  /// </summary>
  internal TStringList Warnings = new TStringList();
  internal TStringList Errors = new TStringList();

  internal bool getActive()
  {
    bool result = _active;
    return result;
  }// getActive

  internal void setActive( bool a)
  {
    // Turning the logger off empties both message lists; turning it on leaves them as they are.
    _active = a;
    if (_active == false)
    {
      Warnings.Clear();
      Errors.Clear();
    }
  }// setActive

  internal bool getDebugging()
  {
    bool result = System.Diagnostics.Debugger.IsAttached;
    return result;
  }// getDebugging

  internal bool getDetailed()
  {
    // This always reports false; IsDetailed exposes it.
    bool result = false;
    return result;
  }// getDetailed

  protected internal override void doDestroy()
  {
    // Both lists are freed through FreeObject, and the reference it hands back is stored, before
    // the base class tears down.
    object tmpWarnings = Warnings; LorlaRel.RTL.__Global.FreeObject(ref tmpWarnings); Warnings = (TStringList)tmpWarnings;
    object tmpErrors = Errors; LorlaRel.RTL.__Global.FreeObject(ref tmpErrors); Errors = (TStringList)tmpErrors;
    base.doDestroy();
  }// doDestroy

#region Public

  public GisLogger()
  {
    _path = "";
    // This must be set before the trace Log below, because FormatWithElapsed subtracts it: a start
    // of 5000 and a later count of 7250 print as 2.250 s.
    _startTicks = (long)(ulong)LorlaRel.RTL.__Global.GetTickCount();
    _active = false;
    // This goes through the normal Log path, so if metadata already supplies a path, the file's
    // first line is this trace entry.
    Log(DRAROVEL_LoggerType.Trace, "Logger registered", "");
  }// GisLogger

  public void Log( DRAROVEL_LoggerType a, string b, string c)
  {
    // a is the severity, b the title, c the description. Errors and Warnings are added to their
    // lists; Message text is formatted and then discarded, and Trace entries reach no list. Active
    // is not consulted here.
    string _s;
    #region local vars
    LogEntry entry = new LogEntry();
    #endregion

    entry._title = b;
    entry._desc = c;
    // FormatWithElapsed reads the start ticks through this back reference, so it must be set
    // before formatting.
    entry.logger = this;
    switch (a)
    {
      case DRAROVEL_LoggerType.Error:
        entry.msg_type = "Error:";
        _s = FormatMessage(ref entry);
        Errors.Add(_s);
        break;
      case DRAROVEL_LoggerType.Warning:
        entry.msg_type = "Warning:";
        _s = FormatMessage(ref entry);
        Warnings.Add(_s);
        break;
      case DRAROVEL_LoggerType.Message:
        entry.msg_type = "";
        _s = FormatMessage(ref entry);
        break;
      case DRAROVEL_LoggerType.Trace:
        entry.msg_type = "Trace:";
        break;
      default:
        _s = "";
        break;
    }
    // This replaces whatever the switch produced, so the file line is this elapsed-time form for
    // every severity.
    _s = FormatWithElapsed(ref entry);
    // Metadata is read only while _path is empty, so a Path set by the caller wins; if metadata
    // yields an empty string, the lookup repeats on the next call.
    if ((LorlaRel.RTL.__Global.IsStringEmpty(_path)) && (LorlaRel.RENNORIX.__Global.GisMetadataAssigned()))
      _path = LorlaRel.RENNORIX.__Global.GisMetadataAsString("DRAROVEL_Logger.Path", "");
    if (!LorlaRel.RTL.__Global.IsStringEmpty(_path))
      AppendToFile(ref entry, _path, _s);
  }// Log

  public bool Active
  {
    get {
      GisLogger __self = this;
      return __self.getActive();
    }

    set {
      GisLogger __self = this;
      __self.setActive(value);
    }

  }// Active

  public string Path
  {
    get {
      return _path;
    }

    set {
      _path = value;
    }

  }// Path

  public bool IsDebugging()
  {
    GisLogger __self = this;
    return __self.getDebugging();
  }// IsDebugging

  /// <summary>
  ///   Debug state, under the name the fuller twin (CC3.cs) gives it.
  /// </summary>
  public bool Debug
  {
    get { return getDebugging(); }
  }// Debug

  public bool IsDetailed()
  {
    GisLogger __self = this;
    return __self.getDetailed();
  }// IsDetailed

#endregion Public

#region Procedures and functions
  internal static string FormatWithElapsed( ref LogEntry a)
  {
    // The result is "type title description (seconds s)" with three decimals; a Trace titled
    // "Logger registered" with an empty description, 1.5 s after construction, gives "Trace:
    // Logger registered  (1.500 s)".
    string result = LorlaRel.RTL.__Global.Format("%s %s %s (%.3f s)", new object[] {
    a.msg_type, a._title, a._desc, ((long)(ulong)LorlaRel.RTL.__Global.GetTickCount() - a.logger._startTicks)/(double)(1000)});
    return result;
  }// FormatWithElapsed

  internal static string FormatMessage( ref LogEntry a)
  {
    // The title is followed by "\n\r", so the list text spans two lines.
    string result = LorlaRel.RTL.__Global.Format("%s %s %s", new object[] { a.msg_type, a._title + "\n\r", a._desc });
    return result;
  }// FormatMessage

  internal static void AppendToFile( ref LogEntry a, string id, string idy)
  {
    DRAROVEL_ThreadClass _tlock;
    // The lock object is created for this call only and is unlocked and freed in the outer
    // finally, even when writing fails.
    _tlock = new DRAROVEL_ThreadClass(); _tlock.LockThread();
    try {
    string _str;
    // The file line is the current date and time followed by the formatted message.
    _str = LorlaRel.RTL.__Global.Format("%s %s", new object[] { LorlaRel.RTL.__Global.FormatDateTime("yy-MM-dd hh:nn:ss", LorlaRel.RTL.__Global.Now()), idy });
    // Any exception while opening or writing the file is caught and dropped, so I/O failures do
    // not reach Log's caller.
    try {
      // An existing file is appended to; otherwise new StreamWriter creates it.
      if (LorlaRel.RTL.__Global.FileExists(id))
      {
        {
          System.IO.StreamWriter outWriter = System.IO.File.AppendText(id);
          try
          {
            outWriter.WriteLine(_str);
          }
          finally
          {
            (outWriter as System.IDisposable)?.Dispose();
          }
        }
      }
      else
        {
          System.IO.StreamWriter outWriter = new System.IO.StreamWriter(id);
          try
          {
            outWriter.WriteLine(_str);
          }
          finally
          {
            (outWriter as System.IDisposable)?.Dispose();
          }
        }
    }
    catch (Exception)
    {
	}
    } finally {_tlock.UnlockThread(); {object tmpLock = _tlock; LorlaRel.RTL.__Global.FreeObject(ref tmpLock); _tlock = (DRAROVEL_ThreadClass)tmpLock; } }
  }// AppendToFile
#endregion

#region internal

  /// <summary>
  /// This holds per-call message data, passed by ref from Log to the formatters; msg_type is the
  /// prefix chosen from the severity.
  /// </summary>
  internal struct LogEntry
  {
    public string msg_type;
    public string _title;
    public string _desc;
    public GisLogger logger;
  }

#endregion
}// class GisLogger
}// namespace
