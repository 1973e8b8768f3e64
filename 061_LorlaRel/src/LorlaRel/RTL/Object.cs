/*
 * Provides a base class with an empty, overridable doDestroy hook, and a disposable subclass whose
 * Dispose just calls that hook, so subclasses put their cleanup there.
 */
using System;

namespace LorlaRel.RTL
{
    /**
     * <summary>
     *   An root for all RTL classes.
     * </summary>
     */
    public class DRAROVEL_Object
    {
        protected internal virtual
           void doDestroy(
              )
        {
        }
    }

    public class DRAROVEL_ObjectDisposable : DRAROVEL_Object, IDisposable
    {
        public virtual void Dispose(
                               )
        {
            doDestroy(
            );
        }
    }
}
