using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Byte-backed with 99 for uncoded, so a value of 99 means not recorded rather than yes or no.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<YesNo99>))]
    public enum YesNo99 : byte
    {
        [Description("No")]
        No = 0,
        [Description("Yes")]
        Yes = 1,
        [Description("Uncoded")]
        Uncoded = 99,
        Null = 255 // chosen: no value given (the road module form shows JALLETEC's paved flag only when it differs)
    }

}
