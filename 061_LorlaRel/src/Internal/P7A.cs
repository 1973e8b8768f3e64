/*
 * Loads a font file into an in-memory stream, reads its directory of tagged tables, and parses the
 * header, metric, offset and optional tables into fields that later glyph queries read back. OiEo
 * copies a stream in and runs GiEV. ViER does the same from a file path, and KiEn finds a file in
 * a global registered-font list by name, weight and italic flag. After a successful load, tiEh
 * gates the queries: KiEw and JiE8 decode a glyph's outline through GiEM, and IiEy reads per-glyph
 * horizontal metrics. Every reader seeks QiE1 itself before reading, so calls must not be
 * interleaved on one instance.
 */
namespace Internal
{
	using System;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	using System.Drawing;

	internal partial class P7A : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal bool siEc;
		/// <summary>
		/// Usage counter raised by CiEE and lowered by viEu around each OiEo load.
		/// </summary>
		internal int ViEI;
		internal System.DateTime DiEY;
		/// <summary>
		/// Holds the whole font's bytes; all table offsets below are absolute positions in this
		/// stream.
		/// </summary>
		internal LorlaRel.RENNORIX.DRAROVEL_Stream QiE1;
		internal bool WiEB;
		internal bool eiEJ;
		internal bool siEm;
		internal int YiEZ;
		internal n7I viEj;
		/// <summary>
		/// Directory entries, one per table; fiul is used as the table's start offset and GiuT as
		/// its byte length.
		/// </summary>
		internal C7B [ ] YiE2;
		/// <summary>
		/// Eleven slots, each holding an index into YiE2 for one known table or -1 when that table
		/// is absent.
		/// </summary>
		internal int [ ] niEP;
		internal x79 HiEL;
		internal a7O xiE5;
		internal R7W miEv;
		internal o7N ziEU;
		internal n76 YiEO;
		internal Y7o UiEz;
		internal I74 siud;
		/// <summary>
		/// Short-form glyph offsets, stored halved and doubled on use in GiEM; used when xiE5.PiCu
		/// is 0, otherwise jiut holds full 32-bit offsets.
		/// </summary>
		internal ushort [ ] Oiui;
		internal uint [ ] jiut;
		internal l7m [ ] BiuW;
		internal byte [ ] YiuN;
		internal b7x [ ] tiuA;
		internal g7H [ ] Fiug;
		internal int Niub;
		/// <summary>
		/// Glyph indices whose composite outline is being expanded, so a composite that refers back
		/// to itself stops instead of recursing forever.
		/// </summary>
		private readonly System.Collections.Generic.HashSet<ushort> glyphsInProgress = new System.Collections.Generic.HashSet<ushort>();

		/// <summary>
		/// Reads the directory, maps known tags to slots, then parses the required tables in a
		/// fixed order; returns true only when every required table is present and parses.
		/// </summary>
		internal bool GiEV()
		{
			var result = false;

			var rc = LorlaRel.RENNORIX.__Global.HNq( QiE1, out var dir ) ;
			if ( !rc )
			  return result;

			var cnt = (int)dir.LiuQ;
			var i = 0;
			// Resets all eleven slots; niEP must already have its eleven entries, which the
			// constructor allocates.
			while ( i <= 10 )
			{
				niEP[i] = -1;
				i = i + 1 ;
			}
			System.Array.Resize( ref YiE2, cnt ) ;
			
			var r = cnt - 1 ;
			i = 0;
			while ( i <= r )
			{
				// Each directory entry is four big-endian 32-bit values; a short read aborts the
				// load with false.
				rc = QiE1.ReadCardinalBE( ref YiE2[i].Viu0 ) == 4 ;
				if ( !rc )
				  return result;
				rc = QiE1.ReadCardinalBE( ref YiE2[i].Jiu6 ) == 4 ;
				if ( !rc )
				  return result;
				rc = QiE1.ReadCardinalBE( ref YiE2[i].fiul ) == 4 ;
				if ( !rc )
				  return result;
				rc = QiE1.ReadCardinalBE( ref YiE2[i].GiuT ) == 4 ;
				if ( !rc )
				  return result;

				// Unrecognised tags are ignored, and if a tag appears twice the later entry's
				// index wins.
				switch ( YiE2[i].Viu0 )
				{
					case 0x6E616D65
					  :
					    niEP[ 0 ] = i;
						break;
					case 0x68656164
					  :
					    niEP[ 1 ] = i;
						break;
					case 0x676C7966
					  :
					    niEP[ 6 ] = i;
						break;
					case 0x6C6F6361
					  :
					    niEP[ 5 ] = i;
						break;
					case 0x6D617870
					  :
					    niEP[ 4 ] = i;
						break;
					case 0x636D6170
					  :
					    niEP[ 3 ] = i;
						break;
					case 0x68686561
					  :
					    niEP[ 2 ] = i;
						break;
					case 0x686D7478
					  :
					    niEP[ 7 ] = i;
						break;
					case 0x6B65726E
					  :
					    niEP[ 8 ] = i;
						break;
					case 0x706F7374
					  :
					    niEP[ 9 ] = i;
						break;
					case 0x4F532F32
					  :
					    niEP[ 10 ] = i;
						break;
			   }
				i = i + 1 ;
			}

			// Status is faP when slot 0 is missing and Q_cKyMs when slot 6 is missing; only qwJ
			// counts as loaded for tiEh.
			if ( niEP[ 0 ] < 0 )
				viEj.Ciha = D7C.faP;
			else if ( niEP[ 6 ] < 0 )
				viEj.Ciha = D7C.Q_cKyMs;
			else
				viEj.Ciha = D7C.qwJ;

			// The short-circuit order matters: JiE3 sets PiCu and aiEX sets the glyph count uiCG,
			// and iiEK needs both to size the offset array, so they must run first.
			result = ( viEj.Ciha == D7C.qwJ ) && ( niEP[ 0 ] >= 0 ) && riEQ( ) && ( niEP[ 1 ] >= 0 ) && JiE3( ) && ( niEP[ 2 ] >= 0 ) && IiE6( ) && ( niEP[ 4 ] >= 0 ) && aiEX( ) && ( niEP[ 5 ] >= 0 ) && iiEK( ) && ( niEP[ 3 ] >= 0 ) && SiEe( ) && ( niEP[ 7 ] >= 0 ) && MiE0( YiE2[niEP[ 7 ]] ) ;
			if ( !result )
				return result;
			// Optional tables: their readers return silently on any problem, so a bad optional
			// table never fails the load.
			if ( niEP[ 8 ] >= 0 )
				FiEl( ) ;
			if ( niEP[ 9 ] >= 0 )
				HiET( ) ;
			if ( niEP[ 10 ] >= 0 )
				siE9( ) ;
			// Three bits (values 1, 32 and 512) of siud.DihR become flags; siud is filled only
			// when slot 10 exists, otherwise whatever it already holds is used.
			eiEJ = !( ( siud.DihR & (ushort)( 1 ) ) == 0 );
			WiEB = !( ( siud.DihR & (ushort)( 32 ) ) == 0 );
			siEm = !( ( siud.DihR & (ushort)( 512 ) ) == 0 );
			result = true;
			return result;
		}

