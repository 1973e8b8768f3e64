/*
 * Keeps the Roadsoft-specific state of a map layer, namely its layer type, its database view-layer
 * ID and a filter builder that can be set only once. It also moves the layer's rendering settings
 * between one database row and the layer's vector, label, image-adjustment and selection
 * properties. Load(int) fetches the row through VIEW_SelectViewLayer and passes it to
 * Load(DataTable), which calls LoadVectorParameters for the shape-specific settings and then fills
 * in the rest. Save writes the same settings back inside one transaction, so the columns read in
 * Load and the parameters sent by SaveRendering must stay matched. Two layers are equal when their
 * layer type and Name match.
 */
namespace VELVATEC.Roadsoft.Core {
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;
    using DALRINOR.Common.Utils;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.WinForms.Controls;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using LorlaRel.RENNORIX;
    using VELVATEC.Common.DB.DALUtils;
    using VELVATEC.Roadsoft.Core.Filter;
    using VELVATEC.Roadsoft.Shared;
    using VELVATEC.Tatuk;

    [ComVisible(true),
    ProgId("VELVATEC.Roadsoft.Core.RSMapLayer"),
    ClassInterface(ClassInterfaceType.None),
    Guid("A41BA758-7619-46b7-98C3-98DDE08DDC9F")]
    public abstract partial class RSMapLayer : MapLayer, IRSMapLayer, IDisposable {

        /// <summary>
        /// ID for a layer with no database row; ExternalFileMapLayer.Load(int) returns at once for
        /// this value, so layers built with it keep their constructor defaults.
        /// </summary>
        public const int DEFAULT_LAYERID = -1;

        private RoadsoftLayerType _RSLayerType;
        private FilterBuilder _FilterBuilder;

        /// <summary>
        /// Only records the ID and type and loads nothing; a subclass must call Load itself, as
        /// ExternalFileMapLayer does at the end of its constructor.
        /// </summary>
        protected RSMapLayer(RoadsoftLayerType layer, int viewLayerID) {
            this.ID = viewLayerID;
            _RSLayerType = layer;
        }

        /// <summary>
        /// Can be set once. Assigning the same reference or null always succeeds, and only
        /// replacing one non-null builder with another throws. For example, null→A is accepted, A→B
        /// throws, A→null is accepted, and null→B is then accepted again.
        /// </summary>
        public virtual FilterBuilder FilterBuilder {
            get { return _FilterBuilder; }
            set {
                if (!Object.ReferenceEquals(_FilterBuilder, value)) {
                    if (_FilterBuilder != null && value != null) {
                        // Cannot set to be non-null if already not-null.
                        throw new InvalidOperationException("Map Layer FilterBuilder property can only be set once");
                    }
                    _FilterBuilder = value;
                }
            }
        }

        public bool HasConditionalVisibility {
            get { return SharedUtils.LayerHasConditionalVisibility(RSLayerType); }
        }

        public bool IsBasemapLayer {
            get { return SharedUtils.BasemapLayers.Contains(RSLayerType); }
        }

        /// <summary>
        /// True for every layer type whose lookup entry is anything other than
        /// Importable.Unspecified.
        /// </summary>
        public bool IsImportable {
            get { return GetImportableType() != Importable.Unspecified; }
        }

        public bool IsJurisdictionalLayer {
            get { return SharedUtils.JurisdictionalLayers.Contains(RSLayerType); }
        }

        /// <summary>
        /// Gets a value indiciating the name of the layer from legacy Roadware.  This does not return
        /// the DisplayName.
        /// </summary>
        /// <value>
        /// If the underlying layer type is external, it returns the name of the file associated with this
        /// layer, otherwise it returns the 'LegacyName' of the RoadsoftLayerType.
        /// </value>
        public string LegacyName {
            [DebuggerStepThrough]
            get {
                string result = string.Empty;

                // An External layer that is not an ExternalFileMapLayer falls through with the
                // empty string.
                if (RSLayerType == RoadsoftLayerType.External) {
                    ExternalFileMapLayer efml = this as ExternalFileMapLayer;
                    if (efml != null) {
                        result = efml.Filename;
                    }
                }
                else {
                    result = _RSLayerType.LegacyName;
                }

                return result;
            }
        }

