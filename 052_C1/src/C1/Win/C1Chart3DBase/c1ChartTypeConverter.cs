/*
 * Expandable converter that answers false for string conversion in both directions, so the grid
 * expands the object's properties but offers no text form. isBrowsable tells subclasses whether a
 * property request asks for browsable members.
 */
using System;
using System.ComponentModel;

namespace C1.Win.C1Chart3DBase
{
	public class c1ChartTypeConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType.Equals(typeof(String)))
				return false;
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
		{
			if (type.Equals(typeof(String)))
				return false;
			return base.CanConvertTo(context, type);
		}

		protected internal virtual bool isBrowsable(ITypeDescriptorContext context, Attribute[] attrs)
		{
			// Stays false when context or attrs is null or when no BrowsableAttribute with
			// Browsable true is in the list.
			bool res = false;
			if (context != null && attrs != null)
			{
				foreach (Attribute a in attrs)
				{
					if (a is BrowsableAttribute && ((BrowsableAttribute)(a)).Browsable)
					{
						res = true;
						break;
					}
				}
			}

			return res;
		}
	}
}
