/*
 * Reads R2004-family DWG files whose section data is stored in pages that must be decoded before
 * use. smsO decodes a 108-byte header block and reads two system pages through ReadSystemPage: a
 * page table, then a section map. From these it fills dWgx with Hga section descriptors, keyed by
 * Ob9 of each name, and each descriptor holds its sg7 pages in ftzY. mmsR, Nmsh and mmsg each look
 * up one section, rebuild it into the shared sectionData buffer with ReadSection, and pass a vgy
 * over that buffer to the base-class parsers. kms1, MmsU and CmsD reuse whatever sectionData and
 * sectionSize the last of those calls left, so the order of calls matters.
 */
using System;
using System.Collections.Generic;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.IO;

namespace Internal
{
	// DWG R2004/R2010/R2013 file reader
	internal class Lgz
		: Bgv
	{
		/// <summary>
		/// Shared by every ReadSection call and resized to pages × page size, so each section read
		/// replaces the previous one.
		/// </summary>
		internal byte[] sectionData;// decompressed section data
		/// <summary>
		/// Set from the section's Etz4 after each ReadSection call; kms1, MmsU and CmsD use it as
		/// the readable length.
		/// </summary>
		internal ulong sectionSize;  // length of section 
		internal uint codePage; // DWGCODEPAGE value

		// decompress page
		internal bool ReadSystemPage(byte[] output, uint size)
		{
			uint xor;

			byte[] key = null;
			byte[] ly = null;

			// The first value read is the number of compressed bytes to read and decompress below;
			// the next two values are read only to advance the stream.
			xor = NWgT.Otzi();

			NWgT.Otzi(); // comp size

			NWgT.Otzi(); // decomp size

			Array.Resize(ref key, 20);
			NWgT.UtOB(-160);
			NWgT.mtzx(ref key, 20);

			// Bytes 16–19 of the 20-byte key are cleared before it is hashed, so the hash is
			// computed with that field set to zero.
			int i = 16;// skip the first 16
			while (i < 20)
			{
				key[i] = 0;
				i++;
			}

			uint hash = RWga(0, key, 20);

			// The xor bytes read into ly are decompressed into the caller's output buffer, using
			// the caller's size as the output length; every path that returns gives true.
			Array.Resize(ref ly, (int)xor);
			NWgT.mtzx(ref ly, (int)xor);

			uint hash0 = RWga(hash, ly, xor);

			DwgDecompressor.tWgZ(ly, output, xor, size);

			return true;
		}

		// convert section
		internal bool ReadSection(Hga section)
		{
			sg7 ucs;

			byte[] ly = null;
			byte[] reed = null;
			byte[] srec = null;
			vgy ic;

			uint hash;
			uint hash0;

			// to be sure resized to enough capacity
			ulong total = (ulong)section.ftzI * (ulong)section.Gtzf;
			// The product is checked before the cast to int; for example, 3 pages of 0x7400 give
			// 0x15C00 bytes, which is well inside the limit.
			if (total > (ulong)int.MaxValue)
				return false;

			int capacity = (int)total;

			Array.Resize(ref sectionData, capacity);

			// Each sg7 page carries its own target offset Ptzn, so the place a page lands in
			// sectionData does not depend on the order the dictionary is walked.
			if (section.ftzY != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<uint, object> __item in section.ftzY)
				{
					ucs = (sg7)__item.Value;

					if (!NWgT.CtOf(ucs.JtzG))
						return false;

					// A 32-byte page header is read at the page's JtzG position and passed to VWgj
					// with JtzG before its fields are parsed.
					Array.Resize(ref ly, 32);
					NWgT.mtzx(ref ly, 32);
					DwgDecompressor.VWgj(ly, 32, (uint)ucs.JtzG);

					// Of the eight header fields, only compsize and uncompsize are stored; the
					// other six are read only to advance ic.
					ic = new vgy(ly, 32, IWgM);
					try
					{
						ic.Otzi();   // pagetype
						ic.Otzi();   // offset
						ucs.Ytz8 = ic.Otzi();   // compsize
						ucs.Etza = ic.Otzi();   // uncompsize
						ic.Otzi();   // unknown
						ic.Otzi();   // unknown
						ic.Otzi();   // hash0
						ic.Otzi();   // hash1
					}
					finally
					{
						object __o = ic;
						LorlaRel.RTL.__Global.FreeObject(ref __o);
					}

					// read and decompress
					if ((ulong)ucs.Ytz8 > (ulong)int.MaxValue)
						return false;

					capacity = (int)ucs.Ytz8;
					Array.Resize(ref reed, capacity);

					// The page data starts right after the 32-byte header, hence the position JtzG
					// + 32.
					if (!NWgT.CtOf(ucs.JtzG + 32))
						return false;

					NWgT.mtzx(ref reed, (int)ucs.Ytz8);
					// hash0 covers the compressed page data, and hash then covers the header with
					// bytes 24–27 cleared.
					hash0 = RWga(0, reed, (uint)ucs.Ytz8);

					int j = 24;// skip first 24 bytes
					while (j < 28)
					{
						ly[j] = 0;
						j++;
					}

					hash = RWga(hash0, ly, 32);

					// The decompressed length is taken from the section's page size Gtzf,
					// replacing the uncompsize just read from the page header.
					ucs.Etza = section.Gtzf;

					// This check makes sure Ptzn + Etza fits in sectionData, and it is written as
					// a subtraction so the sum cannot overflow; for example, with 0x15C00 bytes
					// and Etza 0x7400, Ptzn may be at most 0xE800.
					if ((ulong)ucs.Etza > (ulong)sectionData.Length ||
						(ulong)ucs.Ptzn > (ulong)sectionData.Length - (ulong)ucs.Etza)
						return false;

					capacity = (int)ucs.Etza;
					Array.Resize(ref srec, capacity);

					// Each page is decompressed into srec and then copied to its Ptzn offset in
					// sectionData.
					DwgDecompressor.tWgZ(reed, srec, (uint)ucs.Ytz8, (uint)ucs.Etza);
					Buffer.BlockCopy(srec, 0, sectionData, (int)ucs.Ptzn, (int)ucs.Etza);
				}
			}

			// The section's declared length Etz4 must fit in the buffer, because callers build a
			// vgy of Etz4 bytes over sectionData.
			if ((ulong)section.Etz4 > (ulong)sectionData.Length)
				return false;

			return true;
		}