        public RoadsoftLayerType RSLayerType {
            [DebuggerStepThrough]
            get { return _RSLayerType; }
        }

        /// <summary>
        /// This is to allow the XAML to shortcut to the ROADSOFT layer controls.
        /// </summary>
        /// <remarks>
        /// This produces some really horrible-looking code to type, but works nicely.
        /// (MyMapLayer as RSMapLayer).Something
        /// vs
        /// (MyMapLayer as RSMapLayer).Self.Something.
        /// </remarks>
        public RSMapLayer Self { get { return this; } }

        public Importable GetImportableType() {
            return SharedUtils.ImportableLayersLookup[this.RSLayerType];
        }

        /// <summary>
        /// Any non-vector layer reports false. A vector layer counts as empty when its last
        /// assigned uid is zero or less, for example a new layer with no features.
        /// </summary>
        public virtual bool IsEmpty() {
            if (Type != LayerType.Vector) {
                return false;
            }
            return ((DRAROVEL_LayerVector)this).GetLastUid() <= 0;
        }

        /// <summary>
        /// The view must return exactly one row. No row or a null table, and two or more rows, both
        /// raise MapLayerException before any property is changed.
        /// </summary>
        protected virtual void Load(int id) {
            using (DataTable dataTable = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "VIEW_SelectViewLayer", "@ID", id))
            {
                if (dataTable == null || dataTable.Rows.Count <= 0) {
                    throw new MapLayerException("Failed to load information using 'VIEW_SelectViewLayer' for ID#" + id);
                }
                if (dataTable.Rows.Count > 1) {
                    throw new MapLayerException("More than one row returned from 'VIEW_SelectViewLayer' for ID#" + id);
                }

                Load(dataTable);
            }
        }

        /// <summary>
        /// Loads parameter values from the provided DataTable which is also 
        /// responsible for rendering this layer.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="dataTable"/> is <b>null</b>.</exception>
        protected virtual void Load(DataTable dataTable) {
            // Only Rows[0] is read, so the table must hold at least one row; Load(int) checks this
            // before calling here.
            if (dataTable == null) {
                throw new ArgumentNullException("dataTable", "Parameter 'dataTable' can not be null.");
            }
            DataRow row = dataTable.Rows[0];

            DisplayName = row["DisplayName"].ToString();
            Transparency = (int)row["Transparency"];
            Visible = (bool)row["Visible"];

            // An external layer whose file can't be opened keeps only its name, transparency and
            // visibility, and all shape, label and image settings are left as they were.
            if (RSLayerType == RoadsoftLayerType.External && !this.CanOpen()) {
                return;
            }

            VectorType type = LoadVectorParameters(row);

            // Vector parameters run first because they set VectorTypes, and that type picks the
            // default label font below.
            VectorParameters.Labels.Visible = (bool)row["LabelsVisible"];
            VectorParameters.Labels.Alignment = (DRAROVEL_LabelAlignment)(byte)row["LabelsAlignment"];
            VectorParameters.Labels.Allocator = (bool)row["LabelsAllocator"];
            VectorParameters.Labels.ColorOle = (int)row["LabelsColor"];
            VectorParameters.Labels.Duplicates = (bool)row["LabelsDuplicates"];

            // The default font is Times New Roman 10 bold for polygons and Arial 8 for every other
            // type. A stored font replaces it only when the column is not DBNull and deserializes
            // without a SerializationException.
            Font labelFont = ((type == VectorType.Polygon)
                                  ? new Font("Times New Roman", 10.0F, FontStyle.Bold)
                                  : new Font("Arial", 8.0F));
            if (!DBNull.Value.Equals(row["LabelsFont"])) {
                try {
                    labelFont = (Font)DALRINOR.Common.PCL.PortableUtils.DeserializeByteArray((byte[])row["LabelsFont"]);
                }
                catch (SerializationException) { }
            }
            VectorParameters.Labels.Font = labelFont;

            VectorParameters.Labels.FontColorOle = (int)row["LabelsFontColor"];
            VectorParameters.Labels.OutlineColorOle = (int)row["LabelsOutlineColor"];
            VectorParameters.Labels.OutlineStyle = (LineStyle)(byte)row["LabelsOutlineStyle"];
            VectorParameters.Labels.OutlineWidth = (int)row["LabelsOutlineWidth"];
            VectorParameters.Labels.Pattern = (Pattern)(byte)row["LabelsPattern"];
            VectorParameters.Labels.Position = (DRAROVEL_LabelPosition)(Int16)row["LabelsPosition"];
            // The label width is always 5000 and is not read from the row; SaveRendering does not
            // write it either.
            VectorParameters.Labels.Width = 5000;

            // Set before the label field is chosen, because a non-empty user field overrides the
            // stored LabelsField.
            LabelManager.UserLabelFieldName = row["UserLabelFieldName"].ToSafeString();

            // These columns are parsed from their string form. A DBNull column becomes an empty
            // string, which the Parse calls reject with a FormatException.
            Brightness = Int16.Parse(row["Brightness"].ToString());
            Contrast = Int16.Parse(row["Contrast"].ToString());
            Grayscale = Boolean.Parse(row["Grayscale"].ToString());
            RedBand = Boolean.Parse(row["RedBand"].ToString());
            GreenBand = Boolean.Parse(row["GreenBand"].ToString());
            BlueBand = Boolean.Parse(row["BlueBand"].ToString());
            RedBrightness = Int16.Parse(row["RedBrightness"].ToString());
            GreenBrightness = Int16.Parse(row["GreenBrightness"].ToString());
            BlueBrightness = Int16.Parse(row["BlueBrightness"].ToString());
            SelectionColorOle = Int32.Parse(row["SelectionColor"].ToString());
            SelectionOpacity = Int16.Parse(row["SelectionOpacity"].ToString());
            SelectionWidth = Byte.Parse(row["SelectionWidth"].ToString());
            SelectionOutlineOnly = Boolean.Parse(row["SelectionOutlineOnly"].ToString());

            // DefaultLabelFieldName always keeps the stored field. The field actually applied is
            // the user field when there is one: for example, stored "NAME" with user field "ROUTE"
            // applies "ROUTE".
            string labelField = row["LabelsField"].ToSafeString();
            this.DefaultLabelFieldName = labelField;
            if (!LabelManager.UserLabelFieldName.IsNullOrEmpty()) {
                labelField = LabelManager.UserLabelFieldName;
            }
            RunOnlyIfOpen(
                () => {
                    LabelManager.ApplyLabelFieldDataToLayer(labelField);
                },
                null
            );
        }

