/*
 * Declares internal panel enums, an option flag set and an image options interface.
 */
using System;
using System.Drawing;
using C1.Win.BrataRel;

internal enum SizeMode
{
    Auto,
    Fixed,
    Fill,
}

internal enum PanelMode
{
    Default,
    Compact,
    Expanded,
}

/// <summary>
/// The twelve single-bit flags run from 1 to 2048 and combine with |; for example, Option1 |
/// Option3 = 5.
/// </summary>
[Flags]
internal enum InputPanelOptions
{
    None = 0,
    Option1 = 1,
    Option2 = 2,
    Option3 = 4,
    Option4 = 8,
    Option5 = 16,
    Option6 = 32,
    Option7 = 64,
    Option8 = 128,
    Option9 = 256,
    Option10 = 512,
    Option11 = 1024,
    Option12 = 2048,
}

internal interface IImageOptions
{
    Size ImageSize2 { get; }
    InputImageAlignment ImageAlignment2 { get; }
    InputImageScaling ImageScaling2 { get; }
}
