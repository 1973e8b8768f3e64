/*
 * Matches the shape of GDAL's progress callback: completion fraction, message text, user pointer
 * and an int result.
 */
namespace Internal {
using System;

    internal delegate int GdalProgressCallback (
          double dfComplete,
          string pszMessage,
          IntPtr   pProgressArg
    ) ;
} // namespace