		// generate pseudo-random sequence
		internal void GenerateRandomSequence()
		{
			int a, b, c;
			byte[] sequence = null;

			// Fills 0x114 bytes with a linear congruential step, b = b × 0x343FD + 0x269EC3, using
			// int wraparound and keeping bits 16–23 of each state; starting from b = 1, the first
			// state is 0x29E2C0, which gives the byte 0x29.
			a = 0x114;
			Array.Resize(ref sequence, a);

			c = 0;
			b = 1;
			while (a > 0)
			{
				b = 0x343FD * b;
				b += 0x269EC3;
				sequence[c] = (byte)(b >> 16);
				a--;
				c++;
			}
		}

		// read R2004/R2010/R2013 file header
		internal override bool jmsM()
		{
			ushort uk;
			uint hx, yx, zx;

			// dWgp comes from the first read and rWgH from the third, uk is passed to GWg3 and
			// codePage is kept; hx, yx, zx and the other reads only advance NWgT.
			if (!NWgT.CtOf(11))
				return false;

			dWgp = NWgT.htOO();
			NWgT.htOO();
			rWgH = NWgT.Otzi();
			NWgT.htOO();
			NWgT.htOO();
			uk = NWgT.utOz();
			GWg3(uk);
			NWgT.htOO();
			NWgT.htOO();
			NWgT.htOO();
			codePage = NWgT.Otzi();//dd DWGCODEPAGE#     
			hx = NWgT.Otzi();
			yx = NWgT.Otzi();
			zx = NWgT.Otzi();
			NWgT.Otzi();

			return true;
		}

