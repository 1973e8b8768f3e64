#region Related units

namespace LorlaRel.RENNORIX
{
  using System;
  using LorlaRel.RTL;
  using System.Security;
  using System.Windows.Forms ;
  using System.Resources;
  using System.Drawing.Drawing2D ;
  
#endregion

#pragma warning disable 1591

  /// <summary>
  /// Factory for creating configuration objects
  /// </summary>
  public static class DRAROVEL_ConfigFactory
  {
    /// <summary>
    /// Factory for accessing instantiateing a new a configuration object
    /// </summary>
    /// <param name="_layer">
    /// Layer or viewer that "holds" the configuration object
    /// </param>
    /// <param name="_path">
    /// Path to configuration file
    /// </param>
    /// <returns>
    /// Configuration class
    /// </returns>
    public static DRAROVEL_Config CreateConfig(
      Object _layer,
      String _path
    )
    {
      // Picks the configuration class from the file extension, and the comparison ignores case. An
      // empty path gives an empty extension, which falls through to the INI class with an empty
      // path.
      String e;
      String path;

      if( LorlaRel.RTL.__Global.IsStringEmpty( _path ) )
      {
        path = "";
        e = ""; 
      }
      else
      {
        // The extension is taken from the expanded path, and that same expanded path is what the
        // chosen class receives.
        path = __Global.ExpandFileNameEx( _path );
        e = __Global.GetFileExt( path );
      }
      
      String au;
      DRAROVEL_Config result ;
      if( LorlaRel.RTL.__Global.CompareText( e, ".ini" ) == 0)
        result = new DRAROVEL_ConfigIni( _layer, path);
      else if( LorlaRel.RTL.__Global.CompareText( e, ".ttkstyle" ) == 0)
             result = new DRAROVEL_ConfigXml( _layer, path);
      else if( LorlaRel.RTL.__Global.CompareText( e, ".ttkgp" ) == 0)
             result = new DRAROVEL_ConfigProjectIni( _layer, path);
      else if( LorlaRel.RTL.__Global.CompareText( e, ".ttkproject" ) == 0)
             result = new DRAROVEL_ConfigProjectXml( _layer, path);
      else if( LorlaRel.RTL.__Global.CompareText( e, ".ttkls" ) == 0)
             result = new DRAROVEL_ConfigIni( _layer, path);
      else if( LorlaRel.RTL.__Global.CompareText( e, ".ttkps" ) == 0)
             result = new DRAROVEL_ConfigIni( _layer, path);
      else if( LorlaRel.RTL.__Global.CompareText( e, ".ttkwp" ) == 0)
             result = new DRAROVEL_ConfigIni( _layer, path);
      else if( LorlaRel.RTL.__Global.CompareText( e, ".ttklayer" ) == 0)
             result = new DRAROVEL_ConfigXml( _layer, path);
      else // check for aliases
      {
        // An extension that matches none of the fixed ones can still be treated as an XML project
        // if the metadata alias names it. Any other extension, an unknown one included, falls back
        // to the INI class.
        au = __Global.GisMetadataAsString( "DRAROVEL_ConfigFactory.Aliases.ttkproject", "" );
        if( !LorlaRel.RTL.__Global.IsStringEmpty( au ) &&
            ( LorlaRel.RTL.__Global.CompareText( e, au ) == 0 )
          )
          result = new DRAROVEL_ConfigProjectXml( _layer, path);
        else
        result = new DRAROVEL_ConfigIni( _layer, path);
      }

     return result;
    }

    /// <summary>
    /// Check if given path (possibly a URL) is a project.
    /// </summary>
    /// <param name="_path">
    /// Path to be checked.
    /// </param>
    /// <returns>
    /// True if project
    /// </returns>
    public static bool IsProject(
      String _path
    )
    {
      // Accepts the same project extensions and the same metadata alias as CreateConfig, so the
      // two methods must be changed together.
      String e, flex;
      Boolean result;

      e = __Global.GetFileExt( _path ) ;
      result = (LorlaRel.RTL.__Global.CompareText( e, ".ttkgp" ) == 0 )
            || (LorlaRel.RTL.__Global.CompareText( e, ".ttkproject" ) == 0 );
      if ( !result )  {
        flex = __Global.GisMetadataAsString( "DRAROVEL_ConfigFactory.Aliases.ttkproject", "");
        result = !LorlaRel.RTL.__Global.IsStringEmpty ( flex) && ( LorlaRel.RTL.__Global.CompareText ( e, flex)==0 );
      }
      return result;
    }

  }

#pragma warning restore 1591
}
