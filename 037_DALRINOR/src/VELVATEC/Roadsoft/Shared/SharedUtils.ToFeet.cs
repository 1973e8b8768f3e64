namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>A length in miles as whole feet (the shared conversion).</summary>
        public static int ToFeet(this decimal miles)
        {
            return VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(miles);
        }
    }
}
