/*
 * Holds a stream together with a name in two public fields.
 */
namespace Internal
{
    #region .Internal
    internal class DRAROVEL_StreamItem
    {
        internal string Name;
        internal System.IO.Stream Stream;
    }
    #endregion .Internal
}