		// R2004/R2010/R2013, header
		internal override bool smsO()
		{
			byte[] vkey = null;
			byte[] pageData = null;
			byte[] name = null;
			vgy ic;

			ulong pagemapid;
			int i, j;

			uint sectionMapId;
			long offset;

			int uncompsize, compsize;
			uint idpage, pagesize, pagetype, numpages;

			sg7 ucs, pagemap = null;
			Hga hs = null;
			string text;

			if (!NWgT.CtOf(128))
				return false;

			Array.Resize(ref vkey, 108);

			compsize = 108;
			j = 0;

			// Each of the 108 bytes read is XORed with the entry at the same index in x3U to give
			// vkey.
			for (i = 0; i < 108; ++i)
			{
				byte s = NWgT.htOO();

				vkey[i] = (byte)(LorlaRel.RENNORIX.__Global.x3U[i] ^ s);
			}

			ic = new vgy(vkey, 108, IWgM);
			try
			{
				text = LorlaRel.RENNORIX.__Global.AbM(vkey);

				// Only numpages, pagemapid and sectionMapId are kept from this block; pagemapid
				// has 256 added before it is used as a position.
				ic.CtOf(12); // size check
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.GtzN();
				ic.GtzN();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				numpages = ic.Otzi();
				pagemapid = ic.GtzN();
				pagemapid += 256; // compensation
				sectionMapId = ic.Otzi();
				ic.Otzi();
				ic.Otzi();
				ic.Otzi();

			}
			finally
			{
				object __o = ic;
				LorlaRel.RTL.__Global.FreeObject(ref __o);
			}

			for (i = 104; i < 108; ++i)
			{
				vkey[i] = 0;
			}

			j = 0;

			// The twenty bytes after the header block are read and discarded.
			for (i = 0; i < 20; ++i)
			{
				NWgT.htOO();
			}

			if (!NWgT.CtOf(pagemapid))
				return false;

			pagetype = NWgT.Otzi();
			uncompsize = (int)NWgT.Otzi();

			// The first system page must have type 0x41630E3B. A size that becomes negative after
			// the int cast is rejected; for example, 0xFFFFFFFF becomes -1.
			if (pagetype != 0x41630E3B)
			{
				LorlaRel.RENNORIX.__Global.Jbs("\\nWARNING: bad page type, was expected $41630e3b instead\\n");
				return false;
			}

			if (uncompsize < 0)
				return false;

			Array.Resize(ref pageData, uncompsize);

			ReadSystemPage(pageData, (uint)uncompsize);

			// The finally block frees every sg7 still held in pages, so any page moved into a
			// section's ftzY is removed from pages first.
			LorlaRel.RTL.TDictionary<long, sg7> pages = new LorlaRel.RTL.TDictionary<long, sg7>();
			try
			{
				ic = new vgy(pageData, uncompsize, IWgM);

				try
				{
					// read loop for dictionary
					idpage = 0x100;
					offset = 0;
					// Each entry has two values. idpage starts at 0x100 and grows by each entry's
					// pagesize, so entries of size 0x7400 and 0x400 get 0x100 and 0x7500. A
					// negative first value marks an entry with four extra values; that entry is
					// skipped and not added to pages.
					while (offset < uncompsize)
					{
						compsize = (int)ic.Otzi();
						pagesize = ic.Otzi();
						offset += 8;

						if (compsize < 0)
						{
							ic.Otzi();
							ic.Otzi();
							ic.Otzi();
							ic.Otzi();
							offset += 16;
						}
						else
						{
							pages.Add(compsize, new sg7(compsize, idpage, pagesize));
						}

						idpage += pagesize;
					}
				}
				finally
				{
					object __o = ic;
					LorlaRel.RTL.__Global.FreeObject(ref __o);
				}

				// The section map is the page whose key equals sectionMapId; if no such page
				// exists, the read stops.
				if (!pages.TryGetValue((long)sectionMapId, out pagemap))
					return false;

				if (!NWgT.CtOf(pagemap.JtzG))
					return false;

				pagetype = NWgT.Otzi();
				uncompsize = (int)NWgT.Otzi();

				// The section map page must have type 0x4163003B.
				if (pagetype != 0x4163003B)
				{
					LorlaRel.RENNORIX.__Global.Jbs("\\nWARNING: bad page type, was expected $4163003b instead\\n");
					return false;
				}

				if (uncompsize < 0)
					return false;

				Array.Resize(ref pageData, uncompsize);

				ReadSystemPage(pageData, (uint)uncompsize);

				ic = new vgy(pageData, uncompsize, IWgM);
				try
				{
					// process page map

					numpages = ic.Otzi();
					ic.Otzi(); // maximum decompressed size of a section data page 
					ic.Otzi(); // unknown or relocated 0x240 
					ic.Otzi(); // unknown 
					ic.Otzi(); // unknown 

					i = 0;
					while (i < numpages)
					{
						hs = new Hga();

						hs.Etz4 = ic.GtzN(); // dictionary id
						hs.ftzI = ic.Otzi(); // number of pages
						hs.Gtzf = ic.Otzi();  // page size
						ic.Otzi(); // unknown 

						hs.dtzr = ic.Otzi(); // compressed
						hs.atzD = (int)ic.Otzi(); // section id
						hs.wtzS = ic.Otzi(); // encrypted
						Array.Resize(ref name, 64);
						ic.mtzx(ref name, 64);

						hs.MtzF = LorlaRel.RENNORIX.__Global.AbM(name); // section name

						if (hs.ftzI > 0)
						{
							// read page id and sections
							int kk = (int)(hs.ftzI - 1);
							j = 0;
							while (j <= kk)
							{
								// For a page id missing from pages, its two following values are
								// still read so that ic stays aligned. A page that is found gets
								// its parent value and its Ptzn offset, moves into the section's
								// ftzY, and is removed from pages so the final cleanup does not
								// free it.
								long lya = (long)ic.Otzi(); // id key

								if (!(pages.TryGetValue(lya, out ucs)))
								{
									ic.Otzi(); // 0
									ic.GtzN(); // null
									pages.Remove(lya);
								}
								else
								{
									ucs.jtzR = ic.Otzi(); // parent dictionary
									ucs.Ptzn = ic.GtzN(); // child page
									hs.ftzY.Add((uint)lya, ucs); // add keys to dictionary                                
									pages.Remove(lya);
								}

								j++;
							}
						}

						// A named section is stored in dWgx under Ob9 of its name, replacing any
						// earlier entry with that key; a section without a name is freed.
						if ((hs.MtzF != null) && hs.MtzF.Length > 0)
						{
							dWgx.AddOrSetValue(LorlaRel.RENNORIX.__Global.Ob9(hs.MtzF), hs);
						}
						else
						{
							pages.Remove(hs.atzD);
							{
								object _ = hs;
								LorlaRel.RTL.__Global.FreeObject(ref _);
								hs = (Hga)_;
							}
						}

						i++;
					}

				}
				finally
				{
					object __o = ic;
					LorlaRel.RTL.__Global.FreeObject(ref __o);
				}


			}
			finally
			{
				if (pages != null)
				{
					foreach (sg7 __item in pages.Values)
					{
						LorlaRel.RTL.__Global.FreeObjectNotNil(__item);
					}
				}
				{
					object _ = pages;
					LorlaRel.RTL.__Global.FreeObject(ref _);
					pages = (LorlaRel.RTL.TDictionary<long, sg7>)_;
				}
			}

			// The result of wtz7 on NWgT decides what the method returns.
			if (!NWgT.wtz7())
				return false;

			return true;
		}

