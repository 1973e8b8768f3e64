/*
 * Holds a Reed-Solomon codec over GF(2^m) and the record types used to read a LAS point-cloud file
 * header and its variable-length records. vEX builds a generator polynomial when it is
 * constructed. Its HWbW method corrects a received block in place by sizing scratch arrays and
 * handing them to qWbt. WEE reads the public header field by field from a DRAROVEL_Stream, checks
 * it in UWKE and formats it as text in jWKu. AEA reads one variable-length record, then rW0p
 * routes the payload by user ID and record ID, parsing the GeoKey directory into xEi.
 */
namespace Internal
{
    using System;
    using System.IO.Compression;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	using __Global = LorlaRel.RTL.__Global;

	internal partial class vEX
	{
		/// <summary>
		/// Bits per symbol (m); codeLength is derived from it as 2^m - 1.
		/// </summary>
		private int symbolBits;
		/// <summary>
		/// Number of symbol errors a block can correct (t); it fixes the 2t parity count and caps
		/// the error-locator degree in qWbt.
		/// </summary>
		private int errorCapacity;
		private int codeLength;
		/// <summary>
		/// codeLength minus 2t; for m = 8, t = 16 this gives 255 - 32 = 223.
		/// </summary>
		private int dataLength;
		/// <summary>
		/// Cleared by aWbi when it meets a negative value; while false, HWbW and qWbt return -1
		/// without touching the data.
		/// </summary>
		private bool isValid;
		/// <summary>
		/// The decoder treats -1 in index (exponent) form as the zero element, which is why its
		/// loops test for != -1 before looking up alphaTo.
		/// </summary>
		private int[] indexOf;
		private int[] alphaTo;
		/// <summary>
		/// 2t + 1 coefficients, built by aWbi and left in index form.
		/// </summary>
		private int[] generator;

		/// <summary>
		/// Builds the generator as the product of (x + alpha^i) for i = 1..2t in polynomial form,
		/// then converts the coefficients to index form. It reads alphaTo and indexOf, so the
		/// constructor calls gWbd first. For 2t = 4, factors for i = 2, 3, 4 are multiplied onto
		/// the seed, leaving five coefficients.
		/// </summary>
		internal void aWbi()
		{
			int i;
			int x;
			int i_dec;
			int ifeedback;
			int tmp;
			int count;

			i_dec = codeLength - dataLength;
			// Seeds the product with the degree-1 factor, using 2 as the polynomial-form value of
			// alpha.
			generator[0] = 2;
			generator[1] = 1;

			// Runs i from 2 through i_dec inclusive; count is bumped so the != test stops after
			// i_dec, and the block is skipped when i_dec < 2.
			count = i_dec;
			i = 2;
			if (i <= count)
			{
				count++;

				do
				{
					// Multiplying by (x + alpha^i) raises the degree by one, so the new leading
					// coefficient is 1.
					generator[i] = 1;

					x = 1;
					// Walks from the top coefficient down to index 1, so each step still reads the
					// old value of its lower neighbour.
					tmp = i - 1;
					if (tmp >= x)
					{
						x--;

						do
						{
							// A zero coefficient has no exponent, so it only takes the shifted
							// lower value; otherwise it becomes g[tmp-1] + g[tmp]*alpha^i.
							if (generator[tmp] != 0)
							{
								// A negative coefficient or exponent disables the codec before it
								// is used as a table index.
								if (generator[tmp] < 0)
								{
									isValid = false;
									return;
								}
								ifeedback = (indexOf[generator[tmp]] + i) % codeLength;
								if (ifeedback < 0)
								{
									isValid = false;
									return;
								}
								generator[tmp] = generator[(tmp - 1)] ^ alphaTo[ifeedback];
							}
							else
							{
								generator[tmp] = generator[(tmp - 1)];
							}

							tmp--;
						}
						while (tmp != x);
					}

					// The constant term is multiplied by alpha^i by adding exponents modulo
					// codeLength.
					generator[0] = alphaTo[((indexOf[generator[0]] + i) % codeLength)];
					i++;
				}
				while (i != count);
			}

			// Converts all i_dec + 1 coefficients to index form in place.
			count = i_dec;
			i = 0;
			if (i <= count)
			{
				count++;

				do
				{
					generator[i] = indexOf[generator[i]];
					i++;
				}
				while (i != count);
			}
		}

