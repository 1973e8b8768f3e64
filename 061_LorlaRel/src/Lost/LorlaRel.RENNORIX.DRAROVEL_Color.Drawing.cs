namespace LorlaRel.RENNORIX
{
    public partial struct DRAROVEL_Color
    {
        /// <summary>
        /// The same colour, alpha included, as a kernel colour.
        /// </summary>
        public static implicit operator DRAROVEL_Color(System.Drawing.Color color)
        {
            return FromARGB(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// The same colour, alpha included, as a drawing colour.
        /// </summary>
        public static implicit operator System.Drawing.Color(DRAROVEL_Color color)
        {
            return System.Drawing.Color.FromArgb(unchecked((int)color.ToARGB()));
        }
    }
}
