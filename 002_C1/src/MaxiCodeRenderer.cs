using System;
using System.Collections.Generic;
using C1.BarCode;
using Color = System.Drawing.Color;

/// <summary>
/// Encodes the text as a MaxiCode symbol (ISO/IEC 16023) and draws it: 33 rows of 30 hexagonal
/// modules (odd rows shifted half a module right and one short) around the bullseye of three dark
/// rings. Modes 4, 5 and 6 are encoded: the primary message holds the mode and the first nine
/// characters, the secondary the rest, with Reed-Solomon error correction over GF(64) (10 checks
/// for the primary; 40, or 56 in mode 5, for the secondary, in two interleaved halves). Modes 2
/// and 3 carry a structured postal primary message that the text does not give, so they are
/// reported unsupported.
/// </summary>
internal class MaxiCodeRenderer : BarCodeRenderer
{
	private const double MinModuleSize = 250d;
	private const int Width = 30;
	private const int Height = 33;

	/// <summary>
	/// Code sets A to E: the character of each of the 64 values; \uffff marks the values that are
	/// shifts, latches, pads and other controls.
	/// </summary>
	private static readonly string[] CodeSets =
	{
		"\u000dABCDEFGHIJKLMNOPQRSTUVWXYZ\uffff\u001c\u001d\u001e\uffff \uffff\u0022#$%&'()*+,-./0123456789:\uffff\uffff\uffff\uffff\uffff",
		"`abcdefghijklmnopqrstuvwxyz\uffff\u001c\u001d\u001e\uffff{\uffff}~\u007f;<=>?[\u005c]^_ ,./:@!|\uffff\uffff\uffff\uffff\uffff\uffff\uffff\uffff\uffff",
		"\u00c0\u00c1\u00c2\u00c3\u00c4\u00c5\u00c6\u00c7\u00c8\u00c9\u00ca\u00cb\u00cc\u00cd\u00ce\u00cf\u00d0\u00d1\u00d2\u00d3\u00d4\u00d5\u00d6\u00d7\u00d8\u00d9\u00da\uffff\u001c\u001d\u001e\uffff\u00db\u00dc\u00dd\u00de\u00df\u00aa\u00ac\u00b1\u00b2\u00b3\u00b5\u00b9\u00ba\u00bc\u00bd\u00be\u0080\u0081\u0082\u0083\u0084\u0085\u0086\u0087\u0088\u0089\uffff \uffff\uffff\uffff\uffff",
		"\u00e0\u00e1\u00e2\u00e3\u00e4\u00e5\u00e6\u00e7\u00e8\u00e9\u00ea\u00eb\u00ec\u00ed\u00ee\u00ef\u00f0\u00f1\u00f2\u00f3\u00f4\u00f5\u00f6\u00f7\u00f8\u00f9\u00fa\uffff\u001c\u001d\u001e\uffff\u00fb\u00fc\u00fd\u00fe\u00ff\u00a1\u00a8\u00ab\u00af\u00b0\u00b4\u00b7\u00b8\u00bb\u00bf\u008a\u008b\u008c\u008d\u008e\u008f\u0090\u0091\u0092\u0093\u0094\uffff \uffff\uffff\uffff\uffff",
		"\u0000\u0001\u0002\u0003\u0004\u0005\u0006\u0007\u0008\u0009\u000a\u000b\u000c\u000d\u000e\u000f\u0010\u0011\u0012\u0013\u0014\u0015\u0016\u0017\u0018\u0019\u001a\uffff\uffff\uffff\u001b\uffff\u001c\u001d\u001e\u001f\u009f\u00a0\u00a2\u00a3\u00a4\u00a5\u00a6\u00a7\u00a9\u00ad\u00ae\u00b6\u0095\u0096\u0097\u0098\u0099\u009a\u009b\u009c\u009d\u009e\uffff \uffff\uffff\uffff\uffff"
	};

