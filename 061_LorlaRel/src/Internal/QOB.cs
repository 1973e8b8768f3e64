/*
 * Unsafe callback that receives a native program handle and a raw user-data pointer.
 */
namespace Internal {
using System;

    internal unsafe delegate void ProgramCallback(
          IntPtr _program
        ,void* _user_data
    ); // class ProgramCallback
} // namespace
