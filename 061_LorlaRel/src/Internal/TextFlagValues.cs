/*
 * Groups three strings, one boolean flag and two doubles in that order.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct TextFlagValues
  {
    internal string  Text1;
    internal string  Text2;
    internal string  Text3;
    internal bool    Flag;
    internal double  Value1;
    internal double  Value2;
  }
}
