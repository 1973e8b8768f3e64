/*
 * Limits the drop-down of a Keys property to None and the three modifier keys, Alt, Control and
 * Shift, while the enum base class still converts any typed Keys value.
 */
using System.ComponentModel;
using System.Windows.Forms;

#region KeysStandardValuesConverter
internal class KeysStandardValuesConverter:System.ComponentModel.EnumConverter
{
	public KeysStandardValuesConverter():base(typeof(System.Windows.Forms.Keys))
	{
	}

	public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
	{
		return new StandardValuesCollection(new object[]{		
															 Keys.None,
															 Keys.Alt,
															 Keys.Control,
															 Keys.Shift});
	}
}
#endregion