		/// <summary>
		/// Decodes one block in place. It computes 2t syndromes, runs Berlekamp's iteration for the
		/// error-locator polynomial, finds its roots by Chien search, then computes Forney-style
		/// error values that are XORed into data. Returns -1 if the codec is disabled or the errors
		/// can't be corrected, 0 if every syndrome is zero, and otherwise the count of corrected
		/// symbols. n is the parity count 2t.
		/// </summary>
		internal int qWbt(byte[] data, int[] recd, int[][] elp, int[] discrepancy, int[] degree,
			int[] uLu, int[] syndrome, int[] root, int[] location, int[] evaluator,
			int[] errorValue, int[] register, int n)
		{
			int rootCount;
			bool syndromeError;
			int i;
			int j;
			int pos;
			int step;
			int u;
			int res;

			if (!isValid)
			{
				res = -1;
				return res;
			}

			syndromeError = false;
			// The first loop covers positions n..codeLength-1 and the second 0..n-1, so each of
			// the codeLength positions is loaded once; data must hold at least codeLength bytes.
			pos = n;
			for (i = 0; i <= dataLength - 1; i++)
			{
				recd[pos] = indexOf[data[pos]];
				pos++;
			}
			pos = 0;
			for (i = dataLength; i <= codeLength - 1; i++)
			{
				recd[pos] = indexOf[data[pos]];
				pos++;
			}

			// Syndrome i is the received polynomial at alpha^i, summed by adding exponents recd[j]
			// + i*j, with zero symbols skipped; it is stored in index form.
			for (i = 1; i <= n; i++)
			{
				syndrome[i] = 0;
				for (j = 0; j <= codeLength - 1; j++)
				{
					if (recd[j] != -1)
						syndrome[i] = syndrome[i] ^ alphaTo[(recd[j] + i * j) % codeLength];
				}
				if (syndrome[i] != 0)
					syndromeError = true;
				syndrome[i] = indexOf[syndrome[i]];
			}

			// All-zero syndromes mean the block is already a codeword, so nothing is changed.
			if (!syndromeError)
			{
				res = 0;
				return res;
			}

			// Row 0 of elp is in index form (constant 1, rest -1) and row 1 in polynomial form
			// (constant 1, rest 0); discrepancies are kept in index form.
			discrepancy[0] = 0;
			discrepancy[1] = syndrome[1];
			elp[0][0] = 0;
			elp[1][0] = 1;
			for (i = 1; i <= n - 1; i++)
			{
				elp[0][i] = -1;
				elp[1][i] = 0;
			}

			degree[0] = 0;
			degree[1] = 0;
			uLu[0] = -1;
			uLu[1] = 0;

			step = 0;
			do
			{
				step++;

				// A zero discrepancy keeps the locator unchanged; the superseded row is turned
				// into index form so it can serve later as a correction row.
				if (discrepancy[step] == -1)
				{
					degree[step + 1] = degree[step];
					for (i = 0; i <= degree[step]; i++)
					{
						elp[step + 1][i] = elp[step][i];
						elp[step][i] = indexOf[elp[step][i]];
					}
				}
				else
				{
					// Picks the earlier step u with a nonzero discrepancy and the largest uLu
					// (step minus degree); u can end at 0, the seed row.
					u = step - 1;
					while ((discrepancy[u] == -1) && (u > 0))
					{
						u--;
					}
					if (u > 0)
					{
						i = u;
						do
						{
							i--;
							if ((discrepancy[i] != -1) && (uLu[u] < uLu[i]))
							{
								u = i;
							}
						}
						while (i > 0);
					}
					// The new degree is the larger of the current degree and degree[u] + step - u.
					if (degree[step] > (degree[u] + step - u))
					{
						degree[step + 1] = degree[step];
					}
					else
					{
						degree[step + 1] = degree[u] + step - u;
					}

					// New row = (d_step / d_u) * x^(step-u) * row u, where division is exponent
					// subtraction kept nonnegative by adding codeLength.
					for (i = 0; i <= n - 1; i++)
						elp[step + 1][i] = 0;

					for (i = 0; i <= degree[u]; i++)
					{
						if (elp[u][i] != -1)
							elp[step + 1][i + step - u] = alphaTo[(discrepancy[step] + codeLength - discrepancy[u] + elp[u][i]) % codeLength];
					}

					// Adds the current row, then converts that row to index form.
					for (i = 0; i <= degree[step]; i++)
					{
						elp[step + 1][i] = elp[step + 1][i] ^ elp[step][i];
						elp[step][i] = indexOf[elp[step][i]];
					}
				}
				uLu[step + 1] = step - degree[step + 1];

				// Next discrepancy is S_{step+1} plus the sum of S_{step+1-i} times locator
				// coefficient i, stored in index form at the end.
				if (step < n)
				{
					if (syndrome[step + 1] != -1)
					{
						discrepancy[step + 1] = alphaTo[syndrome[step + 1]];
					}
					else
					{
						discrepancy[step + 1] = 0;
					}
					for (i = 1; i <= degree[step + 1]; i++)
					{
						if ((syndrome[step + 1 - i] != -1) && (elp[step + 1][i] != 0))
							discrepancy[step + 1] = discrepancy[step + 1] ^ alphaTo[(syndrome[step + 1 - i] + indexOf[elp[step + 1][i]]) % codeLength];
					}

					discrepancy[step + 1] = indexOf[discrepancy[step + 1]];
				}
			}
			while ((step < n) && (degree[step + 1] <= errorCapacity));

			// step now points at the final locator row, since the loop stops after n steps or once
			// the degree exceeds t.
			step++;

			// More than t errors can't be corrected.
			if (degree[step] > errorCapacity)
			{
				res = -1;
				return res;
			}

			// The final row goes to index form, and register takes its coefficients 1..degree for
			// the root search.
			for (i = 0; i <= degree[step]; i++)
				elp[step][i] = indexOf[elp[step][i]];

			for (i = 1; i <= degree[step]; i++)
				register[i] = elp[step][i];

			rootCount = 0;
			// Chien search: each pass adds j to register[j], giving coefficient j times
			// alpha^(i*j), and u starts at 1 for the constant term. A zero sum marks alpha^i as a
			// root at position codeLength - i; with codeLength 255, i = 250 marks position 5.
			for (i = 1; i <= codeLength; i++)
			{
				u = 1;
				for (j = 1; j <= degree[step]; j++)
				{
					if (register[j] != -1)
					{
						register[j] = (register[j] + j) % codeLength;
						u ^= alphaTo[register[j]];
					}
				}

				if (u == 0)
				{
					root[rootCount] = i;
					location[rootCount] = codeLength - i;
					rootCount++;
				}
			}

			// When the root count differs from the locator degree the errors can't be placed, so
			// the block is reported uncorrectable.
			if (rootCount != degree[step])
			{
				res = -1;
				return res;
			}

			// Evaluator coefficient i is S_i + sigma_i + the sum of sigma_{i-j} S_j. The four
			// cases only split out zero terms so no -1 exponent is looked up, and the result is
			// kept in index form.
			for (i = 1; i <= degree[step]; i++)
			{
				if ((syndrome[i] != -1) && (elp[step][i] != -1))
				{
					evaluator[i] = alphaTo[syndrome[i]] ^ alphaTo[elp[step][i]];
				}
				else if ((syndrome[i] != -1) && (elp[step][i] == -1))
				{
					evaluator[i] = alphaTo[syndrome[i]];
				}
				else if ((syndrome[i] == -1) && (elp[step][i] != -1))
				{
					evaluator[i] = alphaTo[elp[step][i]];
				}
				else
				{
					evaluator[i] = 0;
				}

				for (j = 1; j <= i - 1; j++)
				{
					if ((syndrome[j] != -1) && (elp[step][i - j] != -1))
						evaluator[i] = evaluator[i] ^ alphaTo[(elp[step][i - j] + syndrome[j]) % codeLength];
				}

				evaluator[i] = indexOf[evaluator[i]];
			}

			for (i = 0; i <= codeLength - 1; i++)
				errorValue[i] = 0;

			// For each root, the numerator is 1 plus the sum of evaluator_j * alpha^(j*root). The
			// denominator is the product over the other roots of (1 + alpha^(location_j +
			// root_i)), summed as exponents. A nonzero quotient is XORed into that data byte.
			for (i = 0; i <= degree[step] - 1; i++)
			{
				pos = location[i];
				errorValue[pos] = 1;
				for (j = 1; j <= degree[step]; j++)
				{
					if (evaluator[j] != -1)
						errorValue[pos] = errorValue[pos] ^ alphaTo[(evaluator[j] + j * root[i]) % codeLength];
				}

				if (errorValue[pos] != 0)
				{
					errorValue[pos] = indexOf[errorValue[pos]];
					u = 0;
					for (j = 0; j <= degree[step] - 1; j++)
					{
						if (j != i)
							u += indexOf[1 ^ alphaTo[(location[j] + root[i]) % codeLength]];
					}
					u = u % codeLength;
					// With both exponents in 0..codeLength-1, adding codeLength keeps the
					// difference positive before the modulo.
					errorValue[pos] = alphaTo[(errorValue[pos] - u + codeLength) % codeLength];
					data[pos] = (byte)(data[pos] ^ errorValue[pos]);
				}
			}

			// Equals degree[step], the number of located error positions.
			res = rootCount;
			return res;
		}

