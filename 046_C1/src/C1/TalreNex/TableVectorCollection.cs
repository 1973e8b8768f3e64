/*
 * Keeps a sparse, ordinal-sorted list of the rows or columns of a RenderTable that have explicit
 * settings, and answers per-ordinal queries with defaults for vectors that are not stored. The
 * logical Count is the largest of an explicit count and the extents of the cells, groups, user
 * cell groups and stored vectors, so it grows as content is added. Insert and Delete shift stored
 * ordinals and then have the subclass and the group collection shift their content along the same
 * axis. TableRowCollection supplies the row-axis operations and takes its defaults from the owning
 * table.
 */
using System;
using System.ComponentModel;
using C1.TalreNex.Util;

namespace C1.TalreNex {
  using System.Xml.Serialization;
  using C1.TalreNex.Serialization;
  using C1.TalreNex.NativeSerialization;

  [ ClassSerializationAttribute( true ) ]
  internal abstract class TableVectorCollection : FastList
  {
 //Fields

  private int _count = -1;

  private RenderTable _owner;
  
//Constructor

  internal TableVectorCollection() {
  }
  
  internal TableVectorCollection( RenderTable owner ) {
   _owner = owner;
  }

//Method

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected abstract void DeleteCells( int ordinal, int count );

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected abstract void DeleteUserCellGroups( int ordinal, int count );

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected abstract void InsertCells( int ordinal, int count );

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected abstract void InsertUserCellGroups( int ordinal, int count );

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected abstract int GetMaxCell();

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected abstract int GetMaxUserCellGroup();

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected abstract TableVector CreateVector( int ordinal );

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected internal abstract TableSizingModeEnum GetDefaultSizingMode();

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected internal abstract SplitBehaviorEnum GetDefaultSplitBehavior();

  public abstract TableVectorGroupCollection Groups {
   get;
  }

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected TableCellCollection Cells {
   get {
    return _owner.Cells;
   }
  }

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected UserCellGroupCollection UserGroups {
   get {
    return _owner.UserCellGroups;
   }
  }

  internal TableVector FindOrCreateVector( int index ) {
   int indexInArray;
   // FindPosition reports whether a vector with this ordinal is stored and otherwise gives the
   // index where it belongs, so the insert keeps the list sorted.
   if ( FindPosition( index, out indexInArray ) ) {
    return (TableVector)Items[indexInArray];
   } else {
    TableVector dependent = CreateVector( index );
    // A new vector takes the collection's default split behavior instead of the TableVector field
    // default of Never.
    dependent.SplitBehavior = GetDefaultSplitBehavior();
    Items.Insert( indexInArray, dependent );
    return dependent;
   }
  }

  internal int GetMaxVectorOrdinal() {
   if ( Items.Count == 0 ) {
    return -1;
   } else {
    // Returns one past the highest stored ordinal, or -1 when nothing is stored so that the Max in
    // Count ignores it; vectors at ordinals 2 and 7 give 8.
    return ((TableVector)Items[Items.Count - 1]).Ordinal + 1;
   }
  }

 internal bool IsVectorAutoSize( int ordinal ) {
  TableVector vect = FindVector( ordinal );
  if ( vect == null ) {
   return GetDefaultSizingMode() == TableSizingModeEnum.Auto;
  } else {
   // An explicit size always means the vector is not auto-sized, whatever its sizing mode; a
   // Default mode falls back to the collection default.
   if ( !vect.Size.IsAuto ) {
    return false;
   }
   TableSizingModeEnum sizingMode = vect.SizingMode;
   if ( sizingMode == TableSizingModeEnum.Default ) {
    sizingMode = GetDefaultSizingMode();
   }
   return sizingMode == TableSizingModeEnum.Auto;
  }
 }

