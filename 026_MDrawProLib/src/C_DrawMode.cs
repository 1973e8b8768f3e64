namespace MDrawProLib
{
	// Drawing Modes
	public enum C_DrawMode
	{
		/// <summary>
		/// Values are the raster operation codes plus one, so R2_BLACK is 1 and R2_WHITE is 16;
		/// R2_NONE at 0 lies outside them. Comments give the operation in reverse Polish notation
		/// with D destination and P pen.
		/// </summary>
		R2_NONE = 0,    /* (nothing)        0    0    0 */
		R2_BLACK = 1,   /* 0                0    0    0 */
		R2_NOTMERGEPEN = 2,    /* DPon */
		R2_MASKNOTPEN = 3,   /* DPna */
		R2_NOTCOPYPEN = 4,    /* PN   */
		R2_MASKPENNOT = 5,   /* PDna */
		R2_NOT = 6,   /* Dn       */
		R2_XORPEN = 7,   /* DPx      */
		R2_NOTMASKPEN = 8,    /* DPan */
		R2_MASKPEN = 9,   /* DPa      */
		R2_NOTXORPEN = 10,  /* DPxn */
		R2_NOP = 11,  /* D        */
		R2_MERGENOTPEN = 12,   /* DPno */
		R2_COPYPEN = 13,  /* P        */
		R2_MERGEPENNOT = 14,   /* PDno */
		R2_MERGEPEN = 15,  /* DPo  */
		R2_WHITE = 16,  /* 1        1    1    1 */
	}
}
