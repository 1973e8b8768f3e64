/*
 * Enum converter for Keys that limits the property-grid drop-down for Action.Modifier to None,
 * Alt, Control and Shift. Other values still convert through EnumConverter.
 */
using System.Windows.Forms;
using System.ComponentModel;

[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
internal class ModifierKeysConverter : EnumConverter
{
	public ModifierKeysConverter() : base(typeof(Keys))
	{
	}

	public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		return new TypeConverter.StandardValuesCollection(new object[] { Keys.None, Keys.Alt, Keys.Control, Keys.Shift }) ;
	}
}
