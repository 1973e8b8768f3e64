/*
 * A cell style rule that also requires the cell text to contain a match of a regular expression;
 * it counts as a distinct rule kind for equivalence.
 */
using System;
using System.Text.RegularExpressions;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Styles;

internal class RegexCellStyleRule : CellStyleRule
{
	internal RegexCellStyleRule(CellStyleFlag flags, Style style, string pattern)
		: base(flags, style)
	{
		this.SetPattern(pattern);
	}

	internal override ToggleState GetRuleKind()
	{
		return ToggleState.Text;
	}

	private void SetPattern(string pattern)
	{
		// An empty pattern leaves no regex, so the rule never matches.
		if (pattern.Length > 0)
		{
			this.regex = new Regex(pattern, RegexOptions.Compiled);
			this.Pattern = (string)pattern.Clone();
			return;
		}
		this.Pattern = string.Empty;
	}

	internal override bool TryGetStyle(out Style style, CellStyleFlag flag, string text)
	{
		style = null;
		if (text.Length == 0 || this.regex == null)
		{
			return false;
		}
		if (this.StyleFlags == flag || (this.StyleFlags & flag) != 0 || CellStyleFlag.AllCells == this.StyleFlags)
		{
			if (this.regex.Match(text).Success)
			{
				style = this.CellStyle;
				return true;
			}
		}
		return false;
	}

	internal override bool IsEquivalentTo(CellStyleRule other)
	{
		if (!base.IsEquivalentTo(other))
		{
			return false;
		}
		string text = ((RegexCellStyleRule)other).Pattern;
		// When both patterns are non-empty, they are equal if the culture-sensitive CompareTo
		// returns 0. Otherwise at least one is empty and the last line returns false, so two
		// empty-pattern rules are never equivalent.
		if (text.Length > 0 && this.Pattern.Length > 0)
		{
			return text.CompareTo(this.Pattern) == 0;
		}
		return this.Pattern.Length != 0 && text.Length != 0;
	}

	private Regex regex;

	internal string Pattern;
}
