/*
 * Option values combined by bitwise OR. The flags from 0x0010 to 0x1000 each take a single bit.
 */
namespace MDrawProLib
{
	// Options for loading DXF files and setting PROP_PICTUREOPTIONS
	public enum C_PictureOptions
	{
		PICOPT_SOLIDMETAFILE = 1,
		PICOPT_SOLIDENHMETAFILE = 2,
		/// <summary>
		/// Equals 1|2, so it sets both solid metafile bits at once.
		/// </summary>
		PICOPT_SOLIDMETAFILES = 3,
		PICOPT_PICTUREBACKGROUND = 0x0010,
		PICOPT_FULLBACKGROUND = 0x0020,
		PICOPT_STRETCHBRUSH = 0x0040,
		PICOPT_INVERTDXF = 0x0080,
		PICOPT_HIDEINVISIBLE = 0x0100,
		PICOPT_DXFDEFAULTLIMITS = 0x0200,
		PICOPT_DXFVERSION14 = 0x0400,
		PICOPT_FOXPROFORM = 0x0800,
		PICOPT_LARGEBRUSH = 0x1000
	}
}
