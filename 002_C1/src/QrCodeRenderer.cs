using System;
using System.Collections.Generic;
using C1.BarCode;
using Color = System.Drawing.Color;

/// <summary>
/// Encodes the text as a QR code (byte mode) and draws its modules. Validate builds the matrix:
/// the smallest version that holds the data (or the one set), Reed-Solomon blocks interleaved, and
/// the mask with the lowest penalty (or the one set).
/// </summary>
internal abstract class QrCodeRenderer : BarCodeRenderer
{
	private const double MinModuleSize = 250d;

	public QRCodeErrorLevel ErrorLevel = QRCodeErrorLevel.Low;
	/// <summary>-1 picks the smallest version that holds the data.</summary>
	public int Version = -1;
	public QRCodeMask MaskPattern = QRCodeMask.Auto;
	public bool Connection;
	public int ConnectionNumber;

	private QrMatrix matrix;

	/// <summary>
	/// The matrix built by Validate: 1 for a dark module, 0 for a light one.
	/// </summary>
	internal QrMatrix Matrix
	{
		get { return matrix; }
	}

	protected abstract int MaxVersion { get; }

	protected override void Validate()
	{
		base.Validate();
		matrix = new QrSymbol(encodedBytes, ErrorLevel, Version, MaxVersion, (int)MaskPattern).Build();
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
			// Needs the matrix from Validate; requested width 10000 over 25 modules raises the
			// size to 400.
			this.ModuleSize = Math.Max(RequestedSize.Width / matrix.Width, this.ModuleSize);
		}
	}

	protected override C1.Win.Interop.Size GetContentSize()
	{
		baseHeight = this.ModuleSize;
		if (Dpi != -1)
		{
			// Height follows the resolution; width does not: ModuleSize 300 at ScreenDpi 96 and
			// Dpi 192 gives 150.
			baseHeight = baseHeight * ScreenDpi / Dpi;
		}
		if (baseHeight < 1)
		{
			baseHeight = 1;
		}
		baseWidth = matrix.Width * this.ModuleSize;
		return new C1.Win.Interop.Size((int)baseWidth, (int)(matrix.Height * baseHeight));
	}

	protected override void DrawModules(IDrawingDevice device, Color color)
	{
		double top = 0;
		for (int y = 0; y < matrix.Height; y++)
		{
			double left = 0;
			for (int x = 0; x < matrix.Width; x++)
			{
				if (matrix.GetValue(x, y) == 1)
				{
					DrawBar(device, color, left, top, left + this.ModuleSize, top + baseHeight);
				}
				left += this.ModuleSize;
			}
			top += baseHeight;
		}
	}
}

/// <summary>
/// QR code model 2, versions 1 to 40.
/// </summary>
internal class QrCodeModel2Renderer : QrCodeRenderer
{
	protected override int MaxVersion
	{
		get { return 40; }
	}
}

/// <summary>
/// QR code model 1 (versions 1 to 14) has other block tables and no alignment patterns; they are
/// not held here, so the model is reported unsupported.
/// </summary>
internal class QrCodeModel1Renderer : QrCodeRenderer
{
	protected override int MaxVersion
	{
		get { return 14; }
	}

	protected override void Validate()
	{
		// Does not call base, so Validate always throws NotSupportedException.
		Unsupported();
	}

	protected override void Unsupported()
	{
		throw new NotSupportedException();
	}
}

