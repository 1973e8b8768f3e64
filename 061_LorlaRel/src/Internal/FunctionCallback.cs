#pragma warning disable 1591

namespace Internal
{
  //Function delegate
  internal delegate object FunctionCallback(
    object[] _arg,
    int     _count
   );
}
