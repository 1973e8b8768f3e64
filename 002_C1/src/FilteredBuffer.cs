/*
 * Wraps another code buffer and forwards every call to it unchanged, except for two filters. Text
 * characters are dropped when the Text option flag is set, and symbol characters are dropped when
 * the Byte option flag is set.
 */
using System;
using System.Collections.Generic;

internal class FilteredBuffer : CodeBufferBase
{
    private readonly CodeBufferBase _buffer;
    private readonly BufferOptions _options;
    public FilteredBuffer(CodeBufferBase buffer, BufferOptions options)
    {
        // Only the wrapped buffer is required. An options value with neither flag set lets every
        // call through.
        if (buffer == null)
            throw new ArgumentNullException("buffer");

        _buffer = buffer;
        _options = options;
    }
    public bool AppendNumericElements(string input)
    {
        return _buffer.AppendNumericElements(input);
    }
    public bool AppendAlternatingElements(string input)
    {
        return _buffer.AppendAlternatingElements(input);
    }
    public void SetInverted(bool inverted)
    {
        _buffer.SetInverted(inverted);
    }
    public bool AppendBinaryBits(string input)
    {
        return _buffer.AppendBinaryBits(input);
    }
    public bool AppendBinaryElements(string input)
    {
        return _buffer.AppendBinaryElements(input);
    }
    public bool AppendDigitElements(string input)
    {
        return _buffer.AppendDigitElements(input);
    }
    public bool AppendWideElements(string input)
    {
        return _buffer.AppendWideElements(input);
    }
    public IEnumerable<PatternEncoder.PatternElement> Elements
    {
        get { return _buffer.Elements; }
    }
    public void AppendChar(char c)
    {
        // When the Text flag is present, the character never reaches the inner buffer.
        if ((_options & BufferOptions.Text) == 0)
            _buffer.AppendChar(c);
    }
    public void AppendSymbol(char c)
    {
        // The Byte flag blocks symbols the same way the Text flag blocks characters.
        if ((_options & BufferOptions.Byte) == 0)
            _buffer.AppendSymbol(c);
    }
}
