/*
 * Pairs each theme format version with a build string, and parses the format versions into Version
 * objects for comparison.
 */
using System;
using System.Drawing.Design;

internal static class ThemeVersions
{
    // version format history
    internal const string Release45 = "4.5";
    internal const string Release10 = "1.0";
    internal const string Build45_20133 = "4.5.20133.12";
    internal const string Combined10Build45_20133 = "1.0 4.5.20133.12";

    internal const string Release11 = "1.1";
    internal const string Build45_20141_20 = "4.5.20141.20";
    internal const string Combined11Build45_20141 = "1.1 4.5.20141.20";

    internal const string Release111 = "1.1.1";
    internal const string Build45_20141_30 = "4.5.20141.30";
    internal const string Combined111Build45_20141_30 = "1.1.1 4.5.20141.30";

    internal const string Release112 = "1.1.2";
    internal const string Build45_20202_429 = "4.5.20202.429";
    internal const string Combined112Build45_20202_429 = "1.1.2 4.5.20202.429";

    /// <summary>
    /// Build45Current holds the same build string as Build45_20202_429.
    /// </summary>
    internal const string Release113 = "1.1.3";
    internal const string Build45Current = "4.5.20202.429";
    internal const string Combined113Build45Current = "1.1.3 4.5.20202.429";

    /// <summary>
    /// Version compares component by component, so 1.0 &lt; 1.1 &lt; 1.1.1 &lt; 1.1.2 &lt; 1.1.3.
    /// GradientBrushCache uses FormatVersion11 as the cutoff below which the legacy brush keys are
    /// read.
    /// </summary>
    internal static readonly Version FormatVersion10 = new Version(Release10);
    internal static readonly Version FormatVersion11 = new Version(Release11);
    internal static readonly Version FormatVersion111 = new Version(Release111);
    internal static readonly Version FormatVersion112 = new Version(Release112);
    internal static readonly Version FormatVersion113 = new Version(Release113);
}
