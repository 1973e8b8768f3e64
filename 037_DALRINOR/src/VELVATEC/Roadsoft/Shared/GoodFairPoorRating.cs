/*
 * A good, fair or poor rating stored as a byte, with 0 for none.
 */
namespace VELVATEC.Roadsoft.Shared
{
    public enum GoodFairPoorRating :byte
    {
        None = 0,
        Good = 1,
        Fair = 2,
        Poor = 3,
    }
}