	/// <summary>
	/// The module map: for each row and column the bit of the codeword stream (codeword bit / 6, most
	/// significant bit first), -1 a fixed light and -2 a fixed dark orientation module, -3 no module
	/// (the bullseye area and the short end of the odd rows). The code sets and the map are the
	/// standard's, as the ZXing library (Apache-2.0) holds them.
	/// </summary>
	private static readonly short[,] ModuleMap =
	{
		{ 121, 120, 127, 126, 133, 132, 139, 138, 145, 144, 151, 150, 157, 156, 163, 162, 169, 168, 175, 174, 181, 180, 187, 186, 193, 192, 199, 198, -2, -2 },
		{ 123, 122, 129, 128, 135, 134, 141, 140, 147, 146, 153, 152, 159, 158, 165, 164, 171, 170, 177, 176, 183, 182, 189, 188, 195, 194, 201, 200, 816, -3 },
		{ 125, 124, 131, 130, 137, 136, 143, 142, 149, 148, 155, 154, 161, 160, 167, 166, 173, 172, 179, 178, 185, 184, 191, 190, 197, 196, 203, 202, 818, 817 },
		{ 283, 282, 277, 276, 271, 270, 265, 264, 259, 258, 253, 252, 247, 246, 241, 240, 235, 234, 229, 228, 223, 222, 217, 216, 211, 210, 205, 204, 819, -3 },
		{ 285, 284, 279, 278, 273, 272, 267, 266, 261, 260, 255, 254, 249, 248, 243, 242, 237, 236, 231, 230, 225, 224, 219, 218, 213, 212, 207, 206, 821, 820 },
		{ 287, 286, 281, 280, 275, 274, 269, 268, 263, 262, 257, 256, 251, 250, 245, 244, 239, 238, 233, 232, 227, 226, 221, 220, 215, 214, 209, 208, 822, -3 },
		{ 289, 288, 295, 294, 301, 300, 307, 306, 313, 312, 319, 318, 325, 324, 331, 330, 337, 336, 343, 342, 349, 348, 355, 354, 361, 360, 367, 366, 824, 823 },
		{ 291, 290, 297, 296, 303, 302, 309, 308, 315, 314, 321, 320, 327, 326, 333, 332, 339, 338, 345, 344, 351, 350, 357, 356, 363, 362, 369, 368, 825, -3 },
		{ 293, 292, 299, 298, 305, 304, 311, 310, 317, 316, 323, 322, 329, 328, 335, 334, 341, 340, 347, 346, 353, 352, 359, 358, 365, 364, 371, 370, 827, 826 },
		{ 409, 408, 403, 402, 397, 396, 391, 390, 79, 78, -2, -2, 13, 12, 37, 36, 2, -1, 44, 43, 109, 108, 385, 384, 379, 378, 373, 372, 828, -3 },
		{ 411, 410, 405, 404, 399, 398, 393, 392, 81, 80, 40, -2, 15, 14, 39, 38, 3, -1, -1, 45, 111, 110, 387, 386, 381, 380, 375, 374, 830, 829 },
		{ 413, 412, 407, 406, 401, 400, 395, 394, 83, 82, 41, -3, -3, -3, -3, -3, 5, 4, 47, 46, 113, 112, 389, 388, 383, 382, 377, 376, 831, -3 },
		{ 415, 414, 421, 420, 427, 426, 103, 102, 55, 54, 16, -3, -3, -3, -3, -3, -3, -3, 20, 19, 85, 84, 433, 432, 439, 438, 445, 444, 833, 832 },
		{ 417, 416, 423, 422, 429, 428, 105, 104, 57, 56, -3, -3, -3, -3, -3, -3, -3, -3, 22, 21, 87, 86, 435, 434, 441, 440, 447, 446, 834, -3 },
		{ 419, 418, 425, 424, 431, 430, 107, 106, 59, 58, -3, -3, -3, -3, -3, -3, -3, -3, -3, 23, 89, 88, 437, 436, 443, 442, 449, 448, 836, 835 },
		{ 481, 480, 475, 474, 469, 468, 48, -2, 30, -3, -3, -3, -3, -3, -3, -3, -3, -3, -3, 0, 53, 52, 463, 462, 457, 456, 451, 450, 837, -3 },
		{ 483, 482, 477, 476, 471, 470, 49, -1, -2, -3, -3, -3, -3, -3, -3, -3, -3, -3, -3, -3, -2, -1, 465, 464, 459, 458, 453, 452, 839, 838 },
		{ 485, 484, 479, 478, 473, 472, 51, 50, 31, -3, -3, -3, -3, -3, -3, -3, -3, -3, -3, 1, -2, 42, 467, 466, 461, 460, 455, 454, 840, -3 },
		{ 487, 486, 493, 492, 499, 498, 97, 96, 61, 60, -3, -3, -3, -3, -3, -3, -3, -3, -3, 26, 91, 90, 505, 504, 511, 510, 517, 516, 842, 841 },
		{ 489, 488, 495, 494, 501, 500, 99, 98, 63, 62, -3, -3, -3, -3, -3, -3, -3, -3, 28, 27, 93, 92, 507, 506, 513, 512, 519, 518, 843, -3 },
		{ 491, 490, 497, 496, 503, 502, 101, 100, 65, 64, 17, -3, -3, -3, -3, -3, -3, -3, 18, 29, 95, 94, 509, 508, 515, 514, 521, 520, 845, 844 },
		{ 559, 558, 553, 552, 547, 546, 541, 540, 73, 72, 32, -3, -3, -3, -3, -3, -3, 10, 67, 66, 115, 114, 535, 534, 529, 528, 523, 522, 846, -3 },
		{ 561, 560, 555, 554, 549, 548, 543, 542, 75, 74, -2, -1, 7, 6, 35, 34, 11, -2, 69, 68, 117, 116, 537, 536, 531, 530, 525, 524, 848, 847 },
		{ 563, 562, 557, 556, 551, 550, 545, 544, 77, 76, -2, 33, 9, 8, 25, 24, -1, -2, 71, 70, 119, 118, 539, 538, 533, 532, 527, 526, 849, -3 },
		{ 565, 564, 571, 570, 577, 576, 583, 582, 589, 588, 595, 594, 601, 600, 607, 606, 613, 612, 619, 618, 625, 624, 631, 630, 637, 636, 643, 642, 851, 850 },
		{ 567, 566, 573, 572, 579, 578, 585, 584, 591, 590, 597, 596, 603, 602, 609, 608, 615, 614, 621, 620, 627, 626, 633, 632, 639, 638, 645, 644, 852, -3 },
		{ 569, 568, 575, 574, 581, 580, 587, 586, 593, 592, 599, 598, 605, 604, 611, 610, 617, 616, 623, 622, 629, 628, 635, 634, 641, 640, 647, 646, 854, 853 },
		{ 727, 726, 721, 720, 715, 714, 709, 708, 703, 702, 697, 696, 691, 690, 685, 684, 679, 678, 673, 672, 667, 666, 661, 660, 655, 654, 649, 648, 855, -3 },
		{ 729, 728, 723, 722, 717, 716, 711, 710, 705, 704, 699, 698, 693, 692, 687, 686, 681, 680, 675, 674, 669, 668, 663, 662, 657, 656, 651, 650, 857, 856 },
		{ 731, 730, 725, 724, 719, 718, 713, 712, 707, 706, 701, 700, 695, 694, 689, 688, 683, 682, 677, 676, 671, 670, 665, 664, 659, 658, 653, 652, 858, -3 },
		{ 733, 732, 739, 738, 745, 744, 751, 750, 757, 756, 763, 762, 769, 768, 775, 774, 781, 780, 787, 786, 793, 792, 799, 798, 805, 804, 811, 810, 860, 859 },
		{ 735, 734, 741, 740, 747, 746, 753, 752, 759, 758, 765, 764, 771, 770, 777, 776, 783, 782, 789, 788, 795, 794, 801, 800, 807, 806, 813, 812, 861, -3 },
		{ 737, 736, 743, 742, 749, 748, 755, 754, 761, 760, 767, 766, 773, 772, 779, 778, 785, 784, 791, 790, 797, 796, 803, 802, 809, 808, 815, 814, 863, 862 }
	};

