/*
 * Reads R15 DWG files, where each section sits at an address and size given by locator records and
 * needs no decompression. smsO stores those records in dWgx, mapping record numbers 0–5 to Ggj
 * keys, with each Hga holding the address in etzc and the size in Etz4. mmsR and Oms9 copy their
 * section into a byte buffer and parse it through a vgy. Nmsh, mmsg, kms1, CmsD and MmsU read
 * straight from the file stream NWgT.
 */
using System;
using System.Linq;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.IO;

namespace Internal
{
	// DWG R15 file reader
	internal class Ng3
		: Bgv
	{
		// read R15 DWG header
		internal override bool jmsM()
		{
			ushort a, b;

			// rWgH is read, then two values follow; only the second, b, is passed to GWg3.
			if (!NWgT.CtOf(13))
				return false;

			rWgH = NWgT.Otzi();

			a = NWgT.utOz();
			b = NWgT.utOz();

			GWg3(b);

			return true;
		}

		// read section locator records
		internal override bool smsO()
		{
			uint ms;
			int i;
			byte s;
			uint a, b;
			Hga c;
			uint xor, hh;

			if (!NWgT.CtOf(21))
				return false;

			// Records numbered above 5 are read but not stored.
			ms = NWgT.Otzi(); // number of records

			for (i = 0; i < ms; ++i)
			{
				s = NWgT.htOO(); // RC Record #  
				a = NWgT.Otzi(); // RL address  
				b = NWgT.Otzi(); // RL size  

				c = new Hga();
				c.atzD = s;
				c.Etz4 = b;
				c.etzc = a;

				if (s == 0)
				{
					dWgx.Add(Ggj._2, c);
				}
				else if (s == 1)
				{
					dWgx.Add(Ggj._3, c);
				}
				else if (s == 2)
				{
					dWgx.Add(Ggj._16, c);
				}
				else if (s == 3)
				{
					dWgx.Add(Ggj._6d, c);
				}
				else if (s == 4)
				{
					dWgx.Add(Ggj._1p, c);
				}
				else if (s == 5)
				{
					dWgx.Add(Ggj._8b, c);
				}
			}

			if (!NWgT.wtz7()) // crc
				return false;

			xor = 0;

			switch (ms)
			{
				case 3:
					xor ^= 0xA598;
					break;

				case 4:
					xor ^= 0x8101;
					break;

				case 5:
					xor ^= 0x3CC4;
					break;

				case 6:
					xor ^= 0x8461;
					break;
			}

			hh = NWgT.utOz(); // we're not interested in hh

			jWgg(NWgT, Ggj._14, false);

			return true;
		}

		// file header, R15
		internal override bool mmsR(zgt a)
		{
			Hga h = dWgx[Ggj._2];

			vgy ic;
			byte[] ly = null;

			if (h.atzD < 0)
				return false;

			// The header section is read as Etz4 bytes starting at address etzc and is parsed from
			// that buffer.
			if (!NWgT.CtOf(h.etzc))
				return false;

			int size = (int)h.Etz4;
			Array.Resize(ref ly, size);
			NWgT.mtzx(ref ly, (int)h.Etz4);

			ic = new vgy(ly, (int)h.Etz4, IWgM); // create stream from buffer

			try
			{
				jWgg(ic, Ggj._2, true);

				return LWgd(a, ic, ic);
			}
			finally
			{
				object __o = ic;
				LorlaRel.RTL.__Global.FreeObject(ref __o);
			}

		}

		// R15, classes
		internal override bool Oms9()
		{
			Hga h = dWgx[Ggj._3];

			vgy ic;
			byte[] ly = null;

			uint size;

			if (h.atzD < 0)
				return false;

			if (!NWgT.CtOf(h.etzc))
				return false;

			jWgg(NWgT, Ggj._3, true);

			size = NWgT.Otzi();

			// A size other than Etz4 − 38 only prints a warning, and reading continues with the
			// value read; for example, Etz4 = 100 expects 62.
			if (size != h.Etz4 - 38)
			{
				LorlaRel.RENNORIX.__Global.Jbs("\\nWARNING readDwgClasses size is invalid\\n");
			}

			int osize = (int)size;
			Array.Resize(ref ly, osize);
			NWgT.mtzx(ref ly, (int)size);

			ic = new vgy(ly, (int)size, IWgM);  // create stream from buffer

			try
			{
				// Because size is decremented first, class records are parsed while YtOc is below
				// size − 1, so with size 62 the loop runs while YtOc < 61; each dgh is stored in
				// DWgy under its ttzL.
				size--; // skipping size
				while (size > ic.YtOc())
				{
					dgh c = new dgh();
					c.qtz1(jWg9, ic, ic);
					DWgy.Add((uint)c.ttzL, c);
				}

				// After the buffer, one more value is read from NWgT and jWgg is called with
				// false; the method's result comes from ic.wtz7.
				NWgT.utOz();

				jWgg(NWgT, Ggj._3, false);

				return ic.wtz7();
			}
			finally
			{
				object __o = ic;
				LorlaRel.RTL.__Global.FreeObject(ref __o);
			}

		}

		// objects
		internal override bool Nmsh()
		{
			Hga h = dWgx[Ggj._16];

			if (h.atzD < 0)
				return false;

			// UWgi gets the section's file address and size and reads objects directly from NWgT.
			return UWgi(NWgT, (uint)h.etzc, (uint)h.Etz4);
		}

		// tables
		internal override bool mmsg(zgt a)
		{
			return bWgt(a, NWgT);
		}

		// blocks
		internal override bool kms1()
		{
			return tWgW(NWgT);
		}

		// entities
		internal override bool CmsD()
		{
			return yWgN(NWgT);
		}

		// header vars
		internal override bool MmsU()
		{
			return aWgA(NWgT);
		}

		public Ng3(System.IO.Stream stream, TPv version) : base(stream, version)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
		}
	}
}
