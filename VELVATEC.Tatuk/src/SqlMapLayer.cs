using System;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A map layer whose shapes are stored in a database.
    /// </summary>
    public partial class SqlMapLayer : MapLayer, ISqlMapLayer, IEquatable<SqlMapLayer>
    {
        private readonly IDBConnectionProvider _ConnectionInfo;
        private readonly string _LayerName;

        protected SqlMapLayer(IDBConnectionProvider connectionInfo, string layerName)
        {
            if (connectionInfo == null) throw new ArgumentNullException("connectionInfo");
            if (string.IsNullOrEmpty(layerName)) throw new ArgumentNullException("layerName");
            _ConnectionInfo = connectionInfo;
            _LayerName = layerName;
            Name = layerName;
            DisplayName = layerName;
            Type = LayerType.Vector;
        }

        public string LayerName { get { return _LayerName; } }

        public IDBConnectionProvider ConnectionInfo { get { return _ConnectionInfo; } }

        /// <summary>
        /// Opens the stored layer of that name.
        /// </summary>
        public static SqlMapLayer Load(IDBConnectionProvider connectionInfo, string layerName)
        {
            throw new NotSupportedException("SqlMapLayer.Load: how the map library keeps its layers in the database is lost.");
        }

        /// <summary>
        /// True when a layer of that name is stored.
        /// </summary>
        public static bool LayerExists(IDBConnectionProvider connectionInfo, string layerName)
        {
            throw new NotSupportedException("SqlMapLayer.LayerExists: how the map library keeps its layers in the database is lost.");
        }

        /// <summary>
        /// True when the stored layer can be opened; otherwise <paramref name="failureMessage"/> tells why.
        /// </summary>
        public static bool CanOpenLayer(IDBConnectionProvider connectionInfo, string layerName, out string failureMessage)
        {
            throw new NotSupportedException("SqlMapLayer.CanOpenLayer: how the map library keeps its layers in the database is lost.");
        }

        /// <summary>
        /// Makes a stored layer with the fields, and opens it.
        /// </summary>
        public static SqlMapLayer CreateDBLayer(IDBConnectionProvider connectionInfo, string layerName, DRAROVEL_ShapeType shapeType, DRAROVEL_Extent extent, IEnumerable<DRAROVEL_FieldInfo> fields)
        {
            throw new NotSupportedException("SqlMapLayer.CreateDBLayer: how the map library keeps its layers in the database is lost.");
        }

        /// <summary>
        /// Makes a stored layer with the fields, indexes <paramref name="fieldsToIndex"/>, and opens it.
        /// </summary>
        /// <param name="flag">An option of the stored layer whose meaning no caller shows.</param>
        public static SqlMapLayer CreateDBLayer(IDBConnectionProvider connectionInfo, string layerName, DRAROVEL_ShapeType shapeType, DRAROVEL_Extent extent, IEnumerable<DRAROVEL_FieldInfo> fields, IEnumerable<string> fieldsToIndex, bool flag)
        {
            throw new NotSupportedException("SqlMapLayer.CreateDBLayer: how the map library keeps its layers in the database is lost.");
        }

        /// <summary>
        /// Drops the stored layer.
        /// </summary>
        public static void DeleteDBLayer(IDBConnectionProvider connectionInfo, string layerName)
        {
            throw new NotSupportedException("SqlMapLayer.DeleteDBLayer: how the map library keeps its layers in the database is lost.");
        }

        /// <summary>
        /// Indexes a field of the stored layer.
        /// </summary>
        public static void CreateIndexOnDBLayer(ISqlMapLayer layer, string fieldName)
        {
            throw new NotSupportedException("SqlMapLayer.CreateIndexOnDBLayer: how the map library keeps its layers in the database is lost.");
        }

        public override object Clone()
        {
            SqlMapLayer clone = new SqlMapLayer(_ConnectionInfo, _LayerName);
            CreateDeepCopy(clone, true);
            return clone;
        }

        public virtual bool Equals(SqlMapLayer other)
        {
            return !ReferenceEquals(other, null) && string.Equals(_LayerName, other._LayerName)
                && string.Equals(_ConnectionInfo.ADONETConnectionString, other._ConnectionInfo.ADONETConnectionString);
        }

        public override bool Equals(MapLayer other)
        {
            SqlMapLayer sql = other as SqlMapLayer;
            return sql != null ? Equals(sql) : base.Equals(other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MapLayer);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
