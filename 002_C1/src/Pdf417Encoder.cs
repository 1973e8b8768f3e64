using System;
using System.Collections.Generic;
using C1.BarCode;
using Color = System.Drawing.Color;

/// <summary>
/// Encodes the text as a PDF417 symbol (ISO/IEC 15438) and draws its modules. Validate builds the
/// rows: text compaction for printable ASCII, byte compaction otherwise, the length descriptor and
/// pad codewords, Reed-Solomon error correction over GF(929), then each row as start pattern, left
/// row indicator, data columns, right row indicator and stop pattern in the row's cluster. The
/// Simple type is the truncated form: no right row indicator, and a one-module stop bar.
/// </summary>
internal class Pdf417Encoder : BarCodeRenderer
{
	private const double MinModuleSize = 250d;
	/// <summary>Rows are three modules tall.</summary>
	private const int RowModules = 3;
	private const int StartPattern = 0x1fea8;   // 81111113, 17 modules
	private const int StopPattern = 0x3fa29;    // 711311121, 18 modules
	private const string Mixed = "0123456789&\r\t,:#-.$/+%*=^";
	private const string Punctuation = ";<>@[\\]_`~!\r\t,:\n-.$/\"|*()?{}'";

	/// <summary>0 to 8; -1 picks the level that the standard recommends for the data length.</summary>
	public int SecurityLevel = -1;
	/// <summary>Data columns, 1 to 30; -1 picks them.</summary>
	public int Columns = -1;
	/// <summary>Rows, 3 to 90; -1 picks them.</summary>
	public int Rows = -1;
	public PDF417Type PdfType = PDF417Type.Normal;

	private bool[,] matrix;

	/// <summary>The codewords of the symbol row by row, error correction last (as Validate built them).</summary>
	internal int[] Codewords { get; private set; }

	protected override void Validate()
	{
		base.Validate();
		List<int> data = Compact(encodedBytes);
		int level = SecurityLevel >= 0 ? SecurityLevel : data.Count + 1 <= 40 ? 2 : data.Count + 1 <= 160 ? 3 : data.Count + 1 <= 320 ? 4 : 5;
		int ecc = 2 << level;
		int count = data.Count + 1 + ecc;
		int cols = Columns, rows = Rows;
		if (cols < 1 && rows < 1)
		{
			// About twice as wide as tall: 17 modules a column against three a row.
			for (cols = 1; cols < 30 && RowsFor(count, cols) * RowModules > 17 * (cols + 4) / 2; cols++)
			{
			}
		}
		else if (cols < 1)
		{
			cols = Math.Max(1, (count + rows - 1) / rows);
		}
		if (rows < 1 || rows * cols < count)
		{
			rows = RowsFor(count, cols);
		}
		if (cols > 30 || rows > 90 || rows * cols > 928)
		{
			throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
		}

		// Length descriptor, data, pad codewords (900), then the error correction.
		var codewords = new List<int> { rows * cols - ecc };
		codewords.AddRange(data);
		while (codewords.Count < rows * cols - ecc)
		{
			codewords.Add(900);
		}
		codewords.AddRange(ErrorCorrection(codewords, ecc));
		Codewords = codewords.ToArray();
		matrix = Layout(Codewords, rows, cols, level);
	}

	private static int RowsFor(int count, int cols)
	{
		return Math.Max(3, (count + cols - 1) / cols);
	}

	/// <summary>
	/// Text compaction (the mode a symbol starts in) when every byte is printable ASCII, tab or
	/// line end; byte compaction (latch 901, or 924 for a multiple of six bytes) otherwise.
	/// </summary>
	internal static List<int> Compact(byte[] bytes)
	{
		var result = new List<int>();
		bool text = true;
		foreach (byte b in bytes)
		{
			text &= b >= 32 && b < 127 || b == 9 || b == 10 || b == 13;
		}
		if (text)
		{
			// Sub-modes: 0 alpha, 1 lower, 2 mixed; punctuation is reached by a shift (29).
			var values = new List<int>();
			int mode = 0;
			foreach (byte b in bytes)
			{
				char c = (char)b;
				if (c == ' ')
				{
					values.Add(26);
				}
				else if (c >= 'A' && c <= 'Z')
				{
					if (mode == 1)
					{
						values.Add(27);   // shift to alpha for one character
					}
					else if (mode == 2)
					{
						values.Add(28);
						mode = 0;
					}
					values.Add(c - 'A');
				}
				else if (c >= 'a' && c <= 'z')
				{
					if (mode != 1)
					{
						values.Add(27);
						mode = 1;
					}
					values.Add(c - 'a');
				}
				else if (Mixed.IndexOf(c) >= 0)
				{
					if (mode != 2)
					{
						values.Add(28);
						mode = 2;
					}
					values.Add(Mixed.IndexOf(c));
				}
				else
				{
					values.Add(29);
					values.Add(Punctuation.IndexOf(c));
				}
			}
			if (values.Count % 2 != 0)
			{
				values.Add(29);
			}
			for (int i = 0; i < values.Count; i += 2)
			{
				result.Add(values[i] * 30 + values[i + 1]);
			}
			return result;
		}

		result.Add(bytes.Length % 6 == 0 ? 924 : 901);
		AddBytes(result, bytes);
		return result;
	}

