#pragma warning disable 1591
namespace Internal
{
  [System.CLSCompliant(false)]
  internal struct PropertyAtomInfo
  {
    internal System.IntPtr  Atom;             /* property atom */
    internal uint  Type;                      /* property type */
    /// <summary>
    /// Format gives the bit width of each property item, 8, 16 or 32, so the item count is the byte
    /// length divided by Format / 8.
    /// </summary>
    internal uint  Format;                    /* property format: 8, 16, or 32 */
  }
}
