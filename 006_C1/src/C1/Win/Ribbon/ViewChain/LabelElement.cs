using C1.Framework;

/// <summary>
/// A line of text in a ribbon element (a caption, a tab's title). A label made for an owner
/// element is drawn enabled or disabled with it.
/// </summary>
internal class LabelElement : TextElement
{
    private readonly Element _owner;

    internal LabelElement(Element owner)
    {
        _owner = owner;
    }

    public override bool IsEnabled
    {
        get { return _owner != null ? _owner.IsEnabled : base.IsEnabled; }
    }
}
