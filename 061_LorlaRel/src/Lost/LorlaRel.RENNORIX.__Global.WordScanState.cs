namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of the word scan of __Global.SkipWord: the buffer, the scan direction (1 or -1), the bytes left to scan and the word delimiters.</summary>
    internal struct WordScanState
    {
      public byte[] Buf ;
      public int Direction ;
      public int SearchCount ;
      public byte[] WordDelimiters ;
    }
  }
}
