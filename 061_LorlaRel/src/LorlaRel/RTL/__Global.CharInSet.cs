namespace LorlaRel.RTL
{
    public static partial class __Global
    {
        /// <summary>
        /// True if the character is in the set.
        /// </summary>
        public static bool CharInSet( char _c, BranoMex.Elements.System.Set<char> _set )
        {
            return _set.Contains( _c );
        }
    }
}
