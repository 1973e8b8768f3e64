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
    /// The display texts by key: each key names its text, which the road and sign dashboards show in
    /// the same places of their option grids.
    /// </summary>
    public static class ErrorDisplay
    {
        /// <summary>The text of the key.</summary>
        public static string DisplayMessage(DALRINOR.ExceptionHandling.WinForms.DisplayKey key)
        {
            switch (key)
            {
                case DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelOptions:
                    return "Options";
                case DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelCenterlineOrLaneMileage:
                    return "Centerline or Lane Mileage";
                case DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelFederalLocalAllRoads:
                    return "Federal Aid, Local, or All Roads";
                case DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelPavedUnpavedAllRoads:
                    return "Paved, Unpaved, or All Roads";
                case DALRINOR.ExceptionHandling.WinForms.DisplayKey.LabelCityCountryStateAllRoads:
                    return "City, County, State, or All Roads";
                default:
                    return key.ToString();
            }
        }
    }
}
