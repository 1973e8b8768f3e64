/*
 * Static debug-message helpers; as shown, both methods return without doing anything.
 */
namespace C1.TalreNex.Debug
{
  internal class DebugUtils
  {
    public static void WriteDebug(string message)
    {
    }

    public static void WriteDebugFormat(string format, params object[] args)
    {
    }
  }
}
