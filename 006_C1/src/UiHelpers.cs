/*
 * Static UI helpers for the ribbon code. The static constructor runs once: it reads the OS version
 * through RtlGetVersion, falling back to Environment.OSVersion, and fills the key-name tables. The
 * version properties and the shortcut text conversions read those fields. Keyboard shortcuts
 * convert between Keys values and text such as Ctrl+Shift+F5 through KeysToString and
 * StringToKeys, both driven by _KeyNames and _KeyCodes. Other helpers stretch images as nine-slice
 * grids, cut frames out of image strips, split labels into two balanced lines, strip or escape '&'
 * accelerators, and wrap Win32 window queries, argument exceptions and colour brightness tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using C1.Util.Win;
using C1.Framework;
using C1.Win.C1SuperTooltip;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;
using System.Drawing.Imaging;

/// <summary>
/// The only state is held in static fields that the static constructor fills, so no member needs
/// any setup call first.
/// </summary>
internal static class UiHelpers
{
    #region internal static properties

    /// <summary>
    /// Compares fields of OSVersion, and any major version above 5 qualifies whatever its minor
    /// number.
    /// </summary>
    internal static bool IsWinXPOrLater
    {
        get
        {
            return (OSVersion.Major > 5 ||
                OSVersion.Major == 5 && OSVersion.Minor >= 1 &&
                OSVersion.MajorRevision >= 1);
        }
    }

    internal static bool IsVistaOrLater
    {
        get
        {
            return (OSVersion.Major >= 6);
        }
    }

    /// <summary>
    /// For example, 6.1 and 10.0 qualify and 6.0 does not.
    /// </summary>
    internal static bool IsWin7OrLater
    {
        get
        {
            return ((OSVersion.Major > 6) || (OSVersion.Major == 6 && OSVersion.Minor >= 1));
        }
    }

    /// <summary>
    /// 6.2 and later qualify, and 6.1 does not.
    /// </summary>
    internal static bool IsWin8OrLater
    {
        get
        {
            return ((OSVersion.Major > 6) || (OSVersion.Major == 6 && OSVersion.Minor >= 2));
        }
    }

    /// <summary>
    /// Needs major 10 with a build of at least 17134, or any 10.x with a minor above 0, or a major
    /// above 10. For example, 10.0.16299 gives false and 10.0.19041 gives true.
    /// </summary>
    internal static bool IsWin10Rs4OrLater
    {
        get
        {
            return ((OSVersion.Major == 10 && (OSVersion.Build >= 17134 || OSVersion.Minor > 0)) || (OSVersion.Major > 10));
        }
    }

    /// <summary>
    /// Same shape with a lower build threshold, so 10.0.15063 passes here but fails
    /// IsWin10Rs4OrLater.
    /// </summary>
    internal static bool IsWin10Rs1OrLater
    {
        get
        {
            return ((OSVersion.Major == 10 && (OSVersion.Build >= 14393 || OSVersion.Minor > 0)) || (OSVersion.Major > 10));
        }
    }

    #endregion

    #region internal static methods

    /// <summary>
    /// Uses the shared Color TypeConverter with the invariant culture, so the text does not depend
    /// on the thread culture and can be read back by StringToColor.
    /// </summary>
    internal static string ColorToString(Color value)
    {
        return _TextColorConverter.ConvertToString(null, CultureInfo.InvariantCulture, value);
    }

    /// <summary>
    /// Parses with the invariant culture as well, so text from ColorToString round-trips whatever
    /// the current culture is.
    /// </summary>
    internal static Color StringToColor(string value)
    {
        return (Color)_TextColorConverter.ConvertFromString(null, CultureInfo.InvariantCulture, value);
    }

    /// <summary>
    /// Font counterpart of ColorToString, built on the shared Font converter and the invariant
    /// culture.
    /// </summary>
    internal static string FontToString(Font value)
    {
        return _TextFontConverter.ConvertToString(null, CultureInfo.InvariantCulture, value);
    }

    internal static Font StringToFont(string value)
    {
        return (Font)_TextFontConverter.ConvertFromString(null, CultureInfo.InvariantCulture, value);
    }

    /// <summary>
    /// Adds the key to both the lookup table and the ordered name list. The list order decides the
    /// order in which KeysToString writes modifiers and which name matches first.
    /// </summary>
    private static void _AddKey(string name, Keys code)
    {
        _KeyCodes[name] = code;
        _KeyNames.Add(name);
    }
    static UiHelpers()
    {
        _Rtl = "!%),.:;>?]}¢¨°·ˇˉ―‖’”„‟†‡›∶、。〃〆〈《「『〕〗〞︵︹︽︿﹃﹘﹚﹜！＂％＇），．：；？］｀｜｝～·–— ’”•‥„‧╴ 、。〆〈《「『〕〞︰︱︲︳︵︷︹︻︽︿﹁﹃﹏﹐﹑﹒\uFE53﹔﹕﹖﹘﹚﹜！），．：；？］｜｝､｝〕〉》」』】〙〗〟’”｠»ヽヾーァィゥェォッャュョヮヵヶぁぃぅぇぉっゃゅょゎゕゖㇰㇱㇲㇳㇴㇵㇶㇷㇸㇹㇺㇻㇼㇽㇾㇿ々〻‐゠–〜 ?!‼⁇⁈⁉・、。°’”℃〆〈《「『〕！％），．：；？］｝";
        _Ltr = "";

        // RtlGetVersion fills the struct, and a return value of 0 is taken as success. Only then
        // are its major, minor and build numbers used, with the revision fixed at 0.
        C1.Util.Win.Win32.OSVERSIONINFOEX info = new C1.Util.Win.Win32.OSVERSIONINFOEX();
        info.dwOSVersionInfoSize = 276;
        if (C1.Util.Win.Win32.RtlGetVersion(ref info) == 0)
        {
            OSVersion = new Version((int)info.dwMajorVersion, (int)info.dwMinorVersion, (int)info.dwBuildNumber, 0);
        }
        else
        {
            // Fallback used when RtlGetVersion reports a nonzero status.
            OSVersion = Environment.OSVersion.Version;
        }

        // The converters are fetched once here and reused by the four string conversion helpers.
        _TextColorConverter = TypeDescriptor.GetConverter(typeof(Color));
        _TextFontConverter = TypeDescriptor.GetConverter(typeof(Font));
        _KeyCodes = new Hashtable(34);
        _KeyNames = new List<string>(34);
        // Order matters: Ctrl, Alt and Shift are added in that order, so KeysToString writes
        // modifiers as Ctrl+Alt+Shift. Digits get plain names, so Keys.D5 prints as 5 rather than
        // D5.
        _AddKey("Enter", Keys.Return);
        _AddKey("F12", Keys.F12);
        _AddKey("F11", Keys.F11);
        _AddKey("F10", Keys.F10);
        _AddKey("End", Keys.End);
        _AddKey("Ctrl", Keys.Control);
        _AddKey("F8", Keys.F8);
        _AddKey("F9", Keys.F9);
        _AddKey("Alt", Keys.Alt);
        _AddKey("F4", Keys.F4);
        _AddKey("F5", Keys.F5);
        _AddKey("F6", Keys.F6);
        _AddKey("F7", Keys.F7);
        _AddKey("F1", Keys.F1);
        _AddKey("F2", Keys.F2);
        _AddKey("F3", Keys.F3);
        _AddKey("PgDn", Keys.Next);
        _AddKey("Ins", Keys.Insert);
        _AddKey("Home", Keys.Home);
        _AddKey("Del", Keys.Delete);
        _AddKey("Shift", Keys.Shift);
        _AddKey("PgUp", Keys.Prior);
        _AddKey("Back", Keys.Back);
        _AddKey("0", Keys.D0);
        _AddKey("1", Keys.D1);
        _AddKey("2", Keys.D2);
        _AddKey("3", Keys.D3);
        _AddKey("4", Keys.D4);
        _AddKey("5", Keys.D5);
        _AddKey("6", Keys.D6);
        _AddKey("7", Keys.D7);
        _AddKey("8", Keys.D8);
        _AddKey("9", Keys.D9);
    }
    /// <summary>
    /// Major, minor and build of the running OS, read by the version properties above.
    /// </summary>
    private static readonly Version OSVersion;
    private static readonly TypeConverter _TextFontConverter;

    private static readonly TypeConverter _TextColorConverter;

    /// <summary>
    /// Ordered key names that fix the iteration order in KeysToString.
    /// </summary>
    private static readonly List<string> _KeyNames;
    /// <summary>
    /// Maps a key name to its boxed Keys value. A missing name returns null, which StringToKeys
    /// treats as a miss.
    /// </summary>
    private static readonly IDictionary _KeyCodes;
    /// <summary>
    /// Characters that may not begin the second half of a split label; BreakBefore checks the
    /// following character against this set.
    /// </summary>
    private static string _Rtl;
    /// <summary>
    /// Characters that may not end the first half. It is empty, so BreakBefore in effect checks
    /// only _Rtl.
    /// </summary>
    private static string _Ltr;

    /// <summary>
    /// First writes every modifier found in the key, in _KeyNames order and joined by '+', then one
    /// more '+', then the key code. The key code takes its short table name (Enter, PgDn, 5) when
    /// one matches exactly, otherwise its Keys enum name if defined. For example, Keys.Control |
    /// Keys.A gives Ctrl+A.
    /// </summary>
    internal static string KeysToString(Keys key)
    {
        StringBuilder sb = new StringBuilder(32);
        // Keeps only the modifier bits, so the first loop can match only Ctrl, Alt and Shift; the
        // other table entries carry no modifier bits.
        Keys separators = key & Keys.Modifiers;
        // Despite its name, this turns true once at least one name has been written, and it
        // decides whether a '+' separator is needed.
        bool first = false;
        List<string> keyNames = _KeyNames;
        for (int i = 0; i < keyNames.Count; i++)
        {
            string name = keyNames[i];
            if (((Keys)_KeyCodes[name] & separators) != Keys.None)
            {
                if (first)
                {
                    sb.Append('+');
                }
                sb.Append(name);
                first = true;
            }
        }
        if (first)
        {
            sb.Append('+');
        }
        // The key itself, with the modifier bits masked off.
        Keys keyCode = key & Keys.KeyCode;
        bool done = false;
        for (int i = 0; i < keyNames.Count; i++)
        {
            string name = keyNames[i];
            if (((Keys)_KeyCodes[name]).Equals(keyCode))
            {
                sb.Append(name);
                done = true;
                break;
            }
        }
        // Enum.IsDefined rejects values that are not a single named Keys member, and such codes
        // add nothing to the text.
        if (!done && Enum.IsDefined(typeof(Keys), (int)keyCode))
        {
            sb.Append(keyCode.ToString());
        }
        return sb.ToString();
    }

    /// <summary>
    /// Each '+'-separated part is trimmed, looked up in the short-name table, or else parsed as a
    /// Keys member name, and the results are OR'ed together. For example, "Ctrl + Shift + F5" gives
    /// Control | Shift | F5. Empty text returns Keys.None.
    /// </summary>
    internal static Keys StringToKeys(string value)
    {
        if (value.Length == 0)
        {
            return Keys.None;
        }
        string[] strings = value.Split(new char[] { '+' });
        Keys key = Keys.None;
        bool hasKeyCode = false;
        for (int i = 0; i < strings.Length; i++)
        {
            string name = strings[i].Trim();
            // The Hashtable lookup is case-sensitive, and so is the Enum.Parse fallback, which
            // throws for a name that is not a Keys member.
            object code = _KeyCodes[name];
            if (code == null)
            {
                code = Enum.Parse(typeof(Keys), name);
            }
            if (code == null)
            {
                throw new FormatException("Key name is not valid.");
            }
            Keys current = (Keys)code;
            // A part carrying key-code bits counts as the main key. Only one is allowed, so "A+B"
            // throws a FormatException, while any number of modifiers is accepted.
            if ((current & Keys.KeyCode) != Keys.None)
            {
                if (hasKeyCode)
                {
                    throw new FormatException("Key combination is not valid.");
                }
                hasKeyCode = true;
            }
            key |= current;
        }
        return key;
    }

    /// <summary>
    /// Keeps the RGB values and forces alpha to 255. For example, (128, 255, 0, 0) becomes (255,
    /// 255, 0, 0); already opaque colours come back unchanged.
    /// </summary>
    internal static Color EnsureOpaque(Color value)
    {
        if (value.A < 255)
        {
            value = Color.FromArgb(255, value);
        }
        return value;
    }

    /// <summary>
    /// Adds the current time of day, cut to whole seconds, to the earliest date the current
    /// culture's calendar supports. For example, 14:05:09.734 yields that minimum date at 14:05:09.
    /// </summary>
    internal static DateTime MinSupportedNow
    {
        get
        {
            TimeSpan span = DateTime.Now.TimeOfDay;
            span = new TimeSpan(span.Hours, span.Minutes, span.Seconds);
            return MinSupportedDateTime().Add(span);
        }
    }

    internal static DateTime MinSupportedDateTime()
    {
        return CultureInfo.CurrentCulture.Calendar.MinSupportedDateTime;
    }

    /// <summary>
    /// Returns true as soon as any property not marked Hidden for designer serialization reports
    /// ShouldSerializeValue. An object with no such property gives false.
    /// </summary>
    internal static bool HasSerializedValues(object value)
    {
        PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value);
        foreach (PropertyDescriptor property in properties)
        {
            if (property.SerializationVisibility != DesignerSerializationVisibility.Hidden &&
                property.ShouldSerializeValue(value))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stretches an image into the target rectangle as a nine-slice grid: corners are copied
    /// unscaled, edges stretch along one axis, and the centre stretches both ways. When only one
    /// dimension differs it hands off to a one-axis helper, and when both match the image is drawn
    /// at its own size.
    /// </summary>
    internal static void DrawImageGrid(Graphics g, Image image,
        int x, int y, int width, int height)
    {
        int w = image.Width;
        int h = image.Height;

        if (h == height)
        {
            if (w != width)
            {
                DrawImageHorizontalSlices(g, image, x, y, width, height);
            }
            else
            {
                g.DrawImage(image, x, y);
            }
        }
        else if (w == width)
        {
            DrawImageVerticalSlices(g, image, x, y, width, height);
        }
        else
        {
            // Border thickness is a third of the smaller of source and target, so opposite borders
            // never overlap. For example, a 30x30 image drawn into 100x40 gives dX = min(10, 33) =
            // 10 and dY = min(10, 13) = 10, and the 10x10 source centre is stretched to 80x20.
            int dX = Math.Min(w / 3, width / 3);
            int dY = Math.Min(h / 3, height / 3);
            int dw = dX + dX;
            int dh = dY + dY;

            Rectangle r = new Rectangle(
                x + dX, y + dY, width - dw, height - dh);

            // The centre is drawn first. r is then reused and changed for each border piece, so
            // every assignment depends on the values left by the previous draw.
            g.DrawImage(image, r, dX, dY, w - dw, h - dh,
                GraphicsUnit.Pixel);

            // Drawing order below: left edge, right edge, top edge, bottom edge, then the
            // bottom-left, bottom-right, top-right and top-left corners.
            if (dX > 0 && dY > 0)
            {
                r.X = x;
                r.Width = dX;
                g.DrawImage(image, r, 0, dY, dX, h - dh, GraphicsUnit.Pixel);
                r.X = x + width - dX;
                g.DrawImage(image, r, w - dX, dY, dX, h - dh, GraphicsUnit.Pixel);
                r.X = x + dX;
                r.Width = width - dw;
                r.Y = y;
                r.Height = dY;
                g.DrawImage(image, r, dX, 0, w - dw, dY, GraphicsUnit.Pixel);
                r.Y = y + height - dY;
                g.DrawImage(image, r, dX, h - dY, w - dw, dY, GraphicsUnit.Pixel);
                r.X = x;
                r.Width = dX;
                g.DrawImage(image, r, 0, h - dY, dX, dY, GraphicsUnit.Pixel);
                r.X = x + width - dX;
                g.DrawImage(image, r, w - dX, h - dY, dX, dY, GraphicsUnit.Pixel);
                r.Y = y;
                g.DrawImage(image, r, w - dX, 0, dX, dY, GraphicsUnit.Pixel);
                r.X = x;
                g.DrawImage(image, r, 0, 0, dX, dY, GraphicsUnit.Pixel);
            }
            else if (dX > 0)
            {
                r.X = x;
                r.Width = dX;
                g.DrawImage(image, r, 0, 0, dX, h, GraphicsUnit.Pixel);
                r.X = x + width - dX;
                g.DrawImage(image, r, w - dX, 0, dX, h, GraphicsUnit.Pixel);
            }
            else if (dY > 0)
            {
                r.Y = y;
                r.Height = dY;
                g.DrawImage(image, r, 0, 0, w, dY, GraphicsUnit.Pixel);
                r.Y = y + height - dY;
                g.DrawImage(image, r, 0, h - dY, w, dY, GraphicsUnit.Pixel);
            }
        }
    }

    /// <summary>
    /// One-axis version for images whose height already matches. The middle stretches horizontally,
    /// and the left and right parts, dX wide by the same rule as DrawImageGrid, are copied at their
    /// own width.
    /// </summary>
    internal static void DrawImageHorizontalSlices(Graphics g, Image image,
        int x, int y, int width, int height)
    {
        int w = image.Width;
        int h = image.Height;

        int dX = Math.Min(w / 3, width / 3);

        Rectangle r = new Rectangle(
            x + dX, y, width - dX - dX, height);

        g.DrawImage(image, r, dX, 0, w - dX - dX, h, GraphicsUnit.Pixel);

        if (dX > 0)
        {
            r.X = x;
            r.Width = dX;
            g.DrawImage(image, r, 0, 0, dX, h, GraphicsUnit.Pixel);
            r.X = x + width - dX;
            g.DrawImage(image, r, w - dX, 0, dX, h, GraphicsUnit.Pixel);
        }
    }

    /// <summary>
    /// Vertical counterpart of DrawImageHorizontalSlices: the middle stretches vertically, and the
    /// top and bottom dY rows keep their size.
    /// </summary>
    internal static void DrawImageVerticalSlices(Graphics g, Image image,
        int x, int y, int width, int height)
    {
        int w = image.Width;
        int h = image.Height;

        int dY = Math.Min(h / 3, height / 3);

        Rectangle r = new Rectangle(
            x, y + dY, width, height - dY - dY);

        g.DrawImage(image, r, 0, dY, w, h - dY - dY, GraphicsUnit.Pixel);

        if (dY > 0)
        {
            r.Y = y;
            r.Height = dY;
            g.DrawImage(image, r, 0, 0, w, dY, GraphicsUnit.Pixel);
            r.Y = y + height - dY;
            g.DrawImage(image, r, 0, h - dY, w, dY, GraphicsUnit.Pixel);
        }
    }

    /// <summary>
    /// Cuts one frame out of a horizontal strip of maxImageIndex equal frames into a new 32bpp
    /// premultiplied-alpha bitmap that the caller owns. For example, a 64-pixel strip with 4 frames
    /// gives 16-pixel columns, and index 2 copies source x 32 to 47. Returns null when image is
    /// null or imageIndex is not below maxImageIndex.
    /// </summary>
    internal static Image ExtractImageColumn(Image image, int imageIndex, int maxImageIndex)
    {
        Bitmap result = null;
        if (image != null && imageIndex < maxImageIndex)
        {
            int h = image.Height;
            // Integer division: when the width is not a multiple of the count, the leftover pixels
            // at the right are never copied.
            int w = image.Width / maxImageIndex;
            result = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            Graphics graphics = Graphics.FromImage(result);

            graphics.DrawImage(
                image,
                new Rectangle(0, 0, w, h),
                imageIndex * w, 0, w, h,
                GraphicsUnit.Pixel);
            graphics.Dispose();
        }
        return result;
    }

    /// <summary>
    /// Same as ExtractImageColumn for a vertical strip: the height is divided by the count, and the
    /// frame starts at imageIndex * h.
    /// </summary>
    internal static Image ExtractImageRow(Image image, int imageIndex, int maxImageIndex)
    {
        Bitmap result = null;
        if (image != null && imageIndex < maxImageIndex)
        {
            int h = image.Height / maxImageIndex;
            int w = image.Width;
            result = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            Graphics graphics = Graphics.FromImage(result);

            graphics.DrawImage(
                image,
                new Rectangle(0, 0, w, h),
                0, imageIndex * h, w, h,
                GraphicsUnit.Pixel);
            graphics.Dispose();
        }
        return result;
    }

    /// <summary>
    /// Two-dimensional version: the image is a grid of maxImageIndexX by maxImageIndexY cells, and
    /// the cell at column imageIndexX, row imageIndexY is copied. Both indexes must be below their
    /// counts, or null is returned.
    /// </summary>
    internal static Image ExtractImageCell(Image image, int imageIndexX, int maxImageIndexX, int imageIndexY, int maxImageIndexY)
    {
        Bitmap result = null;
        if (image != null && imageIndexX < maxImageIndexX && imageIndexY < maxImageIndexY)
        {
            int w = image.Width / maxImageIndexX;
            int h = image.Height / maxImageIndexY;
            result = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            Graphics graphics = Graphics.FromImage(result);

            graphics.DrawImage(
                image,
                new Rectangle(0, 0, w, h),
                imageIndexX * w, imageIndexY * h, w, h,
                GraphicsUnit.Pixel);
            graphics.Dispose();
        }
        return result;
    }


    /// <summary>
    /// Removes all whitespace, then adds a numeric suffix and raises it until no site name in the
    /// container matches case-insensitively. For example, "my button" with "mybutton" and
    /// "MyButton1" present yields "mybutton2". Null or all-whitespace names return null.
    /// </summary>
    internal static string MakeUniqueComponentName(IContainer container, string name)
    {
        if (name == null)
        {
            return null;
        }
        StringBuilder builder = new StringBuilder(name.Length);
        for (int i = 0; i < name.Length; i++)
        {
            char ch = name[i];
            if (!Char.IsWhiteSpace(ch))
            {
                builder.Append(ch);
            }
        }
        if (builder.Length == 0)
        {
            return null;
        }
        name = builder.ToString();
        string result = name;
        int suffix = 0;
        bool done;
        // Each match restarts the scan over all components, because the new candidate may collide
        // with a component already passed.
        do
        {
            done = false;
            foreach (object component in container.Components)
            {
                if (String.Compare(((IComponent)component).Site.Name, result, true) == 0)
                {
                    suffix++;
                    result = name + suffix.ToString();
                    done = true;
                    break;
                }
            }
        } while (done);
        return result;
    }

    /// <summary>
    /// Allows a break unless the current character is in _Ltr or the next one is in _Rtl, so listed
    /// characters stay attached to the text before them.
    /// </summary>
    private static bool BreakBefore(char currentChar, char nextChar)
    {
        // Formatting: http://www.unicode.org/unicode/reports/tr14/
        return _Ltr.IndexOf(currentChar) < 0 &&
            _Rtl.IndexOf(nextChar) < 0;
    }

    /// <summary>
    /// Tests whether the code point falls in one of five fixed ranges; SplitTextBalanced uses this
    /// to allow breaks inside text that has no spaces.
    /// </summary>
    private static bool IsLocalized(char c)
    {
        return c >= 0x1100 && c <= 0x11ff ||
            c >= 0x2e80 && c <= 0xd7ff ||
            c >= 0xF900 && c <= 0xfaff ||
            c >= 0xfe30 && c <= 0xfe4f ||
            c >= 0xFF00 && c <= 0xffef;
    }

    /// <summary>
    /// Splits a label into nameElem and altKeyElem at the break point that makes the wider of the
    /// two measured lines as narrow as possible. Breaks are allowed after a space or hyphen, and
    /// between characters where either one is in IsLocalized's ranges, the text has no spaces, and
    /// BreakBefore permits it. Without styles, or for text shorter than two characters, everything
    /// goes to nameElem.
    /// </summary>
    internal static void SplitTextBalanced(Graphics g, string value, TextElement nameElem, TextElement altKeyElem)
    {
        Style nameStyle = nameElem.Style;
        Style altKeyStyle = altKeyElem.Style;
        if (value == null)
        {
            value = String.Empty;
        }
        // Text with spaces is broken only at spaces and hyphens, because character-level breaks
        // are turned off for it.
        bool hasSpaces = value.IndexOf(' ') >= 0;
        if (nameStyle == null || altKeyStyle == null || value.Length < 2)
        {
            nameElem.Text = value;
            altKeyElem.Text = String.Empty;
            return;
        }
        int width = Int32.MaxValue;
        int index = -1;
        bool spacePartition = false;
        char currentChar = value[0];
        bool currentIsLocalized = !hasSpaces && IsLocalized(currentChar);
        for (int i = 1; i < value.Length; i++)
        {
            char nextChar = value[i];
            bool nextIsLocalized = !hasSpaces && IsLocalized(nextChar);
            bool split;
            switch (currentChar)
            {
                case ' ':
                case '-':
                    split = true;
                    break;
                default:
                    split = (currentIsLocalized || nextIsLocalized) &&
                        BreakBefore(currentChar, nextChar);
                    break;
            }
            if (split)
            {
                // The space at a split point is left off the first line, while a hyphen stays on
                // it. For example, "Paste Special" at i = 6 measures "Paste" against "Special".
                int currentWidth = Math.Max(nameElem.Measure(nameStyle, g,
                    value.Substring(0,
                    (currentChar == ' ') ? i - 1 : i)).Width,
                    altKeyElem.Measure(altKeyStyle, g,
                    value.Substring(i)).Width);
                // The strict comparison keeps the earliest of equally wide splits.
                if (currentWidth < width)
                {
                    spacePartition = (currentChar == ' ');
                    width = currentWidth;
                    index = i;
                }
            }
            currentChar = nextChar;
            currentIsLocalized = nextIsLocalized;
        }
        if (index >= 0)
        {
            nameElem.Text = value.Substring(0, spacePartition ? index - 1 : index);
            altKeyElem.Text = value.Substring(index);
        }
        else
        {
            // When no split is found, a trailing space is trimmed before the whole text goes to
            // the first line.
            if (currentChar == ' ')
            {
                value = value.Substring(0, value.Length - 1);
            }
            nameElem.Text = value;
            altKeyElem.Text = String.Empty;
        }
    }

    /// <summary>
    /// Drops every single '&amp;' and turns a doubled "&amp;&amp;" into one '&amp;', because after
    /// a removal the search resumes past the character that followed the '&amp;'. For example,
    /// "Save &amp;&amp; E&amp;xit" becomes "Save &amp; Exit". Null returns an empty string.
    /// </summary>
    internal static string RemoveAccelerators(string value)
    {
        if (value == null)
        {
            return String.Empty;
        }
        int start = 0;
        while (start < value.Length)
        {
            int idx = value.IndexOf('&', start);
            if (idx < 0)
            {
                break;
            }
            value = value.Substring(0, idx) + value.Substring(idx + 1);
            start = idx + 1;
        }
        return value;
    }

    /// <summary>
    /// Doubles every '&amp;'. start jumps past the inserted pair so the new '&amp;' is not doubled
    /// again; for example, "A&amp;B" becomes "A&amp;&amp;B". Null or empty input returns an empty
    /// string.
    /// </summary>
    internal static string EscapeAccelerators(string value)
    {
        if (value == null || value.Length == 0)
        {
            return String.Empty;
        }
        int start = 0;
        while (true)
        {
            int idx = value.IndexOf('&', start);
            if (idx < 0)
            {
                break;
            }
            value = value.Substring(0, idx) + "&&" + value.Substring(idx + 1);
            start = idx + 2;
        }
        return value;
    }

    /// <summary>
    /// Takes the window under the cursor and climbs its parent chain. Returns true when hwnd is
    /// that window or one of its ancestors, and false once the chain ends.
    /// </summary>
    internal static bool IsMouseOverWindow(IntPtr hwnd)
    {
        IntPtr h = Win32.WindowFromPoint(new Win32.POINT(Control.MousePosition));
        while (h != IntPtr.Zero && h != hwnd)
        {
            h = Win32.GetParent(h);
        }
        return h != IntPtr.Zero;
    }

    /// <summary>
    /// PreviousFocus is cleared whenever it was set, even when the control can no longer take
    /// focus. Returns true only when Focus was called.
    /// </summary>
    internal static bool RestorePreviousFocus(IRibbonControl parent)
    {
        Control prevFocus = parent.PreviousFocus;
        if (prevFocus != null)
        {
            parent.PreviousFocus = null;
            if (!prevFocus.IsDisposed && prevFocus.Visible && prevFocus.Enabled)
            {
                prevFocus.Focus();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Follows ActiveControl through nested container controls and returns the innermost active
    /// control, or the container itself when it has none.
    /// </summary>
    internal static Control GetDeepestActiveControl(ContainerControl cc)
    {
        Control ac = cc.ActiveControl;
        ContainerControl child = ac as ContainerControl;
        if (child != null)
        {
            return GetDeepestActiveControl(child);
        }
        return ac ?? cc;
    }

    /// <summary>
    /// Requires exactly the left button, so holding another button as well gives false, and a
    /// visible control. The bounds test also counts points at x == Width or y == Height.
    /// </summary>
    internal static bool IsLeftButtonOver(Control c)
    {
        bool result = false;
        if (Control.MouseButtons == MouseButtons.Left && c.Visible)
        {
            Point pt = c.PointToClient(Control.MousePosition);
            if (pt.X >= 0 && pt.Y >= 0 && pt.X <= c.Width && pt.Y <= c.Height)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Compares the owning process IDs of hWnd and of the foreground window, not thread IDs. Also
    /// returns true when there is no foreground window.
    /// </summary>
    internal static bool IsOwnedByForegroundThread(IntPtr hWnd)
    {
        bool result = true;
        int processID = 0;
        Win32.GetWindowThreadProcessId(hWnd, ref processID);
        IntPtr foregroundWindow = Win32.GetForegroundWindow();
        if (foregroundWindow != IntPtr.Zero)
        {
            int foregroundProcessID = 0;
            Win32.GetWindowThreadProcessId(foregroundWindow, ref foregroundProcessID);
            if (foregroundProcessID != processID)
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Before the handle exists only WindowState is available; afterwards the WS_MAXIMIZE bit of
    /// the style returned by GetWindowInfo decides.
    /// </summary>
    internal static bool IsMaximized(Form f)
    {
        if (!f.IsHandleCreated)
        {
            return (f.WindowState == FormWindowState.Maximized);
        }

        Win32.WINDOWINFO wnd = Win32.WINDOWINFO.CreateInitialized();
        Win32.GetWindowInfo(f.Handle, ref wnd);
        if ((wnd.dwStyle & (uint)WS.WS_MAXIMIZE) == (uint)WS.WS_MAXIMIZE)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same as IsMaximized, testing WS_MINIMIZE instead.
    /// </summary>
    internal static bool IsMinimized(Form f)
    {
        if (!f.IsHandleCreated)
        {
            return (f.WindowState == FormWindowState.Minimized);
        }
        Win32.WINDOWINFO wnd = Win32.WINDOWINFO.CreateInitialized();
        Win32.GetWindowInfo(f.Handle, ref wnd);
        if ((wnd.dwStyle & (uint)WS.WS_MINIMIZE) == (uint)WS.WS_MINIMIZE)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Walks the window chain with GetWindow, starting from the first visible form's handle, and
    /// collects forms from the array in the order their handles are met; forms without handles are
    /// skipped. SetWindowPos is then applied from the last collected to the first. Top-most forms
    /// get the -1 insert-after value and others get zero, and the flags leave position, size and
    /// activation unchanged. Nothing happens when no form is visible.
    /// </summary>
    internal static void RestoreFormZOrder(Form[] forms)
    {
        IntPtr pW = IntPtr.Zero;
        for (int i = 0; i < forms.Length; i++)
        {
            Form frm = forms[i];
            if (frm.Visible)
            {
                pW = frm.Handle;
                break;
            }
        }

        if (pW != IntPtr.Zero)
        {
            List<Form> orderForms = new List<Form>();
            pW = Win32.GetWindow(pW, 0);
            while (pW != IntPtr.Zero)
            {
                for (int i = 0; i < forms.Length; i++)
                {
                    Form frm = forms[i];
                    if (frm.IsHandleCreated)
                    {
                        if (frm.Handle == pW)
                        {
                            orderForms.Add(frm);
                            break;
                        }
                    }
                }

                pW = Win32.GetWindow(pW, 2);
            }

            for (int i = orderForms.Count - 1; i >= 0; i--)
            {
                Form frm = orderForms[i];
                Win32.SetWindowPos(
                    frm.Handle, 
                    frm.TopMost ? new IntPtr(-1) : IntPtr.Zero,
                    0, 0, 0, 0,
                    Win32.SWP_NOMOVE | Win32.SWP_NOACTIVATE | Win32.SWP_NOOWNERZORDER | Win32.SWP_NOSIZE);
            }
        }
    }

    /// <summary>
    /// Acts only on a tooltip in tracking mode: it hides the tooltip, then restores the look and
    /// focus of the control's form. A form that is already active skips the WM_NCACTIVATE message.
    /// </summary>
    internal static void HideTrackingTooltip(Control control, C1SuperTooltipBase sb)
    {
        if (sb != null && sb.TrackingMode)
        {
            sb.Hide();

            Form f = control.FindForm();
            if (f != null)
            {
                if (f != System.Windows.Forms.Form.ActiveForm)
                {
                    // draw the current form as active
                    Win32.SendMessage(f.Handle, (int)WM.WM_NCACTIVATE, (IntPtr)1, IntPtr.Zero);
                }

                if (f.CanFocus)
                {
                    // focus the current form
                    f.Focus();
                }

                if (f.AllowTransparency)
                {
                    // refresh the transparent form
                    f.Invalidate();
                }
            }
        }
    }
    #endregion

    #region internal static methods

    /// <summary>
    /// Always throws. The minimum, the parameter name and the maximum are passed to the resource
    /// format string in that order, and paramName is also set as ParamName.
    /// </summary>
    internal static void ThrowMustBeGreaterOrEqual(
        string paramName, int minInclusive, int maxInclusive)
    {
        throw new ArgumentException(String.Format(
            Strings.MiscStrings.MustBeGreaterOrEqual,
            minInclusive, paramName, maxInclusive), paramName);
    }

    /// <summary>
    /// Decimal overload with the same argument order.
    /// </summary>
    internal static void ThrowMustBeGreaterOrEqual(
        string paramName, decimal minInclusive, decimal maxInclusive)
    {
        throw new ArgumentException(String.Format(
            Strings.MiscStrings.MustBeGreaterOrEqual,
            minInclusive, paramName, maxInclusive), paramName);
    }

    /// <summary>
    /// Always throws, formatting the value, the parameter name and the maximum in that order.
    /// </summary>
    internal static void ThrowMustBeLessOrEqual(
        string paramName, int value, int maxInclusive)
    {
        throw new ArgumentException(String.Format(
            Strings.MiscStrings.MustBeLessOrEqual,
            value, paramName, maxInclusive), paramName);
    }

    internal static void ThrowMustBeLessOrEqual(
        string paramName, decimal value, decimal maxInclusive)
    {
        throw new ArgumentException(String.Format(
            Strings.MiscStrings.MustBeLessOrEqual,
            value, paramName, maxInclusive), paramName);
    }

    /// <summary>
    /// Always throws an ArgumentException whose message and ParamName use paramName.
    /// </summary>
    internal static void ThrowValueMustBePositive(string paramName)
    {
        throw new ArgumentException(String.Format(
            Strings.MiscStrings.ValueMustBePositive, paramName),
            paramName);
    }

    /// <summary>
    /// Weighted sum with weights of 299, 587 and 114 per thousand, computed in integer arithmetic
    /// and so truncated before conversion to double. White gives 255 and pure red gives 76.
    /// </summary>
    internal static double GetLuminance(Color color)
    {
        return (color.R * 299 + color.G * 587 + color.B * 114) / 1000;
    }

    /// <summary>
    /// Color.Empty counts as light. Otherwise the luminance must exceed 128, so mid-grey (128, 128,
    /// 128) counts as dark.
    /// </summary>
    internal static bool IsLightColor(Color color)
    {
        if (color.IsEmpty)
        {
            return true;
        }
        return GetLuminance(color) > 128;
    }
    #endregion
}
