/*
 * Registers and implements an OCI-backed layer over OpenGIS-style storage, using DRAROVEL_DbOci as
 * its database object. setUp calls __Global.EnableEnterprise on the layer before the base setup.
 * Writes prepare the append or update statement once per _id, and an update then sets the row's
 * uid each call. Reads by GEOUID and bound field reload the cursor shape when its Uid differs.
 * Build always creates "OpenGisBlob" storage, while PreRecognize accepts any of five storage
 * literals.
 */
using System;

namespace LorlaRel.RENNORIX
{
	#region Unit_GisLayerSqlOgisOci

	/// <summary>
	/// Automatic registration of the Layer
	/// </summary>
	public class Unit_GisLayerSqlOgisOci
	{
		/// <summary>
		/// Registers the layer.
		/// </summary>
		public static void SelfRegisterLayer()
		{
			// Uses the same identifier, description and extensions as Unit_GisLayerSqlOci, but
			// registers this class's metaclass.
			LorlaRel.RENNORIX.__Global.RegisterLayer( "DK-TTKLS", "SQL Layer Connector"	, DRAROVEL_LayerSqlOgisOci.MetaClass.Instance, ".ttkls;.ttklayer" , DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 15, true );
		}
	}

	#endregion

	#region DRAROVEL_LayerSqlOgisOci

	/// <summary>
	/// Extended LayerSql for Open GIS.ogc objects via OCI.
	/// </summary>

	public class DRAROVEL_LayerSqlOgisOci : DRAROVEL_LayerSqlOgisAbstract
	{
		#region protected

		/// <inheritdoc/>
		protected internal override void setUp()
		{
				// Runs before base.setUp, so the base setup sees the layer already passed to
				// EnableEnterprise.
				__Global.EnableEnterprise(this);
			base.setUp();
		}

			/// <inheritdoc/>
		protected internal override void sqlTableAppend(int _id,
			string _table)
		{
			// Statement and parameters are built only on the first append for _id.
			if (oGisDb.sqlTablePrepared(_id))
				return;

			oGisDb.sqlTableAppend(
				_id,
				this.prepareAppendParams(_table)
				);
			this.macroAppendParams(_table);
		}

		/// <inheritdoc/>
		protected internal override void sqlTableOpenWrite(int _id,
			  string _table,
			  string _uidCol,
			  long _uidVal)
		{
			if (!oGisDb.sqlTablePrepared(_id))
			{
				oGisDb.sqlTableOpenWrite(
					_id,
					this.prepareUpdateParams(_table, _uidCol)
				);
				this.macroAppendParams(_table);
			}

			// Set on every call so each write targets the row with _uidVal, whether or not the
			// statement was just prepared.
			oGisDb.sqlTableSetField(_id,
										_uidCol,
										_uidVal,
										1);
		}

		/// <inheritdoc/>
		protected internal override string sqlQueryNameGEOUID(int _cursor)
		{
			// oGisDb picks which of the two candidate GEOUID names applies, once, and the result
			// is cached in fixGEOUID.
			if (fixGEOUID < 0)
				fixGEOUID = oGisDb.sqlQueryNameGEOUID(this.getCmdGEOUID(0), this.getCmdGEOUID(1), _cursor);
			return this.getCmdGEOUID(fixGEOUID);
		}

		/// <inheritdoc/>
		protected internal override object sqlQueryGetGEOUID(int _cursor)
		{
			// Looked up by name on each call.
			object retV = oGisDb.sqlQueryGetGEOUID(this.sqlQueryNameGEOUID(_cursor), _cursor);
			return retV;
		}

		/// <inheritdoc/>
		protected internal override int bindFieldInternal(string _name, int _cursor)
		{
			int retV = oGisDb.sqlBindField(_name, _cursor);
			return retV;
		}

		/// <inheritdoc/>
		protected internal override object getBindedFieldInternal(object _shape, int _field, int _cursor)
		{
			object retV;
		    DRAROVEL_Shape shp;
			bool fetchShape;

			// Returned unchanged for a non-shape or a shape with Uid -1.
			retV = LorlaRel.RTL.__Global.Unassigned();
			shp = _shape as DRAROVEL_Shape;
			if (shp == null)
				return retV;

			if (shp.Uid == -1)
				return retV;

			if (shp.IsEditable)
			{
				if (macroFetchRecord(shp.Uid, _cursor))
					oGisDb.sqlGetBindedField(-1, true, _cursor);
			}

			// True when the cursor is empty or holds a shape with another Uid, which triggers
			// GetShape and tells sqlGetBindedField to reload.
			fetchShape = cursorSql[_cursor].currShape == null ? true :
				(cursorSql[_cursor].currShape.Uid != shp.Uid);
			if (fetchShape)
				cursorSql[_cursor].currShape = GetShape(shp.Uid, _cursor);
			retV = oGisDb.sqlGetBindedField(_field, fetchShape, _cursor);
			return retV;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			
			object o;
			// FreeObject works through ref, and its result is stored back into oGisDb.
			o = (object)oGisDb;
			LorlaRel.RTL.__Global.FreeObject( ref o );
			oGisDb = (DRAROVEL_DbAbstract)o;
			base.doDestroy();

		}
		#endregion

		#region public
			/// <summary>
		/// Class constructor.
		/// </summary>
		public DRAROVEL_LayerSqlOgisOci()
		{
				
			oGisDb = new DRAROVEL_DbOci();
		}

		/// <inheritdoc/>
		override public void Build(string _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim)
		{
			try
			{
				// New layers are always built with the "OpenGisBlob" literal, and base.Build runs
				// in finally even if this throws.
				oGisDb.sqlBuild(_path, _extent, _type, "OpenGisBlob", this.Name);
			}
			finally
			{
				base.Build(_path, _extent, _type, _dim);
			}
		}

		/// <inheritdoc/>
		override public bool PreRecognize(string _path, ref string _new_path)
		{
			// Tries the five literals in order and stops at the first that oGisDb recognizes, so a
			// path is accepted if any one matches.
			return (oGisDb.PreRecognize(_path, "OpenGisBlob", 5)
				  || oGisDb.PreRecognize(_path, "OpenGisWkt", 5)
				  || oGisDb.PreRecognize(_path, "OpenGisBlob2", 5)
				  || oGisDb.PreRecognize(_path, "OpenGisNormalized", 5)
				  || oGisDb.PreRecognize(_path, "OpenGisNormalized2", 5));
		}

		/// <inheritdoc/>
		override public DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerSqlOgisOci.MetaClass.Instance;
		}
		#endregion

		#region MetaClass

			/// <summary>
		/// MetaClass object used for coping of the layer.
		/// See: GetMetaClass()
		/// </summary>
		public class MetaClass : DRAROVEL_LayerSqlOgisAbstract.MetaClass
		{
			public static readonly MetaClass Instance;
			/// <summary>
			/// MetaClass constructor.
			/// </summary>
			protected internal MetaClass() : base() {}
			static MetaClass()
			{
				Instance = new DRAROVEL_LayerSqlOgisOci.MetaClass();
			}

			/// <inheritdoc/>
			override public Type    ActualType()
			{
				return typeof( DRAROVEL_LayerSqlOgisOci ) ;
			}

			/// <inheritdoc/>
			override public Object  @new()
			{
				return new DRAROVEL_LayerSqlOgisOci() ;
			}
		}
		#endregion
	}
	#endregion
}
