namespace LorlaRel.RENNORIX
{
  /*
  * Variable format index row
  */
  internal class VariableIndexRow : VPFRow
  {

    /// <summary>
    /// Offset and size locate one variable-length record in its data file.
    /// </summary>
    internal int FOffset; // offset in bytes
    internal int FSize;   // feature size in bytes


    /// <summary>
    /// The values are stored unchecked, so a negative offset or size passes through.
    /// </summary>
    public VariableIndexRow(int _offset, int _size)
    {
      FOffset = _offset;
      FSize = _size;
    }

    /// <summary>
    /// Gets offset in bytes.
    /// </summary>
    public int Offset
    {
      get
      {
        return FOffset;
      }
    }

    /// <summary>
    /// Gets size in bytes.
    /// </summary>
    public int Size
    {
      get
      {
        return FSize;
      }
    }
  }
}
