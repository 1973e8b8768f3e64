/*
 * Holds constant document namespace and library description strings, hidden from browsing and
 * completion.
 */
using System.ComponentModel;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal static class DocumentProductInfo
{
  public const string DocumentNamespace = "C1.Win.Document";
  public const string LibraryDescription = "Document Library for .NET";
}
