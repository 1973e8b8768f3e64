using C1.BarCode;

/*!
@brief Renders MicroPDF417 symbols
*/
internal class BarCodeEncoder : BarCodeRenderer
{
  #region Data Members

  readonly Gs1MicroPdfEncoder _mpdf = null;

  #endregion

  #region Class Management

  public BarCodeEncoder( int nRows )
  {
    _mpdf = new Gs1MicroPdfEncoder( );
    _mpdf.SecurityLevel = nRows;
    // The encoder copies the encoding when it is created, so the Encoding setter must push every
    // later change to it as well.
    _mpdf._s_encoding = this.Encoding;
  }

  public override System.Text.Encoding Encoding
  {
    get { return base.Encoding; }
    set
    {
      base.Encoding = value;
      _mpdf._s_encoding = base.Encoding;
    }
  }

  public override bool HasHumanText
  {
    get
    {
      return true;
    }
  }

  #endregion

  #region Helper functions

  /*! Removes '\r' and converts '\n' (linefeed) to the MicroPDF417 line break '\u2000'
   * @param s string to be converted
   * @result converted string
   */
  protected override string TransformText( string s )
  {
    if ( !string.IsNullOrEmpty( s ) )
    {
      return s.Replace( "\r", "" ).Replace( '\n', '\u2000' );
    }
    else
    {
      return s;
    }
  }

  /*! Ensures that characters to be encoded are acceptable and builds the symbol
   * @exception BarCodeException
   */
  protected override void Validate( )
  {
    IsComposite = true;
    base.Validate( );

    _mpdf.Value = TransformText( Text );
    _mpdf.Mode = BarcodeEncoder.DataMode.Byte;
    _mpdf.BuildSymbol( );
  }

  /*! Encoding of the barcode
   * @exception NotSupportedException
   */
  protected override void Unsupported( )
  {
    throw new System.NotSupportedException( );
  }

  #endregion

  #region Calculation metrics

  protected override C1.Win.Interop.Size CalculateSize( )
  {
    // ColumnCount returns the row count chosen by GetMpdfSize, so this is rows times two modules
    // of height.
    int widthMultiplier = _mpdf.ColumnCount * 2;
    baseHeight = ModuleSize;
    if ( Dpi != -1 )
    {
      // Scales the module to screen pixels, for example a module of 2 at 300 dpi on a 96 dpi
      // screen gives 0.64, which is then raised to 1.
      baseHeight = baseHeight * ScreenDpi / Dpi;
    }

    if ( baseHeight < 1.0 )
    {
      baseHeight = 1.0;
    }

    double nCy = baseHeight * widthMultiplier;

    // -1 means no height was set, so the computed height is used; a smaller explicit height is
    // also raised to the computed one.
    if ( ModuleRatio == -1d )
    {
      ModuleRatio = nCy;
    }

    if ( ModuleRatio < nCy )
    {
      ModuleRatio = nCy;
    }

    return new C1.Win.Interop.Size( 0, (int)ModuleRatio );
  }

  /*! Draws the symbol modules
  * @param p_device drawing device
  * @param color Color to draw with
  */
  protected override void DrawModules( C1.BarCode.IDrawingDevice p_device, System.Drawing.Color color )
  {
    double hw = PercentOf( ModuleSize * 2.0 );

    double x = 0.0, y = 0.0;
    bool[,] nSegStat = _mpdf.GetPattern( );
    for ( int row = 0; row < _mpdf.ColumnCount; row++ )
    {
      double xi = x + PercentOf( ModuleSize );
      double numBits = _mpdf.GetBitsPerRow( );

      for ( int col = 0; col < numBits; col++ )
      {
        if ( nSegStat[row, col] )
        {
          DrawBar( p_device, color, xi, y, xi + PercentOf( ModuleSize ), y + hw );
        }
        xi += PercentOf( ModuleSize );
      }
      // Each row advances by a percentage of hw, which is itself already a percentage of two
      // modules.
      y += PercentOf( hw );
    }
  }

  #endregion
}
