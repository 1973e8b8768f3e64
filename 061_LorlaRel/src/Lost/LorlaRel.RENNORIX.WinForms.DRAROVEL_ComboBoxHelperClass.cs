namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  ///   LRU limits passed to DRAROVEL_ComboBoxHelper by the style combo boxes (pattern, pen
  ///   style). The declaration is lost and no file shows the value: the LRU limit of the sibling
  ///   combo boxes (colour, size, shield, font name: 3) is taken.
  /// </summary>
  internal static class DRAROVEL_ComboBoxHelperClass
  {
    internal const int Style = 3 ;
  }
}
