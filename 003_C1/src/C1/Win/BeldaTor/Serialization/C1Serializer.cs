using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using C1.Win.Interop;

namespace C1.Win.BeldaTor.Serialization
{
	/// <summary>
	/// Version of the stored format, written on the root element of a serialized object.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class C1FormatVersion
	{
		private readonly Version _version;

		public C1FormatVersion(string version)
		{
			_version = new Version(version);
		}

		public override string ToString()
		{
			return _version.ToString();
		}
	}

	/// <summary>
	/// Writes the properties of <see cref="IC1Serializable"/> objects as named values and nested objects.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class C1WriterBase
	{
		public abstract void WriteString(string name, string value);
		protected abstract void WriteStartObject(string name, string typeName);
		protected abstract void WriteEndObject();
		protected abstract string GetTypeName(Type type);

		/// <summary>The serializer that writes through this writer.</summary>
		public C1Serializer Serializer { get; protected set; }

		/// <summary>Writes the bytes as base64 text.</summary>
		public void WriteBytes(string name, byte[] data)
		{
			WriteString(name, Convert.ToBase64String(data));
		}

		public void WriteIfNotNullOrEmpty(string name, string value)
		{
			if (!string.IsNullOrEmpty(value))
				WriteString(name, value);
		}

		public void WriteInt(string name, int value)
		{
			WriteString(name, value.ToString(CultureInfo.InvariantCulture));
		}

		public void WriteEnum(string name, Enum value)
		{
			WriteString(name, value.ToString());
		}

		/// <summary>Writes the value unless it equals the default.</summary>
		public void WriteInt(string name, int value, int defaultValue)
		{
			if (value != defaultValue)
				WriteInt(name, value);
		}

		/// <summary>Writes the value unless it equals the default.</summary>
		public void WriteEnum(string name, Enum value, Enum defaultValue)
		{
			if (!value.Equals(defaultValue))
				WriteEnum(name, value);
		}

		/// <summary>Writes the value unless it equals the default.</summary>
		public void WriteBool(string name, bool value, bool defaultValue)
		{
			if (value != defaultValue)
				WriteString(name, value ? "true" : "false");
		}

		/// <summary>
		/// Writes an object (its type named unless the mode is None); a value that is not
		/// <see cref="IC1Serializable"/> (a number, string, date...) is written as its invariant text.
		/// </summary>
		public void WriteObject(string name, object value, bool writeNull, C1TypeNameEncodingMode typeNameEncodingMode, bool unused)
		{
			if (value == null || value is IC1Serializable)
			{
				WriteObject(name, value, writeNull, typeNameEncodingMode != C1TypeNameEncodingMode.None);
				return;
			}
			WriteStartObject(name, GetTypeName(value.GetType()));
			WriteString(ValueKey, Convert.ToString(value, CultureInfo.InvariantCulture));
			WriteEndObject();
		}

		/// <summary>
		/// Writes the items of a list, each as an object that names its type.
		/// </summary>
		public void WriteCollection(string name, IList list, bool writeNull, bool writeTypeName, bool writeNullItems, bool unused)
		{
			if (list == null)
			{
				if (writeNull)
					WriteObject(name, null, true, false);
				return;
			}
			WriteStartObject(name, writeTypeName ? GetTypeName(list.GetType()) : null);
			foreach (object item in list)
				if (item != null || writeNullItems)
					WriteObject(ItemKey, item, true, C1TypeNameEncodingMode.FullName, false);
			WriteEndObject();
		}

		/// <summary>
		/// Writes the items of a list; the modes tell whether the list and its items name their types.
		/// </summary>
		public void WriteCollection(string name, IList list, bool writeNull, C1TypeNameEncodingMode listTypeNameMode, bool writeNullItems, C1TypeNameEncodingMode itemTypeNameMode, bool unused)
		{
			if (list == null)
			{
				if (writeNull)
					WriteObject(name, null, true, false);
				return;
			}
			WriteStartObject(name, listTypeNameMode != C1TypeNameEncodingMode.None ? GetTypeName(list.GetType()) : null);
			foreach (object item in list)
				if (item != null || writeNullItems)
					WriteObject(ItemKey, item, true, itemTypeNameMode, false);
			WriteEndObject();
		}

		public void WriteObject(string name, object value, bool writeNull, bool writeTypeName, bool unused)
		{
			WriteObject(name, value, writeNull, writeTypeName ? C1TypeNameEncodingMode.FullName : C1TypeNameEncodingMode.None, unused);
		}

		/// <summary>Writes the culture's name unless it is the default.</summary>
		public void WriteCultureInfo(string name, CultureInfo value, CultureInfo defaultValue)
		{
			if (value != null && !value.Equals(defaultValue))
				WriteString(name, value.Name);
		}

		/// <summary>Writes the value when it is set.</summary>
		public void WriteNullableBool(string name, bool? value)
		{
			if (value.HasValue)
				WriteString(name, value.Value ? "true" : "false");
		}

		internal const string ValueKey = "V";
		internal const string ItemKey = "Item";

		public void WriteRect(string name, Rect value)
		{
			WriteString(name, string.Join(",", Array.ConvertAll(new[] { value.Left, value.Top, value.Width, value.Height }, C1Serializer.DoubleToString)));
		}

		/// <summary>
		/// Writes a nested object through its own <see cref="IC1Serializable.Serialize"/>.
		/// </summary>
		/// <param name="writeNull">Whether a null value is written as an empty element (otherwise nothing is written).</param>
		/// <param name="writeTypeName">Whether the element names the object's type, so that reading creates it.</param>
		public void WriteObject(string name, object value, bool writeNull, bool writeTypeName)
		{
			if (value == null)
			{
				if (writeNull)
				{
					WriteStartObject(name, null);
					WriteEndObject();
				}
				return;
			}
			WriteStartObject(name, writeTypeName ? GetTypeName(value.GetType()) : null);
			((IC1Serializable)value).Serialize(this);
			WriteEndObject();
		}
	}

