/// <summary>
/// Base of the bar code objects that hold a text and options and build a renderer for them.
/// </summary>
internal abstract class BarCodeComponent
{
}