	/// <summary>
	/// Byte compaction: six bytes to five base-900 codewords, the rest a codeword each.
	/// </summary>
	internal static void AddBytes(List<int> result, byte[] bytes)
	{
		int start = 0;
		for (; bytes.Length - start >= 6; start += 6)
		{
			long value = 0;
			for (int i = 0; i < 6; i++)
			{
				value = value * 256 + bytes[start + i];
			}
			var group = new int[5];
			for (int i = 4; i >= 0; i--)
			{
				group[i] = (int)(value % 900);
				value /= 900;
			}
			result.AddRange(group);
		}
		for (; start < bytes.Length; start++)
		{
			result.Add(bytes[start]);
		}
	}

	/// <summary>
	/// The error correction codewords: the data's remainder by the generator (x - 3)(x - 9)...(x - 3^k)
	/// over GF(929), negated, highest degree first.
	/// </summary>
	internal static int[] ErrorCorrection(IList<int> data, int k)
	{
		// Generator coefficients, g[j] of x^j, built one root at a time.
		var g = new int[k + 1];
		g[0] = 1;
		int root = 1;
		for (int i = 1; i <= k; i++)
		{
			root = root * 3 % 929;
			for (int j = i; j >= 0; j--)
			{
				g[j] = ((j > 0 ? g[j - 1] : 0) + 929 - g[j] * root % 929) % 929;
			}
		}
		var e = new int[k];
		foreach (int d in data)
		{
			int t = (d + e[k - 1]) % 929;
			for (int j = k - 1; j > 0; j--)
			{
				e[j] = (e[j - 1] + 929 - t * g[j] % 929) % 929;
			}
			e[0] = (929 - t * g[0] % 929) % 929;
		}
		var result = new int[k];
		for (int j = 0; j < k; j++)
		{
			result[j] = (929 - e[k - 1 - j]) % 929;
		}
		return result;
	}

	private bool[,] Layout(int[] codewords, int rows, int cols, int level)
	{
		bool simple = PdfType == PDF417Type.Simple;
		int width = 17 * (cols + (simple ? 2 : 3)) + (simple ? 1 : 18);
		var result = new bool[rows, width];
		for (int r = 0; r < rows; r++)
		{
			int cluster = r % 3;
			int x = 0;
			Action<int, int> put = (pattern, length) =>
			{
				for (int i = length - 1; i >= 0; i--)
				{
					result[r, x++] = ((pattern >> i) & 1) != 0;
				}
			};
			int rowBase = 30 * (r / 3);
			int rowsValue = (rows - 1) / 3, levelValue = level * 3 + (rows - 1) % 3, colsValue = cols - 1;
			int left = rowBase + (cluster == 0 ? rowsValue : cluster == 1 ? levelValue : colsValue);
			int right = rowBase + (cluster == 0 ? colsValue : cluster == 1 ? rowsValue : levelValue);
			int[] table = Pdf417Patterns.Clusters[cluster];
			put(StartPattern, 17);
			put(table[left], 17);
			for (int c = 0; c < cols; c++)
			{
				put(table[codewords[r * cols + c]], 17);
			}
			if (simple)
			{
				put(1, 1);
			}
			else
			{
				put(table[right], 17);
				put(StopPattern, 18);
			}
		}
		return result;
	}

	protected override void AdjustModuleSize()
	{
		this.ModuleSize = Math.Max(this.ModuleSize, MinModuleSize);
		if (Dpi != -1)
		{
			ApplyResolution();
		}
		if (RequestedSize.Width > 0)
		{
			this.ModuleSize = Math.Max(RequestedSize.Width / matrix.GetLength(1), this.ModuleSize);
		}
	}

	protected override C1.Win.Interop.Size GetContentSize()
	{
		baseHeight = this.ModuleSize;
		if (Dpi != -1)
		{
			baseHeight = baseHeight * ScreenDpi / Dpi;
		}
		if (baseHeight < 1)
		{
			baseHeight = 1;
		}
		baseWidth = matrix.GetLength(1) * this.ModuleSize;
		return new C1.Win.Interop.Size((int)baseWidth, (int)(matrix.GetLength(0) * RowModules * baseHeight));
	}

	protected override void DrawModules(IDrawingDevice device, Color color)
	{
		double top = 0;
		for (int y = 0; y < matrix.GetLength(0); y++)
		{
			double left = 0;
			for (int x = 0; x < matrix.GetLength(1); x++)
			{
				if (matrix[y, x])
				{
					DrawBar(device, color, left, top, left + this.ModuleSize, top + RowModules * baseHeight);
				}
				left += this.ModuleSize;
			}
			top += RowModules * baseHeight;
		}
	}
}