        /// <summary>
        /// Reads the columns that all shapes share, converts the byte ShapeType into a VectorType
        /// and stores it in VectorTypes. It then copies the values onto the parameter group for
        /// that shape and returns the type so that Load can pick a label font.
        /// </summary>
        protected VectorType LoadVectorParameters(DataRow row) {
            int colorOle = (int)row["Color"];
            int outlineColorOle = (int)row["OutlineColor"];
            Pattern outlinePattern = (Pattern)(byte)row["OutlinePattern"];
            LineStyle outlineStyle = (LineStyle)(byte)row["OutlineStyle"];
            int outlineWidth = (int)row["OutlineWidth"];
            Pattern pattern = (Pattern)(byte)row["Pattern"];
            int size = (int)row["Width"];

            // ShapeType is stored as a byte and widened to int before the cast to the LorlaRel
            // shape type.
            VectorType type = Tatuk.Convert.ToVectorType((DRAROVEL_ShapeType)((int)((int)((byte)row["ShapeType"]))));
            this.VectorTypes = type;
            switch (type) {
                // Points take Width as their size and the Style byte as a PointStyle.
                case VectorType.Point:
                    VectorParameters.Point.ColorOle = colorOle;
                    VectorParameters.Point.OutlineColorOle = outlineColorOle;
                    VectorParameters.Point.OutlinePattern = outlinePattern;
                    VectorParameters.Point.OutlineStyle = outlineStyle;
                    VectorParameters.Point.OutlineWidth = outlineWidth;
                    VectorParameters.Point.Pattern = pattern;
                    VectorParameters.Point.Size = size;
                    VectorParameters.Point.Style = (PointStyle)((int)(((byte)row["Style"])));
                    break;
                // Lines take Width as their line width and the Style byte as a LineStyle.
                case VectorType.Line:
                    VectorParameters.Line.ColorOle = colorOle;
                    VectorParameters.Line.OutlineColorOle = outlineColorOle;
                    VectorParameters.Line.OutlinePattern = outlinePattern;
                    VectorParameters.Line.OutlineStyle = outlineStyle;
                    VectorParameters.Line.OutlineWidth = outlineWidth;
                    VectorParameters.Line.Pattern = pattern;
                    VectorParameters.Line.Style = (LineStyle)((int)(((byte)row["Style"])));
                    VectorParameters.Line.Width = size;
                    break;
                // Polygons use neither the Width column nor the Style column.
                case VectorType.Polygon:
                    VectorParameters.Polygon.ColorOle = colorOle;
                    VectorParameters.Polygon.OutlineColorOle = outlineColorOle;
                    VectorParameters.Polygon.OutlinePattern = outlinePattern;
                    VectorParameters.Polygon.OutlineStyle = outlineStyle;
                    VectorParameters.Polygon.OutlineWidth = outlineWidth;
                    VectorParameters.Polygon.Pattern = pattern;
                    break;
                // Any other shape type is allowed only for a Labels layer or a layer that can be
                // opened; in every other case loading stops with a ViewException.
                default:
                    if (this.Type != LayerType.Labels && !this.CanOpen()) {
                        throw new ViewException(string.Format("Invalid vector-type ({0}) encountered while loading vector parameters.", type.ToString()));
                    }
                    break;
            }

            return type;
        }

