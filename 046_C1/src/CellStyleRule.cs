/*
 * Pairs a cell style with the cell flags it applies to and decides whether a queried flag selects
 * that style; subclasses override the match and the rule kind that equivalence compares.
 */
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Styles;

internal class CellStyleRule
{
	internal CellStyleRule(CellStyleFlag flags, Style style)
	{
		this.CellStyle = style;
		this.StyleFlags = flags;
	}

	internal CellStyleRule(CellStyleRule other)
	{
		this.StyleFlags = other.StyleFlags;
		this.CellStyle = other.CellStyle;
	}

	internal virtual ToggleState GetRuleKind()
	{
		return ToggleState.Cell;
	}

	internal virtual bool TryGetStyle(out Style style, CellStyleFlag flag, string text)
	{
		style = null;
		// Matches when the flags are equal, share any bit, or the rule covers AllCells.
		if (this.StyleFlags == flag || (this.StyleFlags & flag) != 0 || CellStyleFlag.AllCells == this.StyleFlags)
		{
			style = this.CellStyle;
			return true;
		}
		return false;
	}

	internal virtual bool IsEquivalentTo(CellStyleRule other)
	{
		if (this.StyleFlags == other.StyleFlags && this.GetRuleKind() == other.GetRuleKind())
		{
			return true;
		}
		return false;
	}

	internal CellStyleFlag StyleFlags;

	internal Style CellStyle;
}
