/*
 * Exports the selected features of an open vector map layer to a shapefile or KML file.
 * WriteSelectionToGISFile first shows an editable grid dialog where the user picks the attribute
 * columns to export and the column that labels features. It then builds an empty file layer with
 * one string field per chosen column and copies each selected shape once per matching selection
 * row. For KML output the saved file is reopened twice as XML: first to add fixed styles and a
 * network link, then to add ExtendedData under each placemark. The label choice travels from the
 * grid's cell-change handler back to the dialog caller through a static field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using Trace=System.Diagnostics.Trace;

namespace VELVATEC.Roadsoft.Core
{
    public class KMLexport
    {
        /// <summary>
        /// Checks run in order: the layer must be on a viewer, then it must be a vector layer, then
        /// the path must be non-empty. Each failed check throws before anything is written. An
        /// empty selection returns silently and no file is created.
        /// </summary>
        public static void WriteSelectionToGISFile(RSMapLayer mapLayer, string path, FileLayerFormats outputLayerFormat)
        {
            if (!mapLayer.IsOnViewer) throw new MapLayerException("Layer is not open / on a viewer.");
            if (mapLayer.Type != LayerType.Vector) throw new MapLayerException("Cannot export '" + mapLayer.DisplayName + "' to SHP because it is not a Vector layer.");
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");

            switch (outputLayerFormat)
            {
            case FileLayerFormats.DRAROVEL_FileShapeFileType:
            case FileLayerFormats.DRAROVEL_FileKMLType:
                // Do not export a selection that is empty
                if (mapLayer.IsSelectionEmpty) return;
                bool wasUnlimited = false;
                var originalLimit = mapLayer.SelectionInfoLimit;
                // When the selection table holds exactly as many rows as the limit, the limit is
                // set to -1 before the table is read again below. The old value is put back after
                // the export. Example: a limit of 500 with 500 rows lifts it, while a limit of 500
                // with 320 rows, or a limit of -1, leaves it alone.
                if (mapLayer.SelectionInfoLimit > -1 && mapLayer.SelectionInfoLimit == mapLayer.SelectionInfoDataTable.Rows.Count)
                {
                    wasUnlimited = true;
                    mapLayer.SelectionInfoLimit = -1;
                }
                var sidt = mapLayer.SelectionInfoDataTable;
                var labelField = string.Empty;
                //Create the Datatable to hold all colum names and export option
                System.Data.DataTable exportColumnsTable = new System.Data.DataTable();
                exportColumnsTable.Columns.Add(new System.Data.DataColumn("Export?", typeof(Boolean)));
                exportColumnsTable.Columns.Add(new System.Data.DataColumn("FieldName", typeof(string)));
                // The dialog fills this table with one checked row per non-uid column and returns
                // the label chosen in the grid. Cancel ends the export with no file written.
                if (ExportGISFile_GetColumnsToExport(exportColumnsTable, out labelField, sidt) == DialogResult.Cancel)
                {
                    return;
                }
                // When no label was picked in the dialog, the label column is chosen by the
                // layer's Roadsoft type. Types not listed fall back to the selection table's
                // second column.
                if (StringExtensions.IsNullOrEmpty(labelField))
                {
                    labelField = mapLayer.RSLayerType == RoadsoftLayerType.Bridge ? sidt.Columns["StructureNumber"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.Crash ? sidt.Columns["CrashType"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.Culvert ? sidt.Columns["Waterway"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.Driveway ? sidt.Columns["DrivewayType"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.Guardrail ? sidt.Columns["Purpose"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.Intersection ? sidt.Columns["IntName"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.PointPavementMarking ? sidt.Columns["Type"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.Sign ? sidt.Columns["Mutcd"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.TrafficCount ? sidt.Columns["TrafficCount"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.TrafficSignal ? sidt.Columns["IntName"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.Road ? sidt.Columns["RoadName"].ColumnName :
                        mapLayer.RSLayerType == RoadsoftLayerType.Sidewalk ? sidt.Columns["RoadName"].ColumnName : sidt.Columns[1].ColumnName;
                }

                var fieldInfos = new List<DRAROVEL_FieldInfo>();

                var srcLayer = (DRAROVEL_LayerVector)mapLayer.DRAROVELLayer;
                // Builds one string field per checked column, skipping uid and any name already
                // added under a case-insensitive match. The width is the longest text of that
                // column across all rows, so the values "12", "1234" and "" give a width of 4.
                foreach (DataColumn column in sidt.Columns)
                {
                    if (!column.ColumnName.Equals("uid", StringComparison.OrdinalIgnoreCase) &&
                        !fieldInfos.Any(fieldInfo => fieldInfo.Name.Equals(column.ColumnName, StringComparison.OrdinalIgnoreCase)) &&
                        ((bool) exportColumnsTable.Select("FieldName='" + column.ColumnName + "'")[0]["Export?"]))
                    {
                        var maxLength = -1;
                        foreach (DataRow row in sidt.Rows) maxLength = Math.Max(row[column].ToString().Length, maxLength);

                        var fieldInfo = new DRAROVEL_FieldInfo {Name = column.ColumnName, FieldType = DRAROVEL_FieldType.String, Width = maxLength, Decimal = 0};

                        fieldInfos.Add(fieldInfo);
                    }
                }

                var fileLayerFormat = FileLayerFormat.Create(outputLayerFormat);
                // The new file layer takes the layer's vector type and the extent of the selection
                // only, not of the whole layer.
                var emptySHPFile = FileMapLayer.CreateFileLayer(path, fileLayerFormat, mapLayer.VectorTypes.ToDRAROVELShapeType(), (DRAROVEL_Extent)mapLayer.GetSelectionExtent(), fieldInfos);

                // The scratch map gives the new layer a viewer, which the KML branch needs for
                // FullExtent. The map is disposed after the layer has been saved.
                using (var scratchMap = new ScratchMap(emptySHPFile))
                {
                    var layer = emptySHPFile.DRAROVELLayer;
                    layer.Name = mapLayer.DisplayName;
                    layer.SetCSByEPSG(4326); //WGS 1984 UTM
                    // KML layers also take the label column as their placemark name field, and the
                    // chosen fields are added directly on the KML layer.
                    if (outputLayerFormat == FileLayerFormats.DRAROVEL_FileKMLType)
                    {
                        scratchMap.Viewer.FullExtent();
                        ((DRAROVEL_LayerKML)layer).NameField = labelField;
                        foreach (var fieldInfo in fieldInfos)
                        {
                            if (!fieldInfo.Name.Equals("uid", StringComparison.OrdinalIgnoreCase))
                                ((DRAROVEL_LayerVector)(DRAROVEL_LayerKML)layer).AddField(fieldInfo.Name, fieldInfo.FieldType, fieldInfo.Width, fieldInfo.Decimal);
                        }
                    }
                    try
                    {
                        // Lock is paired with Unlock in the finally block, so the layer is
                        // released even when a shape copy throws. SaveAll runs only when every
                        // copy succeeds.
                        layer.Lock();
                        foreach (var uid in mapLayer.SelectedUIDs)
                        {
                            var shape = srcLayer.GetShape(uid);
                            // Each selected UID yields one output shape per selection row with
                            // that UID, and all of those shapes share the same geometry. A UID
                            // with three rows gives three identical shapes with different
                            // attributes, and a UID with no rows gives none. When an ID column
                            // exists, rows are sorted by it, so the shapes are written in ID
                            // order.
                            var rowList = sidt.Select("UID=" + uid);
                            if (sidt.Columns.Contains("ID"))
                                rowList = rowList.OrderBy(r => r["ID"]).ToArray();

                            foreach (var rowItem in rowList)
                            {
                                DRAROVEL_Shape createdShape;
                                if (outputLayerFormat == FileLayerFormats.DRAROVEL_FileKMLType)
                                {
                                    createdShape = ((DRAROVEL_LayerVector)(DRAROVEL_LayerKML)layer).CreateShape(shape.ShapeType);
                                }
                                else if (outputLayerFormat == FileLayerFormats.DRAROVEL_FileShapeFileType)
                                {
                                    createdShape = ((DRAROVEL_LayerVector)(DRAROVEL_LayerSHP)layer).CreateShape(shape.ShapeType);
                                }
                                else
                                {
                                    throw new ArgumentException(string.Format("Creating {0} of your selection is not supported!", outputLayerFormat.ToString()));
                                }
                                // The source geometry is written into the new shape through
                                // UnprojectShape before any attribute is set.
                                shape.UnprojectShape(createdShape);

                                //Only create the collumns the user chose
                                foreach (DataColumn column in sidt.Columns)
                                {
                                    if (!column.ColumnName.Equals("uid", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Only the columns checked in the dialog are written, each
                                        // as the row value's text.
                                        if (((bool) exportColumnsTable.Select("FieldName='" + column.ColumnName + "'")[0]["Export?"]))
                                        {
                                            var fieldValue = string.Empty;

                                            if (rowItem == null) { fieldValue = string.Empty; }
                                            else { fieldValue = rowItem[column].ToString(); }
                                            createdShape.SetField(column.ColumnName, fieldValue);
                                        }
                                    }
                                }
                            }
                        }
                        layer.SaveAll();
                    }
                    finally
                    {
                        layer.Unlock();
                    }
                }

                // These passes reload the file from disk, so they must run after the using block
                // has saved it. Colors are added before the extended data. The label field is
                // stored in the column table's ExtendedProperties, so the extended-data pass
                // matches placemark names against the same column that served as the KML name
                // field.
                if (outputLayerFormat == FileLayerFormats.DRAROVEL_FileKMLType)
                {
                    ExportKMLFile_AddColorToKMLFile(path);
                    exportColumnsTable.ExtendedProperties["LabelField"] = labelField;
                    ExportKMLFile_AddExtendedDataToKMLFile(path, sidt, exportColumnsTable);
                }

                // The limit is restored only when it was lifted above.
                if (wasUnlimited && originalLimit > -1)
                    mapLayer.SelectionInfoLimit = originalLimit;

                break;

            default:
                // Any format other than shapefile or KML throws before the selection is touched.
                throw new ArgumentException(string.Format("Creating {0} of your selection is not supported!", outputLayerFormat.ToString()));
            }
        }

        /// <summary>
        /// Appends an ExtendedData block with the exported columns under each Placemark. The block
        /// is found by matching the Placemark name against the label field recorded on the export
        /// columns table, or the second column of the selection table when none is recorded. Any
        /// failure is only traced.
        /// </summary>
        private static void ExportKMLFile_AddExtendedDataToKMLFile(string path, System.Data.DataTable sidt, System.Data.DataTable exportColumnsTable)
        {
            try
            {
                var doc = new System.Xml.XmlDocument();
                doc.Load(path);

                var nsmgr = new System.Xml.XmlNamespaceManager(doc.NameTable);
                var uriString = "http://earth.google.com/kml/2.2";
                // Binding the KML namespace to the ns prefix lets the XPath queries match elements
                // in the document's default namespace, which unprefixed XPath names would not
                // match.
                nsmgr.AddNamespace("ns", uriString);

                // Get Placemark nodes and each name/UID and add the Data child under it
                var list = doc.DocumentElement.SelectNodes("/ns:kml/ns:Document/ns:Placemark/ns:name", nsmgr);
                // The match uses the recorded label field, falling back to column index 1.
                // Names are matched as quoted string literals.
                string labelField = exportColumnsTable != null && exportColumnsTable.ExtendedProperties.ContainsKey("LabelField")
                    ? (string)exportColumnsTable.ExtendedProperties["LabelField"] : sidt.Columns[1].ColumnName;
                foreach (System.Xml.XmlNode node in list)
                {
                    string uidValue = node.InnerText;
                    // Placemarks with an empty name are skipped.
                    if (uidValue == string.Empty)
                        continue; //Skip empty names
                    System.Data.DataRow[] dataRows;
                    try
                    {
                        // Single quotes in the name are doubled for the filter expression, so
                        // Mill's Rd becomes 'Mill''s Rd'. If the expression still fails, the
                        // method returns before saving, and the file gets no extended data at all.
                        dataRows = sidt.Select(labelField + "='" + uidValue.Replace("'", "''") + "'");
                    }
                    catch
                    {
                        return;
                    }
                    // Placemarks whose name matches no row are left without ExtendedData.
                    if (dataRows == null || dataRows.Length == 0) continue;

                    System.Xml.XmlElement extendedData = doc.CreateElement("ExtendedData", uriString);
                    foreach (System.Data.DataColumn column in sidt.Columns)
                    {
                        if (!column.ColumnName.Equals("uid", StringComparison.OrdinalIgnoreCase))
                        {
                            // A null column table exports every non-uid column. Only the first
                            // matching row supplies values, so placemarks that share a name all
                            // get that row's data.
                            if (exportColumnsTable == null || (bool)(exportColumnsTable.Select("FieldName='" + column.ColumnName + "'")[0]["Export?"]))
                            {
                                System.Xml.XmlElement data = doc.CreateElement("Data", uriString); //Create DataCollumn "Data" Name=Cellname
                                data.SetAttribute("name", column.ColumnName);

                                System.Xml.XmlElement value = doc.CreateElement("Value", uriString); //Create Element Value with DataCollumn's  Value
                                System.Xml.XmlText cellData = doc.CreateTextNode(dataRows[0][column].ToString());
                                value.AppendChild(cellData);

                                extendedData.AppendChild(data);
                                extendedData.LastChild.AppendChild(value);
                            }
                        }
                    }

                    try
                    {
                        // The block goes under the Placemark, which is the parent of the matched
                        // name element. A failure here stops the pass without saving.
                        node.ParentNode.AppendChild(extendedData);
                    }
                    catch (System.Exception)
                    {
                        return; //Stop adding     
                    }
                }

                // The file is written only when every placemark has been processed; the early
                // returns above leave it as the export saved it.
                doc.Save(path);
            }
            catch (System.Exception ex)
            {
                // Failures are traced under the MapLayer category and not rethrown, so the export
                // still finishes with what the earlier steps wrote.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") while adding element data to KML after it was saved " + ex.ToHumanReadableString(), typeof(MapLayer).Name);
            }
        }

        /// <summary>
        /// Edits the first Style element found under Document. It adds a color to IconStyle,
        /// replaces the icon link and adds balloon colors. It replaces the first child of LineStyle
        /// and of PolyStyle with new colors and appends width, fill and outline. Finally it adds a
        /// NetworkLink to the Document. Any missing node raises an exception inside the try, so
        /// nothing is saved and the file stays as the layer wrote it.
        /// </summary>
        public static void ExportKMLFile_AddColorToKMLFile(string path)
        {
            const string iconName = @"http://maps.google.com/mapfiles/kml/shapes/placemark_circle.png";
            const string fillColor = @"CFFFAFAF";
            const string background = "FF000000";
            const string textColor = "FFFFFFFF";
            const string lineColor = "7F0000FF";
            const string lineWidth = "4";
            const string polyFillColor = "5F00FF00"; //Transparency in first and solid if first ff

            try
            {
                var doc = new System.Xml.XmlDocument();
                doc.Load(path);
                var uriString = "http://earth.google.com/kml/2.2";
                var nsmgr = new System.Xml.XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("ns", uriString);

                var root = doc.DocumentElement;

                ///////Point Style
                //find the iconstlyle node 1
                System.Xml.XmlNode iconstyleNode = root.SelectSingleNode("/ns:kml/ns:Document/ns:Style/ns:IconStyle", nsmgr);
                //create the color node
                var colorNode = doc.CreateElement("color", uriString);
                colorNode.InnerText = fillColor;
                //add the colorNode as a child to iconstyleNode
                iconstyleNode.AppendChild(colorNode);

                //Create Icon
                System.Xml.XmlNode iconPath = root.SelectSingleNode("/ns:kml/ns:Document/ns:Style/ns:IconStyle/ns:Icon", nsmgr);
                var hrefNode = doc.CreateElement("href", uriString);
                hrefNode.InnerText = iconName;
                //Remove Current ICON
                iconPath.ReplaceChild(hrefNode, iconPath.FirstChild);

                ////ballon style
                System.Xml.XmlNode balloonstyleNodecolor = root.SelectSingleNode("/ns:kml/ns:Document/ns:Style/ns:BalloonStyle", nsmgr);

                //create the color node of bgcolor
                var bgcolorNode = doc.CreateElement("bgColor", uriString);
                bgcolorNode.InnerText = background;
                //add the colorNode as a child to balloonstyleNode
                balloonstyleNodecolor.AppendChild(bgcolorNode);

                //create the color node of text color
                var textcolorNode = doc.CreateElement("textColor", uriString);
                textcolorNode.InnerText = textColor;
                //add the colorNode as a child to balloonstyleNode
                balloonstyleNodecolor.AppendChild(textcolorNode);

                //Line style
                System.Xml.XmlNode lineStyleNode = root.SelectSingleNode("/ns:kml/ns:Document/ns:Style/ns:LineStyle", nsmgr);

                var lineColorNode = doc.CreateElement("color", uriString);
                lineColorNode.InnerText = lineColor;
                // As with the icon, the first child of LineStyle is replaced by the new color
                // element, and the width is appended after it.
                lineStyleNode.ReplaceChild(lineColorNode, lineStyleNode.FirstChild);

                var lineWidthNode = doc.CreateElement("width", uriString);
                lineWidthNode.InnerText = lineWidth;
                lineStyleNode.AppendChild(lineWidthNode);

                //PolyStyle
                System.Xml.XmlNode polyStyleNode = root.SelectSingleNode("/ns:kml/ns:Document/ns:Style/ns:PolyStyle", nsmgr);
                var polyColorNode = doc.CreateElement("color", uriString);
                polyColorNode.InnerText = polyFillColor;
                polyStyleNode.ReplaceChild(polyColorNode, polyStyleNode.FirstChild);

                var polyFillNode = doc.CreateElement("fill", uriString);
                polyFillNode.InnerText = "1";
                polyStyleNode.AppendChild(polyFillNode);

                var polyOutlineNode = doc.CreateElement("outline", uriString);
                polyOutlineNode.InnerText = "1";
                polyStyleNode.AppendChild(polyOutlineNode);

                //Add the logo network link
                var docNode = root.SelectSingleNode("/ns:kml/ns:Document", nsmgr);

                // The link is created in the KML namespace, so it sits in the same namespace as
                // the other Document children.
                var networkLinkNode = doc.CreateNode(System.Xml.XmlNodeType.Element, "NetworkLink", uriString);
                networkLinkNode.InnerXml = @"<visibility>1</visibility><name>Roadsoft Logo</name><Link><href>http://www.mapbranding.example/branding.kml</href></Link>";

                docNode.AppendChild(networkLinkNode);

                // All edits are saved in a single write at the end.
                doc.Save(path);
            }
            catch (System.Exception ace)
            {
                // Failures are only traced, so a KML file without these styles still counts as a
                // finished export.
                Trace.WriteLine("Swallowed exception (" + ace.GetType().Name + ") while beautifing KML after it was saved " + ace.ToHumanReadableString(), typeof(MapLayer).Name);
            }
        }

        /// <summary>
        /// Holds the label chosen in the grid between the cell-change handler and
        /// ExportGISFile_GetColumnsToExport. Because the field is static, every export shares it,
        /// and it is reset before each dialog.
        /// </summary>
        static string _LabelField;

        /// <summary>
        /// Fills exportColumnsTable with one checked row per non-uid column of the selection table,
        /// shows it in an editable grid and returns the dialog result. The label is the field name
        /// of the row that was current at the last cell change. A user who picks the RoadName row
        /// and then ticks Export? on the Mutcd row ends up with Mutcd as the label.
        /// </summary>
        public static DialogResult ExportGISFile_GetColumnsToExport(System.Data.DataTable exportColumnsTable, out string labelField, System.Data.DataTable sidt)
        {
            labelField = string.Empty;

            foreach (System.Data.DataColumn column in sidt.Columns)
            {
                if (!column.ColumnName.Equals("uid", StringComparison.OrdinalIgnoreCase))
                {
                    System.Data.DataRow row = exportColumnsTable.NewRow();
                    row["Export?"] = true;
                    row["FieldName"] = column.ColumnName;
                    exportColumnsTable.Rows.Add(row);
                }
            }
            _LabelField = string.Empty;

            // Once data is bound, Export? stays editable and FieldName is read-only. Single-row
            // selection means exactly one current row names the label.
            GridFormInitializeEventHandler initGridDelegate = (GridFormInitializeEventArgs e) =>
            {
                var grid = e.Grid;
                grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                grid.ReadOnly = false;
                grid.MultiSelect = false;
                if (e.GridDataBound)
                {
                    grid.Columns["Export?"].ReadOnly = false;
                    grid.Columns["FieldName"].ReadOnly = true;
                }
                grid.CurrentCellChanged += grid_CurrentCellChanged;
                e.Handled = true;
            };

            var result = SelectListForm.ShowEditableGrid(exportColumnsTable, null, "Export GIS Data", 
                "Choose which fields to export" + Environment.NewLine + "with selected row as label.", initGridDelegate);
            // If the change handler never ran, the label stays empty and the caller picks a
            // default by layer type.
            labelField = _LabelField;

            return result;
        }

        static void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            // A null current row leaves the previously recorded label in place.
            var rowData = (sender as DataGridView).CurrentRow; if (rowData == null) return;
            _LabelField = rowData.Cells["FieldName"].Value.ToSafeString();
        }
    }
}
