/*
 * Holds three pieces of a layer-rendering library: a logger that formats entries and appends them
 * to a file, a list of parameter sections for a layer, and a vector parameter class that links a
 * section to its shape. The logger keeps formatted errors and warnings in memory. Every entry,
 * traces included, is stamped with the seconds elapsed since the logger was built, and it is
 * written to disk once a path is known. The parameter list always treats index 0 as the defaults
 * that new sections are copied from. It moves sections to and from config objects, files and
 * string lists section by section, going through the library's config factory.
 */
namespace Internal {
using System;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
/// <summary>
/// Logger whose Log method feeds two in-memory lists and an optional log file. The file path may be
/// set directly or picked up lazily from global metadata.
/// </summary>
internal class GisLogger : DRAROVEL_Object {
  private bool active ;
  private string path ;
  /// <summary>
  /// Tick count taken at construction. Every formatted entry reports its time relative to this
  /// value.
  /// </summary>
  private long startTick ;
  internal TStringList Warnings ;
  internal TStringList Errors ;
  /// <summary>
  /// Carries one entry's parts plus a back-reference to its logger, so the static formatters can
  /// read startTick without an instance.
  /// </summary>
  internal struct LogEntry {
    public string msg_type ;
    public string _title ;
    public string _desc ;
    public GisLogger Logger ;
  }
  internal bool getActive()
  {
    return active ;
  }
  /// <summary>
  /// Turning the logger off also empties both collected lists. Turning it on leaves them as they
  /// are.
  /// </summary>
  internal void setActive(
    bool _value )
  {
    active = _value ;
    if( !active )
    {
      Warnings.Clear(  ) ;
      Errors.Clear(  ) ;
    }
  }
  internal bool getDebug()
  {
    return System.Diagnostics.Debugger.IsAttached ;
  }
  /// <summary>
  /// Always false here. No state influences it.
  /// </summary>
  internal bool getEnclosed()
  {
    return false ;
  }
  protected internal override void doDestroy()
  {
    object tmpObject6810 = Warnings;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6810);Warnings = (TStringList)tmpObject6810;;
    object tmpObject6650 = Errors;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6650);Errors = (TStringList)tmpObject6650;;
    base.doDestroy() ;
  }
  public GisLogger() : base()
  {
    // startTick must be set before the Log call below, because FormatWithTime subtracts it from
    // the current tick count.
    Internal.cc6.VTki(  ) ;
    path = "" ;
    startTick = LorlaRel.RTL.__Global.GetTickCount(  ) ;
    active = false ;
    Warnings = new TStringList(  ) ;
    Errors = new TStringList(  ) ;
    Log( DRAROVEL_LoggerType.Trace , "Logger registered" , "" ) ;
  }
  /// <summary>
  /// Builds an entry, stores errors and warnings in their lists, then writes a timed line to the
  /// file if a path is available. Only Error and Warning entries reach the lists. Message entries
  /// are formatted but not kept. Trace entries are never formatted for a list.
  /// </summary>
  public void Log(
    DRAROVEL_LoggerType _type ,
    string _title ,
    string _desc )
  {
    var e = this ;
    LogEntry d = new LogEntry (  ) ;
    string f ;
    d._title = _title ;
    d._desc = _desc ;
    d.Logger = this ;
    switch ( _type )
    {
      case DRAROVEL_LoggerType.Error :
        d.msg_type = "Error:" ;
        // The list keeps the untimed two-line form from FormatMessage. The file gets the timed
        // single-line form built after the switch.
        f = FormatMessage( ref d ) ;
        Errors.Add( f ) ;
        break ;
      case DRAROVEL_LoggerType.Warning :
        d.msg_type = "Warning:" ;
        f = FormatMessage( ref d ) ;
        Warnings.Add( f ) ;
        break ;
      case DRAROVEL_LoggerType.Message :
        d.msg_type = "" ;
        f = FormatMessage( ref d ) ;
        break ;
      case DRAROVEL_LoggerType.Trace :
        d.msg_type = "Trace:" ;
        break ;
      // An unknown type still reaches the file write below, with an empty msg_type, since f is
      // recomputed after the switch.
      default :
        f = "" ;
        break ;
    }
    // Whatever f held from the switch is replaced here. The file line always uses the timed
    // format.
    f = FormatWithTime( ref d ) ;
    // The path is looked up in metadata only while it is still empty. Once found, it stays cached
    // in the field, and later metadata changes are not seen.
    if( ( LorlaRel.RTL.__Global.IsStringEmpty(path)) && ( LorlaRel.RENNORIX.__Global.GisMetadataAssigned(  ) ) )
    {
      path = LorlaRel.RENNORIX.__Global.GisMetadataAsString( "DRAROVEL_Logger.Path" , "" ) ;
    }
    if( !LorlaRel.RTL.__Global.IsStringEmpty(path) )
    {
      WriteToFile( ref d , path , f ) ;
    }
    if( ( this.Active ) || ( this.Debug ) )
    {
    }
  }
  public bool Active
  {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    get
    {
      var a = this;
      return a.getActive();
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    set
    {
      var a = this;
      a.setActive(value);
    }
  }
  public string Path
  {
    get
    {
      return path ;
    }
    set
    {
      path = value ;
    }
  }
  public bool Debug
  {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    get
    {
      var a = this;
      return a.getDebug();
    }
  }
  public bool Enclosed
  {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    get
    {
      var a = this;
      return a.getEnclosed();
    }
  }
  /// <summary>
  /// Formats the type, title and description, followed by the elapsed time in seconds to three
  /// decimals. For example, with startTick 1000 and a current tick of 3500, the suffix is "(2.500
  /// s)".
  /// </summary>
  internal static string FormatWithTime(
    ref LogEntry a )
  {
    return LorlaRel.RTL.__Global.Format( "%s %s %s (%.3f s)" , a.msg_type , a._title , a._desc ,
    ( LorlaRel.RTL.__Global.GetTickCount(  ) - a.Logger.startTick ) / ( 1000.000000 ) ) ;
  }
  /// <summary>
  /// Puts "\n\r" after the title, so a stored error or warning spans two lines, with the
  /// description on the second.
  /// </summary>
  internal static string FormatMessage(
    ref LogEntry a )
  {
    return LorlaRel.RTL.__Global.Format( "%s %s %s" , a.msg_type , a._title + "\n\r" ,
    a._desc ) ;
  }
  /// <summary>
  /// Prefixes the line c with the current date and time and writes it to file b. The file is
  /// appended to if it exists and created otherwise. The write runs between LockThread and
  /// UnlockThread on a thread object made for this call.
  /// </summary>
  internal static void WriteToFile(
    ref LogEntry a ,
    string b ,
    string c )
  {
    string d ;
    DRAROVEL_ThreadClass _object = new DRAROVEL_ThreadClass(  ) ;
    _object.LockThread(  ) ;
    try
    {
      d = LorlaRel.RTL.__Global.Format( "%s %s" , LorlaRel.RTL.__Global.FormatDateTime(
      "yy-MM-dd hh:nn:ss" , LorlaRel.RTL.__Global.Now(  ) ) , c ) ;
      // Any exception from opening or writing the file is caught and discarded, so a failed write
      // never reaches Log's caller.
      try
      {
        if( LorlaRel.RTL.__Global.FileExists( b ) )
        {
          using( var sw = System.IO.File.AppendText( b ) )
          {
            sw.WriteLine( d );
          }
        }
        else
        {
          using( var sw = new System.IO.StreamWriter( b ) )
          {
            sw.WriteLine( d );
          }
        }
      }
      catch( Exception )
      {
      }
    }
    finally
    {
      // This runs in finally, so the lock is released and the thread object freed even when
      // formatting the timestamp throws.
      _object.UnlockThread(  ) ;
      object tmpObject6811 = ( DRAROVEL_ThreadClass )_object;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6811);_object = (DRAROVEL_ThreadClass)tmpObject6811;;
    }
  }
}
}
namespace LorlaRel.RENNORIX {
using System;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
/// <summary>
///   List of parameter sections holding the layer rendering parameters. The first
///   section holds the defaults.
/// </summary>
public class DRAROVEL_ParamsList : DRAROVEL_ObjectDisposable {
  internal object layer ;
  /// <summary>
  /// Index of the current section. It only changes through setSelected, which rejects out-of-range
  /// values.
  /// </summary>
  internal int selected ;
  internal DRAROVEL_ParamsSection selectedObj ;
  /// <summary>
  /// Sections are freed explicitly by doDestroy, Assign, Clear and Delete before they are removed
  /// from this list.
  /// </summary>
  internal TObjectList<DRAROVEL_ParamsAbstract> items ;
  internal int getCount()
  {
    return items.Count ;
  }
  /// <summary>
  /// An out-of-range index is silently ignored, leaving both selected and selectedObj unchanged.
  /// For example, on an empty list even 0 is rejected.
  /// </summary>
  internal void setSelected(
    int a )
  {
    if( (a < 0 ) || ( a >= items.Count ) )
    {
      return ;
    }
    selected = a ;
    selectedObj = items[a] as DRAROVEL_ParamsSection ;
  }
  internal DRAROVEL_ParamsSection getItem(
    int a )
  {
    var result = items[ a ] as DRAROVEL_ParamsSection ;
    // Every read through the indexer clears FShape on the returned section before handing it out.
    result.FShape = null ;
    return result ;
  }
  internal void setItem(
    int a ,
    DRAROVEL_ParamsSection b )
  {
    items[ a ].Assign( b );
  }
  /// <summary>
  /// Adds all section serials in a long, then reduces the sum modulo Int32.MaxValue so it fits in
  /// an int. For example, serials 2147483647 and 5 sum to 2147483652, which gives 5.
  /// </summary>
  internal int getSerial()
  {
    long result = 0 ;
    for( int i = 0 ; i <= items.Count - 1 ; ++i )
    {
      result += items[i].Serial ;
    }
    var _result = System.Convert.ToInt32( result % 2147483647 ) ;
    return _result ;
  }
  protected internal override void doDestroy()
  {
    int i ;
    DRAROVEL_ParamsSection obj ;
    // Frees from the end toward the start. The list object is freed only after all of its
    // sections.
    for( i = items.Count - 1 ; i >= 0 ; --i )
    {
      obj = items[i] as DRAROVEL_ParamsSection ;
      object tmpObject6812 = obj;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6812);obj = (DRAROVEL_ParamsSection)tmpObject6812;;
    }
    object tmpObject6651 = items;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6651);items = (TObjectList<DRAROVEL_ParamsAbstract>)tmpObject6651;;
    base.doDestroy() ;
  }
  public DRAROVEL_ParamsList() : base()
  {
    global::Internal.cc6.VTki(  ) ;
    selected = 0 ;
    items = new TObjectList<DRAROVEL_ParamsAbstract> ( false ) ;
  }
  /// <summary>
  /// Replaces every section with a copy of the matching section in _params, taking ownership of
  /// each copy, then selects the first.
  /// </summary>
  public void Assign(
    DRAROVEL_ParamsList _params )
  {
    var a = this ;
    for( int i = items.Count - 1 ; i >= 0 ; --i )
    {
      LorlaRel.RTL.__Global.FreeObjectNotNil( items[i] as DRAROVEL_ParamsSection ); 
    }
    items.Clear(  ) ;
    for( int i = 0 ; i <= _params.Count - 1 ; ++i )
    {
      var _object = _params[i].CreateCopy(  ) ;
      _object.oOwner = this ;
      items.Add( _object as DRAROVEL_ParamsSection ) ;
    }
    a.Selected = 0 ;
  }
  /// <summary>
  /// Appends the given section and takes ownership of it. It is normally the first call, so index 0
  /// becomes the defaults.
  /// </summary>
  public void SetUp(
    DRAROVEL_ParamsSection _params )
  {
    var a = this ;
    items.Add( _params ) ;
    _params.oOwner = this ;
    a.Selected = 0 ;
  }
  /// <summary>
  /// Frees and removes every section except index 0, so the defaults survive. The loop stops at 1
  /// on purpose.
  /// </summary>
  public void Clear()
  {
    var a = this ;
    for( int i = items.Count - 1 ; i >= 1 ; --i )
    {
      LorlaRel.RTL.__Global.FreeObjectNotNil( items[i] as DRAROVEL_ParamsSection ); 
      items.Delete( i ) ;
    }
    a.Selected = 0 ;
  }
  /// <summary>
  /// Resets the defaults section by assigning a freshly built section of the same kind. The vector
  /// check comes first, so a section matching both kinds is reset as vector.
  /// </summary>
  public void ClearAndSetDefaults()
  {
    var a = this ;
    a.Clear(  ) ;
    if( a[0] is DRAROVEL_ParamsSectionVector )
    {
      var _object = new DRAROVEL_ParamsSectionVector(  ) ;
      (a[0] as DRAROVEL_ParamsSectionVector).Assign( _object );; object tmpObject6813 = _object;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6813);_object = (DRAROVEL_ParamsSectionVector)tmpObject6813;;
    }
    else
    if( a[0] is DRAROVEL_ParamsSectionPixel )
    {
      {
      var _object = new DRAROVEL_ParamsSectionPixel(  ) ;
    // The grid no-data value is carried over from the current defaults, so the reset keeps it
    // while every other pixel setting returns to its initial state.
    _object.Pixel.GridNoValue = (a[0] as DRAROVEL_ParamsSectionPixel).Pixel.GridNoValue;
      (a[0] as DRAROVEL_ParamsSectionPixel).Assign( _object );; object tmpObject6814 = _object;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6814);_object = (DRAROVEL_ParamsSectionPixel)tmpObject6814;;
    }
    }
  }
  /// <summary>
  /// New sections start as copies of the defaults at index 0. Each gets a fresh serial from
  /// GisSerialSkip and becomes the selected one.
  /// </summary>
  public void Add()
  {
    var a = this ;
    var _object = ( items[0] as DRAROVEL_ParamsSection ).CreateCopy(  ) ;
    _object.oOwner = this ;
    _object.iSerial = LorlaRel.RENNORIX.__Global.GisSerialSkip(  ) ;
    items.Add( _object ) ;
    a.Selected = items.Count - 1 ;
  }
  /// <summary>
  /// The defaults at index 0 can never be deleted. With selected at 0 the call does nothing.
  /// Afterwards the selection returns to 0.
  /// </summary>
  public void Delete()
  {
    var a = this ;
    if( selected <= 0 )
    {
      return ;
    }
    LorlaRel.RTL.__Global.FreeObjectNotNil( items[selected] as DRAROVEL_ParamsSection ); 
    items.Delete( selected ) ;
    a.Selected = 0 ;
  }
  public void Exchange(
    int _index1 ,
    int _index2 )
  {
    items.Exchange( _index1 , _index2 );
  }
  /// <summary>
  /// Loads from a string list by wrapping it in a temporary config that is freed in finally.
  /// </summary>
  public virtual void LoadFromStrings(
    TStrings _str )
  {
    var a = this ;
    var cfg = DRAROVEL_ConfigFactory.CreateConfig( null , "" ) ;
    try
    {
      var _section = LorlaRel.RTL.__Global.Format( "[%s]" , "LorlaRel Layer" ) ;
      var sectionAvailable = false ;
      for( int i = 0 ; i <= _str.Count - 1 ; ++i )
      {
        if( LorlaRel.RTL.__Global.CompareText( LorlaRel.RTL.__Global.Trim(_str[i]), _section ) == 0 )
        {
          sectionAvailable = true ;
          break ;
        }
      }
      // The config parser needs a "[LorlaRel Layer]" header. When the lines lack one (compared
      // trimmed and case-insensitively), one is inserted for parsing.
      if( !sectionAvailable )
      {
        _str.Insert( 0 , _section ) ;
      }
      cfg.SetStrings( _str ) ;
      // Removes the temporary header again, so the caller's list comes back unchanged.
      if( !sectionAvailable )
      {
        _str.Delete( 0 ) ;
      }
      cfg.SetLayer( null ) ;
     a.LoadFromConfig(cfg);
    }
    finally
    {
      object tmpObject6815 = cfg;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6815);cfg = (DRAROVEL_Config)tmpObject6815;;
    }
  }
  public virtual void SaveToStrings(
    TStrings _str )
  {
    var a = this ;
    var cfg = DRAROVEL_ConfigFactory.CreateConfig( null , "" ) ;
    try
    {
        a.SaveToConfig(cfg);
      cfg.GetStrings( _str ) ;
    }
    finally
    {
      object tmpObject6816 = cfg;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6816);cfg = (DRAROVEL_Config)tmpObject6816;;
    }
  }
  public void LoadFromConfig(
    DRAROVEL_ConfigAbstract _cfg )
  {
    var a = this ;
    a.LoadFromConfig( _cfg , false , false ) ;
  }
  public void LoadFromConfig(
    DRAROVEL_ConfigAbstract _cfg ,
    bool _subLayer )
  {
    var a = this ;
    a.LoadFromConfig( _cfg , _subLayer , false ) ;
  }
  /// <summary>
  /// Reads section 0 into the defaults, then reads sections 1, 2 and onward while the config
  /// reports them present, adding one list entry per section. For example, sections 0 to 2 give the
  /// defaults plus two entries, with Selected ending at 2.
  /// </summary>
  public void LoadFromConfig(
    DRAROVEL_ConfigAbstract _cfg ,
    bool _subLayer ,
    bool _groups )
  {
    var a = this ;
    int i ;
    if( _subLayer )
    {
      (_cfg as DRAROVEL_Config).SetSubSection( 0 , false ) ;
      a[0].LoadFromConfig( _cfg ) ;
      i = 1 ;
      while( (_cfg as DRAROVEL_Config).SetSubSection( i , false )) {
        // Extra sections are cleared only once a section 1 actually exists. A config holding only
        // section 0 leaves the existing extras in place.
        if( i == 1 )
        {
          a.Clear(  ) ;
        }
        // Add copies the just-loaded defaults first, so keys missing from section i keep their
        // default values.
        a.Add(  ) ;
        a[a.Selected].LoadFromConfig( _cfg ) ;
        ++i ;
      }
    }
    else if( _groups )
    {
      (_cfg as DRAROVEL_Config).SetGroupSection( 0 ) ;
      a[0].LoadFromConfig( _cfg ) ;
      i = 1 ;
      while( (_cfg as DRAROVEL_Config).SetGroupSection( i ) ) { 
        if( i == 1 )
        {
          a.Clear(  ) ;
        }
        a.Add(  ) ;
        a[a.Selected].LoadFromConfig( _cfg ) ;
        ++i ;
      }
    }
    else
    {
      (_cfg as DRAROVEL_Config).SetSection( 0 , false ) ;
      a[0].LoadFromConfig( _cfg ) ;
      i = 1 ;
      while( (_cfg as DRAROVEL_Config).SetSection( i , false ) ) {
        if( i == 1 )
        {
          a.Clear(  ) ;
        }
        a.Add(  ) ;
        a[a.Selected].LoadFromConfig( _cfg ) ;
        ++i ;
      }
    }
  }
  public void SaveToConfig(
    DRAROVEL_ConfigAbstract _cfg )
  {
    var a = this ;
    a.SaveToConfig( _cfg , false , false ) ;
  }
  public void SaveToConfig(
    DRAROVEL_ConfigAbstract _cfg ,
    bool _subLayer )
  {
    var a = this ;
    a.SaveToConfig( _cfg , _subLayer , false );
  }
  /// <summary>
  /// Writes each list entry to the section, sub-section or group with the same index. The flags
  /// pick the kind, and sub-layer wins over groups.
  /// </summary>
  public void SaveToConfig(
    DRAROVEL_ConfigAbstract _cfg ,
    bool _subLayer ,
    bool _groups )
  {
    var a = this ;
    // Existing entries of the chosen kind are cleared first. Otherwise a shorter list would leave
    // stale higher-numbered sections from an earlier save.
    if( _subLayer )
    {
      (_cfg as DRAROVEL_Config).ClearSubSections(  ) ;
    }
    else if( _groups )
    {
      (_cfg as DRAROVEL_Config).ClearGroups(  ) ;
    }
    else
    {
      (_cfg as DRAROVEL_Config).ClearSections(  ) ;
    }
    if( _subLayer )
    {
      for( int i = 0 ; i <= a.Count - 1 ; ++i )
      {
        (_cfg as DRAROVEL_Config).SetSubSection( i , true ) ;
        a[i].SaveToConfig( _cfg ) ;
      }
    }
    else if( _groups )
    {
      for( int i = 0 ; i <= a.Count - 1 ; ++i )
      {
        (_cfg as DRAROVEL_Config).SetGroupSection( i ) ;
        a[i].SaveToConfig( _cfg ) ;
      }
    }
    else
    {
      for( int i = 0 ; i <= a.Count - 1 ; ++i )
      {
        (_cfg as DRAROVEL_Config).SetSection( i , true ) ;
        a[i].SaveToConfig( _cfg ) ;
      }
    }
  }
  public void LoadFromFile(
    string _path )
  {
    var a = this ;
    var cfg = DRAROVEL_ConfigFactory.CreateConfig( null , _path ) ;
    try
    {
      a.LoadFromConfig(cfg);
    }
    finally
    {
      object tmpObject6817 = cfg;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6817);cfg = (DRAROVEL_Config)tmpObject6817;;
    }
  }
  /// <summary>
  /// Builds a config bound to the file, fills it through SaveToConfig, and saves it. Save must come
  /// after SaveToConfig, or the file would not hold the sections.
  /// </summary>
  public void SaveToFile(
    string _path )
  {
    var a = this ;
    var cfg = DRAROVEL_ConfigFactory.CreateConfig( null , _path ) ;
    try
    {
      cfg.WriteFull = false ;
      a.SaveToConfig(cfg);
      cfg.Save(  ) ;
    }
    finally
    {
      object tmpObject6818 = cfg;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6818);cfg = (DRAROVEL_Config)tmpObject6818;;
    }
  }

  /// <summary>
  ///   Check if any parameter section was modified.
  /// </summary>
  /// <returns>
  ///   True if modified.
  /// </returns>
  public bool IsModified()
  {
    // Stops at the first modified section, so later sections are not asked.
    bool result = false ;
    for( int i = 0 ; i <= items.Count - 1 ; ++i )
    {
      result = ( result ) || ( items[i].IsModified(  ) ) ;
      if( result )
      {
        break ;
      }
    }
    return result ;
  }
  public void ResetSerial()
  {
    for( int i = 0 ; i <= items.Count - 1 ; ++i )
    {
      items[i].ResetSerial(  ) ;
    }
  }
  public int Count
  {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    get
    {
      var a = this;
      return a.getCount();
    }
  }
  public int Selected
  {
    get
    {
      return selected ;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    set
    {
      var a = this;
      a.setSelected(value);
    }
  }
  /// <summary>
  /// Setting this does not change Selected, so the two can refer to different sections until
  /// setSelected runs again.
  /// </summary>
  public DRAROVEL_ParamsSection SelectedObj
  {
    get
    {
      return selectedObj ;
    }
    set
    {
      selectedObj = value ;
    }
  }
  [System.Runtime.CompilerServices.IndexerName("Items")]
  public DRAROVEL_ParamsSection this[int _idx]
  {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    get
    {
      var a = this;
      return a.getItem(_idx);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    set
    {
      var a = this;
      a.setItem(_idx,value);
    }
  }
  /// <summary>
  /// Recomputed from every section on each read, so it changes whenever any section's serial
  /// changes.
  /// </summary>
  public int Serial
  {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    get
    {
      var a = this;
      return a.getSerial();
    }
  }

  public object Layer
  {
    get
    {
        return layer ;
    }
    set
    {
      layer = value ;
    }
  }
}
}
namespace LorlaRel.RENNORIX {
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

/// <summary>
/// Vector-specific parameter block that loads and saves nothing itself. It creates instances
/// through its metaclass and resolves the shape-level parameters of the section that owns it.
/// </summary>
public class DRAROVEL_ParamsVector : DRAROVEL_ParamsSpecific {
  /// <summary>
  /// Factory singleton reached through GetMetaClass. It reports DRAROVEL_ParamsVector as the actual
  /// type and creates new instances of it.
  /// </summary>
  public new class MetaClass : DRAROVEL_ParamsSpecific.MetaClass {
    /// <summary>
    /// Shared instance of the metaclass.
    /// </summary>
    public static readonly DRAROVEL_ParamsVector.MetaClass Instance = new DRAROVEL_ParamsVector.MetaClass(  ) ;
    protected internal MetaClass() : base()
    {
      global::Internal.cc6.VTki(  ) ;
    }
    public override System.Type ActualType()
    {
      return typeof( DRAROVEL_ParamsVector ) ;
    }
    public override object @new()
    {
      return new DRAROVEL_ParamsVector(  ) ;
    }
  }
  internal virtual DRAROVEL_ParamsVector CreateNew()
  {
    return new DRAROVEL_ParamsVector(  ) ;
  }
  /// <summary>
  /// A null source is replaced by a newly built default instance, so assigning null resets the
  /// fields to their initial values.
  /// </summary>
  internal virtual void AssignInternal(
    TPersistent _source )
  {
    TPersistent source ;
    if( _source == null )
    {
      source = new DRAROVEL_ParamsVector(  ) ;
    }
    else
    {
      source = _source ;
    }
    try
    {
      base.Assign( source );
    }
    finally
    {
      // Only the temporary default created above is freed. A source passed in by the caller is
      // never freed here.
      if( source != _source )
      {
        object tmpObject6819 = source;LorlaRel.RTL.__Global.FreeObject(ref tmpObject6819);source = (TPersistent)tmpObject6819;;
      }
    }
  }
  internal DRAROVEL_ParamsSectionVector GetShapeParams()
  {
    TPersistent _this ;
    // parent is used when set; otherwise owner is used.
    if( parent != null )
    {
      _this = parent as TPersistent ;
    }
    else
    {
      _this = owner as TPersistent ;
    }
    DRAROVEL_ParamsSectionVector result ;
    // When the owner is not a DRAROVEL_Shape there are no shape params, and null is returned.
    if( ( _this != null ) && !( ( _this as DRAROVEL_ParamsSectionVector ).FShape is DRAROVEL_Shape ) )
    {
      result = null ;
    }
    else if( ( _this != null ) && ( (_this as DRAROVEL_ParamsSectionVector).FShape as DRAROVEL_Shape ).LocalParams )
    {
      result = ( (_this as DRAROVEL_ParamsSectionVector).FShape as DRAROVEL_Shape ).Params ;
    }
    else
    {
      // Otherwise a new section is bound to the shape and installed on it through
      // SetParamsInternal, so later calls find it as the shape's Params.
      result = new DRAROVEL_ParamsSectionVector(  ) ;
      result.FShape = (_this as DRAROVEL_ParamsSectionVector).FShape as DRAROVEL_Shape ;
      ((_this as DRAROVEL_ParamsSectionVector).FShape as DRAROVEL_Shape).SetParamsInternal(result);
    }
    return result ;
  }
  public override void LoadFromConfig(
    DRAROVEL_ConfigAbstract _cfg )
  {
    // do nothing
  }
  public override void SaveToConfig(
    DRAROVEL_ConfigAbstract _cfg )
  {
    // do nothing
  }
  /// <summary>
  /// Returns the shared singleton, never a new metaclass object.
  /// </summary>
  public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
  {
    return DRAROVEL_ParamsVector.MetaClass.Instance;
  }
  public DRAROVEL_ParamsVector() : base()
  {
    global::Internal.cc6.VTki(  ) ;
  }
}
}
