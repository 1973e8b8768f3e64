/*
 * Holds one named field of a feature, with a scalar value in FValue and an object payload in FObj,
 * which may be a TripletId or a DRAROVEL_Point3DList. The AsDouble, AsString and AsInteger getters
 * convert FValue through the RTL conversion helpers. IsGeometry and IsTripletId test the runtime
 * type of FObj, and callers should check them before the AsGeometry and AsTripletId casts. FObj
 * belongs to the instance: destruction frees it, and Clone makes a new TripletId rather than
 * sharing one.
 */
using System;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;

namespace LorlaRel.RENNORIX
{
  internal class FieldValue : DRAROVEL_Object
  {
    /// <summary>
    /// The constructors for string, double and int set FValue and leave FObj null; the object
    /// constructors set FObj and leave FValue unset.
    /// </summary>
    internal object FValue;
    internal object FObj;

    internal String FName;
    internal DRAROVEL_FieldType FType;
    protected internal double getDouble()
    {
      double Result = (double)LorlaRel.RTL.__Global.VarToDouble(FValue);
      return Result;
    }
    protected internal string getString()
    {
      String Result = (String)LorlaRel.RTL.__Global.VarToString( FValue );
      return Result;
    }
    protected internal int getInteger()
    {
      int Result = (int)LorlaRel.RTL.__Global.VarToInt32(FValue);
      return Result;
    }
    protected internal bool getIsGeometry()
    {
      // The `is` test already yields false for null, so the result is true only for a point-list
      // payload.
      bool Result = (bool)(FObj != null) && (FObj is DRAROVEL_Point3DList);
      return Result;
    }
    protected internal TripletId getTripletId()
    {
      // A plain cast throws if FObj holds another type, such as a point list, and returns null
      // when FObj is null.
      TripletId Result = (TripletId)FObj;
      return Result;
    }
    protected internal DRAROVEL_Point3DList getGeometry()
    {
      DRAROVEL_Point3DList Result = (DRAROVEL_Point3DList)FObj;
      return Result;
    }
    protected internal bool getIsTripletid()
    {
      bool Result = (bool)(FObj != null) && (FObj is TripletId);
      return Result;
    }
    protected internal override void doDestroy()
    {
      // Only FObj is freed, because FValue holds plain values or strings.
      LorlaRel.RTL.__Global.FreeObject( ref FObj );
      base.doDestroy();
    }
    public FieldValue( String _name, String _value, DRAROVEL_FieldType _type )
    {
      FName  = _name;

      FValue = _value;
      FType  = _type;
    }
    public FieldValue( String _name, double _value, DRAROVEL_FieldType _type )
    {
      FName  = _name;

      FValue = _value;
      FType  = _type;
    }
    public FieldValue( String _name, int _value, DRAROVEL_FieldType _type )
    {
      FName  = _name;

      FValue = _value;
      FType  = _type;
    }
    public FieldValue( String _name, object _value, DRAROVEL_FieldType _type )
    {
      FName = _name;

      FObj = _value;
      FType = _type;
    }
    /// <summary>
    /// FType is not set here and keeps its default enum value.
    /// </summary>
    public FieldValue( String _name, object _value )
    {
      FName = _name;

      FObj = _value;
    }
    public FieldValue( String _name, DRAROVEL_FieldType _type )
    {
      FName = _name;

      // Starts from the RTL unassigned value; Clone relies on this constructor and then copies the
      // real value in.
      FValue = LorlaRel.RTL.__Global.Unassigned();
      FType = _type;
    }
    public FieldValue Clone()
    {
      FieldValue Result = new FieldValue(FName, FType);
      // The value reference is reused as it is, not converted.
      Result.SetValue(this.FValue);

      // Only a TripletId payload is copied, so a clone of a geometry field has a null FObj. This
      // means the original and the clone never free the same TripletId.
      if (this.FObj != null)
        if (this.IsTripletId)
        {
          Result.SetObject(new TripletId((this.FObj as TripletId).RawData));
        }
      return Result;
    }
   
    /// <summary>
    /// Object-payload fields give an empty string. Otherwise the result is name=value, so a field
    /// "NAM" holding "Road" gives "NAM=Road".
    /// </summary>
    public string GetInfo()
    {
      string Result;
      if (this.IsGeometry)
        Result = "";
      else if (this.IsTripletId)
        Result = "";
      else
        Result = (string)LorlaRel.RTL.__Global.Format("%s=%s", new object[] { (object)this.FName, (object)this.AsString });

      return Result;
    }
    public void SetObject(object _obj)
    {
      FObj = _obj;
    }
    public void SetValue(object _val)
    {
      FValue = _val;
    }

    public string Name {
      get
      {
        return FName;
      }
    }

    public DRAROVEL_FieldType FieldType {
      get
      {
        return FType;
      }
    }

    public object Value {
      get
      {
        return FValue;
      }
    }

    public double AsDouble {
      get
      {
        return getDouble();
      }
    }

    public string AsString {
      get
      {
        return getString();
      }
    }

    public int AsInteger {
      get
      {
        return getInteger();
      }
    }

    public TripletId AsTripletId {
      get
      {
        return getTripletId();
      }
    }

    public DRAROVEL_Point3DList AsGeometry {
      get
      {
        return getGeometry();
      }
    }

    public bool IsGeometry {
      get
      {
        return getIsGeometry();
      }
    }

    public bool IsTripletId {
      get
      {
        return getIsTripletid();
      }
    }
  }
}
