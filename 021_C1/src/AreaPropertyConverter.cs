/*
 * Supplies the property list shown for a chart Area: when the owning chart is licensed, or is a
 * type other than C1Chart itself, every property except Interaction is listed; in all other cases
 * the full unfiltered set is returned.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using C1.Win.C1ChartBase;

internal class AreaPropertyConverter : C1.Win.C1ChartBase.c1ChartTypeConverter
{
	private bool isArea(string propName)
	{
		if (propName != null && propName.Equals("Interaction"))
			return false;
		return true;
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
	{
		if (context != null)
		{
			C1.Win.C1Chart.Area area = null;
			if (context.Instance is C1.Win.C1Chart.Area)
			{
				area = (C1.Win.C1Chart.Area)context.Instance;
				if (area != null)
				{
					// A subclass of C1Chart passes this test even when unlicensed, because the
					// type check compares exact types.
					if (area.Model.OwnerChart.licenseHelper.IsLicensed || !area.Model.OwnerChart.GetType().Equals(typeof(C1.Win.C1Chart.C1Chart)))
					{

						PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
						foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(value, attributes))
						{
							if (isArea(pd.Name))
								pdc.Add(pd);
						}
						return pdc;
					}
				}
			}
		}
		return TypeDescriptor.GetProperties(value, attributes);
	}

	public override bool GetPropertiesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

}
