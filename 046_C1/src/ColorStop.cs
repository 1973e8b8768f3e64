/*
 * Pairs a Color with a float Position, both browsable in the designer. ColorStopConverter lets
 * designer code serialization rebuild an instance through the two-argument constructor. The
 * parameterless constructor leaves the color empty and the position at 0.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;

#nullable disable
[TypeConverter(typeof (ColorStopConverter))]
[ToolboxItem(false)]
[DesignTimeVisible(false)]
internal class ColorStop
{
  private Color color;
  private float position;

  public ColorStop()
  {
  }

  public ColorStop(Color color, float position)
  {
    this.color = color;
    this.position = position;
  }

  [Browsable(true)]
  public Color Color
  {
    get => this.color;
    set => this.color = value;
  }

  [Browsable(true)]
  [DefaultValue(0.0f)]
  [Description("")]
  public float Position
  {
    get => this.position;
    set => this.position = value;
  }
}
