/*
 * Base description of a product identified by a Guid. Equality and hashing use only ProductId, so
 * separate instances, even of different subclasses, with the same id are equal.
 */
using System;

internal abstract class ProductInfo
{
	public abstract Guid ProductId { get; }

	public abstract string ProductName { get; }

	public abstract Version ProductVersion { get; }

	public virtual bool IsEvaluation
	{
		get { return false; }
	}

	public override bool Equals(object obj)
	{
		var other = obj as ProductInfo;

		return other != null && (ProductId == other.ProductId);
	}

	public override int GetHashCode()
	{
		return ProductId.GetHashCode();
	}
}