		// file header, R2004/R2010/R2013
		internal override bool mmsR(zgt a)
		{
			vgy ic;
			Hga vm = dWgx[Ggj._2]; // find header section

			if (vm.atzD < 0)
				return false;

			// sectionSize is set even when ReadSection fails.
			bool result = ReadSection(vm);
			sectionSize = vm.Etz4;

			if (result)
			{
				ic = new vgy(sectionData, (int)vm.Etz4, IWgM);
				try
				{
					jWgg(ic, Ggj._2, true);

					// For TPv._dfw_20210000, the same vgy is passed as both stream arguments of
					// LWgd; otherwise a second vgy over the same bytes is passed.
					if (jWg9 == TPv._dfw_20210000)
						result = LWgd(a, ic, ic);
					else
					{
						vgy ic2 = new vgy(sectionData, (int)vm.Etz4, IWgM);
						try
						{
							result = LWgd(a, ic, ic2);
						}
						finally
						{
							object __o = ic2;
							LorlaRel.RTL.__Global.FreeObject(ref __o);
						}
					}
				}
				finally
				{
					object __o = ic;
					LorlaRel.RTL.__Global.FreeObject(ref __o);
				}

			}

			// sectionData is dropped after parsing, so a later kms1, MmsU or CmsD call finds null
			// unless another section has been read first.
			sectionData = null;

			return result;
		}

