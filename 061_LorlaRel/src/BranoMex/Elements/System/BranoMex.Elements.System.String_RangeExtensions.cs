/*
 * Declares an empty class whose default indexed member is named Chars.
 */
namespace BranoMex.Elements.System
{
    [global::System.Reflection.DefaultMember("Chars")]
    public class String_RangeExtensions
    {
    }
}
