/// <summary>
/// Writes an object graph as XML by reflection. WriteContent leads through SerializeToStream and
/// SerializeRoot into WriteObject, which recursively writes each value as a null marker, "ReF_"
/// reference text, a type name, converter text, a collection of item elements, or an element whose
/// members WriteMembers takes from cached TypeMetadata. TypeInfoCache builds that metadata once per
/// type from fields, properties, custom attributes and ShouldSerialize methods. The reference-id
/// table is rebuilt by each SerializeRoot call and dropped afterwards. While SharedFlagTwo is set,
/// a stack of context messages follows the recursion so a failure can be wrapped in
/// SerializeException with that trail.
/// </summary>
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
internal class ObjectXmlSerializer : DocumentWriterBase, IDesignTimeContext, System.ComponentModel.ITypeDescriptorContext, System.IServiceProvider
{
    public const global::System.Xml.WhitespaceHandling DefaultWhitespaceHandling = global::System.Xml.WhitespaceHandling.Significant;
    internal const int BufferLimit = 0x100000;
    /// <summary>
    /// Stands in for a null value, either as attribute text or as the only content of an element.
    /// WriteObject writes the same literal directly and IsNullMarker compares against it, so all
    /// three must stay identical.
    /// </summary>
    private const string NullMarker = "{6A9BA82D-5458-41AD-B81C-15F7E6965F63}";
    private const string RootPartName = "root.xml";
    private const string RootElementName = "root";
    private const string RelationshipsPartName = "_rels/.rels";
    private const string XmlDeclaration = "version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"";
    /// <summary>
    /// Message templates for the context stack. DescribeObject chooses one of the three "Current
    /// object" forms. The other templates are filled by the matching Push*Context helper with a
    /// name, index or node, plus the DescribeObject text where they have a placeholder for it.
    /// </summary>
    private static string CurrentObjectUnavailableMessage = "Current object: Not available";
    private static string CurrentObjectTypeFormat = "Current object: Type: [{0}]";
    private static string CurrentObjectFormat = "Current object: ToString(): [{0}] Type: [{1}]";
    private static string DeserializingNodeFormat = "Deserializing object xml node: [{0}] ({1}).";
    private static string ProcessingAttributeFormat = "Processing attribute [{0}] ({1}).";
    private static string DeserializingArrayItemFormat = "Deserializing array item index [{0}] ({1}).";
    private static string DeserializingCollectionItemFormat = "Deserializing collection item with index [{0}], current xml node [{1}] ({2}).";
    private static string DeserializingPropertyFormat = "Deserializing property [{0}], current xml node [{1}] ({2}).";
    private static string SerializingNullMessage = "Serializing NULL.";
    private static string SerializingObjectFormat = "Serializing object, ToString(): [{0}], type: [{1}].";
    private static string SerializingCollectionItemFormat = "Serializing collection item, index: [{0}].";
    private static string SerializingAttributeFormat = "Serializing attribute: [{0}].";
    private static string SerializingElementFormat = "Serializing element: [{0}].";

    /// <summary>
    /// One static instance shared by every serializer. CreateTypeConverter returns it for
    /// System.Drawing.Color before any TypeDescriptor lookup, so colors always convert through
    /// ConversionHelpers.
    /// </summary>
    internal static ObjectXmlSerializer.ColorTypeConverter SharedColorConverter = new ObjectXmlSerializer.ColorTypeConverter();
    private System.Xml.Formatting formatting;
    private ObjectXmlSerializer.TypeInfoCache typeInfoCache;
    /// <summary>
    /// Counter behind GetReferenceId. SerializeRoot sets it to 1 for the root object, and each
    /// object seen for the first time afterwards takes the next value, so within one document
    /// non-root objects are numbered from 2 upward without repeats.
    /// </summary>
    private long lastReferenceId;
    private global::System.Collections.Generic.List<ObjectXmlSerializer.PendingReference> pendingReferences;
    /// <summary>
    /// Maps each object that has been given an id to that id. It uses the default equality
    /// comparer, so two objects that are equal by Equals share one id. It exists only during
    /// SerializeRoot and is set to null in its finally block.
    /// </summary>
    private global::System.Collections.Generic.Dictionary<object, long> referenceIds;
    /// <summary>
    /// Defaults for a plain constructor are four-space indentation and IncludeDefaults on;
    /// CreateDefault changes the indentation to two. In this code, IncludeDefaults only decides
    /// whether the root element receives a ref attribute.
    /// </summary>
    private int indentation = 4;
    private bool includeDefaults = true;
    /// <summary>
    /// Breadcrumb trail of what is being written, handed to SerializeException when serialization
    /// fails. Entries are added and removed only while SharedFlagTwo is set. Every push in
    /// WriteObject, WriteMembers and the collection item loop is paired with a pop before that code
    /// moves on or returns.
    /// </summary>
    private global::System.Collections.Generic.List<string> contextStack = new global::System.Collections.Generic.List<string>();
    public ObjectXmlSerializer()
    {
        // The cache keeps a reference back to this serializer so that each TypeMetadata it builds
        // can call TryGetTypeAlias for its type.
        typeInfoCache = new ObjectXmlSerializer.TypeInfoCache(this);
    }

    /// <summary>
    /// Describes the reader's current line, column and node name for error text, for example
    /// "LineNumber: [3], LinePosition: [9], LocalName: [Item]".
    /// </summary>
    private static string FormatReaderPosition(System.Xml.XmlTextReader reader)
    {
        return System.String.Format("LineNumber: [{0}], LinePosition: [{1}], LocalName: [{2}]", reader.LineNumber, reader.LinePosition, reader.Name);
    }

    /// <summary>
    /// Declares the namespaces on the currently open start tag, so it must run before any content
    /// is written there. The first six characters of each qualified name are dropped and the
    /// remainder becomes the prefix under "xmlns". A name shorter than six characters makes
    /// String.Remove throw ArgumentOutOfRangeException. A null argument writes nothing.
    /// </summary>
    private static void WriteNamespaces(System.Xml.XmlTextWriter writer, System.Xml.Serialization.XmlSerializerNamespaces namespaces)
    {
        if (namespaces != null)
        {
            System.Xml.XmlQualifiedName[] names = namespaces.ToArray();
            for (int index = 0; index < names.Length; index++)
            {
                writer.WriteAttributeString("xmlns", names[index].Name.Remove(0, 6), null, names[index].Namespace);
            }
        }
    }

    /// <summary>
    /// Adds a FormatVersion attribute only when the value implements IFormatVersioned and returns a
    /// non-null VersionPair. WriteObject calls this only for the root element, right after its
    /// start tag opens.
    /// </summary>
    private static void WriteFormatVersion(System.Xml.XmlTextWriter writer, object value)
    {
        IFormatVersioned versioned = value as IFormatVersioned;
        if (versioned == null)
        {
            return;
        }
        VersionPair version = versioned.GetVersionNumberValue();
        if (version == null)
        {
            return;
        }
        writer.WriteAttributeString("FormatVersion", version.ToString());
    }

    /// <summary>
    /// Builds the reference text from an id. For example, id 7 becomes "ReF_7". TryParseReference
    /// is its inverse.
    /// </summary>
    private static string FormatReference(long id)
    {
        return System.String.Format("ReF_{0}", id);
    }

    /// <summary>
    /// "ReF_7" sets id to 7 and returns true. Text without the prefix returns false and leaves id
    /// unchanged. Text with the prefix but a non-numeric remainder makes long.Parse throw.
    /// </summary>
    private static bool TryParseReference(string text, ref long id)
    {
        if (text.StartsWith("ReF_"))
        {
            id = long.Parse(text.Substring(4));
            return true;
        }
        return false;
    }

    private static bool IsNullMarker(string text)
    {
        return text == "{6A9BA82D-5458-41AD-B81C-15F7E6965F63}";
    }

