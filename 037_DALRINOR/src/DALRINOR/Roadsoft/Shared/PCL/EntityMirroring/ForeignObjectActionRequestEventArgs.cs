/*
 * Carries the object an action request refers to; ActivityBase raises it for delete requests.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public class ForeignObjectActionRequestEventArgs<T> : EventArgs
    {
        public T ForeignObject { get; }

        public ForeignObjectActionRequestEventArgs(T foreignObject)
        {
            ForeignObject = foreignObject;
        }
    }
}
