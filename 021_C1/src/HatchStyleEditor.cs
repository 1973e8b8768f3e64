/*
 * Custom drop-down editor for HatchStyle properties that lists the enum's names, folding alias
 * names that share a value into one combined entry. A chosen entry is turned back into a value by
 * parsing the text before its first slash. The property grid swatch is filled with the selected
 * hatch, using the edited object's own BackColor and ForeColor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart;
using System.ComponentModel.Design.Serialization;
using C1.Win.C1ChartBase;
using System.Resources;
using System.Reflection;


#region HatchStyleEditor

internal class HatchStyleEditor : BaseEnumEditor
{
    protected override void FillListBox( ListBox listbox, ITypeDescriptorContext context )
    {
        //Fill the UITypeEditor with names of HatchStyle members.
        string[] names = Enum.GetNames(typeof(HatchStyle));
        // Enum.GetNames returns alias names too; Cross, Min and Max are dropped below, so the list
        // is three entries shorter than the name array.
        string[] arr = (string[])Array.CreateInstance( typeof(string), names.Length - 3 );
        
        int i = 0, j = 0;
        //Manually exclude style members that don't look well in ListBox:
        //Horizontal/Min, Cross/LargeGrid/Max, Max>Cross>LargeGrid, Min>Horizontal
        for (; i < names.Length; i++)
        {
            switch (names[i])
            {
                case "Cross": break;
                case "Min": break;
                case "Max": break;
                // The aliases are merged into one entry whose first segment is a real enum name,
                // which objectFromString later parses.
                case "Horizontal":
                    arr[j++] = "Horizontal/Min";
                    break;
                case "LargeGrid":
                    arr[j++] = "LargeGrid/Cross/Max";
                    break;
                default:
                    arr[j++] = names[i];
                    break;
            }
        }
        listbox.Items.AddRange(arr);
    }
    //Overridden to display Enum w/o conversion
    protected override string stringFromObject( object obj )
    {
        return obj.ToString();
    }
    protected override object objectFromString( string str )
    {
        // For "LargeGrid/Cross/Max" this keeps "LargeGrid"; plain names without a slash are parsed
        // as they are.
        int firstSlash = str.IndexOf('/');
        if (firstSlash > 0)
        {
            str = str.Substring(0, firstSlash);
        }
        return (HatchStyle)Enum.Parse(typeof(HatchStyle), str);
    }

    public override bool GetPaintValueSupported( ITypeDescriptorContext context )
    {
        return true;
    }

    public override void PaintValue( PaintValueEventArgs e )
    {
        // These colors are used when no edited instance is available to supply its own colors.
        Color background = Color.Black, foreground = Color.White;
        try
        {
            HatchStyleEnum style = (HatchStyleEnum)(e.Value);
            if( e.Context != null && e.Context.Instance != null )
            {
                PropertyDescriptorCollection col = TypeDescriptor.GetProperties( e.Context.Instance );
                background = (Color)( col["BackColor"].GetValue( e.Context.Instance ) );
                foreground = (Color)( col["ForeColor"].GetValue( e.Context.Instance ) );
            }

            Brush brush = null;

            // A None style or an empty ForeColor produces a solid fill in the background color.
            if( style == HatchStyleEnum.None || foreground.IsEmpty )
                brush = new SolidBrush( background );
            else
                brush = new HatchBrush( (HatchStyle)style, foreground, background );

            if( brush != null )
            {
                e.Graphics.FillRectangle( brush, e.Bounds );
                brush.Dispose();
            }
        }
        catch
        { }
    }
}

#endregion HatchStyleEditor
