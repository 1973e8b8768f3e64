/*
 * Gives the designer a closed drop-down for an integer index property. The choices run from -1 up
 * to the count reported by a sibling non-public property named after the edited property plus
 * "Count".
 */
using System.ComponentModel;
using System.Reflection;

internal class SeriesIndexConverter : Int32Converter
{
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
	{
		return true;
	}

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		int cnt = _GetCount(context);
		if (cnt > 0)
		{
			// Example: a count of 3 yields -1, 0, 1 and 2. A count of zero gives no list.
			int[] arrVals = new int[cnt+1];
			for (int ii=0; ii<arrVals.Length; ++ii)
			{
				arrVals[ii] = ii-1;
			}
			return new StandardValuesCollection(arrVals);
		}
		return null;
	}

	private int _GetCount(ITypeDescriptorContext instance)
	{
		if (instance.Instance != null)
		{
			string propName = instance.PropertyDescriptor.Name + "Count";
			PropertyInfo propInfo = instance.Instance.GetType().GetProperty(propName, BindingFlags.Instance|BindingFlags.NonPublic);
			if (propInfo != null)
				return (int)propInfo.GetValue(instance.Instance, null);
		}
		return 0;
	}
}
