using System;

/// <summary>
/// Base class of the licensed products.
/// </summary>
internal abstract class ProductBase
{
  /// <summary>
  /// Gets the product GUID.
  /// </summary>
  public abstract Guid ProductId { get; }

  /// <summary>
  /// Gets the product name.
  /// </summary>
  public abstract string ProductName { get; }

  /// <summary>
  /// Gets the product version.
  /// </summary>
  public abstract Version Version { get; }

  public virtual bool AllowsEvaluation => false;

  public override bool Equals(object obj)
  {
    ProductBase other = obj as ProductBase;
    return other != null && ProductId == other.ProductId;
  }

  public override int GetHashCode() => ProductId.GetHashCode();

  protected ProductBase()
  {
  }
}
