/*
 * Maps the Oracle Spatial object types MDSYS.SDO_POINT_TYPE and MDSYS.SDO_GEOMETRY, and the
 * varrays SDO_ELEM_INFO_ARRAY and SDO_ORDINATE_ARRAY, to .NET classes for the managed ODP.NET
 * driver. Each OracleCustomTypeMapping attribute ties a UDT name to a factory. The driver calls
 * that factory to create an empty instance or a typed array. It then calls ToCustomObject to fill
 * the instance from a database value, or FromCustomObject to copy it into one when binding.
 * TSdoGeometry nests a TSdoPoint and two arrays, so reading a geometry also goes through the other
 * factories. The point maps its attributes by name, and the geometry maps its attributes by
 * position 0 to 4.
 */
namespace Internal
{
  using System;
  using Oracle.ManagedDataAccess.Client;
  using Oracle.ManagedDataAccess.Types;

	[OracleCustomTypeMapping("MDSYS.SDO_POINT_TYPE")]
	internal class TSdoPointFactory : IOracleCustomTypeFactory
	{
		public IOracleCustomType CreateObject()
		{
			return new TSdoPoint() as IOracleCustomType;
		}
	}


	/// <summary>
	/// Nullable doubles keep a database null coordinate distinct from 0 when reading and writing.
	/// </summary>
	internal class TSdoPoint : INullable, IOracleCustomType
	{
		private double? fX;
		private double? fY;
		private double? fZ;
		/// <summary>
		/// Stays false for every instance the factory creates; only get_Null sets it, so IsNull is
		/// true only for that sentinel.
		/// </summary>
		private bool fIsNull;

		[OracleObjectMapping("X")]
		public double? X
		{
		  get
		  {
		    return fX ;
		  }
		  set
		  {
		    fX = value;
		  }
		}

		[OracleObjectMapping("Y")]
		public double? Y
		{
		  get
		  {
		    return fY ;
		  }
		  set
		  {
		    fY = value;
		  }
		}

		[OracleObjectMapping("Z")]
		public double? Z
		{
		  get
		  {
		    return fZ ;
		  }
		  set
		  {
		    fZ = value;
		  }
		}

		public virtual bool IsNull
		{
			get
			{
				return fIsNull ;
			}
		}

		public static TSdoPoint get_Null()
		{
			TSdoPoint lPoint = new TSdoPoint();
			lPoint.fIsNull = true;
			return lPoint;
		}

		public void FromCustomObject(OracleConnection conn, object obj)
		{
			OracleUdt.SetValue(conn, obj, "X", fX);
			OracleUdt.SetValue(conn, obj, "Y", fY);
			OracleUdt.SetValue(conn, obj, "Z", fZ);
		}

		public void ToCustomObject(OracleConnection con, object obj)
		{
      TSdoPoint lSdo = this;
			// The as cast turns any returned value that is not a boxed double into null rather
			// than throwing.
			lSdo.X = OracleUdt.GetValue(con, obj, "X") as double?;
			lSdo.Y = OracleUdt.GetValue(con, obj, "Y") as double?;
			lSdo.Z = OracleUdt.GetValue(con, obj, "Z") as double?;
		}
	}

	[OracleCustomTypeMapping("MDSYS.SDO_GEOMETRY")]
	internal class TSdoGeometryFactory : IOracleCustomTypeFactory
	{
		public IOracleCustomType CreateObject()
		{
			return new TSdoGeometry() as IOracleCustomType;
		}
	}


	internal class TSdoGeometry : INullable, IOracleCustomType
	{
		private long? fGType;
		private long? fSrid;
		private TSdoPoint fPoint;
		private long[] fElemInfo;
		private double[] fCoords;
		private bool fIsNull;

		/// <summary>
		/// Indexes 0 to 4 follow the attribute order of SDO_GEOMETRY (gtype, srid, point, elem
		/// info, ordinates), and FromCustomObject and ToCustomObject use the same indexes.
		/// </summary>
		[OracleObjectMapping(0)]
		public long? GType
		{
		  get
		  {
		    return fGType ;
		  }
		  set
		  {
		    fGType = value;
		  }
		}

		[OracleObjectMapping(1)]
		public long? Srid
		{
		  get
		  {
		    return fSrid ;
		  }
		  set
		  {
		    fSrid = value;
		  }
		}