	public MaxiCodeMode Mode = MaxiCodeMode.Mode4;

	private bool[,] modules;
	private double modulePitch;

	protected override void Validate()
	{
		base.Validate();
		if (Mode == MaxiCodeMode.Mode2 || Mode == MaxiCodeMode.Mode3)
		{
			Unsupported();
		}
		bool enhanced = Mode == MaxiCodeMode.Mode5;
		int secondaryData = enhanced ? 68 : 84;
		List<int> data = Encode(encodedBytes);
		if (data.Count > 9 + secondaryData)
		{
			throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
		}
		while (data.Count < 9 + secondaryData)
		{
			data.Add(33);   // pad
		}

		var codewords = new int[144];
		codewords[0] = (int)Mode;
		data.CopyTo(0, codewords, 1, 9);
		AddChecks(codewords, 0, 10, 10, 1);
		data.CopyTo(9, codewords, 20, secondaryData);
		int checks = 144 - 20 - secondaryData;
		// The secondary message: two halves, the even and the odd positions, each with its checks.
		for (int half = 0; half < 2; half++)
		{
			var part = new int[144];
			for (int i = half; i < secondaryData; i += 2)
			{
				part[i / 2] = codewords[20 + i];
			}
			AddChecks(part, 0, secondaryData / 2, checks / 2, 1);
			for (int i = 0; i < checks / 2; i++)
			{
				codewords[20 + secondaryData + 2 * i + half] = part[secondaryData / 2 + i];
			}
		}

		modules = new bool[Height, Width];
		for (int y = 0; y < Height; y++)
		{
			for (int x = 0; x < Width; x++)
			{
				int bit = ModuleMap[y, x];
				modules[y, x] = bit == -2 || bit >= 0 && ((codewords[bit / 6] >> (5 - bit % 6)) & 1) != 0;
			}
		}
	}