		/// <summary>
		/// Walks the records of the slot-0 table and stores the strings whose fourth word is 0, 1,
		/// 2, 4 or 8 into five viEj fields; the three cleared fields stay empty when no record
		/// supplies them.
		/// </summary>
		internal bool riEQ()
		{
			var result = false;
			var rec = default( h7J );

			viEj.pihF = "" ;
			viEj.Fihr = "" ;
			viEj.AihS = "" ;

			var dir = YiE2[niEP[0]];
			QiE1.Position = dir.fiul;

			if ( QiE1.ReadWordBE( ref HiEL.IiCN ) != 2 )
				return result;
			if ( QiE1.ReadWordBE( ref HiEL.niCA ) != 2 )
				return result;
			if ( QiE1.ReadWordBE( ref HiEL.fiCg ) != 2 )
			  return result;
			
			// The third header word is relative to the table start, e.g. table at 1000 with fiCg
			// 70 puts string storage at 1070.
			var dictStart_ = dir.fiul + HiEL.fiCg;

			var r = HiEL.niCA ;
			var i = 1;
			while ( i <= r )
			{
				if ( QiE1.ReadWordBE( ref rec.QiCV ) != 2 )
					return result;
				if ( QiE1.ReadWordBE( ref rec.NiCQ ) != 2 )
					return result;
				if ( QiE1.ReadWordBE( ref rec.RiCe ) != 2 )
					return result;
				if ( QiE1.ReadWordBE( ref rec.UiCX ) != 2 )
					return result;
				if ( QiE1.ReadWordBE( ref rec.LiC3 ) != 2 )
					return result;
				if ( QiE1.ReadWordBE( ref rec.OiCK ) != 2 )
					return result;

				// Only records whose third word is 0 are used; when several match the same
				// selector, the last one read overwrites the earlier value.
				if ( rec.RiCe == 0 )
				{
					switch ( rec.UiCX )
					{
						case 0:
							viEj.vih4 = LorlaRel.RENNORIX.__Global.DNE( QiE1, rec, dictStart_ ) ;
							break;
						case 1:
							viEj.pihF = LorlaRel.RENNORIX.__Global.DNE( QiE1, rec, dictStart_ ) ;
							break;
						case 2:
							viEj.AihS = LorlaRel.RENNORIX.__Global.DNE( QiE1, rec, dictStart_ ) ;
							break;
						case 4:
							viEj.Fihr = LorlaRel.RENNORIX.__Global.DNE( QiE1, rec, dictStart_ ) ;
							break;
						case 8:
							viEj.vihf = LorlaRel.RENNORIX.__Global.DNE( QiE1, rec, dictStart_ ) ;
							break;
					}
				}
				i = i + 1 ;
			}

			result = true;
			return result;
		}

		/// <summary>
		/// Reads the table holding the glyph count; it must lie inside the stream and be at least 6
		/// bytes long.
		/// </summary>
		internal bool aiEX()
		{
			var result = false;

			var dir = YiE2[niEP[4]];

			result = ( TStreamExtender.Size( QiE1 ) >= ( dir.fiul + dir.GiuT ) ) && ( dir.GiuT >= 6 );
			if ( !result )
				return result;

			QiE1.Position = dir.fiul;

      // yNx reads a fixed-format version number into wiCh before the 16-bit count uiCG.
      LorlaRel.RENNORIX.__Global.yNx(QiE1, out YiEO.wiCh);
			if ( QiE1.ReadWordBE( ref YiEO.uiCG ) != 2 )
				return result;

			if ( YiEO.wiCh >= 1.00 )
			{
				if ( QiE1.ReadWordBE( ref YiEO.DiCo ) != 2 )
					return result;
				if ( QiE1.ReadWordBE( ref YiEO.qiCR ) != 2 )
					return result;

				// The glyph count is published to viEj only for version 1.0 or later, after two
				// more words are read.
				viEj.Lih1 = YiEO.uiCG ;
			}
			else
				result = false;

			result = true;
			return result;
		}

