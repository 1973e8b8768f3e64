namespace C1.BarCode
{
    /// <summary>
    /// Receives the change notices of bar code options.
    /// </summary>
    public interface INotify
    {
        void ChangeValue(object value);
    }

    /// <summary>
    /// The bar code symbologies.
    /// </summary>
    public enum CodeType
    {
        None = 0,
        Code39x,
        Code_93,
        Code93x,
        Code_128_A,
        Code_128_B,
        Code_128_C,
        Code_128auto,
        Code25intlv,
        Code49,
        EAN_8,
        EAN_8_ADDON_2E_UP,
        EAN_8_ADDON_5E_UP,
        EAN128FNC1,
        UCCEAN128,
        UPC_A,
        UPC_A_ADDON_2E_UP,
        UPC_A_ADDON_5E_UP,
        UPC_E_ADDON_2E_UP,
        UPC_E_ADDON_5E_UP,
        MSI,
        PostNet,
        RM4SCC,
        RSS14,
        RSS14Truncated,
        RSS14Stacked,
        RSS14StackedOmnidirectional,
        RSSLimited,
        RSSExpanded,
        RSSExpandedStacked,
        Pdf417,
        MicroPDF417,
        QRCode,
        MicroQRCode,
        DataMatrix,
    }

    public enum BarCodeDirection
    {
        LeftToRight = 0,
        RightToLeft = 1,
        TopToBottom = 2,
        BottomToTop = 3,
    }

    public enum BarCodeCaptionPosition
    {
        None = 0,
        Above = 1,
        Below = 2,
    }

    public enum GS1CompositeType
    {
        None = 0,
        CCA = 1,
        CCB = 2,
    }

    public enum DataMatrixEccMode
    {
        ECC000 = 0,
        ECC050 = 1,
        ECC080 = 2,
        ECC100 = 3,
        ECC140 = 4,
        ECC200 = 5,
    }

    // The ECC 200 encoder indexes its cost table by the modes' values, ASCII 0 to Base256 5;
    // value chosen: Auto follows them as 6.
    public enum DataMatrixEcc200EncodingMode
    {
        ASCII = 0,
        C40 = 1,
        Text = 2,
        X12 = 3,
        EDIFACT = 4,
        Base256 = 5,
        Auto = 6,
    }

    // The ECC 200 encoder reads a value of 0 and up as an index into its size table and a negative
    // one as automatic, -2 searching the square sizes; values chosen: SquareAuto -2, RectangularAuto -1.
    public enum DataMatrixEcc200SymbolSize
    {
        SquareAuto = -2,
        RectangularAuto = -1,
    }

    public enum DataMatrixEcc000_140SymbolSize
    {
        Auto = 0,
    }

    public enum MicroPDF417SymbolVersion
    {
        ColumnPriorAuto = 0,
        RowPriorAuto = 1,
        Version1AC = 2,
    }

    public enum MicroPDF417SymbolCompactionMode
    {
        Auto = 0,
        Text = 1,
        Numeric = 2,
        ByteCompactionMode = 3,
    }

    public enum PDF417Type
    {
        Normal = 0,
        Simple = 1,
    }

    public enum QRCodeModel
    {
        Model1 = 0,
        Model2 = 1,
    }

    /// <summary>
    /// Error correction: L recovers about 7 % of the codewords, M 15 %, Q 25 %, H 30 %.
    /// </summary>
    public enum QRCodeErrorLevel
    {
        Low = 0,
        Medium = 1,
        Quality = 2,
        High = 3,
    }

    public enum QRCodeMask
    {
        Auto = -1,
        Mask000 = 0,
        Mask001 = 1,
        Mask010 = 2,
        Mask011 = 3,
        Mask100 = 4,
        Mask101 = 5,
        Mask110 = 6,
        Mask111 = 7,
    }

    public enum MicroQRVersion
    {
        Auto = 0,
        M1 = 1,
        M2 = 2,
        M3 = 3,
        M4 = 4,
    }

    public enum MicroQRCodeErrorLevel
    {
        None = 0,
        L = 1,
        M = 2,
        Q = 3,
    }

    public enum MicroQRCodeMask
    {
        Auto = -1,
        Mask00 = 0,
        Mask01 = 1,
        Mask10 = 2,
        Mask11 = 3,
    }

    public enum MaxiCodeMode
    {
        Mode2 = 2,
        Mode3 = 3,
        Mode4 = 4,
        Mode5 = 5,
        Mode6 = 6,
    }
}
