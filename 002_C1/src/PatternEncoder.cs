/*
 * Builds a list of pattern elements from short digit strings. Each Append method accepts only its
 * own character range and returns false, adding nothing, if any character falls outside it. Bar
 * elements hold an index into a width table that the caller supplies later, plus bar/space and
 * inverted flags. Alternating appends flip between bar and space on each character and carry that
 * parity into the next call. Text characters wait in a builder and become a TextElement only when
 * inversion switches on or FlushPendingText is called. Each element measures its own width against
 * the supplied widths, and text and gaps measure zero.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

internal sealed class PatternEncoder : CodeBufferBase
{
    private readonly IList<PatternElement> _elements = new List<PatternElement>();
    private readonly StringBuilder _textBuilder = new StringBuilder();
    private bool _inverted;
    private bool _leftEven = true;
    private bool _rightEven = true;

    public bool AppendNumericElements(string input)
    {
        // Empty input passes this check, adds nothing and still returns true.
        if (!input.All(c => c >= '0' && c <= '8'))
            return false;
        // Digits 0-3 and 4-7 map to the same width indexes 0-3, and digits 4 and above are bars.
        // So '2' is a space at index 2, '6' is a bar at index 2, and '8' is a bar at index 4.
        int[] widths = new int[] { 0, 1, 2, 3, 0, 1, 2, 3, 4 };
        this.Add(from c in input
                 select new BarElement(widths[c - '0'], c >= '4', _inverted));
        return true;
    }
    private void Add(System.Collections.IEnumerable items)
    {
        foreach (PatternElement p in items)
            _elements.Add(p);
    }
    public bool AppendAlternatingElements(string input)
    {
        if (!input.All(c => c >= '1' && c <= '4'))
            return false;
        // Parity continues from the previous call. If '132' starts as a bar, it ends after three
        // flips with the next call starting on a space.
        bool left = _leftEven;
        foreach (char c in input)
        {
            // Digit '1' becomes width index 0, so '4' becomes index 3.
            BarElement element = new BarElement(c - '1', left, _inverted);
            _elements.Add(element);
            left = !left;
        }
        _leftEven = left;
        return true;
    }
    public void SetInverted(bool inverted)
    {
        // Repeating the current state adds nothing. Switching on flushes pending text first, while
        // switching off appends a GapElement and leaves any buffered text in place.
        if (_inverted == inverted)
            return;
        _inverted = inverted;
        if (inverted)
        {
            FlushText();
            return;
        }
        _elements.Add(new GapElement());
    }
    public void ResetBarState()
    {
        // Only the 1-4 parity restarts. The separate parity used by AppendWideElements keeps its
        // value.
        _leftEven = true;
    }
    private void FlushText()
    {
        if (_textBuilder.Length > 0)
        {
            _elements.Add(new TextElement(_textBuilder.ToString()));
            _textBuilder.Remove(0, _textBuilder.Length);
        }
    }
    public bool AppendBinaryBits(string input)
    {
        // A trailing '*' is removed before validation and marks the final bit as the short last
        // one; a '*' anywhere else fails validation. For example, '101*' adds three bits, and the
        // third measures only widths[0]. A lone '*' adds nothing and returns true.
        bool lastOne = input.EndsWith("*");
        int size = input.Length;
        if (lastOne)
        {
            input = input.Substring(0, size - 1);
        }
        if (!input.All(c => c == '0' || c == '1'))
            return false;
        for (int i = 0; i < input.Length; i++)
        {
            bool shortest = (i == input.Length - 1);
            _elements.Add(new BitElement(input[i] == '1', lastOne && shortest));
        }
        return true;
    }
    public bool AppendBinaryElements(string input)
    {
        if (!input.All(c => c == '0' || c == '1'))
            return false;
        this.Add(from c in input
                 select new BarElement(1, c == '1', _inverted));
        return true;
    }
    public bool AppendDigitElements(string input)
    {
        // The '*' handling matches AppendBinaryBits, and each digit 0-3 becomes the element's
        // Index.
        bool lastOne = input.EndsWith("*");
        int size = input.Length;
        if (lastOne)
        {
            input = input.Substring(0, size - 1);
        }
        if (!input.All(c => c >= '0' && c <= '3'))
            return false;
        for (int i = 0; i < input.Length; i++)
        {
            bool shortest = (i == input.Length - 1);
            _elements.Add(new ScaledElement(input[i] - '0', lastOne && shortest));
        }
        return true;
    }

    public bool AppendWideElements(string input)
    {
        if (!input.All(c => c >= '1' && c <= '5'))
            return false;
        // This uses its own parity field, so calls here and to AppendAlternatingElements never
        // shift each other's starting side.
        bool left = _rightEven;
        foreach (char c in input)
        {
            BarElement element = new BarElement(c - '1', left, _inverted, 5);
            _elements.Add(element);
            left = !left;
        }
        _rightEven = left;
        return true;
    }

    public IEnumerable<PatternElement> Elements
    {
        get
        {
            // The query is deferred over the live list, so elements appended after this property
            // is read still appear when the result is enumerated.
            return from p in _elements
                   where true
                   select p;
        }
    }
    public void AppendChar(char c)
    {
        // Characters accumulate until FlushText turns them into a single TextElement. AppendSymbol
        // takes the same path, so symbols and text end up mixed in the same element.
        _textBuilder.Append(c);
    }
    public void AppendSymbol(char c)
    {
        AppendChar(c);
    }
    public void FlushPendingText()
    {
        FlushText();
    }

    public abstract class PatternElement
    {
        protected PatternElement()
        { }

        /// <summary>
        /// Each subclass picks the entries it reads from the caller's widths table. BarElement can
        /// use index 4 (numeric '8' or wide '5'), so the table needs at least five entries.
        /// </summary>
        public abstract float Measure(float[] widths);
    }

    public class BarElement : PatternElement
    {
        private readonly int _index;
        private bool _isBar;
        private bool _isInverted;
        private const int DefaultModules = 4;

        public bool IsBar
        {
            get { return _isBar; }
            private set { _isBar = value; }
        }
        public bool IsInverted
        {
            get { return _isInverted; }
            private set { _isInverted = value; }
        }

        public BarElement(int index, bool isBar, bool isInverted)
            : this(index, isBar, isInverted, DefaultModules)
        { }
        public BarElement(int index, bool isBar, bool isInverted, int modules)
        {
            _index = index;
            IsBar = isBar;
            IsInverted = isInverted;
        }
        public override float Measure(float[] widths)
        {
            return widths[_index];
        }
        public void MarkAsBar()
        {
            IsBar = true;
        }
    }

    public class BitElement : PatternElement
    {
        private bool _bit;
        private bool _isLast;

        public bool Bit
        {
            get { return _bit; }
            private set { _bit = value; }
        }

        public BitElement(bool bit)
            : this(bit, false)
        { }

        public BitElement(bool bit, bool isLast)
        {
            this.Bit = bit;
            this._isLast = isLast;
        }

        public override float Measure(float[] widths)
        {
            // A bit that is not last spans both the first and second widths, while the last bit
            // gets only the first.
            if (!this._isLast) return widths[0] + widths[1];
            return widths[0];
        }
    }

    public class ScaledElement : PatternElement
    {
        private bool _isLast;
        private int _index;
        public int Index
        {
            get { return _index; }
            private set { _index = value; }
        }

        public ScaledElement(int index)
            : this(index, false)
        { }
        public ScaledElement(int index, bool isLast)
        {
            this.Index = index;
            this._isLast = isLast;
        }

        public override float Measure(float[] widths)
        {
            // The index does not affect width. Every scaled element is twice widths[0], or once
            // when last, so widths[0]=1.5 gives 3 or 1.5.
            if (!this._isLast) return 2 * widths[0];
            return widths[0];
        }
    }

    public class TextElement : PatternElement
    {
        private string _text;
        public string Text
        {
            get { return _text; }
            private set { _text = value; }
        }
        public TextElement(string text)
        {
            this.Text = text;
        }

        public override float Measure(float[] widths)
        {
            // Text occupies no horizontal space in the measured pattern.
            return 0;
        }
    }

    public class GapElement : PatternElement
    {
        public override float Measure(float[] widths)
        {
            return 0;
        }
    }
}
