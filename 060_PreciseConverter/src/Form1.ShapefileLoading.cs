/*
 * Event handlers on the main form that load shapefiles into the GIS map control, move the view to
 * a typed coordinate and export shape vertices as track files. Load_SHP_btn_Click saves the
 * remembered settings to an ini file and adds each chosen file as a layer styled by its file name.
 * It then rebuilds the "Points" and "Buffers" vector layers on top of them. button_gotoXY_Click
 * parses a typed coordinate pair, passes it through a coordinate-system conversion and centres the
 * map on the result. button_LoadSHP_Click opens one file, shows statistics of its first shape and
 * appends each shape's vertices to a numbered .trk file; the path fields it sets are written to
 * the ini the next time Load_SHP_btn_Click runs.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Linq;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using static System.Net.Mime.MediaTypeNames;

namespace PreciseConverter
{
    public partial class Form1 : Form
    {
        private void Load_SHP_btn_Click(object sender, EventArgs e)
        {
            // The dialog starts in the remembered last_SGO_directory. That field is then
            // overwritten with the folder of the first selected file, so with several files from
            // different folders only the first one's folder is kept.
            openFileDialog4.InitialDirectory = last_SGO_directory;
            if (openFileDialog4.ShowDialog() == DialogResult.OK)
            {
                // Update the last used directory
                last_SGO_directory = Path.GetDirectoryName(openFileDialog4.FileNames[0]);

                // 1. salvando a informação em um arquivo de configuração para puxar na proxima vez
                string applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // The settings file sits in the roaming application-data folder and is rewritten
                // in full on every confirmed load.
                string filePath = Path.Combine(applicationDataFolder, "configPreciseConverter.ini");
                // Eleven values go one per line in a fixed order, so whatever reads this file must
                // split on '\n' and take the values in exactly this order. Moving or inserting a
                // field shifts every value after it. A value that itself contains a newline shifts
                // the lines in the same way.
                string fileContent = $"{lastinputfilepath}\n{lastinputseparator}\n{lastoutputseparator}\n{lastinputfileformat}\n{lastoutputfileformat}\n{lastinputGCS}\n{lastinputPCS}\n{lastoutputGCS}\n{lastoutputPCS}\n{last_SGO_directory}\n{last_SHP_directory}";
                // The file is written before any layer is loaded, so the new directory is saved
                // even if loading a shapefile below throws.
                File.WriteAllText(filePath, fileContent);

                // 2. carregando o arquivo na tela
                string[] filelistFILEPATHS = openFileDialog4.FileNames;

                // Increment the count
                AMOUNT_of_open_files += filelistFILEPATHS.Length;

                // For each file, a new shapefile layer is created, given its path and added to the
                // map. The style is then set on that same layer object by the switch. The list box
                // gets one entry per file, and AMOUNT_of_open_files has already been raised by the
                // whole batch size.
                foreach (string file in filelistFILEPATHS)
                {
                    string filepath = file;
                    string fileformat = Path.GetExtension(filepath);
                    string GISplot_filename = Path.GetFileName(filepath);
                    DRAROVEL_LayerSHP layer = new DRAROVEL_LayerSHP();
                    layer.Path = filepath;
                    GIS.Add(layer);
                    // The switch compares the bare file name exactly and is case-sensitive.
                    // "UF.shp" gets the dark outline style, but "uf.shp" or a file in another
                    // folder named "UF.SHP" falls through to default. Point layers are styled
                    // through Marker, line layers through Line and polygon layers through Area.
                    switch(GISplot_filename)
                    {
                        // The marker style and colour are set here, and the layer starts with
                        // Active true. Each case sets Active explicitly, so whether a known layer
                        // starts active depends only on its name.
                        case "AEROPORTOS.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(35, 180, 238);
                            layer.Active = true;
                            break;
                        case "ANC_ACESSORIOS.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(233, 22, 236);
                            layer.Active = false;
                            break;
                        case "ANC_EVENTO.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(233, 22, 236);
                            layer.Active = false;
                            break;
                        case "ANC_FIXACAO.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.TriangleDown;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(227, 26, 28);
                            layer.Active = false;
                            break;
                        case "ANC_LINHA.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(255, 1, 192);
                            layer.Active = false;
                            break;
                        // For area layers, the Clear brush pattern leaves polygons unfilled, so
                        // only the dashed dark outline is drawn.
                        case "AREA_ATENCAO_NAVEGACAO.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(30, 30, 30);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = false;
                            break;
                        case "BACIAS.shp": //laranja
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(233, 156, 93);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        case "BATIMETRIA.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(142, 229, 240);
                            layer.Active = false;
                            break;
                        case "BLOCO_AVALIACAO.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(243, 186, 196);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        case "BLOCO_EXPLORACAO_BR.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(255, 238, 23);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        case "BLOCO_EXPLORACAO_OE.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(255, 158, 23);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        case "BLOCO_PRODUCAO_BR.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(162, 220, 135);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        case "BLOCO_PRODUCAO_OE.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(125, 139, 242);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        // With the Clear pattern only the marker outline colour is set, so this
                        // gives a hollow green circle; no fill colour is given.
                        case "BOIA_ABASTECIMENTO.shp": // verde
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Params.Marker.OutlineColor = DRAROVEL_Color.FromRGB(0, 255, 0);
                            layer.Active = true;
                            break;
                        case "CABO_FIBRA_OTICA.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(82, 82, 255);
                            layer.Active = false;
                            break;
                        case "DUTO_ACESSORIO.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.TriangleUp;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Params.Marker.OutlineColor = DRAROVEL_Color.FromRGB(255, 0, 0);
                            layer.Active = false;
                            break;
                        case "DUTO_CONEXAO.shp": // verde
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Params.Marker.OutlineColor = DRAROVEL_Color.FromRGB(0, 255, 0);
                            layer.Active = false;
                            break;
                        case "DUTO_CRUZAMENTO.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Solid;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(0, 255, 0);
                            layer.Active = false;
                            break;
                        // The forward-diagonal hatch uses the same colour for the fill and the
                        // outline, so the hatched marker and its border match.
                        case "DUTO_EVENTO.shp": // verde
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.FDiagonal;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(0, 255, 0);
                            layer.Params.Marker.OutlineColor = DRAROVEL_Color.FromRGB(0, 255, 0);
                            layer.Active = false;
                            break;
                        case "DUTO_FLEXIVEL_UMBILICAL.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(51, 160, 44);
                            layer.Active = false;
                            break;
                        case "DUTO_RIGIDO.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(255, 0, 0);
                            layer.Active = false;
                            break;
                        case "EQ_ANM.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(255, 0, 0);
                            layer.Active = false;
                            break;
                        case "EQ_OUTROS.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Box;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.FDiagonal;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(255, 0, 0);
                            layer.Params.Marker.OutlineColor = DRAROVEL_Color.FromRGB(255, 0, 0);
                            layer.Active = false;
                            break;
                        case "EQ_PLANTAS.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(215, 212, 47);
                            layer.Active = false;
                            break;
                        case "OBSTACULO_AREA.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(30, 30, 30);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        case "OBSTACULO_LINEAR.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(30, 30, 30);
                            layer.Active = false;
                            break;
                        case "OBSTACULO_PONTUAL.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.FDiagonal;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(255, 255, 255);
                            layer.Params.Marker.OutlineColor = DRAROVEL_Color.FromRGB(255, 255, 255);
                            layer.Active = false;
                            break;
                        case "POCOS.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.FDiagonal;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(0, 128, 255);
                            layer.Params.Marker.OutlineColor = DRAROVEL_Color.FromRGB(0, 128, 255);
                            layer.Active = false;
                            break;
                        case "POCOS_RESTRICAO.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(109, 199, 244);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        case "POCOS_SINALIZACAO.shp":
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.TriangleUp;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.FDiagonal;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(255, 255, 255);
                            layer.Active = false;
                            break;
                        case "PORTOS.shp": //azul
                            layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                            layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Solid;
                            layer.Params.Marker.Color = DRAROVEL_Color.FromRGB(33, 39, 231);
                            layer.Active = true;
                            break;
                        case "PROJETOS.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Dash;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(56, 211, 0);
                            layer.Active = false;
                            break;
                        case "UF.shp":
                            layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                            layer.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB(35, 35, 35);
                            layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                            layer.Active = true;
                            break;
                        case "UM_PLANTA.shp":
                            layer.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                            layer.Params.Line.Color = DRAROVEL_Color.FromRGB(218, 76, 97);
                            layer.Active = false;
                            break;
                        // Any file name not listed above keeps the library's default style and
                        // starts with Active true.
                        default:
                            layer.Active = true;
                            break;
                    }
                    // The shape type is read after the layer has its path and has been added, and
                    // it is shown beside the file name in the list.
                    string TEST_DefaultShapeType = layer.DefaultShapeType.ToString();

                    // Each entry is prefixed with a newline, so the box text begins with an empty
                    // line and then holds one "name - type" line per loaded file.
                    shp_fileListBox.AppendText("\n" + GISplot_filename + " - " + TEST_DefaultShapeType);
                }

                // The view is fitted once, after every file in the batch has been added, so the
                // extent covers all the new layers together. The map is then redrawn.
                GIS.FullExtent();
                GIS.InvalidateWholeMap();

                // The helper layers are deleted and recreated between Lock and Unlock. This places
                // them after the shapefile layers added in this call.
                GIS.Lock();
                DRAROVEL_LayerVector point_layer = (DRAROVEL_LayerVector)GIS.Get("Points");
                DRAROVEL_LayerVector buffer_layer = (DRAROVEL_LayerVector)GIS.Get("Buffers");
                // If either helper layer exists, both are deleted by name. Both are then rebuilt
                // empty, so any points or buffers drawn earlier are lost on each load.
                if (point_layer != null || buffer_layer != null)
                {
                    GIS.Delete("Points");
                    GIS.Delete("Buffers");
                }
                // The "Points" layer uses red lines, a green area fill and transparency 50. It
                // copies the map's coordinate system so that features added later share the map's
                // CS.
                DRAROVEL_LayerVector newlayer = new DRAROVEL_LayerVector();
                newlayer.Params.Line.Color = DRAROVEL_Color.Red;
                newlayer.Params.Area.Color = DRAROVEL_Color.Green;
                newlayer.Transparency = 50;
                newlayer.Name = "Points";
                newlayer.CS = GIS.CS;
                GIS.Add(newlayer);

                // The same variable is reused for a second, separate layer: "Buffers", with a
                // white fill and outline at transparency 60 and the same CS.
                newlayer = new DRAROVEL_LayerVector();
                newlayer.Params.Area.Color = DRAROVEL_Color.White;
                newlayer.Params.Area.OutlineColor = DRAROVEL_Color.White;
                newlayer.Transparency = 60;
                newlayer.Name = "Buffers";
                newlayer.CS = GIS.CS;
                GIS.Add(newlayer);
                GIS.Unlock();
            }
        }

        /// <summary>
        /// Reads "x y" or "x,y" from textBox_coordEN, converts the point and zooms the map to it.
        /// </summary>
        private void button_gotoXY_Click(object sender, EventArgs e)
        {
            string myString = textBox_coordEN.Text;

            // Create a character array containing the characters to split by
            char[] delimiters = { ',', ' ' };

            // Split the string into an array of substrings using StringSplitOptions.RemoveEmptyEntries
            string[] parts = textBox_coordEN.Text.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            // Convert the substrings to double values using the Parse method
            if (parts.Length < 2
                || !double.TryParse(parts[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double x1)
                || !double.TryParse(parts[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double y1))
            {
                // The handler returns without any message if fewer than two tokens remain or
                // either of the first two fails to parse. Tokens after the second are ignored.
                // Because commas split the text, a thousands separator breaks the number apart.
                // For example, "1,234 5678" gives the tokens "1", "234" and "5678", so x=1 and
                // y=234.
                return;
            }

            // The parsed pair becomes a point and is passed to inPoint_system.FromCS with
            // outPoint_system. The order of those two arguments decides which form system the
            // typed values are taken to be in.
            DRAROVEL_Point pt1 = new DRAROVEL_Point(x1, y1);
            DRAROVEL_Point pt2 = (DRAROVEL_Point)inPoint_system.FromCS(outPoint_system, pt1);
            // The zoom is set to a fixed 100000 before the centre is moved, so each jump ends at
            // the same scale wherever the map was before.
            GIS.ZoomEx = 100000;
            GIS.Center = pt2;
        }

        /// <summary>
        /// Loads a single shapefile and exports the vertices of each shape as a .trk file in the
        /// application folder.
        /// </summary>
        private void button_LoadSHP_Click(object sender, EventArgs e)
        {
            if (openFileDialog3.ShowDialog() == DialogResult.OK)
            {
                string filepath = openFileDialog3.FileName;
                string fileextension = Path.GetExtension(filepath);

                /* parte 1 - configurações para salvar um arquivo de entrada novo no arquivo de configuração */
                lastinputfilepath = filepath;
                // lastinputfilepath and lastinputfileformat are only kept in memory here. They
                // reach configPreciseConverter.ini the next time Load_SHP_btn_Click writes it.
                lastinputfileformat = fileextension;

                /* parte 2 - configurações nas caixas para mostrar na interface de usuario */
                textBox_FilePath.Text = filepath;

                /* parte 3 --- configurações para uso para o programa nas variaveis */
                FILEPATH = filepath;
                // FILEPATH and FILEEXTENSION are the form fields that other handlers use as the
                // current input file.
                FILEEXTENSION = fileextension;

                DRAROVEL_LayerSHP layer = new DRAROVEL_LayerSHP();
                GIS.Open(filepath);
                // The layer that is read is whatever sits at index 0 of the map's items after
                // Open. The cast throws InvalidCastException if that item is not a
                // DRAROVEL_LayerSHP.
                layer = (DRAROVEL_LayerSHP)GIS.Items[0];
                DRAROVEL_Shape shape;
                string DefaultShapeType = layer.DefaultShapeType.ToString();
                label10.Text = DefaultShapeType;
                // label12 shows the last shape uid, which is also the upper bound of the export
                // loop below.
                label12.Text = layer.GetLastUid().ToString();
                // The statistics come from the shape with uid 1: label13 shows its part count and
                // label15 the vertex count of its first part.
                DRAROVEL_Shape firstshape = layer.GetShape(1);
                label13.Text = firstshape.GetNumParts().ToString();
                label15.Text = firstshape.GetPartSize(0).ToString();
                // Uids run from 1 to GetLastUid inclusive. cont_GERAL holds the current uid cast
                // to int, and each shape gets its own file, such as converted_track_3.trk for uid
                // 3.
                for (long i = 1; i <= layer.GetLastUid(); i++)
                {
                    cont_GERAL = (int)i;
                    shape = layer.GetShape(i);

                    // Get the directory where the application's files are located
                    string currentDirectory = AppDomain.CurrentDomain.BaseDirectory;

                    // Combine the directory with the desired file name
                    string outputFileName = "converted_track_" + i + ".trk";
                    // Files are written to the executable's base directory, not to the shapefile's
                    // folder.
                    string file_trk = Path.Combine(currentDirectory, outputFileName);

                    // Only part 0 of each shape is written. Any further parts of a multi-part
                    // shape are ignored.
                    for (int j = 0; j < shape.GetPartSize(0); j++)
                    {
                        // The file is opened in append mode once per vertex and closed after each
                        // line. Running the export again on the same folder adds a second copy of
                        // every track to the existing files instead of replacing them.
                        using (StreamWriter sw = File.AppendText(file_trk))
                        {

                            DRAROVEL_Point pt = shape.GetPoint(0, j);
                            // Each line holds X and Y with three decimals in invariant culture (a
                            // dot as the decimal mark), followed by two fixed 0.00 fields, all
                            // tab-separated. For example, X=512345.6789 is written as 512345.679.
                            string registro = $"{pt.X.ToString("F3", CultureInfo.InvariantCulture)}\t{pt.Y.ToString("F3", CultureInfo.InvariantCulture)}\t0.00\t0.00";

                            // The suffix " /7,-1" is added only to the first vertex line of each
                            // shape. An example first line is "512345.679\t7456789.012\t0.00\t0.00
                            // /7,-1", and every later line of that file has no suffix.
                            if (j == 0)
                            {
                                registro += " /7,-1";
                            }

                            sw.WriteLine(registro);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This handler and the two below it have empty bodies, so raising these events has no
        /// effect.
        /// </summary>
        private void latitudeBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
