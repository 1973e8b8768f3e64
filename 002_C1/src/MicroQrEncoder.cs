using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using C1.BarCode;

/// <summary>
/// The settings MicroQrEncoder.Encode reads from its hint table.
/// </summary>
internal enum EncodeHintType
{
    /// <summary>A MicroQRVersion; Auto picks the smallest symbol that holds the data.</summary>
    Version,
    /// <summary>A MicroQRCodeErrorLevel.</summary>
    ErrorCorrection,
    /// <summary>The web name of the encoding used for byte mode.</summary>
    CharacterSet,
    /// <summary>A MicroQRCodeMask; Auto picks the mask with the best edge score.</summary>
    Mask
}

/// <summary>
/// Encodes text as a Micro QR symbol (M1 to M4, ISO/IEC 18004): one numeric, alphanumeric or byte
/// segment, one Reed-Solomon block over the QR field, the Micro QR masks and format information.
/// </summary>
internal class MicroQrEncoder
{
    private const string Alphanumeric = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ $%*+-./:";

    // Indexed by symbol number (M1, M2-L, M2-M, M3-L, M3-M, M4-L, M4-M, M4-Q).
    private static readonly int[] SymbolVersion = { 1, 2, 2, 3, 3, 4, 4, 4 };
    private static readonly MicroQRCodeErrorLevel[] SymbolLevel =
    {
        MicroQRCodeErrorLevel.None, MicroQRCodeErrorLevel.L, MicroQRCodeErrorLevel.M, MicroQRCodeErrorLevel.L,
        MicroQRCodeErrorLevel.M, MicroQRCodeErrorLevel.L, MicroQRCodeErrorLevel.M, MicroQRCodeErrorLevel.Q
    };
    private static readonly int[] DataBitCapacity = { 20, 40, 32, 84, 68, 128, 112, 80 };
    private static readonly int[] EccCodewords = { 2, 5, 6, 6, 8, 8, 10, 14 };
    // Character count bits per mode (numeric, alphanumeric, byte) for M1 to M4; 0 where the mode is absent.
    private static readonly int[,] CountBits = { { 3, 0, 0 }, { 4, 3, 0 }, { 5, 4, 4 }, { 6, 5, 5 } };

    public QrMatrix Encode(string contents, Hashtable hints)
    {
        MicroQRVersion version = hints[EncodeHintType.Version] is MicroQRVersion ? (MicroQRVersion)hints[EncodeHintType.Version] : MicroQRVersion.Auto;
        MicroQRCodeErrorLevel level = hints[EncodeHintType.ErrorCorrection] is MicroQRCodeErrorLevel ? (MicroQRCodeErrorLevel)hints[EncodeHintType.ErrorCorrection] : MicroQRCodeErrorLevel.L;
        MicroQRCodeMask mask = hints[EncodeHintType.Mask] is MicroQRCodeMask ? (MicroQRCodeMask)hints[EncodeHintType.Mask] : MicroQRCodeMask.Auto;
        string charset = hints[EncodeHintType.CharacterSet] as string;

        int mode = ChooseMode(contents ?? string.Empty);
        byte[] bytes = mode == 2 ? Encoding.GetEncoding(charset ?? "iso-8859-1").GetBytes(contents) : Encoding.ASCII.GetBytes(contents ?? string.Empty);

        for (int symbol = 0; symbol < SymbolVersion.Length; symbol++)
        {
            int v = SymbolVersion[symbol];
            if (version != MicroQRVersion.Auto && (int)version != v)
            {
                continue;
            }
            // M1 has error detection only; elsewhere no level means the lowest.
            if (v == 1 ? level > MicroQRCodeErrorLevel.L : SymbolLevel[symbol] != (level == MicroQRCodeErrorLevel.None ? MicroQRCodeErrorLevel.L : level))
            {
                continue;
            }
            List<bool> bits = Segment(mode, v, contents, bytes);
            if (bits != null && bits.Count <= DataBitCapacity[symbol])
            {
                return Build(symbol, bits, mask);
            }
        }
        throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
    }

    private static int ChooseMode(string text)
    {
        bool numeric = true, alphanumeric = true;
        foreach (char c in text)
        {
            numeric &= c >= '0' && c <= '9';
            alphanumeric &= Alphanumeric.IndexOf(c) >= 0;
        }
        return numeric ? 0 : alphanumeric ? 1 : 2;
    }

    private static void Append(List<bool> bits, int value, int count)
    {
        for (int i = count - 1; i >= 0; i--)
        {
            bits.Add(((value >> i) & 1) != 0);
        }
    }

    /// <summary>
    /// Mode indicator, character count and data of the segment, or null when the version can't hold it.
    /// </summary>
    private static List<bool> Segment(int mode, int v, string text, byte[] bytes)
    {
        int countBits = CountBits[v - 1, mode];
        int count = mode == 2 ? bytes.Length : text.Length;
        if (countBits == 0 || count >= 1 << countBits)
        {
            return null;
        }
        var bits = new List<bool>();
        Append(bits, mode, v - 1);
        Append(bits, count, countBits);
        if (mode == 0)
        {
            for (int i = 0; i < text.Length; i += 3)
            {
                int n = Math.Min(3, text.Length - i);
                Append(bits, int.Parse(text.Substring(i, n)), n * 3 + 1);
            }
        }
        else if (mode == 1)
        {
            for (int i = 0; i < text.Length; i += 2)
            {
                if (i + 1 < text.Length)
                {
                    Append(bits, Alphanumeric.IndexOf(text[i]) * 45 + Alphanumeric.IndexOf(text[i + 1]), 11);
                }
                else
                {
                    Append(bits, Alphanumeric.IndexOf(text[i]), 6);
                }
            }
        }
        else
        {
            foreach (byte b in bytes)
            {
                Append(bits, b, 8);
            }
        }
        return bits;
    }

