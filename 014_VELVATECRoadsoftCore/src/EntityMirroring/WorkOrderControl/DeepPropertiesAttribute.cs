/*
 * Marks a property whose type BindDeepTypes expands into its own grid columns.
 */
using System;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl
{
  [AttributeUsage(AttributeTargets.Property)]
  public class DeepPropertiesAttribute : Attribute
  {
  }
}
