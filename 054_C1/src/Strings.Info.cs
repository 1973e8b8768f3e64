/*
 * Holds the product namespace and display name as constants; the attributes keep the class out of
 * designers and IntelliSense.
 */
using System.ComponentModel;
using GrapeCity.Common.Resources;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal static class ProductIdentity
{
    public const string ProductNamespace = "C1.Win.BrataRel";
    public const string ProductDisplayName = "InputPanel for .NET";
}
