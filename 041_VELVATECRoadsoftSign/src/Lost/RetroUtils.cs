using System;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// The retroreflectivity rules of the Sign module: which signs count as bold, the minimum
    /// readings a sheeting type and colour pair must reach, whether a measurement passes, and the
    /// run that checks every stored measurement. The minimums table and these rules are lost (no
    /// file holds them), so each member raises.
    /// </summary>
    internal static class RetroUtils
    {
        public static void ValidateRetroMeasurements(bool showProgress)
        {
            throw new NotSupportedException("RetroUtils.ValidateRetroMeasurements: the sign retroreflectivity validation is lost.");
        }

        public static bool IsBoldSign(string mutcdCode, short width, short height, short unit)
        {
            throw new NotSupportedException("RetroUtils.IsBoldSign: the bold sign rule is lost.");
        }

        public static void RetroMins(bool bold, short backgroundRetroType, short legendRetroType, byte backgroundColor, byte legendColor,
            bool customRetro, byte auxColor1, byte auxColor2, out short minRetro, out short minDay, out short minNight, out short colorIndex)
        {
            throw new NotSupportedException("RetroUtils.RetroMins: the minimum retroreflectivity table is lost.");
        }

        public static bool PassedRetroTest(short minRetro, short minDay, short backgroundReading, short legendReading, byte backgroundColor,
            byte legendColor)
        {
            throw new NotSupportedException("RetroUtils.PassedRetroTest: the retroreflectivity test is lost.");
        }

        public static bool PassedRetroTest(short minRetro, short minDay, short backgroundReading, short legendReading, byte backgroundColor,
            byte legendColor, short minNight, short aux1Reading, short auxColor1)
        {
            throw new NotSupportedException("RetroUtils.PassedRetroTest: the retroreflectivity test is lost.");
        }

        public static bool PassedRetroTest(short minRetro, short minDay, short backgroundReading, short legendReading, byte backgroundColor,
            byte legendColor, short minNight, short aux1Reading, short auxColor1, short colorIndex, short aux2Reading, short auxColor2)
        {
            throw new NotSupportedException("RetroUtils.PassedRetroTest: the retroreflectivity test is lost.");
        }
    }
}
