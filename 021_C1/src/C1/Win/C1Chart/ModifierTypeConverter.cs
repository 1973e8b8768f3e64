/*
 * Converts Keys values for the grid and limits the standard values to the modifier choices None,
 * Alt, Control and Shift.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using C1.Win.C1ChartBase;


namespace C1.Win.C1Chart
{
	internal class ModifierTypeConverter : EnumConverter
	{
		public ModifierTypeConverter() : base(typeof(Keys))
		{
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection( new
				object[] { Keys.None, Keys.Alt, Keys.Control, Keys.Shift });
		}
	}
}