	/// <summary>
	/// Reads what a <see cref="C1WriterBase"/> wrote; the reader stands on one value or object at a time.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class C1ReaderBase
	{
		public abstract string ReadString();
		/// <summary>Type name stored on the current object, or null.</summary>
		protected abstract string GetTypeName();
		protected abstract Type ResolveType(string typeName);
		/// <summary>Steps through the properties of the current object, standing on each in turn; yields its name.</summary>
		protected internal abstract IEnumerable<string> ReadProps();

		public int ReadInt()
		{
			return int.Parse(ReadString(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public bool ReadBool()
		{
			return bool.Parse(ReadString());
		}

		/// <summary>
		/// Reads the items that <see cref="C1WriterBase.WriteCollection"/> wrote into the list.
		/// </summary>
		public void ReadCollection(IList list, ReadUnknownObjectDelegate readUnknownObject = null)
		{
			ReadCollection(list, null, readUnknownObject);
		}

		/// <summary>
		/// Reads the items into the list; an item that does not name its type is read into a new
		/// <paramref name="itemType"/> (when given).
		/// </summary>
		public void ReadCollection(IList list, Type itemType, ReadUnknownObjectDelegate readUnknownObject)
		{
			foreach (string name in ReadProps())
				list.Add(ReadObject(itemType != null && GetTypeName() == null ? Activator.CreateInstance(itemType, true) : null, readUnknownObject));
		}

		public CultureInfo ReadCultureInfo()
		{
			return CultureInfo.GetCultureInfo(ReadString());
		}

		public bool? ReadNullableBool()
		{
			return bool.Parse(ReadString());
		}

		public T ReadEnum<T>() where T : struct
		{
			return (T)Enum.Parse(typeof(T), ReadString());
		}

		public Rect ReadRect()
		{
			double[] v = Array.ConvertAll(ReadString().Split(','), C1Serializer.ParseDouble);
			return new Rect(v[0], v[1], v[2], v[3]);
		}

		/// <summary>
		/// Reads a nested object: creates it when its type is stored, else fills <paramref name="obj"/>.
		/// </summary>
		public object ReadObject(object obj, ReadUnknownObjectDelegate readUnknownObject = null)
		{
			string typeName = GetTypeName();
			if (typeName != null)
			{
				Type type = ResolveType(typeName);
				if (type == null)
					return readUnknownObject != null ? readUnknownObject(this, typeName) : null;
				if (!typeof(IC1Serializable).IsAssignableFrom(type))
				{
					string text = null;
					foreach (string name in ReadProps())
						if (name == C1WriterBase.ValueKey)
							text = ReadString();
					return text == null ? null : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
				}
				obj = Activator.CreateInstance(type, true);
			}
			if (obj != null)
				((IC1Serializable)obj).Deserialize(this);
			return obj;
		}
	}

	/// <summary>
	/// A table of named properties of <typeparamref name="T"/>, each with its write and read action.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class C1PropsTable<T> : IC1PropsTable where T : class
	{
		private readonly List<string> _names = new List<string>();
		private readonly Dictionary<string, KeyValuePair<Action<C1WriterBase, T>, Action<C1ReaderBase, T>>> _props =
			new Dictionary<string, KeyValuePair<Action<C1WriterBase, T>, Action<C1ReaderBase, T>>>();

		protected void RegisterProp(string name, Action<C1WriterBase, T> write, Action<C1ReaderBase, T> read)
		{
			if (!_props.ContainsKey(name))
				_names.Add(name);
			_props[name] = new KeyValuePair<Action<C1WriterBase, T>, Action<C1ReaderBase, T>>(write, read);
		}

		public void Serialize(C1WriterBase writer, IC1Serializable obj)
		{
			foreach (string name in _names)
				_props[name].Key(writer, (T)obj);
		}

		public void Deserialize(C1ReaderBase reader, IC1Serializable obj)
		{
			foreach (string name in reader.ReadProps())
			{
				KeyValuePair<Action<C1WriterBase, T>, Action<C1ReaderBase, T>> prop;
				if (_props.TryGetValue(name, out prop))
					prop.Value(reader, (T)obj);
				else
					obj.ReadProp(reader);
			}
		}
	}

	/// <summary>
	/// Short names that stand for types in the stored data.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class TypeAliases
	{
		private readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
		private readonly Dictionary<Type, string> _aliases = new Dictionary<Type, string>();

		/// <param name="version">Format version that brought in the alias.</param>
		public void RegisterTypeAlias(Type type, string alias, int version)
		{
			_types[alias] = type;
			_aliases[type] = alias;
		}

		internal string GetAlias(Type type)
		{
			string alias;
			return _aliases.TryGetValue(type, out alias) ? alias : null;
		}

		internal Type GetType(string alias)
		{
			Type type;
			return _types.TryGetValue(alias, out type) ? type : null;
		}
	}

	/// <summary>
	/// Serializes an <see cref="IC1Serializable"/> object tree to XML and back.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class C1Serializer
	{
		private const string RootElement = "C1";
		private const string TypeAttribute = "T";
		private C1TypeNameEncodingMode _typeNameEncodingMode;

		public TypeAliases Aliases { get; set; }

		/// <summary>The object that the last <see cref="Deserialize"/> read.</summary>
		public object RootObject { get; private set; }

		public void Serialize(XmlWriter xw, object obj, string name, C1TypeNameEncodingMode typeNameEncodingMode)
		{
			_typeNameEncodingMode = typeNameEncodingMode;
			xw.WriteStartElement(RootElement);
			new XmlWriterWrapper(xw, this).WriteObject(name, obj, true, true);
			xw.WriteEndElement();
		}

		public void Deserialize(XmlNodeWrapperBase node, ReadUnknownObjectDelegate readUnknownObject)
		{
			RootObject = new XmlReaderWrapper(node, this).ReadObject(null, readUnknownObject);
		}

		private string GetTypeName(Type type)
		{
			string alias = Aliases != null ? Aliases.GetAlias(type) : null;
			if (alias != null)
				return alias;
			if (_typeNameEncodingMode == C1TypeNameEncodingMode.AssemblyName)
				return type.FullName + ", " + type.Assembly.GetName().Name;
			return type.FullName;
		}

		private Type ResolveType(string typeName)
		{
			Type type = Aliases != null ? Aliases.GetType(typeName) : null;
			if (type != null)
				return type;
			type = Type.GetType(typeName, false);
			if (type == null)
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
					if ((type = asm.GetType(typeName, false)) != null)
						break;
			return type;
		}

		internal static string DoubleToString(double value)
		{
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		internal static double ParseDouble(string s)
		{
			return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// One value when all radii are equal, "x,y" when the horizontal and the vertical radii are each equal,
		/// else the eight radii in the order of the <see cref="CornerRadius"/> constructor.
		/// </summary>
		internal static string CornerRadiusToString(CornerRadius cr)
		{
			if (cr.All.HasValue)
				return DoubleToString(cr.All.Value);
			if (cr.AllX.HasValue && cr.AllY.HasValue)
				return DoubleToString(cr.AllX.Value) + "," + DoubleToString(cr.AllY.Value);
			return string.Join(",", Array.ConvertAll(new[] { cr.TopLeftX, cr.TopLeftY, cr.TopRightX, cr.TopRightY,
				cr.BottomLeftX, cr.BottomLeftY, cr.BottomRightX, cr.BottomRightY }, DoubleToString));
		}

		internal static CornerRadius ParseCornerRadius(string s)
		{
			double[] v = Array.ConvertAll(s.Split(','), p => ParseDouble(p.Trim()));
			switch (v.Length)
			{
				case 1: return new CornerRadius(v[0]);
				case 2: return new CornerRadius(v[0], v[1]);
				case 8: return new CornerRadius(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
				default: throw new FormatException(s);
			}
		}

		private class XmlWriterWrapper : C1WriterBase
		{
			private readonly XmlWriter _xw;
			private readonly C1Serializer _owner;

			public XmlWriterWrapper(XmlWriter xw, C1Serializer owner)
			{
				_xw = xw;
				_owner = owner;
				Serializer = owner;
			}

			public override void WriteString(string name, string value)
			{
				_xw.WriteElementString(name, value);
			}

			protected override void WriteStartObject(string name, string typeName)
			{
				_xw.WriteStartElement(name);
				if (typeName != null)
					_xw.WriteAttributeString(TypeAttribute, typeName);
			}

			protected override void WriteEndObject()
			{
				_xw.WriteEndElement();
			}

			protected override string GetTypeName(Type type)
			{
				return _owner.GetTypeName(type);
			}
		}

		private class XmlReaderWrapper : C1ReaderBase
		{
			private readonly Stack<XmlNodeWrapperBase> _nodes = new Stack<XmlNodeWrapperBase>();
			private readonly C1Serializer _owner;

			public XmlReaderWrapper(XmlNodeWrapperBase node, C1Serializer owner)
			{
				_nodes.Push(node);
				_owner = owner;
			}

			public override string ReadString()
			{
				return _nodes.Peek().GetInnerText();
			}

			protected override string GetTypeName()
			{
				return _nodes.Peek().GetAttr(TypeAttribute);
			}

			protected override Type ResolveType(string typeName)
			{
				return _owner.ResolveType(typeName);
			}

			protected internal override IEnumerable<string> ReadProps()
			{
				foreach (XmlNodeWrapperBase child in _nodes.Peek().GetChildren())
				{
					_nodes.Push(child);
					try
					{
						yield return child.Name;
					}
					finally
					{
						_nodes.Pop();
					}
				}
			}
		}
	}

	/// <summary>
	/// An element of stored XML, as the readers see it.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class XmlNodeWrapperBase
	{
		public abstract string Name { get; }
		public abstract IList<XmlNodeWrapperBase> GetChildren();
		public abstract string GetInnerText();
		/// <summary>Value of the named attribute, or null.</summary>
		public abstract string GetAttr(string name);

		/// <summary>First child element, or null.</summary>
		public XmlNodeWrapperBase GetFirstChild()
		{
			IList<XmlNodeWrapperBase> children = GetChildren();
			return children.Count > 0 ? children[0] : null;
		}

		/// <summary>The descendant elements on a path of element names separated by '/' ("Fields/Field").</summary>
		public IList<XmlNodeWrapperBase> SelectNodes(string path)
		{
			var nodes = new List<XmlNodeWrapperBase> { this };
			foreach (string step in path.Split('/'))
			{
				var next = new List<XmlNodeWrapperBase>();
				foreach (XmlNodeWrapperBase node in nodes)
					foreach (XmlNodeWrapperBase child in node.GetChildren())
						if (child.Name == step)
							next.Add(child);
				nodes = next;
			}
			return nodes;
		}

		/// <summary>The first element on the path (see <see cref="SelectNodes"/>), or null.</summary>
		public XmlNodeWrapperBase SelectSingleNode(string path)
		{
			IList<XmlNodeWrapperBase> nodes = SelectNodes(path);
			return nodes.Count > 0 ? nodes[0] : null;
		}
	}

	/// <summary>
	/// An element of an <see cref="XmlDocument"/>.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class XmlNodeWrapper : XmlNodeWrapperBase
	{
		public XmlNodeWrapper(XmlNode node)
		{
			Node = node;
		}

		public XmlNode Node { get; private set; }

		public override string Name
		{
			get { return Node.Name; }
		}

		public override IList<XmlNodeWrapperBase> GetChildren()
		{
			var list = new List<XmlNodeWrapperBase>();
			foreach (XmlNode child in Node.ChildNodes)
				if (child.NodeType == XmlNodeType.Element)
					list.Add(new XmlNodeWrapper(child));
			return list;
		}

		public override string GetInnerText()
		{
			return Node.InnerText;
		}

		public override string GetAttr(string name)
		{
			XmlAttribute a = Node.Attributes != null ? Node.Attributes[name] : null;
			return a == null ? null : a.Value;
		}
	}

	/// <summary>
	/// An XML document whose elements are read through <see cref="XmlNodeWrapperBase"/>.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class XDocumentWrapper
	{
		private readonly XDocument _doc;

		public XDocumentWrapper(XDocument doc)
		{
			_doc = doc;
		}

		/// <summary>Loads the document from its bytes given as a base64 string.</summary>
		public static XDocumentWrapper FromBase64(string s)
		{
			using (var ms = new MemoryStream(Convert.FromBase64String(s)))
				return new XDocumentWrapper(XDocument.Load(ms));
		}

		public XmlNodeWrapperBase Root
		{
			get { return _doc.Root == null ? null : new XElementWrapper(_doc.Root); }
		}

		private class XElementWrapper : XmlNodeWrapperBase
		{
			private readonly XElement _element;

			public XElementWrapper(XElement element)
			{
				_element = element;
			}

			public override string Name
			{
				get { return _element.Name.LocalName; }
			}

			public override IList<XmlNodeWrapperBase> GetChildren()
			{
				var list = new List<XmlNodeWrapperBase>();
				foreach (XElement e in _element.Elements())
					list.Add(new XElementWrapper(e));
				return list;
			}

			public override string GetInnerText()
			{
				return _element.Value;
			}

			public override string GetAttr(string name)
			{
				XAttribute a = _element.Attribute(name);
				return a == null ? null : a.Value;
			}
		}
	}
}
