using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart;

/// <summary>
/// A TypeConverter class used to limit the visible attribute in the designer. 
/// </summary>
internal class FillStyleConverter : C1.Win.C1ChartBase.c1ChartTypeConverter
{
    /// <summary>
    /// This list sets the display order of the properties that are kept.
    /// </summary>
    static string[] browsableNames = 
    {
        "FillType",
        "Color1",
        "Color2",
        "Alpha",
        "GradientStyle",
        "HatchStyle",
        "Image",
        "OutlineColor",
        " OutlineThickness"
    };

    /// <summary>
    /// Matching is by substring search within these names, so any property whose name is part of
    /// one of these strings is shown.
    /// </summary>
    private static string solidNamesString = "FillType Alpha Color1 OutlineColor OutlineThickness";
    private static string hatchNamesString = "FillType Alpha Color1 Color2 HatchStyle OutlineColor OutlineThickness";
    private static string gradientNamesString = "FillType Alpha Color1 Color2 GradientStyle OutlineColor OutlineThickness";
    private static string textureNamesString = "FillType Image OutlineColor OutlineThickness";

    /// <summary>
    /// Overriden to provide specific PropertyDescriptor visibility.
    /// </summary>
    /// <param name="context">Describes the context.</param>
    /// <param name="value">The Object to get the properties for.</param>
    /// <param name="attributes">Attribute array.</param>
    /// <returns>The collection of properties appropriate for the fill type.</returns>
    public override System.ComponentModel.PropertyDescriptorCollection
        GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
    {
        if (context == null)
            return base.GetProperties(context, value, attributes);

        if (attributes == null)
            return base.GetProperties(context, value, attributes);

        bool flag = false;
        foreach (Attribute z in attributes)
        {
            // The fill-type filtering applies only when the grid asks for browsable properties;
            // other requests get the base result.
            if (z is BrowsableAttribute && ((BrowsableAttribute)z).Browsable)
            {
                flag = true;
                break;
            }
        }
        if (!flag)
            return base.GetProperties(context, value, attributes);

        FillStyle z1 = value as FillStyle;
        if (z1 == null)
            return base.GetProperties(context, value, attributes); 

        PropertyDescriptorCollection retColl = new PropertyDescriptorCollection(null);
        PropertyDescriptorCollection orig = TypeDescriptor.GetProperties(value, attributes);

        foreach (PropertyDescriptor prop in orig)
        {
            // Fill types not listed here add no properties, so the grid shows none for them.
            switch (z1.FillType)
            {
                case FillTypeEnum.Hatch:
                    if (hatchNamesString.IndexOf(prop.Name) != -1)
                    {
                        retColl.Add(prop);
                    }
                    break;
                case FillTypeEnum.Gradient:
                    if (gradientNamesString.IndexOf(prop.Name) != -1)
                    {
                        retColl.Add(prop);
                    }
                    break;
                case FillTypeEnum.Texture:
                    if (textureNamesString.IndexOf(prop.Name) != -1)
                    {
                        retColl.Add(prop);
                    }
                    break;
                case FillTypeEnum.SolidColor:
                    if (solidNamesString.IndexOf(prop.Name) != -1)
                    {
                        retColl.Add(prop);
                    }
                    break;
            }
        }
        return retColl.Sort(FillStyleConverter.browsableNames);
    }

    /// <summary>
    /// Overriden to specify the visible properties.
    /// </summary>
    /// <param name="context">Describes the context.</param>
    /// <returns>Boolean specifying whether to use the GetProperties method.</returns>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
        return true;
    }
}

/// <summary>
/// Class used to paint the FillStyle preview in the designer.
/// </summary>
internal class FillStyleEditor : UITypeEditor
{
    /// <summary>
    /// Paints in the PropertyGrid the FillStyle rectangle.
    /// </summary>
    /// <param name="e"></param>
    public override void PaintValue(PaintValueEventArgs e)
    {
        // Painting the preview must not break the property grid, so any error while building or
        // filling the brush is ignored.
        try
        {
            FillStyle fs = e.Value as FillStyle;
            if (fs != null)
            {
                Brush b = fs.GetBrush(e.Bounds);
                if(b!=null)
                {
                    e.Graphics.FillRectangle(b, e.Bounds);
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Specifies that paint is supported.
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
        return true;
    }
}
