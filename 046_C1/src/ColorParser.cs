/*
 * Parses three two-digit hex pairs as red, green and blue into an opaque Color; null or empty
 * input gives Color.Empty.
 */
using System;
using System.Drawing;

#nullable disable
internal class ColorParser
{
  public static Color ParseHexColor(string hex) => !string.IsNullOrEmpty(hex) ? Color.FromArgb(Convert.ToInt32(hex.Substring(0, 2), 16), Convert.ToInt32(hex.Substring(2, 2), 16), Convert.ToInt32(hex.Substring(4, 2), 16)) : Color.Empty;
}
