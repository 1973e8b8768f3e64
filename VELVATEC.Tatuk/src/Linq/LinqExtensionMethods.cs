using System.Collections.Generic;
using System.Linq;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk.Linq
{
    /// <summary>
    /// LINQ over the kernel's shape loops, so a query can read "from DRAROVEL_Shape s in layer.Loop(extent)".
    /// </summary>
    public static partial class LinqExtensionMethods
    {
        /// <summary>The shapes of a layer loop, as a typed sequence.</summary>
        public static IEnumerable<T> Cast<T>(this DRAROVEL_LayerVectorEnumeratorFactory loop)
        {
            return Enumerable.Cast<T>(loop.ToLinq());
        }
    }
}
