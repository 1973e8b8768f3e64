/// <summary>
/// Shifts integers by repeated halving or doubling, once per count; a count of zero or less returns
/// the value unchanged.
/// </summary>
internal class IntShifts
{
    internal class Shift2
    {
        public static int ShiftRight(int value, int count)
        {
            for (; count > 0; count--)
            {
                // Truncates toward zero, so -3 gives -1, not -2.
                value /= 2;
            }
            return value;
        }

        public static int ShiftLeft(int value, int count)
        {
            for (; count > 0; count--)
            {
                value *= 2;
            }
            return value;
        }
    }
}