		/// <summary>
		/// Parses the 54-byte-minimum header table at slot 1 field by field; a short read returns
		/// false.
		/// </summary>
		internal bool JiE3()
		{
			var result = false;

			var dir = YiE2[niEP[1]];
			result = MiE0( dir ) && ( dir.GiuT >= 54 );
			if ( !result )
				return result ;

			QiE1.Position = dir.fiul;

			if ( QiE1.ReadWordBE( ref xiE5.FiC0 ) != 2 )
				return result;
			if ( QiE1.ReadWordBE( ref xiE5.hiC6 ) != 2 )
				return result;

      LorlaRel.RENNORIX.__Global.yNx(QiE1, out xiE5.GiCl);

			if ( QiE1.ReadCardinalBE( ref xiE5.JiCT ) != 4 )
				return result ;
			if ( QiE1.ReadCardinalBE( ref xiE5.oiC9 ) != 4 )
				return result ;
			if ( QiE1.ReadWordBE( ref xiE5.fiCM ) != 2 )
				return result ;
			if ( QiE1.ReadWordBE( ref xiE5.siCs ) != 2 )
				return result ;
			if ( QiE1.ReadUInt64BE( ref xiE5.miCH ) != 8 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref xiE5.NiC7 ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref xiE5.TiCx ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref xiE5.eiCy ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref xiE5.QiCk ) != 2 )
				return result ;
			if ( QiE1.ReadWordBE( ref xiE5.xiCq ) != 2 )
				return result ;
			// Only the low byte of xiCq is kept in viEj.VihY.
			viEj.VihY = (byte)xiE5.xiCq ;
			if ( QiE1.ReadWordBE( ref xiE5.siCw ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref xiE5.YiCE ) != 2 )
				return result ;
			// PiCu selects the offset format: 0 means 16-bit halved offsets in Oiui, anything else
			// 32-bit offsets in jiut.
			if ( QiE1.ReadSmallIntBE( ref xiE5.PiCu ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref xiE5.viCC ) != 2 )
				return result ;

			// The header is accepted only when the second 32-bit field equals this fixed constant.
			result =  xiE5.oiC9 == 0x5F0F3CF5;

