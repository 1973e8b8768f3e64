using System;

namespace DALRINOR.ExceptionHandling.WinForms
{
    /// <summary>
    /// The keys of the display texts that the sidewalk dashboard reads from the hidden text table. The values are
    /// chosen (in order from 0): no file shows them.
    /// </summary>
    public enum DisplayKey
    {
        LabelOptions,
        LabelCenterlineOrLaneMileage,
        LabelFederalLocalAllRoads,
        LabelPavedUnpavedAllRoads,
        LabelCityCountryStateAllRoads
    }
}

namespace VELVATEC.ErrorHandling
{
    /// <summary>
    /// The display texts by key. The text table they are read from is hidden in the original assembly and not in the
    /// tree: it is not decoded, so every read raises.
    /// </summary>
    public static class ErrorDisplay
    {
        /// <summary>Lost: the text of the key comes from a hidden text table.</summary>
        public static string DisplayMessage(DALRINOR.ExceptionHandling.WinForms.DisplayKey key)
        {
            throw new NotSupportedException("ErrorDisplay.DisplayMessage is lost: its texts are read from a hidden text table (key " + key + ").");
        }
    }
}
