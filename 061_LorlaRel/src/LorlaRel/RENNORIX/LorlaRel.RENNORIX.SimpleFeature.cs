/*
 * Represents one feature as a set of named FieldValue objects plus its coordinates, kept either as
 * one point list in Geometry or as several parts in GeometryArray, along with a shape type. Values
 * is a sorted TStringList keyed by field name, with each FieldValue stored as the entry's object.
 * The feature owns these FieldValues, the Geometry list and the GeometryArray elements, so
 * doDestroy and ClearValues free them. BuildShape passes everything to the parent's callbacks in a
 * fixed order: shape start, then each part and its points, then BVOP, then one call per field.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  internal class SimpleFeature : DRAROVEL_Object
  {
    internal TStringList Values;
    internal DRAROVEL_Point3DList Geometry;
    internal DRAROVEL_Point3DList[] GeometryArray;
    internal DRAROVEL_ShapeType ShapeType;
    protected internal override void doDestroy()
    {
      // Only the FieldValue objects are freed here; the list itself is freed just after.
      for (int i = 0; i <= Values.Count - 1; i++)
      {
        object fieldValue = Values.get_Objects(i) as FieldValue;
        LorlaRel.RTL.__Global.FreeObject( ref fieldValue );
      }
      object obj = Values;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      // The result of FreeObject is written back through the ref variable, so the field holds
      // whatever FreeObject left in it.
      Values = obj as TStringList;
      obj = Geometry;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      Geometry = obj as DRAROVEL_Point3DList;
      // When GeometryArray is null the upper bound is 0 - 1 = -1, so the loop does not run.
      for (int i = 0; i <= ((GeometryArray == null) ? 0 : GeometryArray.Length) - 1; i++)
      {
        obj = GeometryArray[i];
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        GeometryArray[i] = obj as DRAROVEL_Point3DList;
      }
      base.doDestroy();
    }
    public SimpleFeature()
    {
      Values = new TStringList();
      // Values is kept sorted by name; GetValue, HasValue and CopyValues find entries by name with
      // Find.
      Values.Sorted = true;

      Geometry = null;
      GeometryArray = null;

      ShapeType = DRAROVEL_ShapeType.Unknown;
    }
    public void AddValue( FieldValue _value )
    {
      Values.AddObject( _value.Name, _value );
    }
    public FieldValue GetValue( String _name )
    {
      int idx = 0;

      FieldValue Result;
      if ( Values.Find( _name, ref idx ) )
      {
        Result = (FieldValue)Values.get_Objects(idx);
      }
      else
      {
        Result = null;
      }
      return Result;
    }
    public bool HasValue( String _name )
    {
      int idx = 0;

      bool Result = Values.Find( _name, ref idx );
      return Result;
    }
    public void SetGeometry( DRAROVEL_Point3DList _geometry )
    {
      // The points are copied into a new list that the feature owns, so the caller keeps its own
      // list. The array overload below stores the caller's array itself, and the feature later
      // frees its elements.
      Geometry = new DRAROVEL_Point3DList();
      for (int i = 0; i <= _geometry.Count - 1; i++)
      {
        Geometry.Add( _geometry[i] );
      }
    }
    public void SetGeometry( DRAROVEL_Point3DList[] _geometryArray )
    {
      GeometryArray = _geometryArray;
    }
    public void SetShapeType( DRAROVEL_ShapeType _type )
    {
      ShapeType = _type;
    }
    public void CopyValues( SimpleFeature _feature )
    {
      int idx = 0;
      // A null source is ignored.
      if ( _feature == null ) return;
      for (int i = 0; i <= _feature.Values.Count  - 1; i++)
      {
        // Names that are already present keep their existing value. Missing names get a clone, so
        // each feature frees only its own FieldValues.
        if ( !Values.Find( _feature.Values[i], ref idx ) )
          Values.AddObject( _feature.Values[i], (_feature.Values.get_Objects(i) as FieldValue).Clone());
      }
    }
    public void ClearValues()
    {
      for (int i = 0; i <= Values.Count  - 1; i++)
      {
        object fieldValue = Values.get_Objects(i) as FieldValue;
        LorlaRel.RTL.__Global.FreeObject( ref fieldValue );
      }
      // GeometryArray keeps its length, and ShapeType is left unchanged.
      Values.Clear();
      object obj = Geometry;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      Geometry = obj as DRAROVEL_Point3DList;
      for (int i = 0; i <= ((GeometryArray == null) ? 0 : GeometryArray.Length) - 1; i++)
      {
        obj = GeometryArray[i];
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        GeometryArray[i] = obj as DRAROVEL_Point3DList;
      }
    }
    
    public string GetInfo()
    {
      string Result = "";
      for ( int i = 0; i <= Values.Count -1 ; i++ )
{
  // With fields A=1 and B=2 and the shape type Arc, the text is "A=1| B=2| \r\nLine feature,
  // coords:\r\n", followed by one "X Y" line per point.
  Result += ((FieldValue)Values.get_Objects(i)).GetInfo() + "| ";
}
      Result += "\r\n";

      if ( ShapeType == DRAROVEL_ShapeType.Point ) Result += "Point feature";
      else if ( ShapeType == DRAROVEL_ShapeType.MultiPoint ) Result += "MultiPoint feature";
      else if ( ShapeType == DRAROVEL_ShapeType.Arc ) Result += "Line feature";
      else if ( ShapeType == DRAROVEL_ShapeType.Polygon ) Result += "Polygon feature";
      else if ( ShapeType == DRAROVEL_ShapeType.Complex ) Result += "Complex feature";
      else Result += "Unknown feature";
      Result += ", coords:\r\n";

      if ( Geometry != null ) csr ( Geometry, ref Result );
      for (int i = 0; i <= ((GeometryArray == null) ? 0 : GeometryArray.Length) - 1; i++)
      {
        if ( GeometryArray[i] != null  ) csr ( GeometryArray[i], ref Result );
      }
      

      return  Result;
    }
    public  void BuildShape( DRAROVEL_FileVPF _parent )
    {
      // The shape type and the XY dimension are sent first. Geometry comes next, then each
      // non-null GeometryArray part, and each part is opened by gVOt before its points go to XVOo.
      _parent.WVOR.Invoke( ShapeType, DRAROVEL_DimensionType.XY );

      if (Geometry != null)
      {
        _parent.gVOt.Invoke();
        for (int j = 0; j <= Geometry.Count - 1; j++)
          _parent.XVOo.Invoke(Geometry[j]);
      }

      for (int i = 0; i <= ((GeometryArray == null) ? 0 : GeometryArray.Length) - 1; i++)
      {
        if ( GeometryArray[i] != null  ) {
          _parent.gVOt. Invoke(); 
          for (int j = 0; j <= GeometryArray[i].Count - 1; j++)
            _parent.XVOo.Invoke( GeometryArray[i][j] );
        }
      }

      // BVOP runs after all coordinates and before the fields are passed to rVOr.
      _parent.BVOP.Invoke();
      for ( int i = 0; i <= Values.Count -1 ; i++ )
      {
FieldValue FieldValue = (FieldValue)Values.get_Objects(i);
        _parent.rVOr.Invoke(FieldValue.Name, FieldValue.FieldType, FieldValue.Value);
      }
    }
    /// <summary>
    /// Appends one line per point to the caller's string through ref, with X and Y formatted by
    /// DotFloatToStr and separated by a space; Z is not written.
    /// </summary>
    internal static void csr(DRAROVEL_Point3DList _list, ref string _str)
    {
      for (int j = 0; j <= _list.Count - 1; j++)
      {
        _str = ((_str +  LorlaRel.RTL.__Global.DotFloatToStr(_list[j].X)) + " ") + LorlaRel.RTL.__Global.DotFloatToStr(_list[j].Y) + "\r\n";
      }
    }
  }
}
