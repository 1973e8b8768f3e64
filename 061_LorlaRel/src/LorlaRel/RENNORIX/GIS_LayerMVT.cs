#undef LEVEL_RELEASE
namespace LorlaRel.RENNORIX
{
	using System ;
	using System.Drawing ;
	using LorlaRel.RTL ;

	#region T_MVTGeomType

	/// <summary>
	/// <para>
	/// Geometry types enumerator.
	/// </para>
	/// </summary>
	public enum T_MVTGeomType
	{
		/// <summary>
		/// <para>
		/// Point.
		/// </para>
		/// </summary>
		Point,

		/// <summary>
		/// <para>
		/// Line.
		/// </para>
		/// </summary>
		LineString,

		/// <summary>
		/// <para>
		/// Polygon.
		/// </para>
		/// </summary>
		Polygon,

		/// <summary>
		/// <para>
		/// Unknown geometry type.
		/// </para>
		/// </summary>
		Unknown
	}

	#endregion

	#region T_MVTValueType

	/// <summary>
	/// <para>
	/// Layer values enumerator.
	/// </para>
	/// </summary>
	public enum T_MVTValueType
	{
		/// <summary>
		/// <para>
		/// String value.
		/// </para>
		/// </summary>
		String,

		/// <summary>
		/// <para>
		/// Float value.
		/// </para>
		/// </summary>
		Float,

		/// <summary>
		/// <para>
		/// Double value.
		/// </para>
		/// </summary>
		Double,

		/// <summary>
		/// <para>
		/// Int64 value.
		/// </para>
		/// </summary>
		Int64,

		/// <summary>
		/// <para>
		/// UInt64 value.
		/// </para>
		/// </summary>
		UInt64,

		/// <summary>
		/// <para>
		/// Sint64 value.
		/// </para>
		/// </summary>
		Sint64,

		/// <summary>
		/// <para>
		/// Boolean value.
		/// </para>
		/// </summary>
		Boolean
	}

	#endregion

	#region T_MVTFeature

	///	<summary>
	/// <para>
	/// Feature object layout for the MVT format.
	/// </para>
	/// </summary>
	public class T_MVTFeature
	{
		/// <summary>
		/// <para>
		/// Feature unique key.
		/// </para>
		/// </summary>
		public long Uid ;

		/// <summary>
		/// <para>
		/// Geometry type.
		/// </para>
		/// </summary>
		public T_MVTGeomType GType ;

		/// <summary>
		/// <para>
		/// List of the feature key/value items.
		/// </para>
		/// </summary>
		public TList<uint> KeyVals ;

		/// <summary>
		/// <para>
		/// List of the feature geometry items.
		/// </para>
		/// </summary>
		public TList<uint> Geometry ;

		/// <summary>
		/// <para>
		/// Constructor.
		/// </para>
		/// </summary>
		public T_MVTFeature()
		{
			// Lists start empty and never null, so the Add methods can append straight away. GType
			// stays Unknown until SetGType is called.
			Uid = 0 ;
			GType = T_MVTGeomType.Unknown ;
			KeyVals = new TList<uint>() ;
			Geometry = new TList<uint>() ;
		}

		/// <summary>
		/// <para>
		/// Add an item to list of key/value items.
		/// </para>
		/// </summary>
		/// <param name="_key">
		/// Key value.
		/// </param>
		/// <param name="_val">
		/// Value value.
		/// </param>
		public void AddKeyVal(
			uint _key,
			uint _val
		)
		{
			// Pairs are stored flat, key then value, so after AddKeyVal(0, 3) and AddKeyVal(1, 0)
			// the list reads 0, 3, 1, 0.
			KeyVals.Add( _key ) ;
			KeyVals.Add( _val ) ;
		}

