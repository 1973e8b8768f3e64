/*
 * Declares two internal int enums: three line-symbol parts and six direction or plus/minus
 * operations.
 */
#pragma warning restore 1591

namespace LorlaRel.RENNORIX.WinForms
{
	enum T_LineSymbolElement : int
	{
		SymbolStart = 0x00,
		SymbolLine = 0x01,
		SymbolEnd = 0x02
	}
	enum T_op : int
	{
		opLeft = 0x00,
		opRight = 0x01,
		opUp = 0x02,
		opDown = 0x03,
		opPlus = 0x04,
		opMinus = 0x05
	}
}
