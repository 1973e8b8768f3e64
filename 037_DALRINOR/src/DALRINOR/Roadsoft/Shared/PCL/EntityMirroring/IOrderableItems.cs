/*
 * Puts a sequence of T into its default order.
 */
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IOrderableItems<T>
    {
        IEnumerable<T> DefaultOrder(IEnumerable<T> items);
    }
}
