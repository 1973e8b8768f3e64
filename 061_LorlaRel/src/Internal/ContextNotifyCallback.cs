/*
 * Unsafe callback that receives a name, two raw pointers and a native-sized length.
 */
using System;
using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
using SharpDX.Direct3D9;
namespace Internal
{
  internal unsafe delegate void ContextNotifyCallback(string _name, void* _data, nuint _size, 
  void* _data2);
} // end of namespace Internal
