/*
 * Finds the portion of a path after two leading slashes or backslashes, up to the fourth
 * separator, and returns an empty string for other paths.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
        public const string GIS_RTR_OSM_FIELD_TIME = "time";
        public const int GIS_DGNPF_PLANAR = 8192;
        public const string GDF_RELDEFREC = "09";
        /// <summary>
        /// Example: for "\\srv\share\x", separators sit at 0, 1, 5 and 11, so length is 11 - 2 = 9.
        /// With no fourth separator, length stays 0 and the 8192 constant is used instead.
        /// </summary>
        internal static string ExtractUncShare(string path) { int i; char chr; int start, length, separators; string result = ""; start = 0; length = 0; separators = 0; int last = LorlaRel.RTL.__Global.StringLast(path); i = 0; if (i <= last) { last++; do { chr = path[i]; if ((chr == '\\') || (chr == '/')) { separators++; if (i == 0) { start = 1; } else if (i == 1) { if (start == 1) { start = 2; } } else if (i > 1) { if (separators == 4) { length = i - start; break; } } } i++; } while (i != last); } if (start == 2) { if (length == 0) { length = GIS_DGNPF_PLANAR; } result = LorlaRel.RTL.__Global.Copy(path, start, length); } return result; }
    }
}
