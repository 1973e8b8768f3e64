/*
 * Holds a name, an integer code and a second text, in that order.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct TextCodeText
  {
    internal string  Name;
    internal int  Code;
    internal string  Text;
  }
}
