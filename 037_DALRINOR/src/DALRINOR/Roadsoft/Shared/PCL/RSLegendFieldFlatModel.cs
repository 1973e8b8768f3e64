/*
 * Flat data model for one legend field row, mapped by column attributes to zlkLegendFields. It
 * records the layer the field belongs to, its name and friendly name, its legend and field types,
 * its data and value sources, and its width and precision. The nine-argument constructor fills
 * everything except ID, which stays 0 unless the ten-argument constructor sets it after chaining.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.MapComponent;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [Table("zlkLegendFields", "dbo", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    [DebuggerDisplay("FriendlyName = {FriendlyName}, ValueSource={ValueSource}")]
    public class RSLegendFieldFlatModel
    {
        public RSLegendFieldFlatModel()
        {
        }

        public RSLegendFieldFlatModel(int layerID, string name, string friendlyName, LegendFieldType legendFieldType, string dataSource, string valueSource, DRAROVELFieldType fieldType, int fieldWidth, int fieldPrecision)
        {
            this.LayerID = layerID;
            this.Name = name;
            this.FriendlyName = friendlyName;
            this.LegendFieldType = legendFieldType;
            this.DataSource = dataSource;
            this.ValueSource = valueSource;
            this.FieldType = fieldType;
            this.FieldWidth = fieldWidth;
            this.FieldPrecision = fieldPrecision;
        }

        /// <summary>
        /// Chains to the nine-argument constructor first, so ID is assigned last.
        /// </summary>
        public RSLegendFieldFlatModel(int id, int layerID, string name, string friendlyName, LegendFieldType legendFieldType, string dataSource, string valueSource, DRAROVELFieldType fieldType, int fieldWidth, int fieldPrecision)
            : this(layerID, name, friendlyName, legendFieldType, dataSource, valueSource, fieldType, fieldWidth, fieldPrecision)
        { this.ID = id; }

        [Column("Name", SqlDbType.VarChar, 50)]
        public string Name { get; set; }

        [Column("FriendlyName", SqlDbType.VarChar, 100)]
        public string FriendlyName { get; set; }

        /// <summary>
        /// The enum is stored as SmallInt, so its numeric values must fit that type and keep their
        /// meaning for existing rows; the same holds for FieldType.
        /// </summary>
        [Column("LegendFieldType", SqlDbType.SmallInt)]
        public LegendFieldType LegendFieldType { get; set; }

        /// <summary>
        /// No length is given for DataSource or ValueSource, unlike Name (50) and FriendlyName
        /// (100).
        /// </summary>
        [Column("DataSource", SqlDbType.VarChar)]
        public string DataSource { get; set; }

        [Column("ValueSource", SqlDbType.VarChar)]
        public string ValueSource { get; set; }

        [Column("FieldType", SqlDbType.SmallInt)]
        public DRAROVELFieldType FieldType { get; set; }

        [Column("FieldWidth", SqlDbType.Int)]
        public int FieldWidth { get; set; }

        [Column("FieldPrecision", SqlDbType.Int)]
        public int FieldPrecision { get; set; }

        #region DBInternal

        /// <summary>
        /// Key column, with no Identity attribute on it here.
        /// </summary>
        [Key]
        [Column("ID", SqlDbType.Int)]
        public int ID { get; set; }

        [Column("LayerID", SqlDbType.Int)]
        public int LayerID { get; set; }

        #endregion
    }
}