		[OracleObjectMapping(2)]
		public TSdoPoint Point
		{
		  get
		  {
		    return fPoint ;
		  }
		  set
		  {
		    fPoint = value;
		  }
		}

		/// <summary>
		/// True only when a point object exists and is not the null sentinel; a Point left null by
		/// ToCustomObject also gives false.
		/// </summary>
		public bool HasPoint()
		{
			return (Point != null) && (!Point.IsNull);
		}


		[OracleObjectMapping(3)]
		public long[] ElemInfo
		{
		  get
		  {
		    return fElemInfo ;
		  }
		  set
		  {
		    fElemInfo = value;
		  }
		}

		/// <summary>
		/// Reads the field once into a local so the null test and Length see the same array; a null
		/// array counts as length 0, as in CoordsLen.
		/// </summary>
		public int ElemInfoLen()
		{
		  long[] lElemInfo = fElemInfo;
		  return  (lElemInfo == null) ? 0 : lElemInfo.Length;
		}


		[OracleObjectMapping(4)]
		public double[] Coords
		{
		  get
		  {
		    return fCoords ;
		  }
		  set
		  {
		    fCoords = value;
		  }
		}

		public int CoordsLen()
		{
		  double[] lCoords = fCoords;
		  return (lCoords == null) ? 0 : lCoords.Length;
		}

		public virtual bool IsNull
		{
			get
			{
				return fIsNull ;
			}
		}

		public static TSdoGeometry get_Null()
		{
			TSdoGeometry lSdoGeometry = new TSdoGeometry();
			lSdoGeometry.fIsNull = true;
			return lSdoGeometry;
		}
		
		
		public void FromCustomObject(OracleConnection conn, object obj)
		{
      TSdoGeometry lSdoGeometry = this;
			OracleUdt.SetValue(conn, obj, 0, lSdoGeometry.GType);
			OracleUdt.SetValue(conn, obj, 1, lSdoGeometry.Srid);
			OracleUdt.SetValue(conn, obj, 2, lSdoGeometry.Point);
			OracleUdt.SetValue(conn, obj, 3, lSdoGeometry.ElemInfo);
			OracleUdt.SetValue(conn, obj, 4, lSdoGeometry.Coords);
		}

		public void ToCustomObject(OracleConnection con, object obj)
		{
      TSdoGeometry lSdoGeometry = this;
			lSdoGeometry.GType = OracleUdt.GetValue(con, obj, 0) as long? ;
			lSdoGeometry.Srid = OracleUdt.GetValue(con, obj, 1) as long? ;
			// The nested point comes from TSdoPointFactory and the arrays from the two array
			// factories below; any other value type becomes null through the as casts.
			lSdoGeometry.Point = OracleUdt.GetValue(con, obj, 2) as TSdoPoint;
			lSdoGeometry.ElemInfo = OracleUdt.GetValue(con, obj, 3) as long[];
			lSdoGeometry.Coords = OracleUdt.GetValue(con, obj, 4) as double[];
		}
	}

	[OracleCustomTypeMapping("MDSYS.SDO_ELEM_INFO_ARRAY")]
	internal class TSdoGeometry_SDO_ELEM_INFO_ARRAY : IOracleArrayTypeFactory
	{
		/// <summary>
		/// Gives the driver a long[] of exactly numElems to fill with SDO_ELEM_INFO_ARRAY elements.
		/// </summary>
		public Array CreateArray(int numElems)
		{
			long[] _array = new long[numElems];
			return _array;
		}

		/// <summary>
		/// One OracleUdtStatus per element, where the driver can mark individual elements as null.
		/// </summary>
		public Array CreateStatusArray(int numElems)
		{
			OracleUdtStatus[] _array = new OracleUdtStatus[numElems];
			return _array;
		}
	}

	[OracleCustomTypeMapping("MDSYS.SDO_ORDINATE_ARRAY")]
	internal class TSdoGeometry_SDO_ORDINATE_ARRAY : IOracleArrayTypeFactory
	{
		public Array CreateArray(int numElems)
		{
			double[] _array = new double[numElems];
			return _array;
		}

		public Array CreateStatusArray(int numElems)
		{
			OracleUdtStatus[] _array = new OracleUdtStatus[numElems];
			return _array;
		}
	}
}
