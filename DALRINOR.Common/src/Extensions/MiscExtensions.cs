namespace DALRINOR.Common.Extensions.PCL
{
    /// <summary>
    /// The class of miscellaneous extension methods that the driveway dock parent aliases; none of its members is called yet.
    /// </summary>
    public static class MiscExtensions
    {
    }
}
