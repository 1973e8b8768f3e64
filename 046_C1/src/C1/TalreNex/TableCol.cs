/*
 * Represents one table column by adding a stretch setting to the shared TableVector state and
 * mapping column lookups onto the table's cell grid. Cells are addressed row first and column
 * second, so this column's ordinal always fills the second index. Stretch is written under its own
 * property id only when it differs from the default.
 */
using System.ComponentModel;
using System.Xml.Serialization;
  using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex {
  internal class TableCol : TableVector {
 //Fields
  internal const int c_flgMaxTableCol = 0x4;

  internal const StretchColumnEnum c_DefStretch = StretchColumnEnum.Default;

  [ XmlAttribute( "Stretch" ) ]
  [ DefaultValue( StretchColumnEnum.Default ) ] 
  private StretchColumnEnum _stretch = c_DefStretch;

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  internal const int c_pidFirst = 1001;
  /// <summary>
  /// Stretch uses id 1001, above the ids 1 to 8 that TableVector reads, so NS_DeserializeProp can
  /// test for it first and pass every other id down.
  /// </summary>
  private const int c_pidStretch = c_pidFirst;

  internal TableCol() {
  }

  internal TableCol( TableVectorCollection owner, int ordinal ):base( owner, ordinal ) {
  }

  internal override void NS_Serialize( NativeWriter writer ) {
   base.NS_Serialize( writer );
   writer.WriteVarInt64FieldIfChanged( c_pidStretch, (int)_stretch, (int)c_DefStretch );
  }
 
  internal override void NS_DeserializeProp( NativeReader reader ) {
   if ( reader.Position == c_pidStretch ) {
    _stretch = (StretchColumnEnum)reader.ReadVarInt64();
   } else {
    base.NS_DeserializeProp( reader );
   }
  }

  internal override TableCell GetCell(int rowColOrdinal) {
   // Here rowColOrdinal is the row, and this column's ordinal fills the second index.
   return Table.Cells[ rowColOrdinal, Ordinal ];
  }

  public override void AssignFrom( TableVector source ) {
   base.AssignFrom ( source );
   TableCol another = source as TableCol;
   if ( another != null ) {
    _stretch = another.Stretch;
   }
  }

  public new TableColCollection Owner {
   get {
    return (TableColCollection)base.Owner;
   }
  }
  
  public Unit Width
  {
   get { return Size; }
   set { Size = value; }
  }


  public StretchColumnEnum Stretch {
   get {
    return _stretch;
   }
   set {
    _stretch = value;
   }
  }
  
  public TableCell this[ int row ] {
   get {
    return Owner.Owner.Cells[ row, Ordinal ];
   }
  }

 }
}