/// <summary>
/// Builds one QR code model 2 symbol from bytes (ISO/IEC 18004 byte mode).
/// </summary>
internal sealed class QrSymbol
{
	// Error correction codewords per block and number of blocks, by level (L, M, Q, H) and version.
	private static readonly int[][] EccPerBlock =
	{
		new[] { -1, 7, 10, 15, 20, 26, 18, 20, 24, 30, 18, 20, 24, 26, 30, 22, 24, 28, 30, 28, 28, 28, 28, 30, 30, 26, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
		new[] { -1, 10, 16, 26, 18, 24, 16, 18, 22, 22, 26, 30, 22, 22, 24, 24, 28, 28, 26, 26, 26, 26, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28 },
		new[] { -1, 13, 22, 18, 26, 18, 24, 18, 22, 20, 24, 28, 26, 24, 20, 30, 24, 28, 28, 26, 30, 28, 30, 30, 30, 30, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
		new[] { -1, 17, 28, 22, 16, 22, 28, 26, 26, 24, 28, 24, 28, 22, 24, 24, 30, 28, 28, 26, 28, 30, 24, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
	};
	private static readonly int[][] BlockCount =
	{
		new[] { -1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 4, 4, 4, 4, 4, 6, 6, 6, 6, 7, 8, 8, 9, 9, 10, 12, 12, 12, 13, 14, 15, 16, 17, 18, 19, 19, 20, 21, 22, 24, 25 },
		new[] { -1, 1, 1, 1, 2, 2, 4, 4, 4, 5, 5, 5, 8, 9, 9, 10, 10, 11, 13, 14, 16, 17, 17, 18, 20, 21, 23, 25, 26, 28, 29, 31, 33, 35, 37, 38, 40, 43, 45, 47, 49 },
		new[] { -1, 1, 1, 2, 2, 4, 4, 6, 6, 8, 8, 8, 10, 12, 16, 12, 17, 16, 18, 21, 20, 23, 23, 25, 27, 29, 34, 34, 35, 38, 40, 43, 45, 48, 51, 53, 56, 59, 62, 65, 68 },
		new[] { -1, 1, 1, 2, 4, 4, 4, 5, 6, 8, 8, 11, 11, 16, 16, 18, 16, 19, 21, 25, 25, 25, 34, 30, 32, 35, 37, 40, 42, 45, 48, 51, 54, 57, 60, 63, 66, 70, 74, 77, 81 },
	};
	// Format information level bits for L, M, Q, H.
	private static readonly int[] LevelBits = { 1, 0, 3, 2 };

	private readonly byte[] data;
	private readonly int level;
	private readonly int version;
	private readonly int mask;
	private readonly int size;
	private bool[,] dark;
	private bool[,] function;

	public QrSymbol(byte[] data, QRCodeErrorLevel errorLevel, int version, int maxVersion, int mask)
	{
		this.data = data;
		this.level = (int)errorLevel;
		this.mask = mask;
		if (version < 1)
		{
			version = 1;
			// Smallest version whose capacity holds the bits; if none fits, the loop ends at
			// maxVersion + 1 and the check below throws.
			while (version <= maxVersion && DataBits(version) > DataCodewords(version, level) * 8)
			{
				version++;
			}
		}
		if (version > maxVersion || DataBits(version) > DataCodewords(version, level) * 8)
		{
			throw new BarCodeException("The text is too long for the QR code.");
		}
		this.version = version;
		this.size = version * 4 + 17;
	}

	public QrMatrix Build()
	{
		dark = new bool[size, size];
		function = new bool[size, size];
		DrawFunctionPatterns();
		DrawCodewords(Interleave(Codewords()));
		int chosen = mask;
		if (chosen < 0)
		{
			int best = int.MaxValue;
			for (int m = 0; m < 8; m++)
			{
				// Trial: apply, write format bits, score, then apply again, which undoes the mask.
				ApplyMask(m);
				DrawFormatBits(m);
				int penalty = Penalty();
				if (penalty < best)
				{
					best = penalty;
					chosen = m;
				}
				ApplyMask(m);
			}
		}
		ApplyMask(chosen);
		DrawFormatBits(chosen);
		var result = new QrMatrix(size, size);
		for (int y = 0; y < size; y++)
		{
			for (int x = 0; x < size; x++)
			{
				result.SetValue(x, y, (sbyte)(dark[x, y] ? 1 : 0));
			}
		}
		return result;
	}

	private int CountBits(int v)
	{
		// Byte-mode count field: 8 bits for versions 1 to 9, 16 from 10.
		return v < 10 ? 8 : 16;
	}

	private int DataBits(int v)
	{
		// Mode, count and 8 per byte: 10 bytes at version 1 need 4 + 8 + 80 = 92 bits.
		return 4 + CountBits(v) + data.Length * 8;
	}

	private static int RawModules(int v)
	{
		// Version 1: (16 + 128) * 1 + 64 = 208 modules, i.e. 26 codewords.
		int result = (16 * v + 128) * v + 64;
		if (v >= 2)
		{
			int align = v / 7 + 2;
			// Alignment patterns minus their overlap with timing; version 2: 384 - 25 = 359
			// modules.
			result -= (25 * align - 10) * align - 55;
			if (v >= 7)
			{
				result -= 36;
			}
		}
		return result;
	}

	private static int DataCodewords(int v, int lvl)
	{
		// Division drops remainder bits (359 gives 44 codewords); version 1 at level L: 26 - 7 * 1
		// = 19.
		return RawModules(v) / 8 - EccPerBlock[lvl][v] * BlockCount[lvl][v];
	}

	/// <summary>
	/// Mode indicator, count, the bytes, terminator and the 0xEC/0x11 pad up to capacity.
	/// </summary>
	private byte[] Codewords()
	{
		var bits = new List<bool>();
		Action<int, int> append = (value, count) =>
		{
			for (int i = count - 1; i >= 0; i--)
			{
				bits.Add(((value >> i) & 1) != 0);
			}
		};
		int capacity = DataCodewords(version, level) * 8;
		append(4, 4);
		append(data.Length, CountBits(version));
		foreach (byte b in data)
		{
			append(b, 8);
		}
		// Terminator of up to four zeros, fewer if capacity is nearly reached, then zeros to a
		// byte boundary.
		append(0, Math.Min(4, capacity - bits.Count));
		append(0, (8 - bits.Count % 8) % 8);
		// XOR with 0xEC ^ 0x11 alternates the pad between 0xEC and 0x11.
		for (int pad = 0xEC; bits.Count < capacity; pad ^= 0xEC ^ 0x11)
		{
			append(pad, 8);
		}
		var result = new byte[bits.Count / 8];
		for (int i = 0; i < bits.Count; i++)
		{
			if (bits[i])
			{
				result[i >> 3] |= (byte)(0x80 >> (i & 7));
			}
		}
		return result;
	}

	private byte[] Interleave(byte[] codewords)
	{
		int blocks = BlockCount[level][version];
		int ecc = EccPerBlock[level][version];
		int raw = RawModules(version) / 8;
		// Version 5 at Q: 134 codewords in 4 blocks give 2 short blocks of 33 (15 data) and 2 long
		// of 34 (16 data).
		int shortBlocks = blocks - raw % blocks;
		int shortLength = raw / blocks;
		var encoder = new ReedSolomonEncoder(GaloisField256.QRCodeField);
		var all = new int[blocks][];
		for (int i = 0, k = 0; i < blocks; i++)
		{
			int dataLength = shortLength - ecc + (i < shortBlocks ? 0 : 1);
			var block = new int[dataLength + ecc];
			for (int j = 0; j < dataLength; j++)
			{
				block[j] = codewords[k++];
			}
			encoder.Encode(block, ecc);
			all[i] = block;
		}
		var result = new List<byte>(raw);
		for (int i = 0; i <= shortLength; i++)
		{
			for (int j = 0; j < blocks; j++)
			{
				// Short blocks have one data codeword less; their ecc is aligned with the long ones.
				int index = i;
				if (j < shortBlocks)
				{
					// Column shortLength - ecc exists only in long blocks; short blocks skip it
					// and read their ecc one index lower.
					if (i == shortLength - ecc)
					{
						continue;
					}
					if (i > shortLength - ecc)
					{
						index = i - 1;
					}
				}
				if (index < all[j].Length)
				{
					result.Add((byte)all[j][index]);
				}
			}
		}
		return result.ToArray();
	}

	private void Set(int x, int y, bool isDark)
	{
		dark[x, y] = isDark;
		function[x, y] = true;
	}

	private void DrawFunctionPatterns()
	{
		for (int i = 0; i < size; i++)
		{
			// Drawn before the finders, which overwrite the timing modules inside their areas.
			Set(6, i, i % 2 == 0);
			Set(i, 6, i % 2 == 0);
		}
		DrawFinder(3, 3);
		DrawFinder(size - 4, 3);
		DrawFinder(3, size - 4);
		int[] positions = AlignmentPositions();
		int last = positions.Length - 1;
		for (int i = 0; i <= last; i++)
		{
			for (int j = 0; j <= last; j++)
			{
				// Skips the three corners that overlap the finders.
				if ((i == 0 && j == 0) || (i == 0 && j == last) || (i == last && j == 0))
				{
					continue;
				}
				for (int dy = -2; dy <= 2; dy++)
				{
					for (int dx = -2; dx <= 2; dx++)
					{
						Set(positions[i] + dx, positions[j] + dy, Math.Max(Math.Abs(dx), Math.Abs(dy)) != 1);
					}
				}
			}
		}
		// Reserves the format areas as function modules before codewords are placed; the real bits
		// are written once the mask is chosen.
		DrawFormatBits(0);
		if (version >= 7)
		{
			int rem = version;
			for (int i = 0; i < 12; i++)
			{
				rem = (rem << 1) ^ ((rem >> 11) * 0x1F25);
			}
			int bits = version << 12 | rem;
			for (int i = 0; i < 18; i++)
			{
				bool bit = ((bits >> i) & 1) != 0;
				int a = size - 11 + i % 3;
				int b = i / 3;
				Set(a, b, bit);
				Set(b, a, bit);
			}
		}
	}

	private void DrawFinder(int cx, int cy)
	{
		for (int dy = -4; dy <= 4; dy++)
		{
			for (int dx = -4; dx <= 4; dx++)
			{
				int x = cx + dx, y = cy + dy;
				if (x >= 0 && x < size && y >= 0 && y < size)
				{
					int distance = Math.Max(Math.Abs(dx), Math.Abs(dy));
					// Dark at distance 0, 1 and 3; light at 2 and at 4, the separator; clipped at
					// the matrix edge.
					Set(x, y, distance != 2 && distance != 4);
				}
			}
		}
	}

	private int[] AlignmentPositions()
	{
		if (version == 1)
		{
			return new int[0];
		}
		int count = version / 7 + 2;
		// The formula gives 28 for version 32, whose spacing is 26. Version 7: step 16, positions
		// 6, 22, 38.
		int step = version == 32 ? 26 : (version * 4 + count * 2 + 1) / (count * 2 - 2) * 2;
		var result = new int[count];
		result[0] = 6;
		for (int i = count - 1, pos = size - 7; i >= 1; i--, pos -= step)
		{
			result[i] = pos;
		}
		return result;
	}

	private void DrawFormatBits(int maskNumber)
	{
		// level indexes these four-row tables by the enum's int value, so the tables must follow
		// its order.
		int value = LevelBits[level] << 3 | maskNumber;
		int rem = value;
		for (int i = 0; i < 10; i++)
		{
			rem = (rem << 1) ^ ((rem >> 9) * 0x537);
		}
		int bits = (value << 10 | rem) ^ 0x5412;
		Func<int, bool> bit = i => ((bits >> i) & 1) != 0;
		for (int i = 0; i <= 5; i++)
		{
			Set(8, i, bit(i));
		}
		Set(8, 7, bit(6));
		Set(8, 8, bit(7));
		Set(7, 8, bit(8));
		for (int i = 9; i < 15; i++)
		{
			Set(14 - i, 8, bit(i));
		}
		for (int i = 0; i < 8; i++)
		{
			Set(size - 1 - i, 8, bit(i));
		}
		for (int i = 8; i < 15; i++)
		{
			Set(8, size - 15 + i, bit(i));
		}
		// The single always-dark module.
		Set(8, size - 8, true);
	}

	/// <summary>
	/// Places the bits in two-module columns from the bottom right, upwards and downwards in turn,
	/// skipping the vertical timing column.
	/// </summary>
	private void DrawCodewords(byte[] codewords)
	{
		int i = 0;
		for (int right = size - 1; right >= 1; right -= 2)
		{
			// Column 6 is timing; from there the pairs become 5/4, 3/2, 1/0.
			if (right == 6)
			{
				right = 5;
			}
			for (int vert = 0; vert < size; vert++)
			{
				for (int j = 0; j < 2; j++)
				{
					int x = right - j;
					bool upward = ((right + 1) & 2) == 0;
					int y = upward ? size - 1 - vert : vert;
					// Modules left after the last bit stay light.
					if (!function[x, y] && i < codewords.Length * 8)
					{
						dark[x, y] = ((codewords[i >> 3] >> (7 - (i & 7))) & 1) != 0;
						i++;
					}
				}
			}
		}
	}

	private void ApplyMask(int m)
	{
		for (int y = 0; y < size; y++)
		{
			for (int x = 0; x < size; x++)
			{
				bool invert;
				switch (m)
				{
					case 0: invert = (x + y) % 2 == 0; break;
					case 1: invert = y % 2 == 0; break;
					case 2: invert = x % 3 == 0; break;
					case 3: invert = (x + y) % 3 == 0; break;
					case 4: invert = (x / 3 + y / 2) % 2 == 0; break;
					case 5: invert = x * y % 2 + x * y % 3 == 0; break;
					case 6: invert = (x * y % 2 + x * y % 3) % 2 == 0; break;
					default: invert = ((x + y) % 2 + x * y % 3) % 2 == 0; break;
				}
				// Function modules are never masked.
				if (invert && !function[x, y])
				{
					dark[x, y] = !dark[x, y];
				}
			}
		}
	}

	/// <summary>
	/// Runs of five or more, 2x2 blocks, finder-like 1:1:3:1:1 runs beside four light modules, and
	/// the distance of the dark share from one half.
	/// </summary>
	private int Penalty()
	{
		int penalty = 0, darkCount = 0;
		for (int pass = 0; pass < 2; pass++)
		{
			for (int a = 0; a < size; a++)
			{
				int run = 0;
				bool previous = false;
				for (int b = 0; b < size; b++)
				{
					bool d = pass == 0 ? dark[b, a] : dark[a, b];
					if (b > 0 && d == previous)
					{
						run++;
						if (run == 5)
						{
							penalty += 3;
						}
						else if (run > 5)
						{
							penalty++;
						}
					}
					else
					{
						run = 1;
						previous = d;
					}
					if (b + 11 <= size && IsFinderLike(pass, a, b))
					{
						penalty += 40;
					}
				}
			}
		}
		for (int y = 0; y < size; y++)
		{
			for (int x = 0; x < size; x++)
			{
				if (dark[x, y])
				{
					darkCount++;
				}
				if (x < size - 1 && y < size - 1 && dark[x, y] == dark[x + 1, y] && dark[x, y] == dark[x, y + 1] && dark[x, y] == dark[x + 1, y + 1])
				{
					penalty += 3;
				}
			}
		}
		int total = size * size;
		// 21 x 21 = 441 with 250 dark: |5000 - 4410| / 441 = 1, adding 10.
		penalty += Math.Abs(darkCount * 20 - total * 10) / total * 10;
		return penalty;
	}

	private bool IsFinderLike(int pass, int a, int start)
	{
		bool[] pattern = { true, false, true, true, true, false, true, false, false, false, false };
		bool forward = true, backward = true;
		for (int i = 0; i < 11; i++)
		{
			bool d = pass == 0 ? dark[start + i, a] : dark[a, start + i];
			forward &= d == pattern[i];
			backward &= d == pattern[10 - i];
		}
		return forward || backward;
	}
}
