/*
 * Wraps a FontFamily so that the styles it offers and a usable starting style can be queried per
 * family, and ToString gives the family name.
 */
using System.Drawing;

namespace LorlaRel.RENNORIX.WinForms
{
  internal class T_FontDescription
  {
	internal FontFamily FFontFamily;

	protected internal bool fget_Bold()
	{
	  // Reports whether the family has a bold face, not whether some font is bold; the other fget_
	  // methods do the same for their own style.
	  bool result = FFontFamily.IsStyleAvailable(FontStyle.Bold);

	  return result;
	}

	protected internal bool fget_Italic()
	{
	  bool result = FFontFamily.IsStyleAvailable(FontStyle.Italic);

	  return result;
	}

	protected internal bool fget_Underline()
	{
	  bool result = FFontFamily.IsStyleAvailable(FontStyle.Underline);

	  return result;
	}

	protected internal bool fget_Strikeout()
	{
	  bool result = FFontFamily.IsStyleAvailable(FontStyle.Strikeout);

	  return result;
	}

	public T_FontDescription(FontFamily _family)
		: base()
	{
	  FFontFamily = _family;
	}

	public FontStyle GetMinStyle()
	{
	  FontStyle result = new FontStyle();

	  // Tries Regular, then Bold, then Italic in that order and takes the first one the family
	  // has; if it has none, the default zero-valued FontStyle is returned.
	  if (FFontFamily.IsStyleAvailable(FontStyle.Regular))
		result = FontStyle.Regular;
	  else if (FFontFamily.IsStyleAvailable(FontStyle.Bold))
		result = FontStyle.Bold;
	  else if (FFontFamily.IsStyleAvailable(FontStyle.Italic))
		result = FontStyle.Italic;

	  return result;
	}

	public override string ToString()
	{
	  // Whatever shows this object through ToString shows the family name.
	  string result = FFontFamily.Name;

	  return result;
	}

	public bool Bold
	{
	  get
	  {
		return fget_Bold();
	  }
	}

	public bool Italic
	{
	  get
	  {
		return fget_Italic();
	  }
	}

	public bool Underline
	{
	  get
	  {
		return fget_Underline();
	  }
	}

	public bool Strikeout
	{
	  get
	  {
		return fget_Strikeout();
	  }
	}

	public FontFamily FontFamily
	{
	  get
	  {
		return FFontFamily;
	  }
	}
  }
}
