/*
 * Reads a shape record from a Cly buffer in a fixed order: TpDL, fKLP, the record's own fields,
 * apD6, two trailing values, and finally buffer.BpM4(), whose value is returned.
 */
using LorlaRel.RENNORIX;
using MDDt = LorlaRel.RENNORIX.RDx;

namespace Internal {
	internal class MDt : MDDt {
		internal override bool zKLn( Vl0 lib, Cly buffer, uint offset = 0 ) {
			bool result ;
			Cly tbuf = new Cly( buffer ) ;
			Cly tbf ;

			try {
				tbf = buffer ;
				// When the saveshapeavoid_ver20 condition holds, TpDL and fKLP get the copy
				// instead of the live buffer.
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
				Cpvy = buffer.XpMR();
				dpvE |= 3 ;
				result = apD6( lib, buffer ) ;

				// These two reads run even when apD6 returned false.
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

		public MDt() : base() {
			cc6.VTki() ;
			JpDn = (CDD)LorlaRel.RTL.PublicConsts.CTILS_SHAPE_EXTENDEDTYPE_POLYLINE; // 10
		}
	}
}