        /// <summary>
        /// Both writes use the caller's transaction, so whether they commit or roll back together
        /// is up to the caller.
        /// </summary>
        internal virtual void Save(DbTransaction transaction) {
            SaveRendering(transaction);

            SaveVisibleState(transaction);
        }

        /// <summary>
        /// Collects the shape-specific values into locals and sends them together with the label,
        /// image and selection settings in a single VIEW_LayerRenderingUpdate call. For any vector
        /// type not listed, the defaults below are what gets stored.
        /// </summary>
        public void SaveRendering(DbTransaction transaction) {
            Int32 outlineColorOle = 0;
            Pattern outlinePattern = Pattern.Solid;
            LineStyle outlineStyle = LineStyle.Solid;
            Int32 outlineWidth = 1;
            Int32 colorOle = 0;
            Pattern pattern = Pattern.Solid;
            Int32 size = 0;
            PointStyle style = PointStyle.Circle;
            switch (VectorTypes) {
                case VectorType.Point:
                    colorOle = VectorParameters.Point.ColorOle;
                    pattern = VectorParameters.Point.Pattern;
                    size = VectorParameters.Point.Size;
                    style = VectorParameters.Point.Style;
                    outlineColorOle = VectorParameters.Point.OutlineColorOle;
                    outlinePattern = VectorParameters.Point.OutlinePattern;
                    outlineStyle = VectorParameters.Point.OutlineStyle;
                    outlineWidth = VectorParameters.Point.OutlineWidth;
                    break;
                // Arcs are saved like lines. The line style goes through a cast to PointStyle
                // because @Style is one column shared by all shapes, and Load reads that column
                // back as a byte.
                case VectorType.Line:
                case VectorType.Arc:
                    colorOle = VectorParameters.Line.ColorOle;
                    pattern = VectorParameters.Line.Pattern;
                    style = (PointStyle)VectorParameters.Line.Style;
                    size = VectorParameters.Line.Width;
                    outlineColorOle = VectorParameters.Line.OutlineColorOle;
                    outlinePattern = VectorParameters.Line.OutlinePattern;
                    outlineStyle = VectorParameters.Line.OutlineStyle;
                    outlineWidth = VectorParameters.Line.OutlineWidth;
                    break;
                // Groups are saved like polygons. Size and style keep their defaults of 0 and
                // Circle, which matches Load ignoring those columns for polygons.
                case VectorType.Polygon:
                case VectorType.Group:
                    colorOle = VectorParameters.Polygon.ColorOle;
                    pattern = VectorParameters.Polygon.Pattern;
                    outlineColorOle = VectorParameters.Polygon.OutlineColorOle;
                    outlinePattern = VectorParameters.Polygon.OutlinePattern;
                    outlineStyle = VectorParameters.Polygon.OutlineStyle;
                    outlineWidth = VectorParameters.Polygon.OutlineWidth;
                    break;
            }
            // The font is serialized to a byte array, which is the form Load deserializes. A null
            // label field is sent as an empty string.
            Procs.ExecuteNonQuery(transaction, "dbo.VIEW_LayerRenderingUpdate",
                "@ViewLayerID", ID,
                "@Color", colorOle,
                "@Pattern", pattern,
                 "@Style", style,
                 "@Width", size,
                 "@OutlineColor", outlineColorOle,
                 "@OutlinePattern", outlinePattern,
                 "@OutlineStyle", outlineStyle,
                 "@OutlineWidth", outlineWidth,
                 "@Transparency", Transparency,
                 "@LabelsVisible", VectorParameters.Labels.Visible,
                 "@LabelsAlignment", (byte)VectorParameters.Labels.Alignment,
                 "@LabelsAllocator", VectorParameters.Labels.Allocator,
                 "@LabelsColor", VectorParameters.Labels.ColorOle,
                 "@LabelsDuplicates", VectorParameters.Labels.Duplicates,
                 "@LabelsField", VectorParameters.Labels.Field == null ? string.Empty : VectorParameters.Labels.Field,
                 "@LabelsFont", DALRINOR.Common.PCL.PortableUtils.SerializeToByteArray(VectorParameters.Labels.Font),
                 "@LabelsFontColor", VectorParameters.Labels.FontColorOle,
                 "@LabelsOutlineColor", VectorParameters.Labels.OutlineColorOle,
                 "@LabelsOutlineStyle", (byte)VectorParameters.Labels.OutlineStyle,
                 "@LabelsOutlineWidth", VectorParameters.Labels.OutlineWidth,
                 "@LabelsPattern", (byte)VectorParameters.Labels.Pattern,
                 "@LabelsPosition", (Int16)VectorParameters.Labels.Position,
                 "@UserLabelFieldName", LabelManager.UserLabelFieldName.ToSafeString(),
                 "@Brightness", Brightness,
                 "@Contrast", Contrast,
                 "@Grayscale", Grayscale,
                 "@RedBand", RedBand,
                 "@GreenBand", GreenBand,
                 "@BlueBand", BlueBand,
                 "@AlphaBand", AlphaBand,
                 "@RedBrightness", RedBrightness,
                 "@GreenBrightness", GreenBrightness,
                 "@BlueBrightness", BlueBrightness,
                 "@SelectionColor", SelectionColorOle,
                 "@SelectionOpacity", SelectionOpacity,
                 "@SelectionWidth", SelectionWidth,
                 "@SelectionOutlineOnly", SelectionOutlineOnly
                );
        }

