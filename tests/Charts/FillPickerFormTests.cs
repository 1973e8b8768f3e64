using System;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace Tests.Charts
{
	/// <summary>
	/// Cases for the fill picker popup; the form is internal, so it is reached by reflection.
	/// </summary>
	public class FillPickerFormTests
	{
		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, AnyInstance).GetValue(target);
		}

		[Fact]
		public void SecondColourAndSwapWorkAfterOpaqueIsCheckedInSimpleMode()
		{
			Type type = typeof(C1Chart).Assembly.GetType("FillPickerForm", true);
			using (var form = (Form)Activator.CreateInstance(type, AnyInstance, null, new object[] { null }, null))
			{
				Field<CheckBox>(form, "opaqueCheck").Checked = false;
				type.GetMethod("FillPickerForm_Load", AnyInstance).Invoke(form, new object[] { form, EventArgs.Empty });

				Field<CheckBox>(form, "opaqueCheck").Checked = true;
				Field<RadioButton>(form, "gradientRadio").Checked = true;

				Assert.True(Field<Control>(form, "btnColor2").Enabled);
				Assert.True(Field<Control>(form, "btnSwap").Enabled);
			}
		}
	}
}
