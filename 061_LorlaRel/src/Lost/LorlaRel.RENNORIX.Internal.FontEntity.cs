using System;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   One registered font file of the font registry (__Global.FontAll), written from its callers
  ///   in DRAROVEL_FontReader: the file, its face names, style and weight, and the character
  ///   ranges that it covers. A value type: the registry and its last-used entry
  ///   (__Global.LastFontEntity) hold copies, and an unset entry has no face name.
  /// </summary>
  internal struct FontEntity
  {
    /// <summary>
    ///   A range of character codes, first and last included.
    /// </summary>
    internal struct TCharRange
    {
      public UInt32 uStart ;
      public UInt32 uEnd ;
    }

    public String FilePath ;
    public String FirstFaceName ;
    public String OverFaceName ;
    public int ItalicAngle ;
    public int Weight ;
    public bool IsItallic ;
    public bool IsBold ;
    public bool IsCondensed ;
    public TCharRange[] CharRangeArr ;
  }
}
