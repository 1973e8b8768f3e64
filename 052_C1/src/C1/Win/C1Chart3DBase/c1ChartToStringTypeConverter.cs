/*
 * Converts an object to and from a comma-separated list of Name=Value pairs over its own
 * properties, using each property's converter with the invariant culture. StringFromObj writes the
 * writable, browsable properties whose ShouldSerializeValue is true, in an order that subclasses
 * can set through GetSortOrder and GetIComparer. ObjFromString parses the pairs back and sets the
 * matching properties.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.Reflection;

namespace C1.Win.C1Chart3DBase
{
	public abstract class c1ChartToStringTypeConverter : ExpandableObjectConverter
	{
		internal c1ChartToStringTypeConverter()
		{}

		protected virtual Object ObjFromString(Object o, String str)
		{
			if (o != null)
			{
				PropertyDescriptorCollection propdesck = base.GetProperties(o);
				string[] arrAttrVal = str.Split(new char[]{','});
				if (arrAttrVal != null)
				{
					// Pieces without '=' are taken as the rest of a value that itself contained a
					// comma. Each is appended back onto the last piece that had '=', and its own
					// slot is nulled. Example: "Font=Arial, 10pt,Bold=true" splits into three
					// pieces, and the second is rejoined into "Font=Arial, 10pt". Pieces that come
					// before any '=' stay and are skipped below, since they do not split into two
					// parts.
					int idCompond = -1;
					for (int i=0; i<arrAttrVal.Length; ++i)
					{
						string av = arrAttrVal[i];
						if (av.IndexOf('=') >=0)
							idCompond = i;
						else
							if (idCompond >= 0)
							{
								av = arrAttrVal[idCompond] + "," + av;
								arrAttrVal[idCompond] = av;
								arrAttrVal[i] = null;
							}
					}

					foreach (string av in arrAttrVal)
					{
						if (av != null)
						{
							string[] arrNameVal = av.Split(new char[]{'='});
							// A value holding another '=' splits into more than two parts and is
							// skipped, as is a name with no matching property; neither raises an
							// error.
							if (arrNameVal != null && arrNameVal.Length == 2)
							{
								PropertyDescriptor pdescr = propdesck[arrNameVal[0]];
								if (pdescr != null)
								{
									Object propval = pdescr.Converter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, arrNameVal[1]);
									pdescr.SetValue(o, propval);
								}
							}
						}
					}
				}
			}

			return o;
		}

		protected virtual String[] GetSortOrder()
		{
			return null;
		}

		protected virtual IComparer GetIComparer()
		{
			return null;
		}			

		protected virtual string StringFromObj(Object o)
		{
			PropertyDescriptorCollection propdesck = base.GetProperties(o);
			string str = "";

			IComparer comparer = GetIComparer();
			string[] Sort = GetSortOrder();

			if (Sort != null && comparer != null)
				propdesck = propdesck.Sort(Sort, comparer);
			else if (Sort != null)
				propdesck = propdesck.Sort(Sort);
			else if (comparer != null)
				propdesck = propdesck.Sort(comparer);
			else
				propdesck = propdesck.Sort();

			foreach(PropertyDescriptor pd in propdesck)
			{
				if(!(pd.IsReadOnly) && pd.IsBrowsable && pd.ShouldSerializeValue(o))
				{
					if(str.Length > 0)
						str += ",";
					str += (pd.Name + "=" + pd.Converter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, pd.GetValue(o)));
				}
			}
			return str;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(sourceType.Equals(typeof(String)))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
		{
			if (type.Equals(typeof(String)))
				return true;
			return base.CanConvertTo(context, type);
		}

		public override Object ConvertFrom(ITypeDescriptorContext context,
			CultureInfo culture, object value)
		{
			if (value is string)
				return ObjFromString(context, (string)value);
				 
			return base.ConvertFrom (context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context,
			CultureInfo culture, object value, Type type)
		{
			if(type.Equals(typeof(string)))
				return StringFromObj(value);

			return base.ConvertTo (context, culture, value, type);
		}

		/// <summary>
		/// Returns the context's service of the requested type when obj is a descriptor context.
		/// Otherwise it builds a new instance through the type's public or non-public parameterless
		/// constructor.
		/// </summary>
		public Object CreateContextObject(Object obj, Type type)
		{
			Object new_obj = null;
			if(obj != null && obj is ITypeDescriptorContext)
				new_obj = ((ITypeDescriptorContext)(object)obj).GetService(type);
			else
			{
				BindingFlags flags = System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
				new_obj = System.Activator.CreateInstance(type, flags, null, null, null, null);
			}

			return new_obj;
		}
	}
}
