/*
 * Serves as the base for a table row or column that carries explicit settings: size, visibility
 * flag, split and page-break behavior, sizing mode, and two styles created on demand. A vector
 * belongs to a TableVectorCollection and is identified by its ordinal, which the collection keeps
 * sorted and shifts on insert or delete. Native serialization writes each field under a numbered
 * id only when it differs from its default. Reading calls the virtual NS_DeserializeProp once per
 * stored field, so subclasses can claim their own ids. Ambient style values come from the owner's
 * groups and then from the table.
 */
namespace C1.TalreNex {
  using System;
  using System.ComponentModel;
  using System.Xml.Serialization;
  using C1.TalreNex.NativeSerialization;

  [ ClassSerializationAttribute( true ) ]
  internal abstract class TableVector : IComparable, IStyleOwner, IDocumentLocation, IC1NativeSerializable
  {
 //Fields
  internal const int c_flgCanSplit = 0x1;
  /// <summary>
  /// The visible bit is stored inverted: set means hidden, so a zero flags value leaves the vector
  /// visible.
  /// </summary>
  internal const int c_flgVisible = 0x2;
  internal const int c_flgMax = 0x4;

  internal const PageBreakBehaviorEnum c_DefPageBreakBehavior = PageBreakBehaviorEnum.Default;
  internal const TableSizingModeEnum c_DefSizingMode = TableSizingModeEnum.Default;
  internal const SplitBehaviorEnum c_DefSplitBehavior = SplitBehaviorEnum.Never;
  internal const int c_DefFlags = 0x0;

  [ MemberMarkerAttribute ] private TableVectorCollection _owner;

  /// <summary>
  /// Unit.Auto means no explicit size; ShouldSerializeSize and the native writer both treat it as
  /// the default.
  /// </summary>
  [ XmlAttribute( "Size" ) ]
  private Unit _size = Unit.Auto;

  [ XmlAttribute( "Number" ) ]
  private int _ordinal;

  private int _flags = 0;

  [ ValueMarkerAttribute ]
  [ XmlElement( "Style" ) ]
  [ SerializationTypeAttribute( C1.TalreNex.Serialization.C1TypeSerializationEnum.None ) ]
  private Style _style = null;

  [ ValueMarkerAttribute ]
  [ XmlElement( "CellStyle" ) ]  
  [ SerializationTypeAttribute( C1.TalreNex.Serialization.C1TypeSerializationEnum.None ) ]
  private Style _cellStyle;

  [ XmlAttribute( "PageBreakBehavior" ) ]
  [ DefaultValue( c_DefPageBreakBehavior ) ]
  private PageBreakBehaviorEnum _pageBreakBehavior = 
   c_DefPageBreakBehavior;

  [XmlAttribute( "SizingMode" )]
  [ DefaultValue( c_DefSizingMode ) ]
  private TableSizingModeEnum _sizingMode = c_DefSizingMode;


  [XmlAttribute( "SplitBehavior" )]
  [ DefaultValue( c_DefSplitBehavior ) ]
  private SplitBehaviorEnum _splitBehavior = c_DefSplitBehavior;

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    internal const int c_pidFirst = 1;
  private const int c_pidOrdinal = 1;
  private const int c_pidFlags = 2;
  private const int c_pidSize = 3;
  private const int c_pidStyle = 4;
  private const int c_pidCellStyle = 5;
  private const int c_pidPageBreakBehavior = 6;
  private const int c_pidSizingMode = 7;
  private const int c_pidSplitBehavior = 8;
  
//Constructor

  internal TableVector()
  {

  }
  
  internal TableVector( TableVectorCollection owner, int ordinal ) {
   _owner = owner;
   _ordinal = ordinal;
  }

//Method

  internal abstract TableCell GetCell( int rowColOrdinal );

  internal virtual void NS_Serialize( NativeWriter writer ) {
   // Ordinal and flags are skipped when zero, so a reader that finds no entry keeps the zero from
   // field initialization.
   writer.WriteInt32FieldIfChanged( c_pidOrdinal, _ordinal, 0 ); 
   writer.WriteInt32FieldIfChanged( c_pidFlags, _flags, 0 );
   writer.WriteSerializableFieldIfChanged( c_pidSize, _size, Unit.Auto );
   writer.WriteStyleField( c_pidStyle, _style );
   writer.WriteStyleField( c_pidCellStyle, _cellStyle );
   writer.WriteVarInt64FieldIfChanged( c_pidPageBreakBehavior, (int)_pageBreakBehavior, (int)c_DefPageBreakBehavior );
   writer.WriteVarInt64FieldIfChanged( c_pidSizingMode, (int)_sizingMode, (int)c_DefSizingMode );
   writer.WriteVarInt64FieldIfChanged( c_pidSplitBehavior, (int)_splitBehavior, (int)c_DefSplitBehavior );
  }
 
