/*
 * Describes one parameter: a name, a caption, text, an enabled flag and a double range from
 * MinValue to MaxValue.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;

namespace Internal {
	internal struct ParameterEntry
	{
		internal string Name ;
		internal string Caption ;
		internal string Text ;
		internal bool Enabled ;
		internal double MinValue ;
		internal double MaxValue ;
	}
}
