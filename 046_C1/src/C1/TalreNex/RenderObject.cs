/*
 * Defines the base node of a tree of render objects. Each node holds layout values (position,
 * size, stacking, split and border-split modes, z-order, visibility), plus an optional style,
 * hyperlink, anchors and breaks, and a child collection created on first use. A node finds its
 * parent through the collection that contains it. That collection's insert, remove and set notices
 * come back through the ICollectionOwner methods, which push the document down to new children and
 * fire the add and remove hooks. Style lookups climb the same parent chain through IStyleOwner.
 * Values are stored either as XML attributes guarded by ShouldSerialize methods or as numbered
 * native fields, and the native writer and reader must agree on field numbers and on the defaults
 * that InitRenderObject sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
  /// <summary>
  /// Base for every node in the render tree. Subclasses change defaults by overriding the
  /// GetDefault and Default methods, and they change width, height and split handling through the
  /// virtual accessors. Cloning needs each concrete subclass to expose a public constructor that
  /// takes a C1PrintDocument.
  /// </summary>
  [ClassSerialization(true)]
  internal abstract class RenderObject : IStyleOwner, ICollectionOwner, IOwnedCollectionItem, IDocumentLocation, IC1NativeSerializable
  {
    internal const int DefaultZOrderValue = 0;
    internal const StackingRulesEnum DefaultStacking = StackingRulesEnum.BlockTopToBottom;
    internal const BreakEnum DefaultBreak = BreakEnum.None;
    internal const BreakEnum DefaultLayoutBreak = BreakEnum.None;
    internal const VisibilityEnum DefaultVisibility = VisibilityEnum.Visible;
    internal const BordersSplitMode DefaultBordersSplitVert = BordersSplitMode.None;
    internal const BordersSplitMode DefaultBordersSplitHorz = BordersSplitMode.None;
    /// <summary>
    /// Bit masks read by SetSerializeFlags: 1 drives SplitVertBehavior, 2 drives SplitHorzBehavior,
    /// 4 drives BordersSplitHorzMode and 8 drives BordersSplitVertMode.
    /// </summary>
    internal const int SplitVertFlag = 1;
    internal const int SerializationModeAttribute = 2;
    internal const int BordersSplitHorzFlag = 4;
    internal const int BordersSplitVertFlag = 8;
    internal const int ComponentAttribute = 16;
    /// <summary>
    /// Equals 1 &lt;&lt; 30, so it sits well above the low bits that SetSerializeFlags maps onto
    /// the split and border fields. Setting it never rewrites those fields.
    /// </summary>
    internal const int KeepTogetherFlag = 1073741824;
    /// <summary>
    /// Set from the constructor, from SetDocument when a parent adopts this node, or from native
    /// deserialization. Clones reuse it through CreateSame.
    /// </summary>
    [FieldMarker]
    [XmlAttribute("Document")]
    private C1PrintDocument _document;
    /// <summary>
    /// The collection that currently holds this node, or null for a detached node. Parent,
    /// IndexInOwner and Name registration all depend on it.
    /// </summary>
    [MemberMarker]
    private IRenderObjectList _parentCollection;
    /// <summary>
    /// Stays null until Children is read. HasChildren checks this field so that queries do not
    /// create an empty collection.
    /// </summary>
    [SerializationType(C1TypeSerializationEnum.None)]
    [SerializationOptions(false, true)]
    [XmlElement("Children")]
    private RenderObjectCollection _children;
    [XmlElement("UserData")]
    [SerializationType(C1TypeSerializationEnum.Default)]
    [IgnoreMarker]
    [FlagMarker]
    private object _userData;
    /// <summary>
    /// Holds the split and border bits and the keep-together bit. It is written as native field 6
    /// and as the XML Flags attribute.
    /// </summary>
    private int _serializeFlags;
    [XmlAttribute("Stacking")]
    [DefaultValue(StackingRulesEnum.BlockTopToBottom)]
    private StackingRulesEnum _stacking;
    [XmlAttribute("Width")]
    private Unit _width;
    [XmlAttribute("Height")]
    private Unit _height;
    [XmlAttribute("TableCell")]
    [FieldMarker]
    private TableCell _tableCell;
    [XmlAttribute("ZOrder")]
    [DefaultValue(0)]
    private int _zOrder;
    [XmlElement("LayoutChangeBefore")]
    private LayoutChangeBase _layoutChangeBefore;
    [XmlElement("LayoutChangeAfter")]
    private LayoutChangeBase _layoutChangeAfter;
    [XmlAttribute("PageNumberingChange")]
    private PageNumberingChange _pageNumberingChange;
    [XmlElement("Hyperlink")]
    private C1Hyperlink _hyperlink;
    [SerializationOptions(false, true)]
    [XmlElement("Anchors")]
    [SerializationType(C1TypeSerializationEnum.None)]
    private C1AnchorCollection _anchors;
    [XmlElement("Style")]
    [ValueMarker]
    [SerializationType(C1TypeSerializationEnum.None)]
    private Style _style;
    [XmlAttribute("SplitVertBehavior")]
    private SplitBehaviorEnum _splitVertBehavior;
    [XmlAttribute("SplitHorzBehavior")]
    private SplitBehaviorEnum _splitHorzBehavior;
    [XmlAttribute("KeepTogether")]
    [FieldMarker]
    private RenderObject _keepTogether;
    [XmlAttribute("Visibility")]
    [DefaultValue(VisibilityEnum.Visible)]
    private VisibilityEnum _visibility;
    [XmlAttribute("Clip")]
    private bool _clip;
    [XmlAttribute("BordersSplitVertMode")]
    [DefaultValue(BordersSplitMode.None)]
    private BordersSplitMode _bordersSplitVertMode;
    [XmlAttribute("BordersSplitHorzMode")]
    [DefaultValue(BordersSplitMode.None)]
    private BordersSplitMode _bordersSplitHorzMode;
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal const int EditorHiddenTagOne = 1;
    /// <summary>
    /// Native field numbers. NS_Serialize writes mostly literal numbers and NS_DeserializeProp
    /// switches on literals, so any renumbering must change both places together with these
    /// constants.
    /// </summary>
    private const int PROPERTY_RenderObject_Document = 2;
    private const int PROPERTY_RenderObject_Children = 3;
    private const int PROPERTY_RenderObject_Name = 4;
    private const int PROPERTY_RenderObject_UserData = 5;
    private const int PROPERTY_RenderObject_SerializeFlags = 6;
    private const int PROPERTY_RenderObject_Stacking = 7;
    private const int PROPERTY_RenderObject_X = 8;
    private const int PROPERTY_RenderObject_Y = 9;
    private const int PROPERTY_RenderObject_Width = 10;
    private const int PROPERTY_RenderObject_Height = 11;
    private const int PROPERTY_RenderObject_TableCell = 12;
    private const int PROPERTY_RenderObject_ZOrder = 13;
    private const int PROPERTY_RenderObject_LayoutChangeBefore = 14;
    private const int PROPERTY_RenderObject_LayoutChangeAfter = 15;
    private const int PROPERTY_RenderObject_PageNumberingChange = 16;
    private const int PROPERTY_RenderObject_Hyperlink = 17;
    private const int PROPERTY_RenderObject_Style = 18;
    private const int PROPERTY_RenderObject_SplitVertBehavior = 19;
    private const int PROPERTY_RenderObject_SplitHorzBehavior = 20;
    private const int PROPERTY_RenderObject_KeepTogether = 21;
    private const int PROPERTY_RenderObject_Visibility = 22;
    private const int PROPERTY_RenderObject_Clip = 23;
    private const int PROPERTY_RenderObject_BordersSplitVertMode = 24;
    private const int PROPERTY_RenderObject_BordersSplitHorzMode = 25;
    private const int PROPERTY_RenderObject_BreakBefore = 26;
    private const int PROPERTY_RenderObject_BreakAfter = 27;
    private const int PROPERTY_RenderObject_ParentCollection = 28;
    private const int PROPERTY_RenderObject_Flags_TMP_HOLDER = 29;
    private const int PROPERTY_RenderObject_VisibleForPrint = 30;
    private const int PROPERTY_RenderObject_NonSerializedOwnerList = 31;
    private const int PROPERTY_RenderObject_AbsoluteAreaProperty = 32;
    private const int PROPERTY_RenderObject_Position = 33;
    private const int PROPERTY_RenderObject_Anchors = 34;
    private const int PROPERTY_RenderObject_IsCollapsed = 35;
    private const int PROPERTY_RenderObject_AmbientLayoutCache = 36;
    private const int PROPERTY_RenderObject_Properties = 37;
    /// <summary>
    /// Never null after the setter runs, because a null value is stored as an empty string.
    /// </summary>
    private string _name = string.Empty;
    /// <summary>
    /// Auto means the layout places the object. An explicit value must not contain auto inside an
    /// expression (see the X setter).
    /// </summary>
    [XmlAttribute("X")]
    private Unit _x = Unit.Auto;
    [XmlAttribute("Y")]
    private Unit _y = Unit.Auto;

    public RenderObject()
      : this((C1PrintDocument) null)
    {
    }

    /// <summary>
    /// InitRenderObject is virtual and runs here, before any subclass constructor body. Overrides
    /// of the default methods therefore must not rely on subclass fields set in that body.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public RenderObject(C1PrintDocument doc)
    {
      this._document = doc;
      this.InitRenderObject();
    }

    /// <summary>
    /// Most fields are written only when they differ from the default that InitRenderObject
    /// assigns. A field that is left out keeps its constructor default when read back, so the
    /// defaults passed here must match the ones the object starts with.
    /// </summary>
    internal virtual void NS_Serialize(NativeWriter writer)
    {
      // The document, table cell and keep-together target are written as object references rather
      // than nested copies, so the reader resolves them through callbacks.
      writer.SerializedObject(2, this._document);
      writer.WriteListField(3, this._children, OwnedCollectionSerializer.Instance, false);
      writer.WriteStringFieldIfNotEmpty(4, this.Name);
      writer.WriteNestedObjectFieldIfNotNull(5, this._userData, false, false);
      // Compared with GetDefaultFlags, the same value the constructor stores. For example, with
      // the base default of 0, a node with no flags set writes nothing for field 6.
      writer.WriteInt32FieldIfChanged(6, this._serializeFlags, this.GetDefaultFlags());
      writer.WriteVarInt64FieldIfChanged(7, (int) this._stacking, 0L);
      writer.WriteSerializableFieldIfChanged<Unit>(8, this._x, Unit.Auto);
      writer.WriteSerializableFieldIfChanged<Unit>(9, this._y, Unit.Auto);
      // Width and height compare against the virtual defaults, so a subclass with a different
      // default width writes its field only when it leaves that default.
      writer.WriteSerializableFieldIfChanged<Unit>(PROPERTY_RenderObject_Width, this._width, this.GetDefaultWidth());
      writer.WriteSerializableFieldIfChanged<Unit>(PROPERTY_RenderObject_Height, this._height, this.DefaultHeight());
      writer.SerializedObject(12, this._tableCell);
      writer.WriteInt32FieldIfChanged(13, this._zOrder, 0);
      writer.WriteNestedFieldIfNotNull(14, this._layoutChangeBefore, false, true);
      writer.WriteNestedFieldIfNotNull(15, this._layoutChangeAfter, false, true);
      writer.WriteNestedFieldIfNotNull(ComponentAttribute, this._pageNumberingChange, false, false);
      writer.WriteNestedFieldIfNotNull(17, this._hyperlink, false, false);
      writer.WriteListField(PROPERTY_RenderObject_Anchors, this._anchors, OwnedCollectionSerializer.Instance, false);
      writer.WriteStyleField(18, this._style);
      writer.WriteVarInt64FieldIfChanged(19, (int) this._splitVertBehavior, (int) this.GetDefaultSplitVertBehavior());
      writer.WriteVarInt64FieldIfChanged(20, (int) this._splitHorzBehavior, (int) this.DefaultSplitHorzBehavior());
      writer.SerializedObject(21, this._keepTogether);
      writer.WriteVarInt64FieldIfChanged(22, (int) this._visibility, 0L);
      writer.WriteBooleanFieldIfChanged(23, this._clip, this.DefaultClip());
      writer.WriteVarInt64FieldIfChanged(PROPERTY_RenderObject_BordersSplitVertMode, (int) this._bordersSplitVertMode, 0L);
      writer.WriteVarInt64FieldIfChanged(PROPERTY_RenderObject_BordersSplitHorzMode, (int) this._bordersSplitHorzMode, 0L);
    }

    /// <summary>
    /// The parent collection comes from the reader context before any property is read. Because of
    /// this, the Name setter in field 4 can register the name with its collection during loading.
    /// </summary>
    internal virtual void NS_Deserialize(NativeReader reader)
    {
      this._parentCollection = ((NativeReaderContext) reader).Context.ParentObject as IRenderObjectList;
      // Each flag that is read announces one more property. The loop ends when ReadFlag returns
      // false.
      while (reader.ReadFlag())
        this.NS_DeserializeProp(reader);
    }

    /// <summary>
    /// Dispatches on the field number the reader is on. Numbers that match no case leave this
    /// object unchanged, so a subclass can override this method, handle its own numbers and call
    /// the base method for the rest.
    /// </summary>
    internal virtual void NS_DeserializeProp(NativeReader reader)
    {
      switch (reader.Position)
      {
        // Field 1 and field 6 both land in _serializeFlags. Both assign the field directly and
        // skip SetSerializeFlags, so the split and border fields keep whatever their own fields
        // set.
        case 1:
          this._serializeFlags = reader.ReadInt32();
          break;
        case 2:
          // The document arrives through a callback, so the assignment may happen after this call
          // returns, once the reference is resolved.
          reader.ReadIntoObject(new ObjectHandler((object v) => this._document = (C1PrintDocument) v));
          break;
        case 3:
          this._children = (RenderObjectCollection) reader.ReadObject(this._children, OwnedCollectionSerializer.Instance, typeof (RenderObjectCollection));
          break;
        case 4:
          // Goes through the Name setter, which registers a non-empty name with the parent
          // collection taken from the reader context.
          this.Name = reader.ReadString();
          break;
        case 5:
          this._userData = reader.ReadObject(null, null, null);
          break;
        case 6:
          this._serializeFlags = reader.ReadInt32();
          break;
        case 7:
          this._stacking = (StackingRulesEnum) (int) reader.ReadVarInt64();
          break;
        case 8:
          reader.ReadSerializable<Unit>(ref this._x);
          break;
        case 9:
          reader.ReadSerializable<Unit>(ref this._y);
          break;
        case 10:
          reader.ReadSerializable<Unit>(ref this._width);
          break;
        case 11:
          reader.ReadSerializable<Unit>(ref this._height);
          break;
        case 12:
          reader.ReadIntoObject(new ObjectHandler((object v) => this._tableCell = (TableCell) v));
          break;
        case 13:
          this._zOrder = reader.ReadInt32();
          break;
        case 14:
          this._layoutChangeBefore = (LayoutChangeBase) reader.ReadObject(this._layoutChangeBefore, null, null);
          break;
        case 15:
          this._layoutChangeAfter = (LayoutChangeBase) reader.ReadObject(this._layoutChangeAfter, null, null);
          break;
        case 16:
          this._pageNumberingChange = (PageNumberingChange) reader.ReadObject(this._pageNumberingChange, null, typeof (PageNumberingChange));
          break;
        case 17:
          this._hyperlink = (C1Hyperlink) reader.ReadObject(this._hyperlink, null, typeof (C1Hyperlink));
          break;
        // Anchors use field 34, after the older field numbers, which is why this case sits out of
        // numeric order.
        case 34:
          this._anchors = (C1AnchorCollection) reader.ReadObject(this._anchors, CollectionSerializer.Instance, typeof (C1AnchorCollection));
          break;
        case 18:
          this._style = reader.ReadStyle(this._style);
          break;
        case 19:
          this._splitVertBehavior = (SplitBehaviorEnum) (int) reader.ReadVarInt64();
          break;
        case 20:
          this._splitHorzBehavior = (SplitBehaviorEnum) (int) reader.ReadVarInt64();
          break;
        case 21:
          reader.ReadIntoObject(new ObjectHandler((object v) => this._keepTogether = (RenderObject) v));
          break;
        case 22:
          this._visibility = (VisibilityEnum) (int) reader.ReadVarInt64();
          break;
        case 23:
          this._clip = reader.ReadBoolean();
          break;
        case 24:
          this._bordersSplitVertMode = (BordersSplitMode) (int) reader.ReadVarInt64();
          break;
        case 25:
          this._bordersSplitHorzMode = (BordersSplitMode) (int) reader.ReadVarInt64();
          break;
      }
    }

    /// <summary>
    /// Used by XML serialization. The attribute is written only when Clip differs from the subclass
    /// default.
    /// </summary>
    protected virtual bool ShouldSerializeClip()
    {
      return this._clip != this.DefaultClip();
    }

    /// <summary>
    /// Only bits that differ from the default flags rewrite the linked fields. Example with the
    /// base default of 0: flags = 5 turns SplitVertBehavior into SplitIfNeeded and
    /// BordersSplitHorzMode into Square. Bits 2 and 8 match the default, so the horizontal split
    /// behavior and vertical border mode stay as they are. After that, the raw value is stored.
    /// </summary>
    internal virtual void SetSerializeFlags(int flags)
    {
      int serializeFlags = this.GetDefaultFlags();
      // A clear bit maps to Never and a set bit maps to SplitIfNeeded. The other split values
      // cannot be expressed through these flags.
      if ((flags & 2) != (serializeFlags & 2))
      {
        if ((flags & 2) == 0)
          this._splitHorzBehavior = SplitBehaviorEnum.Never;
        else
          this._splitHorzBehavior = SplitBehaviorEnum.SplitIfNeeded;
      }
      if ((flags & 1) != (serializeFlags & 1))
      {
        if ((flags & 1) == 0)
          this._splitVertBehavior = SplitBehaviorEnum.Never;
        else
          this._splitVertBehavior = SplitBehaviorEnum.SplitIfNeeded;
      }
      if ((flags & 4) != (serializeFlags & 4))
      {
        if ((flags & 4) == 0)
          this._bordersSplitHorzMode = BordersSplitMode.None;
        else
          this._bordersSplitHorzMode = BordersSplitMode.Square;
      }
      if ((flags & 8) != (serializeFlags & 8))
      {
        if ((flags & 8) == 0)
          this._bordersSplitVertMode = BordersSplitMode.None;
        else
          this._bordersSplitVertMode = BordersSplitMode.Square;
      }
      this._serializeFlags = flags;
    }

    /// <summary>
    /// XML reads the raw flags here. Writing them goes through SetSerializeFlags, so loading an XML
    /// Flags attribute also updates the split and border fields.
    /// </summary>
    [XmlAttribute("Flags")]
    private int SerializeFlags
    {
      get
      {
        return this._serializeFlags;
      }
      set
      {
        this.SetSerializeFlags(value);
      }
    }

    protected virtual bool ShouldSerializeFlags()
    {
      return this._serializeFlags != this.GetDefaultFlags();
    }

    /// <summary>
    /// A null name and an empty name both count as unset, so neither is written.
    /// </summary>
    protected virtual bool ShouldSerializeName()
    {
      if (this._name != null)
        return this._name.Length > 0;
      return false;
    }

    protected virtual bool ShouldSerializeX()
    {
      return !this._x.IsAuto;
    }

    protected virtual bool ShouldSerializeY()
    {
      return !this._y.IsAuto;
    }

    /// <summary>
    /// Uses Equals against the virtual default, so a subclass whose default width is not Auto still
    /// leaves out its untouched width.
    /// </summary>
    protected virtual bool ShouldSerializeWidth()
    {
      return !this._width.Equals((object) this.GetDefaultWidth());
    }

    protected virtual bool ShouldSerializeHeight()
    {
      return !this._height.Equals((object) this.DefaultHeight());
    }

    protected virtual bool ShouldSerializeSplitVertBehavior()
    {
      return this._splitVertBehavior != this.GetDefaultSplitVertBehavior();
    }

    protected virtual bool ShouldSerializeSplitHorzBehavior()
    {
      return this._splitHorzBehavior != this.DefaultSplitHorzBehavior();
    }

    protected virtual bool ShouldSerializeStyle()
    {
      return this._style != null && this._style.ShouldSerialize();
    }

    protected virtual bool ShouldSerializeChildren()
    {
      return this.HasChildren;
    }

    /// <summary>
    /// Finds a public instance constructor taking a C1PrintDocument and calls it with this
    /// document. If a subclass has no such constructor, GetConstructor returns null and the Invoke
    /// call throws.
    /// </summary>
    protected virtual RenderObject CreateSame()
    {
      return (RenderObject) this.GetType().GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, (System.Reflection.Binder) null, new System.Type[1]
      {
        typeof (C1PrintDocument)
      }, (System.Reflection.ParameterModifier[]) null).Invoke(new object[1]
      {
        (object) this._document
      });
    }

    /// <summary>
    /// Sets every field whose default can vary by subclass. Anything not set here (stacking,
    /// z-order, visibility, border modes) starts at its type's zero value, which the native writer
    /// also uses as the default.
    /// </summary>
    protected virtual void InitRenderObject()
    {
      this._width = this.GetDefaultWidth();
      this._height = this.DefaultHeight();
      this._serializeFlags = this.GetDefaultFlags();
      this._splitVertBehavior = this.GetDefaultSplitVertBehavior();
      this._splitHorzBehavior = this.DefaultSplitHorzBehavior();
      this._clip = this.DefaultClip();
    }

    protected virtual bool DefaultClip()
    {
      return true;
    }

    protected virtual Unit GetDefaultWidth()
    {
      return Unit.Auto;
    }

    protected virtual Unit DefaultHeight()
    {
      return Unit.Auto;
    }

    protected virtual int GetDefaultFlags()
    {
      return 0;
    }

    protected virtual SplitBehaviorEnum GetDefaultSplitVertBehavior()
    {
      return SplitBehaviorEnum.Never;
    }

    protected virtual SplitBehaviorEnum DefaultSplitHorzBehavior()
    {
      return SplitBehaviorEnum.Never;
    }

    /// <summary>
    /// Tests mask bits within _serializeFlags. IsKeepTogether uses this helper.
    /// </summary>
    protected bool HasFlag(int mask)
    {
      return ConversionHelpers.HasFlag(this._serializeFlags, mask);
    }

    protected void SetFlag(int mask, bool value)
    {
      ConversionHelpers.SetFlag(ref this._serializeFlags, mask, value);
    }

    /// <summary>
    /// Empty hooks called from the collection notices. The child hooks run on the parent and the
    /// parent hooks run on the child, after the document has been pushed down.
    /// </summary>
    protected internal virtual void OnChildAdd(RenderObject child)
    {
    }

    protected internal virtual void OnChildRemove(RenderObject child)
    {
    }

    protected internal virtual void OnParentAdd(RenderObject parent)
    {
    }

    protected internal virtual void OnParentRemove(RenderObject parent)
    {
    }

    protected virtual Unit GetWidthValue()
    {
      return this._width;
    }

    protected virtual void SetWidthValue(Unit value)
    {
      this._width = value;
    }

    protected virtual Unit GetHeightValue()
    {
      return this._height;
    }

    protected virtual void SetHeightValue(Unit value)
    {
      this._height = value;
    }

    protected virtual void SetSplitVertBehavior(SplitBehaviorEnum value)
    {
      this._splitVertBehavior = value;
    }

    protected virtual void SetSplitHorzBehavior(SplitBehaviorEnum value)
    {
      this._splitHorzBehavior = value;
    }

    /// <summary>
    /// Called by a child's IStyleOwner lookup with the child itself. The base returns null, meaning
    /// this parent supplies no value; subclasses such as containers can return per-child values.
    /// </summary>
    protected virtual object GetAmbientPropValueForChild(RenderObject child, int propId, PropertyContext flags)
    {
      return (object) null;
    }

    protected virtual object GetNonAmbientPropValueForChild(RenderObject child, int propId, PropertyContext flags)
    {
      return (object) null;
    }

    /// <summary>
    /// Lets a subclass refuse to copy children in AssignFrom even when the caller asks for it.
    /// </summary>
    protected virtual bool GetAssignChildren()
    {
      return true;
    }

    /// <summary>
    /// Raw access to the flag bits with no side effects, unlike the SerializeFlags setter, which
    /// also rewrites the split and border fields.
    /// </summary>
    protected int Flags
    {
      get
      {
        return this._serializeFlags;
      }
      set
      {
        this._serializeFlags = value;
      }
    }

    /// <summary>
    /// Walks from this node up through every ancestor. A Collapse setting anywhere on the path
    /// hides this node.
    /// </summary>
    internal bool IsCollapsed()
    {
      for (RenderObject current = this; current != null; current = current.Parent)
      {
        if (current.Visibility == VisibilityEnum.Collapse)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Makes the object fill the page behind other content. A z-order of 0 becomes int.MinValue, so
    /// the object sorts below all others.
    /// </summary>
    internal void ApplyFirstPageLayout()
    {
      if (this._zOrder == 0)
        this._zOrder = int.MinValue;
      // If the caller has set any of position or size away from its default, layout is left as
      // given. Only the z-order change above still applies.
      if (this.ShouldSerializeX() || this.ShouldSerializeY() || (this.ShouldSerializeWidth() || this.ShouldSerializeHeight()))
        return;
      this._x = (Unit) LengthBase.Auto;
      this._y = (Unit) LengthBase.Auto;
      // Auto position plus page-sized width and height, given as page-relative references so they
      // follow the page dimensions.
      this._width = (Unit) LengthRef.Predefined.PageWidth;
      this._height = (Unit) LengthRef.Predefined.PageHeight;
    }

    /// <summary>
    /// Same as ApplyFirstPageLayout, except that an unset z-order becomes int.MaxValue, so the
    /// object sorts above all others.
    /// </summary>
    internal void ApplyLastPageLayout()
    {
      if (this._zOrder == 0)
        this._zOrder = int.MaxValue;
      if (this.ShouldSerializeX() || this.ShouldSerializeY() || (this.ShouldSerializeWidth() || this.ShouldSerializeHeight()))
        return;
      this._x = (Unit) LengthBase.Auto;
      this._y = (Unit) LengthBase.Auto;
      this._width = (Unit) LengthRef.Predefined.PageWidth;
      this._height = (Unit) LengthRef.Predefined.PageHeight;
    }

    /// <summary>
    /// Recursive: every descendant and both layout changes receive the new document. Children that
    /// already exist are therefore rebound too.
    /// </summary>
    internal void SetDocument(C1PrintDocument doc)
    {
      this._document = doc;
      if (this.HasChildren)
      {
        foreach (object obj in this._children)
          ((RenderObject) obj).SetDocument(doc);
      }
      LayoutChangeBase layoutChangeAfter = this._layoutChangeAfter;
      if (layoutChangeAfter != null)
        layoutChangeAfter.AttachDocument(this._document);
      LayoutChangeBase layoutChangeBefore = this._layoutChangeBefore;
      if (layoutChangeBefore == null)
        return;
      layoutChangeBefore.AttachDocument(this._document);
    }

    /// <summary>
    /// Adds fonts from this node's style and its break layouts, then recurses into all children. A
    /// node without a style adds none of its own.
    /// </summary>
    internal virtual void GetFonts(C1PrintDocument.FontCollector list)
    {
      if (this._style != null)
        list.AddStyleFonts(this._style);
      if (this._layoutChangeBefore != null)
        this._layoutChangeBefore.GetFonts(list);
      if (this._layoutChangeAfter != null)
        this._layoutChangeAfter.GetFonts(list);
      if (!this.HasChildren)
        return;
      foreach (RenderObject child in this.Children)
        child.GetFonts(list);
    }

    /// <summary>
    /// A collapsed node reports Unit.Empty. When the node is in a table cell and its width is
    /// relative to the parent, the result depends on every column the cell spans.
    /// </summary>
    internal virtual Unit ComputeWidth()
    {
      if (this.IsCollapsed())
        return Unit.Empty;
      if (this._tableCell == null)
        return this.Width;
      if (!this.Width.IsParentWidth && !this.Width.IsParent)
        return this.Width;
      // Example: a cell at column 2 spanning 2 returns Auto only if columns 2 and 3 both size
      // automatically. The first fixed column returns the stated Width instead.
      for (int index = 0; index < this._tableCell.SpanCols; ++index)
      {
        if (!this._tableCell.Table.Cols.IsVectorAutoSize(this._tableCell.Col + index))
          return this.Width;
      }
      return Unit.Auto;
    }

    /// <summary>
    /// Mirrors ComputeWidth, checking the rows the cell spans.
    /// </summary>
    internal virtual Unit ComputeHeight()
    {
      if (this.IsCollapsed())
        return Unit.Empty;
      if (this._tableCell == null)
        return this.Height;
      if (!this.Height.IsParentHeight && !this.Height.IsParent)
        return this.Height;
      for (int index = 0; index < this._tableCell.SpanRows; ++index)
      {
        if (!this._tableCell.Table.Rows.IsVectorAutoSize(this._tableCell.Row + index))
          return this.Height;
      }
      return Unit.Auto;
    }

    internal Unit ResolvedWidth
    {
      get
      {
        return this.ComputeWidth();
      }
    }

    internal Unit ResolvedHeight
    {
      get
      {
        return this.ComputeHeight();
      }
    }

    internal IRenderObjectList OwnerLink
    {
      get
      {
        return this._parentCollection;
      }
      set
      {
        this._parentCollection = value;
      }
    }

    internal TableCell TableCellRef
    {
      get
      {
        return this._tableCell;
      }
      set
      {
        this._tableCell = value;
      }
    }

    /// <summary>
    /// Copies with children, anchors, hyperlink and styles as requested, but never the name.
    /// </summary>
    public void CopyFrom(RenderObject src, bool deep, bool assignChildren)
    {
      this.CopyFromWithFlags(src, deep, assignChildren, true, true);
    }

    public void CopyFromWithFlags(RenderObject src, bool deep, bool assignChildren, bool assignAnchors, bool assignHyperlink)
    {
      this.AssignFrom(src, deep, assignChildren, assignAnchors, assignHyperlink, false, true);
    }

    /// <summary>
    /// Value fields are copied as they are, including the table-cell and page-numbering references,
    /// which end up shared with the source. Layout changes and the hyperlink are copied with
    /// CreateCopy. The document, parent collection, keep-together target and border-split modes are
    /// not touched. The deep argument only travels down to the cloned children.
    /// </summary>
    public virtual void AssignFrom(RenderObject src, bool deep, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignName, bool assignStyles)
    {
      this._userData = src._userData;
      this._serializeFlags = src._serializeFlags;
      this._stacking = src._stacking;
      this._x = src._x;
      this._y = src._y;
      this._width = src._width;
      this._height = src._height;
      this._tableCell = src._tableCell;
      this._zOrder = src._zOrder;
      this._pageNumberingChange = src._pageNumberingChange;
      this._splitHorzBehavior = src._splitHorzBehavior;
      this._splitVertBehavior = src._splitVertBehavior;
      this._visibility = src._visibility;
      this._clip = src._clip;
      // Left false by the Copy and Clone helpers, so names, which the parent collection registers,
      // are not duplicated.
      if (assignName)
        this.Name = src.Name;
      if (src._layoutChangeBefore != null)
        this._layoutChangeBefore = src._layoutChangeBefore.CreateCopy();
      else
        this._layoutChangeBefore = (LayoutChangeBase) null;
      if (src._layoutChangeAfter != null)
        this._layoutChangeAfter = src._layoutChangeAfter.CreateCopy();
      else
        this._layoutChangeAfter = (LayoutChangeBase) null;
      // Reading Style creates this object's inline style if needed before copying non-inherited
      // values. A source without a style clears this one.
      if (assignStyles)
      {
        if (src._style != null)
          this.Style.AssignNonInheritedFrom(src.Style);
        else
          this._style = (Style) null;
      }
      // Source anchors are added to this object's existing collection, and anchors already there
      // stay in it.
      if (assignAnchors)
      {
        if (src.HasAnchors)
        {
          foreach (C1Anchor anchor in src.Anchors)
            this.Anchors.Add(anchor);
        }
        else
          this._anchors = (C1AnchorCollection) null;
      }
      if (assignHyperlink)
      {
        if (src.Hyperlink != null)
          this._hyperlink = src.Hyperlink.CreateCopy();
        else
          this._hyperlink = (C1Hyperlink) null;
      }
      // Children are appended as fresh clones made with the same options, so each clone goes
      // through OnInsertComplete and takes this object's document.
      if (!assignChildren || !this.GetAssignChildren())
        return;
      if (src.HasChildren)
      {
        foreach (RenderObject child in src.Children)
          this.Children.Add(child.CloneWith(deep, assignChildren, assignAnchors, assignHyperlink, assignName, assignStyles));
      }
      else
        this._children = (RenderObjectCollection) null;
    }

    public void CopyFromAll(RenderObject src)
    {
      this.CopyFromWithFlags(src, true, true, true, true);
    }

    public RenderObject Clone(bool deep, bool assignChildren)
    {
      return this.CloneSelective(deep, assignChildren, true, true);
    }

    /// <summary>
    /// Creates an instance of the same runtime type, bound to this object's document, then fills it
    /// with AssignFrom. The result is detached and has no parent.
    /// </summary>
    public RenderObject CloneWith(bool deep, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignName, bool assignStyles)
    {
      RenderObject renderObject = this.CreateSame();
      renderObject.AssignFrom(this, deep, assignChildren, assignAnchors, assignHyperlink, assignName, assignStyles);
      return renderObject;
    }

    public RenderObject CloneSelective(bool deep, bool assignChildren, bool assignAnchors, bool assignHyperlink)
    {
      return this.CloneWith(deep, assignChildren, assignAnchors, assignHyperlink, false, true);
    }

    public RenderObject CloneDeep()
    {
      return this.CloneSelective(true, true, true, true);
    }

    /// <summary>
    /// Counts page layout objects from page-break layout changes, plus one for each descendant.
    /// Example: a node with two children, each with no breaks and no children, returns 2.
    /// </summary>
    public int CountPages()
    {
      int num = 0;
      LayoutChangeNewPage layoutChangeBefore = this._layoutChangeBefore as LayoutChangeNewPage;
      if (layoutChangeBefore != null && layoutChangeBefore.Layout != null)
        num += layoutChangeBefore.Layout.GetObjectCount();
      LayoutChangeNewPage layoutChangeAfter = this._layoutChangeAfter as LayoutChangeNewPage;
      if (layoutChangeAfter != null && layoutChangeAfter.Layout != null)
        num += layoutChangeAfter.Layout.GetObjectCount();
      if (this.HasChildren)
      {
        foreach (RenderObject child in this.Children)
          num += 1 + child.CountPages();
      }
      return num;
    }

    public int CountChildren()
    {
      int num = 0;
      if (this.HasChildren)
        num += this.Children.TotalCount();
      return num;
    }

    /// <summary>
    /// Stored as a bit in _serializeFlags, so it is saved with native field 6 and the XML Flags
    /// attribute.
    /// </summary>
    public bool IsKeepTogether
    {
      get
      {
        return this.HasFlag(KeepTogetherFlag);
      }
      set
      {
        this.SetFlag(KeepTogetherFlag, value);
      }
    }

    public BordersSplitMode BordersSplitVertMode
    {
      get
      {
        return this._bordersSplitVertMode;
      }
      set
      {
        this._bordersSplitVertMode = value;
      }
    }

    public BordersSplitMode BordersSplitHorzMode
    {
      get
      {
        return this._bordersSplitHorzMode;
      }
      set
      {
        this._bordersSplitHorzMode = value;
      }
    }

    /// <summary>
    /// Nearest ancestor that is a RenderTable, starting from the parent. The node itself is never
    /// returned.
    /// </summary>
    public RenderTable ParentTable
    {
      get
      {
        for (RenderObject parent = this.Parent; parent != null; parent = parent.Parent)
        {
          RenderTable renderTable = parent as RenderTable;
          if (renderTable != null)
            return renderTable;
        }
        return (RenderTable) null;
      }
    }

    /// <summary>
    /// Climbs to the ancestor that sits directly inside a RenderTable and returns that ancestor's
    /// cell row. The result is -1 when no table lies above.
    /// </summary>
    public int RowIndex
    {
      get
      {
        for (RenderObject renderObject = this; renderObject != null; renderObject = renderObject.Parent)
        {
          if (renderObject.Parent is RenderTable)
            return renderObject.Cell.Row;
        }
        return -1;
      }
    }

    public int ColumnIndex
    {
      get
      {
        for (RenderObject renderObject = this; renderObject != null; renderObject = renderObject.Parent)
        {
          if (renderObject.Parent is RenderTable)
            return renderObject.Cell.Col;
        }
        return -1;
      }
    }

    public bool Clip
    {
      get
      {
        return this._clip;
      }
      set
      {
        this._clip = value;
      }
    }

    public C1PrintDocument Document
    {
      get
      {
        return this._document;
      }
    }

    /// <summary>
    /// The collection holding this node, viewed as a RenderObjectCollection. It is null when the
    /// node is detached or held by another kind of list.
    /// </summary>
    public RenderObjectCollection ChildCollection
    {
      get
      {
        return this._parentCollection as RenderObjectCollection;
      }
    }

    /// <summary>
    /// Linear lookup through the owning collection. A detached node returns -1.
    /// </summary>
    public int IndexInOwner
    {
      get
      {
        if (this._parentCollection != null)
          return this._parentCollection.IndexOf(this);
        return -1;
      }
    }

    /// <summary>
    /// Derived from the owning collection, not stored, so moving the node to another collection
    /// changes its parent.
    /// </summary>
    public RenderObject Parent
    {
      get
      {
        if (this._parentCollection != null)
          return this._parentCollection.Owner;
        return (RenderObject) null;
      }
    }

    [XmlAttribute("Name")]
    public string Name
    {
      get
      {
        return this._name;
      }
      set
      {
        if (this._name == value)
          return;
        // A non-empty name is registered with the owning collection before it is stored. If
        // Register throws, the old name stays. Detached nodes and empty names skip registration.
        if (value != null && value.Length > 0 && this._parentCollection != null)
        {
          this._parentCollection.Register(this, value);
          this._name = value;
        }
        else if (value == null)
          this._name = string.Empty;
        else
          this._name = value;
      }
    }

    public object UserData
    {
      get
      {
        return this._userData;
      }
      set
      {
        this._userData = value;
      }
    }

    public bool HasChildren
    {
      get
      {
        if (this._children != null)
          return this._children.Count > 0;
        return false;
      }
    }

    /// <summary>
    /// Created on first read with this node as its owner, so inserts into it report back through
    /// ICollectionOwner.
    /// </summary>
    public RenderObjectCollection Children
    {
      get
      {
        if (this._children == null)
          this._children = new RenderObjectCollection((ICollectionOwner) this);
        return this._children;
      }
    }

    public StackingRulesEnum Stacking
    {
      get
      {
        return this._stacking;
      }
      set
      {
        this._stacking = value;
      }
    }

    public SplitBehaviorEnum SplitVertBehavior
    {
      get
      {
        return this._splitVertBehavior;
      }
      set
      {
        this.SetSplitVertBehavior(value);
      }
    }

    public SplitBehaviorEnum SplitHorzBehavior
    {
      get
      {
        return this._splitHorzBehavior;
      }
      set
      {
        this.SetSplitHorzBehavior(value);
      }
    }

    /// <summary>
    /// True for SplitIfLarge, SplitIfNeeded and SplitNewPage. Setting it writes the field directly,
    /// choosing SplitIfNeeded or Never, and bypasses the virtual SetSplitHorzBehavior.
    /// </summary>
    [Obsolete("Use SplitHorzBehavior instead", false)]
    public bool SplitHorzLegacy
    {
      get
      {
        if (this._splitHorzBehavior != SplitBehaviorEnum.SplitIfLarge && this._splitHorzBehavior != SplitBehaviorEnum.SplitIfNeeded)
          return this._splitHorzBehavior == SplitBehaviorEnum.SplitNewPage;
        return true;
      }
      set
      {
        this._splitHorzBehavior = value ? SplitBehaviorEnum.SplitIfNeeded : SplitBehaviorEnum.Never;
      }
    }

    [Obsolete("Use SplitVertBehavior instead", false)]
    public bool SplitVertLegacy
    {
      get
      {
        if (this._splitVertBehavior != SplitBehaviorEnum.SplitIfLarge && this._splitVertBehavior != SplitBehaviorEnum.SplitIfNeeded)
          return this._splitVertBehavior == SplitBehaviorEnum.SplitNewPage;
        return true;
      }
      set
      {
        this._splitVertBehavior = value ? SplitBehaviorEnum.SplitIfNeeded : SplitBehaviorEnum.Never;
      }
    }

    public int ZOrder
    {
      get
      {
        return this._zOrder;
      }
      set
      {
        this._zOrder = value;
      }
    }

    public Unit X
    {
      get
      {
        return this._x;
      }
      set
      {
        // Auto itself is allowed, but a compound expression that depends on auto is rejected,
        // because a coordinate must resolve without it.
        if (!value.IsAuto && value.DependsOnAuto)
          throw new Exception(string.Format("[{0}] cannot be used as a coordinate of an object because it uses 'auto' in the expression.", (object) value));
        this._x = value;
      }
    }

    public Unit Y
    {
      get
      {
        return this._y;
      }
      set
      {
        if (!value.IsAuto && value.DependsOnAuto)
          throw new Exception(string.Format("[{0}] cannot be used as a coordinate of an object because it uses 'auto' in the expression.", (object) value));
        this._y = value;
      }
    }

    /// <summary>
    /// Goes through the virtual accessors, so subclasses can store or compute width elsewhere.
    /// ComputeWidth reads this property, not the field.
    /// </summary>
    public Unit Width
    {
      get
      {
        return this.GetWidthValue();
      }
      set
      {
        this.SetWidthValue(value);
      }
    }

    public Unit Height
    {
      get
      {
        return this.GetHeightValue();
      }
      set
      {
        this.SetHeightValue(value);
      }
    }

    /// <summary>
    /// Any layout change that is not a line or column break reports Page, including layout changes
    /// of other types.
    /// </summary>
    public BreakEnum BreakBefore
    {
      get
      {
        if (this._layoutChangeBefore == null)
          return BreakEnum.None;
        if (this._layoutChangeBefore is LayoutChangeNewLine)
          return BreakEnum.Line;
        if (this._layoutChangeBefore is LayoutChangeNewColumn)
          return BreakEnum.Column;
        return BreakEnum.Page;
      }
      // Each set creates a new layout change with default settings, replacing any configured one.
      // None and any other value remove it.
      set
      {
        switch (value)
        {
          case BreakEnum.Line:
            this._layoutChangeBefore = new LayoutChangeNewLine();
            break;
          case BreakEnum.Column:
            this._layoutChangeBefore = new LayoutChangeNewColumn();
            break;
          case BreakEnum.Page:
            this._layoutChangeBefore = new LayoutChangeNewPage();
            break;
          default:
            this._layoutChangeBefore = (LayoutChangeBase) null;
            break;
        }
      }
    }

    public BreakEnum BreakAfter
    {
      get
      {
        if (this._layoutChangeAfter == null)
          return BreakEnum.None;
        if (this._layoutChangeAfter is LayoutChangeNewLine)
          return BreakEnum.Line;
        if (this._layoutChangeAfter is LayoutChangeNewColumn)
          return BreakEnum.Column;
        return BreakEnum.Page;
      }
      set
      {
        switch (value)
        {
          case BreakEnum.Line:
            this._layoutChangeAfter = new LayoutChangeNewLine();
            break;
          case BreakEnum.Column:
            this._layoutChangeAfter = new LayoutChangeNewColumn();
            break;
          case BreakEnum.Page:
            this._layoutChangeAfter = new LayoutChangeNewPage();
            break;
          default:
            this._layoutChangeAfter = (LayoutChangeBase) null;
            break;
        }
      }
    }

    /// <summary>
    /// Attaches the current document to the new layout change. If the node has no document yet,
    /// SetDocument attaches it later.
    /// </summary>
    public LayoutChangeBase LayoutChangeBefore
    {
      get
      {
        return this._layoutChangeBefore;
      }
      set
      {
        this._layoutChangeBefore = value;
        if (this._layoutChangeBefore == null)
          return;
        this._layoutChangeBefore.AttachDocument(this.Document);
      }
    }

    public LayoutChangeBase LayoutChangeAfter
    {
      get
      {
        return this._layoutChangeAfter;
      }
      set
      {
        this._layoutChangeAfter = value;
        if (this._layoutChangeAfter == null)
          return;
        this._layoutChangeAfter.AttachDocument(this.Document);
      }
    }

    /// <summary>
    /// Created on first read as an inline style owned by this node. ShouldSerializeStyle and
    /// HasStyle check the field so they do not create one.
    /// </summary>
    public Style Style
    {
      get
      {
        if (this._style == null)
          this._style = C1.TalreNex.Style.CreateInlineStyle((IStyleOwner) this);
        return this._style;
      }
    }

    [Obsolete("Use BordersSplitHorzMode instead.", false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool BordersSplitHorzLegacy
    {
      get
      {
        return this.BordersSplitHorzMode != BordersSplitMode.None;
      }
      set
      {
        this.BordersSplitHorzMode = value ? BordersSplitMode.Square : BordersSplitMode.None;
      }
    }

    [Obsolete("Use BordersSplitVertMode instead.", false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool BordersSplitVertLegacy
    {
      get
      {
        return this.BordersSplitVertMode != BordersSplitMode.None;
      }
      set
      {
        this.BordersSplitVertMode = value ? BordersSplitMode.Square : BordersSplitMode.None;
      }
    }

    public PageNumberingChange PageNumbering
    {
      get
      {
        return this._pageNumberingChange;
      }
      set
      {
        this._pageNumberingChange = value;
      }
    }

    public C1Hyperlink Hyperlink
    {
      get
      {
        return this._hyperlink;
      }
      set
      {
        this._hyperlink = value;
      }
    }

    public C1AnchorCollection Anchors
    {
      get
      {
        if (this._anchors == null)
          this._anchors = new C1AnchorCollection();
        return this._anchors;
      }
    }

    public bool HasAnchors
    {
      get
      {
        if (this._anchors != null)
          return this._anchors.Count > 0;
        return false;
      }
    }

    public TableCell Cell
    {
      get
      {
        return this._tableCell;
      }
    }

    /// <summary>
    /// The target must be another object with the same parent. Two detached objects both have a
    /// null parent and therefore pass the check.
    /// </summary>
    public RenderObject KeepTogether
    {
      get
      {
        return this._keepTogether;
      }
      set
      {
        if (this._keepTogether == value)
          return;
        if (value != null)
        {
          if (value == this)
            throw new ArgumentException("KeepTogether property cannot be set to the current object.");
          if (value.Parent != this.Parent)
            throw new ArgumentException("Object assigned to KeepTogether property must have the same parent as the current object.");
        }
        this._keepTogether = value;
      }
    }

    public VisibilityEnum Visibility
    {
      get
      {
        return this._visibility;
      }
      set
      {
        this._visibility = value;
      }
    }

    object IStyleOwner.GetProp(int propId, PropertyContext flags)
    {
      return (object) null;
    }

    /// <summary>
    /// Asks the parent for a value tailored to this child. A root node returns null.
    /// </summary>
    object IStyleOwner.GetAmbientPropValue(int propId, PropertyContext flags)
    {
      RenderObject parent = this.Parent;
      if (parent == null)
        return (object) null;
      return parent.GetAmbientPropValueForChild(this, propId, flags);
    }

    object IStyleOwner.GetNonAmbientPropValue(int propId, PropertyContext flags)
    {
      RenderObject parent = this.Parent;
      if (parent == null)
        return (object) null;
      return parent.GetNonAmbientPropValueForChild(this, propId, flags);
    }

    bool IStyleOwner.HasStyle
    {
      get
      {
        return this._style != null;
      }
    }

    Style IStyleOwner.Style
    {
      get
      {
        return this.Style;
      }
    }

    /// <summary>
    /// The parent chain ends at the document, so style inheritance continues into document-level
    /// settings for root nodes.
    /// </summary>
    IStyleOwner IStyleOwner.AmbientParent
    {
      get
      {
        RenderObject parent = this.Parent;
        if (parent != null)
          return (IStyleOwner) parent;
        return (IStyleOwner) this._document;
      }
    }

    Dictionary IStyleOwner.Dictionary
    {
      get
      {
        if (this.Document != null)
          return this.Document.Dictionary;
        return (Dictionary) null;
      }
    }

    void ICollectionOwner.OnClear(object coll)
    {
    }

    void ICollectionOwner.OnClearComplete(object coll)
    {
    }

    void ICollectionOwner.OnInsert(object coll, int index, object item)
    {
    }

    /// <summary>
    /// Only insertions into the child collection matter here, so notices from other collections are
    /// ignored. The document is pushed down first, so the add hooks already see the child bound to
    /// it.
    /// </summary>
    void ICollectionOwner.OnInsertComplete(object coll, int index, object item)
    {
      if (coll != this._children)
        return;
      RenderObject obj = (RenderObject) item;
      obj.SetDocument(this._document);
      this.OnChildAdd(obj);
      obj.OnParentAdd(this);
    }

    void ICollectionOwner.OnRemove(object coll, int index, object item)
    {
    }

    /// <summary>
    /// Unlike insertion, removal leaves the child's document as it is.
    /// </summary>
    void ICollectionOwner.OnRemoveComplete(object coll, int index, object item)
    {
      if (coll != this._children)
        return;
      RenderObject renderObject = (RenderObject) item;
      this.OnChildRemove(renderObject);
      renderObject.OnParentRemove(this);
    }

    void ICollectionOwner.OnSet(object coll, int index, object oldItem, object newItem)
    {
    }

    /// <summary>
    /// Replacing a child sends remove notices for the old item and add notices for the new item.
    /// </summary>
    void ICollectionOwner.OnSetComplete(object coll, int index, object oldItem, object item)
    {
      // Notices from collections other than the child collection are ignored. The old child's
      // hooks run before the new child is bound to the document.
      if (coll != this._children)
        return;
      RenderObject oldObject = (RenderObject) oldItem;
      this.OnChildRemove(oldObject);
      oldObject.OnParentRemove(this);
      RenderObject renderObject = (RenderObject) item;
      renderObject.SetDocument(this._document);
      this.OnChildAdd(renderObject);
      renderObject.OnParentAdd(this);
    }

    /// <summary>
    /// Set by the collection that takes this node in. A value that is not an IRenderObjectList
    /// makes the cast throw.
    /// </summary>
    object IOwnedCollectionItem.Owner
    {
      get
      {
        return (object) this._parentCollection;
      }
      set
      {
        this._parentCollection = (IRenderObjectList) value;
      }
    }

    void IC1NativeSerializable.Serialize(NativeWriter writer)
    {
      this.NS_Serialize(writer);
    }

    void IC1NativeSerializable.Deserialize(NativeReader reader)
    {
      this.NS_Deserialize(reader);
    }
  }
}
