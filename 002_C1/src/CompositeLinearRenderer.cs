/// <summary>
/// GS1 DataBar Expanded (ISO/IEC 24724), the one-row form of RssExpandedStackedRenderer: all
/// characters and finders in a single row, no separator rows. Taken, by elimination, for the
/// composite-capable DataBar kinds that CompositeBarCodeGroup builds and no other class does
/// (Limited and Expanded); "linear" as against the stacked Expanded beside it.
/// </summary>
internal class CompositeLinearRenderer : RssExpandedStackedRenderer
{
    public CompositeLinearRenderer()
    {
        RowCount = 1;
    }
}
