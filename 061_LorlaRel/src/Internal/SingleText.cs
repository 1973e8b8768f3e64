/*
 * Wraps a single string, which stays null until it is assigned.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct SingleText
  {
    internal string  Text;
  }
}
