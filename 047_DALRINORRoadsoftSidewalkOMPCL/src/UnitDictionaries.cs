/*
 * Two length-unit enums whose shared members have the same numeric values, so casting between them
 * keeps the unit.
 */
namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    public enum LengthUnitInFeMe
    {
        Undefined = 0,

        Inches = 1,

        Feet = 2,

        Meters = 7
    }

    public enum LengthUnitInFeMeCe
    {
        Undefined = 0,

        Inches = 1,

        Feet = 2,

        Centimeters = 6,

        Meters = 7
    }
}
