/*
 * Keeps a fixed set of tag keys to test names against, and rewrites any string into
 * identifier-style text. The constructor fills the dictionary and doDestroy frees it before the
 * base cleanup runs. ANbl answers membership. jNbT maps the input one character at a time, keeping
 * ASCII letters, digits and underscore and turning every other character into an underscore.
 */
using System.Linq ;
using System.Text ;

using System.Windows.Forms ;

using LorlaRel.RENNORIX ;
using LorlaRel.RTL ;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;

namespace Internal {
	internal class OsmIgnoredTags : DRAROVEL_ObjectDisposable {
		/// <summary>
		/// Only the keys are read (by ContainsKey); every value is stored as 0.
		/// </summary>
		private TDictionary<string,int> Tags ;
        protected internal override void doDestroy() {
			{ object __temp_obj0 = Tags ; LorlaRel.RTL.__Global.FreeObject( ref __temp_obj0 ) ; Tags = (TDictionary<string,int>)__temp_obj0; }
            base.doDestroy() ;
        }
		public OsmIgnoredTags() {
			Tags = new TDictionary<string,int>() ;
			Tags.Add( "created_by",   0 ) ;
			Tags.Add( "converted_by", 0 ) ;
			Tags.Add( "ele",          0 ) ;
			Tags.Add( "source",       0 ) ;
			Tags.Add( "time",         0 ) ;
			Tags.Add( "note",         0 ) ;
			Tags.Add( "fixme",        0 ) ;
			Tags.Add( "FIXME",        0 ) ;
			Tags.Add( "email",        0 ) ;
			Tags.Add( "source:addr",  0 ) ;
			Tags.Add( "wikipedia",    0 ) ;
			Tags.Add( "wikdata",      0 ) ;
			Tags.Add( "website",      0 ) ;
			Tags.Add( "TODO",         0 ) ;
			Tags.Add( "url",          0 ) ;
		}
		public bool ANbl( string a) {
			bool result ;

			// True only when the exact string is one of the keys.
			result = Tags.ContainsKey( a ) ;
			return result ;
		}
		public string jNbT( string a) {
			bool[] cs ;
			int    i ;
			int    l ;
			char   c ;
			int    oChars ;
			string result ;
			StringBuilder sb ;

			cs = new bool[128] ;

			sb = new StringBuilder() ;
			try {
				result = a ;
				// Allowed set given as ranges: A to Z, a to z, digits 0 to 9, plus underscore.
				cs = LorlaRel.RENNORIX.__Global.PrepareCharSet( new string[] { "AZ", "az", "_", "09"}) ;
				oChars = 0 ;
				l = result.Length - 1 + 1 ;
				i = 0 ;
				// An empty input skips the loop and yields an empty string.
				if( i <= l - 1 ) {
					l = l - 1 + 1 ;
					do {
						c = result[i] ;
						// Each input character produces exactly one output character, so length is
						// kept; for example "São Paulo" becomes "S_o_Paulo".
						if( c > 127 ) {
							sb.Append( '_' ) ;
							oChars ++;
						}
						else if( !LorlaRel.RENNORIX.__Global.InCharSet( c, cs ) ) {
							sb.Append( '_' ) ;
							oChars ++;
						} else
							sb.Append( c ) ;
						i ++;
					} while ( i != l ) ;
				}
				// The string is built before the finally block frees the builder.
				return sb.ToString() ;
			}
			finally {
				{ object __temp_obj0 = sb ; LorlaRel.RTL.__Global.FreeObject( ref __temp_obj0 ) ; sb = (StringBuilder)__temp_obj0; }
			}
		}
	} // OsmIgnoredTags
} // Internal
