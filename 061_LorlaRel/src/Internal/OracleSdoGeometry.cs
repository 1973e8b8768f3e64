/*
 * Maps a geometry object type of the database to .NET for the managed Oracle provider. The five
 * attributes carry OracleObjectMapping positions 0 to 4, and FromCustomObject and ToCustomObject
 * copy them to and from the provider's UDT by those same positions. The two nested factories let
 * the provider build the long[] and double[] arrays for the element-info and ordinate collection
 * types. A null geometry is its own instance, built by EAXh with isNull set. IsNull has no setter,
 * so within this class that factory is the only source of one.
 */
using System;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using LorlaRel.RENNORIX;
using Internal;

namespace Internal {
	internal class OracleSdoGeometry : INullable, IOracleCustomType {
		private long? geometryType;
		private long? srid;
		private VLU point;
		private long[] elemInfo;
		private double[] ordinates;
		private bool isNull;
		[OracleObjectMapping(0)]
		public long? lAX8 {
			get {
				return geometryType;
			}
			set {
				geometryType = value;
			}
		}
		[OracleObjectMapping(1)]
		public long? Srid {
			get {
				return srid;
			}
			set {
				srid = value;
			}
		}
		[OracleObjectMapping(2)]
		public VLU Point {
			get {
				return point;
			}
			set {
				point = value;
			}
		}
		/// <summary>
		/// Returns false both when point is null and when the provider reports point as a null
		/// object, so callers need only this one check.
		/// </summary>
		public bool tAXF() {
			bool hasPoint;
			if (point is not null) {
				hasPoint = !point.IsNull;
			} else {
				hasPoint = false;
			}
			return hasPoint;
		}
		[OracleObjectMapping(3)]
		public long[] xAXf {
			get {
				return elemInfo;
			}
			set {
				elemInfo = value;
			}
		}
		/// <summary>
		/// Returns 0 rather than throwing when elemInfo is null, so a missing array and an empty
		/// one give the same count.
		/// </summary>
		public int iAXc() {
			int? length = elemInfo?.Length;
			return length.GetValueOrDefault();
		}
		[OracleObjectMapping(4)]
		public double[] GAXB {
			get {
				return ordinates;
			}
			set {
				ordinates = value;
			}
		}
		/// <summary>
		/// Same rule as iAXc: a null ordinates array counts as 0.
		/// </summary>
		public int GAXJ() {
			int? length = ordinates?.Length;
			return length.GetValueOrDefault();
		}
		public virtual bool IsNull {
			get {
				return isNull;
			}
		}
		public static OracleSdoGeometry eAXZ() {
			return EAXh();
		}
		internal static OracleSdoGeometry EAXh() {
			OracleSdoGeometry fLn = new OracleSdoGeometry();
			fLn.isNull = true;
			return fLn;
		}
		/// <summary>
		/// The indices 0 to 4 must match the OracleObjectMapping numbers on the properties.
		/// Reordering either side alone would write attributes into the wrong slots. isNull is not
		/// written.
		/// </summary>
		public void FromCustomObject(OracleConnection connection, object udt) {
			OracleSdoGeometry fLn = this;
			OracleUdt.SetValue(connection, udt, 0, (object)fLn.lAX8);
			OracleUdt.SetValue(connection, udt, 1, (object)fLn.Srid);
			OracleUdt.SetValue(connection, udt, 2, (object)fLn.Point);
			OracleUdt.SetValue(connection, udt, 3, (object)fLn.xAXf);
			OracleUdt.SetValue(connection, udt, 4, (object)fLn.GAXB);
		}
		/// <summary>
		/// Each "as" cast gives null instead of throwing when the provider returns a value of
		/// another type. isNull is left untouched, so an instance built by new stays non-null here.
		/// </summary>
		public void ToCustomObject(OracleConnection connection, object udt) {
			OracleSdoGeometry fLn = this;
			fLn.lAX8 = OracleUdt.GetValue(connection, udt, 0) as long?;
			fLn.Srid = OracleUdt.GetValue(connection, udt, 1) as long?;
			fLn.Point = OracleUdt.GetValue(connection, udt, 2) as VLU;
			fLn.xAXf = OracleUdt.GetValue(connection, udt, 3) as long[];
			fLn.GAXB = OracleUdt.GetValue(connection, udt, 4) as double[];
		}
		[OracleCustomTypeMapping("MDSYS.SDO_ELEM_INFO_ARRAY")]
		public class ElemInfoArrayFactory : IOracleArrayTypeFactory {
			/// <summary>
			/// numElems sizes the array that the provider fills. The status array has the same
			/// length, one status per element.
			/// </summary>
			public Array CreateArray(int numElems) {
				long[] array = new long[numElems];
				return array;
			}
			public Array CreateStatusArray(int numElems) {
				OracleUdtStatus[] array = new OracleUdtStatus[numElems];
				return array;
			}
		}
		[OracleCustomTypeMapping("MDSYS.SDO_ORDINATE_ARRAY")]
		public class OrdinateArrayFactory : IOracleArrayTypeFactory {
			public Array CreateArray(int numElems) {
				double[] array = new double[numElems];
				return array;
			}
			public Array CreateStatusArray(int numElems) {
				OracleUdtStatus[] array = new OracleUdtStatus[numElems];
				return array;
			}
		}
	}
}
