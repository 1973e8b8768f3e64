namespace C1.Win.GaldaTia.Util
{
	/// <summary>
	/// Converts GridLines objects to and from strings.
	/// </summary>
	public class GridLinesTypeConverter : System.ComponentModel.ExpandableObjectConverter
	{

		/// <summary>
		/// Determines whether this converter can convert an object of the given type to
		/// the type of this converter, using the specified context.
		/// </summary>
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType) 
		{
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Determines whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) 
		{
			if (destinationType == typeof(string)) 
			{
				return true;
			}


			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts a string to a value of the given type.
		/// </summary>
		private object ConvertFromInvariantString(string aString, System.Type tmpType)
		{
			System.ComponentModel.TypeConverter tmpconv = System.ComponentModel.TypeDescriptor.GetConverter(tmpType);
			if ((tmpconv != null) && (tmpconv.CanConvertFrom(null, typeof(string))))
				return tmpconv.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, aString);

			return null;
		}

		/// <summary>
		/// Converts a value to a string using its converter.
		/// </summary>
		private string ConvertToInvariantString(object val)
		{
			System.ComponentModel.TypeConverter tmpconv = System.ComponentModel.TypeDescriptor.GetConverter(val);
			if ((tmpconv != null) && (tmpconv.CanConvertTo(null, typeof(string))))
				return tmpconv.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, val);

			return val.ToString();
		}

		/// <summary>
		/// String form is "Color,Style" in the invariant culture; any failure reading the
		/// properties yields an empty string.
		/// </summary>
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			if (destinationType == null)
			{
				throw new System.ArgumentNullException(C1.Win.GaldaTia.Localization.DesignStrings.DestinationType);
			}

			// Designer code recreates the object with the parameterless constructor; property
			// values are serialized separately.
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(GridLines).GetConstructor(new System.Type[0]), null, false);
			}

			if (destinationType == typeof(string))
			{
				string str = string.Empty;
				try 
				{
					System.ComponentModel.PropertyDescriptorCollection props = System.ComponentModel.TypeDescriptor.GetProperties(value);
					object color = props["Color"].GetValue(value);
					object gridlinestyle = props["Style"].GetValue(value);
					str = ConvertToInvariantString(color) + "," + ConvertToInvariantString(gridlinestyle);
				} 
				catch (System.Exception /* e */) 
				{
				}

				return str;
			}
			
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public void fromStr(string str)
		{
		} 		

		/// <summary>
		/// Creates an instance of a the type supported by the converter, using the
		/// caller-provided type and property value information.
		/// </summary>
		/// 
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{

				object val = null;

				// Prefers a GridLines supplied by the designer context and falls back to a new
				// instance when none is provided.
				if (context != null)
				{
					val = context.GetService(typeof(GridLines));
				}
				else
				{
					val = new GridLines();

				}

				if (val == null)
					val = new GridLines();

				string ss = value as string;
				if (ss.Length > 0)
				{
					int p = ss.LastIndexOf(",");
					string ss1 = ss.Substring(p + 1);
					string ss0 = ss.Substring(0, p);
					val.GetType().GetProperty("Color").SetValue(val, ConvertFromInvariantString(ss0, typeof(System.Drawing.Color)), null);
					System.Reflection.PropertyInfo propInfo = val.GetType().GetProperty("Style");
					object pVal = propInfo.GetValue(val, null);
					// Enum.Parse is case sensitive and throws on an unknown style name.
					pVal = System.Enum.Parse(pVal.GetType(), ss1);
					propInfo.SetValue(val, pVal, null);
				}

				return val;
			}

			return base.ConvertFrom(context, culture, value);
		}
	}
}
