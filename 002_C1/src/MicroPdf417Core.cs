using System;
using System.Collections.Generic;
using System.Text;
using C1.BarCode;

/// <summary>
/// The MicroPDF417 encoder (ISO/IEC 24728). The codewords (text, numeric or byte compaction of the
/// text, or the raw bytes of a GS1 composite component after 920) are padded with 900 and given
/// Reed-Solomon checks over GF(929); each row is then its left row address pattern, the data
/// columns in the row's cluster (with the centre row address pattern after the first two of
/// three or four columns), the right row address pattern and a one-module stop bar.
/// </summary>
internal class BarcodeEncoder
{
	/// <summary>What the encoder takes: a the text by the compaction mode, Byte the raw bytes of RawData.</summary>
	public enum DataMode
	{
		a,
		Byte
	}

	/// <summary>
	/// The symbol sizes: columns, rows, error correction codewords and the first left, centre and
	/// right row address patterns, in order of columns then rows. These tables are the standard's,
	/// as the BWIPP library (bwip-js, MIT) holds them.
	/// </summary>
	private static readonly int[,] Sizes =
	{
		{ 1, 11, 7, 1, 0, 9 },
		{ 1, 14, 7, 8, 0, 8 },
		{ 1, 17, 7, 36, 0, 36 },
		{ 1, 20, 8, 19, 0, 19 },
		{ 1, 24, 8, 9, 0, 17 },
		{ 1, 28, 8, 25, 0, 33 },
		{ 2, 8, 8, 1, 0, 1 },
		{ 2, 11, 9, 1, 0, 9 },
		{ 2, 14, 9, 8, 0, 8 },
		{ 2, 17, 10, 36, 0, 36 },
		{ 2, 20, 11, 19, 0, 19 },
		{ 2, 23, 13, 9, 0, 17 },
		{ 2, 26, 15, 27, 0, 35 },
		{ 3, 6, 12, 1, 1, 1 },
		{ 3, 8, 14, 7, 7, 7 },
		{ 3, 10, 16, 15, 15, 15 },
		{ 3, 12, 18, 25, 25, 25 },
		{ 3, 15, 21, 37, 37, 37 },
		{ 3, 20, 26, 1, 17, 33 },
		{ 3, 26, 32, 1, 9, 17 },
		{ 3, 32, 38, 21, 29, 37 },
		{ 3, 38, 44, 15, 31, 47 },
		{ 3, 44, 50, 1, 25, 49 },
		{ 4, 4, 8, 47, 19, 43 },
		{ 4, 6, 12, 1, 1, 1 },
		{ 4, 8, 14, 7, 7, 7 },
		{ 4, 10, 16, 15, 15, 15 },
		{ 4, 12, 18, 25, 25, 25 },
		{ 4, 15, 21, 37, 37, 37 },
		{ 4, 20, 26, 1, 17, 33 },
		{ 4, 26, 32, 1, 9, 17 },
		{ 4, 32, 38, 21, 29, 37 },
		{ 4, 38, 44, 15, 31, 47 },
		{ 4, 44, 50, 1, 25, 49 },

	};

	/// <summary>
	/// The CC-A sizes of a GS1 composite component (ISO/IEC 24723), in the same form: columns, rows,
	/// error correction codewords and the first left, centre and right row address patterns, as the
	/// BWIPP library (bwip-js, MIT) holds the standard's table.
	/// </summary>
	private static readonly int[,] CcaSizes =
	{
		{ 2, 5, 4, 39, 0, 19 }, { 2, 6, 4, 1, 0, 33 }, { 2, 7, 5, 32, 0, 12 }, { 2, 8, 5, 8, 0, 40 },
		{ 2, 9, 6, 14, 0, 46 }, { 2, 10, 6, 43, 0, 23 }, { 2, 12, 7, 20, 0, 52 },
		{ 3, 4, 4, 11, 43, 23 }, { 3, 5, 5, 1, 33, 13 }, { 3, 6, 6, 5, 37, 17 }, { 3, 7, 7, 15, 47, 27 },
		{ 3, 8, 7, 21, 1, 33 },
		{ 4, 3, 4, 40, 20, 52 }, { 4, 4, 5, 43, 23, 3 }, { 4, 5, 6, 46, 26, 6 }, { 4, 6, 7, 34, 14, 46 },
		{ 4, 7, 8, 29, 9, 41 },
	};

