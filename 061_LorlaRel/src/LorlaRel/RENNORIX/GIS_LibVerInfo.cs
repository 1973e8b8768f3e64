#pragma warning disable 1591

using System;
using LorlaRel.RENNORIX;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX {
    /// <summary>
    /// Type to represent OCINumber.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, Size = 22)]
    internal struct OCINumber
    {
		/// <summary>
		/// Oci number data.
		/// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 22)]
        public byte[] buf;
    };

    /// <summary>
    /// Type to represent SDO_POINT_TYPE.
    /// </summary>
    internal struct sdo_point_type
    {
		/// <summary>
		/// Point X coordinate.
		/// </summary>
		public OCINumber x;
		/// <summary>
		/// Point Y coordinate.
		/// </summary>
		public OCINumber y;
		/// <summary>
		/// Point Z coordinate.
		/// </summary>
		public OCINumber z;
	};

    /// <summary>
    /// Type to represent SDO_POINT_TYPE_IND.
    /// </summary>
    internal struct sdo_point_type_ind
    {
		/// <summary>
		/// Atomic.
		/// </summary>
		public short _atomic;
		/// <summary>
		/// Point X coordinate.
		/// </summary>
		public short x;
		/// <summary>
		/// Point Y coordinate.
		/// </summary>
		public short y;
		/// <summary>
		/// Point Z coordinate.
		/// </summary>
		public short z;
	};

    /// <summary>
    /// Type to represent SDO_GEOMETRY.
    /// </summary>
    internal struct sdo_geometry_type
    {
		/// <summary>
		/// Type SDO_GTYPE.
		/// </summary>
		public OCINumber sdo_gtype;
		/// <summary>
		/// Type SDO_SRID.
		/// </summary>
		public OCINumber sdo_srid;
		/// <summary>
		/// Type SDO_POINT.
		/// </summary>
		public sdo_point_type sdo_point;
		/// <summary>
		/// Pointer to SDO_ELEM_INFO.
		/// </summary>
		public IntPtr sdo_elem_info;
		/// <summary>
		/// Pointer to SDO_ORDINATES.
		/// </summary>
		public IntPtr sdo_ordinates;
	};

    /// <summary>
    /// Type to represent SDO_GEOMETRY_IND.
    /// </summary>
    internal struct sdo_geometry_ind
    {
		/// <summary>
		/// Atomic.
		/// </summary>
		public short _atomic;
		/// <summary>
		/// Type SDO_GTYPE.
		/// </summary>
		public short sdo_gtype;
		/// <summary>
		/// Type SDO_SRID.
		/// </summary>
		public short sdo_srid;
		/// <summary>
		/// Type SDO_POINT.
		/// </summary>
		public sdo_point_type_ind sdo_point;
		/// <summary>
		/// Type SDO_ELEM_INFO.
		/// </summary>
		public short sdo_elem_info;
		/// <summary>
		/// Type SDO_ORDINATES.
		/// </summary>
		public short sdo_ordinates;
	};


    /// <summary>
    /// Field descriptor for the Oracle Spatial database layer.
    /// </summary>
    internal class TFieldDesc : DRAROVEL_ObjectDisposable { // unmanaged resources
		#region private
			/// <summary>
			/// Oracle datatype name.
			/// </summary>
			internal String OCIName;
			/// <summary>
			/// Oracle datatype type.
			/// </summary>
			internal ushort OCIType;
			/// <summary>
			/// Oracle datatype data size.
			/// </summary>
			internal ushort OCIDataSize;
			/// <summary>
			/// Oracle datatype prec.
			/// </summary>
			internal ushort OCIPrec;
			/// <summary>
			/// Oracle datatype scale.
			/// </summary>
			internal sbyte OCIScale;
			/// <summary>
			/// Oracle datatype name of a given type.
			/// </summary>
			internal String OCITypeName;
			/// <summary>
			/// Oracle datatype object reference.
			/// </summary>
			internal IntPtr OCIObjectType;
			/// <summary>
			/// Field number.
			/// </summary>
			internal int     FieldNo;
			/// <summary>
			/// Data type.
			/// </summary>
			internal TDataType   DataType;
			/// <summary>
			/// Sub-data type.
			/// </summary>
			internal TDataType   SubDataType;
			/// <summary>
			/// Length.
			/// </summary>
			internal ushort length;
			/// <summary>
			/// Size.
			/// </summary>
			internal ushort Size;
			/// <summary>
			/// Scale.
			/// </summary>
			internal ushort Scale;
			/// <summary>
			/// True if required.
			/// </summary>
			internal Boolean Required;
			/// <summary>
			/// Handle pointer of a describe object.
			/// </summary>
			internal IntPtr FHandle;
			/// <summary>
			/// Handle pointer of a data parameter.
			/// </summary>
			internal IntPtr FData;
			/// <summary>
			/// Handle pointer of a data parameter indicator.
			/// </summary>
			internal IntPtr FInd;
			/// <summary>
			/// Handle pointer of a data parameter length.
			/// </summary>
			internal IntPtr FLen;
		#endregion

		#region protected
		#endregion

		#region public
			/// <inheritdoc/>
			protected internal override void doDestroy ()  {
				// Only FData, FInd and FLen are released here, each with FreeHGlobal, so these
				// three buffers must be allocated with Marshal.AllocHGlobal; FHandle and
				// OCIObjectType are never freed by this class.
				if( __Global.AssignedPtr(FData)              ) System.Runtime.InteropServices.Marshal.FreeHGlobal(FData);
				if( __Global.AssignedPtr(FInd)               ) System.Runtime.InteropServices.Marshal.FreeHGlobal(FInd );
				if( __Global.AssignedPtr(FLen)               ) System.Runtime.InteropServices.Marshal.FreeHGlobal(FLen );

				// Resetting the pointers to zero makes a second destroy call skip the frees
				// instead of releasing the same memory twice.
				FData = IntPtr.Zero;
				FInd  = IntPtr.Zero;
				FLen  = IntPtr.Zero;

				// The base class is destroyed last, after this class has released its own
				// unmanaged buffers.
				base.doDestroy ();
			}
		#endregion
		#region ForDelphiCompiler
		/*$DELPHITYPE TFieldDesc */
		public TFieldDesc() : base()
		{
			// Every pointer starts as IntPtr.Zero, so doDestroy frees only the buffers that were
			// actually assigned later.
			OCIName     = ""  ;
			OCIType     = 0   ;
			OCIDataSize = 0   ;
			OCIPrec     = 0   ;
			OCIScale    = 0   ;
			OCITypeName = ""  ;
			OCIObjectType = IntPtr.Zero ;
			// FieldNo starts at -1 so that an unset field can be told apart from field number
			// zero.
			FieldNo     = -1  ;
			// Both data types start as Unknown until a column description fills them in.
			DataType    = TDataType.Unknown;
			SubDataType = TDataType.Unknown;
			length      = 0   ;
			Size        = 0   ;
			Scale       = 0   ;
			Required    = false ;
			FHandle     = IntPtr.Zero ;
			FData       = IntPtr.Zero ;
			FInd        = IntPtr.Zero ;
			FLen        = IntPtr.Zero ;
		}
		#endregion
	};

};//unit namespace

#pragma warning restore 1591
