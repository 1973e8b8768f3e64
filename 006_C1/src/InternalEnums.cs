/// <summary>
/// Six internal enums, each numbered from 0, name anchor positions, scroll modes, text and image
/// alignment, button states and item placement; their default values are Start, Auto, Left, Normal,
/// Leading and Automatic.
/// </summary>
internal enum AnchorMode
{
    Start = 0,
    Middle = 1,
    End2 = 2,
}

internal enum ScrollMode
{
    Auto = 0,
    Manual = 1,
    Disabled = 2,
}

internal enum TextAlignMode
{
    Left = 0,
    Center = 1,
    Right = 2,
}

internal enum ButtonState
{
    Normal = 0,
    Hover = 1,
    Pressed = 2,
    Disabled = 3,
}

internal enum ItemPlacement
{
    Leading = 0,
    Trailing = 1,
    Centered = 2,
}

internal enum ImageAlignMode
{
    Automatic = 0,
    Near = 1,
    Far = 2,
    Centered = 3,
}
