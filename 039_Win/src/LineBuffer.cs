/*
 * Holds lines joined by carriage returns and reads them back one at a time through ReadLine and
 * CurrentLine. The brushes' WriteValues and ReadValues use it as their text form.
 */
using System.Drawing.Drawing2D;
using System.Text;

internal class LineBuffer
{
    StringBuilder m_builder;
    string m_current;
    int m_index = -1;
    public LineBuffer()
    {
        m_builder = new StringBuilder();
    }
    public LineBuffer(string text)
    {
        m_builder = new StringBuilder(text);
    }
    public string GetText()
    {
        return m_builder.ToString();
    }
    /// <summary>
    /// A separator is added only once the buffer has text, so a leading null or empty line leaves
    /// nothing behind and the next line becomes the first. Elsewhere, null is written as an empty
    /// line.
    /// </summary>
    public void WriteLine(string line)
    {
        if (m_builder.Length > 0)
            m_builder.Append('\r');
        if (line != null)
            m_builder.Append(line);
    }
    /// <summary>
    /// Example: "a\rb" yields "a", then "b", then false with CurrentLine null. Empty text first
    /// yields one empty line.
    /// </summary>
    public bool ReadLine()
    {
        if (m_index >= m_builder.Length)
        {
            m_current = null;
            return false;
        }
        m_index += 1;
        int ind = m_index;
        while (m_index < m_builder.Length && m_builder[m_index] != '\r')
            m_index++;
        if (ind == m_index)
            m_current = string.Empty;
        else
            m_current = m_builder.ToString(ind, m_index - ind);
        return true;
    }
    public string CurrentLine
    {
        get { return m_current; }
    }
}
