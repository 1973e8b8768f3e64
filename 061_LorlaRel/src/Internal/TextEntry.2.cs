/*
 * Holds two integers, a text string and an array of strings.
 */
namespace Internal
{
    internal class TextEntry
    {
        public int First;
        public int Second;
        public string Text;
        public string[] Items;
    }
}
