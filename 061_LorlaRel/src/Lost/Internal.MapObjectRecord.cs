// Stands in for the lost base of the MapInfo .MAP object records (part of the lost .MAP writer).
// Written from its callers (the record writers MapRecordWriter, MapMultiPointRecord, MapPointRecord, MapTextRecord, MapPolylineRecord and the records of
// ctabbase_codec.pas.cs, TabMultiPointObject and TabNoneObject).
//
// A record holds one object of the .MAP file: its type code, its id and its box in the file's
// integer coordinates; each subclass writes its own fields into an object block (Tb5) after the
// common header. The members follow the other form of this class, TabMapObject
// (LorlaRel.GDBReader4.pas.cs, out): the header is the type byte then the 32-bit id, the box is
// stored with its corners ordered, and the types whose code leaves 1 when divided by 3 are the
// compressed ones. The records themselves are made by the lost writer (TabMapWriter).
namespace Internal
{
  using System;

  using LorlaRel.RENNORIX.Internal;

  /// <summary>
  /// Base of the .MAP object records.
  /// </summary>
  internal class MapObjectRecord
  {
    /// <summary>
    /// Type code of the object (for example 2 point, 5 line, 8 polyline, 17 text, 53 multipoint;
    /// the compressed form of each is one less).
    /// </summary>
    internal Byte ObjectType ;

    /// <summary>
    /// Id of the object (its row in the .ID file).
    /// </summary>
    internal Int32 ObjectId ;

    /// <summary>
    /// Box of the object in the file's integer coordinates.
    /// </summary>
    internal MapIntBox Bounds ;

    /// <summary>
    /// Stores _mbr as the object's box, with each axis ordered, so corners may come swapped.
    /// </summary>
    internal void SetBounds( MapIntBox _mbr )
    {
      Bounds.XMin = Math.Min( _mbr.XMin, _mbr.XMax ) ;
      Bounds.YMin = Math.Min( _mbr.YMin, _mbr.YMax ) ;
      Bounds.XMax = Math.Max( _mbr.XMin, _mbr.XMax ) ;
      Bounds.YMax = Math.Max( _mbr.YMin, _mbr.YMax ) ;
    }

    /// <summary>
    /// True when the object's type is a compressed one (coordinates written as 16-bit offsets):
    /// type codes 1, 4, 7, ... (remainder 1 when divided by 3).
    /// </summary>
    internal Boolean IsCompressed()
    {
      return ObjectType % 3 == 1 ;
    }

    /// <summary>
    /// Writes the header common to all objects: the type byte, then the 32-bit id.
    /// </summary>
    internal void WriteHeader( Tb5 _writer )
    {
      _writer.oVVe( ObjectType ) ;
      _writer.FVV0( ObjectId ) ;
    }

    /// <summary>
    /// Writes the object into _writer. The base object has no fields of its own.
    /// </summary>
    public virtual void Write( Tb5 _writer )
    {
    }

    /// <summary>
    /// Metaclass of the record.
    /// </summary>
    public virtual MetaClass GetMetaClass()
    {
      return MetaClass.Instance ;
    }

    /// <summary>
    /// Metaclass of a record class: its type and a way to make a new record of it.
    /// </summary>
    public class MetaClass
    {
      /// <summary>Instance of the metaclass.</summary>
      public static readonly MetaClass Instance = new MetaClass() ;

      /// <summary>
      /// Protected so that callers use the single Instance.
      /// </summary>
      protected internal MetaClass()
      {
      }

      /// <summary>
      /// Type of the record class.
      /// </summary>
      public virtual Type ActualType()
      {
        return typeof( MapObjectRecord ) ;
      }

      /// <summary>
      /// Makes a new record of the class.
      /// </summary>
      public virtual object @new()
      {
        return new MapObjectRecord() ;
      }
    }
  }
}
