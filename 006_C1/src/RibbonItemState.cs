/// <summary>
/// Holds one ribbon item's mutable view state: size, focus, hover, a lock flag, and text, tooltip
/// and description strings. Plain internal accessors expose each.
/// </summary>
internal class RibbonItemState
{
    #region Fields

    private int _size;
    private bool _isLocked;
    private bool _isHovered;
    private bool _isFocused;
    private string _text = string.Empty;
    private string _tooltip = string.Empty;
    private string _description = string.Empty;


    #endregion

    #region Ctor

    internal RibbonItemState()
    { }

    #endregion

    /// <summary>
    /// Clears the strings and the hover flag and reloads size and focus from item, which must not
    /// be null. The lock flag is cleared only when keepValue is false.
    /// </summary>
    internal void Reset(RibbonItemSource item, bool keepValue)
    {
        _description = string.Empty;
        _tooltip = string.Empty;
        _text = string.Empty;

        if (keepValue == false)
            _isLocked = false;

        _isHovered = false;

        _size = item.Size;
        _isFocused = item.IsFocused;
    }

    internal bool IsFocused
    {
        get { return _isFocused; }
        set { _isFocused = value; }
    }

    internal bool IsLocked
    {
        get { return _isLocked; }
        set { _isLocked = value; }
    }

    internal string Text
    {
        get { return _text; }
        set { _text = value; }
    }

    internal string Tooltip
    {
        get { return _tooltip; }
        set { _tooltip = value; }
    }

    internal string Description
    {
        get { return _description; }
        set { _description = value; }
    }

    internal int Size
    {
        get { return _size; }
        set { _size = value; }
    }

    internal bool IsHovered
    {
        get { return _isHovered; }
        set { _isHovered = value; }
    }
}