	/// <summary>The row address patterns, 10 modules each: left and right, then centre.</summary>
	private static readonly int[,] RowAddressPatterns =
	{
		{ 802, 930, 946, 818, 882, 890, 826, 954, 922, 986, 970, 906, 778, 794, 786, 914, 978, 982, 980, 916, 948, 932, 934, 942, 940, 936,
		  808, 812, 814, 806, 822, 950, 918, 790, 788, 820, 884, 868, 870, 878, 876, 872, 840, 856, 860, 862, 846, 844, 836, 838, 834, 866 },
		{ 718, 590, 622, 558, 550, 566, 534, 530, 538, 570, 562, 546, 610, 626, 634, 762, 754, 758, 630, 628, 612, 614, 582, 578, 706, 738,
		  742, 740, 748, 620, 556, 552, 616, 744, 712, 716, 708, 710, 646, 654, 652, 668, 664, 696, 688, 656, 720, 592, 600, 604, 732, 734 },

	};

	internal Encoding _s_encoding = Encoding.ASCII;
	public int Rows;
	public int Columns;
	public string Caption = string.Empty;
	public DataMode Mode;
	public MicroPDF417SymbolCompactionMode CompactionMode;

	/// <summary>The bytes a GS1 composite component encodes (DataMode.Byte).</summary>
	protected object RawData;
	/// <summary>A CC-A component: the CC-A sizes, RawBits bits of RawData in base 928, no left address in three columns.</summary>
	protected bool Cca;
	/// <summary>The number of bits of RawData that a CC-A component encodes.</summary>
	protected int RawBits;
	/// <summary>The symbol, rows by modules; CreateMatrix sizes it and BuildSymbol fills it.</summary>
	protected bool[,] Matrix;

	private int columnCount;
	private int[] size;

	/// <summary>The encoding of the text (as BarcodeImageControl names it).</summary>
	public Encoding n_
	{
		get { return _s_encoding; }
		set { _s_encoding = value; }
	}

	/// <summary>The text to encode.</summary>
	public string o_;
	/// <summary>The caller's data field; the text in o_ is what is encoded.</summary>
	public string ax;
	/// <summary>Macro MicroPDF417: the segment count (0 for none), the segment index and the file ID.</summary>
	public int av;
	public int au;
	public int aw;
	public DataMode ay;
	public MicroPDF417SymbolVersion @as;
	public MicroPDF417SymbolCompactionMode at;

	/// <summary>The number of rows of the symbol.</summary>
	public int aq
	{
		get { return Matrix == null ? 0 : Matrix.GetLength(0); }
	}

	/// <summary>The width of a row in modules.</summary>
	public int l()
	{
		return Matrix == null ? 0 : Matrix.GetLength(1);
	}

	public bool[,] a()
	{
		return Matrix;
	}

	public bool[,] GetPattern()
	{
		return Matrix;
	}

	public int GetBitsPerRow()
	{
		return l();
	}

	/// <summary>
	/// Encodes the text of o_ by the compaction mode, with the Macro MicroPDF417 control block when
	/// a segment count is set, into the first symbol that holds it: the fewest columns first, or
	/// the fewest rows first for RowPriorAuto; Version1AC keeps to one column.
	/// </summary>
	public void ac()
	{
		byte[] bytes = BarCodeRenderer.EncodeText(o_ ?? string.Empty, _s_encoding);
		List<int> data = Compact(bytes, at);
		if (av > 0)
		{
			if (au >= av || aw < 0 || aw > 899)
			{
				throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
			}
			data.Add(928);
			data.AddRange(Numeric(au.ToString("00000")));
			data.Add(aw);
			data.Add(923);
			data.Add(1);
			data.AddRange(Numeric(av.ToString("00000")));
			if (au == av - 1)
			{
				data.Add(922);
			}
		}

		int best = -1;
		for (int i = 0; i < Sizes.GetLength(0); i++)
		{
			bool fits = Sizes[i, 0] * Sizes[i, 1] - Sizes[i, 2] >= data.Count && (@as != MicroPDF417SymbolVersion.Version1AC || Sizes[i, 0] == 1);
			if (fits && (best < 0 || @as == MicroPDF417SymbolVersion.RowPriorAuto && Sizes[i, 1] < Sizes[best, 1]))
			{
				best = i;
			}
		}
		if (best < 0)
		{
			throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
		}
		Matrix = CreateMatrix(Sizes[best, 0], Sizes[best, 1]);
		Layout(data);
	}

	private static List<int> Compact(byte[] bytes, MicroPDF417SymbolCompactionMode mode)
	{
		bool digits = bytes.Length > 0;
		foreach (byte b in bytes)
		{
			digits &= b >= '0' && b <= '9';
		}
		if (mode == MicroPDF417SymbolCompactionMode.Numeric || mode == MicroPDF417SymbolCompactionMode.Auto && digits && bytes.Length >= 13)
		{
			if (!digits)
			{
				throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
			}
			var result = new List<int> { 902 };
			string text = Encoding.ASCII.GetString(bytes);
			for (int i = 0; i < text.Length; i += 44)
			{
				result.AddRange(Numeric(text.Substring(i, Math.Min(44, text.Length - i))));
			}
			return result;
		}
		if (mode == MicroPDF417SymbolCompactionMode.ByteCompactionMode)
		{
			// Byte compaction on its own: the text path would pick text compaction for plain text.
			var result = new List<int> { bytes.Length % 6 == 0 ? 924 : 901 };
			Pdf417Encoder.AddBytes(result, bytes);
			return result;
		}
		List<int> compacted = Pdf417Encoder.Compact(bytes);
		if (mode == MicroPDF417SymbolCompactionMode.Text && compacted.Count > 0 && (compacted[0] == 901 || compacted[0] == 924))
		{
			throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
		}
		return compacted;
	}

