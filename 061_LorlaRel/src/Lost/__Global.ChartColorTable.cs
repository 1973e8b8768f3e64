namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
        /// <summary>
        /// The nine colours that GisDrawChart gives the values of a chart, packed AABBGGRR
        /// (DRAROVEL_Color.ToABGR); a program may put its own colours in.
        /// </summary>
        public static int[] ChartColorTable =
        {
            unchecked((int)DRAROVEL_Color.Red.ToABGR()),
            unchecked((int)DRAROVEL_Color.Lime.ToABGR()),
            unchecked((int)DRAROVEL_Color.Blue.ToABGR()),
            unchecked((int)DRAROVEL_Color.Fuchsia.ToABGR()),
            unchecked((int)DRAROVEL_Color.Aqua.ToABGR()),
            unchecked((int)DRAROVEL_Color.Green.ToABGR()),
            unchecked((int)DRAROVEL_Color.White.ToABGR()),
            unchecked((int)DRAROVEL_Color.Black.ToABGR()),
            unchecked((int)DRAROVEL_Color.None.ToABGR()),
        };
    }
}
