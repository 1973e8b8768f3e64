/// <summary>
/// Each option is its own power of two, so options can be combined bitwise; None is zero.
/// </summary>
internal enum TextOptions
{
  None = 0,
  Enabled = 1,
  Visible = 2,
  Locked = 4,
}
