using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// The kernel's shared log, which DRAROVEL_Logger keeps in __Global.xOk, written from the logger's
  /// calls: every error and warning is buffered (N5a3, v5a0; DRAROVEL_Logger.Errors and Warnings
  /// read them), and while the log is active with a path set each entry is appended as a line to
  /// the file at Path.
  /// </summary>
  internal class eAE
  {
    /// <summary>Buffered errors.</summary>
    internal TStringList N5a3 = new TStringList() ;
    /// <summary>Buffered warnings.</summary>
    internal TStringList v5a0 = new TStringList() ;
    internal bool Active ;
    internal string Path = "" ;

    /// <summary>
    /// True when the log is ready to output: active and with a path.
    /// </summary>
    internal bool H5aD()
    {
      return Active && !string.IsNullOrEmpty( Path ) ;
    }

    /// <summary>
    /// Logs one entry of the given level.
    /// </summary>
    internal void c5aw( DRAROVEL_LoggerType _type, string _title, string _desc )
    {
      var line = string.IsNullOrEmpty( _desc ) ? _title : _title + ": " + _desc ;
      lock ( this )
      {
        if ( _type == DRAROVEL_LoggerType.Error )
          N5a3.Add( line ) ;
        else if ( _type == DRAROVEL_LoggerType.Warning )
          v5a0.Add( line ) ;
        if ( !H5aD() ) return ;
        System.IO.File.AppendAllText(
          Path,
          DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" ) + " " + _type.ToString() + " " + line + Environment.NewLine
        ) ;
      }
    }
  }
}
