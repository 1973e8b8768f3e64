// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): a small HTML text element.
// It understands the tags that labels use: <b>, <i>, <u>, <s>, <br>, <p>, <font color=...>, <a href=... target=...>;
// other tags are skipped, and the common entities are decoded.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace C1.Framework.Html
{
    /// <summary>Marks where a hyperlink starts (Start) or ends in the children of an <see cref="HtmlElement"/>.</summary>
    public class HyperlinkElement : Element
    {
        public HyperlinkElement(bool start, string hRef, string target)
        {
            Start = start;
            HRef = hRef;
            Target = target;
        }

        public bool Start { get; }
        public string HRef { get; }
        public string Target { get; }
    }

    /// <summary>Ends a line in an <see cref="HtmlElement"/>.</summary>
    public class LineBreakElement : Element
    {
    }

    /// <summary>Shows an HTML text as a flow of text runs that wraps at the element's width.</summary>
    public class HtmlElement : Element
    {
        private static readonly Regex Token = new Regex(@"<(/?)([a-zA-Z]+)([^>]*)>|([^<]+)", RegexOptions.Compiled);
        private static readonly Regex Attribute = new Regex(@"([a-zA-Z]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.Compiled);
        private string _html = string.Empty;
        private readonly bool _wordWrap;

        public HtmlElement(Style style, bool wordWrap) : base(style)
        {
            _wordWrap = wordWrap;
        }

        /// <summary>Whether an ampersand marks the mnemonic letter (underlined) instead of showing.</summary>
        public bool ShowHotKeys { get; set; }

        public string Html
        {
            get => _html;
            set
            {
                _html = value ?? string.Empty;
                Parse();
                SetDirty();
            }
        }

        /// <summary>The text without tags.</summary>
        public string Text
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (Element e in Children)
                    if (e is TextElement) sb.Append(((TextElement)e).Text);
                    else if (e is LineBreakElement) sb.Append('\n');
                return sb.ToString();
            }
            set => Html = System.Net.WebUtility.HtmlEncode(value ?? string.Empty);
        }

        private void Parse()
        {
            Children.Clear();
            FontStyle fs = FontStyle.Regular;
            Stack<Color> colors = new Stack<Color>();
            bool inLink = false;
            foreach (Match m in Token.Matches(_html))
            {
                if (m.Groups[4].Success)
                {
                    string text = System.Net.WebUtility.HtmlDecode(Regex.Replace(m.Groups[4].Value, @"\s+", " "));
                    if (text.Length == 0) continue;
                    Style s = new Style(Style);
                    if (fs != FontStyle.Regular) s.Font = new Font(Style.Font, Style.Font.Style | fs);
                    if (colors.Count > 0) s.ForeColor = colors.Peek();
                    else if (inLink) s.ForeColor = SystemColors.HotTrack;
                    s.WordWrap = false;
                    s.HotkeyPrefix = ShowHotKeys ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
                    TextElement te = new TextElement(s) { Text = text, HitTestable = inLink };
                    Children.Add(te);
                    continue;
                }
                bool close = m.Groups[1].Value == "/";
                string tag = m.Groups[2].Value.ToLowerInvariant();
                FontStyle bit = tag == "b" || tag == "strong" ? FontStyle.Bold : tag == "i" || tag == "em" ? FontStyle.Italic
                    : tag == "u" ? FontStyle.Underline : tag == "s" || tag == "strike" ? FontStyle.Strikeout : FontStyle.Regular;
                if (bit != FontStyle.Regular) { fs = close ? fs & ~bit : fs | bit; continue; }
                switch (tag)
                {
                    case "br":
                    case "p":
                        if (!close || tag == "p") Children.Add(new LineBreakElement());
                        break;
                    case "font":
                        if (close) { if (colors.Count > 0) colors.Pop(); }
                        else
                        {
                            string c = AttributeOf(m.Groups[3].Value, "color");
                            Color col = colors.Count > 0 ? colors.Peek() : Style.ForeColor;
                            if (c != null) try { col = ColorTranslator.FromHtml(c); } catch (Exception) { }
                            colors.Push(col);
                        }
                        break;
                    case "a":
                        inLink = !close;
                        Children.Add(close ? new HyperlinkElement(false, null, null)
                            : new HyperlinkElement(true, AttributeOf(m.Groups[3].Value, "href"), AttributeOf(m.Groups[3].Value, "target")));
                        break;
                }
            }
        }

        private static string AttributeOf(string attributes, string name)
        {
            foreach (Match a in Attribute.Matches(attributes))
                if (string.Equals(a.Groups[1].Value, name, StringComparison.OrdinalIgnoreCase))
                    return a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value;
            return null;
        }

        protected override void LayoutChildren(Graphics g)
        {
            foreach (Element c in Children) c.Layout(g);
            Size s = Flow(AutoWidth || !_wordWrap ? int.MaxValue : Style.DeflateWidth(Width));
            ApplyAutoSize(Style.Inflate(s));
        }

        protected internal override void AlignChildren(Graphics g) => Flow(AutoWidth || !_wordWrap ? int.MaxValue : Style.DeflateWidth(Width));

        /// <summary>Places the runs left to right; a line break or a run past the width starts a new line.</summary>
        private Size Flow(int limit)
        {
            Rectangle content = ContentBounds;
            int x = 0, y = 0, line = 0, maxW = 0;
            foreach (Element c in Children)
            {
                if (c is LineBreakElement || (x > 0 && x + c.Width > limit))
                {
                    if (line == 0) line = Measure(Style, null, " ", -1).Height;
                    y += line; x = 0; line = 0;
                    if (c is LineBreakElement) continue;
                }
                c.Location = new Point(content.X + x, content.Y + y);
                x += c.Width;
                line = Math.Max(line, c.Height);
                maxW = Math.Max(maxW, x);
            }
            return new Size(maxW, y + line);
        }
    }
}
