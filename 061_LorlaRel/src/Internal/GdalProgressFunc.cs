/*
 * Delegate with the shape of a GDAL progress callback: completion fraction, message, caller
 * pointer.
 */
using System;

namespace Internal {
	internal delegate int GdalProgressFunc (
		double dfComplete ,
		string pszMessage ,
		IntPtr pProgressArg
	) ;
}
