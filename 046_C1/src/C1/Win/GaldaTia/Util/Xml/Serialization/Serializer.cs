using System;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace C1.Win.GaldaTia.Util.Xml.Serialization
{
	#region		Serializer

	/// <summary>
	/// This is an advanced serializer, that uses Reflection to enumerate the properties and 
	/// fields of an object, or even of an array.
	/// </summary>
	public class Serializer
	{
		#region		Properties

        private IOnLongOpInProgressProvider _IOnLongOpInProgressProvider;
		public IOnLongOpInProgressProvider OnLongOpInProgressProvider
		{
            get { return _IOnLongOpInProgressProvider; }
            set { _IOnLongOpInProgressProvider = value; }
		}

        /// <summary>
        /// When false, values equal to their DefaultValueAttribute are left out.
        /// </summary>
        bool bSerializeDefaultValues = false;
        public bool SerializeDefaultValues
        {
            get { return bSerializeDefaultValues; }
            set { bSerializeDefaultValues = value; }
        }
		#endregion

		#region		Methods

		#region		Image serialization

		private MemoryStream ImageToStream(Image image, ImageFormat imageFormat)
		{
			MemoryStream ms = new MemoryStream();
			try
			{
				image.Save(ms, imageFormat); 
				if( ms.Length > 0 ) 
				{
					return ms; 
				}
				else
				{
					ms.Close();
					return null; 
				}
			}
			catch( Exception )
			{
				ms.Close();
				return null; 
			}
		}
		private string ImageToString(Image img)
		{
			if( img == null ) 
			{
				return null ; 
			}
			try
			{
				MemoryStream stream = ImageToStream( img, ImageFormat.Png );
				if( stream == null )
				{
					stream = ImageToStream( img, ImageFormat.Png );
				}
				if( stream == null )
				{
					return null;
				}
				int len = (int)stream.Length;
				if(len == 0)
				{
					return null;
				}
				// GetBuffer can be longer than the written data, so only the first len bytes are
				// encoded.
				string str = Convert.ToBase64String(stream.GetBuffer(), 0, len);
				stream.Close();
				return str;
			}
			catch( Exception )
			{
				return null; 
			}
		}

		private Image Base64StringToImage(string sBase64)
		{
			byte[] binaryData = Convert.FromBase64String(sBase64);

			MemoryStream ms = new MemoryStream();
			ms.Write(binaryData, 0, binaryData.Length);
			ms.Flush();
			ms.Seek(0, SeekOrigin.Begin);
			// The stream is left open, since GDI+ can still read from it for the image's lifetime.
			Image img = Image.FromStream(ms);
			return img;
		}

		
		#endregion
		/// <summary>
		/// Indentation has an effect only when Formatting is Indented.
		/// </summary>
		int indentation = 4;

		public System.Xml.Formatting Formatting
		{
			get
			{
				return myFormatting;
			}
			set
			{
				myFormatting = value;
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
		bool myNonPublic = false;
		Formatting myFormatting = Formatting.None;

        public bool NonPublic
		{
			get
			{
				return this.myNonPublic;
			}
			set
			{
				this.myNonPublic = value;
			}
		}

		private bool DoNotSerializeCodeClass(Type type)
		{
			if (type.ToString() == "C1.Win.GaldaTia.Util.GridLines")
            {
				return true;
            }
			return false;
		}

		/// <summary>Serialize the given object to the stream.</summary>
		public void Serialize(System.IO.Stream stream, object o, XmlSerializerNamespaces namespaces, out XmlTextWriter writer)
		{
			Serialize(stream, o, null, namespaces, out writer);
		}

		/// <summary>Serialize the given object and top namespaces to the stream.</summary>
		public void Serialize(System.IO.Stream stream, object o, XmlSerializerNamespaces namespaces)
		{
			Serialize(stream, o, null, namespaces);
		}

		/// <summary>Serialize the given object and top namespaces to the writer.</summary>
		public void Serialize(System.Xml.XmlTextWriter writer, object o, XmlSerializerNamespaces namespaces)
		{
			Serialize(writer, o, null, namespaces, null);
		}

		/// <summary>Serialize the given object to the stream. MemberInfo can be used to decide which attributes should be serialized, and in which way.</summary>
		public void Serialize(System.IO.Stream stream, object o, MemberInfo mi, XmlSerializerNamespaces namespaces, out XmlTextWriter writer)
		{
			// A null encoding makes XmlTextWriter write UTF-8 and omit the encoding attribute.
			writer = new XmlTextWriter(stream, null);
			writer.Formatting = Formatting;
			writer.Indentation = Indentation;
			// For an empty collection the writer is created but no document is written. The string
			// overload then returns an empty string.
			if(o is ICollection && ((ICollection)o).Count < 1) {
				return;
			}
			writer.WriteStartDocument();
			Serialize(writer, o, mi, namespaces, null);
			writer.WriteEndDocument();
			writer.Flush();
		}

		/// <summary>Serialize the given object to the stream. When a filter is given, only members carrying an attribute of one of its types are serialized.</summary>
		public void Serialize(System.IO.Stream stream, object o, MemberInfo mi, XmlSerializerNamespaces namespaces, out XmlTextWriter writer, System.Attribute[] filter)
		{
			writer = new XmlTextWriter(stream, null);
			writer.Formatting = Formatting;
			writer.Indentation = Indentation;
			if (o is ICollection && ((ICollection)o).Count < 1) {
				return;
			}
			writer.WriteStartDocument();
			Serialize(writer, o, mi, namespaces, filter);
			writer.WriteEndDocument();
			writer.Flush();
		}

		/// <summary>Serialize the given object to the stream. MemberInfo can be used to decide which attributes should be serialized, and in which way.</summary>
		public void Serialize(System.IO.Stream stream, object o, MemberInfo mi, XmlSerializerNamespaces namespaces)
		{
			XmlTextWriter writer;
			this.Serialize(stream, o, mi, namespaces, out writer);
			writer.Close();
		}

		/// <summary>Serialize the given object to the XmlTextWriter. Can be a top-object or an object included as a subobject.</summary>
		public void Serialize(System.Xml.XmlTextWriter writer, object o, MemberInfo mi, XmlSerializerNamespaces namespaces, Attribute[] filter)
		{
			if(o == null) {
				return;
			}
			if(null != mi) {
				Type type = o.GetType();
				object[] attributes = mi.GetCustomAttributes(true);
				// With a MemberInfo, the element is named after the object's runtime type, while
				// the attributes come from the member.
				SerializeObjectValue(writer, o, type.Name, attributes, null, namespaces, filter);
			}
			else {
				/* Since the outermost object does not have any MemberInfo
				 * we have to create a start-element here
				 */
				writer.WriteStartElement(o.GetType().Name);

                SerializeTopLevelNamespaces(writer, namespaces);

				SerializeObject(writer, o, filter);
				writer.WriteEndElement();
			}
		}

		/// <summary>Serialize the given object, MemberInfo can be null but should be passed in order to use MemberInfo specific attributes.</summary>
		public string Serialize(object o, MemberInfo mi, XmlSerializerNamespaces namespaces)
		{
			string sser = "";
			XmlTextWriter writer;
			MemoryStream ms = new MemoryStream();
			this.Serialize(ms, o, mi, namespaces, out writer);
			if(ms.Length > 0)
			{
				// read the xml text from memorystream:
				ms.Position = 0;
				// Closing the reader also closes ms. The later Close calls on a closed stream do
				// nothing.
				StreamReader sr = new StreamReader(ms);
				sser = sr.ReadToEnd();
				sr.Close();
			}
			writer.Close();
			ms.Close();
			return sser;
		}

        private void SerializeTopLevelNamespaces(XmlTextWriter writer, XmlSerializerNamespaces namespaces)
        {
			if (namespaces != null)
			{
				XmlQualifiedName[] attrQualifers = namespaces.ToArray();
				for (int i = 0; i < attrQualifers.Length; i++)
				{
					// A leading "xmlns:" is removed, so "xmlns:c1" and "c1" both give the prefix "c1".
					string prefix = attrQualifers[i].Name;
					if (prefix.StartsWith("xmlns:"))
					{
						prefix = prefix.Substring(6);
					}
					writer.WriteAttributeString("xmlns", prefix, null, attrQualifers[i].Namespace);
				}
			}
		}

		private bool ShouldBeSerialized(object[] attributes)
		{
			/* should be serialized for property and field, given to true to be
			 * overwritten by attributes: */
			bool serialize = true;

			/* We must check if a DesignerSerializationVisibility attribute is defined, because hidden
			 * members are not serialized.
			 */
			foreach(object a in attributes) {
				// Only an exact type match counts, and the first such attribute decides.
				if (a.GetType().Equals(typeof(System.ComponentModel.DesignerSerializationVisibilityAttribute)))
				{
					System.ComponentModel.DesignerSerializationVisibilityAttribute attribute = (System.ComponentModel.DesignerSerializationVisibilityAttribute)a;
					serialize = attribute.Visibility != System.ComponentModel.DesignerSerializationVisibility.Hidden;
					break;
				}
			}
			return serialize;
		}

		/* serializes fields and properties of object o */
		private void SerializeObject(XmlTextWriter writer, object o, System.Attribute[] filter)
		{
			if(o == null) {
				return;
			}
			Type type = o.GetType();
			System.Reflection.FieldInfo[] fis = type.GetFields();
			// When NonPublic is set, pis stays null here and is filled by the block below.
			System.Reflection.PropertyInfo[] pis = this.myNonPublic ? null : type.GetProperties();
			if(this.myNonPublic) {
     		BindingFlags bindingFlags = BindingFlags.Instance|BindingFlags.Static|BindingFlags.NonPublic;
				PropertyInfo[] nonPublicProperties
					= type.GetProperties(bindingFlags);
				bindingFlags |= BindingFlags.Public;
				pis = type.GetProperties(bindingFlags);
				if(nonPublicProperties.Length > 0) {
					int i = 0;
					int j = 0;
					int k = 0;
					// This merge only works if the non-public properties appear in pis in the same
					// relative order as in nonPublicProperties. A non-public property is kept only
					// when it carries DesignerSerializationVisibility with a value other than
					// Hidden. Example: with 5 properties, 2 of them non-public and 1 of those
					// marked Visible, k ends at 1 and pis shrinks to 4.
					while(i < pis.Length && j < nonPublicProperties.Length) {
						if(pis [i].Equals(nonPublicProperties [j])) {
							bool serialize = nonPublicProperties [j].GetCustomAttributes(typeof(System.ComponentModel.DesignerSerializationVisibilityAttribute), false).Length > 0;
							if(serialize)
							{
								if (((System.ComponentModel.DesignerSerializationVisibilityAttribute[])nonPublicProperties [j].GetCustomAttributes(typeof(System.ComponentModel.DesignerSerializationVisibilityAttribute), false))[0].Visibility == System.ComponentModel.DesignerSerializationVisibility.Hidden)
								{
									serialize = false;
								}
							}
							if(!serialize)
							{
								pis [i] = null;
								k ++;
							}
							j ++;
						}
						i ++;
					}
					if(k > 0) {
						PropertyInfo[] publicProperties = (PropertyInfo[])pis.Clone();
						pis = new PropertyInfo [publicProperties.Length - k];
						i = 0;
						j = 0;
						while(j < publicProperties.Length) {
							if(publicProperties [j] != null) {
								pis [i++] = publicProperties [j];
							}
							j ++;
						}
					}
				}
			}
			// XML attributes have to be written before any child element or text of the open
			// element. That is why this first pass writes only attribute-marked members, and the
			// element passes follow after it.
			foreach (FieldInfo fi in fis)
            {
			    if(fi.IsStatic) {
				    continue;
			    }
			    /* serialize an attribute */
			    else if(fi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length > 0) {
				    object[] attributes = fi.GetCustomAttributes(true);
				    SerializeObjectValue(writer, fi.GetValue(o), fi.Name, attributes, null, filter);
			    }
			}

            foreach (PropertyInfo pi in pis)
            {
			    // Attribute values are written only for properties that can be both read and
			    // written, so they can be set again when the XML is read.
			    if (!pi.CanRead || !pi.CanWrite) {
				    continue;
			    }
			    /* serialize an attribute */
			    else if(pi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length > 0) {
				    object[] attributes = pi.GetCustomAttributes(true);
				    if(this.ShouldBeSerialized(attributes))
				    {
					    SerializeObjectValue(writer, pi.GetValue(o, null), pi.Name, attributes, null, filter);
				    }
			    }
            }
            IMemberTypeEncoder encoder = o as IMemberTypeEncoder;
            foreach (FieldInfo fi in fis) {
			    if(fi.IsStatic) {
				    continue;
			    }
			    /* serialize an element */
			    else if(fi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length == 0) {
				    object[] attributes = fi.GetCustomAttributes(true);
				    SerializeObjectValue(writer, fi.GetValue(o), fi.Name, attributes, encoder, filter);
			    }
            }

            foreach (PropertyInfo pi in pis) {
			    if (!pi.CanRead) {
				    continue;
			    }
				else if (!pi.CanWrite &&
					(pi.PropertyType.IsArray == true ||
					pi.PropertyType.GetInterface("ICollection") == null) 
				)
				{
					continue;
				}

				/* serialize an element */
				else if(pi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length == 0) {
				    object[] attributes = pi.GetCustomAttributes(true);

				    if(ShouldBeSerialized(attributes) && ShouldSerialize(o, pi)) {
					object myValue = pi.GetValue(o, null);
						SerializeObjectValue(writer, myValue, pi.Name, attributes, encoder, filter);
				    }
			    }
            }
		}

		/// <summary>
		/// Retrieve whether a property should serialize or not. It determines whether the object has a non-public method called ShouldSerialize[propertyname]
		/// if so it queries the return value.  
		/// The method should take no parameters and return a boolean.
		/// </summary>
		/// <param name="o">Object to check property in</param>
		/// <param name="p">Property to check for</param>
		/// <returns>If a method ShouldSerialize[propertyname] is found it queries the function. Else it returns true.</returns>
		private bool ShouldSerialize(object o, PropertyInfo p)
		{
			if (o == null || p == null) return false;
			// Names containing ".I" belong to explicit interface implementations, and those are
			// never serialized.
			if (p.Name.Contains(".I")) return false;

			// Only a non-public instance method ShouldSerializeX with no parameters that returns
			// bool is honoured. A public one is not found by these binding flags.
			MethodInfo mi = o.GetType().GetMethod("ShouldSerialize" + p.Name, BindingFlags.Instance | BindingFlags.NonPublic);
			if (mi != null && mi.ReturnType == typeof(bool) && mi.GetParameters().Length == 0)
			{
				return (bool)mi.Invoke(o, null);
			}
			else
			{
				return true;
			}
		}

		private void SerializeType(XmlTextWriter writer, 
			object o, 
			TypeSerialization typeSerialization, 
			IMemberTypeEncoder encoder) 
		{
            string typeAsString = null;
			if(null != encoder) {
				typeAsString = encoder.TypeToString(o);
			}
			if(null == typeAsString) {
				if(TypeSerialization.FullName == typeSerialization) {
					typeAsString = o.GetType().FullName;
				}
				else if(TypeSerialization.AssemblyQualifiedName == typeSerialization) {
					typeAsString = GetAssemblyQualifiedName(o.GetType());
				}
			}
			if(null != typeAsString) {
				writer.WriteAttributeString("type", typeAsString);
			}
		}

		private void SerializeObjectValue(XmlTextWriter writer, object o, string name, object[] attributes, IMemberTypeEncoder encoder, System.Attribute[] filter)
		{
			SerializeObjectValue(writer, o, name, attributes, encoder, null, filter);
		}

		private void SerializeObjectValue(XmlTextWriter writer, object o, string name, object[] attributes, IMemberTypeEncoder encoder, XmlSerializerNamespaces namespaces, System.Attribute[] filter)
		{
			if(o == null) {
				// Null members are omitted entirely, so on reading they keep whatever value the
				// constructor gave them.
				return;
			}

			if(null != OnLongOpInProgressProvider) {
				OnLongOpInProgressProvider.OnLongOpInProgress();
			}

			bool bIsAttribute = false;
			object defaultValue = null;
			string strNameSpace = null;

			// When a filter is given, the member is written only if one of its attributes has
			// exactly the type of a filter entry. The filter is checked only against attributes
			// not handled by the branches above. Nested members and collection items are written
			// with a null filter, so they are not filtered.
			bool shouldBeSerialized = null == filter ;
			/* interfaces are not serialized because we can not handle them correctly (yet) */
			shouldBeSerialized = shouldBeSerialized && !(o.GetType().IsInterface);

			DesignerSerializationVisibility visibility = DesignerSerializationVisibility.Visible;
			TypeSerialization typeSerialization = TypeSerialization.None;
			/* we should treat all collections as content automatically: */
			if(o.GetType().IsArray || o.GetType().GetInterface("ICollection") != null) {
				visibility = DesignerSerializationVisibility.Content;
			}
			foreach(object att in attributes) {
				if (att.GetType().Equals(typeof(TypeSerializationAttribute)))
				{
					typeSerialization = ((TypeSerializationAttribute)att).TypeSerialization;
				}
				else if (att.GetType().Equals(typeof(System.ComponentModel.DesignerSerializationVisibilityAttribute)))
				{
					visibility = ((System.ComponentModel.DesignerSerializationVisibilityAttribute)att).Visibility;
				}
				else if (att.GetType().Equals(typeof(System.Xml.Serialization.XmlAttributeAttribute)))
				{

					bIsAttribute = true;
					strNameSpace = ((System.Xml.Serialization.XmlAttributeAttribute)att).Namespace;
				}
				else if (att.GetType().Equals(typeof(System.Xml.Serialization.XmlElementAttribute)))
				{
					bIsAttribute = false;
					strNameSpace = ((System.Xml.Serialization.XmlElementAttribute)att).Namespace;
				}
				else if (att.GetType().Equals(typeof(System.ComponentModel.DefaultValueAttribute)))
				{
					defaultValue = ((System.ComponentModel.DefaultValueAttribute)att).Value;
				}
				else if(filter != null)
				{
					foreach(object i in filter)
					{
						if(att.GetType().Equals(i.GetType()))
						{
							shouldBeSerialized = true;
						}
					}
				}
			}
            // The shouldBeSerialized is set true in filter condition else false
			if (!shouldBeSerialized)
            {
				return;
            }
			/* hey! we should not serialize hidden visibility, because the designer wont care about it. */
			if (visibility == System.ComponentModel.DesignerSerializationVisibility.Hidden)
            {
				return;
            }
			/* we should ignore the object, if we do not want to save the default value */
			if (!SerializeDefaultValues && o.Equals(defaultValue))
            {
				return;
            }
			/* if DesignerSerializationVisibility is set to Visible, we should serialize as a property */
			if (visibility == System.ComponentModel.DesignerSerializationVisibility.Visible || 
				(visibility == System.ComponentModel.DesignerSerializationVisibility.Content && !(o is ICollection)))
			{

				// The member encoder is used for the type attribute only when TypeSerialization is
				// Custom.
				encoder = typeSerialization == TypeSerialization.Custom ? encoder : null;
				TypeConverter converter = TypeDescriptor.GetConverter(o);
				// The base converters only produce ToString text that cannot be read back. Objects
				// that have only those converters are written as nested elements instead.
				if(null != converter && 
					!converter.GetType().Equals(typeof(TypeConverter)) &&
					!converter.GetType().Equals(typeof(ComponentConverter)) && 
					!converter.GetType().Equals(typeof(ExpandableObjectConverter)) && 
					converter.CanConvertTo(null, typeof(string))) 
				{
					string str = null;

					if (o is Image)
					{
						str = ImageToString((Image)o);
					}
					else
					{
						str = converter.ConvertToString(null, CultureInfo.InvariantCulture, o);
					}
					// If the image or the converter yields null, nothing is written for this
					// member.
					if (str != null)
					{
						if(bIsAttribute)
						{
							writer.WriteAttributeString(name, strNameSpace, str);
						}
						else
						{
							writer.WriteStartElement(name, strNameSpace);
                            SerializeTopLevelNamespaces(writer, namespaces);
							SerializeType(writer, o, typeSerialization, encoder);

							writer.WriteString(str);
							writer.WriteEndElement();
						}
						return;
					}
				}	
				else
				{
					writer.WriteStartElement(name, strNameSpace);
					SerializeTopLevelNamespaces(writer, namespaces);
					SerializeType(writer, o, typeSerialization, encoder);

					SerializeObject(writer, o, null);
					writer.WriteEndElement();
					return;
				}
			}

			/* create only one element if DesignerSerializationVisibility is set to Content and
			 * we have a non-empty collection; each item is written as a child element. */
			else if (visibility == System.ComponentModel.DesignerSerializationVisibility.Content && ((ICollection)o).Count > 0) {
				writer.WriteStartElement(name, strNameSpace);
				SerializeTopLevelNamespaces(writer, namespaces);

                IMemberTypeEncoder subEncoder = null;
				if(TypeSerialization.Custom == typeSerialization || TypeSerialization.None == typeSerialization) {
					subEncoder = o as IMemberTypeEncoder;
				}
				
				object[] attr = new object[]{
												new TypeSerializationAttribute(typeSerialization)
											};
				foreach(object i in (ICollection)o) {
					// Each item element is named by the collection's own encoder when it has one,
					// otherwise by the item's type name. The reader falls back on this name when
					// the type attribute is absent.
					SerializeObjectValue(writer, i, (null != subEncoder) ? subEncoder.TypeToString(i) : i.GetType().Name, attr, null, null);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Deserializes an object from a stream
		/// </summary>
		public object Deserialize(Stream stream, Type type)
		{
			XmlTextReader reader = new XmlTextReader(stream);
			// With a null resolver, external entities and DTDs are not fetched.
			reader.XmlResolver = null;
			reader.WhitespaceHandling = WhitespaceHandling.None;
			reader.MoveToContent();
			object o = this.Deserialize(reader, type);
			reader.Close();
			return o;
		}

		/// <summary>
		/// Deserializes an object from a reader
		/// </summary>
		public object Deserialize(XmlTextReader reader, Type type)
		{
			return this.Deserialize(reader, null, type, null);
		}

		/// <summary>
		/// Deserializes an object from a reader
		/// </summary>
		public object Deserialize(XmlTextReader reader, object o, Type type, Type elementType)
		{
			if(null == type) {
				return null;
			}
			if(null != OnLongOpInProgressProvider) {
				OnLongOpInProgressProvider.OnLongOpInProgress();
			}
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
			if(this.NonPublic) {
				flags |= BindingFlags.NonPublic;
			}
			if(type.IsArray)
			{
                ArrayList a = new ArrayList();
				DeserializeObject(reader, type.GetElementType(), a);
                // Array items are collected untyped first and then copied into an array of the
                // element type.
                return a.ToArray(type.GetElementType());
			}
			if(type.GetInterface("IList") != null)
			{
				if(o == null)
				{
					o = Activator.CreateInstance(type);
				}
				if(elementType == null)
				{
					PropertyInfo pi;
					// The item type is taken from the enumerator's Current property. For
					// non-generic lists this is object.
					if((pi = ((IEnumerable)o).GetEnumerator().GetType().GetProperty("Current", flags)) != null)
					{
						elementType = pi.PropertyType;
					}
					else
					{
						elementType = typeof(object);
					}
				}
				DeserializeObject(reader, elementType, (IList)o);
				return o;
			}
			/* we first check the given attributes: */
			if(XmlNodeType.Element == reader.NodeType) {
				while(reader.MoveToNextAttribute()) {
					/* NOTE: for enums we only write the member name, but no type or
					 * typecode at all! we wont get a fieldinfo or propertyinfo for enums,
					 * but for all other cases we do.  */
					FieldInfo fi;
					// Fields are looked up public only, and then need a public parameterless
					// constructor. Properties use flags, and their owner may be created through a
					// non-public constructor.
					if(null != (fi = type.GetField(reader.LocalName))) {
						if(null == o) {
							o = Activator.CreateInstance(type);
						}
						fi.SetValue(o, this.DeserializeText(reader, fi.FieldType));
					}
					else {
						PropertyInfo pi;
						if(	null != (pi = type.GetProperty(reader.LocalName, flags)) )
						{
							if(pi != null && pi.CanWrite) {
								if(null == o) {
									o = Activator.CreateInstance(type, true);
								}
								pi.SetValue(o, this.DeserializeText(reader, pi.PropertyType), null);
							}
						}
					}
				}
			}
			reader.MoveToElement();

			// An empty element returns the existing object. Otherwise its value is converted from
			// an empty string.
			if(reader.IsEmptyElement) {
				// return given object or create by type
				if(o != null)
					return o;
				return this.DeserializeText(reader, type);
			}
			while(reader.Read()) {
				switch(reader.NodeType) {
					case XmlNodeType.Element:
						/* again, fields first: */
						FieldInfo fi;
						if(null != (fi = type.GetField(reader.LocalName))) {
							if(null == o) {
								o = Activator.CreateInstance(type);
							}
							IMemberTypeEncoder encoder = null;
							object[] attributes = fi.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
							if(attributes.Length == 1 && ((TypeSerializationAttribute)attributes[0]).TypeSerialization == TypeSerialization.Custom) {
								encoder = o as IMemberTypeEncoder;
							}
							/* for compatibility sake we use local name if FullName could not be set. */
								Type t = this.DeserializeType(reader, fi.FieldType, encoder);
							
							/* reading our element-cache-attribute for CollectionEditors: */
							Type elType = null;
							attributes = fi.GetCustomAttributes(typeof(CollectionElementTypeAttribute), true);
							if(attributes.Length > 0) {
								elType = ((CollectionElementTypeAttribute)attributes[0]).CollectionElementType;
							}
							// The current member value is passed in so collections are filled in
							// place. A null result leaves the member unchanged.
							object val = this.Deserialize(reader, fi.GetValue(o), t, elType);
							if(null != val) {
								fi.SetValue(o, val);
							}
						}
						else {
							PropertyInfo pi;
							if(null != (pi = type.GetProperty(reader.LocalName, flags)) && !pi.PropertyType.IsInterface)
							{
								if(null == o) {
									o = Activator.CreateInstance(type, true);
								}

								IMemberTypeEncoder encoder = null;
								object[] attributes = pi.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
								if(attributes.Length > 0 && ((TypeSerializationAttribute)attributes[0]).TypeSerialization == TypeSerialization.Custom) {
									encoder = o as IMemberTypeEncoder;
								}

									Type t = this.DeserializeType(reader, pi.PropertyType, encoder);
								
								/* reading our element-cache-attribute for CollectionEditors: */
								Type elType = null;
								attributes = pi.GetCustomAttributes(typeof(CollectionElementTypeAttribute), true);
								if(attributes.Length > 0) {
									elType = ((CollectionElementTypeAttribute)attributes[0]).CollectionElementType;
								}
								object val = this.Deserialize(reader, pi.GetValue(o, null), t, elType);
                                // AllowFiltering is never assigned from XML, even when it is
                                // present.
                                if (pi.CanWrite && val != null && pi.Name != "AllowFiltering")
                                {
                                    pi.SetValue(o, val, null);
                                }
							}
							else {
								/* there is no property or field that matches the name of the element. ignore! */
								if(!reader.IsEmptyElement) {
									// Unknown elements are skipped by counting depth. Empty
									// elements open and close in one node, so they leave the count
									// unchanged.
									int sub = 1;
									while(reader.Read()) {
										if(!reader.IsEmptyElement) {
											switch(reader.NodeType) {
												case XmlNodeType.Element:
													sub ++;
													break;
												case XmlNodeType.EndElement:
													sub --;
													break;
											}
											if(sub <= 0) {
												break;
											}
										}
									}
								}
							}
						}
						break;
					case XmlNodeType.Text:
						// A text child means the element holds a simple value. DeserializeText
						// then consumes the rest of the element.
						return this.DeserializeText(reader, type);
					case XmlNodeType.EndElement:
						return o;
				}
			}
			return o;
		}

		/// <summary>
		/// Deserializes an object from a xml string
		/// </summary>
		public object Deserialize(string XMLString, Type type)
		{
			object obj = null;
			if(XMLString.Length > 0) {
				MemoryStream ms = new MemoryStream();
				StreamWriter writer = new StreamWriter(ms);
				writer.Write(XMLString);
				writer.Flush();
				ms.Position = 0;
				obj = this.Deserialize(ms, type);
				writer.Close();
				ms.Close();
			}
			return obj;
		}

		/// <summary>
		/// Deserializes the actual xml-text-node using TypeConverters
		/// </summary>
		public object DeserializeText(XmlTextReader reader, Type type)
		{
			object obj = null;
			if(reader.IsEmptyElement ||
				reader.NodeType == XmlNodeType.Text ||
				reader.NodeType == XmlNodeType.Attribute) {
				if(type.Equals(typeof(Image))) {
					obj = Base64StringToImage(reader.Value);
				}
				else {
					try
					{
						TypeConverter converter = TypeDescriptor.GetConverter(type);
						if(null != converter && 
							!converter.GetType().Equals(typeof(TypeConverter)) &&
							!converter.GetType().Equals(typeof(ComponentConverter)) && 
							!converter.GetType().Equals(typeof(ExpandableObjectConverter)) &&
							converter.CanConvertFrom(null, typeof(string))) 
						{
							C1TypeDescriptorContextCreateInstance c1cci = null;
							// Only GridLines is converted with a context whose GetService creates
							// the requested service object.
							if (DoNotSerializeCodeClass(type))
							{
								c1cci = new C1TypeDescriptorContextCreateInstance();
							}
							obj = converter.ConvertFromString(c1cci, CultureInfo.InvariantCulture, reader.IsEmptyElement ? string.Empty : reader.Value);
						}
					}
					catch(Exception) {
						throw;
					}
				}
	
				if(reader.NodeType == XmlNodeType.Text) {
					while(reader.Read() && reader.NodeType != XmlNodeType.EndElement);
				}
			}
			return obj;
		}

		/* deserializes the actual type of an overwritten type, if exists: */
		private Type DeserializeType(XmlTextReader reader, Type orgType, IMemberTypeEncoder encoder)
		{
			System.Type t = null;
			if(reader.NodeType == XmlNodeType.Element) {
				reader.MoveToFirstAttribute();
				// The type attribute is recognised only when it is the element's first attribute.
				if(reader.LocalName == "type") {
					if(encoder != null) {
						t = encoder.StringToType(reader.Value);
					}
					if(t == null) {
						t = Type.GetType(reader.Value);
						// A named type is ignored, and the declared type is used, when the declared
						// type is object or cannot take the named type.
						if(t != null && orgType != null && (orgType == typeof(object) || !orgType.IsAssignableFrom(t))) {
							t = null;
						}
					}
				}
				reader.MoveToElement();
				if(t == null && encoder != null) {
					/* fallback-hack, use node-name: */
					t = encoder.StringToType(reader.Name);
				}
			}
			return t != null ? t : orgType;
		}

		private void DeserializeObject(XmlTextReader reader, Type elType, IList list)
		{
			// An empty collection element leaves the list unchanged.
			if(reader.IsEmptyElement) {
				return;
			}
			if(reader.NodeType != XmlNodeType.Element) {
				return;
			}
			reader.MoveToElement();
			/* we may handle serialized values properly if we implement an IMemberTypeEncoder interface. */
			IMemberTypeEncoder encoder = list as IMemberTypeEncoder;
			
			/* note: we are taking for granted, that the item name is correct, and not 'interesting' at all! */
			while(reader.Read()) {
				switch(reader.NodeType) {
					case XmlNodeType.Element:
						Type t = this.DeserializeType(reader, elType, encoder);
						// Every child element becomes one list item. Its name matters only through
						// the encoder fallback.
						list.Add(Deserialize(reader, null, t, null));
						break;
					case XmlNodeType.EndElement:
						return;
				}
			}
		}

		internal static string GetAssemblyQualifiedName(Type type)
		{
			// The name omits version, culture and public key token, so Type.GetType resolves it by
			// simple assembly name.
			return type.FullName + "," + type.Assembly.GetName().Name;
		}

		#endregion

        #region Nested Type: C1TypeDescriptorContextCreateInstance

        /// <summary>
        /// The C1TypeDescriptorContextCreateInstance can be used whenever given as the ITypeDescriptorContext in a TypConverter.
        /// I.e. in the ITypeDescriptorContext::GetService we are able to create an instance of the requested service object. That
        /// is something we want to do when deserializing certain types.
        /// </summary>
        public class C1TypeDescriptorContextCreateInstance : ITypeDescriptorContext
        {
            private Assembly _ExecutingAssembly;
            public C1TypeDescriptorContextCreateInstance()
            {
                this._ExecutingAssembly = Assembly.GetExecutingAssembly();
            }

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

            public object GetService(Type serviceType)
            {
                BindingFlags myBindingFlags =
                        BindingFlags.Instance |
                        BindingFlags.Public |
                        BindingFlags.NonPublic |
                        BindingFlags.CreateInstance;
                // The service type is created by its full name from this assembly, ignoring case
                // and allowing non-public constructors. It yields null when the type is not
                // defined here.
                System.Object obj = _ExecutingAssembly.CreateInstance(serviceType.ToString(), true, myBindingFlags, null, null, null, null);
                return obj;
            }
        }

        #endregion
	}

	#endregion
}
