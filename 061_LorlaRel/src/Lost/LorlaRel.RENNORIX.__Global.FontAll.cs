using System;
using LorlaRel.RENNORIX.Internal;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   Registry of the font files known to DRAROVEL_FontReader (filled by its RegisterFont);
    ///   null until the first registration.
    /// </summary>
    internal static LorlaRel.RTL.TList<FontEntity> FontAll ;

    /// <summary>
    ///   The entry that the last DRAROVEL_FontReader.MatchCharacter by face name resolved for the
    ///   requested face and style; an unset entry (no face name) at first.
    /// </summary>
    internal static FontEntity LastFontEntity ;

    /// <summary>
    ///   Tells whether a registered font covers a character: whether the code falls within one
    ///   of the entry's character ranges.
    /// </summary>
    /// <param name="_entity">registered font</param>
    /// <param name="_char">character</param>
    /// <returns>true if covered</returns>
    internal static bool MatchCharacter( FontEntity _entity, char _char )
    {
      if( _entity.CharRangeArr == null )
        return false ;

      UInt32 code = (UInt32)_char ;
      foreach( FontEntity.TCharRange range in _entity.CharRangeArr )
      {
        if( ( code >= range.uStart ) && ( code <= range.uEnd ) )
          return true ;
      }
      return false ;
    }
  }
}
