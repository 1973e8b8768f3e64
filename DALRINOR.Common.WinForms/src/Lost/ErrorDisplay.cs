using System;

namespace DALRINOR.ExceptionHandling.WinForms
{
    /// <summary>
    /// The keys of the display texts that the sidewalk dashboard reads. The values are chosen (in order from 0):
    /// no file shows them.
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
    /// The display texts by key, a string table read by name: as the string tables of the Translation folders, each
    /// key stands as its own text (no wording is made up).
    /// </summary>
    public static class ErrorDisplay
    {
        /// <summary>The text of the key.</summary>
        public static string DisplayMessage(DALRINOR.ExceptionHandling.WinForms.DisplayKey key)
        {
            return key.ToString();
        }
    }
}
