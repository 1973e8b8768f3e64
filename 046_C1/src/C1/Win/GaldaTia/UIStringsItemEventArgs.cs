using C1.Win.GaldaTia.Localization;
using System;

namespace C1.Win.GaldaTia
{
  /// <summary>
  /// Provides data for events raised when a UI string item is added or changed.
  /// </summary>
  public class UIStringsItemEventArgs : EventArgs
  {
    /// <summary>
    /// The key is held as object, so handlers must know its type before comparing it.
    /// </summary>
    private object key;
    private string value;
    private bool isDefault;
    private string description;

    /// <summary>
    /// The constructor is internal and every property is read-only, so handlers can read an item's
    /// details but cannot alter them through these arguments.
    /// </summary>
    internal UIStringsItemEventArgs(object key, string value, bool isDefault, string description)
    {
      this.key = key;
      this.value = value;
      this.isDefault = isDefault;
      this.description = description;
    }

    /// <summary>The key of the item being added or changed.</summary>
    [C1Description("UIStringsItemEventArgs.Key", "The key of the item being added or changed.")]
    public object Key
    {
      get
      {
        return this.key;
      }
    }

    /// <summary>The new string value.</summary>
    [C1Description("UIStringsItemEventArgs.Value", "The new string value.")]
    public string Value
    {
      get
      {
        return this.value;
      }
    }

    /// <summary>
    /// True if the new value is same as default grid value.
    /// </summary>
    [C1Description("UIStringsItemEventArgs.IsDefault", "True if the value is equal to the default string.")]
    public bool IsDefault
    {
      get
      {
        // This flag reflects the new value, not whether the item existed before.
        return this.isDefault;
      }
    }

    /// <summary>
    /// The description provided for the item.
    /// </summary>
    [C1Description("UIStringsItemEventArgs.Description", "The description provided for the item.")]
    public string Description
    {
      get
      {
        return this.description;
      }
    }
  }
}
