/*
 * Property-grid converter for Action that shows only the properties that fit its kind. Keyboard
 * actions hide MouseButton and Modifier, button actions hide Keychar, and the remaining properties
 * are sorted with Name and Enabled first. Values that are not an Action fall back to the base
 * behaviour.
 */
using System;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
internal class ActionTypeConverter : TypeConverter
{
	public override bool GetPropertiesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		if (value is C1.Win.C1Chart3D.Action)
		{
			C1.Win.C1Chart3D.Action action = (value as C1.Win.C1Chart3D.Action);
			PropertyDescriptorCollection pdc = System.ComponentModel.TypeDescriptor.GetProperties(typeof(C1.Win.C1Chart3D.Action), attributes);
			// The array is sized for the removed entries: when all five public properties of
			// Action are returned, a keyboard action keeps three and a button action keeps four.
			PropertyDescriptor[] props = new PropertyDescriptor[action.IsButtonless ? pdc.Count - 2 : pdc.Count - 1];
			int j = 0;
			for (int i = 0; i < pdc.Count; i++)
			{
				if (action.IsButtonless && pdc[i].Name == "MouseButton") continue;
				if (action.IsButtonless && pdc[i].Name == "Modifier") continue;
				if (!action.IsButtonless && pdc[i].Name == "Keychar") continue;
				props[j++] = pdc[i];
			}
			pdc = new PropertyDescriptorCollection(props);
			return pdc.Sort(new string [] {"Name", "Enabled"});
		}
		return base.GetProperties(context, value, attributes);
	}
}