    /// <summary>
    /// PushContext and PopContext both test SharedFlagTwo. When the flag is off, the stack stays
    /// empty and no message strings are formatted. PopContext removes the newest entry, so the
    /// calls must nest the same way as the recursion they describe.
    /// </summary>
    private void PushContext(string text)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.contextStack.Add(text);
        }
    }

    private void PopContext()
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.contextStack.RemoveAt(this.contextStack.Count - 1);
        }
    }

    /// <summary>
    /// The value's ToString is called only while context tracking is on, so its cost and any side
    /// effects occur only then. A null value gets a fixed message instead.
    /// </summary>
    private void PushObjectContext(object value)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            if (value == null)
            {
                this.PushContext(ObjectXmlSerializer.SerializingNullMessage);
                return;
            }
            this.PushContext(System.String.Format(ObjectXmlSerializer.SerializingObjectFormat, value.ToString(), value.GetType().FullName));
        }
    }

    private void PushItemContext(int index)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.PushContext(System.String.Format(ObjectXmlSerializer.SerializingCollectionItemFormat, index));
        }
    }

    private void PushAttributeContext(ObjectXmlSerializer.SerializedMember member)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.PushContext(System.String.Format(ObjectXmlSerializer.SerializingAttributeFormat, member.Name));
        }
    }

    private void PushElementContext(ObjectXmlSerializer.SerializedMember member)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.PushContext(System.String.Format(ObjectXmlSerializer.SerializingElementFormat, member.Name));
        }
    }

    /// <summary>
    /// Builds the object part of a deserialization message. With neither a value nor a type, it
    /// returns the "Not available" text. With only a type, it shows the type name. Otherwise it
    /// shows ToString and the type, taking the type from the value when none is given. Example:
    /// value 5 with no type gives "Current object: ToString(): [5] Type: [System.Int32]".
    /// </summary>
    private string DescribeObject(object value, System.Type type)
    {
        if (value == null && type == null)
        {
            return ObjectXmlSerializer.CurrentObjectUnavailableMessage;
        }
        if (value == null)
        {
            return System.String.Format(ObjectXmlSerializer.CurrentObjectTypeFormat, type.FullName);
        }
        if (type == null)
        {
            type = value.GetType();
        }
        return System.String.Format(ObjectXmlSerializer.CurrentObjectFormat, value.ToString(), type.FullName);
    }

    /// <summary>
    /// Each deserialization helper below fills its template with the node name, index, attribute or
    /// property and current node, followed by the DescribeObject text for the value and type.
    /// </summary>
    private void PushNodeContext(object value, System.Type type, string nodeName)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.PushContext(System.String.Format(ObjectXmlSerializer.DeserializingNodeFormat, nodeName, this.DescribeObject(value, type)));
        }
    }

    private void PushCollectionItemContext(object value, System.Type type, string nodeName, int index, string currentNode)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.PushContext(System.String.Format(ObjectXmlSerializer.DeserializingCollectionItemFormat, index, currentNode, this.DescribeObject(value, type)));
        }
    }

    private void PushArrayItemContext(object value, System.Type type, string nodeName, int index)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.PushContext(System.String.Format(ObjectXmlSerializer.DeserializingArrayItemFormat, index, this.DescribeObject(value, type)));
        }
    }

    private void PushAttributeProcessingContext(object value, System.Type type, string nodeName, string attributeName)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.PushContext(System.String.Format(ObjectXmlSerializer.ProcessingAttributeFormat, attributeName, this.DescribeObject(value, type)));
        }
    }

    private void PushPropertyContext(object value, System.Type type, string nodeName, ObjectXmlSerializer.SerializedMember member, string currentNode)
    {
        if (C1.TalreNex.C1PrintDocument.SharedFlagTwo)
        {
            this.PushContext(System.String.Format(ObjectXmlSerializer.DeserializingPropertyFormat, member.Name, currentNode, this.DescribeObject(value, type)));
        }
    }

    /// <summary>
    /// Queues an entry holding an id, a value and the member, creating pendingReferences on first
    /// use.
    /// </summary>
    private void AddPendingReference(long id, object value, ObjectXmlSerializer.SerializedMember member)
    {
        if (this.pendingReferences == null)
        {
            this.pendingReferences = new System.Collections.Generic.List<ObjectXmlSerializer.PendingReference>();
        }
        this.pendingReferences.Add(new ObjectXmlSerializer.PendingReference(id, value, member));
    }

    /// <summary>
    /// Queues an entry holding an id and a list, creating pendingReferences on first use.
    /// </summary>
    private void AddPendingListReference(long id, System.Collections.IList list)
    {
        if (this.pendingReferences == null)
        {
            this.pendingReferences = new System.Collections.Generic.List<ObjectXmlSerializer.PendingReference>();
        }
        this.pendingReferences.Add(new ObjectXmlSerializer.PendingReference(id, list));
    }

    /// <summary>
    /// Handler attached to AppDomain.AssemblyResolve for the length of one SerializeRoot call. It
    /// answers a failed load by returning an already loaded assembly whose FullName equals the
    /// requested name exactly. Otherwise it returns null and the load fails as it would without the
    /// handler.
    /// </summary>
    private System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs args)
    {
        foreach (System.Reflection.Assembly assembly in ((System.AppDomain)sender).GetAssemblies())
        {
            if (assembly.FullName == args.Name)
            {
                return assembly;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds the item through the most specific call the list offers: AddRaw for an OwnedCollection,
    /// Append for a FastList, and IList.Add otherwise. The checks run in that order, so a list that
    /// is both kinds uses AddRaw.
    /// </summary>
    private void AddToList(System.Collections.IList list, object item)
    {
        C1.TalreNex.OwnedCollection ownedCollection = list as C1.TalreNex.OwnedCollection;
        if (ownedCollection != null)
        {
            ownedCollection.AddRaw(item);
            return;
        }
        C1.TalreNex.Util.FastList fastList = list as C1.TalreNex.Util.FastList;
        if (fastList != null)
        {
            fastList.Append(item);
            return;
        }
        list.Add(item);
    }

    /// <summary>
    /// Decides whether text needs xml:space="preserve". Null or empty text gives false. A leading
    /// or trailing space, or any character below 32 such as tab, carriage return or line feed,
    /// gives true. Examples: " a" and "a\nb" give true; "a b" gives false.
    /// </summary>
    private bool NeedsSpacePreserve(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        if (text.StartsWith(" ") || text.EndsWith(" "))
        {
            return true;
        }
        string chars = text;
        for (int index = 0; index < chars.Length; index++)
        {
            if ((short)chars[index] < 32)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Must run while the element's start tag is still open, before WriteString, because
    /// XmlTextWriter accepts attributes only at that point.
    /// </summary>
    private void WriteSpacePreserve(System.Xml.XmlTextWriter writer, string text)
    {
        if (!this.NeedsSpacePreserve(text))
        {
            return;
        }
        writer.WriteAttributeString("xml:space", "preserve");
    }

    /// <summary>
    /// Writes one object's members inside its already open element. Attribute members go first
    /// because XML attributes must come before any content. Members whose TryGetValue declines are
    /// skipped, and each member is wrapped in its own context push and pop.
    /// </summary>
    private void WriteMembers(System.Xml.XmlTextWriter writer, object value)
    {
        ObjectXmlSerializer.TypeMetadata metadata = typeInfoCache.GetTypeMetadata(value.GetType());
        IDesignTimeParent textOwner;
        foreach (ObjectXmlSerializer.SerializedMember attributeMember in metadata.Attributes)
        {
            this.PushAttributeContext(attributeMember);
            object attributeValue;
            if (attributeMember.IsEnabledFor(this.DocumentFormat) && attributeMember.TryGetValue(value, out attributeValue))
            {
                this.WriteAttributeMember(writer, attributeMember, attributeValue);
            }
            this.PopContext();
        }
        // A value implementing IDesignTimeParent with non-null Text is written as that text alone.
        // The method returns here, so the Others and Elements members of such a value are not
        // written.
        textOwner = value as IDesignTimeParent;
        if (textOwner != null)
        {
            string text = textOwner.Text;
            if (text != null)
            {
                this.WriteSpacePreserve(writer, text);
                writer.WriteString(text);
                return;
            }
        }
        // Members with a part name or key (the Others list) are written before the plain element
        // members. Both lists become child elements through WriteElementMember.
        foreach (ObjectXmlSerializer.SerializedMember otherMember in metadata.Others)
        {
            this.PushElementContext(otherMember);
            object otherValue;
            if (otherMember.IsEnabledFor(this.DocumentFormat) && otherMember.TryGetValue(value, out otherValue))
            {
                this.WriteElementMember(writer, otherMember, otherValue);
            }
            this.PopContext();
        }
        foreach (ObjectXmlSerializer.SerializedMember elementMember in metadata.Elements)
        {
            this.PushElementContext(elementMember);
            object elementValue;
            if (elementMember.IsEnabledFor(this.DocumentFormat) && elementMember.TryGetValue(value, out elementValue))
            {
                this.WriteElementMember(writer, elementMember, elementValue);
            }
            this.PopContext();
        }
    }

    /// <summary>
    /// Sets the parent link in two ways: through the member marked for it in the type's metadata,
    /// when metadata is given, and through IDesignTimeParent.SetParent when the value implements
    /// that interface.
    /// </summary>
    private void AssignParent(object value, ObjectXmlSerializer.TypeMetadata metadata, object parent)
    {
        if (metadata != null)
        {
            metadata.SetParentValue(value, parent);
        }
        IDesignTimeParent child = value as IDesignTimeParent;
        if (child != null)
        {
            child.SetParent(parent);
        }
    }

    /// <summary>
    /// Returns the existing id for an object already seen; otherwise it assigns the next counter
    /// value. Example: after SerializeRoot gives the root id 1, the first new object gets 2,
    /// another gets 3, and asking again for the first returns 2. When there is no table yet, it
    /// creates one holding this value.
    /// </summary>
    private long GetReferenceId(object value)
    {
        long id;
        if (this.referenceIds == null)
        {
            this.lastReferenceId += 1;
            id = this.lastReferenceId;
            this.referenceIds = new System.Collections.Generic.Dictionary<object, long>();
            this.referenceIds.Add(value, id);
        }
        else if (!this.referenceIds.TryGetValue(value, out id))
        {
            this.lastReferenceId += 1;
            id = this.lastReferenceId;
            this.referenceIds.Add(value, id);
        }
        return id;
    }

    /// <summary>
    /// Produces the name used for the root element, for collection items and for the type
    /// attribute. Only the Default mode yields a name; every other mode returns null. A registered
    /// alias wins. Otherwise the escaped GetTypeName result is used, with false for types from the
    /// same assembly as the class holding SharedFlagTwo and with true for all other types.
    /// </summary>
    private string GetSerializedTypeName(object value, C1.TalreNex.Serialization.C1TypeSerializationEnum typeSerialization)
    {
        System.Type type = value.GetType();
        string typeName = null;
        if (typeSerialization == C1.TalreNex.Serialization.C1TypeSerializationEnum.Default)
        {
            DocumentWriterBase.TypeAlias alias = base.GetAliasInfo(type);
            if (alias == null)
            {
                if (type.Assembly == typeof(C1.TalreNex.C1PrintDocument).Assembly)
                {
                    typeName = ConversionHelpers.EscapeTypeName(DocumentWriterBase.GetTypeName(type, false));
                }
                else
                {
                    typeName = ConversionHelpers.EscapeTypeName(DocumentWriterBase.GetTypeName(type, true));
                }
            }
            else
            {
                typeName = alias.Alias;
            }
        }
        return typeName;
    }

    /// <summary>
    /// Only members marked IsReferenceTarget get a ref attribute. Its number comes from the same
    /// GetReferenceId table as the "ReF_" text written for IsReference members, so a reference and
    /// its target carry matching ids, for example ref="4" and "ReF_4".
    /// </summary>
    private void WriteReferenceId(System.Xml.XmlTextWriter writer, object value, ObjectXmlSerializer.SerializedMember member)
    {
        if (!member.IsReferenceTarget)
        {
            return;
        }
        long id = this.GetReferenceId(value);
        writer.WriteAttributeString("ref", id.ToString());
    }

    /// <summary>
    /// Writes one value under the given name, either as an attribute or as an element, and recurses
    /// into collection items and members. The cases are tried in this order: null, reference
    /// member, Type, converter text, then nested element. omitType suppresses the type attribute,
    /// namespaces are declared only on this element, and isRoot adds FormatVersion. Every exit pops
    /// the context pushed at the start, and values past the Type case are passed to ReportProgress.
    /// </summary>
    private void WriteObject(System.Xml.XmlTextWriter writer, object value, string name, ObjectXmlSerializer.SerializedMember member, bool omitType, System.Xml.Serialization.XmlSerializerNamespaces namespaces, bool isRoot)
    {
        this.PushObjectContext(value);
        // Null is written as the null-marker text, either as an attribute or as the only content
        // of an element, with no type or ref attribute.
        if (value == null)
        {
            if (member.AsAttribute)
            {
                writer.WriteAttributeString(name, member.Namespace, "{6A9BA82D-5458-41AD-B81C-15F7E6965F63}");
            }
            else
            {
                writer.WriteStartElement(name, member.Namespace);
                writer.WriteString("{6A9BA82D-5458-41AD-B81C-15F7E6965F63}");
                writer.WriteEndElement();
            }
            this.PopContext();
            return;
        }
        // A reference member writes only "ReF_" plus the object's id. The object's contents appear
        // only where it is written through a non-reference member.
        if (member != null && member.IsReference)
        {
            string reference = ObjectXmlSerializer.FormatReference(this.GetReferenceId(value));
            if (member.AsAttribute)
            {
                writer.WriteAttributeString(name, member.Namespace, reference);
            }
            else
            {
                writer.WriteStartElement(name, member.Namespace);
                writer.WriteString(reference);
                writer.WriteEndElement();
            }
            this.PopContext();
            return;
        }

        // A System.Type value is written as its escaped GetTypeName text, called with false, never
        // as an element with members.
        if (value is System.Type)
        {
            string typeName = ConversionHelpers.EscapeTypeName(DocumentWriterBase.GetTypeName((System.Type)value, false));
            if (member.AsAttribute)
            {
                writer.WriteAttributeString(name, member.Namespace, typeName);
            }
            else
            {
                writer.WriteStartElement(name, member.Namespace);
                writer.WriteString(typeName);
                writer.WriteEndElement();
            }
            this.PopContext();
            return;
        }
        // Converter path, skipped for members marked IsDirectValue. A converter that can produce
        // strings turns the value into text. It receives this serializer as context and uses the
        // invariant culture, so the output does not depend on the current culture.
        if (member == null || !member.IsDirectValue)
        {
            System.ComponentModel.TypeConverter converter = this.GetConverter(value.GetType(), member);
            if (converter != null && converter.CanConvertTo(typeof(string)))
            {
                // For members with HasAlternateMode, the converter must also be able to read
                // strings back. If it cannot, or if it returns null text, nothing is written for
                // the value. The method still reports progress and returns here rather than
                // falling through to the element path.
                if (!member.HasAlternateMode || converter.CanConvertFrom(typeof(string)))
                {
                    string text = converter.ConvertToString(this, System.Globalization.CultureInfo.InvariantCulture, value);
                    if (text != null)
                    {
                        // The boolean converter yields "True" or "False"; lower-casing gives the
                        // "true" and "false" forms that XML Schema uses.
                        if (value.GetType().Equals(typeof(bool)))
                        {
                            text = text.ToLower();
                        }
                        if (member.AsAttribute)
                        {
                            writer.WriteAttributeString(name, member.Namespace, text);
                        }
                        else
                        {
                            // In element form, FormatVersion, type, ref and xml:space must all be
                            // written before WriteString closes the start tag.
                            writer.WriteStartElement(name, member.Namespace);
                            if (isRoot)
                            {
                                ObjectXmlSerializer.WriteFormatVersion(writer, value);
                            }
                            if (!omitType)
                            {
                                this.WriteTypeAttribute(writer, value, member.TypeSerialization);
                            }
                            this.WriteReferenceId(writer, value, member);
                            this.WriteSpacePreserve(writer, text);
                            writer.WriteString(text);
                            writer.WriteEndElement();
                        }
                    }
                }
                base.ReportProgress(value);
                this.PopContext();
                return;
            }
        }
        // Element path. It is skipped, and nothing is written for the value, only when the member
        // has HasAlternateMode, its TypeSerialization is not None, and the value is neither an
        // array nor of a type with a parameterless constructor.
        if (!member.HasAlternateMode || member.TypeSerialization == C1.TalreNex.Serialization.C1TypeSerializationEnum.None || typeInfoCache.HasConstructor(value) || value is System.Array)
        {
            writer.WriteStartElement(name, member.Namespace);
            if (isRoot)
            {
                ObjectXmlSerializer.WriteFormatVersion(writer, value);
            }
            if (namespaces != null)
            {
                ObjectXmlSerializer.WriteNamespaces(writer, namespaces);
            }
            // Either the declared member kind or a runtime ICollection value sends the value here,
            // and each item is written as a child element.
            if (member.IsCollection || member.IsArray || value is System.Collections.ICollection)
            {
                if (!omitType)
                {
                    this.WriteTypeAttribute(writer, value, member.TypeSerialization);
                }
                this.WriteReferenceId(writer, value, member);
                System.Collections.ICollection collection = (System.Collections.ICollection)value;
                // Synthetic member shared by all items: no name, no namespace and no type
                // attribute. The collection's ExcludeNull becomes the item IsReference flag and
                // ExcludeEmpty becomes IsReferenceTarget. So with ExcludeNull each non-null item
                // is written as "ReF_" text, and with ExcludeEmpty each item element carries a ref
                // id.
                ObjectXmlSerializer.SerializedMember itemMember = new ObjectXmlSerializer.SerializedMember();
                itemMember.DefaultValue = null;
                itemMember.Field = null;
                itemMember.AsAttribute = false;
                itemMember.Name = null;
                itemMember.Namespace = null;
                itemMember.Property = null;
                itemMember.TypeSerialization = C1.TalreNex.Serialization.C1TypeSerializationEnum.None;
                itemMember.IsReference = member.ExcludeNull;
                itemMember.IsReferenceTarget = member.ExcludeEmpty;
                int index = 0;
                foreach (object item in collection)
                {
                    this.PushItemContext(index);
                    // Type items use the fixed element name "Type" and are written as their type
                    // name.
                    if (item is System.Type)
                    {
                        this.WriteObject(writer, item, "Type", itemMember, member.IsArray, null, false);
                    }
                    else
                    {
                        // Picks the item element name. A null item is named after System.Object
                        // (escaped GetTypeName with true) and written as the null marker.
                        // Otherwise the alias registered for its runtime type in the member's
                        // ItemTypes is used. When there is none, GetSerializedTypeName supplies
                        // the alias or type name.
                        string itemName = null;
                        if (item == null)
                        {
                            itemName = ConversionHelpers.EscapeTypeName(DocumentWriterBase.GetTypeName(typeof(object), true));
                        }
                        else if (member.ItemTypes != null)
                        {
                            itemName = member.ItemTypes.FindInfoByType(item.GetType()).Alias;
                        }
                        if (itemName == null)
                        {
                            itemName = this.GetSerializedTypeName(item, C1.TalreNex.Serialization.C1TypeSerializationEnum.Default);
                        }
                        this.WriteObject(writer, item, itemName, itemMember, member.IsArray, null, false);
                    }
                    index++;
                    this.PopContext();
                }
            }
            else
            {
                // Plain object: the type and ref attributes come first, then WriteMembers fills in
                // attributes, text or child elements before the element is closed.
                if (!omitType)
                {
                    this.WriteTypeAttribute(writer, value, member.TypeSerialization);
                }
                this.WriteReferenceId(writer, value, member);
                this.WriteMembers(writer, value);
            }
            writer.WriteEndElement();
        }
        // Progress is reported once per value, after its element has been closed or skipped.
        base.ReportProgress(value);
        this.PopContext();
    }

    /// <summary>
    /// Registered aliases take precedence; only a name without an alias goes to
    /// ConversionHelpers.ResolveTypeName.
    /// </summary>
    private System.Type ResolveType(string typeName)
    {
        System.Type type = this.GetTypeByAlias(typeName);
        if (type != (System.Type)null)
        {
            return type;
        }
        return ConversionHelpers.ResolveTypeName(typeName);
    }

    /// <summary>
    /// Writes a complete XML document only when DocumentFormat is C1d; for any other format the
    /// stream is left untouched. Disposing the writer ends in FlushingStreamWriter, which flushes
    /// without closing the caller's stream.
    /// </summary>
    private void SerializeToStream(System.IO.Stream stream, object value, System.Xml.Serialization.XmlSerializerNamespaces namespaces)
    {
        if (this.DocumentFormat == C1.TalreNex.BeldaTorFormatEnum.C1d)
        {
            using (System.Xml.XmlTextWriter writer = this.CreateWriter(stream))
            {
                writer.WriteStartDocument();
                this.SerializeRoot(writer, value, namespaces);
                writer.WriteEndDocument();
                writer.Flush();
            }
        }
    }

    /// <summary>
    /// FileMode.Create replaces any existing file, and the using block closes the file even when
    /// serialization throws.
    /// </summary>
    private void SerializeToFile(string fileName, object value, System.Xml.Serialization.XmlSerializerNamespaces namespaces)
    {
        using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
        {
            this.SerializeToStream(stream, value, namespaces);
        }
    }

    /// <summary>
    /// Formatting and Indentation are copied when the writer is created, so changing the properties
    /// afterwards does not affect a writer already in use.
    /// </summary>
    private System.Xml.XmlTextWriter CreateWriter(System.IO.Stream stream)
    {
        return new System.Xml.XmlTextWriter(new ObjectXmlSerializer.FlushingStreamWriter(stream)) { Formatting = this.Formatting, Indentation = this.Indentation };
    }

    /// <summary>
    /// Runs one serialization pass. The root enters a fresh id table with id 1, so later objects
    /// get ids from 2 upward, and the assembly resolver is attached for the pass. The finally block
    /// drops the table and detaches the resolver whatever happens. A SerializeException from deeper
    /// calls passes through unchanged; any other exception is wrapped together with the context
    /// trail and its message.
    /// </summary>
    private void SerializeRoot(System.Xml.XmlTextWriter writer, object value, System.Xml.Serialization.XmlSerializerNamespaces namespaces)
    {
        this.lastReferenceId = 1L;
        this.referenceIds = new System.Collections.Generic.Dictionary<object, long>();
        this.referenceIds.Add(value, this.lastReferenceId);
        System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(this.OnAssemblyResolve);
        try
        {
            // Synthetic member for the root: no name or namespace, no type attribute, never a
            // reference, and a ref attribute only when IncludeDefaults is true. The root element
            // name comes from the root's alias or type name.
            ObjectXmlSerializer.SerializedMember rootMember = new ObjectXmlSerializer.SerializedMember();
            rootMember.DefaultValue = null;
            rootMember.Field = null;
            rootMember.AsAttribute = false;
            rootMember.Name = null;
            rootMember.Namespace = null;
            rootMember.Property = null;
            rootMember.TypeSerialization = C1.TalreNex.Serialization.C1TypeSerializationEnum.None;
            rootMember.IsReference = false;
            rootMember.IsReferenceTarget = this.IncludeDefaults;
            string rootName = this.GetSerializedTypeName(value, C1.TalreNex.Serialization.C1TypeSerializationEnum.Default);
            this.WriteObject(writer, value, rootName, rootMember, false, null, true);
            return;
        }
        catch (C1.TalreNex.Serialization.SerializeException)
        {
            throw;
        }
        catch (System.Exception exception)
        {
            throw new C1.TalreNex.Serialization.SerializeException(this.contextStack, System.String.Format("Error during serialization:\r\n{0}", exception.Message), exception);
        }
        finally
        {
            this.referenceIds = null;
            System.AppDomain.CurrentDomain.AssemblyResolve -= new System.ResolveEventHandler(this.OnAssemblyResolve);
        }
    }

    /// <summary>
    /// Both this helper and WriteElementMember pass the member's own name. Whether the value
    /// becomes an attribute or an element is decided inside WriteObject by member.AsAttribute.
    /// </summary>
    private void WriteAttributeMember(System.Xml.XmlTextWriter writer, ObjectXmlSerializer.SerializedMember member, object value)
    {
        this.WriteObject(writer, value, member.Name, member, false, null, false);
    }

    private void WriteElementMember(System.Xml.XmlTextWriter writer, ObjectXmlSerializer.SerializedMember member, object value)
    {
        this.WriteObject(writer, value, member.Name, member, false, null, false);
    }

    /// <summary>
    /// A converter named by a TypeConverterAttribute on the member takes precedence over the
    /// converter for the value's type.
    /// </summary>
    private System.ComponentModel.TypeConverter GetConverter(System.Type type, ObjectXmlSerializer.SerializedMember member)
    {
        if (member != null && member.Converter != null)
        {
            return member.Converter;
        }
        return this.CreateTypeConverter(type);
    }

    /// <summary>
    /// None writes nothing, and Default writes the alias or type name. Any other mode also writes
    /// nothing, because GetSerializedTypeName returns null for it.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    protected virtual void WriteTypeAttribute(System.Xml.XmlTextWriter writer, object value, C1.TalreNex.Serialization.C1TypeSerializationEnum typeSerialization)
    {
        if (typeSerialization == C1.TalreNex.Serialization.C1TypeSerializationEnum.None)
        {
            return;
        }
        string typeName = this.GetSerializedTypeName(value, typeSerialization);
        if (typeName != null)
        {
            writer.WriteAttributeString("type", typeName);
        }
    }

    /// <summary>
    /// Chooses the converter for a type. Color always gets the shared converter. A type whose
    /// metadata reports IsRootType gets none, so it is written as an element. Otherwise the
    /// TypeDescriptor converter is kept only when HasCustomConverter accepts it, and any exception
    /// during the lookup gives null. The call also builds and caches the type's metadata.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    protected virtual System.ComponentModel.TypeConverter CreateTypeConverter(System.Type type)
    {
        if (type == typeof(System.Drawing.Color))
        {
            return ObjectXmlSerializer.SharedColorConverter;
        }
        ObjectXmlSerializer.TypeMetadata metadata = typeInfoCache.GetTypeMetadata(type);
        if (metadata != null && metadata.IsRootType)
        {
            return null;
        }
        System.ComponentModel.TypeConverter converter;
        try
        {
            converter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            if (!DocumentWriterBase.HasCustomConverter(converter))
            {
                converter = null;
            }
        }
        catch
        {
            converter = null;
        }
        return converter;
    }

    /// <summary>
    /// Entry point from DocumentWriterBase; no extra namespaces are declared.
    /// </summary>
    protected override void WriteContent(System.IO.Stream stream, object value)
    {
        this.SerializeToStream(stream, value, null);
    }

    /// <summary>
    /// Preset with indented output and two-space indentation. A plain constructor leaves Formatting
    /// at its default, None, and Indentation at 4.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static ObjectXmlSerializer CreateDefault()
    {
        return new ObjectXmlSerializer() { Indentation = 2, Formatting = System.Xml.Formatting.Indented };
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public System.Xml.Formatting Formatting
    {
        get
        {
            return this.formatting;
        }
        set
        {
            this.formatting = value;
        }
    }
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public int Indentation
    {
        get
        {
            return this.indentation;
        }
        set
        {
            this.indentation = value;
        }
    }
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public bool IncludeDefaults
    {
        get
        {
            return this.includeDefaults;
        }
        set
        {
            this.includeDefaults = value;
        }
    }
    /// <summary>
    /// These interface members let the serializer be passed to converters as their context. It
    /// provides no container, instance, property descriptor or service, and OnComponentChanging
    /// always allows the change.
    /// </summary>
    System.ComponentModel.IContainer System.ComponentModel.ITypeDescriptorContext.Container
    {
        get
        {
            return null;
        }
    }
    object System.ComponentModel.ITypeDescriptorContext.Instance
    {
        get
        {
            return null;
        }
    }
    void System.ComponentModel.ITypeDescriptorContext.OnComponentChanged()
    {
    }
    bool System.ComponentModel.ITypeDescriptorContext.OnComponentChanging()
    {
        return true;
    }
    System.ComponentModel.PropertyDescriptor System.ComponentModel.ITypeDescriptorContext.PropertyDescriptor
    {
        get
        {
            return null;
        }
    }
    object System.IServiceProvider.GetService(System.Type serviceType)
    {
        return null;
    }

    /// <summary>
    /// Lets code holding an IDesignTimeContext reach this serializer.
    /// </summary>
    ObjectXmlSerializer IDesignTimeContext.DesignContext
    {
        get
        {
            return this;
        }
    }

    /// <summary>
    /// StreamWriter that flushes when disposed and then calls the base with false. StreamWriter
    /// closes its stream only when disposing is true, so the wrapped stream stays open for its
    /// owner to close.
    /// </summary>
    private class FlushingStreamWriter : global::System.IO.StreamWriter
    {
        public FlushingStreamWriter(System.IO.Stream stream) : base(stream)
        {
        }

        protected override void Dispose(bool disposing)
        {
            this.Flush();
            base.Dispose(false);
        }
    }

    /// <summary>
    /// Converts colors in both directions by delegating to ConversionHelpers and passing the
    /// context through. ObjFromString returns the color from the out parameter.
    /// </summary>
    internal class ColorTypeConverter : C1.TalreNex.TypeConverterBase
    {
        protected override object ObjFromString(System.ComponentModel.ITypeDescriptorContext context, string text)
        {
            System.Drawing.Color color;
            ConversionHelpers.ParseColorWithContext(text, out color, context);
            return color;
        }

        protected override string StringFromObj(System.ComponentModel.ITypeDescriptorContext context, object value)
        {
            return ConversionHelpers.ColorToStringWithContext((System.Drawing.Color)value, context);
        }
    }

    /// <summary>
    /// Holds an id plus either a value and member (first constructor) or a list (second
    /// constructor); the other fields stay null.
    /// </summary>
    private class PendingReference
    {
        public long Id;
        public object Value;
        public ObjectXmlSerializer.SerializedMember Member;
        public System.Collections.IList ListValue;
        public PendingReference(long id, object value, ObjectXmlSerializer.SerializedMember member)
        {
            this.Id = id;
            this.Value = value;
            this.Member = member;
        }

        public PendingReference(long id, System.Collections.IList listValue)
        {
            this.Id = id;
            this.ListValue = listValue;
        }
    }

    /// <summary>
    /// Per-serializer memo: each Type's metadata is built by reflection on its first request, and
    /// the same instance is returned after that.
    /// </summary>
    private class TypeInfoCache
    {
        private ObjectXmlSerializer owner;
        private System.Collections.Generic.Dictionary<System.Type, ObjectXmlSerializer.TypeMetadata> cache = new System.Collections.Generic.Dictionary<System.Type, ObjectXmlSerializer.TypeMetadata>();
        public TypeInfoCache(ObjectXmlSerializer owner)
        {
            this.owner = owner;
        }

        public ObjectXmlSerializer.TypeMetadata GetTypeMetadata(System.Type type)
        {
            ObjectXmlSerializer.TypeMetadata metadata;
            if (!this.cache.TryGetValue(type, out metadata))
            {
                metadata = new ObjectXmlSerializer.TypeMetadata(type, this.owner);
                this.cache.Add(type, metadata);
            }
            return metadata;
        }

        /// <summary>
        /// True when the value's runtime type has a parameterless constructor of any visibility.
        /// WriteObject uses this to decide whether an alternate-mode value is written as an
        /// element.
        /// </summary>
        public bool HasConstructor(object value)
        {
            ObjectXmlSerializer.TypeMetadata metadata = this.GetTypeMetadata(value.GetType());
            return metadata != null && metadata.DefaultConstructor != (System.Reflection.ConstructorInfo)null;
        }
    }

    /// <summary>
    /// Reflection summary of one type: its members split into attribute, element and part lists,
    /// its constructors, the parent-link member and its class-level settings.
    /// </summary>
    private class TypeMetadata
    {
        private ObjectXmlSerializer.SerializedMember[] attributes;
        private ObjectXmlSerializer.SerializedMember[] elements;
        private ObjectXmlSerializer.SerializedMember[] others;
        private System.Reflection.ConstructorInfo defaultConstructor;
        private System.Reflection.ConstructorInfo stringConstructor;
        private System.Reflection.MemberInfo parentMember;
        private bool explicitMembersOnly;
        private bool isRootType;
        private string rootName;
        private string alias;
        /// <summary>
        /// Builds the metadata in three passes: fields, then properties, then ShouldSerialize
        /// methods. The field and property passes walk from the type up through its bases, stop
        /// before System.Object, and use DeclaredOnly, so each member is seen once, most-derived
        /// first. The string constructor is looked up only when the type has an alias, and class
        /// attributes set the explicit-only, root-type and root-name values.
        /// </summary>
        public TypeMetadata(System.Type type, ObjectXmlSerializer owner)
        {
            this.defaultConstructor = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], null);
            if (owner.TryGetTypeAlias(type, out this.alias))
            {
                this.stringConstructor = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new System.Type[] { typeof(string) }, null);
            }
            this.explicitMembersOnly = false;
            foreach (object attribute in type.GetCustomAttributes(true))
            {
                ClassSerializationAttribute classAttribute = attribute as ClassSerializationAttribute;
                if (classAttribute != null)
                {
                    this.explicitMembersOnly = classAttribute.FirstFlag;
                    this.isRootType = classAttribute.SecondFlag;
                }
                else
                {
                    SerializedNameAttribute nameAttribute = attribute as SerializedNameAttribute;
                    if (nameAttribute != null)
                    {
                        this.rootName = nameAttribute.Name;
                    }
                }
            }
            global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> attributeList = new global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember>();
            global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> elementList = new global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember>();
            global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> otherList = new global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember>();
            System.Type current = type;
            while (current != (System.Type)null && current != typeof(System.Object))
            {
                System.Reflection.FieldInfo[] fields = current.GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                // For levels where IsFromProductAssembly is true, members are left out by default
                // and need an attribute to be included.
                this.CollectFields(type, this.explicitMembersOnly, ConversionHelpers.IsFromProductAssembly(current), fields, attributeList, elementList, otherList, ref this.parentMember);
                current = current.BaseType;
            }
            current = type;
            while (current != (System.Type)null && current != typeof(System.Object))
            {
                System.Reflection.PropertyInfo[] publicProperties = current.GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                System.Reflection.PropertyInfo[] nonPublicProperties = current.GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                System.Reflection.PropertyInfo[] allProperties = current.GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                this.CollectProperties(type, this.explicitMembersOnly, ConversionHelpers.IsFromProductAssembly(current), allProperties, publicProperties, nonPublicProperties, attributeList, elementList, otherList, ref this.parentMember);
                current = current.BaseType;
            }
            this.attributes = this.ToMemberArray(attributeList);
            this.elements = this.ToMemberArray(elementList);
            this.others = this.ToMemberArray(otherList);
            current = type;
            while (current != (System.Type)null && current != typeof(System.Object))
            {
                System.Reflection.MethodInfo[] methods = current.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                foreach (System.Reflection.MethodInfo method in methods)
                {
                    // Attaches ShouldSerializeX methods. The 15-character prefix is cut off and
                    // the remainder is looked up by serialized name; for example,
                    // ShouldSerializeWidth attaches to member "Width". FindMember compares the
                    // Name that an XmlAttribute or XmlElement attribute may have replaced, so a
                    // renamed member needs a suffix that matches its new name.
                    if (method.Name.StartsWith("ShouldSerialize") && method.Name != "ShouldSerialize" && method.ReturnType == typeof(bool) && method.GetParameters().Length == 0)
                    {
                        ObjectXmlSerializer.SerializedMember member = this.FindMember(method.Name.Substring(15));
                        if (member != null)
                        {
                            member.ShouldSerializeMethod = method;
                        }
                    }
                }
                current = current.BaseType;
            }
        }

        private ObjectXmlSerializer.SerializedMember[] ToMemberArray(global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> list)
        {
            if (list.Count == 0)
            {
                return new ObjectXmlSerializer.SerializedMember[0];
            }
            return list.ToArray();
        }

        /// <summary>
        /// Resets the member's settings and then applies its custom attributes one by one. Most of
        /// them set include, and every recognized one except XmlIgnore and TypeConverterAttribute
        /// sets hasAttributes. Afterwards it throws on invalid combinations.
        /// </summary>
        private void ApplyAttributes(System.Type type, System.Reflection.MemberInfo memberInfo, ObjectXmlSerializer.SerializedMember member, object[] customAttributes, ref bool include, ref System.Reflection.MemberInfo parentMember, ref bool hasAttributes)
        {
            member.AsAttribute = false;
            member.Namespace = null;
            member.TypeSerialization = C1.TalreNex.Serialization.C1TypeSerializationEnum.Default;
            member.DefaultValue = null;
            member.IsReference = false;
            member.IsReferenceTarget = false;
            member.ExcludeNull = false;
            member.ExcludeEmpty = false;
            member.DefaultValue = null;
            member.AsAttribute = false;
            member.Namespace = null;
            member.Mode = ObjectXmlSerializer.ValueKind.Default;
            member.PartFlag = false;
            member.PartName = null;
            member.PartKey = null;
            member.ItemTypes = null;
            member.Converter = null;
            member.IsDirectValue = false;
            hasAttributes = false;
            foreach (object attribute in customAttributes)
            {
                System.Xml.Serialization.XmlAttributeAttribute xmlAttribute = attribute as System.Xml.Serialization.XmlAttributeAttribute;
                if (xmlAttribute != null)
                {
                    // XmlAttribute on a collection or array member throws. Otherwise the member
                    // becomes an attribute, renamed when AttributeName is non-empty.
                    if (member.IsCollection || member.IsArray)
                    {
                        throw new System.Exception(System.String.Format("Inadmissible attribute [{0}] for property [{1}] of type [{2}].", attribute.GetType().Name, memberInfo.Name, type.Name));
                    }
                    include = true;
                    member.AsAttribute = true;
                    member.Namespace = xmlAttribute.Namespace;
                    if (xmlAttribute.AttributeName != null && xmlAttribute.AttributeName.Length > 0)
                    {
                        member.Name = xmlAttribute.AttributeName;
                    }
                    hasAttributes = true;
                    continue;
                }
                System.Xml.Serialization.XmlElementAttribute xmlElement = attribute as System.Xml.Serialization.XmlElementAttribute;
                if (xmlElement != null)
                {
                    include = true;
                    member.AsAttribute = false;
                    member.Namespace = xmlElement.Namespace;
                    if (xmlElement.ElementName != null && xmlElement.ElementName.Length > 0)
                    {
                        member.Name = xmlElement.ElementName;
                    }
                    hasAttributes = true;
                    continue;
                }
                // XmlIgnore excludes the member and stops the scan, so attributes later in the
                // array are not applied. Attributes earlier in the array have already changed the
                // member.
                if (attribute is System.Xml.Serialization.XmlIgnoreAttribute)
                {
                    include = false;
                    break;
                }
                System.ComponentModel.DefaultValueAttribute defaultValue = attribute as System.ComponentModel.DefaultValueAttribute;
                if (defaultValue != null)
                {
                    member.DefaultValue = defaultValue.Value;
                    hasAttributes = true;
                    continue;
                }
                if (attribute is OptionMarkerAttribute)
                {
                    include = true;
                    member.IsOmitted = true;
                    hasAttributes = true;
                    continue;
                }
                SerializationTypeAttribute typeAttribute = attribute as SerializationTypeAttribute;
                if (typeAttribute != null)
                {
                    include = true;
                    member.TypeSerialization = typeAttribute.SerializationType;
                    hasAttributes = true;
                    continue;
                }
                // Allowed only on collection members, and its two flags may not both be true.
                // Names and Types are read in pairs by index, so Types needs at least as many
                // entries as Names; each pair registers an item element name for a type.
                SerializationOptionsAttribute options = attribute as SerializationOptionsAttribute;
                if (options != null)
                {
                    if (!member.IsCollection)
                    {
                        throw new System.Exception(System.String.Format("Inadmissible attribute [{0}] for property [{1}] of type [{2}].", attribute.GetType().Name, memberInfo.Name, type.Name));
                    }
                    member.ExcludeNull = options.FirstFlag;
                    member.ExcludeEmpty = options.SecondFlag;
                    if (member.ExcludeNull && member.ExcludeEmpty)
                    {
                        throw new System.Exception(System.String.Format("Inadmissible attribute [{0}] for property [{1}] of type [{2}].", attribute.GetType().Name, memberInfo.Name, type.Name));
                    }
                    if (options.Names != null && options.Names.Length != 0)
                    {
                        member.ItemTypes = new DocumentWriterBase.TypeRegistry();
                        for (int index = 0; index < options.Names.Length; index++)
                        {
                            member.ItemTypes.Register(options.Types[index], options.Names[index], 0);
                        }
                    }
                    include = true;
                    hasAttributes = true;
                    continue;
                }
                if (attribute is PlainMarkerAttribute)
                {
                    member.IsDirectValue = true;
                    hasAttributes = true;
                    continue;
                }
                // Marks the parent-link member, which is not serialized itself. parentMember is
                // shared across every field and property in the hierarchy walk, so a second marked
                // member anywhere in the type throws.
                if (attribute is MemberMarkerAttribute)
                {
                    if (parentMember != (System.Reflection.MemberInfo)null)
                    {
                        throw new System.Exception(System.String.Format("Type [{0}] has more than one field or property with C1ParentReferenceAttribute attribute.", type.Name));
                    }
                    parentMember = memberInfo;
                    include = false;
                    hasAttributes = true;
                    continue;
                }
                if (attribute is FieldMarkerAttribute)
                {
                    member.IsReference = true;
                    include = true;
                    hasAttributes = true;
                    continue;
                }
                if (attribute is ValueMarkerAttribute)
                {
                    member.IsReferenceTarget = true;
                    include = true;
                    hasAttributes = true;
                    continue;
                }
                if (attribute is IgnoreMarkerAttribute)
                {
                    member.HasAlternateMode = true;
                    include = true;
                    hasAttributes = true;
                    continue;
                }
                if (attribute is FlagMarkerAttribute)
                {
                    member.HasSecondaryMode = true;
                    include = true;
                    hasAttributes = true;
                    continue;
                }
                SerializedNameAttribute partAttribute = attribute as SerializedNameAttribute;
                if (partAttribute != null)
                {
                    member.PartName = partAttribute.Name;
                    member.PartFlag = partAttribute.IsEnabled;
                    member.PartKey = partAttribute.Category;
                    include = true;
                    hasAttributes = true;
                    continue;
                }
                if (attribute is TagMarkerAttribute)
                {
                    member.Mode = ObjectXmlSerializer.ValueKind.Alternate;
                    hasAttributes = true;
                    continue;
                }
                // The converter type is loaded by name and instantiated, and kept only if
                // HasCustomConverter accepts it. A type that cannot be found or created leaves no
                // converter. This attribute neither includes the member nor sets hasAttributes.
                global::System.ComponentModel.TypeConverterAttribute converterAttribute = attribute as global::System.ComponentModel.TypeConverterAttribute;
                if (converterAttribute != null)
                {
                    try
                    {
                        System.ComponentModel.TypeConverter converter = (System.ComponentModel.TypeConverter)System.Activator.CreateInstance(System.Type.GetType(converterAttribute.ConverterTypeName));
                        if (DocumentWriterBase.HasCustomConverter(converter))
                        {
                            member.Converter = converter;
                        }
                    }
                    catch
                    {
                        member.Converter = null;
                    }
                    continue;
                }
            }
            // Consistency rules: attributes keep Default type serialization and no part name; no
            // member is both a reference and a target; targets cannot be attributes; arrays cannot
            // be references; and value types can be neither references nor targets.
            if (member.AsAttribute && member.TypeSerialization != C1.TalreNex.Serialization.C1TypeSerializationEnum.Default)
            {
                throw new System.Exception(System.String.Format("Property or field [{0}] of type [{1}] is an attribute, it can't has the TypeSerialization.", memberInfo.Name, type.Name));
            }
            if (member.IsReference && member.IsReferenceTarget)
            {
                throw new System.Exception(System.String.Format("Property or field [{0}] of type [{1}] has both attributes C1ReferenceAttribute and C1ReferenceDestAttribute, it is an error.", memberInfo.Name, type.Name));
            }
            if (member.IsReferenceTarget && member.AsAttribute)
            {
                throw new System.Exception(System.String.Format("Property or field [{0}] of type [{1}] is serialized as attribute it can't has a C1ReferenceDestAttribute attribute.", memberInfo.Name, type.Name));
            }
            if (member.IsReference && member.IsArray)
            {
                throw new System.Exception(System.String.Format("Property or field [{0}] of type [{1}] is an array, it can't has the C1ReferenceAttribute attribute.", memberInfo.Name, type.Name));
            }
            if (member.MemberType.IsValueType)
            {
                if (member.IsReference || member.IsReferenceTarget)
                {
                    throw new System.Exception(System.String.Format("Property of field [{0}] of type [{1}] is a value type it can't has the C1ReferenceAttribute and C1ReferenceDestAttribute attributes.", memberInfo.Name, type.Name));
                }
            }
            if (member.AsAttribute && !System.String.IsNullOrEmpty(member.PartName))
            {
                throw new System.Exception(System.String.Format("Attribute [{0}] of type [{1}] can't be serialized in different part.", memberInfo.Name, type.Name));
            }
        }

        /// <summary>
        /// Default rule for fields: a public field is included only when the class is not
        /// explicit-only and the declaring level is not from the product assembly; attributes can
        /// change that. One SerializedMember object is reused across rejected fields and replaced
        /// only after a field is added.
        /// </summary>
        private void CollectFields(System.Type type, bool explicitOnly, bool fromProductAssembly, System.Reflection.FieldInfo[] fields, global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> attributeList, global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> elementList, global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> otherList, ref System.Reflection.MemberInfo parentMember)
        {
            ObjectXmlSerializer.SerializedMember member = null;
            foreach (System.Reflection.FieldInfo field in fields)
            {
                if (member == null)
                {
                    member = new ObjectXmlSerializer.SerializedMember();
                }
                bool hasAttributes = false;
                bool include = !fromProductAssembly && field.IsPublic && !explicitOnly;
                member.Field = field;
                member.IsCollection = field.FieldType.GetInterface("ICollection") != (System.Type)null;
                member.IsArray = field.FieldType.IsArray;
                member.Name = field.Name;
                this.ApplyAttributes(type, field, member, field.GetCustomAttributes(true), ref include, ref parentMember, ref hasAttributes);
                if (include)
                {
                    // Attribute members go to the attribute list. Members with neither PartName
                    // nor PartKey go to the element list, and the rest go to the part list, which
                    // WriteMembers writes before elements.
                    if (member.AsAttribute)
                    {
                        attributeList.Add(member);
                    }
                    else if (System.String.IsNullOrEmpty(member.PartName) && System.String.IsNullOrEmpty(member.PartKey))
                    {
                        elementList.Add(member);
                    }
                    else
                    {
                        otherList.Add(member);
                    }
                    member = null;
                }
            }
        }

        /// <summary>
        /// Only readable properties are considered. By default a public property is included unless
        /// the class is explicit-only or the level is from the product assembly, and attributes can
        /// change that. An included property also needs a setter or at least one recognized
        /// attribute, so a read-only property without attributes is skipped.
        /// </summary>
        private void CollectProperties(System.Type type, bool explicitOnly, bool fromProductAssembly, System.Reflection.PropertyInfo[] properties, System.Reflection.PropertyInfo[] publicProperties, System.Reflection.PropertyInfo[] nonPublicProperties, global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> attributeList, global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> elementList, global::System.Collections.Generic.List<ObjectXmlSerializer.SerializedMember> otherList, ref System.Reflection.MemberInfo parentMember)
        {
            ObjectXmlSerializer.SerializedMember member = null;
            foreach (System.Reflection.PropertyInfo property in properties)
            {
                if (property.CanRead)
                {
                    if (member == null)
                    {
                        member = new ObjectXmlSerializer.SerializedMember();
                    }
                    bool include = false;
                    bool hasAttributes = false;
                    if (!explicitOnly)
                    {
                        foreach (System.Reflection.PropertyInfo publicProperty in publicProperties)
                        {
                            if (property == publicProperty)
                            {
                                include = true;
                                break;
                            }
                        }
                    }
                    include &= !fromProductAssembly;
                    member.Property = property;
                    member.IsCollection = property.PropertyType.GetInterface("ICollection") != (System.Type)null;
                    member.IsArray = property.PropertyType.IsArray;
                    member.Name = property.Name;
                    this.ApplyAttributes(type, property, member, property.GetCustomAttributes(true), ref include, ref parentMember, ref hasAttributes);
                    if (include && (property.CanWrite | hasAttributes))
                    {
                        if (member.AsAttribute)
                        {
                            attributeList.Add(member);
                        }
                        else if (System.String.IsNullOrEmpty(member.PartName) && System.String.IsNullOrEmpty(member.PartKey))
                        {
                            elementList.Add(member);
                        }
                        else
                        {
                            otherList.Add(member);
                        }
                        member = null;
                    }
                }
            }
        }

        /// <summary>
        /// Searches attributes, then elements, then parts, and returns the first member with that
        /// serialized name, or null.
        /// </summary>
        public ObjectXmlSerializer.SerializedMember FindMember(string name)
        {
            foreach (ObjectXmlSerializer.SerializedMember attributeMember in this.attributes)
            {
                if (attributeMember.Name == name)
                {
                    return attributeMember;
                }
            }
            foreach (ObjectXmlSerializer.SerializedMember elementMember in this.elements)
            {
                if (elementMember.Name == name)
                {
                    return elementMember;
                }
            }
            foreach (ObjectXmlSerializer.SerializedMember otherMember in this.others)
            {
                if (otherMember.Name == name)
                {
                    return otherMember;
                }
            }
            return null;
        }

        /// <summary>
        /// A type with an alias and a single-string constructor is built by passing the alias.
        /// Otherwise the parameterless constructor of any visibility is used, and a type without
        /// one throws.
        /// </summary>
        public object CreateInstance()
        {
            if (!System.String.IsNullOrEmpty(this.alias) && this.stringConstructor != (System.Reflection.ConstructorInfo)null)
            {
                return this.stringConstructor.Invoke(new object[] { this.alias });
            }
            if (this.defaultConstructor == (System.Reflection.ConstructorInfo)null)
            {
                throw new System.Exception("Type has no parameterless constructor.");
            }
            return this.defaultConstructor.Invoke(null);
        }

        /// <summary>
        /// Assigns the parent to the marked field or property only when its declared type accepts
        /// the parent's runtime type. IsInstanceOfType returns false for null, so a null parent is
        /// never assigned, and a parent of a mismatched type is ignored.
        /// </summary>
        public void SetParentValue(object value, object parent)
        {
            if (this.parentMember == (System.Reflection.MemberInfo)null)
            {
                return;
            }
            System.Reflection.FieldInfo field = this.parentMember as System.Reflection.FieldInfo;
            if (field != (System.Reflection.FieldInfo)null)
            {
                if (field.FieldType.IsInstanceOfType(parent))
                {
                    field.SetValue(value, parent);
                    return;
                }
            }
            else
            {
                System.Reflection.PropertyInfo property = this.parentMember as System.Reflection.PropertyInfo;
                if (property != (System.Reflection.PropertyInfo)null && property.PropertyType.IsInstanceOfType(parent))
                {
                    property.SetValue(value, parent, null);
                }
            }
        }

        public ObjectXmlSerializer.SerializedMember[] Attributes
        {
            get
            {
                return this.attributes;
            }
        }
        public ObjectXmlSerializer.SerializedMember[] Elements
        {
            get
            {
                return this.elements;
            }
        }
        public ObjectXmlSerializer.SerializedMember[] Others
        {
            get
            {
                return this.others;
            }
        }
        public bool IsRootType
        {
            get
            {
                return this.isRootType;
            }
        }
        public System.Reflection.ConstructorInfo DefaultConstructor
        {
            get
            {
                return this.defaultConstructor;
            }
        }
        public string RootName
        {
            get
            {
                return this.rootName;
            }
        }
    }

    /// <summary>
    /// One serializable field or property with the settings from ApplyAttributes. When Field is
    /// set, it takes precedence over Property in GetValue, SetValue, MemberType and MemberName.
    /// </summary>
    private class SerializedMember
    {
        public System.ComponentModel.TypeConverter Converter;
        public bool IsCollection;
        public bool IsArray;
        public bool AsAttribute;
        public bool IsReference;
        public bool IsReferenceTarget;
        public bool ExcludeNull;
        public bool ExcludeEmpty;
        public bool HasAlternateMode;
        public bool HasSecondaryMode;
        public bool IsDirectValue;
        public string Namespace;
        public string Name;
        public C1.TalreNex.Serialization.C1TypeSerializationEnum TypeSerialization;
        public object DefaultValue;
        public System.Reflection.PropertyInfo Property;
        public System.Reflection.FieldInfo Field;
        public System.Reflection.MethodInfo ShouldSerializeMethod;
        public ObjectXmlSerializer.ValueKind Mode;
        public string PartName;
        public bool PartFlag;
        public string PartKey;
        public DocumentWriterBase.TypeRegistry ItemTypes;
        public bool IsOmitted;
        /// <summary>
        /// Returns true for every format, so no member is filtered by document format here.
        /// </summary>
        public bool IsEnabledFor(C1.TalreNex.BeldaTorFormatEnum format)
        {
            return true;
        }

        /// <summary>
        /// Decides whether a member is written, and fetches its value. Omitted members never are. A
        /// ShouldSerialize method decides alone, so its member may be written even when null or
        /// default. Otherwise, indexed properties, null values with no default, values equal to
        /// DefaultValue and empty collections are skipped. Example: with DefaultValue 0, a value of
        /// 0 is skipped and 5 is written; a null value with a non-null default is written as the
        /// null marker.
        /// </summary>
        public bool TryGetValue(object owner, out object value)
        {
            value = null;
            if (this.IsOmitted)
            {
                return false;
            }
            if (this.ShouldSerializeMethod != (System.Reflection.MethodInfo)null)
            {
                if (!(bool)this.ShouldSerializeMethod.Invoke(owner, null))
                {
                    return false;
                }
                value = this.GetValue(owner);
                return true;
            }
            if (this.Property != (System.Reflection.PropertyInfo)null && this.Property.GetIndexParameters().Length != 0)
            {
                return false;
            }
            value = this.GetValue(owner);
            if (this.DefaultValue == null && value == null)
            {
                return false;
            }
            // Equals on boxed values also compares their types, so a double 0.0 does not match an
            // int default of 0 and is written.
            if (value != null && this.DefaultValue != null && value.Equals(this.DefaultValue))
            {
                return false;
            }
            var collection = value as System.Collections.ICollection;
            if (collection != null && collection.Count == 0)
            {
                return false;
            }
            return true;
        }

        public object GetValue(object owner)
        {
            if (this.Field != (System.Reflection.FieldInfo)null)
            {
                return this.Field.GetValue(owner);
            }
            return this.Property.GetValue(owner, null);
        }

        public void SetValue(object owner, object value)
        {
            if (this.Field != (System.Reflection.FieldInfo)null)
            {
                this.Field.SetValue(owner, value);
                return;
            }
            this.Property.SetValue(owner, value, null);
        }

        /// <summary>
        /// Fields always count as writable; properties count only when they have a setter.
        /// </summary>
        public bool IsWritable
        {
            get
            {
                return this.Field != (System.Reflection.FieldInfo)null || this.Property.CanWrite;
            }
        }
        public System.Type MemberType
        {
            get
            {
                if (this.Field != (System.Reflection.FieldInfo)null)
                {
                    return this.Field.FieldType;
                }
                return this.Property.PropertyType;
            }
        }
        public string MemberName
        {
            get
            {
                if (this.Field != (System.Reflection.FieldInfo)null)
                {
                    return this.Field.Name;
                }
                return this.Property.Name;
            }
        }
    }

    /// <summary>
    /// Owns a stream and, in the file form, the file behind it. Dispose closes the stream once and
    /// then tries to delete the file, ignoring any error. The finalizer calls Dispose, so deletion
    /// is also attempted when Dispose is never called explicitly.
    /// </summary>
    private class TempFileStream : System.IDisposable
    {
        private System.IO.Stream stream;
        private string fileName;
        private TempFileStream(System.IO.MemoryStream stream)
        {
            this.stream = stream;
        }

        private TempFileStream(System.IO.FileStream stream, string fileName)
        {
            this.stream = stream;
            this.fileName = fileName;
        }

        ~TempFileStream()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            if (this.stream != null)
            {
                this.stream.Dispose();
                this.stream = null;
            }
            if (!string.IsNullOrEmpty(this.fileName))
            {
                try
                {
                    System.IO.File.Delete(this.fileName);
                }
                catch
                {
                }
            }
        }

        public System.IO.Stream Stream
        {
            get
            {
                return this.stream;
            }
        }
    }

    private enum SerializationState
    {
        Inactive,
        Active
    }

    /// <summary>
    /// A member's mode: TagMarkerAttribute sets Alternate, and every other member keeps Default.
    /// </summary>
    private enum ValueKind
    {
        Default,
        Alternate
    }
}