	/// <summary>
	/// Numeric compaction of up to 44 digits: "1" and the digits as a number in base 900.
	/// </summary>
	private static List<int> Numeric(string digits)
	{
		var number = new List<int> { 1 };
		foreach (char c in digits)
		{
			number.Add(c - '0');
		}
		var result = new List<int>();
		while (number.Count > 0)
		{
			var quotient = new List<int>();
			int remainder = 0;
			foreach (int d in number)
			{
				remainder = remainder * 10 + d;
				if (quotient.Count > 0 || remainder / 900 > 0)
				{
					quotient.Add(remainder / 900);
				}
				remainder %= 900;
			}
			result.Insert(0, remainder);
			number = quotient;
		}
		return result;
	}

	/// <summary>
	/// The matrix of the symbol of the given columns and rows (one of the standard sizes).
	/// </summary>
	protected bool[,] CreateMatrix(int columns, int rows)
	{
		int[,] sizes = Cca ? CcaSizes : Sizes;
		for (int i = 0; i < sizes.GetLength(0); i++)
		{
			if (sizes[i, 0] == columns && sizes[i, 1] == rows)
			{
				size = new[] { sizes[i, 0], sizes[i, 1], sizes[i, 2], sizes[i, 3], sizes[i, 4], sizes[i, 5] };
				columnCount = columns;
				return new bool[rows, Cca && columns == 3 ? 72 : new[] { 38, 55, 82, 99 }[columns - 1]];
			}
		}
		throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
	}

	/// <summary>
	/// Fills the matrix that CreateMatrix sized with the GS1 composite component: 920, then byte
	/// compaction of RawData.
	/// </summary>
	internal virtual void BuildSymbol()
	{
		byte[] bytes = (byte[])RawData;
		if (Cca)
		{
			Layout(Base928(bytes, RawBits));
			return;
		}
		var data = new List<int> { 920, bytes.Length % 6 == 0 ? 924 : 901 };
		Pdf417Encoder.AddBytes(data, bytes);
		Layout(data);
	}

	/// <summary>
	/// The CC-A compaction of the first bitCount bits: each group of up to 69 bits, read as a
	/// number, becomes its length / 10 + 1 digits in base 928.
	/// </summary>
	private static List<int> Base928(byte[] bytes, int bitCount)
	{
		var result = new List<int>();
		for (int start = 0; start < bitCount; start += 69)
		{
			int length = Math.Min(69, bitCount - start);
			var digits = new int[length / 10 + 1];
			for (int b = start; b < start + length; b++)
			{
				int carry = (bytes[b / 8] >> (7 - b % 8)) & 1;
				for (int d = digits.Length - 1; d >= 0; d--)
				{
					int v = digits[d] * 2 + carry;
					digits[d] = v % 928;
					carry = v / 928;
				}
			}
			result.AddRange(digits);
		}
		return result;
	}

	private void Layout(List<int> data)
	{
		int columns = columnCount, rows = size[1], checks = size[2];
		if (data.Count > columns * rows - checks)
		{
			throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
		}
		var codewords = new List<int>(data);
		while (codewords.Count < columns * rows - checks)
		{
			codewords.Add(900);
		}
		codewords.AddRange(Pdf417Encoder.ErrorCorrection(codewords, checks));

		for (int r = 0; r < rows; r++)
		{
			int x = 0;
			Action<int, int> put = (pattern, length) =>
			{
				for (int i = length - 1; i >= 0; i--)
				{
					Matrix[r, x++] = ((pattern >> i) & 1) != 0;
				}
			};
			int[] cluster = Pdf417Patterns.Clusters[(r + size[3] - 1) % 3];
			if (!Cca || columns != 3)
			{
				put(RowAddressPatterns[0, (r + size[3] - 1) % 52], 10);
			}
			for (int c = 0; c < columns; c++)
			{
				if (c == columns - 2 && columns >= 3)
				{
					put(RowAddressPatterns[1, (r + size[4] - 1) % 52], 10);
				}
				put(cluster[codewords[r * columns + c]], 17);
			}
			put(RowAddressPatterns[0, (r + size[5] - 1) % 52], 10);
			put(1, 1);
		}
	}
}
