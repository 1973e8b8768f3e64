/// <summary>
/// Abstract Data Matrix renderer base. Validation runs the base checks, allocates a byte buffer
/// sized by Capacity, converts other exceptions to BarCodeException, then calls the OnEncoded hook.
/// Margins set an equal four-module quiet zone on every side.
/// </summary>
internal abstract class DataMatrixBarCode : BarCodeRenderer {
    private const int QuietZoneModules = 4;
    public bool IsEnabled;
    public int ModuleCount;
    public byte DataMode;
    public bool UseRectangular;
    public const int NoneValue = 0;
    public virtual int Capacity {
        get {
            return 4096;
        }
    }
    protected override void Validate() {
        base.Validate();
        try {
            // Subclasses that override Capacity get a buffer of that size; if allocation throws,
            // OnEncoded is skipped.
            this.AllocateBuffer();
        } catch (C1.BarCode.BarCodeException ex) {
            throw ex;
        } catch {
            throw new C1.BarCode.BarCodeException();
        }
        this.OnEncoded();
    }
    protected virtual void AllocateBuffer() {
        secondaryBytes = new byte[this.Capacity];
    }
    protected virtual void OnEncoded() {
    }
    protected override void ApplyMargins() {
        // For example, a ModuleSize of 2 gives a margin of 8 on each side.
        double margin = this.ModuleSize * 4d;
        this.QuietZone.Left = margin;
        this.QuietZone.Top = margin;
        this.QuietZone.Right = margin;
        this.QuietZone.Bottom = margin;
    }
    public C1.BarCode.DataMatrixEcc200SymbolSize SymbolSize2 = C1.BarCode.DataMatrixEcc200SymbolSize.SquareAuto;
    public C1.BarCode.DataMatrixEcc000_140SymbolSize LegacySymbolSize = C1.BarCode.DataMatrixEcc000_140SymbolSize.Auto;
    public C1.BarCode.DataMatrixEcc200EncodingMode EncodingMode = C1.BarCode.DataMatrixEcc200EncodingMode.Auto;
    public C1.BarCode.DataMatrixEccMode EccMode = C1.BarCode.DataMatrixEccMode.ECC200;
    protected DataMatrixBarCode() {
    }
}
