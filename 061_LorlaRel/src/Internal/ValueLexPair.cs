#pragma warning disable 1591
namespace Internal
{

  /// <summary>
  ///    Help Value/Lex pair.
  /// </summary>
  internal struct ValueLexPair
  {
    /// <summary>
    ///   Key
    /// </summary>
    public string Key;

    /// <summary>
    ///   Value
    /// </summary>
    public string Value;
  }
}
