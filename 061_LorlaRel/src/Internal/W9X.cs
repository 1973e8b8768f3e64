namespace Internal
{
    internal class W9X
    {
        internal int FirstNumber;

        internal string FirstText;

        internal string SecondText;

        internal int SecondNumber;

        internal int ThirdNumber;

        /// <summary>
        /// Sets nothing, so the numbers start at zero and the texts at null until assigned.
        /// </summary>
        public W9X()
        {
        }
    }
}
