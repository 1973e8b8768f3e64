/// <summary>
/// String converter whose drop-down list comes from a subclass calling SetStandardValues. Until
/// that call, GetStandardValuesSupported is false and GetStandardValues returns null. The exclusive
/// flag decides whether a value outside the list may be typed.
/// </summary>
internal abstract class StandardValuesStringConverter : System.ComponentModel.StringConverter
{
    protected System.ComponentModel.TypeConverter.StandardValuesCollection StandardValues;

    protected bool StandardValuesExclusive;

    protected void SetStandardValues(bool exclusive, string[] values)
    {
        StandardValues = new System.ComponentModel.TypeConverter.StandardValuesCollection((System.Collections.ICollection)values);
        this.StandardValuesExclusive = exclusive;
    }

    public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
    {
        return StandardValues != null;
    }

    public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
    {
        return this.StandardValuesExclusive;
    }

    public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
    {
        return StandardValues;
    }
}
