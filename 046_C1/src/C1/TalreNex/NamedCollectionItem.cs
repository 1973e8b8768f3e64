/*
 * Base type for items whose names must be unique within their owning NamedCollection. Every
 * rename, whether through Name or the XML attribute, goes through SetName, which updates the
 * owner's name dictionary. Native serialization writes the name under id 1. On reading, the owner
 * is taken from the reader context before any property is read, so a restored name is registered
 * with that owner. CreateCopy builds a detached copy through the type's parameterless constructor
 * and AssignFrom.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Reflection;
using System.Runtime;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using C1.TalreNex;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	internal abstract class NamedCollectionItem : IOwnedCollectionItem, ICloneable, IC1NativeSerializable
	{
		[MemberMarker]
		private NamedCollection _owner;

		private string _name;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int NameTag = 1;

		private const int c_pidName = 1;

		[XmlAttribute("Name")]
		private string _serializeName
		{
			get
			{
				return _name;
			}
			set
			{
				SetName(value);
			}
		}

		/// <summary>
		/// Always true, so the name is always written to XML.
		/// </summary>
		private bool ShouldSerializeName()
		{
			return true;
		}

		[Browsable(false)]
		public NamedCollection Collection
		{
			get
			{
				return _owner;
			}
		}

		public string Name
		{
			get
			{
				// A null name reads as the empty string.
				if (_name != null)
				{
					return _name;
				}
				return string.Empty;
			}
			set
			{
				SetName(value);
			}
		}

		object IOwnedCollectionItem.Owner
		{
			get
			{
				return _owner;
			}
			set
			{
				_owner = (NamedCollection)value;
			}
		}

		public abstract void AssignFrom(NamedCollectionItem source);

		internal virtual void NS_Serialize(NativeWriter writer)
		{
			writer.WriteStringFieldIfNotEmpty(1, _name);
		}

		internal virtual void NS_Deserialize(NativeReader reader)
		{
			// The owner must be set before the loop, so that Name = ... under id 1 registers the
			// name with it.
			_owner = (NamedCollection)((NativeReaderContext)reader).Context.ParentObject;
			while (reader.ReadFlag())
			{
				NS_DeserializeProp(reader);
			}
		}

		internal virtual void NS_DeserializeProp(NativeReader reader)
		{
			if (reader.Position == 1)
			{
				Name = reader.ReadString();
			}
		}

		protected void SetNameDirect(string name)
		{
			// Skips the owner's dictionary, so the collection keeps no record of this name.
			_name = name;
		}

		protected virtual void SetName(string name)
		{
			// The old name is removed from the owner's dictionary, so a renamed item is reachable
			// only under its new name.
			if (_name != name)
			{
				// Registering first means a duplicate name throws before the item changes.
				// Example: renaming "A" to "B" registers "B", then drops "A", because Name still
				// returns "A" below. Renaming to null or "" only drops the old name.
				if (name != null && name.Length > 0 && _owner != null)
				{
					_owner.RegisterName(this, name);
				}
				if (_owner != null)
				{
					_owner.UnregisterName(Name);
				}
				_name = name;
			}
		}

		public NamedCollectionItem CreateCopy()
		{
			// Needs a parameterless constructor of any visibility; a type without one throws
			// NotSupportedException.
			ConstructorInfo constructor = GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (constructor == null)
			{
				throw new NotSupportedException();
			}
			NamedCollectionItem namedCollectionItem = (NamedCollectionItem)constructor.Invoke(null);
			namedCollectionItem.AssignFrom(this);
			// The name is set directly, so the copy, which has no owner yet, registers nothing.
			namedCollectionItem._name = _name;
			return namedCollectionItem;
		}

		object ICloneable.Clone()
		{
			return CreateCopy();
		}

		void IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			NS_Serialize(writer);
		}

		void IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			NS_Deserialize(reader);
		}
	}
}