 internal int CountInt {
  get {
   return _count;
  }
  set {
   _count = value;
  }
 }

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public TableVector FindVector( int ordinal ) {
   int indexInArray;
   if ( FindPosition( ordinal, out indexInArray ) ) {
    return (TableVector)Items[indexInArray];
   } else {
    return null;
   }
  }

  public LengthBase GetVectorSize( int index ) {
   TableVector vect = FindVector( index );
   if ( vect == null ) {
    return LengthBase.Auto;
   } else {
    return vect.Size.AsUnit;
   }
  }

    public bool GetVectorCanSplit( int index ) {
   TableVector vect = FindVector( index );
   SplitBehaviorEnum splitBehavior;
   if ( vect == null ) {
    splitBehavior = GetDefaultSplitBehavior();
   } else {
    splitBehavior = vect.SplitBehavior;
   }
   return splitBehavior == SplitBehaviorEnum.SplitIfLarge || splitBehavior == SplitBehaviorEnum.SplitIfNeeded || splitBehavior == SplitBehaviorEnum.SplitNewPage;
  }

  public bool GetVectorVisible( int index ) {
   TableVector vect = FindVector( index );
   if ( vect == null ) {
    return true;
   } else {
    return vect.Visible;
   }
  }

  public PageBreakBehaviorEnum GetVectorPageBreakBehavior( int index ) {
   TableVector vect = FindVector( index );
   if ( vect == null ) {
    return TableVector.c_DefPageBreakBehavior;
   } else {
    return vect.PageBreakBehavior;
   }
  }

  public TableSizingModeEnum GetVectorSizingMode( int index ) {
   TableVector vect = FindVector( index );
   if ( vect == null ) {
    return GetDefaultSizingMode();
   } 

   if ( vect.SizingMode != TableSizingModeEnum.Default ) {
    return vect.SizingMode;
   }

   return GetDefaultSizingMode();
  }
  
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public virtual void AssignFrom( TableVectorCollection source ) {
   // Vectors are rebuilt with this collection as owner instead of being shared with the source,
   // and the explicit count is copied as it is.
   Clear ();
   _count = source._count;

   foreach ( TableVector other in source ) {
    TableVector dependent = CreateVector( other.Ordinal );
    dependent.AssignFrom( other );
    Items.Add( dependent );
   }
  }
  
  public void Insert( int position, int count ) {
   int ownerCount = Count;
   // The position must name an existing slot, so Insert cannot append at Count; when Count is zero
   // or less, every position throws.
   if ( position < 0 || position >= ownerCount ) {
    throw new ArgumentException();
   }

   int indexInArray;
   FindPosition( position, out indexInArray );

   if ( _count != -1 ) {
    _count += count;
   }

   // Stored vectors at or after the position move up by count: with vectors at 1, 3 and 5,
   // Insert(3, 2) leaves them at 1, 5 and 7.
   for ( int index = indexInArray; index < Items.Count; ++index ) {
    ((TableVector)Items[index]).OrdinalInt += count;
   }

   // The cells, groups and user cell groups are shifted after the vectors, along this collection's
   // axis.
   InsertCells( position, count );
   Groups.Insert( position, count );
   InsertUserCellGroups( position, count );
  }

  public void Delete( int position, int count ) {
   int ownerCount = Count;
   // The whole range from position to position + count - 1 must lie inside Count.
   if ( position < 0 || position + count > ownerCount ) {
    throw new ArgumentException();
   }

   if ( _count != -1 ) {
    _count -= count;
   }

   int indexInArray;
   FindPosition( position, out indexInArray );

   int index = indexInArray;
   // A vector inside the deleted range is removed without advancing the index, and later vectors
   // shift down: with vectors at 1, 3, 5 and 8, Delete(3, 3) removes 3 and 5 and moves 8 to 5.
   while ( index < Items.Count ) {
    if ( ((TableVector)Items[index]).Ordinal < position + count ) {
     Items.RemoveAt( index );
     continue;
    } else {
     ((TableVector)Items[index]).OrdinalInt -= count;
     ++index;
    }
   }

   DeleteCells( position, count );
   Groups.Delete( position, count );
   DeleteUserCellGroups( position, count );
  }

