/*
 * Pairs an int width and height with a SharpDX Direct3D9 texture. Copies of the struct share the
 * same texture object.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;
using System.Windows.Forms;
using ADODB;

namespace Internal {
	internal struct TextureEntry
	{
		internal Int32 Width ;
		internal Int32 Height ;
		internal SharpDX.Direct3D9.Texture Texture ;
	}
}
