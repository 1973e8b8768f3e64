/*
 * Sums the coordinates of added 3D points so their mean can be read later. tNAX adds one point and
 * stores the first nonzero tag value. nNA3 writes the mean and that tag into its ref arguments.
 */
using System.Security.Cryptography;
using System.Resources;

using System.Windows.Forms;
using System.Windows;
using System.Xml.XPath;

using System.Drawing.Imaging;



using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
	internal class Point3DAverager {
		internal int YNAK ;
		internal double bNA0 ;
		internal double oNA6 ;
		internal double gNAl ;
		internal uint ANAT ;
		public Point3DAverager() {
			YNAK = 0 ;
			bNA0 = 0 ;
			oNA6 = 0 ;
			gNAl = 0 ;
			ANAT = 0 ;
		}
		public void tNAX( LorlaRel.RENNORIX.DRAROVEL_Point3D a, uint b ) {
			bNA0 += a.X ;
			oNA6 += a.Y ;
			gNAl += a.Z ;
			// A zero tag leaves ANAT at 0, so a later nonzero tag is kept instead.
			if( ANAT == 0 ) {
				ANAT = b   ;
			}
			YNAK ++ ;
		}
		public bool nNA3( ref LorlaRel.RENNORIX.DRAROVEL_Point3D a, ref uint b ) {
			bool result ;
			if( YNAK > 0 ) {
				// For X values 1 and 4, the sum is 5 and the count 2, giving 2.5.
				a.X = bNA0 / YNAK ;
				a.Y = oNA6 / YNAK ;
				a.Z = gNAl / YNAK ;
				b   = ANAT ;
				result = true ;
			} else {
				// With no points added, a and b are left unchanged.
				result = false ;
			}
			return result ;
		}
	} // Point3DAverager
} // Internal
