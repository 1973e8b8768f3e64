/*
 * Writes an object graph to XML by reflection and reads it back into instances. On write,
 * SerializeCore opens an XmlTextWriter with the configured formatting, and WriteProperties walks
 * an object's public fields and properties. It writes XmlAttribute-marked members as attributes
 * and the rest as child elements through WriteItem, which skips hidden and default values, turns
 * converter-backed values into text, recurses into other objects and writes one element per
 * collection item. On read, ReadObject matches attributes and child element names to fields and
 * properties, creates the target lazily, recurses, and passes text to ReadValue, while RestoreList
 * fills arrays and lists. Both directions share the option properties and call the validator once
 * per written item or read object.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using C1.Win.C1ChartBase;

internal class ObjectXmlSerializer
{
	#region ** fields
	/// <summary>
	/// When set, its Validate is called at the start of every WriteItem and every ReadObject call.
	/// </summary>
	private IValidatable				_validator;
	/// <summary>
	/// Copied onto each new writer in SerializeCore, together with the indentation.
	/// </summary>
	private Formatting					_formatting = Formatting.None;
	private int							_indentation = 4;
	/// <summary>
	/// When true, WriteProperties also considers nonpublic properties, and ReadObject adds
	/// NonPublic to its binding flags.
	/// </summary>
	private bool						_includeNonPublic = false;
	/// <summary>
	/// Entries from a ';'-separated list, such as "System.Drawing;C1." giving two prefixes;
	/// ReadValue uses them through AllowUseNonpublicProps.
	/// </summary>
	private string[]					_excludedTypePrefixes;
	/// <summary>
	/// Lets IsOptionalProperty find only a ShouldSerialize method that takes no parameters.
	/// </summary>
	private Type[]						_emptyTypes = new Type[0];
	#endregion

	#region ** validator
	private IValidatable Validator
	{
		get { return _validator; }
		set { _validator = value;}
	}
	#endregion
	
	#region ** image storage
	/// <summary>
	/// Saves the image into a memory stream and Base64-encodes the bytes. Returns null when the
	/// image is null, when nothing was written, or when saving throws; WriteItem then writes
	/// nothing for that value.
	/// </summary>
	private string Image2String(Image val)
	{
		if (val != null)
		{
			try
			{
				MemoryStream newVal = new MemoryStream();
				// An image created in memory has no encoding of its own and is saved as PNG.
				val.Save(newVal, val.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid ? System.Drawing.Imaging.ImageFormat.Png : val.RawFormat);
				int count = (int)newVal.Length;
				if (count > 0)
				{
					// GetBuffer can return a buffer longer than the data, so only the first count
					// bytes are encoded.
					string ret = Convert.ToBase64String(newVal.GetBuffer(), 0, count);
					newVal.Close();
					return ret;
				}
			}
			catch (System.Exception)
			{
			}
		}
		return null;
	}
	/// <summary>
	/// Reverses Image2String. Convert.FromBase64String throws FormatException on text that is not
	/// valid Base64.
	/// </summary>
	private Image String2Image(string val)
	{			
		byte [] binVal = Convert.FromBase64String(val);
		MemoryStream st = new MemoryStream();
		st.Write(binVal, 0, binVal.Length);
		st.Flush();
		// Rewinds after writing so that FromStream starts at the first byte.
		st.Seek(0, System.IO.SeekOrigin.Begin);
		// the image reads from st for its whole lifetime, so st is left open
		Image ret = System.Drawing.Image.FromStream(st);
		return ret;
	}
	#endregion
	
	#region ** options
	public Formatting Formatting
	{
		get { return _formatting; }
		set { _formatting = value;}
	}
	public int Indentation
	{
		get { return _indentation; }
		set { _indentation = value;}
	}
	public bool IncludeNonPublic
	{
		get { return _includeNonPublic; }
		set { _includeNonPublic = value;}
	}
	/// <summary>
	/// The setter ignores null and keeps the current list. The getter returns the stored entries
	/// joined together.
	/// </summary>
	public string ExcludedTypePrefixes
	{
		get
		{
			if (_excludedTypePrefixes != null)
			{
				string ret = "";
				int count = _excludedTypePrefixes.Length;
				for (int i = 0; i < count; i++)
				{
					ret += _excludedTypePrefixes[i];
				}
				return ret;
			}
			return null;
		}
		set
		{
			if (value != null)
			{
				_excludedTypePrefixes = value.Split(';');
			}
		}
	}
	/// <summary>
	/// Tests the type's full name, as given by Type.ToString, against each prefix; for example,
	/// "System.Drawing" matches System.Drawing.Font. An empty entry, as produced by a trailing ';',
	/// matches every type, because StartsWith("") is true.
	/// </summary>
	private bool AllowUseNonpublicProps(Type type)
	{
		if (_excludedTypePrefixes == null)
			return false;

		string val = type.ToString();
		int count = _excludedTypePrefixes.Length;
		for (int i = 0; i < count; i++)
		{
			if (val.StartsWith(_excludedTypePrefixes[i]))
			{
				return true;
			}
		}
		return false;
	}
	#endregion
	#region ** serialize xml
	/// <summary>
	/// Returns the writer open, so the caller can go on writing or close it.
	/// </summary>
	public void SerializeToStreamWithWriter(Stream stream, object obj, XmlSerializerNamespaces namespaces, out XmlTextWriter xmlWriter)
	{
		SerializeCore(stream, obj, null, namespaces, out xmlWriter);
	}
	/// <summary>
	/// Closing an XmlTextWriter also closes the stream it writes to.
	/// </summary>
	public void SerializeToStream(Stream stream, object obj, XmlSerializerNamespaces namespaces)
	{
		SerializeToStreamAndClose(stream, obj, null, namespaces);
	}
	/// <summary>
	/// Writes only the root element into the caller's writer, with no document start or end, so it
	/// can be nested inside other output.
	/// </summary>
	public void SerializeToXmlWriter(XmlTextWriter xmlWriter, object obj, XmlSerializerNamespaces namespaces)
	{
		SerializeNode(xmlWriter, obj, null, namespaces);
	}
	/// <summary>
	/// A null encoding makes XmlTextWriter write UTF-8. The writer is always handed back, even when
	/// nothing is written, so the caller can close it.
	/// </summary>
	public void SerializeCore(Stream stream, object obj, MemberInfo mi, XmlSerializerNamespaces namespaces, out XmlTextWriter xmlWriter)
	{
		xmlWriter = new XmlTextWriter(stream, null);

		xmlWriter.Formatting = this.Formatting;
		xmlWriter.Indentation = this.Indentation;

		// An empty collection produces no output at all, not even the XML declaration, so the
		// stream stays empty.
		if (obj is System.Collections.ICollection && ((System.Collections.ICollection)obj).Count < 1)
			return;

		xmlWriter.WriteStartDocument();
		SerializeNode(xmlWriter, obj, mi, namespaces);
		xmlWriter.WriteEndDocument();
		xmlWriter.Flush();
	}
	public void SerializeToStreamAndClose(Stream stream, object obj, MemberInfo mi, XmlSerializerNamespaces namespaces)
	{
		XmlTextWriter xmlWriter;
		SerializeCore(stream, obj, mi, namespaces, out xmlWriter);
		xmlWriter.Close();
	}
	/// <summary>
	/// With a member, the root goes through WriteItem with that member's attributes, so visibility,
	/// default value and type rules apply. Without one, the element is always written and is named
	/// after the runtime type.
	/// </summary>
	public void SerializeNode(XmlTextWriter xmlWriter, object obj, MemberInfo mi, XmlSerializerNamespaces namespaces)
	{
		if (obj == null)
			return;
		if (mi != null)
		{
			Type type = obj.GetType();

			object[] arr = mi.GetCustomAttributes(true);
			WriteItem(xmlWriter, obj, type.Name, arr, null, namespaces);
		}
		else
		{
			xmlWriter.WriteStartElement(obj.GetType().Name);
			SaveNamespaces(xmlWriter, namespaces);
			WriteProperties(xmlWriter, obj);
			xmlWriter.WriteEndElement();
		}
	}
	/// <summary>
	/// Returns "" when SerializeCore wrote nothing, for example for an empty collection.
	/// </summary>
	public string SerializeToString(object obj, MemberInfo mi, XmlSerializerNamespaces namespaces)
	{
      string str = "";
      XmlTextWriter xtw;
      MemoryStream ms = new MemoryStream();
      SerializeCore(ms, obj, mi, namespaces, out xtw);
      // Rewinds the stream before reading it, because writing has left the position at the end.
      if (ms.Length > 0)
      {
        ms.Position = 0;
        StreamReader sr = new StreamReader(ms);
        str = sr.ReadToEnd();
        sr.Close();
      }
      xtw.Close();
      ms.Close();
		return str;
	}
	/// <summary>
	/// Each qualified name must have at least six characters; the first six are dropped to form the
	/// prefix, and a shorter name makes Remove throw.
	/// </summary>
	private void SaveNamespaces(XmlTextWriter xmlWriter, XmlSerializerNamespaces namespaces)
	{
		if (namespaces != null)
		{
			XmlQualifiedName[] xqCollection = namespaces.ToArray();
			for (int i = 0; i < xqCollection.Length; i++)
			{
				// remove "xmlns:" prefix from Name
				xmlWriter.WriteAttributeString("xmlns", xqCollection[i].Name.Remove(0,6), null, xqCollection[i].Namespace);
			}
		}
	}
	/// <summary>
	/// The first DesignerSerializationVisibility attribute decides. Only Hidden returns false, and
	/// a member with no such attribute counts as visible.
	/// </summary>
	private bool IsXmlVisibility(object[] arr)
	{
		foreach (object item in arr)
		{
			Type ctype = item.GetType();
			if (ctype.Equals(typeof(DesignerSerializationVisibilityAttribute)))
			{
				return ((DesignerSerializationVisibilityAttribute)item).Visibility != DesignerSerializationVisibility.Hidden;
			}
		}
		return true;
	}
	/// <summary>
	/// Follows the ShouldSerializeX convention: a public parameterless method named after the
	/// property decides whether the property is written. Without such a method, the property is
	/// always written.
	/// </summary>
	private bool IsOptionalProperty(object o, PropertyInfo pi)
	{
		MethodInfo method = o.GetType().GetMethod("ShouldSerialize" + pi.Name, _emptyTypes);
		if (method == null)
			return true;
		return (bool)method.Invoke(o, null);
	}
	/// <summary>
	/// If reading all attributes throws, this falls back to reading only the five attribute types
	/// that WriteItem understands.
	/// </summary>
	private object[] GetCustomAttributes(PropertyInfo pi)
	{
		object[] arr=null;
		try
		{
			arr = pi.GetCustomAttributes(true);
		}
		catch
		{
			
			ArrayList al = new ArrayList();
			arr = pi.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
			if (arr != null && arr.Length != 0)
				al.AddRange(arr);
			arr = pi.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), true);
			if (arr != null && arr.Length != 0)
				al.AddRange(arr);
			arr = pi.GetCustomAttributes(typeof(XmlAttributeAttribute), true);
			if (arr != null && arr.Length != 0)
				al.AddRange(arr);
			arr = pi.GetCustomAttributes(typeof(XmlElementAttribute), true);
			if (arr != null && arr.Length != 0)
				al.AddRange(arr);
			arr = pi.GetCustomAttributes(typeof(System.ComponentModel.DefaultValueAttribute), true);
			if (arr != null && arr.Length != 0)
				al.AddRange(arr);
			arr = al.ToArray();
		}
		return arr;
	}
	
	/// <summary>
	/// Writes all attribute-marked members first and all child elements after them, because an
	/// XmlWriter cannot add attributes to an element once its content has started. GetFields
	/// returns public fields only.
	/// </summary>
	private void WriteProperties(XmlTextWriter xmlWriter, object o)
	{
		if (o == null)
			return;
		Type type = o.GetType();
		FieldInfo[] fields = type.GetFields();
		int fieldCount = fields.Length;
		PropertyInfo[] pis;
		// only if not serialize non public props
		if (!_includeNonPublic)
		{
			pis = type.GetProperties();
		}
		else
		{
			// Here, all holds only the nonpublic properties and pis holds both. The merge walks
			// the two arrays in step, so it matches a nonpublic property only when it appears in
			// pis in the same relative order. For example, with pis [A, b, C] and all [b], where b
			// has no visibility attribute, pis becomes [A, null, C] and is then compacted to [A,
			// C].
			BindingFlags bf = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
			PropertyInfo[] all = type.GetProperties(bf);
			bf |= BindingFlags.Public;
			pis = type.GetProperties(bf);
			if (all.Length > 0)
			{
				int j = 0, k = 0, nCnt = 0;
				for (; j < pis.Length && k < all.Length; ++j)
				{
					if (pis[j].Equals(all[k]))
					{
						if (all[k].GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), false).Length == 0)
						{
							// remove non-public property not marked for serialization
							pis[j] = null;
							nCnt++;
						}
						k++;
					}
				}
				if (nCnt > 0)
				{	// remove marked null item
					// all is reused as a copy of the sparse array, and pis is reallocated to the
					// exact surviving count.
					all = (PropertyInfo[])pis.Clone();
					pis = (PropertyInfo[])Array.CreateInstance(typeof(PropertyInfo), all.Length - nCnt);
					j=0; k=0;
					for (; k < all.Length; ++k)
					{
						if (all[k] != null)
						{
							pis[j] = all[k];
							j++;
						}
					}
				}
			}
		}
		int propCnt = pis.Length;

		//get attributes
		for (int i = 0; i < fieldCount; i++)
		{
			FieldInfo fi = fields[i];
			// Unlike properties, fields get no visibility or ShouldSerialize check.
			if (!fi.IsStatic && fi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length > 0)
			{
				object[] arr = fi.GetCustomAttributes(true);
				WriteItem(xmlWriter, fi.GetValue(o), fi.Name, arr, null);
			}
		}

		//get attributes
		for (int i = 0; i < propCnt; i++)
		{
			PropertyInfo pi = pis[i];
			// An attribute property must be both readable and writable, since on read it can only
			// be restored by setting it.
			if (pi.CanRead && pi.CanWrite && pi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length > 0)
			{
				object[] arr = pi.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), true);
				if (this.IsXmlVisibility(arr) && this.IsOptionalProperty(o, pi))
				{
					arr = this.GetCustomAttributes(pi);
					WriteItem(xmlWriter, pi.GetValue(o, null), pi.Name, arr, null);
				}
			}
		}

		// The owning object is passed on for child elements only, and WriteItem keeps it only for
		// members marked TypeSerialization.Custom.
		ITypeSerializer iTypeSer=null;
		if (o is ITypeSerializer)
			iTypeSer = (ITypeSerializer)o;
		//get subtags
		for (int i = 0; i < fieldCount; i++)
		{
			FieldInfo fi = fields[i];
			if (!fi.IsStatic && fi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length == 0)
			{
				object[] arr = fi.GetCustomAttributes(true);
				WriteItem(xmlWriter, fi.GetValue(o), fi.Name, arr, iTypeSer);
			}
		}
		//get subtags
		for (int i = 0; i < propCnt; i++)
		{
			PropertyInfo pi = pis[i];
			// A read-only property is still written when its type is a non-array ICollection. On
			// read, ReadObject passes the property's current value in, so the existing collection
			// is refilled in place.
			if (pi.CanRead)
				if (pi.CanWrite || (!pi.PropertyType.IsArray && pi.PropertyType.GetInterface("ICollection") != null) )
					if (pi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length == 0)
						{
							object[] arr = pi.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), true);
							if (this.IsXmlVisibility(arr) && this.IsOptionalProperty(o, pi))
							{
								arr = this.GetCustomAttributes(pi);
								WriteItem(xmlWriter, pi.GetValue(o, null), pi.Name, arr, iTypeSer);
							}
						}
		}
	}

	/// <summary>
	/// Asks the custom serializer first. If it returns null, TypeSerialization picks the full name
	/// or the short assembly-qualified name, and None writes no type attribute. For example,
	/// FullName on a Font value writes type="System.Drawing.Font".
	/// </summary>
	private void WriteType(XmlTextWriter xmlWriter, object value, TypeSerialization typeSerialization, ITypeSerializer typeSerializer)
	{
		//First, let the type serializer process the value.
		string name = null;
		if (typeSerializer != null)
			name = typeSerializer.TypeToString(value);
		if (name == null)
		{
			if (typeSerialization == TypeSerialization.FullName)
				name = value.GetType().FullName;
			else if (typeSerialization == TypeSerialization.AssemblyQualifiedName)
				name = GetAssemblyQualifiedName(value.GetType());
		}
		if (name != null)
		{
			xmlWriter.WriteAttributeString("type", name);
		}
	}

	private void WriteItem(XmlTextWriter xmlWriter, object value, string name, object[] arr, ITypeSerializer typeSerializer)
	{
		this.WriteItem(xmlWriter, value, name, arr, typeSerializer, null);
	}
	/// <summary>
	/// Collections default to Content visibility, but an explicit visibility attribute overrides
	/// that. When several attributes set the same thing, the later one in the array wins.
	/// </summary>
	private void WriteItem(XmlTextWriter xmlWriter, object value, string name, object[] arr, ITypeSerializer typeSerializer, XmlSerializerNamespaces namespaces)
	{

		if (value == null)
			return;
		if (Validator != null)
			Validator.Validate();

		bool isAttr = false;
		object defVal=null;
		string Namespace = null;  
		DesignerSerializationVisibility visibility = DesignerSerializationVisibility.Visible;
		//if the value is a collection we should effectively serialize it
		if (value.GetType().IsArray || value.GetType().GetInterface("ICollection") != null)
		{
			 visibility = DesignerSerializationVisibility.Content;
		}
		TypeSerialization typeSerialization = TypeSerialization.None;
		foreach (object item in arr)
		{
			Type ctype = item.GetType();
			if (ctype.Equals(typeof(TypeSerializationAttribute)))
			{
				typeSerialization = ((TypeSerializationAttribute)item).Serialization;
			}
			else if (ctype.Equals(typeof(DesignerSerializationVisibilityAttribute)))
			{
				visibility = ((DesignerSerializationVisibilityAttribute)item).Visibility;
			}
			else if (ctype.Equals(typeof(XmlAttributeAttribute)))
			{
				isAttr = true;
				Namespace = ((XmlAttributeAttribute)item).Namespace;
			}
			else if (ctype.Equals(typeof(XmlElementAttribute)))
			{
				isAttr = false;
				bool IsNullable = ((XmlElementAttribute)item).IsNullable;
				Namespace = ((XmlElementAttribute)item).Namespace;
			}
			else if (ctype.Equals(typeof(DefaultValueAttribute)))
			{
				defVal = ((DefaultValueAttribute)item).Value;
			}
		}

		// Hidden members and values equal to their DefaultValue are left out, so reading leaves
		// those members at whatever value the constructor gave them.
		if (visibility == DesignerSerializationVisibility.Hidden)
			return;
		// for serializing enum property to prevent string type and value merge
		if (value.Equals(defVal))
			return;
		// to prevent mismatching, becasue defined DefaultValue type is int type
		if (value.GetType().IsEnum && (defVal != null) && defVal.GetType().Equals(typeof(Int32)))
			if ((int)value == (int)defVal)
				return;

		// Hidden is 0, Visible is 1 and Content is 2, so only Visible enters this branch, and
		// Content falls to the else below.
		if ((visibility & DesignerSerializationVisibility.Visible) != 0)
		{
			if (typeSerialization != TypeSerialization.Custom)
				typeSerializer = null;
			
			TypeConverter tc = null;
			// A converter lookup that throws is treated as having no converter.
			try
			{
				tc = TypeDescriptor.GetConverter(value);
			}
			catch
			{
				tc = null;
			}

			// Only a specific converter that can produce a string writes the value as text. Values
			// with just the base, component or expandable converter are written as nested elements
			// of their own properties.
			if (tc != null && !tc.GetType().Equals(typeof(TypeConverter)) && !tc.GetType().Equals(typeof(ComponentConverter)) && !tc.GetType().Equals(typeof(ExpandableObjectConverter))
				&& tc.CanConvertTo(null, typeof(string)))
			{
				string item;
				if (value is Image)
					item = Image2String((Image)value);
				else
					item = tc.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, value);

				// A null string from the image encoder or the converter writes nothing.
				if (item != null)
				{
					if (isAttr)
					{
						// An attribute carries no type information, so on read it is always
						// converted to the member's declared type.
						xmlWriter.WriteAttributeString(name, Namespace, item);
					}
					else
					{
						xmlWriter.WriteStartElement(name, Namespace);
						this.SaveNamespaces(xmlWriter, namespaces);

						WriteType(xmlWriter, value, typeSerialization, typeSerializer);
						xmlWriter.WriteString(item); 
						xmlWriter.WriteEndElement();
					}
					return;
				}
			}
			else
			{
				xmlWriter.WriteStartElement(name, Namespace);
				this.SaveNamespaces(xmlWriter, namespaces);

				WriteType(xmlWriter, value, typeSerialization, typeSerializer);
				WriteProperties(xmlWriter, value);
				xmlWriter.WriteEndElement();
				return;
			}
		}
		else if 	(
					(visibility == DesignerSerializationVisibility.Content)
					&& ((System.Collections.ICollection)value).Count > 0
				)
		{
			// Only a non-empty collection is written. Each item becomes a child element and
			// inherits the collection's TypeSerialization through areg.
			xmlWriter.WriteStartElement(name, Namespace);
			this.SaveNamespaces(xmlWriter, namespaces);

			ITypeSerializer isup = null;
			// With None or Custom, a collection that is itself an ITypeSerializer names its own
			// items, and RestoreList asks the same list to map those names back to types.
			if 	(
					(typeSerialization == TypeSerialization.None)
                    || (typeSerialization == TypeSerialization.Custom)
				)
			{
				if (value is ITypeSerializer)
					isup = (ITypeSerializer)value;
			}

			object[] areg = new object[] { new TypeSerializationAttribute(typeSerialization)};
			foreach (object item in (System.Collections.ICollection)value)
			{
				// Without a serializer, the item element is named after the runtime type, so an
				// int item becomes <Int32>. Null items are skipped by WriteItem.
				string itemName;
				if (isup != null)
					itemName = isup.TypeToString(item);
				else 
					itemName = item.GetType().Name;
				WriteItem(xmlWriter, item, itemName, areg, null);
			}
			xmlWriter.WriteEndElement();

		}
		return;
	}
	#endregion

	#region ** re store from Xml
	public object Deserialize(Stream stream, Type type)
	{
		// A null resolver stops the reader from fetching external resources referenced by the
		// document.
		XmlTextReader xmlReader = new XmlTextReader(stream);
		xmlReader.XmlResolver = null;
		// Since we use the element type, 
		// space preservation is not required.
		xmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
		// Skips the declaration and any leading non-content nodes, so reading starts on the root
		// element.
		xmlReader.MoveToContent();
		object obj = DeserializeFromReader(xmlReader, type);

		xmlReader.Close();
		return obj;
	}
	/// <summary>
	/// The reader must already be positioned on the root element.
	/// </summary>
	public object DeserializeFromReader(XmlTextReader xmlReader, Type type)
	{
		return ReadObject(xmlReader, null, type, null);
	}
	/// <summary>
	/// parent is the member's current value or null. A new instance is created only when an
	/// attribute or child element matches a member. The method returns that object, a value
	/// converted from text, or null, and null makes callers keep the old value.
	/// </summary>
	public object ReadObject(XmlTextReader xmlReader, object parent, Type type, Type listElementType)
	{
		if (type == null)
			return null;
		if (Validator != null)
			Validator.Validate();

		// Static is included, so static fields and properties can also be matched by name.
		BindingFlags bf = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
		if (this._includeNonPublic)
		{
			bf |= BindingFlags.NonPublic;
		}

		// Array items are collected first and then copied into a new typed array, so an existing
		// array is always replaced.
		if (type.IsArray)
		{
			ArrayList al = new ArrayList();
			RestoreList(xmlReader, type.GetElementType(), al);
			return al.ToArray(type.GetElementType());
		}
		// An existing list is appended to, not cleared. The element type comes from the
		// enumerator's Current property; for example, List<Point> gives Point.
		if (type.GetInterface("IList") != null)
		{
			// Needs a public parameterless constructor.
			if (parent == null)
				parent = Activator.CreateInstance(type);
			if (listElementType == null)
			{
				PropertyInfo pi = ((System.Collections.IEnumerable)parent).GetEnumerator().GetType().GetProperty("Current", bf);
				if (pi != null)
					listElementType = pi.PropertyType;
				else
					listElementType = typeof(object);
			}
			RestoreList(xmlReader, listElementType, (IList)parent);

			return parent;
		}
		if (xmlReader.NodeType == System.Xml.XmlNodeType.Element) // Attributes
		{	
			while (xmlReader.MoveToNextAttribute())
			{
				// A public field wins over a property with the same name.
				FieldInfo fi = type.GetField(xmlReader.LocalName);
				if (fi != null)
				{
					if (parent == null) 
						parent = Activator.CreateInstance(type);
					fi.SetValue(parent, ReadValue(xmlReader, fi.FieldType));
				}
				else 
				{
					// A property declared on the type itself is tried first. Otherwise GetProperty
					// would throw AmbiguousMatchException when a derived property hides a base one
					// with the same name.
					PropertyInfo pi = type.GetProperty(xmlReader.LocalName, bf|BindingFlags.DeclaredOnly);
					if (pi == null)
						pi = type.GetProperty(xmlReader.LocalName, bf);
					if (pi != null && pi.CanWrite)
					{
						if (parent == null) 
							parent = Activator.CreateInstance(type, true);
						pi.SetValue(parent, ReadValue(xmlReader, pi.PropertyType),null);
					}
				}
			}
			// Returns from the attributes to the element, so IsEmptyElement below refers to the
			// element.
			xmlReader.MoveToElement();
		}

		// For an empty element with no target object, ReadValue finds no converter for non-image
		// types and returns null, so the caller leaves the member unchanged.
		if (xmlReader.IsEmptyElement) // no value to restore
		{
			if (parent == null)
				return ReadValue(xmlReader, type);
			return parent;
		}
		// move from the object's own element to its first child node
		if (!xmlReader.Read())
			return parent;

		while (true)
		{
			System.Xml.XmlNodeType nType = xmlReader.NodeType;
			switch (nType)
			{
				case System.Xml.XmlNodeType.Element:
					// Child elements are matched by local name, first to a public field and then
					// to a property.
					FieldInfo fieldInfo = type.GetField(xmlReader.LocalName);
					if (fieldInfo != null)
					{
						if (parent == null) 
							parent = Activator.CreateInstance(type);
						ITypeSerializer typeSer = null;
						object[] arr = fieldInfo.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
						if (arr.Length == 1)
						{
							if (((TypeSerializationAttribute)arr[0]).Serialization == TypeSerialization.Custom)
								if (parent is ITypeSerializer)
									typeSer = (ITypeSerializer)parent;
						}

						// The type comes from a type attribute or the custom serializer, and
						// otherwise falls back to the field's declared type.
						Type cType = XReadInitialTypeInternal(xmlReader, fieldInfo.FieldType, typeSer);

						Type listType = null;
						// TypeReferenceAttribute supplies the element type for list members.
						arr = fieldInfo.GetCustomAttributes(typeof(TypeReferenceAttribute), true);
						if (arr.Length != 0)
						{
							listType = ((TypeReferenceAttribute)arr[0]).TargetType;
						}
						// Passing the field's current value lets nested objects and collections be
						// filled in place.
						object item = ReadObject(xmlReader, fieldInfo.GetValue(parent), cType, listType);
						if (item != null)
							fieldInfo.SetValue(parent, item);
					}
					else 
					{
						PropertyInfo pi = type.GetProperty(xmlReader.LocalName, bf);
						if (pi != null)
						{
							if (parent == null) 
								parent = Activator.CreateInstance(type, true);

							ITypeSerializer typeSer = null;
							object[] arr = pi.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
							if (arr.Length != 0)
							{
								if (((TypeSerializationAttribute)arr[0]).Serialization == TypeSerialization.Custom)
									if (parent is ITypeSerializer)
										typeSer = (ITypeSerializer)parent;
							}
				
							Type cType = XReadInitialTypeInternal(xmlReader, pi.PropertyType, typeSer);

							Type listType = null;
							arr = pi.GetCustomAttributes(typeof(TypeReferenceAttribute), true);
							if (arr.Length != 0)
							{
								listType = ((TypeReferenceAttribute)arr[0]).TargetType;
							}
				
							object item = ReadObject(xmlReader, pi.GetValue(parent, null), cType, listType);
							// For a read-only property, only in-place filling of its current value
							// takes effect.
							if (pi.CanWrite && item != null)
								pi.SetValue(parent, item,null);
						}
						else 
						{
							// Skips an element that matches no member, together with its subtree:
							// the count starts at 1 for that element, each start tag raises it and
							// each end tag lowers it.
							int nestCount = 1;
							while (xmlReader.Read())
							{
								switch (xmlReader.NodeType)
								{
									case System.Xml.XmlNodeType.Element:
										nestCount++;
										break;
									case System.Xml.XmlNodeType.EndElement:
										nestCount--;
										break;
								}
								if (nestCount == 0)
									break;
							}
						}
					}
					break;
				case System.Xml.XmlNodeType.Text:
				{
					// Text means the whole object is a simple value. ReadValue also moves the
					// reader to the closing tag.
					return ReadValue(xmlReader, type);
				
				}
				case System.Xml.XmlNodeType.EndElement:
					return parent;
			}
			if (!xmlReader.Read())
				return parent;
		}
	}
	

	/// <summary>
	/// An empty string returns null without reading anything.
	/// </summary>
	public object DeserializeFromString(string xml, Type type)
	{
		object obj = null;
		if (xml.Length > 0)
		{
			//convert string to stream
			MemoryStream ms = new MemoryStream();
			StreamWriter sw = new StreamWriter(ms);
			sw.Write(xml);
			sw.Flush();
			ms.Position = 0;
			obj = Deserialize(ms, type);

			// Closing the writer also closes the memory stream.
			sw.Close();
			ms.Close();
		}
		return obj;
	}
	/// <summary>
	/// Converts only when the reader is on an empty element, a text node or an attribute; any other
	/// node returns null. The image branch applies only when the requested type is exactly Image.
	/// </summary>
	public object ReadValue(XmlTextReader xmlReader, Type type)
	{
		object obj = null;
		if (xmlReader.IsEmptyElement || xmlReader.NodeType == System.Xml.XmlNodeType.Text || xmlReader.NodeType == System.Xml.XmlNodeType.Attribute)
		{
			if (type.Equals(typeof(System.Drawing.Image)))
			{
				obj = String2Image(xmlReader.Value);
			}
			else 
			{
				TypeConverter tc = null; 
				// An element node's Value is empty, so an empty element gets no converter and
				// yields null.
				if (!xmlReader.IsEmptyElement || xmlReader.Value != string.Empty)
					tc = TypeDescriptor.GetConverter(type);

				if (tc != null && !tc.GetType().Equals(typeof(TypeConverter)) && !tc.GetType().Equals(typeof(ComponentConverter))
                    && !tc.GetType().Equals(typeof(ExpandableObjectConverter)))
				{
                    if ( tc.CanConvertFrom(null, typeof(string)))
					{
						string val = string.Empty;
						if (!xmlReader.IsEmptyElement)
							val = xmlReader.Value;

						TypeDescriptorContext comp = null;
						// Types whose names match ExcludedTypePrefixes are given a
						// TypeDescriptorContext, whose GetService their converter can use.
						if (this.AllowUseNonpublicProps(type))
							comp = new TypeDescriptorContext();

						obj = tc.ConvertFromString(comp, System.Globalization.CultureInfo.InvariantCulture, val);
					}
				}
			}
			// After text, the reader advances to the closing tag, so the caller's next Read moves
			// past this element.
			if (xmlReader.NodeType == XmlNodeType.Text)
			{ // skipping end tag
				do
				{
				} while (xmlReader.Read() && xmlReader.NodeType != XmlNodeType.EndElement);
			}
		}
		return obj;
	}
	/// <summary>
	/// Only a type attribute in the first position is honoured. The custom serializer is asked
	/// first, then Type.GetType. A resolved type is dropped when the declared type is object or
	/// cannot hold it, and the serializer then gets the element name, which matches how WriteItem
	/// names collection items.
	/// </summary>
	private Type XReadInitialTypeInternal(XmlTextReader xmlReader, Type defaultType, ITypeSerializer typeSerializer)
	{
		Type type = null;
		
		if (xmlReader.NodeType == System.Xml.XmlNodeType.Element)
		{
			xmlReader.MoveToFirstAttribute();
			if (xmlReader.LocalName == "type")
			{
				if (typeSerializer != null)
					type = typeSerializer.StringToType(xmlReader.Value);

				if (type == null)
				{
					type = Type.GetType(xmlReader.Value);
					// the stored type has to fit the member or list element it is restored into,
					// and is not taken in place of object
					if (type != null && defaultType != null && (defaultType == typeof(object) || !defaultType.IsAssignableFrom(type)))
						type = null;
				}
			}
			xmlReader.MoveToElement();
			if (type == null)
				if (typeSerializer != null)
					type = typeSerializer.StringToType(xmlReader.Name);

		}
		// Falls back to the declared type, so a member of type Brush with no type attribute is
		// read as Brush.
		if (type == null)
			return defaultType;
		return type;
	}

	/// <summary>
	/// An empty list element adds nothing.
	/// </summary>
	private void RestoreList(XmlTextReader xmlReader, Type elementType, IList list)
	{
		if (xmlReader.IsEmptyElement)
			return;
		if (xmlReader.NodeType != System.Xml.XmlNodeType.Element)
			return;

		// import the list items
		xmlReader.MoveToElement();
		// Moves from the list element to its first child.
		if (!xmlReader.Read())
			return;
		ITypeSerializer typeSerializer = null;
		if (list is ITypeSerializer)
			typeSerializer = (ITypeSerializer)list;
		// Text, comments and other node types between items are skipped.
		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case System.Xml.XmlNodeType.Element:
					Type cType = XReadInitialTypeInternal(xmlReader, elementType, typeSerializer);
					
					object tmp = ReadObject(xmlReader, null, cType, null);
					if (tmp == null)
					{
						// A null result is replaced by a default instance; for example, an empty
						// <Int32/> item in a List<int> adds 0.
						tmp = Activator.CreateInstance(cType, true);
					}
					list.Add(tmp);
					break;
				case System.Xml.XmlNodeType.EndElement:
					return;
			}
			if (!xmlReader.Read())
				break;
		}
	}
	#endregion

	#region ** static functions

	/// <summary>
	/// Joins the full type name and the simple assembly name, with no version, culture or key; for
	/// example, "System.Drawing.Font,System.Drawing". Type.GetType resolves this form on read.
	/// </summary>
	internal static string GetAssemblyQualifiedName(Type t)
	{
        return string.Format("{0},{1}", t.FullName, t.Assembly.GetName().Name);
	}

	#endregion ** static functions

    /// <summary>
    /// A minimal converter context: Container, Instance and PropertyDescriptor are null, and
    /// OnComponentChanging always allows the change.
    /// </summary>
    public class TypeDescriptorContext : ITypeDescriptorContext, IServiceProvider
    {
        System.Reflection.Assembly _asm;

        public TypeDescriptorContext()
        {
            this._asm = System.Reflection.Assembly.GetExecutingAssembly();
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
            get { return null; }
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
            get { return null; }
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Each call creates a new instance of the requested type, looked up by full name in the
        /// assembly that contains this class, and allows nonpublic constructors.
        /// Assembly.CreateInstance returns null when that assembly has no such type.
        /// </summary>
        public object GetService(Type serviceType)
        {

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                BindingFlags.CreateInstance;

            object instance;
            instance = this._asm.CreateInstance(serviceType.ToString(),
            true, flags, null, null, null, null);


            return instance;
        }

        #endregion
    }
}