	protected override void Unsupported()
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// The characters as code set values: code set A to start, a latch between A and B (63), and a
	/// one-character shift to any other set that holds the character.
	/// </summary>
	private static List<int> Encode(byte[] bytes)
	{
		var result = new List<int>();
		int current = 0;
		foreach (byte b in bytes)
		{
			char c = (char)b;
			int value = CodeSets[current].IndexOf(c);
			if (value >= 0)
			{
				result.Add(value);
				continue;
			}
			int set = 0;
			while (set < CodeSets.Length && CodeSets[set].IndexOf(c) < 0)
			{
				set++;
			}
			if (set == CodeSets.Length)
			{
				throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
			}
			if (set <= 1)
			{
				result.Add(63);
				current = set;
			}
			else
			{
				result.Add(58 + set);
			}
			result.Add(CodeSets[set].IndexOf(c));
		}
		return result;
	}

	/// <summary>
	/// Writes the checks of codewords[start, start + count) after them: the remainder by
	/// (x - a^first)...(x - a^(first + checks - 1)) over GF(64).
	/// </summary>
	private static void AddChecks(int[] codewords, int start, int count, int checks, int first)
	{
		GaloisField256 field = GaloisField256.MaxiCodeField;
		GaloisPoly generator = field.One;
		for (int i = 0; i < checks; i++)
		{
			generator = generator.Multiply(new GaloisPoly(field, new[] { 1, field.Exp(first + i) }));
		}
		var data = new int[count];
		Array.Copy(codewords, start, data, 0, count);
		int[] remainder = new GaloisPoly(field, data).MultiplyByMonomial(checks, 1).Divide(generator)[1].Coefficients;
		Array.Clear(codewords, start + count, checks);
		Array.Copy(remainder, 0, codewords, start + count + checks - remainder.Length, remainder.Length);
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
			this.ModuleSize = Math.Max(RequestedSize.Width / Width, this.ModuleSize);
		}
	}

	protected override C1.Win.Interop.Size GetContentSize()
	{
		// Hexagons a module wide, pointed at top and bottom: rows are sqrt(3)/2 of a module apart.
		modulePitch = this.ModuleSize * Math.Sqrt(3) / 2;
		baseWidth = Width * this.ModuleSize;
		baseHeight = (Height - 1) * modulePitch + this.ModuleSize * 2 / Math.Sqrt(3);
		return new C1.Win.Interop.Size((int)baseWidth, (int)baseHeight);
	}

	protected override void DrawModules(IDrawingDevice device, Color color)
	{
		double w = this.ModuleSize, half = w / Math.Sqrt(3);
		double centerX = 0, centerY = 0, count = 0;
		for (int y = 0; y < Height; y++)
		{
			for (int x = 0; x < Width; x++)
			{
				double cx = (x + 0.5 + (y % 2) * 0.5) * w, cy = half + y * modulePitch;
				if (ModuleMap[y, x] == -3 && x < Width - 1)
				{
					centerX += cx;
					centerY += cy;
					count++;
				}
				if (modules[y, x])
				{
					DrawPolygon(device, new[]
					{
						new C1.Win.Interop.Point(cx, cy - half), new C1.Win.Interop.Point(cx + w / 2, cy - half / 2),
						new C1.Win.Interop.Point(cx + w / 2, cy + half / 2), new C1.Win.Interop.Point(cx, cy + half),
						new C1.Win.Interop.Point(cx - w / 2, cy + half / 2), new C1.Win.Interop.Point(cx - w / 2, cy - half / 2)
					});
				}
			}
		}

		// The bullseye fills the free centre: three dark rings and three light ones, the centre light.
		var center = new C1.Win.Interop.Point(centerX / count, centerY / count);
		double radius = double.MaxValue;
		for (int y = 0; y < Height; y++)
		{
			for (int x = 0; x < Width; x++)
			{
				if (ModuleMap[y, x] != -3)
				{
					double dx = (x + 0.5 + (y % 2) * 0.5) * w - center.X, dy = half + y * modulePitch - center.Y;
					radius = Math.Min(radius, Math.Sqrt(dx * dx + dy * dy) - half);
				}
			}
		}
		double ring = radius / 6;
		for (int i = 0; i < 3; i++)
		{
			DrawEllipseAt(device, center, ring * (5.5 - 2 * i), ring * (5.5 - 2 * i), ring);
		}
	}
}
