/*
 * Represents one table row by adding a stretch setting to the shared TableVector state and mapping
 * row lookups onto the table's cell grid, with this row's ordinal as the first index. Stretch is
 * written under id 1001 only when it differs from the default, and it is read back before other
 * ids fall through to TableVector.
 */
using System.ComponentModel;
using System.Xml.Serialization;
  using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex {
  internal class TableRow : TableVector {
 //Fields
  internal const StretchRowEnum c_DefStretch = StretchRowEnum.Default;

  [ XmlAttribute( "Stretch" ) ]
  [ DefaultValue( StretchRowEnum.Default ) ]
  private StretchRowEnum _stretch = c_DefStretch;

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  internal const int c_pidFirst = 1001;
  private const int c_pidStretch = c_pidFirst;

  internal TableRow() {
  }

  internal TableRow( TableVectorCollection owner, int ordinal ):base( owner, ordinal ) {
  }

  internal override void NS_Serialize( NativeWriter writer ) {
   base.NS_Serialize( writer );
   writer.WriteVarInt64FieldIfChanged( c_pidStretch, (int)_stretch, (int)c_DefStretch );
  }
 
  internal override void NS_DeserializeProp( NativeReader reader ) {
   if ( reader.Position == c_pidStretch ) {
    _stretch = (StretchRowEnum)reader.ReadVarInt64();
   } else {
    base.NS_DeserializeProp( reader );
   }
  }
 
   internal override TableCell GetCell(int rowColOrdinal) {
    // Here rowColOrdinal is the column; TableCol.GetCell swaps the two indexes.
    return Table.Cells[ Ordinal, rowColOrdinal ];
   }

  public override void AssignFrom( TableVector source ) {
   base.AssignFrom ( source );
   TableRow another = source as TableRow;
   if ( another != null ) {
    _stretch = another.Stretch;
   }
  }

  public new TableRowCollection Owner {
   get {
    return (TableRowCollection)base.Owner;
   }
  }

  public Unit Height {
   get {
    return Size;
   }
   set {
    Size = value;
   }
  }

  public StretchRowEnum Stretch {
   get {
    return _stretch;
   }
   set {
    _stretch = value;
   }
  }

  public TableCell this[ int col ] {
   get {
    // Owner.Owner is the RenderTable, so this is the same lookup as GetCell, exposed publicly.
    return Owner.Owner.Cells[ Ordinal, col ];
   }
  }
 }
}
