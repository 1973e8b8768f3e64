/*
 * One node of the tree BindDeepTypes returns. A leaf holds a property and its grid column; a deep
 * node holds no column, only its nested nodes.
 */
using System.Collections.Generic;
using System.Reflection;
using C1.Win.C1FlexGrid;

namespace VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl
{

  public class DeepPropertyMap
  {
    public IEnumerable<DeepPropertyMap> ChildProperties { get; } = new List<DeepPropertyMap>();

    public DeepPropertyMap(PropertyInfo property, Column column = null,
      IEnumerable<DeepPropertyMap> childProperties = null)
    {
      Property = property;
      Column = column;
      // A null argument keeps the empty default list, so ChildProperties is never null.
      if (childProperties != null)
      {
        ChildProperties = childProperties;
      }
    }

    public Column Column { get; }
    public bool HasColumn => Column != null;
    public PropertyInfo Property { get; }
  }
}
