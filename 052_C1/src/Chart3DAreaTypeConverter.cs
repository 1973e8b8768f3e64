/*
 * Supplies the property list shown for a Chart3DArea. It drops IsInteractive and PreviewMethod
 * when the area's chart is license-restricted or is not exactly C1Chart3D; in every other case it
 * passes the full list through.
 */
#region Using directives

using System;
using System.ComponentModel;

#endregion Using directives

internal class Chart3DAreaTypeConverter : C1.Win.C1Chart3DBase.c1ChartTypeConverter
{
    static string[] names = new string[]
        {
            "IsInteractive",
            "PreviewMethod"
        };

    /// <summary>
    /// Returns true for a name to keep and false for a listed one. For example, "PreviewMethod"
    /// returns false and "View" returns true; the comparison is ordinal and case-sensitive.
    /// </summary>
    bool Excludes(string name)
    {
        foreach (string existing in names)
        {
            if (existing.Equals(name))
                return false;
        }
        return true;
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
        if (context != null)
        {
            C1.Win.C1Chart3D.Chart3DArea area = null;
            if (context.Instance is C1.Win.C1Chart3D.Chart3DArea)
            {
                area = (C1.Win.C1Chart3D.Chart3DArea)context.Instance;
                // Filtering applies when licenseHelper.IsRestricted is true or the chart's type is not
                // exactly C1Chart3D (so derived types count).
                if (area != null && (area.Chart2.licenseHelper.IsRestricted || !area.Chart2.GetType().Equals(typeof(C1.Win.C1Chart3D.C1Chart3D))))
                {
                    // Builds a new collection holding the allowed descriptors, keeping their
                    // original order.
                    PropertyDescriptorCollection c = new PropertyDescriptorCollection(null);
                    foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(value, attributes))
                    {
                        if (Excludes(p.Name))
                        {
                            c.Add(p);
                        }
                    }
                    return (c);
                }
            }
        }
        // Reached when the context is null, the instance is not a Chart3DArea, or neither
        // filtering condition holds.
        return (TypeDescriptor.GetProperties(value, attributes));
    }

    /// <summary>
    /// Returning true lets property grids call GetProperties and show the object as expandable.
    /// </summary>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
        return true;
    }
}
