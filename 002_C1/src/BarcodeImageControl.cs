/*
 * Turns the public settings into a MicroPDF417 encoder's inputs and renders the resulting module
 * grid. Validate copies the fields, Encoding and transformed Text into the encoder, then calls
 * ac(). FitModuleSize and CalculateSize turn the encoder's column count and row count into module
 * and pixel sizes. DrawModules walks the boolean matrix from a() and draws one bar per true cell.
 * Sizing and drawing read the same encoder that Validate fills, and rowHeight carries a value from
 * CalculateSize to DrawModules.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using C1.BarCode;
using System.Windows.Forms;


/// <summary>
/// Renders MicroPDF417 symbols.
/// </summary>
internal class BarcodeImageControl : BarCodeRenderer
{
  private BarcodeEncoder encoder;
  /// <summary>
  /// Set only in CalculateSize; until that runs it stays 0 and drawn bars have no height.
  /// </summary>
  private double rowHeight;

  public MicroPDF417SymbolVersion SymbolVersion;                 //Symbol version
  public MicroPDF417SymbolCompactionMode CompactionMode;  //Compaction mode
  public int Columns;
  public int Rows;
  public int ErrorCorrectionLevel=0;
  public string Data=string.Empty;
  public BarcodeEncoder.DataMode DataMode;

  public BarcodeImageControl()
	{
    this.encoder = new BarcodeEncoder();
    this.encoder.n_=base.Encoding;
  }

  internal int GetRowCount()
  {
    return encoder.aq;
  }

  private double GetSymbolWidthModules()
  {
    return encoder.l()+2;
  }

  protected override void FitModuleSize()
  {
    double m2;

    m2 = GetSymbolWidthModules();
    this.ModuleSize = 191.0d;

    if (this.Dpi!=-1)
      this.ApplyResolution();

    double wt;
    double wu;

    wt = this.RequestedSize.Width;
    if (wt < 0)
      wt = 0;

    // wt*10/m2/10 is wt/m2: a requested width of 400 over 100 modules gives 4.0.
    wu = this.RequestedSize.Width != -1 ? wt * 10 / m2 / 10 : ModuleSize;
    // The result is never smaller than ModuleSize after any resolution adjustment.
    if (wu < this.ModuleSize)
      wu = this.ModuleSize;
    this.ModuleSize = wu;
  }

  protected override C1.Win.Interop.Size CalculateSize()
  {
    double m2;
    int width;
    C1.Win.Interop.Size size;

    m2 = GetSymbolWidthModules();
    // Subtracting 2 cancels the +2 from GetSymbolWidthModules, so width counts only l() modules.
    this.baseWidth = (m2 - 2)*ModuleSize;

    width = (int)baseWidth;

    this.baseHeight=this.ModuleSize;

    if (Dpi != -1)
      this.baseHeight = this.baseHeight * this.ScreenDpi / this.Dpi;

    if (this.baseHeight < 1)
      this.baseHeight = 1;

    this.rowHeight = PercentOf(this.baseHeight * 2.0);

    double fy;

    // Each row is twice baseHeight tall: 5 rows at baseHeight 3 give 30.
    fy = (this.encoder.aq*this.baseHeight)*2.0;

    size = new C1.Win.Interop.Size(width, (int)fy);
    return size;
  }

  protected override void DrawModules(IDrawingDevice device, Color color)
  {
    double y;
    double x;
    double left;
    double top;
    double right;
    double bottom;
    double startX;
    bool[,] matrix;

    matrix = encoder.a();

    y = 0;
    startX = 0;

    for(int i=0; i<this.encoder.aq; i++)
    {
      // x restarts for each row, and it advances for every cell, so false cells leave gaps.
      x = startX;
      for(int j=0, j1=this.encoder.l(); j<j1; j++)
      {
        if (matrix[i, j])
        {
          left = x;
          top = y;
          right = x + this.PercentOf(ModuleSize);
          bottom = y + this.rowHeight;
          this.DrawBar(device, color, left, top, right, bottom);
        }
        x = x + this.PercentOf(ModuleSize);
      }

      y = y + this.PercentOf(this.rowHeight);
    }
  }

  protected override void Validate()
  {
    base.Validate();

    this.encoder.av=this.Rows;
    this.encoder.au = this.Columns;
    this.encoder.aw=this.ErrorCorrectionLevel;
    this.encoder.ax=this.Data;
    this.encoder.ay=BarcodeEncoder.DataMode.a;
    this.encoder.@as=this.SymbolVersion;
    this.encoder.at=this.CompactionMode;
    this.encoder.n_=this.Encoding;
    // The text is transformed before ac() runs, which comes last so that it sees every field set
    // above.
    this.encoder.o_=this.TransformText(this.Text);
    encoder.ac();
  }

  protected override string TransformText(string a)
  {
    if (!string.IsNullOrEmpty(a))
      return a.Replace("\r", "").Replace('\n', '\u2000');
    else
      return a;
  }

  public override bool HasHumanText { get { return true; } }

  public override Encoding Encoding
  {
    get { return base.Encoding; }
    set 
    {
      base.Encoding = value;
      // Keeps the encoder's copy in step with base.Encoding, just as the constructor does.
      this.encoder.n_ = base.Encoding;
    }
  }
}