  internal virtual void NS_Deserialize( NativeReader reader ) {
   // The owner is not stored in the stream; it is taken from the reader context's ParentObject, so
   // a vector must be read as a child of a TableVectorCollection or this cast fails.
   _owner = (TableVectorCollection)((NativeReaderContext)reader).Context.ParentObject;

   // Each true ReadFlag announces one more field, and the reader exposes that field's id as
   // Position.
   while ( reader.ReadFlag() ) {
    NS_DeserializeProp( reader );
   }
  }
 
  internal virtual void NS_DeserializeProp( NativeReader reader ) {
   // Subclasses test their own ids before calling here; this switch handles ids 1 to 8.
   switch ( reader.Position ) {
    case TableVector.c_pidOrdinal:
     _ordinal = reader.ReadInt32();
     break;
    case TableVector.c_pidFlags:
     _flags = reader.ReadInt32();
     break;
    case TableVector.c_pidSize:
     reader.ReadSerializable( ref _size );
     break;
    case TableVector.c_pidStyle:
     _style = reader.ReadStyle( _style );
     break;
    case TableVector.c_pidCellStyle:
     _cellStyle = reader.ReadStyle( _cellStyle );
     break;
    case TableVector.c_pidPageBreakBehavior:
     _pageBreakBehavior = (PageBreakBehaviorEnum)reader.ReadVarInt64();
     break;
    case TableVector.c_pidSizingMode:
     _sizingMode = (TableSizingModeEnum)reader.ReadVarInt64();
     break;
    case TableVector.c_pidSplitBehavior:
     _splitBehavior = (SplitBehaviorEnum)reader.ReadVarInt64();
     break;
    default:
     break;
   }
  }
 
 protected bool ShouldSerializeSize() {
  return !_size.IsAuto;
 }

 protected bool ShouldSerializeStyle() {
  return _style != null && _style.ShouldSerialize();
 }

 protected bool ShouldSerializeCellStyle() {
  return _cellStyle != null && _cellStyle.ShouldSerialize();
 }

  /// <summary>
  /// Used only for the XML Flags attribute. The setter compares the CanSplit bit with the default
  /// of zero: a value with that bit, such as 3, sets SplitBehavior to SplitIfNeeded, while a value
  /// without it, such as 2, leaves SplitBehavior as it was. The whole value is then stored in
  /// _flags.
  /// </summary>
  [ XmlAttribute( "Flags" )]
  [ DefaultValue( c_DefFlags ) ]
  private int SerializeFlags {
   get {
    return _flags;
   }
   set {
    int oldValue = c_DefFlags;
    if ((value & c_flgCanSplit) != (oldValue & c_flgCanSplit)) {
     if (( value & c_flgCanSplit ) == 0) {
      _splitBehavior = SplitBehaviorEnum.Never;
     } else {
      _splitBehavior = SplitBehaviorEnum.SplitIfNeeded;
     }
    }

    _flags = value | c_DefFlags;
   }
  }

  internal bool GetFlag( int flagMask ) {
   return ConversionHelpers.HasFlag( _flags, flagMask );
  }

  internal void SetFlag( int flagMask, bool value ) {
   ConversionHelpers.SetFlag( ref _flags, flagMask, value );
  }
 
 internal void GetFonts( C1PrintDocument.FontCollector fonts ) {
  // Collects fonts only from styles that already exist, so gathering fonts never creates an inline
  // style.
  if ( _style != null ) {
   fonts.AddStyleFonts( _style );
  }
  if (_cellStyle != null) {
   fonts.AddStyleFonts( _cellStyle );
  }
 }
 

 internal TableVectorCollection OwnerInt {
  get {
   return _owner;
  }
  set {
   _owner = value;
  }
 }

 internal int OrdinalInt { 
  get {
   return _ordinal;
  }
  set {
   _ordinal = value;
  }
 }

 internal bool HasStyle {
  get {
   return _style != null;
  }
 }

 internal bool HasCellStyle {
  get {
   return _cellStyle != null;
  }
 }

 public virtual void AssignFrom( TableVector source ) {
  // Ordinal and owner are not copied, so the target keeps its place in its own collection.
  _flags = source._flags;
  _pageBreakBehavior = source._pageBreakBehavior;
  _size = source._size;
  _sizingMode = source._sizingMode;
  _splitBehavior = source._splitBehavior;
  
  // Reading the Style property creates the target's inline style if needed before the
  // non-inherited values are copied; when the source has no style, the target's style is cleared.
  if ( source._style != null ) {
   Style.AssignNonInheritedFrom( source.Style );
  } else {
   _style = null;
  }
  
  if ( source._cellStyle != null ) {
   CellStyle.AssignNonInheritedFrom( source.CellStyle );
  } else {
   _cellStyle = null;
  }
 }
 
//Property


