/*
 * Writes timestamped log lines to a file and keeps error and warning lines in memory. Log fills a
 * LogMessage, sets a type prefix and stores Error and Warning text in their lists. It then formats
 * a line with the seconds elapsed since construction and appends it to the file named by Path;
 * while Path is empty, Log looks the path up in metadata. Turning Active off clears both lists,
 * and doDestroy frees them.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  #region T_Logger
  internal class T_Logger : DRAROVEL_Object
  {
    /// <summary>
    /// Carries one entry to the static formatters; Owner gives formatLine the logger's start time.
    /// </summary>
    internal struct LogMessage
    {
      public string msg_type;
      public string _title;
      public string _desc;
      public T_Logger Owner;
    }

    #region Variables
      internal string    FPath       ;
      /// <summary>
      /// Tick count at construction, the base for the elapsed seconds shown on each line.
      /// </summary>
      internal long      FStartTime  ;
      internal bool      FActive     ;
      internal TStringList FWarnings  ;
      internal TStringList FErrros    ;
    #endregion //Variables

    #region Properties
      internal bool fget_Active(
        )
      {
        return FActive;
     }
     /// <summary>
     /// Switching off clears both collected lists; switching on keeps whatever they hold.
     /// </summary>
     internal void fset_Active(
        bool _value
       )
     {
       FActive = _value ;
       if ( !FActive ) {
         FWarnings.Clear() ;
         FErrros  .Clear() ;
       }
     }
     internal bool fget_Debug(
       )
     {
       return System.Diagnostics.Debugger.IsAttached;
     }
      internal bool fget_IsConsole(
        )
      {
        return false ;
      }
    #endregion //PROPERTIES

    #region Methods
    /// <inheritdoc/>
    override protected internal void doDestroy()
    {
      // Both lists are freed before base.doDestroy runs.
      LorlaRel.RTL.__Global.FreeObject(ref FWarnings);
      LorlaRel.RTL.__Global.FreeObject(ref FErrros  );

      base.doDestroy();
    }
    #endregion

    #region Constructors
    public T_Logger(
      )
    {
      FPath       = "" ;
      FStartTime  = (long)RTL.__Global.GetTickCount() ;
      FActive     = false ;
      // FPath and both lists are set before the Log call below, which reads FPath.
      FWarnings = new TStringList();
      FErrros = new TStringList();
      Log(DRAROVEL_LoggerType.Trace, "Logger registered", "");
    }
    #endregion //Constructors

    #region Public
      // Add message to log file.
      public void Log(
       DRAROVEL_LoggerType _type  , // message type
       string          _title , // message title
       string          _desc    // message description
      )
      {
        var _m = new LogMessage {
          _title = _title,
          _desc = _desc,
          Owner = this
        };

        string lmsg_line;

        // Error and Warning build a line with formatMessage and add it to their lists. Message
        // formats a line but stores nothing, and Trace only sets its prefix.
        switch(_type)
        {
          case DRAROVEL_LoggerType.Error   : _m.msg_type="Error:";
                                         lmsg_line=formatMessage(ref _m);
                                         FErrros.Add(lmsg_line);
                                         break;
          case DRAROVEL_LoggerType.Warning :
                                        _m.msg_type="Warning:";
                                        lmsg_line=formatMessage(ref _m);
                                        FWarnings.Add(lmsg_line);
                                        break;
          case DRAROVEL_LoggerType.Message :
                                        _m.msg_type="";
                                        lmsg_line=formatMessage(ref _m);
                                        break;
          case DRAROVEL_LoggerType.Trace   :
                                        _m.msg_type="Trace:";
                                        break;
          default                      : lmsg_line="";
                                         break;
        }
        // The file line always comes from formatLine. For example, a Trace entry titled Logger
        // registered with an empty description, logged 1500 ms after construction, becomes "Trace:
        // Logger registered  (1.500 s)".
        lmsg_line = formatLine(ref _m);

        // The lookup runs only while FPath is empty and metadata is assigned. A found path is
        // kept, so later calls skip the lookup; a missing key yields the empty default, and the
        // lookup repeats on the next call.
        if (String.IsNullOrEmpty(FPath)
            && __Global.GisMetadataAssigned()
           )
        {
          FPath = __Global.GisMetadataAsString("DRAROVEL_Logger.Path",""); ;
        }

        // Without a path nothing is written, but errors and warnings are still collected above.
        if (!String.IsNullOrEmpty(FPath)) {
          writeToFile(ref _m, FPath, lmsg_line);
        }

        if (!Active && !Debug) return;
      }
    #endregion //Public

    #region Properties
    /// <summary>
    ///   Logger activity.
    /// </summary>
    public bool Active
    {
      get { return fget_Active(); }
      set { fset_Active( value ); }
    }

    /// <summary>
    ///   Path of log file
    /// </summary>
    public string Path
    {
      get { return FPath; }
      // Setting Path directly means Log never does the metadata lookup.
      set { FPath = value; }
    }

    /// <summary>
    ///   Is debugger attached.
    /// </summary>
    public bool Debug
    {
      get { return fget_Debug(); }
    }

    /// <summary>
    ///   True for console application.
    /// </summary>
    public bool IsConsole
    {
      get { return fget_IsConsole(); }
    }
    #endregion //Properties

    #region Private
    /// <summary>
    /// Elapsed time is the tick difference from Owner.FStartTime divided by 1000, so Owner must be
    /// set.
    /// </summary>
    public static string formatLine(ref LogMessage _m)
        {
          return RTL.__Global.Format(
                  "%s %s %s (%.3f s)",
                  new object[] { _m.msg_type, _m._title, _m._desc, ((double)((long)RTL.__Global.GetTickCount() - _m.Owner.FStartTime) / (double)1000) }
                 );

        }
    /// <summary>
    /// Appends the two characters \n\r to the title, so the stored line spans two lines.
    /// </summary>
    public static string formatMessage(ref LogMessage _m)
        {
          return RTL.__Global.Format(
                "%s %s %s",
                new object[] { _m.msg_type, _m._title + "\n\r", _m._desc }
               );

        }
    /// <summary>
    /// Prefixes the line with the current time as yy-MM-dd hh:nn:ss, then appends it to an existing
    /// file or creates a new one. File errors are swallowed, so a failed write does not reach the
    /// caller.
    /// </summary>
    public static void writeToFile(ref LogMessage _m, string _path, string _msg)
    {
        DRAROVEL_ThreadClass lLocker = new DRAROVEL_ThreadClass();
        lLocker.LockThread();
        try{
          string ldate = RTL.__Global.Format(
                    "%s %s",
                    new object[] { RTL.__Global.FormatDateTime("yy-MM-dd hh:nn:ss", RTL.__Global.Now() ), _msg }
                  );
          
          try {
          if (RTL.__Global.FileExists(_path)) {

            using (
              System.IO.StreamWriter
                objWriter = System.IO.File.AppendText( _path ))
            {  objWriter.WriteLine (ldate ); }
          }
          else {
            using ( System.IO.StreamWriter objWriter = new System.IO.StreamWriter( _path )) {
              objWriter.WriteLine ( ldate );
            }
          }
          }catch(Exception) {}
        }
        finally{
          // Unlocking and freeing sit in the finally so they run even if formatting throws.
          lLocker.UnlockThread();
          LorlaRel.RTL.__Global.FreeObject(ref lLocker);
        }
      }
    #endregion //Private
  }
  #endregion // Logger
}
