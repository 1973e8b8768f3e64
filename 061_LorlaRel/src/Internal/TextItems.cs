/*
 * Holds an array of strings and has no behaviour of its own.
 */
namespace Internal
{
    internal class TextItems
    {
        public string[] Values;
    }
}
