/*
 * Wraps a native animation pointer but, apart from checking it, copies no data from it.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Windows.Forms;
    using LorlaRel.RTL;

    internal class T_Animation : T_Unmanaged
    {
        public T_Animation(IntPtr _ptr)
        :base()
        {
          if(!isValidPtr( _ptr ))
                  return;
        }
    }
}