  public void Delete( int position ) {
   Delete( position, 1 );
  }
  
  public void Insert( int position ) {
   Insert( position, 1 );
  }
 
//Property

  public RenderTable Owner {
   get {
    return _owner;
   }
  }
  
    /// <summary>
    /// The getter takes the largest of the explicit count and the content bounds, so a lower count
    /// would not shrink Count by itself; the setter therefore deletes that content as well. A
    /// _count of -1 means no explicit count, and Insert and Delete adjust _count only when it is
    /// set.
    /// </summary>
    public int Count {
    get {
        return Math.Max( GetMaxUserCellGroup(), Math.Max( Groups.GetBound(), Math.Max( GetMaxCell(), Math.Max( _count, GetMaxVectorOrdinal() ) ) ) );
    }
    set {
      if (value == _count) {
        return;
      }
      // Setting -1 drops the explicit count without deleting anything.
      if (value == -1) {
        _count = value;
        return;
      }
     
      int indexInArray;
      FindPosition( value, out indexInArray );

      while ( indexInArray < Items.Count ) {
        Items.RemoveAt( indexInArray );
      }
      // A count of int.MaxValue - value covers every ordinal from value upward, so all cells, user
      // groups and groups beyond the new count are deleted.
      DeleteCells( value, int.MaxValue - value );
      DeleteUserCellGroups( value, int.MaxValue - value );
      Groups.Delete( value, int.MaxValue - value );
      _count = value;
    }
  }
  
  public int VectorCount {
   get {
    // Counts only the stored vectors, which can be fewer than Count because vectors are created
    // only on request.
    return Items.Count;
   }
  }
 }

  internal class TableRowCollection : TableVectorCollection {
   internal TableRowCollection(): base() {
  }
  
  internal TableRowCollection( RenderTable owner ): base( owner ) {
  }

#region Grid API
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected override void DeleteCells( int ordinal, int count ) {
    Cells.Delete( 0, 0, ordinal, count );
   }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected override void DeleteUserCellGroups( int ordinal, int count ) {
    UserGroups.Delete( 0, 0, ordinal, count );
   }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected override int GetMaxCell() {
    // The row extent of the cell collection is the Height of its right-bottom bounds.
    return Cells.GetRightBottomBounds().Height;
   }

   [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected override int GetMaxUserCellGroup() {
    return UserGroups.GetRightBottomBounds().Height;
   }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected override TableVector CreateVector( int ordinal ) {
    return new TableRow( this, ordinal );
   }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected override void InsertCells( int ordinal, int count ) {
    Cells.Insert ( 0, 0, ordinal, count );
   }
  
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected override void InsertUserCellGroups( int ordinal, int count ) {
    UserGroups.Insert ( 0, 0, ordinal, count );
   }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected internal override TableSizingModeEnum GetDefaultSizingMode() {
    // The table's RowSizingMode is used unless it is Default, in which case rows auto-size.
    if ( Owner.RowSizingMode !=  TableSizingModeEnum.Default ) {
     return Owner.RowSizingMode;
    } else {
     return TableSizingModeEnum.Auto;
    }
   }
   
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    protected internal override SplitBehaviorEnum GetDefaultSplitBehavior() {
    return Owner.RowsSplitBehavior;
   }


#endregion 

  public TableRow FindRow( int index ) {
   // Returns null for a row with no stored settings; the indexer creates one instead.
   return (TableRow)FindVector( index );
  }

  public override TableVectorGroupCollection Groups {
   get {
    return Owner.RowGroups;
   }
  }

  public TableRow this[ int index ] {
    get {
     // Reading a missing row through the indexer creates and stores it, which raises Count to at
     // least index + 1.
     return (TableRow)FindOrCreateVector( index );
    }
  }
 }
}
