/*
 * Writes a document object graph to a binary stream and supports reading it back. Framework types
 * such as fonts, brushes and blends are handled by per-type ObjectSerializer singletons, and
 * document types are built through registered factory delegates. Process-wide static tables map
 * types, names and numeric ids to serializers and factories. Each DocumentSerializer instance
 * keeps its own alias tables, object-to-id map, reference table and object stack for one pass. On
 * writing, WriteContent attaches the writer to this instance so nested serializers can call back
 * for ids, type names and the current parent. On reading, each finished object is reported by id
 * through ResolveReference, and callbacks or collections waiting on that id are served at once or
 * queued for ResolveReferences.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Collections.Specialized;
using System.Reflection;
using C1.TalreNex;

/// <summary>
/// Static state is shared by every instance and locked per dictionary when changed, while the
/// instance fields carry no locking of their own.
/// </summary>
internal class DocumentSerializer : DocumentWriterBase {
	public const int DefaultCapacity = 1000;
	/// <summary>
	/// Serializers found by GetSerializer when a stream names a type with id 0, filled lazily and
	/// shared by all instances.
	/// </summary>
	static readonly Dictionary<string, ObjectSerializer> _registeredType2ObjectSerializer = new Dictionary<string, ObjectSerializer>();
	/// <summary>
	/// The same lazy cache, keyed by the numeric type id instead of the name.
	/// </summary>
	static readonly Dictionary<int, ObjectSerializer> _registeredTypeId2ObjectSerializer = new Dictionary<int, ObjectSerializer>();
	/// <summary>
	/// Despite its name, keyed by the exact runtime Type, so FindSerializer returns nothing for a
	/// subclass of a registered type.
	/// </summary>
	static readonly Dictionary<Type, ObjectSerializer> _registeredTypeAssemblyQualifiedName2ObjectSerializer = new Dictionary<Type, ObjectSerializer>();
	/// <summary>
	/// Factories keyed by the string from GetTypeAssemblyQualifiedName. CreateObject also stores
	/// reflected constructors here, under the type name it was asked for.
	/// </summary>
	static readonly Dictionary<string, FactoryEntry> _registeredFullTypeName2ObjectFormatter = new Dictionary<string, FactoryEntry>();
	/// <summary>
	/// Holds the same entries as the name-keyed table, keyed by Type for CreateInstance.
	/// </summary>
	static readonly Dictionary<Type, FactoryEntry> _registeredType2ObjectFormatter = new Dictionary<Type, FactoryEntry>();
	/// <summary>
	/// Caches GetTypeAssemblyQualifiedName results, so each Type is named once per process.
	/// </summary>
	static readonly Dictionary<Type, string> _registeredType2AssemblyQualifiedName = new Dictionary<Type, string>();
	NativeWriter _bw;
	NativeReader _br;
	/// <summary>
	/// Last reference id handed out. WriteContent resets it to 1, so the first id GetObjectId
	/// returns is 2.
	/// </summary>
	int _curId;
	/// <summary>
	/// Per-instance factory lookup by the alias passed to RegisterType. Only types that already had
	/// a static factory appear here.
	/// </summary>
	Dictionary<string, FactoryEntry> _type2ObjectFormatter = new Dictionary<string, FactoryEntry>();
	/// <summary>
	/// Per-instance factory lookup by the numeric id passed to RegisterType, non-zero ids only.
	/// </summary>
	Dictionary<int, FactoryEntry> _typeId2ObjectFormatter = new Dictionary<int, FactoryEntry>();
	/// <summary>
	/// Reading state with one entry per reference id, holding the object once known plus the
	/// callbacks and collections waiting for it.
	/// </summary>
	Dictionary<int, ReferenceEntry> _refId2RefInfo = new Dictionary<int, ReferenceEntry>();
	/// <summary>
	/// Writing state mapping objects to ids. Default equality applies, so two distinct objects
	/// whose Equals says they match share one id.
	/// </summary>
	Dictionary<object, int> _obj2RefId = new Dictionary<object, int>();
	/// <summary>
	/// Objects currently being written or read, innermost last, kept in step by PushObject and
	/// PopObject.
	/// </summary>
	List<object> _stack = new List<object>();


	/// <summary>
	/// Runs once per process before first use. Each type may be registered once, because
	/// Dictionary.Add throws on a repeated key and that would fail the type initializer.
	/// </summary>
	static DocumentSerializer() {
		// Serializers registered here write and read the whole value of these framework types.
		RegisterSerializer(typeof(System.Version), VersionSerializer.Instance);
		RegisterSerializer(typeof(System.Drawing.Font), FontSerializer.Instance);
		RegisterSerializer(typeof(System.Drawing.SolidBrush), SolidBrushSerializer.Instance);
		RegisterSerializer(typeof(System.Drawing.Drawing2D.LinearGradientBrush), LinearGradientBrushSerializer.Instance);
		RegisterSerializer(typeof(System.Drawing.Drawing2D.HatchBrush), HatchBrushSerializer.Instance);
		RegisterSerializer(typeof(System.Drawing.Drawing2D.Blend), BlendSerializer.Instance);
		RegisterSerializer(typeof(System.Drawing.Drawing2D.ColorBlend), ColorBlendSerializer.Instance);
		RegisterSerializer(typeof(System.Drawing.Drawing2D.PathGradientBrush), PathGradientBrushSerializer.Instance);
		RegisterSerializer(typeof(System.Drawing.TextureBrush), TextureBrushSerializer.Instance);
		RegisterSerializer(typeof(C1.Win.Util.CodeRange), CodeRangeSerializer.Instance);

		// Factories let CreateInstance and CreateObject build document types through delegates
		// rather than reflection.
		RegisterFactory(typeof(C1.TalreNex.DictionaryImageLink), () => { return new C1.TalreNex.DictionaryImageLink(); });
		RegisterFactory(typeof(C1.TalreNex.DictionaryIconLink), () => { return new C1.TalreNex.DictionaryIconLink(); });
		RegisterFactory(typeof(C1.TalreNex.OutlineNodeCollection), () => { return new C1.TalreNex.OutlineNodeCollection(); });
		RegisterFactory(typeof(System.Collections.ArrayList), () => { return new System.Collections.ArrayList(); });
		RegisterFactory(typeof(C1.TalreNex.TabPositionCollection), () => { return new C1.TalreNex.TabPositionCollection(); });
		RegisterFactory(typeof(C1.TalreNex.C1AnchorCollection), () => { return new C1.TalreNex.C1AnchorCollection(); });
		RegisterFactory(typeof(C1.TalreNex.StyleCollection), () => { return new C1.TalreNex.StyleCollection(); });
		RegisterFactory(typeof(C1.TalreNex.ParagraphObjectCollection), () => { return new C1.TalreNex.ParagraphObjectCollection(); });
		RegisterFactory(typeof(C1.TalreNex.LineDef), () => { return new C1.TalreNex.LineDef(); });
		RegisterFactory(typeof(C1.TalreNex.PageColumnDefCollection), () => { return new C1.TalreNex.PageColumnDefCollection(); });
		RegisterFactory(typeof(C1.TalreNex.C1PrintDocument), () => { return new C1.TalreNex.C1PrintDocument(); });
		RegisterFactory(typeof(C1.TalreNex.DocumentInfo), () => { return new C1.TalreNex.DocumentInfo(); });
		RegisterFactory(typeof(C1.TalreNex.PageColumnDef), () => { return new C1.TalreNex.PageColumnDef(); });
		RegisterFactory(typeof(C1.TalreNex.C1Anchor), () => { return new C1.TalreNex.C1Anchor(); });
		RegisterFactory(typeof(C1.TalreNex.C1AnchorText), () => { return new C1.TalreNex.C1AnchorText(); });
		RegisterFactory(typeof(C1.TalreNex.C1LinkTargetUser), () => { return new C1.TalreNex.C1LinkTargetUser(); });
		RegisterFactory(typeof(C1.TalreNex.C1LinkTargetAnchor), () => { return new C1.TalreNex.C1LinkTargetAnchor(); });
		RegisterFactory(typeof(C1.TalreNex.C1LinkTargetExternalAnchor), () => { return new C1.TalreNex.C1LinkTargetExternalAnchor(); });
		RegisterFactory(typeof(C1.TalreNex.C1LinkTargetFile), () => { return new C1.TalreNex.C1LinkTargetFile(); });
		RegisterFactory(typeof(C1.TalreNex.C1LinkTargetDocumentLocation), () => { return new C1.TalreNex.C1LinkTargetDocumentLocation(); });
		RegisterFactory(typeof(C1.TalreNex.C1Hyperlink), () => { return new C1.TalreNex.C1Hyperlink(); });
		RegisterFactory(typeof(C1.TalreNex.RenderObjectCollection), () => { return new C1.TalreNex.RenderObjectCollection(); });
		RegisterFactory(typeof(C1.TalreNex.LayoutChangeNewPage), () => { return new C1.TalreNex.LayoutChangeNewPage(); });
		RegisterFactory(typeof(C1.TalreNex.LayoutChangeNewColumn), () => { return new C1.TalreNex.LayoutChangeNewColumn(); });
		RegisterFactory(typeof(C1.TalreNex.LayoutChangeNewLine), () => { return new C1.TalreNex.LayoutChangeNewLine(); });
		RegisterFactory(typeof(C1.TalreNex.LayoutChangeNoBreak), () => { return new C1.TalreNex.LayoutChangeNoBreak(); });
		RegisterFactory(typeof(C1.TalreNex.PageLayout), () => { return new C1.TalreNex.PageLayout(); });
		RegisterFactory(typeof(C1.TalreNex.Style), () => { return new C1.TalreNex.Style(); });
		RegisterFactory(typeof(C1.TalreNex.Tag), () => { return new C1.TalreNex.Tag(); });
		RegisterFactory(typeof(C1.TalreNex.TagStringInputParams), () => { return new C1.TalreNex.TagStringInputParams(); });
		RegisterFactory(typeof(C1.TalreNex.TagListInputParamsItem), () => { return new C1.TalreNex.TagListInputParamsItem(); });
		RegisterFactory(typeof(C1.TalreNex.TagListInputParamsItemCollection), () => { return new C1.TalreNex.TagListInputParamsItemCollection(); });
		RegisterFactory(typeof(C1.TalreNex.TagDateTimeInputParams), () => { return new C1.TalreNex.TagDateTimeInputParams(); });
		RegisterFactory(typeof(C1.TalreNex.TagNumericInputParams), () => { return new C1.TalreNex.TagNumericInputParams(); });
		RegisterFactory(typeof(C1.TalreNex.PageNumberingChange), () => { return new C1.TalreNex.PageNumberingChange(); });
		// CodeRange also has CodeRangeSerializer registered above; this factory builds an instance
		// with both constructor arguments zero.
		RegisterFactory(typeof(C1.Win.Util.CodeRange), () => { return new C1.Win.Util.CodeRange(0, 0); });
		RegisterFactory(typeof(C1.Win.Util.CodeRanges), () => { return new C1.Win.Util.CodeRanges(); });
		RegisterFactory(typeof(C1.TalreNex.C1PageSettings), () => { return new C1.TalreNex.C1PageSettings(); });
		RegisterFactory(typeof(VersionPair), () => { return new VersionPair(); });
		RegisterFactory(typeof(C1.TalreNex.SystemInfo), () => { return new C1.TalreNex.SystemInfo(); });
		RegisterFactory(typeof(C1.TalreNex.RenderArea), () => { return new C1.TalreNex.RenderArea(); });
		RegisterFactory(typeof(C1.TalreNex.RenderEmpty), () => { return new C1.TalreNex.RenderEmpty(); });
		RegisterFactory(typeof(C1.TalreNex.RenderGraphics), () => { return new C1.TalreNex.RenderGraphics(); });
		RegisterFactory(typeof(C1.TalreNex.RenderImage), () => { return new C1.TalreNex.RenderImage(); });
		RegisterFactory(typeof(C1.TalreNex.ParagraphText), () => { return new C1.TalreNex.ParagraphText(); });
		RegisterFactory(typeof(C1.TalreNex.ParagraphImage), () => { return new C1.TalreNex.ParagraphImage(); });
		RegisterFactory(typeof(C1.TalreNex.RenderParagraph), () => { return new C1.TalreNex.RenderParagraph(); });
		RegisterFactory(typeof(C1.TalreNex.RenderRichText), () => { return new C1.TalreNex.RenderRichText(); });
		RegisterFactory(typeof(C1.TalreNex.LineProps), () => { return new C1.TalreNex.LineProps(); });
		RegisterFactory(typeof(C1.TalreNex.RenderLine), () => { return new C1.TalreNex.RenderLine(); });
		RegisterFactory(typeof(C1.TalreNex.PolygonProps), () => { return new C1.TalreNex.PolygonProps(); });
		RegisterFactory(typeof(C1.TalreNex.RenderPolygon), () => { return new C1.TalreNex.RenderPolygon(); });
		RegisterFactory(typeof(C1.TalreNex.RectangleProps), () => { return new C1.TalreNex.RectangleProps(); });
		RegisterFactory(typeof(C1.TalreNex.RenderRectangle), () => { return new C1.TalreNex.RenderRectangle(); });
		RegisterFactory(typeof(C1.TalreNex.RenderEllipse), () => { return new C1.TalreNex.RenderEllipse(); });
		RegisterFactory(typeof(C1.TalreNex.EllipsePartProps), () => { return new C1.TalreNex.EllipsePartProps(); });
		RegisterFactory(typeof(C1.TalreNex.RenderPie), () => { return new C1.TalreNex.RenderPie(); });
		RegisterFactory(typeof(C1.TalreNex.ArcProps), () => { return new C1.TalreNex.ArcProps(); });
		RegisterFactory(typeof(C1.TalreNex.RenderArc), () => { return new C1.TalreNex.RenderArc(); });
		RegisterFactory(typeof(C1.TalreNex.RoundRectangleProps), () => { return new C1.TalreNex.RoundRectangleProps(); });
		RegisterFactory(typeof(C1.TalreNex.RenderRoundRectangle), () => { return new C1.TalreNex.RenderRoundRectangle(); });
		RegisterFactory(typeof(C1.TalreNex.TabPosition), () => { return new C1.TalreNex.TabPosition(); });
		RegisterFactory(typeof(C1.TalreNex.RenderText), () => { return new C1.TalreNex.RenderText(); });
		RegisterFactory(typeof(C1.TalreNex.RenderToc), () => { return new C1.TalreNex.RenderToc(); });
		RegisterFactory(typeof(C1.TalreNex.RenderTocItem), () => { return new C1.TalreNex.RenderTocItem(); });
		RegisterFactory(typeof(C1.TalreNex.TableRow), () => { return new C1.TalreNex.TableRow(); });
		RegisterFactory(typeof(C1.TalreNex.TableCol), () => { return new C1.TalreNex.TableCol(); });
		RegisterFactory(typeof(C1.TalreNex.TableRowCollection), () => { return new C1.TalreNex.TableRowCollection(); });
		RegisterFactory(typeof(C1.TalreNex.TableColCollection), () => { return new C1.TalreNex.TableColCollection(); });
		RegisterFactory(typeof(C1.TalreNex.TableCell), () => { return new C1.TalreNex.TableCell(); });
		RegisterFactory(typeof(C1.TalreNex.TableCellCollection), () => { return new C1.TalreNex.TableCellCollection(); });
		RegisterFactory(typeof(C1.TalreNex.TableVectorGroup), () => { return new C1.TalreNex.TableVectorGroup(); });
		RegisterFactory(typeof(C1.TalreNex.TableVectorGroupCollection), () => { return new C1.TalreNex.TableVectorGroupCollection(); });
		RegisterFactory(typeof(C1.TalreNex.UserCellGroup), () => { return new C1.TalreNex.UserCellGroup(); });
		RegisterFactory(typeof(C1.TalreNex.UserCellGroupCollection), () => { return new C1.TalreNex.UserCellGroupCollection(); });
		RegisterFactory(typeof(C1.TalreNex.RenderTable), () => { return new C1.TalreNex.RenderTable(); });
		RegisterFactory(typeof(C1.TalreNex.OutlineNode), () => { return new C1.TalreNex.OutlineNode(); });
		RegisterFactory(typeof(C1.TalreNex.DictionaryIcon), () => { return new C1.TalreNex.DictionaryIcon(); });
		RegisterFactory(typeof(C1.TalreNex.DictionaryImage), () => { return new C1.TalreNex.DictionaryImage(); });
		RegisterFactory(typeof(C1.TalreNex.C1HyperlinkTextAttrs), () => { return new C1.TalreNex.C1HyperlinkTextAttrs(); });
		RegisterFactory(typeof(C1.TalreNex.C1LinkTargetPage), () => { return new C1.TalreNex.C1LinkTargetPage(); });
		RegisterFactory(typeof(C1.TalreNex.TagListInputParams), () => { return new C1.TalreNex.TagListInputParams(); });
		RegisterFactory(typeof(C1.TalreNex.TagBoolInputParams), () => { return new C1.TalreNex.TagBoolInputParams(); });
	}

	/// <summary>
	/// Gives each serializer class a short alias and a fixed id from 10001 to 10017, which
	/// GetSerializer can turn back into the class and its Instance. Several aliases differ from the
	/// class names (CollectionSerializer is ListSerializer), so lookups by name or id match these
	/// strings and numbers, not the class names.
	/// </summary>
	public DocumentSerializer() {
		RegisterType(typeof(StringCollectionSerializer), "StringCollectionSerializer", 10001);
		RegisterType(typeof(VersionSerializer), "VersionSerializer", 10002);
		RegisterType(typeof(FontSerializer), "FontSerializer", 10003);
		RegisterType(typeof(SolidBrushSerializer), "SolidBrushSerializer", 10004);
		RegisterType(typeof(HatchBrushSerializer), "HatchBrushSerializer", 10005);
		RegisterType(typeof(BlendSerializer), "BlendSerializer", 10006);
		RegisterType(typeof(ColorBlendSerializer), "ColorBlendSerializer", 10007);
		RegisterType(typeof(LinearGradientBrushSerializer), "LinearGradientBrushSerializer", 10008);
		RegisterType(typeof(PathGradientBrushSerializer), "PathGradientBrushSerializer", 10009);
		RegisterType(typeof(TextureBrushSerializer), "TextureBrushSerializer", 10010);
		RegisterType(typeof(CollectionSerializer), "ListSerializer", 10011);
		RegisterType(typeof(FlatCollectionSerializer), "ListRefsSerializer", 10012);
		RegisterType(typeof(ObjectCollectionSerializer), "ListItemsNoReferencedSerializer", 10013);
		RegisterType(typeof(OwnedCollectionSerializer), "OwnedCollectionBaseSerializer", 10014);
		RegisterType(typeof(FlatOwnedCollectionSerializer), "OwnedCollectionBaseRefsSerializer", 10015);
		RegisterType(typeof(ObjectOwnedCollectionSerializer), "OwnedCollectionBaseItemsNoReferencedSerializer", 10016);
		RegisterType(typeof(CodeRangeSerializer), "CodeRangeSerialier", 10017);
	}

	/// <summary>
	/// Final pass after reading: every id that was asked for must have been reported by
	/// ResolveReference, or the read fails. Queued callbacks then receive the object and queued
	/// collections get it appended. Requests made after the object was known were served at once
	/// and never queued, so none runs twice.
	/// </summary>
	void ResolveReferences() {
		foreach (ReferenceEntry rInfo in _refId2RefInfo.Values) {
			if (rInfo.Value == null) {
				throw new Exception("Reference can not be resolved.");
			}
			for (int i = 0; i < rInfo.ResolveCallbacks.Count; i++) {
				rInfo.ResolveCallbacks[i].Invoke(rInfo.Value);
			}
			for (int i = 0; i < rInfo.CollectionsToFill.Count; i++) {
				if (rInfo.CollectionsToFill[i] is OwnedCollectionBase) {
					((OwnedCollectionBase)rInfo.CollectionsToFill[i]).AddRaw(rInfo.Value);
				} else {
					rInfo.CollectionsToFill[i].Add(rInfo.Value);
				}
			}
		}
	}

	/// <summary>
	/// Serializer classes are used as singletons. The class must expose a static field named
	/// Instance, public or not, holding a non-null ObjectSerializer, or it is rejected. No new
	/// instance is created.
	/// </summary>
	ObjectSerializer CreateObjectSerializer(Type t) {
		FieldInfo fi = t.GetField("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (fi == null) {
			throw new Exception(string.Format("ObjectSerializer [{0}] has invalid implementation.", t.FullName));
		}
		ObjectSerializer serializer = (ObjectSerializer)fi.GetValue(null);
		if (serializer == null) {
			throw new Exception(string.Format("ObjectSerializer [{0}] has invalid implementation.", t.FullName));
		}
		return serializer;
	}

	/// <summary>
	/// Builds the name under which factories are keyed. Types from the assembly that holds
	/// C1PrintDocument get GetTypeName(t, false) and all others get GetTypeName(t, true). The lock
	/// covers both lookup and insert, so two first calls for one type cannot both Add.
	/// </summary>
	static string GetTypeAssemblyQualifiedName(Type t) {
		lock (_registeredType2AssemblyQualifiedName) {
			string typeName;
			if (_registeredType2AssemblyQualifiedName.TryGetValue(t, out typeName)) {
				return typeName;
			}
			if (t.Assembly == typeof(C1PrintDocument).Assembly) {
				typeName = DocumentWriterBase.GetTypeName(t, false);
			} else {
				typeName = DocumentWriterBase.GetTypeName(t, true);
			}
			_registeredType2AssemblyQualifiedName.Add(t, typeName);
			return typeName;
		}
	}

	/// <summary>
	/// Only the C1db format is accepted, and any other format throws before the stream is touched.
	/// The writer's Context is set to this instance so nested serializers can reach GetObjectId,
	/// GetTypeName and the object stack.
	/// </summary>
	protected override void WriteContent(Stream stream, object obj) {
		if (DocumentFormat == BeldaTorFormatEnum.C1db) {
			_bw = new NativeSerializationWriter(stream);
		} else {
			throw new Exception(string.Format("[{0}] does not support [{1}] document format.", GetType(), DocumentFormat));
		}
		((NativeReaderContext)_bw).Context = this;
		try {
			// Ids restart for each write, so nothing from an earlier write is reused.
			_curId = 1;
			_obj2RefId.Clear();
			// The format version is written first, and it is null when the root does not implement
			// IFormatVersioned. The root object follows.
			IFormatVersioned vns = obj as IFormatVersioned;
			FormatVersion = (vns == null) ? null : vns.GetVersionNumberValue();
			_bw.WriteNestedObject((C1.TalreNex.NativeSerialization.IC1NativeSerializable)FormatVersion, false, false);
			_bw.WriteNestedObject(obj, true, true);
		} finally {
			// Cleanup runs even if writing throws: the id map is emptied and the writer disposed
			// and dropped, so Writer returns null afterwards.
			_obj2RefId.Clear();
			if (_bw != null) {
				_bw.Dispose();
				_bw = null;
			}
		}
	}

	/// <summary>
	/// Returns 0 when the type has no registered alias. GetSerializer and CreateObject treat id 0
	/// as an instruction to look up by name.
	/// </summary>
	internal int GetTypeId(Type t) {
		TypeAlias alias = base.GetAliasInfo(t);
		if (alias == null) {
			return 0;
		}
		return alias.Id;
	}

	/// <summary>
	/// Supplies the object a serializer fills in. With no value, one is built from the Type when
	/// known, or else from the name and id through CreateObject, and valueType stays false. With a
	/// value already present, it only reports whether that value is a value type.
	/// </summary>
	internal void ResolveInstance(string typeName, int typeId, Type type, ref object value, out bool valueType) {
		valueType = false;
		if (value == null) {
			if (type == null) {
				value = CreateObject(typeName, typeId);
			} else {
				value = CreateInstance(type);
			}
		} else {
			Type t = value.GetType();
			valueType = t.IsValueType;
		}
	}

	/// <summary>
	/// Keyed by exact Type, so registering the same type twice throws.
	/// </summary>
	protected static void RegisterSerializer(Type type, ObjectSerializer serializer) {
		lock (_registeredTypeAssemblyQualifiedName2ObjectSerializer) {
			_registeredTypeAssemblyQualifiedName2ObjectSerializer.Add(type, serializer);
		}
	}

	public static void RegisterFactory(Type type, ObjectProvider constructor) {
		RegisterFactory(type, constructor, null);
	}

	/// <summary>
	/// Stores one entry in both static tables, by computed name and by Type. The parameterized
	/// factory, when given, receives the alias text from TryGetTypeAlias and is preferred over the
	/// plain one. A duplicate name throws at the first Add, before the Type table is touched.
	/// </summary>
	public static void RegisterFactory(Type type, ObjectProvider constructor, StringObjectFactory parameterizedConstructor) {
		FactoryEntry formatter = new FactoryEntry();
		formatter.Factory = constructor;
		formatter.ParameterizedFactory = parameterizedConstructor;
		lock (_registeredFullTypeName2ObjectFormatter) {
			_registeredFullTypeName2ObjectFormatter.Add(GetTypeAssemblyQualifiedName(type), formatter);
		}
		lock (_registeredType2ObjectFormatter) {
			_registeredType2ObjectFormatter.Add(type, formatter);
		}
	}

	/// <summary>
	/// Hides the base method of the same name and returns a TypeConverter instead of an alias
	/// record. Color always gets the shared color converter. Other types get their TypeDescriptor
	/// converter only if HasCustomConverter accepts it, and null when it does not or when the
	/// lookup throws. GetTypeId and GetTypeName call base.GetAliasInfo explicitly to get the alias.
	/// </summary>
	public static new TypeConverter GetAliasInfo(Type type) {
		if (type == typeof(Color)) {
			return ObjectXmlSerializer.SharedColorConverter;
		}
		TypeConverter conv;
		try {
			conv = TypeDescriptor.GetConverter(type);
			if (!DocumentWriterBase.HasCustomConverter(conv)) {
				conv = null;
			}
		} catch {
			conv = null;
		}
		return conv;
	}

	/// <summary>
	/// Matches the exact runtime type only, and a null o throws NullReferenceException from
	/// GetType.
	/// </summary>
	public static ObjectSerializer FindSerializer(object o) {
		ObjectSerializer serializer;
		if (_registeredTypeAssemblyQualifiedName2ObjectSerializer.TryGetValue(o.GetType(), out serializer)) {
			return serializer;
		}
		return null;
	}

	/// <summary>
	/// Maps a stream's type reference to a serializer singleton. Id 0 resolves the name through
	/// FindType, and a non-zero id goes through GetTypeById. Either way the result is cached
	/// statically, and an unknown name or id throws. Example: id 10002 resolves to
	/// VersionSerializer from the constructor's registration, and its Instance is returned and
	/// cached.
	/// </summary>
	public ObjectSerializer GetSerializer(string typeName, int typeId) {
		if (typeId == 0) {
			lock (_registeredType2ObjectSerializer) {
				ObjectSerializer serializer;
				if (_registeredType2ObjectSerializer.TryGetValue(typeName, out serializer)) {
					return serializer;
				}
				Type type = FindType(typeName);
				if (type == null) {
					throw new Exception(string.Format("Can not find type [{0}].", typeName));
				}
				serializer = CreateObjectSerializer(type);
				_registeredType2ObjectSerializer.Add(typeName, serializer);
				return serializer;
			}
		} else {
			lock (_registeredTypeId2ObjectSerializer) {
				ObjectSerializer serializer;
				if (_registeredTypeId2ObjectSerializer.TryGetValue(typeId, out serializer)) {
					return serializer;
				}
				Type type = GetTypeById(typeId);
				if (type == null) {
					throw new Exception(string.Format("Can not find type [{0}].", typeId));
				}
				serializer = CreateObjectSerializer(type);
				_registeredTypeId2ObjectSerializer.Add(typeId, serializer);
				return serializer;
			}
		}
	}

	/// <summary>
	/// Besides the base alias registration, copies any static factory for the type into this
	/// instance's alias and id tables, so CreateObject finds it by the short name. A repeated alias
	/// or id throws from Add.
	/// </summary>
	public override void RegisterType(Type type, string typeName, int typeId) {
		base.RegisterType(type, typeName, typeId);
		string name = GetTypeAssemblyQualifiedName(type);
		FactoryEntry formatter;
		if (_registeredFullTypeName2ObjectFormatter.TryGetValue(name, out formatter)) {
			_type2ObjectFormatter.Add(typeName, formatter);
			if (typeId != 0) {
				_typeId2ObjectFormatter.Add(typeId, formatter);
			}
		}
	}

	/// <summary>
	/// Returns the registered alias if there is one, otherwise the name from
	/// GetTypeAssemblyQualifiedName.
	/// </summary>
	public string GetTypeName(Type t) {
		TypeAlias alias = base.GetAliasInfo(t);
		if (alias != null) {
			return alias.Alias;
		}
		return GetTypeAssemblyQualifiedName(t);
	}

	public string GetTypeName(object o) {
		return GetTypeName(o.GetType());
	}

	/// <summary>
	/// Aliases take precedence over real type names, and the result is null if neither resolves.
	/// </summary>
	public Type FindType(string typeName) {
		Type t = GetTypeByAlias(typeName);
		if (t == null) {
			t = ConversionHelpers.ResolveTypeName(typeName);
		}
		return t;
	}

	/// <summary>
	/// Uses registered factories only, never reflection. A parameterized factory gets the type's
	/// alias text when TryGetTypeAlias finds it, and otherwise the plain factory runs. A type with
	/// no factory throws even if it has a parameterless constructor.
	/// </summary>
	public object CreateInstance(Type type) {
		FactoryEntry formatter;
		if (_registeredType2ObjectFormatter.TryGetValue(type, out formatter)) {
			if (formatter.ParameterizedFactory == null) {
				return formatter.Factory();
			}
			string txt;
			if (TryGetTypeAlias(type, out txt)) {
				return formatter.ParameterizedFactory(txt);
			}
			return formatter.Factory();
		}
		throw new Exception(string.Format("Type [{0}] has no parameterless constructor.", type.Name));
	}

	/// <summary>
	/// Lookup order is this instance's id table for a non-zero id, then its alias table, then the
	/// static name table. On a full miss the type is resolved, and its parameterless constructor,
	/// public or not, is found by reflection and cached statically under typeName. A second request
	/// for that name therefore skips reflection.
	/// </summary>
	public object CreateObject(string typeName, int typeId) {
		FactoryEntry formatter;
		if ((typeId == 0) || (!_typeId2ObjectFormatter.TryGetValue(typeId, out formatter))) {
			if (!_type2ObjectFormatter.TryGetValue(typeName, out formatter)) {
				lock (_registeredFullTypeName2ObjectFormatter) {
					if (!_registeredFullTypeName2ObjectFormatter.TryGetValue(typeName, out formatter)) {
						Type type = FindType(typeName);
						if (type == null) {
							throw new Exception(string.Format("Can not find type [{0}].", typeName));
						}
						formatter = new FactoryEntry();
						formatter.Constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, ConversionHelpers.EmptyTypes, null);
						if (formatter.Constructor == null) {
							throw new Exception(string.Format("Type [{0}] has no parameterless constructor.", typeName));
						}
						_registeredFullTypeName2ObjectFormatter.Add(typeName, formatter);
					}
				}
			}
		}
		// A parameterized factory wins when the type has alias text. Next comes the plain factory,
		// then the reflected constructor.
		if (formatter.ParameterizedFactory != null) {
			Type type;
			if (typeId == 0) {
				type = FindType(typeName);
			} else {
				type = GetTypeById(typeId);
			}
			string txt;
			if (TryGetTypeAlias(type, out txt)) {
				return formatter.ParameterizedFactory(txt);
			}
		}
		// Reflected entries have both factories null, so they reach Constructor.Invoke.
		if (formatter.Factory != null) {
			return formatter.Factory();
		}
		return formatter.Constructor.Invoke(null);
	}

	/// <summary>
	/// Push before handling an object's members and pop afterwards, so ParentObject and
	/// CurrentObject point at the right entries.
	/// </summary>
	public void PushObject(object o) {
		_stack.Add(o);
	}

	/// <summary>
	/// Throws on an empty stack, so calls must pair with PushObject.
	/// </summary>
	public void PopObject() {
		_stack.RemoveAt(_stack.Count - 1);
	}

	/// <summary>
	/// Gives each distinct object a stable id for the current write. A Style with no children gets
	/// 0, the id ResolveReference ignores. Example: right after WriteContent resets, a first new
	/// object gets 2 and another gets 3, while asking again for the first still gives 2.
	/// </summary>
	public int GetObjectId(object o) {
		Style style = o as Style;
		if ((style != null) && (style.ChildCount == 0)) {
			return 0;
		}
		int id;
		if (_obj2RefId.TryGetValue(o, out id)) {
			return id;
		}
		_curId++;
		_obj2RefId.Add(o, _curId);
		return _curId;
	}

	/// <summary>
	/// Records the object read for an id, ignoring id 0 and null objects. Reporting an id that
	/// already has a value throws. Callbacks or collections already waiting are not served here;
	/// they are left for ResolveReferences.
	/// </summary>
	public void ResolveReference(int id, object o) {
		if ((id == 0) || (o == null)) {
			return;
		}
		ReferenceEntry rInfo;
		if (!_refId2RefInfo.TryGetValue(id, out rInfo)) {
			rInfo = new ReferenceEntry();
			rInfo.Id = id;
			rInfo.Value = o;
			_refId2RefInfo.Add(id, rInfo);
		} else {
			if (rInfo.Value != null) {
				throw new Exception(string.Format("Reference [{0}] already resolved.", rInfo.Id));
			} else {
				rInfo.Value = o;
			}
		}
	}

	/// <summary>
	/// Requests that the object for id be passed to setter. If it is already known, setter runs at
	/// once; otherwise the request waits. An entry created here stays empty, and makes
	/// ResolveReferences throw, until ResolveReference supplies the object.
	/// </summary>
	public void AddReferenceCallback(int id, ObjectHandler setter) {
		ReferenceEntry rInfo;
		if (!_refId2RefInfo.TryGetValue(id, out rInfo)) {
			rInfo = new ReferenceEntry();
			rInfo.Id = id;
			rInfo.ResolveCallbacks.Add(setter);
			_refId2RefInfo.Add(id, rInfo);
		} else {
			if (rInfo.Value != null) {
				setter(rInfo.Value);
			} else {
				rInfo.ResolveCallbacks.Add(setter);
			}
		}
	}

	/// <summary>
	/// Works like AddReferenceCallback, but the waiting action appends the object to col, through
	/// AddRaw when col is an OwnedCollectionBase.
	/// </summary>
	public void AddReferenceCollection(int id, IList col) {
		ReferenceEntry rInfo;
		if (!_refId2RefInfo.TryGetValue(id, out rInfo)) {
			rInfo = new ReferenceEntry();
			rInfo.Id = id;
			rInfo.CollectionsToFill.Add(col);
			_refId2RefInfo.Add(id, rInfo);
		} else {
			if (rInfo.Value != null) {
				if (col is OwnedCollectionBase) {
					((OwnedCollectionBase)col).AddRaw(rInfo.Value);
				} else {
					col.Add(rInfo.Value);
				}
			} else {
				rInfo.CollectionsToFill.Add(col);
			}
		}
	}

	/// <summary>
	/// Set by WriteContent and nulled when it finishes.
	/// </summary>
	public NativeWriter Writer {
		get {
			return _bw;
		}
	}

	public NativeReader Reader {
		get {
			return _br;
		}
	}

	/// <summary>
	/// Needs at least two stacked objects, or the list indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public object ParentObject {
		get {
			return _stack[_stack.Count - 2];
		}
	}

	/// <summary>
	/// Needs at least one stacked object, or the list indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public object CurrentObject {
		get {
			return _stack[_stack.Count - 1];
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes through it move ParentObject and
	/// CurrentObject.
	/// </summary>
	public List<object> ObjectStack {
		get {
			return _stack;
		}
	}

	/// <summary>
	/// One way to build a type. Constructor is set for entries found by reflection in CreateObject;
	/// Factory, and optionally ParameterizedFactory, for entries from RegisterFactory.
	/// </summary>
	private class FactoryEntry {
		public ConstructorInfo Constructor;
		public ObjectProvider Factory;
		public StringObjectFactory ParameterizedFactory;
	}

	/// <summary>
	/// Meeting point for one reference id. Value stays null until ResolveReference, while the lists
	/// collect requests made before then.
	/// </summary>
	private class ReferenceEntry {
		public int Id;
		public object Value;
		public List<ObjectHandler> ResolveCallbacks = new List<ObjectHandler>();
		public List<IList> CollectionsToFill = new List<IList>();
	}
}

internal class StringCollectionSerializer : ObjectSerializer {
	public static readonly StringCollectionSerializer Instance = new StringCollectionSerializer();

	/// <summary>
	/// Writes the count first, so the reader knows how many strings follow.
	/// </summary>
	public override void WriteValue(NativeWriter serializer, object value, bool valueType) {
		StringCollection arr = (StringCollection)value;
		serializer.WriteInt32(arr.Count);
		for (int i = 0; i < arr.Count; i++) {
			serializer.WriteString(arr[i]);
		}
	}

	/// <summary>
	/// Reuses a passed-in collection, clearing it so no old items survive, and registers it under
	/// refId only once it is filled.
	/// </summary>
	public override void ReadValue(NativeReader deserializer, Type type, int refId, ref object value) {
		if (value == null) {
			value = new StringCollection();
		}
		StringCollection arr = (StringCollection)value;
		int cnt = deserializer.ReadInt32();
		arr.Clear();
		for (int i = 0; i < cnt; i++) {
			arr.Add(deserializer.ReadString());
		}
		((NativeReaderContext)deserializer).Context.ResolveReference(refId, value);
	}
}

internal class VersionSerializer : ObjectSerializer {
	public static readonly VersionSerializer Instance = new VersionSerializer();

	/// <summary>
	/// Stored as Version.ToString text, for example 1.2.3.
	/// </summary>
	public override void WriteValue(NativeWriter serializer, object value, bool valueType) {
		Version obj = (Version)value;
		serializer.WriteString(value.ToString());
	}

	/// <summary>
	/// Parsed back with the Version(string) constructor, replacing any passed-in value.
	/// </summary>
	public override void ReadValue(NativeReader deserializer, Type type, int refId, ref object value) {
		string ver = deserializer.ReadString();
		value = new Version(ver);
		((NativeReaderContext)deserializer).Context.ResolveReference(refId, value);
	}
}

internal class FontSerializer : ObjectSerializer {
	public static readonly FontSerializer Instance = new FontSerializer();

	/// <summary>
	/// Uses the Font TypeConverter with invariant culture on both sides, so the text does not
	/// depend on the machine's culture settings.
	/// </summary>
	public override void WriteValue(NativeWriter serializer, object value, bool valueType) {
		Font font = (Font)value;
		string typeStr = TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(null, CultureInfo.InvariantCulture, font);
		serializer.WriteString(typeStr);
	}

	public override void ReadValue(NativeReader deserializer, Type type, int refId, ref object value) {
		value = TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(null, CultureInfo.InvariantCulture, deserializer.ReadString());
		((NativeReaderContext)deserializer).Context.ResolveReference(refId, value);
	}
}

internal class SolidBrushSerializer : ObjectSerializer {
	public static readonly SolidBrushSerializer Instance = new SolidBrushSerializer();

	/// <summary>
	/// Only the color is stored, and reading rebuilds the brush from it alone.
	/// </summary>
	public override void WriteValue(NativeWriter serializer, object value, bool valueType) {
		SolidBrush brush = (SolidBrush)value;
		serializer.WriteColor(brush.Color);
	}

	public override void ReadValue(NativeReader deserializer, Type type, int refId, ref object value) {
		value = new SolidBrush(deserializer.ReadColor());
		((NativeReaderContext)deserializer).Context.ResolveReference(refId, value);
	}
}

internal class HatchBrushSerializer : ObjectSerializer {
	public static readonly HatchBrushSerializer Instance = new HatchBrushSerializer();

	/// <summary>
	/// Stream order is background, foreground, then the style as a variable-length integer.
	/// </summary>
	public override void WriteValue(NativeWriter serializer, object value, bool valueType) {
		HatchBrush hatchBrush = (HatchBrush)value;
		serializer.WriteColor(hatchBrush.BackgroundColor);
		serializer.WriteColor(hatchBrush.ForegroundColor);
		serializer.WriteVarInt64((int)hatchBrush.HatchStyle);
	}

	/// <summary>
	/// Reads in the written order, but HatchBrush's constructor takes style, foreground,
	/// background, so the arguments are reordered; swapping them would exchange the pattern's
	/// colors.
	/// </summary>
	public override void ReadValue(NativeReader deserializer, Type type, int refId, ref object value) {
		Color backC = deserializer.ReadColor();
		Color fortC = deserializer.ReadColor();
		HatchStyle hatchS = (HatchStyle)(int)deserializer.ReadVarInt64();
		value = new HatchBrush(hatchS, fortC, backC);
		((NativeReaderContext)deserializer).Context.ResolveReference(refId, value);
	}
}

internal class BlendSerializer : ObjectSerializer {
	public static readonly BlendSerializer Instance = new BlendSerializer();

	/// <summary>
	/// Writes factors, then positions, each as a float array.
	/// </summary>
	public override void WriteValue(NativeWriter serializer, object value, bool valueType) {
		Blend blend = (Blend)value;
		serializer.WriteSingleArray(blend.Factors);
		serializer.WriteSingleArray(blend.Positions);
	}

	/// <summary>
	/// A Blend sized by the factor count is filled element by element, and positions are read up to
	/// the same count. Example: 3 factors give new Blend(3), and indices 0 to 2 of both arrays are
	/// copied.
	/// </summary>
	public override void ReadValue(NativeReader deserializer, Type type, int refId, ref object value) {
		float[] factors = deserializer.ReadSingleArray();
		float[] positions = deserializer.ReadSingleArray();
		Blend blend = new Blend(factors.Length);
		for (int i = 0; i < factors.Length; i++) {
			blend.Factors[i] = factors[i];
			blend.Positions[i] = positions[i];
		}
		value = blend;
		((NativeReaderContext)deserializer).Context.ResolveReference(refId, value);
	}
}

internal class ColorBlendSerializer : ObjectSerializer {
	public static readonly ColorBlendSerializer Instance = new ColorBlendSerializer();

	/// <summary>
	/// Writes colors, then positions; reading expects the same order.
	/// </summary>
	public override void WriteValue(NativeWriter serializer, object value, bool valueType) {
		ColorBlend colorBlend = (ColorBlend)value;
		serializer.WriteColorArray(colorBlend.Colors);
		serializer.WriteSingleArray(colorBlend.Positions);
	}

	/// <summary>
	/// Sized by the color count, with positions copied up to that count. Example: 2 colors give new
	/// ColorBlend(2) and copy indices 0 and 1.
	/// </summary>
	public override void ReadValue(NativeReader deserializer, Type type, int refId, ref object value) {
		Color[] colors = deserializer.ReadColorArray();
		float[] factors = deserializer.ReadSingleArray();
		ColorBlend colorBlend = new ColorBlend(colors.Length);
		for (int i = 0; i < colors.Length; i++) {
			colorBlend.Colors[i] = colors[i];
			colorBlend.Positions[i] = factors[i];
		}
		value = colorBlend;
		((NativeReaderContext)deserializer).Context.ResolveReference(refId, value);
	}
}
