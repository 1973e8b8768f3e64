/*
 * Pairs a string with an arbitrary object, both public fields set by the constructor.
 */
namespace LorlaRel.RTL
{
    public class T_stringsItem
    {
        public string FString;
        public object FObject;

        public T_stringsItem(string _string, object _object)
        {
            FString = _string;
            FObject = _object;
        }
    }
}
