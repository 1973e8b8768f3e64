namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of a character reader: the text and the index of the last character read.</summary>
    internal struct CharReaderState
    {
      public string _text ;
      public int i ;
    }
  }
}
