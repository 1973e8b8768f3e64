/*
 * Runs a text script one line at a time. Each line becomes an operation object, looked up by its
 * first word in a global registry of operation types. SourceCode holds the lines. Execute skips
 * blank lines and lines that start with a semicolon, reports progress through a busy-event
 * manager, and stops at the first line that fails to parse or execute. Each operation is built
 * with the pipeline itself, which gives it the case-insensitive variable table, the GIS viewer and
 * the message, warning, error and form events. Every logged error ends with a call to Abort.
 */
using System;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Read and execute pipeline commands from text file.
  /// </summary>
  public class DRAROVEL_Pipeline : DRAROVEL_Object
  {
    internal DRAROVEL_PipelineMessageEvent FShowMessageEvent;
    internal DRAROVEL_PipelineMessageEvent FLogWarningEvent;
    internal DRAROVEL_PipelineMessageEvent FLogErrorEvent;
    internal DRAROVEL_PipelineOperationEvent FShowFormEvent;
    internal DRAROVEL_BusyEvent FBusyEvent;
    internal IGIS_Viewer FGIS;
    /// <summary>
    /// Variable names are compared ignoring case, so $GIS, $gis and $Gis name one entry.
    /// </summary>
    internal LorlaRel.RTL.TDictionary<string, object> FVariables;
    internal LorlaRel.RTL.TStringList FSourceCode;
    /// <summary>
    /// Busy notifications go through this manager; the BusyEvent accessors add and remove handlers
    /// on it, not on FBusyEvent.
    /// </summary>
    internal DRAROVEL_BusyEventManager FBusyEventManager;

    /// <summary>
    /// Also stores the viewer under $GIS in the variable table, replacing any earlier value; a null
    /// viewer is stored as null.
    /// </summary>
    internal void fset_GIS( IGIS_Viewer _value )
    {
      FGIS = _value;
      FVariables.AddOrSetValue("$GIS", GIS);
    }

    internal string fget_SourceCode()
    {
      return FSourceCode.Text;
    }

    internal void fset_SourceCode( string _value )
    {
      FSourceCode.Text = _value;
    }

    internal DRAROVEL_PipelineMessageEvent fget_ShowMessageEvent()
    {
      return FShowMessageEvent;
    }

    internal void fset_ShowMessageEvent( DRAROVEL_PipelineMessageEvent _value )
    {
      FShowMessageEvent = _value;
    }

    internal DRAROVEL_PipelineMessageEvent fget_LogWarningEvent()
    {
      return FLogWarningEvent;
    }

    internal void fset_LogWarningEvent( DRAROVEL_PipelineMessageEvent _value )
    {
      FLogWarningEvent = _value;
    }

    internal DRAROVEL_PipelineMessageEvent fget_LogErrorEvent()
    {
      return FLogErrorEvent;
    }

    internal void fset_LogErrorEvent( DRAROVEL_PipelineMessageEvent _value )
    {
      FLogErrorEvent = _value;
    }

    internal DRAROVEL_PipelineOperationEvent fget_ShowFormEvent()
    {
      return FShowFormEvent;
    }

    internal void fset_ShowFormEvent( DRAROVEL_PipelineOperationEvent _value )
    {
      FShowFormEvent = _value;
    }

    internal void fadd_BusyEvent( DRAROVEL_BusyEvent _value )
    {
      FBusyEventManager.BusyEvent += _value;
    }

    internal void fremove_BusyEvent( DRAROVEL_BusyEvent _value )
    {
      FBusyEventManager.BusyEvent -= _value;
    }

    protected internal void doShowMessage( string _text )
    {
      if (FShowMessageEvent != null)
        FShowMessageEvent(_text);
    }

    protected internal void doLogWarning( string _msg )
    {
      if (FLogWarningEvent != null)
        FLogWarningEvent(_msg);
    }

    /// <summary>
    /// Abort is called after the handler, if one exists, and also when no handler is set, so every
    /// logged error goes through whatever Abort does.
    /// </summary>
    protected internal void doLogError( string _msg )
    {
      if (FLogErrorEvent != null)
        FLogErrorEvent(_msg);
      LorlaRel.RTL.__Global.Abort();
    }

    protected internal void doShowForm( DRAROVEL_PipelineOperationAbstract _operation )
    {
      if (FShowFormEvent != null)
        FShowFormEvent(_operation);
    }

    public DRAROVEL_Pipeline()
    {
      FVariables = new LorlaRel.RTL.TDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
      FSourceCode = new LorlaRel.RTL.TStringList();
      FShowMessageEvent = null;
      FLogWarningEvent = null;
      FLogErrorEvent = null;
      FShowFormEvent = null;
      FBusyEvent = null;
      FBusyEventManager = new DRAROVEL_BusyEventManager(this);
      __Global.EnsurePipelineRegistered();
    }

    /// <summary>
    /// Each owned object is freed, and its field is then reassigned from the reference that was
    /// passed to FreeObject.
    /// </summary>
    protected internal override void doDestroy()
    {
      object obj = FVariables;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      FVariables = (LorlaRel.RTL.TDictionary<string, object>)obj;
      obj = FSourceCode;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      FSourceCode = (LorlaRel.RTL.TStringList)obj;
      obj = FBusyEventManager;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      FBusyEventManager = (DRAROVEL_BusyEventManager)obj;
    }

    public void SetVar( string _name, object _obj )
    {
      FVariables.AddOrSetValue(_name, _obj);
    }

    /// <summary>
    /// An unknown name returns null, the same as a variable that was set to null.
    /// </summary>
    public object GetVar( string _name )
    {
      object obj;
      if (!FVariables.TryGetValue(_name, out obj))
        obj = null;
      return obj;
    }

    /// <summary>
    /// The operation name is the text up to the first space, such as Base.Say for "Base.Say Hello".
    /// An unknown name logs "Line N: Unknown ..." and returns null. A known name is created through
    /// its MetaClass type, with the pipeline, name and line as constructor arguments, and then
    /// parses the full command. Any exception is logged with the line, name and message, and null
    /// is returned.
    /// </summary>
    public DRAROVEL_PipelineOperationAbstract Parse( string _command, int _line )
    {
      string name = null;
      DRAROVEL_PipelineOperationAbstract result = null;
      try
      {
        name = _command.Split(new char[] { ' ' })[0];
        DRAROVEL_PipelineOperationAbstract.MetaClass meta = __Global.PipelineOperations().Get(name);
        if (meta == null)
        {
          doLogError(LorlaRel.RTL.__Global.Format("Line %d: Unknown \"%s\" operation",
                                                  new object[] { _line, name }));
          return null;
        }

        DRAROVEL_PipelineOperationAbstract operation =
          Activator.CreateInstance(meta.ActualType(), new object[] { this, name, _line })
            as DRAROVEL_PipelineOperationAbstract;
        operation.Parse(_command);
        result = operation;
      }
      catch (Exception e)
      {
        doLogError(LorlaRel.RTL.__Global.Format("Line %d: %s %s",
                                                new object[] { _line, name, e.Message }));
      }
      return result;
    }

    public bool Execute()
    {
      // The total is the number of source lines, blank and comment lines included.
      FBusyEventManager.StartEvent("Executing pipeline...", FSourceCode.Count, null);
      try
      {
        int count = FSourceCode.Count;
        // i is the 1-based line number used in messages, while the list itself is indexed from 0.
        for (int i = 1; i <= count; i++)
        {
          string line = LorlaRel.RTL.__Global.Trim(FSourceCode[i - 1]);
          if (LorlaRel.RTL.__Global.IsStringEmpty(line))
            continue;
          // Lines are trimmed first, so a ; after leading spaces still marks a comment.
          if (line[0] == ';')
            continue;

          // Split with a count of 1 returns the whole line as one element, so the full trimmed
          // line is sent as the progress text. A true result from PushEvent ends the run with
          // false.
          if (FBusyEventManager.PushEvent(line.Split(new char[] { ' ' }, 1)[0]))
            return false;

          if (!Execute(line, i))
            return false;
        }
      }
      finally
      {
        // EndEvent runs on every exit, including early returns and exceptions.
        FBusyEventManager.EndEvent();
      }
      return true;
    }

    public bool Execute( string _command, int _line )
    {
      bool result = false;
      DRAROVEL_PipelineOperationAbstract operation = Parse(_command, _line);
      if (operation != null)
      {
        try
        {
          try
          {
            // Result starts as true, so an operation that never sets it counts as a success. An
            // exception logs "Line N: name message" and leaves result false.
            operation.Result = true;
            operation.Execute();
            result = operation.Result;
          }
          catch (Exception e)
          {
            doLogError(LorlaRel.RTL.__Global.Format("Line %d: %s %s",
                                                    new object[] { _line, operation.Name, e.Message }));
          }
        }
        finally
        {
          // The operation is freed whether or not it succeeded; it lives only for this one line.
          object obj = operation;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      return result;
    }

    public void ShowForm( int _line )
    {
      // _line is 1-based. Blank lines and ; comment lines show nothing, matching the lines Execute
      // skips.
      string line = LorlaRel.RTL.__Global.Trim(FSourceCode[_line - 1]);
      if (LorlaRel.RTL.__Global.IsStringEmpty(line))
        return;
      if (line[0] == ';')
        return;
      ShowForm(line, _line);
    }

    public void ShowForm( string _command, int _line )
    {
      // Parsing a line for its form takes the same path and error logging as executing it. The
      // form is shown through the operation, and the operation is freed afterwards.
      DRAROVEL_PipelineOperationAbstract operation = Parse(_command, _line);
      if (operation != null)
      {
        try
        {
          operation.ShowForm();
        }
        finally
        {
          object obj = operation;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
    }

    /// <summary>
    ///   Set or return current LorlaRel RENNORIX instance.
    /// </summary>
    public IGIS_Viewer GIS
    {
      get { return FGIS; }
      set { fset_GIS(value); }
    }

    /// <summary>
    ///   Source of executed pipeline.
    /// </summary>
    public string SourceCode
    {
      get { return fget_SourceCode(); }
      set { fset_SourceCode(value); }
    }

    /// <summary>
    ///   List of all variables in a pipeline.
    /// </summary>
    public LorlaRel.RTL.TDictionary<string, object> Variables
    {
      get { return FVariables; }
    }

    /// <summary>
    ///   Event called by pipeline on information messages.
    /// </summary>
    public DRAROVEL_PipelineMessageEvent ShowMessageEvent
    {
      get { return fget_ShowMessageEvent(); }
      set { fset_ShowMessageEvent(value); }
    }

    /// <summary>
    ///   Event called by pipeline on warning messages.
    /// </summary>
    public DRAROVEL_PipelineMessageEvent LogWarningEvent
    {
      get { return fget_LogWarningEvent(); }
      set { fset_LogWarningEvent(value); }
    }

    /// <summary>
    ///   Event called by pipeline on error messages.
    /// </summary>
    public DRAROVEL_PipelineMessageEvent LogErrorEvent
    {
      get { return fget_LogErrorEvent(); }
      set { fset_LogErrorEvent(value); }
    }

    /// <summary>
    ///   Event called by pipeline on show details.
    /// </summary>
    public DRAROVEL_PipelineOperationEvent ShowFormEvent
    {
      get { return fget_ShowFormEvent(); }
      set { fset_ShowFormEvent(value); }
    }

    /// <summary>
    ///   Event fire when system is going to be busy
    ///   (busy indicator should trigger).
    /// </summary>
    public event DRAROVEL_BusyEvent BusyEvent
    {
      add { fadd_BusyEvent(value); }
      remove { fremove_BusyEvent(value); }
    }
  }
}
