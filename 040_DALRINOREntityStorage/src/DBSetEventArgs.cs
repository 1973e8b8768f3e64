/*
 * Wraps one item of type T for event handlers; Item stays settable.
 */
using System;

namespace DALRINOR.Entity.Storage
{
    public class DBSetEventArgs<T> : EventArgs
    {
        public T Item { get; set; }

        public DBSetEventArgs(T item)
        {
            Item = item;
        }
    }
}