		/// <summary>
		/// <para>
		/// Add an item to list of geometry items.
		/// </para>
		/// </summary>
		/// <param name="_geo">
		/// Geometry value.
		/// </param>
		public void AddGeometry(
			uint _geo
		)
		{
			// Geometry values are kept raw in arrival order; nothing here decodes them.
			Geometry.Add( _geo ) ;
		}

		/// <summary>
		/// <para>
		/// Set geometry type from the unsigned integer value.
		/// </para>
		/// </summary>
		/// <param name="_gtype">
		/// Geometry value.
		/// </param>
		public void SetGType(
			uint _gtype
		)
		{
			//GeomType value see: vector_tile.proto
			switch ( _gtype )
			{
				// Codes 1 to 3 map directly; 0 and any other code fall to Unknown instead of
				// raising an error.
				case 1 : GType = T_MVTGeomType.Point      ; break ;
				case 2 : GType = T_MVTGeomType.LineString ; break ;
				case 3 : GType = T_MVTGeomType.Polygon    ; break ;
				default: GType = T_MVTGeomType.Unknown    ; break ;
			}
		}
	}
	#endregion

	#region T_MVTLayer
	///	<summary>
	///	Layer object layout for the MVT format
	///	</summary>
	public class T_MVTLayer
	{
		/// <summary>
		/// <para>
		/// Layer name.
		/// </para>
		/// </summary>
		public string Name ;

		/// <summary>
		/// <para>
		/// Specification version.
		/// </para>
		/// </summary>
		public uint Version ;

		/// <summary>
		/// <para>
		/// Tile extent.
		/// </para>
		/// </summary>
		public uint Extent ;

		/// <summary>
		/// <para>
		/// Features list.
		/// </para>
		/// </summary>
		public TList<T_MVTFeature> Features ;

		/// <summary>
		/// <para>
		/// Attribute values.
		/// </para>
		/// </summary>
		public TList<T_MVTValue> Values ;

		/// <summary>
		/// <para>
		/// Attribute keys.
		/// </para>
		/// </summary>
		public TList<string> Keys ;

		/// <summary>
		/// <para>
		/// Layer ordering number.
		/// </para>
		/// </summary>
		public int Order ;

		/// <summary>
		/// <para>
		/// Constructor.
		/// </para>
		/// </summary>
		public T_MVTLayer()
		{
			// Order is not set here, so it starts at 0 like any int field.
			Name = "" ;
			Version = 0 ;
			// It stays 4096 unless assigned afterwards.
			Extent = 4096 ; //default value
			Features = new TList<T_MVTFeature>() ;
			Values = new TList<T_MVTValue>() ;
			Keys = new TList<string>() ;
		}

		/// <summary>
		/// <para>
		/// Add key to list of keys.
		/// </para>
		/// </summary>
		/// <param name="_key">
		/// Key value to add.
		/// </param>
		public void AddKey(
			string _key
		)
		{
			// Keys are appended in order and duplicates are kept, so a key's list position stays
			// fixed once added.
			Keys.Add( _key ) ;
		}

		/// <summary>
		/// <para>
		/// Add value to list of values.
		/// </para>
		/// </summary>
		/// <param name="_vt">
		/// Type of the value to add.
		/// </param>
		/// <param name="_val">
		/// Value to add.
		/// </param>
		public void AddValue(
			T_MVTValueType _vt,
			object _val
		)
		{
			// Setting fields on an unassigned local compiles only for a struct, so Values holds
			// its own copy.
			T_MVTValue mvt_val ;
			mvt_val.VType = _vt ;
			// _val is stored without checking that it matches _vt.
			mvt_val.VValue = _val ;
			Values.Add( mvt_val ) ;
		}

		/// <summary>
		/// <para>
		/// Add feature to list of features.
		/// </para>
		/// </summary>
		/// <param name="_fea">
		/// Value to add.
		/// </param>
		public void AddFeature(
			T_MVTFeature _fea
		)
		{
			Features.Add( _fea ) ;
		}
	}
	#endregion
}