        public void SaveVisibleState(DbTransaction transaction) {
            // Nothing is written while the layer is being disposed or after disposal.
            if (IsDisposed || IsDisposing) return;
            Procs.ExecuteNonQuery(transaction, "VIEW_LayerRenderingUpdateVisible", "@ViewLayerID", this.ID,
                "@Visible", this.Visible);
        }

        /// <summary>
        /// Returns a value indicating if this instance is equal to another.
        /// </summary>
        /// <param name="obj">An object to compare with this instance. </param>
        /// <returns>true if this instance is equal to the other object; false otherwise.</returns>
        public override bool Equals(object obj) { return Equals(obj as RSMapLayer); }

        /// <summary>
        /// Returns a value indicating if this instance is equal to another.
        /// </summary>
        /// <param name="other">An object to compare with this instance. </param>
        /// <returns>true if this instance is equal to the other object; false otherwise.</returns>
        public virtual bool Equals(RSMapLayer other) {
            // Two layers match on layer type and Name only, so different IDs with the same type
            // and name still count as equal.
            return !ReferenceEquals(other, null) && this._RSLayerType.Equals(other._RSLayerType) &&
                Name.Equals(other.Name);
        }

        /// <summary>
        /// Two null references are equal, and a null compared with a non-null layer is not equal.
        /// In all other cases the virtual Equals decides, so a subclass override is used.
        /// </summary>
        public static bool operator ==(RSMapLayer lhs, RSMapLayer rhs) {
            if (ReferenceEquals(lhs, null)) {
                return ReferenceEquals(rhs, null);
            }
            return lhs.Equals(rhs);
        }

        public static bool operator !=(RSMapLayer lhs, RSMapLayer rhs) { return !(lhs == rhs); }

        public override int GetHashCode() { return base.GetHashCode(); }
    }
}
