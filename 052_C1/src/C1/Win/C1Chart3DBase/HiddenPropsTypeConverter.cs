/*
 * Filters the property grid's view of an object. When browsable properties are requested and the
 * object has a public or non-public instance method GetHiddenProperties returning a string array,
 * every property named in that array is dropped. In all other cases the inherited expandable
 * listing is used.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace C1.Win.C1Chart3DBase
{
	public class HiddenPropsTypeConverter : c1ChartTypeConverter
	{
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attrs)
		{
			if(isBrowsable(context, attrs) && (value != null))
			{
				BindingFlags nonPublicFlags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;		
				
				MethodInfo mi = value.GetType().GetMethod(
					"GetHiddenProperties",
					nonPublicFlags);
				// Checking the return type guards the cast below, so a method of that name with
				// any other return type is ignored.
				if((mi != null) && (mi.ReturnType == typeof(string[])))
				{
					string[] hidden = (string[])mi.Invoke(value, null);
					// A null or empty array falls through to the base listing rather than
					// producing an unfiltered copy.
					if((hidden != null) && (hidden.Length > 0))
					{
						PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
						foreach(PropertyDescriptor pd in TypeDescriptor.GetProperties(value, attrs))
						{
							if(Array.IndexOf(hidden, pd.Name) < 0)
								pdc.Add(pd);
						}
						return pdc;
					}
				}
			}
					
			return base.GetProperties (context, value, attrs);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
