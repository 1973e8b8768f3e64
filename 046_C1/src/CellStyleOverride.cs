/*
 * Bundles a CellStyleFlag set, a Style and two switches into one mutable record; persistent
 * defaults to false when omitted.
 */
using C1.Win.GaldaTia;

internal class CellStyleOverride
{
  public CellStyleFlag Flags;
  public Style CellStyle;
  public bool Enabled;
  public bool Persistent;

  public CellStyleOverride(CellStyleFlag flags, Style cellStyle, bool enabled, bool persistent = false)
  {
    Flags = flags;
    CellStyle = cellStyle;
    Enabled = enabled;
    Persistent = persistent;
  }
}
