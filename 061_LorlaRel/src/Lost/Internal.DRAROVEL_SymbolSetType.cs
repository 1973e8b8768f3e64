namespace Internal
{
  /// <summary>
  /// Which piece of a predefined line symbol the combo box LineSymbolComboBox lists and previews (its
  /// GetSymbolSetType, SetSymbolSetType), written from its caller: the start, the repeated line
  /// or the end piece.
  /// </summary>
  internal enum DRAROVEL_SymbolSetType
  {
    DRAROVEL_SymbolSetType_Start,
    DRAROVEL_SymbolSetType_Line,
    DRAROVEL_SymbolSetType_End
  }
}
