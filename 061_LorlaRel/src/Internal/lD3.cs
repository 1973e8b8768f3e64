/*
 * Reads a shape record in the same order as MDt.zKLn, but takes three values and a flag byte
 * instead of two values and an XpMR field before apD6; the per-call buffer copy is freed in
 * finally.
 */
using LorlaRel.RENNORIX;
using lDv = LorlaRel.RENNORIX.RDx;

namespace Internal {
	internal class lD3 : lDv {
		internal override bool zKLn( Vl0 lib, Cly buffer, uint offset = 0 ) {
			bool result ;
			Cly tbuf = new Cly( buffer ) ;
			Cly tbf ;

			try {
				tbf = buffer ;
				if ( __Global.cTz( lib, Vl0.saveshapeavoid_ver20 ) )
					tbf = tbuf ;
				result = TpDL( lib, buffer, tbf, offset ) ;
				if ( !result )
					return result ;
				result = fKLP( lib, buffer, tbf ) ;
				if ( !result )
					return result ;

				Lpvc = buffer.UpMP();
				epvA = buffer.UpMP();
				OpvL = buffer.UpMP();
				byte f = buffer.cpMt();
				// Only bit 0 of the flag byte is tested; for example f = 3 sets the 128 bit of
				// dpvE.
				if ( ( f & 1 ) != 0 )
					dpvE |= 128;
				else
					dpvE &= 191 ;
				dpvE |= 6 ;
				result = apD6( lib, buffer ) ;

				HpvG = buffer.zpMG();
				upvW = buffer.zpMG();

				if ( !result )
					return result ;

				return buffer.BpM4();
			}
			finally {
				object tmp = tbuf ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				tbuf = (Cly)tmp ;
			}
		}

		public lD3() : base() {
			cc6.VTki() ;
			JpDn = (CDD)LorlaRel.RTL.PublicConsts.CTILS_SHAPE_EXTENDEDTYPE_MPATCH ; // 13
		}
	}
}
