/*
 * Describes a license entry: its product, display texts, visibility and selection flags, a base
 * date, a rank and a resolve step.
 */
using System;

/// <summary>
/// TProduct is covariant, so an instance for a derived product fits where the base bn is expected.
/// </summary>
internal interface IProductLicense<out TProduct> where TProduct : bn, new()
{
  TProduct Product { get; }

  string Caption { get; }

  bool IsEnabled { get; }

  string Label { get; }

  string Hint { get; }

  string Summary { get; }

  string Footer { get; }

  string Subtitle { get; }

  bool IsVisible { get; }

  bool IsSelected { get; set; }

  bool IsReadOnly { get; }

  DateTime BaseDate { get; }

  int ComputeRank();

  void Resolve(out bs state, out string message);
}
