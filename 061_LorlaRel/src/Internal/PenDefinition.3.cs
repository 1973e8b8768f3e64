/*
 * Describes a pen through an int width, a DRAROVEL_PenStyle, a DRAROVEL_Color and an IQs value.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;

namespace Internal {
	internal struct PenDefinition
	{
		public int Width ;
		public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style ;
		public LorlaRel.RENNORIX.DRAROVEL_Color Color ;
		public IQs Data ;
	}
}
