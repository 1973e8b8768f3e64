using C1.BarCode;

/// <summary>
/// The CC-A component of a GS1 composite symbol (ISO/IEC 24723) for TextBarCode: the text's GS1
/// bit field, as the CC-B component encodes it, padded to the smallest CC-A size of w columns
/// (2 to 4) and compacted in base 928, in a MicroPDF417-style symbol of the CC-A sizes and row
/// address patterns.
/// </summary>
internal class BarCodeLayout : Gs1MicroPdfEncoder
{
  /// <summary>
  /// The CC-A bit capacities of 2, 3 and 4 columns with their rows, largest first (the standard's
  /// table as the BWIPP library holds it).
  /// </summary>
  private static readonly int[][,] Capacities =
  {
    new int[,] { { 167, 12 }, { 138, 10 }, { 118, 9 }, { 108, 8 }, { 88, 7 }, { 78, 6 }, { 59, 5 } },
    new int[,] { { 167, 8 }, { 138, 7 }, { 118, 6 }, { 98, 5 }, { 78, 4 } },
    new int[,] { { 197, 7 }, { 167, 6 }, { 138, 5 }, { 108, 4 }, { 78, 3 } },
  };

  public BarCodeLayout( )
  {
    Cca = true;
  }

  /// <summary>The number of data columns.</summary>
  public int w
  {
    get { return SecurityLevel; }
    set { SecurityLevel = value; }
  }

  /// <summary>The number of rows of the built symbol.</summary>
  public int x
  {
    get { return aq; }
  }

  /// <summary>The encoding of the text.</summary>
  public System.Text.Encoding y
  {
    get { return _s_encoding; }
    set { _s_encoding = value; }
  }

  /// <summary>The text to encode.</summary>
  public string z
  {
    get { return Value; }
    set { Value = value; }
  }

  /// <summary>Encodes the text and builds the symbol.</summary>
  public new void a( )
  {
    BuildSymbol( );
  }

  /// <summary>The width of a row in modules.</summary>
  public int e( )
  {
    return GetBitsPerRow( );
  }

  /// <summary>The symbol, rows by modules.</summary>
  public bool[,] f( )
  {
    return GetPattern( );
  }

  /// <summary>
  /// The smallest CC-A capacity of colCount columns that holds bitCount bits; sets the row count.
  /// </summary>
  protected override int GetMpdfSize( int colCount, int bitCount )
  {
    if ( colCount < 2 || colCount > 4 )
      throw new BarCodeException( BarCodeException.EnumErrorCode.BadValue );

    int[,] capacities = Capacities[colCount - 2];
    if ( bitCount > capacities[0, 0] )
      throw new BarCodeException( BarCodeException.EnumErrorCode.TooBigValue );

    int capacity = 0;
    for ( int i = 0; i < capacities.GetLength( 0 ) && bitCount <= capacities[i, 0]; i++ )
    {
      capacity = capacities[i, 0];
      _nMaxRows = capacities[i, 1];
    }
    return capacity;
  }
}
