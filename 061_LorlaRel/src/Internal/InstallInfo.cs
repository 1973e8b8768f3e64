/*
 * Holds nine string values numbered Value1 to Value9. Each is null until assigned, as with any
 * string field in a struct.
 */
#pragma warning disable 1591
namespace Internal
{

  internal struct InstallInfo
  {
    internal string Value1;

    internal string Value2;

    internal string Value3;

    internal string Value4;

    internal string Value5;

    internal string Value6;

    internal string Value7;

    internal string Value8;

    internal string Value9;
  }
}
