/*
 * Converts objects to XML and back by reflection. Writing goes member by member. Simple values
 * become attributes or element text through a type converter, complex values become nested
 * elements, and collections become a wrapper element with one child per item. Reading reverses
 * this: ReadValue matches element and attribute names to fields and properties and creates
 * instances when needed, while ReadList fills lists item by item. Formatting and Indentation shape
 * only the writer, IncludeNonPublic affects both directions, and ExcludedPrefixes affects only
 * reading; a non-null Host is told about each value that is processed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.IO;

namespace C1.Win.C1ChartBase
{
	internal class ChartSerializer
	{
		// Properties
		private IChartHost2 host;
		private IChartHost2 Host
		{
			get
			{
				return host;
			}
			set
			{
				host = value;
			}
		}

		// Variables
		private Formatting formatting;
		private bool includeNonPublic;
		/// <summary>
		/// Indentation is copied to each new writer and only matters when Formatting is Indented.
		/// </summary>
		private int indentation = 4;
		/// <summary>
		/// While this is null, no type gets a DescriptorContext during reading.
		/// </summary>
		private string[] excludedPrefixes = null;
		/// <summary>
		/// Passed to GetMethod so that only parameterless ShouldSerialize methods are found.
		/// </summary>
		private Type[] emptyTypes = new Type[0];

		// Private methods
		private string ImageToBase64(Image image)
		{
			// A null image or an empty saved stream gives null, and WriteValue then writes nothing
			// for that value.
			if (image == null)
			{
				return null;
			}
			
			try
			{
				MemoryStream stream = new MemoryStream();
				// Saves in the image's own format so it reloads unchanged; an image created in memory
				// has no encoding of its own and is saved as PNG.
				image.Save(stream, image.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid ? System.Drawing.Imaging.ImageFormat.Png : image.RawFormat);
				int length = (int)stream.Length;

				if (length == 0)
				{
					return null;
				}
				
				// GetBuffer can be longer than the written data, so only the first length bytes
				// are encoded.
				string result = Convert.ToBase64String(stream.GetBuffer(), 0, length);
				stream.Close();
				return result;
			}
			catch (Exception)
			{
				// Any failure while saving also yields null, so the image is left out of the XML.
				return null;
			}
		}

		private Image Base64ToImage(string text)
		{
			// Invalid Base64 text throws here, because this method catches nothing.
			byte[] bytes = Convert.FromBase64String(text);
			MemoryStream stream = new MemoryStream();
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
			stream.Seek(0, SeekOrigin.Begin);
			Image image = Image.FromStream(stream);
			// The stream is left open, since GDI+ can still read from it for the image's lifetime
			// for some image formats.
			return image;
		}

		// Properties
		public Formatting Formatting
		{
			get
			{
				return formatting;
			}
			set
			{
				formatting = value;
			}
		}

		public int Indentation
		{
			get
			{
				return indentation;
			}
			set
			{
				indentation = value;
			}
		}

		public bool IncludeNonPublic
		{
			get
			{
				return includeNonPublic;
			}
			set
			{
				includeNonPublic = value;
			}
		}

		/// <summary>
		/// The prefixes are joined with semicolons, so setting "A.;B." stores {"A.", "B."} and the
		/// getter gives "A.;B." back. Setting null leaves the current prefixes in place.
		/// </summary>
		public string ExcludedPrefixes
		{
			get
			{
				if (excludedPrefixes != null)
				{
					string result = "";
					for (int i = 0; i < excludedPrefixes.Length; i++)
					{
						if (i > 0)
						{
							result += ";";
						}
						result += excludedPrefixes[i];
					}
					
					return result;
				}
				
				return null;
			}
			set
			{
				if (value != null)
				{
					excludedPrefixes = value.Split(new char[] { ';' });
				}
			}
		}

		/// <summary>
		/// Gives true when the type's full name starts with any stored prefix; ReadSimpleValue then
		/// passes a DescriptorContext to the converter.
		/// </summary>
		private bool NeedsContext(Type type)
		{
			if (excludedPrefixes == null)
			{
				return false;
			}
			
			string typeName = type.ToString();
			for (int i = 0; i < excludedPrefixes.Length; i++)
			{
				if (typeName.StartsWith(excludedPrefixes[i]))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The writer is returned open and is never closed here, so the caller must close it.
		/// </summary>
		public void SerializeWithWriter(Stream stream, object value, XmlSerializerNamespaces namespaces, out XmlTextWriter
			writer)
		{
			BeginSerialize(stream, value, null, namespaces, out writer);
		}

		/// <summary>
		/// Closing the XmlTextWriter also closes the underlying stream.
		/// </summary>
		public void SerializeToStream(Stream stream, object value, XmlSerializerNamespaces namespaces)
		{
			SerializeAndClose(stream, value, null, namespaces);
		}

		public void SerializeToWriter(XmlTextWriter writer, object value, XmlSerializerNamespaces namespaces)
		{
			WriteObject(writer, value, null, namespaces);
		}

		public void BeginSerialize(Stream stream, object value, MemberInfo member, XmlSerializerNamespaces namespaces, out
			XmlTextWriter writer)
		{
			// With a null encoding, the XmlTextWriter writes UTF-8.
			writer = new XmlTextWriter(stream, null);
			writer.Formatting = Formatting;
			writer.Indentation = Indentation;

			// An empty collection leaves the stream empty, with not even a root element, so
			// SerializeToString then returns "".
			if (value is ICollection && ((ICollection)value).Count < 1)
			{
				return;
			}

			writer.WriteStartDocument();
			WriteObject(writer, value, member, namespaces);
			writer.WriteEndDocument();
			writer.Flush();
		}

		public void SerializeAndClose(Stream stream, object value, MemberInfo member, XmlSerializerNamespaces namespaces)
		{
			XmlTextWriter writer = null;
			BeginSerialize(stream, value, member, namespaces, out writer);
			writer.Close();
		}

		/// <summary>
		/// Null writes nothing. With a member, that member's attributes decide how the value is
		/// written; for example, a collection member with Content visibility gets a wrapper element
		/// named after the value's short type name. Without a member, the value becomes a root
		/// element named after its short type name, carries the namespace declarations, and holds
		/// the value's own members.
		/// </summary>
		public void WriteObject(XmlTextWriter writer, object value, MemberInfo member, XmlSerializerNamespaces
			namespaces)
		{
			if (value == null)
			{
				return;
			}
							
			if (member != null)
			{
				Type type = value.GetType();
				object[] attrs = member.GetCustomAttributes(true);
				WriteValue(writer, value, type.Name, attrs, null, namespaces);
			}
			else
			{
				writer.WriteStartElement(value.GetType().Name);
				WriteNamespaces(writer, namespaces);
				WritePropertiesAndFields(writer, value);
				writer.WriteEndElement();
			}
		}

		public string SerializeToString(object value, MemberInfo member, XmlSerializerNamespaces namespaces)
		{
			string result = "";
			XmlTextWriter writer = null;
			MemoryStream stream = new MemoryStream();
			BeginSerialize(stream, value, member, namespaces, out writer);

			// BeginSerialize has already flushed the writer, so the stream holds the whole
			// document before it is read back.
			if (stream.Length > 0)
			{
				stream.Position = 0;
				StreamReader reader = new StreamReader(stream);
				result = reader.ReadToEnd();
				reader.Close();
			}
			
			writer.Close();
			stream.Close();
			
			return result;
		}

		private void WriteNamespaces(XmlTextWriter writer, XmlSerializerNamespaces namespaces)
		{
			if (namespaces != null)
			{
				XmlQualifiedName[] qns = namespaces.ToArray();
				for (int i = 0; i < qns.Length; i++)
				{
					// A leading "xmlns:" is removed, so "xmlns:c1" and "c1" both give the prefix "c1".
					string prefix = qns[i].Name;
					if (prefix.StartsWith("xmlns:"))
					{
						prefix = prefix.Substring(6);
					}
					// Writes each declaration as an xmlns:prefix="namespace" attribute on the
					// element that is currently open.
					writer.WriteAttributeString("xmlns", prefix, null, qns[i].Namespace);
				}
			}
		}

		/// <summary>
		/// Only the first DesignerSerializationVisibilityAttribute counts. Hidden gives false, and
		/// having no such attribute gives true.
		/// </summary>
		private bool IsVisible(object[] attrs)
		{
			bool visible = true;
			foreach (object attr in attrs)
			{
				if (attr.GetType().Equals(typeof(DesignerSerializationVisibilityAttribute)))
				{
					visible = ((DesignerSerializationVisibilityAttribute)
						attr).Visibility != DesignerSerializationVisibility.Hidden;
					break;
				}
			}
			
			return visible;
		}

		/// <summary>
		/// Looks for a public parameterless ShouldSerialize plus property name method on the
		/// runtime type. If there is none, the property is serialized; otherwise the method's bool
		/// result decides.
		/// </summary>
		private bool ShouldSerializeProperty(object value, PropertyInfo property)
		{
			MethodInfo method = value.GetType().GetMethod("ShouldSerialize" + property.Name, emptyTypes);

			if (method == null)
			{
				return true;
			}
			
			return (bool)method.Invoke(value, null);
		}

		private object[] GetSerializationAttributes(PropertyInfo property)
		{
			object[] attrs = null;

			try
			{
				// If reading every attribute throws, only the five attribute kinds that WriteValue
				// looks at are gathered, one kind at a time.
				attrs = property.GetCustomAttributes(true);
			}
			catch
			{
				ArrayList list = new ArrayList();

				attrs = property.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
				if (attrs != null && attrs.Length != 0)
				{
					list.AddRange(attrs);
				}
				
				attrs = property.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), true);
				
				if (attrs != null && attrs.Length != 0)
				{
					list.AddRange(attrs);
				}
				
				attrs = property.GetCustomAttributes(typeof(XmlAttributeAttribute), true);
				
				if (attrs != null && attrs.Length != 0)
				{
					list.AddRange(attrs);
				}
				
				attrs = property.GetCustomAttributes(typeof(XmlElementAttribute), true);
				if (attrs != null && attrs.Length != 0)
				{
					list.AddRange(attrs);
				}
				
				attrs = property.GetCustomAttributes(typeof(DefaultValueAttribute), true);
				
				if (attrs != null && attrs.Length != 0)
				{
					list.AddRange(attrs);
				}
				
				attrs = list.ToArray();
			}

			return attrs;
		}

		/// <summary>
		/// Attribute-marked fields and properties are written before any element members, because
		/// XML attributes must come before child content on the open start element.
		/// </summary>
		private void WritePropertiesAndFields(XmlTextWriter writer, object value)
		{
			if (value == null)
			{
				return;
			}
			
			Type type = value.GetType();
			// GetFields returns public static fields too; the loops below skip static ones.
			FieldInfo[] fields = type.GetFields();
			PropertyInfo[] properties = null;
			if (!includeNonPublic)
			{
				properties = type.GetProperties();
			}
			
			if (includeNonPublic)
			{
				// Non-public properties are collected apart from all properties. Any non-public
				// property without its own DesignerSerializationVisibilityAttribute is then
				// dropped.
				System.Reflection.BindingFlags bflags = BindingFlags.Instance
					 | BindingFlags.Static | BindingFlags.NonPublic;
				PropertyInfo[] properties1 = type.GetProperties(bflags);
				bflags |= BindingFlags.Public;
				properties = type.GetProperties(bflags);
				if (properties1.Length != 0)
				{
					int j = 0;
					int i = 0;
					int iremove = 0;
					// Walks both arrays in step and moves forward in properties1 only on a match.
					// For example, all = [A, b, C, d] and non-public = [b, d], with only d
					// carrying the attribute, leaves [A, null, C, d], which is then compacted to
					// [A, C, d].
					while (j < properties.Length && i < properties1.Length)
					{
						if (properties[j].Equals(properties1[i]))
						{
							if (properties1[i].GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute
								), false).Length == 0)
							{
								properties[j] = null;
								iremove++;
							}
							i++;
						}
						j++;
					}
					if (iremove > 0)
					{
						PropertyInfo[] propsCopy = (PropertyInfo[])properties.Clone();
						properties = (PropertyInfo[])Array.CreateInstance(typeof(PropertyInfo), propsCopy
							.Length - iremove);
						j = 0;
						i = 0;
						for (; i < propsCopy.Length; i++)
						{
							if (propsCopy[i] != null)
							{
								properties[j] = propsCopy[i];
								j++;
							}
						}
					}
				}
			}

			foreach (FieldInfo fi in fields)
			{
				if (!fi.IsStatic && fi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length
					 != 0)
				{
					object[] attrs = fi.GetCustomAttributes(true);
					WriteValue(writer, fi.GetValue(value), fi.Name, attrs, null);
				}
			}
			
			foreach (PropertyInfo pi in properties)
			{
				// Properties written as attributes need both a getter and a setter.
				if (pi.CanRead && pi.CanWrite && (pi.GetCustomAttributes(typeof(XmlAttributeAttribute
					), true).Length != 0))
				{
					object[] visibility = pi.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute
						), true);
					if (IsVisible(visibility) && ShouldSerializeProperty(value, pi))
					{
						visibility = GetSerializationAttributes(pi);
						WriteValue(writer, pi.GetValue(value, null), pi.Name, visibility, null);
					}
				}
			}

			// The type-name resolver is passed only for members written as elements.
			ITypeNameResolver resolver = null;
			if (value is ITypeNameResolver)
			{
				resolver = (ITypeNameResolver)value;
			}
			
			foreach (FieldInfo fi in fields)
			{
				if (!fi.IsStatic && (fi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).
					Length == 0))
				{
					object[] attrs = fi.GetCustomAttributes(true);
					WriteValue(writer, fi.GetValue(value), fi.Name, attrs, resolver);
				}
			}
			foreach (PropertyInfo pi in properties)
			{
				if (pi.CanRead)
				{
					// A read-only property is still written when its type is a non-array
					// ICollection. On reading, ReadValue gets the existing collection through the
					// getter and fills it in place.
					if (pi.CanWrite || (!pi.PropertyType.IsArray && pi.PropertyType.GetInterface("ICollection"
						) != null))
					{
						if (pi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length == 0)
						{
							object[] visibility = pi.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute
								), true);
							if (IsVisible(visibility) && ShouldSerializeProperty(value, pi))
							{
								visibility = GetSerializationAttributes(pi);
								WriteValue(writer, pi.GetValue(value, null), pi.Name, visibility, resolver);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The resolver's name comes first. Otherwise FullName or the short assembly-qualified name
		/// is used, depending on the mode. None, or Custom without a resolver name, writes no type
		/// attribute.
		/// </summary>
		private void WriteType(XmlTextWriter writer, object value, TypeSerialization serialization, ITypeNameResolver resolver)
		{
			string typeString = null;
			
			if (resolver != null)
			{
				typeString = resolver.TypeToString(value);
			}

			if (typeString == null)
			{
				if (serialization == TypeSerialization.FullName)
				{
					typeString = value.GetType().FullName;
				}
				else if (serialization == TypeSerialization.AssemblyQualifiedName)
				{
					typeString = ChartSerializer.GetAssemblyQualifiedName(value.GetType());
				}
			}

			if (typeString != null)
			{
				writer.WriteAttributeString("type", typeString);
			}
		}

		private void WriteValue(XmlTextWriter writer, object value, string name, object[] attrs, ITypeNameResolver resolver)
		{
			WriteValue(writer, value, name, attrs, resolver, null);
		}

		private void WriteValue(XmlTextWriter writer, object value, string name, object[] attrs, ITypeNameResolver resolver, XmlSerializerNamespaces
			namespaces)
		{
			if (value == null)
			{
				return;
			}

			if (Host != null)
			{
				// Host.NotifyValueSerialized() is called once per value written or read.
				Host.NotifyValueSerialized();
			}

			bool isattr = false;
			object defValue = null;
			string nsuri = null;
			DesignerSerializationVisibility p_DesignerSerializationVisibility = DesignerSerializationVisibility
				.Visible;
			// Arrays and collections default to Content and other values default to Visible,
			// unless an attribute below says otherwise.
			if (value.GetType().IsArray || (value.GetType().GetInterface("ICollection") != null))
			{
				p_DesignerSerializationVisibility = DesignerSerializationVisibility.Content;
			}
			
			TypeSerialization p_itemTypeSerialization = TypeSerialization.None;
			// Later attributes override earlier ones. Of XmlAttribute and XmlElement, whichever
			// comes last decides the form and the namespace.
			foreach (object obj in attrs)
			{
				Type ot = obj.GetType();
				if (ot.Equals(typeof(TypeSerializationAttribute)))
				{
					p_itemTypeSerialization = ((TypeSerializationAttribute)obj).Serialization;
				}
				else if (ot.Equals(typeof(DesignerSerializationVisibilityAttribute)))
				{
					p_DesignerSerializationVisibility = ((DesignerSerializationVisibilityAttribute)obj
						).Visibility;
				}
				else if (ot.Equals(typeof(XmlAttributeAttribute)))
				{
					isattr = true;
					nsuri = ((XmlAttributeAttribute)obj).Namespace;
				}
				else if (ot.Equals(typeof(XmlElementAttribute)))
				{
					isattr = false;
					nsuri = ((XmlElementAttribute)obj).Namespace;
				}
				else if (ot.Equals(typeof(DefaultValueAttribute)))
				{
					defValue = ((DefaultValueAttribute)obj).Value;
				}
			}
			
			if (p_DesignerSerializationVisibility == DesignerSerializationVisibility.Hidden)
			{
				return;
			}

			// A value equal to its DefaultValue is skipped. For example, 0 with DefaultValue(0)
			// writes nothing, and on reading the member keeps whatever value it already has.
			if (value.Equals(defValue))
			{
				return;
			}

			// A boxed int default never Equals a boxed enum, so the two are compared as ints. An
			// enum whose value is 2, with DefaultValue(2), is skipped here.
			if (value.GetType().IsEnum && defValue != null && defValue.GetType().Equals(typeof(int
				)) && ((int)value == (int)defValue))
			{
				return;
			}

			if (p_DesignerSerializationVisibility == DesignerSerializationVisibility.Visible)
			{
				// The resolver is kept only for Custom, so WriteType consults it only in that
				// mode.
				if (p_itemTypeSerialization != TypeSerialization.Custom)
				{
					resolver = null;
				}

				TypeConverter tc = null;
				try
				{
					tc = TypeDescriptor.GetConverter(value);
				}
				catch
				{
					tc = null;
				}
				// A base TypeConverter, ComponentConverter or ExpandableObjectConverter is treated
				// as having no string form. Such values go to the nested-element branch instead.
				if (tc != null && (!tc.GetType().Equals(typeof(TypeConverter))) && (!tc.GetType(
					).Equals(typeof(ComponentConverter))) && (!tc.GetType().Equals(typeof(ExpandableObjectConverter
					))) && tc.CanConvertTo(null, typeof(string)))
				{
					string ttsp;
					if (value is Image)
					{
						ttsp = ImageToBase64((Image)value);
					}
					else
					{
						// Uses the invariant culture, so 1.5 is written as "1.5" whatever the
						// thread culture is.
						ttsp = tc.ConvertToString(null, CultureInfo.InvariantCulture, value);
					}
					// When no text results, such as an image that failed to save, nothing is
					// written for this value.
					if (ttsp != null)
					{
						if (isattr)
						{
							// As an attribute, the value cannot carry a type attribute, so it is
							// read back using the declared member type.
							writer.WriteAttributeString(name, nsuri, ttsp);
						}
						else
						{
							writer.WriteStartElement(name, nsuri);
							WriteNamespaces(writer, namespaces);
							WriteType(writer, value, p_itemTypeSerialization, resolver);
							writer.WriteString(ttsp);
							writer.WriteEndElement();
						}
						return;
					}
				}
				else
				{
					// A complex value becomes an element with an optional type attribute, holding
					// the value's own members through recursion.
					writer.WriteStartElement(name, nsuri);
					WriteNamespaces(writer, namespaces);
					WriteType(writer, value, p_itemTypeSerialization, resolver);
					WritePropertiesAndFields(writer, value);
					writer.WriteEndElement();
				}
			}
			else if (p_DesignerSerializationVisibility == DesignerSerializationVisibility.Content
				)
			{
				// An empty collection writes nothing, not even a wrapper, so reading leaves the
				// existing collection as it is.
				if (((ICollection)value).Count > 0)
				{
					writer.WriteStartElement(name, nsuri);
					WriteNamespaces(writer, namespaces);
					// Item element names come from the collection's TypeToString when the
					// collection resolves type names and the mode is None or Custom. Otherwise the
					// item's short type name is used, so a Foo item is written as a Foo element.
					ITypeNameResolver prop_TypeSerializer = null;
					if (p_itemTypeSerialization == TypeSerialization.None || p_itemTypeSerialization == TypeSerialization
						.Custom)
					{
						if (value is ITypeNameResolver)
						{
							prop_TypeSerializer = (ITypeNameResolver)value;
						}
					}
					
					// Every item shares the collection's TypeSerialization mode. Each item is
					// written as Visible, or as Content if it is itself a collection.
					object[] itemAttrs = new object[] { new TypeSerializationAttribute(p_itemTypeSerialization) 
						};
					
					foreach (object obj in (ICollection)value)
					{
						string name_value;
						if (prop_TypeSerializer != null)
						{
							name_value = prop_TypeSerializer.TypeToString(obj);
						}
						else
						{
							name_value = obj.GetType().Name;
						}
						WriteValue(writer, obj, name_value, itemAttrs, null);
					}
					writer.WriteEndElement();
				}
			}
		}

		public object Deserialize(Stream stream, Type type)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// A null XmlResolver keeps external resources from being resolved. Dropping whitespace
			// keeps indentation from showing up as nodes that ReadValue would take as text.
			// MoveToContent skips the declaration and lands on the root element.
			reader.XmlResolver = null;
			reader.WhitespaceHandling = WhitespaceHandling.None;
			reader.MoveToContent();
			object result = ReadObject(reader, type);
			reader.Close();
			return result;
		}

		public object ReadObject(XmlTextReader reader, Type type)
		{
			return ReadValue(reader, null, type, null);
		}

		/// <summary>
		/// Expects the reader on the value's start element. An existing value is filled in place;
		/// otherwise an instance is created when the first matching member is found. Null is
		/// returned when nothing is read.
		/// </summary>
		public object ReadValue(XmlTextReader reader, object value, Type type, Type itemType)
		{
			if (type == null)
			{
				return null;
			}

			if (Host != null)
			{
				Host.NotifyValueSerialized();
			}

			BindingFlags bf = BindingFlags.Instance | BindingFlags.Static | BindingFlags.
				Public;
			if (includeNonPublic)
			{
				bf |= BindingFlags.NonPublic;
			}

			// Array items are gathered into an ArrayList and then copied to a typed array; any
			// existing value is ignored.
			if (type.IsArray)
			{
				ArrayList temparr = new ArrayList();
				ReadList(reader, type.GetElementType(), temparr);
				return temparr.ToArray(type.GetElementType());
			}
			else
			{
				if (type.GetInterface("IList") != null)
				{
					// An existing list is reused, which is how collections behind read-only
					// properties get filled. Otherwise one is created through its public
					// parameterless constructor.
					if (value == null)
					{
						value = System.Activator.CreateInstance(type);
					}
					
					PropertyInfo pi;
					if (itemType == null)
					{
						// The item type is taken from the Current property of the list's
						// enumerator. A typed enumerator whose Current returns Foo gives Foo, and
						// object is the fallback.
						pi = ((System.Collections.IEnumerable)value).GetEnumerator().GetType().GetProperty("Current"
							, bf);
						if (pi != null)
						{
							itemType = pi.PropertyType;
						}
						else
						{
							itemType = typeof(object);
						}
					}
					
					ReadList(reader, itemType, (IList)value);
					return value;
				}
			}
			
			if (reader.NodeType == XmlNodeType.Element)
			{
				// Attributes are matched first to public fields and then to properties. Attributes
				// that match neither are ignored.
				while (reader.MoveToNextAttribute())
				{
					FieldInfo fi = type.GetField(reader.LocalName);
					if (fi != null)
					{
						if (value == null)
						{
							value = Activator.CreateInstance(type);
						}
						fi.SetValue(value, ReadSimpleValue(reader, fi.FieldType));
					}
					else
					{
						// The property declared on the type itself is preferred, and inherited
						// ones are searched only if it is absent.
						PropertyInfo pi = type.GetProperty(reader.LocalName, bf | BindingFlags.DeclaredOnly);
						if (pi == null)
						{
							pi = type.GetProperty(reader.LocalName, bf);
						}
						if (pi != null && pi.CanWrite)
						{
							if (value == null)
							{
								value = Activator.CreateInstance(type, true);
							}
							pi.SetValue(value, ReadSimpleValue(reader, pi.PropertyType), null);
						}
					}
				}
				// Goes back from the attributes to the element, so that IsEmptyElement and Read
				// work from there.
				reader.MoveToElement();
			}
			
			if (reader.IsEmptyElement)
			{
				if (value == null)
				{
					// When no attribute matched, an empty element goes to ReadSimpleValue, which
					// gives null for non-Image types. For example, an empty Title element gives
					// null, and callers then keep the member's current value.
					return ReadSimpleValue(reader, type);
				}
				return value;
			}
			
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
					{
						FieldInfo fi = type.GetField(reader.LocalName);
						
						if (fi != null)
						{
							if (value == null)
							{
								value = Activator.CreateInstance(type);
							}
							
							ITypeNameResolver fm_TypeSerializer = null;
							object[] itemTypeSerializationAttrs = fi.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
							
							if (itemTypeSerializationAttrs.Length == 1 && ((TypeSerializationAttribute)itemTypeSerializationAttrs[0]).Serialization == TypeSerialization.Custom)
							{
								if (value is ITypeNameResolver)
								{
									fm_TypeSerializer = (ITypeNameResolver)value;
								}
							}
								
							// The member's declared type is replaced by the type named in the XML
							// or by the resolver, when one applies.
							Type memberType = ReadType(reader, fi.FieldType, fm_TypeSerializer);
								
							Type memberItemType = null;
							object[] attrs2 = fi.GetCustomAttributes(typeof(SerializedTypeAttribute), true);
								
							if (attrs2.Length > 0)
							{
								memberItemType = ((SerializedTypeAttribute)attrs2[0]).TargetType;
							}
								
							// The current member value is passed in, so nested objects and
							// collections are filled in place. A null result leaves the member
							// unchanged.
							object obj = ReadValue(reader, fi.GetValue(value), memberType, memberItemType);
							if (obj != null)
							{
								fi.SetValue(value, obj);
							}
						}
						else
						{
							PropertyInfo pi = type.GetProperty(reader.LocalName, bf);
							
							if (pi != null)
							{
								if (value == null)
								{
									value = System.Activator.CreateInstance(type, true);
								}
								
								ITypeNameResolver prop_TypeSerializer = null;
								object[] attrs2 = pi.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
								
								if (attrs2.Length!=0 && ((TypeSerializationAttribute)attrs2[0]).Serialization == TypeSerialization.Custom)
								{
									if (value is ITypeNameResolver)
									{
										prop_TypeSerializer = (ITypeNameResolver)value;
									}
								}
								
								Type memberType = ReadType(reader, pi.PropertyType, prop_TypeSerializer);
								
								Type memberItemType = null;
								object[] attrs3 = pi.GetCustomAttributes(typeof(SerializedTypeAttribute), true);
								
								if (attrs3.Length != 0)
								{
									memberItemType = ((SerializedTypeAttribute)attrs3[0]).TargetType;
								}
								
								object obj = ReadValue(reader, pi.GetValue(value, null), memberType, memberItemType);
								// For a read-only property, filling the existing value in place is
								// the only effect.
								if (pi.CanWrite && obj != null)
								{
									pi.SetValue(value, obj, null);
								}
							}
							else
							{
								// Skips an unknown element by counting depth. For a Y start tag,
								// an empty Z element and a Y end tag: i is 1, the empty Z leaves
								// it at 1, and the end tag takes it to 0. An empty unknown element
								// gives i = 0 and consumes nothing.
								int i = reader.IsEmptyElement ? 0 : 1;
								while (i > 0 && reader.Read())
								{
									switch (reader.NodeType)
									{
										case XmlNodeType.Element:
											if (!reader.IsEmptyElement)
											{
												i++;
											}
											break;
										case XmlNodeType.EndElement:
											i--;
											break;
									}
									if (i == 0)
									{
										break;
									}
								}
							}
						}
					}
						break;
					case XmlNodeType.Text:
						// Text content means the element holds a simple value; ReadSimpleValue
						// converts it and moves on to the end tag.
						return ReadSimpleValue(reader, type);
					case XmlNodeType.EndElement:
						return value;
				}
			}
			
			return value;
		}

		public object DeserializeFromString(string text, Type type)
		{
			object result = null;
			// Empty text gives null without any parsing.
			if (text.Length > 0)
			{
				MemoryStream ms = new MemoryStream();
				StreamWriter sw = new StreamWriter(ms);
				sw.Write(text);
				sw.Flush();
				ms.Position = 0;
				result = Deserialize(ms, type);
				sw.Close();
				ms.Close();
			}
			return result;
		}

		public object ReadSimpleValue(XmlTextReader reader, Type type)
		{
			object val = null;

			// Works only on an empty element, a text node or an attribute; any other position
			// gives null.
			if (reader.IsEmptyElement || reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType
				.Attribute)
			{
				if (type.Equals(typeof(Image)))
				{
					val = Base64ToImage(reader.Value);
				}
				else
				{
					TypeConverter tc = null;
					// An empty element gets no converter, so it yields null. An attribute with an
					// empty value is still converted from "".
					if (!reader.IsEmptyElement || reader.Value != string.Empty)
					{
						tc = TypeDescriptor.GetConverter(type);
					}
					if (tc != null && (!tc.GetType().Equals(typeof(TypeConverter))) && (!
						tc.GetType().Equals(typeof(ComponentConverter))) && (!tc.GetType().Equals(
						typeof(ExpandableObjectConverter))) && tc.CanConvertFrom(null, typeof(string
						)))
					{
						string str = string.Empty;
						if (!reader.IsEmptyElement)
						{
							str = reader.Value;
						}
						
						// A context is made only for types that match ExcludedPrefixes; its
						// GetService creates services by name from this assembly.
						ChartSerializer.DescriptorContext ctx = null;
						if (NeedsContext(type))
						{
							ctx = new ChartSerializer.DescriptorContext();
						}
						
						val = tc.ConvertFromString(ctx, CultureInfo.InvariantCulture, str);
					}
				}
				// After a text value the reader moves on to the closing tag, so the caller's next
				// Read goes past this element.
				if (reader.NodeType == XmlNodeType.Text)
				{
					do
					{
					}
					while (reader.Read() && reader.NodeType != XmlNodeType.EndElement);
				}
			}
			
			return val;
		}

		private Type ReadType(XmlTextReader reader, Type type, ITypeNameResolver resolver)
		{
			Type result = null;
			if (reader.NodeType == XmlNodeType.Element)
			{
				// Only the element's first attribute is checked, and only when it is named type.
				reader.MoveToFirstAttribute();
				if (reader.LocalName == "type")
				{
					if (resolver != null)
					{
						result = resolver.StringToType(reader.Value);
					}
					if (result == null)
					{
						// Type.GetType accepts the "FullName,AssemblyName" form that
						// GetAssemblyQualifiedName writes.
						result = Type.GetType(reader.Value);
						// A type from the XML is used only when it can be assigned to the declared
						// type and that type is not object; otherwise the declared type is used.
						if (result != null && (type == typeof(object) || !type.IsAssignableFrom(result)))
						{
							result = null;
						}
					}
				}
				reader.MoveToElement();
				// The resolver is also tried with the element's own name, which matches collection
				// items named by TypeToString.
				if (result == null && resolver != null)
				{
					result = resolver.StringToType(reader.Name);
				}
			}
			
			if (result == null)
			{
				return type;
			}

			return result;
		}

		/// <summary>
		/// Each child element adds one item. For example, an empty String element followed by a
		/// String element holding "a" gives ["", "a"], because a null result is replaced by an
		/// empty string or a new default instance.
		/// </summary>
		private void ReadList(XmlTextReader reader, Type type, IList list)
		{
			if (reader.IsEmptyElement)
			{
				return;
			}
			
			if (reader.NodeType != XmlNodeType.Element)
			{
				return;
			}
			
			reader.MoveToElement();
			ITypeNameResolver prop_TypeSerializer = null;
			if (list is ITypeNameResolver)
			{
				prop_TypeSerializer = (ITypeNameResolver)list;
			}

			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
					{	
						Type itemType = ReadType(reader, type, prop_TypeSerializer);
						
						object temp = ReadValue(reader, null, itemType, null);
						
						if (temp == null)
						{
							temp = itemType.Equals(typeof(string)) ? (object)string.Empty : Activator.CreateInstance(itemType, true);
						}
						
						list.Add(temp);
					}
						break;
					case XmlNodeType.EndElement:
						return;
				}
			}
		}

		internal static string GetAssemblyQualifiedName(Type type)
		{
			// Type Foo.Bar in assembly Baz gives "Foo.Bar,Baz", with no version, culture or key.
			return type.FullName + "," + type.Assembly.GetName().Name;
		}

		#region Nested ChartSerializer.DescriptorContext
		/// <summary>
		/// A minimal converter context with no container, instance or property descriptor.
		/// OnComponentChanging always allows the change.
		/// </summary>
		public class DescriptorContext : ITypeDescriptorContext, IServiceProvider
		{
			// Variables
			private Assembly assembly;
			
			public DescriptorContext()
			{
				this.assembly = Assembly.GetExecutingAssembly();
			}

			#region ITypeDescriptorContext Members
		
			public IContainer Container
			{
				get
				{
					return null;
				}
			}

			public object Instance
			{
				get
				{
					return null;
				}
			}
		
			public void OnComponentChanged()
			{
			}
		
			public bool OnComponentChanging()
			{
				return true;
			}
		
			public PropertyDescriptor PropertyDescriptor
			{
				get
				{
					return null;
				}
			}

			#endregion

			#region IServiceProvider Members
		
			public object GetService(Type serviceType)
			{
				object service = null;
		
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.CreateInstance
					 | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic
					 | System.Reflection.BindingFlags.Instance;
		
				// Each call creates a new instance, found by full type name (ignoring case) in the
				// assembly that holds this class, with public or non-public constructors allowed.
				// The result is null when no such type exists.
				service = this.assembly.CreateInstance(serviceType.ToString(), true, flags, null, null, null, null);
				return service;
			}
			#endregion
		}
		#endregion
	}
}
