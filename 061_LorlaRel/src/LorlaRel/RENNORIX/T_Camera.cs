/*
 * Wraps a native camera pointer; it checks the pointer but copies no camera data.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Windows.Forms;
    using LorlaRel.RTL;

    internal class T_Camera : T_Unmanaged
    {
        public T_Camera(IntPtr _ptr)
        :base()
        {
          if(!isValidPtr( _ptr ))
                  return;
        }
    }
}