		// R2004/R2010/R2013, classes
		internal override bool Oms9()
		{
			// No section is read here; the method returns true.
			return true;
		}

		// objects
		internal override bool Nmsh()
		{
			Hga vm = dWgx[Ggj._16];
			vgy ic;
			bool r;


			if (vm.atzD < 0)
				return false;

			r = ReadSection(vm);
			sectionSize = vm.Etz4;

			if (r)
			{
				ic = new vgy(sectionData, (int)sectionSize, IWgM);
				try
				{
					// UWgi gets start 0 and the section length, because positions now refer to
					// sectionData rather than to the file.
					r = UWgi(ic, 0, (uint)vm.Etz4);
				}
				finally
				{
					object __o = ic;
					LorlaRel.RTL.__Global.FreeObject(ref __o);
				}
			}

			sectionData = null;

			return r;
		}

		// tables
		internal override bool mmsg(zgt a)
		{
			vgy ic;
			bool r;

			Hga vm = dWgx[Ggj._11];

			if (vm.atzD < 0)
				return false;

			r = ReadSection(vm);
			sectionSize = vm.Etz4;

			if (r)
			{
				ic = new vgy(sectionData, (int)sectionSize, IWgM);

				try
				{
					r = bWgt(a, ic);
				}
				finally
				{
					object __o = ic;
					LorlaRel.RTL.__Global.FreeObject(ref __o);
				}
			}

			// Unlike mmsR and Nmsh, this method keeps sectionData, so a later kms1, MmsU or CmsD
			// call reads this section.
			return r;
		}

		// blocks
		internal override bool kms1()
		{
			// Reads from the sectionData and sectionSize left by the last section read.
			vgy ic = new vgy(sectionData, (int)sectionSize, IWgM);
			try
			{
				return tWgW(ic);
			}
			finally
			{
				object __o = ic;
				LorlaRel.RTL.__Global.FreeObject(ref __o);
			}
		}

		// header vars
		internal override bool MmsU()
		{
			vgy ic = new vgy(sectionData, (int)sectionSize, IWgM);
			try
			{
				return aWgA(ic);
			}
			finally
			{
				object __o = ic;
				LorlaRel.RTL.__Global.FreeObject(ref __o);
			}
		}

		// entities
		internal override bool CmsD()
		{
			vgy ic = new vgy(sectionData, (int)sectionSize, IWgM);
			try
			{
				return yWgN(ic);
			}
			finally
			{
				object __o = ic;
				LorlaRel.RTL.__Global.FreeObject(ref __o);
			}
		}

		public Lgz(System.IO.Stream stream, TPv version) : base(stream, version)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
		}

	}
}
