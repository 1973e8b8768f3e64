using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
/// <summary>
/// Business Logic Logger. It allows to create log file for detail debugging.
/// By default Logger is turned off. To turn it on simply set Active to true and
/// provide a valid Path to log file.
/// </summary>
public class DRAROVEL_Logger
{
	/// <summary>
	/// Create a logger instance.
	/// </summary>
	public DRAROVEL_Logger()
	{
// The logging methods are static and share one instance held in __Global. An instance of this
// class adds no separate log.
avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
		global::Internal.cc6.VTki();
	}
	/// <summary>
	/// Every accessor below creates the shared log on first use. Any of them may therefore be
	/// called first.
	/// </summary>
	internal static bool GetActive(  )
	{
		#region Body method Active

		bool result;
		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		result = __Global.xOk.Active;
		return result;
		#endregion
	}
	internal static void SetActive( bool value )
	{
		#region Body method Active

		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		__Global.xOk.Active = value;
		#endregion
	}
	internal static bool GetDebug(  )
	{ 
		#region Body method Debug
		bool result;

		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		result = __Global.xOk.Debug;
		return result;
		#endregion
	}
	internal static string GetWarnings(  )
	{ 
		#region Body method Warnings
		string result;

		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		result = __Global.xOk.Warnings.Text ;
		return result;
		#endregion
	}
	internal static string GetErrors(  )
	{ 
		#region Body method Errors
		string result;

		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		result = __Global.xOk.Errors.Text ;
		return result;
		#endregion
	}
	internal static string GetPath(  )
	{ 
		#region Body method Path
		string result;

		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		result = __Global.xOk.Path;
		return result;
		#endregion
	}
	/// <summary>
	/// "Logger registered" is traced only when this call creates the shared log and the new path
	/// differs from the one it started with. Later path changes are stored without a trace.
	/// </summary>
	internal static void SetPath( string value )
	{
		#region Body method Path

		if (__Global.xOk==null) {__Global.xOk=new global::Internal.GisLogger();
		string status = __Global.xOk.Path;

		__Global.xOk.Path = value;
		// The trace is written after the path is set, so it goes to the new path.
		if ( status != value ) AsTrace( "Logger registered","" );
		}
		else __Global.xOk.Path = value;
		#endregion
	}

    /// <summary>
	/// Add information to the log file with level Error. 
	/// </summary>
	/// <param name="_title">
	/// Message title
	/// </param>
	/// <param name="_desc">
	/// Message description
	/// </param>
	public static void AsError ( string _title , string _desc )
	{
		#region Body method AsError

		// Each level passes the same title and description and differs only in the type tag.
		// Whether anything is written is decided inside the shared log.
		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		__Global.xOk.Log(DRAROVEL_LoggerType.Error,_title,_desc);
		#endregion
	}


	/// <summary>
	/// Add information to the log file with level Warning
	/// </summary>
	/// <param name="_title">
	/// Message title
	/// </param>
	/// <param name="_desc">
	/// Message description
	/// </param>
	public static void AsWarning ( string _title , string _desc )
	{
		#region Body method AsWarning

		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		__Global.xOk.Log(DRAROVEL_LoggerType.Warning,_title,_desc);
		#endregion
	}


	/// <summary>
	/// Add information to the log file with level Message.
	/// </summary>
	/// <param name="_title">
	/// Message title
	/// </param>
	/// <param name="_desc">
	/// Message description
	/// </param>
	public static void AsMessage ( string _title , string _desc )
	{
		#region Body method AsMessage

		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		__Global.xOk.Log(DRAROVEL_LoggerType.Message,_title,_desc);
		#endregion
	}


	/// <summary>
	/// Add information to the log file with level Trace.
	/// </summary>
	/// <param name="_title">
	/// Message title
	/// </param>
	/// <param name="_desc">
	/// Message description
	/// </param>
	public static void AsTrace ( string _title , string _desc )
	{
		#region Body method AsTrace

		if (__Global.xOk==null) __Global.xOk=new global::Internal.GisLogger();
		__Global.xOk.Log(DRAROVEL_LoggerType.Trace,_title,_desc);
		#endregion
	}

	/// <summary>
	/// Buffered warnings form all loggers.
	/// </summary>
	public static string Warnings
	{
		get
		{
			return GetWarnings();
		}
	}


	/// <summary>
	/// Buffered errors form all loggers.
	/// </summary>
	public static string Errors
	{
		get
		{
			return GetErrors();
		}
	}

	/// <summary>
	/// If true then Logger is active.
	/// </summary>
	public static bool Active
	{
		get
		{
			return GetActive();
		}
		set
		{
			SetActive( value );
		}
	}


	/// <summary>
	/// Path to Logger's file.
	/// </summary>
	public static string Path
	{
		get
		{
			return GetPath();
		}
		set
		{
			SetPath( value );
		}
	}

	/// <summary>
	/// Return true if Logger is ready to output.
	/// </summary>
	public static bool Debug
	{
		get
		{
			return GetDebug();
		}
	}
}
}
