/*
 * Maps strings straight onto the stored value: an empty string becomes null, and null converts
 * back to an empty string, so the two round-trip.
 */
namespace C1.Win.GaldaTia
{
    public class BitmapTypeConverter : BaseTypeConverter
    {
        protected override object ObjFromString(string str)
        {
            if (str.Length < 1)
            {
                return null;
            }
            return str;
        }

        protected override string StringFromObj(object o)
        {
            if (o != null)
            {
                return o.ToString();
            }
            return "";
        }
    }
}
