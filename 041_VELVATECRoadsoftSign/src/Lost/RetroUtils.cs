using System;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// The retroreflectivity rules of the Sign module: which signs count as bold, the minimum
    /// readings a sheeting type and colour pair must reach, whether a measurement passes, and the
    /// run that checks every stored measurement. Each rests on the minimum retroreflectivity table
    /// (per sheeting type, colour pair and bold or fine symbol) and the list of bold symbol signs:
    /// engineering data that no file holds and no table the code reads can hold, so each raises.
    /// </summary>
    internal static class RetroUtils
    {
        public static void ValidateRetroMeasurements(bool showProgress)
        {
            throw new NotSupportedException("RetroUtils.ValidateRetroMeasurements is lost: it checks each measurement against the minimum retroreflectivity table, which no file holds.");
        }

        public static bool IsBoldSign(string mutcdCode, short width, short height, short unit)
        {
            throw new NotSupportedException("RetroUtils.IsBoldSign is lost: the list of bold symbol sign codes and sizes is in no file.");
        }

        public static void RetroMins(bool bold, short backgroundRetroType, short legendRetroType, byte backgroundColor, byte legendColor,
            bool customRetro, byte auxColor1, byte auxColor2, out short minRetro, out short minDay, out short minNight, out short colorIndex)
        {
            throw new NotSupportedException("RetroUtils.RetroMins is lost: the minimum retroreflectivity table (sheeting type, colours, bold or fine symbol) is in no file.");
        }

        public static bool PassedRetroTest(short minRetro, short minDay, short backgroundReading, short legendReading, byte backgroundColor,
            byte legendColor)
        {
            throw new NotSupportedException("RetroUtils.PassedRetroTest is lost: which reading each minimum of the (lost) retroreflectivity table bounds is in no file.");
        }

        public static bool PassedRetroTest(short minRetro, short minDay, short backgroundReading, short legendReading, byte backgroundColor,
            byte legendColor, short minNight, short aux1Reading, short auxColor1)
        {
            throw new NotSupportedException("RetroUtils.PassedRetroTest is lost: which reading each minimum of the (lost) retroreflectivity table bounds is in no file.");
        }

        public static bool PassedRetroTest(short minRetro, short minDay, short backgroundReading, short legendReading, byte backgroundColor,
            byte legendColor, short minNight, short aux1Reading, short auxColor1, short colorIndex, short aux2Reading, short auxColor2)
        {
            throw new NotSupportedException("RetroUtils.PassedRetroTest is lost: which reading each minimum of the (lost) retroreflectivity table bounds is in no file.");
        }
    }
}
