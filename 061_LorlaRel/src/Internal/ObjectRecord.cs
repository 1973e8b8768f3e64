/*
 * Groups an object, a double array, text, a flag, a number and a value.
 */
namespace Internal
{
    internal struct ObjectRecord
    {
        public object Data;
        public double[] Values;
        public string Text;
        public bool Flag;
        public int Number;
        public double Value;
    }
}
