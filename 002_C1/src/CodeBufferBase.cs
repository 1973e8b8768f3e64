using System;
using System.Collections.Generic;

/// <summary>
/// Collects the bar and space elements of a symbol from pattern strings, and its human-readable
/// text and symbol characters.
/// </summary>
internal interface CodeBufferBase
{
    bool AppendNumericElements(string input);
    bool AppendAlternatingElements(string input);
    void SetInverted(bool inverted);
    bool AppendBinaryBits(string input);
    bool AppendBinaryElements(string input);
    bool AppendDigitElements(string input);
    bool AppendWideElements(string input);
    IEnumerable<PatternEncoder.PatternElement> Elements { get; }
    void AppendChar(char c);
    void AppendSymbol(char c);
}

/// <summary>
/// What a FilteredBuffer drops: text characters, symbol characters, or both.
/// </summary>
[Flags]
internal enum BufferOptions
{
    None = 0,
    Text = 1,
    Byte = 2,
}
