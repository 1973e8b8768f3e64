/*
 * Keeps ExpandableObjectConverter's expandable property view but refuses string conversion in both
 * directions, so such a property cannot be typed as text; other types defer to the base.
 */
namespace C1.Win.GaldaTia
{
    public class GenericTypeConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
        {
            return !(sourceType == typeof(string)) && base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type type)
        {
            return !(type == typeof(string)) && base.CanConvertTo(context, type);
        }
    }
}
