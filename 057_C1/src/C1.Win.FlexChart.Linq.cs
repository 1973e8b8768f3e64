using C1.Win.Chart.Localization;
using C1.Chart;

/// <summary>
/// Represent the helper extension methods for chart options and axes
/// </summary>
/// 
internal static class AxisHelper
{
    /// <summary>
    /// Provide the extension to retrive original values with T type
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="style"></param>
    /// <param name="styleName"></param>
    /// <param name="defaultStyle">default return value</param>
    /// <returns></returns>
    public static T GetOptionOrDefault<T>(this IChart style, string styleName, T defaultStyle)
    {
        // The default is returned when the option is null or is not exactly a T; an option stored
        // as an int is not returned when T is double.
        T retval = defaultStyle;
        object styleValue = style.GetOption(styleName);
        if (styleValue is T)
            retval = (T)styleValue;

        return retval;
    }

    /// <summary>
    /// Gets the left extent of the axis annotations.
    /// </summary>
    public static double GetLeftExtent(this IAxis axis)
    {
        // Axes without the extension are assumed to have labels centered on their position, so a
        // label 40 wide extends 20 to each side.
        AxisExtension extension = axis as AxisExtension;
        if (extension == null)
            return 0.5 * axis.AnnoSize.Width;

        return extension.LeftExtent;
    }

    /// <summary>
    /// Gets the right extent of the axis annotations.
    /// </summary>
    public static double GetRightExtent(this IAxis axis)
    {
        AxisExtension extension = axis as AxisExtension;
        if (extension == null)
            return 0.5 * axis.AnnoSize.Width;

        return extension.RightExtent;
    }

    /// <summary>
    /// Gets the top extent of the axis annotations.
    /// </summary>
    public static double GetTopExtent(this IAxis axis)
    {
        // Same centered assumption vertically: half the label height above and half below.
        AxisExtension extension = axis as AxisExtension;
        if (extension == null)
            return 0.5 * axis.AnnoSize.Height;

        return extension.TopExtent;
    }

    /// <summary>
    /// Gets the bottom extent of the axis annotations.
    /// </summary>
    public static double GetBottomExtent(this IAxis axis)
    {
        AxisExtension extension = axis as AxisExtension;
        if (extension == null)
            return 0.5 * axis.AnnoSize.Height;

        return extension.BottomExtent;
    }

    /// <summary>
    /// Gets the annotation flag of the axis.
    /// </summary>
    public static bool GetAnnotationFlag(this IAxis axis)
    {
        // Axes without the extension never report the annotation flag.
        AxisExtension extension = axis as AxisExtension;
        if (extension == null)
            return false;

        return extension.AnnotationFlag;
    }
}
