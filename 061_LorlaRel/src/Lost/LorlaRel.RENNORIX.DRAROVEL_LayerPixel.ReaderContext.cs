namespace LorlaRel.RENNORIX
{
  public partial class DRAROVEL_LayerPixel
  {
    /// <summary>
    /// State of the text-grid reader: the reader complex_nextDouble takes its lines from.
    /// </summary>
    internal struct ReaderContext
    {
      public System.IO.TextReader sr ;
    }
  }
}
