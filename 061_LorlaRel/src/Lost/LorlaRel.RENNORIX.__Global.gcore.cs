namespace LorlaRel.RENNORIX
{
  using System;

  // Routines of the kernel whose code is lost from the tree and whose work can't be told from
  // their callers; each raises the kernel's own error naming it as lost.
  public static partial class __Global
  {
    /// <summary>
    /// Licence feature test of EnableEnterprise on a text read from the hidden string table.
    /// Lost with the table: it raises, so no licence passes it.
    /// </summary>
    /// <param name="_feature">licence text</param>
    /// <returns>never returns</returns>
    internal static bool uVr( string _feature )
    {
      throw new EGIS_Exception( "The licence feature test uVr is lost from this build", "uVr", 0 ) ;
    }

    /// <summary>
    /// Per-coverage routine called by the VPF coverage scan with the coverage name; lost.
    /// </summary>
    /// <param name="_text">indented coverage name</param>
    internal static void x3( string _text )
    {
      throw new EGIS_Exception( "The VPF routine x3 is lost from this build", _text, 0 ) ;
    }

    /// <summary>
    /// Candidate names of the VPF code attribute, tried in order by the feature readers. The
    /// list is lost data and is not rebuilt; reading it raises.
    /// </summary>
    internal static string[] yR7
    {
      get
      {
        throw new EGIS_Exception( "The VPF attribute name list yR7 is lost from this build", "yR7", 0 ) ;
      }
    }
  }
}