  public TableVectorCollection Owner {
   get {
    return _owner;
   }
  }

  public RenderTable Table {
   get {
    // Throws NullReferenceException while the vector has no owner, for example after the
    // parameterless constructor and before deserialization sets one.
    return _owner.Owner;
   }
  }
  
  public int Ordinal {
   get {
    return _ordinal;
   }
  }

  /// <summary>Obsolete. Use 'Ordinal' instead.</summary>
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  [ Obsolete( "Use Ordinal instead.", false ) ] 
  public int Number {
   get {
    return _ordinal;
   }
  }
  
  public Unit Size {
   get {
    return _size;
   }
   set {
    _size = value;
   }
  }

  public PageBreakBehaviorEnum PageBreakBehavior {
   get {
    return _pageBreakBehavior;
   }
   set {
    _pageBreakBehavior = value;
   }
  }
  
  public SplitBehaviorEnum SplitBehavior
  {
   get
   {
    return _splitBehavior;
   }
   set
   {
    _splitBehavior = value;
   }
  }
  
  /// <summary>Obsolete. Use SplitBehavior instead</summary>
  [ Obsolete ( "Use SplitBehavior instead" ) ]
  public bool CanSplit
  {
   get
   {
    // Any of the three split modes counts as splittable. Setting true maps to SplitIfNeeded and
    // false maps to Never, so reading back after a set returns the same bool.
    return _splitBehavior == SplitBehaviorEnum.SplitIfLarge || _splitBehavior == SplitBehaviorEnum.SplitIfNeeded || _splitBehavior == SplitBehaviorEnum.SplitNewPage;
   }
   set
   {
    _splitBehavior = value ? SplitBehaviorEnum.SplitIfNeeded : SplitBehaviorEnum.Never;
   }
  }
 
  public bool Visible {
   get {
    return !GetFlag( c_flgVisible );
   }
   set {
    SetFlag( c_flgVisible, !value );
   }
  }
 
  public Style Style {
   get {
    if ( _style == null ) {
     // Reading Style always returns a style and creates an inline one owned by this vector on
     // first access; HasStyle tests for a style without creating it.
     _style = Style.CreateInlineStyle( this );
    }
    return _style;
   }
  }

  public Style CellStyle {
   get {
    if ( _cellStyle == null ) {
     _cellStyle = Style.CreateInlineStyle( this );
    }
    return _cellStyle;
   }
  }
  
  public TableSizingModeEnum SizingMode {
   get {
    return _sizingMode;
   }
   set {
    _sizingMode = value;
   }
  }
 
//Interface IComparable required for binary search during current vector search

  int IComparable.CompareTo( object obj ) {
   // Accepts either another vector or a boxed int ordinal, so a search can compare by ordinal
   // without building a vector. The sign of the difference gives the order: ordinal 3 against 7
   // gives -4. Any other argument type makes the int cast throw InvalidCastException.
   TableVector dependent = obj as TableVector;
   if ( dependent != null ) {
    return _ordinal - dependent._ordinal;
   } else {
    return _ordinal - (int)obj; 
   }
  }
  
//Interface IStyleOwner

  object IStyleOwner.GetProp( int propKey, PropertyContext context ) {
   return null;
  }

  object IStyleOwner.GetAmbientPropValue( int propKey, PropertyContext context ) {
   // Ambient values for this vector come from the collection's groups by ordinal. GetProp and
   // GetNonAmbientPropValue return null, and AmbientParent sends further lookups to the table.
   return _owner.Groups.GetPropValueNoDefTable( _ordinal, propKey, context );
  }

  object IStyleOwner.GetNonAmbientPropValue( int propKey, PropertyContext context ) {
   return null;
  }

  bool IStyleOwner.HasStyle {
   get {
    return HasStyle;
   }  
  }

  Style IStyleOwner.Style {
   get {
    return Style;
   }
  }
  
  IStyleOwner IStyleOwner.AmbientParent {
   get {
    return Table;
   }
  }

  Dictionary IStyleOwner.Dictionary {
   get {
    // Uses the table's dictionary rather than keeping one per vector.
    return ((IStyleOwner)Table).Dictionary;
   }
  }

//Interface IC1NativeSerializable
  void IC1NativeSerializable.Serialize( NativeWriter writer ) {
   NS_Serialize( writer );
  }

  void IC1NativeSerializable.Deserialize( NativeReader reader ) {
   NS_Deserialize( reader );
  }

 }
}
