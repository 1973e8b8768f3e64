/*
 * Each format occupies its own bit, so formats can be OR-combined, with CLB_CLEAR at 0x0100.
 */
namespace MDrawProLib
{
	// Constants for PasteClipboard
	public enum C_ClipBoardMask
	{
		CLB_METADRAW = 0x0001,
		CLB_BITMAP = 0x0002,
		CLB_DIB = 0x0004,
		CLB_PALETTE = 0x0008,
		CLB_METAFILE = 0x0010,
		CLB_ENHMETAFILE = 0x0020,
		CLB_TIFF = 0x0040,
		CLB_CLEAR = 0x0100,
	}
}
