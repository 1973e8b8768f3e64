/*
 * Declares an unsafe delegate that receives a native program handle and an untyped user-data
 * pointer.
 */
#pragma warning disable 1591
using LorlaRel.RENNORIX;

namespace Internal
{
  internal unsafe delegate void  ProgramCallback(
      System.IntPtr                    _program,
      /* inputs */
      void*                       _user_data
      );
}