		/// <summary>
		/// Derives the sizes from m and t, sizes the tables, then calls gWbd with the polynomial
		/// before aWbi, which reads alphaTo and indexOf. With m = 8, t = 16 this gives 255 symbols,
		/// 223 data symbols, 256-entry tables and a 33-coefficient generator.
		/// </summary>
		public vEX(uint polynomial, int m, int t)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();

			symbolBits = m;
			errorCapacity = t;
			codeLength = (1 << symbolBits) - 1;
			dataLength = codeLength - (errorCapacity * 2);
			isValid = true;

			int tmp = codeLength + 1;
			// Array.Resize on a null field allocates a new zeroed array.
			System.Array.Resize<int>(ref alphaTo, tmp);

			tmp = (codeLength + 1);
			System.Array.Resize<int>(ref indexOf, tmp);

			tmp = (codeLength - dataLength + 1);
			System.Array.Resize<int>(ref generator, tmp);

			gWbd(polynomial);
			aWbi();
		}

		/// <summary>
		/// Allocates fresh scratch arrays for one decode and returns qWbt's result, so no state
		/// carries over between blocks; data must hold codeLength bytes and is corrected in place.
		/// </summary>
		public int HWbW(byte[] data)
		{
			int n;
			int i;

			int[] recd = null;
			int[][] elp = null;
			int[] discrepancy = null;
			int[] degree = null;
			int[] uLu = null;
			int[] syndrome = null;
			int[] root = null;
			int[] location = null;
			int[] evaluator = null;
			int[] errorValue = null;
			int[] register = null;

			int res;

			if (!isValid)
			{
				res = -1;
				return res;
			}

			n = codeLength - dataLength; 

			System.Array.Resize<int>(ref recd, codeLength);

			// n + 2 locator rows of n coefficients, and discrepancy, degree and uLu slots for
			// steps 0..n+1; root and location need only t entries because qWbt gives up once the
			// degree passes t.
			int tmp = n + 2;
			System.Array.Resize<int[]>(ref elp, tmp);

			tmp = n + 2 - 1;
			i = 0;
			if (i <= tmp)
			{
				tmp++;

				do
				{
					System.Array.Resize<int>(ref elp[i], n);
					i++;
				}
				while (i != tmp);
			}

			tmp = n + 2;
			System.Array.Resize<int>(ref discrepancy, tmp);

			tmp = n + 2;
			System.Array.Resize<int>(ref degree, tmp);

			tmp = n + 2;
			System.Array.Resize<int>(ref uLu, tmp);

			tmp = n + 1;
			System.Array.Resize<int>(ref syndrome, tmp);

			System.Array.Resize<int>(ref root, errorCapacity);
			System.Array.Resize<int>(ref location, errorCapacity);

			tmp = errorCapacity + 1;
			System.Array.Resize<int>(ref evaluator, tmp);

			System.Array.Resize<int>(ref errorValue, codeLength);

			tmp = errorCapacity + 1;
			System.Array.Resize<int>(ref register, tmp);

			res = qWbt(data, recd, elp, discrepancy, degree, uLu, syndrome, root, location, evaluator, errorValue, register, n);
			
			return res;
		}
	}

	/// <summary>
	/// Holds six arrays that nothing here allocates.
	/// </summary>
	internal class dE7
	{
		internal sbyte[] FWbp;
		internal byte[] nWb7;
		internal sbyte[] CWbx;
		internal byte[] EWby;
		internal byte[] VWbk;
		internal sbyte[] OWbq;
		public dE7()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
		}
	}

	/// <summary>
	/// Holds state whose arrays are created with four slots each.
	/// </summary>
	internal class FEt
	{
		internal int PWbw;
		internal int oWbE;
		internal int iWbu;
		internal int BWbC;
		internal int nWbh;
		internal int OWbG;
		internal byte[] SWbo;
		internal int[] HWbR;
		internal int[] kWbn;
		internal byte[] oWb8;
		internal int RWba;
		internal int pWbD;
		internal int mWbF;
		internal int JWbr;
		internal int cWbS;
		internal int BWb4;
		internal int PWbf;
		internal int qWbc;
		internal dEa YWbI;
		internal dEa[] vWbY;
		internal int GWb1;
		internal int[] VWbB;
		internal byte[] xWbJ;
		internal byte[] FWbm;
		internal byte NWbZ;
		internal byte jWbj;
		internal byte WWb2;
		internal byte QWbP;
		internal int KWbL;
		internal int NWb5;
		internal int FWbv;
		internal int[][] lWbU;
		internal dE7[][] CWbO;
		internal int cWbz;
		internal int QWVd;
		internal uint yWVi;
		internal int CWVt;
		internal int[] QWVW;
		internal int wWVN;
		internal bool JWVA;

		public FEt()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			SWbo = new byte[4];
			HWbR = new int[4];
			kWbn = new int[4];
			oWb8 = new byte[4];
			vWbY = new dEa[4];
			VWbB = new int[4];
			xWbJ = new byte[4];
			FWbm = new byte[4];
			// Four row slots with no rows; each stays null until assigned.
			lWbU = new int[4][];

			// CWbO ends up as two rows of four dE7 slots, all null.
			dE7[][] tmp = new dE7[2][];
			for (int j = 0; j <= 1; j++)
			{
				tmp[j] = new dE7[4];
			}
			CWbO = tmp;

			QWVW = new int[4];
			
			CWbO[0] = new dE7[4];
			CWbO[1] = new dE7[4];
		}
	}

	/// <summary>
	/// Public header of a LAS file: dWKq resets it, sWKw reads it, UWKE checks it and jWKu formats
	/// it.
	/// </summary>
	internal class WEE
	{
		public byte[] fWKC;
		public ushort FWKh;
		public ushort LWKG;
		public uint rWKo;
		public ushort LWKR;
		public ushort nWKn;
		public byte[] zWK8;
		public byte wWKa;
		public byte SWKD;
		public byte[] fWKF;
		public byte[] HWKr;
		public ushort fWKS;
		public ushort PWK4;
		/// <summary>
		/// Header end offset: sWKw compares it with the stream position, and UWKE requires at least
		/// 227.
		/// </summary>
		public ushort MWKf;
		public uint RWKc;
		public uint jWKI;
		public byte NWKY;
		public ushort JWK1;
		public uint KWKB;
		/// <summary>
		/// Five 32-bit per-return counts, filled from cW0A when the 64-bit fields are read and
		/// these are zero.
		/// </summary>
		public uint[] hWKJ;
		public double QWKm;
		public double UWKZ;
		public double cWKj;
		public double mWK2;
		public double NWKP;
		public double YWKL;
		public double aWK5;
		public double bWKv;
		public double hWKU;
		public double DWKO;
		public double IWKz;
		public double sW0d;
		public ulong kW0i;
		public ulong lW0t;
		public uint mW0W;
		public ulong LW0N;
		public ulong[] cW0A;
		/// <summary>
		/// Bytes between the last field read and MWKf, read so the stream ends at the header end.
		/// </summary>
		public byte[] XW0g;

		/// <summary>
		/// Only zWK8, hWKJ and cW0A are allocated here; fWKC, fWKF and HWKr come from dWKq, so dWKq
		/// must run before sWKw.
		/// </summary>
		public WEE()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			zWK8 = new byte[8];
			hWKJ = new uint[5];
			cW0A = new ulong[15];
		}

		/// <summary>
		/// Zeroes every scalar, allocates the three fixed byte fields and drops XW0g. Array.Resize
		/// keeps existing contents, so the byte fields are not cleared on a repeat call, and zWK8,
		/// hWKJ and cW0A are untouched.
		/// </summary>
		public void dWKq()
		{
			System.Array.Resize<byte>(ref fWKC, 4);
			FWKh = 0;
			LWKG = 0;
			rWKo = 0;
			LWKR = 0;
			nWKn = 0;

			wWKa = 0;
			SWKD = 0;
			System.Array.Resize<byte>(ref fWKF, 32);
			System.Array.Resize<byte>(ref HWKr, 32);
			fWKS = 0;
			PWK4 = 0;
			MWKf = 0;
			RWKc = 0;
			jWKI = 0;
			NWKY = 0;
			JWK1 = 0;
			KWKB = 0;

			QWKm = 0;
			UWKZ = 0;
			cWKj = 0;
			mWK2 = 0;
			NWKP = 0;
			YWKL = 0;
			aWK5 = 0;
			bWKv = 0;
			hWKU = 0;
			DWKO = 0;
			IWKz = 0;
			sW0d = 0;
			kW0i = 0;
			lW0t = 0;
			mW0W = 0;
			LW0N = 0;

			XW0g = null;
		}

		/// <summary>
		/// Reads the header in stream order into the preallocated arrays. Which optional fields
		/// follow depends on the version bytes and MWKf already read.
		/// </summary>
		public void sWKw(DRAROVEL_Stream _fs)
		{
			_fs.ReadBytesCnt(fWKC, 4);
			_fs.ReadWord(ref FWKh, 2);
			_fs.ReadWord(ref LWKG, 2);
			_fs.ReadCardinal(ref rWKo, 4);
			_fs.ReadWord(ref LWKR, 2);
			_fs.ReadWord(ref nWKn, 2);
			_fs.ReadBytesCnt(zWK8, 8);

			_fs.ReadByte(ref wWKa, 1);
			_fs.ReadByte(ref SWKD, 1);
			_fs.ReadBytesCnt(fWKF, 32);
			_fs.ReadBytesCnt(HWKr, 32);
			_fs.ReadWord(ref fWKS, 2);
			_fs.ReadWord(ref PWK4, 2);
			_fs.ReadWord(ref MWKf, 2);
			_fs.ReadCardinal(ref RWKc, 4);
			_fs.ReadCardinal(ref jWKI, 4);
			_fs.ReadByte(ref NWKY, 1);
			_fs.ReadWord(ref JWK1, 2);
			_fs.ReadCardinal(ref KWKB, 4);

			for (int i = 0; i <= 4; i++)
				_fs.ReadCardinal(ref hWKJ[i], 4);

			_fs.ReadDouble(ref QWKm, 8);
			_fs.ReadDouble(ref UWKZ, 8);
			_fs.ReadDouble(ref cWKj, 8);
			_fs.ReadDouble(ref mWK2, 8);
			_fs.ReadDouble(ref NWKP, 8);
			_fs.ReadDouble(ref YWKL, 8);
			_fs.ReadDouble(ref aWK5, 8);
			_fs.ReadDouble(ref bWKv, 8);
			_fs.ReadDouble(ref hWKU, 8);
			_fs.ReadDouble(ref DWKO, 8);
			_fs.ReadDouble(ref IWKz, 8);
			_fs.ReadDouble(ref sW0d, 8);

			// One 8-byte field, only for version 1.3 or later with MWKf at least 235.
			if (wWKa == 1 && SWKD >= 3)
			{
				if (MWKf >= 235)
					_fs.ReadUInt64(ref kW0i, 8);
			}

			// 8 + 4 + 8 + 15 * 8 more bytes, only for version 1.4 or later with MWKf at least 375.
			if (wWKa == 1 && SWKD >= 4)
			{
				if (MWKf >= 375)
				{
					_fs.ReadUInt64(ref lW0t, 8);
					_fs.ReadCardinal(ref mW0W, 4);
					_fs.ReadUInt64(ref LW0N, 8);
					// backward compatibility
					if ((KWKB == 0) && (LW0N < 0xFFFFFFFF))
						KWKB = (uint)LW0N;

					// Each of the first five 64-bit counts also fills the matching 32-bit count
					// when that is zero and the value is below 0xFFFFFFFF.
					for (int i = 0; i <= 14; i++)
					{
						_fs.ReadUInt64(ref cW0A[i], 8);
						if (i < 5)
						{
							if ((hWKJ[i] == 0) && (cW0A[i] < 0xFFFFFFFF))
								hWKJ[i] = (uint)cW0A[i];
						}
					}
				}

			}

			// Position is compared directly with MWKf, so the header must start at stream position
			// 0; e.g. MWKf = 240 at position 235 reads 5 bytes, and nothing is read at or past
			// MWKf.
			long headersize = MWKf - _fs.Position;
			if (headersize > 0)
			{
				int intHSize = (int)headersize;
				System.Array.Resize<byte>(ref XW0g, intHSize);
				_fs.ReadBytesCnt(XW0g, (int)headersize);
			}
		}

		/// <summary>
		/// Accepts only the LASF signature, major version 1 with minor at most 4, MWKf of at least
		/// 227 and RWKc not inside the header; it only inspects fields, so it belongs after sWKw.
		/// </summary>
		public bool UWKE()
		{
			bool result = false;
			if (LorlaRel.RTL.__Global.ConvertAnsiString(fWKC, 4) != "LASF") return result;

			if (wWKa != 1 || SWKD > 4) return result;

			if (MWKf < 227) return result;

			if (RWKc < MWKf) return result;

			result = true;
			return result;
		}

		public string jWKu()
		{
			int i;
			string lasinfo;
			lasinfo = "Header : \r\n" +
				LorlaRel.RTL.__Global.Format(" FileSignature : %s", new object[] { LorlaRel.RTL.__Global.ConvertAnsiString(fWKC) }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" FileSourceID : %d", new object[] { (int)FWKh }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" GlobalEncoding : %d", new object[] { (int)LWKG }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" ProjectIDGUID : %u-%d-%d-x", new object[] { (int)rWKo, (int)LWKR, (int)nWKn }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" VersionMajor : %d.%d", new object[] { (int)wWKa, (int)SWKD }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" SystemIdentifier : %s ", new object[] { LorlaRel.RTL.__Global.ConvertAnsiString(fWKF) }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" GeneratingSoftware : %s ", new object[] {LorlaRel.RTL.__Global.ConvertAnsiString(HWKr) }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" FileCreationDayofYear : %d/%d", new object[] { (int)fWKS, (int)PWK4 }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" NumberofVariableLengthRecords : %u", new object[] { (int)jWKI }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" PointDataFormatID : %d", new object[] { (int)NWKY }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" Numberofpointrecords : %u", new object[] { (int)KWKB }) + "\r\n" +
				" Numberofpointsbyreturn : ";
			for (i = 0; i <= 4; i++)
				lasinfo += LorlaRel.RTL.__Global.IntToStr((long)hWKJ[i]) + " ";

			// The six bounds were read as max X, min X, max Y, min Y, max Z, min Z, so the
			// minimums come from bWKv, DWKO, sW0d and the maximums from aWK5, hWKU, IWKz.
			lasinfo += "\r\n" +
				LorlaRel.RTL.__Global.Format(" Xscalefactor : %f", new object[] {QWKm}) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" Yscalefactor : %f", new object[] { UWKZ }) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" Zscalefactor : %f", new object[] {cWKj}) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" Xoffset : %f", new object[] {mWK2}) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" Yoffset : %f", new object[] {NWKP}) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" Zoffset : %f", new object[] {YWKL}) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" MinX MinY MinZ : %f %f %f", new object[] {bWKv, DWKO, sW0d}) + "\r\n" +
				LorlaRel.RTL.__Global.Format(" MaxX MaxY MaxZ : %f %f %f", new object[] {aWK5, hWKU, IWKz});

			return lasinfo;
		}
	}

	/// <summary>
	/// GeoKey directory: a header of four 16-bit values, then WW0l entries of four 16-bit values
	/// each.
	/// </summary>
	internal class xEi
	{
		public ushort WW0K;
		public ushort dW00;
		public ushort dW06;
		public ushort WW0l;
		public tEr[] PW0T;

		/// <summary>
		/// BitConverter reads in the machine's byte order and throws if the source is short. The
		/// source needs 8 + 8 * WW0l bytes, for example 32 for three keys.
		/// </summary>
		public void QW0X(byte[] source)
		{
			int offset = 0;
			int i;

			WW0K = BitConverter.ToUInt16(source, offset);
			offset += 2;
			dW00 = BitConverter.ToUInt16(source, offset);
			offset += 2;
			dW06 = BitConverter.ToUInt16(source, offset);
			offset += 2;
			WW0l = BitConverter.ToUInt16(source, offset);
			offset += 2;

			int size = WW0l;
			// Sized to exactly WW0l entries, replacing earlier ones.
			Array.Resize(ref PW0T, size);
			for (i = 0; i <= WW0l - 1; i++)
			{
				PW0T[i].UW0b = BitConverter.ToUInt16(source, offset);
				offset += 2;
				PW0T[i].zW0V = BitConverter.ToUInt16(source, offset);
				offset += 2;
				PW0T[i].MW0Q = BitConverter.ToUInt16(source, offset);
				offset += 2;
				PW0T[i].wW0e = BitConverter.ToUInt16(source, offset);
				offset += 2;
			}
		}

		public string JW03()
		{
			int i;
			string GeoKeyDirectory;

			GeoKeyDirectory = LorlaRel.RTL.__Global.Format(" KeyDirectory Version : %d.%d.%d", new object[] { (int)WW0K, (int)dW00, (int)dW06 }) + "\r\n";
			GeoKeyDirectory += LorlaRel.RTL.__Global.Format(" NumberOfKeys : %d", new object[] { (int)WW0l }) + "\r\n";

			for (i = 0; i <= WW0l - 1; i++)
				GeoKeyDirectory += LorlaRel.RTL.__Global.Format("  KeyID : %d, TIFFTagLocation : %d, Count : %d, ValueOffset : %d",
					new object[] { (int)PW0T[i].UW0b, PW0T[i].zW0V, (int)PW0T[i].MW0Q, (int)PW0T[i].wW0e }) + "\r\n";
			return GeoKeyDirectory;
		}

		public xEi()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
		}
	}

	/// <summary>
	/// One variable-length record: NW0s reads it, rW0p routes its payload into typed fields and
	/// DW0H formats it.
	/// </summary>
	internal class AEA : DRAROVEL_Object
	{
		public ushort iW07;
		public byte[] WW0x;
		public ushort AW0y;
		public ulong uW0k;
		public byte[] zW0q;
		public byte[] MW0w;
		public xEi mW0E;
		public byte[] GW0u;
		public byte[] fW0C;
		public byte[] cW0h;
		public byte[] dW0G;
		public sEC iW0o;

		/// <summary>
		/// Frees the owned key directory before the base cleanup.
		/// </summary>
		protected internal override void doDestroy()
		{
			Object o;

			o = mW0E;
			__Global.FreeObject(ref o);
			mW0E = (xEi)o;

			base.doDestroy();
		}

		public AEA()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();

			iW07 = 0;
			Array.Resize<byte>(ref WW0x, 16);
			AW0y = 0;
			uW0k = 0;
			Array.Resize<byte>(ref zW0q, 32);
			MW0w = null;
			mW0E = null;
			GW0u = null;
			fW0C = null;
		}

		/// <summary>
		/// The record length is 2 bytes, or 8 when _extended is set. Lengths above int.MaxValue
		/// throw InvalidDataException before the payload is read. A zero length reads nothing and
		/// leaves MW0w as it was.
		/// </summary>
		public void NW0s(DRAROVEL_Stream _fs, bool _extended)
		{
			UInt16 r = 0;

			_fs.ReadWord(ref iW07, 2);
			_fs.ReadBytesCnt(WW0x, 16);
			_fs.ReadWord(ref AW0y, 2);

			if (!_extended)
			{
				_fs.ReadWord(ref r, 2);
				uW0k = r;
			}
			else
			{
				_fs.ReadUInt64(ref uW0k, 8);
			}
			_fs.ReadBytesCnt(zW0q, 32);

			if (uW0k > (ulong)int.MaxValue)
				throw new System.IO.InvalidDataException();

			if (uW0k > 0)
			{
				Array.Resize(ref MW0w, (int)uW0k);
				_fs.ReadBytesCnt(MW0w, (int)uW0k);
			}
		}

		/// <summary>
		/// Appends only the sections whose arrays are set; GW0u is printed one byte at a time as
		/// integers.
		/// </summary>
		public string DW0H()
		{
			int i;
			string AE;

			AE = LorlaRel.RTL.__Global.Format(" UserID      : %s", new object[] { LorlaRel.RTL.__Global.ConvertAnsiString(WW0x, 16) }) + "\r\n";
			AE += LorlaRel.RTL.__Global.Format(" RecordID    : %d", new object[] { (int)AW0y }) + "\r\n";
			AE += LorlaRel.RTL.__Global.Format(" Description : %s", new object[] { LorlaRel.RTL.__Global.ConvertAnsiString(zW0q, 32) }) + "\r\n";

			if (mW0E != null)
				AE += mW0E.JW03() + "\r\n";

			if (GW0u != null) {
				AE += " GeoDoubleParams : ";
				for (i = 0; i <= GW0u.Length - 1; i++)
					AE += LorlaRel.RTL.__Global.IntToStr((int)GW0u[i]) + " ";
				AE += "\r\n";
			}

			if (fW0C != null)
				AE += " GeoAsciiParams : " + LorlaRel.RTL.__Global.ConvertAnsiString(fW0C) + "\r\n";

			if (cW0h != null)
				AE += " OGSCSWKT : " + LorlaRel.RENNORIX.__Global.ugL(cW0h) + "\r\n";

			if (dW0G != null)
				AE += " OGSMTWKT : " + LorlaRel.RENNORIX.__Global.ugL(dW0G) + "\r\n";

			if (iW0o.uW0M != null)
				AE += " Classification : " + LorlaRel.RTL.__Global.ConvertAnsiString(iW0o.uW0M) + "\r\n";

			return AE;
		}

		/// <summary>
		/// Under LASF_Projection, record 34735 is parsed into mW0E. Records 34736, 34737, 2111 and
		/// 2112 share the payload array by reference as GW0u, fW0C, dW0G and cW0h. Other IDs and
		/// user IDs are ignored.
		/// </summary>
		public void rW0p()
		{
			string user;

			user = LorlaRel.RTL.__Global.ConvertAnsiString(WW0x);
			if (user == "LASF_Projection") {
				if (MW0w != null) {
					if (AW0y == 34735) {
						mW0E = new xEi();
						// If the payload is too short for its key count, QW0X throws; the
						// exception is swallowed and the partly filled directory is freed.
						try {
							mW0E.QW0X(MW0w);
						} catch (Exception) {
							Object o;

							o = mW0E;
							__Global.FreeObject(ref o);
							mW0E = (xEi)o;
						}
					}
					else if (AW0y == 34736)
						GW0u = MW0w;
					else if (AW0y == 34737)
						fW0C = MW0w;
					else if (AW0y == 2111)
						dW0G = MW0w;
					else if (AW0y == 2112)
						cW0h = MW0w;
				}
			} else if (user == "LASF_Spec") {
				if (MW0w != null) {
					// The first payload byte goes to BW09 and the next 16 to uW0M, so the payload
					// needs at least 17 bytes.
					if (AW0y == 0) {
						iW0o.BW09 = MW0w[0];
						Array.Resize<byte>(ref iW0o.uW0M, 16);
						Buffer.BlockCopy(MW0w, 1, iW0o.uW0M, 0, 16);
					}
				}
			}
		}
	}
}