    private static QrMatrix Build(int symbol, List<bool> bits, MicroQRCodeMask mask)
    {
        int v = SymbolVersion[symbol];
        int capacity = DataBitCapacity[symbol];
        // Terminator, zeros to the codeword boundary, then the pad codewords; the 4-bit last
        // codeword of M1 and M3 is padded with zeros.
        int terminator = Math.Min(2 * v + 1, capacity - bits.Count);
        Append(bits, 0, terminator);
        while (bits.Count % 8 != 0 && bits.Count < capacity)
        {
            bits.Add(false);
        }
        for (int pad = 0; capacity - bits.Count >= 8; pad++)
        {
            Append(bits, pad % 2 == 0 ? 0xEC : 0x11, 8);
        }
        Append(bits, 0, capacity - bits.Count);

        int dataCount = (capacity + 7) / 8;
        int eccCount = EccCodewords[symbol];
        int[] codewords = new int[dataCount + eccCount];
        for (int i = 0; i < capacity; i++)
        {
            if (bits[i])
            {
                codewords[i / 8] |= 0x80 >> (i % 8);
            }
        }
        new ReedSolomonEncoder(GaloisField256.QRCodeField).Encode(codewords, eccCount);

        var stream = new List<bool>(bits);
        for (int i = dataCount; i < codewords.Length; i++)
        {
            Append(stream, codewords[i], 8);
        }

        int size = 9 + 2 * v;
        QrMatrix best = null;
        int bestScore = -1;
        for (int m = 0; m < 4; m++)
        {
            if (mask != MicroQRCodeMask.Auto && (int)mask != m)
            {
                continue;
            }
            QrMatrix matrix = Place(size, stream, m, symbol);
            int score = Score(matrix);
            if (score > bestScore)
            {
                best = matrix;
                bestScore = score;
            }
        }
        return best;
    }

    private static bool IsFunction(int x, int y)
    {
        return x <= 8 && y <= 8 || x == 0 || y == 0;
    }

    private static bool Masked(int m, int x, int y)
    {
        switch (m)
        {
            case 0:
                return y % 2 == 0;
            case 1:
                return (y / 2 + x / 3) % 2 == 0;
            case 2:
                return (x * y % 2 + x * y % 3) % 2 == 0;
            default:
                return ((x + y) % 2 + x * y % 3) % 2 == 0;
        }
    }

    private static QrMatrix Place(int size, List<bool> stream, int m, int symbol)
    {
        var matrix = new QrMatrix(size, size);
        // Finder with its separator, and the timing patterns along the top row and left column.
        for (int y = 0; y <= 7; y++)
        {
            for (int x = 0; x <= 7; x++)
            {
                int ring = Math.Max(Math.Abs(x - 3), Math.Abs(y - 3));
                matrix.SetIntValue(x, y, ring != 2 && ring != 4 ? 1 : 0);
            }
        }
        for (int i = 8; i < size; i++)
        {
            matrix.SetIntValue(i, 0, (i + 1) % 2);
            matrix.SetIntValue(0, i, (i + 1) % 2);
        }

        // Two-module columns from the bottom right, upwards and downwards in turn.
        int k = 0;
        bool upward = true;
        for (int right = size - 1; right >= 1; right -= 2, upward = !upward)
        {
            for (int n = 0; n < size; n++)
            {
                int y = upward ? size - 1 - n : n;
                for (int x = right; x > right - 2; x--)
                {
                    if (!IsFunction(x, y))
                    {
                        bool dark = k < stream.Count && stream[k];
                        k++;
                        matrix.SetIntValue(x, y, dark ^ Masked(m, x, y) ? 1 : 0);
                    }
                }
            }
        }

        // Format information: symbol number and mask, BCH (15,5), masked with 0x4445.
        int value = symbol << 2 | m;
        int rem = value;
        for (int i = 0; i < 10; i++)
        {
            rem = (rem << 1) ^ ((rem >> 9) * 0x537);
        }
        int format = (value << 10 | rem) ^ 0x4445;
        for (int i = 0; i < 8; i++)
        {
            matrix.SetIntValue(8, i + 1, (format >> i) & 1);
            matrix.SetIntValue(i + 1, 8, (format >> (14 - i)) & 1);
        }
        return matrix;
    }

    /// <summary>
    /// Dark modules on the right and bottom edges: the smaller count times 16 plus the larger.
    /// </summary>
    private static int Score(QrMatrix matrix)
    {
        int right = 0, bottom = 0, last = matrix.Width - 1;
        for (int i = 1; i <= last; i++)
        {
            right += matrix.GetValue(last, i);
            bottom += matrix.GetValue(i, last);
        }
        return Math.Min(right, bottom) * 16 + Math.Max(right, bottom);
    }
}
