/*
 * Exposes the shared custom-field database context through an obsolete static shortcut that reads
 * it from EntityStorageManager.
 */
using System;

namespace DALRINOR.Entity.Storage
{
  public class CustomFieldHelperBase
  {
    [Obsolete("Use EntityStorageManager")]
    public static CustomFieldDBContext CustomFields => EntityStorageManager.CustomFieldDBContext;
  }
}
