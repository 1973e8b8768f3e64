/*
 * Holds the top-level DeepPropertyMap nodes of one bound type, which form the root of the tree.
 */
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl
{
  public class DeepPropertyRoot
  {
    public DeepPropertyRoot(IEnumerable<DeepPropertyMap> childProperties)
    {
      ChildProperties = childProperties;
    }

    public IEnumerable<DeepPropertyMap> ChildProperties { get; }
  }
}
