// The routines of the kernel's hidden string table, which is not in this repository.
//
// The kernel keeps its licence texts and some messages as encoded strings and reads them through
// KVP; Bp3 raises a kernel error with a text; DVR, tVH, LVo and vVA read and turn the licence
// text. Their code and the table are lost from the tree and are not rebuilt here: nothing in
// this file decodes anything, holds the plain text of a hidden string or returns a value read
// from the table. Every routine that would read the table raises the kernel's own error
// (EGIS_Exception) instead. The licence check (aVL) reaches one of them on every path, so
// kernel objects are refused at construction: the check stays in force and nothing passes it.
namespace LorlaRel.RENNORIX
{
  using System;
  using System.Reflection;

  public static partial class __Global
  {
    /// <summary>
    /// Message of the error raised where the hidden string table would be read.
    /// </summary>
    internal const string HIDDEN_TABLE_MISSING =
      "The hidden string table of the kernel is not available in this build";

    /// <summary>
    /// Licence state: marks the check as passed for this process. Only aVL sets it.
    /// </summary>
    internal static uint Woz ;

    /// <summary>
    /// Licence text cached by aVL and set by DRAROVEL_LicenseManager.
    /// </summary>
    internal static string Gos = "" ;

    /// <summary>
    /// True while a WPF control runs in its designer.
    /// </summary>
    internal static bool le9SqrAZvawtICLF ;

    /// <summary>
    /// Serial counter of DRAROVEL_BaseObject.
    /// </summary>
    internal static long orV ;

    /// <summary>
    /// This assembly, kept by aVL.
    /// </summary>
    internal static Assembly Rr5 ;

    // Keys of the hidden string table that aVL reads. Their encoded values are lost with the
    // table and are not rebuilt.
    internal static readonly string BRKSkXLjTYn7Vi5ovZcWfsnB6c ;
    internal static readonly string RMoUW8aJHwMj34eVTFPQzOmnOI ;
    internal static readonly string MFWGsr608iRQq99KjGp5xBnpp5I ;
    internal static readonly string R8MsdWPGtGByuEeKKTmH2VOv8o ;
    internal static readonly string XK3hqxThRU71GquoMXTLwADXQ1Y ;
    internal static readonly string Uecp2CJNH3v5NTOdEFA0t3eP4 ;
    internal static readonly string eRz1IEVOlN8K9WiQrT9YwzVkzTo ;
    internal static readonly string hf9ZiLn4oqYGTpjaHRrywtheddw ;
    internal static readonly string ITBcaSGbKS4GT7Yn6piDon6w ;

    /// <summary>
    /// Reads a string of the hidden string table. The table is not in the repository: always
    /// raises EGIS_Exception and never returns.
    /// </summary>
    /// <param name="_key">encoded key of the string</param>
    internal static string KVP( string _key )
    {
      throw new EGIS_Exception( HIDDEN_TABLE_MISSING, "", 0 ) ;
    }

    /// <summary>
    /// Raises the kernel error with the given text, as it is.
    /// </summary>
    /// <param name="_text">error text</param>
    /// <param name="_code">error code</param>
    internal static void Bp3( string _text, double _code )
    {
      throw new EGIS_Exception( "%s", _text, (int)_code ) ;
    }

    /// <summary>
    /// Would turn the licence text into its name=value pairs; reads the hidden table, so it
    /// raises EGIS_Exception.
    /// </summary>
    internal static string DVR( string _text, double _seed )
    {
      throw new EGIS_Exception( HIDDEN_TABLE_MISSING, "", 0 ) ;
    }

    /// <summary>
    /// Would read the licence text at debug time; reads the hidden table, so it raises
    /// EGIS_Exception.
    /// </summary>
    internal static string tVH()
    {
      throw new EGIS_Exception( HIDDEN_TABLE_MISSING, "", 0 ) ;
    }

    /// <summary>
    /// Would give the licence value of this machine; reads the hidden table, so it raises
    /// EGIS_Exception.
    /// </summary>
    internal static string LVo()
    {
      throw new EGIS_Exception( HIDDEN_TABLE_MISSING, "", 0 ) ;
    }

    /// <summary>
    /// Would turn a licence value; reads the hidden table, so it raises EGIS_Exception.
    /// </summary>
    internal static string vVA( string _value )
    {
      throw new EGIS_Exception( HIDDEN_TABLE_MISSING, "", 0 ) ;
    }
  }
}