			return result ;
		}

		/// <summary>
		/// Reads uiCG + 1 offsets, one more than the glyph count, so glyph i's data spans entry i
		/// to entry i + 1; e.g. uiCG 3 gives four entries.
		/// </summary>
		internal bool iiEK()
		{
			var result = false;

			var dir = YiE2[niEP[5]];

			result = TStreamExtender.Size(QiE1) >= ( dir.fiul + dir.GiuT );
			if ( !result )
		     return result ;
			QiE1.Position = dir.fiul;
			if ( xiE5.PiCu == 0 )
			{
				System.Array.Resize(ref Oiui, YiEO.uiCG + 1);
        var r = YiEO.uiCG ;
				var i = 0;
				while ( i <= r )
				{
					if ( QiE1.ReadWordBE( ref Oiui[i] ) != 2 )
						return result ;
					i = ++i;
				}
			}
			else
			{
				System.Array.Resize(ref jiut, YiEO.uiCG + 1);
				var r = YiEO.uiCG ;
				var i = 0;
				while ( i <= r )
				{
					if ( QiE1.ReadCardinalBE( ref jiut[i] ) != 4 )
						return result ;
					i = ++i;
				}
			}
			result = true ;
			return result ;
		}

		/// <summary>
		/// True when the table's declared range, offset plus length, ends within the stream.
		/// </summary>
		internal bool MiE0( C7B table )
		{
			var result = TStreamExtender.Size(QiE1) >= ( table.fiul + table.GiuT );
			return result ;
		}

		/// <summary>
		/// Parses the table at slot 2, which needs at least 36 bytes; its last word NiC2 is the
		/// number of full entries IiEy reads.
		/// </summary>
		internal bool IiE6()
		{
			var result = false;

			var dir = YiE2[niEP[2]];
			result = MiE0( dir ) 
			         && ( dir.GiuT >= 36 );
			if ( !result )
				return result ;

			QiE1.Position = dir.fiul;

      LorlaRel.RENNORIX.__Global.yNx(QiE1, out miEv.viCr);

			if ( QiE1.ReadSmallIntBE( ref miEv.ViCS ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.AiC4 ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.jiCf ) != 2 )
				return result ;
			if ( QiE1.ReadWordBE( ref miEv.oiCc ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.qiCI ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.piCY ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.kiC1 ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.LiCB ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.LiCJ ) != 2 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.uiCm ) != 2 )
				return result ;
			if ( QiE1.ReadUInt64BE( ref miEv.DiCZ ) != 8 )
				return result ;
			if ( QiE1.ReadSmallIntBE( ref miEv.JiCj ) != 2 )
				return result ;
			if ( QiE1.ReadWordBE( ref miEv.NiC2 ) != 2 )
				return result ;

			result = true;
			return result;
		}

		/// <summary>
		/// Reads pair records from the slot-8 table into BiuW; only the first subtable is read, and
		/// only when its third header word is 1.
		/// </summary>
		internal void FiEl()
		{
			var kernHeader = default( i7b );
			var subHeader = default( k7s );
			var pairHeader = default( r7R );

			if ( niEP[8] < 0 )
				return;

			var dir = YiE2[niEP[8]];

			if ( !MiE0( dir ) )
				return;

			QiE1.Position = (int)dir.fiul;

			if ( QiE1.ReadWordBE( ref kernHeader.Iiu2 ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref kernHeader.iiuP ) != 2 )
				return;

			// A zero subtable count leaves BiuW untouched.
			if ( kernHeader.iiuP <= 0 )
				return;

			if ( QiE1.ReadWordBE( ref subHeader.fiuL ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref subHeader.fiu5 ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref subHeader.Riuv ) != 2 )
				return;
			if ( subHeader.Riuv != 1 )
				return;

			if ( QiE1.ReadWordBE( ref pairHeader.iiuU ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref pairHeader.QiuO ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref pairHeader.Riuz ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref pairHeader.UiCd ) != 2 )
				return;

			var i = 0;

			// BiuW gets one entry per pair: two 16-bit words and a signed 16-bit value; a short
			// read leaves the remaining entries at their defaults.
			System.Array.Resize( ref BiuW, pairHeader.iiuU );
			var r = pairHeader.iiuU - 1 ;
			i = 0;
			while ( i <= r )
			{
				if ( QiE1.ReadWordBE( ref BiuW[i].kiCi ) != 2 )
					return;
				if ( QiE1.ReadWordBE( ref BiuW[i].UiCt ) != 2 )
					return;
				if ( QiE1.ReadSmallIntBE( ref BiuW[i].UiCW ) != 2 )
					return;
				i = ++i;
			}
		}

		/// <summary>
		/// Fills UiEz from the slot-9 table (two words, a fixed value read by yNx, two signed
		/// values, a 32-bit value); hiEr returns the result.
		/// </summary>
		internal void HiET()
		{
			if ( niEP[9] < 0 )
				return;
			var dir = YiE2[niEP[9]];
			if ( !MiE0( dir ) )
				return;

			QiE1.Position = (int)dir.fiul;

			if ( QiE1.ReadWordBE( ref UiEz.XiC5 ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref UiEz.hiCv ) != 2 )
				return;

			LorlaRel.RENNORIX.__Global.yNx(QiE1, out UiEz.BiCU);
			if ( QiE1.ReadSmallIntBE( ref UiEz.diCO ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref UiEz.fiCz ) != 2 )
				return;
			if ( QiE1.ReadCardinalBE( ref UiEz.bihd ) != 4 )
				return;
		}

		/// <summary>
		/// Reads the slot-10 table sequentially into siud; stopping on a short read leaves later
		/// fields, including the DihR flags word, unchanged.
		/// </summary>
		internal void siE9()
		{
			if ( niEP[10] < 0 )
				return;

			var dir = YiE2[niEP[10]];
			if ( !MiE0( dir ) )
				return;

			QiE1.Position = (int)dir.fiul;

			if ( QiE1.ReadWordBE( ref siud.Wihi ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.miht ) != 2 )
				return;

			if ( QiE1.ReadWordBE( ref siud.zihW ) != 2 )
				return;

			if ( QiE1.ReadWordBE( ref siud.FihN ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.iihA ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.Cihg ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.Rihb ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.MihV ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.yihQ ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.Lihe ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.jihX ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.Oih3 ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.JihK ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.Rih0 ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.Iih6 ) != 2 )
				return;
			if ( QiE1.ReadSmallIntBE( ref siud.sihl ) != 2 )
				return;
			if ( QiE1.ReadByte( ref siud.qihT ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.fih9 ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.oihM ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.Lihs ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.fihH ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.Iihp ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.Kih7 ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.vihx ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.Hihy ) != 1 )
				return;
			if ( QiE1.ReadByte( ref siud.wihk ) != 1 )
				return;

			if ( QiE1.ReadCardinalBE( ref siud.sihq ) != 4 )
				return;
			if ( QiE1.ReadCardinalBE( ref siud.Pihw ) != 4 )
				return;
			if ( QiE1.ReadCardinalBE( ref siud.lihE ) != 4 )
				return;
			if ( QiE1.ReadCardinalBE( ref siud.nihu ) != 4 )
				return;

			if ( QiE1.ReadShortInt( ref siud.aihC ) != 1 )
				return;
			if ( QiE1.ReadShortInt( ref siud.Jihh ) != 1 )
				return;
			if ( QiE1.ReadShortInt( ref siud.VihG ) != 1 )
				return;
			if ( QiE1.ReadShortInt( ref siud.VihG ) != 1 )
				return;

			if ( QiE1.ReadWordBE( ref siud.DihR ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref siud.Eihn ) != 2 )
				return;
			if ( QiE1.ReadWordBE( ref siud.Kih8 ) != 2 )
				return;
		}

		/// <summary>
		/// Locates a glyph through the offset table, reads its five-value header into header, and
		/// returns its contours, or null when the glyph is out of range, empty, or unreadable.
		/// </summary>
		internal t7U[ ][ ] GiEM( ushort glyphIndex, ref z7G metrics, out L7f header )
		{
			t7U [ ][ ] ret = null;
			header = default( L7f );

			uint offsetPos = 0;
			if ( xiE5.PiCu == 0 )
			{
				if ( Oiui == null || glyphIndex + 1 >= Oiui.Length )
					return ret;
				offsetPos = (uint)( Oiui[glyphIndex] * 2 );
				// Equal start and end offsets mean the glyph has no outline; e.g. Oiui[5] and
				// Oiui[6] both 0x40 give 0x80 twice, so null is returned.
				if ( offsetPos == Oiui[glyphIndex + 1]*2 )
					return ret;
			}
			else
			{
				if ( jiut == null || glyphIndex + 1 >= jiut.Length )
					return ret;
				offsetPos = jiut[glyphIndex];
				if ( offsetPos == jiut[glyphIndex + 1] )
					return ret;
			}

			var dir = YiE2[niEP[6]];
			// Offsets are relative to the slot-6 table and must fall inside its length before
			// being made absolute.
			if ( offsetPos >= dir.GiuT )
				return ret;

			offsetPos += dir.fiul;
			QiE1.Position = offsetPos;

			// QiCn is the contour count; the next four values are bounds, with RiC8 and xiCa
			// merged as minima and oiCD and UiCF as maxima in JiE7.
			if ( QiE1.ReadSmallIntBE( ref header.QiCn ) != 2 )
				return ret;
			if ( QiE1.ReadSmallIntBE( ref header.RiC8 ) != 2 )
				return ret;
			if ( QiE1.ReadSmallIntBE( ref header.xiCa ) != 2 )
				return ret;
			if ( QiE1.ReadSmallIntBE( ref header.oiCD ) != 2 )
				return ret;
			if ( QiE1.ReadSmallIntBE( ref header.UiCF ) != 2 )
				return ret;

			// A negative contour count marks a composite glyph; if its index is already being
			// expanded, null is returned to break the cycle.
			if ( header.QiCn < 0 )
			{
				if ( !glyphsInProgress.Add( glyphIndex ) )
					return ret;
				try
				{
					ret = JiE7( ref header, ref metrics );
				}
				finally
				{
					glyphsInProgress.Remove( glyphIndex );
				}
			}
			else
				ret = HiEp( header );

			return ret;
		}

		/// <summary>
		/// Decodes a simple glyph: end-point indices, skipped instruction bytes, per-point flags,
		/// then coordinates through ciEx.
		/// </summary>
		public t7U[ ][ ] HiEp( L7f header )
		{
			t7U [ ][ ] result = null;

			var i = 0;
			var k = 0;
			var instructionLength = (ushort)( 0 ) ;
			var pointFlags = (byte)( 0 ) ;
			var repeatCount = (byte)( 0 ) ;

			ushort[] endPoints = null;
			System.Array.Resize( ref endPoints, header.QiCn ) ;
			if ( endPoints != null )
				for ( i = 0; i < endPoints.Length; i++ )
				{
					if ( QiE1.ReadWordBE( ref endPoints[ i ] ) != 2 )
						return result;
				}
			if ( QiE1.ReadWordBE( ref instructionLength ) != 2 )
				return result;

			QiE1.Position = QiE1.Position + instructionLength ;

			System.Array.Resize( ref result, header.QiCn );

			repeatCount = (byte)( 0 ) ;
			pointFlags = (byte)( 0 ) ;

			var r = null == result ? -1 : result.Length - 1 ;
			i = 0;
			while ( i <= r )
			{
				int pointCount = 0;
				// Point counts come from consecutive end indices; e.g. ends {3, 7} give two
				// contours of 4 points each.
				if ( i == 0 )
					pointCount = ( endPoints[ 0 ] + 1 ) ;
				else
					pointCount = ( endPoints[ i ] - endPoints[ i - 1 ] ) ;
				// Decreasing end indices stop decoding and return the contours built so far.
				if ( pointCount < 0 )
					return result;
				System.Array.Resize( ref result[ i ], pointCount ) ;
				var r2 = pointCount - 1 ;
				k = 0;
				while ( k <= r2 )
				{
					// A flag with bit value 8 is followed by a repeat count and reused for that
					// many further points; the count is not reset between contours, so a run can
					// cross a contour boundary.
					if ( repeatCount == 0 )
					{
						if ( QiE1.ReadByte( ref pointFlags ) != 1 )
							return result;
						if ( ( pointFlags & (byte)( 8 ) ) == (byte)8 )
						{
							if ( QiE1.ReadByte( ref repeatCount ) != 1 )
								return result ;
						}
					}
					else
						--repeatCount ;
					result[i][k].AiGt = pointFlags;
					k = ++k;
				}
				i = ++i;
			}
			// With zero contours there are no points, so coordinate decoding is skipped.
			if ( header.QiCn > 0 )
				ciEx( ref result ) ;

			return result ;
		}

		/// <summary>
		/// Expands a composite glyph by decoding each component through GiEM, transforming its
		/// points and appending them to result; the loop continues while the last component's flags
		/// have bit value 32 set, and the initial 32 forces the first pass.
		/// </summary>
		public t7U[ ][ ] JiE7( ref L7f header, ref z7G metrics )
		{
			t7U[][] result = null;
			UInt16 flags = 32;
			while ( ( flags & 32 ) != 0 )
			{
				ushort glyphIndex = 0;
				double scaleX = 1;
				double scale01 = 0;
				double scale10 = 0;
				double scaleY = 1;
				double offsetX = 0;
				double offsetY = 0;
				if ( QiE1.ReadWordBE( ref flags ) != 2 )
					return result;
				if ( QiE1.ReadWordBE( ref glyphIndex ) != 2 )
					return result;

        // Bit value 1 selects 16-bit signed arguments, otherwise 8-bit signed; they become offsets
        // only when bit value 2 is set, otherwise they are read and ignored.
        if ( ( flags & 1 ) != 0 )
				{
					short sx = 0, sy = 0;
					if ( QiE1.ReadSmallIntBE( ref sx ) != 2 )
						return result;
					if ( QiE1.ReadSmallIntBE( ref sy ) != 2 )
						return result;

					if ( ( flags & 2 ) != 0 )
					{
						offsetX = sx;
						offsetY = sy;
					}
				}
				else
				{
					SByte sbx=0, sby=0;
					if ( QiE1.ReadShortInt( ref sbx ) != 1 )
						return result;
					if ( QiE1.ReadShortInt( ref sby ) != 1 )
						return result;

					if ( ( flags & 2 ) != 0 )
					{
						offsetX = sbx;
						offsetY = sby;
					}
				}
				// Bit value 8 gives one uniform scale, 64 separate x and y scales, and 128 a full
				// 2×2 matrix; with none set the identity is kept.
				if ( ( flags & 8 ) != 0 )
				{
					float scale = 0f;
          LorlaRel.RENNORIX.__Global.JN7(QiE1,out scale);
          scaleX = (double)scale;
					scaleY = (double)scale;
				}
				else
				{
					if ( ( flags & 64 ) != 0 )
					{
						float scale = 0f;
						LorlaRel.RENNORIX.__Global.JN7(QiE1,out scale);
						scaleX =  (double)scale;
						LorlaRel.RENNORIX.__Global.JN7(QiE1,out scale);
						scaleY =  (double)scale;
					}
					else
					{
						if ( ( flags & 128 ) != 0 )
						{
							float scale = 0f;
							LorlaRel.RENNORIX.__Global.JN7(QiE1,out scale);
							scaleX = (double)scale;
							LorlaRel.RENNORIX.__Global.JN7(QiE1,out scale);
							scale01 = (double)scale;
							LorlaRel.RENNORIX.__Global.JN7(QiE1,out scale);
							scale10 = (double)scale;
							LorlaRel.RENNORIX.__Global.JN7(QiE1,out scale);
							scaleY = (double)scale;
						}
					}
				}
				// The child decode moves the stream, so the position is saved and restored to
				// continue reading this composite's component list.
				var v_set = metrics;
        var v_set_pos = (int)QiE1.Position;
				var child = GiEM( glyphIndex , ref v_set, out var c2 ) ;
        QiE1.Position = v_set_pos;
				// Bit value 512 makes this component's metrics replace the caller's.
				if ( ( flags & 512 ) != 0 )
					metrics = v_set ;
				if ( c2.QiCn > 0 )
				{
					// The composite's own count is negative, so it is reset to 0 before child
					// counts are summed and the bounds widened.
					if ( header.QiCn < 0 )
						header.QiCn = 0;
					header.QiCn += c2.QiCn ;
					header.RiC8 = Convert.ToInt16( Math.Min( header.RiC8 , c2.RiC8 ) ) ;
          header.oiCD = Convert.ToInt16( Math.Max( header.oiCD , c2.oiCD ) ) ;
          header.xiCa = Convert.ToInt16( Math.Min( header.xiCa , c2.xiCa ) ) ;
          header.UiCF = Convert.ToInt16( Math.Max( header.UiCF , c2.UiCF ) ) ;
				}
				if ( child != null )
					for ( var ci = 0; ci < child.Length; ci++ )
						if ( child[ci] != null )
							for ( var pj = 0; pj < child[ci].Length; pj++ )
							{
								double px = child[ci][pj].MiGi.X;
								double py = child[ci][pj].MiGi.Y;
								// Applies x' = x·scaleX + y·scale10 + offsetX and y' = x·scale01 +
								// y·scaleY + offsetY, rounded; e.g. (10, 20) with scale 0.5 and
								// offset (100, 0) becomes (105, 10).
								child[ci][pj].MiGi.X = (int)Math.Round( px * scaleX + py * scale10 + offsetX );
								child[ci][pj].MiGi.Y = (int)Math.Round( px * scale01 + py * scaleY + offsetY );
							}
				LorlaRel.RENNORIX.__Global.FNG( ref result, child );
			}
			return result;
		}

		/// <summary>
		/// Decodes coordinates as deltas from a running point carried across all contours: every x
		/// value first, then every y value, matching the order they are stored.
		/// </summary>
		public void ciEx(ref t7U[ ][ ] contours)
		{
			int i;
			int j;
			Int16 deltaX;
			Int16 deltaY;
			byte pointFlags;
			byte shortX = (byte)( 0 ) ;
			byte shortY = (byte)( 0 ) ;
			System.Drawing.Point point = LorlaRel.RTL.__Global.Point(0, 0);
			deltaX = (Int16)( 0 ) ;

			if ( contours != null )
				for ( i = 0; i < contours.Length; i++ )
				{
					t7U[] contour = contours[i];
					int last = null == contour ? -1 : contour.Length - 1;
					j = 0;
					while ( j <= last )
					{
						pointFlags = contours[i][j].AiGt;
						// Bit value 2 means a one-byte magnitude whose sign comes from bit 16 (set
						// adds); e.g. 50 with byte 7 gives 57 if bit 16 is set, 43 if clear.
						if ( ( (int)pointFlags & 2 ) == 2 )
						{
							if ( QiE1.ReadByte( ref shortX ) != 1 )
								return;
							if ( ( (int)pointFlags & 16 ) == 0 )
								point.X = (int)point.X - shortX ;
							else
								point.X = (int)point.X + shortX ;
						}
						else
						{
							// Without the short bit, bit 16 set means the coordinate repeats the
							// previous one, and clear means a signed 16-bit delta follows.
							if ( ( ( (int)pointFlags & 16 ) == 0 ) && ( QiE1.ReadSmallIntBE( ref deltaX ) == 2 ) )
								point.X = (int)point.X + deltaX ;
						}
						contours[i][j].MiGi.X = point.X ;
						j = ++j;
					}
				}

			deltaY = (Int16)( 0 ) ;
			if (contours != null)
				for (i = 0; i < contours.Length; i++)
				{
					t7U[] contour = contours[i];
					int last = null == contour ? -1 : contour.Length - 1;
					j = 0;
					while ( j <= last )
					{
						pointFlags = contours[i][j].AiGt;
						// Same scheme for y, using bit values 4 and 32.
						if ( ( (int)pointFlags & 4 ) == 4 )
						{
							if ( QiE1.ReadByte( ref shortY ) != 1 )
								return;
							if ( ( (int)pointFlags & 32 ) == 0 )
								point.Y = (int)point.Y - shortY ;
							else
								point.Y = (int)point.Y + shortY ;
						}
						else
						{
							if ( ( ( (int)pointFlags & 32 ) == 0 ) && ( QiE1.ReadSmallIntBE( ref deltaY ) == 2  ) )
								point.Y = (int)point.Y + deltaY ;
						}
            contours[i][j].MiGi.Y = point.Y ;
						j = ++j;
					}
				}
		}

		/// <summary>
		/// Returns a glyph's advance wiCP and signed side value siCL; the first NiC2 glyphs have
		/// 4-byte entries, later ones share the last advance and have only a 2-byte value after the
		/// full entries.
		/// </summary>
		public z7G IiEy(ushort glyphIndex)
		{
			var dir = YiE2[niEP[7]];
			z7G result = new z7G();

			if ( glyphIndex < miEv.NiC2 )
			{
				QiE1.Position = dir.fiul + glyphIndex * 4;

				if ( QiE1.ReadWordBE( ref result.wiCP ) != 2 )
					return result;
				if ( QiE1.ReadSmallIntBE( ref result.siCL ) != 2 )
					return result;
			}
			else
			{
				QiE1.Position = dir.fiul + ( miEv.NiC2 - 1 ) * 4;
				if ( QiE1.ReadWordBE( ref result.wiCP ) != 2 )
					return result;

				// E.g. NiC2 10 and glyph 12: the advance comes from table offset 36 and the side
				// value from 40 + 4 = 44.
				QiE1.Position = dir.fiul + miEv.NiC2 * 4 + 2*(glyphIndex - miEv.NiC2);
				if ( QiE1.ReadSmallIntBE( ref result.siCL ) != 2 )
					return result;
			}

			return result;
		}

		/// <summary>
		/// Returns viEj when loaded; if its TihB is still zero, metric fields are filled from the
		/// header table and slot-2 table, with AiC4 made non-negative.
		/// </summary>
		public n7I XiEk()
		{
			n7I result = new n7I();

			if ( !tiEh( ) )
				return result;

			result = viEj;
			if ( result.TihB > 0 )
				return result;

			result.TihB = xiE5.siCs;
			result.OihJ = xiE5.NiC7;
			result.YihZ = xiE5.eiCy;
			result.Qihm = xiE5.TiCx;
			result.Sihj = xiE5.QiCk;
			result.dih2 = miEv.ViCS;
			result.iihP = Math.Abs((int)miEv.AiC4);
			result.pihL = miEv.jiCf;
			result.Gih5 = miEv.oiCc;
			result.fihv = miEv.qiCI;
			result.DihU = miEv.piCY;
			result.OihO = miEv.kiC1;
			return result;
		}

		/// <summary>
		/// Builds a glyph record: GiEM supplies the header YiGg and may change metrics PiGb for
		/// composites, and YiEq supplies LiGV.
		/// </summary>
		public O7l KiEw(ushort glyphIndex)
		{
			O7l result = new O7l();

			if ( !tiEh( ) )
				return result;

			result.wiGN = glyphIndex;
			result.yiGA = xiE5.siCs;

			GiEM(glyphIndex, ref result.PiGb, out result.YiGg);
			result.LiGV = YiEq(glyphIndex);
			return result;
		}

		public void CiEE()
		{
			ViEI++;
		}

		public void viEu()
		{
			ViEI--;
		}
		protected internal System.DateTime jiEa()
		{
			return DiEY;
		}
		protected internal void EiED(System.DateTime value)
		{
			DiEY = value;
		}
		public Y7o hiEr()
		{
			return UiEz;
		}

		/// <summary>
		/// Allocates the eleven table slots GiEV relies on and an empty in-memory stream.
		/// </summary>
		public P7A()
		{
      avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G. nM8McnhpMhHgW91JD3( ) ; mbd.rbKt();
			niEP = new Int32[11];
			QiE1 = new LorlaRel.RENNORIX.DRAROVEL_MemoryStream() ;

		}
		/// <summary>
		/// Loads a font by family name and style through KiEn.
		/// </summary>
		public P7A( string name, bool bold, bool italic ) : this()
		{
      avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G. nM8McnhpMhHgW91JD3( ) ; mbd.rbKt();
			KiEn(name, bold, italic);
		}

		/// <summary>
		/// Drops the parsed tables before releasing the stream, then finishes base destruction.
		/// </summary>
		protected internal override void doDestroy()
		{
		  oiEC( );
			object tmp = QiE1;
			LorlaRel.RTL.__Global.FreeObject( ref tmp );
			QiE1 = (LorlaRel.RENNORIX.DRAROVEL_Stream)tmp;
			base.doDestroy( );
		}

		/// <summary>
		/// Clears directory and pair data and marks the font not loaded, so tiEh fails until the
		/// next successful load; offset arrays are kept and resized on the next load.
		/// </summary>
		public void oiEC()
		{
			YiE2 = null;
			tiuA = null;
			Fiug = null;
			BiuW = null;
			viEj.Ciha = D7C.faP;
			YiEZ = 0;
		}
		public bool tiEh()
		{
			var result = viEj.Ciha == D7C.qwJ;
			return result;
		}

		/// <summary>
		/// True when niEs maps the character code to a nonzero glyph index.
		/// </summary>
		public bool eiEG( uint charCode )
		{
      var result = niEs(charCode) > 0;
			return result;
		}

		/// <summary>
		/// Replaces the previous font data with a copy of the stream and parses it from position 0;
		/// on failure the state is reset so no partial font looks loaded.
		/// </summary>
		public bool OiEo(System.IO.Stream stream)
		{
			bool result;
			CiEE() ;
			try
			{
				oiEC() ;

				object tmp = QiE1;
				LorlaRel.RTL.__Global.FreeObject( ref tmp );
				QiE1 = new LorlaRel.RENNORIX.DRAROVEL_MemoryStream() ;
				TStreamExtender.CopyFrom(QiE1, stream, 0);
				QiE1.Position = 0;
				result = GiEV() ;
				if ( !result )
					oiEC() ;
			}
			finally
			{
				viEu() ;
			}
			return result;
		}

		/// <summary>
		/// Any exception while opening or parsing the file yields false; the file stream is freed
		/// either way.
		/// </summary>
		public bool ViER(string path)
		{
			try
			{
			var sr = new LorlaRel.RENNORIX.DRAROVEL_FileStream(path, 64);
			try
			{
			  return OiEo(sr) ;
			}
			finally
			{
			  object tmp = sr;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp );
			}
			}
			catch ( Exception )
			{
			 return false ;
			}
		}

		public bool KiEn(string name, bool bold, bool italic)
		{
			var i = 0;
			var result = false;

			// The global font list is populated on first use.
			if ( LorlaRel.RENNORIX.__Global.neZ == null )
				DRAROVEL_FontReader.RegisterFont("");

	    var r = null == LorlaRel.RENNORIX.__Global.neZ ? -1 : LorlaRel.RENNORIX.__Global.neZ.Count - 1 ;
			i = 0;
			while (i <= r)
			{
				// A font matches on exact name, weight 700 for bold and any other weight for
				// regular, and a nonzero RiG0 for italic; the first match is loaded and true is
				// returned whatever ViER reports.
				if ( LorlaRel.RENNORIX.__Global.neZ[i].siG3 == name
				   && !( ( bold && LorlaRel.RENNORIX.__Global.neZ[i].viG6 != 700 )
					   || ( ( !bold ) && LorlaRel.RENNORIX.__Global.neZ[i].viG6 == 700 )
					   || ( italic && LorlaRel.RENNORIX.__Global.neZ[i].RiG0 == (byte)( 0 ) )
					   || ( ( !italic ) && LorlaRel.RENNORIX.__Global.neZ[i].RiG0 != (byte)( 0 ) ) ) )
				{
					ViER(LorlaRel.RENNORIX.__Global.neZ[i].hiGX);
					result = true;
					return result ;
				}

				++i;
			}

			// With no match the search is retried once under "Arial"; the retry's outcome is not
			// returned, and searching for "Arial" itself does not retry.
			if ( name != "Arial" )
				KiEn("Arial", bold  , italic ) ;

			return result;
		}

		/// <summary>
		/// Maps a character to a glyph, decodes it through KiEw, then replaces its metrics with the
		/// IiEy values and returns the advance; false when no font is loaded.
		/// </summary>
		public bool JiE8( uint charCode, out int advance, out O7l glyph )
		{
			advance = 0;
			glyph = default( O7l );

			var result = tiEh();
			
      if ( !result )
        return result ;

			var d = niEs(charCode);
			glyph = KiEw(d);
			glyph.PiGb = IiEy(d);
			advance = glyph.PiGb.wiCP;

			glyph.hiGW = (int)charCode ;

			return result;
		}

		public n7I SiE4( )
		{
		  return XiEk(); 
		}
	}
}
